using System;
using System.Diagnostics;
using System.IO;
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
        private readonly HostRun run = new HostRun();

        public GameServerTests()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_ROOT", run.ServerRoot);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(run.DataDir, "game"));
            EngineHost.Reset();
        }

        public void Dispose()
        {
            run.Dispose();
            EngineHost.Reset();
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
