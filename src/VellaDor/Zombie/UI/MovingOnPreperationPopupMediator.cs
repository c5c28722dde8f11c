/*
 * Runs the popup shown before moving on, which summarises gas, collectable survivors and travel
 * distance, and gates the go button behind a cooldown. Open computes the remaining cooldown as
 * MovingOnSecond minus the time since LastTimeUsedMovingOn. If any survivors can be collected and
 * at least one second of cooldown remains, it shows the wait object and runs CountDown until the
 * letGo object can return. With nothing to collect, it shows the minimum gas needed and an OK
 * label instead. The go button either starts moving on or returns to the Normal state. The
 * watch-ad button shows a video ad when one is available, or starts moving on directly.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using I2.Loc;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using UnityEngine;
using VellaDor.Big;
namespace VellaDor.Zombie.UI
{
	public class MovingOnPreperationPopupView : View
	{
		[SerializeField]
		private tk2dUIItem btnGoToNextState;
		[SerializeField]
		private tk2dTextMesh lbTotalGas;
		[SerializeField]
		private tk2dTextMesh lbTravellingDistance;
		[SerializeField]
		private tk2dTextMesh lbTotalSurvivor;
		[SerializeField]
		public tk2dTextMesh lbLetGoBtn;
		[SerializeField]
		public tk2dTextMesh lbTextDescription;
		[SerializeField]
		public tk2dTextMesh lbTextHeader;
		public TMPro.TMP_Text lbMinimumGas;
		public GameObject letGo;
		public GameObject wait;
		public tk2dTextMesh lbGoNowCountDown;
        public tk2dUIItem btnWatchAd;


		public tk2dUIItem BtnGoToNextState
		{
			get
			{
				return btnGoToNextState;
			}
		}

		/// <summary>
		/// Keeps letGo and wait mutually exclusive: exactly one of the two objects is active.
		/// </summary>
		internal void ActiveWait(bool active)
		{
			if (active)
			{
				letGo.SetActive(false);
				wait.SetActive(true);
			}
			else
			{
				
				letGo.SetActive(true);
				wait.SetActive(false);
			}
		}

		internal void SetGas(string gas)
		{
			lbTotalGas.text = gas;
		}

		internal void SetTotalSurvivor(string survivor, Color color)
		{
			lbTotalSurvivor.text = survivor;
			lbTotalSurvivor.color = color;
		}

		internal void SetMinimumGas(string gas)
		{
			lbMinimumGas.text = gas;
		}

		internal void SetTravellingDistance(string distance)
		{
			lbTravellingDistance.text = distance;
		}
	}

	public class MovingOnPreparationPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public MovingOnPreperationPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IGlobalGameState gameGlobalState { get; set; }
		[Inject]
		public IPlayerData playerModel { get; set; }
		[Inject]
		public AlleyDateTime alleyDateTime { get; set; }

		[Inject]
		public MovingOnStartSignal movingOnStartSignal { get; set; }

		/// <summary>
		/// Shared by Open, CountDown and OnApplicationPause. Open and the resume handler set it
		/// from the wall clock, and CountDown decrements it by one second per tick.
		/// </summary>
		private TimeSpan _countDownTime;

		public override void OnRegister()
		{
			popupController.PopupDict.Add(GamePopup.MovingOnPreperation, this);
			view.lbLetGoBtn.text = I2.Loc.ScriptLocalization.Get("TID_BT_LETGO");
            view.btnWatchAd.OnClick += OnWatchAdClick;
			view.BtnGoToNextState.OnClick += OnNextStateButtonClick;
		}

		public override void OnDisabled()
		{
			// Stopped by name because Open starts it by name. A disabled popup then leaves no
			// countdown running.
			StopCoroutine("CountDown");
			base.OnDisabled();
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus)
			{
				// After resuming from a pause, recomputes the remaining wait from the wall clock
				// so time spent paused is counted.
				_countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.MovingOnSecond).Subtract(TimeSpan.FromTicks(alleyDateTime.Now().Ticks - playerModel.Detail.LastTimeUsedMovingOn));
			}
		}

		private void OnWatchAdClick()
		{
            // When an ad is available, the countdown stops and the popup closes without changing
            // the game state here. Otherwise it runs the same sequence the go button uses when
            // survivors can be collected.
            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.MovingOn))
            {
				StopCoroutine("CountDown");
                ServiceLocator.Get<AdMediation>().ShowVideoAds(Zone.MovingOn);
                popupController.CloseCurrentPopup(false);
            }
            else
            {
                popupController.CloseCurrentPopup(false);
                // Sets the global state before dispatching, so listeners that read it see
                // MovingOnStart. The dispatch passes the new state as the event data that state
                // listeners cast to GameState.
                gameGlobalState.currentState = GameState.MovingOnStart;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
                dispatcher.Dispatch(GameEvent.MovingOnStart);
                movingOnStartSignal.Dispatch();
            }
            
		}

		private void OnNextStateButtonClick()
		{
			// This branch runs when the button reads Let's Go. With nothing to collect, the button
			// reads OK and only returns to the Normal state and reopens the buttons.
			if(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) > 0)
			{
				StopCoroutine("CountDown");
				gameGlobalState.currentState = GameState.MovingOnStart;
				dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
				dispatcher.Dispatch(GameEvent.MovingOnStart);
				movingOnStartSignal.Dispatch();
				popupController.CloseCurrentPopup(true);
			}
			else
			{
				popupController.CloseCurrentPopup(true);
				gameGlobalState.currentState = GameState.Normal;
				dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
				ServiceLocator.Get<ButtonController>().OpenAllButton(true);
			}
		}

		public GamePopup Name
		{
			get
			{
				return GamePopup.MovingOnPreperation;
			}
		}

		public void Close()
		{
			PopupController.CloseWithAnimate(transform);
		}

		IEnumerator CountDown()
		{
			view.lbGoNowCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
			// Counts down locally once a second, so only OnApplicationPause brings it back in line
			// with the clock. At under one second, the letGo object replaces the wait object.
			while (_countDownTime.TotalSeconds >= 1)
			{
				yield return new WaitForRealSeconds(1f);
				_countDownTime = _countDownTime.Subtract(TimeSpan.FromSeconds(1));
				view.lbGoNowCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
			}
			view.ActiveWait(false);
		}

		public void Open()
		{
			// Elapsed time is now minus the stored tick value. For example, if MovingOnSecond were
			// 600 and 450 s had passed, 150 s would remain. If more than 600 s had passed, the
			// value is negative, TotalSeconds is below 1, and no wait is shown.
			_countDownTime = TimeSpan.FromSeconds(ZombieGameConstant.MovingOnSecond).Subtract(TimeSpan.FromTicks(alleyDateTime.Now().Ticks - playerModel.Detail.LastTimeUsedMovingOn));
			view.SetGas(ZombieMath.ConvertToWackyString(playerModel.Detail.TotalGasSinceLastTimeReset, 2));
			// Values below 1 appear in red with no sign; positive values get a leading "+" and a
			// second color.
			if (ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) < 1)
			{
				view.SetTotalSurvivor(ZombieMath.ConvertToWackyString(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel).RoundSmall(), 2), new Color((229f / 255f), 0, 0));
			}
			else
			{
				view.SetTotalSurvivor("+" + ZombieMath.ConvertToWackyString(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel).RoundSmall(), 2), new Color((117f / 255f), (234f / 255f) ,(205f / 255f)));
			}
			view.SetTravellingDistance(ZombieMath.CarTravelDistance(playerModel.Car.DistanceBonus, playerModel.Detail.TotalGasSinceLastTimeReset).ToString(2) + I2.Loc.ScriptLocalization.Get("TID_MOVINGON_4"));
			PopupController.OpenWithAnimate(transform);
			if (ZombieMath.NumberOfSurvivorCanBeCollected(playerModel) > 0)
			{
				view.SetMinimumGas(string.Empty);
				view.lbLetGoBtn.text = I2.Loc.ScriptLocalization.Get("TID_BT_LETGO");
				view.lbTextDescription.text = I2.Loc.ScriptLocalization.Get("TID_MOVINGON_2");
				view.lbTextHeader.text = I2.Loc.ScriptLocalization.Get("TID_MOVINGON_1");

				if (_countDownTime.TotalSeconds >= 1)
				{
					view.ActiveWait(true);
					StartCoroutine("CountDown");
				}
				else
				{
					view.ActiveWait(false);
				}

			}
			else
			{
				// Nothing to collect: shows the minimum gas text, swaps to the OK label and texts,
				// and never starts the countdown.
				view.SetMinimumGas(string.Format(I2.Loc.ScriptLocalization.Get("TID_POPUP_MOVING_ON_MINIMUM_GAS"), ZombieMath.ConvertToWackyString(ZombieMath.MinimumGas(playerModel),2)));
				view.ActiveWait(false);
				view.lbLetGoBtn.text = I2.Loc.ScriptLocalization.Get("TID_BTN_OK");
				view.lbTextDescription.text = I2.Loc.ScriptLocalization.Get("TID_MOVINGON_9");
				view.lbTextHeader.text = I2.Loc.ScriptLocalization.Get("TID_MOVINGON_10");
			}
		}
	}
}
