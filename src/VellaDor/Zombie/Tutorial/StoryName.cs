/*
 * Byte-backed story identifiers numbered from zero in order, so GameIntroduction is 0 and
 * FirstToolBox is 14.
 */
namespace VellaDor.Zombie.Tutorial
{
    public enum StoryName : byte
    {
        GameIntroduction = 0,
        LevelUp,
        Upgrade,
        RadioActive,
        AlmightyFinger,
        Zombie,
        CoffeeTime,
        Friend,
        LuckyWheel,
        MovingOn,
        BluePrint,
        Survivor,
        ManagerIntroduction,
        HireManagerToWorkShop,
        FirstToolBox
    }
}
