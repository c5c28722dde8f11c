/*
 * When gameStarted is false, grants number lucky spins, adding them to both the remaining and
 * cumulative counts. It also stamps the offer time in ticks, restarts the offer countdown at
 * LuckySpinCountDown, and dispatches GetLuckySpinFinished with false. When gameStarted is true, it
 * changes nothing.
 */
using VellaDor.Utils;
using VellaDor.Big;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.Controller
{
    public class GetLuckySpinCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public bool gameStarted { get; set; }

        [Inject]
        public int number { get; set; }

        [Inject]
        public IPlayerData playerdata { get; set; }

        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void Execute()
        {
            if (!gameStarted)
            {
                playerdata.Detail.LuckySpinRemain += number;
                playerdata.Detail.LuckSpineCummutative += number;
                playerdata.Detail.LastTimeUsedLuckySpinOffer = dateTime.Now().Ticks;
                // Each grant starts a fresh offer wait rather than extending the old one.
                playerdata.Detail.LuckySpinOfferTimeRemain = ZombieGameConstant.LuckySpinCountDown;
                dispatcher.Dispatch(GameEvent.GetLuckySpinFinished, false);
            }
        }
    }
}
