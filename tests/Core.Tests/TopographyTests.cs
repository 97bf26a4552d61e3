using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class TopographyTests
    {
        [Fact]
        public void ClothoidEndPointAndShift()
        {
            // as csiCalcClotoide.recalc: new Clotoide(A, R), calc(10), read P.x, P.y, DR
            // A=100, R=100: L=A^2/R=100, tau=L^2/(2A^2)=0.5
            // X = A*sqrt(2tau)*(1 - tau^2/10 + tau^4/216) = 97.529
            // Y = A*sqrt(2tau)*(tau/3 - tau^3/42 + tau^5/1320) = 16.371
            // DR = A^4/(24R^3)*(1 - tau^2/28 + ...) = L^2/(24R) - L^4/(2688R^3) + ... = 4.1297
            Clotoide c = new Clotoide(100, 100);
            c.calc(10);
            Assert.Equal(97.529, c.P.x, 2);
            Assert.Equal(16.371, c.P.y, 2);
            Assert.Equal(4.1297, c.DR, 3);
        }

        [Fact]
        public void ForwardIntersection()
        {
            // as csiCalcIntersezioneInAvanti: Topo.calcIntersezioneInAvanti(A, B, BAP, ABP) in gon
            // A=(0,0), B=(100,0), both angles 50 gon (45 deg): right isosceles triangle below AB -> P=(50,-50)
            tPoint p = Topo.calcIntersezioneInAvanti(new tPoint(0, 0), new tPoint(100, 0), new tAngle(50), new tAngle(50));
            Assert.Equal(50, p.E(), 6);
            Assert.Equal(-50, p.N(), 6);
        }
    }
}
