/*
 * Starts a moving-on reset of the player's progress and keeps the command alive until the
 * transition ends. Execute calls Retain, clears and recounts the player data, and resets every
 * room that has a view. It then empties the gas balance through the gas signal and hands
 * WaitToFinishMovingOn to the routine runner. That coroutine waits until the parallax house has
 * scrolled into place, switches the global state back to Normal, dispatches the finish events and
 * calls Release so the command can be freed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Controller
{
    public class MovingOnStartCommand : Command
    {
        [Inject (strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelList { get; set; }

        [Inject]
        public ChangeGasSignal changeGasSignal { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public ChangeSurvivorSignal changeSurvivorSignal { get; set; }

        [Inject]
        public IGlobalGameState gameGlobalState { get; set; }

        public override void Execute ()
        {			
            // Retain is paired with the Release at the end of the coroutine; without it the
            // command could be released as soon as Execute returns, before the finish events are
            // sent.
            Retain ();
            playerModel.Detail.IsMovingOnUnlocked = false;
            playerModel.Detail.LastTimeUsedMovingOn = alleyDateTime.Now ().Ticks;
            playerModel.Bonus.SetToDefaultValueAfterMovingOn ();
            playerModel.Detail.BoughtItemIDCollection = new List<int> ();

			// This is counted before the gas and room counters below are zeroed, so it reads the
			// player data as it stood at the end of this run.
			var totalSurvivor = ZombieMath.NumberOfSurvivorCanBeCollected(playerModel);

			playerModel.Detail.PreviousSurvivorFromLastTimeRestart += totalSurvivor;
			changeSurvivorSignal.Dispatch (totalSurvivor);
            playerModel.Detail.TotalGasSinceLastTimeReset = 0;
            playerModel.Detail.TotalRoomUnderTenUnlocked = 0;

            playerModel.Detail.RoomIDUlockedCollection.Clear ();
            playerModel.OtherInfo.IsUnlocked9thRoom = false;
            playerModel.Bonus.TotalSurivorProfitBonus = ZombieMath.TotalSurvivorProfitBonus (playerModel);
            for (int roomIdx = 0; roomIdx < roomViewModelList.Count; roomIdx++) {
				// A room without a view is skipped whole, so its model also keeps its values.
				if (roomViewModelList[roomIdx].view == null) {
					continue;
				}

                roomViewModelList [roomIdx].view.StopAllCoroutines ();
                roomViewModelList [roomIdx].model.SetToDefaultValue ();
                roomViewModelList [roomIdx].model.NextUpgradePrice = ZombieMath.RoomNextLevelUpgradePrice (roomViewModelList [roomIdx].model);
                roomViewModelList [roomIdx].view.HideAllState ();

                if (roomViewModelList [roomIdx].view.normalUI.bluePrintView != null) {
                    UnityEngine.Object.Destroy (roomViewModelList [roomIdx].view.normalUI.bluePrintView.gameObject);
                }
            }

            playerModel.OtherInfo.LifeTimeMovingOnFinished++;
            // The change passed is the negative of the whole current balance.
            changeGasSignal.Dispatch (-playerModel.Detail.Gas);
            routineRunner.StartCoroutine (WaitToFinishMovingOn ());
        }

        IEnumerator WaitToFinishMovingOn ()
        {
            yield return new WaitForRealSeconds(4f);

            var nextHouse = ServiceLocator.Get<SpecialParalaxBehaviour>().NextHouse;

            // This is polled once per frame; the finish events are held back until the next
            // house's local x reaches 11.5.
            while (nextHouse.transform.localPosition.x < 11.5f) {
                yield return null;
            }
            

            gameGlobalState.currentState = GameState.Normal;
            dispatcher.Dispatch (GameEvent.ChangeGameState, gameGlobalState.currentState);
            dispatcher.Dispatch (GameEvent.MovingOnFinished);
            Release ();
        }
    }
}
