using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class PlantsAndNetworkStatisticsTests
    {
        [Fact]
        public void RiserLocalLossIsInKPa()
        {
            // thermal riser at 20 °C (ro 998.159 kg/m3), V 1 m/s, csi 2: 2 x 998.159 x 1^2 / 2 = 998.159 Pa = 0.998 kPa,
            // the unit of DHLoc and DH_m it is added to (ro V^2 / 2g gave 101.75)
            csiComponent c = Start.Library(Start.Host);
            csiColonnaMontanteTermico m = Start.Add(c, new csiColonnaMontanteTermico(c));
            m.setVar("T", 20);
            m.setVar("V", 1);
            Assert.Equal(0.998159, m.calc_csiLoc(2), 5);
            // a thermal valve keeps its coefficient in its column csiLoc (setting it threw: the property wrote a key with no column)
            csiValvolaTermico r = Start.Add(c, new csiValvolaTermico(c));
            r.csiLoc = 2;
            Assert.Equal(2, r.getVarD("csiLoc"));
        }

        static csiCanale Channel(csiComponent c, string nome, double pendenza, params point3D[] coords)
        {
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.Nome = nome;
            k.setVar("Tipologia", "R2x1");
            if (coords.Length > 0) k.saveCoords(0, coords);
            k.pendenza = pendenza;
            c.addNewObject(k);
            return k;
        }

        [Fact]
        public void DrainageNetworkStatisticsAndSavedNet()
        {
            // two channels of slope 0.2 and 0.5 %: minimum 0.2, maximum 0.5 (the minimum stayed at 0);
            // saveNet skips a channel drawn without vertices: the net holds the two others (it threw)
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "R2x1";
            tip.setVar("Categoria", "Manufatti.canali");
            tip.setVar("Forma2D", "Rettangolare aperta;2;1");
            tip.setVar("Parametri", "Kgs=50");
            c.addNewObject(tip);
            Channel(c, "K1", 0.2, new point3D(0, 0, 10), new point3D(500, 0, 9));
            Channel(c, "K2", 0.5, new point3D(500, 0, 9), new point3D(1000, 0, 6.5));
            double[] a = c.calcStatisticheRete(false);
            Assert.Equal(0.2, a[6], 9);
            Assert.Equal(0.5, a[7], 9);
            Channel(c, "K3", 0.3);
            Assert.Equal(2, ((csiDefNet)c).saveNet(0).getTrattiCount());
        }

        [Fact]
        public void BlownAirOxidationPowerAndYearlyEnergy()
        {
            // .depura of 2400 ab, 250 l/(ab d) (Qn 20 mc/h, BOD5 210 mg/l: QBOD5 4.2), oxidation in 2 tanks with blown air, Fo 1.8 / 0.9:
            // OC 3.78 / 1.89 per tank -> 3780 / 17.12 x 16.31 / 1000 = 3.60115 / 1.80058 Nm3/h each, 7.2023 / 3.60115 in all;
            // Pmax = 1.3 x 7.2023 = 9.363 kW (it kept the surface aerators' value), Etot = 1.3 x 3.60115 x 8760 = 41010 kWh/year
            // (it was the 31546 Nm3 of air of a year), Espec = 41010 / 2400 = 17.09 kWh/(ab year)
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            csiTaskManager.test = false;
            c.handleCommand = Start.Host;
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(5037, 1);
            imp.setVar("ab", 2400);
            imp.setVar("Cidr", 250);
            imp.recalc("Tipo");
            csiDepOssidazione o = imp.oOssidazione;
            o.setVar("TipoAerazione", "aria insufflata");
            o.recalc("@calc");
            Assert.Equal(9.363, o.getVarD("Pmax"), 3);
            Assert.Equal(41010, o.getVarD("Etot"), 0);
            Assert.Equal(17.09, o.getVarD("Espec"), 2);
        }

        [Fact]
        public void ComparisonKeepsValuesItDidNotChange()
        {
            // "Raffronta" on rete.fgn with configuration C1 "Cambia valore" of the typology of every manhole (filter *): a change
            // on several objects is not applied, so undoing C1 leaves the typology P100 of F2 (it was overwritten with no value)
            csiComponent c = Start.Rete();
            c.registerObject(new csiVoceConfronto(c));
            c.createDataSet();
            Start.AddOnce(c, new csiConfigurazione(c)).Nome = "C1";
            csiVoceConfigurazione v = Start.AddOnce(c, new csiVoceConfigurazione(c));
            v.Configurazione = "C1"; v.TipoElemento = "PozzettoFogna"; v.Filtro = "*";
            v.TipoOperazione = "Cambia valore di una proprietà"; v.Proprietà = "Tipologia"; v.Valore = "X";
            csiObject f2 = c.getObject(116, "Nome", "F2");
            f2.setVar("Tipologia", "P100");
            csiParametroConfigurazione p = Start.AddOnce(c, new csiParametroConfigurazione(c));
            p.TipoElemento = "PozzettoFogna"; p.Elemento = "F2"; p.Proprietà = "Salto";
            Start.Run(c.getObject(new csiConfigurazione(c).csiType(), 1), "Raffronta");
            Assert.Equal("P100", f2.getVarS("Tipologia"));
        }
    }
}
