using System;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model.BluePrint;
using Newtonsoft.Json;
using P31.Player;
using strange.extensions.context.api;
using VellaDor.Zombie.Model;
using VellaDor.Big;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Room state shared by saving and the room logic.
    /// </summary>
    public interface IRoomData
    {
        RoomInfo Info             { get; set; }
        bool AutoCollectProduction{ get; set; }
        bool RateDisplay          { get; set; }
        bool IsUnlocked           { get; set; }
        int Level                 { get; set; }
        int FacebookFriendNumber  { get; set; }
        float LoadingTimeBonus    { get; set; }
        float LevelUpPriceReducePermanent    { get; set; }
        float LevelUpPriceReduceTemp   { get; set; }
        float ProfitBonus   { get; set; }
        int DoubleProfitUpgradeTime   { get; set; }
        bool IsAbleToBuildWithBluePrint   { get; set; }
        bool ActiveBluePrintEffect   { get; set; }
        float LevelUpPriceUpgradeBonus   { get; set; }
        BluePrintCollection BluePrint { get; set; }

        [JsonIgnore]
        RoomUnlockCondition UnlockCondition { get; set; }
    }

    /// <summary>
    /// Static room definition read from config.
    /// </summary>
    public interface IRoomInfo
    {
        /// <summary>
        /// Index start at 1
        /// </summary>
        int InId                  { get; set; }
        string Name               { get; set; }
        string Description        { get; set; }
        float DefaultLoadingTime  { get; set; }
        BigDouble PurchasePrice   { get; set; }
        BigDouble ProfitPerLevel  { get; set; }
        float FacebookFriendBonus { get; set; }
    }

}
