using System;
using selbeZa;

namespace selbeZa
{
    public class PannelloRadiante
    {
        public static double calcRs(double sd, double lm, 
            double sis, double lis, double Rs1,
            double sin, double lin)
        {
            double he1 = 5.9;
            double Rs = (sd / lm + sis / lis + Rs1 + sin / lin + 1 / he1);
            return Rs;
        }
        public static double calcB()
        {
            return 6.7;
        }

        /// <summary>
        /// fattore di correzione Fp in funzione della conducibilità lm e della resistenza Rp
        /// </summary>
        /// <param name="lm"></param>
        /// <param name="Rp"></param>
        /// <returns></returns>
        public static double calcFp(double lm, double Rp)
        {
            double Rse = 10.8;
            double sm = 0.045;
            double lp = 1.0;
            double Fp = (1.0 / Rse + sm / lp) / (1.0 / Rse + sm / lm + Rp);
            return Fp;
        }

        /// <summary>
        /// fattore di correzione Fi in funzione dell'interasse e di Rp
        /// </summary>
        /// <param name="Interasse"></param>
        /// <param name="Rp"></param>
        /// <returns></returns>
        public static double calcFi(double Interasse, double Rp)
        {
            double fi = 1.0;
            double Fi;
            if (Interasse > 0.375)
            {
                fi = 0.375 / Interasse;
                Interasse = 0.375;
            }
            ExtMath.Interpolazione valLookFi = new ExtMath.Interpolazione(
                    new double[] { 0.000, 0.050, 0.100, 0.150 },
                    new double[] { 1.230, 1.188, 1.156, 1.134 }
                    );
            double b = valLookFi.interpolaLIN(Rp);
            double a = 1.0 - Interasse / 0.075;
            Fi = Math.Pow(b, a) * fi;
            return Fi;
        }

        /// <summary>
        /// fattore di correzione Fm in funzione dello spessore sm
        /// </summary>
        /// <param name="Interasse"></param>
        /// <param name="Rp"></param>
        /// <param name="sm"></param>
        /// <returns></returns>
        public static double calcFm(double Interasse, double Rp, double sm)
        {
            ExtMath.Interpolazione valLook = new ExtMath.Interpolazione(
                new double[] { 0.050, 0.075, 0.100, 0.150, 0.200, 0.225, 0.300, 0.375},
                new double[] { 0.000, 0.050, 0.100, 0.150},
                new double[,] {
                    {1.069,1.056,1.043,1.037},
                    {1.066,1.053,1.041,1.035},
                    {1.063,1.050,1.039,1.0335},
                    {1.057,1.046,1.035,1.0305},
                    {1.051,1.041,1.0315,1.0275},
                    {1.048,1.038,1.0295,1.0260},
                    {1.0395,1.0310,1.0240,1.0210},
                    {1.0300,1.0240,1.0180,1.0160}}
                );
            double Fm;
            double b = 1.046;
            sm = 100 * (0.045 - sm);
            Fm = Math.Pow(b, sm);
            return Fm;
        }

        /// <summary>
        /// fattore di correzione Fd in funzione del diametro esterno del tubo
        /// </summary>
        /// <param name="Interasse"></param>
        /// <param name="Rp"></param>
        /// <param name="de"></param>
        /// <returns></returns>
        public static double calcFd(double Interasse, double Rp, double de)
        {
            double Fd;
            double b = 1.040;
            de = 250 * (de - 0.020);
            Fd = Math.Pow(b, de);
            return Fd;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="te">temperatura di mandata</param>
        /// <param name="tu"> temperatura di ritorno</param>
        /// <param name="Ta"> temperatura ambiente </param>
        /// <returns></returns>
        public static double calcDT(double te, double tu, double Ta)
        {
            double dT = (te - tu) / Math.Log((te - Ta) / (tu - Ta));
            return dT;
        }
        public static double calcTu(double dT, double Ta, double te)
        {
            int maxIter = 0;
            double tt;
            double res = 0.0;
            double tu = Ta;
            double tt2 = te;
            res = (te - tu) / Math.Log((te - Ta) / (tu - Ta)) - dT;

            while (Math.Abs(tt2-tu)/tu>0.002)
            {
                if (maxIter > 1000) return 0;
                tt = (tu + tt2) / 2;
                res = (te - tt) / Math.Log((te - Ta) / (tt - Ta)) - dT;
                if (res >= 0)
                    tt2 = tt;
                else
                    tu = tt;
                maxIter++;
            }
            return (tu + tt2) / 2.0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="S"></param>
        /// <param name="Ta"></param>
        /// <returns></returns>
        public static double calcTp(double Q, double S, double Ta)
        {
            double qq = Q / S;
            double tp = Ta + Math.Pow(qq/8.92, 0.9090909090909091);
            return tp;
        }

        /// <summary>
        /// lunghezza del circuito: lunghezza di adduzione più la lunghezza della serpentina
        /// </summary>
        /// <param name="La"></param>
        /// <param name="S"></param>
        /// <param name="Interasse"></param>
        /// <returns></returns>
        public static double calcL(double La, double S, double Interasse)
        {
            return La + S / Interasse;
        }

        /// <summary>
        /// perdita di carico del circuito di lunghezza L a partire dal Dpl specifico
        /// </summary>
        /// <param name="L"></param>
        /// <param name="rg"></param>
        /// <param name="t"></param>
        /// <param name="di"></param>
        /// <param name="G"></param>
        /// <returns></returns>
        public static double calcPdC(double L, ImpiantoCollettore.rugosità rg, double t, double di, double G)
        {
            double res;
            double r = ImpiantoCollettore.pdC(rg, t, di, G); // Dpl specifico
            double Hloc = 0.0;
            res = (r * L) + Hloc;
            return res;
        }

        /// <summary>
        /// La potenza termica che si dissipa è data da:
        /// Q = S*∆T*B*Fp*Fi*Fm*Fd 
        /// con B = 6.7
        /// </summary>
        /// <param name="S"> superficie da riscaldare </param>
        /// <param name="Interasse"></param>
        /// <param name="lm"></param>
        /// <param name="Rp"></param>
        /// <param name="sm"> spessore in mm </param>
        /// <param name="de"> diametro esterno del tubo in mm </param>
        /// <param name="dT"> salto termico </param>
        /// <returns></returns>
        public static double calcQ(double S, double Interasse, double lm, double Rp, double sm, double de, double dT)
        {
            double B = calcB();
            double Fp = calcFp(lm, Rp);
            double Fi = calcFi(Interasse, Rp);
            double Fm = calcFm(Interasse, Rp, sm/1000.0);
            double Fd = calcFd(Interasse, Rp, de / 1000);

            double Q = S * dT * B * Fp * Fi * Fm * Fd;
            return Q;
        }

        /// <summary>
        /// cerca il primo interasse per il quale il salto termico richiesto non supera 10
        /// </summary>
        /// <param name="Interassi"> interassi disponibili </param>
        /// <param name="Q"></param>
        /// <param name="S"></param>
        /// <param name="lm"></param>
        /// <param name="Rp"></param>
        /// <param name="sm"> spessore in mm </param>
        /// <param name="de"> diametro esterno del tubo in mm </param>
        /// <returns> interasse e salto termico, oppure null </returns>
        public static double[] calcInterasse(double[] Interassi, double Q, double S, double lm, double Rp, double sm, double de)
        {
            double B = calcB();
            double Fp = calcFp(lm, Rp);
            double Fi, Fm, Fd, dT;
            for (int i = 1; i <= Interassi.Length; i++)
            {
                Fi = calcFi(Interassi[i - 1], Rp);
                Fm = calcFm(Interassi[i - 1], Rp, sm / 1000.0);
                Fd = calcFd(Interassi[i - 1], Rp, de / 1000.0);
                double F = Fp * Fi * Fm * Fd;
                dT = Q / (S * B * F);
                if (dT <= 10.0)
                    return new double[] { Interassi[i - 1], dT };
            }
            return null;
        }

        /// <summary>
        /// portata G del circuito
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="S"></param>
        /// <param name="dT"></param>
        /// <param name="Rt"></param>
        /// <param name="Rs"></param>
        /// <param name="Ta"></param>
        /// <param name="Ts"></param>
        /// <returns></returns>
        public static double calcG(double Q, double S, double dT, double Rt, double Rs, double Ta, double Ts)
        {
            double ho = 10.8;
            double Df = Q/(dT*1.16);
            double a1 = 1/ho+Rt/Rs;
            double a2 = S*(Ta-Ts)/(Q*Rs);
            return Df * (1.0 + a1 + a2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="G"> portata d'acqua espressa in l/h </param>
        /// <param name="dT"> salto termico delta T </param>
        /// <returns></returns>
        public static double calcQt(double G, double dT)
        {
            double res;
            res = dT * G * 1.16;
            return res;
        }

        // il parametro Q5 passa in stringa in quanto sono accodati gli elementi
        public static double getQ(string sQ5, string sQ10, double Tm, double dT)
        {
            double[] temp = { 35.0, 37.5, 40.0, 42.5, 45.0 }; // temperature medie registrate dalla casa produttrice
            double Q = 0.0;
            if (sQ5.Equals("") || sQ10.Equals("")) return 0.0;
            string[] ssQ5 = sQ5.Split('#');
            string[] ssQ10 = sQ10.Split('#');
            if ((ssQ5 == null) || (ssQ10 == null)) return 0.0;
            if (ssQ5.Length != temp.Length || ssQ10.Length != temp.Length) return 0.0;
            double[] QQ = new double[ssQ5.Length];
            for (int i = 1; i <= ssQ5.Length; i++)
            {
                if (dT >= 5.0 && dT <= 10.0)
                    QQ[i - 1] = Convert.ToDouble(ssQ5[i - 1]) - Convert.ToDouble(ssQ10[i - 1]) * (dT - 5.0) / 5.0; else
                if (dT < 5.0) QQ[i - 1] = 0.0; else
                if (dT > 10.0) QQ[i - 1] = 0.0;
            }

            ExtMath.Interpolazione valLook = new ExtMath.Interpolazione(temp, QQ);
            Q = valLook.interpolaLIN(Tm);
            return Q;
        }
    }
}
