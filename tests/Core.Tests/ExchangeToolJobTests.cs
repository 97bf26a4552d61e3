using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the exchange tools the core starts from bin\ (Cmp2Xpwe, Xpwe2Cmp, Def2Xls) with the helper key
    public class ExchangeToolJobTests
    {
        // a tool the core does not wait for: its file, once written
        static void WaitFor(string file)
        {
            for (int i = 0; i < 600 && !File.Exists(file); i++) System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(2000);
        }

        static string Col(Cell c)
        {
            return new string(c.CellReference.Value.TakeWhile(char.IsLetter).ToArray());
        }

        [Fact]
        public void ComputoExportedToXpweAndImportedIntoAnotherModel()
        {
            // rete.fgn holds price item F.01 (m, 80) and computo item 1 (F.01, 50 m); exportComputo2Xpwe writes them
            // (Cmp2Xpwe, no wait), importComputoFromXpwe puts them in esempio.fgn (Xpwe2Cmp, waits): the reloaded model
            // holds F.01 at 80 and 50 m of it, besides its own channels C1, C2
            csiComponent c = Start.Fgn("examples/rete.fgn");
            string xpwe = Path.Combine(Start.Dir(c), "computo.xpwe");
            Assert.Equal(1, c.exportComputo2Xpwe(xpwe, 0));
            WaitFor(xpwe);
            csiComponent d = Start.Fgn("examples/esempio.fgn");
            Assert.Equal(1, d.importComputoFromXpwe(xpwe, 0));
            d.Load(d.getActiveFileName(0));
            csiObject ep = d.getObjects(101).Single();
            Assert.Equal("F.01", ep.getVarS("Articolo"));
            Assert.Equal("m", ep.getVarS("UnMisura"));
            Assert.Equal(80, ep.getVarD("Prezzo"));
            csiObject vc = d.getObjects(d.getCsiTypeByName("VoceComputo")).Single();
            Assert.Equal("F.01", vc.getVarS("Articolo"));
            Assert.Equal(50, vc.getVarD("Quantita"));
            Assert.Equal(2, d.getObjects(d.getCsiTypeByName("Canale")).Length);
        }

        [Fact]
        public void DrainageNetworkExportedToExcel()
        {
            // export2Excel saves the .def and starts Def2Xls (no wait): a sheet per table of the model, the column
            // names in row 1; the channel K1 (pendenza 0.1) is row 2 of sheet Canale, the only table the new model saves
            Environment.SetEnvironmentVariable("MONO_PATH", Path.Combine(Start.Root, "bin")); // Mono: the tool's libraries beside it
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.Nome = "K1";
            k.saveCoords(0, new[] { new point3D(0, 0, 10), new point3D(500, 0, 9.5) });
            k.pendenza = 0.1;
            c.addNewObject(k);
            string xlsx = Path.Combine(Start.Dir(c), "rete.xlsx");
            ((csiDefNet)c).export2Excel(xlsx);
            WaitFor(xlsx);
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            {
                WorkbookPart wb = doc.WorkbookPart;
                Sheet sheet = wb.Workbook.Descendants<Sheet>().Single();   // the saved .def holds one table
                Assert.Equal("Canale", sheet.Name.Value);
                Row[] rows = ((WorksheetPart)wb.GetPartById(sheet.Id)).Worksheet.Descendants<Row>().ToArray();
                Func<string, string> cell = name => rows[1].Elements<Cell>()
                    .Single(x => Col(x) == Col(rows[0].Elements<Cell>().Single(h => h.InnerText == name))).InnerText;
                Assert.Equal("K1", cell("Nome"));
                Assert.Equal("0.1", cell("pendenza"));
            }
        }
    }
}
