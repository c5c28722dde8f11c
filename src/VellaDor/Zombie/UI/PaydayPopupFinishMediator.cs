/*
 * Shows the payday-finished popup with a live countdown of the remaining bonus time. Open
 * activates the object, animates it in and starts the CountDown coroutine by name. Close animates
 * it out and stops that coroutine by the same name. The awesome button only asks the popup
 * controller to close the current popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class PaydayPopupFinishMediator : EventMediator, IPopupView
    {
        [Inject]
        public PaydayPopupFinishView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }

        /// <summary>
        /// Holds the latest remaining time converted from seconds, rewritten on each tick.
        /// </summary>
        private TimeSpan _countDownTime;

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.PaydayFinish, this);
            view.btnAweSome.OnClick += View_btnAwesome_OnClick;
            gameObject.SetActive(false);
        }

        void View_btnAwesome_OnClick()
        {
            popupController.CloseCurrentPopup(true);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
            StopCoroutine("CountDown");
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            StartCoroutine("CountDown");
        }

        IEnumerator CountDown()
        {
            // Reads FacebookTimeRemain through the SignalManager's player data, not the injected
            // playerData, and shows it once before the first wait.
            _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
            view.timeText.text = ZombieMath.TimeSpanToString(_countDownTime);
            // Stops once less than one second remains; while time is left, the label is refreshed
            // after each one-second real-time wait.
            while (ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain >= 1)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
                view.timeText.text = ZombieMath.TimeSpanToString(_countDownTime);
            }
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.PaydayFinish;
            }
        }
    }
}
