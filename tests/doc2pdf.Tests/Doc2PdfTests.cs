/*
 * Writes a one-paragraph relazione.docx into a new temp folder, makes that folder the current
 * directory and invokes doc2pdf's entry point with only the bare file name, so that relative name
 * resolves there. It then expects relazione.pdf beside the source, starting with the PDF
 * signature.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace doc2pdf.Tests
{
    public class Doc2PdfTests
    {
        // Needs LibreOffice (Debian package libreoffice-writer-nogui), which the WordToPDF stand-in runs.
        [Fact]
        public void DocxBesideTheCurrentFolderBecomesPdfBesideIt()
        {
            var dir = Path.Combine(Path.GetTempPath(), "doc2pdf.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (var doc = WordprocessingDocument.Create(Path.Combine(dir, "relazione.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                doc.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("Relazione di calcolo")))));

            var cwd = Environment.CurrentDirectory;
            // The entry point gets only a relative name, so the folder must be current before the
            // call.
            Environment.CurrentDirectory = dir;
            try
            {
                Assembly.Load("doc2pdf").EntryPoint.Invoke(null, new object[] { new[] { "relazione.docx" } });
            }
            finally
            {
                // Restored even on failure, so later tests do not run inside the temp folder.
                Environment.CurrentDirectory = cwd;
            }

            var pdf = Path.Combine(dir, "relazione.pdf");
            Assert.True(File.Exists(pdf));
            // The first four characters of a PDF file are always "%PDF".
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
        }
    }
}
