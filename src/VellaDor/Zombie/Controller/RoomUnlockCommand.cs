/*
 * Unlocks a room when the player has enough blueprints and gas; otherwise it plays the wrong-tap
 * sound and dispatches NotEnoughGas. On success, one coroutine charges the price, marks the room
 * unlocked, resets its counters, spawns the building effect and raises the unlock success signal.
 * A second coroutine plays a numbered room sound two seconds later. Rooms with an ID of 10 or more
 * switch to blueprint building, and their blueprint is reset.
 */
using strange.extensions.command.impl;
using VellaDor.Zombie.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using VellaDor.Zombie.Common;
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using UnityEngine.SocialPlatforms;
using VellaDor.Big;

namespace VellaDor.Zombie.Controller {
    public class RoomUnlockCommand : Command {

        [Inject] public RoomMediator roomMediator { get; set; }
        [Inject] public IRoomData roomModel { get; set; }
        [Inject] public IPlayerData playerModel { get; set; }
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
        [Inject] public RoomUnlockSuccessSignal roomUnlockSuccessSignal { get; set; }
        [Inject] public IRoutineRunner routine { get; set; }

        
        [Inject]
        public ChangeGasSignal changeGas { get; set; }

        [Inject]
        public EffectManager effectManager { get; set; }

        
        public override void Execute()
        {

            // Both checks are inclusive: an equal blueprint count and an equal gas amount both
            // pass.
            if (roomModel.UnlockCondition.BlueprintNumber <= roomModel.BluePrint.TotalBluePrint && playerModel.Detail.Gas >= roomModel.UnlockCondition.Price)
            {
                // UnlockRoom runs synchronously up to its first yield, so the room is charged and
                // unlocked before the lines below run.
                routine.StartCoroutine(UnlockRoom());
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.BuildRoom);
                // The count stops at 9, so from the ninth unlock onward the delayed sound is
                // Room_9.
                if (playerModel.Detail.TotalRoomUnderTenUnlocked < 9)
                {
                    playerModel.Detail.TotalRoomUnderTenUnlocked++;
                }
                playerModel.Detail.RoomIDUlockedCollection.Add(roomMediator.roomModel.Info.ID);
                routine.StartCoroutine(EndBuildRoomSoundSFX());
                dispatcher.Dispatch(GameEvent.UnlockRoomSuccess);
                if (roomMediator.roomModel.Info.ID >= 10)
                {
                    roomModel.IsAbleToBuildWithBluePrint = true;
                    roomModel.BluePrint.Reset();
                }
            }
            else
            {
                ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.WrongTap);
                dispatcher.Dispatch(GameEvent.NotEnoughGas);
            }
        }




        /// <summary>
        /// The count is read after the two-second wait, so another unlock within that time changes
        /// which sound plays.
        /// </summary>
        IEnumerator EndBuildRoomSoundSFX()
        {
            yield return new WaitForRealSeconds(2f);
            ServiceLocator.Get<ISoundEngine>().PlaySFX("Room_" + playerModel.Detail.TotalRoomUnderTenUnlocked);
        }

        IEnumerator UnlockRoom()
        {
            dispatcher.Dispatch(GameEvent.UpdateGas);
            changeGas.Dispatch(-roomModel.UnlockCondition.Price);
            roomModel.IsUnlocked = true;
            // Hides a still-active effect from an earlier unlock before the new one replaces it in
            // effectManager.
            if (effectManager.roomUnlockFX != null && effectManager.roomUnlockFX.activeInHierarchy)
            {
                effectManager.roomUnlockFX.SetActive(false);
            }
            GameObject unlockFX = effectManager.roomUnlockFX = ObjectPool.Spawn(ResourceConfig.FXRoomBuilding, roomMediator.transform);
            effectManager.roomUnlockFX.transform.localPosition = Vector3.zero;
            roomModel.IsUnlocked = true;
            roomModel.CurrentLoadingTime = 0;
            roomModel.CurrentRoomRevenue = (BigDouble)0;
            // Loading time is the base multiplied by the room's and the player's multipliers, for
            // example 10 × 0.5 × 0.5 = 2.5.
            roomModel.TotalLoadingTime = roomModel.Info.BaseLoadingTime * roomModel.LoadingTimeBonus * playerModel.Bonus.LoadingTimeBonus;
            roomModel.RoomRevenue = ZombieMath.RoomRevenue(roomModel, playerModel);
            roomMediator.InitEventWhenUnlockRoomSuccess();
            roomUnlockSuccessSignal.Dispatch(roomMediator, roomModel);
            yield return new WaitForSeconds(4f);
            // Recycles this unlock's own effect after four seconds, even if a newer one is showing.
            ObjectPool.Recycle(unlockFX);
        }
    }
}
