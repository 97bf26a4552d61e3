using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // module reports on the drainage network (.def, templates in output/def) and on the Lombardy invariance
    // check (.invarianza, templates in output/invarianza): the test is the host, it runs the print processes it is handed
    // and answers yes; each report is asked by act 166 ("Object.Title", view mode) and then printed again editable (docx)
    public class NetworkReportJobTests
    {
        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS) { Printed.Add(a.pd(a.filename, a.printmode)); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        static readonly List<string> Printed = new List<string>();

        // the editable form of the one report asked: the texts of its paragraphs and of its table cells
        static string[] Print(csiComponent c, int index, string title)
        {
            Printed.Clear();
            Start.Requests.Clear();
            c.ExecuteAction(null, 166, index, 0, title);
            csiActionCommand print = Start.Requests.Single(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.Equal("%PDF", new string(File.ReadAllText(Printed.Single()).Take(4).ToArray()));
            using (WordprocessingDocument d = WordprocessingDocument.Open(print.pd(print.filename, 1), false))
                return d.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        static T Single<T>(csiComponent c, int type) where T : csiObject
        {
            csiObject o = c.getObject(type, 0);
            o.createDataRow();
            o.setDefault();
            c.addNewObject(o);
            return (T)o;
        }

        [Fact]
        public void DrainageNetworkCalculationReport()
        {
            // "ReteDeflusso.Relazione di calcolo" (index 1) after the rational calculation of one channel (as NetworkJobTests4.DrainageNetworkRationalFlowUnderConstantIntensity: Q = 0.5 mc/s,
            // h = 0.37565 m): the default run (Razionale, Giandotti, Gauckler-Strickler, rain law "monomia ad un tratto") merges
            // LeggePioggia1.docx into LeggePioggia.docx, copies Metodo3a.docx and formulaResistenza1.docx, includes the three in
            // object.Template.1.docx and fills its table of channels: <model>.Relazione di calcolo.pdf beside the model
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            c.handleCommand = Host;
            csiReteDeflusso rete = Single<csiReteDeflusso>(c, csiObjectType.ReteDeflusso);
            rete.LungCalcAutom = true;
            rete.PendCalcAutom = true;
            Single<csiCalcoloReteDeflusso>(c, csiObjectType.CalcoloReteDeflusso).Metodo = "Razionale";
            csiLeggePioggia lp = Single<csiLeggePioggia>(c, csiObjectType.LeggePioggia);
            lp.Descrizione = "monomia ad un tratto";
            lp.a = 36;
            lp.n = 1;
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "R2x1";
            tip.setVar("Categoria", "Manufatti.canali");
            tip.setVar("Forma2D", "Rettangolare aperta;2;1");
            tip.setVar("Parametri", "Kgs=50");
            c.addNewObject(tip);
            csiCanale k = new csiCanale(c);
            k.createDataRow();
            k.setDefault();
            k.Nome = "K1";
            k.setVar("Tipologia", "R2x1");
            k.saveCoords(0, new[] { new point3D(0, 0, 10), new point3D(500, 0, 9.5) });
            k.pendenza = 0.1;
            k.Ac = 10;
            k.Phi = 0.5;
            c.addNewObject(k);
            ((csiDefNet)c).calculate(0);

            string[] doc = Print(c, 1, "ReteDeflusso.Relazione di calcolo");
            Assert.Equal(Path.ChangeExtension(c.FileName, null) + ".Relazione di calcolo.pdf", Printed.Single());
            Assert.Equal("Relazione di calcolo della rete di deflusso", doc[0]);
            Assert.Equal(new[] { "K1", "0.5", "0.38" }, doc.Skip(doc.Length - 3).ToArray());
            string dir = Path.Combine(Start.Root, "output", "def");
            Assert.Equal("a = 36 mm/h^n, n = 1", Texts(Path.Combine(dir, "LeggePioggia.docx"))[1]);
        }

        [Fact]
        public void DrainageNetworkRainLawReport()
        {
            // "ReteDeflusso.Relazione legge di pioggia" (index 5): the rain law of station S from two years of annual maxima,
            // the second three times the first (as HydrologyJobTests2.RainLawGrowthFactorsFromAnnualMaxima): growth factor for K2 = 20 years Kt2 = 1.93219, merged into
            // object.Template.5.docx with the law as default object: <model>.Relazione legge di pioggia.pdf
            csiComponent c = Start.New("modules/WeltetiaStudio/models/default.def");
            c.handleCommand = Host;
            Single<csiReteDeflusso>(c, csiObjectType.ReteDeflusso);
            csiStazionePioggia.add(c, "S");
            csiMassimiAnnualiPioggia.add(c, "S", 2001, 10, 20, 30, 40, 50, 5, 6, 7, 8);
            csiMassimiAnnualiPioggia.add(c, "S", 2002, 30, 60, 90, 120, 150, 15, 18, 21, 24);
            csiLeggePioggia lp = Single<csiLeggePioggia>(c, csiObjectType.LeggePioggia);
            lp.setVar("Stazione", "S");
            lp.calcola();

            string[] doc = Print(c, 5, "ReteDeflusso.Relazione legge di pioggia");
            Assert.Equal(Path.ChangeExtension(c.FileName, null) + ".Relazione legge di pioggia.pdf", Printed.Single());
            Assert.Equal(new[] { "Relazione della legge di pioggia", "Stazione: S", "Fattore di crescita per T = 20 anni: 1.932" }, doc);
        }

        [Fact]
        public void InvarianceCheckAttachment()
        {
            // "VerificaInvarianzaLombardia.Allegato" (index 4) on a .invarianza file: one draining area of 10000 mq, Phi 0.5,
            // area A (criticità alta): 800 mc/ha, Vmin = 1 ha * 0.5 * 800 mc/ha * P 1 = 400 mc, Qmax 10 l/s/ha; the attachment
            // merges output/invarianza/object.Template.4.docx with the minimum requirements (608, recalculated) as default object
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "lotto.invarianza");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            csiComponent c = Start.Library(Host, file);
            csiAreaColante area = Start.Add(c, new csiAreaColante(c));
            area.setVar("Superficie", 10000); area.setVar("Phi", 0.5);
            csiVerificaInvarianzaLombardia inv = Start.Add(c, new csiVerificaInvarianzaLombardia(c));
            inv.Livello = csiVerificaInvarianzaLombardia._ListofLivelloCriticità[0];
            Start.Add(c, new csiInvarianzaRequisitiMinimiLombardia(c)).recalc("");
            Start.Add(c, new csiInvarianzaMetodoSolePioggeLombardia(c));
            Start.Add(c, new csiInvarianzaProceduraDettagliataLombardia(c));

            string[] doc = Print(c, 4, "VerificaInvarianzaLombardia.Allegato");
            Assert.Equal(new[] { "Verifica di invarianza idraulica", "Volume minimo specifico: 800 mc/ha", "Volume minimo: 400 mc",
                "Portata massima scaricabile: 10 l/s/ha" }, doc);
        }

        static string[] Texts(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToArray();
        }
    }
}
