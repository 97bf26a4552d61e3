using System;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: polylines of a 2D shape, a drain branch linking to its stack,
    // the primary ventilation column's plan shape, the excavation section with no trench tipologia
    public class ShapesPerimeterVentilationAndTrenchDrawTests
    {
        [Fact]
        public void ShapePolylineDrawnAtTheShapeReference()
        {
            // a shape through (10, 20), (12, 20) turned by 90° (its reference is (-20, 10) at 90°) with the polyline
            // (0, 0), (1, 0), (1, 1) of its own: the polyline is drawn at (-20, 10), (-20, 11), (-21, 11) as its lines,
            // circles and texts are; before, it was drawn at (0, 0), (1, 0), (1, 1) whatever the reference
            csiShape2D s = new csiShape2D();
            s.setPolyline("", csiColor.foreground, new[] { new point3D(10, 20, 0), new point3D(12, 20, 0) }, false, 0, "");
            s.rotate(90);
            s.addPolyline(new[] { new point2D(0, 0), new point2D(1, 0), new point2D(1, 1) }, "", false, "", "");
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView("");
            s.draw((IEdsCADView)view.GetTransparentProxy());
            string[] added = view.Calls.Where(m => m.MethodName == "polyline3DAdd")
                .Select(m => string.Join(";", m.InArgs.Take(2).Select(a => ((double)a).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
            Assert.Equal(new[] { "-20;10", "-20;12", "-20;10", "-20;11", "-21;11" }, added);
        }

        [Fact]
        public void DrainBranchLinksToTheStackAtItsEnd()
        {
            // a drain branch along (0, 0)-(10, 0) whose own X, Y are (2, 0) (as a single-point placement stores them), and a
            // drain stack at (10, 0): the branch's end links to the stack, in plan and in the schema (where the stack runs
            // from (10, 0) up to (10, 5)); before, the end was taken at (12, 0), 2 from the stack, and the stack was missed
            csiComponent c = Start.Library(Start.Host);
            csiColonnaScarico col = Start.AddObject(c, new csiColonnaScarico(c));
            col.X = 10; col.Y = 0;
            col.saveCoords(csiDrawMode.MODE_SCHEMA, new[] { new point3D(10, 0, 0), new point3D(10, 5, 0) });
            csiDiramazioneScarico d = Start.AddObject(c, new csiDiramazioneScarico(c));
            d.X = 2; d.Y = 0; d.XLog = 2; d.YLog = 0;
            Assert.Equal(col.getLinkName(), d.getNearestElemento(0, 1, 10, 0, 1));
            Assert.Equal(col.getLinkName(), d.getNearestElemento(csiDrawMode.MODE_SCHEMA, 1, 10, 2, 1));
        }

        [Fact]
        public void VentilationColumnShapeIsItsRectangle()
        {
            // a primary ventilation column at (2, 3) with typology CV 0.4 x 0.3 m: its plan shape is the closed rectangle
            // (2, 3), (2.4, 3), (2.4, 3.3), (2, 3.3); before, the rectangle was built but the shape had no points
            csiComponent c = Start.Library(Start.Host);
            StructuralJobTests6.Tipologia(c, "CV", "Forma2D", "Rettangolare piena;0.4;0.3");
            csiColonnaVentilazionePrimaria v = Start.AddObject(c, new csiColonnaVentilazionePrimaria(c));
            v.setVar("Tipologia", "CV"); v.X = 2; v.Y = 3;
            csiShape2D s = v.getShape2D(new csiDrawMode { drawmode = 0 }, null);
            Assert.Equal(4, s.points.Count);
            Assert.True(s.bClose);
            Assert.Equal(new[] { 2.0, 3, 2.4, 3.3 }, new[] { s.points[0].x, s.points[0].y, s.points[2].x, s.points[2].y }.Select(x => Math.Round(x, 9)));
        }

        [Fact]
        public void TrenchSectionDrawnWithoutTrenchTipologia()
        {
            // collector C1 of examples/rete.fgn (PVC DN400) with trench type S1 (Bo 80 cm), in a network with no trench tipologia
            // "scavo.tipo": the section at vertex 1 is drawn as with one that has no shape, its bottom from (0, 0) to (80, 0);
            // before, the missing tipologia threw a null reference
            csiComponent c = Start.Rete();
            StructuralJobTests6.Tipologia(c, "PVC DN400", "Forma2D", "Circolare piena;0.4");
            csiTipo scavo = new csiTipo(c);
            scavo.createDataRow();
            scavo.setDefault();
            scavo.setVar("Nome", "S1");
            scavo.setVar("Categoria", "Sezioni scavo");
            scavo.setVar("Parametri", "Bo=80;beta=45;sp_usura=3;sp_binder=7;sp_base=10;sp_ricoprimento=20;sp_posa=10");
            c.addNewObject(scavo);
            csiCollettoreScarico c1 = (csiCollettoreScarico)c.getObject(115, 1);
            c1.TipologiaScavo = "S1";
            c1.saveCoords(0, new[] { new point3D(0, 0, 1.0), new point3D(10, 0, 1.5) });
            csiSezioneScavo s = Start.AddObjectOnce(c, new csiSezioneScavo(c));
            s.Link = c1.getLink();
            s.LinkPos = "1";
            Assert.Null(c.getTipologia("scavo.tipo", true));
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(s.getLink());
            s.draw(new csiDrawMode { cadView = (IEdsCADView)view.GetTransparentProxy() });
            string[] lines = view.Calls.Where(m => m.MethodName == "addLine")
                .Select(m => string.Join(";", m.InArgs.Take(4).Select(a => ((double)a).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
            Assert.Contains("0;0;80;0", lines);
        }
    }
}
