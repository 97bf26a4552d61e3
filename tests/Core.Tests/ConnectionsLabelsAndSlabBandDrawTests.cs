using System;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: water connections, ventilation branches, internal elements on a line,
    // linear labels, LC floor bands
    public class ConnectionsLabelsAndSlabBandDrawTests
    {
        static csiDrawMode View(csiObject shown, int drawmode = 0)
        {
            return new csiDrawMode { drawmode = drawmode, cadView = (IEdsCADView)new ReportJobTests2.RecordingView(shown.getLink()).GetTransparentProxy() };
        }

        // a ventilation branch stored along (0, 0), (3, 0), (3, 4), read back as the component reads it
        static csiDiramazioneVentilazioneSecondaria Branch(csiComponent c)
        {
            csiDiramazioneVentilazioneSecondaria d = Start.AddObject(c, new csiDiramazioneVentilazioneSecondaria(c));
            d.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(3, 0, 0), new point3D(3, 4, 0) });
            return d;
        }

        [Fact]
        public void WaterConnectionDrawnAsItsOutline()
        {
            // a connection with typology ALL stored as the square (10, 5)..(14, 9), read back from the model and drawn in plan
            // with the reference (100, 200): its closed outline runs from (110, 205) to (114, 209); before, a connection read
            // back had no coordinates (null reference) and one that had them gave a shape with no points
            csiComponent c = Start.Library(Start.Host);
            csiTipologia t = new csiTipologia(c);
            t.createDataRow(); t.setDefault();
            t.Nome = "ALL";
            c.addNewObject(t);
            csiAllacciamentoAcquedotto a = Start.AddObject(c, new csiAllacciamentoAcquedotto(c));
            a.setVar("Tipologia", "ALL");
            a.saveCoords(0, new[] { new point3D(10, 5, 0), new point3D(14, 5, 0), new point3D(14, 9, 0), new point3D(10, 9, 0) });
            csiAllacciamentoAcquedotto stored = (csiAllacciamentoAcquedotto)c.getObject(a.csiType(), "ID", a.ID.ToString());
            csiShape2D s = stored.getShape2D(new csiDrawMode { drawmode = 0 }, new csiRifInfo(100, 200, 0, 1, 0));
            Assert.Equal(4, s.points.Count);
            Assert.True(s.bClose);
            Assert.Equal(new[] { 110.0, 205, 114, 209 }, new[] { s.points[0].x, s.points[0].y, s.points[2].x, s.points[2].y });
        }

        [Fact]
        public void VentilationBranchShapeFollowsItsPath()
        {
            // a branch along (0, 0), (3, 0), (3, 4): its plan shape is the open polyline through the three points
            // (before, the shape had no points)
            csiComponent c = Start.Library(Start.Host);
            csiDiramazioneVentilazioneSecondaria d = Branch(c);
            csiShape2D s = d.getShape2D(new csiDrawMode { drawmode = 0 }, null);
            Assert.Equal(3, s.points.Count);
            Assert.False(s.bClose);
            Assert.Equal(new[] { 3.0, 4 }, new[] { s.points[2].x, s.points[2].y });
        }

        [Fact]
        public void InternalElementMovedAlongVerticesKeepsItsProgressive()
        {
            // an element on vertex v3 of the branch (0, 0), (3, 0), (3, 4) stands at progressive 7; moved to the previous
            // vertex it is on v2 at 3, moved on again on v3 at 7 (before, the position lost its "v" and the progressive was -1)
            csiComponent c = Start.Library(Start.Host);
            csiDiramazioneVentilazioneSecondaria d = Branch(c);
            csiElementoInterno e = Start.AddObject(c, new csiElementoInterno(c));
            e.Link = d.getLink(); e.LinkPos = "v3";
            Assert.Equal(7, e.getProg());
            e.prevPos(View(d));
            Assert.Equal("v2", e.LinkPos);
            Assert.Equal(3, e.getProg());
            e.nextPos(View(d));
            Assert.Equal("v3", e.LinkPos);
            Assert.Equal(7, e.getProg());
        }

        [Fact]
        public void LinearLabelOffsetAlongTheElement()
        {
            // a linear label style with distance 2 on the vertical branch (0, 0)-(0, 10) (angle 90°): the text stands 2 beyond the
            // midpoint along the branch, at (0, 7) (before, the angle was taken as radians and the text went to (-0.9, 6.8))
            csiComponent c = Start.Library(Start.Host, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "casa.fgn"));
            csiDiramazioneVentilazioneSecondaria d = Start.AddObject(c, new csiDiramazioneVentilazioneSecondaria(c));
            d.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(0, 10, 0) });
            Start.Register(c, new csiStileEtichetta(c), new csiEtichetta(c));
            csiStileEtichetta st = csiStileEtichetta.add(c, "L1", "Ventilazione", d.objectName());
            st.Tipo = "Lineare"; st.DistanzaX = 2;
            csiEtichetta l = csiEtichetta.add(c, d, st, "0", 0.1, 1);
            csiShape2D s = l.getShape2D(new csiDrawMode { drawmode = 0 }, null);
            Assert.Equal(1, s.Texts.Count);
            Assert.Equal(0, s.Texts[0].x, 9);
            Assert.Equal(7, s.Texts[0].y, 9);
        }

        [Fact]
        public void SlabBandWithAnUnknownSectionUsesTheCurrentLCSection()
        {
            // a band of section "X", which no LC section is called, in a floor with LC section S1, drawn in the section view
            // with its children: it falls back on the current section S1 and draws without error (before, the fallback looked up a type that no
            // section has and threw a null reference)
            csiComponent c = Start.Library(Start.Host);
            csiSezioneSolaioLC s1 = Start.AddObject(c, new csiSezioneSolaioLC(c));
            s1.Nome = "S1";
            c.setCurrentObject(s1);
            csiFasciaSezioneSolaioLC f = Start.AddObject(c, new csiFasciaSezioneSolaioLC(c));
            f.Sezione = "X";
            Assert.Equal("S1", f.getSezione().Nome);
            csiDrawMode m = View(s1, 2);
            m.bShowChildreen = true;
            f.draw(m);
        }
    }
}
