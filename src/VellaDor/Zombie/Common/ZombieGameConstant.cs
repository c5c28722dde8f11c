/*
 * Fixed numbers of the game's boosts and timers; times are in seconds unless the name says
 * otherwise. CoffeTimeProfitBonus alone changes: a coffee time sets it to 2 or 4 and puts it back
 * to DefaultCoffeeTimeProfiBonus when it ends.
 */
namespace VellaDor.Zombie.Common
{
    public static class ZombieGameConstant
    {
        public const float DefaultCoffeeTimeProfiBonus = 2f;

        /// <summary>
        /// Multiplier of the running coffee time: 2, or 4 for a super coffee time.
        /// </summary>
        public static float CoffeTimeProfitBonus = DefaultCoffeeTimeProfiBonus;

        /// <summary>
        /// How long a coffee time lasts.
        /// </summary>
        public const int CoffeeTimeSecond = 30;

        /// <summary>
        /// Wait after a coffee time before the next one is ready.
        /// </summary>
        public const int CoffeeTimeCountDown = 300;

        /// <summary>
        /// Profit multiplier while fog away (the yolo boost) runs.
        /// </summary>
        public const float FogAwayProfitBonus = 2f;

        /// <summary>
        /// Fog away length, the 40 minutes its finish animation shows; also its cap when time is
        /// added.
        /// </summary>
        public const int FogAwaySecond = 2400;

        public const int FogAwayOneHour = 3600;

        /// <summary>
        /// Wait between two moving ons: 24 h, as the preparation popup counts it after a pause.
        /// </summary>
        public const int MovingOnSecond = 86400;

        /// <summary>
        /// Time between two daily double offers, and the delay of the come-back notification.
        /// </summary>
        public const int DailyDoubleTime = 86400;

        /// <summary>
        /// Wait before the next lucky spin offer.
        /// </summary>
        public const int LuckySpinCountDown = 3600;

        /// <summary>
        /// How long the salesman's offer stays, counted down in seconds on its button.
        /// </summary>
        public const int SaleManOfferTime = 30;

        /// <summary>
        /// Spins counted at the start: the one free spin a new player has.
        /// </summary>
        public const int DefaultSpin = 1;

        /// <summary>
        /// How long friends added to rooms keep their bonus.
        /// </summary>
        public const int FacebookFriendsCountDownDays = 3;

        /// <summary>
        /// Time one video adds to the friend bonus.
        /// </summary>
        public const int FacebookExtendTimeHours = 2;

        /// <summary>
        /// An absence longer than this shows the flying zombie at once.
        /// </summary>
        public const int FlyZombieMinimumTimeAppearOnScreen = 60;

        /// <summary>
        /// A saved timer beyond this (30 days), longer than any boost, is taken as bad clock data.
        /// </summary>
        public const int CorruptionTime = 2592000;

        /// <summary>
        /// Store page the update popup opens: the maker's apps.
        /// </summary>
        public const string GooglePlayStoreLink = "market://search?q=pub:VellaDor";
    }
}
