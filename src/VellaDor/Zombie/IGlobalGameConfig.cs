/*
 * Game-wide settings: a list of tap bonus configs, the room id that unlocks moving on, profit per
 * Facebook friend, and blueprint config.
 */
using System.Collections.Generic;
using VellaDor.Zombie.Model.BluePrint;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Config values reachable through the interface.
    /// </summary>
    public interface IGlobalGameConfig
    {
        List<TapBonusConfig> TapBonusConfig { get; set; }
        int RoomIDToUnlockMovingOn { get; set; }
        float PerFacebookFriendProfit { get; set; }
        BluePrintConfig BluePrint { get; set; }
    }

}
