using System;
using System.Collections.Generic;
using System.Data;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // third part: statistical estimation, inflow/outflow graphs, pressure main and pump curve through their objects
    public class HydrologyJobTests3
    {
        static csiTipologia Typology(csiComponent c, string nome, string categoria, string parametri, string forma = "Circolare cava;0.11;10")
        {
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = nome;
            tip.setVar("Categoria", categoria);
            tip.setVar("Forma2D", forma);
            tip.setVar("Parametri", parametri);
            c.addNewObject(tip);
            return tip;
        }

        [Fact]
        public void CharacteristicValueStudentFromMeasures()
        {
            // "Misure" (the host's data sheet gives 10, 12, 14), then data changed: mean 12, s = sqrt((4+0+4)/2) = 2,
            // COV = 2/12 = 0.16667; Student, population, n = 3: t = -2.353 -> Vk = 12 - 2.353*2 = 7.294
            csiComponent c = Start.Default("hydrocalc");
            csiStimaParametriKStat o = Start.Add(c, new csiStimaParametriKStat(c));
            c.handleCommand = a =>
            {
                if (a.cmd != csiActionCommand.CSI_ACTION_SHOW_DATA_SHEET) return Start.Record(a);
                DataTable t = (DataTable)a.value;
                foreach (double v in new[] { 10.0, 12, 14 }) t.Rows.Add(v.ToString());
                return new Dictionary<string, string>();
            };
            o.FD = "distribuzione di student";
            Assert.True(o.ExecuteAction(null, o.getCommands()["Misure"].cmd, 0, 0, ""));
            Assert.Equal(3, o.N);
            Assert.True(o.ExecuteAction(null, 99, 0, 0, "FD"));
            Assert.Equal(12, o.Media, 6);
            Assert.Equal(0.166667, o.COV, 6);
            Assert.Equal(7.294, o.Vk, 6);
        }

        [Fact]
        public void ChannelRatingCurve()
        {
            // "Scala di Deflusso" of an open rectangular channel 2 x 1 m, Gauckler-Strickler Ks = 50, slope 0.1 %, one point
            // each 0.01 m of depth: h = 0.2: A = 0.4, R = 0.4/2.4 -> Q = 50*0.4*(1/6)^(2/3)*0.001^0.5 = 0.19154 -> 0.19;
            // h = 0.5: A = 1, R = 1/3 -> Q = 50*(1/3)^(2/3)*0.001^0.5 = 0.76013 -> 0.76 mc/s
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            csiCalcoloReteDeflusso opz = (csiCalcoloReteDeflusso)c.getObject(csiObjectType.CalcoloReteDeflusso, 0);
            opz.createDataRow();
            opz.setDefault();
            opz.setVar("Formula", "Gauckler-Strickler");
            c.addNewObject(opz);
            csiReteDeflusso rete = (csiReteDeflusso)c.getObject(csiObjectType.ReteDeflusso, 0);
            rete.createDataRow();
            rete.setDefault();
            c.addNewObject(rete);
            rete.PendCalcAutom = true;   // the network's setting: slopes of calculation from the channels' own slopes
            Typology(c, "R2x1", "Manufatti.canali", "Kgs=50", "Rettangolare aperta;2;1");
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.setVar("Tipologia", "R2x1");
            k.saveCoords(0, new[] { new point3D(0, 0, 10), new point3D(500, 0, 9.5) });
            k.pendenza = 0.1;
            c.addNewObject(k);
            Assert.Equal(csiActions.CSV_SETGRAPH, k.getCommands()["Scala di Deflusso"].cmd);
            List<csiPointDataChart> pts = k.getChartData(new csiChartMode { mode = 1 }).Series[0].Points;
            Assert.Equal(0.2, pts[19].y, 9);
            Assert.Equal(0.19, pts[19].x, 9);
            Assert.Equal(0.5, pts[49].y, 9);
            Assert.Equal(0.76, pts[49].x, 9);
        }

        [Fact]
        public void InflowOutflowGraphsFollowTheSteps()
        {
            // "Grafici" on two steps of 60 s: the flow chart (second of i/Q/V) shows Qin and Qout per step, the volume
            // chart Vin and Vout
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            c.createDataSet();
            // the views a calculator sets before writing its steps (rain, no infiltration, no storage)
            csiAfflussoDeflusso.bPioggia = true; csiAfflussoDeflusso.bInfiltrazione = false; csiAfflussoDeflusso.bVolume = false;
            csiAfflussoDeflusso.add(c, 60, 20, 10, 0, 0.5, 0.1, 30, 6, 30, 6);
            csiAfflussoDeflusso a = csiAfflussoDeflusso.add(c, 120, 40, 30, 0, 1.5, 0.3, 90, 18, 120, 24);
            Assert.Equal(new[] { "i", "Q", "V" }, a.getChartList());
            csiChartData q = a.getChartData(new csiChartMode { mode = 2 });
            Assert.Equal("Portate", q.Title);
            Assert.Equal(new[] { 0.5, 1.5 }, q.Series[0].Points.ConvertAll(p => p.y).ToArray());
            Assert.Equal(new[] { 0.1, 0.3 }, q.Series[1].Points.ConvertAll(p => p.y).ToArray());
            csiChartData v = a.getChartData(new csiChartMode { mode = 3 });
            Assert.Equal(new[] { 6.0, 18 }, v.Series[1].Points.ConvertAll(p => p.y).ToArray());
        }

        [Fact]
        public void PressureMainRoughnessFromTypologyByFormula()
        {
            // recalc("Formula"): the pipe's K is the typology's parameter of the network's formula:
            // Hazen-Williams -> Khw = 140; Gauckler-Strickler -> Kgs = 90
            csiComponent c = Start.New("examples/rete.acq");
            Typology(c, "PE110", "Materiali.Tubazioni", "Kcw=0.1;Kgs=90;Khw=140");
            csiCalcoloReteAcquedotto opz = (csiCalcoloReteAcquedotto)c.getObject(3132, 0);
            opz.createDataRow();
            opz.setDefault();
            opz.Formula = "Hazen-Williams";
            c.addNewObject(opz);
            csiCondotta t = new csiCondotta(c);
            t.createDataRow();
            t.setDefault();
            t.setVar("Tipologia", "PE110");
            c.addNewObject(t);
            Assert.True(t.recalc("Formula"));
            Assert.Equal(140, t.getVarD("K"), 6);
            opz.Formula = "Gauckler-Strickler";
            Assert.Equal(90, t.K, 6);
        }

        [Fact]
        public void PumpCurveThroughThreePoints()
        {
            // "Curva pompa" chart from the typology's curve (0,50) (10,40) (20,10): n = ln(10/40)/ln(10/20) = 2,
            // k = (50-40)/10^2 = 0.1 -> H = 50 - 0.1 Q^2; ten samples from 0 to 18 l/s: H(4) = 48.4, H(18) = 17.6
            csiComponent c = Start.New("examples/rete.acq");
            Typology(c, "P1", "Materiali.Pompe", "CurvaPompa=0#50,10#40,20#10");
            c.registerObject(new csiPompa(c));   // an internal element of the pipes (getTipoElementiInterni 148)
            c.createDataSet();
            csiPompa p = csiPompa.add(c, "P", "", "1");
            p.setVar("Tipologia", "P1");
            Assert.True(p.getCommands().ContainsKey("Curva pompa"));
            csiChartData cd = p.getChartData(new csiChartMode { mode = 1 });
            List<csiPointDataChart> pts = cd.Series[0].Points;
            Assert.Equal(10, pts.Count);
            Assert.Equal(18, pts[9].x, 9);
            Assert.Equal(48.4, pts[2].y, 9);
            Assert.Equal(17.6, pts[9].y, 9);
        }
    }
}
