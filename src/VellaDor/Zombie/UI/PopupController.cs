/*
 * Tracks a single current popup and the one before it. Opening a popup closes the current one
 * first, dispatching InGamePopupClose before InGamePopupOpen. Popups are found by GamePopup in
 * PopupDict, which popup mediators fill as they register. The static helpers animate popup
 * transforms in and out with DOTween. PostConstruct puts the instance in ServiceLocator for code
 * that is not injected.
 */
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class PopupController : IPopupController
	{
		public IPopupView currentPopup{ get; set;}
		public IPopupView previousPopup{ get; set;}
		public Dictionary<GamePopup, IPopupView> PopupDict {
			get;
			set;
		}

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		public PopupController()
		{
			PopupDict = new Dictionary<GamePopup, IPopupView>();
		}

		[PostConstruct]
		public void PostConstruct()
		{
			ServiceLocator.Set<PopupController>(this);
		}

		/// <summary>
		/// In both branches the music cross-in and a single InGamePopupClose follow.
		/// </summary>
		public void Close(IPopupView popup)
		{
			// The current popup closes through CloseCurrentPopup, which also clears it; the event follows below.
			if (popup == currentPopup)
				CloseCurrentPopup(false);
			else
				popup.Close();
			
			ServiceLocator.Get<ISoundEngine>().CrossInMusic(2);
			dispatcher.Dispatch(GameEvent.InGamePopupClose);		
		}


		/// <summary>
		/// Does nothing when no popup is open; previousPopup changes only when a popup was actually
		/// closed.
		/// </summary>
		public void CloseCurrentPopup(bool raiseCloseEvent = true)
		{
			if(currentPopup != null)
			{
				currentPopup.Close();
				previousPopup = currentPopup;
				currentPopup = null;
				if(raiseCloseEvent)
				{
					dispatcher.Dispatch(GameEvent.InGamePopupClose);
				}
			}			
		}

		public void Open(IPopupView popup)
		{
			// Reopening the current popup is a no-op: no sound and no events.
			if (popup == currentPopup)
			{
				return;
			}

			// This is overwritten even when nothing was open, so previousPopup becomes null in
			// that case.
			previousPopup = currentPopup;
			if(previousPopup != null)
			{
				previousPopup.Close();
				dispatcher.Dispatch(GameEvent.InGamePopupClose);
			}
			
			currentPopup = popup;
			currentPopup.Open();
			
			ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.Openpopups, false, 1f);
			dispatcher.Dispatch(GameEvent.InGamePopupOpen);			
		}

		public void Open(GamePopup popupEnum)
		{
			// The indexer throws KeyNotFoundException for a popup that never registered.
			Open( PopupDict[popupEnum] );
		}

		public static void OpenWithAnimate (Transform popup)
		{
			popup.localScale = Vector3.one * 0.5f;
			popup.localPosition = new Vector3 (0, popup.localPosition.y, popup.localPosition.z);
			popup.gameObject.SetActive (true);
			// DOKill(false) stops running tweens without completing them, so a pending
			// CloseWithAnimate deactivation cannot hide the popup after it reopens.
			popup.DOKill (false);

			popup.DOScale (Vector3.one, 0.6f).SetEase (Ease.OutElastic, 0.06f, 0.36f);
		}

		public static void CloseWithAnimate (Transform popup)
		{
			// The 1.12 scale stays after hiding; OpenWithAnimate sets the scale again before
			// showing.
			popup.DOScale (Vector3.one * 1.12f, 0.1f).OnComplete (() => {
				popup.gameObject.SetActive (false);
			});
		}

		public static void CloseWithAnimate (Transform popup, Vector3 nextPos, float time = 0.8f)
		{
			popup.DOLocalMove (nextPos, time).OnComplete (() => {
				popup.gameObject.SetActive (false);
			}).SetEase (Ease.OutBack, 0.3f, 0.6f);
		}

		public static void OpenWithAnimate (Transform popup, Vector3 nextPos, float time = 0.8f)
		{
			popup.gameObject.SetActive (true);
			popup.DOKill (false);
			popup.DOLocalMove (nextPos, time).SetEase (Ease.OutBack, 0.5f, 0.6f);
		}
	}
}
