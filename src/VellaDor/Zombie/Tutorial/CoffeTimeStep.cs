/*
 * Runs the tutorial's last step, which introduces the speed-up boost. After a 15-second pause, and
 * once the game is in the playing state, it shows the coffee-time story. When that story's mission
 * ends, it enables the WorkFaster button, adds a blink effect to it and starts listening for boost
 * activation and popup closes. Two flags shared by the handlers record whether the boost was
 * activated and whether the button was clicked. Each popup close checks them again after a short
 * delay, and Finished unlocks and shows every button and tab, saves "Done" and marks the tutorial
 * as over.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using VellaDor.Big;
using DG.Tweening;

namespace VellaDor.Zombie.Tutorial
{
	public class CoffeTimeStep : ITutorialStep
	{
		IButton coffeeTimeButton;
		GameObject coffeeTimeButtonBlinkFX;
		/// <summary>
		/// Set only by OnCoffeeTimeActive. Together with the name of the closed popup, it picks
		/// which completion branch in Delay applies.
		/// </summary>
		bool isActiveCoffeeTime;
		bool isCoffeeTimeButtonClicked;

		public TutorialStepName StepName {
			get {
				return TutorialStepName.CoffeeTime;
			}
		}

		public CoffeTimeStep ()
		{
		}

		public void Finished ()
		{
			Debugger.Log ("Coffee Time Step Finished");

			ServiceLocator.Get<TutorialController> ().IsDone = true;
			ServiceLocator.Get<ButtonEnableData> ().UnlockAllButton ();
			ServiceLocator.Get<ButtonController> ().EnableAllButton ();
			ServiceLocator.Get<ButtonController> ().OpenAllButton (true);
			ServiceLocator.Get<PlayerInfoMediator> ().ShowInfoButton ();
			ServiceLocator.Get<PlayerInfoMediator> ().ShowSurvivorButton ();
			ServiceLocator.Get<ShopViewToggleGroup> ().ShowAllTabs (true);
			// Overwrites the class name that Start saved, so the stored step now reads "Done".
			ServiceLocator.Get<TutorialController> ().SaveStep ("Done");
			ServiceLocator.Get<ButtonEnableData> ().Save ();

			// Both listeners were added in OnEndMission and are removed here, so later popup
			// closes no longer reach Delay.
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.CoffeeTimeActivated, OnCoffeeTimeActive);
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
			// Slides the HUD bottom bar along local X over 0.6 s, undoing the shift made in
			// OnEndMission.
			ServiceLocator.Get<UIHUDBottomButtonMediator> ().view.transform.DOLocalMoveX (-27.5f, 0.6f, false);

			ServiceLocator.Get<TutorialController> ().IsInTutorial = false;

			if (ServiceLocator.Get<TutorialController> ().OnTutorialFinished != null)
				ServiceLocator.Get<TutorialController> ().OnTutorialFinished ();

			System.GC.Collect ();
		}

		public void Start ()
		{
			// Saves this step's full type name as progress before anything else happens.
			ServiceLocator.Get<TutorialController> ().SaveStep (GetType ().FullName);

			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (CoffeeTimeDelay ());
		}

		IEnumerator CoffeeTimeDelay ()
		{
			// The wait is fixed at 15 seconds, and the loop then checks once per frame until the
			// state is Normal.
			yield return new WaitForSeconds (15f);

			while (GameState.Normal != ServiceLocator.Get<GameGlobalState> ().currentState)
				yield return null;

			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.CoffeeTime);
			// The handler unsubscribes itself, so it runs once per story. Its hash code argument
			// is ignored.
			ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;

		}

		void OnEndMission (int hashCode)
		{
			coffeeTimeButton = ServiceLocator.Get<ButtonController> ().GetButtonByStateName (ButtonState.WorkFaster);
			coffeeTimeButton.IsEnable = true;
			coffeeTimeButton.Appear (true);
			// AddOnce means only the first click sets the flag and removes the blink effect.
			coffeeTimeButton.clickSignal.AddOnce (OnCoffeeTimeButtonClick);
			coffeeTimeButtonBlinkFX = ObjectPool.Spawn (TutorialResourceConfig.FXCircleButtonBlink);
			coffeeTimeButtonBlinkFX.transform.SetParent (coffeeTimeButton.buttonObj.transform);
			GameUtils.ResetToDefaultValue (coffeeTimeButtonBlinkFX.transform);
			// Places the pooled blink effect slightly right of the button's centre after its
			// transform is reset.
			coffeeTimeButtonBlinkFX.transform.localPosition = new Vector3 (0.4f, 0f, 0f);
			ServiceLocator.Get<UIHUDBottomButtonMediator> ().view.transform.DOLocalMoveX (-33.6f, 0.6f, false);

			ServiceLocator.Get<IGameStory> ().OnEndMission -= OnEndMission;
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.CoffeeTimeActivated, OnCoffeeTimeActive);
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		void OnInGamePopupClose ()
		{
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (Delay ());
		}
		IEnumerator Delay()
		{
			yield return new WaitForSeconds (0.2f);

			// The two conditions are mutually exclusive. The first is met when the boost is active
			// and the closed popup is CoffeeTimeFinish, the second when the button was clicked but
			// no activation event came.
			if (isActiveCoffeeTime && ServiceLocator.Get<PopupController> ().previousPopup.Name == GamePopup.CoffeeTimeFinish) {
				Finished ();
			}

			if (!isActiveCoffeeTime && isCoffeeTimeButtonClicked) {
				Finished ();
			}
		}

		void OnCoffeeTimeActive ()
		{
			isActiveCoffeeTime = true;
		}

		void OnCoffeeTimeButtonClick ()
		{
			isCoffeeTimeButtonClicked = true;
			MonoBehaviour.DestroyImmediate (coffeeTimeButtonBlinkFX);
		}
	}
}
