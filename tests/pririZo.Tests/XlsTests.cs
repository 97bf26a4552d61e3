using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using selbeZa;
using Core.Tests;
using Xunit;

// the task manager keeps its domains in static fields
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pririZo.Tests
{
    /// <summary>
    /// pririZo's conversion jobs (Xls) on the models of the repository (examples/rete.fgn, examples/rete.acq), as its windows call them.
    /// </summary>
    public class XlsTests
    {
        // pririZo's start, once (a second loadDomains would add the archives again); the install folder here is the repository,
        // not the parent of the test's bin folder
        static XlsTests()
        {
            csiTaskManager.EdsDIR = csiTaskManager.EdsSharedDIR = Start.Root;
            AppStart.init();
        }

        // sewer model: opened as the program does after its start (App.start, MainWindow: csiTaskManager.OpenCsiComponent)
        static csiComponent Fgn()
        {
            csiComponent c = csiTaskManager.OpenCsiComponent(null, Start.Copy("examples/rete.fgn"), false, true);
            Assert.NotNull(c);
            return c;
        }

        // water model: the ACQ module is a licence feature the start's app does not enable (the gate stays);
        // the test begins behind it, with the steps OpenCsiComponent takes once the domain is enabled
        static csiComponent Acq()
        {
            string file = Start.Copy("examples/rete.acq");
            csiComponent c = Start.Gated(csiTaskManager.app, csiComponent.getTypeCsiFile(file), file, csiConsoleCommandManager.handleCommand);
            try { c.Load(file, false); } catch (Exception) { } // as OpenCsiComponent: the data stays read
            return c;
        }

        static string Xlsx()
        {
            return Path.Combine(Path.GetTempPath(), "pririZo-" + Guid.NewGuid().ToString("N") + ".xlsx");
        }

        static string[] Sheets(string file)
        {
            using (var doc = SpreadsheetDocument.Open(file, false))
                return doc.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value).ToArray();
        }

        static string Cell(string file, string sheet, string reference)
        {
            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                var wb = doc.WorkbookPart;
                var id = wb.Workbook.Descendants<Sheet>().First(s => s.Name == sheet).Id;
                var cell = ((WorksheetPart)wb.GetPartById(id)).Worksheet.Descendants<Cell>().First(c => c.CellReference == reference);
                return cell.InlineString != null ? cell.InlineString.Text.Text : cell.CellValue.Text;
            }
        }

        [Fact]
        public void StartOpensSewerModelsAndKeepsWaterModelsBehindTheirLicence()
        {
            // appEvnoVoIdraulica's own config (1 = FGN.1) enables .fgn, not .acq (ACQ.1): OpenCsiComponent returns null
            Assert.Equal(120, Fgn().app.getCode());
            Assert.Null(csiTaskManager.OpenCsiComponent(null, Start.Copy("examples/rete.acq"), false, true));
        }

        [Fact]
        public void ExportFgnWritesManholesCollectorsAndChecks()
        {
            string x = Xlsx();
            Xls.exportFgn(Fgn(), x, new[] { "Fognatura", "Pozzetti", "Collettori", "Tabella pioggia", "Verifica portate nere di punta" });

            Assert.Equal(new[] { "Fognatura", "Pozzetti", "Collettori", "TabellaPioggia", "VerificaPortateNerePunta" }, Sheets(x));
            Assert.Equal("Rete", Cell(x, "Fognatura", "B1"));
            Assert.Equal("F2", Cell(x, "Pozzetti", "A3"));
            Assert.Equal("0.5", Cell(x, "Pozzetti", "E3"));      // drop of the manhole
            Assert.Equal("1.23", Cell(x, "Collettori", "H2"));   // V rounded to 2 decimals
            Assert.Equal("0.12", Cell(x, "TabellaPioggia", "I3"));
            Assert.Equal("0.0075", Cell(x, "VerificaPortateNerePunta", "C3"));
        }

        [Fact]
        public void ExportAcqWritesWaterManholesPipesAndCheckSheet()
        {
            string x = Xlsx();
            Xls.exportAcq(Acq(), x, new[] { "Acquedotto", "Pozzetti", "Condotte", "Verifica" });

            Assert.Equal(new[] { "Acquedotto", "Pozzetti", "Condotte", "VerificaPortateMassime" }, Sheets(x));
            Assert.Equal("PA1", Cell(x, "Pozzetti", "A2"));
            Assert.Equal("T1", Cell(x, "Condotte", "A2"));
            Assert.Equal("2.5", Cell(x, "Condotte", "C2"));
        }

        [Fact]
        public void ExportCmpPricesTheComputoFromThePriceList()
        {
            string x = Xlsx();
            Xls.exportCmp(Fgn(), x, new[] { "Elenco prezzi", "Computo" });

            Assert.Equal(new[] { "ElencoPrezzi", "Computo" }, Sheets(x));
            Assert.Equal("F.01", Cell(x, "ElencoPrezzi", "A2"));
            Assert.Equal("4000", Cell(x, "Computo", "G2"));       // 50 m x 80
        }

        [Fact]
        public void SheetsListNamesTheExportedSheets()
        {
            string x = Xlsx();
            Xls.exportFgn(Fgn(), x, new[] { "Punti", "Pozzetti" });

            var sheets = Xls.getSheetsList(x);
            Assert.Equal(new[] { "Punti", "Pozzetti" }, sheets.Keys.ToArray());
            Assert.Equal(new[] { "1", "2" }, sheets.Values.ToArray());
        }

        [Fact]
        public void ImportAcqReplacesPointsAndAddsPipesBetweenNamedPoints()
        {
            // the sewer model's points, exported; a pipe sheet naming its end points
            string x = Xlsx();
            Xls.exportAcq(Fgn(), x, new[] { "Punti" });
            using (var doc = SpreadsheetDocument.Open(x, true))
            {
                Excel.AddWorksheet(doc, "Condotte");
                Worksheet ws = doc.WorkbookPart.WorksheetParts.Last().Worksheet;
                Excel.SetCellValue(doc, ws, 1, 2, "T9", false, true);
                Excel.SetCellValue(doc, ws, 2, 2, "P1", false, true);
                Excel.SetCellValue(doc, ws, 3, 2, "P2", false, true);
            }

            csiComponent acq = Acq();
            Xls.importAcq(acq, x, new[] { "Punti", "Condotte" });

            Assert.Equal(new[] { "P1", "P2" }, acq.getObjects(523, false).Select(p => p.getVarS("Nome")).ToArray());
            csiObject[] condotte = acq.getObjects(124, false);
            Assert.Equal("T9", Assert.Single(condotte).getVarS("Nome"));
        }
    }
}
