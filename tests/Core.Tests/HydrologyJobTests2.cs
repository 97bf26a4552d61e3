using System;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // second part: hydrology and hydraulics calculators on the hydraulic calculator file (.hydrocalc) as the host
    // opens it; each object is registered on the component and added through it as the program adds a new object, then run
    // through its commands (ExecuteAction: 99 = data changed -> recalc, or the command's title).
    public class HydrologyJobTests2
    {
        // data changed in the property grid: the calculators (csiCalc*) take it as action 99; on other objects the host
        // calls recalc with the property's name
        static bool Changed(csiObject o, string name)
        {
            return o is csiCalcObject || o is csiVerIdrData ? o.ExecuteAction(null, 99, 0, 0, name) : o.recalc(name);
        }

        [Fact]
        public void RainLawGrowthFactorsFromAnnualMaxima()
        {
            // calcola: two years at station S, the second year three times the first for every duration:
            // mean h = 2 h1, population s = h1 -> cv = 0.5 for each duration; Kp = 1.795*0.5/(1 - 0.45*0.5) = 1.15806
            // Kt(T) = (1 - Kp log10 ln(T/(T-1))) / (1 + 0.251 Kp): K1 = 1 -> 1; K2 = 20 -> 1.93219; K3 = 30 -> 2.09356
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiStazionePioggia(c));
            c.registerObject(new csiMassimiAnnualiPioggia(c));
            c.createDataSet();
            csiStazionePioggia.add(c, "S");
            csiMassimiAnnualiPioggia.add(c, "S", 2001, 10, 20, 30, 40, 50, 5, 6, 7, 8);
            csiMassimiAnnualiPioggia.add(c, "S", 2002, 30, 60, 90, 120, 150, 15, 18, 21, 24);
            csiLeggePioggia lp = Start.Add(c, new csiLeggePioggia(c));
            lp.setVar("Stazione", "S");
            lp.calcola();
            Assert.Equal(1, lp.getVarD("Kt1"), 6);
            Assert.Equal(1.93219, lp.getVarD("Kt2"), 5);
            Assert.Equal(2.09356, lp.getVarD("Kt3"), 5);
        }

        [Fact]
        public void BasinPeakFlowGiandotti()
        {
            // Giandotti: Tc = (4 sqrt(4) + 1.5*2) / (0.8 sqrt(25)) = 11/4 = 2.75 h; Ip = 62 * 2.75^0.5 / 2.75 = 37.3874 mm/h
            // Q = Phi Ip A / 3.6 = 0.3 * 37.3874 * 4 / 3.6 = 12.4625 m3/s
            csiComponent c = Start.Default("hydrocalc");
            csiCalcPortataBacino o = Start.Add(c, new csiCalcPortataBacino(c));
            o.Area = 4; o.L = 2; o.H = 25;
            Assert.True(Changed(o, "H"));
            Assert.Equal(2.75, o.Tc, 6);
            Assert.Equal(12.46247, o.Q, 4);
        }

        [Fact]
        public void InvarianceRainOnlyMethodMinimumVolume()
        {
            // on one draining area of 10000 m2, Phi 0.5; constant outflow Qmax = 10 l/s/ha -> Qu = 1 ha * 0.5 * 10 = 5 l/s
            // Dw = (Qmax / (2.78 Phi a n))^(1/(n-1)) = (10/34.75)^-2 = 12.0756 h; Wmin = 10*0.5*50*Dw^0.5 - 3.6*10*Dw
            // = 868.75 - 434.7225 = 434.0275 m3/ha -> Vmin_calc = 434.0275 m3; to = 100 m3 / (5*3.6) = 5.5556 h
            csiComponent c = Start.Default("hydrocalc");
            csiAreaColante area = Start.Add(c, new csiAreaColante(c));
            area.setVar("Superficie", 10000); area.setVar("Phi", 0.5);
            csiInvarianzaMetodoSolePiogge o = Start.Add(c, new csiInvarianzaMetodoSolePiogge(c));
            o.Qmax = 10; o.a = 50; o.n = 0.5; o.Vol = 100;
            Assert.True(Changed(o, "Vol"));
            Assert.Equal(5, o.Qu, 6);
            Assert.Equal(12.075625, o.Dw, 6);
            Assert.Equal(434.0275, o.Vmin_calc, 4);
            Assert.Equal(5.5556, o.to, 4);
        }

        [Fact]
        public void DetentionBasinVolumesUnderConstantInflow()
        {
            // "Calcolo volumi": 5 x 2 m basin, inflow 0.01 m3/s for 30 steps of a minute, outlet weir above the top (no
            // outflow): volume 0.01*60*30 = 18 m3 (H = 1.8 m); design volume 10 m2 * 2 m = 20 m3 -> "Volume sufficiente"
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazioneInvaso o = Start.Add(c, new csiLaminazioneInvaso(c));
            o.TipoQe = "Portata costante"; o.Qe = 0.01; o.Te = 60; o.Ts = 30;
            o.FormaInvaso = "rettangolare"; o.LungInvaso = 5; o.LargInvaso = 2; o.HmaxInvaso = 2;
            o.Svuotamento = "stramazzo di tipo Bazin"; o.zSoglia = 10;
            Assert.True(Start.Run(o, "Calcolo volumi"));
            Assert.Equal(18, o.Vmax_inv, 6);
            Assert.Equal("Volume sufficiente", o.Verifica);
        }

        [Fact]
        public void OpenChannelCircularHalfFullAndRatingTable()
        {
            // circular D = 1 m, Gauckler-Strickler K = 70, slope 1 %, h = 0.5 m: A = pi/8 = 0.392699, R = D/4 = 0.25
            // Q = 70 * 0.392699 * 0.25^(2/3) * 0.01^0.5 = 1.09090 m3/s; V = Q/A = 2.77795 m/s; filling 50 %
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiVerIdrData(c));
            csiVerIdrUniformePeloLiberoCirc o = Start.Add(c, new csiVerIdrUniformePeloLiberoCirc(c));
            o.K = 70; o.Pendenza = 1; o.D = 1;
            Assert.True(Changed(o, "Pendenza"));   // the section's height (1 m) bounds the depth a user may give
            o.h = 0.5;
            Assert.True(Changed(o, "h"));
            Assert.Equal(1.09090, o.Q, 4);
            Assert.Equal(2.77795, o.V, 4);
            Assert.Equal(50, o.getVarD("Gr"), 6);

            // "Scala di Deflusso - Tabella": one data row each 0.1 m up to the top; the recalc of a row (h = 0.5)
            // gives the same flow and velocity (its Q from the table, V from the section)
            Assert.True(Start.Run(o, "Scala di Deflusso - Tabella"));
            Assert.Equal(10, c.getDataCount(3196));
            csiVerIdrData d = (csiVerIdrData)c.getObject(3196, 5);
            Assert.Equal(0.5, d.getVarD("h"), 6);
            Assert.Equal(1.09090, d.getVarD("Q"), 4);
            Assert.True(Changed(d, "h"));
            Assert.Equal(2.77795, d.getVarD("V"), 4);
            Assert.Equal(50, d.getVarD("Gr"), 6);
        }
        [Fact]
        public void GraduallyVariedFlowRectangularProfile()
        {
            // rectangular B = 2 m, Gauckler-Strickler K = 70, slope 0.1 %, Q = 2 m3/s: critical depth (Q^2/(g B^2))^(1/3)
            // = (4/(9.81*4))^(1/3) = 0.46714 m; normal depth from 70 * 2h (2h/(2+2h))^(2/3) 0.001^0.5 = 2: hu = 0.78221 m (> hc)
            // "Risultati" from ho = 1 m: the profile starts at E = 1 + (2/(2*1))^2/(2*9.81) = 1.05097 m
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiPrfCorData(c));
            csiVerIdrPermanentePeloLiberoRett o = Start.Add(c, new csiVerIdrPermanentePeloLiberoRett(c));
            o.B = 2; o.H = 2; o.Formula = "Gauckler-Strickler"; o.K = 70; o.Pendenza = 0.1; o.Q = 2; o.ho = 1; o.L = 1000;
            Assert.True(Changed(o, "Q"));
            Assert.Equal(0.467, o.hc, 3);   // found by bisection
            Assert.Equal(0.782, o.hu, 3);
            Assert.Equal("ALVEO A DEBOLE PENDENZA", o.Alveo);
            Assert.True(Start.Run(o, "Risultati"));
            Assert.True(c.getDataCount(3167) > 1);
            Assert.Equal(1.05097, c.getObject(3167, 1).getVarD("H"), 4);   // the row's energy head (its h shares the field)
        }

        [Fact]
        public void PressurePipeHeadLoss()
        {
            // Gauckler-Strickler Ks = 100, D = 0.2 m, Q = 20 l/s, L = 1000 m:
            // J = 10.294 / Ks^2 / D^5.33 * Q^2 = 10.294e-4 / 0.2^5.33 * 0.02^2 = 0.0021885; DH = J L = 2.1885 m
            csiComponent c = Start.Default("hydrocalc");
            csiVerIdrPermanentePressioneCirc o = Start.Add(c, new csiVerIdrPermanentePressioneCirc(c));
            o.Formula = "Gauckler-Strickler"; o.K = 100; o.D = 0.2; o.Q = 20; o.L = 1000;
            Assert.True(Changed(o, "Q"));
            Assert.Equal(0.0021885, o.J, 7);
            Assert.Equal(2.1885, o.DH, 4);
        }

        [Fact]
        public void GratedInletEfficiency()
        {
            // grate 0.3 x 0.3 m (width l and length L share one field of the data row) on a 0.6 m gutter:
            // E0 = 1 - (1 - 0.3/0.6)^(8/3) = 84.251 %; along the current v = 1 m/s < vo = 2.54*0.3^0.51 -> R1 = 1;
            // R2 = 1/(1 + 0.083*1^1.8/(1*0.3^2.3)) = 0.43040; E = R1 E0 + R2 (1 - E0) = 91.029 %; Qc = 20 * 0.91029 = 18.206 l/s
            csiComponent c = Start.Default("hydrocalc");
            csiCalcCaditoiaGriglia o = Start.Add(c, new csiCalcCaditoiaGriglia(c));
            o.l = 0.3; o.b = 0.6; o.L = 0.3; o.J = 1; o.v = 1; o.Q = 20;
            Assert.True(Changed(o, "Q"));
            Assert.Equal(84.251, o.getVarD("E0"), 3);
            Assert.Equal(91.029, o.E, 3);
            Assert.Equal(18.206, o.Qc, 3);
        }

        [Fact]
        public void SewageLiftStationCycle()
        {
            // 1000 inhabitants * 250 l/d, Kp = 2, Kr = 0.8: Qp = 250*1000*2*0.8/86400 = 4.63 l/s, pumps Q = 1.5 Qp = 6.945 l/s
            // wet volume Vu = 1 m3: filling 1000/4.63 = 216 s ("4 min"), emptying 1000/(6.945-4.63) = 432 s ("7 min"),
            // starts 3600/648 = 5.56 per hour; rising main D = 100 mm: V = 0.006945/(pi 0.1^2/4) = 0.88 m/s
            csiComponent c = Start.Default("hydrocalc");
            csiCalcSollevamentoFogna o = Start.Add(c, new csiCalcSollevamentoFogna(c));
            o.Dotazione = 250; o.Abitanti = 1000; o.Kp = 2; o.Kr = 0.8; o.Vu = 1; o.D = 100;
            Assert.True(Changed(o, "Abitanti"));
            Assert.Equal(4.63, o.Qp, 6);
            Assert.Equal(6.945, o.Q, 6);
            Assert.Equal("4 min", o.Tr);
            Assert.Equal("7 min", o.Ts);
            Assert.Equal(5.56, o.Attacchi, 6);
            Assert.Equal(0.88, o.V, 6);
        }
    }
}
