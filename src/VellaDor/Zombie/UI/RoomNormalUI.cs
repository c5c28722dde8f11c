using System;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The parts of a room in its normal state: the production countdown, the gas waiting to be
    /// collected, the survivor who works there and, once the 9th room is built, a small blueprint.
    /// </summary>
    public class RoomNormalUI : MonoBehaviour
    {
        public tk2dSpriteAnimator survivorAnimation;
        public tk2dUIProgressBar progressBar;
        public GameObject fullProgressBar;
        public tk2dTextMesh lbGasProduction;
        public tk2dTextMesh lbrevenueRate;
        public tk2dTextMesh lbGPS;
        public tk2dSprite spFullGlow;
        public tk2dSprite iconGas;
        public GameObject particle;
        public GameObject collectGas;

        /// <summary>
        /// Made by RoomView.GenerateSmallBluePrintPart, so it is not serialized.
        /// </summary>
        [NonSerialized]
        public BluePrintPartView bluePrintView;
    }
}
