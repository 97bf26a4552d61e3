using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // import/export converters, through the components and their objects as the program joins them
    public class ConverterJobTests
    {
        // a model of a domain the program opens only in its test mode (EvnoVo Idraulica: getDomainTest)
        static csiComponent TestModel(string model)
        {
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy(model));
            csiTaskManager.test = false;
            return c;
        }

        [Fact]
        public void TextListExportAndImportThroughConvertIni()
        {
            // PuntoTopografico.saveExternalData(.txt) -> csiConvertTxt.Export with [Export.PuntoTopografico.txt] of
            // modules\WeltetiaStudio\etc\convert.ini; loadExternalData(.txt) -> Import: a ';' line (numbers set as Double)
            // and a NEW/END block each add one point (2 + 2 = 4)
            csiComponent c = Start.Fgn("examples/rete.fgn");
            int ot = c.getCsiTypeByName("PuntoTopografico");
            csiObject punto = c.getObjects(ot)[0];
            string txt = Path.Combine(Start.Dir(c), "punti.txt");
            Assert.True(punto.saveExternalData(txt, ""));
            Assert.Equal(new[] { "#Nome;X;Y;Z", "P1;0;0;10", "P2;50;0;9.5" }, File.ReadAllLines(txt).Skip(1).ToArray());
            File.WriteAllLines(txt, new[] { "#Nome;X;Y;Z", "P3;10;20;8.5", "NEW", "Nome=P4", "END" });
            Assert.True(punto.loadExternalData(txt));
            Assert.Equal(new[] { "P1", "P2", "P3", "P4" }, c.getObjects(ot).Select(o => o.getVarS("Nome")).ToArray());
            Assert.Equal(8.5, c.getObjects(ot)[2].getVarD("Z"));
        }

        [Fact]
        public void ComputoToExcelRunsCmp2XlsWithTheHelperKey()
        {
            // exportComputo2Excel starts bin\Cmp2Xls.exe with the key, the model file and the target (no wait):
            // the workbook gets its sheets; csiPannelloComputo passes the placeholder, which the tool refuses (no file)
            Environment.SetEnvironmentVariable("MONO_PATH", Path.Combine(Start.Root, "bin")); // Mono: the tool's libraries beside it
            csiComponent c = Start.Fgn("examples/rete.fgn");
            string refused = Path.Combine(Start.Dir(c), "refused.xlsx");
            string xlsx = Path.Combine(Start.Dir(c), "computo.xlsx");
            csiPannelloComputo.exportComputo2Excel(c, refused, 0);
            Assert.Equal(1, c.exportComputo2Excel(xlsx, 0));
            for (int i = 0; i < 600 && !File.Exists(xlsx); i++) System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(2000);
            using (var zip = System.IO.Packaging.Package.Open(xlsx, FileMode.Open, FileAccess.Read))
                Assert.True(zip.PartExists(new Uri("/xl/workbook.xml", UriKind.Relative)));
            Assert.False(File.Exists(refused));
        }

        [Fact]
        public void XpweReaderAddsPricesAndItems()
        {
            // LoadXPWE reads PweElencoPrezzi/EPItem and PweVociComputo/VCItem; names matching a property are set
            // (attributes first, then child elements), other names are skipped
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            string xpwe = Path.Combine(Start.Dir(c), "computo.xpwe");
            File.WriteAllText(xpwe, "<PweDocumento><PweMisurazioni>" +
                "<PweElencoPrezzi><EPItem Articolo=\"A.01\"><Descrizione>Scavo</Descrizione><Prezzo>12.5</Prezzo><Ignoto>x</Ignoto></EPItem></PweElencoPrezzi>" +
                "<PweVociComputo><VCItem><Articolo>A.01</Articolo><Quantita>40</Quantita></VCItem></PweVociComputo>" +
                "</PweMisurazioni></PweDocumento>");
            c.LoadXPWE(xpwe);
            csiObject ep = c.getObjects(101).Single();
            Assert.Equal("A.01", ep.getVarS("Articolo"));
            Assert.Equal(12.5, ep.getVarD("Prezzo"));
            csiObject vc = c.getObjects(c.getCsiTypeByName("VoceComputo")).Single();
            Assert.Equal(40, vc.getVarD("Quantita"));
        }

        [Fact]
        public void EpanetInpImportedAndWrittenBack()
        {
            // importINP fills junctions, reservoir and pipes (LPS: SI lengths as read); exportINP writes them back
            csiComponent c = TestModel("modules/WeltetiaStudio/models/default.epanet");
            csiEpanetProject p = (csiEpanetProject)c.getObject(comp.csiEpanet, 1);
            string inp = Path.Combine(Start.Dir(c), "rete.inp");
            File.WriteAllLines(inp, new[] {
                "[TITLE]", "prova", "[JUNCTIONS]", "J1 10 1", "J2 5 2", "[RESERVOIRS]", "R1 50",
                "[PIPES]", "P1 R1 J1 1000 200 100 0 Open", "P2 J1 J2 500 150 100 0 Open",
                "[COORDINATES]", "R1 0 0", "J1 100 0", "J2 200 0", "[OPTIONS]", "Units LPS", "[END]" });
            p.importINP(inp);
            Assert.Equal(2, p.Junctions);
            csiEpanetJunction j1 = (csiEpanetJunction)c.getObject(comp.csiEpanetJunction, "Name", "J1");
            Assert.Equal(10, j1.Elevation);
            string back = Path.Combine(Start.Dir(c), "back.inp");
            Assert.True(p.exportINP(back));
            string[] lines = File.ReadAllLines(back);
            Assert.Contains(lines, l => l.StartsWith("J2") && l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1] == "5");
            Assert.Contains(lines, l => l.StartsWith("P2"));
        }

        [Fact]
        public void HecRasProjectImported()
        {
            // importPRJ reads the .prj header (title, the files it names) and the geometry file (.g01): fill() adds
            // the title, one river per river name and the reach with its Reach XY points (exportPRJ writes makeModelHECRAS,
            // which is empty in the code: not tested)
            csiComponent c = TestModel("modules/WeltetiaStudio/models/default.hecras");
            csiHECRASProject p = (csiHECRASProject)c.getObjects(c.getCsiTypeByName("HECRASProject")).Single();
            string prj = Path.Combine(Start.Dir(c), "fiume.prj");
            File.WriteAllLines(prj, new[] { "Proj Title=Fiume", "Current Plan=p01", "SI Units", "Geom File=g01", "Flow File=f01", "Plan File=p01", "" });
            File.WriteAllLines(Path.ChangeExtension(prj, "g01"), new[] { "Geom Title=Geo", "Program Version=5.03", "",
                "River Reach=Serchio,Alto", "Reach XY= 2 ", "0 0 100 0", "" });
            p.importPRJ(prj);
            Assert.Equal("Fiume", p.Title);
            Assert.Equal("Serchio", c.getObjects(c.getCsiTypeByName("HECRASRiver")).Single().getVarS("Name"));
            csiHECRASReach reach = (csiHECRASReach)c.getObjects(c.getCsiTypeByName("HECRASReach")).Single();
            Assert.Equal("Alto", reach.Name);
            Assert.Equal(100, reach.loadCoords(0)[1].x);
        }
    }
}
