using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class StructuresTests
    {
        [Fact]
        public void RectangularRCSectionBendingCapacity()
        {
            // as csiCalcSLURettCAFS.recalc: units daN, cm; SLU(0, 0, M*1e4); read xcl[0], Mu[0]/1e4 (kNm)
            // b=30, H=60, c=3 -> d=57; As=10 cm2, fyd=391.3 MPa, fcd=14.17 MPa
            // equilibrium 0.8*x*b*fcd = As*fyd: x = 39130/(0.8*30*141.7) = 11.506 cm (x/d=0.20: steel yielded, full block)
            // Mu = As*fyd*(d-0.4x) = 39130*(57-4.602) = 2,050,316 daN cm = 205.03 kNm
            sezStructCA.Rb_primo = 14.17 * 10;
            sezStructCA.Ra_star = 391.3 * 10;
            sezStructCA.Ea = 210000 * 10;
            sezStructCA.copriferro = 3;
            sezStructCA.copriferro2 = 3;
            sezRettCA s = new sezRettCA("R", 30, 60);
            s.setAfTesa(10);
            s.setAfCompressa(0);
            s.SLU(0, 0, 150 * 100 * 100);
            Assert.Equal(11.506, s.xcl[0], 2);
            Assert.Equal(205.03, s.Mu[0] / 100d / 100d, 1);
        }

        [Fact]
        public void RectangularRCSectionUnderAxialTensionCountsOnlyItsSteel()
        {
            // pure axial load (Mx = My = 0) in tension, N < 0: the concrete carries none of it, Nu = (As + As') * fyd
            // = (10 + 5) * 3913 = 58695 daN; Ks = Nu / |N| = 58695 / 20000 = 2.935 (with the concrete block it would count 255060 more)
            sezStructCA.Rb_primo = 14.17 * 10;
            sezStructCA.Ra_star = 391.3 * 10;
            sezStructCA.Ea = 210000 * 10;
            sezStructCA.copriferro = 3;
            sezStructCA.copriferro2 = 3;
            sezRettCA s = new sezRettCA("R", 30, 60);
            s.setAfTesa(10);
            s.setAfCompressa(5);
            s.SLU(-20000, 0, 0);
            Assert.Equal(58695, s.Nu[0], 6);
            Assert.Equal(2.935, s.Ks[0], 3);
        }
    }
}
