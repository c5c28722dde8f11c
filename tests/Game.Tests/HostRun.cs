using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Game.Tests
{
    // Plays the game as a person does: the host program in its own process, on a data folder of the test's, with the
    // game server's stand-in on a free port; the commands go in on standard input and the host's output comes back.
    public sealed class HostRun : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-host-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        private readonly string root;

        /// <summary>The server stand-in's address, for a test that plays another device pushing to it.</summary>
        public string ServerRoot { get { return root; } }

        public HostRun(string serverOptions = "")
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Built("stubs/GameServer", "GameServer.dll") + "\" --port " + port + " --data \"" + Path.Combine(DataDir, "server") + "\" " + serverOptions) { RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
            root = "http://127.0.0.1:" + port + "/";
        }

        // The projects the test project builds sit beside it: <project>/bin/<config>/net10.0/.
        private static string Built(string project, string dll)
        {
            return AppContext.BaseDirectory.Replace(Path.Combine("tests", "Game.Tests"), project.Replace('/', Path.DirectorySeparatorChar)) + dll;
        }

        /// <summary>Launches the game on the run's data folder, types the commands, and returns all it printed.</summary>
        public string Play(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", "\"" + Built("host", "Host.dll") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            info.Environment["GAME_DATA_DIR"] = Path.Combine(DataDir, "game");
            info.Environment["GAME_SERVER_ROOT"] = root;
            using (var host = Process.Start(info))
            {
                var error = host.StandardError.ReadToEndAsync();
                foreach (var command in commands) host.StandardInput.WriteLine(command);
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                return output + error.Result;
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
