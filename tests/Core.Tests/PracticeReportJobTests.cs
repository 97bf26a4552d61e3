using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // module reports for the practice modules (valuation, tenders, accounting): the objects live in library files
    // (code 0), made with the steps OpenCsiComponent takes once a domain is enabled, edsApp included; the test is the host:
    // it runs the print processes the program hands it and answers yes.
    public class PracticeReportJobTests
    {
        static csiComponent Component(string ext)
        {
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "model" + ext);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return Start.Library(Host, file);
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS) return new Dictionary<string, string>();
            if (a.cmd == csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS) { a.ep(); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        // the print process the object handed to the host, run for the editable form (mode 1): its paragraphs and table rows
        static string[] Printed(string template)
        {
            csiActionCommand print = Start.Requests.Last(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.EndsWith(template, print.filename.Replace('\\', '/'));
            using (WordprocessingDocument d = WordprocessingDocument.Open(print.pd(print.filename, 1), false))
                return d.MainDocumentPart.Document.Body.Elements().Where(e => e is Paragraph || e is Table).Select(e => e is Table ? string.Join("|", e.Elements<TableRow>().Select(r => string.Join(";", r.Elements<TableCell>().Select(x => x.InnerText)))) : e.InnerText).ToArray();
        }

        [Fact]
        public void ValuationReportByIncomeCapitalisation()
        {
            // act 166 "ProgettoStiImm.Stima" -> printDocument(1): capitalisation over 2 years (Durata > 0) prints from
            // output/stima/object.Template.1_capN.docx; flows 10,500 and 110,250 at r = 0.05 discounted to 10,000 and 100,000
            // -> value 110,000 (as EstimatingJobTests4); the flows' table expands to one row a year
            csiComponent c = Component(".stima");
            Start.Register(c, new csiFlussoAnnuale(c), new csiUnitaImmobiliare(c), new csiTerritorio(c), new csiEdificio(c), new csiCoefficienteUnitaStiImm(c),
                new csiCoefficienteTerritorioStiImm(c), new csiCoefficienteEdificioStiImm(c), new csiCoefficienteVanoStiImm(c));
            Start.AddOnce(c, new csiEdificio(c)).setVar("Nome", "E1");
            csiUnitaImmobiliare u = Start.AddOnce(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1"; u.setVar("Edificio", "E1");
            csiProgettoStiImm p = Start.AddOnce(c, new csiProgettoStiImm(c));
            p.Metodo = csiProgettoStiImm._ListofMetodo[2];
            p.UnitàImmobiliare = "U1"; p.Durata = 2; p.saggio_r = 0.05;
            Start.Run(p, "Flussi finanziari");
            ((csiFlussoAnnuale)c.getObject(3055, 1)).Flusso = 10500;
            ((csiFlussoAnnuale)c.getObject(3055, 2)).Flusso = 110250;
            Start.Run(p, "Calcola stima");
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 1, 0, "ProgettoStiImm.Stima");
            Assert.Equal(new[] { "Stima per capitalizzazione del reddito", "Unità immobiliare: U1", "Durata: 2 anni, saggio: 0.05",
                "Flussi annuali;;|Anno;Flusso [euro];Flusso scontato [euro]|1;10500;10000|2;110250;100000", "Valore di mercato: 110000 euro" },
                Printed("output/stima/object.Template.1_capN.docx"));
        }

        [Fact]
        public void TenderAwardReportAtTheLowestPrice()
        {
            // act 166 "Gara.Verbale di aggiudicazione" -> printDocument(1) prints output/gare/object.Template.1.docx after
            // "@calc" at the lowest price: base 100,000; offers A 90,000, B 85,000, C 80,000 -> discounts 10, 15, 20 %;
            // wings ceil(3 x 0.1) = 1 each side: A and C excluded; mean of the rest 15, no deviation above it -> threshold 15 %,
            // B (15, not above the threshold) wins with 15 %
            csiComponent c = Component(".gare");
            csiGara g = Start.AddOnce(c, new csiGara(c));
            g.Criterio = csiGara._ListofCriteri[0];
            g.ImportoGara = 100000;
            foreach (var o in new[] { ("A", 90000.0), ("B", 85000.0), ("C", 80000.0) })
            {
                csiPartecipanteGara pg = Start.AddOnce(c, new csiPartecipanteGara(c));
                pg.Nominativo = o.Item1; pg.OffertaEconomica = o.Item2;
                Assert.True(pg.Ribasso > 0);   // as the list shows them
            }
            g.recalc("@calc");
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 1, 0, "Gara.Verbale di aggiudicazione");
            Assert.Equal(new[] { "Verbale di aggiudicazione", "Oggetto: ", "Criterio: Prezzo più basso, importo a base di gara: 100000 euro",
                "Partecipanti;;;|Nominativo;Offerta [euro];Ribasso [%];Stato|A;90000;10;Escluso|B;85000;15;Aggiudicatario|C;80000;20;Escluso",
                "Soglia di anomalia: 15 %", "Aggiudicatario: B, ribasso 15 %" }, Printed("output/gare/object.Template.1.docx"));
        }

        [Fact]
        public void PaymentStatusReportTakesTheRefreshedBalances()
        {
            // act 166 "Contabilita.Stato incassi/pagamenti" -> printDocument(4) refreshes the balances and prints
            // output/studio/object.Template.4.docx through printStatoPagamenti (a pdf: the code sets no other format), one row an
            // account: CLIENTI (DARE) with 500 dare and 100 avere -> saldo 400; BANCA (AVERE) with 200 avere -> saldo 200
            csiComponent c = Component(".studio");
            Start.Register(c, new csiConto(c), new csiVocePrimaNota(c));
            csiConto.add(c, "CLIENTI", "Clienti", "DARE", "");
            csiConto.add(c, "BANCA", "Banca", "AVERE", "");
            System.DateTime d = System.DateTime.Today;
            csiVocePrimaNota.add(c, d, "fattura", "CLIENTI", "", 500, 0, "");
            csiVocePrimaNota.add(c, d, "incasso", "", "CLIENTI", 0, 100, "");
            csiVocePrimaNota.add(c, d, "spese", "", "BANCA", 0, 200, "");
            Start.AddOnce(c, new csiContabilita(c));
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 4, 0, "Contabilita.Stato incassi/pagamenti");
            csiActionCommand print = Start.Requests.Last(r => r.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.EndsWith("output/studio/object.Template.4.docx", print.filename.Replace('\\', '/'));
            Assert.Equal("Stato incassi/pagamenti Conti Conto Dare [euro] Avere [euro] Saldo [euro] CLIENTI 500 100 400 BANCA 0 200 200",
                Start.Words(print.pd(print.filename, 0)));
        }
    }
}
