/*
 * Checks a timber floor made of primary beams, optional secondary beams and an optional plank
 * deck. Public fields hold the geometry, material strengths and loads, and Verifica runs the whole
 * calculation, writing numbers and pass/fail messages back into the result fields.
 * calcCaratteristiche must run before any check, because every stress divides by section values
 * that start at zero. Each check recomputes the shared field G1 from self-weight through calcG1
 * before factoring the loads, so a value stored in G1 beforehand is overwritten. The setup steps
 * also overwrite the gammaM fields and, for the listed support types, Ke and Km.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System;

namespace selbeZa
{
    public class SolaioLegno
    {
        /// <summary>
        /// Entries follow the same order as the cases of calcKVincolo, so the index stored in
        /// vincolo picks both the label and the divisors Km and Ke.
        /// </summary>
        public static string[] _ListofTipoVincolo = { "Appoggio", "Incastro", "Semincastro", "Personalizzato" };
        /// <summary>
        /// Indexed by classe; calcResistenze maps indexes 0, 1 and 2 of this list to the strength
        /// multipliers.
        /// </summary>
        public static string[] _ListofClasseServizio = { "T=20°C U<65%", "U>85% poche settimane", "U>85%" };
        public static string[] _ListofCategorieEdificio = { "Cat.A Ambienti ad uso residenziale", "Cat.B Uffici",
                                                            "Cat.C Ambienti suscettibili di affollamento", "Cat.D Ambienti ad uso commerciale",
                                                            "Cat.E Biblioteche, archivi, magazzini ed ambienti ad uso industriale",
                                                            "Cat.F Rimesse e parcheggi (per autoveicoli di peso <=30kN",
                                                            "Cat.G Rimesse e parcheggi (per autoveicoli di peso >30kN","Cat.H Coperture"  };
        // DATI
        public double luce = 4.000;         // Luce Trave Principale (m)
        public double alfa = 0;             // Rotazione assi (°)
        public bool bTraviSecondarie = false;
        public bool bTavolato = false;
        /// <summary>
        /// Index into _ListofClasseServizio; a value outside 0–2 leaves the gammaM fields as they
        /// are when calcResistenze runs.
        /// </summary>
        public int classe = 0;             // 0-1-2
        public int categoria = 0;          // 0-1-2-3-4-5-6-7
        // DATI TRAVE PRINCIPALE
        public double Bp = 12;              // Largh sez(cm)
        public double Hp = 16;              // Altezza sez (cm)
        /// <summary>
        /// Spacing of the primary beams in cm; it is also the span of the secondary beams and, when
        /// there are no secondaries, the span of the deck.
        /// </summary>
        public double Ip = 60;              // Intertasse (cm)
        public double Rp = 1.000;           // Rapporto
        /// <summary>
        /// calcG1 multiplies this by the cross-section area in m² and divides by the spacing in m,
        /// giving a self-weight per m² of floor.
        /// </summary>
        public double Gp = 3.200;           // Peso Proprio Kg/mq
        //   Caratteristiche
        public double Wyp = 0;              // W sez (cm^3)
        public double Areap = 0;            // Area sez (cm^2)
        public double Iyp = 0;              // I sez (cm^4)
        public double Ep = 9000;            // Modulo Elasticità
        public double fmkp = 18;            // fm,k (Mpa = N/mmq)
        public double fvkp = 2;             // fv,k (Mpa)
        public double gammaMp = 1.5;        // Ym
        // DATI TRAVE SECONDARIA
        public double Bs = 12;              // Largh sez(cm)
        public double Hs = 16;              // Altezza sez (cm)
        /// <summary>
        /// Spacing of the secondary beams in cm; the deck uses it as its span when bTraviSecondarie
        /// is set.
        /// </summary>
        public double Is = 60;              // Intertasse (cm)
        public double Rs = 1;               // Rapporto
        public double Gs = 3.200;           // Peso Proprio Kg/mq
        //   Caratteristiche
        public double Wys = 0;              // W sez (cm^3)
        public double Areas = 0;            // Area sez (cm^2)
        public double Iys = 0;              // I sez (cm^4)
        public double Es = 9000;            // Modulo Elasticità
        public double fmks = 18;            // fm,k (Mpa = N/mmq)
        public double fvks = 2;             // fv,k (Mpa)
        public double gammaMs = 1.5;        // Ym
        // DATI TAVOLATO
        public double St = 3;               // Spessore
        public double Rt = 1;               // Rapporto
        public double Gt = 3.200;           // Peso Proprio Kg/mq
        //   Caratteristiche
        public double Wyt = 0;              // W sez (cm^3)
        public double Areat = 0;            // Area sez (cm^2)
        public double Iyt = 0;              // I sez (cm^4)
        public double Et = 9000;            // Modulo Elasticità
        public double fmkt = 18;            // fm,k (Mpa = N/mmq)
        public double fvkt = 2;             // fv,k (Mpa)
        public double gammaMt = 1.5;        // Ym
        // VINCOLI
        public int vincolo = 0;            // Appoggi-Appoggio, 2-Incastri-Appoggio, Semincastri-appoggio
        /// <summary>
        /// Ke and Km are the divisors in M = q·L²/K for the end and midspan moments; Ke = 0 means
        /// no end moment is computed.
        /// </summary>
        public double Ke = 12;              // Kv1
        public double Km = 12;              // Kv2

        // CARICHI
        public double G1 = 0.200;           // Kg/mq
        public double G2 = 1.700;           // Kg/mq
        public double Q1k = 2.000;          // Kg/mq
        /// <summary>
        /// These partial factors multiply the permanent loads (G1, G2) and the variable load (Q1k)
        /// in the SLU checks; psi11 and psi21 weight Q1k in the two SLE load combinations.
        /// </summary>
        public double gammaG1 = 1.1;
        public double gammaG2 = 1.1;
        public double gammaQ = 1.5;
        public double psi01 = 0.7;
        public double psi11 = 0.5;
        public double psi21 = 0.3;
        public double kmod = 1;             // fattore dipendenza dalla classe servizio

        // ***************
        // *** RISULTATI
        // ***************
        
        // Trave Principali
        public double Qp = 0;               // kg/mq
        public double qp = 0;               // Kg/m
        public double Mpm = 0;              // Momenti Flettenti max mezzeria
        public double Mpe = 0;              // Momenti Flettenti max estremità
        public double sigmapm = 0;          // flessionale (kN/cmq)
        public double sigmape = 0;          // flessionale (kN/cmq)
        public double Tp = 0;               // Taglio
        public double taup = 0;             // Taglio
        /// <summary>
        /// Each verSLU string is empty while a check collects failure messages and becomes
        /// "Verifica soddisfatta" when none apply; "-" means that check has not run.
        /// </summary>
        public string verSLUp = "-";
        // Trave Secondarie
        public double Qs = 0;               // kg/mq
        public double qs = 0;               // Kg/m
        public double Ms = 0;               // Momenti Flettenti max mezzeria
        public double sigmas = 0;           // flessionale (kN/cmq)
        public double Ts = 0;               // Taglio
        public double taus = 0;             // Taglio
        public string verSLUs = "-";
        // TAVOLATO
        public double qt = 0;               // Kg/m
        public double Mt = 0;               // Momenti Flettenti max mezzeria
        public double sigmat = 0;           // flessionale (kN/cmq)
        public double Tt = 0;               // Taglio
        public double taut = 0;             // Taglio
        public string verSLUt = "-";

        /// <summary>
        /// Final deflections in cm from verificaSLE; ufins and ufint keep their earlier values when
        /// their element is switched off.
        /// </summary>
        public double ufinp=0, ufins=0, ufint=0;
        public string verSLEp = "-";
        public string verSLEs = "-";
        public string verSLEt = "-";

        //***********
        //  METODI
        //***********

        public double calcG1(bool bTP, bool bTS, bool bTav)
        {
            // Sums self-weight per m² of floor for the selected elements; the secondary and deck
            // terms also need bTraviSecondarie or bTavolato to be set. Example with defaults:
            // primaries give 3.2 × 0.12 × 0.16 / 0.60 = 0.1024 and the deck gives 3.2 × 0.03 =
            // 0.096. Callers pass flags so that each element carries its own weight and the weight
            // of the elements it supports.
            double g1 = 0;
            // Contributo Trave Primaria
            if (bTP) g1 += Gp * (Bp / 100.00) * (Hp / 100.00) * 1.000 / (Ip / 100.00);
            // Contributo Trave Secondarie
            if (bTS && bTraviSecondarie) g1 += Gs * (Bs / 100.00) * (Hs / 100.00) * 1 / (Is / 100.00);
            // Contributo Tavolato
            if (bTav && bTavolato) g1 += Gt * 1 * 1 * (St / 100.00);

            return g1;
        }

        // Calcolo le caratteristiche delle sezioni
        public void calcCaratteristiche()
        {
            // Primarie
            Areap = Bp * Hp;
            // Rectangle formulas in cm: A = b·h, I = b·h³/12, W = b·h²/6. The default 12 × 16
            // section gives A = 192, I = 4096 and W = 512.
            Iyp = Bp * System.Math.Pow(Hp, 3) / 12.00;
            Wyp = Bp * System.Math.Pow(Hp, 2) / 6.00;
            // Secondarie
            Areas = Bs * Hs;
            Iys = Bs * System.Math.Pow(Hs, 3) / 12.00;
            Wys = Bs * System.Math.Pow(Hs, 2) / 6.00;
            // Tavolato
            Areat = 100.00 * St;
            Iyt = 100.00 * System.Math.Pow(St, 3) / 12.00;
            Wyt = 100.00 * System.Math.Pow(St, 2) / 6.00;
        }

        // Calcolo le resistenze di calcolo (gammaM)
        public void calcResistenze()
        {
            // The SLU checks multiply fmk and fvk by these values, so with classe 0 the default
            // fmkp = 18 gives a limit of 18 × 0.6 / 10 = 1.08.
            switch (classe)
            {
                case 0:
                    gammaMp = 0.6;
                    gammaMs = 0.6;
                    gammaMt = 0.6;
                    break;
                case 1:
                    gammaMp = 0.8;
                    gammaMs = 0.8;
                    gammaMt = 0.8;
                    break;
                case 2:
                    gammaMp = 0.8;
                    gammaMs = 0.8;
                    gammaMt = 0.8;
                    break;
            }
        }

        // Calcolo le costanti di vincolo k
        public void calcKVincolo()
        {
            // Sets the moment divisors for each support type; case 3 and any unlisted value keep
            // the current Ke and Km.
            switch(vincolo)
            {
                case 0: // Appoggio
                    Km = 8;
                    // Ke = 0 makes verificaSLU_TP skip the end moment and leave Mpe at 0.
                    Ke = 0;
                    break;
                case 1: // Incastri
                    Km = 24;
                    Ke = 12;
                    break;
                case 2: // Semincastri
                    Km = 10;
                    Ke = 36;
                    break;
                case 3: // Personalizzato
                    break;
                  
            }
        }

        // Verifica SLU Trave Principali
        public void verificaSLU_TP()
        {
            // Starts empty so failure messages can be appended; if it is still empty at the end,
            // all three limits were met.
            verSLUp = "";
            // Calcolo Momento massimo e verifica
            G1 = calcG1(true, true, true);
            // Example with defaults and no secondaries or deck: G1 = 0.1024, Qp = 1.1·0.1024 +
            // 1.1·1.7 + 1.5·2 ≈ 4.983, and qp = 4.983 × 0.60 ≈ 2.990.
            Qp = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            qp = Qp * (Ip / 100.00);
            double luce = this.luce;
            Mpm = 0;
            // The guards on Km and Ke avoid division by zero. With L = 4 and Km = 8, the midspan
            // moment is 2.990 × 16 / 8 ≈ 5.98.
            if (Km != 0) Mpm = qp * luce * luce / Km;
            Mpe = 0;
            if (Ke != 0) Mpe = qp * luce * luce / Ke;
            // ×100 turns the moment from metres to centimetres to match Wyp in cm³, and /10 turns
            // the MPa strength into kN/cm². In the example, 5.98 × 100 / 512 ≈ 1.17 exceeds 1.08,
            // so the midspan message is added.
            sigmapm = Mpm * 100.00 / Wyp;
            if (sigmapm > fmkp * gammaMp / 10.00) verSLUp += " sigma mezzeria(" + sigmapm.ToString("0.##") + ")>fmk ";
            sigmape = Mpe * 100.00 / Wyp;
            if (sigmape > fmkp * gammaMp / 10.00) verSLUp += " sigma estremità(" + sigmape.ToString("0.##") + ")>fmk ";
            // Calcolo Taglio max e verifica
            Tp = qp * luce / 2.00;
            taup = Tp / Areap;
            if (taup > fvkp * gammaMp / 10.00) verSLUp += "tau>fvk";

            if (verSLUp.Equals("")) verSLUp = "Verifica soddisfatta";
        }

        // Verifica SLU Trave Secondarie
        public void verificaSLU_TS()
        {
            verSLUs = "";
            // Calcolo Momento massimo e verifica 
            G1 = calcG1(false, true, true);
            Qs = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            qs = Qs * (Is / 100.00);
            // Secondary beams span between primaries, so their span is the primary spacing in
            // metres. They use q·L²/8 whatever vincolo is set to.
            double luce = (Ip / 100.00);
            Ms = qs * luce * luce / 8.00;
            sigmas = Ms * 100.00 / Wys;
            if (sigmas > fmks * gammaMs / 10.00) verSLUs += "sigma>fmk ";
            // Calcolo Taglio max e verifica
            Ts = qs * luce / 2.00;
            taus = Ts / Areas;
            if (taus > fvks * gammaMs / 10.00) verSLUs += "tau>fvk";

            if (verSLUs.Equals("")) verSLUs = "Verifica soddisfatta";
        }

        // Verifica SLU Tavolato
        public void verificaSLU_Tav()
        {
            verSLUt = "";
            // Calcolo Momento massimo e verifica
            G1 = calcG1(false, false, true);
            // The deck strip is 1 m wide, so the load per m² serves directly as the load per
            // metre.
            qt = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            // Calcolo Luce
            double luce = Is / 100.00;
            if (!bTraviSecondarie) luce = Ip / 100.00;

            if (bTraviSecondarie) Mt = qt * luce * luce / 8.00;
            else Mt = qt * luce * luce / 8.00;
            sigmat = Mt * 100.00 / Wyt;
            if (sigmat > fmkt * gammaMt / 10.00) verSLUt += "sigma>fmk ";
            // Calcolo Taglio max e verifica
            Tt = qt * luce / 2.00;
            taut = Tt / Areat;
            if (taut > fvkt * gammaMt / 10.00) verSLUt += "tau>fvk";

            if (verSLUt.Equals("")) verSLUt = "Verifica soddisfatta";
        }

        public void verificaSLU_SovracVertConc()
        {
            double luce = 2.00;
            double SovratensioneAssiale = luce / (St * 4.00 * 5.00);
        }

        public void verificaSLE()
        {
            double totCarichi, def, defCdq, def_lim, def_ist;
            // k weights the quasi-permanent deflection, which is added to the frequent one to give
            // the final value.
            double k=0.6;
            // Trave principali
            verSLEp = "-";
            // Spans here are in cm, so the deflection and the L/300 limit both come out in cm.
            double luce = this.luce * 100.00;
            // Calcolo Momento massimo e verifica
            G1 = calcG1(true, true, true);
            totCarichi = G1 + G2 + psi11 * Q1k;
            // If loads are in kN/m² and E is in MPa, ×10 gives N/cm and Ep × 100 gives N/cm², so
            // 5qL⁴/(384EI) is in cm. The same simply supported formula is used for every vincolo.
            totCarichi = totCarichi *(Ip / 100.00) * 10;
            def = 5.00*totCarichi*Math.Pow(luce,4)/(384*(Ep*100)*Iyp);
            totCarichi = G1 + G2 + psi21 * Q1k;
            totCarichi = totCarichi * (Ip / 100.00) * 10;
            defCdq = 5.00 * totCarichi * Math.Pow(luce, 4) / (384 * (Ep * 100) * Iyp);
            // Example with defaults: the frequent load (0.1024 + 1.7 + 1.0) × 0.6 × 10 ≈ 16.81
            // gives def ≈ 1.52 cm. The quasi-permanent load ≈ 14.41 gives ≈ 1.30 cm. So ufinp ≈
            // 1.52 + 0.6 × 1.30 ≈ 2.30, which exceeds 400 / 300 ≈ 1.33, and a message is written.
            ufinp = def + k * defCdq;
            def_lim = luce / 300;
            if (ufinp >def_lim)
                verSLEp = "deformazione > " + def_lim.ToString("0.##") + " cm (L/300)";

            // Trave Secoondarie
            verSLEs = "-";
            if (bTraviSecondarie)
            {
                // Ip is already in cm and serves as the span of the secondaries.
                luce = Ip;
                G1 = calcG1(false, true, true);
                totCarichi = G1 + G2 + psi11 * Q1k;
                totCarichi = totCarichi * (Is / 100.00) * 10;
                def = 5.00 * totCarichi * Math.Pow(luce, 4) / (384 * (Es * 100) * Iys);

                totCarichi = G1 + G2 + psi21 * Q1k;
                totCarichi = totCarichi * (Is / 100.00) * 10;
                defCdq = 5.00 * totCarichi * Math.Pow(luce, 4) / (384 * (Es * 100) * Iys);

                ufins = def + k * defCdq;
                def_lim = luce / 300.00;
                if (ufins > def_lim) 
                    verSLEs = "deformazione > " + def_lim.ToString("0.##") + " cm (L/300)";
            }
            // Tavolato
            verSLEt = "-";
            if (bTavolato)
            {
                // The deck span in cm follows the same choice as in verificaSLU_Tav. There is no
                // spacing factor because the strip is 1 m wide.
                luce = Ip;
                if (bTraviSecondarie)
                     luce = Is;

                G1 = calcG1(false,false,true);
                totCarichi = G1 + G2 + psi11 * Q1k;
                totCarichi = totCarichi  * 10;
                def = 5.00 * totCarichi * Math.Pow(luce, 4) / (384 * (Et * 100) * Iyt);

                totCarichi = G1 + G2 + psi21 * Q1k;
                totCarichi = totCarichi * 10;
                defCdq = 5.00 * totCarichi * Math.Pow(luce, 4) / (384 * (Et * 100) * Iyt);

                ufint = def + k * defCdq;
                def_lim = luce / 300.00;
                if (ufint > def_lim)
                    verSLEt = "deformazione > " + def_lim.ToString("0.##") + " cm (L/300)";
            }
            return;
        }


        // Verifica Solaio
        public void Verifica()
        {
            // Setup order matters: strengths, section properties and divisors must be in place
            // before any check divides by them.
            calcResistenze();       // Calcola resistenze gammaM
            calcCaratteristiche();  // Calcola Carateristiche delle sezioni (I,W,A)
            calcKVincolo();         // Calcola costanti vincolo k

            verificaSLU_TP();       // Verifica SLU Trave Primarie
            // Secondary and deck SLU checks run only for enabled elements; otherwise their result
            // fields keep their earlier values.
            if (bTraviSecondarie)   // Trave Secondarie
                verificaSLU_TS();
            if (bTavolato)
                verificaSLU_Tav();  // Tavolato
            verificaSLU_SovracVertConc();

            // verificaSLE runs last and overwrites G1 again, so afterwards G1 holds the
            // self-weight of the last element it checked.
            verificaSLE();
        }
        
    }
}
