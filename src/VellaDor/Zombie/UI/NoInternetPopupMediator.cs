/*
 * Mediates a no-internet notice that the popup controller opens by its NoInternet key. Its single
 * button restores normal play unless the game is in the AddFriend state, then rebroadcasts the
 * current state and closes the popup.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class NoInternetPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public NoInternetPopupView view { get; set; }

        [Inject]
        public IGlobalGameState gameState { get; set; }
        [Inject]
        public IPopupController popupController { get; set; }
        public override void OnRegister()
        {
            popupController.PopupDict.Add(GamePopup.NoInternet, this);
            gameObject.SetActive(false);
            view.gotItButton.OnClick += View_gotItButton_OnClick;
        }

        void View_gotItButton_OnClick()
        {
            // In AddFriend, the state and buttons are left as they are, so that flow continues
            // unchanged. Any other state falls back to Normal with all buttons enabled.
            if (gameState.currentState != GameState.AddFriend)
            {
                gameState.currentState = GameState.Normal;
                ServiceLocator.Get<ButtonController>().OpenAllButton(true);
            }
            dispatcher.Dispatch(GameEvent.ChangeGameState, gameState.currentState);
            popupController.CloseCurrentPopup(true);
        }

        public void Open()
        {
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.NoInternet;
            }
        }
    }
}
