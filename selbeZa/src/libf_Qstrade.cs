using System;
using static selbeZa.core.ExtMath;

namespace selbeZa
{
    public class libf_Qstrade
    {
        /// <summary>
        /// Tipo di caditoia secondo pubblicazione
        /// </summary>
        public enum caditoia_tipo { griglia,bocca_lupo,griglia_bocca_lupo,fessura}
        public enum grata_posizione { direzione_corrente,trasversale_corrente}
        

        /// <summary>
        /// Calcola la Q di pioggia da smatlire nel tratto di strada
        /// </summary>
        /// <param name="L">Tratto lunghezza</param>
        /// <param name="b">Metà larghezza sede stradale</param>
        /// <param name="j">Intensità del'evento</param>
        /// <returns>l/s</returns>
        public static double calcQ_Strada(double L, double b,double j)
        {
            double C = 1;
            double S = (L * b);
            double J = j / 1000 / 3600;
            double Q = C * J * S;
            return Q * 1000;
        }

        /// <summary>
        ///  Calcola l'altezza di pioggia sullo spigolo
        /// </summary>
        /// <param name="b"></param>
        /// <param name="il"></param>
        /// <param name="it"></param>
        /// <param name="j"></param>
        /// <returns>L'altezza di pioggia sullo spigolo - l'acqua massima di ruscellamento</returns>
        public static double calc_hVeloStrada(double b,double il,double it,double j)
        {
            double R = Math.Sqrt(it * it + il * il);
            double Rc = b * Math.Sqrt(1 + (Math.Pow(il / it, 2.0)));
            double hVelo = 0.0474 * Math.Sqrt(Rc * j) * Math.Pow(R, -0.2);
            return hVelo;
        }


        /// <summary>
        /// Calcolo del raggio in cunetta triangolare
        /// </summary>
        /// <param name="y">Battente</param>
        /// <param name="b">Larghezza cunetta </param>
        /// <param name="J">Tangente arterale della scarpata</param>
        /// <returns></returns>
        public static double calc_RcunettaT(double y, double b, double J)
        {
            double A = y * (1 + Math.Sqrt(1 + 1 / (J * J)));
            double A2 = b * y /2;
            double R = A2 / A;
            return R;
        }

        public static double calc_VcunettaT(double y, double b, double J,double Ks,double i)
        {
            double R = calc_RcunettaT( y,  b,  J);
            double V = Ks * Math.Pow(R, 2.0 / 3) * Math.Sqrt(i);
            return V;
        }
        public static double calc_QcunettaT(double y, double b, double J, double Ks, double i)
        {
            double A2 = b * y / 2;
            double V = calc_VcunettaT(y, b, J, Ks, i);
            double Q = V * A2;
            return Q;
        }



        /// <summary>
        /// Calcola il raggio della cunetta T2 per la trattazione di una cunetta simmetrica
        /// </summary>
        /// <param name="y">Battente</param>
        /// <param name="b1">Base della cunetta</param>
        /// <param name="J1">Tangente arterale della scarpata</param>
        /// <param name="b2"></param>
        /// <param name="J2"></param>
        /// <returns></returns>
        public static double calc_R1cunettaT2(double y, double b1, double J1, double b2, double J2)
        {
            double by = b1 * J1;
            double y1 = y - by;
            double B = y + Math.Sqrt(by*by + b1 * b1);
            double A = (y+ y1) * b1 / 2 ; 
            double R = A / B;
            return R;
        }
        public static double calc_R2cunettaT2(double y, double b1, double J1, double b2, double J2)
        {
            double by = b1 * J1;
            double y2= y - by;
            double B = Math.Sqrt(y2*y2 + b2*b2);
            double A = y2 * b2 / 2;
            double R = A / B;
            return R;
        }

        /// <summary>
        /// Calcola la V per  cunettat T2
        /// </summary>
        /// <param name="y">Battente</param>
        /// <param name="b1">Base della cunetta</param>
        /// <param name="J1">Tangente arterale della scarpata</param>
        /// <param name="b2"></param>
        /// <param name="J2"></param>
        /// <returns></returns>
        public static double calc_V1cunettaT2(double y, double b1,double b2, double J1, double J2, double Ks, double i)
        {
            double R = calc_R1cunettaT2(y, b1,  J1,  b2,  J2);
            double V = Ks * Math.Pow(R, 2.0 / 3) * Math.Sqrt(i);
            return V;
        }
        public static double calc_V2cunettaT2(double y, double b1,double b2, double J1, double J2, double Ks, double i)
        {
            double R = calc_R2cunettaT2(y, b1, J1, b2, J2);
            double V = Ks * Math.Pow(R, 2.0 / 3) * Math.Sqrt(i);
            return V;
        }

        /// <summary>
        /// Calcola la Q per cunetta T2
        /// </summary>
        /// <param name="y">Battente</param>
        /// <param name="b1">Base della cunetta</param>
        /// <param name="J1">Tangente arterale della scarpata</param>
        /// <param name="b2"></param>
        /// <param name="J2"></param>
        /// <returns></returns>
        public static double calc_QcunettaT2(double y, double b1, double b2, double J1, double J2, double Ks, double i)
        {
            
            double A1 = (y + (y - b1 * J1)) * b1 / 2;
            double A2 = (y - b1 * J1) * b2 / 2;
            double V1 = calc_V1cunettaT2(y, b1, b2, J1, J2, Ks, i);
            double V2 = calc_V2cunettaT2(y, b1, b2, J1, J2, Ks, i);
            double Q1 = V1 * A1;
            double Q2 = V2 * A2;
            double Q = Q1 + Q2;
            return Q;
        }

        /// <summary>
        /// Calcola l'efficienza di una caditoia stradale con bocca di lupo 
        /// secondo pubblicazione NGI
        /// </summary>
        /// <param name="l">Larghezza della caditoia</param>
        /// <param name="b">Metà lunghezza della sede stradale</param>
        /// <returns></returns>
        public static double calc_Eo_Caditoia(double l, double b)
        {
            double Eo = 1-Math.Pow(1-l/b,8.0/3);
            return Eo;
        }

        /// <summary>
        /// Velocità oltre la quale si verifica elevata intrusione dell aria
        /// nello spazio di deflusso superiore
        /// </summary>
        /// <param name="pos_grata">Posizione griglia</param>
        /// <param name="L">Lunghezza in direzione della corrente</param>
        /// <returns></returns>
        public static double calc_vo_Grata(grata_posizione pos_grata,double L)
        {
            if (pos_grata == grata_posizione.direzione_corrente)
                return 2.54 * Math.Pow(L, 0.51);
            else if (pos_grata == grata_posizione.trasversale_corrente)
                return 1.86 * Math.Pow(L, 0.79);
            else
                return 0;
        }
        /// <summary>
        /// Efficienza efficacile per griglia
        /// </summary>
        /// <param name="pos_grata">Posizione griglia</param>
        /// <param name="L">Lunghezza in direzione della corrente</param>
        /// <param name="v">Velocità totale in direzione della corrente</param>
        /// <returns></returns>
        public static double calc_R1_Grata(grata_posizione pos_grata,double L, double v)
        {
            double vo = calc_vo_Grata(pos_grata, L);
            double R1 = 1;
            if (v > vo)
                R1 = 1 - 0.3 * (v - vo);
            return R1;
        }

        /// <summary>
        /// Efficienza intrinseca per griglia
        /// </summary>
        /// <param name="L">Lunghezza in direzione della corrente</param>
        /// <param name="J">Tangente arterale della scarpata</param>
        /// <param name="v">Velocità totale in direzione della corrente</param>
        /// <returns></returns>
        public static double calc_R2_Grata(double L, double J, double v)
        {
            double R2 = 1 /(1+0.083*Math.Pow(v,1.8)/(J*Math.Pow(L,2.3)));
            return R2;
        }
        /// <summary>
        /// Efficienza del sistema caditoia
        /// </summary>
        /// <param name="pos_grata">Posizione griglia</param>
        /// <param name="L">Lunghezza in direzione della corrente</param>
        /// <param name="l">Larghezza della caditoia</param>
        /// <param name="b">Metà lunghezza della sede stradale</param>
        /// <param name="J">Tangente arterale della scarpata</param>
        /// <param name="v">Velocità totale in direzione della corrente</param>
        /// <returns></returns>
        public static double calc_E_Caditoia(grata_posizione pos_grata,double L,double l,double b,double J,double v)
        {
            double Eo = calc_Eo_Caditoia(l, b);
            double R1 = calc_R1_Grata(pos_grata, L, v);
            double R2 = calc_R2_Grata(L, J, v);
            double E = R1 * Eo + R2 * (1 - Eo);
            return E;
        }

        
        /// <summary>
        /// Lunghezzza di griglia in senso longitudinale
        /// </summary>
        /// <param name="p">Percentuale di spazio aperto in direzione alla corrente</param>
        /// <param name="y">Battente</param>
        /// <param name="v">Velocità abbordo</param>
        /// <returns></returns>
        public static double calc_L_Griglia(double p,double y,double v)
        {
            double us = y;
            double E = us + v*v / (2 * _g);
            double m = 0.6;
            double f1 = Math.Asin(Math.Sqrt(us/E));
            double f2 =3 / Math.Sqrt((us/E)*(1- us / E));
            double L = (E / (2 * m * p))*(f1+f2);
            return L;
        }

        /// <summary>
        /// Lunghezzza di bocca di lupo in senso longitudinale
        /// </summary>
        /// <param name="y">Battente</param>
        /// <param name="J">Tangente arterale della scarpata</param>
        /// <param name="v">Velocità abbordo</param>
        /// <returns></returns>
        public static double calc_L_Bocca(double y, double J, double v)
        {
            double us = y;
            double E = us + v * v / (2 * _g);
            double F1 = 0.3;
            double L = E / (6 * F1 * J) * (2 - (2-5 * us/E) * Math.Sqrt(1- us/E));
            return L;
        }

        public static double calc_Qstramazzo_CaditoiaGriglia(double l, double h)
        {
            double mu = 0.385;
            double Q = mu  * l * h * Math.Sqrt(2 * _g*h);
            return Q;

        }
        public static double calc_Qbattente_CaditoiaGriglia(double L,double l, double h0,bool bMarciapiede)
        {
            double mu = 0.67;
            double lp = 2 * l + L;
            if (!bMarciapiede)
                lp = 2 * (l + L);
            double Area = l * L;
            double Q = mu * Area * Math.Sqrt(2 * _g *h0);
            return Q;
        }

        public static double calc_Qstramazzo_CaditoiaBdL(double l, double h)
        {
            double mu = 0.28;
            double Q = mu * l * h * Math.Sqrt(2 * _g * h);
            return Q;
        }

        public static double calc_Qstramazzo_CaditoiaBdLdepresso(double l,double h,double d)
        {
            double mu = 0.28;
            double Q = mu * (l+1.8*d) * h * Math.Sqrt(2 * _g * h);
            return Q;
        }

        public static double calc_Qstramazzo_CaditoiaBdL(double l, double h,double z)
        {
            double mu = 0.67;
            double Q = mu * l * z * Math.Sqrt(2 * _g * (h-z/2));
            return Q;
        }

        public static double calc_Q_CaditoiaBdL(double l, double h, double z, double d)
        {
            double Q = 0;
            double mu = 0;
            if (h < 1.4 * z)
            {
                mu = 0.28;
                Q = mu * (l + 1.8 * d) * h * Math.Sqrt(2 * _g * h);
            }
            else
            {
                mu = 0.67;
                 Q = mu * l * z * Math.Sqrt(2 * _g * (h - z / 2));
            }
            return Q;
        }
    }
}
