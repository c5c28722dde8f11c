/*
 * Holds the countdown label and the Awesome button that FogAwayFinishPopupMediator uses.
 */
using I2.Loc;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class FogAwayFinishPopupView : View
    {
        public tk2dTextMesh lbCountDown;
        public tk2dUIItem btnAwesome;
    }
}
