/*
 * Exposes the single acknowledge button that the no-internet mediator listens to.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class NoInternetPopupView : View
    {
        public tk2dUIItem gotItButton;
    }

}
