using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // reports and drawing, second part, on a heating plant model (.thermo): the module stays behind its
    // licence flag, the test begins behind the gate with the steps OpenCsiComponent takes (edsApp included) and is the host:
    // it runs the processes the program hands it, answers yes and keeps the document requests.
    public class ReportJobTests2
    {
        static csiComponent Thermo()
        {
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "casa.thermo");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return Start.Library(Host, file);
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS) { Printed.Add(a.pd(a.filename, a.printmode)); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            if (a.cmd == 8 || a.cmd == csiActionCommand.CSI_ACTION_EDIT_DOCUMENT) return null;   // the host draws / shows it
            return csiConsoleCommandManager.handleCommand(a);
        }

        static readonly List<string> Printed = new List<string>();

        static string[] Paragraphs(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        [Fact]
        public void HeatingPlantCalculationReport()
        {
            // act 166 "ImpiantoTermico.Relazione di calcolo" -> printDocument(1) hands the host printRelazioneCalcolo with
            // output/thermo/object.Template.1.docx; an independent (not centralised) plant prints from object.Template.1a.docx
            // into <model>.Relazione di calcolo.pdf next to the model
            csiComponent c = Thermo();
            Start.Add(c, new csiImpiantoTermico(c)).QwSpec = 30;
            Printed.Clear();
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 1, 0, "ImpiantoTermico.Relazione di calcolo");
            csiActionCommand print = Start.Requests.Single(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.Equal("Relazione di calcolo", print.title);
            Assert.EndsWith(Path.Combine("output", "thermo", "object.Template.1.docx"), print.filename.Replace('\\', Path.DirectorySeparatorChar));
            string pdf = Path.ChangeExtension(c.FileName, null) + ".Relazione di calcolo.pdf";
            Assert.Equal(pdf, Printed.Single());
            Assert.Equal("%PDF", new string(File.ReadAllText(pdf).Take(4).ToArray()));
            // the editable form: fields of the plant merged
            Assert.Equal(new[] { "Relazione di calcolo dell'impianto termico autonomo", "Fabbisogno specifico: 30 W/m3", "Elementi massimi per calorifero: 24" },
                Paragraphs(print.pd(print.filename, 1)));
        }

        [Fact]
        public void RadiatorInsertionStopsAtTheObjectLimit()
        {
            // at most 2 radiators; with 1 in the model act 187 asks the host to draw a new one (request 8 with the
            // new radiator, style and typology of a new graphic radiator); with 2 only the limit message, no draw request
            csiComponent c = Thermo();
            c.setAccessObject(new csiObjectAccess(csiFactory.TIPO_CALORIFERO, true, true, true, 2));
            Start.Add(c, new csiCalorifero(c));
            c.ExecuteAction(null, csiComponent.act_NewGraphObject, csiFactory.TIPO_CALORIFERO, 0, "");
            csiActionCommand draw = Start.Requests.Single(a => a.cmd == 8);
            Assert.IsType<csiCalorifero>(draw.csiObj);
            Assert.Equal("TESI2-H900", draw.csiObj.getVarS("Tipologia"));
            Start.Add(c, new csiCalorifero(c));
            Start.Requests.Clear();
            c.ExecuteAction(null, csiComponent.act_NewGraphObject, csiFactory.TIPO_CALORIFERO, 0, "");
            Assert.DoesNotContain(Start.Requests, a => a.cmd == 8);
            Assert.Equal(new[] { "Impossibile inserire un nuovo elemento: Calorifero" }, Start.Messages());
        }
    
        // the host's CAD view is not here: a view that records the entities an object sends (test code only)
        internal class RecordingView : RealProxy
        {
            public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();
            readonly string link;   // the object the view shows
            public RecordingView(string link) : base(typeof(IEdsCADView)) { this.link = link; }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                Calls.Add(call);
                System.Type t = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object ret = call.MethodName == "getCsiObject" ? link : t == typeof(string) ? "" : t.IsValueType && t != typeof(void) ? System.Activator.CreateInstance(t) : null;
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void RadiatorDrawnAsItsStyleBoxIn3D()
        {
            // a point element drawn in 3D with a style whose 3D view is a "Cubo" 0.8 x 0.1 x 0.6 m: one polyface of
            // 8 vertices (0..0.8 along x) and 6 faces, moved by the view to the radiator's place (2, 3) on floor P1
            csiComponent c = Thermo();
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiForma3D(c));
            c.registerObject(new csiStile(c));
            c.createDataSet();
            Start.Add(c, new csiForma3D(c));
            csiStile st = Start.Add(c, new csiStile(c));
            st.Nome = "Calorifero"; st.Vista3D = "Forma3D"; st.setVar("Forma3D", "Cubo;0.8;0.1;0.6");
            csiTipologia rad = new csiTipologia(c);
            rad.createDataRow();
            rad.setDefault();
            rad.Nome = "RAD";
            c.addNewObject(rad);
            csiCalorifero r = Start.Add(c, new csiCalorifero(c));
            r.Tipologia = "RAD"; r.Stile = "Calorifero";
            csiDrawMode mode = new csiDrawMode { drawmode = 1 };
            r.setX(1, 2); r.setY(1, 3);
            csiPiano p1 = csiPiano.add(c, "P1");
            RecordingView view = new RecordingView(p1.getLink());
            mode.cadView = (IEdsCADView)view.GetTransparentProxy();
            csiRappresentazionePunto.draw3D(r, mode);
            IMethodCallMessage face = view.Calls.Single(m => m.MethodName == "add3DPolyface");
            point3D[] pts = (point3D[])face.InArgs[0];
            Assert.Equal(8, pts.Length);
            Assert.Equal(6, ((int[,])face.InArgs[1]).GetLength(0));
            Assert.Equal(new[] { 0.0, 0.8 }, new[] { pts[0].x, pts[1].x });
            Assert.Equal(new[] { "TRANSLATE=2;3;0" }, (string[])face.InArgs[2]);
        }
    }
}
