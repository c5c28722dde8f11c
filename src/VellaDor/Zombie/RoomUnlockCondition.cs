using System;
using VellaDor.Big;
using Newtonsoft.Json;

namespace VellaDor.Zombie
{
    /// <summary>
    /// What building a room costs, read from Data/RoomUnlockCondition in the order of Data/RoomInfo.
    /// </summary>
    [Serializable]
    public class RoomUnlockCondition
    {
        /// <summary>
        /// Gas price.
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// Price as a big number; set from Price after loading.
        /// </summary>
        [JsonIgnore]
        public BigDouble BigPrice { get; set; }

        /// <summary>
        /// Blueprint parts needed before building; 0 for rooms built with gas alone.
        /// </summary>
        public int BlueprintNumber { get; set; }
    }
}
