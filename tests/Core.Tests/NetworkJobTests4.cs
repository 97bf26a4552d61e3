using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // fourth part: drainage network, water-surface profile, simulation player, real-time hub,
    // road-network analysis, earthworks
    public class NetworkJobTests4
    {
        static T Single<T>(csiComponent c, int type) where T : csiObject
        {
            csiObject o = c.getObject(type, 0);
            o.createDataRow();
            o.setDefault();
            c.addNewObject(o);
            return (T)o;
        }

        [Fact]
        public void DrainageNetworkRationalFlowUnderConstantIntensity()
        {
            // csiDefNet.calculate, rational method: one channel 500 m at 0.1 %, open rectangular 2 x 1 m, Ks 50,
            // Ac 10 ha, phi 0.5; rain law a = 36 mm/h, n = 1 -> i = a t^(n-1) = 36 mm/h whatever the duration:
            // Q = phi i Ac / 360 = 0.5 * 36 * 10 / 360 = 0.5 mc/s, u = Q/Ac = 50 l/s/ha;
            // uniform flow: 50 * 2h * (2h/(2+2h))^(2/3) * 0.001^0.5 = 0.5 -> h = 0.37565 m, V = 0.5/(2h) = 0.66551 m/s
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            csiReteDeflusso rete = Single<csiReteDeflusso>(c, csiObjectType.ReteDeflusso);
            rete.LungCalcAutom = true;
            rete.PendCalcAutom = true;
            Single<csiCalcoloReteDeflusso>(c, csiObjectType.CalcoloReteDeflusso).Metodo = "Razionale";
            csiLeggePioggia lp = Single<csiLeggePioggia>(c, csiObjectType.LeggePioggia);
            lp.Descrizione = "monomia ad un tratto";
            lp.a = 36;
            lp.n = 1;
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "R2x1";
            tip.setVar("Categoria", "Manufatti.canali");
            tip.setVar("Forma2D", "Rettangolare aperta;2;1");
            tip.setVar("Parametri", "Kgs=50");
            c.addNewObject(tip);
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.Nome = "K1";
            k.setVar("Tipologia", "R2x1");
            k.saveCoords(0, new[] { new point3D(0, 0, 10), new point3D(500, 0, 9.5) });
            k.pendenza = 0.1;
            k.Ac = 10;
            k.Phi = 0.5;
            c.addNewObject(k);

            ((csiDefNet)c).calculate(0);
            Assert.Contains("Calcolo effettuato con successo", Start.Texts(c));
            Assert.Equal(0.5, k.Qo, 6);
            Assert.Equal(36, k.intensità, 6);
            Assert.Equal(50, k.u, 4);
            Assert.Equal(0.37565, k.h, 3);
            Assert.Equal(0.66551, k.getVarD("V"), 3);
        }

        [Fact]
        public void WaterSurfaceProfileFirstStepFromTheDownstreamDepth()
        {
            // "Risultati" (PrfCor, gradually varied flow): rectangular B 2 m, Gauckler-Strickler Ks 50, slope 0.1 %,
            // Q 2 mc/s, L 100 m, ho 1.5 m: hu = 1.003 > hc = 0.467 (mild) and ho > hu -> profile from downstream, dh = -0.01;
            // E = h + Q^2/(2g A^2): E(1.5) = 1.522653, E(1.49) = 1.512958; J = Q^2/(Ks^2 A^2 R^(4/3)): 0.00035130, 0.00035730
            // DS = (E(1.49) - E(1.5)) / (i - Jm) = -0.0096949 / (0.001 - 0.0003543) = -15.0146 -> S = 100 - 15.0146 = 84.9854
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiPrfCorData(c));
            csiVerIdrPermanentePeloLiberoRett o = Start.Add(c, new csiVerIdrPermanentePeloLiberoRett(c));
            o.Formula = "Gauckler-Strickler";
            o.B = 2; o.H = 3; o.K = 50; o.Pendenza = 0.1; o.Q = 2; o.L = 100; o.ho = 1.5;
            Assert.True(Start.Run(o, "Risultati"));
            csiObject r1 = c.getObject(3167, 1), r2 = c.getObject(3167, 2);
            Assert.Equal(1.5, r1.getVarD("h"), 6);
            Assert.Equal(1.522653, r1.getVarD("H"), 6);
            Assert.Equal(100, r1.getVarD("S"), 6);
            Assert.Equal(1.49, r2.getVarD("h"), 6);
            Assert.Equal(-15.0146, r2.getVarD("DS"), 4);
            Assert.Equal(84.9854, r2.getVarD("S"), 4);
        }

        [Fact]
        public void SimulationPlayerStepsThroughTheRecordings()
        {
            // player step (simulateNext) on rete.fgn: 00:00-01:00 by 00:15, recordings of collector C1's Qo at 00:00 (1)
            // and 00:30 (3), linked by the collector's key (its name C1): from 00:00 the first step plays [00:00, 00:15] -> Qo = 1,
            // the second [00:15, 00:30] -> Qo = 3
            csiComponent c = Start.Rete();
            csiSimulazione sim = csiSimulazione.add(c, "00:00", "01:00", "00:15");
            DateTime day = sim.DataInizio;
            csiSimulRec.add(c, day, "00:00", "CollettoreScarico.C1", "Qo", "1");
            csiSimulRec.add(c, day, "00:30", "CollettoreScarico.C1", "Qo", "3");
            csiObject c1 = c.getObject(115, "Nome", "C1");
            sim.DataCorrente = sim.getDataInizioSimul();
            c.simulateNext(false);
            Assert.Equal(1, c1.getVarD("Qo"));
            c.simulateNext(false);
            Assert.Equal(3, c1.getVarD("Qo"));
            Assert.Equal(day.AddMinutes(30), sim.DataCorrente);
        }

        [Fact]
        public void RealTimeHubPollsUntilStopped()
        {
            // "Start": polling every second, each tick adds the polling interval to the elapsed time (Durata);
            // "Stop" ends the hub run and the timer: Durata back to 0 and no more ticks
            csiComponent c = Start.Rete();
            csiRTManager rt = Start.Add(c, new csiRTManager(c));
            rt.Polling = 1;
            Assert.True(Start.Run(rt, "Start"));
            Assert.True(c.bEvHubRun);
            for (int i = 0; i < 50 && rt.Durata == 0; i++) System.Threading.Thread.Sleep(100);
            Assert.Equal(1, rt.Durata);
            Assert.True(Start.Run(rt, "Stop"));
            Assert.False(c.bEvHubRun);
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(0, rt.Durata);
        }

        [Fact]
        public void RoadAnalysisChecksStraightLengthAndGrade()
        {
            // AnalisiTracciati on a road model (test mode): axis S1, Vmin 60, Vmax 100 km/h, type A: straight of 40 m
            // against LRmin(60) = 50 (table 3.4.7) and LRmax = 22 * 100 = 2200; grade 7 % against Imax(A, extra-urban) = 5
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            csiStrada s = (csiStrada)c.getObject(csiCodeOT.OT_RN_STRADA, 0);
            s.createDataRow();
            s.setDefault();
            s.Nome = "S1";
            s.Vmin = 60;
            s.Vmax = 100;
            c.addNewObject(s);
            csiElementoTracciato.add(c, s.getLinkName(), "rettifilo", 0, 40, 0, null);
            csiElementoTracciatoAltimetrico.add(c, s.getLinkName(), "livelletta", 0, 40, 100, 7, 0);
            string[] m = ((csiRoadNet)c).AnalisiTracciati(0).Select(x => x.msg).ToArray();
            Assert.Contains("Numero di assi stradali: 1", m);
            Assert.Contains("Lunghezza tracciato: 40", m);
            Assert.Contains("La lunghezza è inferiore al valore minimo: 50", m);
            Assert.Contains("La pendenza è superiore al valore massimo: 5", m);
        }
    }
}
