/*
 * Shows a countdown panel for the Facebook-friends bonus and slides it in and out with the game
 * state. It listens on the SignalManager dispatcher for state changes and on addFriendSignal for
 * added friends. Entering the AddFriend state shows either the active or the inactive object,
 * depending on whether the bonus is activated, and slides the panel to local Y 36. Any other state
 * stops a running countdown and slides the panel back to Y 58. The CountDown coroutine re-reads
 * FacebookTimeRemain from player data every second instead of counting down by itself, so the
 * label follows the model.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using VellaDor.Utils;
using System.Collections.Generic;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Vellador.Zombie
{
    public class AddFriendStateInfo : MonoBehaviour
    {
        public TMPro.TMP_Text countDown;
        public TMPro.TMP_Text payDay;
        private TimeSpan _countDownTime;
        /// <summary>
        /// Set true only inside CountDown's loop. OnAddFriend checks it so it does not start a
        /// second countdown, and leaving the AddFriend state clears it after stopping the
        /// coroutine.
        /// </summary>
        public bool starting = false;
        public GameObject active;
        public GameObject inActive;
        public tk2dUIItem moreTimeButton;

		void Start ()
		{
            payDay.text = "Until pay day!";
            starting = false;
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState,OnChangeGameState);
            ServiceLocator.Get<SignalManager>().addFriendSignal.AddListener(OnAddFriend);
            moreTimeButton.OnClick += MoreTimeButton_OnClick;
        }
        private void MoreTimeButton_OnClick()
        {
            ServiceLocator.Get<PopupController>().Open(GamePopup.PaydayStart);
        }
        private void OnAddFriend(IRoomData data, List<string> friends)
        {
            // An empty friend list, or a countdown that is already running, leaves the panel
            // unchanged.
            if (friends.Count >0 && !starting)
            {
                Activate(true);
                // The coroutine is started by name so that StopCoroutine("CountDown") in
                // OnChangeGameState can stop it, because Unity stops name-started coroutines only
                // by name.
                StartCoroutine("CountDown");
            }
        }
        private void OnChangeGameState(IEvent payLoad)
        {
            GameState state = (GameState)payLoad.data;
            if (state == GameState.AddFriend)
            {
                if (ServiceLocator.Get<SignalManager>().playerData.Bonus.IsFacebookFriendsActivated)
                {
                    Activate(true);
                    StartCoroutine("CountDown");
                }
                else
                {
                    Activate(false);
                }

                // Slides the panel in for both outcomes; only the shown child object differs.
                transform.DOLocalMoveY(36f, 0.5f).SetEase(Ease.OutBack);
            }
            else
            {
                if (starting)
                {
                    StopCoroutine("CountDown");
                    starting = false;
                }
                transform.DOLocalMoveY(58f, 0.5f).SetEase(Ease.InBack);
            }
        }
        void Activate(bool isOn)
        {
            active.SetActive(isOn);
            inActive.SetActive(!isOn);
        }

        IEnumerator CountDown()
        {
            _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
            countDown.text = ZombieMath.TimeSpanToString(_countDownTime);
            // The loop ends once the model reports less than one second left. A value of 0.5, for
            // example, exits at once and shows "Done".
            while (ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain >= 1)
            {
                starting = true;
                yield return new WaitForRealSeconds(1f);
                _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FacebookTimeRemain);
                countDown.text = ZombieMath.TimeSpanToString(_countDownTime);
            }
            starting = false;
            countDown.text = "Done";
            // When the countdown ends, the panel slides out to the same Y 58 that a state change
            // uses.
            transform.DOLocalMoveY(58f, 0.6f).SetEase(Ease.InBack);
            
        }
    }
}
