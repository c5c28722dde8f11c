/*
 * Flashes two side sprites while coffee time runs and fades them out when it ends. Start hides
 * both sprites and registers the component in ServiceLocator, which is how the coffee time
 * mediators reach it.
 */
using UnityEngine;
using VellaDor.Utils;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
    public class UICoffeeTimeEffect : MonoBehaviour 
    {
        public Gradient gradient;
        public tk2dSprite leftSide;
        public tk2dSprite rightSide;

        void Start () 
        {
            leftSide.gameObject.SetActive(false);
            rightSide.gameObject.SetActive(false);

            ServiceLocator.Set<UICoffeeTimeEffect>(this);
        }

        /// <summary>
        /// Both fades take 0.4 s, so hiding the two sprites in the right side's completion callback
        /// hides them together.
        /// </summary>
        public void CoffeeTimeFinished()
        {
            leftSide.DOKill();
            rightSide.DOKill();
            leftSide.DOFade(0, 0.4f).SetRecyclable(false);
            rightSide.DOFade(0, 0.4f).OnComplete(()=>{
                leftSide.gameObject.SetActive(false);
                rightSide.gameObject.SetActive(false);
            }).SetRecyclable(false);
        }

        public void CoffeeTimeActivated()
        {
            Debugger.Log ("Coffee time activate ");
            leftSide.gameObject.SetActive(true);
            rightSide.gameObject.SetActive(true);
            DoFlash(leftSide);
            DoFlash(rightSide);
        }

        /// <summary>
        /// Kills earlier tweens and coroutines on the sprite first, so a repeated activation starts
        /// again from the first step. Timeline: 30 half-second yoyo loops of green flashing fill 0
        /// to 15 s, a 0.4 s shift to half-transparent white starts at 15 s, and 20 loops of 0.4 s
        /// red flashing run from 15.5 s to 23.5 s.
        /// </summary>
        void DoFlash(tk2dSprite sprite)
        {
            sprite.color = new Color(0f, 0.5f, 0f, 0.5f);
            sprite.StopAllCoroutines ();
            sprite.DOKill ();
            DOTween.Kill (sprite);

            Sequence seq = DOTween.Sequence ();
            seq.Insert (0, DOTween.To(()=> sprite.color, x=> sprite.color = x, Color.green, 0.5f).SetLoops (30, LoopType.Yoyo).SetEase (Ease.Flash).SetRecyclable (false));
            seq.Insert (15.0f, DOTween.To(()=> sprite.color, x=> sprite.color = x, new Color(1f, 1f, 1f,0.5f), 0.4f).SetRecyclable (false));
            seq.Insert (15.5f, DOTween.To(()=> sprite.color, x=> sprite.color = x, Color.red, 0.4f).SetLoops (20, LoopType.Yoyo).SetEase (Ease.Flash).SetTarget(sprite).SetRecyclable (false));

            seq.Play ();
            // Targeting the sprite lets a DOKill on it, as in CoffeeTimeFinished, stop this
            // sequence.
            seq.SetTarget (sprite);
            seq.SetRecyclable (false);
        }
    }
}
