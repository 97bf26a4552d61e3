using selbeZa;
using Xunit;

namespace Core.Tests
{
    // geotechnical and structural calculators and projects, on the files the host opens
    // (.geocalc: the library domain registers its calculators and the GEO combinations), run as the property grid runs them
    public class StructuralJobTests3
    {
        static csiCombinazioneCaricoGEO Combination(csiComponent c)
        {
            // NTC 2018 A1+M1+R3: G1 1.3, Q 1.5, shallow foundations R3 2.3, permanent anchors 1.2
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.Nome = "A1M1R3"; k.Descrizione = "A1+M1+R3";
            k.G1_sfav = 1.3; k.Q_sfav = 1.5; k.QlimSup = 2.3; k.AncorPerm = 1.2;
            return k;
        }

        [Fact]
        public void ShallowFoundationBearingCapacityTerzaghi()
        {
            // borehole S1, one sand layer from the ground (phi 30, c 0, 18 kN/m3); footing 2 x 2 m at D = 1 m, Terzaghi:
            // Nq = e^(2(3pi/4-phi/2)tan phi)/(2cos^2(45+phi/2)) = 22.456, Ng = 2(Nq+1)tan phi/(1+0.4 sin 4phi) = 20.116
            // qlim = q Nq + 0.5 gamma B Ng sg = 18*22.456 + 0.5*18*2*20.116*0.8 = 693.87 kPa; Rd = 693.87*4/2.3 = 1206.74 kN
            csiComponent c = Start.Default("geocalc");
            Start.AddRegistered(c, new csiSondaggio(c)).Nome = "S1";
            csiStratoTerreno st = Start.AddRegistered(c, new csiStratoTerreno(c));
            st.Sondaggio = "S1"; st.hf = 0; st.s = 10; st.gamma = 18; st.fi = 30; st.c = 0;
            Combination(c);
            csiCalcQlim q = (csiCalcQlim)c.getObject(3292, 1);
            q.Terreno = "S1"; q.Combinazione = "A1+M1+R3"; q.Formula = "Terzaghi";
            q.B = 200; q.L = 200; q.H = 50; q.D = 100;
            q.ExecuteAction(null, 99, 0, 0, "B");
            Assert.Equal(22.46, q.getVarD("Fatt_Nq"), 2);
            Assert.Equal(693.87, q.getVarD("qlim"), 2);
            Assert.Equal(1206.74, q.getVarD("Rd_fond"), 2);
        }

        [Fact]
        public void TieRodMinimumBondLength()
        {
            // Nt = 1.3*200 + 1.5*100 = 410 kN; bulb Ds = 150*1.2 = 180 mm, sd = min(0.30/1.8, 0.25/1.8)/1.2 = 0.11574 MPa
            // L1 = 410000/(pi*180*0.11574) = 6.26 m; L2 = 410000/(pi*100*2) = 0.65 m; L3 = 410000/(pi*15.2*4*2) = 1.07 m: Lmin = 6.26 m
            csiComponent c = Start.Default("geocalc");
            Combination(c);
            csiCalcTiranti t = (csiCalcTiranti)c.getObject(3280, 1);
            t.Combinazione = "A1+M1+R3"; t.TipoTirante = "permanenti";
            t.Ng = 200; t.Nq = 100;
            t.D = 150; t.alfa = 1.2; t.sk_med = 0.3; t.sk_min = 0.25; t.Csi3 = 1.8; t.Csi4 = 1.8;
            t.Dcorr = 100; t.taucls = 2; t.d_tref = 15.2; t.n_tref = 4; t.gamma_tipotir = 1; t.delta_tipotir = 1;
            t.ExecuteAction(null, 99, 0, 0, "Ng");
            Assert.Equal(410, t.Nt, 6);
            Assert.Equal(6.26, t.L1, 6);
            Assert.Equal(0.65, t.L2, 6);
            Assert.Equal(1.07, t.L3, 6);
            Assert.Equal(6.26, t.Lmin, 6);
        }

        [Fact]
        public void DefaultGeotechnicalCombinationsReplaceTheList()
        {
            // "Genera combinazioni di default" on the combinations list of a geocalc file clears the list and writes
            // the one NTC 2018 combination of a calculator file: SLU A1+M1+R3 (G1 1.3, G2 1.5, Q 1.5; walls R 1.4, sliding 1.1)
            csiComponent c = Start.Default("geocalc");
            Combination(c);
            csiCombinazioneCaricoGEO k = (csiCombinazioneCaricoGEO)c.getObject(140);
            Assert.True(k.ExecuteAction(null, k.getCommands()["Genera combinazioni di default"].cmd, 0, 0, ""));
            csiObject[] l = c.getObjects(140);
            Assert.Single(l);
            k = (csiCombinazioneCaricoGEO)l[0];
            Assert.Equal("SLU A1+M1+R3 statica", k.Descrizione);
            Assert.Equal(1.3, k.G1_sfav, 6);
            Assert.Equal(1.5, k.Q_sfav, 6);
            Assert.Equal(1.4, k.QlimMuro, 6);
        }

        [Fact]
        public void BoltedGussetJointChecks()
        {
            // the gusset calculator (no calculator file registers it: added to a library file as a project registers it)
            // N = 100 kN, T = 50 kN on 4 bolts M16 8.8: R = sqrt(25000^2+12500^2) = 27951 N; FvRd = 0.5*800*201.06/1.25 = 64340 N
            // plate 10 mm, holes 17 mm, ftk 360: FvRd = 360*17*10/1.25 = 48960 N; welds 2 x 80 x 10 at 15 deg:
            // to = (100000 sin15 + 50000 cos15)/1600 = 46.36 MPa, tp = (100000 cos15 - 50000 sin15)/1600 = 52.28 MPa, beta1 fyk = 306
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.registerObjects();
            c.registerObject(new csiUnioneNodoFazzolettoFE(c));
            c.createDataSet();
            csiUnioneNodoFazzolettoFE u = (csiUnioneNodoFazzolettoFE)c.checkSingleObj(3306);
            u.ftb_bull = 800; u.Num_bull = 4; u.diametro_bull = 16;
            u.ftk_piastra = 360; u.spess_piastra = 10; u.dfori_piastra = 17;
            u.fyk_sald = 360; u.alfa_sald = 15; u.spess_sald = 10; u.len_sald = 80;
            u.N = 100; u.T = 50; u.M = 0;
            u.ExecuteAction(null, 99, 0, 0, "N");
            Assert.Equal(27950.85, u.FvEd_bull, 2);
            Assert.Equal(64339.82, u.FvRd_bull, 2);
            Assert.Equal(48960, u.FvRd_piastra, 6);
            Assert.Equal("OK", u.Ver_piastra);
            Assert.Equal(46.361, u.to_sald, 3);
            Assert.Equal(52.282, u.tp_sald, 3);
            Assert.Equal(306, u.FvRd1_sald, 6);
            Assert.Equal("OK", u.Ver_sald);
        }
    }
}
