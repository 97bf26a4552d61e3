/*
 * Sizes and checks a secondary sedimentation tank, keeping every value in the object's named
 * variables through getVarD/getVarS and setVar. recalc is the single entry point. "@default" pulls
 * k and Qn from the plant, sets fixed starting values, derives a square tank from Qn and Cis, then
 * runs "@calc". "@calc" turns the current tank sizes into areas, volume, load and detention time
 * and writes five pass/fail strings, and any other name just runs "@calc". Smin, tmin, Cis_eff and
 * the Verifica strings hold whatever the last "@calc" stored, so they lag behind edited inputs
 * until recalc runs again.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepSedimentazioneSecondaria : csiElementoDep
    {
        /// <summary>
        /// Does not call init, unlike the two indexed constructors below.
        /// </summary>
        public csiDepSedimentazioneSecondaria(csiComponent component) : base(component)
        {
        }
        public csiDepSedimentazioneSecondaria(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Runs init only when bInit is true; with false the base constructor alone sets the
        /// element up.
        /// </summary>
        public csiDepSedimentazioneSecondaria(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies after the base reset, so values from the component's object stored under this
            // element's type code override the base defaults.
            copyFrom(this.component.getObject(this.csiType()));
        }
        public override void init()
        {
            base.init();
        }

        #region Proprieta'...
        #endregion
        
        public override string objectName()
        {
            return "DepSedimentazioneSecondaria";
        }
        /// <summary>
        /// Type code that setDefault uses to find the object whose values are copied in; changing
        /// it changes where defaults come from.
        /// </summary>
        public override int csiType()
        {
            return 275;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Sedimentazione secondaria";
            return tooltip;
        }
        
        public override bool recalc(string name)
        {
            // "@default" overwrites k and Qn with the plant's values and replaces nVasche, Cis, r
            // and Ca, so earlier edits to these are lost.
            if (name.Equals("@default"))
            {
                k = this.getImpianto().k;
                Qn = this.getImpianto().Qn;
                nVasche = 2;
                Cis = 0.4;

                r = 1.25;
                Ca = 4;
                // When the plant has an oxidation stage, Ca is taken from the oxidation element at
                // index 1; if that lookup returns null, Ca stays at 4.
                if (this.getImpianto().Ossidazione)
                {
                    csiDepOssidazione Ossidazione = (csiDepOssidazione)this.component.getObject(csiCsiType.DEP_OSSIDAZIONE, 1);
                    if (Ossidazione != null)
                        Ca = Ossidazione.Ca;
                }
                // tmin is stored here and then stored again with the same value by "@calc".
                this.setVar("tmin", 0.8333333333333334);
                // Square tank from the target surface load: with Qn = 100, nVasche = 2 and Cis =
                // 0.4, Spmin = 100 / 0.8 = 125, VolTot = 50, each side is √125 ≈ 11.18 and Alt =
                // 50 / 125 = 0.4. With Qn = 0 both sides are 0 and Alt becomes NaN from 0 / 0.
                double Spmin = Qn / (nVasche * Cis);
                double VolTot = Qn / nVasche;
                Lung = Math.Sqrt(Spmin);
                Larg = Math.Sqrt(Spmin);
                Alt = VolTot / (Lung * Larg);
                
                // Runs the checks on the sizes just set, so the outputs and verification strings
                // match the new defaults.
                return this.recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Every division by nVasche below depends on this; a zero or negative count is
                // replaced by 2 and stored back.
                if (nVasche <= 0) nVasche = 2;
                double t_Div_min = 0.8333333333333334;
                double h = 2;
                double V_ric = 7.5;
                // Minimum area from the peak flow k·Qn with h = 2 per tank: k = 1, Qn = 100 and
                // nVasche = 2 give 100 / 4 = 25.
                double Sp_Div_min = k * Qn / (nVasche * h);
                double S_Calc = Lung * Larg;
                double V_int = Lung * Larg * Alt;
                // Continuing the tank from "@default" (S_Calc = 125, V_int = 50, r = 1.25, Ca =
                // 4): Cis_eff = 100 / 250 = 0.4, Ca_Eff = (125 + 100) · 4 / 250 = 3.6,
                // Ca_Eff_dry_weather = 0.4 and t_min_ric = 100 / 100 = 1.
                double Cis_eff = Qn / (nVasche * S_Calc);
                double Ca_Eff = (r * Qn + Qn) * Ca / (nVasche * S_Calc);
                double Ca_Eff_dry_weather = Qn / (nVasche * S_Calc);
                double t_min_ric = (nVasche * V_int) / Qn;
                double Cis_max_meteo = k * Qn / (nVasche * S_Calc * 3600);//faccio riferimento alla portata nera massima

                // With those numbers cond1 (3.6 ≤ 7.5), cond2 (0.4 ≤ 2) and cond4 (about 0.0001 ≤
                // 10 with k = 1) hold, while cond3 fails (1 < 2.5).
                bool cond1 = (Ca_Eff <= V_ric);
                bool cond2 = (Ca_Eff_dry_weather <= h);
                bool cond3 = (t_min_ric >= 2.5);
                bool cond4 = (Cis_max_meteo <= 10);
                // Only these five values and the verification strings are stored; Sup and Vol are
                // also recomputed by their own getters on each read.
                this.setVar("tmin", t_Div_min);
                this.setVar("Smin", Sp_Div_min);
                this.setVar("Sup", S_Calc);
                this.setVar("Vol", V_int);
                this.setVar("Cis_eff", Cis_eff);
                //Verifiche
                if (cond1)
                    this.setVar("Verifica1", "Verificato");
                else
                    this.setVar("Verifica1", "Non verificato");
                // Each check is stored as the text "Verificato" or "Non verificato", which the
                // read-only Verifica properties return unchanged.
                if (cond2)
                    this.setVar("Verifica2", "Verificato");
                else
                    this.setVar("Verifica2", "Non verificato");
                if (cond3)
                    this.setVar("Verifica3", "Verificato");
                else
                    this.setVar("Verifica3", "Non verificato");
                if (cond4)
                    this.setVar("Verifica4", "Verificato");
                else
                    this.setVar("Verifica4", "Non verificato");
                if (cond1)
                    this.setVar("Verifica5", "Verificato");
                else
                    this.setVar("Verifica5", "Non verificato");
            }
            else
            {
                // Any unrecognized name falls back to "@calc", so any label passed in triggers the
                // full check.
                return this.recalc("@calc");
            }
            return true;
        }

        #region Cis
        /// <summary>
        /// Carico idrico superficiale
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Carico idrico superficiale")]
        [Description("Carico idrico superficiale mc/mq x h")]
        public double Cis
        {
            // Target surface load used only by "@default" to size the tank; "@calc" measures the
            // actual load into Cis_eff instead.
            get { return this.getVarD("Cis"); }
            set { this.setVar("Cis", value); }
        }
        #endregion

        #region Qn
        /// <summary>
        /// Portata nera
        /// </summary>
        [Category("A) Generale")]
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata nera")]
        [Description("Portata nera")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qn
        {
            get { return this.getVarD("Qn"); }
            set { this.setVar("Qn", value); }
        }
        #endregion

        #region k
        /// <summary>
        /// Massima portata nera
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Massima portata nera")]
        [Description("Moltiplicatore massima portata nera all'impianto")]
        [Range("[1;10]")]
        public double k
        {
            get { return this.getVarD("k"); }
            // A value rejected by checkRange is not stored; showRange is called and the previous k
            // stays. k scales Qn in Smin and in the peak-flow check.
            set { if (this.checkRange("k", value)) this.setVar("k", value); else showRange("k"); }
        }
        #endregion

        #region r
        /// <summary>
        /// Ricircolo
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Fattore di ricircolo")]
        [Description("Fattore di ricircolo\nValore tipico 1.25")]
        [Range("[1;3]")]
        public double r
        {
            get { return this.getVarD("r"); }
            // Same range guard as k; r multiplies Qn in the Ca_Eff load check.
            set { if (this.checkRange("r", value)) this.setVar("r", value); else showRange("r"); }
        }
        #endregion
        
        #region Ca
        /// <summary>
        /// Concentrazione media del fango
        /// </summary>
        [Category("C) Ingressi")]
        [DisplayName("Concentrazione media del fango")]
        [Description("Concentrazione media del fango nella miscela aerata kg SST / mc")]
        public double Ca
        {
            get { return this.getVarD("Ca"); }
            set { this.setVar("Ca", value); }
        }
        #endregion
        
        #region Smin
        /// <summary>
        /// Superficie minima
        /// </summary>
        [Category("A) Generale")]
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie minima")]
        [Description("Superficie minima di progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Smin
        {
            // No setter: only "@calc" writes Smin.
            get { return this.getVarD("Smin"); }
        }
        #endregion
        
        #region nVasche
        /// <summary>
        /// Numero di vasche
        /// </summary>
        [Category("F) Vasca")]
        [DisplayName("Numero di vasche")]
        [Description("Numero di vasche")]
        public int nVasche
        {
            // Stored as an integer; a value of 0 or less is replaced by 2 on the next "@calc".
            get { return this.getVarI("nVasche"); }
            set { this.setVar("nVasche", value); }
        }
        #endregion
        
        #region Lung
        /// <summary>
        /// Lunghezza
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lung
        {
            get { return this.getVarD("Lung"); }
            set { this.setVar("Lung", value); }
        }
        #endregion
        
        #region Larg
        /// <summary>
        /// Larghezza
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larg
        {
            get { return this.getVarD("Larg"); }
            set { this.setVar("Larg", value); }
        }
        #endregion
        
        #region Alt
        /// <summary>
        /// Altezza
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza della vasca")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Alt
        {
            get { return this.getVarD("Alt"); }
            set { this.setVar("Alt", value); }
        }
        #endregion

        #region Sup
        /// <summary>
        /// Superficie
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie")]
        [Description("Superficie effettiva di progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sup
        {
            // Recomputed from Lung × Larg on every read and written back through setVarD, so it
            // follows the sides even before recalc runs.
            get { return this.setVarD("Sup", (this.Lung * this.Larg)); }
        }
        #endregion
        
        #region Vol
        /// <summary>
        /// Volume
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Volume")]
        [Description("Volume effettivo di progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol
        {
            // Same pattern as Sup with the height included: 11.18 × 11.18 × 0.4 gives about 50.
            get { return this.setVarD("Vol", (this.Lung * this.Larg * this.Alt)); }
        }
        #endregion

        #region tmin
        /// <summary>
        /// Tempo di detenzione minimo
        /// </summary>
        [Category("F) Vasca")]
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di detenzione")]
        [Description("Tempo di detenzione minimo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tmin
        {
            // Holds the fixed 0.8333… written by recalc; it is not derived from the tank sizes.
            get { return this.getVarD("tmin"); }
        }
        #endregion
        
        #region Cis_eff
        /// <summary>
        /// Carico idrico superficiale effettivo
        /// </summary>
        [Category("F) Vasca")]
        [DisplayName("Carico idrico superficiale effettivo")]
        [Description("Carico idrico superficiale effettivo mc/mq x h")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Cis_eff
        {
            // Written by "@calc" as Qn / (nVasche · Lung · Larg).
            get { return this.getVarD("Cis_eff"); }
        }
        #endregion
        
        #region Verifica1
        /// <summary>
        /// Verifica carico SST
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Verifica carico SST")]
        [Description("Verifica valore carico superficiale dei SST")]
        public string Verifica1
        {
            // Verifica1 to Verifica5 have no setters; their text comes only from "@calc", so
            // editing inputs does not change them until recalc runs again.
            get { return this.getVarS("Verifica1"); }
        }
        #endregion
        
        #region Verifica2
        /// <summary>
        /// Verifica velocità ascensionale
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Velocità ascensionale")]
        [Description("Verifica velocità ascensionale in tempo secco")]
        public string Verifica2
        {
            get { return this.getVarS("Verifica2"); }
        }
        #endregion
        
        #region Verifica3
        /// <summary>
        /// Verifica tempo minimo di detenzione
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Tempo minimo di detenzione")]
        [Description("Verifica tempo minimo di detenzione idraulica nella vasca")]
        public string Verifica3
        {
            get { return this.getVarS("Verifica3"); }
        }
        #endregion
        
        #region Verifica4
        /// <summary>
        /// Verifica velocità orizzontale longitudinale
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Velocità orizzontale")]
        [Description("Verifica velocità orizzontale longitudinale (sulla portata massima)")]
        public string Verifica4
        {
            get { return this.getVarS("Verifica4"); }
        }
        #endregion
        
        #region Verifica5
        /// <summary>
        /// Verifica Stramazzi
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Qmax stramazzo")]
        [Description("Verifica massima portata allo stramazzo")]
        public string Verifica5
        {
            get { return this.getVarS("Verifica5"); }
        }
        #endregion
    }
}
