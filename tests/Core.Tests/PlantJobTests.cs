using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // building-services plants. The plant modules (.thermo, .gasflux, .meteor, .elektrico, .idrosan, .reflux, .camini)
    // stay behind their licence flags (appWeltetiaStudio's own config enables none of them, and no test mode opens them):
    // the tests start after the gate, on a component created as the task manager creates it, with the plant objects
    // registered and added through the component as the program does.
    public class PlantJobTests
    {
        [Fact]
        public void RadiatorElementCount()
        {
            // csiCalcCalorifero.recalc (action 99): Tm=(70+60)/2=65, DT=65-20=45
            // Qe = Q50*(DT/50)^n = 100*0.9^1.3 = 87.20 W; elements = trunc(1500/87.20)+1 = 18; Q = 87.20*18 = 1570 W; Lt = 80*18 = 1440 mm
            csiComponent c = Start.Calculator();
            csiCalcCalorifero r = Start.AddObject(c, new csiCalcCalorifero(c));
            r.Ta = 20; r.Te = 70; r.Tr = 60; r.Q50 = 100; r.n = 1.3; r.B = 80; r.Qamb = 1500;
            r.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(87, r.Qe);
            Assert.Equal(18, r.Elementi);
            Assert.Equal(1570, r.Q);
            Assert.Equal(1440, r.Lt, 6);
            Assert.Equal("Soddisfatta", r.Verifica);
        }

        [Fact]
        public void LineVoltageDrop()
        {
            // csiCalcDVLinea.recalc: DV = 2*I*L*(R cosfi + X sinfi), cosfi = 1 -> X drops out
            // I = 2300/230 = 10 A, R = 0.0225/2.5 = 0.009 ohm/m: DV = 2*10*20*0.009 = 3.6 V = 1.565 % of 230 V
            csiComponent c = Start.Calculator();
            csiCalcDVLinea l = Start.AddObject(c, new csiCalcDVLinea(c));
            l.Potenza = 2300; l.Vn = 230; l.cosfi = 1; l.freq = 50; l.Lunghezza = 20; l.Sezione = "2.5";
            l.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(3.6, l.DV, 6);
            Assert.Equal(1.5652, l.DVmax, 4);
        }

        [Fact]
        public void SanitaryBranchDischargeFlow()
        {
            // csiCalcScarSan.recalc, system I: DU = 2 washbasins*0.5 + WC 9 l 2.5 + shower 0.6 = 4.1 l/s
            // Qww = 0.5*sqrt(4.1) = 1.0124 l/s; an unvented branch of DN60 carries 1.0 l/s (too small), DN70 1.5 l/s
            csiComponent c = Start.Calculator();
            csiCalcScarSan d = Start.AddObject(c, new csiCalcScarSan(c));
            d.Sistema = "1"; d.lavabi = 2; d.vasi = 1; d.docce = 1; d.D = 60;
            d.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(4.1, d.getVarD("Qt"), 6);
            Assert.Equal(1.0124, d.getVarD("Qww"), 4);
            Assert.Equal("diametro insufficiente", d.getVarS("Verifica"));
            d.D = 70;
            d.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(1.5, d.getVarD("Qmax"), 6);
            Assert.Equal("verifica soddisfatta", d.getVarS("Verifica"));
        }

        [Fact]
        public void GasBranchPressureDrop()
        {
            // ImpGasNet as csiImpiantoGas.calculate joins it (supply node, inner node, users, stretches, Calculate).
            // The plant's own calculate needs the building's floors and the pipes' placed points (csiPiano, csiTerritorio): not built here.
            // two users of 19.081 kW on a 10 m DN20 trunk: Qv = 2*19.081*3600/38162 = 3.6 m3/h
            // Re = 0.000354*3.6/(0.02*1.65e-5) = 3861.8; lambda = 0.0072 + 0.612/Re^0.35 + 0.00029*Re^0.109/0.02 = 0.07687
            // V = 0.001/(pi*0.02^2/4) = 3.183 m/s; dp = lambda*V^2*0.6*10/(200*0.02) = 1.168 mbar; H(J) = 20 - 1.168 = 18.832 mbar
            Log.init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "coretests-gas.dat"), true);
            ImpGasNet.Hs_gas = 38162; ImpGasNet.nic_gas = 1.65E-5; ImpGasNet.ro_gas = 0.6;
            ImpGasNet net = new ImpGasNet();
            ImpGasNet.Nodo a = net.addNodoAlimentazione(new point3D(0, 0, 0), 20, 0.1, "C");
            ImpGasNet.Nodo j = net.addNodoInterno(new point3D(10, 0, 0), 0.1, "J");
            ImpGasNet.Nodo u1 = net.addNodoUtenza(new point3D(12, 0, 0), 19.081, 0.1, "U1");
            ImpGasNet.Nodo u2 = net.addNodoUtenza(new point3D(10, 2, 0), 19.081, 0.1, "U2");
            ImpGasNet.Tratto t = net.addTratto(a.num, j.num, 10, 20, "T1");
            net.addTratto(j.num, u1.num, 2, 20, "T2");
            net.addTratto(j.num, u2.num, 2, 20, "T3");
            net.Calculate();
            Assert.Equal(3.6, t.Qv, 6);
            Assert.Equal(1.168, t.dp, 3);
            Assert.Equal(18.832, net.getNodoH(j.num), 3);
        }

        [Fact]
        public void RainDownpipeCapacity()
        {
            // libf_QMeteoriche.calcQmaxPluviale as csiPluviale.calcQpluviale calls it (De, plant's filling grade, kb = 0.25 mm);
            // the downpipe's De comes from its typology in the typologies archive. Wyly-Eaton:
            // Q = 2.5e-4 * kb^(-1/6) * di^(8/3) * f^(5/3) = 2.5e-4 * 1.25992 * 215443.5 * 0.157604 = 10.694 l/s (DN100, f = 0.33)
            Assert.Equal(10.694, libf_QMeteoriche.calcQmaxPluviale(100, 0.33, 0.25), 2);
        }

        [Fact]
        public void HotWaterStorageVolume()
        {
            // csiCalcBoiler.recalc: Qc = 600 l * (40-10) = 18000; peak flow = 18000/(2+1.5) = 5142.857 /h
            // volume = 5142.857*2/(60-10) = 205.714 l; coil S = 5142.857/(520*(80-35)) = 0.2198 m2 on the first calculation
            csiComponent c = Start.Calculator();
            csiCalcBoiler b = Start.AddObject(c, new csiCalcBoiler(c));
            b.Consumo = 600; b.tu = 40; b.tf = 10; b.tpu = 1.5; b.tpr = 2; b.ta = 60; b.tms = 80; b.K = 520;
            b.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(5142.857143, b.Qh, 6);
            Assert.Equal(205.714286, b.Volume, 6);
            Assert.Equal(0.2198, b.S, 4);
        }

        [Fact]
        public void LongGutterCapacity()
        {
            // gutter, csiCalcGronde.recalc: W 50, T 100, S 80 mm: A = 4500 mm2, Qn = 0.9*3.48e-5*4500^1.25 = 1.1543 l/s;
            // L = 5 m = 100 W: long gutter, F_L = 0.93 -> Qmax = 1.0735 l/s
            csiComponent c = Start.Calculator();
            csiCalcGronde g = Start.AddObject(c, new csiCalcGronde(c));
            g.W = 50; g.T = 100; g.S = 80; g.L = 5;
            g.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(1.0735, g.Qmax, 4);
        }

        [Fact]
        public void RoomDesignHeatLoss()
        {
            // csiCalcCarichiTermici.recalc through ZonaTermica: Q = sum S*U*(Ti-Te), Ti = 20, Te = 0
            // walls 100 m2 * 0.5 * 20 = 1000 W, windows 10 m2 * 2.0 * 20 = 400 W: Qti = 1400 W, 14 W/m2 on 100 m2
            csiComponent c = Start.Calculator();
            csiCalcCarichiTermici t = Start.AddObject(c, new csiCalcCarichiTermici(c));
            t.Superficie = 100; t.Volume = 300; t.Ti = 20; t.Te = 0;
            t.ParetiPerimetrali = 100; t.UParetiPerimetrali = 0.5; t.Finestre = 10; t.UFinestre = 2;
            t.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(1400, t.getVarD("Qti"), 6);
            Assert.Equal(14, t.getVarD("Qtis"), 6);
        }

        [Fact]
        public void BoosterTankVolume()
        {
            // csiCalcAutoclave.recalc: V = 30*Q*60/Sh*(Pmax+10)/(Pmax-Pmin)
            // Q = 2 l/s, 20 starts/h, 30-40 m: V = 30*2*60/20*50/10 = 900 l
            csiComponent c = Start.Calculator();
            csiCalcAutoclave a = Start.AddObject(c, new csiCalcAutoclave(c));
            a.Q = 2; a.Sh = 20; a.Pmin = 30; a.Pmax = 40;
            a.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(900, a.Volume, 6);
        }
    }
}
