using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Zombie;
using VellaDor.Zombie.Service.Server;
using RoomData = VellaDor.Zombie.RoomData;
using Xunit;

namespace Game.Tests
{
    // src's own server requests against the game server stand-in, started on a free port for each test.
    public class GameServerTests : IDisposable
    {
        private readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-server-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public GameServerTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The test project builds the server beside itself: stubs/GameServer/bin/<config>/net10.0/.
            string dll = AppContext.BaseDirectory.Replace(Path.Combine("tests", "Game.Tests"), Path.Combine("stubs", "GameServer")) + "GameServer.dll";
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port + " --data \"" + dataDir + "\" --latest-version 7.5") { RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("GAME_SERVER_ROOT", "http://127.0.0.1:" + port + "/");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, "game"));
            EngineHost.Reset();
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            EngineHost.Reset();
            Directory.Delete(dataDir, true);
        }

        private static void RunUntil(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 10)
            {
                EngineHost.Step(0.1f);
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        [Fact]
        public void PushThenFetchReturnsThePushedPlayerAndRooms()
        {
            PlayerData player = new PlayerData { Detail = new PlayerDetail(), Bonus = new GlobalBonus(), Car = new Vehicle(), Tap = new TapBonus(), OtherInfo = new PlayerOtherInformation() };
            player.OtherInfo.PlayerID = "player-1";
            player.Detail.Level = 12;
            player.Detail.Gas = new BigDouble(2500);
            RoomViewModelCollection rooms = new RoomViewModelCollection { new RoomViewModel { model = new RoomData { Info = new RoomInfo { ID = 3 }, Level = 40, IsUnlocked = true } } };
            bool pushed = false;
            new PlayerSynchronizeRequest(player, rooms).Send().Success(response => pushed = true);
            RunUntil(() => pushed);

            PlayerDataResponse fetched = null;
            new PlayerDataRequest("player-1", SystemInfo.deviceUniqueIdentifier).Send().Success(response => fetched = response);
            RunUntil(() => fetched != null);
            Assert.Equal(12, fetched.SetPlayerDetail().Level);
            Assert.Equal(2500, fetched.message.data.info.Detail.Gas);
            rooms[0].model = new RoomData { Info = rooms[0].model.Info };
            fetched.SetRoomData(rooms);
            Assert.Equal(40, rooms[0].model.Level);
            Assert.True(rooms[0].model.IsUnlocked);
        }

        [Fact]
        public void AFailureStatusReachesFailureWithItsCode()
        {
            int code = 0;
            bool succeeded = false;
            new PlayerDataRequest("nobody", "device").Send().Success(response => succeeded = true).Failure((status, reason) => code = status);
            RunUntil(() => code != 0);
            Assert.Equal(404, code);
            Assert.False(succeeded);
        }

        [Fact]
        public void TheVersionCheckAsksTheRootTheSettingNames()
        {
            // 7.5 is the stand-in's own setting, which LoadingScene compares with the app's version.
            AppVersionResponse answer = null;
            new AppVersionRequest().Send().Success(response => answer = response);
            RunUntil(() => answer != null);
            Assert.Equal(7.5f, answer.message.latestVersion);
        }
    }
}
