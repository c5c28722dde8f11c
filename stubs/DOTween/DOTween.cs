// Stand-in for DOTween's core (DG.Tweening): tweens, sequences and eases that run on the engine stand-in's game clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Holds only these eases, while real DOTween's Ease has many more and begins with Unset, so
	/// the numbers behind these values differ from the library's.
	/// </summary>
	public enum Ease { Linear, InSine, OutSine, OutQuad, OutExpo, InElastic, OutElastic, InBack, OutBack, InOutBack, Flash, OutFlash }

	public enum LoopType { Restart, Yoyo, Incremental }

	/// <summary>
	/// Has two modes, while real DOTween also has FastBeyond360 and LocalAxisAdd, so WorldAxisAdd's
	/// number differs from the library's.
	/// </summary>
	public enum RotateMode { Fast, WorldAxisAdd }

	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>A timed change: waits its delay, then runs its loops of duration seconds, firing its callbacks.</summary>
	public abstract class Tween
	{
		internal object target;
		internal float delay, duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease easeType = Ease.OutQuad;
		internal float overshoot = 1.70158f, period;
		internal AnimationCurve curve;
		internal TweenCallback onStart, onStepComplete, onComplete;
		internal bool active = true, playing = true, autoKill = true, started, complete;
		internal float position;
		int loopsDone;

		internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		/// <summary>Moves to `time` seconds after the (re)start, delay included, firing the callbacks it passes.</summary>
		internal void Goto(float time)
		{
			position = time;
			if (time < delay || complete) return;
			if (!started)
			{
				started = true;
				Startup();
				Fire(onStart);
				if (!active) return;
			}
			float t = time - delay;
			int loop = duration > 0 ? (int)(t / duration) : (loops < 0 ? 0 : int.MaxValue);
			bool done = loops >= 0 && loop >= loops;
			if (done) loop = Math.Max(loops - 1, 0);
			Apply(loop, done ? duration : t - loop * duration);
			int passed = done ? loops : loop;
			while (loopsDone < passed && active)
			{
				loopsDone++;
				Fire(onStepComplete);
			}
			if (done && active)
			{
				complete = true;
				Fire(onComplete);
			}
		}

		/// <summary>Back to the start values, as if not yet played.</summary>
		internal virtual void Rewind()
		{
			position = 0;
			loopsDone = 0;
			complete = false;
			if (started) Apply(0, 0);
		}

		internal void Kill(bool completeFirst)
		{
			if (!active) return;
			if (completeFirst && loops >= 0) Goto(FullDuration);
			active = false;
			DOTween.tweens.Remove(this);
		}

		internal virtual void Startup() { }

		internal abstract void Apply(int loop, float local);

		/// <summary>The eased fraction at x of a loop; the flashes fall back to Linear (Flash) and OutQuad (OutFlash).</summary>
		internal float Evaluate(float x)
		{
			if (curve != null) return curve.Evaluate(x);
			const float halfPi = Mathf.PI / 2;
			float s = overshoot;
			switch (easeType)
			{
				case Ease.Linear: case Ease.Flash: return x;
				case Ease.InSine: return 1 - Mathf.Cos(x * halfPi);
				case Ease.OutSine: return Mathf.Sin(x * halfPi);
				case Ease.OutExpo: return x >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * x);
				case Ease.InBack: return x * x * ((s + 1) * x - s);
				case Ease.OutBack: x -= 1; return x * x * ((s + 1) * x + s) + 1;
				case Ease.InOutBack:
					s *= 1.525f;
					x *= 2;
					if (x < 1) return 0.5f * (x * x * ((s + 1) * x - s));
					x -= 2;
					return 0.5f * (x * x * ((s + 1) * x + s) + 2);
				case Ease.InElastic: case Ease.OutElastic:
					if (x <= 0 || x >= 1) return x <= 0 ? 0 : 1;
					float p = period == 0 ? duration * 0.3f : period, a = overshoot, s0;
					if (p <= 0) p = 0.3f;
					if (a < 1) { a = 1; s0 = p / 4; } else s0 = p / (2 * Mathf.PI) * (float)Math.Asin(1 / a);
					if (easeType == Ease.OutElastic)
						return a * Mathf.Pow(2, -10 * x) * Mathf.Sin((x * duration - s0) * 2 * Mathf.PI / p) + 1;
					x -= 1;
					return -(a * Mathf.Pow(2, 10 * x) * Mathf.Sin((x * duration - s0) * 2 * Mathf.PI / p));
				default: return -x * (x - 2);
			}
		}

		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogError("DOTween callback error: " + e); }
		}
	}

	/// <summary>A tween of one value: Startup reads the start value and returns what sets the value at an eased fraction.</summary>
	public class Tweener : Tween
	{
		readonly Func<Action<float>> setup;
		Action<float> setter;

		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
			DOTween.Add(this);
		}

		internal override void Startup() { setter = setup(); }

		internal override void Apply(int loop, float local)
		{
			float x = duration > 0 ? local / duration : 1;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) x = 1 - x;
			float e = Evaluate(x);
			if (loopType == LoopType.Incremental) e += loop;
			setter(e);
		}

		internal static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }
		internal static Color Lerp(Color a, Color b, float f)
		{
			return new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f));
		}
	}

	/// <summary>Tweens placed on one timeline, played, looped and killed as one.</summary>
	public class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		int lastLoop = -1;

		internal Sequence()
		{
			easeType = Ease.Linear;
			DOTween.Add(this);
		}

		internal Sequence Place(float at, Tween t)
		{
			DOTween.tweens.Remove(t);
			if (target == null) target = t.target;
			children.Add(t);
			starts.Add(at);
			duration = Math.Max(duration, at + (t.loops < 0 ? t.delay + t.duration : t.FullDuration));
			return this;
		}

		internal override void Rewind()
		{
			base.Rewind();
			lastLoop = -1;
		}

		internal override void Apply(int loop, float local)
		{
			if (loop != lastLoop)
			{
				if (lastLoop >= 0)
					for (int i = children.Count - 1; i >= 0; i--) children[i].Rewind();
				lastLoop = loop;
			}
			float p = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local;
			for (int i = 0; i < children.Count && active; i++)
				if (p >= starts[i]) children[i].Goto(p - starts[i]);
		}

		public Sequence Insert(float atPosition, Tween t) { return Place(atPosition, t); }

		public Sequence Append(Tween t) { return Place(duration, t); }
	}

	/// <summary>Runs every live tween once a frame, after the Updates, on the game clock.</summary>
	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		internal static void Add(Tween t)
		{
			tweens.Add(t);
			EngineHost.AfterUpdate -= Update;
			EngineHost.AfterUpdate += Update;
		}

		static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active) continue;
				if (t.target is UnityEngine.Object o && o == null)
				{
					t.Kill(false);
					continue;
				}
				if (!t.playing || t.complete) continue;
				t.Goto(t.position + dt);
				if (t.complete && t.autoKill) t.Kill(false);
			}
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return ShortcutExtensionsTk2d.Colour(null, getter, setter, endValue, duration, false);
		}

		public static Sequence Sequence() { return new Sequence(); }

		/// <summary>Kills the tweens whose target is `targetOrId`; with complete, they first jump to their end.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			// Compares targets only, because tweens here carry no id; real DOTween.Kill also
			// matches ids set with SetId.
			int n = 0;
			foreach (Tween t in tweens.ToArray())
				if (t.active && Equals(t.target, targetOrId))
				{
					t.Kill(complete);
					n++;
				}
			return n;
		}

		internal static int Restart(object target)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
				if (t.active && Equals(t.target, target))
				{
					t.Rewind();
					t.playing = true;
					n++;
				}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t.SetEase(ease, 1.70158f, 0); }

		/// <summary>amplitude is the Back eases' overshoot or the Elastic eases' amplitude; period (seconds, 0 for 0.3 of the duration) is the Elastic eases'.</summary>
		public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
		{
			t.easeType = ease;
			t.overshoot = amplitude;
			t.period = period;
			t.curve = null;
			return t;
		}

		/// <summary>A curve without keys (its scene data is missing) leaves the tween linear.</summary>
		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
		{
			t.SetEase(Ease.Linear);
			if (animCurve != null && animCurve.keys.Length > 0) t.curve = animCurve;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.target = target;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		/// <summary>Nothing is pooled here, so recycling changes nothing.</summary>
		public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			t.playing = true;
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			t.playing = false;
			return t;
		}
	}
}
