using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // families J (reports and printing) and K (drawing and views), on examples/rete.fgn opened as the host opens it:
    // pozzetti F1 (Ispezione, salto 0) and F2 (Salto, salto 0.5). The templates are the ones shipped under output/.
    public class ReportJobTests
    {
        static csiComponent Fgn()
        {
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = Start.Open(Start.Copy("examples/rete.fgn"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            // the host's viewer is not here: the document requests are kept, not opened
            c.handleCommand = a => { Start.Requests.Add(a); return a.cmd == csiActionCommand.CSI_ACTION_EDIT_DOCUMENT ? new Dictionary<string, string>() : csiConsoleCommandManager.handleCommand(a); };
            return c;
        }

        static int Pozzetto(csiComponent c) { return c.getCsiTypeByName("PozzettoFogna"); }

        static string[] Paragraphs(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        static string[][] Rows(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Table>().First().Elements<TableRow>()
                    .Select(r => r.Elements<TableCell>().Select(t => t.InnerText).ToArray()).ToArray();
        }

        [Fact]
        public void ObjectCardPrintedToPdfAndDocx()
        {
            // J1: act 184 on pozzetto ID 2 -> printObject(0) on output/object.PozzettoFogna.docx -> pdf (LibreOffice) shown by the host
            csiComponent c = Fgn();
            c.ExecuteAction(null, csiComponent.act_PrintObject, Pozzetto(c), 2, "");
            csiActionCommand show = Start.Requests.Last(a => a.cmd == csiActionCommand.CSI_ACTION_EDIT_DOCUMENT);
            Assert.Equal(".pdf", Path.GetExtension(show.filename));
            Assert.Equal("%PDF", new string(File.ReadAllText(show.filename).Take(4).ToArray()));
            // mode 1: the editable docx, fields of F2 merged
            string docx = c.getObject(Pozzetto(c), "ID", "2").printObject(1);
            Assert.Equal(new[] { "Pozzetto F2", "Funzione: Salto", "Salto: 0.5 m" }, Paragraphs(docx));
        }

        [Fact]
        public void ListPrintTakesTheFilter()
        {
            // J2: list.PozzettoFogna.docx, row 1 {List.PozzettoFogna}, row 3 repeated per pozzetto
            csiComponent c = Fgn();
            csiObject p = c.getObject(Pozzetto(c));
            string[][] all = Rows(p.printList("", 1));
            Assert.Equal(new[] { "F1", "0" }, all[2]);
            Assert.Equal(new[] { "F2", "0.5" }, all[3]);
            Assert.Equal(4, all.Length);
            // the filter keeps only the drop manhole
            string[][] salto = Rows(p.printList("Funzione='Salto'", 1));
            Assert.Equal(3, salto.Length);
            Assert.Equal(new[] { "F2", "0.5" }, salto[2]);
        }

        [Fact]
        public void TemplateIfBlockFollowsTheObject()
        {
            // J3: printTemplate on the mode-1 card: {IF Salto>0 THEN ...} kept for F2 (0.5), dropped for F1 (0)
            csiComponent c = Fgn();
            csiObject f2 = c.getObject(Pozzetto(c), "ID", "2");
            string template = f2.getDataEditTemplate(1);
            Assert.Equal(new[] { "Pozzetto F2", "Pozzetto con salto", "Salto: 0.5 m" }, Paragraphs(f2.printTemplate(template, 1)));
            csiObject f1 = c.getObject(Pozzetto(c), "ID", "1");
            Assert.Equal(new[] { "Pozzetto F1", "", "Salto: 0 m" }, Paragraphs(f1.printTemplate(template, 1)));
        }

        [Fact]
        public void HtmlViewOfAnObject()
        {
            // J6: exportHTMLDataEdit finds the object by name and writes its page
            csiComponent c = Fgn();
            StringWriter sw0 = new StringWriter();
            using (MemoryStream ms = new MemoryStream())
            {
                StreamWriter sw = new StreamWriter(ms);
                c.exportHTMLDataEdit(Pozzetto(c), "F2", sw, "");
                sw.Flush();
                string html = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                Assert.Contains("<title>PozzettoFogna:F2</title>", html);
            }
        }
    }
}
