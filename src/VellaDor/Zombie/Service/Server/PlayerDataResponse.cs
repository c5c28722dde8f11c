/*
 * Reply to a player-data request, with the message property holding the nested server payload.
 * Each Set method builds a new game model from one section of message.data.info. Large amounts are
 * converted from double to BigDouble, and null lists become empty lists. SetRoomData works
 * differently: it overwrites existing room models in place, matching them to server rooms by ID.
 * Every method dereferences message.data.info and its section directly, so a null anywhere on that
 * path throws NullReferenceException. Only the room path catches and logs the exception.
 */
using VellaDor;
using VellaDor.Big;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie.Service.Server;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System;

namespace VellaDor.Zombie.Service.Server
{
    [Serializable]
	public class PlayerDataResponse : BaseResponse
    {
        public string statusCode { get; set; }
        public int code { get; set; }
        public PlayerDataMessage message { get; set; }

        /// <summary>
        /// Refreshes room models from the message by delegating to SetRoomData.
        /// </summary>
        public void ReAssignData(IPlayerData data, RoomViewModelCollection roomDataCollection)
        {
			SetRoomData(roomDataCollection);
        }

		/// <summary>
		/// Returns a new PlayerDetail from the Detail section. Copied lists are shared by
		/// reference, not duplicated, so later changes to either side affect the same list.
		/// </summary>
		public PlayerDetail SetPlayerDetail()
        {
			PlayerDetail pd = new PlayerDetail();
			VellaDor.Zombie.Service.Server.Detail d = message.data.info.Detail;
			// A missing list from the server becomes an empty list, so callers never receive null
			// for either collection.
			if (d.BoughtItemIDCollection != null)
			{
				pd.BoughtItemIDCollection = d.BoughtItemIDCollection;	
			}
			else
			{
			pd.BoughtItemIDCollection = new List<int>();
			}

			if (d.RoomIDUlockedCollection != null)
			{
				pd.RoomIDUlockedCollection = d.RoomIDUlockedCollection;
			}
			else
			{
			pd.RoomIDUlockedCollection = new List<int>();
			}
			
			// Currency-like doubles are wrapped in BigDouble. Counters, flags and tick timestamps
			// are copied as plain values.
			pd.Diamond = new BigDouble(d.Diamond); 
			pd.PreviousSurvivorFromLastTimeRestart = d.PreviousSurvivorFromLastTimeRestart; 
			pd.Gas = new BigDouble(d.Gas); 
			pd.Survivor = new BigDouble(d.Survivor); 
			pd.IsMovingOnUnlocked = d.IsMovingOnUnlocked;
			pd.LastTimeUsedFogAway = d.LastTimeUsedFogAway; 
			pd.PreviousSurvivorFromLastTimeRestart = d.PreviousSurvivorFromLastTimeRestart; 
			pd.LuckySpinRemain = d.LuckySpinRemain; 
			pd.LastTimeUsedLuckySpinOffer = d.LastTimeUsedLuckySpinOffer; 
			pd.LastTimeUsedMovingOn = d.LastTimeUsedMovingOn; 
			pd.Level = d.Level; 
			pd.LuckSpineCummutative = d.LuckSpineCummutative; 
			pd.LuckySpinOfferTimeRemain = d.LuckySpinOfferTimeRemain; 
			pd.MakingCoffeeTimeCountDown = d.MakingCoffeeTimeCountDown; 
			pd.NoOfTap = d.NoOfTap; 
			pd.SaleManOfferTime = d.SaleManOfferTime;
			pd.SessionGasEarning = new BigDouble(d.SessionGasEarning); 
			pd.Toolbox = d.Toolbox; 
			pd.TotalGasSinceLastTimeReset = new BigDouble(d.TotalGasSinceLastTimeReset); 
			pd.TotalLifeTimeGas = new BigDouble(d.TotalLifeTimeGas); 
			pd.TotalRoomUnderTenUnlocked = d.TotalRoomUnderTenUnlocked;
			return pd;
        }

		/// <summary>
		/// Returns a new PlayerOtherInformation holding the counters and first-time flags listed
		/// below. OtherInfo properties not named here are left at their defaults.
		/// </summary>
		public PlayerOtherInformation SetPlayerOtherInformation()
        {
			PlayerOtherInformation poi = new PlayerOtherInformation();
			OtherInfo otherInfo = message.data.info.OtherInfo;
			poi.TotalYoloBoostUsed = otherInfo.TotalYoloBoostUsed;
			poi.FacebookID = otherInfo.FacebookID;
			poi.FirstTimeClickOnAddFriendButton = otherInfo.FirstTimeClickOnAddFriendButton;
			poi.FirstTimeClickOnLuckyWheelButton = otherInfo.FirstTimeClickOnLuckyWheelButton;
			poi.FirstTimeLoginFacebookSucceed = otherInfo.FirstTimeLoginFacebookSucceed;
			poi.FirstTimeUnlocked9thRoom = otherInfo.FirstTimeUnlocked9thRoom;
			poi.FirstTimeUseMovingOn = otherInfo.FirstTimeUseMovingOn;
			poi.IsUnlocked9thRoom = otherInfo.IsUnlocked9thRoom;
			poi.IsShowedFlyZombie = otherInfo.IsShowedFlyZombie;
			poi.LastTimeUseDailyDouble = otherInfo.LastTimeUseDailyDouble;
			poi.LifeTimeMovingOnFinished = otherInfo.LifeTimeMovingOnFinished;
			poi.LifeTimeTap = otherInfo.LifeTimeTap;
			poi.LifeTimeZombiesKilled = otherInfo.LifeTimeZombiesKilled;
			poi.NumberOfBestValueBought = otherInfo.NumberOfBestValueBought;
			poi.NumberOfMediumPackBought = otherInfo.NumberOfMediumPackBought;
			poi.NumberOfOneBoxGas = otherInfo.NumberOfOneBoxGas;
			poi.NumberOfPopularPackBought = otherInfo.NumberOfPopularPackBought;
			poi.NumberOfSmallPackBought = otherInfo.NumberOfSmallPackBought;
			poi.TotalBlueBoxOpened = otherInfo.TotalBlueBoxOpened;
			poi.TotalCoffeTimeUsed = otherInfo.TotalCoffeTimeUsed;
			poi.TotalDailyDoubleUsed = otherInfo.TotalDailyDoubleUsed;
			poi.TotalDiamondsSpent = otherInfo.TotalDiamondsSpent;
			poi.TotalFlyingZombieKilled = otherInfo.TotalFlyingZombieKilled;
			poi.TotalInvitedFriends = otherInfo.TotalInvitedFriends;
			poi.TotalLuckySpinUsed = otherInfo.TotalLuckySpinUsed;
			poi.TotalOneBoxGasOpened = otherInfo.TotalOneBoxGasOpened;
			poi.TotalSpecialBoxOpened = otherInfo.TotalSpecialBoxOpened;
			poi.TotalSurvivorSinceGameStarted = otherInfo.TotalSurvivorSinceGameStarted;
			poi.TotalSurvivorUsed = otherInfo.TotalSurvivorUsed;
			poi.IsShowedManagerInstruction = otherInfo.IsShowedManagerInstruction;
			poi.IsShowedWorkShopManagerInstruction = otherInfo.IsShowedWorkShopManagerInstruction;
			return poi;
        }

		/// <summary>
		/// Returns a new TapBonus from the Tap section, copying all three values.
		/// </summary>
		public TapBonus SetTapBonus()
        {
			TapBonus tb = new TapBonus();
			Tap tap = message.data.info.Tap;
			tb.Level = tap.Level;
			tb.ProfitBonus = tap.ProfitBonus;
			tb.TotalTapSinceGameStart = tap.TotalTapSinceGameStart;
			return tb;
        }

		/// <summary>
		/// Returns a new Vehicle, mapping the server's DisatanceBonus to DistanceBonus.
		/// </summary>
		public Vehicle SetVehicle()
		{
			Vehicle vehicle = new Vehicle();
			Car car = message.data.info.Car;
			vehicle.DistanceBonus = car.DisatanceBonus;
			vehicle.Level = car.Level;
			return vehicle;
		}

        /// <summary>
        /// Returns a new GlobalBonus with the boost flags, remaining times and bonus factors copied
        /// one to one.
        /// </summary>
        public GlobalBonus SetBonus()
        {
			GlobalBonus gb = new GlobalBonus();
			Bonus b = message.data.info.Bonus;
			gb.PermamentProfitBonus = b.PermamentProfitBonus;
			gb.ProfitBonus = b.ProfitBonus;
			gb.LoadingTimeBonus = b.LoadingTimeBonus;
			gb.SurvivorProfitBonus = b.SurvivorProfitBonus;
			gb.IsFacebookFriendsActivated = b.IsFacebookFriendsActivated;
			gb.IsApplyFogAway = b.IsApplyFogAway;
			gb.IsCoffeeTimeActivated = b.IsCoffeeTimeActivated;
			gb.FogAwayTimeRemain = b.FogAwayTimeRemain;
			gb.ProfitBonusPerFBFriend = b.ProfitBonusPerFBFriend;
			gb.FacebookTimeRemain = b.FacebookTimeRemain;
			gb.IsSuperCoffeeTimeAvailable = b.IsSuperCoffeeTimeAvailable;
			gb.CoffeeTimeCountDownRemain = b.CoffeeTimeCountDownRemain;
			return gb;
        }

        /// <summary>
        /// For each room view model, finds the server room with the same ID and rewrites the model
        /// from it. For example, with local rooms 1, 2 and 3 and server rooms 1 and 3, rooms 1 and
        /// 3 are updated, while room 2 logs an error and keeps its previous values.
        /// </summary>
        public void SetRoomData(RoomViewModelCollection roomDataCollection)
        {
            for (int i = 0; i < roomDataCollection.Count; i++)
            {
                var roomData = roomDataCollection[i].model;
                try
                {
                    // Find returns null when no ID matches, and the private overload then throws
                    // on its first property access, before anything is changed. A null RoomData
                    // list throws inside Find instead.
                    roomDataCollection[i].model = SetRoomData(roomData, message.data.info.RoomData.Find(e => e.ID == roomData.Info.ID));
                }
                catch (Exception e)
                {
					// The failure is logged per room and the loop continues, so one bad room does
					// not stop the remaining rooms from updating.
					Debugger.Log("Wrong data : " +e.Message);
                }
            }
        }

        /// <summary>
        /// Mutates the given model in place and returns that same instance, so the caller's
        /// assignment stores the object it already held. ID and Info are not touched.
        /// </summary>
        private IRoomData SetRoomData(IRoomData roomData, RoomData serverRoomData)
        {
            roomData.AutoCollectProduction = serverRoomData.AutoCollectProduction;
            // A new BluePrintCollection replaces any existing one, so local blueprint state is
            // discarded in favour of the server's IDs.
            roomData.BluePrint = new BluePrintCollection();
			if (serverRoomData.BluePrintIDs != null)
			{
				roomData.BluePrint.Data = serverRoomData.BluePrintIDs;	
			}
			else
			{
				roomData.BluePrint.Data = new List<int>();
			}

            roomData.CurrentLoadingTime = serverRoomData.CurrentLoadingTime;
            // Revenue values arrive as doubles and are wrapped in BigDouble, as for the player's
            // currencies.
            roomData.CurrentRoomRevenue = new BigDouble(serverRoomData.CurrentRoomRevenue);
            roomData.FacebookFriendNumber = serverRoomData.FacebookFriendNumber;
			if (serverRoomData.FriendIDs != null)
			{
				roomData.FriendIDs = serverRoomData.FriendIDs;	
			}
			else
			{
				roomData.FriendIDs = new List<string>();
			}
            roomData.IsAbleToBuildWithBluePrint = serverRoomData.IsAbleToBuildWithBluePrint;
            roomData.IsUnlocked = serverRoomData.IsUnlocked;
            roomData.IsGathered = serverRoomData.IsGathered;
            roomData.Level = serverRoomData.Level;
            roomData.LevelUpPriceReducePermanent = serverRoomData.LevelUpPriceReducePermanent;
            roomData.LevelUpPriceUpgradeBonus = serverRoomData.LevelUpPriceUpgradeBonus;
            roomData.LoadingTimeBonus = serverRoomData.LoadingTimeBonus;
            roomData.ProfitBonus = serverRoomData.ProfitBonus;
            roomData.RateDisplay = serverRoomData.RateDisplay;
            roomData.RoomRevenue = new BigDouble(serverRoomData.RoomRevenue);
            roomData.DoubleProfitUpgradeTime = serverRoomData.DoubleProfitUpgradeTime;
            roomData.LevelUpPriceReduceTemp = serverRoomData.LevelUpPriceReduceTemp;
            return roomData;
        }
    }
}
