/*
 * Checks that each Math float limit is the smallest positive or largest value of a CLR type, with
 * Extended taken as double.
 */
using Borland.Vcl.Units;
using Xunit;

namespace Tests
{
    public class MathTests
    {
        [Fact]
        public void LimitsAreTheSmallestPositiveAndLargestValues()
        {
            Assert.Equal(float.Epsilon, Math.MinSingle);
            Assert.Equal(float.MaxValue, Math.MaxSingle);
            Assert.Equal(double.Epsilon, Math.MinDouble);
            Assert.Equal(double.MaxValue, Math.MaxDouble);
            Assert.Equal(double.Epsilon, Math.MinExtended);
            Assert.Equal(double.MaxValue, Math.MaxExtended);
            // MinComp is long.MinValue + 1, that is -(2^63 - 1), so negating it still fits in a
            // long.
            Assert.Equal(-9223372036854775807L, Math.MinComp);
            Assert.Equal(long.MaxValue, Math.MaxComp);
        }
    }
}
