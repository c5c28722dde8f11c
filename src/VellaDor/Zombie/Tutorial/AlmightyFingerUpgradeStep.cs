/*
 * Tutorial step after YoloBoostStep. After a 15-second pause, once the game is idle, it tells the
 * almighty finger story, shows the diamond upgrade tab and points at the upgrade button, then at
 * the mighty finger item (a tap upgrade). Buying it starts KillZombieStep.
 */
using System.Collections;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace VellaDor.Zombie.Tutorial
{
	public class AlmightyFingerUpgradeStep : ITutorialStep
	{
		IButton upgradeButton;
		/// <summary>
		/// Blink effects taken from ObjectPool and handed back to it when their target is used.
		/// </summary>
		GameObject upgradeBlinkButtonFX;
		GameObject itemBlinkFX;

		public TutorialStepName StepName
		{
			get{ return TutorialStepName.AlmightyFinger; }
		}

		public AlmightyFingerUpgradeStep ()
		{
		}

		public void Finished ()
		{
			new KillZombieStep ().Start ();
		}

		public void Start ()
		{
			// Saves the step under its full type name before the 15-second wait starts.
			ServiceLocator.Get<TutorialController> ().SaveStep (GetType ().FullName);
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (Delay ());
		}

		IEnumerator Delay ()
		{
			yield return new WaitForSeconds (15f);
			while (ServiceLocator.Get<GameGlobalState> ().currentState != GameState.Normal) yield return null;
			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.AlmightyFinger);
			// Unsubscribed in OnEndMission, so later stories ending don't run this step again.
			ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;
		}

		void OnEndMission (int hashCode)
		{
			ServiceLocator.Get<IGameStory> ().OnEndMission -= OnEndMission;
			ServiceLocator.Get<ShopViewToggleGroup> ().ShowTab (ShopTabDefine.DiamondUpgrade, true);
			upgradeButton = ServiceLocator.Get<ButtonController> ().GetButtonByStateName (ButtonState.Upgrade);
			// Enables and shows the button before attaching the listener, and AddOnce runs
			// OnUpgradeButtonClick for one click only.
			upgradeButton.IsEnable = true;
			upgradeButton.Appear (true);
			upgradeButton.clickSignal.AddOnce (OnUpgradeButtonClick);
			upgradeBlinkButtonFX = ObjectPool.Spawn (TutorialResourceConfig.FXCircleButtonBlink);
			upgradeBlinkButtonFX.transform.SetParent (upgradeButton.buttonObj.transform);
			GameUtils.ResetToDefaultValue (upgradeBlinkButtonFX.transform);
			// Attached here rather than on the click, so buying the tap upgrade ends the step even
			// if the upgrade button was never pressed.
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);
		}

		void OnUpgradeButtonClick ()
		{
			ObjectPool.Recycle (upgradeBlinkButtonFX);
			UIItemElementView fingerItem = ServiceLocator.Get<UIShopMediator> ().diamondItemViewCollection.Find (e => e.itemData.ItemType == ItemType.TapUpgrade);
			// With no tap upgrade item in the list, no item effect is spawned and itemBlinkFX
			// stays null.
			if (fingerItem == null) return;
			itemBlinkFX = ObjectPool.Spawn (TutorialResourceConfig.FXUpgradeItemButtonBlink);
			itemBlinkFX.transform.SetParent (fingerItem.transform);
			GameUtils.ResetToDefaultValue (itemBlinkFX.transform);
		}

		void OnBuyAnItemSuccess (IEvent payLoad)
		{
			// A purchase of any other item type leaves the listener in place.
			if (((ItemData)payLoad.data).ItemType != ItemType.TapUpgrade) return;
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.BuyAnItemSuccess, OnBuyAnItemSuccess);
			// itemBlinkFX is null when the item was bought without the button click or when no
			// finger item was found.
			if (itemBlinkFX != null) ObjectPool.Recycle (itemBlinkFX);
			Finished ();
		}
	}
}
