// Stand-in for the Unity engine: coroutines and the things they wait on (WaitForSeconds, WaitForEndOfFrame,
// CustomYieldInstruction, nested coroutines, AsyncOperation, WWW with real HTTP), and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal bool done;
        internal Coroutine child;
        internal object waitOn;
        internal int readyFrame;
        internal float readyTime;
    }

    /// <summary>Runs coroutines: each resumes in the frame phase its last yield asks for.</summary>
    static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.destroyed || !owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in running.Where(c => c.owner == owner && which(c)).ToArray()) End(c);
        }

        static void End(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            if (c.child != null && c.child.methodName == null && !c.child.done && c.child.owner == c.owner) End(c.child);
        }

        /// <summary>Runs the routine to its next yield and notes what that yield waits for.</summary>
        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.root.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more) { End(c); return; }
            object wait = c.root.Current;
            c.waitOn = wait;
            c.child = null;
            c.readyFrame = Time.frameCount + 1;
            if (wait is WaitForSeconds w) c.readyTime = Time.time + w.seconds;
            else if (wait is WaitForEndOfFrame && Engine.inStep && !Engine.endOfFrame) c.readyFrame = Time.frameCount;
            else if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) c.child = Start(c.owner, nested, null);
            else if (wait is Coroutine other) c.child = other;
        }

        static bool Ready(Coroutine c, bool endOfFramePhase)
        {
            if (Time.frameCount < c.readyFrame || (c.waitOn is WaitForEndOfFrame) != endOfFramePhase) return false;
            switch (c.waitOn)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= c.readyTime;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine _:
                case IEnumerator _: return c.child == null || c.child.done;
                default: return true;
            }
        }

        internal static void ResumeDue(bool endOfFramePhase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.owner.activeInHierarchy) { End(c); continue; }
                if (Ready(c, endOfFramePhase)) Advance(c);
            }
        }
    }

    /// <summary>Invoke, on game time.</summary>
    static class Invokes
    {
        class Entry { internal MonoBehaviour mb; internal string name; internal float at; }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Clear() { entries.Clear(); }

        internal static void Add(MonoBehaviour mb, string name, float time)
        {
            entries.Add(new Entry { mb = mb, name = name, at = Time.time + time });
        }

        internal static void Cancel(MonoBehaviour mb, string name) { entries.RemoveAll(e => e.mb == mb && (name == null || e.name == name)); }

        internal static void RunDue()
        {
            foreach (Entry e in entries.Where(x => x.at <= Time.time + 1e-4f).OrderBy(x => x.at).ToArray())
            {
                if (!entries.Remove(e) || e.mb.destroyed) continue;
                MethodInfo m = Engine.FindMethod(e.mb.GetType(), e.name);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
                else Engine.Call(e.mb, m, null);
            }
        }
    }

    /// <summary>A scene load in progress; the load happens in a later frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action complete;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Each frame moves it on; it holds at 0.9 until activation is allowed.</summary>
        internal bool Step()
        {
            if (isDone) return true;
            // Unity's progress follows the real load, but here each Step adds 0.3. Progress goes
            // 0.3, 0.6, 0.9, and the third Step runs complete and finishes. If
            // allowSceneActivation is false, progress holds at 0.9 until a later Step finds it
            // true.
            progress = Math.Min(0.9f, progress + 0.3f);
            if (progress < 0.9f || !allowSceneActivation) return false;
            complete?.Invoke();
            progress = 1f;
            isDone = true;
            return true;
        }
    }

    /// <summary>An HTTP request sent with HttpClient. A coroutine waiting on it holds its frame until the response is in
    /// (10 s at most), so a run takes the same frames each time.</summary>
    public class WWW : CustomYieldInstruction
    {
        /// <summary>
        /// HttpClient's 10-second timeout makes a slow request end as a failure here; Unity's WWW
        /// sets no timeout of its own.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> request;
        byte[] body;
        string failure;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) message.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            request = client.SendAsync(message);
        }

        public string url { get; }

        public bool isDone
        {
            get
            {
                if (body != null || failure != null) return true;
                if (!request.IsCompleted) return false;
                try
                {
                    HttpResponseMessage response = request.Result;
                    body = response.Content.ReadAsByteArrayAsync().Result;
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { failure = e.GetBaseException().Message; body = new byte[0]; }
                return true;
            }
        }

        public override bool keepWaiting
        {
            get
            {
                try { request.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
                return !isDone;
            }
        }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(body) : null; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
    }
}
