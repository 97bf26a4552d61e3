using System.Collections.Generic;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // terrain model, georeferencing, road project, on a model opened as the host opens it.
    // TerrainJobTests covers the calculators and the topographic polygon.
    public class TerrainJobTests2
    {
        [Fact]
        public void TerrainModelBehindItsFlagThenElevationRange()
        {
            // the DTM's "Aggiorna" needs the "DTM" licence flag, which the default config doesn't give;
            // the triangulation itself is drawn by the CAD host (addGroundSurface). After the gate, update reads the
            // surveyed points: 4 points at 101.5, 99.2, 104.0, 100.0 -> Zmin 99.2, Zmax 104.0
            csiComponent c = Start.Default("hydrocalc");
            double[] z = { 101.5, 99.2, 104.0, 100.0 };
            for (int i = 0; i < 4; i++)
                csiPuntoTopografico.add(c, "P" + (i + 1), new point3D(10 * (i % 2), 10 * (i / 2), z[i]));
            csiDTM d = (csiDTM)c.checkSingleObj(256);
            Assert.Empty(d.getCommands());
            d.update(c);
            Assert.Equal(4, d.Punti);
            Assert.Equal(99.2, d.Zmin, 6);
            Assert.Equal(104.0, d.Zmax, 6);
        }

        [Fact]
        public void StandardControlPointsAndImportedPoint()
        {
            // "Crea punti standard" -> P1..P4 on the 1000 m square; the control-point import (E,N,Lat,Lon) adds one point
            // for each line of 4 values (comment and short lines skipped), so the model no longer has the 4 corners
            csiComponent c = Start.Default("hydrocalc");
            csiGeoreferenziazione g = (csiGeoreferenziazione)c.checkSingleObj(257);
            Assert.True(Start.Run(g, "Crea punti standard"));
            point3D[] p = csiGeoreferenziazione.getCoords(c);
            Assert.Equal(new[] { 0.0, 1000, 1000, 0 }, System.Array.ConvertAll(p, q => q.x));
            Assert.Equal(new[] { 0.0, 0, 1000, 1000 }, System.Array.ConvertAll(p, q => q.y));
            string f = Path.ChangeExtension(c.getActiveFileName(0), "csv");
            File.WriteAllLines(f, new[] { "# E,N,Lat,Lon", "500;250;45.1;9.2", "1;2" });
            Assert.True(c.getObject(569).loadExternalData(f));
            csiObject[] gcps = c.getObjects(569);
            Assert.Equal(5, gcps.Length);
            Assert.Equal(250, gcps[4].getVarD("N"));
            Assert.Equal(45.1, gcps[4].getVarD("Latitudine"));
            Assert.Null(csiGeoreferenziazione.getCoords(c));
        }

        [Fact]
        public void VerticalAlignmentSplitKeepsTheGradeLine()
        {
            // on a road model (test mode), the vertical element 0-200 m of axis S1 from 100 m at +2 %: "Dividi" asks for the
            // chainage (the host answers the proposed half, 100) -> 0-100 and 100-200 from 100 + 100*2/100 = 102;
            // the design level at 150 m = 102 + 50*2/100 = 103
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            c.handleCommand = a => a.cmd == csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR
                ? new Dictionary<string, string> { { "numero", a.text } } : Start.Record(a);
            csiElementoTracciatoAltimetrico e = csiElementoTracciatoAltimetrico.add(c, "S1", "livelletta", 0, 200, 100, 2, 0);
            Assert.True(Start.Run(e, "Dividi"));
            csiObject[] el = c.getObjects(247, "Elemento", "S1");
            Assert.Equal(2, el.Length);
            Assert.Equal(100, el[0].getVarD("ProgEnd"));
            Assert.Equal(102, el[1].getVarD("QuotaIni"), 6);
            Assert.Equal(103, csiElementoTracciatoAltimetrico.getQuotaProgetto(c, "S1", 150), 6);
        }
    }
}
