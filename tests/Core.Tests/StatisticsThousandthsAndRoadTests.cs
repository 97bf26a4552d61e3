using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows (statistics over 30 values, thousandths tables,
    // road design values, thermal zone, registry import, valuation height coefficient)
    public class StatisticsThousandthsAndRoadTests
    {
        [Fact]
        public void CharacteristicValueWithMoreThanThirtyValues()
        {
            // 31 values 1..31, mean 16, population. Three sigma: beyond the 30-entry table Nm = 6, s = (31 - 1)/6 = 5,
            // Vk = 16 - 1.645*5 = 7.775. Student: s = 9.092121, t of the table's last entry -1.697, Vk = 16 - 1.697*9.092121 = 0.570670
            Stat.data = Enumerable.Range(1, 31).Select(i => (double)i).ToList();
            Stat.tipologia = Stat.TipologiaValore.popolazione;
            Stat.distribuzione = Stat.DistribuzioneValore._3sigma;
            Stat.calcStat();
            Assert.Equal(5, Stat.devstd, 6);
            Assert.Equal(7.775, Stat.Vk, 6);
            Stat.distribuzione = Stat.DistribuzioneValore.student;
            Stat.calcStat();
            Assert.Equal(0.570670, Stat.Vk, 5);
        }

        [Fact]
        public void ThousandthsOfPlainAndCombinedTables()
        {
            // A ownership without coefficients (plain area), B ownership on virtual area, C = 50% A + 50% B. U1 and U2 each
            // have a room named Cucina: 30 m2 (coeff 1) and 10 m2 (coeff 0.5).
            // A: 30/40 -> 750, 250; B: 30/35 -> 857.142857, 5/35 -> 142.857143; C: 803.571429, 196.428571 (each unit its own room)
            TabMil ms = new TabMil();
            ms.addTabellaProprietà("A", false, false);
            ms.addTabellaProprietà("B", false, true);
            ms.addTabellaCombinata("C", 1, 50, 2, 50);
            int u1 = ms.addUnità("U1", 1.0, "A B C", 0, "P1");
            int u2 = ms.addUnità("U2", 1.0, "A B C", 0, "P1");
            ms.addVano("Cucina", "Cucina", "U1", u1, 1.0, 30, 0, 0, "", "P1");
            ms.addVano("Cucina", "Cucina", "U2", u2, 0.5, 10, 0, 0, "", "P1");
            ms.calc();
            Assert.Equal(new[] { 750, 250, 857.142857, 142.857143, 803.571429, 196.428571 },
                ms.unitaM.Select(u => System.Math.Round(u.millesimi, 6)).ToArray());
        }

        [Fact]
        public void LiftTableGivesTheExcludedFloorNoThousandths()
        {
            // A ownership (U1 and U2 60 m2 each: 500, 500), then L lift excluding floor P0: U1 on P0 takes 0, not its 500 of A
            TabMil ms = new TabMil();
            ms.addTabellaProprietà("A", false, true);
            ms.addTabellaAscensore("L", false, false, 100, 0, "P0", 0);
            int u1 = ms.addUnità("U1", 1.0, "A L", 0, "P0");
            int u2 = ms.addUnità("U2", 1.0, "A L", 300, "P1");
            ms.addVano("V1", "Camera", "U1", u1, 1.0, 60, 0, 0, "", "P0");
            ms.addVano("V2", "Camera", "U2", u2, 1.0, 60, 0, 0, "", "P1");
            ms.calc();
            TabMil.cunita[] lift = ms.unitaM.Where(u => u.tab == "L").ToArray();
            Assert.Equal("U1", lift[0].name);
            Assert.Equal(0, lift[0].millesimi, 6);
        }

        [Fact]
        public void RoadDesignValues()
        {
            // clothoid: category C (Extraurbano C1, Vp 80 km/h), R = 300 m: lower bounds 0.021*80^2 = 134.4 (it took 0.0021: 13.44),
            // the dynamic one (qmax 7, fT 0.13) 2.90 and R/3 = 100, capped at R -> Amin = 134.4
            csiComponent c = Start.Calculator();
            csiCalcParametriStradali p = Start.AddObject(c, new csiCalcParametriStradali(c));
            p.Tipo = Strade._ListofTipoStrada[2];
            p.Raggio = 300;
            Assert.Equal(134.4, p.Amin, 6);
            // stopping distance at 80 km/h on the flat: 22.222 m/s * 1 s + 22.222^2/(2*9.81*0.31) = 103.414 m
            Assert.Equal(103.414416, Strade.getDa(80, 0), 5);
            // grades +1% then +3% make a sag, -1% then -3% a crest
            Assert.False(Strade.isDosso(1, 3));
            Assert.True(Strade.isDosso(-1, -3));
            // sag radius with D = 50 <= L = 100 and a 1 degree beam: 50^2/(2*(0.5 + 50*sin 1deg)) = 910.667 m
            Assert.Equal(910.666978, Strade.calcRvSacca(2, 100, 50), 5);
        }

        [Fact]
        public void ThermalZoneVentilationAndLoadedElements()
        {
            // Hv = 0.34 * 0.3 air changes * net volume 0.7*1000 = 71.4 W/K; loaded lines: vertical M1 S 12, spess 30, U 2,
            // horizontal S1 S 50, spess 25, U 1
            ZonaTermica z = new ZonaTermica("Napoli", 1000, 100);
            Assert.Equal(71.4, z.getHv(), 6);
            string f = Path.Combine(Path.GetTempPath(), "zona44h4.txt");
            File.WriteAllLines(f, new[] { "[OPACHE-V]", "M1 Muro 12 30 0 E N 2", "", "[OPACHE-H]", "S1 Solaio 50 25 0 T 1" });
            z.load(f);
            ElementoDisperdente m = z.elementi_opachi_verticali.Single();
            ElementoDisperdente s = z.elementi_opachi_orizzontali.Single();
            Assert.Equal(new double[] { 12, 30, 2, 50, 25, 1 }, new[] { m.S, m.spess, m.U, s.S, s.spess, s.U });
        }

        [Fact]
        public void RegistryImportKeepsTheRegistrations()
        {
            // a new record A1 with a professional order without date and a chamber of commerce registered 15 March 2020:
            // both are stored, the date as dd/MM/yyyy, and read back as 15 March 2020
            csiComponent c = Start.Calculator();
            Start.Register(c, new csiCategoriaAnagrafica(c), new csiAnagrafica(c));
            string f = Path.Combine(Path.GetTempPath(), "ana44h4.xml");
            File.WriteAllText(f, "<ArchivioAnagrafica><Anagrafica Codice=\"A1\" Cognome=\"Rossi\">" +
                "<OrdineProfessionale Ente=\"Ordine Ingegneri\" Num=\"123\"/>" +
                "<CCIAA Ente=\"CCIAA Torino\" Num=\"456\" Data=\"2020-03-15\"/></Anagrafica></ArchivioAnagrafica>");
            Assert.True(new csiAnagrafica(c).loadExternalData(f));
            csiAnagrafica a = (csiAnagrafica)c.getObject(100, "Codice", "A1");
            Assert.StartsWith("Ordine Ingegneri;123;", a.getVarS("OrdineProfessionale"));
            Assert.Equal("CCIAA Torino;456;15/03/2020", a.getVarS("CCIAA"));
            Assert.Equal(new System.DateTime(2020, 3, 15), ((csiAnagrafica)c.getObject(100, "Codice", "A1")).CCIAA.Data);
        }

        [Fact]
        public void ValuationTakesTheUnitsHeightCoefficient()
        {
            // a unit with internal height "oltre 300 cm": the seeded Altezza record gives 1.05
            csiComponent c = Start.Library(Start.Record, Path.Combine(Path.GetTempPath(), "model.stima"));
            Start.Register(c, new csiPiano(c), new csiVano(c), new csiUnitaImmobiliare(c), new csiCoefficienteUnitaStiImm(c));
            csiCoefficienteUnitaStiImm.checkCoeff(c);
            csiUnitaImmobiliare u = Start.AddOnce(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1"; u.AltezzaInterna = "oltre 300 cm";
            StiImm.Immobile imm = new StiImm.Immobile("U1");
            csiCoefficienteUnitaStiImm.fillUnità(c, u, imm);
            Assert.Equal(1.05, imm._klist["UI.AltezzaInterna"], 6);
        }
    }
}
