using System;
using selneNor.core;
using System.Collections.Generic;

namespace selviRen
{
    public class sezCirc:sezIdr 
    {
        public double D;

        /// <summary>
        /// Costruttore
        /// </summary>
        public sezCirc() 
        {
            this.code = (int)1;
            this.tipo = tiposez.circ;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="D">Diametro sezione</param>
        /// <param name="formula_pl">formula per portata limite</param>
        /// <param name="S1">Scabrezza</param>
        public sezCirc(string Name, double D, TipoFormulaPL formula_pl, double S1)
            : base(Name, formula_pl, S1)
        {
            this.code = (int)1;
            this.tipo = tiposez.circ;
            this.D = D;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="D">Diametro sezione</param>
        /// <param name="formula_pr">formula per perdite di carico</param>
        /// <param name="scabrezza_pr">Scabrezza</param>
        public sezCirc(string Name, double D, TipoFormulaPR formula_pr, double scabrezza_pr) : base(Name, formula_pr, scabrezza_pr)
        {
            this.code = (int)1;
            this.tipo = tiposez.circ;
            this.D = D;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="Name">nome</param>
        /// <param name="D">Diametro sezione</param>
        /// <param name="formula_pr">formula per perdite di carico</param>
        /// <param name="coeff_a">primo coefficiente</param>
        /// <param name="coeff_b">secondo coefficiente</param>
        /// <param name="coeff_c">terzo coefficiente</param>
        public sezCirc(string Name, double D, TipoFormulaPR formula_pr, double coeff_a, double coeff_b, double coeff_c)
            : base(Name, formula_pr, coeff_a, coeff_b, coeff_c)
        {
            this.code = (int)1;
            this.tipo = tiposez.circ;
            this.D = D;
        }
        
        /// <summary>
        /// restituisce i punti del contorno della sezione
        /// </summary>
        /// <returns></returns>
        public override point2D[] getPoints()
        {
            double X0 = 0;
            double Y0 = 0;
            double R = (double)this.D / 2;
            double n = 50;
            List<point2D> punti = new List<point2D>();
            double alfa = 360 / n;
            for (int i = 1; i <= n + 1; i++)
            {
                double AA = (double)(i - 1) * alfa;
                punti.Add(new point2D(X0 + R * Math.Cos(AA * Math.PI / 180), Y0 + R * Math.Sin(AA * Math.PI / 180)));
            }
            return punti.ToArray();
        }
       
        /// <summary>
        /// Altezza totale sezione
        /// </summary>
        /// <returns></returns>
        ///
        public override double getHTot() { return (double)D; }

        /// <summary>
        /// calcola la corda massima
        /// </summary>
        /// <returns></returns>
        public override double getCordaMax() { return (double)D; }

        public override double getCorda(double h)
        {
            if (h == 0 || h == getHTot())
                return 0;
            double a;
            double ss;
            double w = ((double)D / 2 - h) / ((double)D / 2);
            if (w > 1)
                w = 1;
            else if (w < -1)
                w = -1;
            ss = 2 * Math.Acos(w);
            a = (double)D * Math.Sin(ss / 2);
            return a;
        }
        
        /// <summary>
        /// determina il contorno bagnato
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        ///Nella sez circolare c'è soltanto una zona perciò non è stato utilizzato i dati legati agli argomenti 
        /// i e zonaz
        public override double chi(double h, int i)
        {
            double ss;
            double r = ((double)D / 2 - h) / ((double)D / 2);
            if (r > 1)
                r = 1;
            else if (r < -1)
                r = -1;
            ss = 2 * Math.Acos(r);
            return (double)D / 2 * ss;
        }

        /// <summary>
        /// determina l'area liquida
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public override double sigma(double h, int i)
        {
            double ss;
            double w = ((double)D / 2 - h) / ((double)D / 2);
            if (w > 1)
                w = 1;
            else if (w < -1)
                w = -1;
            ss = 2 * Math.Acos(w);
            return Math.Pow((double)D / 2, 2) * (ss - Math.Sin(ss)) / 2;
        }

        /// <summary>
        /// Calcola la cadente piezometrica J
        /// </summary>
        /// <param name="Q"></param>
        /// <returns></returns>
        public override double getJ(double Q)
        {
            double aa = 0;
            double bbb = 1.0;
            double c = 2;
            if (formula_pr == TipoFormulaPR.CW)
            {
                double ee;
                double gg;
                double scab_mm = scabrezza_pr / 1000;
                double DD;
                if (3.1667253948185113E-06 * D == 0)
                    return 0;
                else
                {
                    DD = 4 * Math.Abs(Q) / (3.1667253948185113E-06 * D);
                    if (DD < 2300)
                        ee = 64 / DD;
                    else
                    {
                        gg = 0.25 * Math.Pow(Math.Log10((3.71 * D) / scab_mm), -2);
                        ee = gg * Math.Pow((1 + 4 / (DD * scab_mm / D)), 2);
                    }
                    if (ee <= 0) return 0;
                    aa = 8 * ee / ((Math.PI * Math.PI) * 9.81 * Math.Pow(D, 5)) * bbb;
                }
            }
            else if (formula_pr == TipoFormulaPR.GS)
                aa = 10.294 / (scabrezza_pr * scabrezza_pr) * bbb / Math.Pow(D, 5.33);
            else if (formula_pr == TipoFormulaPR.MON)
            {
                c = coeff_formula[0];
                aa = scabrezza_pr * Math.Pow(D, coeff_formula[1]) * bbb;
            }
            return aa * Math.Pow(Math.Abs(Q), c);
        }

        public override point2D[] getCordaPoints(double h)
        {
            point2D[] pt = new point2D[2];
            double cord = this.getCorda(h);
            pt[0] = new point2D(-cord / 2, -D / 2 + h);
            pt[1] = new point2D(cord / 2, -D / 2 + h);
            return pt;
        }
    }
}
