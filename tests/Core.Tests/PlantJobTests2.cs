using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // second part: plant calculators on a component created behind the modules' licence gate (see PlantJobTests)
    public class PlantJobTests2
    {
        [Fact]
        public void FlueMassFlowAndDewPoint()
        {
            // csiCalcCannaFumaria.recalc on the flue engine: 24 kW boiler, efficiency 90 %, CO2 9 %
            // M = 0.001*(3.75/9 + 0.053)*(24*100/90) = 0.012524 kg/s
            // dew point: a = 100/(1+57/9)+1.1 = 14.736; p = 970*a = 14294; Tg = 4078/(23.6448 - ln p) - 236.67 = 53.02 C
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCannaFumaria f = Start.AddObject(c, new csiCalcCannaFumaria(c));
            f.Altitudine = 100; f.Te = -5; f.Pgen = 24; f.Rgen = 90; f.CO2 = 9; f.Tw = 160; f.Pw = 0;
            f.DiamCF = 100; f.spessCF = 1; f.rugCF = 1; f.AltCF = 1; f.LenCF = 1; f.kCF = 1;
            f.DiamCAM = 150; f.spessCAM = 30; f.rugCAM = 1; f.AltCAM = 8; f.LenCAM = 8; f.kCAM = 1;
            f.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(0.012524, f.Mw, 6);
            Assert.Equal(53.02, f.Tg, 2);
            Assert.Equal(f.Tiob > f.Tg ? "VERIFICATO" : "NON VERIFICATO", f.getVarS("CasoC_T1"));
        }

        [Fact]
        public void ThermalZoneEnergyLimitAndClass()
        {
            // GG = 2000 is zone index 6 (1401-2100): S/V = dispersing surface/Vlordo = 100/1000 = 0.1 <= 0.2,
            // EPi limit interpolated between 1401 (21.3) and 2100 GG (34): 21.3 + 12.7*599/699 = 32.18312 kWh/m2 year,
            // the class follows the zone's own index Epi_mq, not the limit: no plant efficiency (eta 0) gives Q = 0, class A+
            csiComponent c = Start.Calculator(Start.Record);
            Start.AddObject(c, new csiElementoDisperdente(c)).Superficie = 100;
            csiZonaTermica z = Start.AddObject(c, new csiZonaTermica(c));
            z.GG = 2000; z.Apav = 100; z.Vlordo = 1000;
            Assert.Equal(32.18312, z.Epi_limite, 5);
            Assert.Equal("A+", z.Classe);
        }
    }
}
