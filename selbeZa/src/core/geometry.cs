using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa.core
{
    /// <summary>
    /// funzioni di geometria piana (angoli in radianti dove non indicato)
    /// </summary>
    public static class geometry
    {
        public const double PREC = 0.001;

        public static double getDist(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        public static double getDist(point3D p1, point3D p2, bool b3D)
        {
            if (b3D) return calcDist3D(p1, p2);
            return getDist(p1.x, p1.y, p2.x, p2.y);
        }

        public static double calcDist(double x1, double y1, double x2, double y2) { return getDist(x1, y1, x2, y2); }

        public static double calcDist(point3D p1, point3D p2) { return getDist(p1.x, p1.y, p2.x, p2.y); }

        public static double calcDist3D(point3D p1, point3D p2)
        {
            return Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y) + (p2.z - p1.z) * (p2.z - p1.z));
        }

        /// <summary>
        /// angolo in radianti della direzione da (x1,y1) a (x2,y2)
        /// </summary>
        public static double calcAngle(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1);
        }

        /// <summary>
        /// angolo in B (radianti, 0..2PI) misurato da BA a BC in senso orario, come le letture di una poligonale
        /// </summary>
        public static double getVertexAngleRAD(point3D A, point3D B, point3D C)
        {
            double a = calcAngle(B.x, B.y, A.x, A.y) - calcAngle(B.x, B.y, C.x, C.y);
            while (a < 0) a += 2 * Math.PI;
            while (a >= 2 * Math.PI) a -= 2 * Math.PI;
            return a;
        }

        /// <summary>
        /// area (valore assoluto) del poligono
        /// </summary>
        public static double calcArea(double[] x, double[] y)
        {
            return Math.Abs(signedArea(x, y));
        }

        public static double calcArea(point3D[] points)
        {
            return calcArea(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray());
        }

        static double signedArea(double[] x, double[] y)
        {
            double a = 0;
            int n = x.Length;
            for (int i = 1; i <= n; i++)
            {
                int j = i % n;
                a += x[i - 1] * y[j] - x[j] * y[i - 1];
            }
            return a / 2;
        }

        public static double calcPerimetro(double[] x, double[] y)
        {
            double p = 0;
            int n = x.Length;
            for (int i = 1; i <= n; i++)
            {
                int j = i % n;
                p += getDist(x[i - 1], y[i - 1], x[j], y[j]);
            }
            return p;
        }

        /// <summary>
        /// {area, xg, yg} del poligono
        /// </summary>
        public static double[] calcGeometriaPoligono(double[] x, double[] y)
        {
            int n = x.Length;
            if (n == 0) return null;
            double a = signedArea(x, y);
            if (Math.Abs(a) < 1e-12)
                return new double[] { 0, x.Average(), y.Average() };
            double cx = 0, cy = 0;
            for (int i = 1; i <= n; i++)
            {
                int j = i % n;
                double f = x[i - 1] * y[j] - x[j] * y[i - 1];
                cx += (x[i - 1] + x[j]) * f;
                cy += (y[i - 1] + y[j]) * f;
            }
            return new double[] { Math.Abs(a), cx / (6 * a), cy / (6 * a) };
        }

        /// <summary>
        /// {lunghezza, x e y del punto medio, angolo in gradi del lato che lo contiene}
        /// </summary>
        public static double[] calcGeometriaPolilinea(double[] x, double[] y)
        {
            int n = x.Length;
            if (n == 0) return null;
            double len = 0;
            for (int i = 2; i <= n; i++)
                len += getDist(x[i - 2], y[i - 2], x[i - 1], y[i - 1]);
            if (n == 1) return new double[] { 0, x[0], y[0], 0 };
            double half = len / 2, prg = 0;
            for (int i = 2; i <= n; i++)
            {
                double l = getDist(x[i - 2], y[i - 2], x[i - 1], y[i - 1]);
                if (prg + l >= half && l > 0)
                {
                    double t = (half - prg) / l;
                    return new double[] { len, x[i - 2] + t * (x[i - 1] - x[i - 2]), y[i - 2] + t * (y[i - 1] - y[i - 2]),
                        calcAngle(x[i - 2], y[i - 2], x[i - 1], y[i - 1]) * 180 / Math.PI };
                }
                prg += l;
            }
            return new double[] { len, x[n - 1], y[n - 1], calcAngle(x[n - 2], y[n - 2], x[n - 1], y[n - 1]) * 180 / Math.PI };
        }

        public static double calcLenPolilinea(point3D[] points) { return getLung(points, false); }

        public static double getLung(point3D[] points, bool b3D)
        {
            double l = 0;
            if (points == null) return l;
            for (int i = 2; i <= points.Length; i++)
                l += getDist(points[i - 2], points[i - 1], b3D);
            return l;
        }

        /// <summary>
        /// {xmin, ymin, xmax, ymax}
        /// </summary>
        public static double[] getBounds(point3D[] points)
        {
            if (points == null || points.Length == 0) return null;
            return new double[] { points.Min(p => p.x), points.Min(p => p.y), points.Max(p => p.x), points.Max(p => p.y) };
        }

        /// <summary>
        /// {larghezza (dx), altezza (dy)} dell'ingombro
        /// </summary>
        public static double[] calcDim(point3D[] points)
        {
            double[] b = getBounds(points);
            if (b == null) return null;
            return new double[] { b[2] - b[0], b[3] - b[1] };
        }

        public static bool isPointInArea(point3D[] points, double x, double y)
        {
            if (points == null) return false;
            bool inside = false;
            int n = points.Length;
            for (int i = 0, j = n - 1; i < n; j = i++)
            {
                if (((points[i].y > y) != (points[j].y > y)) &&
                    (x < (points[j].x - points[i].x) * (y - points[i].y) / (points[j].y - points[i].y) + points[i].x))
                    inside = !inside;
            }
            return inside;
        }

        public static bool isPointInArea(point2D[] points, double x, double y)
        {
            return isPointInArea(point3D.getList3D(points), x, y);
        }

        /// <summary>
        /// coordinate globali del punto locale p in un riferimento con origine o ruotato di rot (radianti)
        /// </summary>
        public static point3D trasformCoords(point3D o, double rot, point3D p)
        {
            double c = Math.Cos(rot), s = Math.Sin(rot);
            return new point3D(o.x + p.x * c - p.y * s, o.y + p.x * s + p.y * c, o.z + p.z);
        }

        /// <summary>
        /// inclinazioni {rotX, rotY} (radianti) di un piano con pendenze pendX, pendY lungo gli assi locali ruotati di rotZ
        /// </summary>
        public static double[] calcInclinazioniPianoInclinato(double rotZ, double pendX, double pendY)
        {
            double gx = Math.Tan(pendX), gy = Math.Tan(pendY);
            double c = Math.Cos(rotZ), s = Math.Sin(rotZ);
            return new double[] { Math.Atan(gx * s + gy * c), Math.Atan(gx * c - gy * s) };
        }

        /// <summary>
        /// area sottesa dal profilo (x progressiva, y quota) tra x1 e x2
        /// </summary>
        public static double getAreaProfilo(point2D[] profilo, double x1, double x2)
        {
            double a = 0;
            if (profilo == null) return a;
            for (int i = 2; i <= profilo.Length; i++)
            {
                point2D p = profilo[i - 2], q = profilo[i - 1];
                double xa = Math.Max(Math.Min(p.x, q.x), x1), xb = Math.Min(Math.Max(p.x, q.x), x2);
                if (xb <= xa || q.x == p.x) continue;
                double ya = p.y + (xa - p.x) * (q.y - p.y) / (q.x - p.x);
                double yb = p.y + (xb - p.x) * (q.y - p.y) / (q.x - p.x);
                a += (ya + yb) / 2 * (xb - xa);
            }
            return a;
        }

        /// <summary>
        /// intersezioni tra i lati delle due polilinee, null se nessuna
        /// </summary>
        public static point2D[] intersecaPolilinee(point2D[] p1, point2D[] p2)
        {
            List<point2D> res = new List<point2D>();
            retta r1 = new retta(true), r2 = new retta(true);
            for (int i = 2; i <= p1.Length; i++)
            {
                r1.set(p1[i - 2].x, p1[i - 2].y, p1[i - 1].x, p1[i - 1].y);
                for (int j = 2; j <= p2.Length; j++)
                {
                    r2.set(p2[j - 2].x, p2[j - 2].y, p2[j - 1].x, p2[j - 1].y);
                    double[] q = r1.interseca(r2);
                    if (q != null && !res.Any(p => getDist(p.x, p.y, q[0], q[1]) < PREC))
                        res.Add(new point2D(q[0], q[1]));
                }
            }
            return res.Count > 0 ? res.ToArray() : null;
        }

        /// <summary>
        /// intersezioni dei lati del poligono (chiuso) con la retta r, null se nessuna
        /// </summary>
        public static point3D[] intersecaPoly(point3D[] poly, retta r)
        {
            List<point3D> res = new List<point3D>();
            retta lato = new retta(true);
            int n = poly.Length;
            for (int i = 1; i <= n; i++)
            {
                point3D a = poly[i - 1], b = poly[i % n];
                if (getDist(a.x, a.y, b.x, b.y) < PREC) continue;
                lato.set(a.x, a.y, b.x, b.y);
                point3D q = lato.interseca2(r);
                if (q != null && !res.Any(p => getDist(p.x, p.y, q.x, q.y) < PREC))
                    res.Add(q);
            }
            return res.Count > 0 ? res.ToArray() : null;
        }

        /// <summary>
        /// come sopra, lista vuota se nessuna
        /// </summary>
        public static point2D[] intersecaPoly(point2D[] poly, retta r)
        {
            point3D[] res = intersecaPoly(point3D.getList3D(poly), r);
            return res == null ? new point2D[0] : point2D.getList2D(res, 1, 1);
        }

        /// <summary>
        /// ordina i punti per x e poi per y (col 1: per y e poi per x); order 1 decrescente
        /// </summary>
        public static point3D[] sortPoly(point3D[] points, int col, int order)
        {
            IEnumerable<point3D> s = col == 1 ? points.OrderBy(p => p.y).ThenBy(p => p.x) : points.OrderBy(p => p.x).ThenBy(p => p.y);
            point3D[] res = s.ToArray();
            if (order == 1) Array.Reverse(res);
            return res;
        }

        /// <summary>
        /// inviluppo convesso (catena monotona) di punti ordinati per x e y; poligono chiuso in senso antiorario
        /// </summary>
        public static point3D[] chainHull(point3D[] P)
        {
            int n = P.Length;
            if (n < 3) return null;
            point3D[] H = new point3D[2 * n];
            int k = 0;
            for (int i = 0; i < n; i++)
            {
                while (k >= 2 && cross(H[k - 2], H[k - 1], P[i]) <= 0) k--;
                H[k++] = P[i];
            }
            for (int i = n - 2, t = k + 1; i >= 0; i--)
            {
                while (k >= t && cross(H[k - 2], H[k - 1], P[i]) <= 0) k--;
                H[k++] = P[i];
            }
            return H.Take(k).ToArray();
        }

        static double cross(point3D o, point3D a, point3D b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }
    }
}
