/*
 * Serializable tap bonus progress: a level, a profit bonus and a lifetime tap count, all starting
 * at zero and written to JSON by ToJson.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace VellaDor.Zombie
{
    [System.Serializable]
    public class TapBonus 
    {
        
        public int Level;   

        public float ProfitBonus;

        public int TotalTapSinceGameStart;


		private Dictionary<string,string> data;
        public TapBonus()
        {
            Level = 0;
            ProfitBonus = 0;
            TotalTapSinceGameStart  = 0;
        }
        /// <summary>
        /// Writes the three public fields by name; the private data dictionary is not included.
        /// </summary>
        public JSONObject ToJson()
        {
			var jsonObject = new JSONObject ();
			jsonObject.AddField ("Level", this.Level);
			jsonObject.AddField ("ProfitBonus", this.ProfitBonus);
			jsonObject.AddField ("TotalTapSinceGameStart", this.TotalTapSinceGameStart);
			return jsonObject;
        }
    }
}
