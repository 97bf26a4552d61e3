using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: single flue with a concentric duct, flue draft mode, anaerobic digester
    public class FluesDuctsDigesterAndDrainTests
    {
        // the single flue of BasinPanelsFluesAndGasLossTests.Flue with a duct of 5 m and a channel rising 1 m
        static csiImpiantoSmaltimentoFumi SingleFlue(out csiCanaleImpiantoFumi k, out csiCondottoImpiantoFumi d)
        {
            csiImpiantoSmaltimentoFumi imp = BasinPanelsFluesAndGasLossTests.Flue("camino.fumi", 0, out k, out d);
            d.Lc = 500; k.DH = 100;
            return imp;
        }

        [Fact]
        public void SingleFlueWithAConcentricDuctOnAPlainChannelIsCalculated()
        {
            // a single flue whose duct is concentric and whose channel is a plain smoke channel: the run calculates the
            // smoke path and lists the conditions A, B, C, D (the duct's air stretch was linked to the channel's, which a plain
            // channel does not have: a null reference exception)
            csiCanaleImpiantoFumi k;
            csiCondottoImpiantoFumi d;
            csiImpiantoSmaltimentoFumi imp = SingleFlue(out k, out d);
            k.Tipo = "fumo"; d.Tipo = "concentrici";
            imp.calculate(0);
            Assert.Equal(new[] { "A", "B", "C", "D" }, imp.component.getObjects(245).Select(o => o.getVarS("Nome")).ToArray());
        }

        [Fact]
        public void NaturalDraftFlueAfterAPressureRunIsVerified()
        {
            // the same single flue calculated in pressure, then in natural draft ("depressione"): the natural draft run
            // verifies each condition (the pressure mode stayed set for every later run, which then skipped the verification:
            // each condition's Verifica was left empty)
            csiCanaleImpiantoFumi k;
            csiCondottoImpiantoFumi d;
            csiImpiantoSmaltimentoFumi imp = SingleFlue(out k, out d);
            imp.FunzionamentoCamino = ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[1];
            imp.calculate(0);
            imp.FunzionamentoCamino = ImpiantoSmaltimentoFumi._ListofTipoFunzionamentoCamino[0];
            imp.calculate(0);
            csiObject[] conditions = imp.component.getObjects(245);
            Assert.Equal(4, conditions.Length);
            Assert.All(conditions, o => Assert.NotEqual("", o.getVarS("Verifica")));
        }

        [Fact]
        public void DigesterEditedSizesGiveTheirSurfacesVolumesAndHeights()
        {
            // a digester fed 400 kg SST/day at 2 % (20 mc/day) with a sludge age of 20 days at 35 °C; the user sets the
            // primary digester to 10 m and 800 mc and the secondary to 8 m and 300 mc: the recalculation gives the surfaces
            // pi 10^2/4 = 78.54 and pi 8^2/4 = 50.27 mq, the minimum volumes 20 x 20 = 400 and 200 mc, and the minimum heights
            // 800/78.54 = 10.19 and 300/50.27 = 5.97 m (they were computed only by "Imposta default", so stayed as they were,
            // and the minimum volume was the daily volume times the temperature, 700 mc)
            csiComponent c = Start.Calculator(Start.Record);
            csiDepDigestioneAnaerobica a = Start.AddObject(c, new csiDepDigestioneAnaerobica(c));
            a.setVar("Qfs", 400.0); a.setVar("Cfs", 2.0);
            a.Te = 35; a.tdet = 20;
            a.Dprim = 10; a.VminR = 800; a.Dsec = 8; a.VminRSec = 300;
            Assert.True(a.recalc("Dprim"));
            Assert.Equal(Math.PI * 25, a.SupPrim, 9);
            Assert.Equal(400, a.Vmin, 9);
            Assert.Equal(800 / (Math.PI * 25), a.HminPrim, 9);
            Assert.Equal(Math.PI * 16, a.SupSec, 9);
            Assert.Equal(200, a.VminSec, 9);
            Assert.Equal(300 / (Math.PI * 16), a.HminSec, 9);
        }
    }
}
