/*
 * Pairs a section with the limit state and actions to verify. verStruct copies sections by runtime
 * type name and provides static helpers for buckling, slenderness and deflection. verStructCA
 * converts actions into internal units and, for SLU, runs sezStructCA.SLU at once. Its getters
 * then read Xc, Ks, Mu and shear limits from the section and convert them back to the requested
 * unit. SLE getters compute stresses on demand from My and T.
 */
using System;
using System.Xml.Serialization;
using selneNor.core;

namespace selviRen
{
    /// <summary>
    /// Verifica della struttura
    /// Creata estensione esterna per aprire verifica cemento armato
    /// Standard EN1992-1-1 (EC2)
    /// </summary>
    [Serializable]
    public class verStruct
    {
        /// <summary>
        /// sezione da verificare
        /// </summary>
        public sezStruct sez;

        /// <summary>
        ///  stato limite di verifica
        /// </summary>
        public enum tv { SLU, SLE };

        /// <summary>
        /// Default value is SLU, the first enum member, so the createVerSLU_ helpers produce SLU
        /// verifications without setting it.
        /// </summary>
        public verStruct.tv verifica;

        /// <summary>
        /// After setSLU or setSLE these hold converted values, and the getters divide them back.
        /// </summary>
        public double SN, Mx, My, T;
        public double Tlim = 0;

        public verStruct(sezStruct sez)
        {
            this.sez = sez;
        }

        public verStruct(verStruct ver)
        {
            // Only exact type names match, so a subclass outside these four leaves sez null and
            // the cast below fails.
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezStructRett"))
                sez = new sezStructRett((sezStructRett)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;

            verifica = ver.verifica;
            SN = ver.SN;
            Mx = ver.Mx;
            My = ver.My;
            T = ver.T;

            // Rerunning SLU on the copy refills its results and overwrites the static sezStructCA
            // fields.
            if (ver.verifica == verStruct.tv.SLU)
                ((sezStructCA)sez).SLU(SN, Mx, My);
        }

        /// <summary>
        /// coefficiente riduttivo di carico di punta
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="lamdas"></param>
        /// <returns></returns>
        public static double getChi(double fi, double lamdas)
        {
            double chi;

            // When lamdas exceeds fi the square root is NaN. With alfa = 0.21 and lamdas = 1: fi =
            // 1.084 and chi ≈ 1/(1.084 + 0.418) ≈ 0.666.
            chi = 1 / (fi + Math.Sqrt(fi * fi - lamdas * lamdas));

            return chi;
        }

        public static double getFi(double alfa, double lamdas)
        {
            double fi;
            // Example: alfa = 0.21 and lamdas = 1 give 0.5·(1 + 0.168 + 1) = 1.084.
            fi = 0.5 * (1 + alfa * (lamdas - 0.2) +
                                        lamdas * lamdas);
            return fi;
        }

        /// <summary>
        /// snellezza della sezione dipende dalla curvatura momento inerzia asse 
        /// </summary>
        /// <param name="Lo"></param>
        /// <param name="iy"></param>
        /// <returns></returns>
        public static double getLamda(double Lo, double iy)
        {
            // Lo is taken in metres and converted to mm before division by iy.
            return Lo * 1000 / iy;
        }

        /// <summary>
        /// in Nmm^2 centroide in mm
        /// </summary>
        /// <param name="Lo">m * 1000 mm / m</param>
        /// <param name="E">Mpa N/mm2</param>
        /// <param name="fy">Mpa N/mm2</param>
        /// <param name="I">mm4</param>
        /// <param name="A"> area=mmq</param>
        /// <returns></returns>
        public static double getLamdas(double Lo, double E, double fy, double I, double A)
        {
            // Euler critical load with Lo converted to mm. The returned value is sqrt(A·fy/Lcr).
            double Lcr = Math.PI * Math.PI * E * I / (Lo * 1000) / (Lo * 1000);
            // Verifica se la snellezza della sezione è ammissibile si applica 
            double Lot = Math.Sqrt(A * fy / Lcr);
            return Lot;
        }

        /// <summary>
        /// crea la verifica a presso fettessione
        /// </summary>
        /// <param name="sez">sezione da verificare</param>
        /// <param name="u">unità di misura</param>
        /// <param name="My">momento longitudinale calcolato</param>
        /// <returns></returns>
        public static verStruct createVerSLU_My(sezStruct sez, uSdM u, double My)
        {
            // Only My is set. The section is not analysed until SLU is called.
            verStruct ver = new verStruct(sez);

            ver.My = My;

            return ver;
        }

        public static verStruct createVerSLU_T(sezStruct sez, uSdM u, double T)
        {
            verStruct ver = new verStruct(sez);

            ver.T = T;

            return ver;
        }

        public static double getU(sezStruct sez, double q, double L, double E)
        {
            double U;

            //In mm riferimento formulario verifiche travi progetto alternativo

            U = 5 * q * Math.Pow(L, 4) / (384 * E * sez.getIy());

            return U;
        }
    }

    /// <summary>
    /// Verifica a SLU/SLE cemento armato EC2 1992-1-1
    /// </summary>
    [Serializable]
    public class verStructCA : verStruct
    {
        public verStructCA(sezStruct sez) : base(sez)
        {
        }

        public verStructCA(verStructCA ver) : base(ver)
        {
            // The base constructor has already copied the section and run SLU, so this copies it
            // again and, for SLU, runs SLU a second time.
            if (ver.sez.GetType().Name.Equals("sezRettCA"))
                sez = new sezRettCA((sezRettCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTCA"))
                sez = new sezTCA((sezTCA)ver.sez);
            else if (ver.sez.GetType().Name.Equals("sezTravettoCA"))
                sez = new sezTravettoCA((sezTravettoCA)ver.sez);
            else
                sez = null;

            verifica = ver.verifica;
            SN = ver.SN;
            Mx = ver.Mx;
            My = ver.My;
            T = ver.T;

            if (ver.verifica == verStruct.tv.SLU)
                ((sezStructCA)sez).SLU(SN, Mx, My);
        }

        public void setSLU(uSdM u, double SN, double Mx, double My, double T)
        {
            verifica = verStruct.tv.SLU;

            // tm multiplies forces by 1000 and moments by 100000; kNm by 100 and 10000. Any other
            // unit is kept as given. Example: My = 2 kNm becomes 20000.
            if (u == uSdM.tm)
            {
                SN = SN * 1000;
                Mx = Mx * 100000;
                My = My * 100000;
                T = T * 1000;
            }
            else if (u == uSdM.kNm)
            {
                SN = SN * 100;
                Mx = Mx * 10000;
                My = My * 10000;
                T = T * 100;
            }
            // Converted values are stored before SLU so the getters can divide them back.
            this.SN = SN;
            this.Mx = Mx;
            this.My = My;
            this.T = T;

            ((sezStructCA)sez).SLU(SN, Mx, My);
        }

        public void setSLE(uSdM u, double SN, double Mx, double My, double T)
        {
            // Converts like setSLU but runs no analysis. The SLE getters compute on demand.
            verifica = verStruct.tv.SLE;

            if (u == uSdM.tm)
            {
                SN = SN * 1000;
                Mx = Mx * 100000;
                My = My * 100000;
                T = T * 1000;
            }
            else if (u == uSdM.kNm)
            {
                SN = SN * 100;
                Mx = Mx * 10000;
                My = My * 10000;
                T = T * 100;
            }
            this.SN = SN;
            this.Mx = Mx;
            this.My = My;
            this.T = T;
        }

        // ********************* INTERFACCIA **********************
        public double getXc()
        {
            double xc = 0;
            // SLU returns the flexural neutral axis from the last SLU run, and SLE the closed form
            // of GetFlsRXc.
            if (verifica == verStruct.tv.SLU)
                xc = ((sezStructCA)sez).xcl[0];
            else if (verifica == verStruct.tv.SLE)
                xc = ((sezStructCA)sez).GetFlsRXc();
            return xc;
        }

        public double getWk(double fi)
        {
            double Wk = 0;
            // My is divided by 10 here but passed unscaled in getSigmaF.
            double sigma_f = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10d);
            double fctm = sezStructCA.fctm;
            double Srm = 0;
            double deltaSM = 0;
            double wk = ((sezStructCA)sez).calcWk(fi, sigma_f, fctm, ref Srm, ref deltaSM);
            Wk = wk;
            return Wk;
        }

        public double getSrm(double fi)
        {
            double Srm = 0;
            // Repeats the getWk computation and returns only the Srm filled through ref.
            double sigma_f = ((sezStructCA)sez).GetFlsRSigmaFt(My / 10d);
            double fctm = sezStructCA.fctm;
            double deltaSM = 0;
            double wk = ((sezStructCA)sez).calcWk(fi, sigma_f, fctm, ref Srm, ref deltaSM);
            return Srm;
        }

        public double getSigmaF()
        {
            double sigma_f = 0;
            // Outside SLE these return 0 without computing.
            if (verifica == verStruct.tv.SLE)
                sigma_f = ((sezStructCA)sez).GetFlsRSigmaFt(My);
            return sigma_f;
        }

        public double getSigmaC()
        {
            double sigma_c = 0;
            if (verifica == verStruct.tv.SLE)
                sigma_c = ((sezStructCA)sez).GetFlsRSigmaC(My);
            return sigma_c;
        }

        public double getTau()
        {
            double tau = 0;
            if (verifica == verStruct.tv.SLE)
                tau = ((sezStructCA)sez).GetTauMax(T);
            return tau;
        }

        public double getMy(uSdM u)
        {
            double my = My;

            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                my = my / 100000;
            else if (u == uSdM.kNm)
                my = my / 10000;
            return my;
        }

        public double getT(uSdM u)
        {
            double t = T;

            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                t = t / 1000;
            else if (u == uSdM.kNm)
                t = t / 100;
            return t;
        }

        public double getMlim(uSdM u)
        {
            double mlim = 0;

            // Without tension steel both Mlim and Ks report 0.
            if (((sezStructCA)sez).Aft == 0)
                return 0;

            if (verifica == verStruct.tv.SLU)
                mlim = ((sezStructCA)sez).Mu[0];

            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                mlim = mlim / 100000;
            else if (u == uSdM.kNm)
                mlim = mlim / 10000;

            return mlim;
        }

        public double getKs()
        {
            double ks = 0;

            if (((sezStructCA)sez).Aft == 0)
                return 0;

            // A zero moment returns 0, which also covers the pure axial branch of SLU.
            if (My == 0)
                return ks;

            if (verifica == verStruct.tv.SLU)
                ks = ((sezStructCA)sez).Ks[0];

            return ks;
        }

        public double getVrdmin(uSdM u)
        {
            double v = 0;

            if (verifica == verStruct.tv.SLU)
            {
                double vlim2 = 0;

                // SN is scaled by 10 before the call. The out value is scaled back and returned,
                // while tlim is discarded.
                double tlim = ((sezStructCA)sez).calcTlim(SN * 10, out vlim2);
                v = vlim2 / 10;
            }
            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                v = v / 1000;
            else if (u == uSdM.kNm)
                v = v / 100;

            return v;
        }

        public double getVrd(uSdM u)
        {
            double v = 0;
            double vlim2 = 0;

            if (verifica == verStruct.tv.SLU)
            {
                // Here tlim is returned, and the scaled vlim2 is not used further.
                double tlim = ((sezStructCA)sez).calcTlim(SN * 10, out vlim2);
                v = tlim / 10;
                vlim2 = vlim2 / 10;
            }
            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                v = v / 1000;
            else if (u == uSdM.kNm)
                v = v / 100;

            return v;
        }

        public double getVrsd(uSdM u)
        {
            double v = 0;

            if (verifica == verStruct.tv.SLU)
            {
                double vmax, vlim;

                // This overload also receives Aft and Afs.
                double tlim = ((sezStructCA)sez).calcTlim(SN * 10, ((sezStructCA)sez).Aft, ((sezStructCA)sez).Afs, out vmax, out vlim);
                v = tlim / 10;
            }
            // gestione delle unità di misura: conversione da kNcm
            if (u == uSdM.tm)
                v = v / 1000;
            else if (u == uSdM.kNm)
                v = v / 100;

            return v;
        }

        public static verStructCA createVerSLU(sezStructCA sez, uSdM u, double SN, double Mx, double My, double T)
        {
            verStructCA ver = new verStructCA(sez);

            ver.setSLU(u, SN, Mx, My, T);

            return ver;
        }

        /// <summary>
        /// verifica flessione
        /// </summary>
        /// <param name="sez"></param>
        /// <param name="u"></param>
        /// <param name="My"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        public static verStructCA createVerSLU(sezStructCA sez, uSdM u, double My, double T)
        {
            verStructCA ver = new verStructCA(sez);

            // A zero moment is replaced by 1 before conversion, so SLU takes its flexural path
            // instead of the N = 0 axial case. In kNm that 1 becomes 10000.
            if (My == 0)
                My = 1;

            ver.setSLU(u, 0, 0, My, T);

            return ver;
        }

        public static verStructCA createVerSLE(sezStructCA sez, uSdM u, double My, double T)
        {
            verStructCA ver = new verStructCA(sez);
            // Builds an SLE verification without running SLU, so SLU-only getters return their
            // default 0.
            ver.setSLE(u, 0, 0, My, T);
            return ver;
        }
    }
}
