using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core, on the models of the repository
    public class AlignmentTendersAndInvoicesTests
    {
        static csiComponent Model(string model)
        {
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy(model));
            csiTaskManager.test = false;
            return c;
        }

        // a library file (code 0) as OpenCsiComponent makes it; the host picks Selected from a list
        static csiComponent Library(string ext)
        {
            Selected = null;
            return Start.Library(Host, Path.Combine(Path.GetTempPath(), "model" + ext));
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            if (a.cmd != csiActionCommand.CSI_ACTION_SELECT_OBJECTS || Selected == null)
                return Start.Host(a);
            Start.Requests.Add(a);
            return new Dictionary<string, string> { { "ID", Selected.ID.ToString() } };
        }

        static csiObject Selected;

        [Fact]
        public void CircularCurveOfTheAlignmentWithItsListName()
        {
            // D road axis S1: a "Curva circolare" (the list's spelling) of R 100 about (0,0) from T1 (100,0) to T2 (0,-100):
            // the short arc is a quarter, length 100*pi/2 = 157.08 (the piece matched no branch, and the arc over pi kept the
            // long angle); the point at chainage 100*pi/4 lies on the arc, halfway: (70.71, -70.71)
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            csiStrada s = (csiStrada)c.getObject(csiCodeOT.OT_RN_STRADA, 0);
            s.createDataRow();
            s.setDefault();
            s.Nome = "S1";
            c.addNewObject(s);
            csiElementoTracciato e = csiElementoTracciato.add(c, s.getLinkName(), csiElementoTracciato._ListofElementiTracciato[1], 0, 0, 100, null);
            foreach (var v in new[] { ("xC", 0.0), ("yC", 0.0), ("xT1", 100.0), ("yT1", 0.0), ("xT2", 0.0), ("yT2", -100.0) })
                e.setVar(v.Item1, v.Item2);
            e.updateLunghezza();
            Assert.Equal(100 * Math.PI / 2, e.Lunghezza, 6);
            point3D p = e.getPointByProg(100 * Math.PI / 4, false);
            Assert.Equal(100 / Math.Sqrt(2), p.x, 6);
            Assert.Equal(-100 / Math.Sqrt(2), p.y, 6);
        }

        [Fact]
        public void ReachKeepsElevationsAndGivesTheChainageOfAPoint()
        {
            // C HEC-RAS reach (0,0,10) (100,0,8) (100,100,6): setLocation keeps the elevations; the chainage of a point off the
            // axis is its projection on the nearest segment: (30,10) -> 30, (90,-5) -> 90 (before vertex 2), (95,80) -> 180
            csiComponent c = Model("modules/WeltetiaStudio/models/default.hecras");
            csiHECRASReach r = Start.AddObjectOnce(c, new csiHECRASReach(c));
            csiDrawMode mode = new csiDrawMode();
            r.setLocation(mode, new[] { 0.0, 100, 100 }, new[] { 0.0, 0, 100 }, new[] { 10.0, 8, 6 });
            Assert.Equal(new[] { 10.0, 8, 6 }, r.loadCoords(0).Select(p => p.z));
            Assert.Equal(30, r.getProgByPoint(mode, 30, 10, true), 6);
            Assert.Equal(90, r.getProgByPoint(mode, 90, -5, true), 6);
            Assert.Equal(180, r.getProgByPoint(mode, 95, 80, true), 6);
        }

        static csiGara Tender(csiComponent c, string criterio)
        {
            csiGara g = Start.AddOnce(c, new csiGara(c));
            g.Criterio = criterio;
            g.ImportoGara = 100000; g.Durata = 100;
            return g;
        }

        [Fact]
        public void TenderWithOneBidderScoresItsPrice()
        {
            // "@calc", most advantageous offer with price formula 1 (linear between Pmax and Pmin), k = 0, price 20 points:
            // a single bidder is both the highest and the lowest offer and takes the 20 points (0/0 gave NaN scores and
            // totals); tech E1 0.8/0.8*70 = 70, time 1 -> total 91
            csiComponent c = Library("");
            csiGara g = Tender(c, csiGara._ListofCriteri[1]);
            g.AssegnaCoefficienti = csiGara._ListofCriterioCoefficienti[1];
            g.OffertaTecnica = 70; g.OffertaTempo = 10; g.OffertaEconomica = 20; g.k = 0;
            g.FormulaPrezzo = csiGara._ListofFormulePrezzo[0];
            g.FormulaTempo = csiGara._ListofFormuleTempo[0];
            Start.AddOnce(c, new csiCommissarioGara(c)).setVar("Nominativo", "Rossi");
            csiElementoOffertaTecnica el = Start.AddOnce(c, new csiElementoOffertaTecnica(c));
            el.Descrizione = "E1"; el.Punti = 70;
            csiPartecipanteGara a = Start.AddOnce(c, new csiPartecipanteGara(c));
            a.Nominativo = "A"; a.OffertaEconomica = 80000; a.Durata = 80;
            csiPunteggioOffertaTecnica pt = Start.AddOnce(c, new csiPunteggioOffertaTecnica(c));
            pt.Commissario = "Rossi"; pt.Partecipante = "A"; pt.ElementoTecnico = "E1"; pt.Punteggio = 0.8;
            c.registerObject(new csiPunteggioElementoOffertaTecnica(c));
            c.createDataSet();
            g.recalc("@calc");
            Assert.Equal(20, a.PunteggioOffertaEconomica, 6);
            Assert.Equal(91, a.PunteggioTotale, 6);
        }

        [Fact]
        public void LowestPriceAwardRecalculatedAfterAnOfferChanges()
        {
            // "@calc", lowest price, base 100,000: discounts A 10, B 20, C 30 % -> the lowest and the highest are excluded,
            // B is awarded; A's offer becomes 75,000 (25 %) and "@calc" runs again: B and C are excluded, A is awarded (A kept
            // its old "Escluso" and nobody was awarded, B stayed the awardee)
            csiComponent c = Library("");
            csiGara g = Tender(c, csiGara._ListofCriteri[0]);
            var parts = new Dictionary<string, csiPartecipanteGara>();
            foreach (var p in new[] { ("A", 90000.0), ("B", 80000.0), ("C", 70000.0) })
            {
                csiPartecipanteGara pg = Start.AddOnce(c, new csiPartecipanteGara(c));
                pg.Nominativo = p.Item1; pg.OffertaEconomica = p.Item2;
                Assert.True(pg.Ribasso > 0);
                parts[p.Item1] = pg;
            }
            g.recalc("@calc");
            Assert.Equal("B", g.Aggiudicatario);
            parts["A"].OffertaEconomica = 75000;
            Assert.Equal(25, parts["A"].Ribasso, 6);
            g.recalc("@calc");
            Assert.Equal("A", g.Aggiudicatario);
            Assert.Equal(new[] { "Aggiudicatario", "Escluso", "Escluso" }, new[] { "A", "B", "C" }.Select(n => parts[n].getVarS("Stato")));
        }

        [Fact]
        public void PurchaseInvoiceRegisteredTwicePostsOnce()
        {
            // "1N->registra" run twice on invoice 12 of supplier F01 (1000 + VAT 220 on COSTI): the second run finds it
            // "in prima nota" and posts nothing, so the journal keeps its 3 entries (it held 6)
            csiComponent c = Library(".studio");
            foreach (csiObject o in new csiObject[] { new csiConto(c), new csiVocePrimaNota(c), new csiFornitore(c) })
                c.registerObject(o);
            c.createDataSet();
            csiConto.add(c, "COSTI", "Costi", "DARE", "");
            Start.AddOnce(c, new csiFornitore(c)).Codice = "F01";
            csiFatturaAcquisto fa = Start.AddOnce(c, new csiFatturaAcquisto(c));
            fa.Numero = "12"; fa.Fornitore = "F01"; fa.Conto = "COSTI";
            fa.Imponibile = 1000; fa.ImpIVA = 220; fa.Totale = 1220;
            Start.Run(fa, "1N->registra");
            Start.Run(fa, "1N->registra");
            Assert.Equal("in prima nota", fa.Stato);
            Assert.Equal(3, c.getDataCount(314));
        }

        [Fact]
        public void ControlPointsImportedWithDecimalCommas()
        {
            // control-point import of a file written with decimal commas and ';' between the fields (as a spreadsheet in
            // an Italian locale writes it): 500,5;250,25;45,1;9,2 -> E 500.5, N 250.25, Lat 45.1, Lon 9.2 (each number was cut
            // in two fields: E 500, N 5, Lat 250, Lon 25)
            csiComponent c = Start.Default("hydrocalc");
            string f = Path.ChangeExtension(c.getActiveFileName(0), "csv");
            File.WriteAllLines(f, new[] { "E;N;Lat;Lon", "500,5;250,25;45,1;9,2" });
            Assert.True(c.getObject(569).loadExternalData(f));
            csiObject p = c.getObjects(569).Last();
            Assert.Equal(new[] { 500.5, 250.25, 45.1, 9.2 }, new[] { "E", "N", "Latitudine", "Longitudine" }.Select(n => p.getVarD(n)));
        }
    }
}
