/*
 * Handles an ordinary walker. It plays a creation sound when registered and tells the view to stop
 * on death. On each tap it dispatches the tap signal, updates the health bar and plays a red flash
 * and shake.
 */
using System;
using System.Collections;
using strange.extensions.mediation.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace VellaDor.Zombie
{
	public class WalkerMediator : EventMediator
	{
		
		[Inject]
		public Walker view { get; set; }

		[Inject]
		public TapOnZombieSignal tapSignal { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		private bool isDestroy;

		public override void OnRegister()
		{
			view.zombieDieSignal.AddListener(OnZombieDie);

			isDestroy = false;
			
			view.walkerItem.OnClick += OnClick;
			
			ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ZombieAppear);
		}
		
		private void OnZombieDie()
		{
			isDestroy = true;
			view.Destroy();
		}

		void OnClick()
		{
			tapSignal.Dispatch(view);
			
			try{
				// TapToKill 2 with TotalTap 1 gives zombieHPbar_state3; the result is bounded only
				// from above.
				int heathCount = 4 - view.Data.TapToKill + view.TotalTap;

				if (heathCount <= 4)
				{
					view.spHeathBar.SetSprite("zombieHPbar_state" + heathCount);
				}
			}
			catch(Exception){
				
			}
			
			routineRunner.StartCoroutine(Hit());
		}

		IEnumerator Hit()
		{
			view.isStopped = true;

			view.spWalker.DOColor(new Color(1, 0, 0, 0.6f), 0.3f).SetEase(Ease.Flash).OnComplete(() => view.spWalker.color = Color.white);
			
			view.spWalker.transform.DOShakeRotation(0.4f, 30, 5, 10)
				.OnComplete(() => view.spWalker.transform.localRotation = Quaternion.identity);

			// Movement resumes after 0.3 s, slightly before the 0.4 s shake ends.
			yield return new WaitForSeconds(0.3f);

			view.isStopped = false;
		}
	}
}
