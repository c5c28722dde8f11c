/*
 * Checks the game's economy formulas in ZombieMath against the room table the game ships. Load
 * reads a Unity text resource and deserializes it with Newtonsoft.Json. Rooms holds that table
 * once for all tests. Room and Player build the inputs, and each test changes a few bonus fields
 * before comparing the result with a value computed by hand.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Zombie;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The economy formulas on the rooms the game ships (src/Resources/Data).
    /// </summary>
    public class ZombieMathTests
    {
        static T Load<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(path).text);
        }

        static readonly List<RoomInfo> Rooms = Load<List<RoomInfo>>("Data/RoomInfo");

        static RoomData Room(int id, int level)
        {
            // Room ids are 1-based, so id 2 reads Rooms[1], and id 0 would fail on the list index.
            return new RoomData { Info = Rooms[id - 1], Level = level };
        }

        static PlayerData Player()
        {
            // The survivor profit bonus starts at zero so that the plain revenue check sees only
            // level times selling price.
            return new PlayerData { Detail = new PlayerDetail(), Bonus = new GlobalBonus { TotalSurivorProfitBonus = new BigDouble(0) }, Tap = new TapBonus(), Car = new Vehicle(), OtherInfo = new PlayerOtherInformation() };
        }

        [Fact]
        public void RoomRevenueIsLevelTimesSellingPriceTimesEachBonus()
        {
            PlayerData player = Player();
            RoomData room = Room(2, 10);
            // With the player's default bonuses, level 10 gives exactly 10 times the base selling
            // price.
            Assert.Equal(10 * Rooms[1].BaseSellingPrice, BigDouble.ToDouble(ZombieMath.RoomRevenue(room, player)));

            // Friends add their share to 1, each profit upgrade adds 2 (3 give 6, not 8), survivors
            // add to 1.
            player.Bonus.ProfitBonusPerFBFriend = 0.1f;
            room.FacebookFriendNumber = 3;
            room.DoubleProfitUpgradeTime = 3;
            player.Bonus.TotalSurivorProfitBonus = new BigDouble(1);
            // 0.1 per friend times 3 friends gives 1.3. Three upgrades give 2 × 3 = 6. A survivor
            // bonus of 1 gives 1 + 1 = 2.
            Assert.Equal(System.Math.Round(10 * Rooms[1].BaseSellingPrice * 1.3 * 6 * 2), BigDouble.ToDouble(ZombieMath.RoomRevenue(room, player)));
        }

        [Fact]
        public void UpgradePriceGrowsFromTheStartingPricePerNextLevelAndReductionsMultiply()
        {
            RoomInfo info = Rooms[4];
            RoomData room = Room(5, 9);
            // At level 9 the price to reach level 10 uses exponent 10, one more than the current
            // level.
            Assert.Equal(System.Math.Round(info.UpgradeStartingPrice * System.Math.Pow(info.PriceUpgradeIncreasingPerLevel, 10)), BigDouble.ToDouble(ZombieMath.RoomNextLevelUpgradePrice(room)));

            room.LevelUpPriceReduceTemp = 0.5f;
            room.LevelUpPriceReducePermanent = 0.5f;
            // The two 0.5 reductions multiply to 0.25 rather than adding up to a full discount.
            Assert.Equal(System.Math.Round(info.UpgradeStartingPrice * 0.25 * System.Math.Pow(info.PriceUpgradeIncreasingPerLevel, 10)), BigDouble.ToDouble(ZombieMath.RoomNextLevelUpgradePrice(room)));
        }

        [Fact]
        public void LoadingTimeIsBaseTimeTimesRoomAndPlayerBonus()
        {
            PlayerData player = Player();
            RoomData room = Room(4, 1);
            room.LoadingTimeBonus = 0.5f;
            player.Bonus.LoadingTimeBonus = 0.8f;
            // 0.5 × 0.8 = 0.4, compared to 4 decimal places because the values are floats.
            Assert.Equal(Rooms[3].BaseLoadingTime * 0.4f, ZombieMath.TotalRoomLoadingTime(room, player), 4);
        }

        [Fact]
        public void NextLevelExpFollowsLevelCurveLessKills()
        {
            // Kills are subtracted from the level curve: 50000 at level 100, 49000 after 1000
            // kills, and 0 at level 1.
            Assert.Equal(50000, ZombieMath.NextLevelExp(100, 0));
            Assert.Equal(49000, ZombieMath.NextLevelExp(100, 1000));
            Assert.Equal(21, ZombieMath.NextLevelExp(2, 0));
            Assert.Equal(0, ZombieMath.NextLevelExp(1, 0));
        }
    }
}
