/*
 * Holds the buttons and message label that the rate-us mediator wires up and fills with localized
 * text.
 */
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class RateUsPopupView : View
    {
        public tk2dUIItem btnClose;
        public tk2dUIItem btnSure;
        public tk2dUIItem btnNothanks;
        public TMPro.TextMeshPro lbContaint;
    }
}
