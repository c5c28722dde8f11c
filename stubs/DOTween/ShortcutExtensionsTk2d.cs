// Stand-in for DOTween's 2D Toolkit shortcuts (DG.Tweening.ShortcutExtensionsTk2d): sprite and text colour, fade and scale.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensionsTk2d
	{
		internal static Tweener Colour(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration, bool alphaOnly)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = getter();
				return f =>
				{
					Color c = Tweener.Lerp(from, endValue, f);
					if (alphaOnly) c = new Color(getter().r, getter().g, getter().b, c.a);
					setter(c);
				};
			});
		}

		public static Tweener DOColor(this tk2dBaseSprite target, Color endValue, float duration)
		{
			return Colour(target, () => target.color, c => target.color = c, endValue, duration, false);
		}

		/// <summary>Fades the alpha to endValue, keeping whatever colour the sprite has meanwhile.</summary>
		public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
		{
			return Colour(target, () => target.color, c => target.color = c, new Color(0, 0, 0, endValue), duration, true);
		}

		public static Tweener DOFade(this tk2dTextMesh target, float endValue, float duration)
		{
			return Colour(target, () => target.color, c => target.color = c, new Color(0, 0, 0, endValue), duration, true);
		}

		public static Tweener DOScale(this tk2dBaseSprite target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.scale;
				return f => target.scale = Tweener.Lerp(from, endValue, f);
			});
		}
	}
}
