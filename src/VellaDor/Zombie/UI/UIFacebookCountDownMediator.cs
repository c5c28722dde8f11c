/*
 * Shows or hides a countdown label for the friends bonus, and while the countdown runs, updates
 * the label once a second from the remaining time in player data. The label appears after data
 * loads if the bonus is active, or after the first successful friend add. It is hidden when the
 * room UI returns to its normal state.
 */
using UnityEngine;
using System.Collections;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

namespace VellaDor.Zombie.UI
{
    public class UIFacebookCountDownMediator : strange.extensions.mediation.impl.EventMediator
    { 
        [Inject]
        public UIFacebookCountDownView view { get; set; }

        [Inject]
        public IAdMediation adMediation { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.RoomUIAddFriendState, OnUIAddFriendState);
            dispatcher.AddListener(GameEvent.RoomUINormalState, OnUINormalState);
            dispatcher.AddListener(GameEvent.FirstTimeAddFriendSuccess, OnFirstTimeAddFriendSuccess);
            dispatcher.AddListener(GameEvent.LoadDataSuccess, OnLoadDataSuccess);
            // This is a second listener on FirstTimeAddFriendSuccess; together with the named
            // handler above, that event both shows the object and starts a countdown.
            dispatcher.AddListener(GameEvent.FirstTimeAddFriendSuccess, () =>
                {
                    gameObject.SetActive(true);
                    routineRunner.StartCoroutine(CountDown());
                });
        }

        private void OnLoadDataSuccess()
        {
            if (playerData.Bonus.IsFacebookFriendsActivated)
            {
                gameObject.SetActive(true);
                routineRunner.StartCoroutine(CountDown());
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void OnFirstTimeAddFriendSuccess()
        {
            gameObject.SetActive(true);
        }

        private IEnumerator CountDown()
        {
            // Waits first and writes after, so the label first changes one second after the start.
            // If the time is already 0, the label is left as it was. The loop stops once the
            // remaining time reaches 0.
            while (playerData.Bonus.FacebookTimeRemain > 0)
            {
                yield return new WaitForRealSeconds(1);
                view.lbCountDown.text = ZombieMath.TimeSpanToString(System.TimeSpan.FromSeconds(playerData.Bonus.FacebookTimeRemain));
            }
        }

        private void OnUIAddFriendState()
        {
            // Entering the add-friend state shows the label only when the bonus is active;
            // otherwise its current visibility is kept.
            if (playerData.Bonus.IsFacebookFriendsActivated)
            {
                gameObject.SetActive(true);
            }
        }

        private void OnUINormalState()
        {
            gameObject.SetActive(false);
        }

        private void OnClickExtendTimeButton()
        {
            dispatcher.Dispatch(GameEvent.FacebookExtendTimeStarted);
        }
    }
}
