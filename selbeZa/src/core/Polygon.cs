/*
 * Plane polygon as a list of point3D vertices, with ear-clipping triangulation on x and y and
 * helpers that insert or remove a vertex by 1-based index. makeTriangoli first cleans the vertices
 * with trasform2Standard. It then takes the winding from the signed area and clips ears until
 * three vertices remain. insertVertex and removeVertex work on a list built from the input array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa.core
{
    /// <summary>
    /// poligono piano (lista dei vertici)
    /// </summary>
    public class Polygon
    {
        public List<point3D> vertici;

        public Polygon() { vertici = new List<point3D>(); }
        public Polygon(IEnumerable<point3D> points) { vertici = points.Select(p => new point3D(p)).ToList(); }

        public bool isTriangle() { return vertici.Count == 3; }

        /// <summary>
        /// scompone il poligono semplice in triangoli (taglio delle orecchie)
        /// </summary>
        public static List<Polygon> makeTriangoli(Polygon poly)
        {
            List<Polygon> res = new List<Polygon>();
            List<point3D> v = trasform2Standard(poly.vertici.ToArray()).ToList();
            // Fewer than three distinct vertices give an empty result.
            if (v.Count < 3) return res;
            double area = 0;
            // Shoelace sum, equal to twice the signed area. Positive means counter-clockwise.
            for (int i = 0; i < v.Count; i++)
                area += v[i].x * v[(i + 1) % v.Count].y - v[(i + 1) % v.Count].x * v[i].y;
            // Multiplying every cross product by verso lets both windings use the same "> 0 means
            // convex" test.
            double verso = area >= 0 ? 1 : -1;
            // The loop is capped at n² tries. If no ear is found in time, more than three vertices
            // remain and the final step below adds nothing for them.
            int guard = v.Count * v.Count;
            int k = 0;
            while (v.Count > 3 && guard-- > 0)
            {
                int n = v.Count;
                point3D a = v[(k + n - 1) % n], b = v[k % n], c = v[(k + 1) % n];
                // b is a candidate ear only if the turn a→b→c is convex for the polygon's winding.
                bool ear = verso * cross(a, b, c) > 0;
                for (int j = 0; ear && j < n; j++)
                {
                    point3D p = v[j];
                    if (p == a || p == b || p == c) continue;
                    // A candidate is rejected if any other vertex lies inside the triangle or on
                    // its edges (>= 0).
                    if (verso * cross(a, b, p) >= 0 && verso * cross(b, c, p) >= 0 && verso * cross(c, a, p) >= 0) ear = false;
                }
                if (ear)
                {
                    Polygon t = new Polygon();
                    t.vertici.AddRange(new point3D[] { a, b, c });
                    res.Add(t);
                    // Removes b. The next vertex slides into index k, so it is tried next without
                    // advancing k.
                    v.RemoveAt(k % n);
                }
                else
                    k++;
                // Wraps k back into range after the list shrinks or k passes the end.
                k = v.Count > 0 ? k % v.Count : 0;
            }
            if (v.Count == 3)
            {
                Polygon t = new Polygon();
                t.vertici.AddRange(v);
                res.Add(t);
            }
            return res;
        }

        static double cross(point3D o, point3D a, point3D b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }

        /// <summary>
        /// elimina i vertici consecutivi coincidenti e l'ultimo se ripete il primo
        /// </summary>
        public static point3D[] trasform2Standard(point3D[] points)
        {
            if (points == null) return null;
            List<point3D> res = new List<point3D>();
            foreach (point3D p in points)
                if (res.Count == 0 || geometry.getDist(res[res.Count - 1], p, true) > geometry.PREC)
                    res.Add(p);
            // A closing vertex that repeats the first is dropped, but only when more than two
            // points remain.
            if (res.Count > 2 && geometry.getDist(res[0], res[res.Count - 1], true) <= geometry.PREC)
                res.RemoveAt(res.Count - 1);
            return res.ToArray();
        }

        /// <summary>
        /// inserisce il vertice (x,y) come vertice n. index (da 1)
        /// </summary>
        public static point3D[] insertVertex(point3D[] points, int index, double x, double y)
        {
            List<point3D> res = new List<point3D>(points);
            // The 1-based index is clamped to 1..Count+1. For example, index 0 inserts at the
            // front and index 99 appends.
            int i = Math.Max(0, Math.Min(index - 1, res.Count));
            // The new vertex takes z from the vertex it displaces, or from the last one when
            // appending, and 0 for an empty list.
            double z = res.Count > 0 ? res[Math.Min(i, res.Count - 1)].z : 0.0;
            res.Insert(i, new point3D(x, y, z));
            return res.ToArray();
        }

        /// <summary>
        /// elimina il vertice n. index (da 1)
        /// </summary>
        public static point3D[] removeVertex(point3D[] points, int index)
        {
            // An out-of-range index returns the input array itself, unchanged.
            if (index < 1 || index > points.Length) return points;
            List<point3D> res = new List<point3D>(points);
            res.RemoveAt(index - 1);
            return res.ToArray();
        }
    }
}
