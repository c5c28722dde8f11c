/*
 * Connects a flying pig to the game: a tap dispatches the shared tap signal with the pig, and
 * death or disabling stops the pig's looping sound.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie
{
    public class FlyPigMediator : EventMediator
    {
        [Inject]
        public FlyPig view { get; set; }

        [Inject]
        public TapOnZombieSignal tapSignal { get; set; }

        public override void OnRegister()
        {
			view.zombieDieSignal.AddListener(OnZombieDie);
			
			view.flyPigItem.OnClick += OnClick;

        }

        public void OnZombieDie()
        {
			view.Destroy();
			
			// Destroy only kills tweens and clears flags, so the sound kept by Appear must be
			// stopped separately.
			ServiceLocator.Get<ISoundEngine>().StopSFX(view.sound);
        }

        void OnClick()
        {
			tapSignal.Dispatch(view);
			Debugger.Log("Click on Zombie " + view.Data.Type);
        }
		
		private void OnDisable()
		{
			ServiceLocator.Get<ISoundEngine>().StopSFX(view.sound);
		}
    }
}
