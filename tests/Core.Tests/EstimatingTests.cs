using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class EstimatingTests
    {
        [Fact]
        public void CondominiumThousandthsWithUnitAndRoomCoefficients()
        {
            // as csiCalcoloTabMil.calculate: addTabellaProprietà, addUnità, addVano, calc(), read unitaM millesimi
            // virtual area x unit coeff: U1 100*1.0*1.0 = 100, U2 100*0.5*1.2 = 60, total 160
            // U1 = 100/160*1000 = 625, U2 = 60/160*1000 = 375
            TabMil ms = new TabMil();
            ms.addTabellaProprietà("A", true, true);
            int u1 = ms.addUnità("U1", 1.0, "A", 0, "P1");
            int u2 = ms.addUnità("U2", 1.2, "A", 0, "P1");
            ms.addVano("V1", "Camera", "U1", u1, 1.0, 100, 0, 0, "", "P1");
            ms.addVano("V2", "Cantina", "U2", u2, 0.5, 100, 0, 0, "", "P1");
            ms.calc();
            Assert.Equal(625, ms.unitaM[0].millesimi, 6);
            Assert.Equal(375, ms.unitaM[1].millesimi, 6);
        }

        [Fact]
        public void ProfessionalFeeForOneService()
        {
            // as csiCalcCompensoDM17.recalc: Importo * calcP*100/100 * Q * G
            // V = 1,000,000: P = 0.03 + 10/V^0.4 = 0.03 + 10/251.19 = 0.069811
            // E.06 residential: G = 0.95; QbII01 for EDILIZIA: Q = 0.23
            // CP = 1e6 * 0.069811 * 0.95 * 0.23 = 15,253.6
            double V = 1000000;
            double fee = V * CompensiDM17.calcP(V)
                * CompensiDM17.getGradoComplessità("Edilizia residenziale privata e pubblica")
                * CompensiDM17.getPercentualeParziale("QbII01", "EDILIZIA");
            Assert.Equal(15253.6, fee, 0);
        }
    }
}
