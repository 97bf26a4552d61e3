using System;
using System.Collections.Generic;

namespace selbeZa.core
{
    /// <summary>
    /// punto nel piano (x,y)
    /// </summary>
    public class point2D
    {
        public double x, y;

        public point2D() { }
        public point2D(double x, double y) { this.x = x; this.y = y; }
        public point2D(point2D p) { x = p.x; y = p.y; }

        public void set(double x, double y) { this.x = x; this.y = y; }
        public void set(point2D p) { x = p.x; y = p.y; }

        public double getDist(point2D p) { return geometry.getDist(x, y, p.x, p.y); }

        public static point2D[] getList2D(point3D[] points, double sx, double sy)
        {
            if (points == null) return null;
            point2D[] res = new point2D[points.Length];
            for (int i = 1; i <= points.Length; i++)
                res[i - 1] = new point2D(points[i - 1].x * sx, points[i - 1].y * sy);
            return res;
        }

        /// <summary>
        /// elimina i punti consecutivi coincidenti
        /// </summary>
        public static point2D[] removeDuplicate(point2D[] points)
        {
            List<point2D> res = new List<point2D>();
            foreach (point2D p in points)
                if (res.Count == 0 || geometry.getDist(res[res.Count - 1].x, res[res.Count - 1].y, p.x, p.y) > geometry.PREC)
                    res.Add(p);
            return res.ToArray();
        }

        public static int xcompare(point2D a, point2D b) { return a.x.CompareTo(b.x); }

        /// <summary>
        /// coordinate in sequenza x1,y1,x2,y2...
        /// </summary>
        public static double[] toDArray(point2D[] points)
        {
            double[] d = new double[points.Length * 2];
            for (int i = 1; i <= points.Length; i++)
            {
                d[2 * (i - 1)] = points[i - 1].x;
                d[2 * (i - 1) + 1] = points[i - 1].y;
            }
            return d;
        }
    }
}
