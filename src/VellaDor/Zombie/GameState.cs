/*
 * Byte values for the current game mode; Normal is 0, so an unset GameState reads as Normal.
 */
namespace VellaDor.Zombie
{
    public enum GameState : byte
    {
        Normal = 0,
        LevelUp = 1,
        Upgrade = 2,
        AddFriend = 3,
        GatherSurvivor = 4,
        CoffeTime = 5,
        MovingOnStart = 6,
        LuckyWheel = 7,
        RateUs = 8
    }
}
