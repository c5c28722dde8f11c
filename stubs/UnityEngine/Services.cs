// Stand-in for the Unity engine: Debug to standard output, Application, PlayerPrefs and the device id kept in
// persistentDataPath, Resources from src/Resources in the output folder, JsonUtility on Newtonsoft.Json, Screen,
// Social (one local player), Handheld and crash reporting (no-ops).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The setting GAME_DATA_DIR, else ./savedata; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string s && s.Length > 0 ? s : "savedata");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Always reports a local network connection, while Unity reports the device's actual
        /// reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            // Only prints the address, while Unity hands it to the system, such as a browser, to
            // open.
            Console.WriteLine("Application.OpenURL " + url);
        }

        /// <summary>Quits as the host's Quit does; the host's own quit then does nothing more.</summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            EngineHost.Quit();
        }
    }

    /// <summary>Keys and values in PlayerPrefs.json in persistentDataPath, written by Save (and on pause and quit).</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Prefs
        {
            get
            {
                string path = FilePath;
                if (store == null || storePath != path)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void Clear() { store = null; }

        public static bool HasKey(string key) { Store s = Prefs; return s.ints.ContainsKey(key) || s.strings.ContainsKey(key); }

        public static void DeleteKey(string key) { Store s = Prefs; s.ints.Remove(key); s.strings.Remove(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { DeleteKey(key); Prefs.ints[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); Prefs.strings[key] = value; }

        public static void Save()
        {
            if (store == null) return;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(store, Formatting.Indented));
        }
    }

    public static class SystemInfo
    {
        /// <summary>A GUID made on first use and kept in persistentDataPath.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "device_id.txt");
                if (!File.Exists(path)) File.WriteAllText(path, Guid.NewGuid().ToString());
                return File.ReadAllText(path).Trim();
            }
        }

        /// <summary>
        /// A fixed string here, while Unity reports the device's hardware model.
        /// </summary>
        public static string deviceModel { get { return "Host PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
    }

    /// <summary>Assets from src/Resources in the output folder: text files as TextAssets, anything else a placeholder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        internal static void Clear() { prefabs.Clear(); }

        static string TextFile(string path)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "src", "Resources", path);
            return new[] { ".json", ".txt" }.Select(ext => basePath + ext).FirstOrDefault(File.Exists);
        }

        public static Object Load(string path) { return Load(path, TextFile(path) != null ? typeof(TextAsset) : typeof(GameObject)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A prefab is a placeholder named after the last part of its path, outside any scene, the same on each load.</summary>
        public static Object Load(string path, Type type)
        {
            string name = path.Split('/').Last();
            if (type == typeof(TextAsset))
            {
                string file = TextFile(path);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // Any path gives a placeholder prefab, kept per path until it is destroyed, while
                // Unity returns null when no asset exists at the path.
                if (!prefabs.TryGetValue(path, out GameObject prefab) || !prefab) prefabs[path] = prefab = new GameObject(name, true, null);
                return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            // Any other non-abstract Object type gets a new blank object on each call, while Unity
            // returns null for a missing asset.
            return type.IsAbstract ? null : Placeholders.Blank(type, name);
        }

        /// <summary>
        /// Does nothing, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    /// <summary>Unity's JSON rules (public and [SerializeField] fields, no properties) on Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Cloner.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        /// <summary>
        /// Newtonsoft also reads a top-level array or primitive, which Unity's FromJson rejects
        /// because it needs a JSON object.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
        public static string ToJson(object obj, bool prettyPrint = false) { return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable defaults here, while Unity's width and height are read-only and give the
        /// real window size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>Sign-in succeeds as one local player; reports and UI calls are printed.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string id { get { return "local-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 8); } }
            public bool authenticated { get; internal set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Record("Authenticate " + id);
                callback?.Invoke(true);
            }
        }

        static LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        static void Record(string call)
        {
            Console.WriteLine("Social." + call);
        }

        internal static void Clear()
        {
            user = new LocalUser();
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Record("ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(user.authenticated);
        }

        public static void ShowAchievementsUI() { Record("ShowAchievementsUI"); }
        public static void ShowLeaderboardUI() { Record("ShowLeaderboardUI"); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    /// <summary>The device's activity indicator: nothing to show here.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }
}

namespace UnityEngine.CrashLog
{
    /// <summary>The crash reporting service: not rebuilt, initialising it does nothing.</summary>
    public static class CrashReporting
    {
        public static void Init(string projectId, string version = "", string customData = "") { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}
