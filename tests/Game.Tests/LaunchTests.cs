/*
 * Plays the host several times on one HostRun, whose data folder and server outlive each Play, so
 * a later launch reads what an earlier one saved. One test checks a fresh launch, the save it
 * writes and the built bedroom coming back; the other stops after a pause with no quit and checks
 * what was kept.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    // Launching, and saving on pause and quit, through the host as a person plays it.
    public class LaunchTests
    {
        private const string BuildFirstRoom = "tap GameRoot/RoomHUDView/RoomID_0/buildFloorUI/btnBuildFloor";

        [Fact]
        public void FirstLaunchShowsTheLoadingScreenThenTheGameAndMakesASaveThatTheNextLaunchRestores()
        {
            using (var run = new HostRun())
            {
                string first = run.Play("wait 3", BuildFirstRoom, "wait 1", "quit");
                Assert.Contains("- LoadingScene/lbTips", first);
                Assert.Contains("+ GameRoot/PlayerInfoView/lbGas: 0", first);
                Assert.Contains("+ GameRoot/RoomHUDView/RoomID_1/buildFloorUI/lbRoomPrice: 15", first);
                // HostRun points the host's GAME_DATA_DIR at DataDir/game, which is why the save
                // is looked for there.
                Assert.True(File.Exists(Path.Combine(run.DataDir, "game", "data.alley")));

                string second = run.Play("wait 3", "screen", "quit");
                Assert.Contains("GameRoot/RoomHUDView/RoomID_0/normalUI/lbGasProduction", second);
                Assert.DoesNotContain("RoomID_0/buildFloorUI/btnBuildFloor", second);
            }
        }

        [Fact]
        public void PauseAndQuitSaveTheGasRoomsAndLevel()
        {
            using (var run = new HostRun())
            {
                // The app is paused and then its process ends without a quit: the pause has saved the game.
                run.Play("wait 3", BuildFirstRoom, "wait 6", "tap GameRoot/RoomHUDView/RoomID_0/roomUI", "wait 1", "away 5");
                string relaunch = run.Play("wait 3", "screen", "quit");
                // Carriage returns are dropped so the newline after 1 matches on either line
                // ending, and so 10 or 15 can't pass for 1.
                Assert.Contains("GameRoot/PlayerInfoView/lbGas: 1\n", relaunch.Replace("\r", ""));
                Assert.Contains("GameRoot/PlayerInfoView/lbLevel: 1", relaunch);
                Assert.Contains("GameRoot/RoomHUDView/RoomID_1/buildFloorUI/lbRoomPrice: 15", relaunch);
            }
        }
    }
}
