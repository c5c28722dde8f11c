/*
 * Holds the wheel popup's scene objects, which LuckySpinStartMediator rotates, fades and relabels
 * during a spin.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class LuckySpinStartView : View
    {
        public tk2dUIItem btnUseSpin;
        public tk2dTextMesh lbSpinRemain;
        public tk2dSprite circleDeck;
        public AnimationCurve curve;
        public tk2dSprite spinGlow;
    }
}
