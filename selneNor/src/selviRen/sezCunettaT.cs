/*
 * Models a triangular gutter with one vertical side and one side sloping from the bottom vertex to
 * width Base at full depth Altezza, so the width grows linearly with depth h. chi and sigma ignore
 * the zone index and are both derived from that width.
 */
using selneNor.core;
using System;

namespace selviRen
{
    public class sezCunettaT : sezIdr
    {

        public double Base, Altezza;

        #region Stati iniziali
        public sezCunettaT()
        {
            code = 10; tipo = tiposez.cunettaT;
        }

        public sezCunettaT(string Name, double Base, double Altezza, TipoFormulaPL formula_pl, double S1)
        : base(Name, formula_pl, S1)
        {
            code = 10; tipo = tiposez.cunettaT;
            this.Base = Base;
            this.Altezza = Altezza;
        }
        #endregion

        public override double getHTot()
        {
            return Altezza;
        }

        public override double getCordaMax()
        {
            return Base;
        }

        public override double getCorda(double h)
        {
            // The width scales linearly with depth: Base 0.6 and Altezza 0.2 give a width of 0.3
            // at h 0.1.
            double B = h * Base / Altezza;
            return B;
        }

        public override double chi(double h, int i)
        {
            double B = getCorda(h);
            // The wetted perimeter is the vertical side h plus the sloping side, which is the
            // hypotenuse of h and B.
            double chi = h + Math.Sqrt(h * h + B * B);
            return chi;
        }

        public override double sigma(double h, int i)
        {
            double B = getCorda(h);
            double Area = h * B / 2;
            return Area;
        }
    }
}
