/*
 * Drives the tutorial walker. Taps dispatch the tap signal, redraw the health bar and play a short
 * hit effect. Room UI events hide and freeze the walker during the add-friend and level-up states
 * and bring it back in the normal state.
 */
using System;
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using DG.Tweening;
using VellaDor.Zombie;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie
{
	public class TutorialWalkerMediator : EventMediator
	{
		[Inject]
		public TutorialWalker view { get; set; }

		[Inject]
		public TapOnZombieSignal tapSignal { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		/// <summary>
		/// Set once the walker dies, so later UI state events leave its object alone.
		/// </summary>
		private bool isDestroy;


		public override void OnRegister()
		{
			dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.RoomUIAddFriendState, disableKillZombie);
			dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.RoomUINormalState, enableKillZombie);
			dispatcher.AddListener(VellaDor.Zombie.Common.GameEvent.RoomUILevelUpState, disableKillZombie);

			view.zombieDieSignal.AddListener(OnZombieDie);

			isDestroy = false;
			
			view.walkerItem.OnClick += OnClick;
		}

		public override void OnRemove()
		{
			dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.RoomUIAddFriendState, disableKillZombie);
			dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.RoomUINormalState, enableKillZombie);
			dispatcher.RemoveListener(VellaDor.Zombie.Common.GameEvent.RoomUILevelUpState, disableKillZombie);
			view.walkerItem.OnClick -= OnClick;
		}

		private void OnZombieDie()
		{
			isDestroy = true;
			view.Destroy();
		}

		private void disableKillZombie()
		{
			if (isDestroy == false)
			{
				view.obj.SetActive(false);

				view.isStopped = true;
			}
		}

		private void enableKillZombie()
		{
			if (isDestroy == false)
			{			
				view.obj.SetActive(true);
				view.isStopped = false;
			}
		}

		void OnClick()
		{
			tapSignal.Dispatch(view);
			
			try{
				// Read after the tap is dispatched; with TapToKill 3 and TotalTap 1 this gives 2,
				// selecting zombieHPbar_state2. Any exception is swallowed so the hit effect still
				// starts.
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
			// Freezes Update's walking for 0.3 s while the red flash plays; the shake runs 0.4 s
			// and resets its own rotation.
			view.isStopped = true;

			view.spWalker.DOColor(new Color(1, 0, 0, 0.6f), 0.3f).SetEase(Ease.Flash).OnComplete(() => view.spWalker.color = Color.white);
			
			if (view.spWalker)
			{
				view.spWalker.transform.DOShakeRotation(0.4f, 30, 5, 10)
				.OnComplete(() => view.spWalker.transform.localRotation = Quaternion.identity);
			}
			
			yield return new WaitForSeconds(0.3f);

			view.isStopped = false;
		}
	}
}
