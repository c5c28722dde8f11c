/*
 * Guides the player through the lucky wheel. Start waits for a click on the lucky-time button.
 * That click plays the lucky wheel story, parks a blinking effect on the overview's spin button
 * and subscribes to popup-open, popup-close and spin-start events. When the story ends, the
 * overview popup opens. If the spin-start popup opens later, the same effect moves onto its spin
 * button. Starting a spin destroys the effect, and the first popup close removes all three
 * listeners through Finished.
 */
using System;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Tutorial
{
	public class LuckyWheelStep : ITutorialStep
	{
		/// <summary>
		/// One effect instance is shared by the click, popup-open and spin handlers; when the
		/// spin-start popup appears it is reparented, not respawned.
		/// </summary>
		UnityEngine.GameObject FXUseSpinBlinkBtn;
		IButton luckyWheelButton;

		public LuckyWheelStep()
		{
		}

		public void Finished()
		{
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupClose, OnPopupClose);
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupOpen, OnPopupOpen);
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.LuckyWheelStartSpinning, OnStartSpinning);
		}

		public void Start ()
		{
			luckyWheelButton = ServiceLocator.Get<ButtonController> ().GetButtonByStateName (ButtonState.LuckyTime);
			// AddOnce runs the handler for the first click only, so the story, effect and
			// listeners are not set up twice.
			luckyWheelButton.clickSignal.AddOnce (OnClickLuckyWheelButton);
		}

		void OnClickLuckyWheelButton ()
		{
			ServiceLocator.Get<IGameStory> ().ShowStory (StoryName.LuckyWheel);
			ServiceLocator.Get<IGameStory> ().OnEndMission += OnEndMission;

			tk2dUIItem button = ServiceLocator.Get<LuckyWheelOverviewMediator>().view.btnUseSpin;
			FXUseSpinBlinkBtn = ObjectPool.Spawn(TutorialResourceConfig.FXFreeButtonBlink);
			FXUseSpinBlinkBtn.transform.SetParent(button.transform);
			GameUtils.ResetToDefaultValue(FXUseSpinBlinkBtn.transform);

			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.InGamePopupClose, OnPopupClose);
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.InGamePopupOpen, OnPopupOpen);
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.LuckyWheelStartSpinning, OnStartSpinning);
		}

		void OnEndMission (int hashCode)
		{
			ServiceLocator.Get<PopupController> ().Open (GamePopup.LuckSpinOverview);
			// Unsubscribing on the first call keeps later mission ends from reopening the overview
			// popup.
			ServiceLocator.Get<IGameStory> ().OnEndMission -= OnEndMission;
		}

		private void OnStartSpinning()
		{
			UnityEngine.Object.DestroyImmediate (FXUseSpinBlinkBtn);
		}

		private void OnPopupClose()
		{
			Finished();
			ObjectPoolExtensions.Recycle(FXUseSpinBlinkBtn);
		}

		private void OnPopupOpen()
		{
			// Only the spin-start popup moves the effect. The null check is false once a spin has
			// destroyed it, because Unity's == treats destroyed objects as null.
			if(ServiceLocator.Get<PopupController>().currentPopup != null && ServiceLocator.Get<PopupController>().currentPopup.Name == GamePopup.LuckySpinStart)
			{
				tk2dUIItem button = ServiceLocator.Get<LuckySpinStartMediator>().view.btnUseSpin;
				if(FXUseSpinBlinkBtn != null)
				{
					FXUseSpinBlinkBtn.SetActive(true);	
					FXUseSpinBlinkBtn.transform.SetParent(button.transform);
					GameUtils.ResetToDefaultValue(FXUseSpinBlinkBtn.transform);
				}
			}
		}

		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.LuckyWheel;
			}
		}
	}
}
