/*
 * Names the tutorial steps as byte values numbered from zero in declaration order, so BuildBedroom
 * is 0 and ToolBox is 17.
 */
namespace VellaDor.Zombie
{
    public enum TutorialStepName : byte
    {
        BuildBedroom = 0,
        Collect15Gas,
        BuildGardenFloor,
        Collect70Gas,
        LevelUp,
        UpgradeRoom,
        YoloBoost,
        AlmightyFinger,
        KillZombie,
        CoffeeTime,
        AddFriend,
        LuckyWheel,
        MovingOn,
        Survivor,
        BluePrint,   
        ManagerIntroduction,
        WorkShopManagerIntroduction,
        ToolBox        
    }
}
