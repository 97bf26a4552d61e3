/*
 * Runs the Cmp2Xls program in-process by invoking its assembly's entry point with command-line
 * arguments and capturing what it prints. One test converts the sample esempio.computo and checks
 * that the workbook passes Open XML validation, has its three sheets in order and holds given cell
 * values. The other tests check the messages for a wrong key, a missing input and an input that is
 * not XML, and that no workbook appears for the wrong key or the bad input.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Validation;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Cmp2Xls.Tests
{
    public class Cmp2XlsTests
    {
        // The key the core passes as first argument (csiComponent.exportComputo2Excel).
        const string Key = "_240364";

        static string Run(params string[] args)
        {
            var output = new StringWriter();
            var stdout = Console.Out;
            // Console output is redirected so the program's messages can be asserted on; finally
            // puts the real stdout back even when the program throws.
            Console.SetOut(output);
            try
            {
                // args is wrapped in an object[] so the whole string array becomes Main's single
                // parameter instead of being read as the argument list.
                Assembly.Load("Cmp2Xls").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        static string TempPath(string name)
        {
            // Each call gets its own GUID folder, so tests can reuse file names without touching
            // each other's files.
            var dir = Path.Combine(Path.GetTempPath(), "Cmp2Xls.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        static string CellText(WorkbookPart wb, string sheet, string reference)
        {
            var id = wb.Workbook.Sheets.Elements<Sheet>().First(s => s.Name == sheet).Id;
            var cell = ((WorksheetPart)wb.GetPartById(id)).Worksheet.Descendants<Cell>().First(c => c.CellReference == reference);
            // Text may be stored as an inline string, while numbers sit in CellValue, so a number
            // such as 48.2 is compared as the text "48.2".
            return cell.InlineString != null ? cell.InlineString.Text.Text : cell.CellValue.Text;
        }

        [Fact]
        public void ComputoBecomesWorkbookWithPricesItemsAndSummary()
        {
            var xlsx = TempPath("esempio.xlsx");
            var text = Run(Key, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "esempio.computo"), xlsx);

            Assert.Contains("foglio [Voci] creato", text);
            using (var doc = SpreadsheetDocument.Open(xlsx, false))
            {
                // An empty result from the validator means no schema errors were found in the
                // package.
                Assert.Empty(new OpenXmlValidator().Validate(doc));
                var wb = doc.WorkbookPart;
                Assert.Equal(new[] { "Elenco Prezzi", "Voci", "Sommario" },
                    wb.Workbook.Sheets.Elements<Sheet>().Select(s => s.Name.Value).ToArray());
                Assert.Equal("F.02.030", CellText(wb, "Elenco Prezzi", "C3"));
                Assert.Equal("48.2", CellText(wb, "Elenco Prezzi", "F3"));
                Assert.Equal("85.5", CellText(wb, "Voci", "D3"));
                Assert.Equal("Tubazioni", CellText(wb, "Voci", "E3"));
                Assert.Equal("4121.1", CellText(wb, "Sommario", "F3"));
            }
        }

        [Fact]
        public void WrongKeyIsRefused()
        {
            var xlsx = TempPath("out.xlsx");
            var text = Run("12345", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "esempio.computo"), xlsx);

            Assert.Contains("password errata!", text);
            // A wrong key must stop the program before any workbook file is created.
            Assert.False(File.Exists(xlsx));
        }

        [Fact]
        public void MissingFileIsReported()
        {
            var missing = TempPath("nessuno.computo");
            // Only the input path is given, and the message has to contain it verbatim.
            Assert.Contains("File: " + missing + " non trovato!", Run(Key, missing));
        }

        [Fact]
        public void UnreadableFileIsReported()
        {
            var bad = TempPath("rotto.computo");
            File.WriteAllText(bad, "non XML");
            var text = Run(Key, bad);

            Assert.Contains("Impossibile aprire il file <" + bad + ">:", text);
            // No output path is given here, so the check looks at the input's path with an .xlsx
            // extension.
            Assert.False(File.Exists(Path.ChangeExtension(bad, "xlsx")));
        }
    }
}
