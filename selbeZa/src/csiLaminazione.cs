/*
 * Simulates a detention or infiltration basin: inflow, infiltration into the soil and a capped
 * outflow, stepped minute by minute. The computed rows are stored as type 612 records. The base
 * csiLaminazione holds the inputs (inflow type, rain law, catchment, soil), the editor hiding
 * rules, the "Calcolo volumi" command and the infiltration formulas. These take the form of the
 * Green–Ampt cumulative infiltration equation. csiLaminazioneAreaVerdePermeabile supplies the
 * actual inflow, outflow and time loop for a lowered permeable green area. Every input setter that
 * calls changeData marks this object as the owner of the stored results
 * (csiAfflussoDeflusso.parent) and, in the subclass, clears Hmax, Vmax_inv and Verifica.
 * ExecuteAction calls recalc("@calc"). recalc calls initCalc, which builds the Bacini rain model
 * that calcQin and storeResult read. It then stores one row every `passo` minutes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Classe generica per ogni tipo di laminazione
    /// </summary>
    public class csiLaminazione : csiObject
    {
        /// <summary>
        /// Built by initCalc only in rain-law mode; calcWp, calcQin and storeResult use it in that
        /// mode, so initCalc must run first.
        /// </summary>
        protected Bacini bacino = null;

        /// <summary>
        /// Current water depth in metres over the permeable area; recalc resets it and updates it
        /// each minute, and storeResult reads it.
        /// </summary>
        protected double H = 0;

        public const string catGenerale = "A) Generale";

        public const string catPortataCostante = "B) Portata costante";

        public const string catAreaIntervento = "C) Area di intervento";

        public const string catLeggePioggia = "D) Legge di pioggia";

        public const string catIetogramma = "E) Ietogramma di pioggia";

        public const string catIdrogramma = "E) Idrogramma";

        public const string catTerreno = "G) Caratteristiche del terreno";

        public const string catVerifica = "V) Verifica";

        /// <summary>
        /// Index 0 of each list is the default passed to getCheckString by TipoQe and TipoLP.
        /// </summary>
        public static string[] _ListofTipoQe = { "Legge di pioggia", "Portata costante" };
        public static string[] _ListofTipoLP = { "Monomia", "Arpa Lombardia" };
        private CurveTabCollection _idrogramma = null;

        /// <summary>
        /// Costruttore default
        /// </summary>
        public csiLaminazione(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore, chiama il costruttore di csiObject quindi init poi legge le variabili
        /// </summary>
        public csiLaminazione(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Costruttore, chiama il costruttore di csiObject quindi init (se richiesto) poi legge le variabili
        /// </summary>
        public csiLaminazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <inheritdoc cref="csiObject.setDefault"/>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <inheritdoc cref="csiObject.init"/>
        public override void init()
        {
            base.init();

            // Zero stands for "not set", so a zero a, n or passo gets 65, 0.5 or 60; passo 60
            // means one result row per hour of simulation.
            if (a == 0) a = 65;
            if (n == 0) n = 0.5;
            if (passo == 0) passo = 60;
        }
        // proprietà generali dell'oggetto
        /// <inheritdoc cref="csiObject.objectName"/>
        public override string objectName() { return "Laminazione"; }
        /// <inheritdoc cref="csiObject.csiType"/>
        public override int csiType() { return 619; }
        /// <inheritdoc cref="csiObject.getIcon"/>
        public override int getIcon(int mode) { return 1166; }
        /// <inheritdoc cref="csiObject.isSingle"/>
        public override bool isSingle() { return true; }
        /// Proprietà da nascondere nell'editor
        public override string[] getHideProperties()
        {
            List<string> vList = new List<string>();
            // Each block of inputs is hidden unless TipoQe contains its keyword. With TipoQe
            // "Portata costante" and TipoLP "Monomia", only Te and Qe stay visible among the
            // inflow inputs, and the GEV/Arpa fields are hidden as well.
            if (!TipoQe.Contains("costante"))
                vList.AddRange(new string[] { "Te", "Qe" });
            if (!TipoQe.Contains("Idrogramma"))
                vList.AddRange(new string[] { "datiIdrogramma" });
            if (!TipoQe.Contains("Legge"))
            {
                vList.AddRange(new string[] { "TipoLP", "a1", "GEV_alfa", "GEV_K", "GEV_eps", "Tr", "wT", "aT", "a", "n", "Tp" });
                vList.AddRange(new string[] { "Stot", "Phi", "Tc" });
            }
            if (!TipoQe.Contains("Ietogramma"))
                vList.AddRange(new string[] { "datiIetogramma" });
            if (TipoLP.Contains("Monomia")) vList.AddRange(new string[] {"a1","GEV_alfa", "GEV_K","GEV_eps","Tr",
                "wT","aT"});
            if (TipoLP.Contains("Arpa")) vList.AddRange(new string[] { "a", "n" });
            return vList.ToArray();
        }

        // Comandi e azioni
        /// <inheritdoc cref="csiObject.getCommands"/>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> vCommands = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = null;
            act = new csiActionCommand(component, this);
            // Numbered by position, so this command is 1; the subclass appends its own as 2.
            act.cmd = vCommands.Count + 1;
            act.bSend2obj = true;
            act.ot_type = 612;
            act.title = "Calcolo volumi";
            act.icon = 250;
            act.bDataEditView = true;
            vCommands.Add(act.title, act);

            return vCommands;
        }

        /// <inheritdoc cref="csiObject.ExecuteAction"/>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Dispatch is by command title. The list editor for type 612 opens only when recalc
            // returns true, but the command counts as handled (true) either way.
            if (key.Equals("Calcolo volumi"))
            {
                if (recalc("@calc"))
                    csiActionCommand.ShowListEditor(component, this, 612, "Afflussi-Deflussi",false);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // RICALCOLI
        /// <summary>
        /// Calcolo della portata entrante in funzione del tempo
        /// </summary>
        /// <param name="t">tempo in minuti</param>
        /// <returns>L/s</returns>
        public virtual double calcQin(double t)
        {
            return 0;
        }
        /// <summary>
        /// Calcolo della portata uscente in funzione del livello del fondo
        /// </summary>
        /// <param name="h">Livello</param>
        /// <returns>L/s</returns>
        public virtual double calcQu(double h)
        {
            return 0;
        }
        //Calcoli specifici idrogramma rettangolare
        /// <summary>
        /// Tempo di picco idrogramma t[sec] K[m/s] psi[m] n[-] theta0[-]
        /// </summary>
        public double calcTp(double K, double psi, double n, double theta0)
        {
            double Vw = 0;
            double t = 0;
            // Steps i by 0.1 up to Ts/60, accumulating inflow volume Vw and the depth t built from
            // it over getAreaInf(). Here w = t/i, fed into the closed-form peak time below. It
            // returns the first tp whose magnitude does not exceed i, and 0 if none does within
            // the range.
            for (double i = 0.1; i <= Ts / 60; i += 0.1)
            {
                double Qin = calcQin(i * 3600);
                Vw += Qin * i * 3600;
                t += Vw / getAreaInf() / 1000;
                double w = t / i;
                double tp = K * psi * (n - theta0) / (w * (w - K));
                if (Math.Abs(tp) <= i)
                    return tp;
            }
            return 0;
        }
        /// <summary>
        /// Altezza della pioggia in mm
        /// </summary>
        /// <param name="t">tempo in sec</param>
        public double calcWp(double t)
        {
            double ret = 0;
            // Only rain-law mode has a hyetograph; t is converted from seconds to hours for the
            // Chicago hyetograph, and other modes give 0.
            if (TipoQe.Contains("Legge"))
            {
                ret = bacino.ietogrammaChicago(t / 3600);
            }
            return ret;
        }
        /// <summary>
        /// Tempo di picco idrogramma
        /// </summary>
        /// <param name="w">m³/m²</param>
        /// <param name="K">m/s</param>
        /// <param name="psi">m</param>
        /// <param name="n">-</param>
        /// <param name="theta0">-</param>
        /// <returns>sec</returns>
        public double calcTp(double w, double K, double psi, double n, double theta0)
        {
            // Example: K = 1e-5, psi = 0.3, n − theta0 = 0.175, w = 2e-5 gives 5.25e-7 / 2e-10 =
            // 2625 s; w equal to K makes the denominator zero.
            return K * psi * (n - theta0) / (w * (w - K));
        }
        /// <summary>
        /// Calcolo teta
        /// </summary>
        public double getTheta()
        {
            // S is a percentage, so S = 50 and nt = 0.35 give 0.175.
            return this.S / 100 * this.nt;
        }
        /// <summary>
        /// Calcola F(t) [m] con: t[sec] K[m/s] H[m] psi[m] con approssimazioni successive
        /// </summary>
        public double calcFt(double t, double K, double H, double psi)
        {
            double Ft0 = 0;
            double Ft = 0;
            // The moisture deficit times (H + psi) is the constant term of the implicit equation F
            // = K·t + dθ(H+ψ)·ln(1 + F/(dθ(H+ψ))).
            double dTeta = this.nt - getTheta();
            double dTetaPsiH = dTeta * (H + psi);
            int iCount = 0;
            while (true)
            {
                // Fixed-point iteration starting from F = 0, so the first pass gives K·t. It stops
                // when two passes differ by less than 0.0001 or after 101 passes. If nt equals
                // getTheta() (S = 100) the term is zero and the result is NaN.
                Ft = K * t + dTetaPsiH * Math.Log(1 + Ft0 / dTetaPsiH);
                if (Math.Abs(Ft - Ft0) < 0.0001)
                {
                    break;
                }
                Ft0 = Ft;
                iCount++;
                if (iCount > 100) break;
            }
            return Ft;
        }
        /// <summary>
        /// Calcola f(t) con : t[sec] K[m/s] H[m] psi[m] 
        /// </summary>
        public double calcft(double t, double K, double H, double psi)
        {
            double Fi = calcFt(t, K, H, psi);
            // Infiltration rate f = K·(1 + dθ(H+ψ)/F), the time derivative of calcFt's F. It grows
            // very large as F approaches zero at the start of the event.
            return K * (Fi + (nt - getTheta()) * (H + psi)) / Fi;
        }
        /// <inheritdoc cref="csiLaminazioneAreaVerdePermeabile.getAreaInf"/>
        public virtual double getAreaInf()
        {
            // Zero in the base class; subclasses return the area through which water infiltrates.
            return 0;
        }
        // Eventi
        /// <summary>
        /// Verifica se è necessario eseguire il ricalcolo
        /// </summary>
        /// <param name="name">nome del campo modificato o comando (@calc; @activate)</param>
        /// <returns></returns>
        public virtual bool needRecalc(string name)
        {
            //uscito da modifica
            if (name.Equals("@activate") &&
                csiAfflussoDeflusso.parent.Equals(getLink()) &&
                component.getDataCount(612)>0)
                return false;                
            return true;
        }
        /// <summary>
        /// Eventi da eseguire al cambio di un valore
        /// </summary>
        public virtual void changeData()
        {
            // parent is static, so whichever object last changed an input becomes the owner of the
            // 612 records; needRecalc compares against it.
            csiAfflussoDeflusso.parent = getLink();
        }
        // Getter and Setter

        /// <summary>
        /// Tipo di portata entrante: A scelta fra 'Legge di pioggia' e 'Portata costante'
        /// </summary>
        [DisplayName("Portata entrante")]
        [Description("Tipo di portata entrante")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string TipoQe
        {
            get { return getCheckString("TipoQe", _ListofTipoQe[0]); }
            set { setVar("TipoQe", value); changeData(); }
        }

        /// <summary>
        /// Durata dell'evento in minuti
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata di simulazione")]
        [Description("Durata di simulazione")]
        [Category(catGenerale)]
        public double Ts
        {
            get { return getVarD("Ts"); }
            set { setVar("Ts", value); changeData(); }
        }

        /// <summary>
        /// Passo di restituzione dei risultati
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [RangeAttribute("[1;60]")]
        [DisplayName("Passo di restituzione")]
        [Description("Passo di restituzione")]
        [Category(catGenerale)]
        public int passo
        {
            get { return getVarI("passo"); }
            set
            {
                if (checkRange("passo", value))
                {
                    setVar("passo", value);
                    changeData();
                }
                else
                    showRange("passo");
            }
        }

        //Portata costante
        /// <summary>
        /// Portata entrante in l/s
        /// </summary>
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Q.entrante")]
        [Description("Portata entrante")]
        [Category(catPortataCostante)]
        public double Qe
        {
            get { return getVarD("Qe"); }
            set { setVar("Qe", value); changeData(); }
        }
        /// <summary>
        /// Durata dell'evento in min
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata di erogazione")]
        [Description("Durata di erogazione")]
        [Category(catPortataCostante)]
        public double Te
        {
            get { return getVarD("Te"); }
            set { setVar("Te", value); changeData(); }
        }

        // Legge Idrologica
        [DisplayName("Legge di pioggia")]
        [Description("Legge di pioggia adottata")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string TipoLP
        {
            get { return getCheckString("TipoLP", _ListofTipoLP[0]); }
            set { setVar("TipoLP", value); changeData(); }
        }
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico orario")]
        [Description("Coefficiente pluviometrico orario a1")]
        [Category(catLeggePioggia)]
        public double a1
        {
            get { return getVarD("a1"); }
            set { setVar("a1", value); changeData(); }
        }

        [DisplayName("GEV alfa")]
        [Description("Coefficiente GEV alfa")]
        [Category(catLeggePioggia)]
        public double GEV_alfa
        {
            get { return getVarD("GEV_alfa"); }
            set { setVar("GEV_alfa", value); changeData(); }
        }
        [DisplayName("GEV K")]
        [Description("Coefficiente GEV K")]
        [Category(catLeggePioggia)]
        public double GEV_K
        {
            get { return getVarD("GEV_K"); }
            set { setVar("GEV_K", value); changeData(); }
        }
        [DisplayName("GEV eps")]
        [Description("Coefficiente GEV eps")]
        [Category(catLeggePioggia)]
        public double GEV_eps
        {
            get { return getVarD("GEV_eps"); }
            set { setVar("GEV_eps", value); changeData(); }
        }
        /// <summary>
        /// Tempo di ritorno in anni
        /// </summary>
        [SdMAttribute(uSdM.anno, uSdM.anno)]
        [DisplayName("Tempo di ritorno adottato")]
        [Description("Tempo di ritorno adottato")]
        [Category(catLeggePioggia)]
        public double Tr
        {
            get { return getVarD("Tr"); }
            set { setVar("Tr", value); changeData(); }
        }

        [DisplayName("Coefficiente di crescita")]
        [Description("Coefficiente di crescita con Tr")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double wT
        {
            get { return getVarD("wT"); }
        }

        [DisplayName("Coefficiente di scala n")]
        [Description("Coefficiente di scala n")]
        [Category(catLeggePioggia)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); changeData(); }
        }
        /// <summary>
        /// Coefficiente di prima pioggia rielaborato nel tempo di ritorno
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double aT
        {
            get { return getVarD("aT"); }
        }
        /// <summary>
        /// Coefficiente di prima pioggia
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Coefficiente pluviometrico a")]
        [Description("Coefficiente pluviometrico a")]
        [Category(catLeggePioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double a
        {
            get { return getVarD("a"); }
            set { setVar("a", value); changeData(); }
        }
        /// <summary>
        /// Superficie totale del bacino
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale del bacino")]
        [Category(catAreaIntervento)]
        public double Stot
        {
            get { return getVarD("Stot"); }
            set { setVar("Stot", value); }
        }
        /// <summary>
        /// Coefficiente di afflusso medio del bacino
        /// </summary>
        [DisplayName("Coefficiente di afflusso medio")]
        [Description("Coefficiente di afflusso medio del bacino")]
        [Category(catAreaIntervento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        /// <summary>
        /// Tempo di corrivazione medio
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Tempo di corrivazione medio")]
        [Description("Tempo di corrivazione medio del bacino")]
        [Category(catAreaIntervento)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tc
        {
            get { return getVarD("Tc"); }
            set { setVar("Tc", value); }
        }
        /// <summary>
        /// Durata dell'evento di pioggia in min
        /// </summary>
        [SdMAttribute(uSdM.min, uSdM.min)]
        [DisplayName("Durata di pioggia")]
        [Description("Durata della pioggia")]
        [Category(catLeggePioggia)]
        public double Tp
        {
            get { return getVarD("Tp"); }
            set { setVar("Tp", value); changeData(); }
        }
        [DisplayName("Ietogramma")]
        [Description("Dati ietogramma: intensità in mm/h")]
        [Category(catIetogramma)]
        [Refresh(true)]
        public string datiIetogramma
        {
            get { return getVarS("datiIetogramma"); }
            set { setVar("datiIetogramma", value); changeData(); }
        }
        [DisplayName("Dati")]
        [Description("Dati idrogramma: portata in l/s")]
        [Category(catIdrogramma)]
        [Editor(typeof(CurveTabCollectionEditor),typeof(UITypeEditor))]
        public CurveTabCollection datiIdrogramma
        {
            // The setter ignores assignments, so the collection editor can only change the object
            // returned by the getter.
            get { return _idrogramma; }
            set {  }
        }
        [Description("Verifica volume")]
        [Category(catVerifica)] 
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        /// <summary>
        /// Permeabilità verticale
        /// </summary>
        [SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [DisplayName("Permeabilità verticale")]
        [Description("Valore della permeabilità verticale in funzione del tipo di terreno")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter)), Decimal(6)]
        public double K
        {
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }
        /// <summary>
        /// Percentuale di saturazione del terreno
        /// </summary>
        [DisplayName("Saturazione")]
        [Description("Grado di saturazione [%]")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double S
        {
            get { return getVarD("S"); }
            set { setVar("S", value); }
        }
        /// <summary>
        /// Porosità del terreno nt
        /// </summary>
        [DisplayName("Porosità terreno")]
        [Description("Indice di porosità del terreno ]0;1[")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double nt
        {
            get { return getVarD("nt"); }
            set { setVar("nt", value); }
        }
        /// <summary>
        /// Carico di suzione psi
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Carico di suzione")]
        [Description("Valore del carico di suzione")]
        [Category(catTerreno)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double psi
        {
            get { return getVarD("psi"); }
            set { setVar("psi", value); }
        }
        /// <summary>
        /// Volume massimo invasato
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume max invasato")]
        [Description("Volume max invasato")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmax_inv
        {
            get { return getVarD("Vmax_inv"); }
        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoLP"))
                    return new StandardValuesCollection(_ListofTipoLP);
                else if (context.PropertyDescriptor.Name.Equals("TipoQe"))
                    return new StandardValuesCollection(_ListofTipoQe);
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// Classe per la progettazione di aree verdi permeabili
    /// </summary>
    public class csiLaminazioneAreaVerdePermeabile : csiLaminazione
    {
        public const string catAreaPermeabile = "P) Progetto area verde permeabile";

        /// <summary>
        /// Costruttore default
        /// </summary>
        public csiLaminazioneAreaVerdePermeabile(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Costruttore, chiama il costruttore di csiObject quindi init poi legge le variabili
        /// </summary>
        public csiLaminazioneAreaVerdePermeabile(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Costruttore, chiama il costruttore di csiObject quindi init (se richiesto) poi legge le variabili
        /// </summary>
        public csiLaminazioneAreaVerdePermeabile(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <inheritdoc cref="csiObject.setDefault"/>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <inheritdoc cref="csiObject.init"/>
        public override void init()
        {
            base.init();
        }
        // proprietà generali dell'oggetto
        /// <inheritdoc cref="csiObject.objectName"/>
        public override string objectName() { return "LaminazioneAreaVerdePermeabile"; }
        /// <inheritdoc cref="csiObject.csiType"/>
        public override int csiType() { return 621; }
        /// <inheritdoc cref="csiObject.getIcon"/>
        public override int getIcon(int mode) { return 1074; }
        /// Proprietà da nascondere nell'editor
        public override string[] getHideProperties()
        {
            // Keeps every rule of the base class and also hides "falda" and "Verifica".
            List<string> vList = new List<string>(base.getHideProperties());
            vList.AddRange(new string[] { "falda","Verifica"});
            return vList.ToArray();
        }
        
        // Comandi e azioni
        /// <inheritdoc cref="csiObject.getCommands"/>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand > vCommands = base.getCommands();
            csiActionCommand w_command = new csiActionCommand(component, this);
            w_command.bSend2obj = true;
            w_command.cmd = vCommands.Count + 1;
            w_command.ot_type = csiType();
            w_command.title = "Assegna valori terreno";
            // Uses this object's own type (621) as ot_type, unlike the base command, which targets
            // type 612.
            w_command.icon = CSIIcons.OT.ICON_LAMINAZIONE_ARER_VERDE_PERMEABILE;
            w_command.bDataEditView = true;
            vCommands.Add(w_command.title, w_command);

            return vCommands;
        }

        /// <inheritdoc cref="csiObject.ExecuteAction"/>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Loads one fixed set of soil values: K = 1, S = 50, nt = 0.35, psi = 0.3, which makes
            // getTheta() 0.175. These setters do not call changeData, so existing results are not
            // cleared.
            if (key.StartsWith("Assegna valori terreno"))
            {
                K = 1;
                S = 50;
                nt = 0.35;
                psi = 0.3;
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <inheritdoc cref="csiLaminazione.getAreaInf"/>
        public override double getAreaInf()
        {
            return this.AreaPerm;
        }
        // RICALCOLI

        /// <inheritdoc cref="csiLaminazione.calcQin"/>
        public override double calcQin(double t)
        {
            double ret = 0;
            // In constant mode the inflow is Qe until t passes Te, then 0. In rain-law mode it
            // comes from the bacino hydrograph while t ≤ Tp·60, and outside both cases it is 0.
            if (TipoQe.Contains("costante"))
            {
                ret = Qe;
                if (t > Te) ret = 0;
            }
            else if (TipoQe.Contains("Legge") && t <= Tp * 60)
            {
                ret = bacino.idrogrammaQ(t / 60);
            }
            return ret;
        }

        /// <inheritdoc cref="csiLaminazione.calcQu"/>
        public override double calcQu(double h)
        {
            // Qu is in l/s; dividing by 1000 gives m³/s, the unit used by the volume sums in
            // recalc.
            return Qu / 1000;
        }

        //Inizializzo calcolo
        public void initCalc()
        {
            // The static csiAfflussoDeflusso switches are reset on every run, and bPioggia is
            // turned on only in rain-law mode.
            component.clearData(612);
            //portate
            csiAfflussoDeflusso.bPioggia = false;
            csiAfflussoDeflusso.bTirante = true;
            csiAfflussoDeflusso.bVolume = false;
            csiAfflussoDeflusso.bInfiltrazione = true;
            csiAfflussoDeflusso.bUscita = true;
            //Leggere legge di pioggia
            if (TipoQe.Contains("Legge"))
            {
                bacino = new Bacini();
                // Monomia uses the entered a, Arpa the read-only aT. Tc and Tp are divided by 60
                // (minutes to hours), and 1.0/60 is a one-minute step in the same unit.
                if (TipoLP.Contains("Monomia"))
                    bacino.setLeggePioggia(a, n);
                else if (TipoLP.Contains("Arpa"))
                    bacino.setLeggePioggia(aT, n);

                bacino.setArea(Stot, Phi, Tc / 60);
                bacino.setDurata(Tp / 60, 1.0/60);
                csiAfflussoDeflusso.bPioggia = true;
            }
        }
        /// <inheritdoc cref="csiLaminazione.changeData"/>
        public override void changeData()
        {
            base.changeData();
            // Any input change invalidates the last result, so the verification fields go back to
            // 0 and "-" until the next "@calc".
            setVar("Hmax", 0);
            setVar("Vmax_inv", 0);
            setVar("Verifica", "-");
        }
        /// <summary>
        /// Calcolo carico di efflusso
        /// </summary>
        /// <param name="H">Tirante [m]</param>
        public double getCaricoEfflusso(double H)
        {
            return 0;
        }
        /// <inheritdoc cref="csiLaminazione.recalc"/>
        public override bool recalc(string name)
        {
            // changeData runs before the calculation, so a run that stops on AreaPerm == 0 still
            // leaves Hmax and Vmax_inv cleared and returns false.
            if (!needRecalc(name)) return true;
            changeData();
            if (name.Equals("@calc"))
            {
                component.clearData(612);
                H = 0;
                double maxH = 0;
                double maxV = 0;
                double Qin, Qinf,Qout;
                double Qinf2 = 0;
                double sVolIn = 0, sVolInf = 0, sVolOut = 0;
                double VolIn = 0, VolInf = 0, VolOut = 0;
                double k;
                double Qt = Ts;//durata simulazione in min
                if (AreaPerm == 0) return false;
                initCalc();
                // One pass per minute of simulated time (Ts minutes). The per-step volumes are
                // rate × 60 s.
                for (int tSec = 1; tSec <= Qt; tSec++)
                {
                    double t = tSec;//min
                    Qin = calcQin(t);//in centrale il valore di t
                    // t/60 is the elapsed time in hours and depth and suction go in as mm. The
                    // rate from calcft is divided by 1000 and 3600 to give m/s, then multiplied by
                    // the area to give m³/s.
                    Qinf2 = calcft(t / 60, K, H * 1000, psi* 1000)/ 1000 /3600;
                    Qinf = Qinf2 * getAreaInf();
                    // The outflow is the stored volume spread over 60 s, capped at Qu: AreaPerm
                    // 100 m², H 0.01 m gives 1/60 ≈ 0.0167 m³/s, limited to 0.01 when Qu is 10
                    // l/s.
                    double x = AreaPerm * H / 60;
                    if (x < Qu / 1000) Qout = x;
                    else Qout = Qu / 1000;
                    // With no standing water, infiltration cannot exceed what flows in during that
                    // minute.
                    if (H == 0 && Qinf > Qin) Qinf = Qin;

                    VolIn += Qin * 60;
                    VolInf += Qinf * 60;
                    if (H == 0 && VolInf > VolIn) VolInf = VolIn;
                    VolOut += Qout * 60;
                    sVolIn += Qin * 60;
                    sVolInf += Qinf * 60;
                    sVolOut += Qout * 60;
                    //Calcolo tirante
                    k = sVolIn - sVolInf - sVolOut;
                    if (k > maxV) maxV = k;
                    H = k / AreaPerm;
                    if (H < 0) H = 0;
                    // Interval volumes VolIn/VolInf/VolOut are written and reset every passo
                    // minutes (passo 5 → rows at 5, 10, 15 …), while the s-prefixed sums keep
                    // accumulating.
                    if (t % passo == 0)
                    {
                        storeResult(t, 0, Qin, Qinf, Qout, VolIn, VolInf, VolOut, sVolIn, sVolInf, sVolOut);
                        VolIn = 0;
                        VolInf = 0;
                        VolOut = 0;
                    }
                    //Verifica
                    if (H > maxH) maxH = H;
                    if (AreaPerm * H > maxV) maxV = AreaPerm * H;
                }
                setVar("Hmax", maxH);
                setVar("Vmax_inv", maxV);
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito. Hmax: "+ExtConvert.ToString(Hmax)+"m Vmax: "+ExtConvert.ToString(Vmax_inv)+"mc");
            }
            return true;
        }
        /// <summary>
        /// Inserisce i dati calcolati
        /// </summary>
        /// <param name="t">tempo in minuti</param>
        public void storeResult(double t,double h,double Qin, double Qinf, double Qout, double VolIn,double VolInf, double VolOut, double SumVolIn, double SumVolInf, double SumVolOut)
        {
            double W = 0;
            // W is the stored volume: area times the current depth H, read from the field rather
            // than the h argument.
            double Qt = this.AreaPerm;
            //inserire tirante finale
            W = Qt * H;
            csiAfflussoDeflusso ad = null;
            // Constant mode stores time in seconds (t·60). Rain-law mode also stores the
            // hyetograph value and its product with Phi. Rows are created only in these two modes.
            if (TipoQe.Contains("costante"))
                ad = csiAfflussoDeflusso.add(component, t*60, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            else if (TipoQe.Contains("Legge"))
            {
                //Se idrogramma devo moltiplicare per phi
                double Wt = bacino.ietogrammaChicago(t / 60);
                ad = csiAfflussoDeflusso.add(component, t*60, Wt, Wt*Phi, h, Qin, Qinf, Qout, VolIn, VolInf, VolOut, SumVolIn, SumVolInf, SumVolOut);
            }
            if (ad != null)
            {
                ad.setVar("Htot", this.H);
                ad.setVar("W", W);
            }
        }
        // Getter and Setter
        /// <summary>
        /// Superficie area verde piana
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie area permeabile")]
        [Description("Estensione dell'area permeabile ribassata")]
        [Category(catAreaPermeabile)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AreaPerm
        {
            get { return getVarD("AreaPerm"); }
            set { setVar("AreaPerm", value); }
        }
        /// <summary>
        /// Tirante massimo raggiunto
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Altezza max")]
        [Description("Altezza massima raggiunta dal battente idraulico nell'area ribassata")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Hmax
        {
            get { return getVarD("Hmax"); }
        }
        /// <summary>
        /// Portata in uscita
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata uscente")]
        [Description("Portata uscente costante")]
        [Category(catAreaPermeabile)]
        public double Qu
        {
            get { return getVarD("Qu"); }
            set { setVar("Qu", value); }
        }
    }
}
