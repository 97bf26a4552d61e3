/*
 * Computes the limit load of a circular pile of diameter D and length L set into the layered soil
 * held in terreno, split into a base part (QlimBase, stored in Qblim) and a shaft part (QlimLat,
 * stored in Qllim). Both methods walk terreno.strati from the top, using each layer's hf as its
 * bottom depth and hf - s as its top, and stop after the layer whose cumulative thickness reaches
 * L. They read and write shared static fields, so inputs (terreno, D, L, TipoFormula) must be set
 * before calling. QlimBase assigns hf and s on the last layer before summing.
 */
using System;


namespace selbeZa
{
    public class Pali
    {
        //tabelle Meyerhof grandezze interne
        static internal double[] tab_phi = {23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42};
        /// <summary>
        /// Nq values for each angle in tab_phi, one table per L/D of 5, 10, 20 and 50; index i in
        /// every table matches tab_phi[i].
        /// </summary>
        static internal double[] tab_Nq_LD5 = {10, 12.02264435, 14.45439771, 17.37800829,20.89296131,25.11886432,
        30.1995172,36.30780548,43.65158322,52.48074602,63.09573445,
        75.8577575,91.20108394,109.6478196,131.8256739,158.4893192,
        190.5460718,229.0867653,275.4228703,331.1311215};
        static internal double[] tab_Nq_LD10 = { 7.58577575, 9.120108394,10.96478196,13.18256739, 15.84893192, 19.05460718,
        22.90867653, 27.54228703, 33.11311215, 39.81071706, 47.86300923,
        57.54399373, 69.18309709, 83.17637711, 100, 120.2264435,
        144.5439771, 173.7800829, 208.9296131, 251.1886432};
        static internal double[] tab_Nq_LD20 = { 6.309573445, 7.58577575, 9.120108394, 10.96478196, 13.18256739, 15.84893192, 19.05460718, 22.90867653,
        27.54228703, 33.11311215, 39.81071706, 47.86300923, 57.54399373, 69.18309709, 83.17637711, 100, 120.2264435, 144.5439771, 173.7800829, 208.9296131} ;
        static internal double[] tab_Nq_LD50 = {3.65409866, 4.492275346, 5.522712894, 6.789512075, 8.346889491, 10.26149794, 12.61527903, 15.50897013,
        19.06641573, 23.43986775, 28.81650163,35.42642711, 43.55253645, 53.54261172, 65.82420919, 80.92295793,
        99.48505572, 122.3049252, 150.3592133, 184.8485906};
        /// <summary>
        /// Shared scratch column filled by QlimBase with Nq values interpolated between two L/D
        /// tables; it is overwritten on each call in that branch.
        /// </summary>
        static internal double[] tab_Nq_LD = new double[20];

        //oggetti per calcolo capacità portante
        public static ColonnaStratigrafica terreno = null;

        #region Parametri Progetto

        //variabili esterne
        public static double D = 0.5;
        public static double L = 15;
        //--------------------------------------------

        #endregion

        //Risultati
        public static double Qblim = 0;
        public static double Qllim = 0;
        public static double Ab = 0;

        #region Variabili Calcolo interne

        /// <summary>
        /// Base-layer friction angle minus 3 degrees, in radians, used by the TipoFormula 0
        /// factors.
        /// </summary>
        internal static double fi2 = 0;

        public static double Nq, Nc;

        internal static double dc;
        internal static double dq;
        internal static double Kp;
        internal static double Nqs;
        internal static double Ncs;
        public static double sigma_v = 0;

        //scelta tipo di formula
        public static int TipoFormula = 0; // 0: Terzaghi/Hansen OCR S51/S52/S53 | 1: Meyerhof/Berezantev OCR S54/S55/S56

        #endregion


        /// <summary>
        /// Piecewise value of c: 0.7 up to 25, then falling 0.008 per unit, and 0.35 from 70 up;
        /// for example c = 50 gives 0.7 - 0.008 * 25 = 0.5.
        /// </summary>
        public static double getAlpha(double c)
        {
            if (c <= 25) return 0.7;
            else if ((c > 25) && (c < 70)) return 0.7 - 0.008 * (c - 25);
            else if (c >= 70) return 0.35;
            else return 0.35;
        }

        /// <summary>
        /// Base resistance: base area times (Nq-weighted vertical load down to L plus Nc times the
        /// base layer's cohesion); Nq and Nc come from the formula family chosen by TipoFormula.
        /// </summary>
        public static double QlimBase()
        {
            #region OCR S4 Base del piano di posa

            Ab = Math.PI * Math.Pow(D, 2) / 4;//S4.10
            if (object.Equals(terreno, null)) throw new Exception("Terreno non assegnato");
            if (terreno.strati.Count == 0) throw new Exception("Terreno senza strati assegnati");

            // The deepest layer is taken as the one the pile tip rests in.
            StratoTerreno baseStrato = (StratoTerreno)terreno.strati[terreno.strati.Count - 1];

            // L must lie within the soil column, otherwise the method stops here.
            if (L > baseStrato.hf) throw new Exception("Numero di strati insufficiente");

            // Shortens the last layer so its bottom equals L; its thickness becomes L minus the
            // bottom of the layer above, or L itself when it is the only layer.
            if (baseStrato.hf > L)
            {
                baseStrato.hf = L;
                if (terreno.strati.Count > 1)
                {
                    StratoTerreno penultimoStrato = (StratoTerreno)(terreno.strati[terreno.strati.Count - 2]);
                    baseStrato.s = L - penultimoStrato.hf;
                }
                else
                {
                    baseStrato.s = L;
                }
            }

            // Cohesive soil with zero friction angle uses fixed factors Nc = 9 and Nq = 1 for
            // either formula choice.
            if ((baseStrato.c > 0) && (baseStrato.fi == 0))
            {
                //formula pali trivellati in argille
                if (TipoFormula == 0)
                {//Terzaghi prima OCR S51 Tabella S5.2 
                    Nc = 9;
                    Nq = 1;

                }
                else if (TipoFormula == 1)
                {//correlazioni del Meyerhof OCR S54 Tabella S5.5
                    Nc = 9;
                    Nq = 1;
                }
            }
            else
            {

                if ((baseStrato.c == 0) && (baseStrato.fi == 0)) throw new Exception("Attrito interno e coesione nulli");

                // Formula factors with a friction angle reduced by 3 degrees; for fi = 33, fi2 =
                // 30 degrees, Kp = tan(60)^2 = 3 and Nqs = exp(pi * 0.577) * 3, about 18.4.
                if (TipoFormula == 0)
                {
                    //valori di c,fi e gamma del terreno OCR S52//S53
                    fi2 = (baseStrato.fi - 3) * Math.PI / 180;
                    Kp = Math.Pow(Math.Tan(Math.PI / 4 + fi2 / 2), 2);
                    Nqs = Math.Exp(Math.PI * Math.Tan(fi2)) * Kp;
                    // Depth factor grows with atan(L/D); for L/D = 30 and fi2 = 30 degrees, dq = 1
                    // + 2 * 0.577 * 0.25 * 1.537, about 1.44, so Nq is about 26.6.
                    dq = 1 + 2 * Math.Tan(fi2) * Math.Pow(1 - Math.Sin(fi2), 2) * Math.Atan(L / D);
                    Nq = Nqs * dq;
                    // Nc follows from Nq as (Nqs - 1) / tan(fi2); with Nqs 18.4 this is about 30.1
                    // before the depth factor dc.
                    Ncs = (Nqs - 1) * 1 / (Math.Tan(fi2));
                    if (baseStrato.fi == 0)
                    {
                        //con phi corretto uguale a 0
                        dc = 0.4 * Math.Atan(L / D);
                    }
                    else //con phi corretto non nullo
                    {
                        dc = 1 + 0.4 * Math.Atan(L / D);
                    }
                    Nc = Ncs * dc;
                }
                // Picks or builds an Nq column for the actual L/D, then interpolates it over the
                // reduced friction angle.
                if (TipoFormula == 1)
                {//Meyerhof e Berezantev, OCR S54//S56
                    //correlazioni del Meyerhof e Berezantev
                    ExtMath.Interpolazione interp = new ExtMath.Interpolazione();
                    interp.setRifs(tab_phi);
                    if ((L / D) == 5)
                    {
                        interp.setValues(tab_Nq_LD5);
                    }
                    else if ((L / D) > 5 && (L / D) < 10) {
                        // For 5 < L/D < 10 each entry is a straight-line blend of the L/D 5 and 10
                        // tables; at L/D = 7.5 the first entry is 10 + (7.586 - 10) / 5 * 2.5,
                        // about 8.79.
                        for (int n = 1; n <= tab_Nq_LD.Length; n++)
                        { 
                            double y1 = tab_Nq_LD5[n-1];
                            double y2 = tab_Nq_LD10[n - 1];
                            double mm = (y2 - y1) / (10 - 5);
                            double x = L / D;
                            double x0 = 5;
                            double x1 = x - x0;
                            double y = y1 + mm * x1;
                            tab_Nq_LD[n-1] = y;
                        }
                        interp.setValues(tab_Nq_LD);
                    }
                    else if ((L / D) == 10)
                    { 
                        interp.setValues(tab_Nq_LD10);
                    }
                    else if ((L / D)>10 && (L / D)<20)
                    {
                        // Same straight-line blend between the L/D 10 and 20 tables.
                        for (int n = 1; n <= tab_Nq_LD.Length; n++)
                        {
                            double y1 = tab_Nq_LD10[n - 1];
                            double y2 = tab_Nq_LD20[n - 1];
                            double mm = (y2 - y1) / (20 - 10);
                            double x = L / D;
                            double x0 = 10;
                            double x1 = x - x0;
                            double y = y1 + mm * x1;
                            tab_Nq_LD[n-1] = y;
                        }
                        interp.setValues(tab_Nq_LD);
                    }
                    else if ((L / D) == 20) {
                        interp.setValues(tab_Nq_LD20);
                    }
                    else if ((L / D)>20 && (L / D)<50)
                    {
                        // Same straight-line blend between the L/D 20 and 50 tables, over a span
                        // of 30.
                        for (int n = 1; n <= tab_Nq_LD.Length; n++)
                        {
                            double y1 = tab_Nq_LD20[n - 1];
                            double y2 = tab_Nq_LD50[n - 1];
                            double mm = (y2 - y1) / (50 - 20);
                            double x = L / D;
                            double x0 = 20;
                            double x1 = x - x0;
                            double y = y1 + mm * x1;
                            tab_Nq_LD[n - 1] = y;
                        }
                        interp.setValues(tab_Nq_LD);
                    }
                    else if ((L / D) >= 50) {
                        interp.setValues(tab_Nq_LD50);
                    }
                    // The lookup range of tab_phi starts at 23, so reduced angles below 22 are
                    // rejected before interpolation.
                    if ((baseStrato.fi - 3) < 22) throw new Exception("phi corretto <22° impossibile calcolare Nq con Berezantev");
                    Nq = interp.interpolaLIN(baseStrato.fi - 3);
                    // Nc is derived from the interpolated Nq and the reduced angle in degrees
                    // converted to radians.
                    Nc = (Nq - 1) * 1 / (Math.Tan((baseStrato.fi - 3) * Math.PI / 180));
                }
            }
            double z = 0;
            double somma_sigma, z1, z2, sigma1, sigma2, ce2;
            StratoTerreno strato;
            somma_sigma = 0;

            // Adds gamma times thickness times Nq for each layer, so somma_sigma ends as Nq times
            // the vertical load at the base depth.
            for (int n = 1; n <= terreno.strati.Count; n++)
            {
                strato = (StratoTerreno)terreno.strati[n-1];

                if (terreno.Falda)
                {
                    // The water level cuts this layer: the part above Zw uses gamma and the part
                    // below uses gamma - 10.
                    if ((terreno.Zw > strato.hf - strato.s) && (terreno.Zw < strato.hf))
                    {
                        z1 = terreno.Zw - (strato.hf - strato.s);
                        sigma1 = strato.gamma * z1 * Nq;
                        z2 = strato.s - z1;
                        sigma2 = (strato.gamma - 10) * z2 * Nq;
                        somma_sigma += sigma1 + sigma2;
                    }
                    else if ((strato.hf - strato.s) >= terreno.Zw)
                    {
                        // Layer top is at or below Zw, so the whole thickness uses gamma - 10.
                        z1 = strato.s;
                        somma_sigma += (strato.gamma - 10) * z1 * Nq;
                    }
                    else { 
                        z1 = strato.s;
                        somma_sigma += strato.gamma * z1 * Nq;
                    }
                }
                else { 
                    z1 = strato.s;
                    somma_sigma += strato.gamma * z1 * Nq;
                }
                // Each layer counts in full thickness s; the loop stops only after the layer whose
                // bottom reaches L.
                z += strato.s;
                if (z >= L) {
                    break;
                }
            }
            //OCR S4.10//S4.11
            ce2 = Nc * baseStrato.c;
            //S4.8
            Qblim = Ab * (somma_sigma + ce2);
            return Qblim;

            #endregion

        }

        /// <summary>
        /// Shaft resistance: pi D times the sum over layers of friction terms plus adhesion ca
        /// times thickness, walked down to depth L.
        /// </summary>
        public static double QlimLat()
        {
            #region OCR S5 Carico Limite Laterale

            double z = 0;
            double d_s;
            
            Ab = Math.PI * Math.Pow(D, 2) / 4;

            if (object.Equals(terreno, null)) throw new Exception("Terreno non assegnato");
            if (terreno.strati.Count == 0) throw new Exception("Terreno senza strati assegnati");

            double gamma_v = 0;
            double sig_v = 0;
            double somma_ca = 0;
            double sigma_i =0;
            double gamma_prec = gamma_v;
            double sig_pos = sig_v;
            double z1, z2, sigma1,sigma2, tot;
            double k_v;
            StratoTerreno strato;
            StratoTerreno strato_prec=null;
            // Sets all running values to zero before the layer loop.
            double alpha = z1=z2=sigma1=sigma2=k_v=tot=0;
for (int n = 1; n <= terreno.strati.Count; n++)
            {
                strato = (StratoTerreno)terreno.strati[n - 1];

                // Wall friction angle delta converted to radians for Math.Tan.
                double delta_r = strato.delta * Math.PI / 180;


                if (n > 1)
                {
                    strato_prec = (StratoTerreno)terreno.strati[n - 2];
                }
                // sig_v is the load from the layers above expressed as an equivalent height of the
                // current layer's soil: the previous equivalent height plus the previous
                // thickness, scaled by the ratio of unit weights.
                if (n > 1)
                {
                    if (terreno.Falda)
                    {
                        if ((terreno.Zw > (strato_prec.hf - strato_prec.s)) && (terreno.Zw <= strato_prec.hf))
                        {
                            // Water level fell inside the previous layer, so its load is converted
                            // with the submerged weights of both layers.
                            sig_v = (gamma_prec - 10) / (strato.gamma - 10) * (sigma_i + (strato_prec.hf - terreno.Zw));
                        }
                        else if (Math.Abs(terreno.Zw - (strato.hf - strato.s)) < 0.001)
                        {
                            // Water level sits at this layer's top: dry weight above, submerged
                            // weight in this layer.
                            sig_v = gamma_prec / (strato.gamma - 10) * (sigma_i + sigma2); //OCR S5.19 p=0 sotto falda
                        }
                        else if (terreno.Zw < (strato.hf - strato.s)) {
                            sig_v = (gamma_prec - 10) / (strato.gamma - 10) * (sigma_i + sigma2);
                        }
                        else sig_v = gamma_prec / strato.gamma * (sigma_i + sigma2); //OCR S5.19 p<>0 sotto falda
                    }
                    else
                    {
                        // No water table: plain ratio of the two unit weights.
                        sig_v = gamma_prec / strato.gamma * (sigma_i + sigma2); //OCR S5.19 non c'e' falda
                    }
                }
                else
                {
                    sig_v = 0;
                }
                // Water level inside this layer: the dry upper part and the saturated lower part
                // are handled separately.
                if (terreno.Falda && terreno.Zw > (strato.hf - strato.s) && terreno.Zw < strato.hf)
                { //falda interna
                    z1 = terreno.Zw - (strato.hf - strato.s); //parte asciutta
                    if (z1 > 0)
                    {
                        // 0.5 * gamma * z^2 * k * (1 + 2h/z) equals gamma * k * z * (z/2 + h), the
                        // mean vertical stress over the part times k times its height; gamma 18, z
                        // 4, h 2, k 0.5 gives 144 before the tan(delta) factor.
                        sigma1 = 0.5 * strato.gamma * Math.Pow(z1, 2) * strato.k * (1 + 2 * sig_v / z1);
                    }
                    else
                    {
                        sigma1 = 0;
                    }

                    sigma_i = sig_v;
                    // Converts dry height plus the load above into an equivalent height of
                    // saturated soil, so the lower part starts from the right load.
                    sig_v = strato.gamma / (strato.gamma - 10) * (z1 + sigma_i);  // (+/-) correzione sigma_v per scambio terreno asciutto con saturo

                    z2 = strato.s - z1; //parte satura
                    
                    if (z2 == 0) sigma2 = 0;
                    else sigma2 = 0.5 * (strato.gamma - 10) * Math.Pow(z2, 2) * strato.k * (1 + 2 * sig_v / z2);
                    sigma_i = sig_v;

                    tot += (sigma1 + sigma2) * Math.Tan(delta_r);
                }
                else if (terreno.Falda && (strato.hf - strato.s) >= terreno.Zw) //se sotto falda
                {

                    // Whole layer below the water table, so its friction term uses gamma - 10.
                    if (strato.s > 0)
                        tot += 0.5 * (strato.gamma - 10) * Math.Pow(strato.s, 2) * strato.k * (1 + 2 * sig_v / strato.s) * Math.Tan(delta_r);
                    else
                        tot = 0;

                    sigma_i = sig_v;
                }
                else //falda esterna
                {
                    if (strato.s > 0)
                        tot += 0.5 * strato.gamma * Math.Pow(strato.s, 2) * strato.k * (1 + 2 * sig_v / strato.s) * Math.Tan(delta_r);
                    else
                        tot = 0;
                    sigma_i = sig_v;
                }

                // Adhesion part: ca times layer thickness, added independently of the water table.
                somma_ca += strato.ca * strato.s;
                z += strato.s;
                // sigma2 is reused to carry this layer's thickness into the next layer's sig_v.
                sigma2 = strato.s;
                // Unit weight of this layer, kept for the conversion at the next layer's top.
                gamma_prec = strato.gamma;

                if (z >= L) {//lo strato e' lungo meno di L
                    break;
                }

            }

            //OCR S.516 S5.17
            
            Qllim = Math.PI * D * (tot + somma_ca);

            return Qllim;

            #endregion

        }
    }
}
