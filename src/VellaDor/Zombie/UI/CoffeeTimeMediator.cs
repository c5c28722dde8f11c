/*
 * Drives the coffee time button. It starts coffee time, counts down an active coffee time and the
 * cooldown before the next use, and returns the game to normal when coffee time ends. A click in
 * the Normal state does one of two things: it activates at once when a super coffee time is
 * stored, or it switches to the CoffeTime state and opens the start popup. The CoffeeTimeActivated
 * event starts both countdowns, and CoffeeTimeFinished restores the Normal state and the buttons.
 * The cooldown lives in playerData.Detail.MakingCoffeeTimeCountDown, so it resumes after
 * LoadDataSuccess and the start popup can read it.
 */
using System;
using System.Collections;
using VellaDor.Big;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using DG.Tweening;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class CoffeeTimeMediator : EventMediator
    {
        [Inject]
        public CoffeeTimeView view { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }
        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public IGlobalGameState gameState { get; set; }

        /// <summary>
        /// True from CoffeeTimeActivated until CoffeeTimeFinished. OnClick ignores clicks while it
        /// is set.
        /// </summary>
        bool isCoffeeTimeActivated;
        TimeSpan _countDownTime;
        /// <summary>
        /// Handle of the running cooldown coroutine, kept so that WorkFasterMakingCoffeeCountDown
        /// can stop it before starting another.
        /// </summary>
        Coroutine makingCoffeeCountDown;

        public override void OnRegister()
        {
            // A fresh signal is made on each registration. OnClick dispatches it before acting on
            // a click.
            view.clickSignal = new ButtonClickSignal();

            dispatcher.AddListener(GameEvent.CoffeeTimeActivated, OnCoffeeTimeActivated);
            dispatcher.AddListener(GameEvent.CoffeeTimeFinished, OnCoffeeTimeFinished);
            view.btnViewAd.OnClick += OnClick;
            view.lbCountDown.gameObject.SetActive(false);
            // Starts with the same color that SetCoffeeTimeAvailable(true) and the end of the
            // cooldown routine use.
            view.workFasterText.color = new Color(255f / 255f, 184f / 255f, 34f / 255f);
            // After saved data loads, a cooldown of at least one second is resumed from its saved
            // value instead of restarting; otherwise the button shows as available. The glow
            // follows whether a super coffee time is stored.
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () => {
                //set count down
                if(playerData.Detail.MakingCoffeeTimeCountDown >= 1)
                {
                    WorkFasterMakingCoffeeCountDown();
                }else{
                    view.SetCoffeeTimeAvailable(true);
                }

                if(playerData.Bonus.IsSuperCoffeeTimeAvailable){
                    view.GlowFX.SetActive(true);
                }else{
                    view.GlowFX.SetActive(false);
                }

            });
            dispatcher.AddListener(GameEvent.GetSuperCoffeeTime,OnGetSuperCoffeeTime);
        }

        void OnGetSuperCoffeeTime ()
        {
            view.GlowFX.SetActive(true);
        }

        /// <summary>
        /// Hides the glow, starts or restarts the cooldown and shows the active countdown label. It
        /// closes every button except this view, then opens the WorkFaster state that Start
        /// registered. Setting isCoffeeTimeActivated blocks clicks until OnCoffeeTimeFinished
        /// clears it.
        /// </summary>
        void OnCoffeeTimeActivated()
        {
            view.GlowFX.SetActive(false);
            WorkFasterMakingCoffeeCountDown ();
            view.workFasterText.gameObject.SetActive (false);
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
            view.lbCountDown.gameObject.SetActive (true);

            isCoffeeTimeActivated = true;
            StartCoroutine (CountDown ());
            ServiceLocator.Get<ButtonController>().OpenButton(true, ButtonState.WorkFaster);
        }

        /// <summary>
        /// IsEnable must be set before Appear is called, because Appear only slides in when both
        /// its argument and IsEnable are true.
        /// </summary>
        void Start()
        {
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.WorkFaster, view);

            view.IsEnable = ServiceLocator.Get<ButtonEnableData>().coffeeTimeButton;
            if(view.IsEnable)
            {
                view.Appear(true);
            }else{
                view.Appear(false);
            }
        }

        /// <summary>
        /// Returns to GameState.Normal and broadcasts it, fades out the side effect and reopens all
        /// buttons. Clearing the flag lets OnClick accept clicks again, while the cooldown
        /// coroutine keeps running.
        /// </summary>
        void OnCoffeeTimeFinished()
        {
            view.workFasterText.gameObject.SetActive(true);
            gameState.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeFinished();
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            isCoffeeTimeActivated = false;
        }

        void WorkFasterMakingCoffeeCountDown()
        {
            // A cooldown still running is replaced, so only one coroutine counts it down.
            if (makingCoffeeCountDown != null)
                StopCoroutine(makingCoffeeCountDown);
            makingCoffeeCountDown = StartCoroutine(WorkFasterMakingCoffeeCountDownRoutine());
        }

        /// <summary>
        /// A saved value of zero or less means no cooldown is pending, so a full
        /// ZombieGameConstant.CoffeeTimeCountDown starts; a positive value is resumed as is.
        /// Example: a value of 3 ticks to 2, then 1, then 0 at one-second steps. The last step
        /// marks the button available, the loop exits and CoffeTimeReady is dispatched.
        /// </summary>
        IEnumerator WorkFasterMakingCoffeeCountDownRoutine()
        {
            if (playerData.Detail.MakingCoffeeTimeCountDown <= 0) {
                playerData.Detail.MakingCoffeeTimeCountDown = ZombieGameConstant.CoffeeTimeCountDown;
            }

            _countDownTime = TimeSpan.FromSeconds( playerData.Detail.MakingCoffeeTimeCountDown );
            view.workFasterText.color = Color.red;
            view.workFasterText.text = ZombieMath.TimeSpanToString( _countDownTime );
            view.SetCoffeeTimeAvailable(false);

            // The remaining count is written back to playerData on every tick, and the start
            // popup's countdown reads it from there.
            while (playerData.Detail.MakingCoffeeTimeCountDown >= 1) {
                yield return new WaitForRealSeconds (1f);
                playerData.Detail.MakingCoffeeTimeCountDown -= 1;
                _countDownTime = TimeSpan.FromSeconds( playerData.Detail.MakingCoffeeTimeCountDown );

                if (playerData.Detail.MakingCoffeeTimeCountDown <= 0) {
                    view.workFasterText.text = " ";
                    view.SetCoffeeTimeAvailable(true);
                }else{
                    view.workFasterText.text = ZombieMath.TimeSpanToString( _countDownTime );
                }
            }

            view.workFasterText.color = new Color(255f / 255f, 184f / 255f, 34f / 255f);
            view.workFasterText.text = ScriptLocalization.Get("TID_COFFETIME_1");
            dispatcher.Dispatch(GameEvent.CoffeTimeReady);
            view.SetCoffeeTimeAvailable(true);
        }

        /// <summary>
        /// Counts the active coffee time down once per second in
        /// playerData.Bonus.CoffeeTimeCountDownRemain, starting from
        /// ZombieGameConstant.CoffeeTimeSecond, and hides the label when the count reaches zero.
        /// This coroutine does not dispatch CoffeeTimeFinished itself.
        /// </summary>
        IEnumerator CountDown()
        {
            playerData.Bonus.CoffeeTimeCountDownRemain = ZombieGameConstant.CoffeeTimeSecond;
            view.lbCountDown.text = playerData.Bonus.CoffeeTimeCountDownRemain.ToString();

            while (playerData.Bonus.CoffeeTimeCountDownRemain >= 1) {
                yield return new WaitForRealSeconds (1f);
                playerData.Bonus.CoffeeTimeCountDownRemain -= 1;

                if (playerData.Bonus.CoffeeTimeCountDownRemain <= 0) {
                    view.lbCountDown.text = " ";
                    view.lbCountDown.gameObject.SetActive(false);
                }else{
                    view.lbCountDown.text = playerData.Bonus.CoffeeTimeCountDownRemain.ToString();
                }
            }
        }

        void OnClick()
        {
            // A click is ignored when the button is disabled, when coffee time is already running
            // or when any state other than Normal is active. So a click can only start coffee time
            // from Normal.
            if(!view.IsEnable || isCoffeeTimeActivated || gameState.currentState != GameState.Normal)
            {
                return;
            }

            view.clickSignal.Dispatch();

            // A stored super coffee time skips the start popup. The state switches to CoffeTime,
            // and the effect and coffeeTimeSignal fire at once.
            if(playerData.Bonus.IsSuperCoffeeTimeAvailable){
                view.GlowFX.SetActive(false);
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                gameState.currentState = GameState.CoffeTime;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
                ServiceLocator.Get<UICoffeeTimeEffect>().CoffeeTimeActivated();
                ServiceLocator.Get<SignalManager>().coffeeTimeSignal.Dispatch();

            }else{
                // Otherwise the state becomes CoffeTime before the start popup opens, so further
                // clicks are ignored while the popup is up.
                ServiceLocator.Get<ButtonController>().OpenAllButton(false);
                gameState.currentState = GameState.CoffeTime;
                dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
                popupController.Open(GamePopup.CoffeeTimeStart);
            }
        }
    }
}
