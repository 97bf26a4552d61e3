/*
 * Static statistics over the values in data: calcStat runs the mean, the spread, the coefficient
 * of variation and a characteristic value Vk in that order, each step reading the fields set by
 * the previous one. The distribuzione setting chooses whether values are used as they are, as
 * tangents of angles in degrees or as natural logs, and how the spread is found; tipologia chooses
 * whether Vk is for the population or the mean. The remaining methods turn media and devstd into
 * densities, standard scores and lower values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class Stat
    {
        /// <summary>
        /// Negative factors indexed by sample count minus 1, used as s for the student choice;
        /// counts above the table length use the last entry.
        /// </summary>
        public static double[] tab_t = { -6.314, -2.92, -2.353, -2.132, -2.015, -1.943, -1.895, -1.86, -1.833, -1.812,
        -1.796, -1.782, -1.771, -1.761, -1.753, -1.746, -1.74, -1.734, -1.729, -1.725, -1.721, -1.717, -1.714, -1.711,
        -1.708, -1.706, -1.703, -1.701, -1.699, -1.697
        };
       /// <summary>
       /// Divisors of the data range for the _3sigma spread, indexed by sample count minus 1.
       /// </summary>
       public static double[] tab_3s = { 1,1.1, 1.7, 2.1, 2.3, 2.5, 2.7, 2.9, 3, 3.1, 3.2, 3.3, 3.35, 3.4, 3.45, 3.5, 3.55,
        3.6, 3.65, 3.7, 3.74, 3.78, 3.82, 3.86, 3.9, 3.94, 3.98, 4.02, 4.06, 4.1
        };

        public static List<double> data = new List<double>();
        public enum DistribuzioneValore
        {
            normale,
            tangente,
            logaritmo,
            student,
            _3sigma,
            cov
        }
        public enum TipologiaValore
        {
            popolazione,
            media
        }
        public static double media = 0;
        public static double devstd = 0;
        public static DistribuzioneValore distribuzione = DistribuzioneValore.normale;
        public static TipologiaValore tipologia = TipologiaValore.popolazione;
        public static double COV = 0;
        public static double Vk = 0;

        /// <summary>
        /// Mean of the values, transformed first for tangente (angle in degrees to tangent) and
        /// logaritmo (natural log); empty data gives 0/0, i.e. NaN.
        /// </summary>
        public static void calcMedia()
        {
            double somma = 0;
            for (int n = 1; n <= data.Count; n++)
            {
                double x = data[n-1];
                if (distribuzione==DistribuzioneValore.tangente) x = Math.Tan(x * Math.PI / 180);
                if (distribuzione == DistribuzioneValore.logaritmo) x = Math.Log(x);
                somma += x;
            }
            media = somma / data.Count;
        }
        public static void calcScarto()
        {
            if (distribuzione == DistribuzioneValore._3sigma)
            {
                // More than 30 values go to _3Nm, which returns 6 for those counts.
                double Nm = data.Count > tab_3s.Length ? _3Nm() : tab_3s[data.Count - 1];
                double max = -1E10;
                double min = 1E10;
                for (int n = 1; n<=data.Count; n++)
                {
                    if (data[n - 1] < min) min = data[n-1];
                    if (data[n - 1] > max) max = data[n-1];
                }
                // Spread from the range of the raw values; 20, 24, 28 give (28 - 20) / 1.7, about
                // 4.71.
                devstd = (max - min) / Nm;
            }
            else if (distribuzione == DistribuzioneValore.cov)
            {
                // Spread taken from a COV set beforehand, so COV must be assigned before calcStat.
                devstd = COV * media;
            }
            else
            {
                double somma = 0;
                for (int n = 1; n <= data.Count; n++)
                {
                    double x = data[n-1];
                    if (distribuzione == DistribuzioneValore.tangente) x = Math.Tan(x * Math.PI / 180);
                    if (distribuzione == DistribuzioneValore.logaritmo) x = Math.Log(x);
                    somma += Math.Pow(x - media, 2);
                }
                // Sample standard deviation with n - 1; for 20, 24, 28 the squares sum to 32,
                // giving sqrt(32 / 2) = 4, and a single value gives division by zero.
                devstd = Math.Sqrt((1.0 / (data.Count - 1)) * somma);
            }
        }
        public static double x(double Z)
        {
            return (media + Z * devstd);
        }
        public static double Z(double x)
        {
            return ((x - media) / devstd);
        }
        public static double pZ(double Z)
        {
            return (1 / Math.Sqrt(2 * Math.PI) * Math.Exp(-0.5 * Math.Pow(Z, 2)));
        }
        /// <summary>
        /// Standard normal density at the score of x, with no division by devstd.
        /// </summary>
        public static double p(double x)
        {
            return (1 / Math.Sqrt(2 * Math.PI) * Math.Exp(-0.5 * Math.Pow(Z(x), 2)));
        }
        public static double plog(double x)
        {
            return p(Math.Log(x));
        }
        public static double ptan(double x)
        {
            return p(Math.Tan(x));
        }
        public static double pstud(double x)
        {
            return 0;
        }
        public static double tstud(double p)
        {
            return 0;
        }
        /// <summary>
        /// Maps 0.05 to -1.645 and 0.5 to 0.
        /// </summary>
        public static double Zp(double p)
        {
            if (p == 0.5) return 0;
            else if (p == 0.05) return -1.645;
            else return 0;
        }
        public static double xmin(double p)
        {
            return media + Zp(p) * devstd;
        }
        /// <summary>
        /// Scales the spread by sqrt(n / (n - 1)).
        /// </summary>
        public static double xmin2(double p)
        {
            return media + Zp(p) * devstd * Math.Sqrt((double)data.Count / (data.Count - 1));
        }
        /// <summary>
        /// Lower value for the mean, with the spread divided by sqrt(n).
        /// </summary>
        public static double xm(double p)
        {
            return media + Zp(p) * devstd / Math.Sqrt(data.Count);
        }
        public static double calcCOV()
        {
            COV = devstd / media;
            return COV;
        }
        public static double _3Nm()
        {
            int n = data.Count;
            if (n == 1) return 1;
            else if (n == 2) return 1.1;
            else if (n == 3) return 1.7;
            else if (n == 4) return 2.1;
            else if (n == 5) return 2.3;
            else if (n == 6) return 2.5;
            else if (n == 7) return 2.7;
            else if (n == 8) return 2.9;
            else if (n == 9) return 3;
            else if (n == 10) return 3.1;
            else if (n == 11) return 3.2;
            else if (n == 12) return 3.3;
            else if (n > 12 && n < 20) return 3.5;
            else if (n == 20) return 3.7;
            else if (n > 20 && n < 30) return 3.9;
            else if (n == 30) return 4.1;
            else  return 6;
        }
        /// <summary>
        /// Range of 12 devstd divided by Nm; Nm of 0 is taken as 6, giving 2 devstd.
        /// </summary>
        public static double _3sigma(double Nm)
        {
            if (Nm == 0) Nm = 6;
            double max = media + 6 * devstd;
            double min = media - 6 * devstd;
            return ((max - min) / Nm);
        }
        /// <summary>
        /// Lower characteristic value media - s * devstd (divided by sqrt(n) for the mean),
        /// computed in transformed space and mapped back; for tangente with mean 0.6 and spread
        /// 0.05 this gives atan(0.518), about 27.4 degrees.
        /// </summary>
        public static void calcVk()
        {
            if (distribuzione == DistribuzioneValore.tangente)
            {
                double s = 1.645;
                if (tipologia == TipologiaValore.media) Vk = media - s * devstd / Math.Sqrt(data.Count);
                else Vk = media - s * devstd;
                Vk = Math.Atan(Vk) * 180 / Math.PI;
            }
            if (distribuzione == DistribuzioneValore.logaritmo)
            {
                double s = 1.645;
                if (tipologia == TipologiaValore.media) Vk = media - s * devstd / Math.Sqrt(data.Count);
                else Vk = media - s * devstd;
                Vk = Math.Exp(Vk);
            }
            // tab_t holds negative factors, so adding s * devstd lowers the value like the other
            // branches.
            if (distribuzione == DistribuzioneValore.student)
            {
                double s = tab_t[Math.Min(data.Count, tab_t.Length) - 1];
                if (tipologia == TipologiaValore.media) Vk = media + s * devstd / Math.Sqrt(data.Count);
                else Vk = media + s * devstd;
            }
            if (distribuzione == DistribuzioneValore._3sigma)
            {
                double s = 1.645;
                if (tipologia == TipologiaValore.media) Vk = media - s * devstd / Math.Sqrt(data.Count);
                else Vk = media - s * devstd;
            }
            if (distribuzione == DistribuzioneValore.cov)
            {
                double s = 1.645;
                if (tipologia == TipologiaValore.media) Vk = media - s * devstd / Math.Sqrt(data.Count);
                else Vk = media - s * devstd;
            }
        }
        /// <summary>
        /// Order matters: the spread needs media, and Vk needs both.
        /// </summary>
        public static void calcStat()
        {
            calcMedia();
            calcScarto();
            calcCOV();
            calcVk();
        }
    }
}
