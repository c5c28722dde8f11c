/*
 * Plain view holding the GO button's click item and its click signal, which GoMediator creates and
 * dispatches.
 */
using UnityEngine;

using strange.extensions.mediation.impl;


using DG.Tweening;

using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.UI
{
    public class GoView : View
    {
        public ButtonClickSignal clickSignal;

        public tk2dUIItem btnGO;
    }
}
