/*
 * Byte values for the action a game button stands for, with LevelUp at 0.
 */
namespace VellaDor.Zombie
{
    public enum ButtonState : byte
    {
        LevelUp = 0,
        LuckyTime = 1,
        AddFriends = 2,
        WorkFaster = 3,
        Upgrade = 4,
        FogAway = 5
    }
}
