/*
 * Describes a circular conduit section of diameter D, with its outline centred on the origin.
 * getCorda, chi and sigma give the chord, wetted perimeter and wetted area for a depth h measured
 * from the bottom. All three use the angle 2*acos((R - h)/R), with the ratio clamped to [-1, 1].
 * getJ gives the head-loss factor for a flow Q under the formula chosen by formula_pr.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using std = global::System.Math;

namespace selbeZa
{
    /// <summary>
    /// sezOvoid derives from this class, keeps D as its total height, and inherits getHTot and
    /// getJ.
    /// </summary>
    public class sezCirc : sezIdr
    {
        public double D;        // diametro

        /// <summary>
        /// Every constructor sets code to 1 and tipo to circ; the overloads differ only in what
        /// they pass to the base constructor.
        /// </summary>
        public sezCirc()
        {
            code = 1;
            tipo = tiposez.circ;
        }
    
        public sezCirc(string Name, double D, TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl,S1)
        {
            code = 1;
            tipo = tiposez.circ;
            this.D = D;
        }
        
        public sezCirc(string Name, double D, TipoFormulaPR formula_pr,double scabrezza_pr) : base (Name, formula_pr, scabrezza_pr) 
        {
            code = 1;
            tipo = tiposez.circ;
            this.D = D;
        }

        public sezCirc(string Name,double D,TipoFormulaPR formula_pr,double coeff_a,double coeff_b, double coeff_c): base(Name,formula_pr,coeff_a,coeff_b,coeff_c)
        {
            code = 1;
            tipo = tiposez.circ;
            this.D = D;
        }
        
        public override point2D[] getPoints()
        {
            double cx = 0, cy = 0, R;
            R = D / 2;
            // 50 steps of 7.2 degrees; the loop runs 51 times, so the last point, at 360 degrees,
            // repeats the first and closes the outline.
            double delta = 50;
            List<point2D> pt = new List<point2D>();
            double delta_angolo = 360 / delta;
            double angolo;
            for (int i = 1; i <= delta + 1; i++)
            {
                angolo = (i - 1) * delta_angolo;
                pt.Add(new point2D(cx + R * Math.Cos(angolo * Math.PI / 180), cy + R * Math.Sin(angolo * Math.PI / 180)));
            }
            return pt.ToArray();
        }

        public override double getHTot()
        {
            return D;
        }

        public override double getCordaMax()
        {
            return D;
        }

        // restituisce la corda in funzione del'altezza
        public override double getCorda(double h)
        {
            double corda = 0;
            double teta = 0;
            double ret;
            // Depths below 0 clamp ret to 1 and give a zero chord; depths above D clamp it to -1
            // and give a chord of about 0.
            if (h == 0 || h == getHTot()) return 0;
            ret = (D / 2 - h) / (D / 2);
            if (ret > 1)
                ret = 1;
            else if (ret < -1)
                ret = -1;
            // teta is the central angle of the wetted arc; for h = D/2, ret = 0, teta = pi and the
            // chord equals D.
            teta = 2 * Math.Acos(ret);
            corda = D * Math.Sin(teta / 2);
            return corda;
        }

        // metodo che restituisce i bagnati dato l'altezza
        public override double chi(double h, int i)
        {
            double teta;
            double ret = (D / 2 - h) / (D / 2);
            if (ret > 1)
                ret = 1;
            else if (ret < -1)
                ret = -1;

            teta = 2 * Math.Acos(ret);

            // Arc length R*teta; at h = D the angle is 2*pi and the full circumference pi*D is
            // returned.
            return D / 2 * teta;
        }

        // metodo che restituisce l'area in funzione del'altezza
        public override double sigma(double h, int i)
        {
            double teta;
            double ret = (D / 2 - h) / (D / 2);
            if (ret > 1)
                ret = 1;
            else if (ret < -1)
                ret = -1;
            teta = 2 * Math.Acos(ret);
            // Circular segment area; with D = 2 and h = 1 this is (pi - 0)/2 = pi/2, half the full
            // area.
            return Math.Pow(D / 2, 2) * (teta - Math.Sin(teta)) / 2;
        }

        // metodo sez.cir del calcolo della cadente
        public override double getJ(double Q)
        {
            double J = 0;
            double A;
            double sess = 1;
            // kpp is the exponent of |Q| in the result: 2 unless a branch overrides it.
            double kpp = 2;
            if (formula_pr == TipoFormulaPR.CW)
            {
                double REYNOLDS_MIN = 2300.0;
                double Reynolds;
                double lam0;
                double lam1;
                // h holds the roughness divided by 1000, not a depth.
                double h = scabrezza_pr / 1000;
                // This test is true only for D = 0, so D = 0 returns 0 before the division.
                if (3.1667253948185113e-6 * D == 0) return 0;
                Reynolds = 4 * Math.Abs(Q) / (3.1667253948185113e-6 * D);
                // Q = 0 returns 0 here, before 64 / Reynolds could divide by zero.
                if (Reynolds == 0) return 0;
                if (Reynolds < REYNOLDS_MIN)
                    lam0 = 64 / Reynolds;
                else
                {
                    lam1 = 0.25 * Math.Pow(Math.Log10(3.71 * D / h), -2);
                    lam0 = lam1 * Math.Pow(1.0 + 4 / (Reynolds * h / D), 2);       // coefficiente di resistenza per moto turbolento ricavato da verdin pag.170
                }
                if (lam0 <= 0) return 0;
                // The flow term Q^2 is applied at the end, so J is the factor
                // 8*lam0/(pi^2*9.81*D^5).
                J = 8 * lam0 / (Math.PI * Math.PI * 9.810 * Math.Pow(D, 5)) * sess;
            }
            else if (formula_pr == TipoFormulaPR.GS)        // errore in J --->> V.A.P.C. pag 153
            {
                J = 10.294 / (scabrezza_pr * scabrezza_pr) * sess / Math.Pow(D, 5.33);       // curva dell'anello a parità di altezza relativa
            }
            else if (formula_pr == TipoFormulaPR.MON)
            {
                kpp = coeff_formula[0];
                // For MON, coeff_formula supplies both the exponent of Q and that of D, and
                // scabrezza_pr is the leading factor.
                J = scabrezza_pr * Math.Pow(D, coeff_formula[1]) * sess;
            }
            else if (formula_pr == TipoFormulaPR.HW)        // Hazen-Williams: scabrezza_pr = C
            {
                kpp = 1.852;
                J = 10.67 / (Math.Pow(scabrezza_pr, 1.852) * Math.Pow(D, 4.87)) * sess;
            }

            // If no branch matches formula_pr, J stays 0 and the result is 0. Q enters only as
            // |Q|.
            A = J;
            return A * Math.Pow(Math.Abs(Q), kpp);
        }

        // restituisce corda sezione per h dato in input
        public override point2D[] getCordaPoints(double h)
        {
            point2D[] m = new point2D[2];
            double l = getCorda(h);
            // h is measured from the bottom, but the outline is centred on the origin, so the
            // chord sits at y = h - D/2.
            m[0] = new point2D(-l / 2, -D / 2 + h);
            m[1] = new point2D(l / 2, -D / 2 + h);
            return m;
        }
    }
}
