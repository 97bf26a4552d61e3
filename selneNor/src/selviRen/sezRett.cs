/*
 * Describes a rectangular channel whose bottom may form a shallow V. PendFondo is the percent
 * slope of each bottom half, so the centre lies hpend = Base/2*PendFondo/100 below the bottom
 * corners. Width, wetted perimeter and area switch formulas at hpend, and all of them ignore the
 * zone index.
 */
using selneNor.core;

namespace selviRen
{
    public class sezRett : sezIdr
    {
        public double Base, Altezza, PendFondo;

        public sezRett()
        {
            code = 5; tipo = tiposez.rett;
        }

        public sezRett(string Name, double Base, double Altezza, double PendFondo, TipoFormulaPL formula_pl, double S1)
            : base(Name, formula_pl, S1)
        {
            code = 5; tipo = tiposez.rett;
            this.Base = Base;
            this.Altezza = Altezza;
            this.PendFondo = PendFondo;
        }

        /// <summary>
        /// The total height adds the V depth to the wall height; for example, Base 2 with PendFondo
        /// 10 adds 0.1.
        /// </summary>
        public override double getHTot()
        {
            return Altezza + Base / 2 * PendFondo / 100;
        }

        public override double getCordaMax()
        {
            return Base;
        }

        public override double getCorda(double h)
        {
            double hpend = Base / 2 * PendFondo / 100;
            // Inside the V, the width grows linearly and reaches Base at hpend. With a flat
            // bottom, hpend is 0, so any non-negative h returns Base.
            if (h < hpend) return Base * h / hpend;
            else return Base;
        }

        public override double chi(double h, int i)
        {
            double hpend = Base / 2 * PendFondo / 100;
            // With a flat bottom, the perimeter is the bottom plus two walls. Otherwise it is both
            // V faces, partial up to hpend, and above that the full faces plus both wall heights
            // above hpend.
            if (hpend == 0) return Base + 2 * h;

            if (h <= hpend) return 2 * ExtMath.hypot(Base * h / 2 / hpend, h);
            else return 2 * ExtMath.hypot(Base / 2, hpend) + 2 * (h - hpend);
        }

        public override double sigma(double h, int i)
        {

            double hpend = Base / 2 * PendFondo / 100;
            if (hpend == 0) return Base * h;
            // Inside the V, the area is the triangle width*h/2. Above it, the area is the full
            // triangle Base*hpend/2 plus the rectangle above it.
            if (h <= hpend) return Base * h / 2 / hpend * h;
            else return Base / 2 * hpend + Base * (h - hpend);
        }

        public override double getZita(double h)
        {
            if (PendFondo == 0) return h / 2;
            return base.getZita(h);
        }
        public override double getQuMax(double IPend)
        {
            // This sets the inherited h field to the full height before computing the flow at that
            // depth.
            h = getHTot();
            return getQu(h, IPend);
        }
        public override point2D[] getPoints()
        {
            double hpend = Base / 2 * PendFondo / 100;
            return new point2D[] { new point2D(-Base / 2, hpend + Altezza), new point2D(-Base / 2, hpend), new point2D(0, 0), new point2D(Base / 2, hpend), new point2D(Base / 2, hpend + Altezza) };
        }
    }
}
