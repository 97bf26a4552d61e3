using System;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: lightning structure import, thrust blocks, pipe traffic loads and moduli, seismic spectra
    public class TimberChecksLoadsAndSeismicSoilTests
    {
        [Fact]
        public void LightningStructureImportReadsEveryRiskField()
        {
            // a LARS3 file whose structure line has 17 fields: NG 4, position 2, L 20, W 10, H 10, HP 0, Pb 0, PEb 0, Ks1 1,
            // people 50, % victims 2, presence 876 h, users served 30, value 1000, value with systems 2000, % damaged 5, goods outside 3000:
            // each field lands in its own property (before, field 12 overwrote the people count and field 11 was dropped:
            // R1nt 30, R1te 0, R2nt 0)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.handleCommand = Start.Calculate;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            Start.Register(c, new csiStrutturaRF(c));
            string file = Path.Combine(Path.GetTempPath(), "lars3-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "4 2 20 10 10 0 0 0 1 50 2 876 30 1000 2000 5 3000\n");
            csiStrutturaRF.importFromLARS3(c, file);
            File.Delete(file);
            csiStrutturaRF s = (csiStrutturaRF)c.getObjects(560)[0];
            Assert.Equal(50, s.R1nt);
            Assert.Equal(2, s.R1Lfe);
            Assert.Equal(876, s.R1te);
            Assert.Equal(30, s.R2nt);
            Assert.Equal(1000, s.R3ct);
            Assert.Equal(3000, s.R4ce);
        }

        [Fact]
        public void ThrustBlockAtAnEndCapOrReducerTakesThePressureInBar()
        {
            // end cap on a 300 mm pipe tested at Pc 10 bar (the block as in StructuralJobTests4): R = 10 x 100 kN/m2 x pi 0.3^2 / 4
            // = 70.6858 kN, half the thrust of a 180 deg bend at the same pressure (2 p A); a 300 -> 200 reducer:
            // 1000 x pi (0.09 - 0.04) / 4 = 39.2699 kN (before, the pressure was taken without its bar -> kN/m2 factor: 0.706858 kN)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = Path.Combine(Path.GetTempPath(), "blocchi.blanc");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiVerificaBloccoAncoraggio(c));
            c.createDataSet();
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.G1_fav = 1; k.G1_sfav = 1.3; k.TauBlk = 1.1; k.RibBlk = 1.15; k.QlimBlk = 1.4;
            csiVerificaBloccoAncoraggio b = Start.AddRegistered(c, new csiVerificaBloccoAncoraggio(c));
            b.TipoPosizione = "estremità"; b.diametro = 300; b.Pc = 10; b.Pt = 1;
            b.Lmax = 2; b.Lmin = 2; b.hs = 0.5; b.hi = 1; b.Ss = 0.5; b.Si = 0.5; b.H = 2;
            b.gamma_t = 18; b.phi = 30; b.coesione = 0; b.Kp = 3; b.fa = 0.5;
            b.ExecuteAction(null, 99, 0, 0, "H");
            Assert.Equal(70.6858, b.R, 4);
            Assert.Equal(BloccoAncoraggio.calcSpintaCurvaPlanimetrica(300, 10, 180) / 2, b.R, 6);
            Assert.Equal(39.2699, BloccoAncoraggio.calcSpintaCambioDiametro(300, 200, 10), 4);
        }

        [Fact]
        public void PipeTrafficLoadOfTheArbitraryConvoysAndHT60()
        {
            // pipe De 200 mm under 1 m of cover, roads (Fd = 1 + 0.3/1 = 1.3): Cd(0) at X = 0.1, Z = 0.5 is 0.0456 ln 0.5 + 0.11 = 0.0783925;
            // the convoy picked from the list, passed as its position minus one (as the pipe check passes it):
            // "convoglio qualsiasi a 3 assi" with a 50 kN wheel: (1.51 + 0.42 x 0.2) x Cd x 50 x 1.3 = 8.1223 kN/m (it was 0: no case);
            // "convoglio qualsiasi a 2 assi": (1.33 + 0.31 x 0.2) x Cd x 50 x 1.3 = 7.0930 kN/m (it took the 3-axle formula);
            // "HT 60" (3 axles, wheel 100 kN as its setter gives): 16.2445 kN/m (it took the 2-axle formula: 14.1860)
            CondInt.posa_Hr = 1;
            CondInt.tubaz_De = 200;
            CondInt.carichi_Fd = ExtStrings.indexOf("strade e autostrade", CondInt._ListofFattoreDinamico) - 1;
            double cd = 0.0456 * Math.Log(0.5) + 0.11;
            CondInt.carichi_QmaxRuota = 50;
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf("convoglio qualsiasi a 3 assi", CondInt._ListofTipoConvoglio) - 1;
            Assert.Equal(1.594 * cd * 50 * 1.3, CondInt.CalcolaPvc(), 9);
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf("convoglio qualsiasi a 2 assi", CondInt._ListofTipoConvoglio) - 1;
            Assert.Equal(1.392 * cd * 50 * 1.3, CondInt.CalcolaPvc(), 9);
            CondInt.carichi_QmaxRuota = 100;
            CondInt.carichi_TipoConvoglio = ExtStrings.indexOf("HT 60", CondInt._ListofTipoConvoglio) - 1;
            Assert.Equal(16.2445, CondInt.CalcolaPvc(), 4);
        }

        [Fact]
        public void PipeModulusOfThePlasticMaterialsOfTheList()
        {
            // a pipe check whose type has no Et takes the modulus of the material picked from the list: "pvc" 3000, "prfv" 25000,
            // "pead" 900 MPa, as for "PVC", "PRFV", "PeAD" (before, the lower-case names fell to the 1000 of an unknown material)
            Assert.Equal(3000, CondInt.getModuloE("pvc"));
            Assert.Equal(25000, CondInt.getModuloE("prfv"));
            Assert.Equal(900, CondInt.getModuloE("pead"));
            Assert.Equal(3000, CondInt.getModuloE("PVC"));
        }

        [Fact]
        public void SeismicPeriodsOfSoilsCAndD()
        {
            // ag = 0.25 g, Tc* = 0.3 s: soil C Cc = 1.05 x 0.3^-0.33 = 1.5622, Tc = 0.4687 -> 0.47, Tb = 0.1562 -> 0.16;
            // soil D Cc = 1.25 x 0.3^-0.5 = 2.2822, Tc = 0.6847 -> 0.68, Tb = 0.2282 -> 0.23
            // (before, the two coefficients were swapped: C 0.56 / 0.19, D 0.58 / 0.19)
            csiComponent c = Start.Library(Start.Record);
            csiCalcAzioniSisma s = Start.Add(c, new csiCalcAzioniSisma(c));
            s.ag = 0.25 * 9.81; s.Tc_star = 0.3; s.Altezza = 10; s.W = 1000;
            s.Suolo = "C";
            Assert.True(s.ExecuteAction(null, 99, 0, 0, "Suolo"));
            Assert.Equal(0.47, s.Tc, 6);
            Assert.Equal(0.16, s.Tb, 6);
            s.Suolo = "D";
            Assert.True(s.ExecuteAction(null, 99, 0, 0, "Suolo"));
            Assert.Equal(0.68, s.Tc, 6);
            Assert.Equal(0.23, s.Tb, 6);
        }

        [Fact]
        public void VerticalSpectrumUsesItsOwnPeriodsAndSoilFactor()
        {
            // soil C, T1, ag = 0.25 g, Fo 2.2, Tc* 0.3, eta 1: Fv = 1.35 x 2.2 x 0.25^0.5 = 1.485; the vertical spectrum has
            // Ss = 1, TB 0.05, TC 0.15, TD 1 s: Sve(0.1) = ag Fv = 3.641963, Sve(0.5) = ag Fv 0.15/0.5 = 1.092589,
            // Sve(2) = ag Fv 0.15 x 1 / 4 = 0.136574, Sve(0.025) = ag Fv (0.5 + 0.5 / 1.485) = 3.047231
            // (before, it took the horizontal Ss 1.37, Tb, Tc and Td within the vertical branches, and Fo for Fv below TB)
            string suolo = NTC18.Sisma.suolo, topografia = NTC18.Sisma.topografia;
            double ag = NTC18.Sisma.ag, fo = NTC18.Sisma.Fo, tc = NTC18.Sisma.Tc_star, eta = NTC18.Sisma.eta;
            try
            {
                NTC18.Sisma.suolo = "C"; NTC18.Sisma.topografia = "T1";
                NTC18.Sisma.ag = 0.25 * 9.81; NTC18.Sisma.Fo = 2.2; NTC18.Sisma.Tc_star = 0.3; NTC18.Sisma.eta = 1;
                NTC18.Sisma.calc();
                double agFv = 0.25 * 9.81 * 1.485;
                Assert.Equal(agFv, NTC18.Sisma.Sve(0.1), 9);
                Assert.Equal(agFv * 0.15 / 0.5, NTC18.Sisma.Sve(0.5), 9);
                Assert.Equal(agFv * 0.15 / 4, NTC18.Sisma.Sve(2), 9);
                Assert.Equal(agFv * (0.5 + 0.5 / 1.485), NTC18.Sisma.Sve(0.025), 9);
            }
            finally
            {
                NTC18.Sisma.suolo = suolo; NTC18.Sisma.topografia = topografia;
                NTC18.Sisma.ag = ag; NTC18.Sisma.Fo = fo; NTC18.Sisma.Tc_star = tc; NTC18.Sisma.eta = eta;
                NTC18.Sisma.calc();
            }
        }
    }
}
