using System;
using System.Collections.Generic;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // fifth part: water-network shift, road file load, new treatment plant, configuration comparison
    public class NetworkJobTests5
    {
        [Fact]
        public void WaterNetworkShiftMovesPointsManholesAndPipes()
        {
            // "Traslazione rete" of the Acquedotto on rete.acq (behind the ACQ gate, loaded as OpenCsiComponent does), DX 10, DY -5:
            // manhole PA1 (0,0) -> (10,-5); point B (80,0,98) -> (90,-5,98); pipe T1 drawn (0,0,100)-(80,0,98) -> (10,-5,100)-(90,-5,98)
            csiComponent c = Start.New("examples/rete.acq");
            try { c.Load(c.FileName, false); } catch (Exception) { }
            csiEMTrasporto t1 = (csiEMTrasporto)c.getObject(124, 1);
            t1.saveCoords(new[] { new point3D(0, 0, 100), new point3D(80, 0, 98) });
            c.handleCommand = a => a.cmd == csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR
                ? new Dictionary<string, string> { { "numero", a.title == "DX[m]" ? "10" : "-5" } } : Start.Record(a);
            Assert.True(Start.Run(c.getMainObject(), "Traslazione rete"));
            Assert.Contains("Traslazione eseguita con successo", Start.Messages());
            csiObject pa1 = c.getObject(143, 1), b = c.getObject(523, 2);
            Assert.Equal(new[] { 10.0, -5 }, new[] { pa1.getVarD("X"), pa1.getVarD("Y") });
            Assert.Equal(new[] { 90.0, -5, 98 }, new[] { b.getVarD("X"), b.getVarD("Y"), b.getVarD("Z") });
            Assert.Equal("10;-5;100;90;-5;98", ((csiEMTrasporto)c.getObject(124, 1)).getVarS("Coordinate"));
        }

        [Fact]
        public void RoadFileLoadsWithItsProjectCurrent()
        {
            // .road (test mode): Load checks the single project (csiCodeOT.OT_PROJECT, class Progetto) and makes it current,
            // then the territory and the road network: the file reads without error
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            Assert.DoesNotContain(Start.Messages(), m => m.StartsWith("Impossibile leggere il file"));
            Assert.Equal("Progetto", c.getObject(csiCodeOT.OT_PROJECT, 1).objectName());
            Assert.Equal(1, c.getCurrentObject(csiCodeOT.OT_PROJECT));
            Assert.Equal(1, c.getCurrentObject(csiCodeOT.OT_RN_RETESTRADALE));
        }

        [Fact]
        public void NewTreatmentPlantCreatesAndSizesItsUnits()
        {
            // new .depura (test mode): its units are added on load; 2400 ab, 250 l/(ab d), phi 0.8 (default), Co 60 g/(ab d):
            // Qn = 0.8 x 0.25 x 2400 / 24 = 20 mc/h; BOD5 = 0.7 x 60 / (0.8 x 250) x 1000 = 210 mg/l; oxidation (classic: Fc 0.31, Ca 4):
            // ti = 210 x 0.001 x 24 / (0.31 x 4) = 4.0645 h, Vmin = 20 x 4.0645 = 81.290 mc; 2 tanks 4 m deep: sqrt(81.290 / 2 / 4) = 3.19
            // -> L = B = round(3.19, 1) + 0.1 = 3.3 m
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            csiTaskManager.test = false;
            c.handleCommand = Start.Host;
            Assert.DoesNotContain(Start.Messages(), m => m.StartsWith("Impossibile leggere il file"));
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(5037, 1);
            imp.setVar("ab", 2400);
            imp.setVar("Cidr", 250);
            imp.recalc("Tipo");   // the plant type confirmed (data changed): units switched on and sized
            Assert.Equal(1, c.getDataCount(275));       // a unit added after the oxidation (secondary settling)
            Assert.Equal(20, imp.Qn, 9);
            Assert.Equal(81.2903, imp.oOssidazione.getVarD("Vmin"), 4);
            Assert.Equal(3.3, imp.oOssidazione.Lunghezza, 9);
        }

        [Fact]
        public void ConfigurationComparisonWithoutAFormerCalculation()
        {
            // "Raffronta" on rete.fgn as opened (no calculation has run): configuration C1 doubles the drop of manhole F2 (0.5);
            // the network is recalculated for the model and for C1 (act_Calculate starts the message list) and C1 undone:
            // the compared PozzettoFogna.F2 Salto is listed for the model and for C1: 0.5, 0.5
            csiComponent c = Start.Rete();
            c.registerObject(new csiVoceConfronto(c));
            c.createDataSet();
            Start.AddOnce(c, new csiConfigurazione(c)).Nome = "C1";
            csiVoceConfigurazione v = Start.AddOnce(c, new csiVoceConfigurazione(c));
            v.Configurazione = "C1"; v.TipoElemento = "PozzettoFogna"; v.Filtro = "F2";
            v.TipoOperazione = "Moltiplica il valore di una proprietà"; v.Proprietà = "Salto"; v.Valore = "2";
            csiParametroConfigurazione p = Start.AddOnce(c, new csiParametroConfigurazione(c));
            p.TipoElemento = "PozzettoFogna"; p.Elemento = "F2"; p.Proprietà = "Salto";
            Start.Run(c.getObject(new csiConfigurazione(c).csiType(), 1), "Raffronta");
            csiObject r = c.getObject(new csiVoceConfronto(c).csiType(), 1);
            Assert.Equal(new[] { "0.5", "0.5" }, new[] { r.getVarS("Valore0"), r.getVarS("Valore1") });
            Assert.Contains("Calcolo configurazione: C1()", Start.Texts(c));
        }
    }
}
