/*
 * Describes a general section as a polyline in which each consecutive pair of points is one
 * segment and one zone. Width, wetted perimeter and area at depth h are built segment by segment.
 * calcValues stores a segment's x and y extents and its horizontal-per-vertical slope in shared
 * fields, which the get...Tratto helpers read immediately afterwards. Heights are measured from
 * Ymin, which getHTot, gethu and getQu refresh from the point bounds. S holds one coefficient per
 * point; setCoords resets it, then setMainZone and setK split it into left, main and right values.
 */
using selneNor.core;
using System;

namespace selviRen
{
    public class sezGen : sezIdr
    {
        point3D[] points = null;

        /// <summary>
        /// These are scratch results for the segment last passed to calcValues, and each call
        /// overwrites them.
        /// </summary>
        double ymin = 0, ymax = 0;
        double xmin = 0, xmax = 0;
        double scarpa;

        /// <summary>
        /// This is the lowest y among the points, and every segment height is taken relative to it.
        /// </summary>
        double Ymin = 0;
        /// <summary>
        /// These are the first and end vertices of the main zone. A value of 0 means no main zone
        /// has been set, in which case getS returns S[0] for every zone.
        /// </summary>
        int mainV1 = 0, mainV2 = 0;

        public sezGen()
        {
            code = 9; tipo = tiposez.gen;
        }

        public sezGen(string Name, TipoFormulaPL formula_pl, double S1) : base(Name, formula_pl, S1)
        {
            code = 9; tipo = tiposez.gen;
        }

        public override point2D[] getPoints()
        {
            return point2D.getList2D(points, 1, 1);
        }

        /// <summary>
        /// The array is new, but it holds the same point objects as coords, so the scaling below
        /// also changes the caller's points.
        /// </summary>
        public void setCoords(point3D[] coords, double scale)
        {
            points = new point3D[coords.Length];
            Array.Copy(coords, points, coords.Length);
            if (scale != 1)
            {
                foreach (var p in points)
                {
                    p.x *= scale;
                    p.y *= scale;
                }
            }
            // S is resized to one entry per point, and every entry is filled with the old S[0], so
            // all zones start with the same coefficient.
            double tmp = S[0];
            S = new double[coords.Length];
            for (int i = 1; i <= coords.Length; i++) S[i - 1] = tmp;
        }

        /// <summary>
        /// The zone is accepted only if 1 &lt; v1 &lt; v2 &lt; point count; otherwise the previous
        /// values are kept without notice. With 6 points, (2,4) is accepted but (1,4) is not.
        /// </summary>
        public void setMainZone(int v1, int v2)
        {
            if (points != null)
                if (v1 > 1 && v1 < points.Length)
                    if (v2 > v1 && v2 < points.Length)
                    {
                        mainV1 = v1;
                        mainV2 = v2;
                    }
        }

        /// <summary>
        /// Using the one-based counter i, entries before mainV1 get Kleft, entries from mainV1 to
        /// mainV2-1 get KMain, and the rest get KRight. For example, 6 entries with main zone (2,4)
        /// give {Kleft, KMain, KMain, KRight, KRight, KRight}. Nothing changes until setMainZone
        /// has succeeded.
        /// </summary>
        public void setK(double Kleft, double KMain, double KRight)
        {
            if (mainV1 != 0 && mainV2 != 0)
            {
                for (int i = 1; i <= S.Length; i++)
                    if (i < mainV1) S[i - 1] = Kleft;
                    else if (i >= mainV1 && i < mainV2) S[i - 1] = KMain;
                    else if (i >= mainV2) S[i - 1] = KRight;
            }

        }

        /// <summary>
        /// There is one zone per segment, so n points give n-1 zones.
        /// </summary>
        public override int getNZone()
        {
            if (!Object.Equals(points, null))
                return points.Length - 1;
            else return 0;
        }

        public override double getS(int i)
        {
            if (mainV1 == 0 || mainV2 == 0) return S[0];
            return S[i];
        }

        void calcValues(int i)
        {
            // The last index has no following point, so for that index the fields keep the
            // previous segment's values.
            if (i < points.Length - 1)
            {
                if (points[i + 1].x > points[i].x)
                {
                    xmin = points[i].x;
                    xmax = points[i + 1].x;
                }
                else
                {
                    xmin = points[i + 1].x;
                    xmax = points[i].x;
                }
                if (points[i + 1].y > points[i].y)
                {
                    ymin = points[i].y - Ymin;
                    ymax = points[i + 1].y - Ymin;
                }
                else
                {
                    ymin = points[i + 1].y - Ymin;
                    ymax = points[i].y - Ymin;
                }
                // A horizontal segment has no height, so scarpa is set to 0 and the helpers treat
                // the segment as fully spanned once h reaches it.
                if (ymax - ymin != 0)
                    scarpa = (xmax - xmin) / (ymax - ymin);
                else scarpa = 0;
            }
        }

        double getCordaTratto(double h, int i)
        {
            double ris = 0;
            calcValues(i);

            // Below the segment nothing is wet. Above it, or if it is flat, its whole horizontal
            // extent counts. Within it, the wet run grows at scarpa per unit depth; for example,
            // the segment (0,0)-(2,1) at h 0.5 gives 1.
            if (h < ymin) ris += 0;
            else if (h > ymax || ymax - ymin == 0) ris += xmax - xmin;
            else ris += (h - ymin) * scarpa;



            return ris;
        }

        double getChiTratto(double h, int i)
        {
            calcValues(i);

            // Above the segment, the whole segment is wetted. Within it, the wetted length is the
            // hypotenuse of the wet rise and the wet run.
            if (h < ymin) return 0;
            else if (h > ymax || ymax - ymin == 0) return ExtMath.hypot(xmax - xmin, ymax - ymin);
            else return ExtMath.hypot(h - ymin, (h - ymin) * scarpa);
        }

        double getSigmaTratto(double h, int i)
        {
            calcValues(i);

            // Above the segment, the area is a trapezoid whose parallel sides are the water depths
            // over its two ends, (h-ymax) and (h-ymin). For example, the segment (0,0)-(2,1) at h
            // 2 gives (1+2)*2/2 = 3. Within the segment, the area is the wetted triangle.
            if (h < ymin) return 0;
            else if (h > ymax || ymax - ymin == 0) return (h - ymax + (h - ymin)) * (xmax - xmin) / 2;
            else return ((h - ymin) * (h - ymin) * scarpa) / 2;
        }

        public override double getHTot()
        {
            if (points == null) return 0;
            else
            {
                // bounds[1] and bounds[3] are used as the lowest and highest y. Ymin is refreshed
                // here as a side effect.
                double[] bounds = geometry.getBounds(points);
                Ymin = bounds[1];
                if (!Object.Equals(bounds, null))
                    return (bounds[3] - bounds[1]);
                else return 0;
            }
        }

        /// <summary>
        /// The width sums every segment, whereas chi and sigma below handle only the single zone z.
        /// </summary>
        public override double getCorda(double h)
        {
            double ris = 0;
            int nzone = getNZone();
            for (int z = 0; z < nzone; z++)
                ris += getCordaTratto(h, z);
            return ris;
        }

        public override double chi(double h, int z)
        {
            double ris = 0;
            ris = getChiTratto(h, z);
            return ris;
        }

        public override double sigma(double h, int z)
        {
            double ris = 0;
            ris = getSigmaTratto(h, z);
            return ris;
        }

        /// <summary>
        /// Ymin is refreshed before the base computation, because the per-segment helpers measure
        /// depth from it.
        /// </summary>
        public override double gethu(double Q, double Ipend)
        {
            double[] bounds = geometry.getBounds(points);
            Ymin = bounds[1];
            return base.gethu(Q, Ipend);
        }

        public override double getQu(double h, double IPend)
        {
            double[] bounds = geometry.getBounds(points);
            Ymin = bounds[1];
            return base.getQu(h, IPend);
        }
    }
}
