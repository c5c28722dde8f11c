using System;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The parts of a locked room that also needs blueprint parts: the blueprint button, the price
    /// and the blueprint with the parts found.
    /// </summary>
    public class RoomBuildFloorWithBluePrintUI : UnityEngine.MonoBehaviour
    {
        public tk2dUIItem btnBluePrint;
        public tk2dTextMesh lbRoomPrice;

        /// <summary>
        /// Made by RoomView.GenerateBluePrintPart, so it is not serialized.
        /// </summary>
        [NonSerialized]
        public BluePrintPartView bluePrintPart;
    }
}
