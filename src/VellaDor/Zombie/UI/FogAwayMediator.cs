/*
 * Drives the fog-away toolbar button and the bonus countdown it shows. On registration it wires
 * the button and listens for data load, MovingOn start and finish, and the fog-away video
 * finishing. Start then registers the view with ButtonController and slides it in or out according
 * to its enable flag. The CountDown coroutine decrements FogAwayTimeRemain in player data once per
 * second; the fog-away start and finish popups only read that value. A click opens the
 * FogAwayStart popup only in the Normal game state, and a finished video starts the countdown if
 * needed and opens FogAwayFinish.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class FogAwayMediator : EventMediator
    {
        [Inject]
        public FogAwayView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        private TimeSpan _countDownTime;
        /// <summary>
        /// Set at the top of CountDown and cleared when it ends. OnViewVideoFinished checks it so a
        /// second countdown is not started.
        /// </summary>
        private bool countDownStarted;

        public override void OnRegister()
        {
            // The double-profit icon stays hidden until a countdown runs.
            view.doubleIcon.SetActive(false);
            ServiceLocator.Set<FogAwayMediator>(this);
            // OnClickFogAway dispatches this signal on every accepted click.
            view.clickSignal = new ButtonClickSignal();
            view.btnFogAway.OnClick += OnClickFogAway;
            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
                // After a load the countdown resumes only when at least one whole second is left;
                // for example, 90 remaining restarts it and 0 does not.
                if (_countDownTime.TotalSeconds >= 1)
                {
                    StartCoroutine("CountDown");
                }
            });

            dispatcher.AddListener(GameEvent.MovingOnStart, () =>
            {
                StartCoroutine(DisableView());
            });

            dispatcher.AddListener(GameEvent.MovingOnFinished, () =>
            {
                // Appear(true) still hides the button when IsEnable is false; see
                // FogAwayView.Appear.
                view.Appear(true);
            });

            dispatcher.AddListener(GameEvent.ViewVideoFogAwayFinished, OnViewVideoFinished);
        }

        IEnumerator DisableView()
        {
            // The slide-out waits 0.4 s of scaled game time after MovingOn starts.
            yield return new WaitForSeconds(0.4f);
            view.Appear(false);
        }

        private void Start()
        {
            // Registers the view as the FogAway state so ButtonController can address it, as
            // CloseAllButtonExcept does below.
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.FogAway, view);
            // IsEnable must be set before Appear, which checks it.
            view.IsEnable = ServiceLocator.Get<ButtonEnableData>().fogAwayButton;
            if (view.IsEnable)
            {
                view.Appear(true);
            }
            else
            {
                view.Appear(false);
            }
        }

        public void OnViewVideoFinished()
        {
            // Skips the start when CountDown is already running; two copies would each subtract a
            // second per tick.
            if (countDownStarted == false)
            {
                StartCoroutine("CountDown");
            }

            popupController.Open(GamePopup.FogAwayFinish);
        }

        public void OnClickFogAway()
        {
            // Clicks do nothing while the button is disabled or the game is not in the Normal
            // state.
            if (!view.IsEnable)
            {
                return;
            }

            if (gameState.currentState != GameState.Normal)
            {
                return;
            }

            // All other buttons are closed before the start popup opens.
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
            view.clickSignal.Dispatch();
            popupController.Open(GamePopup.FogAwayStart);
        }

        IEnumerator CountDown()
        {
            view.doubleIcon.SetActive(true);
            view.fogAwayIcon.SetSprite(IconName.RadioActive);
            countDownStarted = true;

            _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
            view.fogAwayCountDown.text = ZombieMath.ShortTime(_countDownTime);

            // Each tick waits one second, then subtracts one. For example, 3 remaining shows 3, 2,
            // 1 and 0 over three seconds, and then the loop ends and the label is cleared.
            while (playerData.Bonus.FogAwayTimeRemain >= 1)
            {
                yield return new WaitForRealSeconds(1);
                playerData.Bonus.FogAwayTimeRemain--;
                _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
                view.fogAwayCountDown.text = ZombieMath.ShortTime(_countDownTime);
            }
            // Clearing the flag lets a later video completion start a new countdown.
            countDownStarted = false;
            view.doubleIcon.SetActive(false);
            view.fogAwayIcon.SetSprite(IconName.RadioInActive);
            view.fogAwayCountDown.text = string.Empty;
        }
    }
}
