/*
 * Short text of a BigDouble: the mantissa rounded to `precision` decimals, shifted into its group
 * of three digits and followed by the group's PostFixShortcut. With precision 2 that is three
 * significant digits: 1234 gives "1.23K", 12345 "12.3K", 1500 "1.5K", 300 "300". Past az it
 * writes the mantissa and exponent: "1.5e93".
 */
using System;
using System.Globalization;

namespace VellaDor.Big
{
    public static class BigString
    {
        private const int LastSuffix = (int)PostFixShortcut.az;

        public static string ToString(BigDouble value, int precision)
        {
            if (value.exponent < 0)
                return Math.Round(BigDouble.ToDouble(value), precision).ToString("0.##########", CultureInfo.InvariantCulture);
            decimal mantissa = Math.Round((decimal)value.mantissa, precision);
            long exponent = value.exponent;
            // Rounding 9.996 up gives 10.00, which belongs to the next power of ten.
            if (Math.Abs(mantissa) >= 10)
            {
                mantissa /= 10;
                exponent++;
            }
            long group = exponent / 3;
            if (group > LastSuffix)
                return mantissa.ToString("0.##########", CultureInfo.InvariantCulture) + "e" + exponent;
            for (long i = group * 3; i < exponent; i++)
                mantissa *= 10;
            string text = mantissa.ToString("0.##########", CultureInfo.InvariantCulture);
            return group == 0 ? text : text + (PostFixShortcut)group;
        }
    }
}
