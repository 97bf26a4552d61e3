using System;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // family E (second part): hydrology and hydraulics calculators on the hydraulic calculator file (.hydrocalc) as the host
    // opens it; each object is registered on the component and added through it as the program adds a new object, then run
    // through its commands (ExecuteAction: 99 = data changed -> recalc, or the command's title).
    public class HydrologyJobTests2
    {
        static csiComponent Component()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc"));
            Assert.NotNull(c);
            return c;
        }

        static T Add<T>(csiComponent c, T proto) where T : csiObject
        {
            // as the component adds a new object: clone of the registered object, new row, defaults
            c.registerObject(proto);
            c.createDataSet();
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        static bool Run(csiObject o, string command)
        {
            return o.ExecuteAction(null, o.getCommands()[command].cmd, 0, 0, "");
        }

        // data changed in the property grid: the calculators (selviRen*) take it as action 99; on other objects the host
        // calls recalc with the property's name
        static bool Changed(csiObject o, string name)
        {
            return o is selviRenObject || o is csiVerIdrData ? o.ExecuteAction(null, 99, 0, 0, name) : o.recalc(name);
        }

        [Fact]
        public void RainLawGrowthFactorsFromAnnualMaxima()
        {
            // E1 calcola: two years at station S, the second year three times the first for every duration:
            // mean h = 2 h1, population s = h1 -> cv = 0.5 for each duration; Kp = 1.795*0.5/(1 - 0.45*0.5) = 1.15806
            // Kt(T) = (1 - Kp log10 ln(T/(T-1))) / (1 + 0.251 Kp): K1 = 1 -> 1; K2 = 20 -> 1.93219; K3 = 30 -> 2.09356
            csiComponent c = Component();
            c.registerObject(new csiStazionePioggia(c));
            c.registerObject(new csiMassimiAnnualiPioggia(c));
            c.createDataSet();
            csiStazionePioggia.add(c, "S");
            csiMassimiAnnualiPioggia.add(c, "S", 2001, 10, 20, 30, 40, 50, 5, 6, 7, 8);
            csiMassimiAnnualiPioggia.add(c, "S", 2002, 30, 60, 90, 120, 150, 15, 18, 21, 24);
            csiLeggePioggia lp = Add(c, new csiLeggePioggia(c));
            lp.setVar("Stazione", "S");
            lp.calcola();
            Assert.Equal(1, lp.getVarD("Kt1"), 6);
            Assert.Equal(1.93219, lp.getVarD("Kt2"), 5);
            Assert.Equal(2.09356, lp.getVarD("Kt3"), 5);
        }

        [Fact]
        public void BasinPeakFlowGiandotti()
        {
            // E2 Giandotti: Tc = (4 sqrt(4) + 1.5*2) / (0.8 sqrt(25)) = 11/4 = 2.75 h; Ip = 62 * 2.75^0.5 / 2.75 = 37.3874 mm/h
            // Q = Phi Ip A / 3.6 = 0.3 * 37.3874 * 4 / 3.6 = 12.4625 m3/s
            csiComponent c = Component();
            selviRenPortataBacino o = Add(c, new selviRenPortataBacino(c));
            o.Area = 4; o.L = 2; o.H = 25;
            Assert.True(Changed(o, "H"));
            Assert.Equal(2.75, o.Tc, 6);
            Assert.Equal(12.46247, o.Q, 4);
        }

        [Fact]
        public void InvarianceRainOnlyMethodMinimumVolume()
        {
            // E4 on one draining area of 10000 m2, Phi 0.5; constant outflow Qmax = 10 l/s/ha -> Qu = 1 ha * 0.5 * 10 = 5 l/s
            // Dw = (Qmax / (2.78 Phi a n))^(1/(n-1)) = (10/34.75)^-2 = 12.0756 h; Wmin = 10*0.5*50*Dw^0.5 - 3.6*10*Dw
            // = 868.75 - 434.7225 = 434.0275 m3/ha -> Vmin_calc = 434.0275 m3; to = 100 m3 / (5*3.6) = 5.5556 h
            csiComponent c = Component();
            csiAreaColante area = Add(c, new csiAreaColante(c));
            area.setVar("Superficie", 10000); area.setVar("Phi", 0.5);
            csiInvarianzaMetodoSolePiogge o = Add(c, new csiInvarianzaMetodoSolePiogge(c));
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
            // E5 "Calcolo volumi": 5 x 2 m basin, inflow 0.01 m3/s for 30 steps of a minute, outlet weir above the top (no
            // outflow): volume 0.01*60*30 = 18 m3 (H = 1.8 m); design volume 10 m2 * 2 m = 20 m3 -> "Volume sufficiente"
            csiComponent c = Component();
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazioneInvaso o = Add(c, new csiLaminazioneInvaso(c));
            o.TipoQe = "Portata costante"; o.Qe = 0.01; o.Te = 60; o.Ts = 30;
            o.FormaInvaso = "rettangolare"; o.LungInvaso = 5; o.LargInvaso = 2; o.HmaxInvaso = 2;
            o.Svuotamento = "stramazzo di tipo Bazin"; o.zSoglia = 10;
            Assert.True(Run(o, "Calcolo volumi"));
            Assert.Equal(18, o.Vmax_inv, 6);
            Assert.Equal("Volume sufficiente", o.Verifica);
        }

        [Fact]
        public void OpenChannelCircularHalfFullAndRatingTable()
        {
            // E6 circular D = 1 m, Gauckler-Strickler K = 70, slope 1 %, h = 0.5 m: A = pi/8 = 0.392699, R = D/4 = 0.25
            // Q = 70 * 0.392699 * 0.25^(2/3) * 0.01^0.5 = 1.09090 m3/s; V = Q/A = 2.77795 m/s; filling 50 %
            csiComponent c = Component();
            c.registerObject(new csiVerIdrData(c));
            csiVerIdrUniformePeloLiberoCirc o = Add(c, new csiVerIdrUniformePeloLiberoCirc(c));
            o.K = 70; o.Pendenza = 1; o.D = 1;
            Assert.True(Changed(o, "Pendenza"));   // the section's height (1 m) bounds the depth a user may give
            o.h = 0.5;
            Assert.True(Changed(o, "h"));
            Assert.Equal(1.09090, o.Q, 4);
            Assert.Equal(2.77795, o.V, 4);
            Assert.Equal(50, o.getVarD("Gr"), 6);

            // E6 "Scala di Deflusso - Tabella" / E9: one data row each 0.1 m up to the top; E9 recalc of a row (h = 0.5)
            // gives the same flow and velocity (its Q from the table, V from the section)
            Assert.True(Run(o, "Scala di Deflusso - Tabella"));
            Assert.Equal(10, c.getDataCount(3196));
            csiVerIdrData d = (csiVerIdrData)c.getObject(3196, 5);
            Assert.Equal(0.5, d.getVarD("h"), 6);
            Assert.Equal(1.09090, d.getVarD("Q"), 4);
            Assert.True(Changed(d, "h"));
            Assert.Equal(2.77795, d.getVarD("V"), 4);
            Assert.Equal(50, d.getVarD("Gr"), 6);
        }
    }
}
