using System;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class SectionsFeesAndStylesTests
    {
        [Fact]
        public void TSectionIdealAreaCountsBothSteels()
        {
            // T section 100 x 50, flange 10, web 20: gross area 20 * 40 + 10 * 100 = 1800;
            // Afc 2, Aft 10: ideal area 1800 + n * (2 + 10) (not n * (2 + 2))
            sezTCA s = new sezTCA("T1", 100, 50, 10, 20);
            s.Afc = 2; s.Aft = 10;
            Assert.Equal(1800 + sezStructCA.coeff_n * 12, s.GetAi(), 9);
        }

        [Fact]
        public void FeeCountsVerificationServicesAndFollowsANewCategory()
        {
            // fee calculator: a verification service (QdI01) adds its share Q * 100 to the fee percentage (not Q);
            // then the category changes to STRUTTURE (A): destination, work and its grade follow the new category
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCompensoDM17 f = Start.AddObjectOnce(c, new csiCalcCompensoDM17(c));
            f.Categoria = "EDILIZIA";
            f.Destinazione = CompensiDM17._Destinazioni[2];
            f.Opera = "Edilizia residenziale privata e pubblica";
            f.Importo = 1000000;
            f.setVar("QdI01", true);
            f.ExecuteAction(null, 99, 0, 0, "QdI01");
            double q = CompensiDM17.getPercentualeParziale("QdI01", "EDILIZIA");
            Assert.True(q > 0);
            Assert.Equal(q * 100, f.PercentualeCompenso, 9);

            f.Categoria = "STRUTTURE (A)";
            f.ExecuteAction(null, 99, 0, 0, "Categoria");
            Assert.Contains(f.Destinazione, CompensiDM17.getDestinazione("STRUTTURE (A)"));
            Assert.Contains(f.Opera, CompensiDM17.getOpera(f.Destinazione));
            Assert.Equal(CompensiDM17.getGradoComplessità(f.Opera), f.GradoComplessità, 9);
        }

        [Fact]
        public void StyleKeepsItsNameAndCopiesTheUserFill()
        {
            // a style added as "Mio stile" for the element Canale keeps its name (not "Canale");
            // a copy of it takes its plan user fill
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            csiStile s = csiStile.add(c, "Mio stile", "", "Canale");
            Assert.Equal("Mio stile", s.Nome);
            s.RiempimentoUtentePianta = "RETINO1";
            csiStile copy = new csiStile(c);
            copy.createDataRow();
            copy.copyFrom(s);
            Assert.Equal("RETINO1", copy.RiempimentoUtentePianta);
        }

        [Fact]
        public void LabourShareOfAnAnalysisWithoutCostsIsZero()
        {
            // a price analysis with no entries yet costs 0: its labour share is 0 (not NaN)
            csiComponent c = Start.Calculator(Start.Record);
            csiAnalisiPrezzo ap = Start.AddObjectOnce(c, new csiAnalisiPrezzo(c));
            ap.Articolo = "AP.0";
            Assert.Equal(0, ap.Costi, 9);
            Assert.Equal(0, ap.IncidenzaManodopera, 9);
        }
    }
}
