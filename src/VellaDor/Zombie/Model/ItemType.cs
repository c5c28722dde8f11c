/*
 * Lists item kinds as byte values from zero. The blank lines group members but do not affect
 * numbering, so RateDisplay is 12.
 */
using UnityEngine;
namespace VellaDor.Zombie.Model
{
    public enum ItemType : byte
    {
        AutoCollectProduction = 0,
        CollectSurvivorWithoutRestart,

        ProfitBonus,
        LoadingTimeBonus,
        SurvivorProductiveBonus,
        RoomLeveUpBonus,

        MoveClock,
        CarUpgrade,
        TapUpgrade,

        ThreeBoxes,
        SpecialBluePrintBox,
        OneBox,

        RateDisplay
    }
}
