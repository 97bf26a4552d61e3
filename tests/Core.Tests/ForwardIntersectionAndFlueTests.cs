using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class ForwardIntersectionAndFlueTests
    {
        [Fact]
        public void ForwardIntersectionOnANorthSouthBase()
        {
            // forward intersection, A(0,0) B(0,100): AB 100 m at 0 gon, 50 gon at A and at B -> right angle at P,
            // AP = 100*sin(50)/sin(100) = 70.71 at 50 gon -> P(50,50) (the side was dE/sin(AB) = 0/0, NaN)
            csiComponent c = Start.Calculator();
            csiCalcIntersezioneInAvanti i = Start.AddObject(c, new csiCalcIntersezioneInAvanti(c));
            i.EstA = 0; i.NordA = 0; i.EstB = 0; i.NordB = 100; i.BAP = 50; i.ABP = 50;
            Assert.True(i.recalc(""));
            Assert.Equal(50, i.EstP, 6);
            Assert.Equal(50, i.NordP, 6);
        }

        [Fact]
        public void FlueChannelOutletTemperatureIgnoresTheChimneyDiameter()
        {
            // csiCalcCannaFumaria.recalc: the flue channel (DiamCF 100) is computed before the chimney and with its own
            // diameter, so its outlet temperature TuCF is the same for a chimney of 150 or 250 mm (the insulation term and the
            // cooling factor took the chimney diameter)
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCannaFumaria f = Start.AddObject(c, new csiCalcCannaFumaria(c));
            f.Altitudine = 100; f.Te = -5; f.Pgen = 24; f.Rgen = 90; f.CO2 = 9; f.Tw = 160; f.Pw = 0;
            f.DiamCF = 100; f.spessCF = 1; f.rugCF = 1; f.AltCF = 1; f.LenCF = 3; f.kCF = 1;
            f.DiamCAM = 150; f.spessCAM = 30; f.rugCAM = 1; f.AltCAM = 8; f.LenCAM = 8; f.kCAM = 1;
            f.ExecuteAction(null, 99, 0, 0, "");
            double tu = f.TuCF;
            Assert.True(tu > -5 && tu < 160);
            f.DiamCAM = 250;
            f.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(tu, f.TuCF, 9);
        }
    }
}
