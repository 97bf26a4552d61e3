using System;
using static selbeZa.core.ExtMath;

namespace selbeZa
{
    public class Foronomia
    {
        // https://www.idraulica.polimi.it/fileadmin/user_upload/Handbook_Forchezza_e_misuradeflusso.pdf

        /// <summary>
        /// Formula di Thompson dello stramazzo triangolare a libero deflusso
        /// per luce triangolare a parete grossa
        /// </summary>
        /// <param name="mu"></param>
        /// <param name="alfa"></param>
        /// <param name="h"></param>
        /// <returns></returns>
        public static double calcQStramazzoThompson(double mu, double alfa, double h)
        {
            return 8.0 / 15 * mu * Math.Tan(alfa * Math.PI / 180) * Math.Sqrt(2 * _g) * Math.Pow(h,5.0/2);
        }

        /// <summary>
        /// Formula di Bazin dello stramazzo dello stramazzo rettangolare a libero deflusso
        /// </summary>
        /// <param name="mu"></param>
        /// <param name="L"></param>
        /// <param name="h">Battente misurato rispetto al punto + basso della soglia</param>
        /// <returns></returns>
        public static double calcQStramazzoBazin(double mu, double L, double h)
        {
            return 2.0 /3 * mu * L * Math.Sqrt(2 * _g) * Math.Pow(h, 3.0 / 2);
        }

        /// <summary>
        /// Formula di Bazin della larga soglia
        /// Pdf Pag. 17
        /// </summary>
        /// <param name="mu"></param>
        /// <param name="b"></param>
        /// <param name="h"> Battente rispetto alla quota pelo libero</param>
        /// <returns></returns>
        public static double calcQStramazzoLargaSoglia(double mu, double b, double h)
        {
            return mu * b * Math.Sqrt(2 * _g) * Math.Pow(h, 3.0 / 2);
        }

        /// <summary>
        ///  Portata defluente da una luce a battente
        /// </summary>
        /// <param name="mu">Coeff di deflusso</param>
        /// <param name="A">Area della luce rettangolare</param>
        /// <param name="h">Battente </param>
        public static double calcQBattenteLuce(double mu, double A, double h)
        {
            return mu * A * Math.Sqrt(2 * _g * h);
        }

        /// <summary>
        ///  Portata defluente da una paratoia
        /// </summary>
        /// <param name="mu">Coeff di deflusso</param>
        /// <param name="A">Area della luce rettangolare = a*L</param>
        public static double calcQBattenteParatoia(double mu, double a, double L, double H)
        {
            return mu * a*L * Math.Sqrt(2 * _g * H);
        }
    }
}
