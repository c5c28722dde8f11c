/*
 * Introduces the fog-away boost. Start saves the step. A coroutine waits fifteen seconds, then
 * until the global state is Normal, and plays the radioactive story. When the story ends, the
 * fog-away button is enabled with a blinking effect that is removed on the first click. The step
 * then listens for ViewVideoFogAwayFinished and for popup closes. The first popup close after that
 * event runs Finished, which saves the button flag, drops both listeners and starts
 * AlmightyFingerUpgradeStep.
 */
using System;
using VellaDor.Utils;
using UnityEngine;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.Common;
using System.Collections.Generic;
using System.Collections;

namespace VellaDor.Zombie.Tutorial
{
	public class YoloBoostStep : ITutorialStep
	{
		IButton yoloBoostButton;
		GameObject yoloBoostBlinkButtonFX;
		/// <summary>
		/// Set by the video-finished event; popup closes before it are ignored, so dismissing other
		/// popups does not end the step.
		/// </summary>
		bool isActiveYoloBoost = false;

		public YoloBoostStep()
		{
		}

		public void Finished()
		{
			isActiveYoloBoost = false;

			ServiceLocator.Get<ButtonEnableData>().fogAwayButton = true;
			ServiceLocator.Get<ButtonEnableData>().Save();
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.ViewVideoFogAwayFinished, OnActiveYoloBoost);
			ServiceLocator.Get<SignalManager> ().dispatcher.RemoveListener (GameEvent.InGamePopupClose, OnInGamePopupClose);

			(new AlmightyFingerUpgradeStep()).Start();
		}

		public void Start()
		{
			ServiceLocator.Get<TutorialController>().SaveStep (GetType ().FullName);
			ServiceLocator.Get<RoutineRunner> ().StartCoroutine (Delay ());
		}

		IEnumerator Delay()
		{
			yield return new WaitForSeconds(15f);

			// This wait checks only the global state, not whether a popup is open, so the story
			// can start while one is shown.
			while(ServiceLocator.Get<GameGlobalState>().currentState != GameState.Normal)
			{
				yield return null;
			}

			ServiceLocator.Get<IGameStory>().ShowStory(StoryName.RadioActive);
			ServiceLocator.Get<IGameStory>().OnEndMission += OnEndMission;
		}

		void OnEndMission(int hashCode)
		{
			yoloBoostButton = ServiceLocator.Get<ButtonController>().GetButtonByStateName(ButtonState.FogAway);
			yoloBoostButton.IsEnable = true;
			yoloBoostButton.Appear (true);
			yoloBoostButton.clickSignal.AddOnce(OnYoloBoostButtonClick);

			yoloBoostBlinkButtonFX = ObjectPool.Spawn(TutorialResourceConfig.FXYoloBoostButtonBlink);
			yoloBoostBlinkButtonFX.transform.SetParent(yoloBoostButton.buttonObj.transform);
			yoloBoostBlinkButtonFX.transform.ResetToDefaultValue();

			// The mission-end handler is removed before the two listeners are added, so a repeated
			// mission end cannot register them twice.
			ServiceLocator.Get<IGameStory>().OnEndMission -= OnEndMission;
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.ViewVideoFogAwayFinished, OnActiveYoloBoost);
			ServiceLocator.Get<SignalManager> ().dispatcher.AddListener (GameEvent.InGamePopupClose, OnInGamePopupClose);
		}

		void OnActiveYoloBoost()
		{
			Debugger.Log("Yolo Boost Active");
			isActiveYoloBoost = true;
		}

		void OnInGamePopupClose ()
		{
			if(isActiveYoloBoost)
			{
				Debugger.Log("Yolo Boost Finished");
				Finished();
			}
		}

		void OnYoloBoostButtonClick()
		{
			UnityEngine.Object.DestroyImmediate(yoloBoostBlinkButtonFX);
		}

		public TutorialStepName StepName
		{
			get
			{
				return TutorialStepName.YoloBoost;
			}
		}	
	}
}
