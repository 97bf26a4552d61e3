/*
 * Computes a basin's concentration time by several empirical formulas, a rain intensity from the
 * depth curve a·t^n, and a rational-method peak flow. The Tc results, in hours, fit the t of
 * calcIp, whose intensity fits the Ip of calcQBacino_razionale; no state is shared.
 */
using System;

namespace selbeZa
{
    public class libf_QPioggia
    {
        public static double calcTc_Giandotti(double Ab,double L,double H)   // Tc in ore
        {
             return (4.0 * Math.Pow(Ab, 0.5)+ 1.5 * L)/(0.8 * Math.Pow(H, 0.5)); 
        }

        public static double calcTc_Ventura(double Ab,double i)   // Tc in ore
        {
            return 0.127 * Math.Pow(Ab, 0.5)/ Math.Pow(i, 0.5);
        }

        public static double calcTc_Pasini(double Alfa,double Ab,double L, double i)   // Tc in ore
        {
            return Alfa * (Math.Pow(Ab, 0.333)* Math.Pow(L, 0.333) / Math.Pow(i, 0.5));
        }

        public static double calcTc_Kirpich(double Zmax,double Zo,double L, double Lm)   // Tc in ore
        {
            // The slope is the height drop over L scaled by 1000; L enters only here, while Lm is
            // the length in the formula.
            double i = (Zmax - Zo) / (L * 1000);
            return 0.0662 * (Math.Pow(Lm,0.77)/ Math.Pow(i, 0.385));
        }

        public static double calcTc_Kirpich( double i, double L, double Lm)   // Tc in ore
        {
            return 0.0662 * (Math.Pow(Lm, 0.77) / Math.Pow(i, 0.385));
        }

        public static double calcTc_Viparelli( double L, double V)   // Tc in ore
        {
            // 0.27783 is about 1/3.6, so L in km over V in m/s gives hours.
            return 0.2778333333333334 * (L / V);
        }

        public static double calcIp(double a,double n,double t)   // t in ore
        {
            // Depth H = a·t^n over duration t gives the mean intensity, e.g. a=30, n=0.5, t=4:
            // H=60, Ip=15.
            double H = a * Math.Pow(t, n);
            return H/t;
        }

        public static double calcQBacino_razionale(double Ab, double Phi,double Ip)    // Ip in ore
        {
            // The 1/3.6 factor turns mm/h times km² into m³/s.
            return Phi * Ip * Ab/3.6;
        }

    }
}
