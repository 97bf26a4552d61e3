using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class PriceListRatingTableAndWallTests
    {
        [Fact]
        public void PriceListCsvExportReadsBackIntoAnotherModel()
        {
            // the price list exported to CSV (A.02 added, F.01 of rete.fgn) and imported into a model with an empty list:
            // both articles come back with their prices (the 6-field rows were ignored by the 5-or-7-field loader)
            csiComponent c = Start.Fgn("examples/rete.fgn");
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)c.getObject(csiConst.ot_VoceElencoPrezzi, 1);
            string csv = Path.Combine(Start.Dir(c), "prezzi.csv");
            File.WriteAllLines(csv, new[] { "A.02;Scavi;Scavo a sezione;m3;12.5" });
            ep.loadExternalData(csv);
            string back = Path.Combine(Start.Dir(c), "back.csv");
            ep.saveExternalData(back, "");

            csiComponent d = Start.Fgn("examples/rete.fgn");
            csiVoceElencoPrezzi ep2 = (csiVoceElencoPrezzi)d.getObject(csiConst.ot_VoceElencoPrezzi, 1);
            d.clearData(csiConst.ot_VoceElencoPrezzi);
            ep2.loadExternalData(back);
            Assert.Equal(2, d.getDataCount(csiConst.ot_VoceElencoPrezzi));
            csiVoceElencoPrezzi a = (csiVoceElencoPrezzi)d.getObject(csiConst.ot_VoceElencoPrezzi, "Articolo", "A.02");
            Assert.Equal(12.5, a.Prezzo, 6);
            Assert.Equal("Scavi", a.Categoria);
        }

        [Fact]
        public void RatingTableReachesTheTopOfTheSection()
        {
            // circular section D = 0.3 m: the rating table has rows at 0.1, 0.2 and 0.3 m (0.1+0.1+0.1 overshot 0.3, the top row
            // was missing); D = 0.05 m, lower than the 0.1 m step, gets its one row at the top (it got none)
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiVerIdrData(c));
            csiVerIdrUniformePeloLiberoCirc o = Start.Add(c, new csiVerIdrUniformePeloLiberoCirc(c));
            o.K = 70; o.Pendenza = 1; o.D = 0.3;
            o.createSez();
            o.calcola_scala_deflusso();
            Assert.Equal(new[] { 0.1, 0.2, 0.3 }, c.getObjects(3196).Select(r => Math.Round(r.getVarD("h"), 6)));
            o.D = 0.05;
            o.createSez();
            o.calcola_scala_deflusso();
            Assert.Equal(new[] { 0.05 }, c.getObjects(3196).Select(r => Math.Round(r.getVarD("h"), 6)));
        }

        [Fact]
        public void TriangleVertexBLiesAtDistanceBCFromC()
        {
            // triangle from three sides AB 3, BC 4, AC 5 with A at the origin: C lies east at (5, 0), B at (1.8, 2.4), 4 from C
            // (B was placed with angle A as a bearing from north, at (2.4, 1.8), 3.16 from C)
            csiComponent c = Start.Calculator();
            csiCalcTriangolo t = Start.AddObject(c, new csiCalcTriangolo(c));
            t.Input = "AB,BC,AC";
            t.AB = 3; t.BC = 4; t.AC = 5;
            t.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(1.8, t.EstB - t.EstA, 6);
            Assert.Equal(2.4, t.NordB - t.NordA, 6);
            Assert.Equal(4, Math.Sqrt(Math.Pow(t.EstC - t.EstB, 2) + Math.Pow(t.NordC - t.NordB, 2)), 6);
        }

        [Fact]
        public void NewWallTakesTheFloorHeightAndItsPlanArea()
        {
            // a wall 5 m long, 30 cm thick, on floor P1 (h 2.7 m) with no height of its own: the first read of H and H2 gives
            // 2.7 (it gave 0, the value before the floor height was stored); its surface is 5 m x 0.30 m = 1.5 m2 (it was 5/100)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = Path.Combine(Path.GetTempPath(), "muri.apevani");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiMuro(c));
            c.createDataSet();
            csiTipologia t = Start.AddRegistered(c, new csiTipologia(c));
            t.Nome = "Muratura"; t.setVar("Forma3D", "Cubo;1;0.3;3");
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiMuro m = Start.AddRegistered(c, new csiMuro(c));
            m.setVar("Nome", "M1"); m.Tipologia = "Muratura"; m.setVar("Piano", "P1");
            m.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(5, 0, 0) });
            Assert.Equal(2.7, m.H, 6);
            Assert.Equal(2.7, m.H2, 6);
            Assert.Equal(1.5, m.Superficie, 6);
        }
    }
}
