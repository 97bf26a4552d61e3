/*
 * Static calculator for buried-pipe checks whose inputs, intermediate loads, results and pass/fail
 * flags are all public static fields. A caller fills the input fields and then runs CalcoloRigido,
 * CalcoloFlessibileAWWA or CalcoloFlessibileSpangler. Those routines read the fields and call the
 * load helpers (calcQr*, CalcolaPvc, CalcolaQd, calcQw), which both return values and write shared
 * fields such as Q, tipotrincea, carichi_Qc and carichi_Qd. Call order matters: CalcoloRigido
 * reads carichi_Qc and carichi_Qd as they stand, so CalcolaPvc and CalcolaQd must run before it.
 * Both flexible routines end in CalcoloInflessione, which overwrites bVerifica. Because all state
 * is static, two calculations can't run at the same time without sharing results.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Holds no instance state, so every field below is one global copy that each calculation
    /// overwrites.
    /// </summary>
    public static class CondInt
    {
        /// <summary>
        /// Switches on the pressure-pipe paths. CalcoloRigido's branch 0 and
        /// CalcoloFlessibileAWWA's Pa also require tubaz_PressIdr &gt; 0, while CalcoloRigido's
        /// branch 1 and CalcoloFlessibileSpangler test this flag alone.
        /// </summary>
        public static bool FlagPressione;
        /// <summary>
        /// Multiplied by the internal diameter di in CalcoloRigido's TipoVerificaRigide == 0 branch
        /// to give the capacity Q.
        /// </summary>
        public static double ClasseRes;
        /// <summary>
        /// mu must be strictly greater than this for the rigid check to pass; equality fails.
        /// </summary>
        public static double CoeffSicR;
        /// <summary>
        /// Threshold for both the flexural and the pressure safety ratios in CalcoloFlessibileAWWA,
        /// compared with &gt;=.
        /// </summary>
        public static double CoeffSicF;
        /// <summary>
        /// Multiplied by 100 at every use before it enters a formula.
        /// </summary>
        public static double tubaz_ModuloE;
        /// <summary>
        /// Wall thickness and outside diameter are divided by 1000 at every use, so every formula
        /// below works on the scaled values.
        /// </summary>
        public static double tubaz_Spessore;
        public static double tubaz_De;
        /// <summary>
        /// Read as Pi, p or Ps by the calculation routines; CalcoloFlessibileSpangler multiplies it
        /// by 10 to get pw.
        /// </summary>
        public static double tubaz_PressIdr;
        /// <summary>
        /// In CalcoloInflessione it scales only the fixed load; the mobile load enters unscaled.
        /// </summary>
        public static double tubaz_fattR;
        public static double tubaz_coeff_Kx;
        /// <summary>
        /// Added directly to the computed deflection DY, after the load term.
        /// </summary>
        public static double tubaz_Da;
        /// <summary>
        /// Weights the soil stiffness term 0.061·Ka·EM·r³ in the deflection denominator.
        /// </summary>
        public static double tubaz_Ka;
        /// <summary>
        /// Multiplies the deflection ratio DY/D in every flexural stress and strain of
        /// CalcoloFlessibileAWWA.
        /// </summary>
        public static double tubaz_Df;
        /// <summary>
        /// Buckling check 2 runs only when this is non-zero; at zero, bVerifica2 stays false and
        /// Buckling_q1 stays 0.
        /// </summary>
        public static double tubaz_Pv;
        /// <summary>
        /// Also multiplied by 100 at every use, so ratios with tubaz_ModuloE don't depend on the
        /// scaling.
        /// </summary>
        public static double terreno_ModuloE;
        public static double terreno_gamma;
        /// <summary>
        /// In degrees and converted with π/180 where used. The trench formulas also reuse it as the
        /// wall friction angle delta.
        /// </summary>
        public static double terreno_fi;
        /// <summary>
        /// Cover depth. CalcolaPvc, CalcolaQd and CalcolaCd divide by it, so it must be above zero
        /// for traffic and crowd loads.
        /// </summary>
        public static double posa_Hr;
        /// <summary>
        /// Lt, It and posa_a give the trench width b = Lt + 2·(a + d)·It in calcQrRigido and
        /// calcQrSpangler.
        /// </summary>
        public static double posa_Lt;
        public static double posa_It;
        public static double posa_Coeff_K;
        /// <summary>
        /// Besides the trench width, CalcoloFlessibileSpangler reads this as the bedding angle
        /// _2alfa, which the coefficient tables match only at exactly 180, 120 or 90.
        /// </summary>
        public static double posa_a;
        public static double posa_Hw;
        /// <summary>
        /// When false, calcQw returns 0, and the buckling code treats the water level dw100 as 0.
        /// </summary>
        public static bool posa_Falda;
        /// <summary>
        /// carichi_Ai and carichi_Li feed X and Z only in CalcolaCd(1), the crowd case.
        /// </summary>
        public static double carichi_Ai;
        public static double carichi_Li;
        /// <summary>
        /// 0 gives Fd = 1 + 0.3/Hr and 1 gives 1 + 0.6/Hr, matching the two entries of
        /// _ListofFattoreDinamico. Any other value leaves Fd = 0, which zeroes both the convoy and
        /// the crowd load.
        /// </summary>
        public static int carichi_Fd;
        /// <summary>
        /// Wheel load B, used only for convoy types 8, 9 and 10.
        /// </summary>
        public static double carichi_QmaxRuota;
        /// <summary>
        /// Index into _ListofTipoConvoglio; CalcolaPvc switches on it.
        /// </summary>
        public static int carichi_TipoConvoglio;
        public static double carichi_Pd;
        /// <summary>
        /// Read only by the pressure interaction in CalcoloRigido. CalcoloFlessibileAWWA declares a
        /// local Ps holding tubaz_PressIdr that hides this field.
        /// </summary>
        public static double Ps;
        /// <summary>
        /// vz and vd divide Fatt1 and Fatt2, so both must be non-zero when the rigid pressure check
        /// runs.
        /// </summary>
        public static double vz;
        public static double vd;
        /// <summary>
        /// Limit for DY_D, which is a percentage of the diameter.
        /// </summary>
        public static double DyMax;
        public static double Pvd;
        public static double Pvc;
        /// <summary>
        /// Set by CalcoloRigido and CalcoloFlessibileAWWA from the internal diameter; the formula
        /// depends on whether pressure is active.
        /// </summary>
        public static double Pa;
        public static double Qw;
        public static double Qt;
        /// <summary>
        /// First holds the earth load written by calcQrRigido or calcQrSpangler. CalcoloRigido's
        /// branch 0 then overwrites it with the capacity ClasseRes·di.
        /// </summary>
        public static double Q;
        public static double Qver;
        /// <summary>
        /// Overall result flag. The last routine to write it wins, and in both flexible routines
        /// that is CalcoloInflessione.
        /// </summary>
        public static bool bVerifica;
        public static bool bVerificaPress;
        public static double Fatt1;
        public static double Fatt2;
        /// <summary>
        /// Scaled by 100 at the end of the rigid branch 1, after sigmaM has used it, so the stored
        /// value is 100 times the one behind the stress.
        /// </summary>
        public static double MM;
        public static double sigmaM;
        public static double epsM;
        public static double muM;
        public static double DY;
        /// <summary>
        /// Deflection as a percentage of the outside diameter.
        /// </summary>
        public static double DY_D;
        public static double Buckling_q1;
        public static double Buckling_q2;
        public static double Buckling_qa;
        public static double sigmaF;
        public static double epsF;

        /// <summary>
        /// ListofFattoreDinamico
        /// </summary>
        public static string[] _ListofFattoreDinamico = new string[2] { "strade e autostrade", "ferrovie" };
        /// <summary>
        /// ListofTipoConvoglio
        /// </summary>
        public static string[] _ListofTipoConvoglio = new string[11] { "(non assegnato)", "LT 3", "LT 6", "LT 12", "HT 26", "HT 30", "HT 38", "HT 45", "HT 60", "convoglio qualsiasi a 2 assi", "convoglio qualsiasi a 3 assi" };
        /// <summary>
        /// ListofCostipamento
        /// </summary>
        public static string[] _ListofCostipamento = new string[4] { "Costipamento leggero", "Costipamento moderato", "Costipamento elevato", "Scaricato alla rinfusa" };
        /// <summary>
        /// ListofFormula
        /// </summary>
        public static string[] _ListofFormulaRigidezza = new string[2] { "Ouvrages d'assainissement. Fascicule n°70", "UNI 7517/1976" };
        /// <summary>
        /// ListofAmpiezzaAppoggio
        /// </summary>
        public static string[] _ListofAmpiezzaAppoggio = new string[3] { "180°", "120°", "90°" };

        /// <summary>
        /// Each entry reaches a specific branch of getModuloE ("pead", "prfv" and "pvc" through its
        /// ignore-case prefix tests), so none of them falls to the default of 1000.
        /// </summary>
        public static string[] _ListofMateriali = new string[7] { "acciaio", "cls", "ghisa", "gres", "pead", "prfv", "pvc" };

        /// <summary>
        /// Axial force components per section index 0–2, filled by the loop in
        /// CalcoloFlessibileSpangler; N holds their sum.
        /// </summary>
        public static double[] NGc = new double[3] { 0, 0, 0 };
        public static double[] NGw = new double[3] { 0, 0, 0 };
        public static double[] NQ = new double[3] { 0, 0, 0 };
        public static double[] NHt = new double[3] { 0, 0, 0 };
        public static double[] NHo = new double[3] { 0, 0, 0 };
        public static double[] Np = new double[3] { 0, 0, 0 };
        public static double[] N = new double[3] { 0, 0, 0 };

        /// <summary>
        /// Moment components per section, filled in the same loop; M holds their sum.
        /// </summary>
        public static double[] MGc = new double[3] { 0, 0, 0 };
        public static double[] MGw = new double[3] { 0, 0, 0 };
        public static double[] MQ = new double[3] { 0, 0, 0 };
        public static double[] MHt = new double[3] { 0, 0, 0 };
        public static double[] MHo = new double[3] { 0, 0, 0 };
        public static double[] Mp = new double[3] { 0, 0, 0 };
        public static double[] M = new double[3] { 0, 0, 0 };

        //TENSIONI
        public static double[] sigmae = new double[3];
        /// <summary>
        /// Inner-fibre stress per section; sigmae holds the outer fibre, both from N/t ± 6M/t².
        /// </summary>
        public static double[] sigmai = new double[3];

        /// <summary>
        /// 0 runs the capacity check against ClasseRes and 1 runs the moment-based check. Any other
        /// value computes the loads but sets no pass flag.
        /// </summary>
        public static int TipoVerificaRigide = 0;
        public static double gamma_w = 9.8; //in kN/m3 è già convertita dal peso specifico
        public static double tubaz_Fs = 2.5; //fattore di sicurezza
        /// <summary>
        /// Multiplied by π·d·d0 in CalcoloFlessibileSpangler to give the wall self-weight Gc.
        /// </summary>
        public static double tubaz_ps = 2.5; //2.5 o 78.5 peso specifico tubi di plastica
        /// <summary>
        /// Written by CalcolaQd and read by CalcoloRigido, CalcoloFlessibileAWWA and
        /// CalcoloFlessibileSpangler.
        /// </summary>
        public static double carichi_Qd = 0; //in kN/m2
        /// <summary>
        /// Written by CalcolaPvc except when the convoy type is 0, which returns early and leaves
        /// the old value.
        /// </summary>
        public static double carichi_Qc = 0; //in kN/m2

        /// <summary>
        /// Returns the first match in the order shown. Equality tests are case-sensitive, and the
        /// three plastic prefixes ignore case, so "PVC-U" and "pvc" both give 3000. Unmatched names
        /// give 1000, and a null name throws on the first Equals call.
        /// </summary>
        public static double getModuloE(string materiale)
        {
            if (materiale.Equals("acciaio")) return 210000;
            else if (materiale.StartsWith("ghisa")) return 170000;
            else if (materiale.Equals("gres")) return 50000;
            else if (materiale.Equals("cls") || materiale.Equals("calcestruzzo")) return 35000;
            else if (materiale.Equals("fibrocemento")) return 20000;
            else if (materiale.StartsWith("PRFV", StringComparison.OrdinalIgnoreCase)) return 25000;
            else if (materiale.StartsWith("PVC", StringComparison.OrdinalIgnoreCase)) return 3000;
            else if (materiale.StartsWith("PeAD", StringComparison.OrdinalIgnoreCase)) return 900;
            else return 1000;
        }

        /// <summary>
        /// 0 and 1 select the stiffness formula in CalcRG; any other value leaves RIG unchanged and
        /// returns 0.
        /// </summary>
        public static int FormulaRig = 0;
        public static double Kalfa = 0.31; //supporto a 120 gradi
        /// <summary>
        /// Used by the rigid branch 1 directly, by CalcoloFlessibileAWWA multiplied by 100, and by
        /// CalcoloFlessibileSpangler against absolute fibre stresses.
        /// </summary>
        public static double SigmaMLim = 2000;
        public static double EpsMLim = 2;
        public static double CoeffSicM = 1.5;

        /// <summary>
        /// Written as a side effect by calcQrRigido and calcQrSpangler; 1 is narrow trench, 0
        /// embankment.
        /// </summary>
        public static int tipotrincea = 0;


        public static double Qst = 0;
        public static bool bVerificaFless = false;
        /// <summary>
        /// Per-section flexure result from CalcoloFlessibileSpangler; bVerificaFless is true only
        /// when all three are true.
        /// </summary>
        public static bool[] bVerificaFless_i = new bool[3];
        public static bool bVerificaDY = false;
        /// <summary>
        /// bVerifica1 is the flexural check, bVerifica2 buckling with Pv, and bVerifica3 buckling
        /// with the live load, all set only by CalcoloFlessibileAWWA.
        /// </summary>
        public static bool bVerifica1 = false;
        public static bool bVerifica2 = false;
        public static bool bVerifica3 = false;

        public static double muPress = 0;
        public static double epsPress = 0;
        public static double sigmaPress = 0;


        /// <summary>
        /// Live load (convoy plus crowd) multiplied by 10. CalcoloFlessibileAWWA stores it here and
        /// its buckling check 3 reads it back.
        /// </summary>
        public static double Wl = 0;
        public static double RIG = 0;
        /// <summary>
        /// Ht, Ho, Gw, Gc and pw are the load resultants built by CalcoloFlessibileSpangler before
        /// the section loop.
        /// </summary>
        public static double Ht = 0;
        public static double Ho = 0;
        public static double Gw = 0;
        public static double Gc = 0;
        public static double pw = 0;
        public static double Dx = 0;
        /// <summary>
        /// Returns 1 or 0 from a stiffness ratio of soil to pipe, and stores the ratio in RIG. Both
        /// moduli carry the same ×100 scaling, so the ratio is unaffected by it. r is the mean
        /// radius (De − s)/2.
        /// </summary>
        public static int CalcRG()
        {
            int ret = 0;

            double EA = CondInt.tubaz_ModuloE * 100; //t/m2
            double EM = terreno_ModuloE * 100; //t/m2
            double s = CondInt.tubaz_Spessore / 1000;
            double De = CondInt.tubaz_De / 1000;
            double r = (De - s) / 2;

            if (FormulaRig == 0)
            {
                // Example: De 500, s 20, tube modulus 3000 and soil 5 give r = 0.24, r/s = 12 and
                // SG = 5/3000·1728 = 2.88, so the result is 1.
                double SG = EM / EA * Math.Pow(r / s, 3);
                RIG = SG;
                if (SG >= 1) ret = 1; else ret = 0;
            }
            else if (FormulaRig == 1)
            {
                double nu = 0.3;
                // Uses the same two moduli inverted, with ν = 0.3. It returns 1 only when
                // (1−ν²)·EA/EM·(s/r)³ is at most 0.1.
                RIG = (1 - nu * nu) * EA / EM * Math.Pow(s / r, 3) - 0.1;
                if (RIG > 0) ret = 0;
                else ret = 1;
            }

            return ret;
        }
        /// <summary>
        /// Prism load γ·D·Hr. Example: γ 18, De 500 and Hr 2 give 18·0.5·2 = 18.
        /// </summary>
        public static double calcQrFlessibile()
        {
            return terreno_gamma * (tubaz_De / 1000) * posa_Hr;
        }
        /// <summary>
        /// Classifies the trench, stores the type in tipotrincea and the load in Q, then returns Q.
        /// Example: Lt 0.8, a 0.1, d 0.5 and It 0.2 give b = 0.8 + 2·0.6·0.2 = 1.04. That lies
        /// between 2d and 3d, and Hr 2 &lt; 3.5·1.04, so the pipe counts as embankment.
        /// </summary>
        public static double calcQrRigido()
        {
            double Hr = posa_Hr;
            double d = tubaz_De / 1000;
            double s = tubaz_Spessore / 1000;
            double Lt = posa_Lt;
            double a = posa_a;
            double It = posa_It;

            double gamma = terreno_gamma;


            double fi = terreno_fi;


            double K = posa_Coeff_K;

            double b = Lt + 2 * (a + d) * It;
            double di = d - 2 * s;
            double delta = fi;

            // The narrow-trench case applies only when b ≤ 2d with cover ≥ 1.5b, or 2d < b < 3d
            // with cover ≥ 3.5b. Any b of 3d or more is always embankment.
            if ((b <= 2 * d && Hr >= 1.5 * b) || ((b > 2 * d && b < 3 * d) && (Hr >= 3.5 * b)))
                tipotrincea = 1; //BEDDING
            else tipotrincea = 0; //EMBANKMENT

            if (tipotrincea == 0)
            {
                //EMBANKMENT
                double Cd;
                // Quadratic in Hr/d up to 2.66 and linear beyond. With the example above, Hr/d = 4
                // gives Cd = 6.82 and Q = 6.82·18·0.25 ≈ 30.7.
                if (Hr / d <= 2.66)
                    Cd = 0.1 + 0.85 * (Hr / d) + 0.33 * Math.Pow((Hr / d), 2);
                else
                    Cd = 0.1 + 1.68 * (Hr / d);
                Q = Cd * gamma * d * d;
            }
            else if (tipotrincea == 1)
            {
                // BEDDING
                double Num = Math.Pow(Math.Tan((45 - fi / 2) * 3.141592653589793 / 180), 2);
                // Cd = (1 − e^(−2K·tanδ·Hr/b)) / (2K·tanδ). fi must be above zero, otherwise the
                // denominator is zero and Cd is NaN.
                double Cd = (1 - Math.Exp(-2 * Num * (Hr / b) * Math.Tan(delta * 3.141592653589793 / 180))) / (2 * Num * Math.Tan(delta * 3.141592653589793 / 180));
                Q = Cd * gamma * b * b;
                // Keeps the narrow-trench load from dropping below the prism load γ·d·Hr.
                if (Q < gamma * d * Hr)
                    Q = gamma * d * Hr;
            }
            return Q;
        }
        /// <summary>
        /// Same classification and embankment formula as calcQrRigido. In the narrow trench it
        /// multiplies by b·d instead of b², and it applies no prism-load floor.
        /// </summary>
        public static double calcQrSpangler()
        {
            double Hr = posa_Hr;
            double d = tubaz_De / 1000;
            double s = tubaz_Spessore / 1000;
            double Lt = posa_Lt;
            double a = posa_a;
            double It = posa_It;

            double gamma = terreno_gamma;

            double fi = terreno_fi;

            double K = posa_Coeff_K;

            double b = Lt + 2 * (a + d) * It;
            double di = d - 2 * s;
            double delta = fi;

            if ((b <= 2 * d && Hr >= 1.5 * b) || ((b > 2 * d && b < 3 * d) && (Hr >= 3.5 * b)))
                tipotrincea = 1; //BEDDING
            else
                tipotrincea = 0; //EMBANKMENT

            if (tipotrincea == 0)
            {
                //EMBANKMENT
                double Cd;
                if (Hr / d <= 2.66)
                    Cd = 0.1 + 0.85 * (Hr / d) + 0.33 * Math.Pow((Hr / d), 2);
                else
                    Cd = 0.1 + 1.68 * (Hr / d);
                Q = Cd * gamma * d * d;
            }
            else if (tipotrincea == 1)
            {
                //Spangler
                double Num = Math.Pow(Math.Tan((45 - fi / 2) * 3.141592653589793 / 180), 2);
                double Cd = (1 - Math.Exp(-2 * Num * (Hr / b) * Math.Tan(delta * 3.141592653589793 / 180))) / (2 * Num * Math.Tan(delta * 3.141592653589793 / 180));
                Q = Cd * gamma * b * d;
            }

            return Q;
        }
        /// <summary>
        /// Calcola l'incidenza del pavimento sul carico dovuto ai veicoli
        /// </summary>
        /// <param name="tipo">0 = pneumatico; 1 = binario su ghiaia</param>
        /// <returns></returns>
        public static double CalcolaCd(int tipo)
        {
            double t = posa_Hr;
            double d = tubaz_De / 1000;
            double a = carichi_Ai;
            double L = carichi_Li;

            double Cd = 0;
            double a1 = 0, b1 = 0, dx = 0;

            double X = 0, Z = 0;
            // A tipo other than 0 or 1 leaves X and Z at zero, which leads to the first band with
            // b1 = 0 and so Cd = 0.
            if (tipo == 0) //X = 1/2H  e  Z = L/2H
            {
                X = d / (2 * t);
                Z = 1 / (2 * t);
            }
            else if (tipo == 1)
            {
                X = a / (2 * t);
                Z = L / (2 * t);
            }
            // Below X = 0.1 the lower edge is taken as zero, so Cd grows linearly from 0 at X = 0.
            if (X < 0.1)
            {
                dx = 0.1;
                a1 = 0;
                // The breakpoints are where the pieces meet: 0.1781·0.335479 ≈ 0.0598 and
                // 0.0456·ln 0.335479 + 0.11 ≈ 0.0602.
                if (Z <= 0.335479) b1 = 0.1781 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) b1 = 0.0456 * Math.Log(Z) + 0.11;
                else if (Z > 1.353178) b1 = 0.0022 * Z + 0.119;
                Cd = a1 + (b1 - a1) * X / dx;
            }
            else if (X >= 0.1 && X <= 0.2)
            {
                dx = 0.1;
                if (Z <= 0.335479) a1 = 0.1781 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) a1 = 0.0456 * Math.Log(Z) + 0.11;
                else if (Z > 1.353178) a1 = 0.0022 * Z + 0.119;

                if (Z <= 0.335479) b1 = 0.3733 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) b1 = 0.0868 * Math.Log(Z) + 0.2149;
                else if (Z > 1.353178) b1 = 0.0027 * Z + 0.2365;

                // Shared band edges such as X = 0.2 fall into the earlier branch. Adjacent bands
                // use the same curve at that edge, so the value agrees either way.
                Cd = a1 + (b1 - a1) * (X - 0.1) / dx;

            }
            else if (X >= 0.2 && X <= 0.3)
            {
                dx = 0.3 - 0.2;

                if (Z <= 0.335479) a1 = 0.3733 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) a1 = 0.0868 * Math.Log(Z) + 0.2149;
                else if (Z > 1.353178) a1 = 0.0027 * Z + 0.2365;

                if (Z <= 0.335479) b1 = 0.4789 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) b1 = 0.1277 * Math.Log(Z) + 0.3127;
                else if (Z > 1.353178) b1 = 0.0032 * Z + 0.3418;

                Cd = a1 + (b1 - a1) * (X - 0.2) / dx;

            }
            else if (X >= 0.3 && X <= 0.4)
            {
                dx = 0.4 - 0.3;

                if (Z <= 0.335479) a1 = 0.4789 * Z;
                else if (Z >= 0.335479 && Z <= 1.353178) a1 = 0.1277 * Math.Log(Z) + 0.3127;
                else if (Z > 1.353178) a1 = 0.0032 * Z + 0.3418;

                if (Z <= 0.335479) b1 = 0.6402 * Z;
                else if (Z >= 0.335479 && Z <= 1.581657) b1 = 0.1548 * Math.Log(Z) + 0.4002;
                else if (Z > 1.581657) b1 = 0.0038 * Z + 0.4449;

                Cd = a1 + (b1 - a1) * (X - 0.3) / dx;

            }
            else if (X >= 0.4 && X <= 0.5)
            {
                dx = 0.5 - 0.4;

                if (Z <= 0.335479) a1 = 0.6402 * Z;
                else if (Z >= 0.335479 && Z <= 1.581657) a1 = 0.1548 * Math.Log(Z) + 0.4002;
                else if (Z > 1.581657) a1 = 0.0038 * Z + 0.4449;

                if (Z <= 0.335479) b1 = 0.7397 * Z;
                else if (Z >= 0.335479 && Z <= 1.581657) b1 = 0.1938 * Math.Log(Z) + 0.4705;
                else if (Z > 1.581657) b1 = 0.005 * Z + 0.5279;

                Cd = a1 + (b1 - a1) * (X - 0.4) / dx;

            }
            else if (X >= 0.5 && X <= 0.6)
            {
                dx = 0.6 - 0.5;

                if (Z <= 0.335479) a1 = 0.7397 * Z;
                else if (Z >= 0.335479 && Z <= 1.581657) a1 = 0.1938 * Math.Log(Z) + 0.4705;
                else if (Z > 1.581657) a1 = 0.005 * Z + 0.5279;

                if (Z <= 0.403862) b1 = 0.8461 * Z;
                else if (Z >= 0.403862 && Z <= 1.488335) b1 = 0.201 * Math.Log(Z) + 0.5383;
                else if (Z > 1.488335) b1 = 0.0047 * Z + 0.6006;

                Cd = a1 + (b1 - a1) * (X - 0.5) / dx;

            }
            else if (X >= 0.6 && X <= 0.7)
            {
                dx = 0.7 - 0.6;

                if (Z <= 0.403862) a1 = 0.8461 * Z;
                else if (Z >= 0.403862 && Z <= 1.488335) a1 = 0.201 * Math.Log(Z) + 0.5383;
                else if (Z > 1.488335) a1 = 0.0047 * Z + 0.6006;

                if (Z <= 0.554304) b1 = 0.8432 * Z;
                else if (Z >= 0.554304 && Z <= 1.793242) b1 = 0.188 * Math.Log(Z) + 0.5842;
                else if (Z > 1.793242) b1 = 0.0033 * Z + 0.6691;

                Cd = a1 + (b1 - a1) * (X - 0.6) / dx;

            }
            else if (X >= 0.7 && X <= 0.8)
            {
                dx = 0.8 - 0.7;

                if (Z <= 0.554304) a1 = 0.8432 * Z;
                else if (Z >= 0.554304 && Z <= 1.793242) a1 = 0.188 * Math.Log(Z) + 0.5842;
                else if (Z > 1.793242) a1 = 0.0033 * Z + 0.6691;

                if (Z <= 0.593725) b1 = 0.8809 * Z;
                else if (Z >= 0.593725 && Z <= 1.793242) b1 = 0.1921 * Math.Log(Z) + 0.6304;
                else if (Z > 1.793242) b1 = 0.0054 * Z + 0.7151;

                Cd = a1 + (b1 - a1) * (X - 0.7) / dx;

            }
            else if (X >= 0.8 && X <= 0.9)
            {
                dx = 0.9 - 0.8;

                if (Z <= 0.593725) a1 = 0.8809 * Z;
                else if (Z >= 0.593725 && Z <= 1.793242) a1 = 0.1921 * Math.Log(Z) + 0.6304;
                else if (Z > 1.793242) a1 = 0.0054 * Z + 0.7151;

                if (Z <= 0.621883) b1 = 0.9079 * Z;
                else if (Z >= 0.621883 && Z <= 1.793242) b1 = 0.2024 * Math.Log(Z) + 0.6653;
                else if (Z > 1.793242) b1 = 0.0054 * Z + 0.7547;

                Cd = a1 + (b1 - a1) * (X - 0.8) / dx;

            }
            else if (X >= 0.9 && X <= 1)
            {
                dx = 1 - 0.9;

                if (Z <= 0.621883) a1 = 0.9079 * Z;
                else if (Z >= 0.621883 && Z <= 1.793242) a1 = 0.2024 * Math.Log(Z) + 0.6653;
                else if (Z > 1.793242) a1 = 0.0054 * Z + 0.7547;

                if (Z <= 0.658085) b1 = 0.9384 * Z;
                else if (Z >= 0.658085 && Z <= 1.788415) b1 = 0.1989 * Math.Log(Z) + 0.6964;
                else if (Z > 1.788415) b1 = 0.0061 * Z + 0.7838;

                Cd = a1 + (b1 - a1) * (X - 0.9) / dx;

            }
            else if (X >= 1 && X <= 1.2)
            {
                dx = 1.2 - 1;

                if (Z <= 0.658085) a1 = 0.9384 * Z;
                else if (Z >= 0.658085 && Z <= 1.788415) a1 = 0.1989 * Math.Log(Z) + 0.6964;
                else if (Z > 1.788415) a1 = 0.0061 * Z + 0.7838;

                if (Z <= 0.695093) b1 = 0.9767 * Z;
                else if (Z >= 0.695093 && Z <= 1.790829) b1 = 0.2048 * Math.Log(Z) + 0.739;
                else if (Z > 1.790829) b1 = 0.0068 * Z + 0.8299;

                Cd = a1 + (b1 - a1) * (X - 1) / dx;

            }
            else if (X >= 1.2 && X <= 1.5)
            {
                dx = 1.5 - 1.2;

                if (Z <= 0.695093) a1 = 0.9767 * Z;
                else if (Z >= 0.695093 && Z <= 1.790829) a1 = 0.2048 * Math.Log(Z) + 0.739;
                else if (Z > 1.790829) a1 = 0.0068 * Z + 0.8299;

                if (Z <= 0.694288) b1 = 1.0284 * Z;
                else if (Z >= 0.694288 && Z <= 1.778761) b1 = 0.231 * Math.Log(Z) + 0.7679;
                else if (Z > 1.778761) b1 = 0.0088 * Z + 0.873;

                Cd = a1 + (b1 - a1) * (X - 1.2) / dx;

            }
            else if (X >= 1.5 && X <= 2)
            {

                dx = 0.5;
                if (Z <= 0.694288) a1 = 1.0284 * Z;
                else if (Z >= 0.694288 && Z <= 1.778761) a1 = 0.231 * Math.Log(Z) + 0.7679;
                else if (Z > 1.778761) a1 = 0.0088 * Z + 0.873;

                if (Z <= 0.563154) b1 = 1.1367 * Z;
                else if (Z >= 0.563154 && Z <= 1.592116) b1 = 0.2963 * Math.Log(Z) + 0.7915;
                else if (Z > 1.592116) b1 = 0.0113 * Z + 0.9003;

                // The last band spans 0.5 in X, unlike the 0.1–0.3 widths before it, so dx is set
                // explicitly.
                Cd = a1 + (b1 - a1) * (X - 1.5) / dx;

            }

            return Cd;
        }
        /// <summary>
        /// Calcola carico statico convoglio
        /// </summary>
        /// <returns></returns>
        /// <remarks>carichi_TipoConvoglio*
        /// * 0=non impostato
        /// * 1=LT-3
        /// * 2=LT-6
        /// * 3=LT-12
        /// * 4=HT-26
        /// * 5=HT-30
        /// * 6=HT-38
        /// * 7=HT-45
        /// * 8=HT-60 (3 assi, ruota 100 kN)
        /// * 9=indefinito a 2 assi
        /// * 10=indefinito a 3 assi</remarks>
        public static double CalcolaPvc()
        {
            double Hr = posa_Hr;
            double d = tubaz_De / 1000;
            double Fd = 0;
            double B = carichi_QmaxRuota;

            // Impact factor for road or rail. Example: Hr 1 gives 1.3 for carichi_Fd 0 and 1.6 for
            // 1.
            if (carichi_Fd == 0) Fd = 1 + 0.3 / Hr;
            else if (carichi_Fd == 1) Fd = 1 + 0.6 / Hr;

            double y = 0, z = 0;

            switch (carichi_TipoConvoglio)
            {
                // Returns without touching carichi_Qc, so a previous convoy load stays in the
                // shared field.
                case 0: return 0;
                case 1:
                    if (Hr < 0.62) y = -6706.4 * Hr + 5187.5;
                    else if (Hr >= 0.62 && Hr < 1.0) y = 476.56 * Math.Pow(Hr, -1.4747);
                    else if (Hr >= 1.0 && Hr < 2.0) y = -390.0 * Hr + 880.0;
                    else if (Hr >= 2.0) y = -100.0 * Hr + 300.0;
                    break;
                case 2:
                    if (Hr < 3.0) y = 1035.0 * Math.Pow(Hr, -1.8283);
                    else if (Hr >= 3.0) y = -100.0 * Hr + 500.0;
                    break;
                case 3:
                    if (Hr < 4.1) y = 2222.3 * Math.Pow(Hr, -1.5902);
                    else if (Hr >= 4.1) y = 200.0;
                    break;
                case 4:
                    y = 3902.0 * Math.Pow(Hr, -1.2297);
                    break;
                case 5:
                    if (Hr < 4.0) y = 3062.3 * Math.Pow(Hr, -1.3116);
                    else if (Hr >= 4.0) y = 500.0;
                    break;
                case 6:
                    y = 3902.0 * Math.Pow(Hr, -1.2297);
                    break;
                case 7:
                    if (Hr < 1.8) y = 4267.9 * Math.Pow(Hr, -1.4665);
                    else if (Hr >= 1.8) y = 3354.3 * Math.Pow(Hr, -0.9307);
                    break;
                case 9:
                    z = (1.33 + 0.31 * d) * CalcolaCd(0) * B / 1.0 * Fd;
                    break;
                case 8:
                case 10:
                    z = (1.51 + 0.42 * d) * CalcolaCd(0) * B / 1.0 * Fd;
                    break;
            }
            // Only the curve-based cases pass here. Example for case 4 at Hr 1 with d 0.5 and Fd
            // 1.3: y = 3902·9.806 ≈ 38262, so z ≈ 38262·0.5·1.3/1000 ≈ 24.9.
            switch (carichi_TipoConvoglio)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    y *= 9.806;
                    z = (y) * d * Fd / 1000;
                    break;
            }

            carichi_Qc = z;

            return carichi_Qc;
        }
        /// <summary>
        /// Calcola il carico per ogni mq del pavimento dovuto alla folla
        /// </summary>
        /// <returns></returns>
        public static double CalcolaQd()
        {
            double d = tubaz_De / 1000;
            double Hr = posa_Hr;
            double Fd = 0;

            if (carichi_Fd == 0) Fd = 1 + 0.3 / Hr;
            else if (carichi_Fd == 1) Fd = 1 + 0.6 / Hr;

            carichi_Qd = CalcolaCd(1) * carichi_Pd * d * Fd;
            return carichi_Qd;


        }
        /// <summary>
        /// Water load γw·(Hw + D/2)·D, where the local s is the outside diameter. Example: Hw 1 and
        /// D 0.5 give 9.8·1.25·0.5 = 6.125.
        /// </summary>
        public static double calcQw()
        {
            double s = tubaz_De / 1000;
            if (posa_Falda && posa_Hw > 0)
                return gamma_w * (posa_Hw + s / 2) * s;
            else
                return 0;
        }

        /// <summary>
        /// Latest safety ratio, written by the rigid branch 0 and by CalcoloFlessibileAWWA.
        /// </summary>
        public static double mu = 0.0;

        /// <summary>
        /// Sums earth, crowd, convoy, Pa and water loads into Qt, then runs the check chosen by
        /// TipoVerificaRigide. It doesn't recompute carichi_Qd or carichi_Qc, so CalcolaQd and
        /// CalcolaPvc must be run first.
        /// </summary>
        public static void CalcoloRigido()
        {
            double Hr = posa_Hr;
            double d = tubaz_De / 1000;
            double s = tubaz_Spessore / 1000;
            double fi = terreno_fi;
            double K = posa_Coeff_K;

            double di = d - 2 * s;
            double delta = fi;

            // calcQrRigido also writes Q and tipotrincea; branch 0 below overwrites Q.
            Qst = calcQrRigido();
            double Pi = tubaz_PressIdr;
            Pvd = carichi_Qd;
            Pvc = carichi_Qc;

            if (FlagPressione && Pi > 0) Pa = Math.PI * Math.Pow(di, 2) / 4 * 9810 / 1000;
            else Pa = 5788 * Math.Pow(di, 2) / 1000;

            Qw = calcQw();

            // Qt is the total the capacity branch compares against; branch 1 rebuilds the same sum
            // as Qv.
            Qt = Qst + Pvd + Pvc + Pa + Qw;
            if (TipoVerificaRigide == 0)
            {
                // Example: ClasseRes 60 and di 0.46 give Q 27.6. With K 1.5, Qver is 41.4, and
                // with Qt 20, mu is 2.07, which passes against a CoeffSicR of 1.5.
                Q = ClasseRes * (di);
                Qver = K * Q;
                mu = Qver / Qt;
                if (mu > CoeffSicR)
                    bVerifica = true;
                else
                    bVerifica = false;

                // When pressure is off, bVerificaPress keeps whatever an earlier run left.
                if (FlagPressione && Pi > 0)
                {
                    bVerificaPress = true;
                    // Passes only if Pi ≤ Fatt1 and Qt ≤ Fatt2. If Pi exceeds Ps, the square root
                    // of a negative base is NaN, both comparisons are false, and the check fails.
                    Fatt1 = Ps / vz * (1 - Math.Pow(Qt / (K * Q), 2));
                    Fatt2 = K * Q / vd * Math.Pow(1 - Pi / Ps, 0.5);
                    if (Pi <= Fatt1 && Qt <= Fatt2)
                        bVerificaPress = true;
                    else
                        bVerificaPress = false;
                }
            }
            else if (TipoVerificaRigide == 1)
            {
                double p, pGw;
                // Divides the total line load by the diameter and by 10 before the ring-moment
                // formula; pGw does the same for water alone.
                double Qv = (Qst + Qw + Pvd + Pvc + Pa) / d / 10;
                if (FlagPressione) p = tubaz_PressIdr;
                else p = 0;
                if (posa_Falda) pGw = Qw / d / 10;
                else pGw = 0;

                double Dm = d - s;
                Dm *= 100;
                double EM = terreno_ModuloE * 100;
                double E = tubaz_ModuloE * 100;
                double q = Qv + pGw;
                double I = Math.Pow(s * 100, 3) / 12;
                // The soil stiffness term enlarges the denominator and the load term q shrinks it,
                // so a small denominator makes MM grow sharply.
                MM = Qv * Dm * Dm / 4 * Kalfa / (1 + 0.015 * EM / E * Math.Pow(Dm, 3) / I - q * Math.Pow(Dm, 3) / (24 * E * I));
                // Bending stress 6M/t² plus the hoop term p·d/(2s) when pressure is on.
                sigmaM = 6 * MM / Math.Pow(s * 100, 2) + p * d / 2 / s;
                epsM = sigmaM / E * 1000;
                double a = SigmaMLim / sigmaM; //la compressione della tensione
                double b = EpsMLim / epsM; //l'allungamento della tensione
                // The smaller of the stress and strain ratios governs, and it must reach
                // CoeffSicM.
                if (a < b) muM = a; else muM = b;

                if (muM >= CoeffSicM)
                    bVerifica = true;
                else
                    bVerifica = false;

                MM *= 100;
            }
        }
        /// <summary>
        /// Computes DY = (fattR·Qfisso + Qmobile)·kx·r³ / (E·I + 0.061·Ka·EM·r³) + Da, with r the
        /// mean radius scaled by 100. It then sets bVerifica and bVerificaDY from DY_D. Both
        /// callers pass loads already multiplied by 10.
        /// </summary>
        public static void CalcoloInflessione(double Qfisso, double Qmobile)
        {
            double d = tubaz_De / 1000;
            double s = tubaz_Spessore / 1000;
            double fatt = tubaz_fattR;
            double kx = tubaz_coeff_Kx;
            double E = tubaz_ModuloE * 100;
            double I = Math.Pow(s * 100, 3) / 12;
            double KaF = tubaz_Ka;
            double EM = terreno_ModuloE * 100;
            double r = (d - s) / 2 * 100;
            double da = tubaz_Da;


            DY = (fatt * Qfisso + Qmobile) * kx * Math.Pow(r, 3) / (E * I + 0.061 * KaF * EM * Math.Pow(r, 3)) + da;

            // Example: DY 1.5 and d 0.5 give 1.5/50·100 = 3, which passes when DyMax is 5.
            DY_D = DY / (d * 100) * 100;


            if (DY_D <= DyMax)
            {
                bVerifica = true;
                bVerificaDY = true;
            }
            else
            {
                bVerifica = false;
                bVerificaDY = false;
            }
        }
        /// <summary>
        /// Computes loads, then deflection through CalcoloInflessione, then the flexural ratio,
        /// then the optional pressure ratio, then two buckling checks. The flags choose whether the
        /// convoy and crowd loads are recomputed or taken from carichi_Qc and carichi_Qd as they
        /// stand.
        /// </summary>
        public static void CalcoloFlessibileAWWA(bool bCalcPvc, bool bCalcQd)
        {
            double d = tubaz_De / 1000;
            double s = tubaz_Spessore / 1000;
            double E = tubaz_ModuloE * 100;
            double I = Math.Pow(s * 100, 3) / 12;
            double EM = terreno_ModuloE * 100;


            Qst = calcQrFlessibile();
            Qw = 0;

            if (posa_Falda && posa_Hw > 0)
            {
                // Uses a local unit weight of 10 here instead of calling calcQw with gamma_w.
                double GAMMAW = 10;
                Qw = GAMMAW * (posa_Hw + d / 2) * d;
            }
            else Qw = 0;


            double Qfisso = (Qst + Qw) * 10;

            if (bCalcPvc)
                CalcolaPvc();
            if (bCalcQd)
                CalcolaQd();
            double Qd = carichi_Qd;
            double Pvc = carichi_Qc;

            // Scaled by 100 to match E, which also carries the ×100 scaling.
            double E1 = SigmaMLim * 100;
            double E2 = EpsMLim;
            double ds = d - (2.0 * s);
            #region 138
            double Ps = tubaz_PressIdr;
            #endregion
            #region 139

            if (FlagPressione && Ps > 0) Pa = Math.PI * Math.Pow((ds), 2) * 9810 / 4 / 1000;
            else Pa = 5788 * Math.Pow((ds), 2) / 1000;

            #endregion
            Wl = (Pvc + Qd) * 10;

            // Must run before the stress lines below, which read the DY it writes.
            CalcoloInflessione(Qfisso, Wl);

            // Flexural stress Df·E·(DY/D)·(s/D); the strain is the same expression without E,
            // multiplied by 1000.
            double SigmaT = tubaz_Df * E * (DY / (d * 100)) * (s / d);
            double EpsT = tubaz_Df * (DY / (d * 100)) * (s / d) * 1000;
            sigmaF = SigmaT;
            epsF = EpsT;

            double muT = 0;
            {
                double muT1 = E1 / SigmaT;
                double muT2 = E2 / EpsT;
                if (muT1 < muT2)
                    muT = muT1;
                else
                    muT = muT2;
            }
            mu = muT;

            if (muT >= CoeffSicF)
                bVerifica1 = true;
            else
                bVerifica1 = false;

            if (FlagPressione)
            {
                // Adds the hoop stress Ps·d/(2s) to the flexural stress; the strain adds Ps/E
                // times the same ratio.
                double SigmaPress = Ps * (d / (2 * s)) + tubaz_Df * E * (DY / (d * 100)) * (s / d);
                double EpsPress = ((Ps / E) * (d / (2 * s)) + tubaz_Df * (DY / (d * 100)) * (s / d)) * 1000;
                sigmaPress = SigmaPress;
                epsPress = EpsPress;

                double Mu = 0;
                {
                    double Mu1 = E1 / SigmaPress;
                    double Mu2 = E2 / EpsPress;
                    if (Mu1 < Mu2)
                        Mu = Mu1;
                    else
                        Mu = Mu2;
                }
                muPress = Mu;
                if (Mu >= CoeffSicF)
                    bVerificaPress = true;
                else
                    bVerificaPress = false;
            }

            // Buckling section. Cover below 60 or water above the cover returns early, so
            // bVerifica2, bVerifica3 and the Buckling_* values keep their previous values.
            double hr100 = posa_Hr * 100;
            double dw100;
            if (!posa_Falda) dw100 = 0;
            else dw100 = posa_Hw * 100;

            if (hr100 < 60) return;
            if (dw100 > hr100) return;

            double fs = tubaz_Fs;

            // Example: hr100 200 and dw100 100 give kn = 1 − 0.165 = 0.835. v = 1/(1 + 4e^(−42.6))
            // is practically 1.
            double kn = 1 - 0.33 * (dw100 / hr100);
            double v = 1 / (1 + 4 * Math.Exp(-0.213 * hr100));

            // Allowable buckling pressure (1/Fs)·√(32·kn·v·EM·E·I/D³), with every term in the ×100
            // scaling.
            Buckling_qa = (1 / fs) * Math.Pow(32 * kn * v * EM * E * I / Math.Pow(d * 100, 3), 0.5);

            double Pv = tubaz_Pv;
            bVerifica2 = false;
            Buckling_q1 = 0;
            if (Pv != 0)
            {
                // Water head 0.01·dw100 plus the fixed load per unit diameter plus Pv; check 2
                // passes when this is at most Buckling_qa.
                Buckling_q1 = 0.01 * dw100 + kn * Qfisso / (d * 100) + Pv;
                if (Buckling_q1 <= Buckling_qa)
                    bVerifica2 = true;
                else
                    bVerifica2 = false;
            }

            bVerifica3 = false;
            Buckling_q2 = 0;
            if (Wl > 0)
            {
                // Same as check 2 but with the live load per unit diameter in place of Pv.
                Buckling_q2 = 0.01 * dw100 + kn * Qfisso / (d * 100) + Wl / (d * 100);
                if (Buckling_q2 <= Buckling_qa)
                    bVerifica3 = true;
                else
                    bVerifica3 = false;
            }
        }

        /// <summary>
        /// Coefficient lookup by bedding angle and section. _2alfa must be exactly 180, 120 or 90
        /// and sez 0–2; anything else gives 0. The result is coefficient × Gc. The other get*
        /// tables follow the same pattern.
        /// </summary>
        public static double getNGc(double Gc, double _2alfa, int sez)
        {
            double NGc = 0;
            if (_2alfa == 180 && sez == 0) NGc = -0.027;
            else if (_2alfa == 180 && sez == 1) NGc = 0.25;
            else if (_2alfa == 180 && sez == 2) NGc = 0.027;
            else if (_2alfa == 120 && sez == 0) NGc = -0.040;
            else if (_2alfa == 120 && sez == 1) NGc = 0.25;
            else if (_2alfa == 120 && sez == 2) NGc = 0.040;
            else if (_2alfa == 90 && sez == 0) NGc = -0.053;
            else if (_2alfa == 90 && sez == 1) NGc = 0.25;
            else if (_2alfa == 90 && sez == 2) NGc = 0.053;



            return NGc * Gc;
        }
        /// <summary>
        /// Moment tables multiply the coefficient by the load and by the diameter d.
        /// </summary>
        public static double getMGc(double Gc, double d, double _2alfa, int sez)
        {
            double MGc = 0;
            if (_2alfa == 180 && sez == 0) MGc = 0.028;
            else if (_2alfa == 180 && sez == 1) MGc = -0.031;
            else if (_2alfa == 180 && sez == 2) MGc = 0.035;
            else if (_2alfa == 120 && sez == 0) MGc = 0.030;
            else if (_2alfa == 120 && sez == 1) MGc = -0.035;
            else if (_2alfa == 120 && sez == 2) MGc = 0.042;
            else if (_2alfa == 90 && sez == 0) MGc = 0.033;
            else if (_2alfa == 90 && sez == 1) MGc = -0.039;
            else if (_2alfa == 90 && sez == 2) MGc = 0.051;
            return MGc * Gc * d;
        }
        public static double getNGw(double Gw, double _2alfa, int sez)
        {
            double NGw = 0;
            if (_2alfa == 180 && sez == 0) NGw = -0.186;
            else if (_2alfa == 180 && sez == 1) NGw = -0.068;
            else if (_2alfa == 180 && sez == 2) NGw = -0.451;
            else if (_2alfa == 120 && sez == 0) NGw = -0.199;
            else if (_2alfa == 120 && sez == 1) NGw = -0.068;
            else if (_2alfa == 120 && sez == 2) NGw = -0.438;
            else if (_2alfa == 90 && sez == 0) NGw = -0.212;
            else if (_2alfa == 90 && sez == 1) NGw = -0.068;
            else if (_2alfa == 90 && sez == 2) NGw = -0.424;
            return NGw * Gw;
        }
        public static double getMGw(double Gw, double d, double _2alfa, int sez)
        {
            double MGw = 0;
            if (_2alfa == 180 && sez == 0) MGw = 0.028;
            else if (_2alfa == 180 && sez == 1) MGw = -0.031;
            else if (_2alfa == 180 && sez == 2) MGw = 0.035;
            else if (_2alfa == 120 && sez == 0) MGw = 0.030;
            else if (_2alfa == 120 && sez == 1) MGw = -0.035;
            else if (_2alfa == 120 && sez == 2) MGw = 0.042;
            else if (_2alfa == 90 && sez == 0) MGw = 0.033;
            else if (_2alfa == 90 && sez == 1) MGw = -0.039;
            else if (_2alfa == 90 && sez == 2) MGw = 0.051;
            return MGw * Gw * d;
        }
        /// <summary>
        /// At 180° sections 0 and 2 have a zero coefficient, so the vertical load then adds axial
        /// force only at section 1.
        /// </summary>
        public static double getNQ(double Q, double _2alfa, int sez)
        {
            double NQ = 0;
            if (_2alfa == 180 && sez == 0) NQ = 0;
            else if (_2alfa == 180 && sez == 1) NQ = 0.5;
            else if (_2alfa == 180 && sez == 2) NQ = 0;
            else if (_2alfa == 120 && sez == 0) NQ = -0.013;
            else if (_2alfa == 120 && sez == 1) NQ = 0.5;
            else if (_2alfa == 120 && sez == 2) NQ = 0.013;
            else if (_2alfa == 90 && sez == 0) NQ = -0.027;
            else if (_2alfa == 90 && sez == 1) NQ = 0.5;
            else if (_2alfa == 90 && sez == 2) NQ = 0.027;
            return NQ * Q;
        }
        public static double getMQ(double Q, double d, double _2alfa, int sez)
        {
            double MQ = 0;
            if (_2alfa == 180 && sez == 0) MQ = 0.063;
            else if (_2alfa == 180 && sez == 1) MQ = -0.063;
            else if (_2alfa == 180 && sez == 2) MQ = 0.063;
            else if (_2alfa == 120 && sez == 0) MQ = 0.066;
            else if (_2alfa == 120 && sez == 1) MQ = -0.066;
            else if (_2alfa == 120 && sez == 2) MQ = 0.069;
            else if (_2alfa == 90 && sez == 0) MQ = 0.069;
            else if (_2alfa == 90 && sez == 1) MQ = -0.07;
            else if (_2alfa == 90 && sez == 2) MQ = 0.078;

            return MQ * Q * d;
        }
        /// <summary>
        /// The horizontal-pressure tables don't depend on the bedding angle and take only the
        /// section.
        /// </summary>
        public static double getNHo(double Ho, int sez)
        {
            double NHo = 0;
            if (sez == 0) NHo = 0.5;
            else if (sez == 1) NHo = 0;
            else if (sez == 2) NHo = 0.5;
            return NHo * Ho;
        }
        public static double getMHo(double Ho, double d, int sez)
        {
            double MHo = 0;
            if (sez == 0) MHo = -0.063;
            else if (sez == 1) MHo = 0.063;
            else if (sez == 2) MHo = -0.063;
            return MHo * Ho * d;
        }
        /// <summary>
        /// The coefficients for sections 0 and 2 sum to 1, splitting Ht between them with nothing
        /// at section 1.
        /// </summary>
        public static double getNHt(double Ht, int sez)
        {
            double NHt = 0;
            if (sez == 0) NHt = 0.313;
            else if (sez == 1) NHt = 0;
            else if (sez == 2) NHt = 0.687;
            return NHt * Ht;
        }
        public static double getMHt(double Ht, double d, int sez)
        {
            double MHt = 0;
            if (sez == 0) MHt = -0.052;
            else if (sez == 1) MHt = 0.063;
            else if (sez == 2) MHt = -0.073;
            return MHt * Ht * d;
        }
        /// <summary>
        /// Gives −0.5·p·d at every section, the ring force p·d/2 from internal pressure.
        /// </summary>
        public static double getNp(double p, double d, int sez)
        {
            double Np = 0;
            if (sez == 0) Np = -0.5;
            else if (sez == 1) Np = -0.5;
            else if (sez == 2) Np = -0.5;
            return Np * p * d;
        }
        /// <summary>
        /// Internal pressure adds no moment; returning 0 keeps the moment sum in the loop uniform.
        /// </summary>
        public static double getMp(int sez)
        {
            return 0;
        }

        /// <summary>
        /// Here d is the mean diameter (De − s)/1000 and d0 the wall thickness, so d − d0 is the
        /// internal diameter. After computing the load resultants, it loops over three sections to
        /// get axial force, moment and fibre stresses, then runs the deflection check.
        /// </summary>
        public static void CalcoloFlessibileSpangler(bool bCalcPvc, bool bCalcQd)
        {
            double d = (tubaz_De - tubaz_Spessore) / 1000;
            double d0 = tubaz_Spessore / 1000;
            double _2alfa = posa_a;
            double fi = terreno_fi;
            // fattCv and fattCa use the same active coefficient tan²(45° − φ/2).
            double fattCv = Math.Pow(Math.Tan((45 - (fi / 2)) * Math.PI / 180.0), 2);
            double fattCa = Math.Pow(Math.Tan((45 - (fi / 2)) * Math.PI / 180.0), 2);

            // Wall weight from circumference × thickness; Gw is the water filling the internal
            // area.
            Gc = tubaz_ps * Math.PI * d * d0;
            Gw = gamma_w * Math.PI * Math.Pow((d - d0), 2) / 4;

            Qst = calcQrSpangler();
            Qw = calcQw();

            if (bCalcPvc) CalcolaPvc();
            if (bCalcQd) CalcolaQd();
            // Qt here leaves out Pa, unlike CalcoloRigido.
            Qt = Qst + Qw + carichi_Qc + carichi_Qd;

            // Ho takes the lateral pressure at the cover depth over the pipe height; Ht takes a
            // triangular distribution over that height.
            Ho = terreno_gamma * posa_Hr * (d + d0) * fattCv;
            Ht = terreno_gamma * Math.Pow((d + d0), 2) * fattCa / 2;
            pw = 0;
            if (FlagPressione) pw = tubaz_PressIdr * 10;

            // Both flags start true, and any failing section clears them.
            bVerifica = true;
            bVerificaFless = true;
            for (int sez = 0; sez <= 2; ++sez)
            {
                NGc[sez] = getNGc(Gc, _2alfa, sez);
                NGw[sez] = getNGw(Gw, _2alfa, sez);
                NQ[sez] = getNQ(Qt, _2alfa, sez);
                NHt[sez] = getNHt(Ht, sez);
                NHo[sez] = getNHo(Ho, sez);
                Np[sez] = getNp(pw, d, sez);
                N[sez] = NGc[sez] + NGw[sez] + NQ[sez] + NHt[sez] + NHo[sez] + Np[sez];

                MGc[sez] = getMGc(Gc, d, _2alfa, sez);
                MGw[sez] = getMGw(Gw, d, _2alfa, sez);
                MQ[sez] = getMQ(Qt, d, _2alfa, sez);
                MHt[sez] = getMHt(Ht, d, sez);
                MHo[sez] = getMHo(Ho, d, sez);
                Mp[sez] = getMp(sez);
                M[sez] = MGc[sez] + MGw[sez] + MQ[sez] + MHt[sez] + MHo[sez] + Mp[sez];

                // Outer and inner fibre stresses N/t ± 6M/t², divided by 1000. Example: N 10, M
                // 0.5 and t 0.05 give 200 ± 1200, so the result is 1.4 and −1.0.
                sigmae[sez] = (N[sez] / d0 + 6 * M[sez] / (d0 * d0)) / 1000;
                sigmai[sez] = (N[sez] / d0 - 6 * M[sez] / (d0 * d0)) / 1000;
                if (Math.Abs(sigmae[sez]) <= SigmaMLim && Math.Abs(sigmai[sez]) <= SigmaMLim)
                    bVerificaFless_i[sez] = true;
                else
                    bVerificaFless_i[sez] = false;

                if (bVerificaFless_i[sez] == false) bVerifica = false;
                if (bVerificaFless_i[sez] == false) bVerificaFless = false;
            }
            // Overwrites bVerifica with the deflection result; the flexure outcome survives only
            // in bVerificaFless and bVerificaFless_i.
            CalcoloInflessione((Qst + Qw) * 10, (carichi_Qc + carichi_Qd) * 10);


        }

    }
}
