/*
 * Walks the player from the upgrade button to buying a survivor item. Start records that the step
 * was shown. A coroutine then waits six seconds and until the game is Normal with no popup open,
 * and plays the survivor story. When the story ends, the upgrade button is enabled with a blinking
 * ring. Clicking it reveals and blinks the survivor shop tab. Selecting that tab moves the blink
 * to the first survivor item and listens for purchases. The next popup close after the click tears
 * down the effects and listeners.
 */
using System;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Big;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.framework.api;
using System.Collections.Generic;
using System.Collections;
using strange.extensions.signal.impl;

namespace VellaDor.Zombie.Tutorial
{
	public class SurvivorUpgradeStep : ITutorialStep
	{
		IButton upgradeButton;
		GameObject blinkButton;
		GameObject survivorToggleObj;
		GameObject survivorTabBlinkFX;
		GameObject survivorFirstItemBlinkFX;
		/// <summary>
		/// Set by the upgrade click; popup closes before then are ignored so the step stays active.
		/// </summary>
		bool isUpgradeButtonClick = false;
		/// <summary>
		/// Set once the survivor tab is chosen. It also tells the close handler whether the
		/// purchase listener was added and must be removed.
		/// </summary>
		bool isChangedToSurvivorTab = false;

		public SurvivorUpgradeStep()
		{
		}

		public void Finished()
		{
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		public void Start()
		{
			ServiceLocator.Get<TutorialController> ().SaveShowSurvivorUpgrade();
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (Delay ());
		}

		IEnumerator Delay()
		{
			yield return new WaitForSeconds (6f);

			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal || ServiceLocator.Get<PopupController>().currentPopup != null)
			{
				yield return null;
			}

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.Survivor);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}


		void OnEndMission (int hashCode)
		{
			upgradeButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.Upgrade);
			upgradeButton.IsEnable = true;
			upgradeButton.Appear (true);
			// AddOnce keeps the click handler from running again on later upgrade button presses.
			upgradeButton.clickSignal.AddOnce (OnUpgradeButtonClick);

			blinkButton = ObjectPool.Spawn(TutorialResourceConfig.FXCircleButtonBlink);
			blinkButton.transform.SetParent(upgradeButton.buttonObj.transform);
			blinkButton.transform.localPosition = Vector3.zero;

			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
		}

		void OnUpgradeButtonClick()
		{
			// The survivor tab is shown, even while the tutorial hides shop tabs; the blink then
			// guides the player to it.
			ServiceLocator.Get<ShopViewToggleGroup>().ShowTab(ShopTabDefine.SurvivorUpgrade, true);
			survivorToggleObj = ServiceLocator.Get<ShopViewToggleGroup>().GetTabObj(ShopTabDefine.SurvivorUpgrade);
			survivorTabBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXSurvivorUpgradeButtonBlink);
			survivorTabBlinkFX.transform.SetParent(survivorToggleObj.transform);
			GameUtils.ResetToDefaultValue(survivorTabBlinkFX.transform);

			isUpgradeButtonClick = true;
			UnityEngine.Object.DestroyImmediate(blinkButton);

			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange += this.OnGroupChange;
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
		}


		void OnInGamePopupClose ()
		{
			if(!isUpgradeButtonClick)
				return;

			// Removing the toggle handler here covers closing the shop before the survivor tab was
			// ever selected.
			ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= this.OnGroupChange;

			UnityEngine.Object.DestroyImmediate(survivorFirstItemBlinkFX);

			// The tab effect may already be destroyed by OnGroupChange, hence the check.
			if(survivorTabBlinkFX)
				UnityEngine.Object.DestroyImmediate(survivorTabBlinkFX);
			
			if(isChangedToSurvivorTab)
				ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);

			Finished();
		}

		void OnGroupChange(tk2dUIToggleButtonGroup toggleGroup)
		{
			// The flag keeps this from running twice.
			if(toggleGroup.SelectedIndex == (int)ShopTabDefine.SurvivorUpgrade && !isChangedToSurvivorTab)
			{
				UnityEngine.Object.DestroyImmediate(survivorTabBlinkFX);

				isChangedToSurvivorTab = true;
				survivorFirstItemBlinkFX = ObjectPool.Spawn(TutorialResourceConfig.FXUpgradeItemButtonBlink);
				// Needs at least one survivor item view in the shop; the first one receives the
				// blink.
				survivorFirstItemBlinkFX.transform.SetParent(ServiceLocator.Get<UIShopMediator>().survivorItemViewCollection[0].transform);
				GameUtils.ResetToDefaultValue(survivorFirstItemBlinkFX.transform);
				ServiceLocator.Get<ShopViewToggleGroup>().ToggleGroup.OnChange -= this.OnGroupChange;

				ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
			}
		}

		void OnBuyItemSuccess(IEvent payLoad)
		{
			ItemData itemData = (ItemData)payLoad.data;
			// Purchases with any other payment type leave the blink and listener in place; only a
			// survivor payment ends this part.
			if(itemData.paymentType == PaymentType.Survivor)
			{	
				ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.BuyAnItemSuccess, OnBuyItemSuccess);
				UnityEngine.Object.DestroyImmediate(survivorFirstItemBlinkFX);
			}
		}

		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.Survivor;
			}
		}
	}
}
