/*
 * Keeps a helper panel hidden except while survivors are being gathered. It goes inactive as soon
 * as it registers and turns on when survivors are gathered. It turns off again when moving on
 * starts or is discarded, or when a popup closes whose previous popup was the moving-on-ready one.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class UIMovingOnHelperMediator : EventMediator
	{
		[Inject]
		public IPopupController popupController
		{
			get;
			set;
		}

        public UIMovingOnHelperMediator() { }

		public override void OnRegister()
		{
			dispatcher.AddListener(GameEvent.InGamePopupOpen, PopupOpen);
			dispatcher.AddListener(GameEvent.InGamePopupClose, PopupClose);

			dispatcher.AddListener(GameEvent.GatherSurvivor, OnGartherSurvivor);
			dispatcher.AddListener(GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            dispatcher.AddListener(GameEvent.MovingOnStart, OnMovingOnStart);

			gameObject.SetActive(false);
		}

	    private void OnMovingOnStart()
	    {
            gameObject.SetActive(false);
        }

		private void OnGartherSurvivor()
		{
			gameObject.SetActive(true);	
		}

		private void OnMovingOnDiscard()
		{
			gameObject.SetActive(false);
		}

		private void PopupOpen()
		{
		}

		private void PopupClose()
		{
			// Checks previousPopup for null first, since a close can arrive when no popup came
			// before the current one.
			if (popupController.previousPopup != null && popupController.previousPopup.Name == GamePopup.MovingOnReady)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
