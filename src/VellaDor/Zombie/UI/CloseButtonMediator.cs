/*
 * Drives the close (cross) button. A click, or a CloseLuckyOverView event, resets the room UI: it
 * shows all buttons, sets the game state to Normal, dispatches CloseButtonClick, RoomUINormalState
 * and ChangeGameState, and plays the cross sound. MovingOnDiscard is dispatched when the previous
 * popup was MovingOnReady or MovingOnPreperation. Neither path does anything while the lucky spin
 * is spinning. The static isActive flag is shared across instances and other classes can read it.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Utils;

using UnityEngine;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;


namespace VellaDor.Zombie.UI
{
	public class CloseButtonMediator : EventMediator 
	{
		[Inject]
		public IPopupController popupControler{ set; get; }

		[Inject]
		public CloseButtonView view { get; set; }
		
		[Inject]
		public IGlobalGameState gameState{ get; set;}
        
    	/// <summary>
    	/// Only Open sets this true; registration, both close paths and Close set it false.
    	/// </summary>
    	public static bool isActive;



		public override void OnRegister()
		{
			view.closeItem.OnClick += OnClick;
		    isActive = false;
			// The lucky overview closing runs the same reset as a click, but no popup is closed on
			// this path.
			dispatcher.AddListener(GameEvent.CloseLuckyOverView, onChageState);
		}

		void onChageState()
		{
			if (ServiceLocator.Get<LuckySpinStartMediator>().isSpinning) {
				return;
			}

			isActive = false;

			ServiceLocator.Get<ButtonController>().OpenAllButton();
			dispatcher.Dispatch(GameEvent.CloseButtonClick);
			gameState.currentState = GameState.Normal;
			dispatcher.Dispatch(GameEvent.RoomUINormalState);
			dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);

			ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.ClickOnCrossButton, false, 1);
			// With no popup closed here, previousPopup is whichever popup PopupController last
			// closed or replaced.
			if (popupControler.previousPopup.Name == GamePopup.MovingOnReady || popupControler.previousPopup.Name == GamePopup.MovingOnPreperation) {
				dispatcher.Dispatch(GameEvent.MovingOnDiscard);
			}
		}

		void OnEnable()
		{

		}

		void OnDisable()
		{

		}

		public void OnClick()
		{
			// The click is ignored when no popup is open.
			if(popupControler.currentPopup != null)
			{
				if (ServiceLocator.Get<LuckySpinStartMediator>().isSpinning) {
					return;
				}

			    isActive = false;
				// While the level-up or add-friend mediator is active, the UI reset is skipped,
				// but the popup still closes below.
				if (!LevelUpMediator.isActive && !AddFriendMediator.isActive)
				{
					ServiceLocator.Get<ButtonController> ().OpenAllButton ();
					dispatcher.Dispatch (GameEvent.CloseButtonClick);
					gameState.currentState = GameState.Normal;
					dispatcher.Dispatch (GameEvent.RoomUINormalState);
					dispatcher.Dispatch (GameEvent.ChangeGameState, gameState.currentState);
				}
				// This must come before the previousPopup check, because CloseCurrentPopup moves
				// the popup it just closed into previousPopup.
				popupControler.CloseCurrentPopup();
				ServiceLocator.Get<ISoundEngine> ().PlaySFX (SoundFxName.ClickOnCrossButton, false, 1);
				if (popupControler.previousPopup.Name == GamePopup.MovingOnReady || popupControler.previousPopup.Name == GamePopup.MovingOnPreperation) {
					dispatcher.Dispatch(GameEvent.MovingOnDiscard);
				}
			}
		}

		void Open()
		{
			// For the three finish popups the button stays hidden and isActive is left unchanged.
			if (popupControler.currentPopup.Name == GamePopup.MovingOnFinish
			    || popupControler.currentPopup.Name == GamePopup.FogAwayFinish 
			    || popupControler.currentPopup.Name == GamePopup.CoffeeTimeFinish)
			{
				return;
			}
			isActive = true;
			gameObject.SetActive(true);
		}

		void Close()
		{
			isActive = false;
			// Scales up to 1.12 over 0.1 s and then deactivates; the scale is not put back here.
			transform.DOScale(Vector3.one * 1.12f, 0.1f).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
		}
	}
}
