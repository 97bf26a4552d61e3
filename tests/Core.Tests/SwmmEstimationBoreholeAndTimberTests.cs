using System.Collections.Generic;
using System.Data;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows (SWMM link vertices, statistical estimation,
    // borehole layers, timber floor kmod)
    public class SwmmEstimationBoreholeAndTimberTests
    {
        [Fact]
        public void SwmmConduitVertexMoveKeepsItsVertices()
        {
            // SWMM import with vertices: C1 (J1 (0, 0) -> J2 (50, 0)) bends through (20, 5) and (30, 5); imported, the conduit keeps the two
            // vertices as the file gives them; moving vertex 2 (20, 5) by 1 m (100 drawing units) in x keeps 4 points: the vertex
            // at (21, 5), stored in file units
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.swmm"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiTaskManager.test = false;
            string inp = Path.Combine(Start.Dir(c), "vertici.inp");
            File.WriteAllText(inp, File.ReadAllText(Path.Combine(Start.Root, "examples", "rete.inp")) + "\n[VERTICES]\nC1 20 5\nC1 30 5\n");
            csiSwmmProject p = (csiSwmmProject)c.getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
            p.importINP(inp);
            csiSwmmLink l = (csiSwmmLink)c.getObject(csiDataStore.ObjTypes.csiSwmmConduit, "Name", "C1");
            Assert.Equal("20;5;0;30;5;0", l.getVarS("Coordinate"));
            l.moveVertex(new csiDrawMode(), 2, 100, 0);
            Assert.Equal("21;5;0;30;5;0", l.getVarS("Coordinate"));
            point3D[] pts = l.loadCoords(0);
            Assert.Equal(4, pts.Length);
            Assert.Equal(2100, pts[1].x, 6);
            Assert.Equal(500, pts[1].y, 6);
        }

        [Fact]
        public void TwoEstimationsKeepTheirOwnMeasures()
        {
            // on two estimation objects: the first measures 10, 12, 14 (mean 12), the second 20, 22, 24; the first, recalculated
            // after the second was measured, still has its own three measures and mean 12
            csiComponent c = Start.Default("hydrocalc");
            Queue<double[]> sheets = new Queue<double[]>(new[] { new[] { 10.0, 12, 14 }, new[] { 20.0, 22, 24 } });
            c.handleCommand = a =>
            {
                if (a.cmd != csiActionCommand.CSI_ACTION_SHOW_DATA_SHEET) return Start.Record(a);
                DataTable t = (DataTable)a.value;
                foreach (double v in sheets.Dequeue()) t.Rows.Add(v.ToString());
                return new Dictionary<string, string>();
            };
            csiStimaParametriKStat o1 = Start.Add(c, new csiStimaParametriKStat(c));
            o1.FD = "distribuzione di student";
            Assert.True(Start.Run(o1, "Misure"));
            csiStimaParametriKStat o2 = Start.AddRegistered(c, new csiStimaParametriKStat(c));
            Assert.True(Start.Run(o2, "Misure"));
            Assert.True(o1.ExecuteAction(null, 99, 0, 0, "FD"));
            Assert.Equal(3, o1.N);
            Assert.Equal(12, o1.Media, 6);
        }

        [Fact]
        public void BoreholeLayerAtADepth()
        {
            // borehole S1: layers A 0-2 m, B 2-5 m, C 5-10 m (as updateQuote sets their tops): 3 m lies in B, 7 m in C
            csiComponent c = Start.Default("geocalc");
            Start.AddRegistered(c, new csiSondaggio(c)).Nome = "S1";
            csiStratoTerreno a = null;
            foreach (var x in new[] { ("A", 0.0, 2.0), ("B", 2.0, 3.0), ("C", 5.0, 5.0) })
            {
                csiStratoTerreno st = Start.AddRegistered(c, new csiStratoTerreno(c));
                st.Sondaggio = "S1"; st.Terreno = x.Item1; st.hf = x.Item2; st.s = x.Item3;
                if (a == null) a = st;
            }
            Assert.Equal(2, a.getStratoByZ(3).hf, 6);
            Assert.Equal(5, a.getStratoByZ(7).hf, 6);
        }

        [Fact]
        public void TimberFloorKmodFollowsTheLoadDuration()
        {
            // NTC08 tab. 4.4.V, solid timber, service class 1: permanent 0.60, medium-term 0.80, instantaneous 1.10
            csiComponent c = Start.Library(Start.Record);
            csiSezioneSolaioLegno s = Start.Add(c, new csiSezioneSolaioLegno(c));
            s.TipoLegno = "Massiccio"; s.ClasseServizio = NTC08._ListofClasseServizio[0];
            s.DurataCarico = "Permanente";
            Assert.Equal(0.6, s.getKmod(), 6);
            s.DurataCarico = "Media";
            Assert.Equal(0.8, s.getKmod(), 6);
            s.DurataCarico = "Istantanea";
            Assert.Equal(1.1, s.getKmod(), 6);
        }
    }
}
