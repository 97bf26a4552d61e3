/*
 * Surveying computations on plane coordinates, with angles held in gons (400 per full turn) by
 * tAngle and turned into radians only when a sine, cosine or tangent is needed. Topo's static
 * methods take known points with measured angles or distances and return new coordinates:
 * azimuths, forward and side intersections, two resection variants, the Hansen problem, open
 * traverses with and without end constraints, trilateration and a point along a line. The two
 * static flags on tAngle are shared by every angle built anywhere, so setting them changes the
 * wrapping of all later constructions; calcPoligonaleApertaVincolata sets b0200 for its own run
 * and restores the old value before returning. Most azimuths are measured from the second
 * coordinate axis toward the first (Atan2 of the first difference over the second), while
 * calcTrilaterazione3, intSquadro and Squadro measure from the first axis.
 */
using System;
using System.Collections.Generic;

using System.Linq;

namespace selviRen
{
    /// <summary>
    /// Angle stored in gons; only the constructors apply the optional wrap into range, not the
    /// arithmetic done on cent afterward.
    /// </summary>
    public class tAngle
    {
        /// <summary>
        /// Value in gons. Code that writes this field directly, such as sum and the traverse loops,
        /// skips the wrap the constructors apply.
        /// </summary>
        public double cent;
        /// <summary>
        /// Static switches shared by all instances: b0400 wraps constructed values toward 0 to 400
        /// gons and b0200 toward 0 to 200, with b0400 checked first when both are set. Each adds or
        /// subtracts its period only once, so -450 with b0400 becomes -50 and 850 becomes 450.
        /// </summary>
        public static bool b0400 = false;
        public static bool b0200 = false;

        public tAngle()
        {
            cent = 0.0;
        }

        public tAngle(double value)
        {
            cent = value;
            if (b0400 && cent < 0.0) cent = cent + 400.0;
            else if (b0400 && cent > 400.0) cent = cent - 400.0;
            else if (b0200 && cent < 0.0) cent = cent + 200.0;
            else if (b0200 && cent > 200.0) cent = cent - 200.0;
        }

        /// <summary>
        /// Converts into gons before wrapping: 90 in sessadec gives 100 and π radians gives 200.
        /// Any other mAngle value leaves cent at 0.
        /// </summary>
        public tAngle(double value, mAngle m)
        {
            if (m == mAngle.cent) cent = value;
            else if (m == mAngle.sessadec) cent = value * 200.0 / 180.0;
            else if (m == mAngle.rad) cent = value * 200.0 / Math.PI;
            if (b0400 && cent < 0.0) cent = cent + 400.0;
            else if (b0400 && cent > 400.0) cent = cent - 400.0;
            else if (b0200 && cent < 0.0) cent = cent + 200.0;
            else if (b0200 && cent > 200.0) cent = cent - 200.0;
        }

        /// <summary>
        /// Read-only conversions: 100 gons gives π/2 radians and 90 in sessadec.
        /// </summary>
        public double rad => cent * (Math.PI / 200.0);
        public double sessadec => cent * (180.0 / 200.0);

        public double sin()
        {
            return Math.Sin(rad);
        }

        public double cos()
        {
            return Math.Cos(rad);
        }

        /// <summary>
        /// Overwrites this angle with a + b, without wrapping.
        /// </summary>
        public void sum(tAngle a, tAngle b)
        {
            cent = a.cent + b.cent;
        }
    }

    public class Topo
    {
        /// <summary>
        /// Azimuth from (xA, yA) to (xB, yB), measured from the y axis toward x, returned in gons,
        /// in sessadec or, for any other mode, in radians. Math.Atan2(deltaX, deltaY) lies in [-π,
        /// π]; the first two branches lift results with deltaX &lt; 0 and nonzero deltaY by 2π.
        /// Example: A(0, 0), B(-1, 1) gives -π/4, lifted to 7π/4, which is 350 gons.
        /// </summary>
        public static double calcDir(double xA, double yA, double xB, double yB, mAngle mode)
        {
            double deltaY = yB - yA;
            double deltaX = xB - xA;

            double direzione = Math.Atan2(deltaX, deltaY);
            if (deltaY > 0 && deltaX < 0)
                direzione += 2 * Math.PI;
            else if (deltaY < 0 && deltaX < 0)
                direzione += 2 * Math.PI;
            else if (deltaY < 0 && deltaX > 0)
                direzione += 0.0;

            if (mode == mAngle.cent)
                return (direzione * 200.0) / Math.PI;
            else if (mode == mAngle.sessadec)
                return (direzione * 180.0) / Math.PI;

            return direzione;
        }

        public static double calcDir(tPoint A, tPoint B, mAngle mode)
        {
            return calcDir(A.x, A.y, B.x, B.y, mode);
        }

        /// <summary>
        /// Angle at vertex B between directions B→A and B→C, taken as the difference of the two
        /// azimuths in the chosen unit; it is not normalized, so 100 - 300 gives -200 gons.
        /// </summary>
        public static double calcDir(tPoint A, tPoint B, tPoint C, mAngle mode)
        {
            double dirBA = calcDir(B.x, B.y, A.x, A.y, mode);
            double dirBC = calcDir(B.x, B.y, C.x, C.y, mode);

            return dirBA - dirBC;
        }

        public static List<selneNor.core.point3D> LoadDataFormTxt(string filename)
        {
            List<selneNor.core.point3D> ret = new List<selneNor.core.point3D>();

            return ret;
        }

        /// <summary>
        /// Forward intersection: from known A and B and the angles a at A and b at B, finds C. The
        /// third angle is 200 - (a + b) gons, the law of sines gives AC = AB·sin b / sin C, and C
        /// is placed from A along the azimuth of AB plus a. Example: A at (E 0, N 0), B at (E 100,
        /// N 0), a = b = 50 gons: azimuth AB = 100, angle C = 100, AC = 70.71, azimuth AC = 150, so
        /// C = (E 50, N -50).
        /// </summary>
        public static tPoint calcIntersezioneInAvanti(tPoint A, tPoint B, tAngle a, tAngle b)
        {
            tPoint C = new tPoint(0, 0);

            /* Calcolo distanza A->B */
            double dE = B.E() - A.E();
            double dN = B.N() - A.N();

            // Azimuth of AB measured from N toward E; the radian constructor converts to gons and
            // applies the current wrap flags.
            tAngle _AB = new tAngle(Math.Atan2(dE, dN), mAngle.rad);

            double AB = Math.Sqrt(dE * dE + dN * dN);

            /* Calcolo terzo angolo del triangolo */
            tAngle _BCA = new tAngle(200.0 - (a.cent + b.cent));

            /* Calcolo lato AC */
            double AC = AB * b.sin() / _BCA.sin();

            /* Calcolo delle coordinate del punto C */
            tAngle _AC = new tAngle(_AB.cent + a.cent);

            // Sine goes with E and cosine with N because the azimuth is measured from N.
            double DE = AC * _AC.sin();
            double DN = AC * _AC.cos();

            C.E(A.E() + DE);
            C.N(A.N() + DN);

            return C;
        }

        /// <summary>
        /// Side intersection: with angle a measured at known A and p at the new point, the angle at
        /// B is 200 - (a + p) gons and the law of sines gives AP = AB·sin(angle at B) / sin p. The
        /// point is then placed from A along the azimuth of AB plus a, as in
        /// calcIntersezioneInAvanti. Example: AB = 100, a = 50 and p = 100 gons give an angle at B
        /// of 50 and AP = 70.71.
        /// </summary>
        public static tPoint calcIntersezioneLaterale(tPoint A, tPoint B, tAngle a, tAngle p)
        {
            tPoint C = new tPoint(0, 0);

            /* Calcolo distanza A->B */
            double dE = B.E() - A.E();
            double dN = B.N() - A.N();

            tAngle _AB = new tAngle(Math.Atan2(dE, dN), mAngle.rad);

            double AB = Math.Sqrt(dE * dE + dN * dN);

            /* Calcolo terzo angolo del triangolo */
            tAngle _BPA = new tAngle(200.0 - (a.cent + p.cent));

            /* Calcolo lato AP */
            double AP = AB * _BPA.sin() / p.sin();

            /* Calcolo delle coordinate del punto C */
            tAngle _AP = new tAngle(_AB.cent + a.cent);

            double DE = AP * _AP.sin();
            double DN = AP * _AP.cos();

            C.E(A.E() + DE);
            C.N(A.N() + DN);

            return C;
        }

        /// <summary>
        /// Resection from three known points A, B, C and the angles a and b measured at the unknown
        /// point, worked through a chain of intermediate angles in radians; the result is placed
        /// from A at distance s3 along the direction vartheta.
        /// </summary>
        public static tPoint calcPothenot2(tPoint A, tPoint B, tPoint C, tAngle a, tAngle b)
        {
            
            // The first slope is taken in absolute value, the second keeps its sign; equal y
            // coordinates divide by zero and give an infinite slope, for which Math.Atan returns
            // ±π/2.
            double tgtheta1 = Math.Abs((B.x - A.x) / (B.y - A.y)); //c
            double tgtheta2 = (C.x - B.x) / (C.y - B.y); //d

            tAngle theta1 = new tAngle(Math.Atan(tgtheta1), mAngle.rad);
            tAngle theta2 = new tAngle(Math.Atan(tgtheta2), mAngle.rad);

            // Math.Atan only returns -π/2 to π/2, so the two side directions are rebuilt by hand
            // as π - theta1 and π + theta2.
            tAngle vartheta1 = new tAngle(Math.PI - theta1.rad, mAngle.rad);
            tAngle vartheta2 = new tAngle(Math.PI + theta2.rad, mAngle.rad);

            tAngle varphi = new tAngle(vartheta1.rad + Math.PI - vartheta2.rad, mAngle.rad);

            // Side lengths from the x differences over the sine of each direction; a direction
            // with zero sine divides by zero.
            double s1 = (B.x - A.x) / Math.Sin(vartheta1.rad);
            double s2 = (C.x - B.x) / Math.Sin(vartheta2.rad);

            // Ratio of the two sides weighted by the sines of the measured angles; its arctangent
            // psi3 enters the tangent of π/4 + psi3 below.
            double tgpsi3 = (s1 * Math.Sin(b.rad)) / (s2 * Math.Sin(a.rad));
            tAngle psi3 = new tAngle(Math.Atan(tgpsi3), mAngle.rad);

            // zeta is half the sum of a, b and varphi and eta is its supplement; delta and mu
            // below are eta plus and minus epsilon2.
            tAngle zeta = new tAngle((a.rad + b.rad + varphi.rad) / 2.0, mAngle.rad);
            tAngle eta = new tAngle(Math.PI - zeta.rad, mAngle.rad);

            double tgepsilon2 = Math.Tan(eta.rad) / Math.Tan(Math.PI / 4.0 + psi3.rad);
            tAngle epsilon2 = new tAngle(Math.Atan(tgepsilon2), mAngle.rad);

            // Rebuilding eta through the gon constructor applies the wrap flags again, so vareps
            // can differ from eta when a flag is set.
            tAngle vareps = new tAngle(eta.cent);

            tAngle delta = new tAngle(vareps.rad + epsilon2.rad, mAngle.rad);
            tAngle mu = new tAngle(vareps.rad - epsilon2.rad, mAngle.rad);

            tAngle vartheta = new tAngle(vartheta1.rad + delta.rad, mAngle.rad);
            tAngle theta = new tAngle(vartheta.rad + a.rad, mAngle.rad);
            tAngle gamma = new tAngle(theta.rad + b.rad, mAngle.rad);

            double s3 = (s1 * Math.Sin(delta.rad + a.rad)) / (Math.Sin(a.rad));
            double s4 = (s2 * Math.Sin(b.rad + mu.rad)) / (Math.Sin(b.rad));
            double s5 = (s1 * Math.Sin(delta.rad)) / (Math.Sin(a.rad));

            tPoint P = new tPoint(A.E() + s3 * Math.Sin(vartheta.rad), A.N() + s3* Math.Cos(vartheta.rad));

            return P;
        }

        /// <summary>
        /// Resection by an auxiliary direction: p and q combine the coordinate differences with the
        /// cotangents of alfa and alfa + beta, g is the direction whose tangent is p/q, and xG lies
        /// on the line through A whose x changes by tan(g) per unit of y. Returns (0, 0) when
        /// tan(alfa) is near zero or q is exactly zero.
        /// </summary>
        public static tPoint calcPothenot(tPoint A, tPoint B, tPoint C, tAngle alfa, tAngle beta)
        {
            double xA = A.x;
            double yA = A.y;
            double xB = B.x;
            double yB = B.y;
            double xC = C.x;
            double yC = C.y;

            // Below 1e-7 the cotangent 1/tan(alfa) would be huge or infinite, so the method
            // returns (0, 0) instead.
            double tg_alfa = Math.Tan(alfa.rad);
            if (Math.Abs(tg_alfa) < 0.0000001)
                return new tPoint(0, 0);

            double g = 0.0;
            double p = (xB - xA) * (1 / tg_alfa) + (xA - xC) * (1 / Math.Tan(alfa.rad + beta.rad)) + (yC - yB);
            double q = (yB - yA) * (1 / Math.Tan(alfa.rad)) + (yA - yC) * (1 / Math.Tan(alfa.rad + beta.rad)) + xB - xC;
            if (q == 0) return new tPoint(0, 0);

            if (p == 0 && q >= 0)
                g = 0.0;
            else if (p == 0 && q < 0)
                g = Math.PI;
            else if (q == 0 && p > 0)
                g = Math.PI / 2;
            else if (q == 0 && p < 0)
                g = (3 * Math.PI) / 2;
            else
            {
                // Puts g in [0, 2π) from the signs of p and q. Example: p = 1, q = -1 gives Atan =
                // -π/4; q < 0 adds π to reach 3π/4, already non-negative.
                g = Math.Atan(p / q);
                if (q < 0) g = Math.PI + g;
                if (g < 0) g = (2 * Math.PI) + g;
            }

            double capG = g;

            // Equal values of tan(g) and tan(g + alfa) make this denominator zero.
            double yG = (xB - xA + yA * p / q - yB * Math.Tan(capG + alfa.rad)) / (Math.Tan(capG) - Math.Tan(capG + alfa.rad));
            double xG = xA + (yG - yA) * Math.Tan(capG);

            return new tPoint(xG, yG);
        }

        /// <summary>
        /// Hansen problem: from known A and B and the angle pairs alfa1/beta1 and alfa2/beta2
        /// measured at two unknown stations, finds coordinates. The figure is solved first at an
        /// arbitrary scale with s0 between the stations, then scaled by the true length AB (s3)
        /// over the model length s and rotated onto the azimuth of AB. ret[0] is the midpoint of
        /// the point reached from A and the one reached from B; ret[1] is the midpoint of the two
        /// check points.
        /// </summary>
        public static tPoint[] calcHansen(tPoint A, tPoint B, tAngle alfa1, tAngle alfa2, tAngle beta1, tAngle beta2)
        {
            // Model base length; any nonzero value gives the same coordinates, because s1, s2 and
            // s all scale with it and s4, s5 use only the ratio s1 / s and s2 / s.
            double s0 = 10;
            double xA = A.x;
            double yA = A.y;
            double xB = B.x;
            double yB = B.y;

            double deltax = xB - xA;
            double deltay = yB - yA;
            // When deltay is 0 this divides by zero, but that case falls to the last branch, which
            // uses Atan2 instead.
            double rapporto = deltax / deltay;

            double s3 = Math.Sqrt(Math.Pow(deltax, 2) + Math.Pow(deltay, 2));
            tAngle t3 = null;
            // Azimuth of AB in [0, 2π) chosen by the signs of deltax and deltay. Example: deltax =
            // -1, deltay = 1 gives Atan(-1) = -π/4, plus 2π = 7π/4, which is 350 gons.
            if (deltax > 0 && deltay > 0)
                t3 = new tAngle(Math.Atan(rapporto), mAngle.rad);
            else if (deltax > 0 && deltay < 0)
                t3 = new tAngle(Math.Atan(rapporto) + Math.PI, mAngle.rad);
            else if (deltax < 0 && deltay < 0)
                t3 = new tAngle(Math.Atan(rapporto) + Math.PI, mAngle.rad);
            else if (deltax < 0 && deltay > 0)
                t3 = new tAngle(Math.Atan(rapporto) + (2 * Math.PI), mAngle.rad);
            else
                t3 = new tAngle(Math.Atan2(deltax, deltay) + (deltax < 0 ? 2 * Math.PI : 0.0), mAngle.rad);

            //c = t1 - t2
            tAngle _c = new tAngle(alfa1.cent - alfa2.cent);

            //theta1 = alfa1 + beta1
            tAngle t1 = new tAngle(alfa1.cent + beta1.cent);

            //theta2 = alfa2 + beta2
            tAngle t2 = new tAngle(alfa2.cent + beta2.cent);

            //calcolo s1 e s2
            double s1 = (s0 / Math.Sin(t1.rad)) * Math.Sin(beta1.rad);
            // Law of sines in each model triangle with base s0: the third angle is 200 - (alfa +
            // beta) gons and has the same sine as alfa + beta, so the side opposite beta is
            // s0·sin(beta) / sin(alfa + beta).
            double s2 = (s0 / Math.Sin(t2.rad)) * Math.Sin(beta2.rad);

            //calcolo dist C-P1 (s)
            double s = Math.Sqrt((s1 * s1) + (s2 * s2) - (2 * s1 * s2 * Math.Cos(_c.rad)));

            //calcolo angolo P1-C
            tAngle a1 = new tAngle(Math.Acos(((s1 * s1) + (s * s) - (s2 * s2)) / (2 * s1 * s)), mAngle.rad);

            //calcolo angolo C-P2
            tAngle a2 = new tAngle(Math.Acos(((s * s) + (s2 * s2) - (s1 * s1)) / (2 * s * s2)), mAngle.rad);

            //calcolo incognite
            double s4 = s3 / s * s1;

            // The Acos ratios above are the law of cosines in the model triangle with sides s1, s2
            // and s; _z1 turns the azimuth of AB by a1 so the first point is reached from A at the
            // scaled distance s4.
            tAngle _z1 = new tAngle((t3.cent + a1.cent));

            //coordinate del punto A1
            double xA1 = xA + s4 * Math.Sin(_z1.rad);
            double yA1 = yA + s4 * Math.Cos(_z1.rad);

            double s5 = s3 / s * s2;

            tAngle _t4 = null;
            // _t4 is the back azimuth from B to A, t3 moved by 200 gons in the direction that
            // keeps it between 0 and 400.
            if (t3.cent > 200)
                _t4 = new tAngle(t3.cent - 200.0);
            else
                _t4 = new tAngle(t3.cent + 200.0);

            // From B the angle a2 is subtracted, mirroring the addition of a1 at A.
            tAngle _z2 = new tAngle(_t4.cent - a2.cent);

            //coordinate del punto A2
            double xA2 = xB + s5 * Math.Sin(_z2.rad);
            double yA2 = yB + s5 * Math.Cos(_z2.rad);

            //verifica
            double s6 = (s4 / Math.Sin(beta1.rad)) * Math.Sin(alfa1.rad);
            // Check points are rebuilt with the law of sines again, s6 = s4·sin(alfa1) /
            // sin(beta1), along the reverse of _z1 turned by alfa1 + beta1.
            tAngle _z3 = new tAngle(_z1.cent - 200.0 + alfa1.cent + beta1.cent);
            double xV1 = xA + s6 * Math.Sin(_z3.rad);
            double yV1 = yA + s6 * Math.Cos(_z3.rad);
            double s7 = (s5 / Math.Sin(beta2.rad)) * Math.Sin(alfa2.rad);
            tAngle _z4 = new tAngle(_z2.cent - 200.0 + alfa2.cent + beta2.cent);
            double xV2 = xB + s7 * Math.Sin(_z4.rad);
            double yV2 = yB + s7 * Math.Cos(_z4.rad);
            //fine verifica

            tPoint[] ret = new tPoint[2];
            ret[0] = new tPoint((xA1 + xA2) / 2, (yA1 + yA2) / 2);
            ret[1] = new tPoint((xV1 + xV2) / 2, (yV1 + yV2) / 2);

            return ret;
        }

        /// <summary>
        /// Open traverse without end control: returns A, B and then one point per angle and side
        /// pair, each placed from the previous point. If the two lists differ in length only A and
        /// B come back.
        /// </summary>
        public static List<tPoint> calcPoligonaleAperta(tPoint A, tPoint B, List<tAngle> angoli, List<double> lati)
        {
            List<tPoint> ret = new List<tPoint>();
            ret.Add(A);
            ret.Add(B);
            if (angoli.Count != lati.Count)
                return ret;

            double deltaX = B.x - A.x;
            double deltaY = B.y - A.y;
            // Starting azimuth A→B in gons, measured from y toward x.
            tAngle direzione = new tAngle(Math.Atan2(deltaX, deltaY), mAngle.rad);

            double xPrec = B.x;
            double yPrec = B.y;
            for (int i = 1; i <= angoli.Count; i++)
            {
                tPoint P = new tPoint(0, 0);

                // Each angle is measured at the previous station from the back-sight, so the new
                // azimuth is the old one plus angle - 200 gons; cent is written directly without
                // wrapping, which sin and cos tolerate. Example: from A(0, 0) to B(0, 100), angle
                // 300 and side 50 give azimuth 100 and the point (50, 100).
                direzione.cent += angoli[i - 1].cent - 200.0;
                P.x = lati[i - 1] * direzione.sin();
                P.y = lati[i - 1] * direzione.cos();
                P.x += xPrec;
                P.y += yPrec;
                xPrec = P.x;
                yPrec = P.y;

                ret.Add(P);
            }


            return ret;
        }

        /// <summary>
        /// Traverse held between two known pairs: starts at station B looking back to A and must
        /// close on F, compared against the azimuth from G to F. Returns A, B, lati.Count - 1
        /// computed points, F and G, so lati.Count + 3 points; err gets the angular misclosure in
        /// gons and the x and y linear misclosures. Example: 3 sides and 4 angles give A, B, two
        /// computed points, F and G.
        /// </summary>
        public static tPoint[] calcPoligonaleApertaVincolata(tPoint A, tPoint B, List<tAngle> angoli, List<double> lati,
                                                                  tPoint F, tPoint G, ref double[] err)
        {
            // err is replaced before any check, so the early null return still leaves it as a new
            // array of three zeros.
            err = new double[3];

            List<tAngle> _angoliCorretti = new List<tAngle>();
            List<tPoint> _puntiCorretti = new List<tPoint>();

            // The extra angle carries the direction one step past the last side so it can be
            // compared with dirFG.
            if (angoli.Count != (lati.Count + 1))
                return null;

            // Wrapping to 200 gons applies to every tAngle built while this runs, wherever it is
            // built.
            bool b0200Prec = tAngle.b0200;
            tAngle.b0200 = true;

            //Calcolo direzione iniziale e finale
            tAngle dirAB = new tAngle(Math.Atan2(A.x - B.x, A.y - B.y), mAngle.rad);
            // Both reference azimuths point back to the first point of each pair, B to A and G to
            // F, in gons after the 200-gon wrap.
            tAngle dirFG = new tAngle(Math.Atan2(F.x - G.x, F.y - G.y), mAngle.rad);

            //Proseguo il calcolo della poligonale partendo dal punto iniziale
            double x_prec = B.x;
            double y_prec = B.y;

            // dirTemp starts as the dirAB object, but each step creates a new tAngle, so dirAB
            // itself stays unchanged.
            tAngle dirTemp = dirAB;
            for (int i = 1; i <= angoli.Count; i++)
            {
                //Calcolo dir
                tAngle dirCor = new tAngle(dirTemp.cent + angoli[i - 1].cent);
                _angoliCorretti.Add(dirCor);
                dirTemp = dirCor;
            }

            //Calcolo errore angolare chiusura 
            double errAngolare = dirTemp.cent - dirFG.cent;

            // Example: with 4 angles a misclosure of 0.06 gons gives 0.01, which is subtracted
            // equally from every cumulative direction rather than growing station by station.
            double vincoloAngolare = errAngolare / (angoli.Count + 2);

            //Correggo le angolazioni sottraendo vincoloAng/(numero angoli + 2)
            for (int i = 1; i <= _angoliCorretti.Count; i++)
            {
                _angoliCorretti[i - 1].cent -= vincoloAngolare;
            }

            //Calcolo errore di planimetria
            for (int i = 1; i <= lati.Count; i++)
            {
                // Provisional run from B with the corrected directions, direction i for side i,
                // only to find where the last side ends.
                tPoint P = new tPoint(0, 0);
                P.x = lati[i - 1] * _angoliCorretti[i - 1].sin();
                P.y = lati[i - 1] * _angoliCorretti[i - 1].cos();
                P.x += x_prec;
                P.y += y_prec;
                x_prec = P.x;
                y_prec = P.y;
            }

            //Chiusura lineare
            double deltaX = x_prec - F.x;
            // The linear misclosure is the computed end minus F.
            double deltaY = y_prec - F.y;

            //Applico il vincolo lineare
            double vincoloX = deltaX / lati.Count;
            // The misclosure is shared equally among the sides, not in proportion to their length.
            double vincoloY = deltaY / lati.Count;

            //Calcolo le coordinate finali
            x_prec = B.x;
            y_prec = B.y;
            _puntiCorretti.Add(A);
            _puntiCorretti.Add(B);
            // Only the points before F are rebuilt (i < lati.Count), because F and G are appended
            // as given.
            for (int i = 1; i < lati.Count; i++)
            {
                tPoint P = new tPoint(0, 0);
                P.x = lati[i - 1] * _angoliCorretti[i - 1].sin() - vincoloX;
                P.y = lati[i - 1] * _angoliCorretti[i - 1].cos() - vincoloY;
                P.x += x_prec;
                P.y += y_prec;
                x_prec = P.x;
                y_prec = P.y;

                _puntiCorretti.Add(P);
            }
            _puntiCorretti.Add(F);
            _puntiCorretti.Add(G);

            //return dei dati
            err[0] = errAngolare;
            err[1] = deltaX;
            err[2] = deltaY;

            tAngle.b0200 = b0200Prec;
            return _puntiCorretti.ToArray();
        }

        /// <summary>
        /// Trilateration: finds the point at distance b from A and a from B. The angle at A comes
        /// from the law of cosines with base h, and the point is placed at dirAB - gamma, on the
        /// clockwise side of A→B with x right and y up; here directions are measured from the x
        /// axis. Example: A(0, 0), B(10, 0), b = 6, a = 8 give cos = 0.6, gamma = 53.13° and the
        /// result (3.6, -4.8).
        /// </summary>
        public static selneNor.core.point2D calcTrilaterazione3(selneNor.core.point2D A, selneNor.core.point2D B, double b, double a)
        {
            selneNor.core.point2D ret = new selneNor.core.point2D();

            double h = selneNor.core.geometry.calcDist(A.x, A.y, B.x, B.y);

            double cos_pig_gamma = (b * b + h * h - a * a) / (2.0 * b * h);

            // Clamping keeps Math.Acos from returning NaN when the distances cannot form a
            // triangle, for example b + a < h; the point then falls on the line AB.
            if (cos_pig_gamma < -1.0)
                cos_pig_gamma = -1.0;
            else if (cos_pig_gamma > 1.0)
                cos_pig_gamma = 1.0;

            double pig_gamma = Math.Acos(cos_pig_gamma);

            double dirAB = Math.Atan2(B.y - A.y, B.x - A.x);
            ret.x = A.x + b * Math.Cos(dirAB - pig_gamma);
            ret.y = A.y + b * Math.Sin(dirAB - pig_gamma);

            return ret;
        }

        /// <summary>
        /// Point at distance progressiva from p1 in the direction of p2, with z set to 0; returns
        /// null if either point is null. Example: p1 (0, 0), p2 (3, 4), progressiva 10 gives (6,
        /// 8).
        /// </summary>
        public static selneNor.core.point3D intSquadro(selneNor.core.point3D p1, selneNor.core.point3D p2, double progressiva)
        {
            if (Object.Equals(p1, null) || Object.Equals(p2, null))
                return null;

            double alfa = Math.Atan2(p2.y - p1.y, p2.x - p1.x);

            double deltaX = progressiva * Math.Cos(alfa);

            double deltaY = progressiva * Math.Sin(alfa);

            return new selneNor.core.point3D(p1.x + deltaX, p1.y + deltaY, 0);
        }

        /// <summary>
        /// Computes the same point as intSquadro, distance progressiva from p1 toward p2 with z 0,
        /// without the null check.
        /// </summary>
        public static selneNor.core.point3D Squadro(selneNor.core.point3D p1, selneNor.core.point3D p2, double progressiva, double squadro)
        {
            double alfa = Math.Atan2(p2.y - p1.y, p2.x - p1.x);

            double deltaX = progressiva * Math.Cos(alfa);//cos(alfa)= deltaX/progressiva;

            double deltaY = progressiva * Math.Sin(alfa);//sin(alfa)=deltaY/progressiva;

            return new selneNor.core.point3D(p1.x + deltaX, p1.y + deltaY, 0);
        }
    }
}
