/*
 * Shows the popup that reports how many survivors were gathered and lets the player start moving
 * on. The mediator registers itself with the popup controller under MovingOnReady, hides its
 * object, and opens through the controller when the GatherSurvivorFinished event arrives. Go Now
 * closes the popup, then dispatches the MovingOnStart event and signal. Close sets the global
 * state to Normal and dispatches that change.
 */
using System;
using I2.Loc;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Big;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
	public class MovingOnReadyPopupView : View
	{
		public GameObject helper;
		public tk2dUIItem btnGoNow;
		public tk2dTextMesh lbTotalSurvivorGathered;
	}

	public class MovingOnReadyPopupMediator : EventMediator, IPopupView
	{
		[Inject]
		public MovingOnReadyPopupView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }
		[Inject]
		public IGlobalGameState gameGlobalState { get; set; }
		[Inject]
		public IRoutineRunner routineRunner { get; set; }
		[Inject]
		public IPlayerData playerModel { get; set; }
		[Inject]
		public MovingOnStartSignal movingOnStartSignal { get; set; }
		private TimeSpan _countDownTime;

		public override void OnRegister()
		{
			base.OnRegister();
			popupController.PopupDict.Add(GamePopup.MovingOnReady, this);
			dispatcher.AddListener(GameEvent.GatherSurvivorFinished, OnGatherSurvivorsFinished);
			view.btnGoNow.OnClick += OnGoNowButtonClick;
			// Hidden at registration; Open reactivates it.
			gameObject.SetActive(false);
		}

		private void OnGoNowButtonClick()
		{
			popupController.CloseCurrentPopup(false);
			dispatcher.Dispatch(GameEvent.MovingOnStart);
			movingOnStartSignal.Dispatch();
		}

		private void OnGatherSurvivorsFinished()
		{
			popupController.Open(this);
		}
		public GamePopup Name
		{
			get
			{
				return GamePopup.MovingOnReady;
			}
        }

        public void Close()
        {
            // Every close resets the global state to Normal and announces it, whichever path led
            // to the close.
            gameGlobalState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameGlobalState.currentState);
            PopupController.CloseWithAnimate(transform);
        }

		public void Open()
		{
			gameObject.SetActive(true);
			PopupController.OpenWithAnimate(transform);
			// The label is filled after the opening animation starts, with the count of survivors
			// that can be collected.
			view.lbTotalSurvivorGathered.text = ZombieMath.ConvertToWackyString(ZombieMath.NumberOfSurvivorCanBeCollected(playerModel),2);
		}
	}
}
