/*
 * Splits the volume between a terrain triangle and a reference height zo into the part above and
 * the part below. getEqPiano solves the plane through three points. volumiTri takes the area from
 * geometry.calcArea and works out side lengths and corner angles in plan. When one vertex is on
 * the other side of zo, it recurses with the vertices reordered so that vertex comes first.
 */
using System;

namespace selbeZa
{
    public class DTM
    {
        /// <summary>
        /// Uses Cramer's rule for z = d + a*x + b*y through the three points and returns {d, a, b}.
        /// common is the xy determinant, which is zero for points collinear in plan.
        /// </summary>
        public static double[] getEqPiano(point3D p1, point3D p2, point3D p3)
        {
            double common = (p1.x * p2.y + p1.y * p3.x + p3.y * p2.x -
                p1.y * p2.x - p3.x * p2.y - p1.x * p3.y);
            double d = ((p3.y * p2.x - p3.x * p2.y) * p1.z +
                (p1.y * p3.x - p1.x * p3.y) * p2.z + (p2.y * p1.x - p2.x * p1.y) * p3.z) / common;
            double a = ((p2.y - p3.y) * p1.z + (p3.y - p1.y) * p2.z + (p1.y - p2.y) * p3.z) / common;
            double b = ((p3.x - p2.x) * p1.z + (p1.x - p3.x) * p2.z + (p2.x - p1.x) * p3.z) / common;
            return new double[] { d, a, b };
        }
        public static point3D[] getIsolinea(point3D p1, point3D p2, point3D p3, double z)
        {
            double[] eq = getEqPiano(p1, p2, p3);
            double d = eq[0];
            double a = eq[1];
            double b = eq[2];
            point3D retP = new point3D();
            double den = a * (p2.x - p1.x) + b * (p2.y - p1.y);
            retP.x = ((d - z) * (p1.x - p2.x) + b * (p1.x * p2.y - p2.x * p1.y)) / den;
            retP.y = ((d - z) * (p1.y - p2.y) + a * (p2.x * p1.y - p1.x * p2.y)) / den;
            return null;
        }
        public static double areaTri(point3D pA, point3D pB, point3D pC)
        {
            return geometry.calcArea(new point3D[] { pA, pB, pC });
        }
        /// <summary>
        /// Returns {above, below}. Heights are measured as Zp = z - zo, and lengths are measured in
        /// the xy plane only.
        /// </summary>
        public static double[] volumiTri(point3D pA, point3D pB, point3D pC, double zo)
        {
            double az = 0;
            double ap = 0;
            double A = geometry.calcArea(new point3D[] { pA, pB, pC });
            double A_isolinea = 0;
            double A_isolinea2 = 0;
            double Zp1 = pA.z - zo;
            double Zp2 = pB.z - zo;
            double Zp3 = pC.z - zo;
            double lAB = Math.Sqrt(Math.Pow(pB.x - pA.x, 2) + Math.Pow(pB.y - pA.y, 2));
            double lBC = Math.Sqrt(Math.Pow(pB.x - pC.x, 2) + Math.Pow(pB.y - pC.y, 2));
            double lAC = Math.Sqrt(Math.Pow(pA.x - pC.x, 2) + Math.Pow(pA.y - pC.y, 2));
            // The law of cosines gives the plan angles at A and B, which turn two sides into a
            // triangle area below. A zero-length side makes them NaN.
            double alfaA = Math.Acos((lAC * lAC + lAB * lAB - lBC * lBC) / (2 * lAC * lAB));
            double alfaB = Math.Acos((lBC * lBC + lAB * lAB - lAC * lAC) / (2 * lBC * lAB));
            // Without a sign change, the volume is the area times the mean height. All-zero
            // heights take this first branch and give zero.
            if (Zp1 >= 0 && Zp2 >= 0 && Zp3 >= 0) az = A * (Zp1 + Zp2 + Zp3)/3;
            else if (Zp1 <= 0 && Zp2 <= 0 && Zp3 <= 0) ap = A * Math.Abs(Zp1 + Zp2 + Zp3) / 3;
            else if (Zp1 > 0 && Zp2 <= 0 && Zp3 <= 0)
            {
                // Linear interpolation puts the zero crossing this far from A. For example, Zp1 =
                // 2, Zp2 = -2 and lAB = 4 give ZAB = 2, the midpoint.
                double ZAB = (lAB / (Math.Abs(Zp1) + Math.Abs(Zp2))) * Math.Abs(Zp1);
                double ZCA = (lAC / (Math.Abs(Zp1) + Math.Abs(Zp3))) * Math.Abs(Zp1);
                A_isolinea = 0.5 * ZAB * ZCA * Math.Sin(alfaA);
                 az = ((0 + Math.Abs(Zp1))/3) * A_isolinea;
                // B spans from the AB crossing to B and C. C is the rest of the area.
                double B = 0.5 * (lAB - ZAB) * lBC * Math.Sin(alfaB);
                double azB = ((0 + Math.Abs(Zp2) + Math.Abs(Zp3))/3) * B;
                double C = A - A_isolinea - B;
                double apC = ((0 + Math.Abs(Zp3)) / 3) * C;
                ap = azB + apC;
            }
            else if (Zp2 > 0 && Zp1 <= 0 && Zp3 <= 0) return volumiTri(pB, pA, pC, zo);
            else if (Zp3 > 0 && Zp1 <= 0 && Zp2 <= 0) return volumiTri(pC, pB, pA, zo);
            else if (Zp1 < 0 && Zp2 >= 0 && Zp3 >= 0)
            {
                // This mirrors the previous branch with A alone below zo, so the corner wedge goes
                // to ap.
                double ZAB = (lAB / (Math.Abs(Zp1) + Math.Abs(Zp2))) * Math.Abs(Zp1);
                double ZCA = (lAC / (Math.Abs(Zp1) + Math.Abs(Zp3))) * Math.Abs(Zp1);
                A_isolinea2 = 0.5 * ZAB * ZCA * Math.Sin(alfaA);
                ap = ((0 + Math.Abs(Zp1)) / 3) * A_isolinea2;
                double B = 0.5 * (lAB - ZAB) * lBC * Math.Sin(alfaB);
                double azB = ((0 + Math.Abs(Zp2) + Math.Abs(Zp3)) / 3) * B;
                double C = A - A_isolinea2 - B;
                double apC = ((0 + Math.Abs(Zp3)) / 3) * C;
                az = azB + apC;
            }
            else if (Zp2 < 0 && Zp1 >= 0 && Zp3 >= 0) return volumiTri(pB, pA, pC, zo);
            else if (Zp3 < 0 && Zp1 >= 0 && Zp2 >= 0) return volumiTri(pC, pB, pA, zo);
            
            return new double[] { az, ap };
        }
    }
}
