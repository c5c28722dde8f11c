/*
 * Fades the assigned survivor sprite out over 0.2 seconds, then moves the object held in this
 * class's own gameObject field to (0, -1, 0). After a 0.1 second delay, it fades the sprite back
 * in over 0.1 seconds.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie.Service;

namespace VellaDor.Zombie.Controller
{
public class EventAnimation : MonoBehaviour {

	public tk2dSprite spSurvivor;
	public GameObject gameObject;
	public float y;
    public void hideSprite()
    {
        spSurvivor.DOFade(0, 0.2f).OnComplete(() =>
            {
				this.gameObject.transform.localPosition = new Vector3(0,-1,0);
                spSurvivor.DOFade(1, 0.1f).SetDelay(0.1f);
            });
    }
}
}
