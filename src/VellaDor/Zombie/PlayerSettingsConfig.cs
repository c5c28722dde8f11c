using System;

namespace VellaDor.Zombie
{
    /// <summary>
    /// The player's switches for music, sound effects and notifications; all on at first.
    /// </summary>
    [Serializable]
    public class PlayerSettingsConfig
    {
        public bool isMusic = true;

        public bool isSoundFX = true;

        public bool isNotification = true;
    }
}
