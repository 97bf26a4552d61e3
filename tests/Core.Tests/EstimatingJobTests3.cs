using System.Collections.Generic;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // third part: tenders, accounting, invoicing, site records, POS, valuation, thousandths, activities, configurations.
    // The objects live in library files (code 0) whose types the component has no case for: the component is made with the
    // steps OpenCsiComponent takes once a domain is enabled, edsApp included (it builds those types).
    public class EstimatingJobTests3
    {
        static csiComponent Component(string ext = "")
        {
            Selected = null;
            return Start.Library(Host, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "model" + ext));
        }

        // the host: runs the processes the program hands it, answers yes (Start.Host) and picks Selected
        static Dictionary<string, string> Host(csiActionCommand a)
        {
            if (a.cmd != csiActionCommand.CSI_ACTION_SELECT_OBJECTS || Selected == null)
                return Start.Host(a);
            Start.Requests.Add(a);
            return new Dictionary<string, string> { { "ID", Selected.ID.ToString() } };
        }

        // what the user picks from a list
        static csiObject Selected;

        // the types the file holds, as the component registers them
        static void Register(csiComponent c, params csiObject[] protos)
        {
            foreach (csiObject o in protos)
                c.registerObject(o);
            c.createDataSet();
        }

        [Fact]
        public void TenderMostAdvantageousOfferScores()
        {
            // "@calc", most advantageous offer, discretionary coefficients: tech 70 (E1 40 + E2 30), time 10, price 20, k = 0
            // A: 80,000 in 80 days, coefficients E1 0.8, E2 0.5; B: 90,000 in 90 days, E1 0.4, E2 1.0; base 100,000 in 100 days
            // tech (max E1 0.8, E2 1.0): A 0.8/0.8*40 + 0.5*30 = 55, B 0.4/0.8*40 + 1.0*30 = 50
            // time (BA-Ti)/(BA-Tmin): A 1, B 0.5; price Pb*Pmin/Pi: A 20, B 20*80/90 = 17.78 -> totals A 76, B 68.28
            csiComponent c = Component();
            csiGara g = Start.AddOnce(c, new csiGara(c));
            g.Criterio = csiGara._ListofCriteri[1];
            g.AssegnaCoefficienti = csiGara._ListofCriterioCoefficienti[1];
            g.OffertaTecnica = 70; g.OffertaTempo = 10; g.OffertaEconomica = 20; g.k = 0;
            g.ImportoGara = 100000; g.Durata = 100;
            g.FormulaPrezzo = csiGara._ListofFormulePrezzo[3];
            g.FormulaTempo = csiGara._ListofFormuleTempo[0];
            Start.AddOnce(c, new csiCommissarioGara(c)).setVar("Nominativo", "Rossi");
            foreach (var e in new[] { ("E1", 40.0), ("E2", 30.0) })
            {
                csiElementoOffertaTecnica el = Start.AddOnce(c, new csiElementoOffertaTecnica(c));
                el.Descrizione = e.Item1; el.Punti = e.Item2;
            }
            var parts = new[] { ("A", 80000.0, 80, 0.8, 0.5), ("B", 90000.0, 90, 0.4, 1.0) };
            foreach (var p in parts)
            {
                csiPartecipanteGara pg = Start.AddOnce(c, new csiPartecipanteGara(c));
                pg.Nominativo = p.Item1; pg.OffertaEconomica = p.Item2; pg.Durata = p.Item3;
                foreach (var s in new[] { ("E1", p.Item4), ("E2", p.Item5) })
                {
                    csiPunteggioOffertaTecnica pt = Start.AddOnce(c, new csiPunteggioOffertaTecnica(c));
                    pt.Commissario = "Rossi"; pt.Partecipante = p.Item1; pt.ElementoTecnico = s.Item1; pt.Punteggio = s.Item2;
                }
            }
            c.registerObject(new csiPunteggioElementoOffertaTecnica(c));     // the file's types: the scores per element it writes
            c.createDataSet();
            g.recalc("@calc");
            csiPartecipanteGara a = (csiPartecipanteGara)c.getObject(332, "Nominativo", "A");
            csiPartecipanteGara b = (csiPartecipanteGara)c.getObject(332, "Nominativo", "B");
            Assert.Equal(55, a.PunteggioOffertaTecnica, 6);
            Assert.Equal(50, b.PunteggioOffertaTecnica, 6);
            Assert.Equal(76, a.PunteggioTotale, 6);
            Assert.Equal(50 + 0.5 + 20 * 80.0 / 90, b.PunteggioTotale, 6);
            Assert.Equal(15, c.getObjects(379).Cast<csiPunteggioElementoOffertaTecnica>().Single(p => p.getVarS("Partecipante") == "A" && p.ElementoTecnico == "E2").Punteggio, 6);
        }
    
        [Fact]
        public void PurchaseInvoiceRegisteredAndPaid()
        {
            // "1N->registra & paga": invoice 12 of supplier F01, 1000 + VAT 220 on COSTI; paid from BANCA (picked from the list)
            // prima nota: COSTI dare 1000, IVA ACQUISTI dare 220, FORNITORI.F01 avere 1220; BANCA avere 1220, FORNITORI.F01 dare 1220
            // paid = dare on the supplier's account for this invoice = 1220, balance 0
            csiComponent c = Component(".studio");
            Register(c, new csiConto(c), new csiVocePrimaNota(c), new csiFornitore(c));
            csiConto.add(c, "COSTI", "Costi", "DARE", "");
            Selected = csiConto.add(c, "BANCA", "Banca", "AVERE", "");
            csiFornitore f = Start.AddOnce(c, new csiFornitore(c));
            f.Codice = "F01";
            csiFatturaAcquisto fa = Start.AddOnce(c, new csiFatturaAcquisto(c));
            fa.Numero = "12"; fa.Fornitore = "F01"; fa.Conto = "COSTI";
            fa.Imponibile = 1000; fa.ImpIVA = 220; fa.Totale = 1220;
            Start.Run(fa, "1N->registra & paga");
            Assert.Equal("in prima nota", fa.Stato);
            Assert.Equal(5, c.getDataCount(314));
            Assert.Equal("FORNITORI.F01", csiConto.find(c, f.getLinkName()).Nome);
            Assert.Equal(1220, fa.Pagato, 6);
            Assert.Equal(0, fa.Saldo, 6);
        }

        [Fact]
        public void AccountsBalancesRefreshedForTheReport()
        {
            // printDocument (studio file: account types 128, 343) refreshes the balances before the report goes to print:
            // entries CLIENTI.C01 dare 500, CLIENTI.C02 dare 300 and avere 100, BANCA avere 200
            // CLIENTI (parent, rolls up its sub-accounts): dare 800, avere 100, saldo 700; CLIENTI.C02 saldo 200; BANCA (avere) 200
            csiComponent c = Component(".studio");
            Register(c, new csiConto(c), new csiVocePrimaNota(c));
            csiConto cl = csiConto.add(c, "CLIENTI", "Clienti", "DARE", "");
            csiConto c2 = csiConto.add(c, "CLIENTI.C02", "C02", "DARE", "");
            csiConto banca = csiConto.add(c, "BANCA", "Banca", "AVERE", "");
            csiConto.add(c, "CLIENTI.C01", "C01", "DARE", "");
            System.DateTime d = System.DateTime.Today;
            csiVocePrimaNota.add(c, d, "fattura 1", "CLIENTI.C01", "", 500, 0, "");
            csiVocePrimaNota.add(c, d, "fattura 2", "CLIENTI.C02", "", 300, 0, "");
            csiVocePrimaNota.add(c, d, "incasso", "", "CLIENTI.C02", 0, 100, "");
            csiVocePrimaNota.add(c, d, "spese", "", "BANCA", 0, 200, "");
            csiContabilita k = Start.AddOnce(c, new csiContabilita(c));
            k.printDocument(4, "Stato incassi/pagamenti", 0);
            Assert.Equal(800, cl.DARE, 6);
            Assert.Equal(700, cl.Saldo, 6);
            Assert.Equal(200, c2.Saldo, 6);
            Assert.Equal(200, banca.Saldo, 6);
            Assert.EndsWith(@"studio\object.Template.4.docx", Start.Requests.Last(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS).filename);
        }
    
        [Fact]
        public void ActivityCostsSumTheLinkedCostItems()
        {
            // "Costi" on activity A1 opens the cost list for it: new cost items take the activity's link
            // items: 16 h x 1 resource x 30 = 480 (16 h); 100 + 2 x 50 = 200 -> cost 680, duration 16 h / 8 = 2 days
            csiComponent c = Component(".studio");
            Register(c, new csiActivityCost(c));
            csiActivity a = Start.AddOnce(c, new csiActivity(c));
            a.setVar("Codice", "A1");
            Start.Run(a, "Costi");
            Assert.Equal(396, Start.Requests.Last().ot_type);
            csiActivityCost k1 = Start.AddOnce(c, new csiActivityCost(c));
            k1.Ore = 16; k1.Risorse = 1; k1.Tariffa = 30;
            csiActivityCost k2 = Start.AddOnce(c, new csiActivityCost(c));
            k2.Costo = 100; k2.Qta = 2; k2.Prezzo = 50;
            Assert.Equal(680, k1.Importo + k2.Importo, 6);   // as the list shows them
            Assert.Equal(680, a.calc(null, "Costo", 0), 6);
            Assert.Equal(2, a.calc(null, "Durata", 0), 6);
        }
    }
}
