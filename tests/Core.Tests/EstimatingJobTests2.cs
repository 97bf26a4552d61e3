using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // second part: estimating, tenders and practice management, through the objects as the program joins them
    public class EstimatingJobTests2
    {
        [Fact]
        public void GenerateItemsFromProfileStretchesByCriterion()
        {
            // "Genera voci": application.xml marks TrattoProfilo computable for the sewer app; a criterion
            // TrattoProfilo -> F.01 with Qtà "Vscavo" gives one automatic item with one row per stretch: 30 + 20 = 50 m3.
            // A second run replaces the automatic item and keeps the one written in rete.fgn (50 m):
            // summary F.01 (50 + 50) x 80 = 8000
            csiComponent c = Start.Fgn("examples/rete.fgn");
            Assert.Contains("TrattoProfilo", c.checkElementiComputo());
            foreach (double v in new[] { 30.0, 20.0 })
            {
                csiTrattoProfilo t = Start.AddObjectOnce(c, new csiTrattoProfilo(c));
                t.Lunghezza = 10; t.Vscavo = v;
            }
            csiCriterioComputo.add(c, "TrattoProfilo", "F.01", "", "Vscavo", "");
            csiPannelloComputo p = Start.AddObjectOnce(c, new csiComputoReteFognatura(c));
            Start.Run(p, "Genera voci");
            Assert.Equal(2, c.getDataCount(c.getCsiTypeByName("RigoComputo")));
            Start.Run(p, "Genera voci");
            csiVoceComputo voce = (csiVoceComputo)c.getObjects(csiConst.ot_VoceComputo).Single(o => ((csiVoceComputo)o).Automatica);
            Assert.Equal(2, c.getDataCount(csiConst.ot_VoceComputo));
            Assert.Equal(50, voce.Quantita, 6);
            Assert.Equal(8000, p.Importo, 6);
        }

        [Fact]
        public void PriceListCsvImportAddsAndUpdatesAndExports()
        {
            // loadExternalData(.csv): a 5-field line Articolo;Categoria;Descrizione;UdM;Prezzo adds A.02 and
            // updates F.01 (80 -> 85); saveExternalData(.csv) writes Categoria;Tariffa;Articolo;Descrizione;UnMisura;Prezzo
            csiComponent c = Start.Fgn("examples/rete.fgn");
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)c.getObject(csiConst.ot_VoceElencoPrezzi, 1);
            string csv = Path.Combine(Start.Dir(c), "prezzi.csv");
            File.WriteAllLines(csv, new[] { "#elenco", "A.02;Scavi;Scavo a sezione;m3;12.5", "F.01;Tubazioni;Tubo PVC;m;85" });
            ep.loadExternalData(csv);
            Assert.Equal(2, c.getDataCount(csiConst.ot_VoceElencoPrezzi));
            Assert.Equal(85, ep.Prezzo, 6);
            csiVoceElencoPrezzi a = (csiVoceElencoPrezzi)c.getObject(csiConst.ot_VoceElencoPrezzi, "Articolo", "A.02");
            Assert.Equal(12.5, a.Prezzo, 6);
            Assert.Equal("Scavi", a.Categoria);
            string back = Path.Combine(Start.Dir(c), "back.csv");
            ep.saveExternalData(back, "");
            Assert.Contains(";;A.02;Scavo a sezione;m3;12.5", File.ReadAllLines(back).Single(l => l.Contains("A.02")));
        }

        [Fact]
        public void PriceAnalysisFromElementaryPrices()
        {
            // elementary prices from an ArchivioPrezziElementari XML; analysis with 10 h labour at 30 and 7 units at 100:
            // costs 1000, overheads 15 % = 150, profit 10 % on 1150 = 115 -> price 1265; labour share 300/1000 = 30 %
            csiComponent c = Start.Calculator(Start.Record);
            csiPrezzoElementare pe = Start.AddObjectOnce(c, new csiPrezzoElementare(c, 0));
            pe.Articolo = "X.00"; pe.Descrizione = "prima";
            string xml = Path.Combine(Path.GetTempPath(), "pe-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(xml, "<ArchivioPrezziElementari>" +
                "<PrezzoElementare Articolo=\"M.01\" Categoria=\"Manodopera\" Descrizione=\"Operaio\" Udm=\"ora\" Prezzo=\"30\" />" +
                "<PrezzoElementare Articolo=\"X.01\" Categoria=\"Materiali\" Descrizione=\"Cemento\" Udm=\"q\" Prezzo=\"100\" />" +
                "</ArchivioPrezziElementari>");
            Assert.True(pe.loadExternalData(xml));
            Assert.Equal(3, c.getDataCount(131));
            csiAnalisiPrezzo ap = Start.AddObjectOnce(c, new csiAnalisiPrezzo(c));
            ap.Articolo = "AP.1"; ap.SpeseGenerali = 15; ap.Utile = 10;
            foreach (var r in new[] { Tuple.Create("Operaio", 10.0), Tuple.Create("Cemento", 7.0) })
            {
                csiVoceAnalisiPrezzo v = Start.AddObjectOnce(c, new csiVoceAnalisiPrezzo(c));
                v.Articolo = "AP.1";
                v.PrezzoElementare = (csiPrezzoElementare)c.getObject(131, "Descrizione", r.Item1);
                v.Quantità = r.Item2;
                Assert.Equal(r.Item2 * v.PrezzoElementare.Prezzo, v.Importo, 6);   // as the list shows it
                Assert.Equal(v.PrezzoElementare.Categoria, v.Categoria);
            }
            Assert.Equal(1000, ap.Costi, 6);
            Assert.Equal(1265, ap.Prezzo, 6);
            Assert.Equal(30, ap.IncidenzaManodopera, 6);
        }
    }
}
