/*
 * Drives the lucky wheel button with one endless coroutine. The coroutine alternates two
 * countdowns stored in playerData.Detail: the sale-man offer (SaleManOfferTime) and the wait for
 * the next lucky spin (LuckySpinOfferTimeRemain). Each phase raises the Action events, and Start
 * subscribes view-updating handlers to them. Each phase's finish handler refills the other
 * counter, which keeps the phases alternating. The loop starts in Start after 0.5 s outside the
 * tutorial, or when the tutorial finishes. A flag blocks a second loop, and LoadDataSuccess
 * restarts a loop that is already running.
 */
using System;
using System.Collections;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.Common;
using VellaDor.Utils;
using VellaDor.Zombie;

namespace VellaDor.Zombie.UI
{
    public class UIButtonLuckyWheelMediator : EventMediator
    {
        #region Events

        /// <summary>
        /// These events are raised by LuckyTimeRoutineProcess. Each is null-checked before
        /// invoking, so the loop still runs with no subscribers.
        /// </summary>
        public System.Action SaleManOfferStarted;

        public System.Action SaleManUpdatePerSecond;

        public System.Action SaleManOfferFinished;

        public System.Action LuckyTimeCountDownStarted;

        public System.Action LuckyTimeCountDownUpdatePerSecond;

        public System.Action LuckyTimeCountDownFinished;

        #endregion

        #region Dependency Injections

        [Inject]
        public UIButtonLuckyWheelView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IGlobalGameState state { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        #endregion


        /// <summary>
        /// Remaining lucky-spin seconds as a TimeSpan, rebuilt on each tick for formatting.
        /// </summary>
        private TimeSpan _countDownTime;

        /// <summary>
        /// Guards against a second loop, since both Start and tutorial completion can start the
        /// routine; reset on data load, where a running loop starts again on the loaded data.
        /// </summary>
        private bool mIsLuckyTimeProcessStarted = false;

        /// <summary>
        /// Stays null until the loop is first started; OnTutorialFinished checks it to avoid
        /// starting a second loop.
        /// </summary>
        private Coroutine mLuckyTimeProcess;

        public override void OnRegister()
        {
        	// The guard is cleared before the restart so the new coroutine passes its check. A
        	// loop is restarted only if one was already started; otherwise Start or tutorial
        	// completion starts it later.
        	dispatcher.AddListener(GameEvent.LoadDataSuccess, ()=>{
        		mIsLuckyTimeProcessStarted = false;
        		if (mLuckyTimeProcess != null)
        		{
        			StopCoroutine(mLuckyTimeProcess);
        			mLuckyTimeProcess = StartCoroutine(LuckyTimeRoutineProcess());
        		}
        	});
        	
            ServiceLocator.Set<UIButtonLuckyWheelMediator>(this);

            dispatcher.AddListener(GameEvent.GetLuckySpinFinished, OnGetLuckySpinFinished);
        }

        void OnGetLuckySpinFinished(IEvent payLoad)
        {
            if (payLoad != null)
            {
                // The payload data is read as a bool. A failed spin zeroes the sale-man time, so a
                // running sale-man countdown ends within one tick and fires SaleManOfferFinished.
                var bSucceed = (bool)payLoad.data;
                if (!bSucceed)
                {
                    playerData.Detail.SaleManOfferTime = 0;
                }
            }
        }

        /// <summary>
        /// Trace with SaleManOfferTime 3: Started fires, then each 1 s wait decrements and updates
        /// (2, then 1). The inner loop stops at 1, the time is set to 0, and Finished fires. The
        /// lucky-spin phase counts down the same way.
        /// </summary>
        IEnumerator LuckyTimeRoutineProcess()
        {
        	if(mIsLuckyTimeProcessStarted)
        	{
        		yield break;
        	}
        	
        	mIsLuckyTimeProcessStarted = true;
            while (true)
            {
                if (playerData.Detail.SaleManOfferTime > 0)
                {
                    if (SaleManOfferStarted != null) SaleManOfferStarted();

                    while (playerData.Detail.SaleManOfferTime > 1)
                    {
                        yield return new WaitForRealSeconds(1);
                        playerData.Detail.SaleManOfferTime--;

                        if (SaleManUpdatePerSecond != null) SaleManUpdatePerSecond();
                    }

                    //finished or cancel
                    playerData.Detail.SaleManOfferTime = 0;

                    if (SaleManOfferFinished != null) SaleManOfferFinished();
                }

                // This pause uses Unity's scaled WaitForSeconds between the two phases.
                yield return new WaitForSeconds(0.4f);

                if (LuckyTimeCountDownStarted != null) LuckyTimeCountDownStarted();

                // If the lucky-spin time is already 1 or less, this phase finishes at once. Its
                // finish handler then sets SaleManOfferTime, so the next iteration opens a
                // sale-man phase.
                while (playerData.Detail.LuckySpinOfferTimeRemain > 1)
                {
                    yield return new WaitForRealSeconds(1);
                    playerData.Detail.LuckySpinOfferTimeRemain--;
					
                    if (LuckyTimeCountDownUpdatePerSecond != null) LuckyTimeCountDownUpdatePerSecond();
                }

                //finished or cancel
                playerData.Detail.LuckySpinOfferTimeRemain = 0;

                if (LuckyTimeCountDownFinished != null) LuckyTimeCountDownFinished();
            }
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine. The handlers are subscribed after the
        /// 0.5 s wait but before the loop is started here.
        /// </summary>
        IEnumerator Start()
        {
        	ServiceLocator.Get<TutorialController>().OnTutorialFinished += OnTutorialFinished; 
        	
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.LuckyTime, view);
            view.IsEnable = ServiceLocator.Get<Model.ButtonEnableData>().luckyWheelButton;
            view.clickSignal = new ButtonClickSignal();

            if (view.IsEnable == true)
            {
                view.Appear(true);
            }
            else
            {
                view.Appear(false);
            }
            view.btnLucky.OnClick += OnLuckyWheelButtonClick;

            yield return new WaitForSeconds(0.5f);

            SaleManOfferStarted += OnSaleManStarted;
            SaleManUpdatePerSecond += OnSaleManUpdatePerSecond;
            SaleManOfferFinished += OnSaleManFinished;
            LuckyTimeCountDownStarted += OnLuckyTimeCountDownStarted;
            LuckyTimeCountDownUpdatePerSecond += OnLuckyTimeCountDownUpdatePerSecond;
            LuckyTimeCountDownFinished += OnLuckyTimeCountDownFinished;

            // During the tutorial the loop is left to OnTutorialFinished.
            if(!ServiceLocator.Get<TutorialController>().IsInTutorial)
            {
            	mLuckyTimeProcess = StartCoroutine(LuckyTimeRoutineProcess());
            }
        }

        private void OnTutorialFinished()
        {
        	if (mLuckyTimeProcess == null)
        		mLuckyTimeProcess = StartCoroutine(LuckyTimeRoutineProcess());
        }
        
        void OnSaleManStarted()
        {
            Debug.Log("Sale Man Started");
            view.NextOfferObj.SetActive(false);
            view.lbLuckyWheel.gameObject.SetActive(false);
            view.SaleManCountDown.SetActive(true);
            view.SaleManCountDown.transform.localPosition = Vector3.zero;
            // Tweens of duration 0 snap the icon, particle and label to fixed positions
            // immediately, so the eases have no visible effect.
            view.spSaleManIcon.transform.DOLocalMoveY(0f, 0, false).SetEase(Ease.OutBack);
            view.spSaleManIcon.transform.DOLocalMoveX(3, 0, false).SetEase(Ease.OutBack);
            view.particle.transform.DOLocalMoveY(0f, 0, false).SetEase(Ease.OutBack);
            view.particle.transform.DOLocalMoveX(0f, 0, false).SetEase(Ease.OutBack);
            view.lbsaleManOfferCountDown.transform.DOLocalMoveY(-4.7f, 0, false);
            view.lbsaleManOfferCountDown.transform.DOLocalMoveX(0, 0, false);
            
            // For example, 45 remaining seconds shows "45 SEC".
            view.lbsaleManOfferCountDown.text = playerData.Detail.SaleManOfferTime + " SEC";
        }

        void OnSaleManUpdatePerSecond()
        {
        	
            view.lbsaleManOfferCountDown.text = playerData.Detail.SaleManOfferTime + " SEC";
        }

        private void OnSaleManFinished()
        {
            // The icon slides down to y = -14.4 over 0.4 s. The lucky-spin wait is refilled with
            // LuckySpinCountDown only if it is used up, so a leftover value carries over.
            view.spSaleManIcon.transform.DOLocalMoveY(-14.4f, 0.4f, false).SetEase(Ease.InBack);
            view.SaleManCountDown.SetActive(false);
            if (playerData.Detail.LuckySpinOfferTimeRemain <= 0)
            {
                playerData.Detail.LuckySpinOfferTimeRemain = ZombieGameConstant.LuckySpinCountDown;
            }
        }

        void OnLuckyTimeCountDownStarted()
        {
            view.NextOfferObj.SetActive(true);
            view.lbLuckyWheel.gameObject.SetActive(false);
            view.SaleManCountDown.SetActive(false);

            //Notify timer appear with spin icon
            if (ServiceLocator.Get<ISoundEngine>() != null)
			{
				ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.FxEggIncubated);
			}
			
            // The remaining seconds are formatted through ZombieMath.TimeSpanToString.
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.LuckySpinOfferTimeRemain);
            view.nextOfferCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
        }

        void OnLuckyTimeCountDownUpdatePerSecond()
        {
            _countDownTime = TimeSpan.FromSeconds(playerData.Detail.LuckySpinOfferTimeRemain);
            view.nextOfferCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
        }

        void OnLuckyTimeCountDownFinished()
        {
            view.NextOfferObj.SetActive(false);
            view.lbLuckyWheel.gameObject.SetActive(true);
            // Showing the wheel label and setting SaleManOfferTime arms the next sale-man phase,
            // which the loop picks up on its next iteration.
            view.nextOfferCountDown.text = String.Empty;
            playerData.Detail.LuckySpinOfferTimeRemain = 0;
            playerData.Detail.SaleManOfferTime = ZombieGameConstant.SaleManOfferTime;
        }

        // Click
        public void OnLuckyWheelButtonClick()
        {
            // A disabled button ignores clicks entirely, signal included.
            if (!view.IsEnable) return;
            view.clickSignal.Dispatch();
            if (state.currentState == GameState.Normal)
            {
                // The first click only clears the first-time flag. Every later click from Normal
                // opens the overview popup.
                if(!playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton)
				{
					popupController.Open(GamePopup.LuckSpinOverview);
				}
                if(playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton == true)
				{
					playerData.OtherInfo.FirstTimeClickOnLuckyWheelButton = false;
				}
                
                ServiceLocator.Get<ButtonController>().OpenAllButton();
                state.currentState = GameState.LuckyWheel;
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
            }
        }
    }
}
