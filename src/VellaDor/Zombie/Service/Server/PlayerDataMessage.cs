/*
 * Serializable shapes of a player's saved state as exchanged with the server. PlayerDataMessage
 * wraps Data, which wraps Info, and Info groups the state into Detail, Bonus, OtherInfo, Car, Tap
 * and a list of RoomData. PlayerDataResponse walks message.data.info and copies each section into
 * game models. Amounts such as gas, diamonds and room revenue are plain doubles here and become
 * BigDouble only at that copy step. The deviceId, email and facebookId properties share their
 * names with the keys PlayerSynchronizeRequest adds when uploading.
 */
using System;
using System.Collections.Generic;
using VellaDor.Zombie.Service.Server;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace  VellaDor.Zombie.Service.Server
{
    /// <summary>
    /// Top-level payload of a player-data reply; PlayerDataResponse exposes it as its message
    /// property.
    /// </summary>
    [Serializable]
	public class PlayerDataMessage
	{
		public string deviceId { get; set; }
		public Data data { get; set; }
		public string email { get; set; }
		public string facebookId { get; set; }
	}

    [Serializable]
    public class Data
    {
        /// <summary>
        /// Single wrapper level; every PlayerDataResponse conversion reads through data.info, so a
        /// null here fails all of them.
        /// </summary>
        public Info info { get; set; }
    }

    [Serializable]
    public class Info
    {
        /// <summary>
        /// Tick count; PlayerSynchronizeRequest writes AlleyDateTime.NowTicks() under the same
        /// "LastTimePlayed" key.
        /// </summary>
        public long LastTimePlayed { get; set; }
		public Detail Detail { get; set; }
		public Bonus Bonus { get; set; }
		public OtherInfo OtherInfo { get; set; }
		public Car Car { get; set; }
		public Tap Tap { get; set; }
		/// <summary>
		/// One entry per room, matched to local rooms by ID in PlayerDataResponse.SetRoomData. A
		/// local room with no entry here is logged and left unchanged.
		/// </summary>
		public List<RoomData> RoomData { get; set; }
    }

	/// <summary>
	/// Per-room state. PlayerDataResponse copies every property except ID into an existing
	/// IRoomData. ID is used only to find the entry.
	/// </summary>
	[Serializable]
	public class RoomData
	{
		public bool AutoCollectProduction { get; set; }
		public int ID { get; set; }
		public bool RateDisplay { get; set; }
		public bool IsUnlocked { get; set; }
		public int Level { get; set; }
		public int FacebookFriendNumber { get; set; }
		public float LoadingTimeBonus { get; set; }
		public float ProfitBonus { get; set; }
		public float LevelUpPriceReducePermanent { get; set; }
		public float LevelUpPriceReduceTemp { get; set; }
		public float LevelUpPriceUpgradeBonus { get; set; }
		public int DoubleProfitUpgradeTime { get; set; }
		public bool IsGathered { get; set; }
		public float CurrentLoadingTime { get; set; }
		public double RoomRevenue { get; set; }
		public double CurrentRoomRevenue { get; set; }
		public bool IsAbleToBuildWithBluePrint { get; set; }
		/// <summary>
		/// May arrive null; PlayerDataResponse then substitutes an empty list, and does the same
		/// for BluePrintIDs.
		/// </summary>
		public List<string> FriendIDs { get; set; }
		public List<int> BluePrintIDs { get; set; }
	}

	[Serializable]
	public class Tap
	{
		public int Level { get; set; }
		public float ProfitBonus { get; set; }
		public int TotalTapSinceGameStart { get; set; }
	}

	[Serializable]
	public class Car
	{
		/// <summary>
		/// Spelled as it stands; PlayerDataResponse.SetVehicle copies it into
		/// Vehicle.DistanceBonus.
		/// </summary>
		public float DisatanceBonus { get; set; }
		public int Level { get; set; }
	}

	[Serializable]
	public class OtherInfo
	{
		public int TotalYoloBoostUsed { get; set; }
		public double TotalSurvivorSinceGameStarted { get; set; }
		public double TotalSurvivorUsed { get; set; }
		public int TotalOneBoxGasOpened { get; set; }
		public int TotalCoffeTimeUsed { get; set; }
		public int NumberOfOneBoxGas { get; set; }
		public int LifeTimeMovingOnFinished { get; set; }
		public bool FirstTimeUnlocked9thRoom { get; set; }
		public bool FirstTimeUseMovingOn { get; set; }
		public long LastTimeUseDailyDouble { get; set; }
		public long LifeTimeTap { get; set; }
		public int TotalLuckySpinUsed { get; set; }
		public int TotalBlueBoxOpened { get; set; }
		public int WatchingAdsTimes { get; set; }
		public int LifeTimeZombiesKilled { get; set; }
		public int DifferentRoom { get; set; }
		public int TotalInvitedFriends { get; set; }
		public bool IsUnlocked9thRoom { get; set; }
		public int TotalSpecialBoxOpened { get; set; }
		public bool FirstTimeLoginFacebookSucceed { get; set; }
		public bool FirstTimeClickOnAddFriendButton { get; set; }
		public bool FirstTimeClickOnLuckyWheelButton { get; set; }
		public bool IsShowedFlyZombie { get; set; }
		public double TotalTimePlayed { get; set; }
		public int TotalFlyingZombieKilled { get; set; }
		public int TotalLuckyWheelUsed { get; set; }
		public int TotalDailyDoubleUsed { get; set; }
		public double TotalDiamondsSpent { get; set; }
		public int NumberOfSmallPackBought { get; set; }
		public int NumberOfMediumPackBought { get; set; }
		public int NumberOfPopularPackBought { get; set; }
		public int NumberOfBestValueBought { get; set; }
		public string FacebookID { get; set; }
		public bool IsShowedManagerInstruction { get; set; }
		public bool IsShowedWorkShopManagerInstruction { get; set; }
	}

	/// <summary>
	/// Main progress and currency values. PlayerDataResponse.SetPlayerDetail wraps Gas, Diamond,
	/// Survivor and the gas totals in BigDouble and copies the rest as they are.
	/// </summary>
	[Serializable]
	public class Detail
	{
		public double PreviousSurvivorFromLastTimeRestart { get; set; }
		public int LuckySpinRemain { get; set; }
		public bool IsMovingOnUnlocked { get; set; }
		public int Level { get; set; }
		public double Gas { get; set; }
		public double Diamond { get; set; }
		public double Survivor { get; set; }
		public double TotalGasSinceLastTimeReset { get; set; }
		public double TotalLifeTimeGas { get; set; }
		public int Toolbox { get; set; }
		public int MakingCoffeeTimeCountDown { get; set; }
		public int TotalRoomUnderTenUnlocked { get; set; }
		/// <summary>
		/// Null is replaced with an empty list on load, as is RoomIDUlockedCollection.
		/// </summary>
		public List<int> BoughtItemIDCollection { get; set; }
		public int NoOfTap { get; set; }
		public int LuckSpineCummutative { get; set; }
		public long LastTimeUsedFogAway { get; set; }
		public long LastTimeUsedMovingOn { get; set; }
		public long LastTimeUsedLuckySpinOffer { get; set; }
		public int LuckySpinOfferTimeRemain { get; set; }
		public int SaleManOfferTime { get; set; }
		public long FirstTimeFacebookFriendsActivated { get; set; }
		public List<int> RoomIDUlockedCollection { get; set; }
		public double SessionGasEarning { get; set; }
	}

	/// <summary>
	/// Timed and permanent boost state, copied field by field into GlobalBonus by
	/// PlayerDataResponse.SetBonus.
	/// </summary>
	[Serializable]
	public class Bonus
	{
		public int CoffeeTimeCountDownRemain { get; set; }
		public float PermamentProfitBonus { get; set; }
		public float ProfitBonus { get; set; }
		public float LoadingTimeBonus { get; set; }
		public float SurvivorProfitBonus { get; set; }
		public float ProfitBonusPerFBFriend { get; set; }
		public bool IsApplyFogAway { get; set; }
		public int FogAwayTimeRemain { get; set; }
		public int FacebookTimeRemain { get; set; }
		public bool IsCoffeeTimeActivated { get; set; }
		public bool IsFacebookFriendsActivated { get; set; }
		public bool IsSuperCoffeeTimeAvailable { get; set; }
	}
}
