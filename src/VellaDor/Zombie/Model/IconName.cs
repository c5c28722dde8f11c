/*
 * Central table of icon and button sprite names, with on/off pairs for toggles such as sync,
 * notifications, music and sound, and single names for currencies, rewards, boosts and health bar
 * states.
 */
namespace VellaDor.Zombie.Model
{
    public static class IconName
    {
        /// <summary>
        /// These are static fields, not const or readonly, so any code can reassign one at runtime
        /// and every later reader then sees the new name.
        /// </summary>
        public static string SyncOn = "btn_cloud_on";
        public static string SyncOff = "btn_cloud_off";
        public static string GameCenterOn = "btn_googleGameService_on";
        public static string GameCenterOff = "btn_googleGameService_off";
        public static string NotificationOff = "btn_notification_off";
        public static string NotificationOn = "btn_notification_on";
        public static string MusicOn = "btn_music_on";
        public static string MusicOff = "btn_music_off";
        public static string SoundFXOff = "btn_sound_off";
        public static string SoundFXOn = "btn_sound_on";
        public static string Awesome = "icon_awesome";
        /// <summary>
        /// OK and GreenTick hold the same name, so both resolve to one sprite; editing one literal
        /// does not change the other.
        /// </summary>
        public static string OK = "icon_okButton";
        public static string CarFull = "image_car_noWheel";
        public static string CarEmpty = "image_carEmpty_noWheel";
        public static string Gas = "icon_gas";
        public static string Diamond = "icon_diamond";
        public static string Survivor = "icon_worker";
        /// <summary>
        /// BlueBox and ToolBox likewise share one name.
        /// </summary>
        public static string BlueBox = "icon_toolbox";
        public static string Cancel = "icon_cancel";
        public static string Friend = "icon_friends";
        public static string LevelUp = "icon_levelUp";
        public static string LuckyWheel = "icon_luckyspinOffer";
        public static string RadioInActive = "icon_yolo";
        public static string RadioActive = "icon_yolo_active";
        public static string CoffeeTime = "icon_coffee";
        public static string CoffeeTimeFull = "icon_coffee_noSmoke";
        public static string FogAway = "icon_wind";
        public static string Facebook = "icon_facebook";
        public static string ToolBox = "icon_toolbox";
        /// <summary>
        /// The four health bar names differ only in their state number, 1 to 4; choosing one is
        /// left to the caller.
        /// </summary>
        public static string ZHeathBarState1 = "zombieHPbar_state1";
        public static string ZHeathBarState2 = "zombieHPbar_state2";
        public static string ZHeathBarState3 = "zombieHPbar_state3";
        public static string ZHeathBarState4 = "zombieHPbar_state4";
        public static string BuildFloorDone = "btn_buildfloor_ready";
        public static string Video = "icon_watchVideo";
        public static string GreenTick = "icon_okButton";
        public static string LevelRewardProfitFaster = "icon_roomReward_2xfaster";
        public static string LevelRewardTimeFaster = "icon_profitX";
    }
}
