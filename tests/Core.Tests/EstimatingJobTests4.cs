using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // fourth part: site records, POS, valuation, thousandths, configurations. The objects live in library files
    // (code 0): the component is made with the steps OpenCsiComponent takes once a domain is enabled, edsApp included;
    // the test is the host: it runs the processes the program hands it and answers yes.
    public class EstimatingJobTests4
    {
        static csiComponent Component(string ext = "")
        {
            return Start.Library(Host, Path.Combine(Path.GetTempPath(), "model" + ext));
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS) { a.ep(); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        [Fact]
        public void SiteWorkerHoursRecordedAndSurveyed()
        {
            // "Registra" (Addetti) from Fri 2 to Tue 6 Jan 2026, 8 h a day at 25: weekend skipped -> 3 records (Fri, Mon, Tue)
            // survey over the same period: 3 x 8 = 24 h, 3 x 8 x 25 = 600 of labour; the worker's costs 600
            csiComponent c = Component(".studio");
            Start.Register(c, new csiRegistrazioneAddettoCantiere(c), new csiRilevazioneCantiere(c), new csiAddetto(c));
            Start.AddOnce(c, new csiAddetto(c)).setVar("Codice", "A1");
            csiRegistrazioniCantiere r = Start.AddOnce(c, new csiRegistrazioniCantiere(c));
            r.Tipo = "Addetti"; r.Addetto = "A1"; r.hOrd = 8; r.cOrd = 25; r.Lavorazione = "Scavi";
            r.DataIni = new System.DateTime(2026, 1, 2); r.DataEnd = new System.DateTime(2026, 1, 6);
            Start.Run(r, "Registra");
            Assert.Equal(new[] { 2, 5, 6 }, c.getObjects(365).Cast<csiRegistrazioneAddettoCantiere>().Select(x => x.Data.Day).ToArray());
            Assert.Equal("Scavi", ((csiRegistrazioneAddettoCantiere)c.getObject(365, 1)).Lavorazione);
            Assert.Equal(600, c.getObjects(365).Sum(x => ((csiRegistrazioneAddettoCantiere)x).costoOrd), 6);   // as the list shows them
            csiRilevazioniCantiere s = Start.AddOnce(c, new csiRilevazioniCantiere(c));
            s.setVar("bAddetti", true);
            s.DataIni = r.DataIni; s.DataEnd = r.DataEnd;
            s.ExecuteAction(null, 99, 0, 0, "");     // data changed: the survey is taken again
            Assert.Equal(24, s.getVarD("h"), 6);
            Assert.Equal(600, s.getVarD("costoh"), 6);
            Assert.Equal(600, c.getObject(363, 1).getVarD("Costi"), 6);
        }

        [Fact]
        public void SafetyPlanSectionTakesTheRiskSheets()
        {
            // generaSezionePOS(4) on output/object.DocPOS.docx -> section template object.DocPOS.4.docx, fields merged;
            // with "Rischi lavorazioni" the risk sheet of each work's class is appended from models/sicurezza/<class>.docx:
            // Scavi has a sheet, Intonaci none -> one sheet appended
            csiComponent c = Component(".studio");
            Start.Register(c, new csiTipo(c), new csiLavorazione(c));
            csiTipo t = Start.AddOnce(c, new csiTipo(c));
            t.setVar("Nome", "Scavi"); t.setVar("Categoria", "Lavorazioni");
            Start.AddOnce(c, new csiLavorazione(c)).setVar("Classificazione", "Scavi");
            Start.AddOnce(c, new csiLavorazione(c)).setVar("Classificazione", "Intonaci");
            csiDocPOS pos = Start.AddOnce(c, new csiDocPOS(c));
            pos.Rev = "2"; pos.RischiLavorazioni = true;
            string docx = pos.generaSezionePOS(4, pos.getDataEditTemplate(0));
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
            {
                Body b = d.MainDocumentPart.Document.Body;
                Assert.Equal(new[] { "Lavorazioni", "Revisione 2" }, b.Elements<Paragraph>().Select(p => p.InnerText).ToArray());
                AltChunk sheet = b.Elements<AltChunk>().Single();
                using (Stream s = d.MainDocumentPart.GetPartById(sheet.Id).GetStream())
                using (WordprocessingDocument w = WordprocessingDocument.Open(s, false))
                    Assert.Equal("Scheda di rischio: scavi", w.MainDocumentPart.Document.Body.Elements<Paragraph>().First().InnerText);
            }
        }

        [Fact]
        public void IncomeApproachDiscountsTheYearlyFlows()
        {
            // "Calcola stima", capitalisation of income over 2 years at r = 0.05: flows 10,500 and 110,250
            // discounted 10500/1.05 = 10,000 and 110250/1.05^2 = 100,000 -> value 110,000, the unit's price
            csiComponent c = Component(".stima");
            Start.Register(c, new csiFlussoAnnuale(c), new csiUnitaImmobiliare(c), new csiTerritorio(c), new csiEdificio(c), new csiCoefficienteUnitaStiImm(c),
                new csiCoefficienteTerritorioStiImm(c), new csiCoefficienteEdificioStiImm(c), new csiCoefficienteVanoStiImm(c));   // the file's types
            csiUnitaImmobiliare u = Start.AddOnce(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1";
            csiProgettoStiImm p = Start.AddOnce(c, new csiProgettoStiImm(c));
            p.Metodo = csiProgettoStiImm._ListofMetodo[2];
            p.UnitàImmobiliare = "U1"; p.Durata = 2; p.saggio_r = 0.05;
            Start.Run(p, "Flussi finanziari");
            ((csiFlussoAnnuale)c.getObject(3055, 1)).Flusso = 10500;
            ((csiFlussoAnnuale)c.getObject(3055, 2)).Flusso = 110250;
            Start.Run(p, "Calcola stima");
            Assert.Equal(110000, p.Valore, 6);
            Assert.Equal(110000, u.Prezzo, 6);
        }

        [Fact]
        public void OwnershipThousandthsByVirtualArea()
        {
            // "Calcola": table A (ownership, room coefficients only); U1 has V1 60 m2 (coeff 1), U2 has V2 40 m2 (cellar, coeff 0.5)
            // virtual areas 60 and 20 of 80 -> V1 750, V2 250 thousandths; the units take their rooms' 750 and 250
            csiComponent c = Component(".condo");
            Start.Register(c, new csiPiano(c), new csiVano(c), new csiEdificio(c), new csiUnitaImmobiliare(c), new csiTabellaTabMil(c), new csiVanoTabMil(c), new csiUnitaTabMil(c));
            Start.AddOnce(c, new csiEdificio(c)).setVar("Nome", "E1");
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiTabellaTabMil a = Start.AddOnce(c, new csiTabellaTabMil(c));
            a.Nome = "A"; a.Tipo = "Proprietà"; a.CoeffUnità = false; a.CoeffVano = true; a.Attiva = true;
            foreach (var x in new[] { ("U1", "V1", 60.0, 1.0), ("U2", "V2", 40.0, 0.5) })
            {
                csiUnitaImmobiliare u = Start.AddOnce(c, new csiUnitaImmobiliare(c));
                u.Nome = x.Item1; u.Tabelle = "A";
                csiVano v = csiVano.add(c, x.Item2, "P1", null, "Camera", "", x.Item1);
                v.SupVano = x.Item3; v.CoeffGlobale = x.Item4;
            }
            csiCalcoloTabMil m = Start.AddOnce(c, new csiCalcoloTabMil(c));
            Start.Run(m, "Calcola");
            csiVanoTabMil[] vani = c.getObjects(GEO.tabMillesimiVano).Cast<csiVanoTabMil>().ToArray();
            Assert.Equal(750, vani.Single(v => v.Nome == "V1").Millesimi, 6);
            Assert.Equal(250, vani.Single(v => v.Nome == "V2").Millesimi, 6);
            csiUnitaTabMil[] unita = c.getObjects(GEO.tabMillesimiUnità).Cast<csiUnitaTabMil>().ToArray();
            Assert.Equal(250, unita.Single(v => v.Nome == "U2").Millesimi, 6);
        }

        [Fact]
        public void ConfigurationsAppliedAndRestoredForTheComparison()
        {
            // "Raffronta" on rete.fgn: configuration C1 raises the drop of manhole F2 by 0.3, C2 doubles it; the compared
            // parameter PozzettoFogna.F2 Salto. Each configuration is applied (the item keeps the original 0.5), the network
            // recalculated (act_Calculate: no engine here, it changes nothing) and undone: 0.5 + 0.3 - 0.3, 0.5 x 2 / 2 -> 0.5
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = Start.Open(Start.Copy("examples/rete.fgn"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            Start.Register(c, new csiConfigurazione(c), new csiVoceConfigurazione(c), new csiParametroConfigurazione(c), new csiVoceConfronto(c));
            List<csiVoceConfigurazione> voci = new List<csiVoceConfigurazione>();
            foreach (var x in new[] { ("C1", "Aumenta il valore ad una proprietà", "0.3"), ("C2", "Moltiplica il valore di una proprietà", "2") })
            {
                Start.AddOnce(c, new csiConfigurazione(c)).Nome = x.Item1;
                csiVoceConfigurazione v = Start.AddOnce(c, new csiVoceConfigurazione(c));
                v.Configurazione = x.Item1; v.TipoElemento = "PozzettoFogna"; v.Filtro = "F2";
                v.TipoOperazione = x.Item2; v.Proprietà = "Salto"; v.Valore = x.Item3;
                voci.Add(v);
            }
            csiParametroConfigurazione p = Start.AddOnce(c, new csiParametroConfigurazione(c));
            p.TipoElemento = "PozzettoFogna"; p.Elemento = "F2"; p.Proprietà = "Salto";
            c.clearMessages();   // the messages of a former calculation
            Start.Run(c.getObject(new csiConfigurazione(c).csiType(), 1), "Raffronta");
            csiObject r = c.getObject(new csiVoceConfronto(c).csiType(), 1);
            Assert.Equal("PozzettoFogna.F2->Salto", r.getVarS("Parametro"));
            Assert.Equal("0.5", r.getVarS("Valore0"));
            Assert.Equal(new[] { "0.5", "0.5" }, voci.Select(v => v.ValoreOriginale).ToArray());
            Assert.Equal(0.5, c.getObject(c.getCsiTypeByName("PozzettoFogna"), "Nome", "F2").getVarD("Salto"), 9);
        }
    }
}
