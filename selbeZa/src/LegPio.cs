/*
 * Rainfall laws that give intensity as a function of duration, plus a fitter that derives law
 * coefficients for one station. All law settings live in static fields shared by the whole
 * process. A setLeggePioggia overload picks the law type in tLP and fills the coefficients, and
 * setPuppini and setFantoli switch on optional corrections. getI, getCoeffA and getCoeffN then
 * read all of these fields for a duration t, so every setter call changes what every later caller
 * gets. Stazione works on its own: years go in through addAnno, then Calculate or Calculate_min
 * fits coeff_a per return period and a common coeff_n from the yearly maxima.
 */
using System;
using System.Collections.Generic;
using selbeZa;

namespace selbeZa
{
    public class LegPio
    {
        /// <summary>
        /// The law type picks the formula in getI: monomia1 and monomia2 use a*t^(n-1), treParams
        /// uses a/(b+t)^m, and vapi branches again on tV.
        /// </summary>
        public enum tLegPio { monomia1, monomia2, treParams, vapi }
        /// <summary>
        /// Members are in the same order as _ListofCompartimenti, which getTipoVAPI relies on when
        /// it casts a list position straight to this enum.
        /// </summary>
        public enum tVAPI { to_mi_ge, bz_ve, bo_an_pi, rm_pe, napoli, bari, basilicata, catanzaro, palermo, cagliari }

        public static tLegPio tLP = tLegPio.monomia1;
        public static double a = 62.0;
        public static double n = 0.65;
        /// <summary>
        /// to is the duration where one segment ends and the next begins, and 0 means a single
        /// segment; when t1 is also nonzero, getCoeffA and getCoeffN add a third segment below t1.
        /// </summary>
        public static double to = 0.0;
        /// <summary>
        /// a1 and n1 apply above to; a2 and n2 apply between t1 and to, but only while the
        /// three-segment case is active.
        /// </summary>
        public static double a1 = 0.1;
        public static double n1 = 0.55;
        public static double a2 = 0.55;
        public static double n2 = 0.55;
        public static double t1 = 0.0;
        /// <summary>
        /// Parameters of the Napoli formula in getI; only the vapi overload of setLeggePioggia
        /// fills them.
        /// </summary>
        public static double Io, dc, C, D, z; //napoli
        public static double b = 0.1; //treParams
        public static double m = 0.4; //treParams		
        public static tVAPI tV = tVAPI.napoli;
        /// <summary>
        /// A value of 0 turns off the area correction in getCoeffA and getCoeffN.
        /// </summary>
        public static double AreaPuppini = 0.0;
        /// <summary>
        /// When true, getCoeffN multiplies n by 4/3 for every law except vapi.
        /// </summary>
        public static bool bFantoli = false;

        /// <summary>
        /// Fits a rainfall law for one station from yearly maximum depths; each Calculate call
        /// overwrites the public result arrays of its own family, hourly or minute.
        /// </summary>
        public class Stazione
        {
            /// <summary>
            /// One year of maxima: h holds the 1, 3, 6, 12 and 24 hour values and h_min the 15, 30,
            /// 45 and 60 minute values, in the order addAnno fills them.
            /// </summary>
            private class DatiAnno
            {
                public int anno;
                public double[] h = new double[5];
                public double[] h_min = new double[4];
            };
            private string Nome;
            private double z;
            private double T;
            /// <summary>
            /// Mean over the years for each hourly duration; s holds the population standard
            /// deviation and cv the ratio s/h, all indexed like DatiAnno.h.
            /// </summary>
            public double[] h = new double[5];
            public double[] s = new double[5];
            public double[] cv = new double[5];
            private double cvm;
            private double Kp;
            /// <summary>
            /// One entry per return period passed to Calculate, so T may hold at most 10 values.
            /// </summary>
            public double[] Kt = new double[10];
            public double[] coeff_a = new double[10];
            /// <summary>
            /// Slope of the log-log fit; it is the same for every return period because Kt only
            /// shifts all logarithms by the same amount.
            /// </summary>
            public double coeff_n;
            /// <summary>
            /// Minute-duration counterparts of the fields above, filled only by Calculate_min.
            /// </summary>
            public double[] h_min = new double[4];
            public double[] s_min = new double[4];
            public double[] cv_min = new double[4];
            private double cvm_min;
            private double Kp_min;
            public double[] Kt_min = new double[10];
            public double[] coeff_a_min = new double[10];
            public double coeff_n_min;
            /// <summary>
            /// Years in insertion order; a year added twice is kept and averaged as two separate
            /// samples.
            /// </summary>
            List<DatiAnno> Anni;

            public Stazione(string Nome, double z)
            {
                this.Nome = Nome;
                this.z = z;
                Anni = new List<DatiAnno>();
            }

            /// <summary>
            /// Arguments go to indices in the order given: h1 to h24 into h[0..4], h15m to h60m
            /// into h_min[0..3]; both sets are stored even if only one Calculate is used later.
            /// </summary>
            public void addAnno(int anno, double h1, double h3, double h6, double h12, double h24, double h15m, double h30m, double h45m, double h60m)
            {
                DatiAnno d = new DatiAnno();
                d.anno = anno;
                d.h[0] = h1;
                d.h[1] = h3;
                d.h[2] = h6;
                d.h[3] = h12;
                d.h[4] = h24;
                d.h_min[0] = h15m;
                d.h_min[1] = h30m;
                d.h_min[2] = h45m;
                d.h_min[3] = h60m;

                Anni.Add(d);
            }

            /// <summary>
            /// Over the five hourly durations it computes the mean depth, the population standard
            /// deviation, cv, their average cvm, the factor Kp and one Kt per return period, then
            /// runs one regression per return period. With no years added the means are 0/0, which
            /// is NaN, so the zero check further down does not fire.
            /// </summary>
            public void Calculate(double[] T)
            {
                int numDurate = 5;
                int numAnni = Anni.Count;
                int N = T.Length;
                //Curva di crescita
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) h[iDurata - 1] = 0; //le sommatorie partono da 1
                for (int iAnno = 1; iAnno <= numAnni; iAnno++)
                {
                    for (int iDurata = 1; iDurata <= numDurate; iDurata++)
                    {
                        h[iDurata - 1] = h[iDurata - 1] + Anni[iAnno - 1].h[iDurata - 1]; //h[i] sarà la media delle misure a disposizione, al variare della durata di pioggia
                    }
                }
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) h[iDurata - 1] = h[iDurata - 1] / numAnni; //si sommano i termini e li si divide per il numero di termini (media)
                //Altri parametri
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) s[iDurata - 1] = 0;
                for (int iDurata = 1; iDurata <= numDurate; iDurata++)
                {
                    for (int iAnno = 1; iAnno <= numAnni; iAnno++)
                    {
                        s[iDurata - 1] = s[iDurata - 1] + Math.Pow(Anni[iAnno - 1].h[iDurata - 1] - h[iDurata - 1], 2);
                    }
                }
                // Dividing by numAnni, not numAnni - 1, gives the population form: for maxima 10
                // and 20 the mean is 15 and s is 5.
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) s[iDurata - 1] = Math.Sqrt(s[iDurata - 1] / numAnni);
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) cv[iDurata - 1] = 0;
                // A zero mean makes this entry NaN or infinity, but the check further down throws
                // before any regression uses it.
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) cv[iDurata - 1] = s[iDurata - 1] / h[iDurata - 1];
                cvm = 0;
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) cvm += cv[iDurata - 1];
                cvm = cvm / numDurate;
                // Kp depends only on the mean cv across durations; for example, cvm = 0.3 gives Kp
                // = 0.5385 / 0.865 ≈ 0.6225.
                Kp = 1.795 * cvm / (1.0 - 0.45 * cvm);
                // T equal to 1 is special-cased to Kt = 1; any other T must exceed 1 for
                // ln(T/(T-1)) to be positive and its log10 defined. With Kp ≈ 0.6225 and T = 10:
                // ln(10/9) ≈ 0.1054, its log10 ≈ -0.9773, so Kt ≈ (1 + 0.6084) / 1.1563 ≈ 1.391.
                for (int iT = 1; iT <= N; iT++)
                    if (T[iT - 1] == 1)
                        Kt[iT - 1] = 1;
                    else
                        Kt[iT - 1] = (1.0 - Kp * Math.Log10(Math.Log(T[iT - 1] / (T[iT - 1] - 1.0)))) / (1.0 + 0.251 * Kp);
                // This check must come before the regression, which takes Log10 of h*Kt; a zero
                // mean would give negative infinity there.
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) if (h[iDurata - 1] == 0) throw new Exception("Valore di h[i] nullo");
                // Each return period gets its own intercept. coeff_n is rewritten on each pass
                // with the same slope, so the last value stands for all of them.
                for (int iT = 1; iT <= N; iT++)
                {
                    double[] a = RegressioneLineare(h, Kt[iT - 1], numDurate);
                    coeff_a[iT - 1] = a[0];
                    coeff_n = a[1];
                }
            }

            /// <summary>
            /// Same procedure as Calculate over the four minute durations, writing only the _min
            /// fields. It fits against durations 0.25, 0.5, 0.75 and 1, which are 15 to 60 minutes
            /// as fractions of an hour.
            /// </summary>
            public void Calculate_min(double[] T)
            {
                int numDurate = 4;
                int numAnni = Anni.Count;
                int N = T.Length;
                //Curva di crescita
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) h_min[iDurata - 1] = 0; //le sommatorie partono da 1
                for (int iAnno = 1; iAnno <= numAnni; iAnno++)
                {
                    for (int iDurata = 1; iDurata <= numDurate; iDurata++)
                    {
                        h_min[iDurata - 1] = h_min[iDurata - 1] + Anni[iAnno - 1].h_min[iDurata - 1]; //h_min[i] sarà la media delle misure a disposizione, al variare della durata di pioggia
                    }
                }
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) h_min[iDurata - 1] = h_min[iDurata - 1] / numAnni; //si sommano i termini e li si divide per il numero di termini (media)
                //Altri parametri
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) s_min[iDurata - 1] = 0;
                for (int iDurata = 1; iDurata <= numDurate; iDurata++)
                {
                    for (int iAnno = 1; iAnno <= numAnni; iAnno++)
                    {
                        s_min[iDurata - 1] = s_min[iDurata - 1] + Math.Pow(Anni[iAnno - 1].h_min[iDurata - 1] - h_min[iDurata - 1], 2);
                    }
                }
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) s_min[iDurata - 1] = Math.Sqrt(s_min[iDurata - 1] / numAnni);
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) cv_min[iDurata - 1] = 0;
                // The guard leaves cv at 0 for a zero mean instead of NaN, and the zero check
                // further down still throws.
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) if (h_min[iDurata - 1] != 0) cv_min[iDurata - 1] = s_min[iDurata - 1] / h_min[iDurata - 1];
                cvm_min = 0;
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) cvm_min += cv_min[iDurata - 1];
                cvm_min = cvm_min / numDurate;
                Kp_min = 1.795 * cvm_min / (1.0 - 0.45 * cvm_min);
                for (int iT = 1; iT <= N; iT++)
                    if (T[iT - 1] == 1)
                        Kt_min[iT - 1] = 1;
                    else
                        Kt_min[iT - 1] = (1.0 - Kp_min * Math.Log10(Math.Log(T[iT - 1] / (T[iT - 1] - 1.0)))) / (1.0 + 0.251 * Kp_min);
                for (int iDurata = 1; iDurata <= numDurate; iDurata++) if (h_min[iDurata - 1] == 0) throw new Exception("Valore di h_min[i] nullo");
                for (int iT = 1; iT <= N; iT++)
                {
                    double[] a = RegressioneLineare_min(h_min, Kt_min[iT - 1], numDurate);
                    coeff_a_min[iT - 1] = a[0];
                    coeff_n_min = a[1];
                }
            }

            /// <summary>
            /// Least-squares fit of log10(h*K) against log10 of the durations 1, 3, 6, 12 and 24,
            /// so that h*K ≈ a*t^n, with a = 10^intercept and n = slope. Here sx sums the y values
            /// and sy the x values. If h*K were exactly 20*t^0.5, every point would lie on y =
            /// 1.301 + 0.5x, and the fit would return a = 20 and n = 0.5. numDurate must not exceed
            /// the five entries of x.
            /// </summary>
            private double[] RegressioneLineare(double[] h, double Kcrescita, int numDurate)
            {
                double[] a = new double[2];
                double[] y = new double[numDurate];
                double[] x = new double[] { Math.Log10(1), Math.Log10(3), Math.Log10(6), Math.Log10(12), Math.Log10(24) };
                double sx = 0, sy = 0, sxy = 0, sx2 = 0, sy2 = 0, a0 = 0, a1 = 0, r = 0;
                for (int i = 1; i <= numDurate; i++) y[i - 1] = Math.Log10(h[i - 1] * Kcrescita);
                for (int i = 1; i <= numDurate; i++)
                {
                    sx = sx + y[i - 1];
                    sy = sy + x[i - 1];
                    sxy = sxy + x[i - 1] * y[i - 1];
                    sx2 = sx2 + x[i - 1] * x[i - 1];
                }
                // The slope is (N·Σxy − Σx·Σy) / (N·Σx² − (Σx)²), with sy standing for Σx and sx
                // for Σy; the intercept follows as (Σy − slope·Σx)/N.
                a1 = (numDurate * sxy - sy * sx) / (numDurate * sx2 - Math.Pow(sy, 2));
                a0 = (sx - a1 * sy) / numDurate;
                r = (numDurate * sxy - sy * sx) / Math.Sqrt((numDurate * sx2 - Math.Pow(sy, 2)) * (numDurate * sy2 - Math.Pow(sx, 2)));

                a[0] = Math.Pow(10, a0); //a = 10^a0
                a[1] = a1; //n = a1

                return a;
            }

            /// <summary>
            /// Same fit against the four sub-hour durations 0.25 to 1; numDurate must be at most
            /// four.
            /// </summary>
            private double[] RegressioneLineare_min(double[] h, double Kcrescita, int numDurate)
            {
                double[] a = new double[2];
                double[] y = new double[numDurate];
                double[] x = new double[] { Math.Log10(0.25), Math.Log10(0.5), Math.Log10(0.75), Math.Log10(1) };
                double sx = 0, sy = 0, sxy = 0, sx2 = 0, sy2 = 0, a0 = 0, a1 = 0, r = 0;
                for (int i = 1; i <= numDurate; i++) y[i - 1] = Math.Log10(h[i - 1] * Kcrescita);
                for (int i = 1; i <= numDurate; i++)
                {
                    sx = sx + y[i - 1];
                    sy = sy + x[i - 1];
                    sxy = sxy + x[i - 1] * y[i - 1];
                    sx2 = sx2 + x[i - 1] * x[i - 1];
                }
                a1 = (numDurate * sxy - sy * sx) / (numDurate * sx2 - Math.Pow(sy, 2));
                a0 = (sx - a1 * sy) / numDurate;
                r = (numDurate * sxy - sy * sx) / Math.Sqrt((numDurate * sx2 - Math.Pow(sy, 2)) * (numDurate * sy2 - Math.Pow(sx, 2)));

                a[0] = Math.Pow(10, a0); //a = 10^a0
                a[1] = a1; //n = a1

                return a;
            }

        };
        /// <summary>
        /// Chiamata legge monomia ad un tratto
        /// </summary>
        /// <param name="lp">Tipo Legge di pioggia (es tLegPio.monomia1)</param>
        /// <param name="a">coeff_a</param>
        /// <param name="n">coeff_n</param>
        public static void setLeggePioggia(tLegPio lp, double a, double n)
        {
            // Setting to and t1 to 0 sends getCoeffA and getCoeffN down the single-segment branch,
            // so any earlier a1, a2, n1 or n2 values stay but are not read.
            LegPio.tLP = lp;
            LegPio.a = a;
            LegPio.n = n;
            LegPio.to = 0.0;
            LegPio.t1 = 0.0;
        }
        /// <summary>
        /// Chiamata legge monomia a due tratti
        /// </summary>
        /// <param name="lp">Tipo legge (es tLegPio.monomia2)</param>
        /// <param name="a">a primo tratto</param>
        /// <param name="n">n primo tratto</param>
        /// <param name="to">tempo suddivisione dei due tratti</param>
        /// <param name="a1">a secondo tratto</param>
        /// <param name="n1">n secondo tratto</param>
        public static void setLeggePioggia(tLegPio lp, double a, double n, int to, double a1, double n1)
        {
            // Clearing t1 leaves only the two-segment branch: a and n up to to, a1 and n1 beyond
            // it. The to argument is an int, so this overload cannot pass a fractional split
            // duration.
            LegPio.tLP = lp;
            LegPio.a = a;
            LegPio.n = n;
            LegPio.to = to;
            LegPio.t1 = 0.0;
            LegPio.a1 = a1;
            LegPio.n1 = n1;
        }
        /// <summary>
        /// Chiamata legge a tre parametri
        /// </summary>
        /// <param name="lp">Tipo legge (es tLegPio.treParams)</param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="m"></param>
        public static void setLeggePioggia(tLegPio lp, double a, double b, double m)
        {
            // to and t1 are left unchanged. getI reads only a, b and m for treParams, but
            // getCoeffA and getCoeffN still apply any split set earlier.
            LegPio.tLP = lp;
            LegPio.a = a;
            LegPio.b = b;
            LegPio.m = m;
        }
        /// <summary>
        /// Chiamata ufficiale Vapi
        /// </summary>
        /// <param name="lp">Tipo legge (es tLegPio.vapi)</param>
        /// <param name="v">Tipo VAPI (es tVAPI.napoli)</param>
        /// <param name="parameters">Stringa determinata da getParametriVAPI</param>
        public static void setLeggePioggia(tLegPio lp, tVAPI v, string parameters)
        {
            LegPio.tLP = lp;
            LegPio.tV = v;
            string[] p = parameters.Split(';');
            if (Object.Equals(p, null)) return;
            LegPio.to = 0.0;
            LegPio.t1 = 0.0;
            switch (v)
            {
                case tVAPI.to_mi_ge:
                case tVAPI.bz_ve:
                case tVAPI.rm_pe:
                case tVAPI.bari:
                case tVAPI.basilicata:
                case tVAPI.catanzaro:
                    // A count other than the one named in _ListofParamsCompartimenti returns
                    // early: the type is already switched and to and t1 are reset, but the
                    // previous coefficients stay in place.
                    if (p.Length != 2) return;
                    // Depth coefficients are divided by 1000, so the default '35;0.45' yields a =
                    // 0.035 and n = 0.45.
                    LegPio.a = Convert.ToDouble(p[0]) / 1000.0;
                    LegPio.n = Convert.ToDouble(p[1]);
                    break;
                case tVAPI.bo_an_pi:
                    if (p.Length != 3) return;
                    double p1 = Convert.ToDouble(p[0]) / 1000.0;
                    double p2 = Convert.ToDouble(p[1]) / 1000.0;
                    double p3 = Convert.ToDouble(p[2]);
                    LegPio.a = p1;
                    // n is ln(hg/(h1·r)) / ln 24. With the defaults 40;120;0.89: p1 = 0.04, p2 =
                    // 0.12, so n = ln(0.12/0.04/0.89)/ln 24 ≈ 1.215/3.178 ≈ 0.382, and a = 0.04.
                    LegPio.n = (Math.Log(p2) - Math.Log(p1) - Math.Log(p3)) / Math.Log(24.0);
                    break;
                case tVAPI.napoli:
                    if (p.Length != 5) return;
                    // Only the Napoli fields change; getI does not read a or n for this region.
                    Io = Convert.ToDouble(p[0]) /1000.0; //rainfallLaw_Io
                    dc = Convert.ToDouble(p[1]);
                    C = Convert.ToDouble(p[2]);
                    D = Convert.ToDouble(p[3]);
                    z = Convert.ToDouble(p[4]);
                    break;
                case tVAPI.palermo:
                    if (p.Length != 6) return;
                    double a1 = Convert.ToDouble(p[0]) / 1000.0;
                    double n1 = Convert.ToDouble(p[1]);
                    double a2 = Convert.ToDouble(p[2]) / 1000.0;
                    double n2 = Convert.ToDouble(p[3]);
                    double a3 = Convert.ToDouble(p[4]) / 1000.0;
                    double n3 = Convert.ToDouble(p[5]);
                    // The third pair becomes the base a and n, and to = 1 with t1 = 0.5 turns on
                    // the three-segment branch. With the defaults, t ≤ 0.5 uses 0.030 and 0.4, 0.5
                    // < t ≤ 1 uses 0.0416 and 0.386, and t > 1 uses 0.050 and 0.35.
                    LegPio.a = a3;
                    LegPio.n = n3;
                    LegPio.to = 1.0;
                    LegPio.t1 = 0.5;
                    LegPio.a1 = a1;
                    LegPio.n1 = n1;
                    LegPio.a2 = a2;
                    LegPio.n2 = n2;
                    break;
                case tVAPI.cagliari:
                    if (p.Length != 4) return;
                    LegPio.a = Convert.ToDouble(p[0]) / 1000.0;
                    LegPio.n = Convert.ToDouble(p[1]);
                    LegPio.a1 = Convert.ToDouble(p[2]) / 1000.0;
                    LegPio.n1 = Convert.ToDouble(p[3]);
                    // to = 1 with t1 still 0 selects the two-segment branch: a and n up to t = 1,
                    // a1 and n1 beyond it.
                    LegPio.to = 1.0;
                    break;
            }
        }

        /// <summary>
        /// Labels follow the index order of Stazione.h; the minute list below follows h_min.
        /// </summary>
        public static string[] _ListofDurata = new string[] {
            "1h",
            "3h",
            "6h",
            "12h",
            "24h"
        };
        public static string[] _ListofDurata_min = new string[] {
            "15m",
            "30m",
            "45m",
            "60m",
        };
        public static string[] _ListofTipoLeggePioggia = new string[] {
            "monomia ad un tratto",
            "monomia a due tratti"
        };
        /// <summary>
        /// Entries follow the order of tLegPio.
        /// </summary>
        public static string[] _ListofTipoLeggePioggiaPlus = new string[] {
            "monomia ad un tratto",
            "monomia a due tratti",
            "a tre parametri",
            "vapi"
        };

        public static string[] _ListofCompartimenti = new string[] {
            "Torino, Milano, Genova",//0
            "Bolzano, Venezia",//1
            "Bologna, Ancona, Pisa",//2
            "Roma, Pescara",//3
            "Napoli",//4
            "Bari",//5
            "Basilicata",//6
            "Catanzaro",//7
            "Palermo",//8
            "Cagliari"//9
        };

        /// <summary>
        /// Each entry names, in order, the values the vapi overload of setLeggePioggia expects, and
        /// its count matches the length check there: 2, 3, 5, 6 or 4.
        /// </summary>
        public static string[] _ListofParamsCompartimenti = new string[] {
            "a;n",//0 Torino, Milano, Genova a,n
            "a;n",//1 Bolzano, Venezia a,n
            "h1;hg;r",//2 Bologna, Ancona, Pisa h1,hg,r
            "a;n",//3 Roma, Pescara a,n
            "Io;dc;C;D;Z",//4 Napoli Io,dc,C,D,Z
            "a;n",//5 Bari a,n
            "a;n",//6 Basilicata a,n
            "a;n",//7 Catanzaro a,n
            "a1;n1;a2;n2;a3;n3",//8 Palermo a1,n1,a2,n2,a3,n3
            "a1;n1;a2;n2"//9 Cagliari a1,n1,a2,n2
        };
        /// <summary>
        /// Default strings in the same positions; they hold raw values, which setLeggePioggia
        /// divides by 1000 where it reads a depth coefficient.
        /// </summary>
        public static string[] _ListofValuesCompartimenti = new string[] {
            "35;0.45",//0 Torino, Milano, Genova a,n
            "60;0.61",//1 Bolzano, Venezia a,n
            "40;120;0.89",//2 Bologna, Ancona, Pisa h1,hg,r
            "60;0.5",//3 Roma, Pescara a,n
            "77;0.3661;0.7995;0.00008608;50",//4 Napoli Io,dc,C,D,Z
            "25;0.225",//5 Bari a,n
            "25;0.4",//6 Basilicata a,n
            "0.27;0.207",//7 Catanzaro a,n
            "50;0.35;41.6;0.386;30;0.4",//8 Palermo a1,n1,a2,n2,a3,n3
            "33.07981;0.365304;33.07981;0.33508"//9 Cagliari a1,n1,a2,n2
        };

        /// <summary>
        /// In base al compartimento preso in esame ritorna la stringa contenente i nomi dei 
        /// parametri di input dalle quali si ricavano le leggi di pioggia
        /// </summary>
        /// <param name="compartimento"></param>
        public static string getParametriVAPI(string compartimento)
        {
            string res = "sconosciuti";
            // The lookup result is treated as one-based: 1 selects entry 0, and 0 or below keeps
            // "sconosciuti".
            int index = compartimento.indexOf(_ListofCompartimenti);
            if (index > 0) res = _ListofParamsCompartimenti[index - 1];
            return res;
        }
        /// <summary>
        /// In base al compartimento preso in esame ritorna la stringa contenente i valori di default dei 
        /// parametri di input dalle quali si ricavano le leggi di pioggia
        /// </summary>
        /// <param name="compartimento"></param>
        public static string getVAPIDefaultValues(string compartimento)
        {
            string res = "";
            // Same one-based lookup as getParametriVAPI; with no match the result is an empty
            // string.
            int index = compartimento.indexOf(_ListofCompartimenti);
            if (index > 0) res = _ListofValuesCompartimenti[index - 1];
            return res;
        }
        /// <summary>
        /// In base al compartimento preso in esame ritorna il tipo di legge di pioggia
        /// </summary>
        /// <param name="compartimento"></param>
        public static tVAPI getTipoVAPI(string compartimento)
        {
            // Subtracting one turns the one-based lookup into the enum value, so 5 gives 4, which
            // is napoli. A non-match gives -1, which names no tVAPI member, so getI would then
            // return 0 for a vapi law.
            int i = compartimento.indexOf(_ListofCompartimenti) - 1;
            return (tVAPI)i;
        }
        /// <summary>
        /// Chiamata per abbattimenti con puppini
        /// </summary>
        /// <param name="Area">Area fosso in mq</param>
        public static void setPuppini(double Area)
        {
            // A value of 0 turns the correction off; getCoeffA and getCoeffN both scale it as
            // AreaPuppini/100.
            AreaPuppini = Area;
        }
        /// <summary>
        /// Chiamata per abbattimenti con puppini Fantoli
        /// </summary>
        /// <param name="value">Attiva la correzione di Fantoli</param>
        public static void setFantoli(bool value)
        {
            bFantoli = value;
        }
        public LegPio()
        {

        }
        /// <summary>
        /// Picks the segment coefficient for duration t, then, except for vapi laws, multiplies it
        /// by 1 − 0.052x + 0.002x² with x = AreaPuppini/100. For example, AreaPuppini = 500 gives x
        /// = 5 and a factor of 1 − 0.26 + 0.05 = 0.79.
        /// </summary>
        public static double getCoeffA(double t)
        {
            double a = LegPio.a;
            ///per le stazioni a due tratti con presenza di un terzo tratto con coeff t1
            if (LegPio.to != 0 && LegPio.t1 != 0)
            {
                // Three segments: t ≤ t1 uses a, t > to uses a1, and durations in between use a2;
                // a t equal to to stays in the middle segment.
                if (t <= LegPio.t1)
                    a = LegPio.a;
                else if (t > LegPio.to)
                    a = LegPio.a1;
                else
                    a = LegPio.a2;
            }
            else
            {
                ///per le stazioni ad un tratto
                if (LegPio.to == 0)
                    a = LegPio.a;
                else
                {
                    ///per le stazioni a due tratti
                    if (t <= LegPio.to)
                        a = LegPio.a;
                    else
                        a = LegPio.a1;
                }
            }
            // vapi coefficients come back without the area correction.
            if (tLP == tLegPio.vapi)
                return a;

            if (AreaPuppini == 0)
                return a;
            else
                return a * (1.0 - 0.052 * (AreaPuppini / 100.0) + 0.002 * (AreaPuppini / 100.0) * (AreaPuppini / 100.0));
        }

        /// <summary>
        /// Chooses n with the same segment rules as getCoeffA, then, for laws other than vapi,
        /// applies the Fantoli factor 4/3 and adds 0.0175·AreaPuppini/100. For example, n = 0.6
        /// with Fantoli on and AreaPuppini = 200 gives 0.8 + 0.035 = 0.835.
        /// </summary>
        public static double getCoeffN(double t)
        {
            double n = LegPio.n;
            if (tLP == tLegPio.monomia2 && t > to)
                n = LegPio.n1;
            #region per le stazioni a due tratti con presenza di un terzo tratto con coeff t1
            if (LegPio.to != 0 && LegPio.t1 != 0)
            {
                if (t <= LegPio.t1)
                    n = LegPio.n;
                else if (t > LegPio.to)
                    n = LegPio.n1;
                else
                    n = LegPio.n2;
            }
            else
            {
                ///per le stazioni ad un tratto
                if (LegPio.to == 0)
                    n = LegPio.n;
                else
                {
                    ///per le stazioni a due tratti
                    if (t <= LegPio.to)
                        n = LegPio.n;
                    else
                        n = LegPio.n1;
                }
            }
            #endregion

            if (tLP == tLegPio.vapi)
                return n;
            if (AreaPuppini == 0)
            {
                if (bFantoli == false)
                    return n;
                else
                    return n * 4.0 / 3.0;
            }
            else
            {
                if (bFantoli == false)
                    return n + 0.0175 * (AreaPuppini / 100.0);
                else
                    return n * 4.0 / 3.0 + 0.0175 * (AreaPuppini / 100.0);
            }


        }
        /// <summary>
        /// The monomial laws give a·t^(n−1), which is a·t^n divided by t; for example, a = 62, n =
        /// 0.65 and t = 2 with no corrections give 62·2^(−0.35) ≈ 48.6. treParams reads the field a
        /// directly, so no segment, area or Fantoli correction reaches it.
        /// </summary>
        public static double getI(double t)
        {
            if (tLP == tLegPio.monomia1 || tLP == tLegPio.monomia2)
                return getCoeffA(t) * Math.Pow(t, getCoeffN(t) - 1); //sinonimo: I=a*(t^(n-1));
            else if (tLP == tLegPio.treParams)
                return a / Math.Pow(b + t, m);
            else
            {
                if (tLP == tLegPio.vapi)
                {
                    switch (tV)
                    {
                        case tVAPI.to_mi_ge:
                        case tVAPI.bz_ve:
                        case tVAPI.bo_an_pi:
                        case tVAPI.rm_pe:
                        case tVAPI.bari:
                        case tVAPI.basilicata:
                        case tVAPI.catanzaro:
                        case tVAPI.palermo:
                        case tVAPI.cagliari:
                            return getCoeffA(t) * Math.Pow(t, getCoeffN(t) - 1); //sinonimo: I=a*(t^(n-1));
                        case tVAPI.napoli:
                            // With the Napoli defaults (Io = 0.077, dc = 0.3661, exponent 0.7995 −
                            // 0.00008608·50 ≈ 0.7952) at t = 1: 3.7315^0.7952 ≈ 2.849, giving
                            // about 0.0270.
                            return Io / Math.Pow(1.0 + t / dc, C - D * z);
                    }
                }
            }
            // Reached for a tLP or tV value that no branch above handles.
            return 0;
        }
    }
}
