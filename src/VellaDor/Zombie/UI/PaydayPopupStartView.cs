/*
 * Holds the activate button and countdown label used by the payday-start mediator.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class PaydayPopupStartView : View
    {
        public tk2dUIItem btnActivate;
        public tk2dTextMesh timeText;
    }
}
