/*
 * Static road design helpers. They look up design values by road type and context, derive curve
 * radii and transition parameters from them, size vertical curves, and lay out a circular curve on
 * the corner of two straights, optionally with clothoid transitions. Type and context are passed
 * as strings and compared with Equals against the static list entries, so callers must pass those
 * exact entries; a string that matches no branch yields 0 or the fallback value of that method.
 * The radius helpers chain the lookups: getRmin, getRstar and getR25 each pick a speed and a
 * superelevation, and getR adds the friction coefficient from getfT. The geometry methods use only
 * x and y of point3D and return point arrays in a fixed order.
 */
using System;

namespace selbeZa
{
    public class Strade
    {
        //D.M. 5/11/2001 - Norme Funzionali e Geometriche per la Costruzione delle Strade
        //D.M. 2-4-1968 n. 1404

        public static double[] _Vp = new double[] {40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140 };
        public static double[] _LRmin = new double[] { 30, 40, 50, 65, 90, 115, 150, 190, 250, 300, 360 }; // tabella 3.4.7 

        public static string[] _ListofTipoRete = new string[]{"Rete primaria", "Rete principale", "Rete secondaria", "Rete locale"};
        /// <summary>
        /// Index order matters: every lookup below compares against _ListofTipoStrada[0] to [5], so
        /// reordering or renaming an entry changes which branch a string reaches.
        /// </summary>
        public static string[] _ListofTipoStrada = new string[]{"A - Autostrade (extraurbane ed urbane)", "B - Strade extraurbane principali", "C - Strade extraurbane secondarie", "D - Strade urbane di scorrimento", "E - Strade urbane di quartiere", "F - Strade locali (extraurbane ed urbane)" };
        /// <summary>
        /// Lists A and B, and lists A and D, share identical strings. Matching still works because
        /// each lookup tests the type first.
        /// </summary>
        public static string[] _ListofAmbitoStradaA = new string[] { "Extraurbano strada principale", "Extraurbano strada di servizio", "Urbano strada principale", "Urbano strada di servizio" };
        public static string[] _ListofAmbitoStradaB = new string[] { "Extraurbano strada principale", "Extraurbano strada di servizio" };
        public static string[] _ListofAmbitoStradaC = new string[] { "Extraurbano C1", "Extraurbano C2" };
        public static string[] _ListofAmbitoStradaD = new string[] { "Urbano strada principale", "Urbano strada di servizio" };
        public static string[] _ListofAmbitoStradaE = new string[] { "Urbano" };
        public static string[] _ListofAmbitoStradaF = new string[] { "Extraurbano F1", "Extraurbano F2", "Urbano" };

        public static string[] _ListofTipoSensiStrada = new string[] { "Doppio senso di marcia", "Senso unico di marcia" };

        public static string[] _ListofElementiStrada = new string[] { "Rettifilo", "Curva circolare", "Clotoide" };

        public static string[] getListofAmbito(string tipo)
        {
            // Types at index 1 to 4 get their own context list; index 0, index 5 and any unmatched
            // string fall through to list A. A null tipo throws at the first Equals.
            if (tipo.Equals(_ListofTipoStrada[1])) return _ListofAmbitoStradaB;
            if (tipo.Equals(_ListofTipoStrada[2])) return _ListofAmbitoStradaC;
            if (tipo.Equals(_ListofTipoStrada[3])) return _ListofAmbitoStradaD;
            if (tipo.Equals(_ListofTipoStrada[4])) return _ListofAmbitoStradaE;
            return _ListofAmbitoStradaA;
        }

        public static double getVmin(string tipo, string ambito)
        {
            // Returns 0 when the type or the context matches no entry, for example a C context
            // paired with type B.
            double dbRet = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                // Example: type A with "Urbano strada principale" gives 80.
                if (ambito.Equals(_ListofAmbitoStradaA[0]))
                    dbRet = 90;
                else if (ambito.Equals(_ListofAmbitoStradaA[1]))
                    dbRet = 40;
                else if (ambito.Equals(_ListofAmbitoStradaA[2]))
                    dbRet = 80;
                else if (ambito.Equals(_ListofAmbitoStradaA[3]))
                    dbRet = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0]))
                    dbRet = 70;
                else if (ambito.Equals(_ListofAmbitoStradaB[1]))
                    dbRet = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0]))
                    dbRet = 60;
                else if (ambito.Equals(_ListofAmbitoStradaC[1]))
                    dbRet = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0]))
                    dbRet = 50;
                else if (ambito.Equals(_ListofAmbitoStradaD[1]))
                    dbRet = 25;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0]))
                    dbRet = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0]))
                    dbRet = 40;
                else if (ambito.Equals(_ListofAmbitoStradaF[1]))
                    dbRet = 40;
                else if (ambito.Equals(_ListofAmbitoStradaF[2]))
                    dbRet = 25;
            }
            return dbRet;
        }

        public static double getVmax(string tipo, string ambito)
        {
            // Same branch structure as getVmin. Example: a type B principal road gives 120, so its
            // speed range is 70–120.
            double dbRet = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                if (ambito.Equals(_ListofAmbitoStradaA[0]))
                    dbRet = 140;
                else if (ambito.Equals(_ListofAmbitoStradaA[1]))
                    dbRet = 100;
                else if (ambito.Equals(_ListofAmbitoStradaA[2]))
                    dbRet = 140;
                else if (ambito.Equals(_ListofAmbitoStradaA[3]))
                    dbRet = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0]))
                    dbRet = 120;
                else if (ambito.Equals(_ListofAmbitoStradaB[1]))
                    dbRet = 100;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0]))
                    dbRet = 100;
                else if (ambito.Equals(_ListofAmbitoStradaC[1]))
                    dbRet = 100;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0]))
                    dbRet = 80;
                else if (ambito.Equals(_ListofAmbitoStradaD[1]))
                    dbRet = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0]))
                    dbRet = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0]))
                    dbRet = 100;
                else if (ambito.Equals(_ListofAmbitoStradaF[1]))
                    dbRet = 100;
                else if (ambito.Equals(_ListofAmbitoStradaF[2]))
                    dbRet = 60;
            }
            return dbRet;
        }

        public static double getImax(string tipo, string ambito)
        {
            // Same structure again, with values from 5 to 10 and 0 for unmatched input.
            double dbRet = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                if (ambito.Equals(_ListofAmbitoStradaA[0]))
                    dbRet = 5;
                else if (ambito.Equals(_ListofAmbitoStradaA[1]))
                    dbRet = 5;
                else if (ambito.Equals(_ListofAmbitoStradaA[2]))
                    dbRet = 6;
                else if (ambito.Equals(_ListofAmbitoStradaA[3]))
                    dbRet = 6;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0]))
                    dbRet = 6;
                else if (ambito.Equals(_ListofAmbitoStradaB[1]))
                    dbRet = 6;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0]))
                    dbRet = 7;
                else if (ambito.Equals(_ListofAmbitoStradaC[1]))
                    dbRet = 7;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0]))
                    dbRet = 6;
                else if (ambito.Equals(_ListofAmbitoStradaD[1]))
                    dbRet = 6;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0]))
                    dbRet = 8;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0]))
                    dbRet = 10;
                else if (ambito.Equals(_ListofAmbitoStradaF[1]))
                    dbRet = 10;
                else if (ambito.Equals(_ListofAmbitoStradaF[2]))
                    dbRet = 10;
            }
            return dbRet;
        }

        public static double getLRmax(double Vmax)
        {
            // Linear in speed: Vmax = 140 gives 3080.
            return 22.0 * Vmax;
        }

        public static double getLRmin(double Vmin)
        {
            // Interpolates _LRmin against _Vp at Vmin; a speed on a table point such as 60 maps to
            // 50.
            ExtMath.Interpolazione r = new ExtMath.Interpolazione(_Vp, _LRmin);
            return r.interpolaLIN(Vmin);
        }

        public static double getfT(string tipo, string ambito, double V)
        {
            // 0.09 is returned when neither table applies, for example type F with a context other
            // than F1 at V = 100.
            double dbRet = 0.09;
            // Branch order matters. A, B and C at any speed, or F1 within 40–140, use the first
            // table. An F1 road at V = 30 misses this test and reaches the second table, and at V
            // = 150 it falls back to 0.09.
            if ((tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2])) || (tipo.Equals(_ListofTipoStrada[5]) && (ambito.Equals(_ListofAmbitoStradaF[0]) && ((V >= 40) && (V <= 140)))))
            {
                // Speeds from 40 to 140 paired with coefficients falling from 0.21 to 0.09.
                double[] LRmin = new double[] { 40, 60, 80, 100, 120, 140 };
                double[] LRstar = new double[] { 0.21, 0.17, 0.13, 0.11, 0.11, 0.09 };
                ExtMath.Interpolazione r = new ExtMath.Interpolazione(LRmin, LRstar);
                return r.interpolaLIN(V);
            }
            else if ((tipo.Equals(_ListofTipoStrada[3]) || tipo.Equals(_ListofTipoStrada[4])) || (tipo.Equals(_ListofTipoStrada[5]) && ((V >= 25) && (V <= 80))))
            {
                double[] LRmin = new double[] { 25, 40, 60, 80 };
                double[] LRstar = new double[] { 0.22, 0.21, 0.20, 0.16 };
                ExtMath.Interpolazione r = new ExtMath.Interpolazione(LRmin, LRstar);
                return r.interpolaLIN(V);
            }
            else
                return dbRet;
        }

        public static double getqmin(string tipo, string ambito)
        {
            // Constant whatever the type.
            return 2.5;
        }

        public static double getqmax(string tipo, string ambito)
        {
            // 7 for A, B, C and F1; 5 for D; 3.5 for everything else, including E, F2, urban F and
            // unmatched strings.
            if ((tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2])) || (tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0])))
                return 7.0;
            else if (tipo.Equals(_ListofTipoStrada[3]))
                return 5.0;
            else
                return 3.5;
        }

        public static double getAminClotodide(double R, double Vp, double qmax, double ftmax)
        {
            // Combines three lower bounds and one upper bound: the result is the larger of p1 and
            // p2, raised to R/3 if that is larger, then capped at R.
            double p1 = 0.021 * Vp * Vp;
            double p2 = (Vp * Vp) / (127.0 * (ftmax * Vp + qmax));
            double p3 = R / 3.0;
            double p4 = R;
            double minimo = Math.Max(p1, p2);

            if (p3 > minimo)
                minimo = p3;

            if (p4 < minimo)
                minimo = p4;

            // Example: V = 60, R = 200, ftmax = 0.17, qmax = 7 gives p1 = 75.6, p2 ≈ 1.65 and R/3
            // ≈ 66.7. The result is 75.6, below the cap of 200.
            return minimo;
        }

        public static double getR(string tipo, string ambito, double V, double q)
        {
            double dbRet = 0.0;
            double fT = getfT(tipo, ambito, V);
            // q is in percent, hence /100. Example: type C, V = 60, q = 7 and fT = 0.17 give R =
            // 3600 / (127 × 0.24) ≈ 118.1.
            dbRet = V * V / (127.0 * (fT + q / 100.0));
            return dbRet;
        }

        public static double getRmin(string tipo, string ambito)
        {
            double dbRet = 0.0;
            // Uses the lowest speed with the largest superelevation; for C1 this is the 118.1 of
            // the getR example.
            dbRet = getR(tipo, ambito, getVmin(tipo, ambito), getqmax(tipo, ambito));

            return dbRet;
        }

        public static double getRstar(string tipo, string ambito)
        {
            double dbRet = 0.0;
            // Uses the highest speed with the largest superelevation; for C1, V = 100, fT = 0.11
            // and q = 7 give ≈ 437.4.
            dbRet = getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));

            return dbRet;
        }

        public static double getR25(string tipo, string ambito)
        {
            double dbRet = 0.0;
            // Uses the highest speed with the smallest superelevation, 2.5; for C1 this gives
            // 10000 / (127 × 0.135) ≈ 583.3.
            dbRet = getR(tipo, ambito, getVmax(tipo, ambito), getqmin(tipo, ambito));

            return dbRet;
        }

        public static double getfe(double v, bool bBagnata)
        {
            // Step tables by speed, one for wet (bBagnata) and one for dry. Each bound is
            // inclusive, so v = 48 takes 0.36 wet and v = 70 takes 0.31 wet.
            if (bBagnata)
            {
                if (v <= 48.0)
                    return 0.36;
                else if (v <= 64.0)
                    return 0.33;
                else if (v <= 80)
                    return 0.31;
                else if (v <= 96)
                    return 0.30;
                else
                    return 0.29;
            }
            else
            {
                if (v <= 48.0)
                    return 0.62;
                else if (v <= 64.0)
                    return 0.60;
                else if (v <= 80)
                    return 0.58;
                else if (v <= 96)
                    return 0.56;
                else
                    return 0.55;
            }
        }
        public static double getDa(double v, double i)
        {
            // i deve essere in disegno : ==> pendenza%0/00 = abs(i1 - i2)
            double fe = getfe(v, true);
            // v / 3.6 converts km/h to m/s. The first term is the distance covered in one second,
            // and the second is the braking distance v²/(2·_g·(fe + i/1000)) with the wet
            // coefficient. Example: v = 72 gives 20 m/s and fe = 0.31, so with i = 0 the result is
            // 20 + 400 / (2·_g·0.31).
            return v / 3.6 + (v / 3.6) * (v / 3.6) / (2.0 * ExtMath._g * (fe + i / 1000.0));
        }
        public static double getLraccordo(double pend1, double pend2, double v)
        {
            double dbRet = 0.0;
            // Crest and sag use separate per-speed factors, which are then scaled by the absolute
            // grade change. Example: pend1 = 3 and pend2 = −2 form a crest, and v = 70 gives 2800
            // × 5 = 14000.
            if (isDosso(pend1, pend2))
            {
                if (v <= 48.0)
                    dbRet = 800.0;
                else if (v <= 64.0)
                    dbRet = 1500.0;
                else if (v <= 80)
                    dbRet = 2800.0;
                else if (v <= 96)
                    dbRet = 5000.0;
                else
                    dbRet = 8000.0;
            }
            else
            {
                if (v <= 48.0)
                    dbRet = 1000.0;
                else if (v <= 64.0)
                    dbRet = 1500.0;
                else if (v <= 80)
                    dbRet = 2500.0;
                else if (v <= 96)
                    dbRet = 3500.0;
                else
                    dbRet = 4500.0;
            }
            return dbRet * Math.Abs(pend2 - pend1);
        }
        public static double getDs(double v)
        {
            // Proportional to speed: v = 50 gives 1000.
            return 20.0 * v;
        }
        public static bool isDosso(double pend1, double pend2)
        {
            // Any case where the second grade is not higher than the first counts as a crest, so
            // equal grades count as one too.
            if (pend2 > pend1)
                return false;
            else
                return true;
        }
        public static double calcRvDosso(double Di, double L, double D)
        {
            double r = 0.0;
            double rv_min = 20.0;
            double p = 1.1;
            double q = 0.1;
            // Chooses between two cases by comparing D with L; p and q are fixed, and p + q +
            // 2√(pq) ≈ 1.863. Example: D = 100 ≤ L = 150 gives 10000 / 3.727 ≈ 2683. With D = 100,
            // L = 80 and Di = 4, the result is 50 × (100 − 46.58) ≈ 2671.
            if (D <= L)
                r = D * D / (2.0 * (p + q + 2.0 * Math.Sqrt(p * q)));
            else
                r = 200.0 / Di * (D - 100.0 * (p + q + 2.0 * Math.Sqrt(p * q)) / Di);
            // The result never goes below rv_min, so a short D or a large Di yields 20.
            if (r > rv_min)
                return r;
            else
                return rv_min;
        }
        public static double calcRvSacca(double Di, double L, double D)
        {
            double r = 0.0;
            double rv_min = 40.0;
            double p = 0.5;
            double q = 1.0;
            // Same two-case shape as calcRvDosso, with p = 0.5 and a 1° angle. D = 100 ≤ L gives
            // 10000 / (2 × (0.5 + 1.745)) ≈ 2227. Results are floored at 40.
            if (D <= L)
                r = D * D / (2.0 * (p + D * Math.Sin(q * Math.PI / 180.0)));
            else
                r = 200.0 / Di * (D - 100.0 / Di * (p + D * Math.Sin(q * Math.PI / 180.0)));
            if (r > rv_min)
                return r;
            else
                return rv_min;
        }
        /// <summary>
        /// Fits a circle of radius R tangent to the straights A–P and P–B. Returns the centre and
        /// the two tangent points as {C, f, t}, and puts the deflection angle in degrees in alfaC.
        /// </summary>
        public static point3D[] calcCurvaCircolare(point3D A, point3D P, point3D B, double R, out double alfaC)
        {
            // Visita lo spazio A-B il punto P e ruotano gli spazi P-A e P-B
            // Rispetto all'asse x positivo
            double angPB = Math.Atan2(B.y - P.y, B.x - P.x);
            // Rispetto all'asse x negativo
            double angAP = Math.Atan2(P.y - A.y, A.x - P.x);
            // L'angolo compreso tra A-P-B vale:
            double beta = angPB + angAP;
            // angAP is the negated direction of P→A, so beta is the signed angle from leg P–A to
            // leg P–B, with values beyond ±π folded back. Example: A = (−100, 0), P = (0, 0), B =
            // (0, 100) gives angPB = π/2 and angAP = π, so beta = 3π/2, which is folded to π/2.
            if (beta > Math.PI)
                beta = 2 * Math.PI - beta;
            else if (beta < -Math.PI)
                beta = 2 * Math.PI + beta;
            // L'angolo esterno a quello tra A-P-B vale:
            double alfa = Math.PI - beta;
            // conversione in gradi di Alfa
            alfaC = alfa * 180.0 / Math.PI;
            double beta_deg = beta * 180.0 / Math.PI;
            // Tangent length T = R·tan(alfa/2); in the example alfa = 90° and R = 50, so T = 50.
            double T = R * Math.Tan(alfa / 2.0);
            // f lies on leg P–A and t on leg P–B, each T from P; the example gives f = (−50, 0)
            // and t = (0, 50). The minus sign on sin undoes the negation in angAP.
            point3D f = new point3D(P.x + T * Math.Cos(angAP), P.y - T * Math.Sin(angAP));
            point3D t = new point3D(P.x + T * Math.Cos(angPB), P.y + T * Math.Sin(angPB));
            // Angolo del raggio R con l'asse delle X
            double angR = Math.Atan2(f.x - t.x, t.y - f.y);
            // Distanza del centro dal vertice in funzione di R
            double D = R / Math.Cos(alfa / 2.0);
            // Places the centre R / cos(alfa/2) from P along angR, the direction perpendicular to
            // the chord f–t.
            point3D C = new point3D(P.x + D * Math.Cos(angR), P.y + D * Math.Sin(angR));
            return new point3D[] { C, f, t };
        }
        /// <summary>
        /// Returns only the folded angle beta in degrees, computed as in calcCurvaCircolare; the
        /// example corner gives 90.
        /// </summary>
        public static double getAngoloVertice(point3D A, point3D P, point3D B)
        {
            // Visita lo spazio A-B il punto P e ruotano gli spazi P-A e P-B
            // Rispetto all'asse x positivo
            double angPB = Math.Atan2(B.y - P.y, B.x - P.x);
            // Rispetto all'asse x negativo
            double angAP = Math.Atan2(P.y - A.y, A.x - P.x);
            // L'angolo compreso tra A-P-B vale:
            double beta = angPB + angAP;
            if (beta > Math.PI)
                beta = 2 * Math.PI - beta;
            else if (beta < -Math.PI)
                beta = 2 * Math.PI + beta;
            // conversione in gradi di beta
            return beta * 180.0 / Math.PI;
        }
        /// <summary>
        /// Performs the same corner fit as calcCurvaCircolare, then inserts equal clothoids of
        /// parameter Aclotoide on both sides. Returns null with alfaC = 0 when the two clothoid
        /// angles together exceed the deflection; otherwise returns {C, PCl, PCl2,
        /// IntersezioneRetta, IntersezioneRetta2, f, t}.
        /// </summary>
        public static point3D[] calcCurvaCircolareConClotoidi(point3D A, point3D P, point3D B, double R, double Aclotoide, out double alfaC)
        {
            // Visita lo spazio A-B il punto P e ruotano gli spazi P-A e P-B
            alfaC = 0.0;
            // Rispetto all'asse x positivo
            double angPB = Math.Atan2(B.y - P.y, B.x - P.x);
            // Rispetto all'asse x negativo
            double angAP = Math.Atan2(P.y - A.y, A.x - P.x);
            // L'angolo compreso tra A-P-B vale:
            double beta = angPB + angAP;
            if (beta > Math.PI)
                beta = 2 * Math.PI - beta;
            else if (beta < -Math.PI)
                beta = 2 * Math.PI + beta;
            // L'angolo esterno a quello tra A-P-B vale:
            double alfa = Math.PI - beta;
            // conversione in gradi di Alfa
            alfaC = alfa * 180.0 / Math.PI;
            double beta_deg = beta * 180.0 / Math.PI;
            double T = R * Math.Tan(alfa / 2.0);
            point3D f = new point3D(P.x + T * Math.Cos(angAP), P.y - T * Math.Sin(angAP));
            point3D t = new point3D(P.x + T * Math.Cos(angPB), P.y + T * Math.Sin(angPB));
            // Angolo del raggio R con l'asse delle X
            double angR = Math.Atan2(f.x - t.x, t.y - f.y);
            // Distanza del centro dal vertice in funzione di R
            double D = R / Math.Cos(alfa / 2.0);
            point3D C = new point3D(P.x + D * Math.Cos(angR), P.y + D * Math.Sin(angR));
            Clotoide clo = new Clotoide(Aclotoide, R);
            clo.calc(10);
            double DRPLUS = clo.DR;
            double DRMINUS = DRPLUS;
            clo.calc(10);
            double dbT1 = clo.calcT();
            double dbT2 = dbT1;
            // The arc left between the two clothoids needs a nonnegative angle, so the layout is
            // abandoned when dbT1 + dbT2 exceeds alfa.
            if (dbT1 + dbT2 > alfa)
            {
                alfaC = 0.0;
                return null;
            }
            // From here alfaC reports only the circular part of the deflection.
            alfa = alfa - (dbT1 + dbT2);
            alfaC = alfa * 180.0 / Math.PI;
            T = R * Math.Tan(alfa / 2.0);
            f = new point3D(P.x + T * Math.Cos(angAP), P.y - T * Math.Sin(angAP));
            t = new point3D(P.x + T * Math.Cos(angPB), P.y + T * Math.Sin(angPB));
            // primo triangolo rettangolo
            retta rett1 = new retta(A.x, A.y, P.x, P.y, false);
            retta rettP1 = new retta(false);
            rettP1.rettaPerp(C.x, C.y, rett1);
            // secondo triangolo rettangolo
            retta rett2 = new retta(P.x, P.y, B.x, B.y, false);
            retta rettP2 = new retta(false);
            rettP2.rettaPerp(C.x, C.y, rett2);
            // primo punto di inizio clotoide
            point3D IntersezioneRetta = rettP1.interseca2(rett1);
            double xNetGeiConicaDoppiaSpira = clo.getX(dbT1) - R * Math.Sin(dbT1);
            // PCl is that foot moved back along the first straight by getX(dbT1) − R·sin(dbT1);
            // incl is in degrees, hence the π/180.
            point3D PCl = new point3D(IntersezioneRetta);
            PCl.x -= xNetGeiConicaDoppiaSpira * Math.Cos(rett1.incl * Math.PI / 180);
            PCl.y -= xNetGeiConicaDoppiaSpira * Math.Sin(rett1.incl * Math.PI / 180);
            // Local frame at PCl aligned with the first straight. f becomes the clothoid end,
            // taken at L = Aclotoide²/(2R²) in local coordinates with y negated, then mapped to
            // global coordinates.
            SistemaRiferimento2D sr = new SistemaRiferimento2D(PCl.x, PCl.y, rett1.incl, false);
            // calcolo c1 curva di tipo 1
            double L = Aclotoide * Aclotoide / (2 * R * R);
            f = new point3D(clo.getX(L), -clo.getY(L));
            sr.Local2Global(f);
            // secondo punto di fine clotoide
            point3D IntersezioneRetta2 = rettP2.interseca2(rett2);
            double xNetGeiConicaDoppiaSpira2 = clo.getX(dbT2) - R * Math.Sin(dbT2);
            point3D PCl2 = new point3D(IntersezioneRetta2);
            // On the second straight the shift runs forward instead. The frame is turned by 180°
            // relative to that straight, and the local y of t keeps its sign.
            PCl2.x += xNetGeiConicaDoppiaSpira2 * Math.Cos(rett2.incl * Math.PI / 180);
            PCl2.y += xNetGeiConicaDoppiaSpira2 * Math.Sin(rett2.incl * Math.PI / 180);
            SistemaRiferimento2D sr2 = new SistemaRiferimento2D(PCl2.x, PCl2.y, 180 + rett2.incl, false);
            // calcolo c2 curva di tipo 2
            L = Aclotoide * Aclotoide / (2 * R * R);
            t = new point3D(clo.getX(L), clo.getY(L));
            sr2.Local2Global(t);
            // calcolo del nuovo centro della circonferenza
            double[] cer = cerchio.getEqBy2PAndR(new point2D(f.x, f.y), new point2D(t.x, t.y), R);
            // A null result, or any length other than 3 or 6, keeps the first centre C.
            if (cer != null && cer.Length == 3)
            {
                C.x = -cer[0] / 2.0;
                C.y = -cer[1] / 2.0;
            }
            else if (cer != null && cer.Length == 6)
            {
                // When two circles fit, the one whose centre ordinate is closer to that of the
                // first C is chosen.
                point2D Cer1 = new point2D(-cer[0] / 2.0, -cer[1] / 2.0);
                point2D Cer2 = new point2D(-cer[3] / 2.0, -cer[4] / 2.0);
                // si sceglie il centro con ordinata più vicina a quella del centro iniziale
                if (Math.Abs(Cer1.y - C.y) < Math.Abs(Cer2.y - C.y))
                {
                    C.x = Cer1.x;
                    C.y = Cer1.y;
                }
                else
                {
                    C.x = Cer2.x;
                    C.y = Cer2.y;
                }
            }
            return new point3D[] { C, PCl, PCl2, IntersezioneRetta, IntersezioneRetta2, f, t };
        }
        public static void calcClotoide2Rettifili(cerchio cerchio, retta rettifilo1, retta rettifilo2, double dr1, double dr2)
        {
        }
    }
}
