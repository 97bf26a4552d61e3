/*
 * Holds a line as a1*y + a2*x = b, built from given coefficients or from two points, so vertical
 * lines share the same form.
 */
using System;
namespace selbeZa
{
    public class coeffRetta
    {
        //variabili per modificare i coefficienti di una retta trattando il caso degenere verticale
        public double a1;
        public double a2;
        public double b;
        public coeffRetta(double a1, double a2, double b)
        {
            this.a1 = a1;
            this.a2 = a2;
            this.b = b;
        }
        public coeffRetta(double x1, double y1, double x2, double y2)
        {
            set(x1, y1, x2, y2);
        }
        public void set(double x1, double y1, double x2, double y2)
        {
            // X values closer than geometry.PREC count as vertical, giving x = x1 and avoiding
            // division by a near-zero difference.
            if (Math.Abs(x1 - x2) < geometry.PREC)
            {
                a1 = 0.0;
                a2 = 1.0;
                b = x1;
            }
            else
            {
                // a2 is minus the slope: (0,1),(2,5) gives a2 = -2, b = 1, so y - 2x = 1.
                a1 = 1.0;
                a2 = -(y2 - y1) / (x2 - x1);
                b = y1 + a2 * x1;
            }
        }

    }

}
