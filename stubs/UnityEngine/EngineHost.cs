// Stand-in for the Unity engine: the frame loop and life cycle (Engine), the host's API to drive it (EngineHost),
// the game clock (Time) and the keys the host pressed (Input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host calls to play Unity's part: scenes, frames, keys, pause, time away, quit.</summary>
    public static class EngineHost
    {
        static DateTime? startWall;

        /// <summary>Raised each frame after the Updates, before the LateUpdates.</summary>
        public static event Action AfterUpdate;

        static string ClockFile { get { return Path.Combine(Application.persistentDataPath, "clock.txt"); } }

        /// <summary>The device's clock: the wall clock at start plus the real time run and away. A device's clock doesn't
        /// go backwards, so a launch on a data folder starts no earlier than where the last run on it ended.</summary>
        public static DateTime Now
        {
            get
            {
                if (startWall == null)
                {
                    DateTime wall = DateTime.Now;
                    if (File.Exists(ClockFile) && long.TryParse(File.ReadAllText(ClockFile), out long ticks) && ticks > wall.Ticks) wall = new DateTime(ticks);
                    startWall = wall;
                }
                return startWall.Value.AddSeconds(Time.realSeconds);
            }
        }

        /// <summary>Keeps the clock's reading in the data folder, for the next launch.</summary>
        static void SaveClock() { File.WriteAllText(ClockFile, Now.Ticks.ToString()); }

        public static bool HasQuit { get; private set; }

        public static IEnumerable<GameObject> RootObjects { get { return Engine.Roots(); } }

        public static void RegisterScene(string name, Action build) { SceneManager.builders[name] = build; }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 0.1f)
        {
            for (float run = 0f; run < seconds - dt * 0.001f; run += dt) Step(Math.Min(dt, seconds - run));
            SaveClock();
        }

        /// <summary>One frame: time, scene loads, due coroutines, Invokes, Starts, Updates, AfterUpdate, LateUpdates,
        /// end-of-frame waits, then the Destroys of this frame.</summary>
        public static void Step(float dt)
        {
            if (Engine.inStep) throw new InvalidOperationException("Step called inside a frame");
            Engine.inStep = true;
            try
            {
                Time.Advance(dt);
                Input.down = new HashSet<KeyCode>(Input.pressed);
                Input.pressed.Clear();
                SceneManager.RunPending();
                Coroutines.ResumeDue(false);
                Invokes.RunDue();
                Engine.RunStarts();
                Engine.SendAll("Update", null, true);
                try { AfterUpdate?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
                Engine.SendAll("LateUpdate", null, true);
                Engine.endOfFrame = true;
                Coroutines.ResumeDue(true);
                Engine.RunDestroys();
            }
            finally
            {
                Engine.inStep = false;
                Engine.endOfFrame = false;
            }
        }

        /// <summary>OnApplicationPause(true) to every MonoBehaviour; PlayerPrefs are written.</summary>
        public static void Pause()
        {
            Engine.SendAll("OnApplicationPause", new object[] { true }, false);
            PlayerPrefs.Save();
            SaveClock();
        }

        public static void Resume() { Engine.SendAll("OnApplicationPause", new object[] { false }, false); }

        /// <summary>Pauses, moves the clock by the seconds away (real time goes on, game time doesn't), resumes.</summary>
        public static void Away(double seconds)
        {
            Pause();
            Time.away += seconds;
            Resume();
        }

        /// <summary>Pauses, then OnApplicationQuit to every MonoBehaviour.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            Pause();
            Engine.SendAll("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and clears the engine's static state (for in-process tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in Engine.Roots().ToArray()) Engine.DestroyNow(root);
            Engine.Clear();
            SceneManager.Clear();
            Time.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            PlayerPrefs.Clear();
            Resources.Clear();
            Social.Clear();
            HasQuit = false;
            startWall = null;
        }
    }

    /// <summary>The engine's core: live objects, the life cycle called by reflection, the destroy queue.</summary>
    static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<Object> registered = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        internal static bool inStep, endOfFrame;

        internal static object Create(Type type) { return Activator.CreateInstance(type, true); }

        internal static GameObject[] AllGameObjects() { return objects.Where(g => !g.destroyed && g.Attached).ToArray(); }

        internal static GameObject[] Roots() { return AllGameObjects().Where(g => g.transform.parent == null).ToArray(); }

        internal static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            registered.Clear();
            destroyQueue.Clear();
            Coroutines.Clear();
            Invokes.Clear();
        }

        /// <summary>A method of that name declared on the type or its bases below MonoBehaviour, private ones included.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo found)) return found;
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                return methods[key] = found;
            }
        }

        /// <summary>Calls a method as Unity calls a message: an exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (args == null && m.GetParameters().Length > 0) args = m.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object Send(MonoBehaviour mb, string message, object[] args = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            return m == null || m.GetParameters().Length != (args?.Length ?? 0) ? null : Call(mb, m, args);
        }

        /// <summary>Sends a message to every live MonoBehaviour on an active object (and enabled and started, if asked).</summary>
        internal static void SendAll(string message, object[] args, bool startedAndEnabled)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.owner.activeInHierarchy && (!startedAndEnabled || mb.started && mb.enabledFlag))
                    Send(mb, message, args);
        }

        /// <summary>Start (void or IEnumerator) once for each enabled behaviour on an active object, before its first Update.</summary>
        internal static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] due = behaviours.Where(mb => !mb.started && !mb.destroyed && mb.isActiveAndEnabled).ToArray();
                if (due.Length == 0) return;
                foreach (MonoBehaviour mb in due)
                {
                    if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) Coroutines.Start(mb, routine, "Start");
                }
            }
        }

        /// <summary>A tree joined the scene: register it, and wake it when active.</summary>
        internal static void Attach(GameObject go)
        {
            foreach (GameObject g in go.Subtree(true))
            {
                if (registered.Add(g)) objects.Add(g);
                foreach (Component c in g.components) Register(c);
            }
            if (go.activeInHierarchy) Activate(go);
        }

        static void Register(Component c)
        {
            if (c is MonoBehaviour mb && registered.Add(mb)) behaviours.Add(mb);
        }

        /// <summary>A component added to an object in the scene: Awake and OnEnable when the object is active.</summary>
        internal static void Added(Component c)
        {
            Register(c);
            if (c.owner.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.onEnableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Send(mb, "OnDisable");
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Disable(mb);
                Coroutines.Stop(mb, c => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeFlag) Deactivate(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (!go.Attached) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.owner == null || !mb.owner.Attached || !mb.owner.activeInHierarchy) return;
            if (mb.enabledFlag) Wake(mb);
            else Disable(mb);
        }

        internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void RunDestroys()
        {
            KeyValuePair<Object, float>[] due = destroyQueue.Where(d => d.Value <= Time.time).ToArray();
            destroyQueue.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due) if (Object.Alive(d.Key)) DestroyNow(d.Key);
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        /// <summary>OnDisable and OnDestroy, then the object, its components and children are gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.Attached) Deactivate(go);
                GameObject[] tree = go.Subtree(true).ToArray();
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) Remove(c);
                foreach (GameObject g in tree) g.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Disable(mb);
                Remove(c);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Coroutines.Stop(mb, x => true);
                Invokes.Cancel(mb, null);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }
    }

    /// <summary>The host's game clock: it moves only in EngineHost.Step (kept in double, so that waits end on time), and
    /// its real time also while the app is away.</summary>
    public static class Time
    {
        static double clock, gameClock;
        internal static double away;
        public static float time { get { return (float)gameClock; } }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)realSeconds; } }
        internal static double realSeconds { get { return clock + away; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            clock += dt;
            deltaTime = dt * timeScale;
            gameClock += deltaTime;
        }

        internal static void Clear()
        {
            clock = gameClock = away = 0;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>Keys the host pressed, seen in the next frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }
}
