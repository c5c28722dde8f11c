/*
 * Shows a prompt asking the player to update, with a fading backdrop and a button that opens the
 * store page.
 */
using UnityEngine;
using VellaDor.Zombie.Common;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class UpdatePopup : MonoBehaviour
	{
		public Transform popup;
		public tk2dBaseSprite fade;

		public tk2dUIItem btnAppStoreLink;

		public UpdatePopup() { }

		public void Show()
		{
			popup.gameObject.SetActive(true);
			PopupController.OpenWithAnimate(transform);
			// Fades the backdrop to 0.95 alpha over 0.3 seconds while the popup animates open.
			fade.DOFade(0.95f, 0.3f);

			btnAppStoreLink.OnClick += BtnAppStoreLink_OnClick;
		}

		void BtnAppStoreLink_OnClick()
		{
			Application.OpenURL(ZombieGameConstant.GooglePlayStoreLink);
		}
	}
}
