/*
 * Models an egg-shaped section of total height D built from three circular arcs, with d = D/3. A
 * bottom circle of diameter d runs up to hlim = 0.2d, side arcs of radius 3d run up to 2d, where
 * the width peaks at 2d, and a top semicircle of radius d runs up to 3d. getCorda, chi and sigma
 * each pick the zone holding h, after treating depths above 3d as 3d, and return width, wetted
 * perimeter and area. getPoints traces the outline from those widths, with the bottom at the
 * origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using std = global::System.Math;

namespace selbeZa
{
    public class sezOvoid : sezCirc
    {
        public sezOvoid()
        {
            code = 2;
            tipo = tiposez.ovoid;
        }

        /// <summary>
        /// The base constructor already stores D; this constructor overrides only code and tipo.
        /// </summary>
        public sezOvoid(string Name,double D,TipoFormulaPL formula_pl, double S1) : base(Name,D,formula_pl, S1)
        {
            code = 2;
            tipo = tiposez.ovoid;
            this.D = D;
        }
        public override double getCordaMax()
        {
            return (2d / 3) * D;
        }

        public override double getCorda(double h)
        {
            double Ht = getHTot();
            if (h == 0 || h == Ht) return 0;
            double d = D / 3;
            // atan(0.75) has sine 0.6 and cosine 0.8, so hlim = 2d(1 - 0.9) = 0.2d, where the
            // bottom circle meets the side arcs.
            double alfa = std.Atan(0.75);
            double hlim = 2 * d * (1 - 1.5 * std.Sin(alfa));
            double hlim2 = 2 * d;
            double hlim3 = 3 * d;
            if (h > hlim3) h = hlim3;

            if (h < hlim + TOLLERANZA)
            {
                // Bottom circle of radius d/2. With d = 1 and h = 0.2, the cosine is 0.6, the sine
                // is 0.8 and the width is 0.8.
                double costetalim = 1 - 2 * h / d;
                if (costetalim > 1)
                    costetalim = 1;
                else if (costetalim < -1)
                {
                    costetalim = -1;
                }
                double tetalim = std.Acos(costetalim);
                return d * std.Sin(tetalim);
            }
            else if (h < hlim2 + TOLLERANZA)
            {
                double ret3 = (2 * d - h) / (3 * d);
                if (ret3 > 1)
                    ret3 = 1;
                else if (ret3 < -1)
                {
                    ret3 = -1;
                }
                double teta2 = std.Asin(ret3);
                // Side arcs of radius 3d centred at height 2d. At h = 0.2d, sin(teta2) = 0.6 and
                // the width is 2(2.4d - 2d) = 0.8d, matching the bottom zone; at h = 2d the width
                // is 2d.
                return 2 * (3 * d * std.Cos(teta2) - 2 * d);
            }
            else if (h < hlim3 + TOLLERANZA)
            {
                double ret = (h - 2 * d) / d;
                if (ret > 1)
                    ret = 1;
                else if (ret < -1)
                {
                    ret = -1;
                }
                double teta = Math.Acos(ret);

                // Top semicircle of radius d centred at height 2d: the width is 2d at h = 2d and 0
                // at h = 3d.
                return 2 * d * std.Sin(teta);
            }

            // Reached only when no comparison holds, which after the clamp happens only for a NaN
            // depth or a TOLLERANZA that is not positive.
            SetError(Err.Internal);
            return 0;
        }

        public override double chi(double h, int i)
        {
            double d = D / 3;
            double alfa = std.Atan(0.75);
            double hlim = 2 * d * (1 - 1.5 * std.Sin(alfa));
            // tetalim is the half-angle of the bottom arc at hlim, acos(0.6) = pi/2 - alfa.
            double tetalim = std.Acos(1 - 2 * hlim / d);
            double hlim2 = 2 * d;
            double hlim3 = 3 * d;

            if (h > hlim3) h = hlim3;
            if (h < hlim + TOLLERANZA)
            {
                double costetalim = 1 - 2 * h / d;
                if (costetalim > 1)
                    costetalim = 1;
                else if (costetalim < -1)
                {
                    costetalim = -1;
                }
                double tetalim2 = std.Acos(costetalim);
                return d * tetalim2;
            }
            else if (h < hlim2 + TOLLERANZA)
            {
                double ret3 = (2 * d - h) / (3 * d);
                if (ret3 > 1)
                    ret3 = 1;
                else if (ret3 < -1)
                {
                    ret3 = -1;
                }
                double teta3 = std.Asin(ret3);
                // Adds both side arcs, each 3d(alfa - teta3), to the full bottom arc d*tetalim. At
                // h = hlim, teta3 = alfa, so nothing is added and the perimeter stays continuous.
                double teta4 = 6 * d * alfa + d * tetalim;
                return teta4 - 6 * d * teta3;
            }
            else if (h < hlim3 + TOLLERANZA)
            {
                double ret2 = (h - 2 * d) / d;
                if (ret2 > 1)
                    ret2 = 1;
                else if (ret2 < -1)
                {
                    ret2 = -1;
                }
                double teta1 = std.Acos(ret2);
                // Adds the top arc 2d(pi/2 - teta1) to the perimeter at 2d, adding pi*d, half the
                // circumference, at h = 3d.
                return d * tetalim + 6 * d * alfa + Math.PI * d - 2 * d * teta1;
            }

            SetError(Err.Internal);
            return 0;
        }

        public override double sigma(double h, int i)
        {
            double d = D / 3;
            double alfa = std.Atan(0.75);
            double hlim = 2 * d * (1 - 1.5 * std.Sin(alfa));
            double tetalim = std.Acos(1 - 2 * hlim / d);
            double eps = 2 * (Math.PI / 2 - alfa) - std.Sin(2 * (Math.PI / 2 - alfa));
            double hlim2 = 2 * d;
            double hlim3 = 3 * d;
            // ang and ang1 are (phi - sin phi) for phi = 2*alfa and phi = pi - 2*alfa; they build
            // the fixed area below h = 2d.
            double ang = 2 * alfa - std.Sin(2 * alfa);
            double ang1 = 2 * (Math.PI / 2 - alfa) - std.Sin(2 * (Math.PI / 2 - alfa));

            if (h > hlim3) h = hlim3;
            if (h < hlim + TOLLERANZA)
            {
                double ret1 = 1 - 2 * h / d;
                if (ret1 > 1)
                    ret1 = 1;
                else if (ret1 < -1)
                {
                    ret1 = -1;
                }
                double teta1 = std.Acos(ret1);
                // Segment of the bottom circle of radius d/2 with central angle 2*teta1.
                return std.Pow(d / 2, 2) * (2 * teta1 - std.Sin(2 * teta1)) / 2;
            }
            else if (h < hlim2 + TOLLERANZA)
            {
                double ret2 = (2 * d - h) / (3 * d);
                if (ret2 > 1)
                    ret2 = 1;
                else if (ret2 < -1)
                {
                    ret2 = -1;
                }
                double teta2 = std.Asin(ret2);
                double a = 2 * teta2 - std.Sin(2 * teta2);
                double a1 = 0.5 * D * D * ang + 1.5 * d * d * std.Sin(2 * alfa) + 0.5 * (d / 2) * (d / 2) * ang1;
                // a1 is the area up to 2d, and the subtracted bracket is the part between h and
                // 2d. At h = hlim the bracket is 4.5d^2*ang + 1.44d^2, which leaves
                // 0.5(d/2)^2*ang1, the bottom zone's value there.
                return a1 - (0.5 * std.Pow(3 * d, 2) * a + 3 * d * std.Sin(teta2) * (3 * d * std.Cos(teta2) - 2 * d) * 2);
            }
            else if (h < hlim3 + TOLLERANZA)
            {
                double ret3 = (h - 2 * d) / d;
                if (ret3 > 1)
                    ret3 = 1;
                else if (ret3 < -1)
                {
                    ret3 = -1;
                }
                double teta3 = std.Acos(ret3);
                double a2 = 0.5 * D * D * ang + 1.5 * d * d * std.Sin(2 * alfa) + 0.5 * (d / 2) * (d / 2) * ang1;
                // Adds the half disc of radius d minus the segment above h, giving a2 + pi*d^2/2
                // at h = D.
                return a2 + (Math.PI * d * d / 2 - 0.5 * d * d * (2 * teta3 - std.Sin(2 * teta3)));
            }

            SetError(Err.Internal);
            return 0;
        }

        public override point2D[] getPoints()
        {
            List<point2D> punti = new List<point2D>();
            punti.Add(new point2D(0, 0));
            // Steps are 0.01 in the units of D, so the point count grows with D: D = 3 gives about
            // 300 points per side. The right side is traced upward, then the left side downward,
            // ending back at (0, 0).
            for (double i = 0.01; i <= getHTot(); i = i + 0.01)
            {
                punti.Add(new point2D(getCorda(i) / 2, i));
            }
            for (double i = getHTot(); i >= 0.01; i = i - 0.01)
            {
                punti.Add(new point2D(-getCorda(i) / 2, i));
            }
            punti.Add(new point2D(0, 0));
            return punti.ToArray();
        }

        public override point2D[] getCordaPoints(double h)
        {
            point2D[] p = new point2D[2];
            double c = getCorda(h);
            double d = D / 3;
            // Unlike sezCirc, the chord is placed at y = h, matching this outline with the bottom
            // at the origin.
            p[0] = new point2D(-c / 2, h);
            p[1] = new point2D(c / 2, h);
            return p;
        }
    }
}
