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
    // the module reports whose templates ship under output/ (output/<model ext>/object.Template.<n>.docx and
    // their parts): the objects live in library files (code 0) made with the steps OpenCsiComponent takes once a domain is
    // enabled; the test is the host: it keeps the print processes, runs the others and answers yes. Each report is asked
    // as a command asks it (act 166 "Object.Title", act 184 print object) and read back from the document it writes.
    public class ModuleReportJobTests
    {
        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS || a.cmd == csiActionCommand.CSI_ACTION_EDIT_DOCUMENT) return new Dictionary<string, string>();
            if (a.cmd == csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS) { a.ep(); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        static csiComponent Component(string file)
        {
            file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), file);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return Start.Library(Host, file);
        }

        // a new object as the component adds it (its type registered once), drawn with a typology if given
        static T Add<T>(csiComponent c, T proto, string tipologia = "") where T : csiObject
        {
            if (c.getCsiTypeByName(proto.objectName()) <= 0) { c.registerObject(proto); c.createDataSet(); }
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            if (tipologia != "") o.setVar("Tipologia", tipologia);
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        static csiTipologia Tipologia(csiComponent c, string nome, string key, string value)
        {
            csiTipologia t = Add(c, new csiTipologia(c));
            t.Nome = nome;
            t.setVar(key, value);
            return t;
        }

        static string[] Texts(WordprocessingDocument d)
        {
            return d.MainDocumentPart.Document.Body.Elements().Where(e => e is Paragraph || e is Table).Select(e => e is Table ? string.Join("|",
                e.Elements<TableRow>().Select(r => string.Join(";", r.Elements<TableCell>().Select(x => x.InnerText)))) : e.InnerText).ToArray();
        }

        // act 166 "<Object>.<Title>" with the report's index: the template handed to the host, then the editable document (mode 1)
        static string[] Print(csiComponent c, int index, string title, string template)
        {
            Start.Requests.Clear();
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, index, 0, title);
            csiActionCommand print = Start.Requests.Single(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.EndsWith(template, print.filename.Replace('\\', '/'));
            using (WordprocessingDocument d = WordprocessingDocument.Open(print.pd(print.filename, 1), false))
                return Texts(d);
        }

        // act 184 (print object): the pdf it shows, as words
        static string PrintObject(csiComponent c, csiObject o)
        {
            Start.Requests.Clear();
            c.ExecuteAction(null, 184, o.csiType(), o.ID, "");
            return Start.Words(Start.Requests.Last(a => a.cmd == csiActionCommand.CSI_ACTION_EDIT_DOCUMENT).filename);
        }

        // the documents appended to a report (altChunk), in the report's order, as their paragraphs
        static string[][] Cards(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<AltChunk>().Select(a =>
                {
                    using (MemoryStream m = new MemoryStream())
                    {
                        d.MainDocumentPart.GetPartById(a.Id).GetStream().CopyTo(m);
                        using (WordprocessingDocument card = WordprocessingDocument.Open(m, false))
                            return Texts(card);
                    }
                }).ToArray();
        }

        // a one-span floor section across support a | field F1 (400 x 400 cm: span 4 m, G1 1, Qk 2 kN/m2) | support b
        static void Span(csiObject a, csiCampoSolaio f, csiObject b, csiSezioneSolaio s)
        {
            f.Nome = "F1"; f.G1 = 1; f.Qk = 2;
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(400, 0, 0), new point3D(400, 400, 0), new point3D(0, 400, 0) });
            s.Nome = "S1";
            s.setElements(a.csiType() + "." + a.ID + ";" + f.csiType() + "." + f.ID + ";" + b.csiType() + "." + b.ID);
        }

        [Fact]
        public void OpeningsReportComparesTheWallsAndAppendsTheirCards()
        {
            // "ProgettoAperturaVani.Relazione di calcolo" (index 1, output/apevani) after the calculation of StructuralJobTests4:
            // Ke 189393.94, Kp 195652.17 kN/m, +3.3 %; the two walls' cards (output/object.Muro.docx) are appended to the report
            csiComponent c = Component("vani.apevani");
            foreach (csiObject o in new csiObject[] { new csiProgettoAperturaVani(c), new csiMuro(c), new csiAperturaMuro(c), new csiSettoMurario(c), new csiSettoApertura(c) })
                c.registerObject(o);
            c.createDataSet();
            Tipologia(c, "Muratura", "Parametri", "tau0=0.1;fm=3;E=1500;G=500;ps=18").setVar("Forma3D", "Cubo;1;0.3;3");
            Tipologia(c, "Vano", "Forma3D", "Cubo;0.3;1;2");
            csiMuro m = null;
            foreach (string nome in new[] { "ESISTENTE", "PROGETTO" })
            {
                m = Add(c, new csiMuro(c), "Muratura");
                m.setVar("Nome", nome); m.H = 3; m.hf = 1;
                m.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(5, 0, 0) });
            }
            csiAperturaMuro v = Add(c, new csiAperturaMuro(c), "Vano");
            v.setVar("Posizione", m.getLinkName()); v.setVar("X", 2d);
            csiProgettoAperturaVani p = Add(c, new csiProgettoAperturaVani(c));
            p.MuroEsistente = "ESISTENTE"; p.MuroProgetto = "PROGETTO"; p.FC = 1; p.CM1 = 1; p.CM2 = 1;
            p.calculate(0);
            string[] doc = Print(c, 1, "ProgettoAperturaVani.Relazione di calcolo", "output/apevani/object.Template.1.docx");
            Assert.StartsWith("Muro esistente: ESISTENTE, rigidezza 189393.94 kN/m", doc[1]);
            Assert.StartsWith("Muro di progetto: PROGETTO, rigidezza 195652.17 kN/m", doc[2]);
            Assert.StartsWith("Variazione della rigidezza: 3.3 %", doc[3]);
            string docx = Path.ChangeExtension(c.FileName, null) + ".Relazione di calcolo.docx";
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                Assert.Equal(new[] { "Muro ESISTENTE", "Muro PROGETTO" }, d.MainDocumentPart.AlternativeFormatImportParts.Select(part =>
                {
                    using (MemoryStream m = new MemoryStream())
                    {
                        part.GetStream().CopyTo(m);
                        using (WordprocessingDocument card = WordprocessingDocument.Open(m, false))
                            return Texts(card)[0];
                    }
                }));
        }

        [Fact]
        public void CondominiumThousandthsReport()
        {
            // "CalcoloTabMil.Relazione di calcolo" (index 1, output/condo): the technician and the units' thousandths of
            // table A as the file holds them (U1 60 mq virtual, 750; U2 20 mq, 250)
            csiComponent c = Component("casa.condo");
            csiCalcoloTabMil m = Add(c, new csiCalcoloTabMil(c));
            m.Tecnico = "Ing. Rossi"; m.Delibera = "12/2026";
            foreach (var x in new[] { ("U1", 60.0, 750.0), ("U2", 20.0, 250.0) })
            {
                csiUnitaTabMil u = Add(c, new csiUnitaTabMil(c));
                u.Nome = x.Item1; u.Tabella = "A"; u.SupVirtuale = x.Item2; u.Millesimi = x.Item3;
            }
            Assert.Equal(new[] { "Relazione di calcolo delle tabelle millesimali", "Tecnico: Ing. Rossi", "Delibera: 12/2026",
                "Millesimi delle unità;;;|Tabella;Unità;Superficie virtuale [mq];Millesimi|A;U1;60;750|A;U2;20;250" },
                Print(c, 1, "CalcoloTabMil.Relazione di calcolo", "output/condo/object.Template.1.docx"));
        }

        [Fact]
        public void RcFloorReportListsTheUltimateChecks()
        {
            // "ProgettoSolaioLC.Relazione di calcolo" (index 1, output/solca): the one schema S1 on beams T1, T2 is calculated
            // by the print; joists every 50 cm: q = (1.3 x 1 + 1.5 x 2) x 0.5 = 2.15 kN/m, M = 2.15 x 4^2 / 8 = 4.3 kNm at 2 m
            csiComponent c = Component("solaio.solca");
            foreach (csiObject o in new csiObject[] { new csiTipo(c), new csiCarico(c), new csiTrattoSezioneSolaio(c), new csiSezioneVerificaSolaioLCSLU(c), new csiSezioneVerificaSolaioLCSLE(c) })
                c.registerObject(o);
            c.createDataSet();
            foreach (var t in new[] { ("Calcestruzzi", "C25_30", "fck=25;fcd=14.17;fctm=2.56"), ("Acciai", "B450C", "fyk=450;fyd=391.3") })
            {
                csiTipo k = Add(c, new csiTipo(c));
                k.setVar("Categoria", t.Item1); k.setVar("Nome", t.Item2); k.setVar("Parametri", t.Item3);
            }
            csiOpzioniMateriali mat = Add(c, new csiOpzioniMateriali(c));
            mat.Calcestruzzo = "C25_30"; mat.Acciaio = "B450C";
            Tipologia(c, "TR30", "Forma2D", "Rettangolare piena;0.3;0.5");
            Tipologia(c, "LC20", "Parametri", "Ht=20;Hc=4;It=50;Lt=10");
            Add(c, new csiProgettoSolaioLC(c));
            Span(Add(c, new csiTrave(c), "TR30"), Add(c, new csiCampoSolaioLC(c), "LC20"), Add(c, new csiTrave(c), "TR30"), Add(c, new csiSezioneSolaioLC(c)));
            string[] doc = Print(c, 1, "ProgettoSolaioLC.Relazione di calcolo", "output/solca/object.Template.1.docx");
            Assert.Equal(new[] { "Relazione di calcolo del solaio S1", "Luce del solaio: 4 m" }, doc.Take(2));
            Assert.Contains("|1;2;4.3;0|", doc[2]);
        }

        [Fact]
        public void TimberFloorReportOfTheSingleWarping()
        {
            // "ProgettoSolaioLegno.Relazione di calcolo": single warping prints output/sollgn/object.Template.1a.docx; two
            // 30 cm walls; joists 10 x 20 cm every 50 cm: M = 4.3 kNm at 2 m (as the RC floor), sigma = M / (100 x 200^2 / 6)
            // = 4.3e6 / 666667 = 6.45 N/mm2
            csiComponent c = Component("solaio.sollgn");
            foreach (csiObject o in new csiObject[] { new csiCarico(c), new csiTrattoSezioneSolaio(c), new csiSezioneVerificaSolaioLegnoSLU(c), new csiSezioneVerificaSolaioLegnoSLE(c) })
                c.registerObject(o);
            c.createDataSet();
            Tipologia(c, "M30", "Forma3D", "Cubo;1;0.3;3");
            Tipologia(c, "TL", "Parametri", "trave_h=20;trave_b=10;trave_It=50;assito_h=3;assito_b=20");
            Add(c, new csiProgettoSolaioLegno(c));
            Span(Add(c, new csiMuro(c), "M30"), Add(c, new csiCampoSolaioLegno(c), "TL"), Add(c, new csiMuro(c), "M30"), Add(c, new csiSezioneSolaioLegno(c)));
            string[] doc = Print(c, 1, "ProgettoSolaioLegno.Relazione di calcolo", "output/sollgn/object.Template.1.docx");
            Assert.Equal(new[] { "Relazione di calcolo del solaio in legno (orditura semplice)", "Campo: F1, travi 10 x 20 cm",
                "Campate;|Campata;Luce [m]|Campata 1;4" }, doc.Take(3));
            Assert.Contains("|1;2;4.3;6.45;", doc[3]);
        }

        [Fact]
        public void SteelFloorReportListsOneSpanAndItsChecks()
        {
            // "ProgettoSolaioAcciaio.Relazione di calcolo": type "Semplice" prints output/solacc/object.Template.1a.docx; IPE 200
            // every 50 cm on two 30 cm walls: M = 4.3 kNm at 2 m; the span and the three checks are listed once
            csiComponent c = Component("solaio.solacc");
            foreach (csiObject o in new csiObject[] { new csiCarico(c), new csiTrattoSezioneSolaio(c), new csiSezioneVerificaSolaioAcciaioSLU(c), new csiSezioneVerificaSolaioAcciaioSLE(c) })
                c.registerObject(o);
            c.createDataSet();
            Tipologia(c, "M30", "Forma3D", "Cubo;1;0.3;3");
            Tipologia(c, "SA", "Forma2D", "Rettangolare piena;0.2;0.2").setVar("Parametri", "trave_It=50;profilato=IPE 200");
            Tipologia(c, "IPE 200", "Forma2D", "Rettangolare piena;0.1;0.2").setVar("Parametri", "A=28.5;Iy=1943;Wely=194.3;Wply=220.6;Avz=14");
            Add(c, new csiProgettoSolaioAcciaio(c));
            Span(Add(c, new csiMuro(c), "M30"), Add(c, new csiCampoSolaioAcciaio(c), "SA"), Add(c, new csiMuro(c), "M30"), Add(c, new csiSezioneSolaioAcciaio(c)));
            string[] doc = Print(c, 1, "ProgettoSolaioAcciaio.Relazione di calcolo", "output/solacc/object.Template.1.docx");
            Assert.Equal(new[] { "Relazione di calcolo del solaio in acciaio (semplice)", "Campo: F1", "Campate;|Campata;Luce [m]|Campata 1;4" }, doc.Take(3));
            Assert.Equal(new[] { "0", "2", "4" }, doc[3].Split('|').Skip(2).Select(r => r.Split(';')[1]));
            Assert.Contains("|1;2;4.3;", doc[3]);
        }

        [Fact]
        public void SalesInvoicePrintsWithItsModel()
        {
            // a sales invoice takes its "Modello" from output/modelli_fattura (the first model, not "(non assegnato)"); printed
            // (act 184) with "Fattura di vendita": items 1 x 1000 and 2 x 100 -> taxable 1200, VAT 22 % 264, total 1464
            csiComponent c = Component("conti.studio");
            csiCodiceImposta iva = Add(c, new csiCodiceImposta(c));
            iva.Nome = "IVA22"; iva.Percentuale = 22;
            csiFatturaVendita f = Add(c, new csiFatturaVendita(c));
            Assert.Contains(f.Modello, new[] { "Fattura di vendita", "Fattura professionista" });
            f.Numero = "7"; f.Cliente = "Rossi"; f.Oggetto = "Progetto"; f.Modello = "Fattura di vendita";
            foreach (var x in new[] { ("Progetto", 1.0, 1000.0), ("Sopralluogo", 2.0, 100.0) })
            {
                csiVoceFatturaVendita v = Add(c, new csiVoceFatturaVendita(c));
                v.Fattura = "7"; v.Descrizione = x.Item1; v.Qta = x.Item2; v.PrezzoU = x.Item3;
            }
            f.recalc("");
            string text = PrintObject(c, f);
            Assert.StartsWith("Fattura n. 7 Cliente: Rossi Oggetto: Progetto", text);
            Assert.Contains("Progetto 1 1000 1000 Sopralluogo 2 100 200", text);
            Assert.EndsWith("Imponibile: 1200 euro, IVA: 264 euro Totale: 1464 euro", text);
        }

        [Fact]
        public void WaterPlantMaterialsAndDeclarationReports()
        {
            // "ImpiantoIdrico" index 2 lists the typologies in use (MS16 on the one branch, not MS20) and index 3 merges the file's
            // declaration of conformity (output/idrosan/object.Template.2 and .3)
            csiComponent c = Component("casa.idrosan");
            Tipologia(c, "MS16", "Descrizione", "Multistrato 16 mm");
            Tipologia(c, "MS20", "Descrizione", "Multistrato 20 mm");
            Add(c, new csiImpiantoIdrico(c));
            csiDiramazioneIdrico d1 = Add(c, new csiDiramazioneIdrico(c), "MS16");
            d1.Origine = Add(c, new csiCollettoreIdrico(c)).getLinkName(); d1.Recapito = Add(c, new csiIdrosanitario(c)).getLinkName();
            csiDichiarazioneConformità dc = Add(c, new csiDichiarazioneConformità(c));
            dc.Impresa = "Idraulica Srl"; dc.Committente = "Rossi"; dc.Luogo = "Milano";
            Assert.Equal(new[] { "Relazione sui materiali dell'impianto idrico", "Tipologie utilizzate;|Tipologia;Descrizione|MS16;Multistrato 16 mm" },
                Print(c, 2, "ImpiantoIdrico.Relazione dei materiali", "output/idrosan/object.Template.2.docx"));
            Assert.Equal(new[] { "Dichiarazione di conformità dell'impianto idrico alla regola dell'arte", "Impresa: Idraulica Srl",
                "Committente: Rossi", "Luogo di installazione: Milano" },
                Print(c, 3, "ImpiantoIdrico.Dichiarazione di conformità", "output/idrosan/object.Template.3.docx"));
        }

        [Fact]
        public void WaterNetworkCheckReport()
        {
            // "Acquedotto.Verifica" (index 3, printVerifica, output/acq/object.Template.3.docx) on examples/rete.acq as read:
            // not calculated (the host goes on); pipe T1, PEAD DN110, at 0.8 m/s
            csiComponent c = Start.New("examples/rete.acq");
            try { c.Load(c.FileName, false); } catch (System.Exception) { } // as OpenCsiComponent: the data stays read
            c.handleCommand = Host;
            Assert.Equal(new[] { "Verifica della rete acquedotto", "Condotte;;|Condotta;Tipologia;Velocità (m/s)|T1;PEAD DN110;0.8" },
                Print(c, 3, "Acquedotto.Verifica", "output/acq/object.Template.3.docx"));
        }

        [Fact]
        public void InvarianceProjectPrintsWithItsEmptyingPart()
        {
            // print object (act 184) of the rain-only method (624) on a .invarianza file, values of HydrologyJobTests2:
            // Vmin 434.0275 mc, Dw 12.075625 h, Qu 5 l/s, to 100 / (5 x 3.6) = 5.5556 h; constant outflow fills
            // output/invarianza/Progetto.1.docx into Progetto.docx, then object.Template.2_Gen.docx is printed
            csiComponent c = Component("lotto.invarianza");
            csiAreaColante area = Add(c, new csiAreaColante(c));
            area.setVar("Superficie", 10000); area.setVar("Phi", 0.5);
            csiInvarianzaMetodoSolePiogge o = Add(c, new csiInvarianzaMetodoSolePiogge(c));
            o.Qmax = 10; o.a = 50; o.n = 0.5; o.Vol = 100;
            o.recalc("Vol");
            Assert.Equal("Invarianza idraulica: metodo delle sole piogge Volume minimo: 434.03 mc, durata critica: 12.08 h Volume di progetto: 100 mc " +
                "Portata di svuotamento: 5 l/s, tempo di svuotamento: 5.56 h", PrintObject(c, o));
            using (WordprocessingDocument d = WordprocessingDocument.Open(Path.Combine(Start.Root, "output", "invarianza", "Progetto.docx"), false))
                Assert.Equal(new[] { "Svuotamento a portata costante", "Portata di svuotamento: 5 l/s" }, Texts(d));
        }

        [Fact]
        public void TreatmentPlantReportAppendsTheCardsOfItsUnits()
        {
            // "ImpiantoDepurazione.Relazione di calcolo" on default.depura (test mode only): the type "fanghi attivi classico"
            // (recalc "Tipo") switches on 8 units; their cards (edit mode: output/object.Dep<Unit>1.docx) follow the report in
            // the plant's order; grit tank 5 x 2 x 1.5 m: volume 5 x 2 x 1.5 = 15 mc
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            c.handleCommand = Host;
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(enum_OT.IMPIANTODEPURAZIONE, 1);
            imp.recalc("Tipo");
            imp.oDissabiatura.Lung = 5; imp.oDissabiatura.Larg = 2; imp.oDissabiatura.Alt = 1.5;
            ((csiDepMod)c).calculate(0);
            Assert.Equal("Tipo di impianto: fanghi attivi classico", Print(c, 1, "ImpiantoDepurazione.Relazione di calcolo", "output/depura/object.Template.1.docx")[1]);
            string[][] cards = Cards(Path.ChangeExtension(c.FileName, null) + ".Relazione di calcolo.docx");
            Assert.Equal(new[] { "Comparto di grigliatura", "Comparto di dissabbiatura", "Stazione di sollevamento", "Sedimentazione primaria",
                "Ossidazione", "Sedimentazione secondaria", "Clorazione", "Digestione anaerobica" }, cards.Select(t => t[0]));
            Assert.Equal("Vasca: 5 x 2 x 1.5 m, volume: 15 mc", cards[1][1]);
        }

        [Fact]
        public void CoverModelsPrintTheProjectDocumentAndTheCover()
        {
            // print object (act 184) with the models of output/modelli_copertina that the project (Copertina) and the cover
            // (Modello) list: document T01 with its project's "Documento di progetto" (the fields it lacks are the project's,
            // getAlternateObjectProperties), the cover with "Copertina"
            csiComponent c = Component("lavori.studio");
            csiProgetto p = Add(c, new csiProgetto(c));
            Assert.Contains("Documento di progetto", csiProgetto._ListofModelloCopertina);
            p.Copertina = "Documento di progetto"; p.Intervento = "Fognatura"; p.Comune = "Lodi"; p.Provincia = "LO";
            csiDocumentoProgetto d = Add(c, new csiDocumentoProgetto(c));
            d.Codice = "T01"; d.Titolo = "Planimetria"; d.Scala = "1:500";
            Assert.StartsWith("Planimetria Elaborato T01, scala 1:500 Intervento: Fognatura Comune di Lodi (LO)", PrintObject(c, d));
            csiCopertina k = Add(c, new csiCopertina(c));
            Assert.Contains("Copertina", csiCopertina._ListofModelli);
            k.Modello = "Copertina"; k.Elaborato = "Relazione tecnica"; k.CodiceElaborato = "R01"; k.Scala = "1:100";
            Assert.StartsWith("Relazione tecnica Elaborato R01, scala 1:100 Intervento:", PrintObject(c, k));
        }
    }
}
