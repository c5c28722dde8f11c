using System;
using VellaDor.Big;

namespace VellaDor.Zombie
{
    /// <summary>
    /// The player's lifetime counters, first-time flags and session facts, saved with the player.
    /// </summary>
    [Serializable]
    public class PlayerOtherInformation
    {
        public string PlayerID;

        public string FacebookID = string.Empty;

        public bool AlReadyOpenedGame;

        public bool IsShowedFlyZombie;

        public bool IsUnlocked9thRoom;

        public bool FirstTimeUnlocked9thRoom;

        public bool FirstTimeUseMovingOn;

        public bool FirstTimeLoginFacebookSucceed;

        // A new player's first click on these buttons plays their tutorial step.
        public bool FirstTimeClickOnAddFriendButton = true;

        public bool FirstTimeClickOnLuckyWheelButton = true;

        public bool IsShowedManagerInstruction;

        public bool IsShowedWorkShopManagerInstruction;

        /// <summary>
        /// Seconds the player was away before this session.
        /// </summary>
        public int LastIdleTime;

        public DateTime timeStartGame;

        /// <summary>
        /// Seconds played over all sessions.
        /// </summary>
        public double TotalTimePlayed;

        public int PlayerLoginTime;

        public long LastTimeUseDailyDouble;

        public long LifeTimeTap;

        public int LifeTimeZombiesKilled;

        public int LifeTimeMovingOnFinished;

        public int TotalFlyingZombieKilled;

        public int TotalYoloBoostUsed;

        public int TotalCoffeTimeUsed;

        public int TotalDailyDoubleUsed;

        public int TotalLuckySpinUsed;

        public int TotalBlueBoxOpened;

        public int TotalSpecialBoxOpened;

        public int TotalOneBoxGasOpened;

        public int NumberOfOneBoxGas;

        public int TotalInvitedFriends;

        public int WatchingAdsTimes;

        public double TotalSurvivorSinceGameStarted;

        public double TotalSurvivorUsed;

        public BigDouble TotalDiamondsSpent = new BigDouble(0);

        public int NumberOfSmallPackBought;

        public int NumberOfMediumPackBought;

        public int NumberOfPopularPackBought;

        public int NumberOfBestValueBought;

        /// <summary>
        /// Keys follow the server's OtherInfo record; big numbers and doubles are written as
        /// strings.
        /// </summary>
        public JSONObject ToJson()
        {
            JSONObject a = new JSONObject();
            a.AddField("TotalYoloBoostUsed", TotalYoloBoostUsed);
            a.AddField("TotalSurvivorSinceGameStarted", TotalSurvivorSinceGameStarted.ToString());
            a.AddField("TotalSurvivorUsed", TotalSurvivorUsed.ToString());
            a.AddField("TotalOneBoxGasOpened", TotalOneBoxGasOpened);
            a.AddField("TotalCoffeTimeUsed", TotalCoffeTimeUsed);
            a.AddField("NumberOfOneBoxGas", NumberOfOneBoxGas);
            a.AddField("LifeTimeMovingOnFinished", LifeTimeMovingOnFinished);
            a.AddField("FirstTimeUnlocked9thRoom", FirstTimeUnlocked9thRoom);
            a.AddField("FirstTimeUseMovingOn", FirstTimeUseMovingOn);
            a.AddField("LastTimeUseDailyDouble", LastTimeUseDailyDouble);
            a.AddField("LifeTimeTap", LifeTimeTap);
            a.AddField("TotalLuckySpinUsed", TotalLuckySpinUsed);
            a.AddField("TotalBlueBoxOpened", TotalBlueBoxOpened);
            a.AddField("WatchingAdsTimes", WatchingAdsTimes);
            a.AddField("LifeTimeZombiesKilled", LifeTimeZombiesKilled);
            a.AddField("TotalInvitedFriends", TotalInvitedFriends);
            a.AddField("IsUnlocked9thRoom", IsUnlocked9thRoom);
            a.AddField("TotalSpecialBoxOpened", TotalSpecialBoxOpened);
            a.AddField("FirstTimeLoginFacebookSucceed", FirstTimeLoginFacebookSucceed);
            a.AddField("FirstTimeClickOnAddFriendButton", FirstTimeClickOnAddFriendButton);
            a.AddField("FirstTimeClickOnLuckyWheelButton", FirstTimeClickOnLuckyWheelButton);
            a.AddField("IsShowedFlyZombie", IsShowedFlyZombie);
            a.AddField("TotalTimePlayed", TotalTimePlayed.ToString());
            a.AddField("TotalFlyingZombieKilled", TotalFlyingZombieKilled);
            a.AddField("TotalDailyDoubleUsed", TotalDailyDoubleUsed);
            a.AddField("TotalDiamondsSpent", TotalDiamondsSpent.ToString());
            a.AddField("NumberOfSmallPackBought", NumberOfSmallPackBought);
            a.AddField("NumberOfMediumPackBought", NumberOfMediumPackBought);
            a.AddField("NumberOfPopularPackBought", NumberOfPopularPackBought);
            a.AddField("NumberOfBestValueBought", NumberOfBestValueBought);
            a.AddField("FacebookID", FacebookID);
            a.AddField("IsShowedManagerInstruction", IsShowedManagerInstruction);
            a.AddField("IsShowedWorkShopManagerInstruction", IsShowedWorkShopManagerInstruction);
            return a;
        }
    }
}
