/*
 * Teaches room upgrades once the player can afford one. Start saves this step and watches gas
 * updates; at 500 gas or more the upgrade story plays. When it ends, the upgrade button is enabled
 * and blinked, and the bottom HUD slides over. The click hides the shop's close button and enables
 * and blinks the first gas item until a purchase succeeds. The purchase saves the next step and
 * restores and blinks the close button. Closing the shop runs Finished, which saves the button
 * flag and starts YoloBoostStep.
 */
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Big;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using DG.Tweening;

namespace VellaDor.Zombie.Tutorial
{
	public class UpgradeRoomStep : ITutorialStep
	{
		IButton upgradeButton;
		GameObject blinkButton;
		GameObject blinkButtonClose;
		GameObject upgradeBlinkButton;

		public UpgradeRoomStep()
		{
		}

		public void Finished()
		{		
			ServiceLocator.Get<ButtonEnableData>().upgradeButton = true;
			ServiceLocator.Get<ButtonEnableData>().Save();

			(new YoloBoostStep ()).Start ();
		}

		public void Start()
		{		
			ServiceLocator.Get<TutorialController>().SaveStep (GetType ().FullName);

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.UpdateGas, OnChangeGas);
		}


		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.UpgradeRoom;
			}
		}

		void OnChangeGas()
		{
			// The 500 threshold matches the top-up in OnUpgradeButtonClick; removing the listener
			// on the first pass makes the story start only once.
			if (ServiceLocator.Get<SignalManager> ().playerData.Detail.Gas >= 500) {
				ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.UpdateGas, OnChangeGas);
				ServiceLocator.Get<IGameStory> ().ShowStory(StoryName.Upgrade);
				ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;
			}
		}


		void OnEndMission (int hashCode)
		{	
			upgradeButton = ServiceLocator.Get<ButtonController> ().GetButtonByStateName (ButtonState.Upgrade);
			upgradeButton.IsEnable = true;
			upgradeButton.Appear (true);
			ServiceLocator.Get<UIHUDBottomButtonMediator> ().view.transform.DOLocalMoveX (-27.5f, 0.6f);

			upgradeButton.clickSignal.AddOnce (OnUpgradeButtonClick);

			blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			blinkButton.transform.SetParent(upgradeButton.buttonObj.transform);
			blinkButton.transform.localPosition = Vector3.zero;

			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}


		void OnUpgradeButtonClick()
		{	
			if (ServiceLocator.Get<SignalManager> ().playerData.Detail.Gas < 500) {
				// If gas fell below 500 after the story, the shortfall is dispatched; with 320 gas
				// the amount is 500 - 320 = 180.
				ServiceLocator.Get<SignalManager> ().changeGasSignal.Dispatch(500 - ServiceLocator.Get<SignalManager> ().playerData.Detail.Gas);
			}
			// With the close button hidden, the shop can't be closed until OnBuyItemSuccess shows
			// it again after a purchase.
			ServiceLocator.Get<UIShopMediator>().shopView.closeButton.gameObject.SetActive(false);
			ServiceLocator.Get<UIShopMediator>().gasItemViewCollection[0].SetEnableState();
			upgradeBlinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeItemButtonBlink);
			upgradeBlinkButton.transform.SetParent(ServiceLocator.Get<UIShopMediator>().gasItemViewCollection[0].transform);
			upgradeBlinkButton.transform.ResetToDefaultValue();

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
		}

		public IEnumerator Delay()
		{
			yield return new WaitForSeconds(1f);
		}

		void OnBuyItemSuccess(IEvent payLoad)
		{
			ServiceLocator.Get<UIShopMediator>().shopView.closeButton.gameObject.SetActive(true);
			ObjectPool.Recycle (upgradeBlinkButton);

			// The next step is saved before this one finishes, so YoloBoostStep is the recorded
			// step from the purchase on.
			ServiceLocator.Get<TutorialController>().SaveStep (typeof(YoloBoostStep).FullName);

			// The flag is set here without Save; Finished sets it again and saves it.
			ServiceLocator.Get<ButtonEnableData>().upgradeButton = true;

			blinkButtonClose = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeButtonCloseBlink);
			blinkButtonClose.transform.SetParent(ServiceLocator.Get<UIShopMediator>().shopView.closeButton.transform);
			blinkButtonClose.transform.ResetToDefaultValue();
			ServiceLocator.Get<UIShopMediator>().shopView.closeButton.OnClick += OnCloseButtonClick;;

			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
		}


		void OnCloseButtonClick()
		{
			ObjectPool.Recycle (blinkButtonClose);
			ObjectPool.Recycle (blinkButton);
			ServiceLocator.Get<TutorialController>().timeFromLastTutorial = 0;

			ServiceLocator.Get<UIShopMediator>().shopView.closeButton.OnClick -= OnCloseButtonClick;
			Finished();
		}
	}
}
