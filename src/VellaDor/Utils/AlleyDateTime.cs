/*
 * Time helpers that read the current time through UnbiasedTime.Instance. They keep one timestamp
 * in PlayerPrefs under the key CurrentTime, stored as the string form of DateTime.ToBinary.
 */
using System;
using UnityEngine;

namespace VellaDor.Utils
{
    public class AlleyDateTime
    {
        public DateTime CurrentTime;

        public TimeSpan LastTimeRemain;

        public AlleyDateTime()
        {
        }
        public DateTime Now()
        {
            return UnbiasedTime.Instance.Now();
        }
        public void SetLastTimeRemain()
        {
            // Positive while CurrentTime lies ahead of now, negative once it has passed.
            LastTimeRemain = CurrentTime - Now();
        }

        public static long NowTicks()
        {
            return UnbiasedTime.Instance.Now().Ticks;
        }

        public static DateTime NowTime()
        {
            return UnbiasedTime.Instance.Now();
        }

        public static DateTime ReadTimestamp(DateTime defaultValue)
        {
            long ticks = System.Convert.ToInt64(PlayerPrefs.GetString("CurrentTime", "0"));
            // The default string "0" parses to 0, so a missing key returns defaultValue; a
            // non-numeric stored string makes Convert.ToInt64 throw.
            if (ticks == 0) return defaultValue;
            return DateTime.FromBinary(ticks);
        }

        public static void WriteTimestamp(DateTime time)
        {
            PlayerPrefs.SetString("CurrentTime", time.ToBinary().ToString());
        }

        public static double GetLastSeconds(long lastTimeTicks)
        {
            // Elapsed seconds since lastTimeTicks, e.g. a value taken 100,000,000 ticks earlier
            // gives 10.0.
            return new TimeSpan(UnbiasedTime.Instance.Now().Ticks - lastTimeTicks).TotalSeconds;
        }
    }
}
