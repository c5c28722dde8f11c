using System.Collections.Generic;

namespace VellaDor.Zombie.Model
{
    /// <summary>
    /// Spawn settings and zombie kinds, read from Data/ZombieData. Times are in seconds.
    /// </summary>
    public class ZombieConfig
    {
        public float FlyingZombieTimeAppear { get; set; }
        public float FlyingZombieTimeOnScreen { get; set; }
        public int TotalWalkerOnScreen { get; set; }
        public float WalkerTimeAppearMin { get; set; }
        public float WalkerTimeAppearMax { get; set; }
        public List<ZombieData> Zombie { get; set; }
    }

    /// <summary>
    /// One zombie kind. AppearRate weighs the walker picks; Reward holds the drops rolled on a kill.
    /// </summary>
    public class ZombieData
    {
        public string Name { get; set; }
        public ZombieType Type { get; set; }
        public float AppearRate { get; set; }
        public int TapToKill { get; set; }
        public float Speed { get; set; }
        public List<Reward> Reward { get; set; }
    }

    /// <summary>
    /// One drop: its chance and, for diamonds and boxes, the amount.
    /// </summary>
    public class Reward
    {
        public RewardType RewardType { get; set; }
        public float DropRate { get; set; }
        public int RewardBonus { get; set; }
    }
}
