// Stand-in for DOTween's Transform and Component shortcuts (DG.Tweening.ShortcutExtensions).
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		const int X = 1, Y = 2, Z = 4, All = 7;

		/// <summary>Moves the axes named by `axes` toward `end`, leaving the others to whoever else moves them.</summary>
		static Tweener Move(Transform t, Vector3 end, float duration, int axes, bool local, bool snapping)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 from = local ? t.localPosition : t.position;
				return f =>
				{
					Vector3 v = Tweener.Lerp(from, end, f), p = local ? t.localPosition : t.position;
					if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
					if ((axes & X) != 0) p.x = v.x;
					if ((axes & Y) != 0) p.y = v.y;
					if ((axes & Z) != 0) p.z = v.z;
					if (local) t.localPosition = p; else t.position = p;
				};
			});
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, endValue, duration, All, false, snapping);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, endValue, duration, All, true, snapping);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, new Vector3(endValue, 0, 0), duration, X, true, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, new Vector3(0, endValue, 0), duration, Y, true, snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return f => target.localScale = Tweener.Lerp(from, endValue, f);
			});
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, mode, false);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, mode, true);
		}

		/// <summary>Fast turns each angle the short way to endValue; WorldAxisAdd turns by endValue about the world axes.</summary>
		static Tweener Rotate(Transform t, Vector3 endValue, float duration, RotateMode mode, bool local)
		{
			return new Tweener(t, duration, () =>
			{
				Quaternion start = local ? t.localRotation : t.rotation;
				Vector3 from = local ? t.localEulerAngles : t.eulerAngles;
				Vector3 by = new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
				return f =>
				{
					// Any mode other than WorldAxisAdd runs as Fast here, unlike DOTween, where
					// FastBeyond360 turns the full amount and LocalAxisAdd adds the turn about the
					// local axes.
					Quaternion q = mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(endValue * f) * start : Quaternion.Euler(from + by * f);
					if (local) t.localRotation = q; else t.rotation = q;
				};
			});
		}

		static float Turn(float from, float to)
		{
			float d = (to - from) % 360;
			if (d > 180) d -= 360;
			if (d < -180) d += 360;
			return d;
		}

		/// <summary>Swings the scale out by punch and back `vibrato` times, dying away to where it began.</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return Offset(target, duration, () => target.localScale, v => target.localScale = v,
				f => punch * Wave(f, vibrato / 2f, elasticity));
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return Offset(target, duration, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v),
				f => punch * Wave(f, vibrato / 2f, elasticity));
		}

		/// <summary>
		/// The randomness argument is ignored here: the shake is one fading sine on all three axes
		/// together, where DOTween shakes in randomised directions.
		/// </summary>
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
		{
			return Offset(target, duration, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v),
				f => Vector3.one * strength * Wave(f, vibrato, 1));
		}

		static Tweener Offset(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<float, Vector3> offset)
		{
			return new Tweener(t, duration, () =>
			{
				Vector3 from = get();
				return f => set(from + offset(f));
			});
		}

		/// <summary>A sine of `cycles` full turns that fades to nothing at f = 1; backswings are scaled by elasticity.</summary>
		static float Wave(float f, float cycles, float elasticity)
		{
			float w = Mathf.Sin(f * cycles * 2 * Mathf.PI) * (1 - f);
			return w < 0 ? w * elasticity : w;
		}

		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}

		public static int DORestart(this Component target)
		{
			return DOTween.Restart(target);
		}
	}
}
