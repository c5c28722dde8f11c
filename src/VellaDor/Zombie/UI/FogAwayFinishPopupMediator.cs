/*
 * Mediator for the popup shown when the fog-away video finishes. Its Awesome button plays a sound
 * and closes the current popup. Open shows and animates the popup, then starts a CountDown
 * coroutine that rewrites a localized remaining-time label every second. The coroutine reads
 * playerData.Bonus.FogAwayTimeRemain without changing it, so the label advances only as
 * FogAwayMediator's countdown decrements that value. Close stops the coroutine.
 */
using VellaDor.Zombie.UI;
using VellaDor.Utils;
using I2.Loc;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;

namespace VellaDor.Zombie.UI
{
    public class FogAwayFinishPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public FogAwayFinishPopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public AlleyDateTime dateTime { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public RoomViewModelCollection roomViewModels { get; set; }
        [Inject]
        public YoloBoostAnimationSignal yoloBoostAnimationSignal { get; set; }

        /// <summary>
        /// Last remaining time shown. It is refreshed from player data on each tick rather than
        /// counted down here.
        /// </summary>
        private TimeSpan _countDownTime;

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.FogAwayFinish, this);
            view.btnAwesome.OnClick += OnClick;
            gameObject.SetActive(false);
        }

        private void OnClick()
        {
            ServiceLocator.Get<ISoundEngine>().PlaySFX("Room_3", false);
            popupController.CloseCurrentPopup(true);
        }

        public void Open()
        {
            gameObject.SetActive(true);
            PopupController.OpenWithAnimate(transform);
            _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
            // Started by name so that Close can stop it with StopCoroutine("CountDown").
            StartCoroutine("CountDown");
        }

        IEnumerator CountDown()
        {
            view.lbCountDown.text = string.Format(ScriptLocalization.Get("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
            // With 0 remaining at open, the label is set and then cleared in the same call, so it
            // ends empty.
            while (playerData.Bonus.FogAwayTimeRemain >= 1)
            {
                yield return new WaitForRealSeconds(1);
                _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FogAwayTimeRemain);
                view.lbCountDown.text = string.Format(ScriptLocalization.Get("TID_RADIOACTIVE_5"), ZombieMath.TimeSpanToString(_countDownTime));
            }
            view.lbCountDown.text = string.Empty;
        }

        /// <summary>
        /// Every close dispatches the boost animation with a fixed speed of 40, then stops
        /// the countdown and brings the toolbar buttons back.
        /// </summary>
        public void Close()
        {
            float yoloBoostSpeed = 40f;
            yoloBoostAnimationSignal.Dispatch(yoloBoostSpeed);

            // Stopping by name only works because Open started the coroutine by the same string
            // name.
            StopCoroutine("CountDown");
            ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get { return GamePopup.FogAwayFinish; }
        }
    }
}
