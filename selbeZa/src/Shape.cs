/*
 * Builds cross-section outline vertices whose insertion point pto is the bottom centre. Polygons
 * are open (the first vertex isn't repeated) and run from pto to the right, up, across and back
 * down.
 */
using DocumentFormat.OpenXml.Drawing.Diagrams;
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class Shape
    {
        /// <summary>
        /// Returns the outer rectangle (B+2s wide, H+2s high) and the inner B×H opening raised by
        /// s. With pto (0,0), B=2, H=1, s=0.5, the outer spans x ±1.5, y 0..2, and the inner x ±1,
        /// y 0.5..1.5.
        /// </summary>
        public static List<point2D[]> getScatolarePoints(point2D pto,
            double B, double H, double s)
        {
            double Btot = B + 2 * s;
            double Htot = H + 2 * s;
            List<point2D> l4 = new List<point2D>();
            l4.Add(new point2D(pto.x , pto.y));
            l4.Add(new point2D(pto.x + Btot / 2, pto.y));
            l4.Add(new point2D(pto.x + Btot / 2, pto.y + Htot));
            l4.Add(new point2D(pto.x - Btot / 2, pto.y + Htot));
            l4.Add(new point2D(pto.x - Btot / 2, pto.y));
            List<point2D> l3 = new List<point2D>();
            l3.Add(new point2D(pto.x , pto.y + s));
            l3.Add(new point2D(pto.x + B / 2, pto.y + s));
            l3.Add(new point2D(pto.x + B / 2, pto.y + s + H));
            l3.Add(new point2D(pto.x - B / 2, pto.y + s + H));
            l3.Add(new point2D(pto.x - B / 2, pto.y + s));
            List<point2D[]> lret = new List<point2D[]>();
            lret.Insert(0, l4.ToArray());
            lret.Insert(1, l3.ToArray());
            return lret;
        }

        public static point2D[] getTrapeziaPoints(point2D pto,
            double B, double H, double beta, double s)
        {
            // beta is in degrees. Each inner wall leans outward by H/tan(beta), and thickness s
            // widens the outside by s/tan(beta). With beta 45, B=2, H=1, s=0.5, the right half is
            // (0,0), (1.5,0), (2.5,1.5), (2,1.5), (1,0.5), and the left half mirrors it.
            double tgalfa = Math.Tan(beta * Math.PI / 180);
            double eb = B + s;
            double eh = H + s;
            double dh = (s / tgalfa);
            double dH = s / tgalfa;
            double H2 = H / tgalfa;
            List<point2D> l4 = new List<point2D>();
            l4.Add(new point2D(pto.x , pto.y));
            l4.Add(new point2D(pto.x + B / 2 + dh, pto.y));

            l4.Add(new point2D(pto.x + B / 2 + H2 + dH, pto.y + s + H));
            l4.Add(new point2D(pto.x + B / 2 + H2, pto.y + s + H));
            l4.Add(new point2D(pto.x + B / 2, pto.y + s ));
            l4.Add(new point2D(pto.x - B / 2, pto.y + s ));
            l4.Add(new point2D(pto.x - B / 2 - H2, pto.y + s + H));
            l4.Add(new point2D(pto.x - B / 2 - H2 - dH, pto.y + s + H));
            l4.Add(new point2D(pto.x - B / 2 - dh , pto.y ));

            return l4.ToArray();
        }
    }
}
