/*
 * Tags of the scene objects the game finds with GameObject.FindGameObjectWithTag.
 */
namespace VellaDor.Zombie.Common
{
    public static class GameObjectTag
    {
        public const string DiamondIcon = "DiamondIcon";
    }
}
