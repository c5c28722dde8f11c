/*
 * Concrete IGlobalGameConfig holding game-wide settings in auto-properties; TapBonusConfig pairs a
 * bonus value with the number of taps needed to unlock it.
 */
using UnityEngine;
using System.Collections.Generic;
using VellaDor.Zombie.Model.BluePrint;

namespace VellaDor.Zombie
{
    public class GlobalGameConfig:IGlobalGameConfig
    {
        public List<TapBonusConfig> TapBonusConfig{get;set;}

        public int RoomIDToUnlockMovingOn {get;set;}

        public float PerFacebookFriendProfit{ get;set; }

        public BluePrintConfig BluePrint {get;set;}
    }

    public class TapBonusConfig
    {
        public float Bonus;

        public int NumberOfTapToUnlock;
    }

}
