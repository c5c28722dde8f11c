/*
 * Big number for gas, survivors and prices: mantissa × 10^exponent, with the mantissa in [1, 10)
 * (negative for negative numbers, 0 for zero), so values far past double's range keep their
 * leading digits. While both sides fit in a double the arithmetic runs in double, so whole
 * amounts stay whole; past that it works on mantissas and exponents. Only finite values are
 * taken: NaN or infinity throws. Serializable for the binary save; JSON writes both fields.
 */
using System;
using System.Globalization;

namespace VellaDor.Big
{
    [Serializable]
    public struct BigDouble : IComparable<BigDouble>, IEquatable<BigDouble>
    {
        /// <summary>
        /// Largest exponent whose sums and products still fit in a double.
        /// </summary>
        private const long DoubleRange = 150;

        public double mantissa;

        public long exponent;

        public BigDouble(double value)
        {
            this = create(value, 0);
        }

        /// <summary>
        /// Builds mantissa × 10^exponent and normalizes it: create(1234, 0) is 1.234 × 10^3.
        /// </summary>
        public static BigDouble create(double mantissa, long exponent)
        {
            if (double.IsNaN(mantissa) || double.IsInfinity(mantissa))
                throw new ArgumentOutOfRangeException("mantissa", "BigDouble takes finite values only");
            BigDouble result;
            if (mantissa == 0)
            {
                result.mantissa = 0;
                result.exponent = 0;
                return result;
            }
            long shift = (long)Math.Floor(Math.Log10(Math.Abs(mantissa)));
            double m = mantissa / Math.Pow(10, shift);
            if (Math.Abs(m) >= 10) { m /= 10; shift++; }
            else if (Math.Abs(m) < 1) { m *= 10; shift--; }
            result.mantissa = m;
            result.exponent = exponent + shift;
            return result;
        }

        private bool InDoubleRange
        {
            get { return exponent <= DoubleRange && exponent >= -DoubleRange; }
        }

        /// <summary>
        /// The value as a double: exact for whole amounts of up to 15 digits; past double's range
        /// it is infinity.
        /// </summary>
        public static double ToDouble(BigDouble value)
        {
            if (!value.InDoubleRange)
                return value.mantissa * Math.Pow(10, value.exponent);
            // The mantissa's shortest text is the decimal it was made from, so 110, held as 1.1,
            // comes back as 110 and not 110.00000000000001.
            return double.Parse(value.mantissa.ToString("R", CultureInfo.InvariantCulture) + "E" + value.exponent, CultureInfo.InvariantCulture);
        }

        public static implicit operator BigDouble(double value)
        {
            return new BigDouble(value);
        }

        public static BigDouble operator -(BigDouble value)
        {
            value.mantissa = -value.mantissa;
            return value;
        }

        public static BigDouble operator +(BigDouble a, BigDouble b)
        {
            if (a.mantissa == 0) return b;
            if (b.mantissa == 0) return a;
            if (a.InDoubleRange && b.InDoubleRange)
                return new BigDouble(ToDouble(a) + ToDouble(b));
            // Past 17 digits apart the smaller one is below the larger one's precision.
            if (a.exponent - b.exponent > 17) return a;
            if (b.exponent - a.exponent > 17) return b;
            return create(a.mantissa + b.mantissa * Math.Pow(10, b.exponent - a.exponent), a.exponent);
        }

        public static BigDouble operator -(BigDouble a, BigDouble b)
        {
            return a + -b;
        }

        public static BigDouble operator *(BigDouble a, BigDouble b)
        {
            if (a.InDoubleRange && b.InDoubleRange)
                return new BigDouble(ToDouble(a) * ToDouble(b));
            return create(a.mantissa * b.mantissa, a.exponent + b.exponent);
        }

        public static BigDouble operator /(BigDouble a, BigDouble b)
        {
            if (b.mantissa == 0)
                throw new DivideByZeroException();
            if (a.InDoubleRange && b.InDoubleRange)
                return new BigDouble(ToDouble(a) / ToDouble(b));
            return create(a.mantissa / b.mantissa, a.exponent - b.exponent);
        }

        /// <summary>
        /// Raises to any power through logarithms, so 10^300 squared gives 10^600.
        /// </summary>
        public BigDouble Pow(double power)
        {
            if (mantissa == 0)
                return new BigDouble(power == 0 ? 1 : 0);
            if (InDoubleRange)
            {
                double result = Math.Pow(ToDouble(this), power);
                if (!double.IsInfinity(result) && result != 0)
                    return new BigDouble(result);
            }
            double log = (Math.Log10(Math.Abs(mantissa)) + exponent) * power;
            double whole = Math.Floor(log);
            // A negative base keeps its sign for odd whole powers; a fractional power of it
            // is NaN, which create refuses.
            return create(Math.Pow(Math.Sign(mantissa), power) * Math.Pow(10, log - whole), (long)whole);
        }

        /// <summary>
        /// Rounds to a whole number, halves away from zero, while the exponent is below
        /// maxExponent: 35.48 gives 35 and 0.5 gives 1. Larger numbers are returned as they are.
        /// </summary>
        public BigDouble RoundSmall(int maxExponent = 200)
        {
            if (exponent >= maxExponent || !InDoubleRange)
                return this;
            return new BigDouble(Math.Round(ToDouble(this), MidpointRounding.AwayFromZero));
        }

        public int CompareTo(BigDouble other)
        {
            int sign = Math.Sign(mantissa), otherSign = Math.Sign(other.mantissa);
            if (sign != otherSign || sign == 0)
                return sign.CompareTo(otherSign);
            // Same sign: the larger exponent is the larger number, or the smaller one when
            // negative.
            if (exponent != other.exponent)
                return sign * exponent.CompareTo(other.exponent);
            return mantissa.CompareTo(other.mantissa);
        }

        public static bool operator <(BigDouble a, BigDouble b) { return a.CompareTo(b) < 0; }
        public static bool operator >(BigDouble a, BigDouble b) { return a.CompareTo(b) > 0; }
        public static bool operator <=(BigDouble a, BigDouble b) { return a.CompareTo(b) <= 0; }
        public static bool operator >=(BigDouble a, BigDouble b) { return a.CompareTo(b) >= 0; }
        public static bool operator ==(BigDouble a, BigDouble b) { return a.CompareTo(b) == 0; }
        public static bool operator !=(BigDouble a, BigDouble b) { return a.CompareTo(b) != 0; }

        public bool Equals(BigDouble other)
        {
            return CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is BigDouble && Equals((BigDouble)obj);
        }

        public override int GetHashCode()
        {
            return mantissa.GetHashCode() ^ exponent.GetHashCode();
        }

        /// <summary>
        /// Plain number text that double.Parse reads back: "110", "1.5E+20"; past double's range
        /// mantissa and exponent, "1.5E+400".
        /// </summary>
        public override string ToString()
        {
            if (InDoubleRange)
                return ToDouble(this).ToString("R", CultureInfo.InvariantCulture);
            return mantissa.ToString("R", CultureInfo.InvariantCulture) + "E" + (exponent > 0 ? "+" : "") + exponent;
        }

        /// <summary>
        /// The short text, BigString.ToString: ToString(2) of 12345 is "12.3K".
        /// </summary>
        public string ToString(int precision)
        {
            return BigString.ToString(this, precision);
        }
    }
}
