using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The parts of a room in the add-friend state: the invite button and the friends working there.
    /// </summary>
    public class RoomFacebookUI : MonoBehaviour
    {
        public tk2dUIItem btnFacebook;
        public tk2dTextMesh lbFriendNumber;
        public tk2dSprite spSurvivor;
    }
}
