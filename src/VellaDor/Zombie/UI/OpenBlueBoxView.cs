/*
 * Scene references used by OpenBlueBoxMediator's reveal: the tappable, fading background, the
 * box's Animator and tk2d sprite animator, the flying part sprite, its FX, and the open-all
 * animation object.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    public class OpenBlueBoxView : View
    {
        public tk2dBaseSprite background;
        public Animator blueBoxUnityAnimator;
        public tk2dSpriteAnimator blueBoxSpriteAnimator;
        public tk2dSprite bluePrintPart;
        public GameObject bluePrintFx;
        public BluePrintPartView bluePrintFull;
        public GameObject openAllAnim;
    }
}
