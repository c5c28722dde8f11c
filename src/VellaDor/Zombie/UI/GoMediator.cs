/*
 * Mediator for the GO button, which opens the moving-on preparation popup. It listens for
 * dispatcher events to pop the view in, shrink it away or hide it as moving-on is unlocked,
 * started or discarded and as the game state changes. It also registers itself with the service
 * locator. The button's click handler is attached only after LoadDataSuccess, and the object
 * starts inactive at registration.
 */
using strange.extensions.mediation.impl;

using VellaDor.Utils;

using UnityEngine;

using DG.Tweening;

using VellaDor.Zombie.UI;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;


namespace VellaDor.Zombie.UI
{
    public class GoMediator : EventMediator
    {
        [Inject] public GoView view {get;set;}
        [Inject] public IPopupController popupController {get; set; }
        [Inject] public RoomViewModelCollection roomViewModelList {get;set;}
        [Inject] public IGlobalGameState globalGameState {get;set;}
        [Inject] public IGlobalGameConfig globalGameConfig {get;set;}
        [Inject] public IPlayerData playerData {get;set;}

        public override void OnRegister()
        {
            Debugger.Log("resiger");
            dispatcher.AddListener(GameEvent.MovingOnUnlocked, OnMovingOnUnlocked);
			dispatcher.AddListener (GameEvent.MovingOnStart, OnMovingOnStart);
			dispatcher.AddListener (GameEvent.MovingOnDiscard, OnMovingOnDiscard);
            ServiceLocator.Set<GoMediator>(this);
            view.clickSignal = new ButtonClickSignal();
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                view.btnGO.OnClick += OnClick;
                var unlockedRooms = this.roomViewModelList.FindAll(e => true == e.model.IsUnlocked);
                Debugger.Log (this.globalGameConfig.RoomIDToUnlockMovingOn);
                // Deactivates when no unlocked room has an ID at or above RoomIDToUnlockMovingOn.
                // For example, with that value at 12 and rooms 1 to 10 unlocked, nothing matches
                // and the object is turned off.
                if (null == unlockedRooms.Find(e => e.model.Info.ID >= globalGameConfig.RoomIDToUnlockMovingOn))
                {
                    this.gameObject.SetActive(false);
                }
                Debugger.Log("Load data success");
            });
            dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);

            // The button starts hidden; unlock, discard and state-change events bring it back.
            gameObject .SetActive(false);
        }

        #region Private Methods

        private void OnChangeGameState (strange.extensions.dispatcher.eventdispatcher.api.IEvent payLoad)
        {
            // The payload is unboxed as a byte before the cast, so the dispatched data must be a
            // boxed byte or a byte-based enum, or the unboxing throws.
            var state = (GameState)(byte)payLoad.data;
            if (state == GameState.Normal) {
                // In Normal state the view comes back only once moving-on is unlocked. It scales
                // to full size first and is activated when that tween completes; any other state
                // hides it at once.
                if (this.playerData.Detail.IsMovingOnUnlocked)
				{
                    view.transform.DOKill ();
                    view.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutElastic, 0.06f, 0.3f).OnComplete(()=>
						{
                        this.view.gameObject.SetActive(true);
						});
				}
			}
            else {
                this.view.gameObject.SetActive (false);
			}
		}

		void OnMovingOnDiscard ()
		{
            this.view.transform.DOKill ();
			gameObject .SetActive (true);
            // Scaling from one fifth to full size with an elastic ease gives the pop-in. The
            // DOKill just before it stops a shrink whose OnComplete would hide the view again.
            view.transform.localScale = Vector3.one / 5;
            view.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutElastic, 0.06f, 0.3f);
		}

		void OnMovingOnUnlocked ()
        {
            this.view.transform.DOKill ();
			this.view.gameObject .SetActive (true);
            view.transform.localScale = Vector3.one / 5;
            view.transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutElastic, 0.06f, 0.3f);
		}

		void OnMovingOnStart ()
        {
            this.view.transform.DOKill ();
			view.transform.DOScale (Vector3.zero, 0.3f).SetEase (Ease.InElastic,0.06f,0.3f).OnComplete (() =>
			{
				this.view.gameObject .SetActive (false);
			});
		}

		void OnClick()
		{
			// Clicks outside Normal state are ignored, so the popup cannot open over level-up or
			// other modes.
			if(globalGameState.currentState != GameState.Normal)
			{
				return;
			}
			view.clickSignal.Dispatch();

            popupController.Open(GamePopup.MovingOnPreperation);
			this.view.gameObject .SetActive (true);
            this.view.transform.DOKill();
			
			// All buttons are closed while the popup is open. The GO button then shrinks to zero
			// with a back ease and deactivates when done.
			ServiceLocator.Get<ButtonController> ().OpenAllButton (false);
			
			view.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.InBack).OnComplete(()=>

			{
                this.view.gameObject.SetActive(false);
            });
        }

        #endregion
    }
}
