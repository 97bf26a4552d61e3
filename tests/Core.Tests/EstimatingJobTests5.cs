using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // fifth part: VAT settlement, sales invoice collection, safety-plan print. The objects live in library files
    // (code 0): the component is made with the steps OpenCsiComponent takes once a domain is enabled, edsApp included;
    // the test is the host: it takes the print processes, answers yes and picks Selected from a list.
    public class EstimatingJobTests5
    {
        static csiComponent Component(string ext)
        {
            Selected = null;
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "model" + ext);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return Start.Library(Host, file);
        }

        // what the user picks from a list
        static csiObject Selected;

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS) return new Dictionary<string, string>();
            if (a.cmd == csiActionCommand.CSI_ACTION_SELECT_OBJECTS && Selected != null) return new Dictionary<string, string> { { "ID", Selected.ID.ToString() } };
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        [Fact]
        public void VatSettlementOfFebruaryPrinted()
        {
            // act 166 "Contabilita.Liquidazione IVA mensile" on a new .studio file, its domain's types (application.xml)
            // registered as OpenCsiComponent registers them: sales VAT 110 + 110 = 220 (IVA vendite), purchase VAT 88
            // (IVA acquisti) in February -> the February row of output/studio/object.Template.1.docx: saldo 220 - 88 = 132
            csiComponent c = Component(".studio");
            foreach (csiConfigObject cfg in csiTaskManager.getDomainApplicationConfigObjs(0, "studio", 1))
                c.registerObject(cfg.typename, false);
            System.DateTime feb = new System.DateTime(System.DateTime.Today.Year, 2, 10);
            foreach (double iva in new[] { 110.0, 110.0 })
            {
                csiFatturaVendita v = Start.AddOnce(c, new csiFatturaVendita(c));
                v.Data = feb; v.Imponibile = 500; v.ImpIVA = iva;
            }
            csiFatturaAcquisto a = Start.AddOnce(c, new csiFatturaAcquisto(c));
            a.Data = feb; a.Imponibile = 400; a.ImpIVA = 88;
            Start.AddOnce(c, new csiContabilita(c));
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 1, 0, "Contabilita.Liquidazione IVA mensile");
            csiActionCommand print = Start.Requests.Last(r => r.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.EndsWith("output/studio/object.Template.1.docx", print.filename.Replace('\\', '/'));
            string month = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(2);
            Assert.Contains(month + " 220 88 132", Start.Words(print.pd(print.filename, print.printmode)));
        }

        [Fact]
        public void SalesInvoiceRegisteredAndCollected()
        {
            // "1N->registra & incassa": invoice 1 of customer C01 entered by its totals, 2500 + VAT 550 = 3050 on RICAVI, no
            // withholding; the host recalculates it as its data change (netto = 3050 - 0); collected on BANCA (picked)
            // prima nota: RICAVI avere 2500, IVA VENDITE avere 550, CLIENTI.C01 dare 3050; BANCA dare 3050, CLIENTI.C01 avere 3050
            // collected = avere on the customer's account for this invoice = 3050
            csiComponent c = Component(".studio");
            foreach (csiObject o in new csiObject[] { new csiConto(c), new csiVocePrimaNota(c), new csiCliente(c) })
                c.registerObject(o);   // the file's types
            c.createDataSet();
            csiConto.add(c, "RICAVI", "Ricavi", "AVERE", "");
            Selected = csiConto.add(c, "BANCA", "Banca", "AVERE", "");
            Start.AddOnce(c, new csiCliente(c)).Codice = "C01";
            csiFatturaVendita f = Start.AddOnce(c, new csiFatturaVendita(c));
            f.Numero = "1"; f.Cliente = "C01"; f.Conto = "RICAVI";
            f.Imponibile = 2500; f.ImpIVA = 550; f.Totale = 3050;
            f.recalc("Totale");
            Start.Run(f, "1N->registra & incassa");
            Assert.Equal("in prima nota", f.Stato);
            Assert.Equal(5, c.getDataCount(314));
            Assert.Equal(3050, f.Pagato, 6);
        }

        [Fact]
        public void SafetyPlanPrintedWithItsSections()
        {
            // printObject(0) of a .pos file after generaSezionePOS: output/object.DocPOS.docx, then the works list section
            // (object.DocPOS.4.docx) appended; both merge revision 2; the committente/impresa/cantiere types have no objects here
            csiComponent c = Component(".pos");
            csiDocPOS pos = Start.AddOnce(c, new csiDocPOS(c));
            pos.Rev = "2"; pos.ElencoLavorazioni = true;
            pos.generaSezionePOS(4, pos.getDataEditTemplate(0));
            Assert.Equal("Piano operativo di sicurezza Revisione 2 Lavorazioni Revisione 2", Start.Words(pos.printObject(0)));
        }
    }
}
