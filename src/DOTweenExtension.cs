/*
 * Adds DOTween tweens that fade a TextMesh Pro text's alpha to endValue over duration, keeping
 * its current RGB, and that fade every tk2d sprite and text of a transform and its children.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public static class DoTweenExtension
{
    public static DG.Tweening.Tweener DOTMPFade(this TMP_Text text, float endValue, float duration)
    {
        return DOTween.To(() => text.color, x => text.color = x, new Color(text.color.r, text.color.g, text.color.b, endValue), duration);
    }

    /// <summary>
    /// Inactive children are faded too, so they show the new alpha when they are shown.
    /// </summary>
    public static void DoFadeIncludeChildren(this Transform transform, float endValue, float duration, float delay = 0f)
    {
        foreach (tk2dBaseSprite sprite in transform.GetComponentsInChildren<tk2dBaseSprite>(true))
        {
            sprite.DOFade(endValue, duration).SetDelay(delay);
        }
        foreach (tk2dTextMesh text in transform.GetComponentsInChildren<tk2dTextMesh>(true))
        {
            text.DOFade(endValue, duration).SetDelay(delay);
        }
    }
}
