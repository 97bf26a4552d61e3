using System;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // estimating, tenders and practice management, through the objects as the program joins them
    public class EstimatingJobTests
    {
        // the sewer model as OpenCsiComponent builds it (without the tree-view configuration): component by module, objects, Load
        static csiComponent Rete()
        {
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = csiTaskManager.createDomainByFile(2, true, "");
            c.handleCommand = Start.Record;
            c.registerObjects();
            c.Load(Start.Copy("examples/rete.fgn"), false);
            return c;
        }

        [Fact]
        public void ComputoPanelUpdatesSummaryAndCategories()
        {
            // "Aggiorna" on the sewer computo panel: rete.fgn prices F.01 at 80 and lists 50 m of it
            // summary F.01: 50 x 80 = 4000; the item's category totals 4000 too
            csiComponent c = Rete();
            csiVoceComputo v = (csiVoceComputo)c.getObject(csiConst.ot_VoceComputo, 1);
            v.Categoria = "Tubazioni";
            csiCategoriaComputo.check(c, "Tubazioni");     // as csiVoceComputo.add files an item under its category
            csiPannelloComputo p = Start.AddObjectOnce(c, new csiComputoReteFognatura(c));
            Start.Run(p, "Aggiorna");
            Assert.Equal(1, c.getDataCount(csiConst.ot_VoceSommario));
            csiVoceSommario s = (csiVoceSommario)c.getObject(csiConst.ot_VoceSommario, 1);
            Assert.Equal("F.01", s.Articolo);
            Assert.Equal(4000, s.getVarD("Importo"), 6);
            csiVoceCategoriaComputo vc = (csiVoceCategoriaComputo)c.getObject(csiConst.ot_VoceCategoriaComputo, 1);
            Assert.Equal("Tubazioni", vc.Categoria);
            Assert.Equal(4000, vc.getVarD("Importo"), 6);
        }

        [Fact]
        public void ClearingTheItemsEmptiesTheSummaryOnlyAfterYes()
        {
            // "Azzera voci": the program asks first; without a yes nothing changes, after the user's yes
            // the item's quantity is 0 and the rebuilt summary has no item
            csiComponent c = Rete();
            csiPannelloComputo p = Start.AddObjectOnce(c, new csiComputoReteFognatura(c));
            csiVoceComputo v = (csiVoceComputo)c.getObject(csiConst.ot_VoceComputo, 1);
            Start.Run(p, "Azzera voci");
            Assert.Equal(50, v.Quantita, 6);
            c.handleCommand = a => a.cmd == csiActionCommand.CSI_POPUP_QUERY
                ? new System.Collections.Generic.Dictionary<string, string> { { "Query", "1" } } : Start.Record(a);
            Start.Run(p, "Azzera voci");
            Assert.Equal(0, v.Quantita, 6);
            Assert.Equal(0, c.getDataCount(csiConst.ot_VoceSommario));
        }

        [Fact]
        public void ProfessionalFeeObjectForDesignPhase()
        {
            // the fee through the calculator object: 1,000,000 of residential works (E.06, G = 0.95), QbII01 (Q = 0.23)
            // CP = 1e6 * (0.03 + 10/1e6^0.4) * 0.95 * 0.23 = 15,253.6
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCompensoDM17 f = Start.AddObjectOnce(c, new csiCalcCompensoDM17(c));
            f.Categoria = "EDILIZIA";
            f.Destinazione = CompensiDM17._Destinazioni[2];
            f.Opera = "Edilizia residenziale privata e pubblica";
            f.Importo = 1000000;
            f.setVar("QbII01", true);
            f.ExecuteAction(null, 99, 0, 0, "QbII01");
            Assert.Equal(0.95, f.GradoComplessità, 6);
            Assert.Equal(15253.6, f.getVarD("Compenso_bII"), 0);
        }

        [Fact]
        public void ManDaysFromGrossAmount()
        {
            // 125,400 gross, overheads 14 %, profit 10 %: net = 125400/(1.14*1.10) = 100,000
            // labour 40 % = 40,000; 25 EUR/h x 8 h -> 200 man-days; 2 workers -> 100 days
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcUominiGiorno u = Start.AddObjectOnce(c, new csiCalcUominiGiorno(c));
            u.ImportoLordo = 125400;
            Assert.Equal(200, u.UG);
            Assert.Equal(100, u.calcDurata(u.ImportoLordo), 6);
            Assert.Equal(125400, u.calcCosto(100), 6);
        }

        [Fact]
        public void ProfessionalInvoiceTotals()
        {
            // "Aggiorna": fees 1000, expenses 100, fund 4 %, VAT 22 %, withholding 20 %
            // fund 40; taxable 1140; VAT 250.8; total 1390.8; withholding 200; net 1190.8
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcFatturaProfessionista f = Start.AddObjectOnce(c, new csiCalcFatturaProfessionista(c));
            f.Competenze = 1000; f.Spese = 100; f.PercCassa = 4; f.PercIVA = 22; f.PercRitenuta = 20;
            Start.Run(f, "Aggiorna");
            Assert.Equal(1140, f.getVarD("Imponibile"), 6);
            Assert.Equal(1390.8, f.getVarD("Totale"), 6);
            Assert.Equal(1190.8, f.getVarD("Netto"), 6);
        }
    }
}
