/*
 * Collects the game's economy formulas and number formatting as static and extension methods. Room
 * revenue, tap production and upgrade prices multiply stored bonus factors and pass the result
 * through BigDouble.RoundSmall(200). The survivor, gas and distance formulas scale gas by
 * PowerOfTwelve. The formatting methods convert between plain numbers and suffixed strings using
 * PostFixShortcut, where index i stands for 10^(3i). Init must run once before
 * ConvertToWackyStringWithoutFloatPoint, which reads the name table Init fills.
 */
using UnityEngine;
using VellaDor.Big;
using System.Collections.Generic;
using System;

namespace VellaDor.Zombie
{
    public static class ZombieMath
    {
        /// <summary>
        /// Fixed 10^12 divisor that brings large gas totals into the range the survivor and
        /// minimum-gas formulas work in.
        /// </summary>
        public static BigDouble PowerOfTwelve = new BigDouble(Math.Pow(10, 12));

        /// <summary>
        /// Parses an enum member by name, case-insensitive by default. Enum.Parse throws on a name
        /// that matches no member.
        /// </summary>
        public static T ToEnum<T>(this string value, bool ignoreCase = true)
        {
            return (T)Enum.Parse(typeof(T), value, ignoreCase);
        }

        public static void Init()
        {
            // A new dictionary is created before filling, so calling Init again does not raise
            // duplicate-key errors from Add.
            WackyLetters = new Dictionary<int, string>();
            for (int i = 0; i <= 30; i++)
            {
                var postFixShortcut = (PostFixShortcut)i;
                string name = postFixShortcut.ToString();
                WackyLetters.Add(i, name);
            }
        }

        /// <summary>
        /// Inverts NumberOfSurvivorCanBeCollected. Because 2.777... is 1/0.36, this is the gas
        /// total at which that formula returns 10. Example: with no survivors yet and DistanceBonus
        /// 1, the ratio is 10/600 and the result is about 1.15e7.
        /// </summary>
        public static BigDouble MinimumGas(IPlayerData playerData)
        {
            BigDouble ratio = new BigDouble((playerData.OtherInfo.TotalSurvivorSinceGameStarted + 10d) / (600.0f * playerData.Car.DistanceBonus));
            return PowerOfTwelve * ratio.Pow(2.7777777777777777d);
        }

        /// <summary>
        /// Takes the suffix from the last digit, except that a tens digit of 1 always gives "th": 1
        /// gives "1st", 11 gives "11th", 112 gives "112th" and 23 gives "23rd".
        /// </summary>
        public static string ConvertNumberToOrdinalIndicator(this int number)
        {
            string s = number.ToString();
            char lastChar = s[s.Length - 1];

            if (s.Length >= 2 && s[s.Length - 2] == '1')
                return s + "th";

            switch (lastChar)
            {
                case '1':
                    return s + "st";
                case '2':
                    return s + "nd";
                case '3':
                    return s + "rd";
                default:
                    return s + "th";
            }
        }

        /// <summary>
        /// Computes level^1.5 × log base 100 of level × xValue, minus kills, rounded. Level 100
        /// with the default 50 gives 1000 × 1 × 50 = 50000 before kills. Level 1 gives 0 before
        /// kills, because its log is 0.
        /// </summary>
        public static int NextLevelExp(int level, int numberOfKilledZoombie, int xValue = 50)
        {
            return (int)Mathf.Round(Mathf.Pow(level, 1.5f) * Mathf.Log(level, 100) * xValue - numberOfKilledZoombie);
        }

        /// <summary>
        /// Multiplies the general profit bonus by time. The tap bonus is scaled only while it is at
        /// least 1, and a shrinking factor (time below 1) leaves a tap bonus of exactly 1
        /// unchanged.
        /// </summary>
        public static void IncreaseAllProfit(float time, IPlayerData playerData)
        {
            playerData.Bonus.ProfitBonus *= time;
            if (playerData.Tap.ProfitBonus >= 1f)
            {
                if (time < 1f && Mathf.Approximately(playerData.Tap.ProfitBonus, 1f))
                    return;
                playerData.Tap.ProfitBonus *= time;
            }
        }

        /// <summary>
        /// Raises the price by 10% and rounds to a whole number: 100 becomes 110.
        /// </summary>
        public static double NextSpecialBoxPrice(double currentPrice)
        {
            return Math.Round(currentPrice * 1.1f);
        }

        /// <summary>
        /// Multiplies by ten: 5 becomes 50.
        /// </summary>
        public static double NextOneBoxGasPrice(double currentPrice)
        {
            return currentPrice * 10.0d;
        }

        public static BigDouble TotalSurvivorProfitBonus(IPlayerData playerData)
        {
            // Multiplies the survivor count by the per-survivor bonus. The float bonus passes
            // through double to reach BigDouble.
            return playerData.Detail.Survivor * (BigDouble)playerData.Bonus.SurvivorProfitBonus;
        }

        public static void ReCalculatedAllRoomRevenue(RoomViewModelCollection roomViewModelCollection, IPlayerData playerData)
        {
            // RoomRevenue is stored on each model, locked or not, so it has to be recomputed here
            // whenever a bonus it reads changes.
            for (int i = 0, n = roomViewModelCollection.Count; i < n; i++)
            {
                var rvm = roomViewModelCollection[i];
                rvm.model.RoomRevenue = RoomRevenue(rvm.model, playerData);
            }
        }

        /// <summary>
        /// Recalculates the room revenue. 
        /// </summary>
        /// <param name="roomData">Room data.</param>
        /// <param name="playerData">Player data.</param>
        public static void ReCalculatedRoomRevenue(IRoomData roomData, IPlayerData playerData)
        {
            roomData.RoomRevenue = RoomRevenue(roomData, playerData);
        }

        /// <summary>
        /// Calculate the highest production bonus among the unlocked room. Of which it is used to locate the minigame position in deciding which room to show the minigame. 
        /// </summary>
        /// <returns>The highest production bonus.</returns>
        /// <param name="roomViewModelCollection">Room view model collection.</param>
        /// <param name="playerData">Player Data</param>
        public static BigDouble HeighestTapProductionBonus(RoomViewModelCollection roomViewModelCollection, IPlayerData playerData)
        {
            // Seeds with the first room without checking its unlock state, so the collection must
            // not be empty. Later locked rooms are skipped.
            BigDouble finalValue = PerTapProductionBonus(roomViewModelCollection[0].model, playerData); // First revenu data
            for (int i = 1, n = roomViewModelCollection.Count; i < n; ++i) // From the second one, because I take the first
            {
                var rvm = roomViewModelCollection[i];
                if (!rvm.model.IsUnlocked)
                    continue;
                BigDouble tapProductionBonus = PerTapProductionBonus(rvm.model, playerData);
                if (finalValue < tapProductionBonus)
                {
                    finalValue = tapProductionBonus;
                }
            }

            return finalValue;
        }

        ///<summary> 
        /// Production Bonus represent all the contribution from different factor. <c>roomData.PerSecondProduction</c> on the other hand relate only with game state. 
        ///</summary>
        /// <returns>Production Bonus</returns>
        /// <param name="roomData">Room data.</param>
        /// <param name="playerData">Player Data</param>
        public static BigDouble PerTapProductionBonus(IRoomData roomData, IPlayerData playerData)
        {                                        /* Tap bonus */                                             /* booster bonus*/        /* room grade bonus */     /* level bonus */                                                        /* profit */                            /* id, the bigger id the lower production */
            // Multiplies tap bonus, (1 + survivor bonus), room bonus, level and sqrt(base price /
            // base loading time), then divides by the room ID. Example: with tap and room bonus 1,
            // survivor bonus 0, level 10, price 100, loading time 4 and ID 2, the result is 10 × 5
            // / 2 = 25.
            return (new BigDouble(playerData.Tap.ProfitBonus) * (new BigDouble(1) + playerData.Bonus.TotalSurivorProfitBonus) * new BigDouble(roomData.ProfitBonus) * new BigDouble(roomData.Level) * new BigDouble(Math.Sqrt(roomData.Info.BaseSellingPrice / roomData.Info.BaseLoadingTime)) / new BigDouble(roomData.Info.ID)).RoundSmall(200);
        }

        /// <summary>
        /// Room Next Level upgrade price.
        /// If <c>roomData.LevelUpPriceReducePermanent</c> is used, any more update won't reduce more price on top of this. However <c>roomData.LevelUpPriceReduceTemp</c> will give the additional bonus on top of permanent. 
        /// </summary>
        /// <param name="roomData">Room data.</param>
        public static BigDouble RoomNextLevelUpgradePrice(IRoomData roomData)
        {
            // The four multipliers act on the starting price, so values below 1 make every level
            // cheaper. Example: starting price 100, all multipliers 1, growth 1.07 and current
            // level 9 give 100 × 1.07^10 ≈ 196.7.
            return RoomNextLevelUpgradePrice((roomData.Info.UpgradeStartingPrice * roomData.LevelUpPriceReduceTemp * roomData.LevelUpPriceReducePermanent * roomData.LevelUpPriceUpgradeBonus), roomData.Info.PriceUpgradeIncreasingPerLevel, roomData.Level + 1);
        }

        private static BigDouble RoomNextLevelUpgradePrice(double startingPrice, float priceUpgradeInscreasingPerLevel, int level)
        {
            return (new BigDouble(startingPrice) * new BigDouble(Math.Pow(priceUpgradeInscreasingPerLevel, level))).RoundSmall(200);
        }

        /// <summary>
        /// Inventory revenue call internal instead of using property to avoid compile order error.
        /// </summary>
        /// <param name="roomData">Room data.</param>
        /// <param name="playerData">Player data.</param>
        public static BigDouble RoomRevenue(IRoomData roomData, IPlayerData playerData)
        {
            // Each Facebook friend adds ProfitBonusPerFBFriend to a base of 1: 3 friends at 0.1
            // give 1.3, and no friends give exactly 1.
            float fbFriendBonus = roomData.FacebookFriendNumber > 0 ? (playerData.Bonus.ProfitBonusPerFBFriend * roomData.FacebookFriendNumber) + 1 : 1;
            // Grows by 2 per purchase rather than doubling: 0 gives 1, 1 gives 2, 2 gives 4 and 3
            // gives 6.
            int doubleProfitBonus = roomData.DoubleProfitUpgradeTime < 1 ? 1 : (roomData.DoubleProfitUpgradeTime * 2); // +100% on top.
            // The int and float multipliers are combined before becoming a BigDouble. The product
            // is then scaled by (1 + survivor bonus), and the private overload multiplies in level
            // × base selling price.
            return RoomRevenue(roomData.Level, roomData.Info.BaseSellingPrice, new BigDouble(doubleProfitBonus * playerData.Bonus.PermamentProfitBonus * playerData.Bonus.ProfitBonus * roomData.ProfitBonus * fbFriendBonus) * (playerData.Bonus.TotalSurivorProfitBonus + new BigDouble(1)));
        }

        /// <summary>
        /// Gets the total loading time of the room after factor in level, bonus and booster. (1-x)
        /// Note that 0 &lt;= x &lt; 1. As x get smaller, the faster room will become.
        /// It is mainly used for display and minigame. For real time gameplay It is better to use EachRoomTick.
        /// </summary>
        /// <returns>The room loading time.</returns>
        /// <param name="roomData">Room data.</param>
        /// <param name="playerData">Player data.</param>
        public static float TotalRoomLoadingTime(IRoomData roomData, IPlayerData playerData)
        {
            // Multiplies the base time by both bonus factors: a base of 4 s, room bonus 0.5 and
            // player bonus 0.8 give 1.6 s.
            return (roomData.LoadingTimeBonus * roomData.Info.BaseLoadingTime * playerData.Bonus.LoadingTimeBonus);
        }

        private static BigDouble RoomRevenue(int level, double sellingPrice, BigDouble bonus)
        {
            // Forms level × selling price as a double before the BigDouble bonus is applied.
            return (new BigDouble(level * sellingPrice) * bonus).RoundSmall(200);
        }

        public static BigDouble OLD_NumberOfSurvivorCanBeCollected(IPlayerData playerModel)
        {
            // Adds distance bonus × gas / (3 × 10^12), kills over (level × 10) and unlocked rooms
            // to the fourth power over 12, then subtracts the survivors recorded at the last
            // restart.
            BigDouble survivors = (new BigDouble(playerModel.Car.DistanceBonus) * (playerModel.Detail.TotalGasSinceLastTimeReset / (new BigDouble(3) * PowerOfTwelve))) + new BigDouble(playerModel.OtherInfo.LifeTimeZombiesKilled / (playerModel.Detail.Level * 10d) + (Math.Pow(playerModel.Detail.TotalRoomIDUnlocked, 4f) / 12f)) - playerModel.Detail.PreviousSurvivorFromLastTimeRestart;
            // Only the sum above is clamped at zero. Then 36 per finished move-on is added, so the
            // result is never below 36 × LifeTimeMovingOnFinished.
            return ((survivors < new BigDouble(0) ? new BigDouble(0) : survivors) + new BigDouble((playerModel.OtherInfo.LifeTimeMovingOnFinished * 36))).RoundSmall(200);
        }

        public static BigDouble NumberOfSurvivorCanBeCollected(IPlayerData playerModel)
        {
            // Gas is scaled by 10^12 and raised to 0.36, so growth slows sharply: 1e12 gas gives a
            // factor of 1, and 1e15 gives about 12.
            BigDouble gasFactor = (playerModel.Detail.TotalGasSinceLastTimeReset / PowerOfTwelve).Pow(0.36d);
            BigDouble output = BigDouble.create(0, 0);
            try
            {
                // Computes 600 × DistanceBonus × factor, minus everyone collected since the game
                // started. With 1e12 gas and DistanceBonus 1, that is 600 minus the total.
                output = (new BigDouble(600f * playerModel.Car.DistanceBonus) * (gasFactor)) - new BigDouble(playerModel.OtherInfo.TotalSurvivorSinceGameStarted);
            }
            catch (Exception)
            {
                // If building or subtracting the total throws, the amount is computed without the
                // subtraction.
                output = (new BigDouble(600f * playerModel.Car.DistanceBonus) * gasFactor);
            }
            // Negative results become zero, and only positive results are rounded.
            return (output < new BigDouble(0)) ? new BigDouble(0) : output.RoundSmall(200);
        }

        public static BigDouble NumberOfSurvivorCanBeCollected(float carUpgradePercentage, BigDouble gas, int numberOfKilledZombie, int level, BigDouble lastSurvivor, int totalRoomUnlocked, int restartTimes, int xValue = 118, int yValue = 14, int zValue = 10)
        {
            // Kills over (level × zValue) uses integer division, so 25 kills at level 1 add 2, not
            // 2.5. Rooms add totalRoomUnlocked^4 / 12, so 3 rooms add 6.75. Each restart adds 4.
            BigDouble survivors = new BigDouble(carUpgradePercentage) * (gas / PowerOfTwelve) +
                new BigDouble(numberOfKilledZombie / (level * zValue)) +
                new BigDouble(Math.Pow(totalRoomUnlocked, 4) / 12) - lastSurvivor +
                new BigDouble(restartTimes * 4);
            // Any result below one survivor is reported as zero.
            if (survivors < new BigDouble(1))
            {
                return new BigDouble(0);
            }

            return survivors.RoundSmall(200);
        }

        public static BigDouble CarTravelDistance(float carUpgradePercentage, BigDouble gas)
        {
            // Divides gas by 10^(12 × 0.125) = 10^1.5 ≈ 31.6, takes the square root and scales by
            // the upgrade percentage: gas 3162 with percentage 1 gives about 10.
            return (new BigDouble(carUpgradePercentage) * ((gas / new BigDouble(Math.Pow(10, 12 * 0.1250f))).Pow(0.5f))).RoundSmall(200);
        }

        /// <summary>
        /// Note: This function is created for help on debugging, please don't use for game logic
        /// </summary>
        /// <returns>The double to short double.</returns>
        /// <param name="value">Value.</param>
        public static ShortDouble DoubleToShortDouble(double value)
        {
            // From 1e6 upward, "g6" switches to exponent form with a lowercase e: 12345678 becomes
            // "1.23457e+07".
            string s = value.ToString("g6");
            ShortDouble shortDouble = new ShortDouble();
            string[] split = s.Split(new char[] { 'e' });
            if (split.Length > 1)
            {
                // Drops the exponent sign and parses the digits: "+07" gives 7.
                int exponent = int.Parse((split[1]).Substring(1, split[1].Length - 1));

                // The exponent splits into a suffix index (7 / 3 = 2) and leftover digits (7 % 3 =
                // 1), so the prefix becomes 1.23457 × 10 = 12.3457.
                int suffixIndex = exponent / 3;
                int leftoverDigits = exponent % 3;

                shortDouble.prefixValue = float.Parse(split[0]) * Mathf.Pow(10, leftoverDigits);
                shortDouble.postfixValue = ((PostFixShortcut)suffixIndex).ToString();
            }
            else
            {
                var decimalValue = split[0].Split(new char[] { '.' });
                // Without an exponent, four or more integer digits mean thousands: 12345 becomes
                // 12.345 with K. Shorter values get no suffix.
                if (decimalValue[0].Length >= 4)
                {
                    shortDouble.postfixValue = PostFixShortcut.K.ToString();
                    shortDouble.prefixValue = (float)value / 1000f;
                }
                else
                {
                    shortDouble.postfixValue = string.Empty;
                    shortDouble.prefixValue = (float)value;
                }
            }
            return shortDouble;
        }

        /// <summary>
        /// Filled by Init. Maps a power-of-1000 index to its suffix text.
        /// </summary>
        private static Dictionary<int, string> WackyLetters { get; set; }

        public static double StringToDouble(string value)
        {
            if (value.Length > 1)//Calculate
            {
                if (!char.IsNumber(value[value.Length - 1]))
                {
                    if (!char.IsNumber(value[value.Length - 2]))
                    {
                        // For an enum, GetHashCode gives the member's underlying integer value,
                        // which serves as the power-of-1000 index here.
                        int suffixIndex = value.Substring(value.Length - 2, 2).ToEnum<PostFixShortcut>().GetHashCode();
                        return Convert.ToDouble(value.Substring(0, value.Length - 2)) * Math.Pow(10, 3 * suffixIndex);
                    }
                    else
                    {
                        int suffixIndex = value[value.Length - 1].ToString().ToEnum<PostFixShortcut>().GetHashCode();
                        return Convert.ToDouble(value.Substring(0, value.Length - 1)) * Math.Pow(10, 3 * suffixIndex);
                    }
                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }
            else
            {
                return Convert.ToDouble(value);
            }
        }


        public static BigDouble GasPerSecond(this RoomViewModelCollection roomModel)
        {
            // Sums RoomRevenuePerSecond over unlocked rooms only, so an empty collection gives 0.
            var sum = new BigDouble(0);
            for (int i = 0; i < roomModel.Count; i++)
            {
                if (roomModel[i].model.IsUnlocked)
                {
                    sum += roomModel[i].model.RoomRevenuePerSecond;
                }
            }
            return sum;
        }

        public static BigDouble DuplicatedBluePrintPartGasBonus(this RoomViewModelCollection roomModel)
        {
            var gps = GasPerSecond(roomModel);
            // The bonus is one and a half times the current gas per second.
            return (gps * new BigDouble(1.5f)).RoundSmall(200);
        }

        public static string ConvertToWackyString(this float realValue)
        {
            // Both overloads widen the value to BigDouble and use the default precision of 2.
            return ConvertToWackyString((BigDouble)realValue);
        }

        public static string ConvertToWackyString(this int value)
        {
            return ConvertToWackyString((BigDouble)value);
        }

        public static string TimeSpanToString(this TimeSpan time)
        {
            // Joins every non-zero unit and skips zero ones: 1 day, 0 hours, 5 minutes and 3
            // seconds give "1D 5M 3SEC". A zero span gives an empty string.
            return (time.Days > 0 ? time.Days + "D " :  string.Empty) + (time.Hours > 0 ? time.Hours + "H " :  string.Empty) + (time.Minutes > 0 ? time.Minutes + "M " :  string.Empty) + (time.Seconds > 0 ? time.Seconds + "SEC" :  string.Empty);
        }

        /// <summary>
        /// Convert TimeSpan to String showing the highest time unit. For example 1H2M will show only 1H. If nothing then return empty string. 
        /// </summary>
        /// <returns>The time.</returns>
        /// <param name="time">Time.</param>
        public static string ShortTime(this TimeSpan time)
        {
            // Stops at the first non-zero of days, hours, minutes and seconds: 1:02:30 gives "1H",
            // and 45 seconds gives "45S".
            if (time.Days > 0) return time.Days + "D";
            if (time.Hours > 0) return time.Hours + "H";
            if (time.Minutes > 0) return time.Minutes + "M";
            if (time.Seconds > 0) return time.Seconds + "S";
            return string.Empty;
        }

        /// <summary>
        /// Convert double to string with wacky unit. No floating point.
        /// </summary>
        /// <returns>The wacky string without floating point.</returns>
        /// <param name="realValue">Real value.</param>
        public static string ConvertToWackyStringWithoutFloatPoint(this double realValue)
        {
            if (realValue >= 1000)
            {
                // Rounds and writes all digits, and the digit count picks the suffix rank: 1234567
                // has 7 digits, so the rank is (7 − 1) / 3 = 2.
                string zeroIncludedString = Math.Round(realValue).ToString("#");
                int digitCount = zeroIncludedString.Length;
                int wackyRank = (digitCount - 1) / 3;
                // Reads the table that Init fills, so Init must have run first.
                string wackyLetter = WackyLetters[wackyRank];
                int leadingDigitCount = 0;
                char[] newValue = new char[6];
                // Copies the leading digits left after removing 3 per rank (7 − 6 = 1 here), then
                // appends the suffix letters into the 6-character buffer.
                for (int i = 0; i < digitCount - wackyRank * 3; i++)
                {
                    leadingDigitCount++;
                    newValue[i] = zeroIncludedString[i];
                }

                for (int i = 0; i < wackyLetter.Length; i++)
                {
                    newValue[i + leadingDigitCount] = wackyLetter[i];
                }
                return new string(newValue, 0, leadingDigitCount + wackyLetter.Length);
            }
            else
            {
                // Below 1000, three significant digits are kept: 12.345 gives "12.3".
                return realValue.ToString("G3");
            }
        }

        /// <summary>
        /// Convert <c>BigDouble</c> to string with wacky unit.
        /// </summary>
        /// <returns>The wacky string.</returns>
        /// <param name="bigNumber">Big number.</param>
        /// <param name="precision">Precision.</param>
        public static string ConvertToWackyString(this BigDouble bigNumber, int precision = 2)
        {
            // For exponents above 3, subtracts BigDouble.create(5, exponent − 3) before
            // formatting. If that lowers the exponent, the original number is used instead.
            BigDouble finalValue = (bigNumber.exponent <= 3) ? bigNumber : bigNumber - BigDouble.create(5, (bigNumber.exponent - 3));
            finalValue = (finalValue.exponent < bigNumber.exponent) ? bigNumber : finalValue;
            precision = (finalValue.exponent < bigNumber.exponent && (int)bigNumber.exponent % 3 != 0) ? precision - 1 : precision;
            return VellaDor.Big.BigString.ToString(finalValue, precision);
        }
    }
}
