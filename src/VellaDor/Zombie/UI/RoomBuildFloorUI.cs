using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The parts of a locked room that is built with gas alone: the build button and the price.
    /// </summary>
    public class RoomBuildFloorUI : MonoBehaviour
    {
        public tk2dUIItem btnBuildFloor;
        public tk2dTextMesh lbRoomPrice;
    }
}
