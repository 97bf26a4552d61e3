/*
 * Computes runoff from a basin at time t. funcA is a trapezoidal contributing area, and IUH is its
 * one-step slope divided by A. ietogrammaChicago gives rain intensity, and idrogrammaQ convolves
 * the two. The setters overwrite the shared public fields that every method reads.
 */
using System;

namespace selbeZa
{
    public class Bacini
    {
        public void setLeggePioggia(double a, double n)
        {
            lp_a = a;
            lp_n = n;
        }

        public void setArea(double A, double phi, double Tc)
        {
            this.A = A; this.phi = phi; To = Tc;
        }

        public void setDurata(double t, double dt)
        {
            theta = t; this.dt = dt;
        }

        public double funcA(double t)
        {
            // With the defaults, t=0.0667 gives 11000*0.5=5500.
            if (t <= To) return A * t / To;
            else if (t <= theta) return A;
            else
                return A - A * (t - theta) / To;
        }


        public double IUH(double t)
        {
            // This is a backward difference over dt, so on the rising limb it gives 1/To.
            double va =(funcA(t) - funcA(t - dt)) / dt;
            return va / A;
        }

        public double ietogrammaChicago(double t)
        {
            // This snaps t (hours) to mid-minute: t=0.25 gives p=15 and t=15.5/60.
            int p = (int)Math.Truncate(t * 60);
            int q = p + 1;
            t = ((double)(p + q)) / 2 / 60;
            double r = 0.4;
            double tp = theta * r;
            double tp_d = 0.97 * tp;
            double tp_a = 1.08 * tp;

            if (t >= theta) return 0;
            // Near tp=0.4*theta, t moves to 0.97 or 1.08 tp, because the power's exponent lp_n-1
            // is negative here.
            if (t > tp_d && t <= tp) t = tp_d;
            else if (t >= tp && t <= tp_a) t = tp_a;
            double v  = 0;
            if (t <= tp) v = lp_n * lp_a * Math.Pow((tp - t) / r, lp_n - 1);
            else v = lp_n * lp_a * Math.Pow((t - tp) / (1 - r), lp_n - 1);
            return v;


        }

        public double idrogrammaQ(double t)
        {
            // This sums k=floor(t/dt) terms, pairing rain at step kk-1 with IUH at step k-kk+1.
            int k = (int)Math.Truncate(t/dt);
            double Q = 0;
            for(int kk=1;kk<=k;kk++)
            {
                double tt = (kk - 1) * dt;


                // After theta, rain steps up to t-To are skipped.
                if (t > theta && tt <= t - To)
                {
                }
                else
                {
                    double iet = ietogrammaChicago((kk - 1) * dt);

                    double iuh = IUH((k - 1 - (kk - 1) + 1) * dt);
                    double inc = 0.00278 * iet * phi * A/10000 * iuh * dt;
                    Q = Q + inc;
                }
            }

            return Q;
        }
        public double To = 0.13333333333333333;     // = Tc (tempo di concentrazione)
        public double lp_a = 63.07;
        public double lp_n = 0.5;
        public double A = 11000;
        public double phi=0.7;
        public double theta = 1;
        public double dt = 1 / 60.0;
    }
}
