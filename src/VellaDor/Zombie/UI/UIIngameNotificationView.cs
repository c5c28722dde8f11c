/*
 * Shows a message by sliding the notification object in, holding it, then sliding it out with
 * DOTween. Every call first kills the object's running tweens, so a new message restarts the
 * motion from its start position.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	public class UIIngameNotificationView : View
	{
		public tk2dTextMesh lbMessage;
		public GameObject notificationObject;
		public tk2dSprite icon;

		public GameObject fogWay;
		public bool isShowedFogAway = false;

		public void ShowFogAway()
		{
		}
		
		public void HideFogAway()
		{
		}
		
		
		/// <summary>
		/// Uses a fixed path: it starts at y 45, eases in to 36, and after delay seconds moves to
		/// 53 rather than back to its start.
		/// </summary>
		public void ShowMessage(string message, float delay =3)
		{
			notificationObject.SetActive(true);
			notificationObject.transform.DOKill();
			notificationObject.transform.localPosition = Vector3.up * 45;
			lbMessage.text = message;
			notificationObject.transform.DOLocalMoveY(36, 0.5f).SetEase(Ease.OutBack).OnComplete(()=>
			{
				notificationObject.transform.DOLocalMoveY(53, 0.5f).SetDelay(delay).SetEase(Ease.InBack);
			});
		}
		
		public void ShowMessage(string message,Vector3 startPosition, Vector3 endPosition, float startDelay = 0.2f,float delay = 7, string iconName = "")
		{
			notificationObject.SetActive(true);
			notificationObject.transform.DOKill();
			// An icon name of 0 or 1 characters, including the default empty string, hides the
			// icon.
			if (iconName.Length > 1)
			{
				icon.gameObject.SetActive(true);
				icon.SetSprite(iconName);
			}
			else
			{
				icon.gameObject.SetActive(false);
			}
			notificationObject.transform.localPosition = startPosition;
			lbMessage.text = message;
			notificationObject.transform.DOLocalMoveY(endPosition.y, 0.5f).SetDelay(startDelay).SetEase(Ease.OutBack).OnComplete(()=>
			{
				// Slides back to its own start height, so only the y components of both vectors
				// are used.
				notificationObject.transform.DOLocalMoveY(startPosition.y, 0.5f).SetDelay(delay).SetEase(Ease.InBack);
			});
		}
	}
}
