using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace selbeZa.core
{
    /// <summary>
    /// punto nello spazio (x,y,z)
    /// </summary>
    public class point3D
    {
        public double x, y, z;

        public point3D() { }
        public point3D(double x, double y) { this.x = x; this.y = y; }
        public point3D(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public point3D(point3D p) { x = p.x; y = p.y; z = p.z; }

        /// <summary>
        /// punto dal testo "x,y,z" (o "x;y;z", "x y z")
        /// </summary>
        public point3D(string s)
        {
            point3D[] p = makeArray(s == null ? null : s.Replace(';', ','));
            if (p.Length > 0) set(p[0]);
        }

        public bool Equal2D(point3D p, double prec) { return geometry.getDist(x, y, p.x, p.y) <= prec; }

        public void set(point3D p) { x = p.x; y = p.y; z = p.z; }

        public point2D get2D() { return new point2D(x, y); }

        // somma le sole coordinate x,y di p
        public void add2D(point3D p) { x += p.x; y += p.y; }

        public point3D toScale(double scale) { return new point3D(x * scale, y * scale, z * scale); }
        public point3D toScale(double scale, double scaleZ) { return new point3D(x * scale, y * scale, z * scaleZ); }

        public point3D toTranslate(double dx, double dy, double dz) { return new point3D(x + dx, y + dy, z + dz); }

        public static point3D[] toScale(point3D[] points, double scale)
        {
            if (points == null) return null;
            point3D[] res = new point3D[points.Length];
            for (int i = 1; i <= points.Length; i++)
                res[i - 1] = points[i - 1].toScale(scale);
            return res;
        }

        public static point3D[] getList3D(point2D[] points)
        {
            if (points == null) return null;
            point3D[] res = new point3D[points.Length];
            for (int i = 1; i <= points.Length; i++)
                res[i - 1] = new point3D(points[i - 1].x, points[i - 1].y, 0.0);
            return res;
        }

        public static double[,] toMatrix3D(point3D[] points) { return toMatrix3D(points, 1, 1, 1); }

        public static double[,] toMatrix3D(point3D[] points, double sx, double sy, double sz)
        {
            double[,] m = new double[points.Length, 3];
            for (int i = 1; i <= points.Length; i++)
            {
                m[i - 1, 0] = points[i - 1].x * sx;
                m[i - 1, 1] = points[i - 1].y * sy;
                m[i - 1, 2] = points[i - 1].z * sz;
            }
            return m;
        }

        public static double[,] toMatrix2D(point3D[] points)
        {
            double[,] m = new double[points.Length, 2];
            for (int i = 1; i <= points.Length; i++)
            {
                m[i - 1, 0] = points[i - 1].x;
                m[i - 1, 1] = points[i - 1].y;
            }
            return m;
        }

        /// <summary>
        /// punto della polilinea alla quota y (interpolato sul primo lato che la attraversa), null se nessuno
        /// </summary>
        public static point3D getByY(point3D[] points, double y, double prec)
        {
            if (points == null) return null;
            for (int i = 1; i <= points.Length; i++)
            {
                point3D p = points[i - 1];
                if (Math.Abs(p.y - y) <= prec) return new point3D(p);
                if (i < points.Length)
                {
                    point3D q = points[i];
                    if ((p.y - y) * (q.y - y) < 0)
                    {
                        double t = (y - p.y) / (q.y - p.y);
                        return new point3D(p.x + t * (q.x - p.x), y, p.z + t * (q.z - p.z));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// legge una lista di punti "x,y,z;x,y,z;..." (anche "x y z")
        /// </summary>
        public static point3D[] makeArray(string s)
        {
            List<point3D> res = new List<point3D>();
            if (string.IsNullOrEmpty(s)) return res.ToArray();
            foreach (string sp in s.Split(new char[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] c = sp.Trim().Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (c.Length < 2) continue;
                res.Add(new point3D(ExtConvert.ToDouble(c[0]), ExtConvert.ToDouble(c[1]), c.Length > 2 ? ExtConvert.ToDouble(c[2]) : 0.0));
            }
            return res.ToArray();
        }

        public static string ToJsonArray(point3D[] points, string format)
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 1; i <= points.Length; i++)
            {
                if (i > 1) sb.Append(",");
                sb.Append("[" + points[i - 1].x.ToString(format, CultureInfo.InvariantCulture) + "," + points[i - 1].y.ToString(format, CultureInfo.InvariantCulture) + "," + points[i - 1].z.ToString(format, CultureInfo.InvariantCulture) + "]");
            }
            sb.Append("]");
            return sb.ToString();
        }
    }
}
