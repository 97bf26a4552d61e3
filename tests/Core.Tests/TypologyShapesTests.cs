using System;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: elements drawn with their typology's section and 3D shape
    public class TypologyShapesTests
    {
        static csiTipologia Typology(csiComponent c, string nome, string forma2D, string forma3D)
        {
            csiTipologia t = new csiTipologia(c);
            t.createDataRow(); t.setDefault();
            t.Nome = nome; t.setVar("Forma2D", forma2D); t.setVar("Forma3D", forma3D);
            c.addNewObject(t);
            return t;
        }

        static ReportJobTests2.RecordingView Draw(csiObject o, int drawmode)
        {
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(o.getLink());
            o.draw(new csiDrawMode { drawmode = drawmode, cadView = (IEdsCADView)view.GetTransparentProxy() });
            return view;
        }

        [Fact]
        public void PressureTankIsDrawnWithItsTypologyShape()
        {
            // pressure tank S1 at (10, 20, 1) of typology SP (section circular 0.6 m, 3D cylinder r 0.3 m, h 1.2 m): in plan
            // the view gets the tank's link (its block serbatio.dwg is not in the install tree), in 3D a cylinder of radius
            // 0.3 and height 1.2 moved to (10, 20, 1) (both threw a null reference exception, the typology giving no shape)
            csiComponent c = Start.Library(Start.Host);
            csiSerbatoioPressione s = Start.AddObject(c, new csiSerbatoioPressione(c));
            Typology(c, "SP", "Circolare piena;0.6", "Cilindro;0.3;1.2");
            s.Tipologia = "SP"; s.X = 10; s.Y = 20; s.Z = 1;
            IMethodCallMessage link = Draw(s, 0).Calls.Last(m => m.MethodName == "setLink" && m.InArgs.Length == 2);
            Assert.Equal(new object[] { 590, s.ID }, link.InArgs);
            IMethodCallMessage face = Draw(s, 1).Calls.Single(m => m.MethodName == "add3DPolyface");
            point3D[] pts = (point3D[])face.InArgs[0];
            Assert.Equal(42, pts.Length);
            Assert.Equal(new[] { 0.3, 0, 0 }, new[] { pts[0].x, pts[0].y, pts[0].z });
            Assert.Equal(1.2, pts[41].z);
            Assert.Equal(new[] { "TRANSLATE=10;20;1" }, (string[])face.InArgs[2]);
        }

        [Fact]
        public void ColumnIsDrawnWithItsTypologySectionAndShape()
        {
            // column at (2, 3) on floor P1 of typology C30x50 (section "Rettangolare piena" 0.3 x 0.5 m, 3D "Cubo" 0.3 x 0.5
            // x 3 m): in plan the view gets the 0.3 x 0.5 rectangle from (2, 3), in 3D the box of 8 vertices up to (0.3, 0.5,
            // 3) moved to (2, 3, 0) (both threw a null reference exception, the typology giving no shape)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiPiano(c));
            csiPiano.add(c, "P1", null, 0, 3, 0);
            csiPilastro p = Start.AddObject(c, new csiPilastro(c));
            Typology(c, "C30x50", "Rettangolare piena;0.3;0.5", "Cubo;0.3;0.5;3");
            p.Piano = "P1"; p.Tipologia = "C30x50"; p.X = 2; p.Y = 3;
            string[] plan = Draw(p, 0).Calls.Where(m => m.MethodName == "polyline3DAdd")
                .Select(m => Math.Round((double)m.InArgs[0], 3) + ";" + Math.Round((double)m.InArgs[1], 3)).ToArray();
            Assert.Equal(new[] { "2;3", "2.3;3", "2.3;3.5", "2;3.5" }, plan);
            IMethodCallMessage face = Draw(p, 1).Calls.Single(m => m.MethodName == "add3DPolyface");
            point3D[] pts = (point3D[])face.InArgs[0];
            Assert.Equal(8, pts.Length);
            Assert.Equal(new[] { 0.3, 0.5, 3 }, new[] { pts[6].x, pts[6].y, pts[6].z });
            Assert.Equal(new[] { "TRANSLATE=2;3;0" }, (string[])face.InArgs[2]);
        }

        [Fact]
        public void BeamIsDrawnWithItsTypologyShapeIn3D()
        {
            // beam on floor P1 (height 3 m) of typology T30x50 (section 0.3 x 0.5 m, 3D "Cubo" 4 x 0.3 x 0.5 m): the view
            // gets the box of 8 vertices up to (4, 0.3, 0.5) lifted to 2.5, its top at the floor's height (a null reference
            // exception, the typology giving no shape)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiPiano(c));
            csiPiano.add(c, "P1", null, 0, 3, 0);
            csiTrave t = Start.AddObject(c, new csiTrave(c));
            Typology(c, "T30x50", "Rettangolare piena;0.3;0.5", "Cubo;4;0.3;0.5");
            t.Piano = "P1"; t.Tipologia = "T30x50";
            IMethodCallMessage face = Draw(t, 1).Calls.Single(m => m.MethodName == "add3DPolyface");
            point3D[] pts = (point3D[])face.InArgs[0];
            Assert.Equal(8, pts.Length);
            Assert.Equal(new[] { 4, 0.3, 0.5 }, new[] { pts[6].x, pts[6].y, pts[6].z });
            Assert.Equal("TRANSLATE=0;0;2.5", ((string[])face.InArgs[2]).Last());
        }

        [Fact]
        public void OutdoorHydrantIsDrawnWithItsTypologyShapeIn3D()
        {
            // outdoor hydrant at (5, 6) of typology UNI70 (3D "Cilindro" r 0.05 m, h 0.9 m) drawn in 3D: the view gets the
            // cylinder of radius 0.05 and height 0.9 moved to (5, 6) on the ground (a null reference exception, the typology
            // giving no shape)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "idranti.firestop"));
            csiIdranteAntincendioEsterno added = Start.AddObject(c, new csiIdranteAntincendioEsterno(c));
            Typology(c, "UNI70", "Circolare piena;0.1", "Cilindro;0.05;0.9");
            added.Tipologia = "UNI70"; added.X = 5; added.Y = 6;
            csiIdranteAntincendioEsterno h = (csiIdranteAntincendioEsterno)c.getObject(added.csiType(), 1);   // as the model gives it, with its terrain
            c.getTerritorio().createPoints();   // this file's ground levels (none), not another test's
            IMethodCallMessage face = Draw(h, 1).Calls.Single(m => m.MethodName == "add3DPolyface");
            point3D[] pts = (point3D[])face.InArgs[0];
            Assert.Equal(42, pts.Length);
            Assert.Equal(new[] { 0.05, 0.9 }, new[] { pts[0].x, pts[41].z });
            Assert.Equal(new[] { "TRANSLATE=5;6;0" }, (string[])face.InArgs[2]);
        }
    }
}
