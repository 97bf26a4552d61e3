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
    // the calculation reports of the water network, thrust blocks and plants, chosen by index (act 166 "Obj.Title"):
    // printDocument hands the host the print process with output/<model ext>/object.Template.<n>.docx; the test is the host
    // (as ReportJobTests2): it keeps the print process, runs the calculate processes and answers yes, then runs the print
    // process in edit mode (the docx) and reads the merged document.
    public class PlantReportJobTests
    {
        static Dictionary<string, string> Host(csiActionCommand a)
        {
            if (a.cmd != csiActionCommand.CSRI_ACTION_PRINT_PROCESS)
                return Start.Host(a);
            Start.Requests.Add(a);
            return new Dictionary<string, string>();
        }

        // a model file name in a new temp folder: the report is written next to it
        static string Temp(string file)
        {
            string dir = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, file);
        }

        static csiComponent Component(string file)
        {
            csiComponent c = Start.Library(Host);
            c.FileName = Temp(file);
            return c;
        }

        // act 166 "<Obj>.Relazione di calcolo": the template handed to the host, then the document it merges in edit mode
        static string Report(csiComponent c, string obj, string ext)
        {
            Start.Requests.Clear();
            c.ExecuteAction(null, csiComponent.act_PrintDocumentByObj, 1, 0, obj + ".Relazione di calcolo");
            csiActionCommand print = Start.Requests.Single(a => a.cmd == csiActionCommand.CSRI_ACTION_PRINT_PROCESS);
            Assert.Equal("Relazione di calcolo", print.title);
            Assert.EndsWith(Path.Combine("output", ext, "object.Template.1.docx"), print.filename.Replace('\\', Path.DirectorySeparatorChar));
            string docx = print.pd(print.filename, 1);
            Assert.Equal(Path.ChangeExtension(c.FileName, null) + ".Relazione di calcolo.docx", docx);
            return docx;
        }

        static string[] Paragraphs(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToArray();
        }

        static string[][] Rows(string docx)
        {
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
                return d.MainDocumentPart.Document.Body.Elements<Table>().First().Elements<TableRow>()
                    .Select(r => r.Elements<TableCell>().Select(t => t.InnerText).ToArray()).ToArray();
        }

        [Fact]
        public void WaterSupplyPlantCalculationReport()
        {
            // .idrosan: collector C1 feeds a washbasin (UCf 1) and a WC (UCf 3) through 16 mm branches D1, D2; "Verifica":
            // Q = UC/10: 0.1 and 0.3 l/s, V(D2) = 0.0003/(pi*0.016^2/4) = 1.492 m/s; the report lists the branches
            csiComponent c = Component("casa.idrosan");
            csiTipologia pipe = new csiTipologia(c);
            pipe.createDataRow();
            pipe.setDefault();
            pipe.Nome = "MS16";
            pipe.setVar("Forma2D", "Circolare piena;0.016");
            c.addNewObject(pipe);
            Start.Add(c, new csiImpiantoIdrico(c));
            csiCollettoreIdrico col = Start.Add(c, new csiCollettoreIdrico(c));
            csiIdrosanitario lav = Start.Add(c, new csiIdrosanitario(c)), wc = Start.Add(c, new csiIdrosanitario(c));
            lav.Tipo = "Lavabo"; lav.UCf = 1; wc.UCf = 3;
            csiDiramazioneIdrico d1 = Start.Add(c, new csiDiramazioneIdrico(c)), d2 = Start.Add(c, new csiDiramazioneIdrico(c));
            d1.Nome = "D1"; d2.Nome = "D2";
            foreach (csiDiramazioneIdrico d in new[] { d1, d2 }) { d.Tipo = "acqua fredda"; d.Origine = col.getLinkName(); d.Tipologia = "MS16"; }
            d1.Recapito = lav.getLinkName(); d2.Recapito = wc.getLinkName();
            Assert.True(Start.Run(c.getObject(csiConstants.TIPO_impianto_idrico, 1), "Verifica"));
            string docx = Report(c, "ImpiantoIdrico", "idrosan");
            Assert.Equal(new[] { "Relazione di calcolo dell'impianto idrico", "Pressione minima all'apparecchio: 5 m" }, Paragraphs(docx));
            string[][] rows = Rows(docx);
            Assert.Equal(4, rows.Length);
            Assert.Equal(new[] { "D2", "3", "0.3", "1.49" }, rows[3]);
        }

        [Fact]
        public void GasPlantCalculationReport()
        {
            // .gasflux: delivery C1 (20 mbar) -> T1 10 m DN20 -> J1 -> R1 -> D1 2 m DN20 -> user U1 19.081 kW (as PlantJobTests4):
            // "Verifica": dp = 0.31765 + 0.06353 = 0.38118 mbar < dpmax 2: OK, U1 at 19.61883 mbar
            csiComponent c = Start.GasPlant();
            c.handleCommand = Host;
            c.FileName = Temp("casa.gasflux");
            csiImpiantoGas imp = Start.Add(c, new csiImpiantoGas(c));
            imp.Gas = "Metano"; imp.dpmax = 2;
            imp.setVar("Modalita", "Modello");
            csiConsegnaGas c1 = Start.Add(c, new csiConsegnaGas(c));
            c1.Nome = "C1"; c1.H = 20; c1.setPoint(0, new point3D(0, 0, 0));
            csiPozzettoGas j1 = Start.Add(c, new csiPozzettoGas(c));
            j1.Nome = "J1"; j1.setPoint(0, new point3D(10, 0, 0));
            csiRaccordoGas r1 = Start.Add(c, new csiRaccordoGas(c));
            r1.Nome = "R1"; r1.setPoint(0, new point3D(10, 0, 0));
            csiUtenzaGas u1 = Start.Add(c, new csiUtenzaGas(c));
            u1.Nome = "U1"; u1.Qn = 19.081; u1.setPoint(0, new point3D(10, 2, 0));
            csiCondottaGas t1 = Start.Add(c, new csiCondottaGas(c));
            t1.Nome = "T1"; t1.Origine = c1.getLinkName(); t1.Recapito = j1.getLinkName(); t1.Tipologia = "G20"; t1.lunghezza_calc = 10;
            csiDiramazioneGas d1 = Start.Add(c, new csiDiramazioneGas(c));
            d1.Nome = "D1"; d1.Origine = r1.getLinkName(); d1.Recapito = u1.getLinkName(); d1.Tipologia = "G20"; d1.lunghezza_calc = 2;
            Assert.True(Start.Run(imp, "Verifica"));
            string docx = Report(c, "ImpiantoGas", "gasflux");
            Assert.Equal(new[] { "Relazione di calcolo dell'impianto gas", "Gas: Metano", "Verifica: OK" }, Paragraphs(docx));
            Assert.Equal(new[] { "U1", "19.08", "19.62" }, Rows(docx).Last());
        }

        [Fact]
        public void RainwaterPlantCalculationReport()
        {
            // .meteor: hp 72 mm/h, C = Cr = 1: downpipes of 100 and 50 m2 give 2 + 1 l/s into PZ1; K1 PZ1 -> PZ2 carries
            // 0.003 m3/s, DN50 at 1 % 70 % full: Qmax = 0.708 l/s (as PlantJobTests4); PZ2 takes 150 m2, 3 l/s
            csiComponent c = Component("casa.meteor");
            csiImpiantoScaricoAcqueMeteoriche imp = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            imp.hp = 72; imp.C = 1; imp.Cr = 1; imp.GradoRiempPluviali = "0.33"; imp.GradoRiempCollettori = "0.70";
            csiPozzettoFogna pz1 = Start.Add(c, new csiPozzettoFogna(c)), pz2 = Start.Add(c, new csiPozzettoFogna(c));
            pz1.Nome = "PZ1"; pz2.Nome = "PZ2";
            csiPluviale p1 = Start.Add(c, new csiPluviale(c)), p2 = Start.Add(c, new csiPluviale(c));
            p1.SupAccessoria = 100; p2.SupAccessoria = 50;
            foreach (csiPluviale p in new[] { p1, p2 }) p.Recapito = pz1.getLinkName();
            csiCollettoreScarico k1 = Start.Add(c, new csiCollettoreScarico(c));
            k1.Nome = "K1"; k1.Origine = pz1.getLinkName(); k1.Recapito = pz2.getLinkName();
            csiTipologia dn50 = Start.Add(c, new csiTipologia(c));
            dn50.Nome = "DN50"; dn50.setVar("Forma2D", "Circolare piena;0.05"); dn50.setVar("Parametri", "Kgs=80");
            k1.setVar("Tipologia", "DN50"); k1.pendenza_calc = 1;
            Assert.True(Start.Run(imp, "Verifica"));
            string docx = Report(c, "ImpiantoScaricoAcqueMeteoriche", "meteor");
            Assert.Equal(new[] { "Relazione di calcolo dell'impianto di scarico delle acque meteoriche", "Superficie totale: 150 m2",
                "Portata totale: 3 l/s", "Recapito: PozzettoFogna.PZ2" }, Paragraphs(docx));
            string[] k = Rows(docx).Last();
            Assert.Equal(new[] { "K1", "0.003" }, k.Take(2));
            Assert.Equal(0.708, double.Parse(k[2], System.Globalization.CultureInfo.InvariantCulture), 3);
        }

        [Fact]
        public void ThrustBlockCalculationReport()
        {
            // .blanc: end cap on a 300 mm pipe, block 2 x 2 m (as StructuralJobTests4): volume 1.8 m3, G = 22 x 1.8 = 39.6 kN,
            // passive thrust 0.5*18*(2^2-0.7^2)*2*3 = 189.54 kN, in the report of the first check (VER1)
            csiComponent c = Component("blocchi.blanc");
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiVerificaBloccoAncoraggio(c));
            c.createDataSet();
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.G1_fav = 1; k.G1_sfav = 1.3; k.TauBlk = 1.1; k.RibBlk = 1.15; k.QlimBlk = 1.4;
            csiVerificaBloccoAncoraggio b = Start.AddRegistered(c, new csiVerificaBloccoAncoraggio(c));
            b.TipoPosizione = "estremità"; b.diametro = 300; b.Pc = 10; b.Pt = 1;
            b.Lmax = 2; b.Lmin = 2; b.hs = 0.5; b.hi = 1; b.Ss = 0.5; b.Si = 0.5; b.H = 2;
            b.gamma_t = 18; b.phi = 30; b.coesione = 0; b.Kp = 3; b.fa = 0.5;
            b.ExecuteAction(null, 99, 0, 0, "H");
            Assert.Equal(new[] { "Relazione di calcolo del blocco di ancoraggio VER1", "Volume del blocco: 1.8 m3", "Peso del blocco: 39.6 kN",
                "Spinta passiva: 189.54 kN" }, Paragraphs(Report(c, "VerificaBloccoAncoraggio", "blanc")));
        }

        [Fact]
        public void WaterNetworkCalculationReport()
        {
            // .acq: intake P0 (H 100 m) -> T1 100 m PE110 (D 90 mm, Gauckler-Strickler Ks 90: r = 476.42 s2/m6 per m) -> P1 draws 2 l/s:
            // V = 0.002/(pi*0.09^2/4) = 0.314 m/s, DH = 476.42*0.002^2*100 = 0.191 m; the report includes the formula's text,
            // formulaResistenza2.docx copied to formulaResistenza.docx ({INCLUDE} in output/acq)
            csiComponent c = Start.New("examples/rete.acq");
            c.handleCommand = Host;
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "PE110";
            tip.setVar("Forma2D", "Circolare cava;0.11;10");
            tip.setVar("Parametri", "Kgs=90");
            c.addNewObject(tip);
            csiCalcoloReteAcquedotto opz = (csiCalcoloReteAcquedotto)c.getObject(3132, 0);
            opz.createDataRow();
            opz.setDefault();
            opz.Formula = "Gauckler-Strickler";
            c.addNewObject(opz);
            csiPozzettoAcquedotto.add(c, "P0", 0, 0, 90, "presa", 100, 0);
            csiPozzettoAcquedotto.add(c, "P1", 100, 0, 90, "erogazione", 0, 2);
            csiCondotta t1 = new csiCondotta(c);
            t1.createDataRow();
            t1.setDefault();
            t1.setVar("Tipologia", "PE110");
            t1.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(100, 0, 0) });
            t1.Nome = "T1";
            t1.setVar("Origine", "PozzettoAcquedotto.P0");
            t1.setVar("Recapito", "PozzettoAcquedotto.P1");
            c.addNewObject(t1);
            ((csiAcqNet)c).calculate(0);
            string docx = Report(c, "Acquedotto", "acq");
            Assert.Equal(new[] { "Relazione di calcolo della rete acquedotto", "Formula di resistenza: Gauckler-Strickler" }, Paragraphs(docx));
            Assert.Equal(new[] { "T1", "2", "0.31", "0.19" }, Rows(docx).Last());
            using (WordprocessingDocument d = WordprocessingDocument.Open(docx, false))
            using (MemoryStream m = new MemoryStream())
            {
                d.MainDocumentPart.AlternativeFormatImportParts.Single().GetStream().CopyTo(m);
                using (WordprocessingDocument f = WordprocessingDocument.Open(m, false))
                    Assert.Equal("Gauckler-Strickler", f.MainDocumentPart.Document.Body.InnerText);
            }
        }

        [Fact]
        public void TreatmentPlantCalculationReport()
        {
            // .depura (test mode only), as opened: plant type "fanghi attivi classico" (1st of the list: object.Template.1_1.docx),
            // no unit switched on yet; 1000 ab x 200 l/(ab d) x phi 0.8 / 24 = Qn 6.667 mc/h
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            c.handleCommand = Host;
            ((csiDepMod)c).calculate(0);
            Assert.Equal(new[] { "Relazione di calcolo dell'impianto di depurazione", "Tipo di impianto: fanghi attivi classico",
                "Carico idraulico: 6.67 mc/h" }, Paragraphs(Report(c, "ImpiantoDepurazione", "depura")));
        }
    }
}
