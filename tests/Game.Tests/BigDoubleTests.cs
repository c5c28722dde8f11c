/*
 * Checks BigDouble's arithmetic, comparisons, rounding and text against worked values. Whole
 * amounts are written plainly, and large ones are kept as a mantissa and a power of ten. Short
 * text shows a suffix for each thousand.
 */
using System;
using VellaDor.Big;
using Xunit;

namespace Game.Tests
{
    public class BigDoubleTests
    {
        [Fact]
        public void WholeAmountsStayWholeAndBigOnesKeepTheirDigits()
        {
            BigDouble gas = 100;
            gas += 10;
            Assert.Equal("110", gas.ToString());
            Assert.Equal(110, BigDouble.ToDouble(gas));
            Assert.Equal(100, BigDouble.ToDouble(gas - 10));

            // 3e300 squared is 9e600, and its fourth power, 81e1200, is kept as 8.1e1201, which
            // keeps the mantissa below ten. The 12 is the number of decimal places compared.
            BigDouble big = BigDouble.create(3, 300);
            BigDouble squared = big * big;
            Assert.Equal(600, squared.exponent);
            Assert.Equal(9, squared.mantissa, 12);
            Assert.Equal(300, (squared / big).exponent);
            Assert.Equal(1.5, (big + BigDouble.create(-1.5, 300)).mantissa, 12);
            // 1 is far smaller than anything a mantissa at 1e300 can hold, so adding it leaves the
            // value unchanged.
            Assert.Equal(big, big + 1);
            Assert.Equal(1024, BigDouble.ToDouble(new BigDouble(2).Pow(10)));
            Assert.Equal(1201, big.Pow(4).exponent);

            Assert.Throws<DivideByZeroException>(() => big / 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => new BigDouble(double.PositiveInfinity));
        }

        [Fact]
        public void ComparesBySignThenExponentThenMantissa()
        {
            Assert.True(new BigDouble(-1000) < -10);
            Assert.True(new BigDouble(-10) < 0);
            // 1e400 is greater than 9e399 even though its mantissa is smaller, because the
            // exponent is compared before the mantissa.
            Assert.True(BigDouble.create(1, 400) > BigDouble.create(9, 399));
            Assert.True(new BigDouble(200) >= 200 && new BigDouble(2e2) == 200);
            Assert.True(new BigDouble(0.5) < 1 && new BigDouble(0) < 0.1);
        }

        [Fact]
        public void RoundSmallRoundsHalvesUpToWholeNumbers()
        {
            Assert.Equal(35, BigDouble.ToDouble(new BigDouble(35.477482937428974).RoundSmall(200)));
            Assert.Equal(1, BigDouble.ToDouble(new BigDouble(0.5).RoundSmall()));
            // With 200 passed, a number at 1e300 comes back unchanged, while 35.477 is rounded
            // down to 35.
            Assert.Equal(BigDouble.create(1.25, 300), BigDouble.create(1.25, 300).RoundSmall(200));
        }

        [Fact]
        public void ShortTextShowsThreeDigitsWithTheSuffixOfEachThousand()
        {
            Assert.Equal("300", BigString.ToString(300, 2));
            Assert.Equal("1.5K", BigString.ToString(1500, 2));
            Assert.Equal("12.3K", BigString.ToString(12345, 2));
            Assert.Equal("1.23M", new BigDouble(1234567).ToString(2));
            // 999999 shows as 1M because its three shown digits round up into the next thousand.
            Assert.Equal("1M", BigString.ToString(999999, 2));
            Assert.Equal("1.5aa", BigString.ToString(BigDouble.create(1.5, 15), 2));
            Assert.Equal("1e93", BigString.ToString(BigDouble.create(1, 93), 2));
            Assert.Equal("1.5E+400", BigDouble.create(1.5, 400).ToString());
        }
    }
}
