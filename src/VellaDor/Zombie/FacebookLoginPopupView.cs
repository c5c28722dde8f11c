/*
 * Holds the Facebook login popup's button and its effect object. ActiveLoginButtonEffect shows or
 * hides that effect and shows it by default.
 */
using VellaDor.Zombie.UI;
using I2.Loc;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie
{
    public class FacebookLoginPopupView : View
    {
        public tk2dUIItem btnLogin;
        public GameObject fxButtonLogin;

        public void ActiveLoginButtonEffect(bool isActive = true)
        {
            fxButtonLogin.SetActive(isActive);
        }
    }
}
