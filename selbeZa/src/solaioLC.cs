/*
 * Sizes and checks the reinforcement of a joist floor built from spans (tratti) and supports
 * (appoggi), extending Solaio with concrete and steel taken from the Cls and Acciaio parameter
 * lists. init copies material values into this object and into the static fields of sezStructCA,
 * then sets every span's and support's start abscissa xo. PredimensionaFasce sizes solid bands
 * next to the supports, and PredimensionamentoArmature places bottom bars in each span and top
 * bars over each support. Both work by stepping along a span until the required steel area or
 * section width is reached. getSezCA and the getAf/getMr/getTr/getVerifica methods rebuild a
 * section at any abscissa from the bars and bands stored so far.
 */
using System;
using System.Windows.Forms.Design;
using csiParameter;

namespace selbeZa
{
    public class SolaioLC : Solaio
    {
        /// <summary>
        /// Steel area in square metres (0.5 cm²) at or below which a span gets only one 8 mm bar
        /// and an end support gets the diameter chosen for cAfminFe.
        /// </summary>
        private const double cAfmin = 50.0e-6;
        /// <summary>
        /// Area passed to GetFerroMin for lightly loaded end supports; pi·0.008²/4 ≈ 5.0265e-5
        /// already meets it, so the trace gives an 8 mm bar.
        /// </summary>
        private const double cAfminFe = 5.0264e-5;
        /// <summary>
        /// When true, getSezCA and the resisting-moment and shear getters also count the bars on
        /// the opposite face as compression steel (Afc); otherwise Afc is 0.
        /// </summary>
        public bool bOpt_AfCompr = false;
        /// <summary>
        /// Selects the environment row used by WlimFessurazione: 0, 1 or 2; any other value makes
        /// it return -1.
        /// </summary>
        public int iOpt_AmbFess = 0;
        /// <summary>
        /// Selects the reinforcement column in WlimFessurazione: 0 or 1, matching the two entries
        /// of _ListofTipoArmatura.
        /// </summary>
        public int iOpt_ArmFess = 0;
        public bool bOpt_SLUTaglio = false;
        public ParametersList Cls;
        public ParametersList Acciaio;
        string matFeB;
        string matRck;
        double fctm_Rck;
        double fcd_Rck;
        double fck_Rck;
        double fctd_Rck;
        public string AcciaioTralicci = "Fe510";
        public double Glater = 800;
        public double Lanc = 15;
        double fctm;
        public double Gcls = 2.5;
        public double Tauco = 10;
        public double Tauc1 = 5.33;

        public double csup = 3;
        public double cinf = 3;
        public double interf = 3;
        public bool bFasce = false;
        public double FasciaMin = 0;
        public double FasciaMax = 100;
        public double alfaCls = 0.85;
        public double FRcSLU_c = 1.5;
        public double FRcSLU_f = 1.15;
        public double FRcSLE_c = 1;
        public double FRcSLE_f = 1;
        public double FRlCu_c = 0.85;
        public double FRlCr_c = 0.6;
        public double FRlCf_c = 0.52;
        public double FRlCp_c = 0.45;
        public double tau_c = 1.6;

        public double FRlCu_f = 1.00;
        public double FRlCr_f = 0.7;
        public double FRlCf_f = 0.6;
        public double FRlCp_f = 0.5;

        /// <summary>
        /// Covers in metres, rewritten by init as csup/100 and cinf/100; every section builder
        /// multiplies them back by 100 before storing them in the static sezStructCA fields.
        /// </summary>
        double FCsup = 0.03;
        double FCinf = 0.03;
        /// <summary>
        /// Fn, SigmaF and SigmaC are overwritten by init from Cls and Acciaio, so these initial
        /// values only hold before init runs.
        /// </summary>
        double Fn = 15.0;       //n di omogeneizzazione (acciaio/cls)
        double SigmaF = 2200;   //tensione ammissibile acciaio kg/cmq
        double SigmaC = 85;     //tensione ammissibile cls  kg/cmq
        double wlim = 0;        //apertura max fessure

        public SolaioLC(bool bLog) : base(bLog)
        {
        }

        /// <summary>
        /// A span's own modulus wins when it is positive, or when no Cls list has been assigned;
        /// only otherwise is Ecm read from Cls, with 30000 as the fallback.
        /// </summary>
        protected override double getModuloElastico(int t)
        {
            if (tratti[t - 1].E > 0 || Cls == null) return base.getModuloElastico(t);
            return Cls.get("Ecm", 30000);
        }

        /// <summary>
        /// The band on the left end of span t is the right-side band (fasciaDx) of its left
        /// support. The returned array is the support's own array, so writing to it changes the
        /// support. A span with no left support gets a fresh pair of zeros.
        /// </summary>
        public double[] getFasciaAppoggioSx(int t)
        {
            int nApp = getAppoggioSxTratto(t);
            if (nApp == 0) return new double[2];
            else return appoggi[nApp - 1].fasciaDx;
        }
        /// <summary>
        /// Mirror of getFasciaAppoggioSx: the right end of span t reads the left-side band
        /// (fasciaSx) of its right support, or zeros when there is none.
        /// </summary>
        public double[] getFasciaAppoggioDx(int t)
        {
            int nApp = getAppoggioDxTratto(t);
            if (nApp == 0)  return new double[2] ;
            else return appoggi[nApp - 1].fasciaSx;
        }
       

        /// <summary>
        /// Stores one bottom bar group in the first of the span's three slots whose quantity is 0.
        /// ic counts from 1 and is checked against tratti.Count before the left-cantilever shift.
        /// </summary>
        public void addFerroCampata(string link, int ic, int qta, int diam, double xini, double xend)
        {
            if (tratti.Count < ic) return;
            //se il solaio presenta uno sbalzo in SX considero il concio ic+1
            if (bSbalzoSx) ic++;

            Tratto t = tratti[ic - 1];
            int j = 1;
            // j stops at the first slot with fe_qta 0; a value of 4 means all three slots are
            // taken, and the bar is then dropped without any notice.
            for(; j <= 3; j++)  if (t.fe_qta[j - 1] == 0) break;
            if (j > 3) return;
            t.fe_qta[j - 1] = qta;
            t.fe_d[j - 1] = diam;
            // Positions arrive in centimetres and are stored in metres, the unit of span lengths;
            // for example xini 150 becomes 1.5.
            t.fe_xini[j - 1] = xini / 100.0;
            t.fe_xfin[j - 1] = xend / 100.0;
            t.fe_link[j - 1] = link;
        }
        /// <summary>
        /// Parses a bar string such as "2f12+1f14" into (2,12) and (1,14) and adds each group
        /// through addFerroCampata. A piece without exactly one lowercase 'f', such as "2F12",
        /// returns false. Groups parsed before that piece stay added.
        /// </summary>
        public bool addFerriCampata(string link, int ic, string ferri, double xini, double xend)
        {
            string[] s = ferri.Split('+');
            if (object.Equals(s, null)) return false;

            for (int i = 1; i <= s.Length; i++)
            {
                string[] s2 = s[i - 1].Split('f');
                if (object.Equals(s2, null)) return false;
                if (s2.Length != 2) return false;
                // Convert.ToInt16 throws on text that is not an integer, so malformed counts or
                // diameters raise an exception rather than returning false.
                int n = Convert.ToInt16(s2[0]);
                int d = Convert.ToInt16(s2[1]);
                addFerroCampata(link, ic, n, d, xini, xend);
            }
            return true;
        }
        /// <summary>
        /// Same slot filling as addFerroAppoggio's span counterpart, for top bars on support ia,
        /// with no cantilever shift; centimetre positions are stored in metres.
        /// </summary>
        public void addFerroAppoggio(string link, int ia, int qta, int diam, double xini, double xend)
        {
            if (appoggi.Count < ia)  return;

            Appoggio a = appoggi[ia - 1];
            int j = 1;
            for (; j <= 3; j++) if (a.fe_qta[j - 1] == 0) break;
            if (j > 3) return;
            a.fe_qta[j - 1] = qta;
            a.fe_d[j - 1] = diam;
            a.fe_xini[j - 1] = xini / 100.0;
            a.fe_xfin[j - 1] = xend / 100.0;
            a.fe_link[j - 1] = link;
        }

        public bool addFerriAppoggio(string link, int ia, string ferri, double xini, double xend)
        {
            string[] s = ferri.Split('+');
            if (object.Equals(s, null)) return false;

            for (int i = 1; i <= s.Length; i++)
            {
                string[] s2 = s[i - 1].Split('f');
                if (object.Equals(s2, null)) return false;
                if (s2.Length != 2) return false;
                int n = Convert.ToInt16(s2[0]);
                int d = Convert.ToInt16(s2[1]);
                addFerroAppoggio(link, ia, n, d, xini, xend);
            }
            return true;
        }
        /// <summary>
        /// Only slots 1 and 2 can be read by name (d, xini, xfin with suffix 1 or 2); any other
        /// name, including slot 3, returns 0.
        /// </summary>
        public double getFerroLuce(int i, string varname)
        {
            Tratto t = tratti[i - 1];
            if (varname.Equals("d1")) return t.fe_d[0];
            if (varname.Equals("xini1")) return t.fe_xini[0];
            if (varname.Equals("xfin1")) return t.fe_xfin[0];
            if (varname.Equals("d2")) return t.fe_d[1];
            if (varname.Equals("xini2")) return t.fe_xini[1];
            if (varname.Equals("xfin2")) return t.fe_xfin[1];
            return 0;
        }
        /// <summary>
        /// Support counterpart of getFerroLuce with the same six names and the same 0 for anything
        /// else.
        /// </summary>
        public double getFerroAppoggio(int i, string varname)
        {
            Appoggio a = appoggi[i - 1];
            if (varname.Equals("d1")) return a.fe_d[0];
            if (varname.Equals("xini1")) return a.fe_xini[0];
            if (varname.Equals("xfin1")) return a.fe_xfin[0];
            if (varname.Equals("d2")) return a.fe_d[1];
            if (varname.Equals("xini2")) return a.fe_xini[1];
            if (varname.Equals("xfin2")) return a.fe_xfin[1];
            return 0;
        }
        /// <summary>
        /// Under NTC08 the design strengths depend on combinazioneSL: the three service
        /// combinations divide by the SLE factors (1 by default) and the two SLU ones by FRcSLU_c
        /// and FRcSLU_f. With defaults at SLU, Rb_primo = 0.85·20.75·10/1.5 ≈ 117.58 and Ra_star =
        /// 450·10/1.15 ≈ 3913.04. Any other method or combination leaves these values as they were.
        /// </summary>
        public override void AssignResistenzePerVerifiche()
        {
            if (Metodo == metodoVerifica.NTC08)
            {
                switch (combinazioneSL)
                {
                    case slLC.QuasiPermanente:
                    case slLC.CaratteristicaRara:
                    case slLC.Frequente:
                        //ridotto a 0.85 perché la verifica è di sezioni fessurate
                        sezStructCA.Rb_primo = alfaCls * Cls.get("fck", 20.75) * 10 / FRcSLE_c;
                        sezStructCA.Ra_star = Acciaio.get("fyk", 450) * 10 / FRcSLE_f;
                        sezStructCA.Ea = Acciaio.get("Es", 210000) * 10;
                        break;
                    case slLC.SLU_GeoGlb_Destabiliz:
                    case slLC.SLU_GeoGlb_Stabilizz:
                        sezStructCA.Rb_primo = alfaCls * Cls.get("fck", 20.75) * 10 / FRcSLU_c;
                        sezStructCA.Ra_star = Acciaio.get("fyk", 450) * 10 / FRcSLU_f;
                        sezStructCA.Ea = Acciaio.get("Es", 210000) * 10;
                        break;
                }
            }

            // The allowable stresses are copied for every method, not only the NTC08 branch.
            sezStructCA.sigmacmax = SigmaC;     //cls
            sezStructCA.sigmaftmax = SigmaF;    //acqciaio

            AddLog("Rb_primo=" + sezStructCA.Rb_primo.ToString());
            AddLog("Ra_star=" + sezStructCA.Ra_star.ToString());
            AddLog("Ea=" + sezStructCA.Ea.ToString());

        }

        /// <summary>
        /// Only adds warnings for each span and never stops the calculation; lengths are in metres,
        /// so the 0.12, 0.04, 0.08 and 0.52 limits are the centimetre values in the messages.
        /// </summary>
        public override void ControlliNormativi()
        {
            //Criteri costruttivi
            // -spessore della piattabanda superiore > 4 cm
            // -larghezza dell'anima > max(8 cm; 1/8 dell'interasse delle nervature)
            // -spessore totale di solaio H>L/25;  H>12 cm
            // -larghezza della soletta collaborante < max(L/10; 5s)
            // -interasse delle nervature < 15 volte lo spessore della soletta
            // -larghezza del laterizio <= 52 cm
            // -luce massima senza travetti trasversali = 5 m

            AddLog("CONTROLLI NORMATIVI");
            for (int t = 1; t <= tratti.Count; t++)
            {
                //Spessore minimo 
                tratto = tratti[t-1];
                // The -0.0001 tolerance lets a height exactly equal to L/25 pass: L=5, H=0.20
                // gives 0.20-0.20=0 and no warning.
                if (tratto.H - tratto.L / 25 < -0.0001) AddWarning(tratto.link + ": Hsolaio minore Spessore minimo(L/25)");
                if (tratti[t - 1].H < 0.12) AddWarning(tratto.link + ": Hsolaio minore Spessore minimo(12 cm)");
                if (tratto.Hs < 0.04) AddWarning(tratto.link + ": Spessore soletta inferiore al minimo(4 cm)");
                // The L/10 flange-width check is skipped for a first span that is a left
                // cantilever and a last span that is a right cantilever; every other span is
                // checked.
                if ((t == 1 && !bSbalzoSx) || (t == tratti.Count && !bSbalzoDx) || (t > 1 && t < tratti.Count))
                {
                    if (tratto.It / 2.0 > tratto.L / 10.0) AddWarning(tratto.link + ": Lunghezza della soletta collaborante maggiore max (L/10)");
                }
                // Half the rib spacing is the flange overhang: It=0.5 and Lt=0.1 give 0.25 against
                // 0.5, so no warning.
                if (tratto.It / 2.0 > tratto.Lt * 5.0) AddWarning(tratto.link + ": Lunghezza della soletta collaborante maggiore max (5*s)");
                if (tratto.Lt < 0.125 * tratto.It) AddWarning(tratto.link + ": Spessore della nervatura minore min(1/8 interasse");
                if (tratto.Lt < 0.08) AddWarning(tratto.link + ": Spessore della nervatura minore min(8 cm)");
                if (tratto.It > tratto.Hs * 15) AddWarning(tratto.link + ": Interasse nervature maggiore max(15*soletta)");
                if (tratto.It - tratto.Lt > 0.52) AddWarning(tratto.link + ": Larghezza laterizio maggiore max(52 cm)");
                if (tratto.L > 5) AddWarning(tratto.link + ": Luce max senza travetto rompitratto: 5 m");
            }

            return;
        }
        /// <summary>
        /// Maps environment (iOpt_AmbFess) and reinforcement sensitivity (iOpt_ArmFess) to a
        /// crack-width limit for the rare and quasi-permanent combinations. Any other combination
        /// or option value falls through to -1.
        /// </summary>
        public double WlimFessurazione(int condSL)
        {
            if (iOpt_AmbFess == 0)  //AMBIENTE NON AGGRESSIVO
            {
                if (condSL == slLC.CaratteristicaRara)
                {
                    if (iOpt_ArmFess == 0) return 0.4;    //poco sensibile
                    if (iOpt_ArmFess == 1) return 0.3;    //sensibile
                }
                else if (condSL == slLC.QuasiPermanente)
                {
                    if (iOpt_ArmFess == 0) return 0.3;       //poco sensibile
                    if (iOpt_ArmFess == 1) return 0.2;    //sensibile
                }
            }
            else if (iOpt_AmbFess == 1) //AMBIENTE AGGRESSIVO
            {
                if (condSL == slLC.CaratteristicaRara)
                {
                    if (iOpt_ArmFess == 0) return 0.3;   //poco sensibile
                    if (iOpt_ArmFess == 1) return 0.2;   //sensibile
                }
                else if (condSL == slLC.QuasiPermanente)
                {
                    if (iOpt_ArmFess == 0) return 0.2;   //poco sensibile
                    if (iOpt_ArmFess == 1) return 0.0;   //sensibile
                }

            }
            else if (iOpt_AmbFess == 2)
            {
                if (condSL == slLC.CaratteristicaRara)
                {
                    if (iOpt_ArmFess == 0) return 0.2;   //poco sensibile
                    if (iOpt_ArmFess == 1) return 0;   //sensibile
                }
                else if (condSL == slLC.QuasiPermanente)
                {
                    if (iOpt_ArmFess == 0) return 0.2;   //poco sensibile
                    if (iOpt_ArmFess == 1) return 0;   //sensibile
                }

            }
            return -1.0;
        }

        /// <summary>
        /// Empties all three bar slots of every span and every support, so the predimensioning that
        /// follows starts from no reinforcement.
        /// </summary>
        public void CancellaArmature()
        {
            for (int t = 1; t <= tratti.Count; t++)
            {
                Tratto conc = tratti[t - 1];
                for (int i = 1; i <= 3; i++)
                    conc.setferro(i, 0, 0, 0, 0);
            }
            for (int s = 1; s <= appoggi.Count; s++)
            {
                Appoggio app = appoggi[s - 1];
                for (int i = 1; i <= 3; i++)
                    app.setferro(i, 0, 0, 0.0, 0.0);
            }

        }

        /// <summary>
        /// Sets band length and width to zero on both sides of every support, so getSezCA falls
        /// back to rib or support sections.
        /// </summary>
        public void CancellaFasce()
        {
            for(int s = 1; s <= appoggi.Count; s++)
            {
                Appoggio app = appoggi[s - 1];
                app.fasciaSx[0] = app.fasciaSx[1] = 0;
                app.fasciaDx[0] = app.fasciaDx[1] = 0;
            }
        }

        /// <summary>
        /// Returns the bottom steel area in square metres that makes the T-section of the current
        /// tratto carry M. It reads the shared tratto field, so the caller must set it first.
        /// Flange width is the rib spacing It, web width Lt, and effective depth H minus the bottom
        /// cover.
        /// </summary>
        private double GetAfminCampata(double M)
        {
            double Af1 = 0;
            double xu, Ixe;
            double As1 = 0;
            double MR_Af1 = 0;
            double MR_As1 = 0;
            double bw;          //Piccola anima
            double h;           //Altezza utile travetto
            double b;           //Larghezza totale ala

            AddLog("->GetAfminCampata(" + M.ToString("0.####") + ")");

            bw = tratto.Lt;              //Piccola anima                        
            h = tratto.H - FCinf;        //Altezza utile travetto               
            b = tratto.It;               //Larghezza totale ala	               
            if (Metodo == metodoVerifica.ammissibili)
            {
                int sec = 0;
                // Allowable-stress branch: the area grows by 1e-6 m² (0.01 cm²) per pass until
                // both the steel-limited and the concrete-limited resisting moments reach |M|.
                while (Math.Abs(MR_Af1) < Math.Abs(M) || Math.Abs(MR_As1) < Math.Abs(M))
                {
                    Af1 = Af1 + 0.000001;
                    // Neutral-axis depth from equal first moments of the flange and of the steel
                    // scaled by Fn; As1 stays 0 here, so the top-steel terms vanish.
                    xu = (b * Math.Pow(tratto.Hs, 2) / 2 + Fn * (Af1 * h + As1 * FCsup)) / (b * tratto.Hs + Fn * (Af1 + As1));
                    // Second moment of the section about the neutral axis: full-width block to xu,
                    // minus the part of the flange width outside the web below the slab depth,
                    // plus the scaled steel.
                    Ixe = b * Math.Pow(xu, 3) / 3 - (b - bw) * Math.Pow(xu - tratto.Hs, 3) / 3 + Fn * Af1 * Math.Pow(h - xu, 2) + Fn * As1 * Math.Pow(xu - FCsup, 2);
                    // Moment at which steel reaches SigmaF (stress = Fn·M·(h-xu)/Ixe), followed by
                    // the one at which concrete reaches SigmaC at the top fibre.
                    MR_Af1 = Ixe * SigmaF / (Fn * (h - xu));
                    MR_As1 = SigmaC * Ixe / xu;
                    sec++;
                    // The pass counter only triggers SetError after 100000 passes, i.e. about 10
                    // cm² of added area.
                    if (sec > 100000) SetError("Sezione insufficiente. Modificare la geometria");
                }
            }
            else
            {
                // Limit-state branch: section dimensions are passed in centimetres, and sec1.Aft
                // is in cm², starting at 0.5 and rising by 0.1 per pass.
                sezTCA sec1 = new sezTCA("T1", b*100, tratto.H*100, tratto.Hs*100, tratto.Lt*100);
                sec1.Aft = 0.5;
                sec1.Afc = 0;
                // Covers are static on sezStructCA and shared by every section, so they are set
                // here before the first SLU call reads them.
                sezStructCA.copriferro = FCinf * 100;
                sezStructCA.copriferro2 = FCsup * 100;
                // M is scaled by 100·1000 on the way in, and Mu is divided by the same factors on
                // the way out, so MR_Af1 is compared with M on one scale.
                sec1.SLU(0.0, 0.0, Math.Abs( M * 100.0 * 1000.0));
                xu = sec1.xcl[0]/ 100;
                MR_Af1 = sec1.Mu[0] / 100 / 1000.0;
                while (Math.Abs(MR_Af1) < Math.Abs(M))
                {
                    sec1.Aft += 0.1;
                    sec1.SLU(0.0, 0.0, Math.Abs( M * 100.0 * 1000.0));
                    xu = sec1.xcl[0]/ 100;
                    MR_Af1 = sec1.Mu[0] / 100 / 1000.0;
                }
                // cm² to m²: an Aft of 2.3 returns 0.00023.
                Af1 = sec1.Aft / 10000;
            }
            AddLog("<-GetAfminCampata()=" + (Af1 * 10000).ToString("0.##") + " cmq/m di solaio");
            return Af1;
             
        }

        /// <summary>
        /// Top steel over a support, sized as a full-width rectangular section of the current
        /// tratto; in m², grown by 0.1 cm² per pass from 0.5 cm².
        /// </summary>
        private double GetAfminAppoggio(double M)
        {
            double xu;
            double As1 = 0;
            double MR_As1 = 0;
            double b;           //Larghezza totale ala

            AddLog("->GetAfminAppoggio(" + M.ToString("0.####") + ")");

            b = tratto.It;               //Larghezza totale ala	               

            // The allowable-stress method is not handled for supports and reports an internal
            // error, returning 0 area.
            if (Metodo == metodoVerifica.ammissibili)
            {
                SetError(Solaio.Err.Internal);
            }
            else
            {
                // The SLU call receives 10.0 as its last argument for every pass, not the moment
                // M; only the resulting Mu is compared with M.
                sezRettCA sec1 = new sezRettCA("R", b*100, tratto.H * 100);
                sec1.Aft = 0.5;
                sec1.Afc = 0;
                sezStructCA.copriferro = FCinf * 100;
                sezStructCA.copriferro2 = FCsup * 100;
                sec1.SLU(0.0, 0.0, 10.0);
                xu = sec1.xcl[0]/ 100;
                MR_As1 = sec1.Mu[0]/ 100/1000.0;
                while (Math.Abs(MR_As1) < Math.Abs(M))
                {
                    sec1.Aft += 0.1;
                    sec1.SLU(0.0, 0.0, 10.0);
                    xu = sec1.xcl[0]/ 100;
                    MR_As1 = sec1.Mu[0]/ 100/1000.0;
                }
                As1 = sec1.Aft / 10000;
            }
            
            AddLog("<-GetAfminAppoggio()=" + (As1 * 10000).ToString("0.##") + " cmq/m di solaio");
            return As1;
        }

        /// <summary>
        /// Smallest even bar diameter from 8 to 26 mm whose area pi·d²/4, converted to square
        /// metres, reaches Afmin. For example, 1.5e-4 m² gives 14, since a 12 mm bar gives only
        /// 1.131e-4. Needs above the 26 mm area still return 26.
        /// </summary>
        private double GetFerroMin(double Afmin)
        {
            for (double d = 8; d <= 26; d += 2)
            {
                double Ferro = Math.PI * Math.Pow(d / 1000.0, 2) / 4;
                if (Ferro >= Afmin) return d;
            }
            return 26;
        }
        /// <summary>
        /// Picks the first row of cfgFe whose area, in cm², covers Afmin. Because the table's last
        /// column never decreases, that is the smallest listed arrangement. For example, 2.0 cm²
        /// stops at {1,16,0,0,2.011}, giving one 16 mm bar and n2=0. Returns false, and uses the
        /// last row, when nothing is large enough.
        /// </summary>
        private bool GetFerriMin(double Afmin, ref int n1, ref double d1, ref int n2, ref double d2)
        {
            bool b1 = false;
            double AfminCmq = Afmin * 10000.0;

            AddLog("->GetFerriMin(" + AfminCmq.ToString("0.##") + ")");

            // The first row is checked on its own, but the loop below starts from the same row and
            // would find it too.
            if (AfminCmq <= cfgFe[0, 4])
            {
                n1 = (int)cfgFe[0, 0];
                d1 = (int)cfgFe[0, 1];
                n2 = (int)cfgFe[0, 2];
                d2 = (int)cfgFe[0, 3];
                b1 = true;
            }
            else
            {
                for (int i = 1; i <= cfgFe.GetLength(0); i++)
                {
                    if (cfgFe[i - 1, 4] >= AfminCmq)
                    {
                        n1 = (int)cfgFe[i - 1, 0];
                        d1 = (int)cfgFe[i - 1, 1];
                        n2 = (int)cfgFe[i - 1, 2];
                        d2 = (int)cfgFe[i - 1, 3];
                        b1 = true;
                        break;
                    }
                }
            }
            if (!b1)
            {
                n1 = (int)cfgFe[cfgFe.GetLength(0) - 1, 0];
                d1 = (int)cfgFe[cfgFe.GetLength(0) - 1, 1];
                n2 = (int)cfgFe[cfgFe.GetLength(0) - 1, 2];
                d2 = (int)cfgFe[cfgFe.GetLength(0) - 1, 3];
                AddLog("Richiesta di armatura eccessiva");
            }
            if (n2 > 0) AddLog("<-GetFerriMin()=" + n1.ToString() + "f" + d1.ToString() + "+" + n2.ToString() + "f" + d2.ToString());
            else AddLog("<-GetFerriMin()=" + n1.ToString() + "f" + d1.ToString());
            return b1;
        }

        /// <summary>
        /// The sign of L selects the side: L ≥ 0 stores (L, b) as the right band, and a negative L
        /// stores (|L|, b) as the left band. An out-of-range support number is ignored.
        /// </summary>
        public void setFasciaAppoggio(int app, double L, double b)
        {
            if (app < 1 || app > appoggi.Count) return;
                 
            if (L >= 0 )
            {
                appoggi[app - 1].fasciaDx[0] = L;
                appoggi[app - 1].fasciaDx[1] = b;
            }
            else if (L < 0)
            {
                appoggi[app - 1].fasciaSx[0] = Math.Abs(L);
                appoggi[app - 1].fasciaSx[1] = b;
            }
        }


        /// <summary>
        /// Must run before any sizing or checking: it reads Cls and Acciaio, so both must be
        /// assigned or this throws. It also writes shared static fields of sezStructCA and lays out
        /// the xo abscissae.
        /// </summary>
        public override void init()
        {
            double l;
            AddLog("->init()");
            warnings.Clear();
            bIsCalc = false;
            //init cls e acciaio
            FCsup = csup / 100;
            // csup and cinf are centimetres; the sections later receive FCinf·100, so both forms
            // describe the same cover.
            FCinf = cinf / 100;
            AddLog("Assegna materiale cls");
                   
            matRck = Cls.Nome;
            Gcls = Cls.get("gamma", 2.5); 
            SigmaC = Cls.get("sigma_amm_c", 85);
            Tauco = Cls.get("tau_c0", 10);
            Tauc1 = Cls.get("tau_c1", 5.33);
            Fn = Cls.get("c_n", 15);
            fck_Rck = Cls.get("fck", 24.9);
            fctm = Cls.get("fctm", 2.26);

            AddLog("Assegna materiale acciaio");
            matFeB = Acciaio.Nome;
            SigmaF = Acciaio.get("sigma_amm_f", 2200);

            AddLog("Imposta parametri per il modulo verifiche");
            // These static assignments affect every sezStructCA created afterwards, including
            // those built by other floors in the same process.
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            sezStructCA.copriferro = cinf;
            sezStructCA.copriferro2 = csup;
            sezStructCA.interferro = interf;
            sezStructCA.fctm = fctm;
            sezStructCA.fck = fck_Rck;
            sezStructCA.fcd = Cls.get("fcd", 0); 
            sezStructCA.fyk = Acciaio.get("fyk", 0); 
            sezStructCA.fyd = Acciaio.get("fyd", 0);

            // Span start abscissae are cumulative lengths: spans of 1.5, 4 and 5 m start at 0, 1.5
            // and 5.5.
            l = 0;
            for (int i = 1; i <= tratti.Count; i++)
            {
                tratti[i - 1].xo = l;
                l = l + tratti[i - 1].L;
            }
            // Supports start after a left cantilever. With the spans above and bSbalzoSx, supports
            // sit at 1.5, 5.5 and 10.5. The loop stops at the last support before reading
            // tratti[i], which otherwise needs one span beyond each support.
            l = 0;
            if (bSbalzoSx) l += tratti[0].L;
            for (int i = 1; i <= appoggi.Count; i++)
            {
                appoggi[i - 1].xo = l;
                if (i == appoggi.Count) break;
                if (bSbalzoSx) l += tratti[i ].L;
                else l += tratti[i - 1].L;
            }
            AddLog("<-init()");
        }

        public override void check()
        {
            base.check();
        }
        public override void Verifica()
        {
            base.Verifica();
        }


        /// <summary>
        /// Order matters: init and check prepare the model, old bands are cleared so getSezCA
        /// starts from rib sections, and the structure is set up for SLU_GeoGlb_Destabiliz before
        /// the band search asks for SLU checks.
        /// </summary>
        public void PredimensionaFasce()
        {
            AddLog("->PredimensionaFasce()");

            init();
            check();
            CancellaFasce();
            combinazioneSL = slLC.SLU_GeoGlb_Destabiliz;
            DefinisciStrutturaSL();
            CalcolaFasciaPiena();
            
            AddLog("<-PredimensionaFasce()");
        }
        /// <summary>
        /// Bars are cleared before init so sections start empty. Every load condition is computed
        /// before the span pass, and the span pass runs before the support pass, which reuses the
        /// tratto field it leaves set.
        /// </summary>
        public void PredimensionamentoArmature()
        {
            AddLog("->PredimensionamentoArmature()");

            CancellaArmature();
            init();
            check();
            combinazioneSL = slLC.SLU_GeoGlb_Destabiliz;
            DefinisciStrutturaSL();

            for (int cond = 1; cond <= getMaxCondizione(); cond++)  CalcolaCondizione(cond);

            DimensionaArmatureCampate();
            DimensionaArmatureAppoggi();

            AddLog("<-PredimensionamentoArmature()");
        }

        /// <summary>
        /// For each side of each support, walks from the support face toward midspan in 0.1 m
        /// steps. Each step gets an SLU check and stops at the first point where shear T is within
        /// Vrd. Before that point, the section's minimum width is widened by 2 until it passes, and
        /// the largest width becomes the band width.
        /// </summary>
        public void CalcolaFasciaPiena()
        {
            double l, b;
            verStructCA ver1;
            sezStructCA sez;
         
            AddLog("->CalcolaFasce()");
            for (int app = 1; app <= appoggi.Count; app++)
            {
                appoggio = appoggi[app - 1];
                int tSx = getTrattoSxApp(app);
                int tDx = getTrattoDxApp(app);
                AddLog("APPOGGIO: " + app.ToString() + " tSx,tDx:" + tSx.ToString() + "," + tDx.ToString());

                if(tSx > 0)
                {
                    // The midspan rib section supplies the starting width, so a band is recorded
                    // only when some step needed more than the plain rib.
                    sez = getSezCA(tSx,tratti[tSx-1].L/2);
                    b = sez.GetBmin(); 
                    // Start 1 cm inside the left span, past half the support width; the band
                    // length stored is L - l, passed as negative to mark the left side.
                    l = tratti[tSx-1].L - appoggi[app-1].B/2 - 0.01;
                    for (;l > tratti[tSx-1].L/2;l-=0.1)
                    {
                        ver1 = getVerificaSLU(tSx,l);
                        if(ver1.getT(uSdM.kNm) <= ver1.getVrd(uSdM.kNm))
                        {
                            break;
                        }
                        // Widening runs on the section held by ver1, so getT and getVrd are
                        // reevaluated on the same verification object after each 2-unit increase.
                        while(ver1.getT(uSdM.kNm) > ver1.getVrd(uSdM.kNm))
                            ((sezStructCA)ver1.sez).SetBmin( ((sezStructCA)ver1.sez).GetBmin() + 2 );
                        if (((sezStructCA)ver1.sez).GetBmin() > b) b = ((sezStructCA)ver1.sez).GetBmin();
                    }
                    if(l < tratti[tSx-1].L - appoggi[app-1].B/2 && b > sez.GetBmin()) 
                        setFasciaAppoggio(app,-(tratti[tSx-1].L - l) , b);
                }
                if(tDx > 0)
                {
                    sez = getSezCA(tDx,tratti[tDx-1].L/2);
                    b = sez.GetBmin();
                    // The right-span walk starts 1 cm past half the support width and stores the
                    // positive length l as the right band.
                    l = appoggi[app-1].B/2 + 0.01;
                    for (; l < tratti[tDx-1].L/2;l+=0.1)
                    {
                        ver1 = getVerificaSLU(tDx,l);
                        if(ver1.getT(uSdM.kNm) <= ver1.getVrd(uSdM.kNm))
                        {
                            break;
                        }
                        while(ver1.getT(uSdM.kNm) > ver1.getVrd(uSdM.kNm))
                            ((sezStructCA)ver1.sez).SetBmin( ((sezStructCA)ver1.sez).GetBmin() + 2 );
                        if (((sezStructCA)ver1.sez).GetBmin() > b) b = ((sezStructCA)ver1.sez).GetBmin();
                    }
                    if( l > appoggi[app - 1].B / 2 && b > sez.GetBmin() )
                        setFasciaAppoggio(app,l , b);
                }
            }
            AddLog("<-CalcolaFasce()");
        }
        /// <summary>
        /// Places bottom bars in each non-cantilever span from the largest bottom moment at zmax.
        /// It finds the needed area, picks an arrangement from cfgFe, then finds where the moment
        /// falls below what each bar alone resists, so a second bar can be cut short.
        /// </summary>
        public void DimensionaArmatureCampate()
        {
            int n1 = 0;
            int n2 = 0;
            double d1 = 0;
            double d2 = 0;
            double Af1sd, Af2sd;
            double Af1Mr1, Af2Mr1, Af2Mr2;
            double z1minsd, z2min;
            double z2minsd, z3min;
            double Afmin;

            AddLog("->DimensionaArmatureCampate()");
            for (int t = 1; t <= tratti.Count; t++)
            {
                // Cantilever spans get no bottom bars here.
                if (t == 1 && bSbalzoSx) continue;
                if (t == tratti.Count && bSbalzoDx) continue;

                tratto = tratti[t - 1];
                AddLog("tratto: " + t.ToString());
                //Calcolo zona di momento massima
                double zmax = getZmaxTratto(t);
                // Dividing by fOutMomenti brings the envelope back to the scale GetAfminCampata
                // and the SLU results use.
                double Mmax = getInvInfM(t,zmax,tCombinazione.ultima) / fOutMomenti; 
                AddLog("zmax: " + zmax.ToString("0.##") + " Mmax: " + Mmax.ToString("0.##"));

                //Calcolo area min armature
                Afmin = GetAfminCampata(Mmax);
                AddLog("Afmin: " + (Afmin * 10000.0).ToString("0.##") + " cmq");
                
                
                //Calcolo area min armature da disporre   
                if (Afmin <= cAfmin)
                {
                    // Needs of at most cAfmin get a single 8 mm bar over the whole span in slot 1.
                    tratto.setferro(1, 1, 8, 0.0, tratto.L);
                }
                else
                {
                    GetFerriMin(Afmin, ref n1, ref d1, ref n2, ref d2);
                    AddLog("ferri necessari: " + n1.ToString() + "d" + d1.ToString() + "+" + n2.ToString() + "d" + d2.ToString());

                    // For an arrangement with one diameter, Af2sd equals Af1sd when there are two
                    // bars; a single bar leaves Af2sd at 0, so Mr2 stays 0 below.
                    if (n2 == 0)
                    {
                        Af1sd = ferroCA.getAf(1, d1 / 1000);
                        if (n1 == 1) Af2sd = 0;
                        else Af2sd = Af1sd;
                    }
                    else
                    {
                        Af1sd = ferroCA.getAf(1, d1 / 1000);
                        Af2sd = ferroCA.getAf(1, d2 / 1000);
                    }
                    AddLog("Aree necessarie: " + (Af1sd * 10000.0).ToString("0.##") + "+" + (Af2sd * 10000.0).ToString("0.##") + " cmq");
                                      
                    Af1Mr1 = 0;
                    Af2Mr1 = 0;
                    Af2Mr2 = 0;
                    sezStructCA sec;
                    sec = getSezCA(t,zmax);
                    AddLog("Sezione a zmax: " + sec.ToString());
                    // Aft is set in cm² before each SLU call: first both bars, then bar 1 alone,
                    // then bar 2 alone, giving Af2Mr1, Af1Mr1 and Af2Mr2 in the moment scale.
                    sec.Aft = (Af1sd + Af2sd) * 10000;
                    sec.SLU(0.0, 0.0, 1.0);
                    Af2Mr1 = sec.Mu[0] / 100 / 1000.0;
                    AddLog("Area Af1+Af2: " + sec.Aft.ToString("0.##") + " cmq -> Mr:" + (Af2Mr1*fOutMomenti).ToString("0.##") + " kNm");
                    sec.Aft = Af1sd * 10000;
                    sec.SLU(0.0, 0.0, 1.0);
                    Af1Mr1 = sec.Mu[0] / 100.0 / 1000.0;
                    AddLog("Area Af1: " + sec.Aft.ToString("0.##") + " cmq -> Mr1:" + (Af1Mr1*fOutMomenti).ToString("0.##") + " kNm");
                    sec.Aft = Af2sd * 10000;
                    if (sec.Aft > 0)
                    {
                        sec.SLU(0.0, 0.0, 1.0);
                        Af2Mr2 = sec.Mu[0] / 100 / 1000;
                        AddLog("Area Af2: " + sec.Aft.ToString("0.##") + " cmq -> Mr2:" + (Af2Mr2*fOutMomenti).ToString("0.##") + " kNm");
                    }
                    z2min = 0;
                    z2minsd = 0;
                    z1minsd = 0;
                    z3min = 0;
                    // Four 0.1 m scans from zmax: left and right to where the moment drops to Mr1
                    // (z3min, z1minsd), and left and right to where it drops to Mr2 (z2min,
                    // z2minsd). A scan that never meets its bound leaves the value at 0.
                    for (double z = zmax; z > 0; z -= 0.1)
                        if (getInvInfM(t, z, tCombinazione.ultima)/fOutMomenti <= Af1Mr1) { z3min = z; break; }
                    for (double z = zmax; z > 0; z -= 0.1)
                        if (getInvInfM(t,z,tCombinazione.ultima)/fOutMomenti <= Af2Mr2) { z2min = z; break; }
                    for (double z = zmax; z < tratti[t - 1].L; z += 0.1)
                        if (getInvInfM(t, z, tCombinazione.ultima)/fOutMomenti <= Af1Mr1) { z1minsd = z; break; }
                    for (double z = zmax; z < tratti[t - 1].L; z += 0.1)
                        if (getInvInfM(t, z, tCombinazione.ultima)/fOutMomenti <= Af2Mr2) { z2minsd = z; break; }
                    AddLog("[zMr1sx,zMr2sx,zMr1dx,zMr2dx]: " + z3min.ToString("0.##") + "," + z2min.ToString("0.##") + "," + z1minsd.ToString("0.##") + "," + z2minsd.ToString("0.##"));

                    // Placement rule: slot 1 always runs the full span, and in the mixed case it
                    // always gets the larger diameter. Slot 2 is the cut bar, spanning whichever
                    // Mr interval is shorter by the comparison below.
                    if (n2 == 0)
                    {
                        if (n1 == 1)     // 1 UN SOLO FERRO per tutta la luce della campata
                        {
                            tratto.setferro(1, n1, (int)d1, 0.0, tratto.L);
                            AddLog("un solo ferro per tutta L: 1f" + d1.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                        }
                        else if (n1 == 2)  // 2 FERRI come al punto precedente
                        {
                            tratto.setferro(2, 1, (int)d1, z2min, z2minsd);
                            AddLog( "2°ferro: 1f" + d2.ToString() + " [" + z2min.ToString("0.##") + "," + (tratto.L - z2minsd).ToString("0.##") + "]");
                            tratto.setferro(1, 1, (int)d1, 0.0, tratto.L);
                            AddLog("1°ferro per tutta L: 1f" + d1.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                        }
                    }     //if (n2 == 0)  
                    else
                    {
                        // FERRI MISTI. 
                        if (Math.Abs(z3min - z1minsd) > Math.Abs(z2min - z2minsd)) // 2 FERRI
                        {
                            // Both branches of this test put the larger diameter full length,
                            // because slot 1 gets d2 when d2 > d1 and d1 otherwise.
                            if (d2 > d1)
                            {
                                tratto.setferro(2, 1, (int)d1, z2min, z2minsd);
                                AddLog( "2°ferro: 1f" + d2.ToString() + " [" + z2min.ToString("0.##") + "," + (tratto.L - z2minsd).ToString("0.##") + "]");
                                tratto.setferro(1, 1, (int)d2, 0.0, tratto.L);
                                AddLog("1°ferro per tutta L: 1f" + d1.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                            }
                            else
                            {
                                tratto.setferro(2, 1, (int)d2, z2min, z2minsd);
                                AddLog( "2°ferro: 1f" + d2.ToString() + " [" + z2min.ToString("0.##") + "," + (tratto.L - z2minsd).ToString("0.##") + "]");
                                tratto.setferro(1, 1, (int)d1, 0.0, tratto.L);
                                AddLog("1°ferro per tutta L: 1f" + d1.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                            }
                        }
                        else
                        {
                            if (d2 > d1)
                            {
                                tratto.setferro(2, 1, (int)d1, z3min, z1minsd);
                                AddLog( "2°ferro: 1f" + d1.ToString() + " [" + z3min.ToString("0.##") + "," + (tratto.L - z1minsd).ToString("0.##") + "]");
                                tratto.setferro(1, 1, (int)d2, 0.0, tratto.L);
                                AddLog("1°ferro per tutta L: 1f" + d2.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                            }
                            else
                            {
                                tratto.setferro(2, 1, (int)d2, z3min, z1minsd);
                                AddLog( "2°ferro: 1f" + d1.ToString() + " [" + z3min.ToString("0.##") + "," + (tratto.L - z1minsd).ToString("0.##") + "]");
                                tratto.setferro(1, 1, (int)d1, 0.0, tratto.L);
                                AddLog("1°ferro per tutta L: 1f" + d2.ToString() + " [0," + tratto.L.ToString("0.##") + "]");
                            }
                        }
                    }
                }
            }
            AddLog("<-DimensionaArmatureCampate()");
        }
        /// <summary>
        /// Sizes top bars for each support in local coordinates with the support at xo = 0.
        /// Negative offsets run into the left span, and positive ones into the right span.
        /// </summary>
        public void DimensionaArmatureAppoggi()
        {
            double x1, x2;
            double MoMax,Mb,Ms;
            double M;
            double x3, x4;
            double Afminsd, AfminsdFe;
            double Afmin, Afminx, AfMin_sup, AfminFe;
            sezStructCA s1 = null, s2 = null,s3 = null,s4=null, s5=null;  
            
            AddLog("->DimensionaArmatureAppoggi()");
            for( int app =1; app <= appoggi.Count; app++)
            {
                appoggio = appoggi[app-1];
                // The support sits at local abscissa 0; bar extents are stored as offsets from it.
                double xo = 0;
                int tSx = getTrattoSxApp(app);
                int tDx = getTrattoDxApp(app);
                AddLog("APPOGGIO: " + app.ToString() + " xo=" + xo.ToString("0.##") + " tSx,tDx:" + tSx.ToString() + "," + tDx.ToString());

                if( tSx > 0 )
                {
                    // x1 is searched back over half the left span, or the whole span at a first
                    // support that closes a left cantilever. It stops at the first 0.01 m step
                    // where the translated top moment becomes non-negative.
                    double xm1 = -tratti[tSx-1].L / 2;
                    if (app == 1 && bSbalzoSx) xm1 = -tratti[tSx - 1].L;
                    x1 = 0;
                    for (; x1 >= xm1; x1-=0.01)
                    {
                        if(getInvSupMtrasl(tSx,tratti[tSx-1].L + x1,tCombinazione.ultima)>= 0)
                        {
                            break;
                        }
                    }
                }
                else x1 = xo;

                // Same search forward into the right span, up to its midpoint, for x3.
                if(tDx > 0)
                {   
                    x3 = 0;
                    for (; x3 <= tratti[tDx-1].L/2; x3 += 0.01)
                    {
                        if(getInvSupMtrasl(tDx,x3,tCombinazione.ultima)>= 0)
                        {
                            break;
                        }
                    }
                }
                else x3 = xo;

                AddLog("tratto [x1,x4]= " + x1.ToString("0.##") + "," + x3.ToString("0.##"));

                // MoMax is a trapezoidal sum of the top moment between x1 and x3 and is only
                // logged; the trapezoid width is 0.1 while the loop advances by passo.
                MoMax=0;
                if(tSx > 0)
                {
                    for (double x1b = x1; x1b < xo; x1b+=passo)
                        MoMax = MoMax + (getInvSupMtrasl(tSx,tratti[tSx-1].L + x1b,tCombinazione.ultima)/fOutMomenti +  getInvSupMtrasl(tSx,tratti[tSx-1].L + x1b + 0.1,tCombinazione.ultima)/fOutMomenti )*0.1/2; 
                }
                if(tDx > 0)
                {
                    for (double x3b = xo; x3b < x3; x3b+= passo)
                        MoMax = MoMax + (getInvSupMtrasl(tDx,x3b,tCombinazione.ultima)/fOutMomenti +  getInvSupMtrasl(tDx,x3b+0.1,tCombinazione.ultima)/fOutMomenti )*0.1/2; 
                }

                AddLog("AreaM= " + (MoMax*fOutMomenti).ToString("0.##"));
               // The moment at the support face comes from the left span's end when one exists,
               // otherwise from the right span's start.
               if (tSx > 0)
                   M = getInvSupMtrasl(tSx, tratti[tSx - 1].L, tCombinazione.ultima)/fOutMomenti;
               else
                   M = getInvSupMtrasl(tDx, 0, tCombinazione.ultima) /fOutMomenti;

                AddLog("Mo= " + (M*fOutMomenti).ToString("0.##"));
                // A support with no span on either side throws here, before any bar is placed.
                if (tSx > 0)
                    s1 = getSezCA(tSx,tratti[tSx-1].L);
                else if (tDx > 0)
                    s1 = getSezCA(tDx, 0);
                else
                    throw new Exception("Errore interno: dimensiona armature appoggi(sezione non trovata)");
                // M is scaled by 1000·100 for getFlsAfmin, and the cm² result is divided by 10000
                // to get m².
                Afminsd = s1.getFlsAfmin(Math.Abs(M*1000*100),50)/10000 ;
                
                // End supports get one bar. With no left span it runs from 0 to x3, or over the
                // first quarter of the right span when the need is at most cAfmin.
                if (tSx == 0)
                {
                    if (Afminsd <= cAfmin)
                    {
                        AfminsdFe = GetFerroMin(cAfminFe);
                        x1 = 0;
                        x3 = tratti[tDx - 1].L / 4;
                        appoggio.setferro(1, 1, (int)AfminsdFe, x1 - xo, x3 - xo);
                    }
                    else
                    {
                        AfminsdFe = GetFerroMin(Afminsd);
                        appoggio.setferro(1, 1, (int)AfminsdFe, x1 - xo, x3 - xo);
                    }
                }
                else if (tDx == 0)
                {
                    if (Afminsd <= cAfmin)
                    {
                        AfminsdFe = GetFerroMin(cAfminFe);
                        // Uses the shared tratto field, which this method does not assign; its
                        // length is the one left by the last span handled in
                        // DimensionaArmatureCampate.
                        x1 = xo - tratto.L / 4;
                        x3 = xo;
                        appoggio.setferro(1, 1, (int)AfminsdFe, x1 - xo, x3 - xo);
                    }
                    else
                    {
                        AfminsdFe = GetFerroMin(Afminsd);
                        appoggio.setferro(1, 1, (int)AfminsdFe, x1 - xo, x3 - xo); 
                    }
                }
                else
                {
                    // Interior supports get two bars: a long one sized for 60% of the support
                    // moment and a short one for 40%. x2 and x4 are where |M| first drops to Mb,
                    // scanning outward in 0.1 m steps.
                    Mb= M * 0.6;
                    Ms = M * 0.4;
                    x2 = 0;
                    for (; x2 >= x1; x2 -= 0.1)
                    {
                        if (Math.Abs( getInvSupMtrasl(tSx, tratti[tSx - 1].L + x2, tCombinazione.ultima) / fOutMomenti ) <= Math.Abs( Mb))
                        {
                            break;
                        }
                    }
                    
                    x4 = 0;
                    for (; x4 < x3; x4 += 0.1)
                    {
                        if (Math.Abs( getInvSupMtrasl(tDx, x4, tCombinazione.ultima) / fOutMomenti ) <= Math.Abs( Mb))
                        {
                            break;
                        }
                    }

                    AddLog("x1,x2,xo,x3,x4: " + x1.ToString("0.##") + "," + x2.ToString("0.##") + "," + xo.ToString("0.##") + "," + x4.ToString("0.##") + "," + x3.ToString("0.##"));
                    AddLog("Mo,Mbase(60%Mo),Mpunta(40%Mo)" + M.ToString("0.##") + "," + Mb.ToString("0.##") + "," + Ms.ToString("0.##"));
                    if (tSx == 0)
                        Afmin = s1.getFlsAfmin(Math.Abs(Mb*1000*100), 50)/10000;
                    else
                    {
                        // The long bar is sized at the ends of its run, x1 and x3, taking the
                        // larger of the two required areas.
                        s2 = getSezCA(tSx, tratti[tSx-1].L+x1); 
                        Afminx = s2.getFlsAfmin(Math.Abs(Mb*1000*100), 50)/10000;
                        s3 = getSezCA(tDx,x3);
                        AfMin_sup = s3.getFlsAfmin(Math.Abs(Mb*1000*100), 50)/10000 ;
                        Afmin = Math.Max(Afminx, AfMin_sup);
                    }
                    AfminFe = GetFerroMin(Afmin);
                    if (tSx == 0) x1 = 0;
                    // At the last support with a right cantilever, the long bar runs over the
                    // whole cantilever length.
                    if (app == appoggi.Count && bSbalzoDx) x3 = tratti[tDx - 1].L;
                    appoggio.setferro(1, 1, (int)AfminFe, x1 - xo, x3 - xo);
                    AddLog("ferro + lungo che copre Mbase: 1f"+AfminFe.ToString() +" [" + (x1 - xo).ToString("0.##") + "," + (x3 - xo).ToString("0.##") + "]");
                    if (app == appoggi.Count && bSbalzoDx) AddLog("ferro prolungato perchè appartiene allo sbalzo di destra");
                    if (tSx == 0) Afmin = s1.getFlsAfmin(Math.Abs(Ms*1000*100), 50)/10000;
                    else
                    {
                        // The short bar is sized for Ms at x2 and x4 and stored in slot 2 over
                        // [x2, x4].
                        s4 = getSezCA(tSx,tratti[tSx-1].L+x2); 
                        Afminx = s4.getFlsAfmin(Math.Abs(Ms*1000*100), 50)/10000 ;
                        s5 = getSezCA(tDx,x4);
                        AfMin_sup = s5.getFlsAfmin(Math.Abs(Ms*1000*100), 50)/10000 ;
                        Afmin = Math.Max(Afminx , AfMin_sup);
                    }
                    AfminFe = GetFerroMin(Afmin);
                    appoggio.setferro(2, 1, (int)AfminFe, x2 - xo, x4 - xo);
                    AddLog("ferro + corto che copre Mpunta: 1f" + AfminFe.ToString() + " [" + (x2 - xo).ToString("0.##") + "," + (x4 - xo).ToString("0.##") + "]");

                }
            }
           AddLog("<-DimensionaArmatureAppoggi()");
        }



        /// <summary>
        /// Picks the section type at abscissa x of span t, with dimensions converted to
        /// centimetres. Inside half the left support width it is a full-width rectangle. It is a
        /// rib with the band width inside a left or right band, and a rectangle inside half the
        /// right support width; otherwise it is a rib with web Lt.
        /// </summary>
        public sezStructCA getSezCA(int t, double x)
        {
            sezStructCA sec = null;
            //Restituisce la sezione corrispondente all'ascissa del solaio
            //per il calcolo delle Af sup ed inf e Momenti resistenti
            double bwapp1 = getLarghezzaAppoggioSx(t);
            double bwapp2 = getLarghezzaAppoggioDx(t);
            double[] s1 = getFasciaAppoggioSx(t);
            double[] s2 = getFasciaAppoggioDx(t);
    
            // Comparisons round to two decimals (centimetres). With L=4, a 0.30 support and a left
            // band (0.6, 0.2): x=0.1 gives a rectangle, x=0.4 gives a rib 20 cm wide, and x=3.9
            // gives a rectangle again.
            if (x < Math.Round(bwapp1 / 2,2)) // zona appoggio  
                sec = new sezRettCA("R", tratti[t - 1].It * 100, tratti[t - 1].H * 100);
            else if (s1[0]!=0 && x < Math.Round(s1[0],2)) //piena 
                sec = new sezTravettoCA("S", tratti[t - 1].It*100, tratti[t-1].H*100, tratti[t-1].Hs*100,s1[1]*100);
            else if (s2[0]!=0 && x >= Math.Round(tratti[t - 1].L - Math.Round(s2[0],2), 2))
                sec = new sezTravettoCA("S", tratti[t-1].It*100, tratti[t-1].H*100, tratti[t-1].Hs*100,s2[1]*100);
            else if (x > Math.Round(tratti[t - 1].L - bwapp2 / 2,2))
                sec = new sezRettCA("R", tratti[t-1].It*100, tratti[t-1].H*100);
            else
                sec = new sezTravettoCA("S", tratti[t - 1].It * 100, tratti[t - 1].H * 100, tratti[t - 1].Hs * 100, tratti[t - 1].Lt * 100);

            //assegna Afsup, Afinf e fck,fyk

            if(isSezSup(t,x))
            {
                // isSezSup decides which face is in tension: top bars from supports or bottom bars
                // from spans become Aft.
                sec.Aft = getAfSup(t, x);
                if (bOpt_AfCompr) sec.Afc = getAfInf(t, x);
                else sec.Afc = 0;
            }
            else
            {
                sec.Aft = getAfInf(t, x); 
                if (bOpt_AfCompr) sec.Afc = getAfSup(t, x);
                else sec.Afc = 0;
            }
           
            return sec;
        }

        /// <summary>
        /// Sums the area of every span bar, from any span, whose stored start and end bracket the
        /// absolute abscissa xo + x, then scales by fOutAree.
        /// </summary>
        public double getAfInf(int t, double x )
        {
            double Af1 = 0;
            Tratto tratto = tratti[t - 1];
            // x is local to span t and becomes absolute by adding the span start computed in init.
            double x_loc = tratto.xo + x;
            for (int i = 1; i <= tratti.Count; i++)
            {
                for(int j = 1;j <= 3 ; j++)
                {
                    Tratto t1 = tratti[i - 1];
                    if (t1.isFe(j) && t1.getFeXini(j) <= x_loc && t1.getFeXfin(j) >= x_loc)
                        Af1 += t1.getAf(j);
                }
            }
            return Af1 * fOutAree;
        }
        /// <summary>
        /// Counterpart of getAfInf for top bars, summing over every support's slots against the
        /// same absolute abscissa.
        /// </summary>
        public double getAfSup(int t, double x)
        {
            double Af2 = 0;
            Tratto tratto = tratti[t - 1];
            double x_loc = tratto.xo + x;
            for (int i = 1; i <= appoggi.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Appoggio a1 = appoggi[i - 1];
                    if (a1.isFe(j) && a1.getFeXini(j) <= x_loc && a1.getFeXfin(j) >= x_loc)
                        Af2 += a1.getAf(j);
                }
            }
            return Af2 * fOutAree;
        }
        /// <summary>
        /// Returns Σn·d² / Σn·d over the bottom bars crossing the point. For 2f12+1f16 that is
        /// (288+256)/(24+16) = 13.6. With no bar there, both sums are 0 and the division gives NaN.
        /// </summary>
        public double getDmFerroInf(int t, double x)  
        {
            double AfAv = 0;
            double AfMin = 0;
            Tratto tratto = tratti[t - 1];
            double x_loc = tratto.xo + x;
            for(int i = 1; i <= tratti.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    Tratto t1 = tratti[i - 1];
                    if (t1.isFe(j) && t1.getFeXini(j) <= x_loc && t1.getFeXfin(j) >= x_loc)
                    {
                        AfAv += t1.fe_qta[j - 1] * Math.Pow(t1.fe_d[j - 1], 2) ;
                        AfMin += t1.fe_qta[j - 1] * t1.fe_d[j - 1];
                    }
                }
            }
            double DmFeInf = AfAv / AfMin;
            return DmFeInf;
        }
        /// <summary>
        /// Top-bar version of getDmFerroInf, using the support slots; the same zero-bar case yields
        /// NaN.
        /// </summary>
        public double getDmFerroSup(int t, double x)
        {
            double AfAv = 0;
            double AfMin = 0;
            double DmFeSup = 0;
            Tratto tratto = tratti[t - 1];
            double x_loc = tratto.xo + x;
            for(int i = 1; i <= appoggi.Count; i++)
            {
                for(int j = 1; j <= 3; j++)
                {
                    Appoggio a1 = appoggi[i - 1];
                    if(a1.isFe(j) && a1.getFeXini(j) <= x_loc && a1.getFeXfin(j) >= x_loc)
                    {
                        AfAv += a1.fe_qta[j - 1] * Math.Pow(a1.fe_d[j-1], 2);
                        AfMin += a1.fe_qta[j - 1] * a1.fe_d[j -1];
                        
                    }
                }
            }
            DmFeSup = AfAv / AfMin;
            return DmFeSup;
        }

        /// <summary>
        /// Builds the section at x with bottom bars in tension, refreshes the static covers and
        /// fck, and returns the limit moment scaled by fOutMomenti.
        /// </summary>
        public override double getMrInf(int t, double x)
        {
            sezStructCA s = getSezCA(t ,x);
            s.Aft = getAfInf(t,x);
            if(bOpt_AfCompr) s.Afc =  getAfSup(t,x);
            sezStructCA.copriferro = FCinf * 100;
            sezStructCA.copriferro2 = FCsup * 100;
            sezStructCA.fck = fck_Rck;
            // The acting moment 1 and shear 0 are fixed, since only getMlim is read from the
            // result.
            verStructCA v = verStructCA.createVerSLU(s, uSdM.tm, 1, 0);
            return v.getMlim(uSdM.tm) * fOutMomenti;
        }
        public override double getMrSup(int t, double x)
        {
            sezStructCA s = getSezCA(t, x);
            s.Aft = getAfSup(t, x);
            if (bOpt_AfCompr) s.Afc = getAfInf(t, x);
            sezStructCA.copriferro = FCinf * 100; 
            sezStructCA.copriferro2 = FCsup * 100;
            sezStructCA.fck = fck_Rck;
            verStructCA v = verStructCA.createVerSLU(s, uSdM.tm, 1, 0);
            double Mr = v.getMlim(uSdM.tm)  * fOutMomenti;
            return Mr;
        }
        /// <summary>
        /// Shear resistance with top bars in tension; the verification uses moment 0 and shear 0,
        /// and only Vrd, scaled by fOutForze, is returned.
        /// </summary>
        public double getTrSup(int t, double x)
        {
            sezStructCA s = getSezCA(t, x);
            s.Aft = getAfSup(t, x);
            if (bOpt_AfCompr) s.Afc = getAfInf(t, x);
            sezStructCA.copriferro = FCinf * 100;
            sezStructCA.copriferro2 = FCsup * 100;
            sezStructCA.fck = fck_Rck;
            // getTrInf below repeats this with bottom bars in tension.
            verStructCA v = verStructCA.createVerSLU(s, uSdM.tm, 0, 0);
            return v.getVrd(uSdM.tm)  * fOutForze;
        }
        public double getTrInf(int t, double x)
        {
            sezStructCA s = getSezCA(t, x);
            s.Aft = getAfInf(t, x);
            if (bOpt_AfCompr) s.Afc = getAfSup(t, x);
            sezStructCA.copriferro = FCinf * 100;
            sezStructCA.copriferro2 = FCsup * 100;
            sezStructCA.fck = fck_Rck;
            verStructCA v = verStructCA.createVerSLU(s, uSdM.tm, 0, 0);
            return v.getVrd(uSdM.tm) * fOutForze;
        }

        /// <summary>
        /// Lists the abscissae of span t where SLU checks are made: the ends, the support
        /// half-widths, the band ends when bands exist, and zmax. For example, L=4 with 0.3
        /// supports and only a 0.6 left band gives {0, 0.15, 0.6, zmax, 3.85, 4}.
        /// </summary>
        public override double[] getProgVerificheSLU(int t)
        { 
            double xAppSx = Math.Round(getLarghezzaAppoggioSx(t) / 2,2); 
            double xAppDx = Math.Round(getLarghezzaAppoggioDx(t) / 2,2); 
            double[] faSx = getFasciaAppoggioSx(t); 
            double[] faDx = getFasciaAppoggioDx(t);
            double xBar = tratti[t-1].L;
            double zmax = getZmaxTratto(t);
            if (faSx[0] != 0 && faDx[0] != 0) return new double[] { 0, xAppSx, faSx[0], zmax, xBar - faDx[0], xBar - xAppDx, xBar };
            if (faSx[0] != 0 && faDx[0] == 0) return new double[] { 0, xAppSx, faSx[0], zmax, xBar - xAppDx, xBar };
            if (faSx[0] == 0 && faDx[0] != 0) return new double[] { 0, xAppSx, zmax, xBar - faDx[0], xBar - xAppDx, xBar };
            else return  new double[] { 0, xAppSx, zmax, xBar - xAppDx, xBar };     //sezioni nulle e sezione M max
                        
        }
        /// <summary>
        /// SLE checks use only the ends and zmax. A first span starts at 0.05 instead of 0, and a
        /// last span ends 0.05 before L; a single span does both.
        /// </summary>
        public override  double[] getProgVerificheSLE(int t)
        {
            double xAppSx = Math.Round(getLarghezzaAppoggioSx(t) / 2,2);
            double xAppDx = Math.Round(getLarghezzaAppoggioDx(t) / 2,2);
            double[] faSx = getFasciaAppoggioSx(t);
            double[] faDx = getFasciaAppoggioDx(t);
            double xBar = tratti[t-1].L; 
            double zmax = getZmaxTratto(t);
            double Mmin = 0.05;
            if (t == 1 && t == tratti.Count) return new double[] { Mmin, zmax, xBar-Mmin }; 
            else if (t == 1) return new double[] { Mmin, zmax, xBar }; 
            else if (t == tratti.Count ) return new double[] { 0, zmax, xBar-Mmin };
            else return new double[] { 0, zmax, xBar }; 
        }
        /// <summary>
        /// Af holds the translated top or bottom moment, chosen by isSezSup, and is passed as the
        /// acting moment. T1 is the larger absolute shear of the two envelopes at x.
        /// </summary>
        public verStructCA getVerificaSLU(int t, double x)
        {
            double Af = 0.0;
            if (isSezSup(t, x)) Af = getInvSupMtrasl(t, x, tCombinazione.ultima);
            else Af = getInvInfMtrasl(t, x, tCombinazione.ultima);
            sezStructCA sec = getSezCA(t, x);
            sezStructCA.copriferro = FCinf*100;
            sezStructCA.copriferro2 = FCsup*100;
            sezStructCA.fck = fck_Rck;
            double T1 = Math.Max(Math.Abs(getInvSupT(t,x,tCombinazione.ultima)),Math.Abs(getInvInfT(t,x,tCombinazione.ultima)));
            verStructCA ver = verStructCA.createVerSLU(sec, uSdM.kNm, Af, T1);
            return ver;
        }
        /// <summary>
        /// Returns three service checks on the same section at x, in order quasi-permanent,
        /// frequent and rare, each with the absolute moment from the face chosen by isSezSup and
        /// zero axial force.
        /// </summary>
        public verStructCA[] getVerificaSLE(int t, double x)
        {
            double M1 =0, M2=0, M3=0;
            if(isSezSup(t,x))
            {
                M1 = Math.Abs(getInvSupM(t, x, tCombinazione.qpermanente));
                M2 = Math.Abs(getInvSupM(t, x, tCombinazione.frequente));
                M3 = Math.Abs(getInvSupM(t, x, tCombinazione.rara));
            }
            else
            {
                M1 = Math.Abs(getInvInfM(t, x, tCombinazione.qpermanente));
                M2 = Math.Abs(getInvInfM(t, x, tCombinazione.frequente));
                M3 = Math.Abs(getInvInfM(t, x, tCombinazione.rara));
            }
            sezStructCA sec = getSezCA(t, x);
            sezStructCA.copriferro = FCinf*100;
            sezStructCA.copriferro2 = FCsup*100;
            sezStructCA.fck = fck_Rck;
            verStructCA[] ver = new verStructCA[3];
            ver[0] = verStructCA.createVerSLE(sec, uSdM.kNm , M1,0);
            ver[1] = verStructCA.createVerSLE(sec, uSdM.kNm, M2,0);            
            ver[2] = verStructCA.createVerSLE(sec, uSdM.kNm, M3,0);
            return ver;
        }

        public void updateArmature(string link, int qta, int diam, double xini, double xend)
        {
        }

        private void VerificaAutoportanza()
        {
        }

        /// <summary>
        /// Bar arrangements read by GetFerriMin as {count1, diameter1, count2, diameter2, area in
        /// cm²}. Rows are in non-decreasing order of area, so the first row that covers a need is
        /// the smallest one.
        /// </summary>
        public static double[,] cfgFe = new double[,]
        {
            { 1, 10, 0, 0, 0.785 },
            { 1, 12, 0, 0, 1.131 },
            { 1, 14, 0, 0, 1.539 },
            { 2, 10, 0, 0, 1.571 },
            { 1, 10, 1, 12, 1.916 },
            { 1, 16, 0, 0, 2.011 },
            { 2, 12, 0, 0, 2.262 },
            { 1, 10, 1, 14, 2.325 },
            { 1, 12, 1, 14, 2.67 },
            { 2, 14, 0, 0, 3.079 },
            { 1, 20, 0, 0, 3.142 },
            { 1, 12, 1, 16, 3.142 },
            { 1, 14, 1, 16, 3.55 },
            { 1, 22, 0, 0, 3.801 },
            { 2, 16, 0, 0, 4.021 },
            { 1, 14, 1, 18, 4.084 },
            { 1, 16, 1, 18, 4.555 },
            { 1, 14, 1, 20, 4.681 },
            { 2, 18, 0, 0, 5.089 },
            { 1, 16, 1, 20, 5.152 },
            { 1, 26, 0, 0, 5.309 },
            { 1, 18, 1, 20, 5.686 },
            { 2, 20, 0, 0, 6.283 },
            { 1, 18, 1, 22, 6.346 },
            { 1, 20, 1, 22, 6.943 },
            { 1, 18, 1, 24, 7.068 },
            { 2, 22, 0, 0, 7.602 },
            { 1, 20, 1, 24, 7.665 },
            { 1, 18, 1, 26, 7.854 },
            { 1, 22, 1, 24, 8.325 },
            { 1, 20, 1, 26, 8.451 },
            { 2, 24, 0, 0, 9.048 },
            { 1, 22, 1, 26, 9.11 },
            { 1, 24, 1, 26, 9.833 },
            { 2, 26, 0, 0, 10.618 }
        };

        /// <summary>
        /// Indexes 0 and 1 match the iOpt_ArmFess values that WlimFessurazione reads.
        /// </summary>
        public static string[] _ListofTipoArmatura = new string[] { "poco sensibile", "sensibile" };
    }
}
