using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class FloorsXpweAndGeometryTests
    {
        [Fact]
        public void LCFloorCrackLimitsFollowTheReinforcementSensitivity()
        {
            // the floor project's "SLF_armatura" option as csiSezioneSolaioLC hands it to SolaioLC; ordinary environment:
            // sensitive steel 0.3 (rare) / 0.2 (quasi-permanent) mm, less sensitive 0.4 / 0.3; aggressive, quasi-permanent: 0 / 0.2
            SolaioLC sl = new SolaioLC(false);
            foreach (var x in new[] { ("sensibile", 0, 0.3, 0.2), ("poco sensibile", 0, 0.4, 0.3), ("sensibile", 1, 0.2, 0.0), ("poco sensibile", 1, 0.3, 0.2) })
            {
                sl.iOpt_ArmFess = Math.Max(0, ExtStrings.indexOf(x.Item1, SolaioLC._ListofTipoArmatura) - 1);
                sl.iOpt_AmbFess = x.Item2;
                Assert.Equal(new[] { x.Item3, x.Item4 }, new[] { sl.WlimFessurazione(slLC.CaratteristicaRara), sl.WlimFessurazione(slLC.QuasiPermanente) });
            }
        }

        [Fact]
        public void XpweExportWritesEachMeasurementRowWithItsOwnQuantity()
        {
            // rete.fgn: item 1 (F.01, priced) measured by two rows, 2 x 10 m and 30 m; an item whose article is not priced
            // is left out (it was written as an empty VCItem)
            csiComponent c = Start.Rete();
            csiVoceComputo v = (csiVoceComputo)c.getObject(csiConst.ot_VoceComputo, 1);
            Start.Register(c, new csiRigoComputo(c));
            csiRigoComputo.add(c, v, "tratto 1", 2, 10, 0, 0);
            csiRigoComputo.add(c, v, "tratto 2", 0, 30, 0, 0);
            csiVoceComputo orphan = Start.AddRegistered(c, new csiVoceComputo(c));
            orphan.setVar("Articolo", "X.99");
            string file = Path.Combine(Start.Dir(c), "export.xpwe");
            v.saveExternalData(file, "");
            XDocument doc = XDocument.Load(file);
            XElement[] items = doc.Descendants("VCItem").ToArray();
            Assert.Single(items);
            Assert.Equal(new[] { "20", "30" }, items[0].Descendants("RGItem").Select(r => r.Element("Quantita").Value).ToArray());
        }

        [Fact]
        public void SecondarySettlingKeepsTheUsersTankCount()
        {
            // Qn 100 mc/h on 3 tanks of 5 x 4 m: Cis_eff = 100/(3*20) = 1.6667 (the count was reset to 2: 2.5)
            csiComponent c = Start.Calculator(Start.Record);
            csiDepSedimentazioneSecondaria d = Start.AddObject(c, new csiDepSedimentazioneSecondaria(c));
            d.setVar("Qn", 100.0); d.setVar("k", 1.0);
            d.nVasche = 3; d.Lung = 5; d.Larg = 4; d.Alt = 3;
            Assert.True(d.recalc("@calc"));
            Assert.Equal(3, d.nVasche);
            Assert.Equal(100.0 / 60, d.getVarD("Cis_eff"), 6);
        }

        [Fact]
        public void ProfileDepthAtARepeatedAbscissa()
        {
            // profile points S 0 (h 1), S 10 (h 2) and the last one repeated, S 10 (h 2): at S 10 the depth is 2 (it was NaN)
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiPrfCorData(c));
            c.createDataSet();
            foreach (var p in new[] { (0.0, 1.0), (10.0, 2.0), (10.0, 2.0) })
                csiPrfCorData.add(c, p.Item2, p.Item2, 0, 0, 0, 0, p.Item1, 0);
            Assert.Equal(2, csiPrfCorData.geth(c, 10), 9);
            Assert.Equal(1.5, csiPrfCorData.geth(c, 5), 9);
        }

        [Fact]
        public void CircleThroughThreePointsFailsForCollinearPoints()
        {
            // A (1000.1, 2000.2), B (1010.3, 2003.5), C (1010.3, 2010.2): a circle; then C moved onto line AB, (1020.5, 2006.8):
            // no circle, recalc fails and the old centre and radius are not left shown
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCerchio k = Start.AddObject(c, new csiCalcCerchio(c));
            foreach (var x in new[] { ("EstA", 1000.1), ("NordA", 2000.2), ("EstB", 1010.3), ("NordB", 2003.5), ("EstC", 1010.3), ("NordC", 2010.2) })
                k.setVar(x.Item1, x.Item2);
            Assert.True(k.recalc(""));
            Assert.Equal(k.RaggioCentro, Math.Sqrt(Math.Pow(k.EstCentro - 1000.1, 2) + Math.Pow(k.NordCentro - 2000.2, 2)), 6);
            k.setVar("EstC", 1020.5); k.setVar("NordC", 2006.8);
            Assert.False(k.recalc(""));
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { k.EstCentro, k.NordCentro, k.RaggioCentro });
        }
    }
}
