using selbeZa;
using Xunit;

namespace Core.Tests
{
    // structural and geotechnical calculators, on the calculator files (.strucalc, .geocalc: library files whose
    // domain registers the calculators, created once on open) opened as the host opens them; the calculator is the
    // component's object, run as the property grid runs it (data changed: action 99)
    public class StructuralJobTests2
    {
        static T Calc<T>(csiComponent c, int ot_type) where T : csiObject
        {
            T o = (T)c.getObject(ot_type, 1);
            Assert.NotNull(o);
            return o;
        }

        static T Section<T>(int ot_type) where T : csiCalcVerCA
        {
            // C25/30 and B450C as the material picker fills them; 30x60 cm, covers 3 cm (defaults)
            T s = Calc<T>(Start.Default("strucalc"), ot_type);
            s.fck = 25; s.fctm = 2.56; s.fyk = 450; s.Es = 210000;
            return s;
        }

        [Fact]
        public void WindPressureOnBuilding()
        {
            // zone 1 at 0 m: vref = 25 m/s, Tr = 50 years: alfa_r = 1, qb = 0.5*1.25*25^2 = 390.625 N/m2
            // exposure II (kr 0.19, z0 0.05): ce(10) = 0.19^2*ln(200)*(7+ln(200)) = 2.3523; windward wall pe = qb*ce*0.8 = 735.09
            csiCalcAzioniVento v = Calc<csiCalcAzioniVento>(Start.Default("strucalc"), 3273);
            v.Esposizione = "II";
            v.z = 10;
            v.ExecuteAction(null, 99, 0, 0, "z");
            Assert.Equal(390.625, v.qb, 3);
            Assert.Equal(2.3523, v.ce, 4);
            Assert.Equal(735.09, v.pe_psopra, 2);
        }

        [Fact]
        public void SeismicSpectrumAndStaticForce()
        {
            // ag = 0.25 g, soil C, Tc* = 0.3 s: Ss = 1.7-0.6*2.2*0.25 = 1.37, Cc = 1.05*0.3^-0.33 = 1.5622,
            // Tc = 0.4687 -> 0.47, Tb = 0.1562 -> 0.16, Td = 4*0.25+1.6 = 2.6; H = 10 m: T1 = 0.075*10^0.75 = 0.4218 (Tb<T1<Tc),
            // q = 3*1.05*0.8 = 2.52: Sd = 2.4525*1.37*2.2/2.52 = 2.9333 m/s2; W = 1000 kN: Fh = 2.9333*1000*0.75/9.81 = 224.26 kN
            csiCalcAzioniSisma s = Calc<csiCalcAzioniSisma>(Start.Default("strucalc"), 3275);
            s.ag = 0.25 * 9.81; s.Tc_star = 0.3; s.Suolo = "C";
            s.Altezza = 10; s.W = 1000;
            s.ExecuteAction(null, 99, 0, 0, "W");
            Assert.Equal(0.47, s.Tc, 6);
            Assert.Equal(0.16, s.Tb, 6);
            Assert.Equal(2.6, s.Td, 6);
            Assert.Equal(2.52, s.q, 6);
            Assert.Equal(224.26, s.Fh, 2);
        }

        [Fact]
        public void RectangularRCSectionShearWithStirrups()
        {
            // d = 570 mm, stirrups f8/20 2 legs (default: 1.01 cm2), cot(theta) = 1:
            // VRsd = 0.9*570*101/200*391.30 = 101.37 kN; VRcd = 0.9*570*300*0.5*14.167*0.5 = 545.06 kN: VRd = 101.37 kN
            csiCalcSLURettCAT s = Section<csiCalcSLURettCAT>(3310);
            s.Aft.area = 10;
            s.ExecuteAction(null, 99, 0, 0, "N");
            Assert.Equal(101.37, s.Vrd, 2);
        }

        [Fact]
        public void RectangularRCSectionServiceStresses()
        {
            // n = 15, As = 10 cm2, d = 57: x = 5*(-1+sqrt(1+2*30*57/150)) = 19.393 cm, J = 30x^3/3+150(57-x)^2;
            // M = 100 kNm: sigma_c = M/J*x = 6.80 MPa, sigma_s = 15*M/J*(d-x) = 197.88 MPa
            csiCalcSLERettCAFS s = Section<csiCalcSLERettCAFS>(3309);
            s.Aft.area = 10;
            s.M = 100;
            s.ExecuteAction(null, 99, 0, 0, "M");
            Assert.Equal(19.393, s.xc, 3);
            Assert.Equal(6.80, s.sigmac, 2);
            Assert.Equal(197.88, s.sigmaft, 2);
        }

        [Fact]
        public void RectangularRCSectionCrackWidth()
        {
            // 5f16 (10.05 cm2, De 16 mm), bar spacing 4 cm, fctm 2.56 MPa, M = 100 kNm
            // uncracked (n 15, tension concrete n1 0.5): xct = 28.198 cm, Ict = 510,083 cm4 = 0.0051008 m4;
            // cracked: sigma_s = 196.95 MPa; at cracking (fctm/1.2/1.2) the steel-level stress 112.32 MPa:
            // eps_m = 196.95/210000*(1-(112.32/196.95)^2) = 0.000633; hc,ef = min(30+7.5*16, (600-193.9)/2) = 150 mm,
            // rho = 1005/(300*150): s_m = 2*(30+40/10)+0.4*0.125*16/rho = 103.82 mm; wk = 1.7*eps_m*s_m = 0.1117 mm
            csiCalcSLERettCAFE s = Section<csiCalcSLERettCAFE>(3311);
            s.Aft.ferri = "5f16";
            s.Interferro = 4;
            s.M = 100;
            s.ExecuteAction(null, 99, 0, 0, "M");
            Assert.Equal(28.198, s.xct, 3);
            Assert.Equal(0.0051008, s.Ict, 6);
            Assert.Equal(103.82, s.sm, 2);
            Assert.Equal(0.1117, s.Wk, 4);
        }

        [Fact]
        public void TSectionBendingWithNeutralAxisInTheFlange()
        {
            // flange 60 x 15, web 30, H = 60, As = 20 cm2: 0.8*x*60*14.167 = 20*391.30 -> x = 11.51 cm (0.8x < 15)
            // Mu = 20*3913*(57-0.4*11.51) = 4,100,589 daNcm = 410.06 kNm; M = 300: Ks = 1.37
            csiCalcSLUSezTCAFS s = Section<csiCalcSLUSezTCAFS>(3308);
            s.Base = 60; s.s_ala = 15; s.s_nervatura = 30;
            s.Aft.area = 20;
            s.M = 300;
            s.ExecuteAction(null, 99, 0, 0, "M");
            Assert.Equal(11.51, s.xc, 2);
            Assert.Equal(410.06, s.Mu, 1);
            Assert.Equal(1.37, s.Ks, 2);
        }

        static void Soil(csiComponent c, double s, double gamma, double fi, double coh)
        {
            // a borehole "S1" with one layer from the ground level (soil-wall friction 2/3 phi), and the A1+M1+R3 combination (NTC 2018 bored piles: base 1.35, shaft 1.15)
            Start.AddRegistered(c, new csiSondaggio(c)).Nome = "S1";
            csiStratoTerreno st = Start.AddRegistered(c, new csiStratoTerreno(c));
            st.Sondaggio = "S1"; st.hf = 0; st.s = s; st.gamma = gamma; st.fi = fi; st.c = coh; st.delta = 2 * fi / 3;
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.Descrizione = "A1+M1+R3"; k.QbPaliTriv = 1.35; k.QlcPaliTriv = 1.15;
        }

        [Fact]
        public void BoredPileBaseCapacityInClay()
        {
            // clay (phi 0, c 50 kPa, 19 kN/m3) down to the pile tip, D = 600 mm, L = 10 m: Nc = 9, Nq = 1
            // Qb,lim = pi*0.6^2/4*(19*10*1 + 9*50) = 0.282743*640 = 180.956 kN; Rck = 180.956/1.7 = 106.44; Rd = 106.44/1.35 = 78.84 kN
            csiComponent c = Start.Default("geocalc");
            Soil(c, 10, 19, 0, 50);
            csiCalcPortanzaPalo p = Calc<csiCalcPortanzaPalo>(c, 3279);
            p.D = 600; p.L = 10; p.Terreno = "S1"; p.Combinazione = "A1+M1+R3";
            p.ExecuteAction(null, 99, 0, 0, "L");
            Assert.Equal(1, p.getVarD("Nq"), 6);
            Assert.Equal(180.96, p.getVarD("Qblim"), 2);
            Assert.Equal(78.84, p.getVarD("Rd_punta"), 2);
        }

        [Fact]
        public void CantileverWallThrustAndSliding()
        {
            // sand (phi 30, delta 20, 18 kN/m3), vertical back, level ground, static, A1+M1 factors 1; stem 3 x 0.3 m,
            // footing 0.5 m thick, heel 1.5, toe 0.5: Coulomb ka = sin(120)^2/(sin(70)*(1+sqrt(sin(50)*sin(30)/sin(70)))^2) = 0.29731
            // S = 0.5*ka*18*3.5^2 = 32.779: H = S*cos20 = 30.802, V = S*sin20 = 11.211; wall 22.5+2.3*0.5*25 = 51.25, soil 1.5*3*18 = 81
            // N = 51.25+81+11.211 = 143.461; sliding Rd = N*tan20 = 52.216: k = 52.216/30.802 = 1.695
            csiComponent c = Start.Default("geocalc");
            Soil(c, 20, 18, 30, 0);
            csiTipo.add(c, "C20_25", "C20/25", "Calcestruzzi", "fck=20;fctk=1.5;gamma=25;sigma_amm_c=6");
            csiTipo.add(c, "B450C", "B450C", "Acciai.ca", "fyk=450;sigma_amm_f=255");
            csiCalcMuroCA m = Calc<csiCalcMuroCA>(c, 3281);
            m.H = 3; m.sp_muro = 0.3; m.Hfond = 0.5; m.Lmonte = 1.5; m.Lvalle = 0.5;
            m.TerrenoMonte = "S1"; m.Combinazione = "A1+M1+R3"; m.Verifica = "scorrimento"; m.Analisi = "statica";
            m.ExecuteAction(null, 99, 0, 0, "H");
            Assert.Equal(0.29731, m.getVarD("ka"), 5);
            Assert.Equal(30.802, m.getVarD("SpintaT_H"), 3);
            Assert.Equal(143.461, m.getVarD("Snv"), 3);
            Assert.Equal(1.695, m.getVarD("k"), 3);
        }
    }
}
