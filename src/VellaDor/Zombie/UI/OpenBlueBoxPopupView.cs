/*
 * Scene references for the blueprint-box popup: the toolbox count label, the button label, the
 * open button, and the FX its mediator shows on Open and hides on click.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

using VellaDor.Zombie;
using VellaDor.Zombie.Common;
namespace VellaDor.Zombie.UI
{

    public class OpenBlueBoxPopupView : View
    {
        public tk2dTextMesh lbTotalBluePrint;

        public tk2dTextMesh lbOpenBox;

        public tk2dUIItem btnOpenBox;

        public GameObject bluePrintFx; 
    }
}
