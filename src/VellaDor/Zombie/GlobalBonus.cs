/*
 * Player-wide bonus state, mostly multipliers, flags and countdowns, kept in public fields of a
 * Serializable class. The constructor sets neutral starting values, with the profit and loading
 * multipliers at 1.0 and the per-survivor and per-friend rates at 0.02. ToJson writes a flat JSON
 * object of these values. SetToDefaultValueAfterMovingOn restores the per-run values and leaves
 * the permanent and timed ones in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using VellaDor.Zombie.Common;
using VellaDor.Big;

namespace VellaDor.Zombie
{
    [System.Serializable]
    public class GlobalBonus
    {

        public float PermamentProfitBonus;

        public float ProfitBonus;

        public BigDouble TotalSurivorProfitBonus; 

		public float LoadingTimeBonus;

		public float SurvivorProfitBonus;

        public bool IsApplyFogAway;

        public bool IsCoffeeTimeActivated;

        public bool IsFacebookFriendsActivated;

        public int CoffeeTimeCountDownRemain;

		public BigDouble CoffeeTimeGasProduced;

        public int FogAwayTimeRemain;

        public float ProfitBonusPerFBFriend;

        public long FacebookTimeRemain;

        public bool IsSuperCoffeeTimeAvailable;


        private Dictionary<string, string> data;
		/// <summary>
		/// CoffeeTimeCountDownRemain is not assigned here and keeps the int default of 0; the
		/// BigDouble fields are left unassigned as well.
		/// </summary>
		public GlobalBonus ()
		{
            PermamentProfitBonus = 1.0f;
            ProfitBonus = 1.0f;

            LoadingTimeBonus = 1.0f;

            SurvivorProfitBonus = 0.02f;

            ProfitBonusPerFBFriend = 0.02f;

            IsApplyFogAway = false;

            FogAwayTimeRemain = 0;

            FacebookTimeRemain = 0;

            IsCoffeeTimeActivated = false;

            IsFacebookFriendsActivated = false;

            IsSuperCoffeeTimeAvailable = false;

		}

        /// <summary>
        /// Writes twelve fields by name; TotalSurivorProfitBonus and CoffeeTimeGasProduced are not
        /// included.
        /// </summary>
        public JSONObject ToJson()
		{
			JSONObject jsonObject = new JSONObject();
            jsonObject.AddField ("PermamentProfitBonus", PermamentProfitBonus);
            jsonObject.AddField ("ProfitBonus", ProfitBonus);
            jsonObject.AddField ("LoadingTimeBonus", LoadingTimeBonus);
            jsonObject.AddField ("SurvivorProfitBonus", SurvivorProfitBonus);
            jsonObject.AddField ("ProfitBonusPerFBFriend", ProfitBonusPerFBFriend);
            jsonObject.AddField ("IsApplyFogAway", IsApplyFogAway);
            jsonObject.AddField ("FogAwayTimeRemain", FogAwayTimeRemain);
            jsonObject.AddField ("FacebookTimeRemain", FacebookTimeRemain);
            jsonObject.AddField ("IsCoffeeTimeActivated", IsCoffeeTimeActivated);
            jsonObject.AddField ("IsFacebookFriendsActivated", IsFacebookFriendsActivated);
            jsonObject.AddField ("IsSuperCoffeeTimeAvailable", IsSuperCoffeeTimeAvailable);
            jsonObject.AddField ("CoffeeTimeCountDownRemain", CoffeeTimeCountDownRemain);

			return jsonObject;
		}

        /// <summary>
        /// Turns coffee time off and leaves PermamentProfitBonus, the fog-away and Facebook timers
        /// and flags, CoffeeTimeCountDownRemain and IsSuperCoffeeTimeAvailable untouched.
        /// </summary>
        public void SetToDefaultValueAfterMovingOn()
        {
            SurvivorProfitBonus = 0.02f;

            ProfitBonusPerFBFriend = 0.02f;

            ProfitBonus = 1.0f;

            LoadingTimeBonus = 1.0f;

            IsCoffeeTimeActivated = false;

			// ProfitBonus was reset to 1.0 just above, so an active fog-away multiplies it once
			// rather than compounding onto the old value: with time left it ends as 1.0 times
			// ZombieGameConstant.FogAwayProfitBonus.
			if(FogAwayTimeRemain > 0)
			{
				ProfitBonus *= ZombieGameConstant.FogAwayProfitBonus;
            }
        }


	}
}
