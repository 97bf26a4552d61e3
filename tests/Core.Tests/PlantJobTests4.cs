using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // fourth part: plants on a component created behind the modules' licence gate, as PlantJobTests3 sets it up
    // (edsApp builds the types the component has no case for; the test is the host and runs the processes it is handed).
    public class PlantJobTests4
    {
        static csiComponent Component(string file)
        {
            csiComponent c = Start.Library(Start.Host);
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), file);
            return c;
        }

        [Fact]
        public void GasBranchPressureDropThroughThePlant()
        {
            // "Verifica": delivery C1 (20 mbar) -> pipe T1 10 m DN20 -> joint J1; fitting R1 at the joint -> branch D1 2 m DN20 -> user U1 19.081 kW
            // Qv = 19.081*3600/38162 = 1.8 m3/h; Re = 0.000354*1.8/(0.02*1.65e-5) = 1930.9;
            // lambda = 0.0072 + 0.612/Re^0.35 + 0.00029*Re^0.109/0.02 = 0.083601; V = 0.0005/(pi*0.02^2/4) = 1.5915 m/s
            // dp(T1) = lambda*V^2*0.6*10/(200*0.02) = 0.31765 mbar, dp(D1) = 0.06353 mbar: U1 at 20 - 0.38118 = 19.61883 mbar
            csiComponent c = Start.GasPlant();
            csiImpiantoGas imp = Start.Add(c, new csiImpiantoGas(c));
            imp.Gas = "Metano";
            imp.setVar("Modalita", "Modello");   // as the wizard sets a plant drawn on the building model
            csiConsegnaGas c1 = Start.Add(c, new csiConsegnaGas(c));
            c1.Nome = "C1"; c1.H = 20; c1.setPoint(0, new point3D(0, 0, 0));
            csiPozzettoGas j1 = Start.Add(c, new csiPozzettoGas(c));
            j1.Nome = "J1"; j1.setPoint(0, new point3D(10, 0, 0));
            csiRaccordoGas r1 = Start.Add(c, new csiRaccordoGas(c));
            r1.Nome = "R1"; r1.setPoint(0, new point3D(10, 0, 0));
            csiUtenzaGas u1 = Start.Add(c, new csiUtenzaGas(c));
            u1.Nome = "U1"; u1.Qn = 19.081; u1.setPoint(0, new point3D(10, 2, 0));
            csiCondottaGas t1 = Start.Add(c, new csiCondottaGas(c));
            t1.Nome = "T1"; t1.Origine = c1.getLinkName(); t1.Recapito = j1.getLinkName(); t1.Tipologia = "G20"; t1.lunghezza_calc = 10;
            csiDiramazioneGas d1 = Start.Add(c, new csiDiramazioneGas(c));
            d1.Nome = "D1"; d1.Origine = r1.getLinkName(); d1.Recapito = u1.getLinkName(); d1.Tipologia = "G20"; d1.lunghezza_calc = 2;
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(1.8, d1.Qv, 6);
            Assert.Equal(0.31765, t1.getVarD("DH"), 5);
            Assert.Equal(0.06353, d1.DH, 5);
            Assert.Equal(19.61883, u1.getVarD("Pr"), 5);
        }

        [Fact]
        public void RainwaterPlantFlowsToTheFinalManhole()
        {
            // "Verifica" -> calculate on the ImpScar network: hp = 72 mm/h, C = 1, Cr = 1: 0.02 l/s per m2
            // downpipes P1 (100 m2) and P2 (50 m2) into manhole PZ1: 2 and 1 l/s; collector K1 PZ1 -> PZ2 carries 3 l/s (0.003 m3/s);
            // PZ2 is the final outlet: 150 m2, 3 l/s. K1 in DN50 (Kgs 80) at 1 %, 70 % full: theta = 2 acos(-0.4) = 3.96463,
            // A = 0.05^2/8 (theta - sin theta) = 0.00146808 m2, R = A / (0.05 theta / 2) = 0.0148118: Qmax = 80 A R^(2/3) 0.1 = 0.708 l/s < 3 l/s
            csiComponent c = Component("casa.meteor");
            csiImpiantoScaricoAcqueMeteoriche imp = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            imp.hp = 72; imp.C = 1; imp.Cr = 1; imp.GradoRiempPluviali = "0.33"; imp.GradoRiempCollettori = "0.70";
            csiPozzettoFogna pz1 = Start.Add(c, new csiPozzettoFogna(c)), pz2 = Start.Add(c, new csiPozzettoFogna(c));
            pz1.Nome = "PZ1"; pz2.Nome = "PZ2";
            csiPluviale p1 = Start.Add(c, new csiPluviale(c)), p2 = Start.Add(c, new csiPluviale(c));
            p1.SupAccessoria = 100; p2.SupAccessoria = 50;
            foreach (csiPluviale p in new[] { p1, p2 }) p.Recapito = pz1.getLinkName();
            csiCollettoreScarico k1 = Start.Add(c, new csiCollettoreScarico(c));
            k1.Origine = pz1.getLinkName(); k1.Recapito = pz2.getLinkName();
            csiTipologia dn50 = Start.Add(c, new csiTipologia(c));
            dn50.Nome = "DN50"; dn50.setVar("Forma2D", "Circolare piena;0.05"); dn50.setVar("Parametri", "Kgs=80");
            k1.setVar("Tipologia", "DN50"); k1.pendenza_calc = 1;
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(2, p1.Qo, 6);
            Assert.Equal(1, p2.Qo, 6);
            Assert.Equal(0.003, k1.Qo, 9);
            Assert.Equal(0.708, k1.Qmax, 3);
            Assert.Contains(c.messages, m => m.msg.Contains("Portata di progetto maggiore della portata Max: 3.00>0.71"));
            Assert.Equal("PozzettoFogna.PZ2", imp.getVarS("Recapito"));
            Assert.Equal(150, imp.getVarD("SupTot"), 6);
            Assert.Equal(3, imp.getVarD("QTot"), 6);
        }

        [Fact]
        public void StorageTankLetsItsOutflowIntoTheOutletCollector()
        {
            // "Verifica" with Invarianza: downpipe P1 (100 m2, 2 l/s) -> PZ1 -> K1 -> tank V1 -> K2 -> PZ2; the tank lets out
            // Qu = 0.5 l/s (as entered, circular opening given no size), so K2 carries 0.0005 m3/s like the other collectors (K1 0.002)
            csiComponent c = Component("vasca.meteor");
            csiImpiantoScaricoAcqueMeteoriche imp = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            imp.hp = 72; imp.C = 1; imp.Cr = 1; imp.GradoRiempPluviali = "0.33"; imp.GradoRiempCollettori = "0.70"; imp.Invarianza = true;
            csiPozzettoFogna pz1 = Start.Add(c, new csiPozzettoFogna(c)), pz2 = Start.Add(c, new csiPozzettoFogna(c));
            pz1.Nome = "PZ1"; pz2.Nome = "PZ2";
            csiVascaAccumulo v1 = Start.Add(c, new csiVascaAccumulo(c));
            v1.Nome = "V1"; v1.Qu = 0.5;
            csiPluviale p1 = Start.Add(c, new csiPluviale(c));
            p1.SupAccessoria = 100; p1.Recapito = pz1.getLinkName();
            csiCollettoreScarico k1 = Start.Add(c, new csiCollettoreScarico(c)), k2 = Start.Add(c, new csiCollettoreScarico(c));
            k1.Nome = "K1"; k2.Nome = "K2";
            k1.Origine = pz1.getLinkName(); k1.Recapito = v1.getLinkName();
            k2.Origine = v1.getLinkName(); k2.Recapito = pz2.getLinkName();
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(0.002, k1.Qo, 9);
            Assert.Equal(0.0005, k2.Qo, 9);
        }
    }
}
