using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class HydraulicsTests
    {
        [Fact]
        public void CircularPipeNormalDepthForGivenFlow()
        {
            // as csiVerIdrUniformePeloLiberoCirc: sezCirc(D, Gauckler-Strickler, K), h = gethu(Q, i)
            // hand: D=1 m half full -> A=pi/8=0.3927, P=pi/2, R=0.25, R^(2/3)=0.39685
            //       Q = A*Ks*R^(2/3)*sqrt(i) = 0.3927*70*0.39685*0.1 = 1.0909 m3/s  -> h = 0.5 m
            sezCirc sez = new sezCirc("C", 1.0, sezIdr.TipoFormulaPL.GS, 70);
            double h = sez.gethu(1.0909, 0.01);
            Assert.Equal(0.5, h, 2);
        }

        [Fact]
        public void PressurePipeHazenWilliamsHeadLoss()
        {
            // with formula "Hazen-Williams": J = 10.67 Q^1.852 / (C^1.852 D^4.87)
            // hand: D=0.2 m, C=130, Q=0.03 m3/s -> J = 0.00497 m/m
            sezCirc sez = new sezCirc("C", 0.2, sezIdr.TipoFormulaPR.HW, 130);
            Assert.Equal(0.00497, sez.getJ(0.03), 5);
        }

        [Fact]
        public void RainLawFittedFromAnnualMaxima()
        {
            // as csiLeggePioggia.calcola: Stazione.addAnno(...), Calculate(K1..K5), read Kt
            // two years h(d)=20*d^0.4 and 40*d^0.4 (d=1,3,6,12,24 h): mean 30*d^0.4, s=10*d^0.4, cv=1/3 for every d
            // Kp = 1.795*cv/(1-0.45*cv) = 0.59833/0.85 = 0.70392
            // Kt(T) = (1 - Kp*log10(ln(T/(T-1))))/(1+0.251*Kp):  T=2 -> 0.9451,  T=100 -> (1+0.70392*1.99782)/1.17668 = 2.0450
            // log(h*Kt) against log(d) has slope n = 0.4
            LegPio.Stazione st = new LegPio.Stazione("S", 100);
            double[] d = { 1, 3, 6, 12, 24 };
            for (int y = 1; y <= 2; y++)
            {
                double c = 20 * y;
                st.addAnno(2000 + y, c * System.Math.Pow(d[0], 0.4), c * System.Math.Pow(d[1], 0.4), c * System.Math.Pow(d[2], 0.4),
                    c * System.Math.Pow(d[3], 0.4), c * System.Math.Pow(d[4], 0.4), 0, 0, 0, 0);
            }
            st.Calculate(new double[] { 2, 5, 10, 50, 100 });
            Assert.Equal(0.9451, st.Kt[0], 3);
            Assert.Equal(2.0450, st.Kt[4], 3);
            Assert.Equal(0.4, st.coeff_n, 6);
        }
    }
}
