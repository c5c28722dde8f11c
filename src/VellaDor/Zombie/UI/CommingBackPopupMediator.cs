/*
 * Shows the popup for when the player comes back. After data loads, or on resume after more than
 * 100 seconds away, a coroutine waits until no popup is open and the state is Normal. It then
 * waits one more second and sums CurrentRoomRevenue over unlocked rooms. The popup opens only if
 * that sum exceeds 10000; otherwise the UI is just reset to normal. Open chooses between
 * daily-double video mode and plain collect, and isDailyDouble carries that choice to the button
 * handler.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using VellaDor.Utils;
using VellaDor.Big;

namespace VellaDor.Zombie.UI
{
    public class CommingBackPopupMediator : EventMediator, IPopupView
	{
	    /// <summary>
	    /// Set in Open and read by the collect button handler.
	    /// </summary>
	    private bool isDailyDouble;
        [Inject]
        public CommingBackPopupView view { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModelCollection { get; set; }

	    /// <summary>
	    /// Wait fills this in before calling popupController.Open(this), and Open passes it to
	    /// view.Init.
	    /// </summary>
	    private string totalGasString { get; set; }

		[Inject]
		public IPopupController popupController{ get; set;}

		[Inject]
		public IPlayerData playerData{ get; set;}


		[Inject]
		public IRoutineRunner routineRunner{ get; set;}

		[Inject]
		public IGlobalGameState gameState{ get; set;}

			
		public override void OnRegister ()
		{
			// Dictionary.Add throws if CommingBack is already registered, so this can run only
			// once per PopupController.
			popupController.PopupDict.Add (GamePopup.CommingBack, this);
			dispatcher.AddListener (GameEvent.LoadDataSuccess, () => 
				{
					routineRunner.StartCoroutine (Wait ());				
				});
           view.btnCollectNow.OnClick += View_btnCollectNow_OnClick;
           dispatcher.AddListener (GameEvent.GameResume, OnGameResume);
		}

	    private void View_btnCollectNow_OnClick()
	    {
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
	        // In daily-double mode with no video available, the NoInternet popup opens and
	        // replaces this one through PopupController.Open.
	        if (isDailyDouble)
	        {
	            if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.DailyDouble))
	            {
	                ServiceLocator.Get<AdMediation>()
	                    .ShowVideoAds(Zone.DailyDouble);
	                popupController.CloseCurrentPopup();
	            }
	            else
	            {
	                popupController.Open(GamePopup.NoInternet);
	            }
	        }
	        else
	        {
	            popupController.CloseCurrentPopup();
	        }
	    }

        
		private void OnGameResume (IEvent payLoad)
		{
			// The payload must be a boxed int of seconds; 100 does not reopen the popup, 101 does.
			int secondsAway = (int)payLoad.data;
			if (secondsAway > 100) {
				routineRunner.StartCoroutine (Wait ());
			}
		}

		private IEnumerator Wait ()
		{
			// Polls once per frame, through the PopupController in ServiceLocator rather than the
			// injected one.
			while (ServiceLocator.Get<PopupController> ().currentPopup != null || gameState.currentState != GameState.Normal) {
				yield return null;
			}
            yield return new UnityEngine.WaitForSeconds(1);

            BigDouble totalGas = new BigDouble(0d);
            for (int i = 0; i < roomViewModelCollection.Count; ++i)
		    {
                if (roomViewModelCollection[i].model.IsUnlocked)
                {
                    totalGas += roomViewModelCollection[i].model.CurrentRoomRevenue;
                }
            }
            // For example, two unlocked rooms earning 6000 each total 12000 and open the popup; a
            // total of exactly 10000 does not.
            if (totalGas > 10000)
            {
                totalGasString = BigString.ToString(totalGas, 2);
                
                // PopupController closes any current popup, records this one as current and calls
                // back into Open below.
                popupController.Open(this);
            }
            else
            {
                dispatcher.Dispatch(GameEvent.RoomUINormalState);
                gameState.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            }
		}

		public void Open ()
		{
            gameObject.SetActive(true);
		    view.Init(totalGasString);
		    if (ServiceLocator.Get<AdMediation>().IsVideoAdsAvaliable(Zone.DailyDouble))
            {
		        // Daily double is offered only when a video ad is available and at least
		        // DailyDoubleTime seconds have passed since LastTimeUseDailyDouble.
		        if (AlleyDateTime.GetLastSeconds(playerData.OtherInfo.LastTimeUseDailyDouble) >= ZombieGameConstant.DailyDoubleTime)
		        {
		            // co the xem quang cao
		            isDailyDouble = true;
		            view.spDoneIcon.SetSprite(IconName.Video);
                    view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_1");
                }
                else
                {
                    isDailyDouble = false;
                    view.spDoneIcon.SetSprite(IconName.GreenTick);
                    view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_2");
                }
            }
            else
            {
                isDailyDouble = false;
                view.spDoneIcon.SetSprite(IconName.GreenTick);
                view.lbCollectNow.text = I2.Loc.ScriptLocalization.Get("TID_BT_DAILYDOUBLE_2");
            }
            // Starts from half scale with x centred and grows elastically to full size.
            PopupController.OpenWithAnimate(transform);
		}

		public void Close ()
		{
            PopupController.CloseWithAnimate(transform);
        }

		public GamePopup Name {
			get {
				return GamePopup.CommingBack;
			}
		}
	}
	
	
}
