/*
 * Pooled floating pop-up that shows a text and an icon with a glow. It fades them in and back down
 * while drifting upward, then returns itself to the object pool. Callers set text and icon, then
 * call StartAnimate.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;

using DG.Tweening;

using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class GasEffect : MonoBehaviour {
        public tk2dTextMesh textGas;
        public tk2dSprite glow;
        public tk2dSprite icon;

        public void SetText (string text)
        {
            textGas.text = text;
        }

        public void SetIcon(string iconName)
        {
            icon.SetSprite(iconName);
        }
        public void StartAnimate ()
        {
            // Killing old tweens and zeroing each alpha lets a recycled instance restart from
            // scratch. Each part fades in over 0.3 seconds, then down to 0.1 after a 0.1-second
            // delay.
            textGas.DOKill();
            glow.DOKill();
            icon.DOKill();
            transform.DOKill();

            textGas.color = new Color(textGas.color.r, textGas.color.g, textGas.color.b,0);
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
            glow.color = new Color(glow.color.r, glow.color.g, glow.color.b, 0);

            textGas.DOFade (1, 0.3f).OnComplete(() => 
            {
                textGas.DOFade (0.1f, 0.3f).SetDelay(0.1f);
            });

            glow.DOFade (0.6f, 0.3f).OnComplete (() => 
            {
                glow.DOFade (0.1f, 0.3f).SetDelay (0.1f);
            });

            icon.DOFade (1, 0.3f).OnComplete (() => 
            {
                icon.DOFade (0.1f, 0.3f).SetDelay (0.1f);
            });

            // The effect ends when this 0.5-second rise of 14 units completes, before the fades'
            // 0.7 seconds are over. The DOKill calls at the top stop any leftover fades when the
            // instance is reused.
            transform.DOLocalMove (transform.localPosition+Vector3.up*14,0.5f).OnComplete(()=> 
            {
                ObjectPool.Recycle (this.gameObject);
            });
         
        }
    }
}
