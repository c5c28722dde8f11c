/*
 * Saves the game when the app pauses and schedules local reminders for the player's return.
 * Execute writes the pause time and the save timestamp, then saves the player. It then saves each
 * room, sorting unlocked rooms by whether they auto-collect and noting the first locked room.
 * SetNotification then queues a come-back message plus one for each qualifying timer still
 * running.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using I2.Loc;
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie.Controller
{
	public class PauseCommand : Command
	{			
        /// <summary>
        /// These are cleared at the start of each Execute, so a command object that runs again does
        /// not carry rooms over from a previous pause.
        /// </summary>
        List<IRoomData> roomCollectionWithAutoProduction = new List<IRoomData>();
        List<IRoomData> roomCollectionWithoutAutoProduction = new List<IRoomData>();
        IRoomData firstLockedRoom = null;

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

        [Inject]
        public IPlayerData playerModel { get; set; }

        [Inject]
        public ISaveGame saveGame { get; set; }

        [Inject]
        public AlleyDateTime alleyDateTime { get; set; }

        [Inject]
        public INotificationService notificationService { get; set; }

        public PauseCommand ()
		{						
		}

		/// <summary>
		/// Saves the pause timestamp, the player and every room, then schedules reminders if
		/// notifications are on. An exception is logged, and a failure part way through leaves a
		/// partial save.
		/// </summary>
		public override void Execute ()
		{
            try {
                // This comes from Unity's realtimeSinceStartup, which counts seconds since the app
                // started rather than a calendar time.
                playerModel.Detail.PauseTime = UnityEngine.Time.realtimeSinceStartup;

                roomCollectionWithoutAutoProduction.Clear ();
                roomCollectionWithAutoProduction.Clear ();
                firstLockedRoom = null;


                // The timestamp is saved before the player and the rooms, so it is written even if
                // a later save throws and the catch below stops the rest.
                saveGame.Save (alleyDateTime.Now().Ticks, SaveGameKeyManager.LAST_TIME_PLAYED);
                saveGame.Save (playerModel, SaveGameKeyManager.PLAYER_DATA);
               
                alleyDateTime.SetLastTimeRemain ();
                UnityEngine.Debug.Log("last pause time :" + alleyDateTime.Now().Ticks);
                AlleyDateTime.WriteTimestamp (alleyDateTime.Now());
                for (int i = 0; i < roomViewModelCollection.Count; i++) {
                    if (roomViewModelCollection [i].model.IsUnlocked) {
                        if (roomViewModelCollection [i].model.AutoCollectProduction) {
                            roomCollectionWithAutoProduction.Add (roomViewModelCollection [i].model);
                        } else {
                            roomCollectionWithoutAutoProduction.Add (roomViewModelCollection [i].model);
                        }
                    } else {
                        // The ?? keeps the first locked room in collection order; later locked
                        // rooms do not replace it.
                        firstLockedRoom = firstLockedRoom ?? roomViewModelCollection [i].model;
                    }

                    saveGame.Save (roomViewModelCollection [i].model, roomViewModelCollection [i].model.Info.ID, SaveGameKeyManager.ROOM_DATA);
                }

                ServiceLocator.Get<ButtonEnableData>().Save();

                if (playerModel.Settings.isNotification) {
                    SetNotification ();
                }
            }
            catch (Exception e) {
                Debugger.LogError ("Pause : " + e.Message);
            }
        }

		void SetNotification ()
        {
            // Each reminder kind passes its NotificationID value's hash code as the message id.
            if (playerModel != null)
            {
                // Random.Range with int bounds excludes the upper bound, so one of the five texts
                // is chosen, with indices 0 to 4.
                string[] lastFortressInfo = { 
                    ScriptLocalization.Get("TID_NOTI_5")
                    , ScriptLocalization.Get("TID_NOTI_6")
                    , ScriptLocalization.Get("TID_NOTI_7")
                    , ScriptLocalization.Get("TID_NOTI_8")
                    , ScriptLocalization.Get("TID_NOTI_9")
                };

                // come back noti
                notificationService.ShowMessage (NotificationID.LastFortress.GetHashCode (), lastFortressInfo [UnityEngine.Random.Range (0, lastFortressInfo.Length)], ScriptLocalization.Get("TID_NOTI_10"),
                    ZombieGameConstant.DailyDoubleTime, true);

                // fog
                if (playerModel.Bonus.IsApplyFogAway) {
                    // This reminder is scheduled only while the fog bonus is applied, set for its
                    // remaining time.
                    notificationService.ShowMessage (NotificationID.RadioActive.GetHashCode (), ScriptLocalization.Get("TID_NOTI_3"), ScriptLocalization.Get("TID_NOTI_11"),
                        playerModel.Bonus.FogAwayTimeRemain, false);
                }

                // coffee
                if (playerModel.Detail.MakingCoffeeTimeCountDown > 5) {
                    // The thresholds differ: a coffee reminder needs more than 5 seconds left and
                    // the lucky wheel below needs more than 10, so timers about to end get no
                    // message.
                    notificationService.ShowMessage (NotificationID.CoffeTime.GetHashCode (), ScriptLocalization.Get("TID_NOTI_2"), ScriptLocalization.Get("TID_NOTI_12"),
                        playerModel.Detail.MakingCoffeeTimeCountDown, false);
                }

                // lucky wheel
                if (playerModel.Detail.LuckySpinOfferTimeRemain > 10) {
                    notificationService.ShowMessage (NotificationID.LuckyTime.GetHashCode (), ScriptLocalization.Get("TID_NOTI_1"), ScriptLocalization.Get("TID_NOTI_13"),
                        playerModel.Detail.LuckySpinOfferTimeRemain, false);
                }
            }
		}
	}
}
