using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using VellaDor.Zombie.Service.Server;
using Xunit;

namespace Game.Tests
{
    // src's own server requests against the game server stand-in, started on a free port for each test: a failure
    // status, which no job played from the host answers, reaches the request's failure callback.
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
        public void AFailureStatusReachesFailureWithItsCode()
        {
            int code = 0;
            bool succeeded = false;
            new PlayerDataRequest("nobody", "device").Send().Success(response => succeeded = true).Failure((status, reason) => code = status);
            RunUntil(() => code != 0);
            Assert.Equal(404, code);
            Assert.False(succeeded);
        }
    }
}
