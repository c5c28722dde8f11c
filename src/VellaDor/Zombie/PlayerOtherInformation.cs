/*
 * Keeps the player's lifetime counters, first-time flags and session facts as public fields that
 * other code reads directly, such as the Facebook login flag that AddFriendStep checks. ToJson
 * copies most of them into a fresh JSONObject whose keys are the field names. Five fields are left
 * out of that object: PlayerID, AlReadyOpenedGame, LastIdleTime, timeStartGame and
 * PlayerLoginTime.
 */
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
        /// <summary>
        /// Has no initializer, so it is null until something assigns it.
        /// </summary>
        public string PlayerID;

        /// <summary>
        /// Starts as an empty string rather than null, so a player never linked to Facebook still
        /// has a string to write under the FacebookID key.
        /// </summary>
        public string FacebookID = string.Empty;

        public bool AlReadyOpenedGame;

        public bool IsShowedFlyZombie;

        public bool IsUnlocked9thRoom;

        public bool FirstTimeUnlocked9thRoom;

        public bool FirstTimeUseMovingOn;

        public bool FirstTimeLoginFacebookSucceed;

        // A new player's first click on these buttons plays their tutorial step.
        public bool FirstTimeClickOnAddFriendButton = true;

        /// <summary>
        /// Starts true like FirstTimeClickOnAddFriendButton, while every other flag in the class
        /// starts false.
        /// </summary>
        public bool FirstTimeClickOnLuckyWheelButton = true;

        public bool IsShowedManagerInstruction;

        public bool IsShowedWorkShopManagerInstruction;

        /// <summary>
        /// Seconds the player was away before this session.
        /// </summary>
        public int LastIdleTime;

        /// <summary>
        /// Holds DateTime.MinValue until something assigns it.
        /// </summary>
        public DateTime timeStartGame;

        /// <summary>
        /// Seconds played over all sessions.
        /// </summary>
        public double TotalTimePlayed;

        public int PlayerLoginTime;

        /// <summary>
        /// Written by ToJson as a number, like LifeTimeTap, while the double fields are written as
        /// strings.
        /// </summary>
        public long LastTimeUseDailyDouble;

        /// <summary>
        /// A long rather than an int, so the count can pass 2,147,483,647.
        /// </summary>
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

        /// <summary>
        /// Doubles, unlike the int counters, and ToJson turns them into strings with ToString.
        /// </summary>
        public double TotalSurvivorSinceGameStarted;

        public double TotalSurvivorUsed;

        /// <summary>
        /// Starts at a BigDouble built from 0 instead of the type's default value.
        /// </summary>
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
            JSONObject jsonObject = new JSONObject();
            jsonObject.AddField("TotalYoloBoostUsed", TotalYoloBoostUsed);
            // double.ToString() follows the current culture, so the decimal separator in these
            // strings can depend on the device's settings.
            jsonObject.AddField("TotalSurvivorSinceGameStarted", TotalSurvivorSinceGameStarted.ToString());
            jsonObject.AddField("TotalSurvivorUsed", TotalSurvivorUsed.ToString());
            jsonObject.AddField("TotalOneBoxGasOpened", TotalOneBoxGasOpened);
            jsonObject.AddField("TotalCoffeTimeUsed", TotalCoffeTimeUsed);
            jsonObject.AddField("NumberOfOneBoxGas", NumberOfOneBoxGas);
            jsonObject.AddField("LifeTimeMovingOnFinished", LifeTimeMovingOnFinished);
            jsonObject.AddField("FirstTimeUnlocked9thRoom", FirstTimeUnlocked9thRoom);
            jsonObject.AddField("FirstTimeUseMovingOn", FirstTimeUseMovingOn);
            jsonObject.AddField("LastTimeUseDailyDouble", LastTimeUseDailyDouble);
            jsonObject.AddField("LifeTimeTap", LifeTimeTap);
            jsonObject.AddField("TotalLuckySpinUsed", TotalLuckySpinUsed);
            jsonObject.AddField("TotalBlueBoxOpened", TotalBlueBoxOpened);
            jsonObject.AddField("WatchingAdsTimes", WatchingAdsTimes);
            jsonObject.AddField("LifeTimeZombiesKilled", LifeTimeZombiesKilled);
            jsonObject.AddField("TotalInvitedFriends", TotalInvitedFriends);
            jsonObject.AddField("IsUnlocked9thRoom", IsUnlocked9thRoom);
            jsonObject.AddField("TotalSpecialBoxOpened", TotalSpecialBoxOpened);
            jsonObject.AddField("FirstTimeLoginFacebookSucceed", FirstTimeLoginFacebookSucceed);
            jsonObject.AddField("FirstTimeClickOnAddFriendButton", FirstTimeClickOnAddFriendButton);
            jsonObject.AddField("FirstTimeClickOnLuckyWheelButton", FirstTimeClickOnLuckyWheelButton);
            jsonObject.AddField("IsShowedFlyZombie", IsShowedFlyZombie);
            jsonObject.AddField("TotalTimePlayed", TotalTimePlayed.ToString());
            jsonObject.AddField("TotalFlyingZombieKilled", TotalFlyingZombieKilled);
            jsonObject.AddField("TotalDailyDoubleUsed", TotalDailyDoubleUsed);
            jsonObject.AddField("TotalDiamondsSpent", TotalDiamondsSpent.ToString());
            jsonObject.AddField("NumberOfSmallPackBought", NumberOfSmallPackBought);
            jsonObject.AddField("NumberOfMediumPackBought", NumberOfMediumPackBought);
            jsonObject.AddField("NumberOfPopularPackBought", NumberOfPopularPackBought);
            jsonObject.AddField("NumberOfBestValueBought", NumberOfBestValueBought);
            jsonObject.AddField("FacebookID", FacebookID);
            jsonObject.AddField("IsShowedManagerInstruction", IsShowedManagerInstruction);
            jsonObject.AddField("IsShowedWorkShopManagerInstruction", IsShowedWorkShopManagerInstruction);
            // Each call builds a new object, so changes to the returned JSON don't reach these
            // fields.
            return jsonObject;
        }
    }
}
