/*
 * Handles a tap on a room. It counts the tap in three tallies and then, if the tap level is above
 * 0, rolls a small toolbox chance and pays out per-tap gas. The payout comes from
 * ZombieMath.PerTapProductionBonus and is multiplied during coffee time. It is shown as a floating
 * gas label at the touch point and then added through the gas signal. A level-0 tap or a zero
 * payout only plays the wrong-tap sound.
 */
using strange.extensions.command.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.Controller {
    
    public class TapCommand : Command {
        
        [Inject]
        public RoomMediator roomMediator {
            get;
            set;
        }

        [Inject] public IRoomData roomModel {
            get;
            set;
        }

        [Inject]
        public IPlayerData playerModel {
            get;
            set;
        }
        
        [Inject]
        public ChangeGasSignal changeGasSignal {
            get;
            set;
        }

        [Inject]
        public IGlobalGameConfig globalGameConfig{ get;set;}

        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public strange.extensions.dispatcher.eventdispatcher.api.IEventDispatcher dispatcher {
            get;
            set;
        }

        [Inject]
        public ToolboxBonusSignal toolBoxBonusSignal { get; set; }

        public override void Execute() {
			// The counters go up before the level check, so taps that earn nothing are still
			// counted.
			playerModel.Detail.NoOfTap ++;
			playerModel.Tap.TotalTapSinceGameStart ++;
			playerModel.OtherInfo.LifeTimeTap ++;

            if (playerModel.Tap.Level == 0)
            {
                // don't give gas
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WrongTap, false, 0.45f);
                return;
            }

            // ToolboxBonusCommand reads 1/20 as a percentage, so each tap past the level check has
            // a 0.05% toolbox chance.
            toolBoxBonusSignal.Dispatch(I2.Loc.ScriptLocalization.Get("TID_TOOLBOXRW_2"), 1f/20f);

            BigDouble profit = ZombieMath.PerTapProductionBonus(roomModel, playerModel) ;
            
            
            if (playerModel.Bonus.IsCoffeeTimeActivated)
            {
                profit *= ZombieGameConstant.CoffeTimeProfitBonus;    
            }
            
            if (profit > 0)
            {
                GameObject gasObject = ObjectPool.Spawn(ResourceConfig.GasEffect);
                // Converts the touch point to world space, then offsets it 3 units up and 10 along
                // z.
                gasObject.transform.position = Camera.main.ScreenToWorldPoint(roomMediator.view.roomUI.Touch.position) + new Vector3(0, 3, 10);
                gasObject.transform.SetParent(roomMediator.transform);

                GasEffect anim = gasObject.GetComponent<GasEffect>();
                anim.SetIcon(IconName.Gas);
                anim.SetText(ZombieMath.ConvertToWackyString(profit,2));
                anim.StartAnimate();
                changeGasSignal.Dispatch( profit);
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.CollectGas, false, 0.45f);
            }
            else
            {
                // don't give gas
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WrongTap, false, 0.45f);
            }
        }
    }
}
