using System.Collections.Generic;

namespace VellaDor.Zombie.Model
{
    public class RoomLevelUpAchievement : IRoomLeveUpAchievement
    {
        public int Level { get; set; }
        public string Message { get; set; }
        public BonusType BonusType { get; set; }
        public float BonusValue { get; set; }
    }

    /// <summary>
    /// Achievements a single room earns, keyed by level.
    /// </summary>
    public class SingleRoomLevelUpAchievementCollection : Dictionary<int, RoomLevelUpAchievement>
    {
    }

    /// <summary>
    /// Achievements earned when every room reaches a level, keyed by that level.
    /// </summary>
    public class AllRoomLevelAchiementCollection : Dictionary<int, RoomLevelUpAchievement>
    {
    }

    public class RoomLevelUpAchievementConfig
    {
        public SingleRoomLevelUpAchievementCollection SingleRoom { get; set; }
        public AllRoomLevelAchiementCollection AllRoom { get; set; }
    }
}
