using System.Linq;
using System.Runtime.Remoting.Messaging;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // drawing on the host's CAD view, which is not here: ReportJobTests2.RecordingView records the calls
    public class DrawingJobTests2
    {
        // act 188/179 asks the host to draw an object (DRAW with its type, ID and drawmode); the host calls its draw with its view
        static ReportJobTests2.RecordingView Draw(csiComponent c, int act, csiObject o)
        {
            c.ExecuteAction(null, act, o.csiType(), o.ID, "");
            csiActionCommand a = Start.Requests.Last();
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(o.getLink());
            c.getObject(a.ot_type, a.objID).draw(new csiDrawMode((IEdsCADView)view.GetTransparentProxy(), a.drawmode, false, false));
            return view;
        }

        static IMethodCallMessage[] Calls(ReportJobTests2.RecordingView v, string name)
        {
            return v.Calls.Where(m => m.MethodName == name).ToArray();
        }

        [Fact]
        public void ChannelAndManholeDrawnIn2DAnd3D()
        {
            // channel C1 of esempio.fgn, vertices (10,20) -> (40,60), typology T1 (Forma3D Cubo 1 x 2 x 3) and the channel's
            // style (plan: polyline); manholes at (10,20) and (40,60) with the manhole style (3D: Forma3D Cubo 0.8 x 0.8 x 1) and the default
            // block that the install tree ships, models/blocks/nodo.dwg (blank). 2D: C1 is its polyline through its two vertices, each manhole
            // that block at its own point, (10,20) and (40,60);
            // 3D: the manhole is the style's box (8 vertices, 0..0.8 along x) moved to (10,20,0), C1 the box of its typology (0..1 along x)
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            csiTipologia t1 = new csiTipologia(c);
            t1.createDataRow();
            t1.setDefault();
            t1.Nome = "T1";
            t1.setVar("Forma3D", "Cubo;1;2;3");
            c.addNewObject(t1);
            csiStile.add(c, "Canale", "", "Canale").VistaPianta = "Polilinea";
            csiStile sp = csiStile.add(c, "PozzettoFogna", "", "PozzettoFogna");
            sp.Vista3D = "Forma3D"; sp.setVar("Forma3D", "Cubo;0.8;0.8;1");
            csiCanale c1 = (csiCanale)c.getObject(c.getCsiTypeByName("Canale"), "Nome", "C1");
            c1.saveCoords(0, new[] { new point3D(10, 20, 0), new point3D(40, 60, 0) });
            c1.Tipologia = "T1"; c1.Stile = "Canale";
            csiPozzettoFogna p = csiPozzettoFogna.add(c, new point3D(10, 20, 0), "", "");
            p.Tipologia = "T1"; p.Stile = "PozzettoFogna";
            csiPozzettoFogna p2 = csiPozzettoFogna.add(c, new point3D(40, 60, 0), "", "");
            p2.Tipologia = "T1"; p2.Stile = "PozzettoFogna";

            Assert.Equal(new[] { "10;20", "40;60" }, Calls(Draw(c, 188, c1), "polyline3DAdd").Select(m => m.InArgs[0] + ";" + m.InArgs[1]));
            IMethodCallMessage[] blocks = new[] { p, p2 }.Select(m => Calls(Draw(c, 188, m), "addBlock3d").Single()).ToArray();
            Assert.Equal(new[] { "10;20", "40;60" }, blocks.Select(b => b.InArgs[0] + ";" + b.InArgs[1]));
            Assert.All(blocks, b => Assert.Equal(Start.Root + "/models/blocks/nodo.dwg", ((string)b.InArgs[3]).Replace('\\', '/')));
            IMethodCallMessage box = Calls(Draw(c, 179, p), "add3DPolyface").Single();
            Assert.Equal(new[] { 0.0, 0.8 }, ((point3D[])box.InArgs[0]).Take(2).Select(q => q.x));
            Assert.Equal(new[] { "TRANSLATE=10;20;0" }, (string[])box.InArgs[2]);
            box = Calls(Draw(c, 179, c1), "add3DPolyface").Single();
            Assert.Equal(new[] { 0.0, 1.0 }, ((point3D[])box.InArgs[0]).Take(2).Select(q => q.x));
        }
    }
}
