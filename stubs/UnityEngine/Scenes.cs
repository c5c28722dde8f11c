// Stand-in for the Unity engine: scenes, built by the builders the host registered (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    class SceneData
    {
        internal string name;
        internal bool loaded = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// Unlike Unity's Scene, this one has no name, buildIndex, handle or IsValid, and a default
    /// Scene reads as not loaded.
    /// </summary>
    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public bool isLoaded { get { return data != null && data.loaded; } }
    }

    /// <summary>LoadScene calls the builder the host registered under that name; a Single load first destroys the
    /// objects of the scenes loaded before (not those kept by DontDestroyOnLoad).</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly SceneData dontDestroyScene = new SceneData { name = "DontDestroyOnLoad" };
        static readonly List<SceneData> loaded = new List<SceneData>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static SceneData active, building;

        /// <summary>The scene new objects go to: the one being built, else the active one.</summary>
        internal static SceneData TargetScene()
        {
            if (building != null) return building;
            if (active == null) loaded.Add(active = new SceneData { name = "Untitled" });
            return active;
        }

        internal static void Clear()
        {
            builders.Clear();
            loaded.Clear();
            pending.Clear();
            active = building = null;
        }

        /// <summary>Outside a frame the scene loads now; inside one, at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Engine.inStep) pending.Add(new AsyncOperation { complete = () => Load(sceneName, mode), progress = 0.9f });
            else Load(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { complete = () => Load(sceneName, mode) };
            pending.Add(op);
            return op;
        }

        internal static void RunPending()
        {
            foreach (AsyncOperation op in pending.ToArray())
                if (op.Step()) pending.Remove(op);
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because the host registered no builder for it");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject root in Engine.Roots().Where(g => g.sceneData != dontDestroyScene)) Engine.DestroyNow(root);
                foreach (SceneData s in loaded) s.loaded = false;
                loaded.Clear();
            }
            var scene = new SceneData { name = sceneName };
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single || active == null) active = scene;
            SceneData outer = building;
            building = scene;
            try { build(); }
            finally { building = outer; }
            Debug.Log("Scene '" + sceneName + "' loaded");
        }

        public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(s => s.name == name)); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.data;
            return true;
        }
    }
}
