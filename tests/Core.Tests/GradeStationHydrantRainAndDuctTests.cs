using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: vertical curve and the following grade, outdoor hydrant
    // kinds, SWMM export of a two-segment rain law, rain channels draining into each other
    public class GradeStationHydrantRainAndDuctTests
    {
        [Fact]
        public void VerticalCurveLeavesTheFollowingGradeLineInPlace()
        {
            // road model, axis S1: grade 0-200 m from 100 m at +2 %, grade 200-400 m from 104 m at -1 %; "Inserisci raccordo"
            // (84 m) moves the second grade's start to 242: at 300 m the design height stays 104 - 1 = 103 (its start
            // height stayed 104, lifting the whole grade by 0.42 m: 103.42)
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            c.handleCommand = Start.Record;
            csiElementoTracciatoAltimetrico g1 = csiElementoTracciatoAltimetrico.add(c, "S1", "Livelletta", 0, 200, 100, 2, 0);
            csiElementoTracciatoAltimetrico g2 = csiElementoTracciatoAltimetrico.add(c, "S1", "Livelletta", 200, 400, 104, -1, 0);
            Assert.True(Start.Run(g1, "Inserisci raccordo"));
            Assert.Equal(242, g2.ProgIni, 6);
            Assert.Equal(103, csiElementoTracciatoAltimetrico.getQuotaProgetto(c, "S1", 300), 6);
        }

        [Fact]
        public void WallHydrantAndFireBrigadeInletGetTheirOwnTypologies()
        {
            // "Crea idrante a muro" gives the wall hydrant's UNI45-25i (as the indoor wall hydrant), "Crea attacco mandata VV.F"
            // the inlet's AttaccoVVF-2p-1idr (each got the other's)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "idranti.firestop"));
            csiIdranteAntincendioEsterno h = Start.AddObject(c, new csiIdranteAntincendioEsterno(c));
            foreach (string[] kind in new[] { new[] { "Crea idrante a muro", "UNI45-25i" }, new[] { "Crea attacco mandata VV.F", "AttaccoVVF-2p-1idr" } })
            {
                h.onBeforeGraphCreate(new csiObject.csiNewObjectRequest(null, null, true, kind[0]) { ac = new csiActionCommand(c, h) { csiObj = h } });
                Assert.Equal(kind[1], h.getVarS("Tipologia"));
            }
        }

        [Fact]
        public void SwmmExportOfATwoSegmentRainLawWritesItsTimeSeries()
        {
            // drainage network (.def) with the rain law "monomia a due tratti": the .inp's rain gage LP_2Tratti reads
            // time series TS1, which the [TIMESERIES] section now holds (it was never written)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(28, true, "");
            c.handleCommand = Start.Record;
            c.subComponents.Add(csiTaskManager.app.appClass = new edsApp(c));
            c.registerObjects();
            c.Load(Start.Copy("modules/WeltetiaStudio/models/default.def"), true);
            csiLeggePioggia lp = (csiLeggePioggia)c.getObject(csiObjectType.LeggePioggia, 1);
            lp.Descrizione = LegPio._ListofTipoLeggePioggia[1];
            lp.a = 60; lp.n = 0.5; lp.to = 1; lp._a = 40; lp._n = 0.3;
            string inp = Path.Combine(Start.Dir(c), "pioggia.inp");
            Assert.True(((csiDefNet)c).SaveAsSWMMInp(inp));
            string[] lines = File.ReadAllLines(inp).Select(l => string.Join(" ", l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();
            Assert.Contains(lines, l => l.StartsWith("LP_2Tratti") && l.EndsWith("TS1"));
            string[] ts = lines.SkipWhile(l => l != "[TIMESERIES]").Skip(1).TakeWhile(l => !l.StartsWith("[")).Where(l => l.StartsWith("TS1")).ToArray();
            Assert.NotEmpty(ts);
        }

        [Fact]
        public void RainChannelsDrainingIntoEachOtherCountEachRoofOnce()
        {
            // rain plant (.meteor): screed M1 (100 m2) drains into channel K1, screed M2 (50 m2) into K2, and K1 and K2 into each
            // other (each is in the other's list of destinations): K1 serves 150 m2 (the sum recursed without end: a stack overflow)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "canali.meteor"));
            Start.Register(c, new csiMassettoPendenza(c), new csiCanalePluviale(c));
            csiCanalePluviale k1 = Start.AddRegistered(c, new csiCanalePluviale(c)), k2 = Start.AddRegistered(c, new csiCanalePluviale(c));
            k1.Nome = "K1"; k2.Nome = "K2";
            k1.Recapito = k2.getLinkName(); k2.Recapito = k1.getLinkName();
            csiMassettoPendenza m1 = Start.AddRegistered(c, new csiMassettoPendenza(c)), m2 = Start.AddRegistered(c, new csiMassettoPendenza(c));
            m1.superficie = 1000000; m1.Recapito = k1.getLinkName();
            m2.superficie = 500000; m2.Recapito = k2.getLinkName();
            Assert.Equal(150, k1.getSupServita(), 6);
        }
    }
}
