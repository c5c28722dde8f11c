using System;

namespace VellaDor.Zombie
{
    /// <summary>
    /// One room's fixed definition, read from Data/RoomInfo. IDs start at 1.
    /// </summary>
    [Serializable]
    public class RoomInfo
    {
        public int ID { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Seconds of one production cycle before any bonus.
        /// </summary>
        public float BaseLoadingTime { get; set; }

        /// <summary>
        /// Gas of one cycle per room level before any bonus.
        /// </summary>
        public double BaseSellingPrice { get; set; }

        public double UpgradeStartingPrice { get; set; }

        public float PriceUpgradeIncreasingPerLevel { get; set; }
    }
}
