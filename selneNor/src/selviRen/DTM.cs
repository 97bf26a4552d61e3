/*
 * Works out, for one terrain triangle, the plane through its vertices, where a contour level
 * crosses an edge line, its area, and the volumes between the triangle and a flat elevation zo.
 * getIsolinea builds on getEqPiano's coefficients. volumiTri cuts a triangle whose vertices lie on
 * both sides of zo along the line where the height difference is zero, using plan side lengths and
 * angles, and recurses to reorder vertices.
 */
using selneNor.core;

namespace selviRen
{
    public class DTM
    {
        /// <summary>
        /// Cramer's rule for z = a + b·x + c·y, where D is twice the signed plan area of the
        /// triangle. Example: (0,0,1), (1,0,3) and (0,1,2) give D = 1 and {1, 2, 1}. Points
        /// collinear in plan make D = 0, and the double divisions then give infinity or NaN rather
        /// than throwing.
        /// </summary>
        public static double[] getEqPiano(point3D p1, point3D p2, point3D p3)
        {
            double D = (p1.x * p2.y + p1.y * p3.x + p3.y * p2.x - p1.y * p2.x - p3.x * p2.y - p1.x * p3.y);
            double a = ((p3.y * p2.x - p3.x * p2.y) * p1.z + (p1.y * p3.x - p1.x * p3.y) * p2.z +
                        (p2.y * p1.x - p2.x * p1.y) * p3.z) / D;
            double b = ((p2.y - p3.y) * p1.z + (p3.y - p1.y) * p2.z + (p1.y - p2.y) * p3.z) / D;
            double c = ((p3.x - p2.x) * p1.z + (p1.x - p3.x) * p2.z + (p2.x - p1.x) * p3.z) / D;

            return new double[] {a, b, c};
        }
        
        
        public static point3D[] getIsolinea(point3D p1, point3D p2, point3D p3,double z)
        {
            double[] eqp = getEqPiano(p1, p2, p3);
            double A = eqp[0];
            double B = eqp[1];
            double C = eqp[2];

            point3D p = new point3D();
            // den is the change in the plane's height over the step from p1 to p2, so it is zero
            // when the plane keeps one height along that edge; the crossing found lies on the
            // infinite line through p1 and p2, not only on the segment.
            var den = B * (p2.x - p1.x) + C * (p2.y - p1.y);
            
            // Closed form of x1 + t·(x2 − x1) with t = (z − A − B·x1 − C·y1)/den; y follows in the
            // same way.
            p.x=((A-z)*(p1.x-p2.x)+C*(p1.x*p2.y-p2.x*p1.y))/den;
            p.y=((A-z)*(p1.y-p2.y)+B*(p2.x*p1.y-p1.x*p2.y))/den;
            
            return null;
        }

        public static double areaTri(point3D pA, point3D pB, point3D pC)
        {
            point3D[] pts = new[] {pA, pB, pC};
            return geometry.calcArea(pts);
        }

        /// <summary>
        /// Definisce i volumi di taglio e riporto data la quota di progetto
        /// </summary>
        public static double[] volumiTri(point3D pA, point3D pB, point3D pC, double zo)
        {
            //Inizializzo i valori
            double rep = 0;
            double taglio = 0;
            // areaTot serves both single-side branches and, in the mixed branches, yields the last
            // sub-area as a remainder.
            double areaTot = geometry.calcArea(new[] {pA, pB, pC}); //Area totale
            double areaRep = 0;
            double areaTag = 0;

            //Calcolo il delta quota
            double dz1 = pA.z - zo;
            double dz2 = pB.z - zo;
            double dz3 = pC.z - zo;

            //Calcolo i lati
            double lato3 = System.Math.Sqrt(System.Math.Pow((pB.x - pA.x), 2) + System.Math.Pow((pB.y - pA.y), 2));
            double lato1 = System.Math.Sqrt(System.Math.Pow((pB.x - pC.x), 2) + System.Math.Pow((pB.y - pC.y), 2));
            double lato2 = System.Math.Sqrt(System.Math.Pow((pA.x - pC.x), 2) + System.Math.Pow((pA.y - pC.y), 2));

            //Calcolo gli angoli
            double cos1 = System.Math.Acos((lato2 * lato2 + lato3 * lato3 - lato1 * lato1) / (2 * lato2 * lato3));
            // In plan, lato1 = BC, lato2 = AC and lato3 = AB, each opposite the vertex of its
            // number; the law of cosines puts angles in radians here, cos1 at A and cos2 at B.
            double cos2 = System.Math.Acos((lato1 * lato1 + lato3 * lato3 - lato2 * lato2) / (2 * lato1 * lato3));

            // Prism with a planar top: area times mean height, e.g. area 6 with dz 1, 2, 3 gives 6
            // · 6 / 3 = 12.
            if (dz1 >= 0 && dz2 >= 0 && dz3 >= 0)
            {
                rep = areaTot * (dz1 + dz2 + dz3) / 3;
            }
            else if (dz1 <= 0 && dz2 <= 0 && dz3 <= 0)
            {
                taglio = areaTot * System.Math.Abs(dz1 + dz2 + dz3) / 3;
            }
            else if (dz1 > 0 && dz2 <= 0 && dz3 <= 0)
            {
                // Zero crossings by linear interpolation: AC runs from A along side AB, AB from A
                // along side AC. Example: A=(0,0), B=(4,0), C=(0,4) with dz 2, −2, −2 give AC = AB
                // = 2.
                double AC = (lato3 / (System.Math.Abs(dz1) + System.Math.Abs(dz2))) * System.Math.Abs(dz1);
                double AB = (lato2 / (System.Math.Abs(dz1) + System.Math.Abs(dz3))) * System.Math.Abs(dz1);

                // Corner triangle at A, a pyramid with heights 0, 0, |dz1|; in the example its
                // area is 2 and rep = 4/3.
                areaRep = 0.5 * AC * AB * System.Math.Sin(cos1);

                rep = (0 + System.Math.Abs(dz1)) / 3 * areaRep;

                // Triangle of B, C and the crossing on AB, with heights 0, |dz2|, |dz3|; in the
                // example its area is ½·2·√32·sin45° = 4 and taglio1 = 16/3.
                double areaTag1 = 0.5 * (lato3 - AC) * lato1 * System.Math.Sin(cos2);
                double taglio1 = (0 + System.Math.Abs(dz2) + System.Math.Abs(dz3)) / 3 * areaTag1;

                // The triangle between both crossings and C, taken by subtraction; with an areaTot
                // of 8 the example gives area 2, taglio2 = 4/3 and taglio = 20/3.
                double areaTag2 = (areaTot - areaRep - areaTag1);
                double taglio2 = (0 + System.Math.Abs(dz3)) / 3 * areaTag2;

                taglio = taglio1 + taglio2;
            }
           
            else if (dz2 > 0 && dz1 <= 0 && dz3 <= 0)
            {
                // Swapping puts the lone positive vertex first so the branch above applies; the
                // recursion goes one level deep, as the single-side branches were already ruled
                // out.
                return volumiTri(pB,pA,pC, zo);
            }
            else if (dz3 > 0 && dz1 <= 0 && dz2 <= 0)
            {
                return volumiTri(pC, pB, pA, zo);
            }
            else if (dz1 < 0 && dz2 >= 0 && dz3 >= 0)
            {
                // Mirror of the branch with A alone above, now with A alone below zo: the corner
                // triangle goes to taglio, the other two pieces to rep.
                double AC = (lato3 / (System.Math.Abs(dz1) + System.Math.Abs(dz2))) * System.Math.Abs(dz1);
                double AB = (lato2 / (System.Math.Abs(dz1) + System.Math.Abs(dz3))) * System.Math.Abs(dz1);

                areaTag = 0.5 * AC * AB * System.Math.Sin(cos1);

                taglio = (0 + System.Math.Abs(dz1)) / 3 * areaTag;

                double areaRep1 = 0.5 * (lato3 - AC) * lato1 * System.Math.Sin(cos2);
                double rep1 = (0 + System.Math.Abs(dz2) + System.Math.Abs(dz3)) / 3 * areaRep1;

                double areaRep2 =
                    (areaTot - areaTag - areaRep1);
                double rep2 =
                    (0 + System.Math.Abs(dz3)) / 3 * areaRep2;

                rep = rep1 + rep2;
            }
            else if (dz2 < 0 && dz1 >= 0 && dz3 >= 0)
            {
                return volumiTri(pB, pA, pC, zo);
            }
            else if (dz3 < 0 && dz1 >= 0 && dz2 >= 0)
            {
                return volumiTri(pC, pB, pA, zo);
            }

            return new[] {rep, taglio};
        }
    }
}
