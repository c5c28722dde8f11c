/*
 * Player save data split into detail, bonus, vehicle, tap, other-information and settings parts.
 */
using VellaDor.Zombie.Model;

namespace VellaDor.Zombie
{
    public interface IPlayerData
    {
        PlayerDetail Detail { get; set; }
        GlobalBonus Bonus { get; set; }
        Vehicle Car { get; set; }
        TapBonus Tap { get; set; }
        PlayerOtherInformation OtherInfo { get; set; }
        PlayerSettingsConfig Settings { get; set; }
        /// <summary>
        /// Serializes to a plain string, unlike IRoomData.ToJson, which returns a JSONObject.
        /// </summary>
        string ToJson();
    }
}
