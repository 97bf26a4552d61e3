/*
 * Static tables and lookups for road geometry checks keyed by road type and setting strings. The
 * speed range, maximum grade, friction coefficient and transverse slope lookups feed getR, which
 * turns a speed and slope into a radius. getRmin, getRstar and getR25 combine those lookups for
 * fixed cases. The remaining methods derive clothoid parameters and straight lengths, and compute
 * circular-curve points and the vertex angle from three plane points.
 */
using System;


using selneNor.core.ExtMath;

namespace selviRen
{
    public class Strade
    {
        #region Tabelle e dati per le verifiche visive

        /// <summary>
        /// Paired arrays of equal length. getLRmin interpolates _LRmin over _Vp, so entry i of one
        /// matches entry i of the other.
        /// </summary>
        public static double[] _Vp = { 40, 50, 60, 70, 80, 90, 100, 110, 120, 130, 140 };
        public static double[] _LRmin = { 30, 40, 50, 65, 90, 115, 150, 190, 250, 300, 360 };

        /// <summary>
        /// The lookup methods compare callers' strings with these entries by exact Equals, so
        /// renaming an entry changes which branch matches.
        /// </summary>
        public static string[] _ListofTipoRete = { "Rete primaria", "Rete principale", 
                                               "Rete secondaria", "Rete locale" };
        public static string[] _ListofTipoStrada = {  "A - Autostrade (extraurbane ed urbane)",
                                                  "B - Strade extraurbane principali",
                                                  "C - Strade extraurbane secondarie",
                                                  "D - Strade urbane di scorrimento",
                                                  "E - Strade urbane di quartiere",
                                                  "F - Strade locali (extraurbane ed urbane)"};
        public static string[] _ListofAmbitoStradaA = { "Extraurbano strada principale",
                                                  "Extraurbano strada di servizio",
                                                  "Urbano strada principale",
                                                  "Urbano strada di servizio"};
        public static string[] _ListofAmbitoStradaB = { "Extraurbano strada principale",
                                                  "Extraurbano strada di servizio"};
        public static string[] _ListofAmbitoStradaC = { "Extraurbano C1",
                                                  "Extraurbano C2"};
        public static string[] _ListofAmbitoStradaD = { "Urbano strada principale",
                                                  "Urbano strada di servizio"};
        public static string[] _ListofAmbitoStradaE = { "Urbano" };
        public static string[] _ListofAmbitoStradaF = { "Extraurbano F1", "Extraurbano F2", "Urbano" };

        public static string[] _ListofTipoSensiStrada = { "Doppio senso di marcia", "Senso unico di marcia" };

        public static string[] _ListofElementiStrada = { "Rettifilo", "Curva circolare", "Clotoide" };

        /// <summary>
        /// Types B to E get their own lists. Any other string, including the A and F entries,
        /// returns the A list.
        /// </summary>
        public static string[] getListofAmbito(string tipo)
        {
            if (tipo.Equals(_ListofTipoStrada[1])) return _ListofAmbitoStradaB;
            if (tipo.Equals(_ListofTipoStrada[2])) return _ListofAmbitoStradaC;
            if (tipo.Equals(_ListofTipoStrada[3])) return _ListofAmbitoStradaD;
            if (tipo.Equals(_ListofTipoStrada[4])) return _ListofAmbitoStradaE;
            return _ListofAmbitoStradaA;
        }

        /// <summary>
        /// The type is matched by its index in _ListofTipoStrada and the setting within that type's
        /// own list. An unmatched pair returns 0. Example: type C with "Extraurbano C2" gives 60.
        /// </summary>
        public static double getVmin(string tipo, string ambito)
        {
            double ret = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                if (ambito.Equals(_ListofAmbitoStradaA[0])) ret = 90;
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) ret = 40;
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) ret = 80;
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) ret = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0])) ret = 70;
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) ret = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0])) ret = 60;
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) ret = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0])) ret = 50;
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) ret = 25;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0])) ret = 40;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0])) ret = 40;
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) ret = 40;
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) ret = 25;
            }

            return ret;
        }

        /// <summary>
        /// Same matching as getVmin, with 0 for unmatched pairs. Example: type D with "Urbano
        /// strada di servizio" gives 60.
        /// </summary>
        public static double getVmax(string tipo, string ambito)
        {
            double ret = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                if (ambito.Equals(_ListofAmbitoStradaA[0])) ret = 140;
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) ret = 100;
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) ret = 140;
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) ret = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0])) ret = 120;
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) ret = 100;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0])) ret = 100;
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) ret = 100;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0])) ret = 80;
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) ret = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0])) ret = 60;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0])) ret = 100;
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) ret = 100;
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) ret = 60;
            }

            return ret;
        }

        /// <summary>
        /// Same matching again, with 0 when nothing matches. Example: type E with "Urbano" gives
        /// 8.0.
        /// </summary>
        public static double getImax(string tipo, string ambito)
        {
            double ret = 0.0;
            if (tipo.Equals(_ListofTipoStrada[0]))
            {
                if (ambito.Equals(_ListofAmbitoStradaA[0])) ret = 5.0;
                else if (ambito.Equals(_ListofAmbitoStradaA[1])) ret = 5.0;
                else if (ambito.Equals(_ListofAmbitoStradaA[2])) ret = 6.0;
                else if (ambito.Equals(_ListofAmbitoStradaA[3])) ret = 6.0;
            }
            else if (tipo.Equals(_ListofTipoStrada[1]))
            {
                if (ambito.Equals(_ListofAmbitoStradaB[0])) ret = 6.0;
                else if (ambito.Equals(_ListofAmbitoStradaB[1])) ret = 6.0;
            }
            else if (tipo.Equals(_ListofTipoStrada[2]))
            {
                if (ambito.Equals(_ListofAmbitoStradaC[0])) ret = 7.0;
                else if (ambito.Equals(_ListofAmbitoStradaC[1])) ret = 7.0;
            }
            else if (tipo.Equals(_ListofTipoStrada[3]))
            {
                if (ambito.Equals(_ListofAmbitoStradaD[0])) ret = 6.0;
                else if (ambito.Equals(_ListofAmbitoStradaD[1])) ret = 6.0;
            }
            else if (tipo.Equals(_ListofTipoStrada[4]))
            {
                if (ambito.Equals(_ListofAmbitoStradaE[0])) ret = 8.0;
            }
            else if (tipo.Equals(_ListofTipoStrada[5]))
            {
                if (ambito.Equals(_ListofAmbitoStradaF[0])) ret = 10.0;
                else if (ambito.Equals(_ListofAmbitoStradaF[1])) ret = 10.0;
                else if (ambito.Equals(_ListofAmbitoStradaF[2])) ret = 10.0;
            }

            return ret;
        }

        /// <summary>
        /// Example: Vmax=100 gives 2200.
        /// </summary>
        public static double getLRmax(double Vmax)
        {
            return 22.0 * Vmax;
        }

        /// <summary>
        /// Linear interpolation on the _Vp/_LRmin table. Example: Vmin=55 lies midway between 50
        /// and 60 and gives 45.
        /// </summary>
        public static double getLRmin(double Vmin)
        {
            Interpolazione interpTable = new Interpolazione(_Vp, _LRmin);
            return interpTable.interpolaLIN(Vmin);
        }

        /// <summary>
        /// Types A, B and C always use the first table, and type F uses it only for the first F
        /// setting with V from 40 to 140. D and E use the second table, and so does F with V from
        /// 25 to 80 when the first test failed. Everything else returns 0.09. Example: type C at
        /// V=70 interpolates between 0.17 and 0.13 to 0.15.
        /// </summary>
        public static double getfT(string tipo, string ambito, double V)
        {
            double ret = 0.09;
            if (tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2]) ||
                (tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0]) && V >= 40 && V <= 140))
            {
                double[] v = { 40, 60, 80, 100, 120, 140 };
                double[] ft = { 0.21, 0.17, 0.13, 0.11, 0.11, 0.09 };
                Interpolazione interpTable = new Interpolazione(v, ft);
                return interpTable.interpolaLIN(V);
            }
            else if (tipo.Equals(_ListofTipoStrada[3]) || tipo.Equals(_ListofTipoStrada[4]) ||
                      (tipo.Equals(_ListofTipoStrada[5]) && V >= 25 && V <= 80))
            {
                double[] v = { 25, 40, 60, 80 };
                double[] ft = { 0.22, 0.21, 0.20, 0.16 };
                Interpolazione interpTable = new Interpolazione(v, ft);
                return interpTable.interpolaLIN(V);
            }

            return ret;
        }

        /// <summary>
        /// Constant; the arguments are not used.
        /// </summary>
        public static double getqmin(string tipo, string ambito)
        {
            return 2.50;
        }

        /// <summary>
        /// 7.0 for A, B, C and the first F setting, 5.0 for D, and 3.5 for every other pair.
        /// </summary>
        public static double getqmax(string tipo, string ambito)
        {
            if (tipo.Equals(_ListofTipoStrada[0]) || tipo.Equals(_ListofTipoStrada[1]) || tipo.Equals(_ListofTipoStrada[2]) ||
                (tipo.Equals(_ListofTipoStrada[5]) && ambito.Equals(_ListofAmbitoStradaF[0])))
                return 7.0;
            else if (tipo.Equals(_ListofTipoStrada[3]))
                return 5.0;
            else
                return 3.5;
        }

        /// <summary>
        /// Takes the larger of 0.021·Vp² and Vp²/(127·(ftmax·Vp+qmax)), raises it to R/3 if that is
        /// larger, then caps it at R. Example: Vp=60, R=300, ftmax=0.17, qmax=7 gives 75.6 and
        /// about 1.65, so 75.6, which is raised to 100 and stays under 300.
        /// </summary>
        public static double getAminClotodide(double R, double Vp, double qmax, double ftmax)
        {
            double a1 = 0.021 * Vp * Vp;
            double a2 = (Vp * Vp) / (127.0 * (ftmax * Vp + qmax));
            double a3 = R / 3.0;
            double a4 = R;
            double min = Math.Max(a1, a2);
            if (a3 > min) min = a3;
            if (a4 < min) min = a4;
            return min;
        }

        /// <summary>
        /// R = V²/(127·(ft + q/100)), so q is divided by 100 before being added to the friction
        /// value. Example: type C, "Extraurbano C1", V=60, q=7 gives ft=0.17 and 3600/(127·0.24),
        /// about 118.1.
        /// </summary>
        public static double getR(string tipo, string ambito, double V, double q)
        {
            double R = 0.0;

            double ft = getfT(tipo, ambito, V);

            R = V * V / (127.0 * (ft + q / 100.0));

            return R;
        }

        /// <summary>
        /// Uses the lowest speed with the largest slope. If the pair is unmatched, getVmin gives 0
        /// and so does the radius.
        /// </summary>
        public static double getRmin(string tipo, string ambito)
        {
            return getR(tipo, ambito, getVmin(tipo, ambito), getqmax(tipo, ambito));
        }

        /// <summary>
        /// Uses the highest speed with the largest slope.
        /// </summary>
        public static double getRstar(string tipo, string ambito)
        {
            return getR(tipo, ambito, getVmax(tipo, ambito), getqmax(tipo, ambito));
        }

        /// <summary>
        /// Uses the highest speed with the fixed smallest slope from getqmin.
        /// </summary>
        public static double getR25(string tipo, string ambito)
        {
            return getR(tipo, ambito, getVmax(tipo, ambito), getqmin(tipo, ambito));
        }

        /// <summary>
        /// dir_PA negates the y difference, so dir_PB + dir_PA is the angle between the two
        /// directions, wrapped back when it leaves ±π. ciascun = π minus that angle, and the
        /// tangent length is R·tan(ciascun/2). Example: A=(-10,0), P=(0,0), B=(0,10), R=5 give
        /// alfaC=90, P1=(-5,0) and P2=(0,5). O is placed at R/cos(ciascun/2) from P. The result
        /// holds O, P1 and P2 in that order.
        /// </summary>
        public static selneNor.core.point3D[] calcCurvaCircolare(selneNor.core.point3D A, selneNor.core.point3D P, selneNor.core.point3D B, double R, out double alfaC)
        {
            //Calcolo angoli
            //Dir PB
            double dir_PB = Math.Atan2(B.y - P.y, B.x - P.x);//rad
            //Dir PA
            double dir_PA = Math.Atan2(P.y - A.y, A.x - P.x);//rad
            double ciascunP180 = dir_PB + dir_PA;
            if (ciascunP180 > Math.PI)
                ciascunP180 = (2 * Math.PI) - ciascunP180;
            else if (ciascunP180 < -Math.PI)
                ciascunP180 = (2 * Math.PI) + ciascunP180;
            double ciascun = Math.PI - ciascunP180;
            alfaC = ciascun * 180.0 / Math.PI;//in sess.
            double vertice = ciascunP180 * 180.0 / Math.PI;//in sess.

            //Calcolo P1 e P2
            double tangenti = R * Math.Tan(ciascun / 2.0);

            selneNor.core.point3D P1 = new selneNor.core.point3D(P.x + tangenti * Math.Cos(dir_PA), P.y - tangenti * Math.Sin(dir_PA));
            selneNor.core.point3D P2 = new selneNor.core.point3D(P.x + tangenti * Math.Cos(dir_PB), P.y + tangenti * Math.Sin(dir_PB));

            //Calcolo O, centro curva
            double dir_P1P2 = Math.Atan2(P1.x - P2.x, P2.y - P1.y);
            double freccia = R / Math.Cos(ciascun / 2.0);
            selneNor.core.point3D O = new selneNor.core.point3D(P.x + freccia * Math.Cos(dir_P1P2), P.y + freccia * Math.Sin(dir_P1P2));

            selneNor.core.point3D[] ret = new selneNor.core.point3D[3];
            ret[0] = O;
            ret[1] = P1;
            ret[2] = P2;
            return ret;
        }

        /// <summary>
        /// Same angle computation as the start of calcCurvaCircolare, returned in degrees. Example:
        /// A=(-10,0), P=(0,0), B=(0,10) gives 90.
        /// </summary>
        public static double getAngoloVertice(selneNor.core.point3D A, selneNor.core.point3D P, selneNor.core.point3D B)
        {
            //Dir PB
            double dir_PB = Math.Atan2(B.y - P.y, B.x - P.x);//rad
            //Dir PA
            double dir_PA = Math.Atan2(P.y - A.y, A.x - P.x);//rad
            double vertice = dir_PB + dir_PA;
            if (vertice > Math.PI)
                vertice = (2 * Math.PI) - vertice;
            else if (vertice < -Math.PI)
                vertice = (2 * Math.PI) + vertice;
            return vertice * 180.0 / Math.PI;
        }

        public static void calcClotoide2Rettifili(selneNor.core.cerchio cerchio, selneNor.core.retta rettifilo1, selneNor.core.retta rettifilo2,
                                                                                                            double dr1, double dr2)
        {
        }
        #endregion
    }



}
