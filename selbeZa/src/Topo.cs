/*
 * Plane surveying routines working in easting/northing coordinates, with angles carried as tAngle
 * values that are read in gon (cent), radians (rad) or through their own sin/cos. Bearings are
 * azimuths from the +y (north) axis turning clockwise, so an offset along bearing t is (d·sin t,
 * d·cos t). The one exceptions are calcTrilaterazione3 and the squadro helpers, which measure
 * direction from the +x axis. The methods are static and independent: each takes known points and
 * observed angles or distances and returns new points, sharing no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace selbeZa
{
    public class Topo
    {
        /// <summary>
        /// Atan2(dx, dy) gives the clockwise azimuth from north in (-π, π]. Adding 2π for westward
        /// targets (dx &lt; 0, with dy non-zero) brings it into [0, 2π). Example: A(0,0), B(-1,1)
        /// gives -π/4, then 7π/4, returned as 350 in cent mode. The cent mode uses 400 per turn,
        /// sessadec uses 360, and any other mode returns radians.
        /// </summary>
        public static double calcDir(double xA, double yA, double xB, double yB, mAngle mode)
        {
            double dy = yB - yA;
            double dx = xB - xA;
            double t = Math.Atan2(dx, dy);
            if (dy > 0 && dx < 0) t += 2 * Math.PI;
            else if (dy < 0 && dx < 0) t += 2 * Math.PI;
            if (mode == mAngle.cent)
                return t * 200 / Math.PI;
            else if (mode == mAngle.sessadec)
                return t * 180 / Math.PI;
            else
                return t;
        }
        public static double calcDir(tPoint A, tPoint B, mAngle mode)
        {
            return Topo.calcDir(A.x, A.y, B.x, B.y, mode);
        }
        /// <summary>
        /// Angle at vertex B, from the direction B→C to the direction B→A. It is not normalised, so
        /// it can be negative or exceed a full turn.
        /// </summary>
        public static double calcDir(tPoint A, tPoint B, tPoint C, mAngle mode)
        {
            double s = calcDir(B.x, B.y, A.x, A.y, mode);
            double n = calcDir(B.x, B.y, C.x, C.y, mode);
            return s - n;
        }
        public static List<point3D> LoadDataFormTxt(string filename)
        {
            return new List<point3D>();
        }
        /// <summary>
        /// Returns null with Raggio = 0 for collinear or coincident points. Otherwise it returns
        /// the centre and sets Raggio to the radius.
        /// </summary>
        public static point2D calcCerchio3p(point2D A, point2D B, point2D C, out double Raggio)
        {
            Raggio = 0;
            // punti allineati o coincidenti (seno dell'angolo in A nullo): nessun cerchio
            double det = (B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x);
            // det equals |AB|·|AC|·sin(angle at A), so the threshold is relative to the triangle
            // size rather than an absolute area.
            if (Math.Abs(det) <= 1e-9 * A.getDist(B) * A.getDist(C))
                return null;
            point2D ret = new point2D();

            // The rows stand for [x, y, 1] for each point in the circle equation x² + y² + a·x +
            // b·y + c = 0. Column 3 is not set here, so the system depends on it holding 1.
            Matrix M = new Matrix(3, 3, 1);
            Matrix m = new Matrix(3, 1);

            M.set(1, 1, A.x);
            M.set(1, 2, A.y);

            M.set(2, 1, B.x);
            M.set(2, 2, B.y);

            M.set(3, 1, C.x);
            M.set(3, 2, C.y);

            m.set(1, 1, -(A.x * A.x) - (A.y * A.y));
            m.set(2, 1, -(B.x * B.x) - (B.y * B.y));
            m.set(3, 1, -(C.x * C.x) - (C.y * C.y));

            Matrix inv = new Matrix(3, 3);
            Matrix va = new Matrix(3, 1);

            inv.Inv(M);
            va.mult(inv, m);

            double a = va.get(1, 1);
            double b = va.get(1, 2);
            double c = va.get(1, 3);

            // The centre is (-a/2, -b/2) and r² = a²/4 + b²/4 - c. Example: (1,0), (0,1), (-1,0)
            // give a = b = 0 and c = -1, so the centre is (0,0) and r = 1.
            ret.x = -a / 2;
            ret.y = -b / 2;
            Raggio = Math.Sqrt(Math.Pow(-a / 2, 2) + Math.Pow(-b / 2, 2) - c);
            return ret;
        }
        /// <summary>
        /// Forward intersection from angles a at A and b at B, both in gon. The new point lies
        /// clockwise of AB as seen from A. tC is the angle at P, and the sine rule gives AP =
        /// AB·sin b / sin P. Example: A(0,0), B(100,0), a = b = 50 gives tAB = 100, AP = 70.71
        /// along bearing 150, so P = (50, -50).
        /// </summary>
        public static tPoint calcIntersezioneInAvanti(tPoint A, tPoint B,
            tAngle a, tAngle b)
        {
            tPoint ret = new tPoint(0, 0);

            double dx = B.E() - A.E();
            double dy = B.N() - A.N();

            tAngle tAB = new tAngle(Math.Atan2(dx, dy), mAngle.rad);
            double dAB = Math.Sqrt(dx * dx + dy * dy);
            tAngle tC = new tAngle(200 - (a.cent + b.cent));
            double Dac = (dAB * b.sin()) / tC.sin();
            tAngle sAP = new tAngle(tAB.cent + a.cent);
            double eP = Dac * sAP.sin();
            double nP = Dac * sAP.cos();
            ret.E(A.E() + eP);
            ret.N(A.N() + nP);
            return ret;
        }
        
        /// <summary>
        /// Same construction, but the observed angles are at A and at the new point P. The angle at
        /// B is then 200 - a - p, and the sine rule gives AP = AB·sin B / sin p.
        /// </summary>
        public static tPoint calcIntersezioneLaterale(tPoint A, tPoint B,
            tAngle a, tAngle p)
        {
            tPoint ret = new tPoint(0, 0);

            double dx = B.E() - A.E();
            double dy = B.N() - A.N();

            tAngle tAB = new tAngle(Math.Atan2(dx, dy), mAngle.rad);
            double dAB = Math.Sqrt(dx * dx + dy * dy);
            tAngle tC = new tAngle(200 - (a.cent + p.cent));
            double Dap = (dAB * tC.sin()) / p.sin();
            tAngle sAP = new tAngle(tAB.cent + a.cent);
            double eP = Dap * sAP.sin();
            double nP = Dap * sAP.cos();
            ret.E(A.E() + eP);
            ret.N(A.N() + nP);
            return ret;
        }


         /// <summary>
         /// Three-point resection by the auxiliary-angle route. It finds the two unknown angles at
         /// A and C from their half-sum and half-difference, then runs the sine rule in triangle
         /// ABP. alfa is the angle at P subtended by AB, and beta the angle subtended by BC.
         /// </summary>
         public static tPoint calcPothenot2(tPoint A, tPoint B, tPoint C,
            tAngle alfa, tAngle beta)
         {
             double m = Math.Abs((B.x - A.x) / (B.y - A.y));
             double n = (C.x - B.x) / (C.y - B.y);
             tAngle t1 = new tAngle(Math.Atan(m), mAngle.rad);
             tAngle t2 = new tAngle(Math.Atan(n), mAngle.rad);
             tAngle d1 = new tAngle(Math.PI - t1.rad, mAngle.rad);
             tAngle d2 = new tAngle(Math.PI + t2.rad, mAngle.rad);
             tAngle epsilon = new tAngle(d1.rad + Math.PI - d2.rad, mAngle.rad);
             // c and d are the lengths AB and BC, recovered from the x offset divided by the sine
             // of the side's bearing. They fail when that sine is zero.
             double c = (B.x - A.x) / Math.Sin(d1.rad);
             double d = (C.x - B.x) / Math.Sin(d2.rad);
             double e = (c * Math.Sin(beta.rad)) / (d * Math.Sin(alfa.rad));
             tAngle r = new tAngle(Math.Atan(e), mAngle.rad);
             tAngle miEpsilon = new tAngle((alfa.rad + beta.rad + epsilon.rad) / 2, mAngle.rad);
             tAngle psi = new tAngle(Math.PI - miEpsilon.rad, mAngle.rad);
             // Math.Tan(psi)/Math.Tan(π/4 + r) equals tan(psi)·tan(π/4 - r), which is the tangent
             // of the half-difference of the two unknown angles.
             double f = Math.Tan(psi.rad) / Math.Tan(Math.PI / 4 + r.rad);
             tAngle tEpsilon = new tAngle(Math.Atan(f), mAngle.rad);
             tAngle _psi = new tAngle(psi.cent);
             // ro is the half-sum plus the half-difference, giving the angle at A. sigma is the
             // half-sum minus the half-difference, giving the angle at C.
             tAngle ro = new tAngle(_psi.rad + tEpsilon.rad, mAngle.rad);
             tAngle sigma = new tAngle(_psi.rad - tEpsilon.rad, mAngle.rad);
             tAngle rhoP1 = new tAngle(d1.rad + ro.rad, mAngle.rad);
             tAngle tp1 = new tAngle(rhoP1.rad + alfa.rad, mAngle.rad);
             tAngle tp2 = new tAngle(tp1.rad + beta.rad, mAngle.rad);
             double a1 = (c * Math.Sin(ro.rad + alfa.rad)) / Math.Sin(alfa.rad);
             double a2 = (d * Math.Sin(beta.rad + sigma.rad)) / Math.Sin(beta.rad);
             double a3 = (c * Math.Sin(ro.rad)) / Math.Sin(alfa.rad);
             // P is placed from A along bearing rhoP1 at distance a1, where a1 comes from the sine
             // rule in triangle ABP.
             tPoint P = new tPoint(A.E() + a1 * Math.Sin(rhoP1.rad), A.N() + a1 * Math.Cos(rhoP1.rad));
             return P;   
         }
        /// <summary>
        /// Analytic resection. It returns (0,0) when tan(alfa) is near zero or the denominator
        /// vanishes, so callers cannot tell that result from a real origin point.
        /// </summary>
        public static tPoint calcPothenot(tPoint A, tPoint B, tPoint C,
            tAngle alfa, tAngle beta)
        {
            double xA = A.x;
            double yA = A.y;
            double xB = B.x;
            double yB = B.y;
            double xC = C.x;
            double yC = C.y;

            double tanAlfa = Math.Tan(alfa.rad);

            if (Math.Abs(tanAlfa) < 0.0000001)
                return new tPoint(0, 0);

            double theta = 0;

            // num/den equals tan(theta), where theta is the azimuth of the line A→P.
            double num = ((xB - xA) * (1 / tanAlfa) + (xA - xC) * (1 / Math.Tan(alfa.rad + beta.rad)) + yC - yB);
            double den = (yB - yA) * (1 / Math.Tan(alfa.rad)) + (yA - yC) * (1 / (Math.Tan(alfa.rad + beta.rad))) + xB - xC;

            if (den == 0) return new tPoint(0, 0);

            if (num == 0 && den >= 0)
            {
                theta = 0;
            }
            else if (num == 0 && den < 0)
            {
                theta = Math.PI;
            }
            else if (den == 0 && num > 0)
            {
                theta = 0.5 * Math.PI;
            }
            else if (den == 0 && num < 0)
            {
                theta = 1.5 * Math.PI;
            }
            else
            {
                // Atan gives (-π/2, π/2). Adding π when den < 0 and 2π when the result is still
                // negative places theta in [0, 2π), matching the signs of num and den.
                theta = Math.Atan(num / den);
                if (den < 0) theta = Math.PI + theta;
                if (theta < 0) theta = 2 * Math.PI + theta;
            }
            // qui ho finito
            double alfaTheta = theta;
            // This intersects the line through A with azimuth theta and the line through B with
            // azimuth theta + alfa. yA·num/den is yA·tan(theta), and tan has period π, so the
            // quadrant shift does not change it.
            double yP =
                (xB - xA + yA * num / den - yB * Math.Tan(alfaTheta + alfa.rad)) /
                (Math.Tan(alfaTheta) - Math.Tan(alfaTheta + alfa.rad));
            double xP = xA + (yP - yA) * Math.Tan(alfaTheta);
            return new tPoint(xP, yP);
        }
        /// <summary>
        /// Hansen problem for two unknown points seen from each other and from A and B. It first
        /// solves a similar figure with an assumed base c = 10 between the unknown points. Then it
        /// scales by lAB/h, where h is that figure's A–B length. Each point is computed once from A
        /// and once from B, and the two results are averaged.
        /// </summary>
        public static tPoint[] calcHansen(tPoint A, tPoint B,
            tAngle alfa1, tAngle alfa2, tAngle beta1, tAngle beta2)
        {
            double c = 10;
            // Inizializzo i parametri della retta AB
            double xA = A.x;
            double yA = A.y;
            double xB = B.x;
            double yB = B.y;
            double dx = xB - xA;
            double dy = yB - yA;
            double m = dx / dy;
            double lAB = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            tAngle tAB = null;
            // Quadrant correction of Atan(dx/dy) into [0, 2π). The final branch covers dx or dy
            // equal to zero, where m is zero or infinite, and uses Atan2 instead.
            if (dx > 0 && dy > 0)
                tAB = new tAngle(Math.Atan(m), mAngle.rad);
            else if (dx > 0 && dy < 0)
                tAB = new tAngle(Math.Atan(m) + Math.PI, mAngle.rad);
            else if (dx < 0 && dy < 0)
                tAB = new tAngle(Math.Atan(m) + Math.PI, mAngle.rad);
            else if (dx < 0 && dy > 0)
                tAB = new tAngle(Math.Atan(m) + 2 * Math.PI, mAngle.rad);
            else
                tAB = new tAngle(Math.Atan2(dx, dy) + (dx < 0 ? 2 * Math.PI : 0.0), mAngle.rad);
            tAngle gammaA1 = new tAngle(alfa1.cent - alfa2.cent);
            tAngle gammaP = new tAngle(alfa1.cent + beta1.cent);
            tAngle gammaB = new tAngle(alfa2.cent + beta2.cent);
            double f = (c / Math.Sin(gammaP.rad)) * Math.Sin(beta1.rad);
            double g = (c / Math.Sin(gammaB.rad)) * Math.Sin(beta2.rad);
            double h = Math.Sqrt(Math.Pow(f, 2) + Math.Pow(g, 2) - 2 * f * g * Math.Cos(gammaA1.rad));
            tAngle gammaf = new tAngle(Math.Acos((f * f + h * h - g * g) / (2 * f * h)), mAngle.rad);
            tAngle gammag = new tAngle(Math.Acos((h * h + g * g - f * f) / (2 * h * g)), mAngle.rad);
            double k = (lAB / h) * f;
            tAngle s1 = new tAngle(tAB.cent + gammaf.cent);
            double xP1 = xA + k * Math.Sin(s1.rad);
            double yP1 = yA + k * Math.Cos(s1.rad);
            double n = (lAB / h) * g;
            tAngle s2 = null;
            // s2 is the reverse bearing B→A, kept within 0–400 gon by subtracting or adding 200.
            if (tAB.cent > 200)
                s2 = new tAngle(tAB.cent - 200);
            else
                s2 = new tAngle(tAB.cent + 200);
            tAngle s2a = new tAngle(s2.cent - gammag.cent);
            double xP2 = xB + n * Math.Sin(s2a.rad);
            double yP2 = yB + n * Math.Cos(s2a.rad);
            double aa = (k / Math.Sin(beta1.rad)) * Math.Sin(alfa1.rad);
            tAngle alfa11 = new tAngle(s1.cent - 200 + alfa1.cent + beta1.cent);
            double xP11 = xA + aa * Math.Sin(alfa11.rad);
            double yP11 = yA + aa * Math.Cos(alfa11.rad);
            double bb = (n / Math.Sin(beta2.rad)) * Math.Sin(alfa2.rad);
            tAngle alfa21 = new tAngle(s2a.cent - 200 + alfa2.cent + beta2.cent);
            double xP21 = xB + bb * Math.Sin(alfa21.rad);
            double yP21 = yB + bb * Math.Cos(alfa21.rad);
            tPoint[] P = new tPoint[2];
            P[0] = new tPoint((xP1 + xP2) / 2, (yP1 + yP2) / 2);
            P[1] = new tPoint((xP11 + xP21) / 2, (yP11 + yP21) / 2);
            return P;
        }
        /// <summary>
        /// Open traverse. At each vertex the bearing becomes previous + angle - 200, which turns
        /// the back-sight into the forward direction. The result is A, B, then one point per side.
        /// Mismatched list lengths return only A and B.
        /// </summary>
        public static List<tPoint> calcPoligonaleAperta(tPoint A, tPoint B, List<tAngle> angoli, List<double> lati)
        {
            List<tPoint> ret = new List<tPoint>();
            ret.Add(A);
            ret.Add(B);
            if (angoli.Count != lati.Count) return ret;
            double xA = B.x - A.x;
            double yA = B.y - A.y;
            tAngle tA = new tAngle(Math.Atan2(xA, yA), mAngle.rad);
            double curX = B.x;
            double curY = B.y;
            for (int i = 1; i <= angoli.Count; i++)
            {
                tPoint cP = new tPoint(0, 0);
                tA.cent += angoli[i - 1].cent - 200;
                cP.x = lati[i - 1] * tA.sin();
                cP.y = lati[i - 1] * tA.cos();
                cP.x += curX; cP.y += curY;
                curX = cP.x;
                curY = cP.y;
                ret.Add(cP);
            }
            return ret;
        }
        /// <summary>
        /// Traverse linked to the known pair F, G. angoli needs one entry more than lati, because
        /// it includes the angle at F that closes on the bearing F→G. Otherwise the method returns
        /// null.
        /// </summary>
        public static tPoint[] calcPoligonaleApertaVincolata(tPoint A, tPoint B,
            List<tAngle> angoli, List<double> lati, tPoint F, tPoint G, ref double[] err)
        {
            err = new double[3];

            List<tAngle> angCor = new List<tAngle>();
            List<tPoint> ret = new List<tPoint>();
            if (angoli.Count != lati.Count + 1) return null;
            tAngle tA = new tAngle(Math.Atan2(B.x - A.x, B.y - A.y), mAngle.rad);
            tAngle tF = new tAngle(Math.Atan2(G.x - F.x, G.y - F.y), mAngle.rad);
            double startX = B.x;
            double startY = B.y;
            tAngle tCur = tA;
            for (int i = 1; i <= angoli.Count; i++)
            {
                tAngle tAG = new tAngle(tCur.cent + angoli[i - 1].cent - 200);
                angCor.Add(tAG);
                tCur = tAG;
            }
            double errS = tCur.cent - tF.cent;
            // This wraps the angular misclosure into about ±200 gon. Example: 398 gives 398 -
            // 400·1 = -2.
            errS -= 400 * Math.Round(errS / 400);
            double dA = errS / angoli.Count;
            for (int i = 1; i <= angCor.Count; i++)
                angCor[i - 1].cent -= i * dA;
            for (int i = 1; i <= lati.Count; i++)
            {
                tPoint cP = new tPoint(0, 0);
                cP.x = lati[i - 1] * angCor[i - 1].sin();
                cP.y = lati[i - 1] * angCor[i - 1].cos();
                cP.x += startX; cP.y += startY;
                startX = cP.x;
                startY = cP.y;
            }
            double epsX = startX - F.x;
            double epsY = startY - F.y;
            // The coordinate misclosure against F is spread equally over every side, regardless of
            // the side lengths.
            double lx = epsX / lati.Count;
            double ly = epsY / lati.Count;

            startX = B.x;
            startY = B.y;
            ret.Add(A);
            ret.Add(B);
            // The last side is not added, because its end is replaced by the known F. err returns
            // the angular misclosure in gon, then the x and y misclosures.
            for (int i = 1; i < lati.Count; i++)
            {
                tPoint cP = new tPoint(0, 0);
                cP.x = lati[i - 1] * angCor[i - 1].sin() - lx;
                cP.y = lati[i - 1] * angCor[i - 1].cos() - ly;
                cP.x += startX; cP.y += startY;
                startX = cP.x;
                startY = cP.y;
                ret.Add(cP);
            }
            ret.Add(F);
            ret.Add(G);
            err[0] = errS;
            err[1] = epsX;
            err[2] = epsY;

            return ret.ToArray();
        }
        /// <summary>
        /// Point at distance b from A and a from B, taken on the clockwise side of AB. The angle at
        /// A comes from the law of cosines. It is clamped to [-1, 1], so inconsistent distances
        /// yield a point on line AB instead of NaN. Example: A(0,0), B(4,0), b = 3, a = 5 gives cos
        /// = 0, g = -90°, so P = (0, -3).
        /// </summary>
        public static point2D calcTrilaterazione3(point2D A, point2D B, double b, double a)
        {
            point2D P = new point2D();
            double c = geometry.calcDist(A.x, A.y, B.x, B.y);
            double con = (b * b + c * c - a * a) / (2 * b * c);
            if (con < -1) con = -1;
            else if (con > 1) con = 1;
            Double g = Math.Acos(con);
            g = Math.Atan2(B.y - A.y, B.x - A.x) - g;
            P.x = A.x + b * Math.Cos(g);
            P.y = A.y + b * Math.Sin(g);
            return P;
        }
        /// <summary>
        /// Point at distance progressiva from p1 toward p2, with z set to 0. It returns null if
        /// either point is null.
        /// </summary>
        public static point3D intSquadro(point3D p1, point3D p2, double progressiva)
        {
            if (Object.Equals(p1, null) || Object.Equals(p2, null)) return null;
            double d = Math.Atan2(p2.y - p1.y, p2.x - p1.x);
            double c = progressiva * Math.Cos(d);
            double e = progressiva * Math.Sin(d);
            return new point3D(p1.x + c, p1.y + e, 0.0);
        }
        /// <summary>
        /// Computes the same point as intSquadro without the null check.
        /// </summary>
        public static point3D Squadro(point3D p1, point3D p2, double progressiva, double squadro)
        {
            double d = Math.Atan2(p2.y - p1.y, p2.x - p1.x);
            double c = progressiva * Math.Cos(d);
            double e = progressiva * Math.Sin(d);
            return new point3D(p1.x + c, p1.y + e, 0);
        }
    }
}
