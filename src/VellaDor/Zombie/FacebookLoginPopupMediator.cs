/*
 * Mediator for the Facebook login popup. On registration it publishes itself through
 * ServiceLocator, hooks the view's login button, registers under GamePopup.FacebookLogin in the
 * popup controller's dictionary, and hides its object. Pressing login starts the social login and
 * closes the popup at once, without waiting for the result. The login callback sets a
 * first-success flag in player data. Open and Close run the shared popup animations, and Close
 * also turns off the login button effect.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using VellaDor.Zombie.UI;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie
{
    public class FacebookLoginPopupMediator : EventMediator, IPopupView
    {
        [Inject]
        public FacebookLoginPopupView view { get; set; }
        [Inject(SocialServiceProvider.Facebook)]
        public ISocialService socialService { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        [Inject]
        public IPlayerData playerData { get; set; }

        public override void OnRegister()
        {
            ServiceLocator.Set<FacebookLoginPopupMediator>(this);
            view.btnLogin.OnClick += View_btnLogin_OnClick;
            popupController.PopupDict.Add(GamePopup.FacebookLogin, this);
            gameObject.SetActive(false);
        }

        private void View_btnLogin_OnClick()
        {
            socialService.Login(FacebookLoginCallback);
            // Closed immediately, so the login result arrives later through FacebookLoginCallback
            // while the popup is already gone.
            popupController.CloseCurrentPopup(true);
        }

        private void FacebookLoginCallback(bool login)
        {
            // Only a true result changes the flag; a failed login or an already-set flag leaves
            // player data untouched.
            if (login && !playerData.OtherInfo.FirstTimeLoginFacebookSucceed)
            {
                playerData.OtherInfo.FirstTimeLoginFacebookSucceed = true;
            }
        }

        public void Open()
        {
            PopupController.OpenWithAnimate(transform);
        }

        public void Close()
        {
            view.ActiveLoginButtonEffect(false);
            PopupController.CloseWithAnimate(transform);
        }

        public GamePopup Name
        {
            get
            {
                return GamePopup.FacebookLogin;
            }
        }
    }
}
