/*
 * Catches the game up on time spent away when the app resumes. Execute cancels pending
 * notifications and adds the session time to the play total. It then ages the timed bonuses by the
 * injected idle seconds in a fixed order (offers, coffee, fog, friend bonus) before crediting each
 * unlocked room. This order matters because coffee and fog expiry change room revenues, and fog
 * leaves lastFogAwayTime and isResetFogAway for the room loop. The run ends by dispatching
 * GameResume with the idle seconds; any exception is logged and stops the rest.
 */
using System;
using System.Collections;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Big;

namespace VellaDor.Zombie.Controller
{
	public class ResumeCommand : Command
	{
		/// <summary>
		/// This is per-resume state set through ProcessFogAway: lastFogAwayTime holds the fog
		/// seconds left when the absence outlasted them, and isResetFogAway marks that the fog
		/// bonus was switched off during this resume.
		/// </summary>
		int lastFogAwayTime;
		int lastIdleTime;
		bool isResetFogAway;

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher{ get; set; }

		[Inject]
		public RoomViewModelCollection roomViewModelList{ get; set; }

		[Inject]
		public AlleyDateTime alleyDateTime { get; set; }

		[Inject]
		public ISaveGame saveGame{ get; set; }

		[Inject]
		public IPlayerData playerData{ get; set; }

		[Inject]
		public int totalDelayTime{ get; set; }

		[Inject]
		public INotificationService notificationService{ get; set; }

        [Inject]
        public IAdMediation adMediation { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        [Inject]
        public ViewVideoAdSkippedSignal viewVideoAdSkippedSignal { get; set; } 

		public ResumeCommand ()
		{
		}

		public override void Execute ()
		{
			try
			{
				isResetFogAway = false;

				notificationService.CancelAllMessage ();
				lastFogAwayTime = 0;

				lastIdleTime = totalDelayTime;
				// The time since timeStartGame is added to the total before the start time moves
				// to now, so each span is counted once.
				playerData.OtherInfo.TotalTimePlayed += (alleyDateTime.Now() - playerData.OtherInfo.timeStartGame).TotalSeconds;
				playerData.OtherInfo.timeStartGame = alleyDateTime.Now ();
				Debugger.Log ("last time new approach:" + lastIdleTime);


				// logic for Lucky spin 
				ProcessLuckOfferTime ();

				// logic for coffee
				ProcessCoffeeTime ();

				// logic for FogAway
				ProcessFogAway ();

				ProcessFacebookTime ();

				// update room revenue
				BigDouble totalGas = 0;

				for (int i = 0; i < roomViewModelList.Count; i++) {
					if (!roomViewModelList [i].model.IsUnlocked) {
						continue;
					}

					int restIdleTime = lastIdleTime;

					if (roomViewModelList [i].model.AutoCollectProduction) {
                        
						// When fog ran out during the absence with more than a second left, the
						// batches made in those fog seconds are paid at the fog bonus; 300 fog
						// seconds plus 20 loaded over a base time of 80 gives 4 batches after the
						// long cast truncates, and restIdleTime drops by 300.
						if (playerData.Bonus.FogAwayTimeRemain <= 0 && lastFogAwayTime > 1) {
							roomViewModelList [i].model.CurrentRoomRevenue += (long)((lastFogAwayTime + (int)roomViewModelList [i].model.CurrentLoadingTime) / roomViewModelList [i].model.Info.BaseLoadingTime)
							* roomViewModelList [i].model.RoomRevenue * ZombieGameConstant.FogAwayProfitBonus;

							restIdleTime -= lastFogAwayTime;
						}

						// Auto-collect rooms bank every finished batch and keep the remainder as
						// loading progress: 250 rest seconds plus 10 loaded over a total of 60 is
						// 4 batches, and loading becomes 260 - 240 = 20.
						int totalProduction = Mathf.FloorToInt((restIdleTime + roomViewModelList [i].model.CurrentLoadingTime) / roomViewModelList [i].model.TotalLoadingTime);

						if (totalProduction > 0) {
							roomViewModelList [i].model.CurrentRoomRevenue += totalProduction * roomViewModelList [i].model.RoomRevenue;
						}

						roomViewModelList [i].model.CurrentLoadingTime = 
						restIdleTime + roomViewModelList [i].model.CurrentLoadingTime - totalProduction * roomViewModelList [i].model.TotalLoadingTime;
						
					}
                    else {
						// if fog away expired
						if (playerData.Bonus.FogAwayTimeRemain <= 0 && lastFogAwayTime > 1 && isResetFogAway) {
							// Rooms without auto-collect hold at most one batch: revenue is set,
							// not added, and loading is capped at TotalLoadingTime; if the fog
							// seconds alone fill the bar, that batch is fog-boosted.
							if (lastFogAwayTime + roomViewModelList [i].model.CurrentLoadingTime >= roomViewModelList [i].model.TotalLoadingTime) {
								roomViewModelList [i].model.CurrentRoomRevenue = roomViewModelList [i].model.RoomRevenue * ZombieGameConstant.FogAwayProfitBonus;
								roomViewModelList [i].model.CurrentLoadingTime = roomViewModelList [i].model.TotalLoadingTime;

							} else if (lastIdleTime + roomViewModelList [i].model.CurrentLoadingTime >= roomViewModelList [i].model.TotalLoadingTime) {
								// The fog's seconds did not fill it, but the whole absence did: one plain batch.
								roomViewModelList [i].model.CurrentRoomRevenue = roomViewModelList [i].model.RoomRevenue;
								roomViewModelList [i].model.CurrentLoadingTime = roomViewModelList [i].model.TotalLoadingTime;
							} else {
								roomViewModelList [i].model.CurrentLoadingTime += lastIdleTime;
							}
						} else {
                            
							// fog away still exist 
							if (lastIdleTime + roomViewModelList [i].model.CurrentLoadingTime >= roomViewModelList [i].model.TotalLoadingTime) {
								roomViewModelList [i].model.CurrentRoomRevenue = roomViewModelList [i].model.RoomRevenue;
								roomViewModelList [i].model.CurrentLoadingTime = roomViewModelList [i].model.TotalLoadingTime;

							} else {
								roomViewModelList [i].model.CurrentLoadingTime += lastIdleTime;
							}
						}

					}

					if (roomViewModelList [i].model.CurrentRoomRevenue > 0) {
						roomViewModelList [i].view.SetGasProduction (ZombieMath.ConvertToWackyString(roomViewModelList [i].model.CurrentRoomRevenue, 2));

						totalGas += roomViewModelList [i].model.CurrentRoomRevenue;
					}
				}

                // An ad that is still marked as showing on resume is checked again after one
                // second by ResumeCallBack.
                if (adMediation.IsShowing)
                {
                    routineRunner.StartCoroutine(ResumeCallBack());
                }
                



				dispatcher.Dispatch (GameEvent.GameResume, lastIdleTime);
            }
			catch (Exception e) {
				Debugger.LogError ("Resume : " + e.Message);
			}
		}

        /// <summary>
        /// WaitForSeconds uses scaled time. If the ad is then still showing and not completed, it
        /// counts as skipped: the skip signal fires and both flags are set, so the check does not
        /// match again.
        /// </summary>
        IEnumerator ResumeCallBack()
        {
            yield return new WaitForSeconds(1);
            if (adMediation.IsShowing && !adMediation.IsCompleted)
            {
                viewVideoAdSkippedSignal.Dispatch();
                adMediation.IsShowing = false;
                adMediation.IsCompleted = true;
            }
        }

		/// <summary>
		/// Processes the lucky wheel time.
		/// </summary>
		void ProcessLuckyWheelTime ()
		{
			playerData.Detail.LuckySpinOfferTimeRemain -= lastIdleTime;

			if (playerData.Detail.LuckySpinOfferTimeRemain < 0) {
				playerData.Detail.LuckySpinOfferTimeRemain = 0;
			}
		}

		void ProcessFacebookTime ()
		{
			// A friend bonus that already ended was reset by its own countdown.
			if (!playerData.Bonus.IsFacebookFriendsActivated)
				return;
			// Only a negative result ends the bonus; landing on exactly 0 leaves it active. Ending
			// it clears every room's friend count and recalculates all room revenue.
			playerData.Bonus.FacebookTimeRemain -= lastIdleTime;

			if (playerData.Bonus.FacebookTimeRemain < 0) {
				playerData.Bonus.FacebookTimeRemain = 0;
				playerData.Bonus.IsFacebookFriendsActivated = false;

				for (int i = 0; i < roomViewModelList.Count; i++) {
					roomViewModelList [i].model.FacebookFriendNumber = 0;
				}

				ZombieMath.ReCalculatedAllRoomRevenue (roomViewModelList, playerData);
			}
		}

		void ProcessLuckOfferTime ()
		{
			// Both offer timers lose the idle seconds and are clamped at 0.
			playerData.Detail.LuckySpinOfferTimeRemain -= lastIdleTime;
			playerData.Detail.SaleManOfferTime -= lastIdleTime;

			if (playerData.Detail.LuckySpinOfferTimeRemain < 0) {
				playerData.Detail.LuckySpinOfferTimeRemain = 0;
			}

			if (playerData.Detail.SaleManOfferTime < 0) {
				playerData.Detail.SaleManOfferTime = 0;
			}
		}

		void ProcessFogAway ()
		{
			// When the absence covers the fog's remaining time, for example 120 seconds left and
			// 500 idle, lastFogAwayTime becomes 120 and the fog is reset; otherwise its timer just
			// counts down.
			if (playerData.Bonus.FogAwayTimeRemain - lastIdleTime <= 0) {
				lastFogAwayTime = playerData.Bonus.FogAwayTimeRemain;
				ResetFogAway ();
			} else {
				playerData.Bonus.FogAwayTimeRemain -= lastIdleTime;
			}
		}

		void ProcessCoffeeTime ()
		{
			// If coffee time ends during the absence, the boost is undone on unlocked auto-collect
			// rooms: both revenues are divided by the bonus and the loading time is multiplied
			// back. The else branch subtracts the idle seconds even when coffee is not active.
			if (playerData.Bonus.IsCoffeeTimeActivated && playerData.Bonus.CoffeeTimeCountDownRemain - lastIdleTime <= 0) {
				for (int i = 0; i < roomViewModelList.Count; i++) {
					if (roomViewModelList [i].model.IsUnlocked && roomViewModelList [i].model.AutoCollectProduction) {
						roomViewModelList [i].model.CurrentRoomRevenue *= 1f / ZombieGameConstant.CoffeTimeProfitBonus;
						roomViewModelList [i].model.RoomRevenue *= 1f / ZombieGameConstant.CoffeTimeProfitBonus;
						roomViewModelList [i].model.TotalLoadingTime *= ZombieGameConstant.CoffeTimeProfitBonus;
					}
				}

				playerData.Bonus.IsCoffeeTimeActivated = false;
				playerData.Bonus.CoffeeTimeCountDownRemain = 0;
			
			} else {
				playerData.Bonus.CoffeeTimeCountDownRemain -= lastIdleTime;
			}

			playerData.Detail.MakingCoffeeTimeCountDown = playerData.Detail.MakingCoffeeTimeCountDown - lastIdleTime;

			if (playerData.Detail.MakingCoffeeTimeCountDown < 0) {
				playerData.Detail.MakingCoffeeTimeCountDown = 0;
			}
		}

		void ResetFogAway ()
		{
			// Nothing happens unless the fog bonus is applied. In that case profit is scaled by
			// the bonus's inverse, room revenue is recalculated unless coffee time is active, and
			// the revenue-rate change is announced.
			if (playerData.Bonus.IsApplyFogAway) {
				isResetFogAway = true;
				playerData.Bonus.IsApplyFogAway = false;
	
				ZombieMath.IncreaseAllProfit (1f / ZombieGameConstant.FogAwayProfitBonus, playerData);

				if (!playerData.Bonus.IsCoffeeTimeActivated)
					ZombieMath.ReCalculatedAllRoomRevenue (roomViewModelList, playerData);
				playerData.Bonus.FogAwayTimeRemain = 0;
				
				dispatcher.Dispatch (GameEvent.OnChangeRevenuerate);
			}
		}
	}
}
