/*
 * Shows how long the fog-away double-profit bonus has left and slides that label with the game
 * state. On Start, a bonus that is already applied starts the countdown at once. Later,
 * fogAwayActiveSignal starts one if none is running. A state change slides the panel to Y 37 in
 * the Normal state, but only while a countdown runs, and to Y 52 in any other state. CountDown
 * re-reads FogAwayTimeRemain once a second, wraps it in the prefix and postfix, and finally shows
 * "Done" and slides out.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using VellaDor.Utils;
using VellaDor.Zombie;
using VellaDor.Zombie.Common;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Vellador.Zombie
{
    public class FogAwayNotification : MonoBehaviour
    {
        public TMPro.TMP_Text countDown;
        private TimeSpan _countDownTime;
        public bool starting = false;

         /// <summary>
         /// TextMeshPro rich-text color tags that wrap the formatted time on both sides.
         /// </summary>
         string preFix = "<color=#FECD12FF>2x Profits.</color> ";
        string postFix = " <color=#FECD12FF>Left</color>";

        void Start()
        {
            starting = false;
            if (ServiceLocator.Get<SignalManager>().playerData.Bonus.IsApplyFogAway)
            {
                transform.DOLocalMoveY(37f, 1f).SetEase(Ease.OutBack);
                StartCoroutine(CountDown());
            }
            ServiceLocator.Get<SignalManager>().fogAwayActiveSignal.AddListener(ActiveFogAway);
            ServiceLocator.Get<SignalManager>().dispatcher.AddListener(GameEvent.ChangeGameState, OnChangeGameState);
        }

        private void OnChangeGameState(IEvent payLoad)
        {
            GameState state = (GameState)payLoad.data;
            if (state == GameState.Normal)
            {
                if (starting)
                {
                    transform.DOLocalMoveY(37f, 0.6f).SetEase(Ease.OutBack);
                }
            }
            else
            {
                transform.DOLocalMoveY(52f, 0.6f).SetEase(Ease.OutBack);
            }
        }

        /// <summary>
        /// Both parameters are ignored; CountDown reads the remaining time from player data itself.
        /// </summary>
        void ActiveFogAway(bool start , int time)
        {
            if (!starting)
                StartCoroutine(CountDown());
        }

        private void OnLoadDataSuccess()
        {
        }
        IEnumerator CountDown()
        {
            // Set before the first yield, so a signal that arrives during the 0.6 s delay does not
            // start a second coroutine.
            starting = true;
            yield return new WaitForSeconds(0.6f);
            // Outside the Normal state the panel stays at Y 52. OnChangeGameState brings it in
            // later, because starting is already true.
            if (ServiceLocator.Get<GameGlobalState>().currentState == GameState.Normal)
                transform.DOLocalMoveY(37, 0.6f).SetEase(Ease.OutBack);
            _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FogAwayTimeRemain);
            countDown.text = preFix + ZombieMath.TimeSpanToString(_countDownTime) + postFix;
            // Polls the model each second; the loop ends once less than one second remains.
            while (ServiceLocator.Get<SignalManager>().playerData.Bonus.FogAwayTimeRemain >= 1)
            {
                starting = true;
                yield return new WaitForRealSeconds(1f);
                _countDownTime = TimeSpan.FromSeconds(ServiceLocator.Get<SignalManager>().playerData.Bonus.FogAwayTimeRemain);
                countDown.text = preFix + ZombieMath.TimeSpanToString(_countDownTime) + postFix;
            }
            starting = false;
            countDown.text = "Done";
            transform.DOLocalMoveY(52, 1f).SetEase(Ease.OutBack);
        }
    }
}
