/*
 * A flying creature moved by a tween path rather than by walking: Appear places it off to the
 * right, restarts the tweens on its transform and starts a sound, then Update compares x positions
 * frame to frame to flip the sprite and tilt the rocket toward its direction of travel.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using DG.Tweening;
using VellaDor.Utils;
using VellaDor.Zombie;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie
{
    public class FlyPig : Walker
    {
        private List<UnityEngine.Vector3> wayPoint;
        public UnityEngine.Transform rocketEffect;
        public tk2dUIItem flyPigItem;
        public DOTweenPath path;
        private float previousXPos;
        private float currentXPos;
        public UnityEngine.AudioSource sound;

        public void DoResetPath()
        {
            transform.DORestart();
        }

        public override void Appear()
        {
            if (zombieRoot != null)
            {
                obj.transform.SetParent(zombieRoot.transform);
            }

			// Int arguments exclude the maximum, so the start height is one of 5 to 9.
			transform.position = new Vector3(40, Random.Range(5, 10), 0);  // first pos
            transform.DORestart();
            spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);

            rocketEffect.transform.localRotation = UnityEngine.Quaternion.identity;

            currentXPos = transform.localPosition.x;
            // Equal values mean the first Update sees no movement and flips nothing.
            previousXPos = currentXPos;

			sound = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.PeterRunPigSFX, true);
        }
		
		
        /// <summary>
        /// Does not call Walker.Update, so only the path moves it; checking the scale sign first
        /// makes each flip happen once per change of direction.
        /// </summary>
        public override void Update()
        {
            currentXPos = transform.localPosition.x;
			
		    if (currentXPos < previousXPos)
            {
                if (spWalker.scale.x < 0)
                {
						spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);

						rocketEffect.transform.localRotation = UnityEngine.Quaternion.identity;
                }
            }

            if (currentXPos > previousXPos)
            {
                if (spWalker.scale.x > 0)
                {
                    spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);

                    rocketEffect.transform.localRotation = UnityEngine.Quaternion.Euler(new Vector3(0, 0, -80));
                }
            }

            previousXPos = currentXPos;
        }
    }
}
