/*
 * Holds the acknowledge button and the countdown label driven by the payday-finished mediator.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class PaydayPopupFinishView : View
    {
        public tk2dUIItem btnAweSome;
        public tk2dTextMesh timeText;
    }
}
