using System;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: the next colour after ByLayer, a pillar with no typology in 3D, an
    // internal element moved with no view, the leaders of a 2D shape, a room element whose room is not assigned
    public class ColourPillarLeadersAndRoomPointTests
    {
        [Fact]
        public void NextColourAfterByLayerIsTheFirstOfThePalette()
        {
            // a ByLayer colour (index -2) stepped on is palette colour 0, red, no longer ByLayer (the index became -1 and
            // reading the palette threw an index out of range exception)
            csiColor col = new csiColor("ByLayer");
            col.NextColor();
            Assert.Equal(0, col.ColorIndex);
            Assert.Equal("255 0 0", col.ToString());
        }

        [Fact]
        public void PillarWithNoTypologyIsNotDrawnIn3D()
        {
            // a pillar on floor P1 whose typology is not assigned, drawn in 3D: nothing is drawn, as in plan (a null
            // reference exception)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiPiano(c));
            csiPiano.add(c, "P1", null, 0, 3, 0);
            csiPilastro p = Start.AddObject(c, new csiPilastro(c));
            p.Piano = "P1";
            csiDrawMode mode = ColumnsPilesAndReferenceSystemTests.View(p);
            mode.drawmode = 1;
            p.draw(mode);
            Assert.Null(p.getShape3D(mode, null));
        }

        [Fact]
        public void InternalElementMovedAlongVerticesWithNoView()
        {
            // an element on vertex v3 of the branch (0, 0), (3, 0), (3, 4), moved with no draw mode (as when an ele* object
            // is moved): to the previous vertex it is on v2, on again on v3 (a null reference exception before the check)
            csiComponent c = Start.Library(Start.Host);
            csiDiramazioneVentilazioneSecondaria d = Start.AddObject(c, new csiDiramazioneVentilazioneSecondaria(c));
            d.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(3, 0, 0), new point3D(3, 4, 0) });
            csiElementoInterno e = Start.AddObject(c, new csiElementoInterno(c));
            e.Link = d.getLink(); e.LinkPos = "v3";
            e.prevPos(null);
            Assert.Equal("v2", e.LinkPos);
            e.nextPos(null);
            Assert.Equal("v3", e.LinkPos);
        }

        [Fact]
        public void ShapeLeaderDrawnAtTheShapeReference()
        {
            // a shape through (10, 20), (12, 20) turned by 90° (its reference is (-20, 10) at 90°) with the leader (0, 0),
            // (1, 0) of its own: the leader is drawn from (-20, 10) to (-20, 11), as its polylines, lines and texts are;
            // before, it was drawn at (0, 0), (1, 0) whatever the reference
            csiShape2D s = new csiShape2D();
            s.setPolyline("", csiColor.foreground, new[] { new point3D(10, 20, 0), new point3D(12, 20, 0) }, false, 0, "");
            s.rotate(90);
            s.addLeader(0, 0, 1, 0, "L1", 5, 1);
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView("");
            s.draw((IEdsCADView)view.GetTransparentProxy());
            double[] leader = (double[])view.Calls.Single(m => m.MethodName == "addLeader").InArgs[0];
            Assert.Equal(new[] { -20.0, 10, -20, 11 }, leader.Select(v => Math.Round(v, 9)).ToArray());
        }

        [Fact]
        public void RoomElementPointWithAndWithoutItsRoom()
        {
            // an element of room V1 standing at (4, 2), 1.2 m up: its absolute point is (4, 2, 1.2) (its height was counted
            // twice, 2.4); with its room set to "(non assegnato)" its point is the same, placing it on the plan of floor P1
            // leaves it unplaced (false) and moving it on along the perimeter takes it 10 on (each threw a null reference
            // exception)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiPiano(c), new csiVano(c));
            csiPiano p = csiPiano.add(c, "P1", null, 0, 3, 0);
            csiVano.add(c, "V1", "P1", new[] { new point3D(0, 0, 0), new point3D(4, 0, 0), new point3D(4, 5, 0), new point3D(0, 5, 0) }, "", "", "");
            csiElementoPuntoVano el = Start.AddObject(c, new ColumnsPilesAndReferenceSystemTests.RoomPoint(c));
            el.Vano = "V1"; el.setVar("X", 6); el.setVar("Xe", 4); el.setVar("Ye", 2); el.setVar("Z", 1.2);
            point3D a = el.getAbsPoint();
            Assert.Equal(new[] { 4, 2, 1.2 }, new[] { a.x, a.y, a.z });
            el.Vano = "(non assegnato)";
            a = el.getAbsPoint();
            Assert.Equal(new[] { 4, 2, 1.2 }, new[] { a.x, a.y, a.z });
            csiObject.csiNewObjectRequest req = null;
            Assert.False(el.setLocation(ColumnsPilesAndReferenceSystemTests.View(p), 1, 1, 0, ref req, 0));
            Assert.True(el.ExecuteAction(new object(), el.getCommands()["Sposta avanti sul perimetro (senso orario)"].cmd, 0, 0, ""));
            Assert.Equal(16, el.getX());
        }
    }
}
