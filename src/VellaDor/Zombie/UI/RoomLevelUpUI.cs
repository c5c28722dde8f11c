using UnityEngine;

namespace VellaDor.Zombie.UI
{
    /// <summary>
    /// The parts of a room in the level-up state: the button held to level up, the level and its
    /// way to the next achievement, the price of the next level and the achievement message.
    /// </summary>
    public class RoomLevelUpUI : MonoBehaviour
    {
        public tk2dUIItem btnLevelUp;
        public tk2dTextMesh lbLevel;
        public tk2dUIProgressBar levelProgressBar;
        public tk2dTextMesh lbNextUpgradePrice;
        public GameObject notEnoughGas;
        public tk2dTextMesh lbMessage;
        public tk2dSprite spSurvivor;
        public Animator sprite;
        public Animation levelupArrow;
        public GameObject icon_Gb;
        public GameObject icon_GbAr;
        public GameObject particleProgressBar;
    }
}
