/*
 * Models an egg-shaped (ovoid) sewer section of height D as three stacked arcs, all in units of K
 * = D/3. A small circle of radius K/2 forms the invert. Two side arcs of radius 3K, with centres
 * offset 2K sideways, form the middle. A half circle of radius K forms the crown. getCorda, chi
 * and sigma repeat the same zone limits d, e and f, and each clamps h to f before choosing a zone.
 * Each returns the width, wetted perimeter or area at depth h measured up from the invert.
 */
using System;
using selneNor.core;
using System.Collections.Generic;

namespace selviRen
{
    public class sezOvoid : sezCirc 
    {
        /// <summary>
        /// costruttore
        /// </summary>
        public sezOvoid()
        {
            // Runs after the base sezCirc constructor, so the circular code and type set there are
            // replaced by the ovoid ones.
            this.code = (int)2;
            this.tipo = tiposez.ovoid;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="D">dimensione della sezione</param>
        /// <param name="formula_pl">formula per portata limite</param>
        /// <param name="S1">scabrezza</param>
        public sezOvoid(string Name, double D, TipoFormulaPL formula_pl, double S1)
            : base(Name, D, formula_pl, S1)
        {
            this.code = (int)2;
            this.tipo = tiposez.ovoid;
            this.D = D;
        }

        /// <summary>
        /// Restituisce la corda massima
        /// </summary>
        /// <returns></returns>
        public override double getCordaMax() { return (double)2 / 3 * D; }

        /// <summary>
        /// determina la corda sulla superficie libera
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public override double getCorda(double h)
        {
            double HTot = getHTot();
            if (h == 0 || h == HTot)
                return 0;
            // With D = 3: K = 1, and sin(atan 0.75) = 0.6, so d = 2·1·(1 − 0.9) = 0.2, e = 2 and f
            // = 3.
            double K = (double)D / 3;
            double KK = Math.Atan(0.75);
            double d = (double)2 * K * (1 - 1.5 * Math.Sin(KK));
            double e = 2 * K;
            double f = 3 * K;
            if (h > f)
                h = f;
            // Invert zone: chord of a circle of diameter K. With K = 1 and h = 0.1, x = 0.8, so
            // the width is sin(acos 0.8) = 0.6. A negative h clamps x to 1 and gives 0.
            if (h < (d + TOLLERANZA))
            {
                double a;
                double x = 1 - 2 * h / K;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                a = Math.Acos(x);
                return K * Math.Sin(a);
            }
            else if (h < (e + TOLLERANZA))
            {
                double a;
                // Side-arc zone: the half width is 3K·cos(a) − 2K. At h = d = 0.2 (K = 1), w = 0.6
                // and the width is (2.4 − 2)·2 = 0.8, which matches the invert zone there. At h =
                // 2K it reaches 2K, the value of getCordaMax.
                double w = (2 * K - h) / (3 * K);
                if (w > 1)
                    w = 1;
                else if (w < -1)
                    w = -1;
                a = Math.Asin(w);
                return (3 * K * Math.Cos(a) - 2 * K) * 2;
            }
            else if (h < (f + TOLLERANZA))
            {
                double a;
                double w = (h - 2 * K) / K;
                if (w > 1)
                    w = 1;
                else if (w < -1)
                    w = -1;
                a = Math.Acos(w);
                return 2 * K * Math.Sin(a);
            }
            else
            {
                // Because h is clamped to f, this branch is reached only when no comparison holds,
                // for example when h is NaN.
                this.SetError(Err.Internal);
                return 0;
            }
        }
        /// determina il contorno bagnato
        /// <summary>
        /// 
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        ///Non si individua una divisione in zone di questa sezione perciò non vengono utilizzati i dati
        /// dell'indice riferito alla zona di calcolo
        public override double chi(double h, int i)
        {
            double R = (double)D / 3;
            double alfa = Math.Atan(0.75);
            double d = 2 * R * (1 - 1.5 * Math.Sin(alfa));
            // teta is the half angle of the invert circle at h = d, so R·teta is the invert arc
            // length up to d.
            double teta = Math.Acos(1 - 2 * d / R);
            double e = (double)2 * R;
            double f = 3 * R;
            if (h > f) { h = f; }
            if (h < (d + TOLLERANZA))
            {
                double x = 1 - 2 * h / R;
                double p;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                p = Math.Acos(x);
                return R * p;
            }
            else if (h < (e + TOLLERANZA))
            {
                // At h = d, asin(0.6) equals alfa and the side-arc term 6R(alfa − p) is zero, so
                // the perimeter joins the invert zone without a step.
                double w = (2 * R - h) / (3 * R);
                double p;
                double C;
                if (w > 1)
                    w = 1;
                else if (w < -1)
                    w = -1;
                p = Math.Asin(w);
                C = (double)6 * R * alfa + R * teta;
                return C - 6 * R * p;
            }
            else if (h < (f + TOLLERANZA))
            {
                double x = (h - 2 * R) / R;
                double p;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                p = Math.Acos(x);
                // At h = 2R, p = π/2 and the crown term πR − 2Rp is zero. At h = 3R it adds πR,
                // the length of the half circle of radius R.
                return R * teta + 6 * R * alfa + Math.PI * R - 2 * R * p;
            }
            this.SetError(Err.Internal);
            return 0;
        }

        /// <summary>
        /// Determina l'area liquida
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public override double sigma(double h, int i)
        {
            double R = (double)D / 3;
            double alfa = Math.Atan(0.75);
            double d = 2 * R * (1 - 1.5 * Math.Sin(alfa));
            double e = 2 * R;
            double f = 3 * R;
            double sigmac = 2 * alfa - Math.Sin(2 * alfa);
            double sigmat = 2 * (Math.PI / 2 - alfa) - Math.Sin(2 * (Math.PI / 2 - alfa));
            if (h > f) h = f;
            if (h < (d + TOLLERANZA))
            {
                double x = 1 - 2 * h / R;
                double p;
                if (x > 1)
                    x = 1;
                else if (x < -1)
                    x = -1;
                p = Math.Acos(x);
                // Circular segment of the invert circle, with radius R/2 and central angle 2p.
                return Math.Pow(R / 2, 2) * (2 * p - Math.Sin(2 * p)) / 2;
            }
            else if (h < (e + TOLLERANZA))
            {
                double w = (2 * R - h) / (3 * R);
                double p;
                double sigma3;
                if (w > 1)
                    w = 1;
                else if (w < -1)
                    w = -1;
                p = Math.Asin(w);
                sigma3 = 2 * p - Math.Sin(2 * p);
                // The bracketed constant is the area at h = 2R, because p = 0 there. The second
                // term removes the part between h and 2R.
                return (0.5 * D * D * sigmac + 1.5 * R * R * Math.Sin(2 * alfa)
                    + 0.5 * R / 2 * R / 2 * sigmat)
                    - (0.5 * Math.Pow(3 * R, 2) * sigma3 + 3 * R * Math.Sin(p) * (3 * R * Math.Cos(p) - 2 * R) * 2);
            }
            else if (h < (f + TOLLERANZA))
            {
                double w = (h - 2 * R) / R;
                double p;
                double sigma2;
                if (w > 1)
                    w = 1;
                else if (w < -1)
                    w = -1;
                p = Math.Acos(w);
                sigma2 = 2 * p - Math.Sin(2 * p);
                // At h = 2R, p = π/2 and the added term is zero, so this matches the middle zone.
                // At h = 3R it adds the full half circle πR²/2.
                return (0.5 * D * D * sigmac + 1.5 * R * R * Math.Sin(2 * alfa)
                    + 0.5 * R / 2 * R / 2 * sigmat)
                    + (Math.PI * R * R / 2 - 0.5 * R * R * sigma2);
            }
            this.SetError(Err.Internal);
            return 0;
        }

        /// <summary>
        /// Restituisce i punti del contorno della sezione
        /// </summary>
        /// <returns></returns>
        public override point2D[] getPoints()
        {
           
            // Unlike sezCirc, the origin is at the invert, not at the centre. The outline climbs
            // the right side and descends the left side in steps of 0.01. The number of points
            // grows with D, and the top sample may fall just short of HTot because j accumulates
            // rounding.
            List<point2D> points = new List<point2D>();
            points.Add(new point2D(0, 0));
            for (double j = 0.01; j <= getHTot(); j += 0.01)
                points.Add(new point2D(getCorda(j)/2,j));

            for (double j = getHTot(); j >= 0.01; j -= 0.01)
                points.Add(new point2D(-getCorda(j) / 2, j));

            points.Add(new point2D(0, 0));
            return points.ToArray();
        }
        /// <summary>
        /// restituisce la corda in corrispondenza dell'altezza idrica h
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public override point2D[] getCordaPoints(double h)
        {
            point2D[] ptt = new point2D[2];
            double cord = this.getCorda(h);
            // The y value is h itself, because this outline starts at the invert, whereas sezCirc
            // shifts by −D/2.
            ptt[0] = new point2D(-cord / 2, h);
            ptt[1] = new point2D(cord / 2, h);
            return ptt;
        }
    }
}
