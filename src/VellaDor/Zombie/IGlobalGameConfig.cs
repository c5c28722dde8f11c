using VellaDor.Zombie.Model.BluePrint;

namespace VellaDor.Zombie
{
    /// <summary>
    /// Config values reachable through the interface.
    /// </summary>
    public interface IGlobalGameConfig
    {
        int RoomIDToUnlockMovingOn { get; set; }
        float PerFacebookFriendProfit { get; set; }
        BluePrintConfig BluePrint { get; set; }
    }

}
