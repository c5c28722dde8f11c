/*
 * Reacts to a room unlock with two one-shot milestones. Unlocking room 9 sets a flag and raises
 * the ninth-room signal, with an extra event the very first time. Unlocking any room with an ID of
 * 6 or above fires MovingOnUnlocked once.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.Controller {
    public class RoomUnlockSuccessComand : Command {

        [Inject]
        public RoomMediator roomMediator{get;set;}

        [Inject]
        public IRoomData model {get;set;}

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }


        [Inject]
        public FirstUnlocked9thRoomSignal firstUnlocked9thRoomSignal { get; set; }

        public override void Execute()
        {
            if (model.Info.ID == 9 && playerModel.OtherInfo.IsUnlocked9thRoom == false)
            {
                playerModel.OtherInfo.IsUnlocked9thRoom = true;
                Debugger.Log("Unlock Room 9 : " + playerModel.OtherInfo.FirstTimeUnlocked9thRoom);
                // FirstTimeUnlocked9thRoom is cleared separately from IsUnlocked9thRoom. If
                // IsUnlocked9thRoom is set back to false, the signal fires again on the next
                // unlock of room 9 but the event does not.
                if (playerModel.OtherInfo.FirstTimeUnlocked9thRoom)
                {
                    playerModel.OtherInfo.FirstTimeUnlocked9thRoom = false;
                    dispatcher.Dispatch(GameEvent.FirstUnlocked9thRoom);
                }
                firstUnlocked9thRoomSignal.Dispatch();
            }
            
            if (model.Info.ID >= 6 && playerModel.Detail.IsMovingOnUnlocked == false)
            {
                playerModel.Detail.IsMovingOnUnlocked = true;
                dispatcher.Dispatch(GameEvent.MovingOnUnlocked);
                
            }
        }
    }
}
