using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // shapefile import/export of an object list, through the objects' external data commands as the program joins them
    public class ShapefileJobTests
    {
        [Fact]
        public void PointListToShapefileAndBackThroughTheHelperTools()
        {
            // saveExternalData(.shp) -> csiConvertShp.Export: csiConvertTxt writes <dir>\PuntoTopografico.txt ([Export.PuntoTopografico.txt]:
            // Nome;X;Y;Z), then <EdsDIR>\bin\Eds2shp.exe (a process, run by Mono) writes the point shapefile with the helper key; the
            // export returns true when done. loadExternalData(.shp) in esempio.fgn (no points): bin\Shp2Eds.exe
            // writes the txt back from the .shp/.dbf and csiConvertTxt adds the points: P1 (0, 0, 10) and P2 (50, 0, 9.5) as in rete.fgn
            Environment.SetEnvironmentVariable("MONO_PATH", Path.Combine(Start.Root, "bin")); // Mono: the tools' libraries beside them
            csiComponent c = Start.Fgn("examples/rete.fgn");
            int ot = c.getCsiTypeByName("PuntoTopografico");
            string shp = Path.Combine(Start.Dir(c), "punti.shp");
            Assert.True(c.getObjects(ot)[0].saveExternalData(shp, ""));
            Assert.Contains("Esportazione completata", Start.Messages());
            csiComponent e = Start.Fgn("examples/esempio.fgn");
            Assert.Null(e.getObjects(ot));
            foreach (string ext in new[] { ".shp", ".shx", ".dbf" })
                File.Copy(Path.ChangeExtension(shp, ext), Path.Combine(Start.Dir(e), "punti" + ext));
            Assert.True(e.getObject(ot).loadExternalData(Path.Combine(Start.Dir(e), "punti.shp")));
            Assert.Equal(new[] { "P1 0 0 10", "P2 50 0 9.5" },
                e.getObjects(ot).Select(p => p.getVarS("Nome") + " " + p.getVarD("X") + " " + p.getVarD("Y") + " " + p.getVarD("Z")).ToArray());
        }
    }
}
