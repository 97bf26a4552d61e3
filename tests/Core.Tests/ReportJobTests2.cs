using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // families J (reports) and K (drawing), second part, on a heating plant model (.thermo): the module stays behind its
    // licence flag, the test begins behind the gate with the steps OpenCsiComponent takes (edsApp included) and is the host:
    // it runs the processes the program hands it, answers yes and keeps the document requests.
    public class ReportJobTests2
    {
        static csiComponent Thermo()
        {
            csiApp app = Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "casa.thermo");
            Directory.CreateDirectory(Path.GetDirectoryName(c.FileName));
            c.handleCommand = Host;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.app = app;
            return c;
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

        static T Add<T>(csiComponent c, T proto) where T : csiObject
        {
            // as the component adds a new object: clone of the registered object, new row, defaults
            c.registerObject(proto);
            c.createDataSet();
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        static string[] Paragraphs(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        [Fact]
        public void HeatingPlantCalculationReport()
        {
            // J4: act 166 "ImpiantoTermico.Relazione di calcolo" -> printDocument(1) hands the host printRelazioneCalcolo with
            // output/thermo/object.Template.1.docx; an independent (not centralised) plant prints from object.Template.1a.docx
            // into <model>.Relazione di calcolo.pdf next to the model
            csiComponent c = Thermo();
            Add(c, new csiImpiantoTermico(c)).QwSpec = 30;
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
            // K2/L7: at most 2 radiators; with 1 in the model act 187 asks the host to draw a new one (request 8 with the
            // new radiator, style and typology of a new graphic radiator); with 2 only the limit message, no draw request
            csiComponent c = Thermo();
            c.setAccessObject(new csiObjectAccess(csiFactory.TIPO_CALORIFERO, true, true, true, 2));
            Add(c, new csiCalorifero(c));
            c.ExecuteAction(null, csiComponent.act_NewGraphObject, csiFactory.TIPO_CALORIFERO, 0, "");
            csiActionCommand draw = Start.Requests.Single(a => a.cmd == 8);
            Assert.IsType<csiCalorifero>(draw.csiObj);
            Assert.Equal("TESI2-H900", draw.csiObj.getVarS("Tipologia"));
            Add(c, new csiCalorifero(c));
            Start.Requests.Clear();
            c.ExecuteAction(null, csiComponent.act_NewGraphObject, csiFactory.TIPO_CALORIFERO, 0, "");
            Assert.DoesNotContain(Start.Requests, a => a.cmd == 8);
            Assert.Equal(new[] { "Impossibile inserire un nuovo elemento: Calorifero" }, Start.Messages());
        }
    }
}
