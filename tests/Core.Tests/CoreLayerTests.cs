using selbeZa;
using selbeZa.core;
using Xunit;

// the engines keep their settings in static fields
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    public class CoreLayerTests
    {
        [Fact]
        public void DistanceBetweenPoints()
        {
            // 3-4-5 triangle
            Assert.Equal(5, geometry.getDist(1, 1, 4, 5), 9);
        }

        [Fact]
        public void SegmentsIntersectOnlyWithinTheirEnds()
        {
            // diagonals of the square (0,0)-(2,2): meet at (1,1); a segment stopping at x=0.5 does not reach them
            double[] p = new retta(0, 0, 2, 2, true).interseca(new retta(0, 2, 2, 0, true));
            Assert.Equal(1, p[0], 9);
            Assert.Equal(1, p[1], 9);
            Assert.Null(new retta(0, 0, 2, 2, true).interseca(new retta(0, 2, 0.5, 1.5, true)));
        }

        [Fact]
        public void NumberWithItalianDecimalComma()
        {
            Assert.Equal(12.5, ExtConvert.ToDouble("12,5"));
        }
    }
}
