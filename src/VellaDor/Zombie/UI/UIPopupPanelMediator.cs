/*
 * Drives the dimmed background behind in-game popups and spawns the blueprint reward popup for the
 * ninth room. The popup open and close listeners are wired only after player data has loaded,
 * because the unlock check reads that data. A skipped video ad turns room scrolling back on and
 * fades the background out. The mediator registers itself in the service locator so other code can
 * reach it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.signal.impl;
using VellaDor.Utils;


namespace VellaDor.Zombie.UI
{
	public class UIPopupPanelMediator : EventMediator
	{
		[Inject]
		public UIPopupPanelView view
		{
			get;
			set;
		}

		[Inject]
		public IPlayerData playerData
		{
			get;
			set;
		}

		[Inject]
		public ViewVideoAdSkippedSignal videoSkippedSignal
		{
			get;
			set;
		}

        private System.Action onVideoSkipped;

        public UIPopupPanelMediator() { }

		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
			{
				dispatcher.AddListener(GameEvent.InGamePopupOpen, OnPopupOpen);
				dispatcher.AddListener(GameEvent.InGamePopupClose, OnPopupClose);
                dispatcher.AddListener(GameEvent.MovingOnStart, OnPopupClose);

				if (playerData.OtherInfo.IsUnlocked9thRoom) 
				{
					GenerateBluePrintPopupSystem();
				}
			});
			// Registered at once so that a first unlock during play spawns the reward.
			// GenerateBluePrintPopupSystem removes this listener, so this event spawns the prefab
			// at most once.
			dispatcher.AddListener(GameEvent.FirstUnlocked9thRoom, GenerateBluePrintPopupSystem);

            videoSkippedSignal.AddListener(onVideoSkipped = delegate ()
            {
                ServiceLocator.Get<RoomHUDMediator>().view.RoomScrollView.enabled = true;
                OnPopupClose();
            });

            ServiceLocator.Set(this);
		}

		public override void OnRemove()
		{
			videoSkippedSignal.RemoveListener(onVideoSkipped);
		}

		/// <summary>
		/// generate the reward icon pop up when unlock the 9th room
		/// </summary>
		private void GenerateBluePrintPopupSystem()
		{
			GameObject prefab = Resources.Load<GameObject>("BluePrint/BluePrint");

			GameObject warehouse9RewardInstant = Instantiate(prefab);

			warehouse9RewardInstant.transform.SetParent(transform);

			warehouse9RewardInstant.transform.localPosition = Vector3.zero;

			dispatcher.RemoveListener(GameEvent.FirstUnlocked9thRoom, GenerateBluePrintPopupSystem);
		}

		private void OnPopupOpen()
		{
			view.fadeBG.color = new Vector4(view.fadeBG.color.r, view.fadeBG.color.g, view.fadeBG.color.b, view.fadeBG.color.a);
            
			// Killing running tweens stops a pending close fade whose OnComplete would otherwise
			// deactivate the background right after it is shown again.
			view.fadeBG.DOKill();
			view.fadeBG.gameObject.SetActive(true);
            
			view.fadeBG.DOFade(0.8f, 0.8f);
		}

        public void OnPopupClose()
        {
            view.fadeBG.DOFade(0f, 0.6f).OnComplete(delegate
            {
                view.fadeBG.gameObject.SetActive(false);
            });
            
        }
    }
}
