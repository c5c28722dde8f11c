/*
 * Each time the object is enabled, fades the tap glow from opaque white to transparent over 0.3
 * seconds, then returns the object to the pool.
 */
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using DG.Tweening;
using UnityEngine;
namespace VellaDor.Zombie.UI
{
    public class TapEffect : MonoBehaviour
    {
        public tk2dSprite glow;

        void OnEnable()
        {
            // Kills any running fade first, so an earlier tween's completion cannot recycle a
            // reused object partway through its new fade.
            glow.DOKill();
            glow.color = Color.white;
            glow.DOFade(0, 0.3f).OnComplete(() => { ObjectPool.Recycle(gameObject); });
        }

        void OnDisable()
        {
        }
    }
}
