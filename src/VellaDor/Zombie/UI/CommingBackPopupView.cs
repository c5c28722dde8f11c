/*
 * Holds the widgets of the coming-back popup; the mediator fills the total, icon and label and
 * listens to btnCollectNow.
 */
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
    public class CommingBackPopupView : View
    {
        public tk2dTextMesh       lbTotalGasWhileAway;
        public tk2dUIItem btnCollectNow;

        public tk2dSprite spDoneIcon;
        public tk2dTextMesh lbCollectNow;
        
        public void Init(string totalGas)
        {
            lbTotalGasWhileAway.text = totalGas;
        }
    }
}
