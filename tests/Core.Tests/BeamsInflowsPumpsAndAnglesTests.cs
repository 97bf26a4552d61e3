using System.Globalization;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class BeamsInflowsPumpsAndAnglesTests
    {
        static csiCalcSchemi Beam(csiComponent c, string schema, bool sbalzoSx, double q, double f)
        {
            csiCalcSchemi s = Start.AddObjectOnce(c, new csiCalcSchemi(c));
            s.setVar("Schema", schema);
            s.setVar("SbalzoSx", sbalzoSx);
            s.setVar("L", 4); s.setVar("Ls", 1);
            s.setVar("G1", q); s.setVar("gG1", 1);
            s.setVar("F2", f); s.setVar("gF2", 1);
            s.recalc("@refresh");
            return s;
        }

        [Fact]
        public void BeamSchemesReactionsAndEndShear()
        {
            // L 4 m, q 10 kN/m: fixed-fixed Ra = Rb = qL/2 = 20 (they stayed 0); cantilever Ra = qL = 40 (it stayed 0);
            // simply supported with q and a midspan force of 8 kN: Vb = -qL/2 - F/2 = -24 (the two cases had opposite signs: 16);
            // left overhang Ls 1 m: Ra = q (L+Ls)^2 / 2L = 31.25, Rb = q (L+Ls)(L-Ls) / 2L = 18.75, sum q (L+Ls) = 50
            csiComponent c = Start.Library(Start.Host);
            csiCalcSchemi s = Beam(c, "Incastro-Incastro", false, 10, 0);
            Assert.Equal(new[] { 20.0, 20.0 }, new[] { s.Ra, s.Rb });
            s = Beam(c, "Incastro-Libero", false, 10, 0);
            Assert.Equal(40, s.Ra, 9);
            s = Beam(c, "Appoggio-Appoggio", false, 10, 8);
            Assert.Equal(-24, s.Vb_sd, 9);
            s = Beam(c, "Appoggio-Appoggio", true, 10, 0);
            Assert.Equal(31.25, s.Ra, 9);
            Assert.Equal(18.75, s.Rb, 9);
        }

        [Fact]
        public void PermeableAreaInflowStopsAtItsDurationAndSumsOnce()
        {
            // constant inflow 0.01 m3/s for Te 10 min of a 20 min run, results every 5 min: the summed inflow is
            // 0.01 x 60 x 5 = 3 m3 at 5 min and 6 m3 from 10 min on (it summed the partial sums and never stopped: 9, 18, 27, 36);
            // rainfall law (a 50, n 0.5, 1 ha, Phi 0.5, Tc 10 min, Tp 10 min): the inflow at 5 min is the hydrograph at 5/60 h
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazioneAreaVerdePermeabile o = Start.Add(c, new csiLaminazioneAreaVerdePermeabile(c));
            Start.Run(o, "Assegna valori terreno");
            o.AreaPerm = 100; o.passo = 5; o.Ts = 20;
            o.TipoQe = "Portata costante"; o.Qe = 0.01; o.Te = 10;
            Assert.True(o.recalc("@calc"));
            Assert.Equal(new[] { 3.0, 6.0, 6.0, 6.0 }, c.getObjects(612).Select(r => System.Math.Round(r.getVarD("SumVin"), 9)).ToArray());

            o.TipoQe = "Legge di pioggia"; o.TipoLP = "Monomia"; o.a = 50; o.n = 0.5;
            o.Stot = 10000; o.Phi = 0.5; o.Tc = 10; o.Tp = 10;
            Assert.True(o.recalc("@calc"));
            Bacini b = new Bacini();
            b.setLeggePioggia(50, 0.5); b.setArea(10000, 0.5, 10.0 / 60); b.setDurata(10.0 / 60, 1.0 / 60);
            Assert.Equal(b.idrogrammaQ(5.0 / 60), c.getObjects(612)[0].getVarD("Qin"), 9);
        }

        [Fact]
        public void CatchmentImportKeepsLinesAfterABadOneUnderItalianCulture()
        {
            // a line with 3 coordinates is skipped and the next one is read (the import stopped there); under it-IT the
            // coordinates 1.5,2.5 are 1.5 and 2.5 m (150 and 250 cm; the point was a thousands separator: 15 m)
            csiComponent c = Start.Default("hydrocalc");
            Start.AddObjectOnce(c, new csiTerritorio(c));
            Start.Register(c, new csiAreaColante(c), new csiBacinoIdrografico(c));
            csiBacinoIdrografico b = new csiBacinoIdrografico(c, 0, true);
            string f = Path.Combine(Start.Dir(c), "bacini.csv");
            File.WriteAllLines(f, new[] { "Nome;Coordinate;Recapito;Phi;Wp",
                "A1;1.5,2.5,3.5;R1;1;10",
                "A2;1.5,2.5,3.5,2.5,3.5,4.5;R1;1;10" });
            CultureInfo old = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("it-IT");
            try { Assert.True(b.loadExternalData(f)); }
            finally { CultureInfo.CurrentCulture = old; }
            csiObject a2 = c.getObject(530, "Nome", "A2");
            Assert.NotNull(a2);
            point3D p = a2.loadCoords(0)[0];
            Assert.Equal(150 - c.getObject(113, 1).getVarD("X"), p.x, 6);
        }

        [Fact]
        public void PumpWithoutTypologyOrWithATrailingSeparator()
        {
            // a pump with no typology: head 0 and no chart (it threw); the curve "0#50,10#40," ends with a separator: two points
            csiComponent c = Start.New("examples/rete.acq");
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow(); tip.setDefault();
            tip.Nome = "P2"; tip.setVar("Categoria", "Materiali.Pompe"); tip.setVar("Parametri", "CurvaPompa=0#50,10#40,");
            c.addNewObject(tip);
            c.registerObject(new csiPompa(c));
            c.createDataSet();
            csiPompa p = csiPompa.add(c, "P", "", "1");
            Assert.Equal(0, p.getHPompa(5));
            Assert.Null(p.getChartData(new csiChartMode { mode = 1 }));
            p.setVar("Tipologia", "P2");
            Assert.Equal(2, p.getCurva().Length);
        }

        [Fact]
        public void SexagesimalTextWithoutDegreeMarkKeepsResults()
        {
            // 30'45" typed without the degree mark, then 30°'45" with an empty minutes part: no result changes (it threw)
            csiComponent c = Start.Calculator();
            csiCalcConversioniAngoli a = Start.AddObject(c, new csiCalcConversioniAngoli(c));
            a.Tipo = "Sessagesimali";
            a.Valore = "30'45\"";
            a.ExecuteAction(null, 99, 0, 0, "");
            a.Valore = "30°'45\"";
            a.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(0, a.Sessadecimali);
        }
    }
}
