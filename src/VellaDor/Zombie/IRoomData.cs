/*
 * Contract for one room's state: unlock, level and display flags, float bonus and loading-time
 * values, blueprint and unlock-condition objects, friend count and ids, and revenue and price
 * amounts held as BigDouble. SetToDefaultValue resets the room and ToJson returns a JSONObject for
 * saving.
 */
using System.Collections.Generic;
using VellaDor.Big;
using Newtonsoft.Json;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Room state shared by saving and the room logic.
    /// </summary>
    public interface IRoomData
    {
        bool AutoCollectProduction { get; set; }
        bool RateDisplay { get; set; }
        bool IsUnlocked { get; set; }
        int Level { get; set; }
        int FacebookFriendNumber { get; set; }
        float LoadingTimeBonus { get; set; }
        float ProfitBonus { get; set; }
        /// <summary>
        /// Permanent and temporary level-up price reductions are kept in separate fields, alongside
        /// the upgrade bonus.
        /// </summary>
        float LevelUpPriceReducePermanent { get; set; }
        float LevelUpPriceReduceTemp { get; set; }
        float LevelUpPriceUpgradeBonus { get; set; }
        int DoubleProfitUpgradeTime { get; set; }
        BluePrintCollection BluePrint { get; set; }
        [JsonIgnore]
        RoomUnlockCondition UnlockCondition { get; set; }
        RoomInfo Info { get; set; }
        bool IsGathered { get; set; }
        float CurrentLoadingTime { get; set; }
        BigDouble RoomRevenue { get; set; }
        BigDouble CurrentRoomRevenue { get; set; }
        float TotalLoadingTime { get; set; }
        BigDouble NextUpgradePrice { get; set; }
        /// <summary>
        /// Revenue, current revenue, per-second revenue and the next upgrade price all use
        /// BigDouble, while loading times stay float.
        /// </summary>
        BigDouble RoomRevenuePerSecond { get; set; }
        bool IsAbleToBuildWithBluePrint { get; set; }
        List<string> FriendIDs { get; set; }
        int NextLevelEffected { get; set; }
        int PreviousLevelEffected { get; set; }
        bool ActiveBluePrintEffect { get; set; }
        void SetToDefaultValue();
        JSONObject ToJson();
    }
}
