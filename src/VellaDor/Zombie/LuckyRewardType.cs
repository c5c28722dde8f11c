/*
 * Byte values for each prize a lucky spin can grant; every member has an explicit number, so
 * reordering the list keeps the stored values.
 */
namespace VellaDor.Zombie
{
    public enum LuckyRewardType : byte
    {
        TenDiamonds = 0,
        OneToolBox = 1,
        TwoLuckySpinClone = 2,
        Survivors = 3,
        FogAway = 4,
        ThreeDiamonds = 5,
        SuperCoffeeTime = 6,
        TwoLuckySpin = 7,
        TwentySurvivors = 8,
        FifteenDiamonds = 9
    }
}
