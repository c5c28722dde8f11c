/*
 * Drives the host through HostRun and checks the lines it prints for the room screen. Each test
 * feeds a script of commands and reads the output, cutting it with After at the echo of a command
 * so an assertion sees only what happened from then on. PlayAfterTutorial and After are also
 * shared with the other job test classes, which build their scripts on the same saved,
 * post-tutorial player.
 */
using System;
using System.Collections.Generic;
using VellaDor.Big;
using Xunit;

namespace Game.Tests
{
    // The rooms played from the host: building, collecting, taps, level-ups, managers, the walking zombies, coming back.
    public class RoomJobsTests
    {
        const string BuildBedroom = "tap GameRoot/RoomHUDView/RoomID_0/buildFloorUI/btnBuildFloor";
        const string TapBedroom = "tap GameRoot/RoomHUDView/RoomID_0/roomUI";

        // The second launch plays without the tutorial, the player as the first launch saved it.
        internal static string PlayAfterTutorial(HostRun run, params string[] commands)
        {
            // The empty action leaves the player as saved; other tests pass one that edits it
            // first, such as setting the gas.
            return ShopJobsTests.PlayWith(run, player => { }, commands);
        }

        internal static string After(string output, string command)
        {
            // The host echoes each command after "> ", so this returns everything from the first
            // such echo to the end, later commands included. If the command was never echoed,
            // IndexOf gives -1 and Substring throws ArgumentOutOfRangeException, failing the test.
            return output.Substring(output.IndexOf("> " + command, StringComparison.Ordinal));
        }

        [Fact]
        public void BuildingTheFirstRoomShowsTheNextOneWhichNotEnoughGasLeavesLocked()
        {
            using (var run = new HostRun())
            {
                // Building the bedroom is free and leaves 0 gas, so the tap on the 15-gas room 1
                // does nothing. The screen dump still shows its build button, and room 2 never
                // appears.
                string output = run.Play("wait 2", BuildBedroom, "tap GameRoot/RoomHUDView/RoomID_1/buildFloorUI/btnBuildFloor", "wait 1", "screen", "quit");
                Assert.Contains("- GameRoot/RoomHUDView/RoomID_0/buildFloorUI/btnBuildFloor", output);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_1/buildFloorUI/lbRoomPrice: 15", output);
                string screen = After(output, "screen");
                Assert.Contains("GameRoot/RoomHUDView/RoomID_1/buildFloorUI/btnBuildFloor", screen);
                Assert.DoesNotContain("RoomID_2", screen);
            }
        }

        [Fact]
        public void ARoomFillsWhenItsCountdownEndsAndATapCollectsItsGas()
        {
            using (var run = new HostRun())
            {
                // Seven seconds covers the bedroom's countdown, so it fills to 1 before the tap
                // collects it.
                string output = run.Play("wait 2", BuildBedroom, "wait 7", TapBedroom, "quit");
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_0/normalUI/lbGasProduction: 1", After(output, "wait 7"));
                string collected = After(output, TapBedroom);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 1", collected);
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_0/normalUI/lbGasProduction: ", collected);
            }
        }

        [Fact]
        public void TapsOnARoomLevelThePlayerUpWithDiamonds()
        {
            using (var run = new HostRun())
            {
                var commands = new List<string> { "wait 2", BuildBedroom };
                // 46 taps pass the 21 of level 1 but fall short of level 2's 62, so lbLevel
                // reaches 2 and never 3.
                for (int i = 0; i < 46; i++) commands.Add(TapBedroom);
                commands.Add("quit");
                string output = run.Play(commands.ToArray());
                // An empty room gives no gas for a tap (the tap upgrade is bought in the shop), but each tap counts.
                Assert.DoesNotContain("lbGas: 1", output);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbLevel: 2", output);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbDiamond: 2", output);
                Assert.Contains("+ GameRoot/PlayerLevelUpPopup/levelUpPopup/textLevel: 2", output);
                // level 1 takes 21 taps, level 2 takes 62
                Assert.DoesNotContain("lbLevel: 3", output);
            }
        }

        [Fact]
        public void TheTapUpgradeBoughtInTheShopMakesEachTapOnARoomGiveGas()
        {
            using (var run = new HostRun())
            {
                // The shop item is bought after the tutorial. The tap on the still empty bedroom
                // then shows gas 2, from the tap alone.
                string output = PlayAfterTutorial(run, "wait 2", BuildBedroom, "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1",
                    "tap GameRoot/UIShopView/diamondCollection/Content/diamondCollection_44/btnBuyItem", "wait 1",
                    "tap GameRoot/CloseButtonView/closeItem", "wait 1", TapBedroom, "quit");
                Assert.Contains("Item ID :Mighty finger: taps give 2x", output);
                string tapped = After(output, TapBedroom);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_0/GasEffect(Clone)/textGas: 2", tapped);
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 2", tapped);
            }
        }

        [Fact]
        public void AHiredManagerKeepsTheRoomProducingWithoutATap()
        {
            using (var run = new HostRun())
            {
                // Starting with 30 gas makes the manager affordable; building is free, so the
                // purchase brings lbGas to 0.
                string output = ShopJobsTests.PlayWith(run, player => player.Detail.Gas = new BigDouble(30), "wait 2", BuildBedroom,
                    "tap GameRoot/UIUpgradeView/upgradeItem", "wait 1", "tap GameRoot/UIShopView/gasCollection/Content/gasCollection_2/btnBuyItem",
                    "wait 1", "tap GameRoot/CloseButtonView/closeItem", "wait 10", TapBedroom, "quit");
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 0", output);
                // A room without a manager stops when full (1); the manager's room goes on filling.
                Assert.Matches(@"~ GameRoot/RoomHUDView/RoomID_0/normalUI/lbGasProduction: [2-9]\r?\n", After(output, "wait 10"));
                Assert.Matches(@"~ GameRoot/PlayerInfoView/lbGas: [2-9]\r?\n", After(output, TapBedroom));
            }
        }

        [Fact]
        public void LevelingUpARoomSpendsItsPriceAndNotEnoughGasRefusesTheNext()
        {
            using (var run = new HostRun())
            {
                // Three fill-and-tap rounds collect 3 gas, exactly the 3 the first level-up costs.
                // The second level-up, half a second later, finds 0 gas and is refused, and the
                // screen dump confirms level 2 held.
                string output = PlayAfterTutorial(run, "wait 2", BuildBedroom, "wait 7", TapBedroom, "wait 7", TapBedroom, "wait 7", TapBedroom,
                    "tap GameRoot/LevelUpView/btnLevelUp", "tap GameRoot/RoomHUDView/RoomID_0/levelUpUI/btnLevelUp", "wait 0.5",
                    "tap GameRoot/RoomHUDView/RoomID_0/levelUpUI/btnLevelUp", "screen", "quit");
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_0/levelUpUI/lbNextUpgradePrice: 3", output);
                string leveled = After(output, "tap GameRoot/RoomHUDView/RoomID_0/levelUpUI/btnLevelUp");
                Assert.Contains("~ GameRoot/PlayerInfoView/lbGas: 0", leveled);
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_0/levelUpUI/lbLevel: 2", leveled);
                Assert.Contains("GameRoot/RoomHUDView/RoomID_0/levelUpUI/lbLevel: 2", After(output, "screen"));
            }
        }

        [Fact]
        public void TappingWalkingZombiesKillsThem()
        {
            using (var run = new HostRun())
            {
                // Twelve seconds lets the walkers appear; four rounds over the three kinds make
                // twelve taps.
                var commands = new List<string> { "wait 12" };
                for (int i = 0; i < 4; i++)
                    foreach (var kind in new[] { "VerySlow", "Slow", "Fast" })
                        commands.Add("tap GameRoot/ZombieRoot/Zombie" + kind + "(Clone)/walkerItem");
                commands.Add("quit");
                string output = PlayAfterTutorial(run, commands.ToArray());
                Assert.Contains("+ GameRoot/ZombieRoot/Zombie", After(output, "wait 12"));
                // The optional #number covers clones that share a name.
                Assert.Matches(@"- GameRoot/ZombieRoot/Zombie\w+\(Clone\)(#\d+)?/walkerItem", After(output, "tap GameRoot/ZombieRoot"));
            }
        }

        [Fact]
        public void ComingBackFillsARoomThatWasAwayLongerThanItsCountdown()
        {
            using (var run = new HostRun())
            {
                // An hour away is far longer than the bedroom's fill time. Without a manager it
                // comes back full at 1, not more.
                string output = run.Play("wait 2", BuildBedroom, "wait 7", TapBedroom, "away 3600", "quit");
                Assert.Contains("~ GameRoot/RoomHUDView/RoomID_0/normalUI/lbGasProduction: 1", After(output, "away 3600"));
            }
        }
    }
}
