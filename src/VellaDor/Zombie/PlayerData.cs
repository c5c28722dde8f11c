/*
 * Aggregate of one player's state: detail, global bonus, vehicle, tap bonus, other information and
 * settings, each exposed as a settable property that starts null.
 */
using System;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using strange.extensions.context.impl;

namespace VellaDor.Zombie
{
    [Serializable]
    public class PlayerData: IPlayerData
    {
       public PlayerData ()
       {   
           // Registers the instance with ServiceLocator as IPlayerData during construction, before
           // any property is assigned, so a lookup at that point sees null parts.
           ServiceLocator.Set<IPlayerData>(this);
        }

        public PlayerDetail Detail
        {
            get;
            set;
        }

        public GlobalBonus Bonus
        {
            get;
            set;
        }

        public Vehicle Car
        {
            get;
            set;
        }

        public TapBonus Tap
        {
            get;
            set;
        }

        public PlayerOtherInformation OtherInfo
        {
            get;
            set;
        }

        public PlayerSettingsConfig Settings
        {
            get;
            set;
        }
        public string ToJson ()
        {
          return string.Empty;
        }
    }
}
