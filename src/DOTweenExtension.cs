/*
 * Adds a DOTween tween that fades a TextMesh Pro text's alpha to endValue over duration, keeping
 * its current RGB.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class DoTweenExtension
{
    public static DG.Tweening.Tweener DOTMPFade(this TMP_Text text, float endValue, float duration)
    {
        return DOTween.To(() => text.color, x => text.color = x, new Color(text.color.r, text.color.g, text.color.b, endValue), duration);
    }
}
