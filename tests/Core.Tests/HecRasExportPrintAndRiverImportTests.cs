using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: the drainage network's HEC-RAS and SWMM imports, the saving of a printed document
    public class HecRasExportPrintAndRiverImportTests
    {
        // the drainage network component (.def) as OpenCsiComponent builds it after the licence gate, with its default model loaded
        // and the channel typology R2x1 (open rectangular 2 x 1 m) that a new channel takes
        static csiDefNet DefNet()
        {
            csiComponent c = ConverterJobTests2.Model(28, "modules/WeltetiaStudio/models/default.def");
            StructuralJobTests6.Tipologia(c, "R2x1", "Forma2D", "Rettangolare aperta;2;1").setVar("Categoria", "Manufatti.canali");
            return (csiDefNet)c;
        }

        [Fact]
        public void HecRasProjectImportAddsTheRiverReachesAsChannels()
        {
            // fiume.prj naming the geometry g01, which holds the reach Serchio/Alto from (0,0) to (100,0) m: the import reads both
            // files and the network gets the channel "Alto", its points in cm (the file was never read, and fill walked the
            // field, null, instead of the parsed model: the channels were cleared and the import failed)
            csiDefNet c = DefNet();
            string prj = Path.Combine(Start.Dir(c), "fiume.prj");
            File.WriteAllLines(prj, new[] { "Proj Title=Fiume", "Current Plan=p01", "SI Units", "Geom File=g01", "Flow File=f01", "Plan File=p01", "" });
            File.WriteAllLines(Path.ChangeExtension(prj, "g01"), new[] { "Geom Title=Geo", "Program Version=5.03", "",
                "River Reach=Serchio,Alto", "Reach XY= 2 ", "0 0 100 0", "" });
            Assert.True(c.ImportFromHecRasPrj(prj));
            csiCanale cnl = (csiCanale)c.getObjects(csiObjectType.Canale).Single();
            Assert.Equal("Alto", cnl.Nome);
            Assert.Equal(10000, cnl.loadCoords(0)[1].x);
        }

        [Fact]
        public void SwmmInpImportAddsTheConduitsAsChannels()
        {
            // an .inp with the conduit C1 from J1 (0,0) to J2 (50,0) m: the network gets the channel "C1" along it, in cm
            // (the conduit's polyline was built and dropped: the channels were cleared and none came back)
            csiDefNet c = DefNet();
            string inp = Path.Combine(Start.Dir(c), "rete.inp");
            File.WriteAllLines(inp, new[] {
                "[TITLE]", "rete", "[OPTIONS]", "FLOW_UNITS LPS",
                "[JUNCTIONS]", "J1 10 2 0 0 0", "J2 9 2 0 0 0",
                "[CONDUITS]", "C1 J1 J2 50 0.013 0 0 0",
                "[COORDINATES]", "J1 0 0", "J2 50 0" });
            Assert.True(c.ImportFromSwmmInp(inp));
            csiCanale cnl = (csiCanale)c.getObjects(csiObjectType.Canale).Single();
            Assert.Equal("C1", cnl.Nome);
            Assert.Equal(5000, cnl.loadCoords(0)[1].x);
        }

        [Fact]
        public void PrintedDocumentThatCannotBeSavedIsReported()
        {
            // the manhole card template printed as docx to a folder that does not exist: close() cannot write the output and
            // tells it with an error (the failure was dropped and the caller went on with a document that is not there)
            csiComponent c = Start.Rete();
            csiPrintDocument doc = new csiPrintDocument(c, "PozzettoFogna", 1);
            doc.setFormatExt("docx");
            Assert.True(doc.open(Path.Combine(Start.Root, "output", "object.PozzettoFogna.docx")));
            string missing = Path.Combine(Start.Dir(c), "nessuna", "scheda.docx");
            doc.setOutputFilename(missing);
            doc.close();
            Assert.False(File.Exists(missing));
            Assert.Contains(Start.Messages(), m => m.StartsWith("Impossibile salvare il documento: " + missing));
        }
    }
}
