using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // reports and printing, drawing and views, on examples/rete.fgn opened as the host opens it:
    // pozzetti F1 (Ispezione, salto 0) and F2 (Salto, salto 0.5). The templates are the ones shipped under output/.
    public class ReportJobTests
    {
        static csiComponent Fgn()
        {
            csiComponent c = Start.Rete();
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
            // act 184 on pozzetto ID 2 -> printObject(0) on output/object.PozzettoFogna.docx -> pdf (LibreOffice) shown by the host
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
            // list.PozzettoFogna.docx, row 1 {List.PozzettoFogna}, row 3 repeated per pozzetto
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
            // printTemplate on the mode-1 card: {IF Salto>0 THEN ...} kept for F2 (0.5), dropped for F1 (0)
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
            // exportHTMLDataEdit finds the object by name and writes its page
            csiComponent c = Fgn();
            using (MemoryStream ms = new MemoryStream())
            {
                StreamWriter sw = new StreamWriter(ms);
                c.exportHTMLDataEdit(Pozzetto(c), "F2", sw, "");
                sw.Flush();
                string html = System.Text.Encoding.UTF8.GetString(ms.ToArray());
                Assert.Contains("<title>PozzettoFogna:F2</title>", html);
            }
        }

        // the host's CAD view is not here: a view that records the entities an object sends (test code only)
        class RecordingView : RealProxy
        {
            public readonly List<string> Calls = new List<string>();
            public RecordingView() : base(typeof(IEdsCADView)) { }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName + "(" + string.Join(";", call.InArgs.Select(a => a is double ? ((double)a).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) : a)) + ")");
                System.Type t = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                return new ReturnMessage(t.IsValueType && t != typeof(void) ? System.Activator.CreateInstance(t) : null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void ObjectDrawsItsEntitiesOnTheCadView()
        {
            // draw(csiDrawMode) of the circular-section uniform flow check, D = 1 m half full (h = 0.5):
            // the free surface is the chord through the centre, from (-0.5, 0) to (0.5, 0); the data texts start at HTot + 0.1 = 1.1
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = Path.Combine(Path.GetTempPath(), "sezione.veridr");
            c.handleCommand = Start.Record;
            c.registerObjects();
            csiVerIdrUniformePeloLiberoCirc v = new csiVerIdrUniformePeloLiberoCirc(c);
            c.registerObject(v);
            c.createDataSet();
            v.createDataRow();
            v.setDefault();
            Assert.True(c.addNewObject(v));
            v.D = 1;
            v.setVar("h", 0.5);
            v.ExecuteAction(null, 99, 0, 0, "h");
            RecordingView view = new RecordingView();
            v.draw(new csiDrawMode { cadView = (IEdsCADView)view.GetTransparentProxy() });
            Assert.Contains("addLine(-0.5;0;0.5;0)", view.Calls);
            Assert.Contains("addText(0;1.1;Nome: " + v.Nome + ";0.02)", view.Calls);
            Assert.Contains("addText(0;1.02;h[m]= 0.50;0.02)", view.Calls);
            Assert.Single(view.Calls.Where(s => s.StartsWith("addPolyline(")));
        }
    }
}
