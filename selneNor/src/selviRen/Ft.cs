/*
 * Stores a function of time as a map from time to value, where times not stored read as 0.
 * Ietogramma fills it by stepping t from 0 to durata in steps of dt, with either a constant
 * intensity from LeggePioggia.getI or a Chicago-shaped profile built from lp.a and lp.n. Every
 * fill method clears the earlier values first.
 */
using System;
using System.Collections.Generic;

namespace selviRen
{
    /// <summary>
    /// Rappresenta la funzione nel tempo
    /// </summary>
    public class Ft
    {
        public Dictionary<double, double> F;
        public Ft()
        {
            F = new Dictionary<double, double>();
        }
        public void add(double t, double value)
        {
            // Dictionary.Add throws on a duplicate t.
            F.Add(t, value);
        }
        public double getF(double t)
        {
            double value = 0;
            // On a miss, TryGetValue leaves value at 0. The key must equal a stored time exactly.
            F.TryGetValue(t, out value);
            return value;
        }
    }
    public class Pluviogramma : Ft
    {
        public Pluviogramma()
        {

        }
    }
    /// <summary>
    /// Rappresenta la curva pluviografica nel tempo
    /// </summary>
    public class Ietogramma : Ft
    {
        public enum IetoType
        {
            rett,
            triang,
            chicago
        }

        /// <summary>
        /// t in minuti
        /// </summary>
        public Ietogramma()
        {

        }
        /// <summary>
        /// t in minuti
        /// lp h in mm
        /// </summary>
        /// <param name="durata"></param>
        /// <param name="dt"></param>
        /// <param name="lp"></param>
        /// <param name="distribuzione"></param>
        public Ietogramma(double durata, double dt, LeggePioggia lp, IetoType distribuzione)
        {
            // Any other enum value leaves F empty.
            if (distribuzione == IetoType.rett)
                makeIetoRett(durata, dt, lp);
            else if (distribuzione == IetoType.triang)
                makeIetoTriang(durata, dt, lp);
            else if (distribuzione == IetoType.chicago)
                makeIetoChicago(durata, dt, lp);
        }
        public void makeIetoRett(double durata, double dt, LeggePioggia lp)
        {
            double im = lp.getI(durata);  // mm/h
            makeIetoRett(durata, dt, im);
        }
        public void makeIetoRett(double durata, double dt, double im)
        {
            F.Clear();
            // t grows by repeated addition, so rounding decides whether the last point lands on
            // durata. With durata 60 and dt 10 it stores 0, 10 … 60.
            for (double t = 0; t <= durata; t += dt)
                add(t, im); // mm/h
        }
        public void makeIetoTriang(double durata, double dt, LeggePioggia lp)
        {
            F.Clear();
        }
        public void makeIetoChicago(double durata, double dt, LeggePioggia lp)
        {
            F.Clear();

            for (double t = 0; t <= durata; t += dt)
                add(t, makeIetoChicago(durata, lp.a, lp.n, t));

        }
        public double makeIetoChicago(double durata, double lp_a, double lp_n, double t)
        {
            // Snaps t to the midpoint of its unit step of t*60. For t 0.5: m1 30, m2 31, so t
            // becomes 30.5/60.
            int m1 = (int)Math.Truncate(t * 60);//minuti troncati

            int m2 = m1 + 1;
            t = (m1 + m2) / 2.0 / 60.0;

            // r places the peak at 40% of durata.
            double r = 0.40;
            double tpm = durata * r;
            double t1 = 0.97 * tpm;
            double t2 = 1.08 * tpm;

            // durata minore t = 0-40% di durata totale
            // durata maggiore t >40% di durata totale

            // verifica sui m1 / m2
            if (t >= durata) return 0;
            // Times close to the peak are pushed out to t1 or t2, which keeps the power base away
            // from zero. For durata 100 (tpm 40): t 39.5 becomes 38.8.
            if (t > t1 && t <= tpm) t = t1;
            else if (t >= tpm && t <= t2) t = t2;


            // durata minore valori
            double Itot = 0;
            // Before the peak the distance is scaled by r, after it by 1-r. For t 38.8 the base is
            // (40-38.8)/0.4 = 3.
            if (t <= tpm) Itot = lp_n * lp_a * Math.Pow((tpm - t) / r, lp_n - 1);
            else  Itot = lp_n * lp_a * Math.Pow((t - tpm) / (1 - r), lp_n - 1);
            return Itot;
        }
    }
    public class Idrogramma : Ft
    {
        public Idrogramma()
        {

        }
    }
}
