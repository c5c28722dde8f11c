/*
 * Holds the label that the countdown mediator rewrites each second.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class UIFacebookCountDownView : View
    {
        public tk2dTextMesh lbCountDown;
    }

}
