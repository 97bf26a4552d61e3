using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using selbeZa;
using Core.Tests;
using Xunit;

namespace pririZo.Tests
{
    /// <summary>
    /// pririZo's sewer export (Xls.exportFgn) when it fails half-way, as its window calls it.
    /// </summary>
    public class XlsExportFailureTests
    {
        // pririZo's start, once: XlsTests' (a second AppStart.init would add the archives again)
        static XlsExportFailureTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(XlsTests).TypeHandle);
        }

        [Fact]
        public void ExportFgnThatFailsStillClosesItsWorkbook()
        {
            // the water model's main object is no csiFognatura: the "Fognatura" sheet's cast throws after the "Territorio"
            // sheet was written; the workbook is closed all the same, so the file is whole and free again
            string file = Start.Copy("examples/rete.acq");
            csiComponent acq = Start.Gated(csiTaskManager.app, csiComponent.getTypeCsiFile(file), file, csiConsoleCommandManager.handleCommand);
            try { acq.Load(file, false); } catch (Exception) { }
            string x = Path.Combine(Path.GetTempPath(), "pririZo-" + Guid.NewGuid().ToString("N") + ".xlsx");
            Assert.Throws<InvalidCastException>(() => Xls.exportFgn(acq, x, new[] { "Territorio", "Fognatura" }));
            using (var doc = SpreadsheetDocument.Open(x, true))
                Assert.NotNull(doc.WorkbookPart);
        }
    }
}
