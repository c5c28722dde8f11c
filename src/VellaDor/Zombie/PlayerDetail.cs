/*
 * Per-player progress record: currencies, level, unlocked rooms, bought items, timers and
 * counters, with currency amounts in BigDouble and timestamps as longs. The constructor sets
 * starting values, and TotalRoomIDUnlocked derives a count from the unlocked room list. ToString
 * serializes the whole object with Newtonsoft, while ToJson builds a JSONObject of a chosen subset
 * with BigDouble values written as strings.
 */
namespace VellaDor.Zombie
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using VellaDor.Zombie.Common;
    using VellaDor.Big;
    using Newtonsoft.Json;

    [Serializable]
    public class PlayerDetail
    {
        
        public BigDouble PreviousSurvivorFromLastTimeRestart = new BigDouble(0);


        /// <summary>
        /// Initialized inline, so a new instance has an empty list that TotalRoomIDUnlocked can
        /// count.
        /// </summary>
        public List<int> RoomIDUlockedCollection = new List<int>();

        public string Provider;

        public BigDouble Diamond;
        
        public BigDouble Gas;

        public BigDouble Survivor;

        public BigDouble PreviousSurvivor;

        public int Level;

        public int NoOfTap;

        public int LuckySpinRemain;         // LUCKY DRAW - "1 Free lucky spin"

        public int LuckSpineCummutative;

        public long LastTimeUsedFogAway;

        public long LastTimeUsedMovingOn;

        public long LastTimeUsedLuckySpinOffer;

        public int LuckySpinOfferTimeRemain;

        public int MakingCoffeeTimeCountDown;

        public int SaleManOfferTime;

        public long FirstTimeFacebookFriendsActivated;

		public int NextLevelExp;

		public int Toolbox;

		public BigDouble TotalGasSinceLastTimeReset;

		public BigDouble SessionGasEarning;

		public BigDouble TotalLifeTimeGas;


		/// <summary>
		/// number of production per second for account
		/// </summary>
		public BigDouble GasPerSecond;

		public bool IsMovingOnUnlocked;

		public List<int> BoughtItemIDCollection;

		public int TotalRoomUnderTenUnlocked;

		public float PauseTime;

		private Dictionary<string, string> data;

		/// <summary>
		/// Starts the player at level 1 with zero currencies, one lucky spin and
		/// ZombieGameConstant.DefaultSpin as the cumulative spin value; Provider starts as "_ID_".
		/// NextLevelExp, PauseTime, SaleManOfferTime and the long timestamps keep their zero
		/// defaults.
		/// </summary>
		public PlayerDetail()
		{
			PreviousSurvivorFromLastTimeRestart = new BigDouble(0);
			LuckSpineCummutative = ZombieGameConstant.DefaultSpin;
			LuckySpinRemain = 1;
			GasPerSecond = 0;
			IsMovingOnUnlocked = false;
			Level = 1;
			NoOfTap = 0;
			LuckySpinOfferTimeRemain = 0;
			Gas = new BigDouble(0);
			Diamond = new BigDouble(0);
			Survivor = new BigDouble(0);
			TotalGasSinceLastTimeReset = new BigDouble(0);
			TotalLifeTimeGas = new BigDouble(0);
			SessionGasEarning = new BigDouble(0);
			Toolbox = 0;
			MakingCoffeeTimeCountDown = 0;
			Provider = "_ID_";
			BoughtItemIDCollection = new List<int>();
			TotalRoomUnderTenUnlocked = 0;
		}

        /// <summary>
        /// number of room IDS Unlocked
        /// </summary>
        /// <value>The number of room IDS unlocked.</value>
		public int TotalRoomIDUnlocked
		{
			// Computed on each read from RoomIDUlockedCollection, so it always matches the list;
			// TotalRoomUnderTenUnlocked is a separately stored counter that the list does not
			// update.
			get{
								
				return RoomIDUlockedCollection.Count;
			}
		}

        public override string ToString ()
        {
            // Newtonsoft serializes public fields and public properties, including the read-only
            // TotalRoomIDUnlocked, but not the private data dictionary.
            return JsonConvert.SerializeObject (this);
        }

		/// <summary>
		/// Writes a chosen subset: Provider, PreviousSurvivor, NextLevelExp, GasPerSecond and
		/// PauseTime are left out. BigDouble values are written as their ToString text, the rest as
		/// JSON numbers or booleans.
		/// </summary>
		public JSONObject ToJson()
		{
			JSONObject jsonObject = new JSONObject();
			jsonObject.AddField ("PreviousSurvivorFromLastTimeRestart", this.PreviousSurvivorFromLastTimeRestart.ToString());
			jsonObject.AddField ("LuckySpinRemain", this.LuckySpinRemain);
			jsonObject.AddField ("IsMovingOnUnlocked", this.IsMovingOnUnlocked);
			jsonObject.AddField ("Level", this.Level);
			jsonObject.AddField ("Gas", this.Gas.ToString());
			jsonObject.AddField ("Diamond", this.Diamond.ToString());
			jsonObject.AddField ("Survivor", this.Survivor.ToString());
			jsonObject.AddField ("TotalGasSinceLastTimeReset", this.TotalGasSinceLastTimeReset.ToString());
			jsonObject.AddField ("TotalLifeTimeGas", this.TotalLifeTimeGas.ToString());
			jsonObject.AddField ("Toolbox", this.Toolbox);
			jsonObject.AddField ("TotalRoomUnderTenUnlocked", this.TotalRoomUnderTenUnlocked);
			jsonObject.AddField ("NoOfTap", this.NoOfTap);
			jsonObject.AddField ("LuckSpineCummutative", this.LuckSpineCummutative);
			jsonObject.AddField ("LastTimeUsedFogAway", this.LastTimeUsedFogAway);
			jsonObject.AddField ("LastTimeUsedMovingOn", this.LastTimeUsedMovingOn);
			jsonObject.AddField ("LastTimeUsedLuckySpinOffer", this.LastTimeUsedLuckySpinOffer);
			jsonObject.AddField ("LuckySpinOfferTimeRemain", this.LuckySpinOfferTimeRemain);
			jsonObject.AddField ("MakingCoffeeTimeCountDown", this.MakingCoffeeTimeCountDown);
			jsonObject.AddField ("SaleManOfferTime", this.SaleManOfferTime);
			jsonObject.AddField ("FirstTimeFacebookFriendsActivated", this.FirstTimeFacebookFriendsActivated);
            JSONObject boughtcollections = new JSONObject ();
			// Copies each bought item ID in list order into a separate JSONObject built with Add,
			// which becomes the BoughtItemIDCollection field; unlocked room IDs below follow the
			// same pattern.
			for(var i = 0; i < this.BoughtItemIDCollection.Count; i++)
			{
                boughtcollections.Add (this.BoughtItemIDCollection [i]);
			}
			jsonObject.AddField ("BoughtItemIDCollection", boughtcollections);

            JSONObject roomIDscollections = new JSONObject ();
			for(var i = 0; i < this.RoomIDUlockedCollection.Count; i++)
			{
                roomIDscollections.Add (this.RoomIDUlockedCollection [i]);
			}
			jsonObject.AddField ("RoomIDUlockedCollection", roomIDscollections);
			jsonObject.AddField ("SessionGasEarning", this.SessionGasEarning.ToString());

			return jsonObject;
		}




    }
}
