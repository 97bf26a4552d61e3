/*
 * Computes points and derived quantities of a clothoid with parameter A that ends at radius R, by
 * summing alternating power series in the angle tau. Results go into public fields (P, M, DR,
 * Sigma, Tk, Tl, Ic) rather than being returned, so callers read them after a calc call. calc(n)
 * takes tau from A and R through getTau and fills every field, while calc(tau, n, bInvertY) fills
 * only P, DR and Tk at a tau chosen by the caller. getX and getY evaluate the same coordinate
 * series cut to three terms, and getA_DR and calcAFromDR recover A from a given DR.
 */
using System;

namespace selbeZa
{
    public class Clotoide
    {
        /// <summary>
        /// Defaults of 100 and 60 are overwritten by both constructors.
        /// </summary>
        public double A = 100;
        public double R = 60;
        public double Tl;
        public double Tk;
        public double DR;
        public double Sigma;
        public double Ic;

        public point2D P = new point2D();
        public point2D M = new point2D();

        private double xo = 0;
        private double yo = 0;
        private double tauo = 0;
        private double xF = 0;
        private double yF = 0;
        private double tauF = 0;
        public Clotoide(double A, double R)
        {
            this.A = A;
            this.R = R;
        }
        public Clotoide(double A, double R, double xF, double yF, double tauF)
        {
            this.A = A;
            this.R = R;
            this.xF = xF;
            this.yF = yF;
            this.tauF = tauF;
        }
        public double getX(double tau)
        {
            // v. maffioli pag. 98
            double dbRet = 1.0;
            // Three terms of the x series, 1 - tau^2/10 + tau^4/216, the same as calc with n = 3:
            // j=2 gives tau^2/(5*2!) and j=3 gives tau^4/(9*4!).
            dbRet += -Math.Pow(tau, 2) / 10.0;
            dbRet += +Math.Pow(tau, 4) / 216.0;
            return A * Math.Sqrt(2.0 * tau) * dbRet;
        }
        public double getY(double tau)
        {
            // Three terms of the y series, tau/3 - tau^3/42 + tau^5/1320, from 1/(3*1!), 1/(7*3!)
            // and 1/(11*5!).
            double dbRet = 0.0;
            dbRet += tau / 3.0;
            dbRet += -Math.Pow(tau, 3) / 42.0;
            dbRet += +Math.Pow(tau, 5) / 1320.0;
            return A * Math.Sqrt(2.0 * tau) * dbRet;
        }
        public double getL()
        {
            // Arc length from A^2 = R*L; with A=100 and R=60 this is about 166.67.
            return Math.Pow(A, 2) / R;
        }
        public static double getA_DR(double R, double DR)
        {
            // Solves A^4 = 24 R^3 DR (1 + 3/14 DR/R) for A with a fourth root; R=60 and DR=1 give
            // 5184000*1.00357 ≈ 5202514, and the fourth root of that is about 47.8.
            return Math.Pow(24.0 * R * R * R * DR * (1.0 + 3.0 / 14.0 * DR / R), 0.25);
        }
        public double getTau()
        {
            // all'inizio della clotoide abbiamo tau=0 , alla fine della clotoide abbiamo tau=tauf
            double l = getL();
            // tau = L^2/(2A^2) reduces to A^2/(2R^2), the same value calcT returns; A=100 and R=60
            // give about 1.389.
            return Math.Pow(l, 2) / (2.0 * Math.Pow(A, 2));
        }
        public void calc(int n)
        {
            double tau = getTau();
            double k1 = 0.0;
            double k2 = 0.0;
            double num;
            double den;
            double dpJ;
            double den1;
            double den2;
            double pjm1;
            double pjm2;
            double fact2I;
            double fact2IM1;
            double den3;
            double den4;
            // n is the number of series terms. With n below 1 every sum stays 0, so P ends at the
            // origin and the ratios for Sigma, Tk, Tl and Ic give NaN.
            for (int J = 1; J <= n; J++)
            {
                // Math.Pow(-1, J+1) alternates the sign, starting at +1 for J=1.
                num = Math.Pow(-1, (J + 1));
                pjm1 = Math.Pow(tau, (2 * J - 2));
                pjm2 = Math.Pow(tau, (2 * J - 1));
                den3 = (4 * J - 3);
                fact2I = ExtMath.fact(2 * J - 2);
                den4 = (4 * J - 1);
                fact2IM1 = ExtMath.fact(2 * J - 1);
                // k1 collects tau^(2J-2)/((4J-3)*fact(2J-2)) and k2 collects
                // tau^(2J-1)/((4J-1)*fact(2J-1)); scaled by A*sqrt(2 tau) they become P.x and P.y.
                k1 += num * pjm1 / (den3 * fact2I);
                k2 += num * pjm2 / (den4 * fact2IM1);
            }
            //
            P.x = A * Math.Sqrt(2.0 * tau) * k1;
            P.y = A * Math.Sqrt(2.0 * tau) * k2;
            //
            k1 = 0.0;
            k2 = 0.0;
            for (int J = 1; J <= n; J++)
            {
                num = Math.Pow(-1, (J + 1));
                pjm1 = Math.Pow(tau, (2 * J - 2));
                pjm2 = Math.Pow(tau, (2 * J - 1));
                den = (4 * J - 3);
                den1 = ExtMath.fact(2 * J - 2);
                den2 = (4 * J - 1);
                dpJ = ExtMath.fact(2 * J);
                k1 += num * pjm1 / (den * den1);
                k2 += num * pjm2 / (den2 * dpJ);
            }
            // This k1 sums exactly the same terms as the P.x series, so M.x always equals P.x/2.
            M.x = A * Math.Sqrt(2.0 * tau) / 2.0 * k1;
            // The 1/tau term needs tau to be non-zero. This k2 divides by fact(2J) where the P.y
            // series divides by fact(2J-1).
            M.y = A * Math.Sqrt(2.0 * tau) / 2.0 * (1.0 / tau + k2);
            //
            k1 = 0.0;
            for (int j = 1; j <= n; j++)
            {
                num = Math.Pow(-1, (j + 1));
                pjm1 = 6.0 * Math.Pow(tau, (2.0 * j - 2.0));
                den = (4.0 * j - 1.0);
                dpJ = ExtMath.fact(2 * j);
                k1 += num * pjm1 / (den * dpJ);
            }
            // The first term of kDR is 6/(3*2!) = 1, so for small tau DR stays close to A^4/(24
            // R^3); A=100 and R=60 give 19.29 for that factor.
            DR = Math.Pow(A, 4) / (24.0 * Math.Pow(R, 3)) * k1;
            //
            k1 = 0.0;
            k2 = 0.0;
            for (int j = 1; j <= n; j++)
            {
                num = Math.Pow(-1, (j + 1));
                pjm1 = Math.Pow(tau, (2.0 * j - 1.0));
                den1 = (4 * j - 1);
                fact2I = ExtMath.fact(2 * j - 1);
                k1 = k1 + num * pjm1 / (den1 * fact2I);
                pjm2 = Math.Pow(tau, (2.0 * j - 2.0));
                den2 = (4.0 * j - 3);
                fact2IM1 = ExtMath.fact(2 * j - 2);
                k2 += num * pjm2 / (den2 * fact2IM1);
            }
            //
            Sigma = Math.Atan(k1 / k2);
            //
            k1 = 0.0;
            k2 = 0.0;
            for (int j = 1; j <= n; j++)
            {
                num = Math.Pow(-1, (j + 1));
                pjm1 = Math.Pow(tau, (2.0 * j - 1.0));
                den1 = (4 * j - 1);
                fact2I = ExtMath.fact(2 * j - 1);
                k1 += num * pjm1 / (den1 * fact2I);
                fact2IM1 = ExtMath.fact(2 * j);
                k2 += num * pjm1 / (fact2IM1);
            }
            // Ratio of the y series to the series tau^(2j-1)/fact(2j), scaled by half of A*sqrt(2
            // tau); calc(tau, n, bInvertY) uses the same formula.
            Tk = A * Math.Sqrt(2.0 * tau) / 2.0 * (k1 / k2);
            //
            k1 = 0.0;
            k2 = 0.0;
            double kk1 = 0.0;
            double kk2 = 0.0;
            for (int j = 1; j <= n; j++)
            {
                num = Math.Pow(-1, (j + 1));
                pjm1 = Math.Pow(tau, (2.0 * j - 2.0));
                den1 = (4 * j - 3);
                fact2I = ExtMath.fact(2 * j - 2);
                k1 += num * pjm1 / (den1 * fact2I);
                pjm2 = Math.Pow(tau, (2.0 * j - 1.0));
                den2 = (4.0 * j - 1);
                fact2IM1 = ExtMath.fact(2 * j - 1);
                k2 += num * pjm2 / (den2 * fact2IM1);
                kk1 += num * pjm1 / (fact2I);
                kk2 += num * pjm2 / (fact2IM1);
            }
            // k1 and k2 are the x and y series, and kk1 and kk2 use the same numerators without
            // the (4j-3) and (4j-1) factors, so Tl works out to P.x - P.y*kk1/kk2.
            Tl = A * Math.Sqrt(2.0 * tau) * (k1 - k2 * (kk1 / kk2));
            //
            k1 = 0.0;
            k2 = 0.0;
            kk1 = 0.0;
            kk2 = 0.0;
            for (int j = 1; j <= n; j++)
            {
                num = Math.Pow(-1, (j + 1));
                pjm2 = Math.Pow(tau, (2.0 * j - 1.0));
                den2 = (4.0 * j - 1);
                fact2IM1 = ExtMath.fact(2 * j - 1);
                k1 += num * pjm2 / (den2 * fact2IM1);
                pjm1 = Math.Pow(tau, (2.0 * j - 2.0));
                den1 = (4 * j - 3);
                fact2I = ExtMath.fact(2 * j - 2);
                k2 += num * pjm1 / (den1 * fact2I);
            }
            // kk1 copies the y series, so atan(kk1/k2) equals Sigma. When x is positive, y divided
            // by the sine of that angle equals sqrt(x^2+y^2), the straight distance from the start
            // to P.
            kk1 = k1;
            Ic = A * Math.Sqrt(2 * tau) * k1 / Math.Sin(Math.Atan(kk1 / k2));
        }
        //
        //
        public void calc(double tau, int n, bool bInvertY)
        {
            //
            double dbtau = tau;
            //
            double k1 = 0.0;
            double k2 = 0.0;
            double kDR = 0.0;
            double kTk = 0.0;
            double num;
            double pjm1;
            double den1;
            double pjm2;
            double den2;
            double fact2I;
            double fact2IM1;
            // Unlike calc(n), tau comes from the caller and only P, DR and Tk are written, so M,
            // Sigma, Tl and Ic keep their earlier values. One loop sums the x, y, DR and Tk series
            // together.
            for (int J = 1; J <= n; J++)
            {
                num = Math.Pow(-1, (J + 1));
                pjm1 = Math.Pow(dbtau, (2 * J - 2));
                pjm2 = Math.Pow(dbtau, (2 * J - 1));
                den1 = (4 * J - 3);
                fact2I = ExtMath.fact(2 * J - 2);
                den2 = (4 * J - 1);
                fact2IM1 = ExtMath.fact(2 * J - 1);
                k1 += num * pjm1 / (den1 * fact2I);
                k2 += num * pjm2 / (den2 * fact2IM1);
                kDR += num * 6.0 * pjm1 / ((4.0 * J - 1.0) * ExtMath.fact(2 * J));
                kTk += num * pjm2 / ExtMath.fact(2 * J);
            }
            //
            P.x = A * Math.Sqrt(2.0 * dbtau) * k1;
            P.y = A * Math.Sqrt(2.0 * dbtau) * k2;
            // Mirrors the point across the x axis by flipping only P.y; DR and Tk keep their sign.
            if (bInvertY)
                P.y *= -1;
            //
            DR = Math.Pow(A, 4) / (24.0 * Math.Pow(R, 3)) * kDR;
            //
            Tk = A * Math.Sqrt(2.0 * dbtau) / 2.0 * (k2 / kTk);
        }
        public double calcAFromDR(double dr)
        {
            // 0.21428571428571427 is 3/14, so this gives the same result as getA_DR but takes R
            // from the instance.
            return Math.Pow(24.0 * R * R * R * dr * (1d + 0.21428571428571427 * dr / R), 0.25);
        }
        public double calcT()
        {
            double dbRet;
            // Gives the same value as getTau: (A^2/R)^2/(2A^2) = A^2/(2R^2).
            dbRet = A * A / (2 * R * R);
            return dbRet;
        }
    }
}
