/*
 * Mediator for the Facebook extend-time popup, which opens when the Facebook friends bonus starts
 * and again when it finishes. It registers under GamePopup.FacebookExtendTime, hides the view, and
 * listens for the start and finish events; each sets isStarted and opens the popup, and Open picks
 * its texts from that flag. A countdown coroutine runs on the shared routine runner after data
 * loads with the bonus active, or after the first friend is added. It refreshes the remaining-time
 * label every second from FacebookTimeRemain. Open and Close only show and hide the view's object,
 * with no animation.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class UIFacebookExtendTimePopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public UIFacebookExtendTimePopupView view { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }
        [Inject]
        public IAdMediation adMediation { get; set; }
        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        /// <summary>
        /// True after the started event and false after the finished event; Open uses it to choose
        /// the started or finished texts.
        /// </summary>
        private bool isStarted = false;
        private TimeSpan _countDownTime;

        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.FacebookExtendTime, this);

            dispatcher.AddListener(GameEvent.FacebookExtendTimeStarted, OnFacebookExtendTimeStarted);
            dispatcher.AddListener(GameEvent.FacebookExtendTimeFinished, OnFacebookExtendTimeFinished);
            view.gameObject.SetActive(false);

            dispatcher.AddListener(GameEvent.LoadDataSuccess, () =>
            {
                if (playerData.Bonus.IsFacebookFriendsActivated)
                {
                    // Started on routineRunner rather than on this mediator, whose view object
                    // stays inactive while the popup is closed.
                    routineRunner.StartCoroutine(CountDown());
                }
            });

            dispatcher.AddListener(GameEvent.FirstTimeAddFriendSuccess, OnFirstTimeAddFriendSuccess);
        }

        private void OnFirstTimeAddFriendSuccess()
        {
            // CountDown checks IsFacebookFriendsActivated itself, so ticking happens only when the
            // bonus is active.
            routineRunner.StartCoroutine(CountDown());
        }

        IEnumerator CountDown()
        {
            if (playerData.Bonus.IsFacebookFriendsActivated)
            {
                // The label is first written after one second and then every second while at least
                // one second remains; FacebookTimeRemain is read here, not decremented.
                while (playerData.Bonus.FacebookTimeRemain >= 1)
                {
                    yield return new WaitForRealSeconds(1);
                    _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FacebookTimeRemain);
                    view.lbCountDown.text = ZombieMath.TimeSpanToString(_countDownTime);
                }
                // Cleared once less than one second remains.
                view.lbCountDown.text = string.Empty;
            }
        }

        private void OnAwesomeButtonClick()
        {
            if (isStarted)
            {
                adMediation.ShowVideoAds(Zone.FacebookExtendTime);
            }
            popupController.CloseCurrentPopup(true);
        }

        private void OnFacebookExtendTimeFinished()
        {
            isStarted = false;
            popupController.Open(this);
        }

        private void OnFacebookExtendTimeStarted()
        {
            isStarted = true;
            popupController.Open(this);
        }

        public void Open()
        {
            // The remaining time is read once at open; the countdown coroutine updates the label
            // after that.
            _countDownTime = TimeSpan.FromSeconds(playerData.Bonus.FacebookTimeRemain);
            if (isStarted)
            {
                // SetInfo takes header, button title, countdown and middle text in that order;
                // both branches pass the same countdown string.
                view.SetInfo(I2.Loc.ScriptLocalization.Get("TID_PAYDAY_1"), I2.Loc.ScriptLocalization.Get("TID_TEXT_CLICKTWADS"), ZombieMath.TimeSpanToString(_countDownTime), I2.Loc.ScriptLocalization.Get("TID_PAYDAY_2"));
            }
            else
            {
                view.SetInfo(I2.Loc.ScriptLocalization.Get("TID_PAYDAY_4"), I2.Loc.ScriptLocalization.Get("TID_TEXT_AWESOME"), ZombieMath.TimeSpanToString(_countDownTime), I2.Loc.ScriptLocalization.Get("TID_PAYDAY_5"));
            }
            view.gameObject.SetActive(true);
        }

        public void Close()
        {
            // Unlike the animated popups, closing only deactivates the view's object.
            view.gameObject.SetActive(false);
        }

        public GamePopup Name
        {
            get { return GamePopup.FacebookExtendTime; }
        }
    }
}
