// Stand-in for the game's server: an HTTP listener on 127.0.0.1 that keeps each player's pushed progress
// (in memory and in a file of its own), which devices may push over it, each device's info, and answers
// the latest app version from its own setting. Options: --port N, --data DIR (or GAME_SERVER_DATA),
// --latest-version V (or GAME_SERVER_LATEST_VERSION).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public static class Program
    {
        static string dataDir;
        static double latestVersion;
        // Per player: "message" (what playerdata/<player>/<device> returns) and "devices" (those allowed to push).
        static readonly Dictionary<string, JsonObject> players = new Dictionary<string, JsonObject>();
        static JsonObject devices;

        public static void Main(string[] args)
        {
            int port = int.Parse(Option(args, "--port", null, "8888"));
            dataDir = Option(args, "--data", "GAME_SERVER_DATA", Path.Combine(AppContext.BaseDirectory, "data"));
            latestVersion = double.Parse(Option(args, "--latest-version", "GAME_SERVER_LATEST_VERSION", "1.0"), CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.Combine(dataDir, "players"));
            foreach (string file in Directory.GetFiles(Path.Combine(dataDir, "players"), "*.json"))
            {
                players[Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(file))] = JsonNode.Parse(File.ReadAllText(file)).AsObject();
            }
            string devicesFile = Path.Combine(dataDir, "devices.json");
            devices = File.Exists(devicesFile) ? JsonNode.Parse(File.ReadAllText(devicesFile)).AsObject() : new JsonObject();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + port + "/, data in " + dataDir);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                JsonNode message;
                int code;
                try
                {
                    code = Handle(context.Request, out message);
                }
                catch (Exception e) when (e is JsonException || e is InvalidOperationException)
                {
                    code = 400;
                    message = "Bad request body: " + e.Message;
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + code);
                byte[] bytes = Encoding.UTF8.GetBytes(new JsonObject { ["statusCode"] = ((HttpStatusCode)code).ToString(), ["code"] = code, ["message"] = message }.ToJsonString());
                context.Response.StatusCode = code;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string Option(string[] args, string name, string variable, string fallback)
        {
            int i = Array.IndexOf(args, name);
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            return (variable == null ? null : Environment.GetEnvironmentVariable(variable)) ?? fallback;
        }

        static int Handle(HttpListenerRequest request, out JsonNode message)
        {
            string[] route = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            bool post = request.HttpMethod == "POST";
            JsonObject body = null;
            if (post)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = JsonNode.Parse(reader.ReadToEnd()).AsObject();
                }
            }
            JsonObject player;
            switch (route[0])
            {
                case "appversion" when route.Length == 1 && !post:
                    message = new JsonObject { ["latestVersion"] = latestVersion };
                    return 200;
                case "deviceinfo" when route.Length == 1 && post:
                    string uid = (string)body["sys_uid"];
                    if (string.IsNullOrEmpty(uid))
                    {
                        message = "sys_uid is missing";
                        return 400;
                    }
                    devices[uid] = body;
                    File.WriteAllText(Path.Combine(dataDir, "devices.json"), devices.ToJsonString());
                    message = "Device info of " + uid + " recorded";
                    return 200;
                case "checkavailable" when route.Length == 3 && !post:
                    message = CanPush(route[1], route[2]);
                    return 200;
                case "playerdata" when route.Length == 3 && !post:
                    if (!players.TryGetValue(route[1], out player))
                    {
                        message = "No data for player " + route[1];
                        return 404;
                    }
                    // The device has now been shown the server copy, so it may push over it.
                    if (!CanPush(route[1], route[2]))
                    {
                        player["devices"].AsArray().Add(route[2]);
                        Save(route[1], player);
                    }
                    message = player["message"].DeepClone();
                    return 200;
                case "playerdata" when route.Length == 1 && post:
                    string playerId = (string)body["userId"], deviceId = (string)body["deviceId"], data = (string)body["data"];
                    if (string.IsNullOrEmpty(playerId) || string.IsNullOrEmpty(deviceId) || data == null)
                    {
                        message = "userId, deviceId and data are required";
                        return 400;
                    }
                    JsonObject info = JsonNode.Parse(data).AsObject();
                    bool force = body["forceUpdate"] != null && (bool)body["forceUpdate"];
                    if (!force && !CanPush(playerId, deviceId))
                    {
                        message = "Device " + deviceId + " may not push over the server copy of " + playerId;
                        return 403;
                    }
                    JsonArray allowed = players.TryGetValue(playerId, out player) ? player["devices"].DeepClone().AsArray() : new JsonArray();
                    if (!allowed.Any(d => (string)d == deviceId)) allowed.Add(deviceId);
                    player = new JsonObject
                    {
                        ["message"] = new JsonObject
                        {
                            ["deviceId"] = deviceId,
                            ["data"] = new JsonObject { ["info"] = info },
                            ["email"] = body["email"]?.DeepClone(),
                            ["facebookId"] = body["facebookId"]?.DeepClone()
                        },
                        ["devices"] = allowed
                    };
                    players[playerId] = player;
                    Save(playerId, player);
                    message = "Data of " + playerId + " saved";
                    return 200;
            }
            message = "No route " + request.HttpMethod + " " + request.Url.AbsolutePath;
            return 404;
        }

        // A device may push when the server holds nothing for the player yet, or the device pushed or fetched it before.
        static bool CanPush(string playerId, string deviceId)
        {
            JsonObject player;
            return !players.TryGetValue(playerId, out player) || player["devices"].AsArray().Any(d => (string)d == deviceId);
        }

        static void Save(string playerId, JsonObject player)
        {
            File.WriteAllText(Path.Combine(dataDir, "players", Uri.EscapeDataString(playerId) + ".json"), player.ToJsonString());
        }
    }
}
