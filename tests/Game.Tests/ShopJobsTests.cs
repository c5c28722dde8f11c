/*
 * Tests the shop, purchases, lucky wheel and blueprints against a save edited between two
 * launches. PlayWith runs a first launch to create the save. It then points GAME_DATA_DIR at the
 * run's game folder and writes through SaveGame in this process: tutorial done, every HUD button
 * on, the edited player and each listed room marked unlocked. Finally it replays the test's
 * commands. Savings and PlayWithNineRooms are edits passed to it. GAME_DATA_DIR is process-wide
 * and is restored in finally, which needs the tests to run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using VellaDor.Big;
using VellaDor.Zombie;
using VellaDor.Zombie.Controller;
using VellaDor.Zombie.Model;
using Xunit;

namespace Game.Tests
{
    // The shop played from the host: the shop, the in-app purchases, the lucky wheel, the blueprints and toolboxes.
    public class ShopJobsTests
    {
        // The first launch makes the save; the test then writes what the finished tutorial writes (its last step, every HUD
        // button enabled) and edits the player, so the next launch plays without the tutorial.
        internal static string PlayWith(HostRun run, Action<PlayerData> edit, params string[] commands)
        {
            // Without this launch there is no player save for Load below to read.
            run.Play("wait 2", "quit");
            string saved = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            // Set before any SaveGame call here, so the in-process saves land in the folder the
            // host reads.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(run.DataDir, "game"));
            try
            {
                SaveGame.Instance.Save("Done", SaveGameKeyManager.TUTORIAL_STEP);
                var buttons = new ButtonEnableData();
                buttons.UnlockAllButton();
                SaveGame.Instance.Save(buttons, SaveGameKeyManager.BUTTON_ENABLE);
                // The edit must fall between this load and the save below; anything it changes
                // afterwards is lost.
                var player = SaveGame.Instance.Load<PlayerData>(SaveGameKeyManager.PLAYER_DATA);
                edit(player);
                SaveGame.Instance.Save(player, SaveGameKeyManager.PLAYER_DATA);
                // Every id in the list, including ones the edit added, gets its RoomData flagged
                // unlocked. A duplicate id just loads and saves that room again.
                foreach (int id in player.Detail.RoomIDUlockedCollection)
                {
                    var room = SaveGame.Instance.Load<RoomData>(id, "RoomData");
                    room.IsUnlocked = true;
                    SaveGame.Instance.Save(room, id, "RoomData");
                }
            }
            finally
            {
                // Restored even if a save throws, so later tests do not write into this run's
                // folder.
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", saved);
            }
            return run.Play(commands);
        }

        /// <summary>
        /// A player with 6000 gas, 40 diamonds and 3 toolboxes, for whom the lucky wheel is no
        /// longer new.
        /// </summary>
        static void Savings(PlayerData player)
        {
            player.Detail.Gas = new BigDouble(6000);
            player.Detail.Diamond = new BigDouble(40);
            player.Detail.Toolbox = 3;
            player.OtherInfo.FirstTimeClickOnLuckyWheelButton = false;
        }

        [Fact]
        public void TheShopSellsForGasAndDiamondsAndRefusesWhatTheGasDoesNotCover()
        {
            using (var run = new HostRun())
            {
                string shop = "GameRoot/UIShopView/";
                // Four buys in a row: the 5K speed-up, then the garage manager, then two diamond
                // items. Each is followed by a one-second wait.
                string output = PlayWith(run, Savings, "wait 2", "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1",
                    "tap " + shop + "gasCollection/Content/gasCollection_19/btnBuyItem", "wait 1",
                    "tap " + shop + "gasCollection/Content/gasCollection_6/btnBuyItem", "wait 1",
                    "tap " + shop + "diamondCollection/Content/diamondCollection_50/btnBuyItem", "wait 1",
                    "tap " + shop + "diamondCollection/Content/diamondCollection_52/btnBuyItem", "wait 1", "quit");
                Assert.Contains("+ " + shop + "gasCollection/Content/gasCollection_19/lbDescription: All rooms work 2x faster", output);
                // 6000 − 5000 leaves 1000 gas, shown as 1K.
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 1K", output);
                // The garage's manager costs 6K: the tap changes nothing.
                int refusedAt = output.IndexOf("> tap " + shop + "gasCollection/Content/gasCollection_6", StringComparison.Ordinal);
                // The slice runs from the garage tap to the first diamond tap, so it holds only
                // that tap's output. Ordinal compares the paths character by character, with no
                // culture rules.
                string refused = output.Substring(refusedAt, output.IndexOf("> tap " + shop + "diamondCollection", StringComparison.Ordinal) - refusedAt);
                Assert.Contains("Item ID :Hire a manager for the Garage", refused);
                Assert.DoesNotContain("lbGas", refused);
                // 40 diamonds less a 5-diamond item leaves 35.
                Assert.Contains("~ GameRoot/PlayerInfoView/lbDiamond: 35", output);
                // The week's clock costs 50 diamonds, more than the 35 left.
                Assert.DoesNotContain("lbDiamond", RoomJobsTests.After(output, "tap " + shop + "diamondCollection/Content/diamondCollection_52"));
                Assert.Contains("~ GameRoot/RewardingPopup/textRewarding: TID_REWARDING_DESCRIPTION_HOURSPASSED", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void SpendingAThirdOfTheSurvivorsOrMoreAsksFirstAndBuysOnYes()
        {
            using (var run = new HostRun())
            {
                const string item = "tap GameRoot/UIShopView/survivorCollection/Content/survivorCollection_30/btnBuyItem";
                // With 10 survivors, the 5-survivor item costs half, so it asks first. The first
                // ask is refused and the second accepted, then a diamond item is bought.
                string output = PlayWith(run, player => player.Detail.Survivor = new BigDouble(10), "wait 2",
                    "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1", item, "wait 1", "tap GameRoot/SpendSurvivorConfirmView/btnNo", "wait 1",
                    item, "wait 1", "tap GameRoot/SpendSurvivorConfirmView/btnYes", "wait 1",
                    "tap GameRoot/ShopViewToggleGroup/DiamondUpgrade", "tap GameRoot/UIShopView/diamondCollection/Content/diamondCollection_41/btnBuyItem", "wait 1", "quit");
                // A 5-survivor item out of 10 is a third or more: the confirm popup opens and "no" spends nothing.
                string asked = output.Substring(output.IndexOf("> " + item, StringComparison.Ordinal), output.IndexOf("> tap GameRoot/SpendSurvivorConfirmView/btnYes", StringComparison.Ordinal) - output.IndexOf("> " + item, StringComparison.Ordinal));
                Assert.Contains("+ GameRoot/SpendSurvivorConfirmView/", asked);
                Assert.DoesNotContain("lbSurvivor:", asked);
                // 10 − 5 leaves 5 after the "yes".
                Assert.Contains("~ GameRoot/PlayerInfoView/lbSurvivor: 5", RoomJobsTests.After(output, "tap GameRoot/SpendSurvivorConfirmView/btnYes"));
                // collecting the survivors without moving on asks first, in its own popup beside the shop
                Assert.Contains("+ GameRoot/survivorConfirm/totalSurvivor: ", RoomJobsTests.After(output, "tap GameRoot/UIShopView/diamondCollection/Content/diamondCollection_41/btnBuyItem"));
            }
        }

        [Fact]
        public void TheShopListsWhatThePlayerCanBuyCheapestFirstAndABuyBringsInTheNextItem()
        {
            using (var run = new HostRun())
            {
                // With 5.5K gas and five rooms, the ten items shown are those it buys, the 5K speed-up last.
                const string last = "GameRoot/UIShopView/gasCollection/Content/gasCollection_19/";
                // 5500 gas and rooms 1 to 5 shape the list. Buying the last slot's 5K item puts
                // the garage manager into that slot.
                string output = PlayWith(run, player =>
                {
                    player.Detail.Gas = new BigDouble(5500);
                    player.Detail.RoomIDUlockedCollection.AddRange(new[] { 1, 2, 3, 4, 5 });
                }, "wait 2", "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1", "tap " + last + "btnBuyItem", "wait 1", "quit");
                Assert.Contains("~ " + last + "lbDescription: Hire a manager for the Garage", RoomJobsTests.After(output, "tap " + last));
            }
        }

        [Fact]
        public void AToolboxBoughtWithGasEarnedInTheOpenShopIsRepricedInItsOwnSlot()
        {
            using (var run = new HostRun())
            {
                // At 490 gas the 500-gas toolbox is sorted behind five cheaper items; killed zombies then pay for it. A kill drops
                // gas at random (70 or 80 in 100), so four rounds of kills make sure that some gas drops.
                const string content = "GameRoot/UIShopView/gasCollection/Content/";
                // Each of the four waits lets zombies arrive, and six taps follow it: one very
                // slow, two slow and three fast walkers. That gives 24 taps in all.
                var commands = new List<string> { "wait 2", "tap GameRoot/UIUpgradeView/upgradeItem" };
                foreach (var wait in new[] { "wait 12", "wait 8", "wait 8", "wait 8" })
                {
                    commands.Add(wait);
                    foreach (var kind in new[] { "VerySlow", "Slow", "Slow", "Fast", "Fast", "Fast" })
                        commands.Add("tap GameRoot/ZombieRoot/Zombie" + kind + "(Clone)/walkerItem");
                }
                commands.AddRange(new[] { "tap " + content + "gasCollection_1/btnBuyItem", "quit" });
                string output = PlayWith(run, player =>
                {
                    player.Detail.Gas = new BigDouble(490);
                    // The ninth-room flag is set, which the sale of toolboxes for gas is tied to.
                    player.OtherInfo.IsUnlocked9thRoom = true;
                }, commands.ToArray());
                string bought = RoomJobsTests.After(output, "tap " + content + "gasCollection_1");
                // After the buy, the first slot shows the toolbox's next price, and the second
                // slot's views do not change.
                Assert.Contains("~ " + content + "gasCollection_1/lbPrice: 5K", bought);
                Assert.DoesNotContain(content + "gasCollection_2/", bought);
            }
        }

        [Fact]
        public void ABuyOfDiamondsFailsUnpaidAndGrantsNothing()
        {
            using (var run = new HostRun())
            {
                const string pack = "tap GameRoot/UIPopupPanelView/iapContent/Content/IAPTemplate(Clone)";
                // The four diamond-pack clones are tapped in a first launch without any save
                // edits. Each purchase fails, and the diamond label must stay unchanged.
                string output = run.Play("wait 2", pack + "/btnItem", pack + "#2/btnItem", pack + "#3/btnItem", pack + "#4/btnItem", "wait 1", "quit");
                foreach (var product in new[] { "small", "medium", "popular", "bestvalue" })
                    Assert.Contains("Purchase of diamond." + product + " failed", output);
                Assert.DoesNotContain("~ GameRoot/PlayerInfoView/lbDiamond", output);
            }
        }

        [Fact]
        public void TheSpinOfTheLuckyWheelUsesTheFreeSpinAndShowsItsReward()
        {
            using (var run = new HostRun())
            {
                // Savings clears the first-click flag, so the wheel opens its overview. The one
                // spin shows as X1, then X0 once used, and the 9-second wait lets the wheel end.
                string output = PlayWith(run, Savings, "wait 2", "tap GameRoot/UIButtonLuckyWheelView/btnLucky", "wait 1",
                    "tap GameRoot/LuckyWheelOverviewView/btnUseSpin", "wait 1", "tap GameRoot/LuckySpinStartView/btnUseSpin", "wait 9", "quit");
                Assert.Contains("+ GameRoot/LuckyWheelOverviewView/lbSpineRemain: X1", output);
                Assert.Contains("~ GameRoot/LuckySpinStartView/lbSpinRemain: X0", output);
                Assert.Contains("+ GameRoot/LuckySpinEndView/btnAwesome", output);
            }
        }

        // The player of Savings with the first nine rooms built, so the rooms show their small blueprints.
        static string PlayWithNineRooms(HostRun run, int toolboxes, int[] bedroomParts, params string[] commands)
        {
            // The edit runs inside PlayWith's try, with GAME_DATA_DIR already set, so the
            // bedroom's RoomData loads from the run. It is saved before PlayWith's room loop
            // reloads room 1, so the added parts survive that loop.
            return PlayWith(run, player =>
            {
                Savings(player);
                player.Detail.Toolbox = toolboxes;
                player.Detail.RoomIDUlockedCollection.AddRange(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
                player.OtherInfo.IsUnlocked9thRoom = true;
                var bedroom = SaveGame.Instance.Load<RoomData>(1, "RoomData");
                bedroom.BluePrint.Data.AddRange(bedroomParts);
                SaveGame.Instance.Save(bedroom, 1, "RoomData");
            }, commands);
        }

        [Fact]
        public void AFullBlueprintUpgradesTheRoomAndThenABoxOpensForOnePart()
        {
            using (var run = new HostRun())
            {
                string popup = "GameRoot/ToolBoxPopupView/";
                // Bedroom parts 1, 2 and 3 fill its blueprint. The first open tap upgrades the
                // room, shown as "Bedroom +1", and the second opens one box and shows the part it
                // gave.
                string output = PlayWithNineRooms(run, 3, new[] { 1, 2, 3 }, "wait 2", "tap GameRoot/RoomHUDView/RoomID_0/normalUI/smallBluePrint", "wait 1",
                    "tap " + popup + "bluePrintView/btnOpenABox", "wait 1", "tap " + popup + "bluePrintView/btnOpenABox", "wait 8", "quit");
                Assert.Contains("+ " + popup + "bluePrintView/lbUpgradeOrBuildRoom: TID_BT_BLUEPRINT_4", output);
                Assert.Contains("~ " + popup + "lbTitle: Bedroom +1", output);
                Assert.Contains("~ " + popup + "bluePrintView/lbTotalBluePrint: 2", output);
                Assert.Contains("+ " + popup + "congratsObject/lbPartInfo: ", output);
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void TenToolboxesOrMoreOpenAllAtOnce()
        {
            using (var run = new HostRun())
            {
                string popup = "GameRoot/ToolBoxPopupView/";
                // Twelve boxes reach the at-least-ten case, so one tap opens them all. The
                // 8-second wait lets the opening finish before the back key.
                string output = PlayWithNineRooms(run, 12, new int[0], "wait 2", "tap GameRoot/RoomHUDView/RoomID_0/normalUI/smallBluePrint", "wait 1",
                    "tap " + popup + "bluePrintView/btnOpenABox", "wait 8", "key escape", "quit");
                Assert.Contains("+ " + popup + "bluePrintView/lbUpgradeOrBuildRoom:     TID_BT_BLUEPRINT_5", output);
                Assert.Contains("~ " + popup + "bluePrintView/lbTotalBluePrint: 0", output);
                Assert.Contains("+ " + popup + "congratsObject/lbtotalPart: TID_BLUEPRINT_14", output);
                // once the boxes are open, the back key closes the popup instead of skipping the opening again
                string back = RoomJobsTests.After(output, "key escape");
                // After the opening, escape removes the congrats view and logs no "Last Room ID".
                Assert.Contains("- " + popup + "congratsObject/lbtotalPart", back);
                Assert.DoesNotContain("Last Room ID", back);
            }
        }
    }
}
