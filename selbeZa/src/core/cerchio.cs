using System;

namespace selbeZa.core
{
    /// <summary>
    /// circonferenza di centro (xc,yc) e raggio r
    /// </summary>
    public class cerchio
    {
        public double xc, yc, r;

        public cerchio(double xc, double yc, double r) { this.xc = xc; this.yc = yc; this.r = r; }

        /// <summary>
        /// angolo (radianti, 0..2PI) del punto p rispetto al centro
        /// </summary>
        public double getAngle(point2D p)
        {
            double a = Math.Atan2(p.y - yc, p.x - xc);
            return a < 0 ? a + 2 * Math.PI : a;
        }

        /// <summary>
        /// coefficienti {a,b,c} di x²+y²+ax+by+c=0 delle circonferenze di raggio R per p1 e p2:
        /// 3 valori se una sola, 6 se due, null se nessuna
        /// </summary>
        public static double[] getEqBy2PAndR(point2D p1, point2D p2, double R)
        {
            double d = geometry.getDist(p1.x, p1.y, p2.x, p2.y);
            if (d < geometry.PREC || d > 2 * R + geometry.PREC) return null;
            double mx = (p1.x + p2.x) / 2, my = (p1.y + p2.y) / 2;
            double h = Math.Sqrt(Math.Max(R * R - d * d / 4, 0));
            double ux = -(p2.y - p1.y) / d, uy = (p2.x - p1.x) / d;
            if (h < geometry.PREC)
                return eq(mx, my, R);
            double[] c1 = eq(mx + h * ux, my + h * uy, R), c2 = eq(mx - h * ux, my - h * uy, R);
            return new double[] { c1[0], c1[1], c1[2], c2[0], c2[1], c2[2] };
        }

        static double[] eq(double xc, double yc, double R)
        {
            return new double[] { -2 * xc, -2 * yc, xc * xc + yc * yc - R * R };
        }
    }
}
