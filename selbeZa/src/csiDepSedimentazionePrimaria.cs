/*
 * Sizes the parallel tanks of a primary settling stage from the plant's flows and a target surface
 * load, then runs five pass/fail checks. recalc("@default") loads Qn and Qmax from the plant,
 * seeds tank count, surface load and detention time, proposes square tanks and then calls
 * recalc("@calc"). "@calc" derives surface, volume, effective surface load, detention time,
 * maximum-flow load and weir load from the stored dimensions. It writes these results and the five
 * Verifica strings into the variable store. The properties are thin views on that store, except
 * Sup and Vol, which recompute and store on read.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDepSedimentazionePrimaria : csiElementoDep
    {
        /// <summary>
        /// Does not call init; the overloads below run it always or only when bInit is true.
        /// </summary>
        public csiDepSedimentazionePrimaria(csiComponent component) : base(component)
        {
        }
        public csiDepSedimentazionePrimaria(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiDepSedimentazionePrimaria(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Replaces the base defaults with the values of the object the component returns for
            // this type code.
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
            return "DepSedimentazionePrimaria";
        }
        public override int csiType()
        {
            return 274;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tooltip = "Sedimentazione primaria";
            return tooltip;
        }
        
        public override bool recalc(string name)
        {
            // A rename needs no recalculation; names other than "@default" and "@calc" run
            // "@calc".
            if (name.Equals("Nome"))
            {
                return true;
            }
            else if (name.Equals("@default"))
            {
                // In this class only this branch loads Qn and Qmax from the plant; "@calc" uses
                // whatever values are already stored.
                this.setVar("Qn", this.getImpianto().Qn);
                this.setVar("Qmax", this.getImpianto().Qtot);
                nVasche = 2;
                Cis = 0.4;
                // tmin is set to 1 here and again in "@calc", whatever the inputs.
                this.setVar("tmin", 1);

                // Area per tank for the target load Cis: Qn = 80 gives 80 / (2 × 0.4) = 100 m², so
                // the square tank is 10 × 10.
                double Spmin = Qn / (nVasche * Cis);
                double VolTot = Qn / nVasche;
                Lung = Math.Sqrt(Spmin);
                Larg = Math.Sqrt(Spmin);
                // Height that gives each tank the volume Qn / nVasche: 40 / 100 = 0.4 in the
                // example.
                Alt = VolTot / (Lung * Larg);
                
                return this.recalc("@calc");
            }
            else if (name.Equals("@calc"))
            {
                // Same constant as the default, so tmin always reads 1 after a recalc.
                double t_Div_min = 1;
                double Sp_Div_min = Qn / (nVasche * Cis);
                double S_Calc = Lung * Larg;
                double V_int = Lung * Larg * Alt;
                // Cis_eff and Cis_eff_dry use the same formula. They differ only in their limit:
                // Cis for cond1 and 2.5 for cond2.
                double Cis_eff = Qn / (nVasche * S_Calc);
                double Cis_eff_dry = Qn / (nVasche * S_Calc);
                // Detention time from the volume of all tanks over Qn: 2 × 40 / 80 = 1 with the
                // default sizing. cond3 needs at least 2.5, so it reads "Non verificato" until the
                // tanks are made larger.
                double t_min_ric = (nVasche * V_int) / Qn;
                // Unlike Cis_eff, this also divides by 3600: Qmax = 240 gives 240 / (2 × 100 ×
                // 3600) ≈ 0.00033, well under the limit of 10.
                double Cis_max_meteo = Qmax / (nVasche * S_Calc * 3600);

                bool cond1 = (Cis_eff <= Cis);
                bool cond2 = (Cis_eff_dry <= 2.5);
                bool cond3 = (t_min_ric >= 2.5);
                bool cond4 = (Cis_max_meteo <= 10);
                // With Qmax = 240, 2 tanks and Larg = 10: 240 / (2 × 2 × 10) = 6, within the limit
                // of 200.
                bool cond5 = (Qmax / (nVasche * 2 * Larg) <= 200);//portata massima per metro di stramazzo (due stramazzi sulla larghezza) mc/m x h

                // Only these five results and the Verifica strings are written here; Qn, Qmax,
                // nVasche, Cis and the dimensions are left as stored.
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
                if (cond5)
                    this.setVar("Verifica5", "Verificato");
                else
                    this.setVar("Verifica5", "Non verificato");
            }
            else
            {
                return this.recalc("@calc");
            }
            // Reached only after "@calc" has written its checks.
            return true;
        }

        #region Imhoff
        /// <summary>
        /// Vasche Imhoff
        /// </summary>
        [Category("A) Generale")]
        [Browsable(false)]
        [Description("Imhoff")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Imhoff
        {
            get { return this.getVarB("Imhoff"); }
            set { this.setVar("Imhoff", value); }
        }
        #endregion
        
        #region Cis
        /// <summary>
        /// Carico idrico superficiale
        /// </summary>
        [Category("A) Generale")]
        [DisplayName("Carico idrico superficiale")]
        [Description("Carico idrico superficiale mc/mq x h")]
        public double Cis
        {
            // Target surface load that sizes the tanks in "@default" and is cond1's limit in
            // "@calc"; "@default" resets it to 0.4.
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
            // No setter: the value changes only when "@default" copies it from the plant, so
            // "@calc" alone will not pick up a changed plant flow.
            get { return this.getVarD("Qn"); }
        }
        #endregion
        
        #region Qmax
        /// <summary>
        /// Portata massima
        /// </summary>
        [Category("A) Generale")]
        [SdM(uSdM.mc_h, uSdM.mc_h)]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get { return this.getVarD("Qmax"); }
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
            // Divides each per-tank area, load and volume in recalc; "@default" resets it to 2.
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
            // Recomputes Lung × Larg on each read and stores it, the same value "@calc" writes
            // from S_Calc.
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
            // Recomputes Lung × Larg × Alt on each read, the same value as V_int in "@calc".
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
            // Holds the per-tank surface load on Qn written by "@calc".
            get { return this.getVarD("Cis_eff"); }
        }
        #endregion
        
        #region Verifica1
        /// <summary>
        /// Verifica carico idraulico
        /// </summary>
        [Category("V) Verifiche")]
        [DisplayName("Verifica carico idraulico")]
        [Description("Verifica valore carico idraulico superficiale effettivo")]
        public string Verifica1
        {
            // The Verifica strings are written only by "@calc"; until it runs they hold whatever
            // the store had.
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
            // Reads cond5: Qmax over the total weir length nVasche × 2 × Larg must not exceed 200.
            get { return this.getVarS("Verifica5"); }
        }
        #endregion
    }
}
