using System;

namespace VellaDor.Zombie
{
    /// <summary>
    /// The player's car: its level and the distance bonus that scales the survivors gathered.
    /// </summary>
    [Serializable]
    public class Vehicle
    {
        public float DistanceBonus;

        public int Level;

        public Vehicle()
        {
            DistanceBonus = 1f;
            Level = 1;
        }

        /// <summary>
        /// Keys follow the server's Car record, DisatanceBonus included.
        /// </summary>
        public JSONObject ToJson()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.AddField("DisatanceBonus", DistanceBonus);
            jsonObject.AddField("Level", Level);
            return jsonObject;
        }
    }
}
