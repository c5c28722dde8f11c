/*
 * Int-backed bonus kinds, plus an interface carrying a level, a message, a bonus kind and a float
 * bonus value.
 */
using UnityEngine;

namespace VellaDor.Zombie.Model
{
    public enum BonusType : int
    {
        bonus0 = 0,
        bonus1,
        Profit,
        LoadingTime,
    }
    public interface IRoomLeveUpAchievement
    {
        int Level { get; set; }
        string Message { get; set; }
        BonusType BonusType { get; set; }
        float BonusValue { get; set; }
    }
}
