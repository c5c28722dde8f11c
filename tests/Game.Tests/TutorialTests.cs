using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The first-session tutorial, played from a clean start by the taps a player makes; a relaunch skips it.
    public class TutorialTests
    {
        private const string Story = "tap GameRoot/FFGameStory/btnBackground";

        private static string Room(int id, string button)
        {
            return "tap GameRoot/RoomHUDView/RoomID_" + id + "/" + button;
        }

        // A second at a time, the player collects the gas of the built rooms.
        private static IEnumerable<string> Collect(int seconds, int rooms)
        {
            return Enumerable.Range(0, seconds).SelectMany(s => new[] { "wait 1" }.Concat(Enumerable.Range(0, rooms).Select(r => Room(r, "roomUI"))));
        }

        private static string[] TutorialTaps()
        {
            var taps = new List<string> { "wait 3", Story, Story, Room(0, "buildFloorUI/btnBuildFloor") };
            taps.AddRange(Collect(100, 1));
            taps.Add(Room(1, "buildFloorUI/btnBuildFloor"));
            taps.AddRange(Collect(160, 2));
            // level up both rooms while the gas lasts, then leave the level-up mode
            taps.AddRange(new[] { Story, "wait 1", "tap GameRoot/LevelUpView/btnLevelUp" });
            taps.AddRange(Enumerable.Repeat(Room(1, "levelUpUI/btnLevelUp"), 15).Concat(Enumerable.Repeat(Room(0, "levelUpUI/btnLevelUp"), 30)));
            taps.AddRange(new[] { "tap GameRoot/LevelUpView/btnLevelUp" });
            taps.AddRange(Collect(250, 2));
            // the shop's story comes at 500 gas; the player spends some on the garden before the shop tops it up again
            taps.AddRange(new[] { Story, "tap GameRoot/LevelUpView/btnLevelUp" });
            taps.AddRange(Enumerable.Repeat(Room(1, "levelUpUI/btnLevelUp"), 16));
            taps.AddRange(new[]
            {
                "tap GameRoot/LevelUpView/btnLevelUp", "wait 1", "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1",
                "tap GameRoot/UIShopView/gasCollection/Content/gasCollection_2/btnBuyItem", "key escape",
                "tap GameRoot/CloseButtonView/closeItem", "wait 17",
                Story, "wait 1", "tap GameRoot/FogAwayView/btnFogAway", "wait 1",
                "tap GameRoot/FogAwayStartPopupView/btnFreeYoloBoost", "wait 1", "tap GameRoot/FogAwayFinishPopupView/btnAwesome", "wait 17",
                Story, "wait 1", "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1", "tap GameRoot/ShopViewToggleGroup/DiamondUpgrade",
                "tap GameRoot/UIShopView/diamondCollection/Content/diamondCollection_44/btnBuyItem", "wait 1",
                "tap GameRoot/CloseButtonView/closeItem", "wait 17",
                Story, "wait 1", "tap GameRoot/ZombieRoot/ZombieTutorial(Clone)/walkerItem", "wait 17",
                Story, "wait 1", "tap GameRoot/CoffeeTimeView/coffeeReady/btnViewAd", "wait 1",
                "tap GameRoot/CoffeeTimeStartPopupView/btnFreeCoffeeTime", "wait 32", "tap GameRoot/CoffeeTimeFinishPopupView/btnAwesome",
                "wait 2", "quit",
            });
            return taps.ToArray();
        }

        [Fact]
        public void TheTutorialRunsThroughByThePlayersTapsAndARelaunchSkipsIt()
        {
            using (var run = new HostRun())
            {
                string played = run.Play(TutorialTaps());
                int at = 0;
                foreach (var story in new[] { "Welcome to the shelter", "Level up a room", "The shop sells upgrades", "The radio calls a boost",
                    "A mighty finger", "Zombies are coming", "Coffee time:", "Coffee Time Step Finished" })
                {
                    at = played.IndexOf(story, at);
                    Assert.True(at >= 0, "missing, or out of order: " + story);
                }
                // the back key leaves the shop open while the tutorial runs; the free mighty finger is its reward
                string backKey = RoomJobsTests.After(played, "key escape").Split("\n> ")[0];
                Assert.DoesNotContain("- GameRoot/UIShopView", backKey);
                Assert.Contains("TID_REWARDING_DESCRIPTION_ALMIGHTYFINGER", played);
                string shop = RoomJobsTests.After(played, "tap GameRoot/UIUpgradeView/upgradeItem").Split("\n> ")[0];
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 500", shop);

                string again = run.Play("wait 20", "tap GameRoot/AddFriendView/btnAddFriend", "wait 1", "quit");
                Assert.DoesNotContain("Welcome to the shelter", again);
                // once the buttons are open, the first add-friend click tells its story
                Assert.Contains("textConversation: Friends in a room", again);
            }
        }
    }
}
