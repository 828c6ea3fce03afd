using Borland.Vcl.Units;
using Xunit;

namespace Tests
{
    public class MathTests
    {
        [Fact]
        public void LimitsAreTheMostNegativeAndLargestValues()
        {
            Assert.Equal(float.MinValue, Math.MinSingle);
            Assert.Equal(float.MaxValue, Math.MaxSingle);
            Assert.Equal(double.MinValue, Math.MinDouble);
            Assert.Equal(double.MaxValue, Math.MaxDouble);
            Assert.Equal(double.MinValue, Math.MinExtended);
            Assert.Equal(double.MaxValue, Math.MaxExtended);
            Assert.Equal(-9223372036854775807L, Math.MinComp);
            Assert.Equal(long.MaxValue, Math.MaxComp);
        }
    }
}
