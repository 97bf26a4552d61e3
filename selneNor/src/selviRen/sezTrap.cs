/*
 * Describes a trapezoidal channel with bottom Base, side slope Scarpa (horizontal per vertical) on
 * both sides, and height Altezza. It keeps the parent's V-bottom branches, but the constructor
 * passes PendFondo 0, so hpend is 0 and the flat-bottom formulas apply unless the field is changed
 * afterwards.
 */
using selneNor.core;

namespace selviRen
{
    public class sezTrap : sezRett
    {
        public double Scarpa;

        public sezTrap()
        {
            code = 6; tipo = tiposez.trap;
        }

        public sezTrap(string Name, double Base, double Altezza, double Scarpa, TipoFormulaPL formula_pl, double S1)
            : base(Name, Base, Altezza, 0, formula_pl, S1)
        {
            code = 6; tipo = tiposez.trap;
            this.Base = Base;
            this.Altezza = Altezza;
            this.Scarpa = Scarpa;
        }

        public override double getCordaMax()
        {
            // This is the top width at the wall height; for example, Base 2, Scarpa 1.5 and
            // Altezza 1 give 5.
            return getCorda(Altezza);
        }

        public override double getCorda(double h)
        {
            double hpend = Base / 2 * PendFondo / 100;
            if (h < hpend) return Base * h / hpend;
            else return Base + 2 * ((h - hpend) * Scarpa);
        }

        public override double chi(double h, int i)
        {
            double hpend = Base / 2 * PendFondo / 100;
            // With a flat bottom, the perimeter is the bottom plus two sloped sides, each hypot(h,
            // h*Scarpa).
            if (hpend == 0) return Base + 2 * ExtMath.hypot(h, h * Scarpa);

            if (h <= hpend) return 2 * ExtMath.hypot(Base * h / 2 / hpend, h);
            else return 2 * ExtMath.hypot(Base / 2, hpend) + 2 * ExtMath.hypot(h - hpend, (h - hpend) * Scarpa);
        }

        public override double sigma(double h, int i)
        {

            double hpend = Base / 2 * PendFondo / 100;
            // The area is the rectangle Base*h plus two side triangles that together make
            // h*h*Scarpa; for example, Base 2, Scarpa 1.5 and h 1 give 3.5.
            if (hpend == 0) return Base * h + h * Scarpa * h;
            if (h <= hpend) return Base * h / 2 / hpend * h;
            else return Base / 2 * hpend + Base * (h - hpend) + (h - hpend) * (h - hpend) * Scarpa;
        }

        public override double getZita(double h)
        {
            // This returns h/3 for every depth, regardless of Base or Scarpa.
            return h / 3;
        }

        public override point2D[] getPoints()
        {
            // The points run from the left top through the bottom corners, with the centre (0,0)
            // between them, to the right top. The drawn bottom is flat even if PendFondo is set.
            return new point2D[] { new point2D(-(Altezza * Scarpa) - Base / 2, Altezza), new point2D(-Base / 2, 0), new point2D(0, 0), new point2D(Base / 2, 0), new point2D(Base / 2 + (Altezza * Scarpa), Altezza) };
        }
    }
}
