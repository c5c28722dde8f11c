/*
 * Rewards a finished video ad. It rolls a toolbox at 50%, counts the view, and then routes by the
 * zone the ad provider reports as played. Most handlers only raise their reward's signal or event.
 * The lucky spin handler also zeroes the offer time remaining, the coffee time handler also starts
 * the coffee-time screen effect, and the moving-on handler also sets and broadcasts the
 * MovingOnStart state. A zone without a case gets only the toolbox roll and the view count.
 */
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

namespace VellaDor.Zombie.Controller {
    public class ViewVideoAdFinishedCommand : Command {
        
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject] public IAdService adProvider { get; set; }
        [Inject] public DailyDoubleSignal dailyDoubleSignal { get; set; }
        [Inject] public FogAwayActiveSignal fogAwaySignal { get; set; }
        [Inject] public CoffeeTimeActiveSignal coffeeTimeSignal { get; set; }
        [Inject] public FacebookExtendTimeSignal facebookExtendTimeSignal { get; set; }
        [Inject] public MovingOnStartSignal movingOnStartSignal { get; set; }
        [Inject] public IGlobalGameState gameGlobalState { get; set; }
        [Inject] public GetLuckySpinSignal getLuckySpinSignal { get; set; }
        [Inject] public IPlayerData playerData { get; set; }
        
        [Inject] public ToolboxBonusSignal toolBoxBonusSignal { get; set; }
        [Inject] public RoomViewModelCollection roomViewModelCollection { get; set; }
        
        
        
        
        

        public override void Execute() {
            // A rate of 50 is read as a percentage, giving a one-in-two chance, and the roll
            // happens before the zone is checked.
            toolBoxBonusSignal.Dispatch(I2.Loc.ScriptLocalization.Get("TID_TOOLBOXRW_4"),50);
            playerData.OtherInfo.WatchingAdsTimes++;
            switch (adProvider.currentZonePlay)
            {
                case Zone.CoffeeTime:
                    CoffeeTime();
                    break;
                case Zone.MovingOn:
                    MovingOn();
                    break;
                case Zone.RadioActivate:
                    FogAway();
                    break;
                case Zone.FacebookExtendTime:
                    FacebookExtendTime();
                    break;
                case Zone.LuckySpin:
                    LuckySpinOffer();
                    break;
                case Zone.DailyDouble:
                    DailyDouble();
                    break;
                case Zone.TripleReward:
                    TripleReward();
                    break;
            }
        }

        void TripleReward()
        {
            dispatcher.Dispatch(GameEvent.TripleRewardsFinished);
        }

        void DailyDouble()
        {
            dailyDoubleSignal.Dispatch();
        }

        void LuckySpinOffer()
        {
            // Zeroes the offer time remaining before the spin signal is raised.
            playerData.Detail.LuckySpinOfferTimeRemain = 0;
            getLuckySpinSignal.Dispatch(false,1);
        }

        void FacebookExtendTime()
        {
            facebookExtendTimeSignal.Dispatch();
        }

        void CoffeeTime()
        {
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
            coffeeTimeSignal.Dispatch();
        }

        void FogAway()
        {
            // The RadioActivate zone grants the fog-away reward for
            // ZombieGameConstant.FogAwaySecond.
            fogAwaySignal.Dispatch(false,Common.ZombieGameConstant.FogAwaySecond);
        }

        void MovingOn()
        {
            // The state is stored before it is broadcast, so listeners that read gameGlobalState
            // see MovingOnStart.
            gameGlobalState.currentState = GameState.MovingOnStart;
            dispatcher.Dispatch(GameEvent.ChangeGameState,gameGlobalState.currentState);
            dispatcher.Dispatch(GameEvent.MovingOnStart);
            movingOnStartSignal.Dispatch();
        }
    }
}
