/*
 * Computes width, wetted perimeter and area against depth for an outline made of three arcs, with
 * r = D/2. A bottom arc of radius 2r is centred at height 2r and runs up to h1. Two side arcs of
 * radius 2r have centres at height r, offset r to the far side of the axis, and run up to h2 = r.
 * A top half circle of radius r, centred at height r, runs up to h3 = 2r. Each method picks the
 * band containing h with TOLLERANZA slack and clamps the Asin or Acos argument into [-1, 1].
 */
using System;

namespace selviRen
{
    public class sezSwiss : sezCirc
    {
        public sezSwiss()
        {
            code = 3; tipo = tiposez.swiss;
        }

        public sezSwiss(string Name, double D, TipoFormulaPL formula_pl, double S1)
            : base(Name, D, formula_pl, S1)
        {
            code = 3; tipo = tiposez.swiss;
            this.D = D;
        }

        public override double getCorda(double h)
        {
            // Only exact equality with 0 or getHTot returns zero width.
            if (h == 0 || h == getHTot()) return 0;

            double r = D / 2;
            double alpha = 0.5 * Math.Asin(3 / 4d);
            // alpha is the half-angle of the bottom arc, and h1 is the height at that angle on the
            // radius-2r circle.
            double h1 = 2 * r * (1 - Math.Cos(alpha));

            double h2 = r;
            double h3 = 2 * r;

            if (h < h1 + TOLLERANZA)
            {
                double temp = ((2 * r) - h) / (2 * r);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double beta = Math.Acos(temp);
                return 4 * r * Math.Sin(beta);
            }
            else if (h < h2 + TOLLERANZA)
            {
                double temp = (r - h) / (2 * r);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double beta = Math.Asin(temp);
                // The half-width is each side arc's horizontal reach, 2r*cos(beta), minus the r
                // offset of its centre, and it is doubled for both sides.
                return ((2 * r * Math.Cos(beta)) - r) * 2;
            }
            else if (h < h3 + TOLLERANZA)
            {
                double temp = (h - r) / r;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double beta = Math.Asin(temp);
                return 2 * r * Math.Cos(beta);
            }

            // Depths above h3 plus the tolerance flag an internal error and return width 0.
            SetError(Err.Internal);
            return 0;
        }

        public override double chi(double h, int i)
        {
            double r = D / 2;
            double alpha = 0.5 * Math.Asin(3 / 4d);
            double h1 = 2 * r * (1 - Math.Cos(alpha));
            // theta1 is the side-arc angle at h1, and the upper perimeter and area bands build on
            // it.
            double theta1 = Math.Asin((r - h1) / (2 * r));

            double h2 = r;
            double h3 = 2 * r;

            if (h < h1 + TOLLERANZA)
            {
                double temp = (1 - (h / (2 * r)));
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double beta = Math.Acos(temp);
                // On the bottom arc, the wetted length is the radius 2r times the full angle
                // 2*beta.
                return 2 * r * 2 * beta;
            }
            else if (h < h2 + TOLLERANZA)
            {
                double temp = (r - h) / (2 * r);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Asin(temp);
                // This is the perimeter at h1 plus both side arcs from theta1 down to theta2,
                // which reaches 0 at h = r.
                double chi1 = (2 * r * 2 * alpha) + (4 * r * theta1) - (4 * r * theta2);
                return chi1;
            }
            else if (h < h3 + TOLLERANZA)
            {
                double temp = (h - r) / r;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta3 = Math.Asin(temp);
                // Both radius-r arcs up to theta3 are added. h is not capped here, so depths past
                // h3 plus the tolerance reach SetError.
                return (2 * r * 2 * alpha) + (4 * r * theta1) + (2 * r * theta3);
            }

            SetError(Err.Internal);
            return 0;
        }

        public override double sigma(double h, int i)
        {
            double r = D / 2;
            double alpha = 0.5 * Math.Asin(3 / 4d);
            double h1 = 2 * r * (1 - Math.Cos(alpha));
            double theta1 = Math.Asin((r - h1) / (2 * r));

            double h2 = r;
            double h3 = 2 * r;

            if (h < h1 + TOLLERANZA)
            {
                double temp = (1 - (h / (2 * r)));
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Acos(temp);
                // This is the area of the radius-2r circular segment with half-angle theta2.
                return (Math.Pow(2 * r, 2) * ((2 * theta2) - Math.Sin(2 * theta2))) / 2;
            }
            else if (h < h2 + TOLLERANZA)
            {
                double temp = (r - h) / (2 * r);
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta2 = Math.Asin(temp);
                // sigma2 is the area at h = r: the bottom segment plus the band between h1 and r
                // bounded by the side arcs. The bracketed term subtracted from it is the part of
                // that band still above h.
                double sigma1 = (Math.Pow(2 * r, 2) * ((2 * alpha) - Math.Sin(2 * alpha))) / 2;
                double sigma2 = sigma1 + Math.Pow(2 * r, 2) * theta1 - ((r - h1) * 2 * r * Math.Cos(theta1))
                    + 4 * r * Math.Sin(alpha) * (r - h1);
                return sigma2 - ((Math.Pow(2 * r, 2) * theta2) - ((r - h) * 2 * r * Math.Cos(theta2))
                    + ((2 * r * Math.Cos(theta2) - r) * 2 * (r - h)));
            }
            else if (h < h3 + TOLLERANZA)
            {
                double temp = (h - r) / r;
                if (temp > 1) temp = 1;
                else if (temp < -1) temp = -1;
                double theta3 = Math.Asin(temp);
                double sigma1 = (Math.Pow(2 * r, 2) * ((2 * alpha) - Math.Sin(2 * alpha))) / 2;
                double sigma2 = sigma1 + Math.Pow(2 * r, 2) * theta1 - ((r - h1) * 2 * r * Math.Cos(theta1))
                    + 4 * r * Math.Sin(alpha) * (r - h1);
                // Above r, the code adds the area of the radius-r circle between its centre line
                // and h to the area at r.
                return sigma2 + ((theta3) * r * r) + r * Math.Cos(theta3) * (h - r);
            }

            SetError(Err.Internal);
            return 0;
        }
    }
}
