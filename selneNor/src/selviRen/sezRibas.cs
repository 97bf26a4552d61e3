/*
 * Computes width, wetted perimeter and area against depth for an outline made of three circular
 * arcs, with R = 2/3 of D. A bottom arc of radius 2R runs up to h1. Side arcs of radius 0.375R,
 * centred at (±5R/8, R/2), run up to h2 = R/2. A top arc of radius R, centred at height R/2, runs
 * up to h3 = 1.5R. Each method recomputes these break heights, picks the band containing h with
 * TOLLERANZA slack at each break, and clamps every Asin or Acos argument into [-1, 1] so rounding
 * cannot produce NaN.
 */
using System;

namespace selviRen
{
    public class sezRibas : sezCirc
    {
        public sezRibas()
        {
            code = 4; tipo = tiposez.ribas;
        }

        public sezRibas(string Name, double D, sezCirc.TipoFormulaPL formula_pl, double S1)
            : base(Name, D, formula_pl, S1)
        {
            code = 4; tipo = tiposez.ribas;
            this.D = D;
        }


        public override double getCorda(double h)
        {
            double hTot = getHTot();
            // Only exact equality with 0 or hTot returns zero width; depths slightly inside either
            // limit still go through the arc formulas.
            if (h == 0 || h == hTot) return 0.0d;
            double R = 2d / 3d * D;
            // theta0 is the direction from the bottom arc's centre, at height 2R, to a side arc's
            // centre at (5R/8, R/2). h1 is the height at that angle on the radius-2R circle, where
            // the two arcs meet.
            double theta0 = Math.Atan((R - 3 / 8d * R) / (2 * R - R / 2));
            double h1 = 2 * R - 2 * R * Math.Cos(theta0);
            double h2 = R / 2;
            double h3 = 3 / 2d * R;

            // On the bottom arc, the half-width on each side is 2R*sin(theta1).
            if (h < h1 + TOLLERANZA)
            {
                double temp = (1 - ((h) / (2 * R)));
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta1 = Math.Acos(temp);
                return 4 * R * Math.Sin(theta1);
            }
            else
                if (h < h2 + TOLLERANZA)
            {
                // On the side arcs, theta2 falls to 0 at R/2. The width is the gap between the arc
                // centres, 5R/4, plus both horizontal reaches of 0.375R*cos(theta2).
                double temp = (R / 2 - h) / (0.375 * R);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Asin(temp);
                return R / 4 * (5 + 3 * Math.Cos(theta2));
            }
            else
                    if (h < h3 + TOLLERANZA)
            {
                double temp = (h - R / 2) / R;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta3 = Math.Asin(temp);
                return 2 * R * Math.Cos(theta3);
            }
            // Depths above h3 plus the tolerance flag an internal error and return width 0.
            SetError(Err.Internal);
            return 0;
        }

        public override double chi(double h, int i)
        {
            double R = 2d / 3d * D;
            double theta0 = Math.Atan((R - 3 / 8d * R) / (2 * R - R / 2));
            double angle30 = Math.PI / 2 - theta0;
            double h1 = 2 * R - 2 * R * Math.Cos(theta0);
            double h2 = R / 2;
            double h3 = 3 / 2d * R;

            // Depth is capped at h3, so every deeper h returns the full perimeter instead of
            // reaching the error branch.
            if (h > h3) h = h3;

            if (h < h1 + TOLLERANZA)
            {
                double temp = (1 - ((h) / (2 * R)));
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta1 = Math.Acos(temp);
                return 4 * R * theta1;
            }
            else
                if (h < h2 + TOLLERANZA)
            {
                double temp = (R / 2 - h) / (0.375 * R);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Asin(temp);
                // PerCirc2 is the perimeter at depth R/2: the whole bottom arc plus both side arcs
                // over angle30. The part of the side arcs still above h, 0.75R*theta2, is then
                // removed.
                double PerCirc2 = 4 * R * theta0 + 0.75 * R * angle30;
                return PerCirc2 - 0.75 * R * theta2;
            }
            else
                    if (h < h3 + TOLLERANZA)
            {
                double temp = (h - R / 2) / R;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta3 = Math.Asin(temp);

                // Both sides of the radius-R arc, up to angle theta3, are added to the perimeter
                // at R/2.
                return 4 * R * theta0 + 0.75 * R * angle30 + 2 * R * theta3;
            }

            SetError(Err.Internal);
            return 0;
        }

        public override double sigma(double h, int i)
        {
            double R = 2d / 3d * D;
            double theta0 = Math.Atan((R - 3 / 8d * R) / (2 * R - R / 2));
            double angle30 = Math.PI / 2 - theta0;
            double h1 = 2 * R - 2 * R * Math.Cos(theta0);
            double h2 = R / 2;
            double h3 = 3 / 2d * R;

            if (h > h3) h = h3;

            if (h < h1 + TOLLERANZA)
            {
                double temp = (1 - ((h) / (2 * R)));
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta1 = Math.Acos(temp);
                // This is the area of the radius-2R circular segment with half-angle theta1,
                // r^2(2θ - sin 2θ)/2 with r = 2R.
                return (Math.Pow(2 * R, 2) * (2 * theta1 - Math.Sin(2 * theta1))) / 2.0d;
            }
            else
                if (h < h2 + TOLLERANZA)
            {
                double temp = (R / 2 - h) / (0.375 * R);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Asin(temp);
                // Sigma00 is the area at depth R/2: the bottom segment up to h1 plus the band
                // between h1 and R/2 bounded by the side arcs. For a lower h, the part of that
                // band above h is subtracted.
                double Sigma0 = (Math.Pow(2 * R, 2) * (2 * theta0 - Math.Sin(2 * theta0))) / 2;
                double Sigma00 = Sigma0 + (Math.Pow(0.375 * R, 2) * (angle30))
                    + (4 * R * Math.Sin(theta0) + 1.25 * R) * 0.375 * R * Math.Sin(angle30) / 2;
                return Sigma00 - ((Math.Pow(0.375 * R, 2) * theta2) + ((2.5 * R + 0.75 * R * Math.Cos(theta2)) * 0.375 * R * Math.Sin(theta2) / 2));
            }
            else
                    if (h < h3 + TOLLERANZA)
            {
                double temp = (h - R / 2) / R;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta3 = Math.Asin(temp);
                double Sigma0 = (Math.Pow(2 * R, 2) * (2 * theta0 - Math.Sin(2 * theta0))) / 2;
                double Sigma00 = Sigma0 + (Math.Pow(0.375 * R, 2) * (angle30))
                    + (4 * R * Math.Sin(theta0) + 1.25 * R) * 0.375 * R * Math.Sin(angle30) / 2;
                // Above R/2, the code adds the area of the radius-R circle between its centre line
                // and h, for both sides together: theta3*R^2 plus R*cos(theta3)*(h - R/2).
                return Sigma00 + (theta3 * R * R) + R * Math.Cos(theta3) * (h - R / 2);
            }

            SetError(Err.Internal);
            return 0;
        }
    }
}
