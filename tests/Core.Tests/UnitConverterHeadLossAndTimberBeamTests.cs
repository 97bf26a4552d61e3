using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class UnitConverterHeadLossAndTimberBeamTests
    {
        [Fact]
        public void EnergyAndVolumeConversionsOfTheUnitConverter()
        {
            // the unit converter (ConversioniUDM, "Energia" and "Volumi"): factors to J and to cmc;
            // 1 kWh = 3,600,000 J, 1000 cal = 4.184 kJ, 2 dmc = 2000 cmc, 1 mc = 1000 dmc
            Assert.Equal(3600000, SdM.Convert(uSdM_E.kWh, uSdM_E.J, 1), 6);
            Assert.Equal(4.184, SdM.Convert(uSdM_E.cal, uSdM_E.kJ, 1000), 6);
            Assert.Equal(2000, SdM.Convert(uSdM_V.dmc, uSdM_V.cmc, 2), 6);
            Assert.Equal(1000, SdM.Convert(uSdM_V.mc, uSdM_V.dmc, 1), 6);
        }

        [Fact]
        public void ColebrookWhiteHeadLossOfAStillPipeIsZero()
        {
            // pressure pipe D 0.2 m, Colebrook-White roughness 0.1 mm, no flow: no head loss (it came out NaN)
            sezCirc sez = new sezCirc("C", 0.2, sezIdr.TipoFormulaPR.CW, 0.1);
            Assert.Equal(0, sez.getJ(0.0));
        }

        [Fact]
        public void SimplySupportedTimberBeamHasNoEndMoment()
        {
            // floor, span 4 m, main beams 12x16 cm at 60 cm, simply supported ("Appoggio"): q = 2.98958 kN/m,
            // midspan M = qL^2/8 = 5.97917 kNm and no end moment (it was qL^2/12 = 3.98611 kNm with its stress check)
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.strucalc"));
            csiCalcSolaioLegno s = (csiCalcSolaioLegno)c.getObject(3305, 1);
            s.Luce = 4; s.Base_TP = 12; s.Altezza_TP = 16; s.iTP = 60; s.G2 = 1.7; s.Q1k = 2; s.Vincolo = "Appoggio";
            s.ExecuteAction(null, 99, 0, 0, "Luce");
            Assert.Equal(5.97917, s.Mpm, 5);
            Assert.Equal(0, s.getVarD("Mpe"));
            Assert.Equal(0, s.getVarD("Sigmape"));
        }
    }
}
