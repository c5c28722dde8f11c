/*
 * Saved and runtime state for one room: level, bonus multipliers, price reductions, Facebook
 * friends, blueprints, loading time and revenue. Public properties go to Newtonsoft JSON, while
 * room info, unlock conditions and the level markers carry JsonIgnore and come back null or zero
 * after loading. RoomRevenue and TotalLoadingTime share private backing fields and keep
 * RoomRevenuePerSecond in step. SetToDefaultValue resets per-run values, and ToJson writes a
 * JSONObject of the stored fields.
 */
namespace VellaDor.Zombie
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using VellaDor.Zombie.Common;
    using VellaDor.Big;
    using Newtonsoft.Json;
    using strange.extensions.context.api;
    using VellaDor.Utils;
    using strange.extensions.dispatcher.eventdispatcher.api;

    [Serializable]
    public class RoomData : IRoomData
    {
        /// <summary>
        /// Filled by the strange injector from the context dispatcher key and excluded from JSON;
        /// it stays null on an instance that is never injected.
        /// </summary>
        [JsonIgnore]
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        private Dictionary<string, string> data;

        /// <summary>
        /// Level, multipliers and price reductions start at 1; IsUnlocked and
        /// IsAbleToBuildWithBluePrint keep their false defaults, and Info and UnlockCondition stay
        /// null until assigned.
        /// </summary>
        public RoomData ()
        {
            BluePrint = new BluePrintCollection ();
            FriendIDs = new List<string> ();
            Level = 1;
            LoadingTimeBonus = 1.0f;
            ProfitBonus = 1.0f;
            IsGathered = false;
            AutoCollectProduction = false;
            RateDisplay = false;
            FacebookFriendNumber = 0;
            LevelUpPriceReducePermanent = 1;
            LevelUpPriceReduceTemp = 1;
            ActiveBluePrintEffect = false;

            DoubleProfitUpgradeTime = 0;
            LevelUpPriceUpgradeBonus = 1;
        }

        public bool AutoCollectProduction { get; set; }

        public bool RateDisplay { get; set; }

        public bool IsUnlocked { get; set; }

        public int Level { get; set; }

        public int FacebookFriendNumber { get; set; }

        public float LoadingTimeBonus { get; set; }

        public float LevelUpPriceReducePermanent { get; set; }

        public float LevelUpPriceReduceTemp { get; set; }

        public float ProfitBonus { get; set; }

        public int DoubleProfitUpgradeTime { get; set; }

        public bool IsAbleToBuildWithBluePrint { get; set; }

        public float LevelUpPriceUpgradeBonus { get; set; }

        public BluePrintCollection BluePrint { get; set; }

        [JsonIgnore]
        public RoomUnlockCondition UnlockCondition { get; set; }

        [JsonIgnore]
        public RoomInfo Info { get; set; }

        [JsonIgnore]
        public bool IsGathered { get; set; }

        public float CurrentLoadingTime { get; set; }

        public override string ToString ()
        {
            return JsonConvert.SerializeObject (this);
        }

        [JsonIgnore]
        public int NextLevelEffected { get; set; }

        [JsonIgnore]
        public int PreviousLevelEffected { get; set; }
            
        public List<string> FriendIDs { get; set; }

        public bool ActiveBluePrintEffect { get; set; }

        /// <summary>
        /// Setting revenue recomputes RoomRevenuePerSecond from the current loading time, so 100
        /// over 4 seconds gives 25; with a loading time of 0 or less the division is skipped and
        /// the old rate stays.
        /// </summary>
        public BigDouble RoomRevenue {
            get {
                return _roomRevenue;
            }
            set {
                _roomRevenue = value;
                if (_totalLoadingTime > 0) {
                    RoomRevenuePerSecond = _roomRevenue / _totalLoadingTime;
                }
            }
        }

        public BigDouble CurrentRoomRevenue { get; set; }

        /// <summary>
        /// Same recomputation from the other side, so with a positive loading time the two setters
        /// can run in either order and the rate is correct after the second.
        /// </summary>
        public float TotalLoadingTime {
            get {
                return _totalLoadingTime;
            }
            set {
                _totalLoadingTime = value;
                if (_totalLoadingTime > 0) {
                    RoomRevenuePerSecond = _roomRevenue / _totalLoadingTime;
                }
            }
        }

        public BigDouble NextUpgradePrice { get; set; }

        public BigDouble RoomRevenuePerSecond { get; set; }

        [JsonIgnore]
        private BigDouble _roomRevenue;

        [JsonIgnore]
        private float _totalLoadingTime;

        /// <summary>
        /// Resets the per-run values; LevelUpPriceReducePermanent, DoubleProfitUpgradeTime,
        /// ActiveBluePrintEffect, RoomRevenue and NextUpgradePrice are kept.
        /// </summary>
        public void SetToDefaultValue ()
        {
            FriendIDs = new List<string> ();
            LevelUpPriceUpgradeBonus = 1;

            Level = 1;
            LoadingTimeBonus = 1.0f;
            // Goes through the property setter, so RoomRevenuePerSecond becomes RoomRevenue
            // divided by 1, equal to the kept revenue.
            TotalLoadingTime = 1.0f;
            ProfitBonus = 1.0f;
            IsGathered = false;
            AutoCollectProduction = false;
            RateDisplay = false;
            IsUnlocked = false;
            CurrentRoomRevenue = 0;
            LevelUpPriceReduceTemp = 1;

            NextLevelEffected = 25;
            PreviousLevelEffected = 0;

            // The && keeps Info.ID from being read when the flag is false; otherwise Info and
            // UnlockCondition must be set. Rooms with ID 10 or more get a fresh list
            // 1..BlueprintNumber, so 3 yields [1, 2, 3] and 0 leaves it empty; lower IDs keep
            // their list.
            if (IsAbleToBuildWithBluePrint == true && Info.ID >= 10) {
                BluePrint.Data.Clear ();

                for (int i = 1; i <= UnlockCondition.BlueprintNumber; i++) {
                    BluePrint.Data.Add (i);
                }
            }

        }

        /// <summary>
        /// Reads Info.ID, so Info must be set. FriendIDs and the blueprint list become JSONObject
        /// arrays, the latter under the key BluePrintIDs; revenue, total loading time, upgrade
        /// price, revenue rate and ActiveBluePrintEffect are not written.
        /// </summary>
        public JSONObject ToJson ()
        {
            JSONObject results = new JSONObject ();
            results.AddField ("AutoCollectProduction", AutoCollectProduction);
            results.AddField ("ID", Info.ID);
            results.AddField ("RateDisplay", RateDisplay);
            results.AddField ("IsUnlocked", IsUnlocked);
            results.AddField ("Level", Level);
            results.AddField ("FacebookFriendNumber", FacebookFriendNumber);
            results.AddField ("LoadingTimeBonus", LoadingTimeBonus);
            results.AddField ("ProfitBonus", ProfitBonus);
            results.AddField ("LevelUpPriceReducePermanent", LevelUpPriceReducePermanent);
            results.AddField ("LevelUpPriceReduceTemp", LevelUpPriceReduceTemp);
            results.AddField ("LevelUpPriceUpgradeBonus", LevelUpPriceUpgradeBonus);
            results.AddField ("DoubleProfitUpgradeTime", DoubleProfitUpgradeTime);
            results.AddField ("CurrentLoadingTime", CurrentLoadingTime);
            results.AddField ("CurrentRoomRevenue", CurrentRoomRevenue.ToString ());
            results.AddField ("IsAbleToBuildWithBluePrint", IsAbleToBuildWithBluePrint);
            JSONObject friendCollection = new JSONObject ();
            for (int i = 0; i < FriendIDs.Count; i++) {
                friendCollection.Add (FriendIDs [i]);
            }
            results.AddField ("FriendIDs", friendCollection);
            JSONObject blueprintCollection = new JSONObject ();
            for (int i = 0; i < BluePrint.Data.Count; i++) {
                blueprintCollection.Add (BluePrint.Data [i]);
            }
            results.AddField ("BluePrintIDs", blueprintCollection);
            return results;
        }
    }
}
