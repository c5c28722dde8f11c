/*
 * Mediates the add-friend button, which toggles the global game state between Normal and
 * AddFriend. A click in Normal hides survivors, closes the other buttons, switches the state,
 * dispatches the UI and state events, and restyles the button. A later click while isActive, or a
 * CloseFriend event, runs the reverse steps. OnRegister registers the view with ServiceLocator and
 * Start registers it with ButtonController. isActive is static, so every instance shares it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;

namespace VellaDor.Zombie.UI
{
    public class AddFriendMediator : EventMediator
    {
        [Inject]
        public AddFriendView view { get; set; }

        [Inject]
        public IGlobalGameState state { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        /// <summary>
        /// True only between entering AddFriend mode through this button and leaving it; OnRegister
        /// resets it.
        /// </summary>
        public static bool isActive = false;

        public override void OnRegister()
        {
            // OnClick dispatches this signal, so it must exist before the first click.
            view.clickSignal = new ButtonClickSignal();
            isActive = false;
            view.btnAddFriend.OnClick += OnClick;

            ServiceLocator.Set<AddFriendView>(view);

            dispatcher.AddListener(GameEvent.CloseFriend, onChangeButtonState);
        }

        /// <summary>
        /// Repeats the exit branch of OnClick; keep the two in step when changing either.
        /// </summary>
        void onChangeButtonState()
        {
            view.ChangeButtonState(false);
            isActive = false;
            ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(true);
            ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, true);
            dispatcher.Dispatch(GameEvent.RoomUINormalState);
            state.currentState = GameState.Normal;
            dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
        }

        public void Start()
        {
            ServiceLocator.Get<ButtonController>().AddState(ButtonState.AddFriends, view);
            // Appear only slides the button in when IsEnable is also true.
            view.IsEnable = ServiceLocator.Get<Model.ButtonEnableData>().addFriendsButton;
            if (view.IsEnable == true)
            {
                view.Appear(true);
            }
            else
            {
                view.Appear(false);
            }
        }

        void OnClick()
        {
            // Only the click signal depends on IsEnable; the state switch below runs even when the
            // button is disabled.
            if (view.IsEnable == true)
            {
                view.clickSignal.Dispatch();
            }
            if (state.currentState == GameState.Normal)
            {
                isActive = true;
                ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, false);
                ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(false);
                state.currentState = GameState.AddFriend;
                dispatcher.Dispatch(GameEvent.RoomUIAddFriendState);
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
                view.ChangeButtonState(true);

                if (playerData.OtherInfo.FirstTimeLoginFacebookSucceed == false && playerData.OtherInfo.FirstTimeClickOnAddFriendButton == false)
                {
                    ServiceLocator.Get<PopupController>().Open(GamePopup.FacebookLogin);
                }
                if(playerData.OtherInfo.FirstTimeClickOnAddFriendButton == true)
                    playerData.OtherInfo.FirstTimeClickOnAddFriendButton = false;
            }
            else if(isActive == true)
            {
                view.ChangeButtonState(false);
                isActive = false;
                ServiceLocator.Get<RoomHUDMediator>().ShowAllSurvivor(true);
                ServiceLocator.Get<ButtonController>().CloseAllButtonExcept(view, true);
                dispatcher.Dispatch(GameEvent.RoomUINormalState);
                state.currentState = GameState.Normal;
                dispatcher.Dispatch(GameEvent.ChangeGameState, state.currentState);
            }
        }
    }
}
