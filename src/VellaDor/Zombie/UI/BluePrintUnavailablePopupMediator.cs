/*
 * Mediates the popup shown when blueprints are unavailable. On registration it adds itself to the
 * popup controller's PopupDict under GamePopup.BluePrintUnAvailable, so the controller can reach
 * it by that key. Open fills the view from player data, then animates the popup in; Close animates
 * it out.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using DG.Tweening;
using UnityEngine.SocialPlatforms;

namespace VellaDor.Zombie.UI
{
	public class BluePrintUnavailablePopupMediator : EventMediator, IPopupView
	{
		public BluePrintUnavailablePopupMediator()
		{
		}

		#region Injection

		[Inject]
		public BluePrintUnavailablePopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IPlayerData playerData { get; set; }

		#endregion

		#region Public Methods

		public override void OnRegister()
		{			
			popupController.PopupDict.Add(GamePopup.BluePrintUnAvailable, this);
		}
		
		public void Open()
		{
			// The label is set before the open animation starts, so the popup appears with the
			// player's current Toolbox count rather than a stale value.
			view.totalBlueBox.text = playerData.Detail.Toolbox.ToString();
			PopupController.OpenWithAnimate(transform);
		}

        public void Close()
        {
			PopupController.CloseWithAnimate(transform);
        }

		public GamePopup Name { get { return GamePopup.BluePrintUnAvailable; } }

		#endregion

	}
}
