using System;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    // The late game played from the host, by a player whose well-advanced save another device pushed to the server and
    // who restored it (ServiceJobsTests.RestoreServerCopy): moving on, the 9th room and blueprints, coming back with the
    // daily double and the flying zombie, the triple reward, the level-up achievements.
    public class LateGameJobsTests
    {
        /// <summary>A pushed save with the first rooms built, each at a level, with or without a manager.</summary>
        internal static JsonObject Save(int builtRooms, double gas, int level = 10, bool managers = false)
        {
            var rooms = new JsonArray();
            var ids = new JsonArray();
            for (int id = 1; id <= builtRooms; id++)
            {
                ids.Add(id);
                rooms.Add(new JsonObject
                {
                    ["ID"] = id, ["IsUnlocked"] = true, ["Level"] = level, ["AutoCollectProduction"] = managers, ["ProfitBonus"] = 1,
                    ["LoadingTimeBonus"] = 1, ["LevelUpPriceUpgradeBonus"] = 1, ["LevelUpPriceReduceTemp"] = 1, ["LevelUpPriceReducePermanent"] = 1,
                });
            }
            return new JsonObject
            {
                ["Detail"] = new JsonObject { ["Gas"] = gas, ["Level"] = 12, ["Diamond"] = 300, ["TotalGasSinceLastTimeReset"] = 1e13, ["RoomIDUlockedCollection"] = ids },
                ["Bonus"] = new JsonObject { ["PermamentProfitBonus"] = 1, ["ProfitBonus"] = 1, ["LoadingTimeBonus"] = 1, ["SurvivorProfitBonus"] = 0.02 },
                ["OtherInfo"] = new JsonObject(), ["Car"] = new JsonObject { ["DisatanceBonus"] = 1, ["Level"] = 1 }, ["Tap"] = new JsonObject(),
                ["RoomData"] = rooms,
            };
        }

        internal static string Play(HostRun run, JsonObject save, params string[] commands)
        {
            ServiceJobsTests.RestoreServerCopy(run, save.ToJsonString());
            return run.Play(commands);
        }

        [Fact]
        public void MovingOnTradesTheRoomsAndGasForSurvivorsAndTheResetIsSaved()
        {
            using (var run = new HostRun())
            {
                const string letsGo = "tap GameRoot/MovingOnPreperationPopupView/letGo/btnGoToNextState";
                var save = Save(5, 5000);
                // the last move was a day less a minute ago
                save["Detail"]["LastTimeUsedMovingOn"] = DateTime.Now.AddSeconds(60 - 86400).Ticks;
                string output = Play(run, save, "wait 3", "tap GameRoot/RoomHUDView/RoomID_5/buildFloorUI/btnBuildFloor",
                    "wait 1", "tap GameRoot/GoView/btnGO", "wait 70", letsGo, "wait 12", "tap GameRoot/MovingOnFinishedPopupView/btnAwesome", "wait 12",
                    "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "tap GameRoot/CoffeeTimeStartPopupView/btnFreeCoffeeTime", "quit");
                // the garage (ID 6) unlocks moving on
                Assert.Contains("+ GameRoot/GoView/btnGO", RoomJobsTests.After(output, "tap GameRoot/RoomHUDView/RoomID_5"));
                // Let's Go waits for the day to pass, then comes back in the open popup
                Assert.Matches(@"\+ GameRoot/MovingOnPreperationPopupView/lbGoNowCountDown: \d+SEC", output);
                Assert.Contains("+ GameRoot/MovingOnPreperationPopupView/letGo/btnGoToNextState", RoomJobsTests.After(output, "wait 70"));
                Assert.Contains("+ GameRoot/MovingOnPreperationPopupView/lbTotalSurvivor: +1.38K", output);
                string moved = RoomJobsTests.After(output, letsGo);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 0", moved);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbSurvivor: 1.38K", moved);
                Assert.Contains("+ GameRoot/MovingOnFinishedPopupView/lbTotalSurvivors: 1.38K", moved);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_1/buildFloorUI/lbRoomPrice: 15", moved);
                Assert.Contains("- GameRoot/RoomHUDView/RoomID_1/roomUI", RoomJobsTests.After(output, "tap GameRoot/MovingOnFinishedPopupView"));
                // no zombie walks in while moving on; once they are back, a coffee time hides them
                Assert.DoesNotContain("+ GameRoot/ZombieRoot/", moved.Substring(0, moved.IndexOf("> tap GameRoot/MovingOnFinishedPopupView", StringComparison.Ordinal)));
                Assert.Contains("- GameRoot/ZombieRoot/", RoomJobsTests.After(output, "tap GameRoot/CoffeeTimeStartPopupView"));
                Assert.DoesNotContain("Exception", output);

                // the next launch starts over from the first room, with the survivors kept
                string next = run.Play("wait 3", "screen", "quit");
                Assert.Contains("GameRoot/RoomHUDView/RoomID_0/buildFloorUI/lbRoomPrice: 0", next);
                Assert.Contains("GameRoot/PlayerInfoView/lbSurvivor: 1.38K", next);
                Assert.DoesNotContain("RoomID_2", next);
            }
        }

        [Fact]
        public void TheFirstNinthRoomShowsTheBlueprintsAndTheTenthIsBuiltWithItsParts()
        {
            using (var run = new HostRun())
            {
                var save = Save(8, 60000);
                save["RoomData"].AsArray().Add(new JsonObject { ["ID"] = 10, ["BluePrintIDs"] = new JsonArray(1, 2, 3, 4) });
                const string buildLaboratory = "tap GameRoot/RoomHUDView/RoomID_9/buildFloorWithBluePrintUI/btnBluePrint";
                string output = Play(run, save, "wait 3", "tap GameRoot/RoomHUDView/RoomID_8/buildFloorUI/btnBuildFloor", "wait 1", buildLaboratory, "quit");
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_0/normalUI/smallBluePrint", output);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_9/buildFloorWithBluePrintUI/lbRoomPrice: 40K", output);
                string built = RoomJobsTests.After(output, buildLaboratory);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 5K", built);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_10/buildFloorWithBluePrintUI/lbRoomPrice: 100K", built);
            }
        }

        [Fact]
        public void ComingBackToFullRoomsOffersTheDailyDoubleOnceADay()
        {
            using (var run = new HostRun())
            {
                string output = Play(run, Save(5, 1000, 50, managers: true), "wait 3", "away 3600",
                    "tap GameRoot/CommingBackPopupView/btnCollectNow", "wait 1", "away 3600", "quit");
                Assert.Contains("+ GameRoot/CommingBackPopupView/lbTotalGasWhileAway: 3.63M", output);
                Assert.Contains("+ GameRoot/CommingBackPopupView/lbCollectNow: TID_BT_DAILYDOUBLE_1", output);
                // the video doubles what waits in the rooms
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_4/normalUI/lbGasProduction: 3.6M", RoomJobsTests.After(output, "tap GameRoot/CommingBackPopupView"));
                Assert.Contains("+ GameRoot/CommingBackPopupView/lbCollectNow: TID_BT_DAILYDOUBLE_2", RoomJobsTests.After(output, "wait 1"));
            }
        }

        [Fact]
        public void AfterALongAbsenceAFlyingZombieComesAndItsRewardIsTripledByAVideo()
        {
            using (var run = new HostRun())
            {
                var save = Save(5, 1000, 50, managers: true);
                save["LastTimePlayed"] = DateTime.Now.AddHours(-2).Ticks;
                const string kill = "tap GameRoot/RootView/ZombieFly(Clone)/flyPigItem";
                string output = Play(run, save, "wait 3", "tap GameRoot/CommingBackPopupView/btnCollectNow", "wait 9", kill,
                    "tap GameRoot/TripleRewardPopupView/StartObject/watchAdsButton", "tap GameRoot/TripleRewardPopupView/StartObject/watchAdsButton", "quit");
                // two hours, and the seconds the restoring run played on the device's clock
                Assert.Matches(@"\+ GameRoot/CommingBackPopupView/lbTotalGasWhileAway: 7\.2\dM", output);
                Assert.Contains("+ GameRoot/RootView/ZombieFly(Clone)/flyPigItem", output);
                // The pig drops gas, diamonds or a toolbox by chance; whichever it is, the video triples it.
                var reward = System.Text.RegularExpressions.Regex.Match(RoomJobsTests.After(output, kill), @"\+ GameRoot/TripleRewardPopupView/rewardText: (\d+) TID_KILLFLYZOMBIE_");
                Assert.True(reward.Success);
                string tripled = RoomJobsTests.After(output, "tap GameRoot/TripleRewardPopupView/StartObject/watchAdsButton");
                Assert.Contains("~ GameRoot/TripleRewardPopupView/tripleRewardText: " + 3 * int.Parse(reward.Groups[1].Value) + " TID_KILLFLYZOMBIE_", tripled);
                // the offer is gone once taken: it pays once
                Assert.Contains("no button at GameRoot/TripleRewardPopupView/StartObject/watchAdsButton", tripled);
            }
        }

        [Fact]
        public void TheLastRoomToReachLevelTwentyFiveEarnsTheRoomAndTheAllRoomsAchievements()
        {
            using (var run = new HostRun())
            {
                var save = Save(15, 1e9, 25);
                save["RoomData"][0]["Level"] = 24;
                const string levelUp = "tap GameRoot/RoomHUDView/RoomID_0/levelUpUI/btnLevelUp";
                string output = Play(run, save, "wait 3", "tap GameRoot/LevelUpView/btnLevelUp", levelUp, "quit");
                string leveled = RoomJobsTests.After(output, levelUp);
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_0/levelUpUI/lbLevel: 25", leveled);
                // the room's own achievement names the next one (level 50: 2x faster)
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_0/levelUpUI/lbMessage: TID_LEVELUP_102x faster", leveled);
                Assert.Contains("~ GameRoot/LevelUpStateInfo/allRoomAchievement: All room reached lv 25: x2 profit in every room", leveled);
            }
        }
    }
}
