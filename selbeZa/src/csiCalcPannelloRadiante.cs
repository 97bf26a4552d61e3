/*
 * Sizes an underfloor radiant panel and checks it against the room it heats. recalc first reloads
 * panel data from the chosen tipologia through getParametriTipologia. It then derives the upward
 * output Q, the outlet temperature Tu, the floor temperature Tp, the flow G, the total output Qt
 * and the pressure loss DY, storing each with setVar so that the read-only properties below return
 * it. calc supplies Qamb, Ta and Superficie from the linked CalcCarichiTermici values, and find
 * lets the user pick the tipologia. Two outlet-temperature checks stop recalc with false, while
 * too little power only changes the Verifica text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace selbeZa
{
    // ================================
    // class csiCalcPannelloRadiante
    // ================================
    // oggetto di calcolo del calcolo del pannello radiante
    // ================================
    public class csiCalcPannelloRadiante : csiCalcObject
	{
		// costanti interne
        public const string catAmbiente = "B) Ambiente";
        /// <summary>
        /// Category labels that group the properties in the property grid, which sorts categories
        /// by name, so the letter prefixes fix their order.
        /// </summary>
        public const string catSolaio = "C) Solaio";
        public const string catPannello = "D) Pannello";
        public const string catProgetto = "E) Progetto";
        public const string catCalcolo = "F) Calcolo";

        // costruttore
        public csiCalcPannelloRadiante(csiComponent component) : base(component, 0)
        {
            // componente collegato
        }

        // costruttore con indice
        public csiCalcPannelloRadiante(csiComponent component, int index) : base(component, index)
        {
            // componente collegato
            init();
        }
        // costruttore con indice
        public csiCalcPannelloRadiante(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // componente collegato
            if (bInit) init();
        }

        // impostazioni di default
        public override void setDefault()
        {
            // passa alla classe base
            base.setDefault();
        }

        // inizializzazioni
        public override void init()
        {
            // imposta le variabili di default
            if (Ta == 0) Ta = 20;
            // Runs after the Ta default, so on a new object both Ta and Ts end up at 20; a nonzero
            // Ts already set is kept.
            if (Ts == 0) Ts = Ta;
        }

        // nome dell'oggetto 
        public override string objectName() { return "CalcPannelloRadiante"; }

        // tipo di csi
        public override int csiType() { return 3288; }

        // funzione che fornisce l'indice dell'icona da visualizzare in treeview
        public override int getIcon(int mode) { return 1134; }
        /// <summary>ricalcola l'oggetto</summary>
        /// <param name="name">nome configurazione</param>
        /// <returns>true se non ci sono errori </returns>
        public override bool recalc(string name)
        {
            // evita calcolo in creazione
            if (name.Equals("@create")) return true;

            // carica parametri della tipologia
            getParametriTipologia();

            // controllo valori di resistenza
            if (Rt == 0 || Rs == 0)
            {
                // Rt comes from the tipologia but Rs is only entered by hand, so either can still
                // be zero here; the message is shown and recalc returns false without writing any
                // result.
                csiActionCommand.ShowMessage(component, this, "Parametri di resistenza non corretti");
                return false;
            }
            // q must be positive because Q is q times Superficie, for example 80 W/m² on 15 m²
            // gives Q = 1200 W; q was either entered or recomputed from Qmin/Qmax just above.
            if (q <= 0) { csiActionCommand.ShowMessage(component, this, "Valore del flusso verso l'alto specifico (q) non corretto"); return false; }
            if (Interasse == 0) { csiActionCommand.ShowMessage(component, this, "Interasse tra i tubi del pannello non corretto"); return false; }

            // m -->  q espresso in W/m2
            // la sommatoria degli apporti  è stato travasato in Superficie
            setVar("Q",q*Superficie);

            // verifica che la temperatura di uscita del pannello sia compatibile
            setVar("Tu", PannelloRadiante.calcTu(dT, Ta, Tm));
            // An outlet above the supply temperature Tm is reported as an undersized panel;
            // returning false here leaves Tp, G, Qt, DY and Verifica at their previous values.
            if (Tu > Tm) { csiActionCommand.ShowMessage(component, this, "Pannello radiante insufficiente: scegliere superficie più grande o interasse più piccolo"); return false; }
            // An outlet below room temperature is reported as oversized, for example Ta 20 and Tu
            // 18 stop here, so a run that goes on always has Ta ≤ Tu ≤ Tm.
            if (Tu < Ta) { csiActionCommand.ShowMessage(component, this, "Pannello radiante sovradimensionato: scegliere superficie più piccola o interasse più grande"); return false; }

            // verifica temperatura massima superficiale del pavimento
            setVar("Tp", PannelloRadiante.calcTp(Q, Superficie, Ts));

            // calcola la portata
            setVar("G", PannelloRadiante.calcG(Q, Superficie, Tm - Tu, Rt, Rs, Ta, Ts));

            // verifica il flusso totale
            setVar("Qt", (Tm-Tu) * G * 1.16);

            // perdita di carico
            setVar("DY", PannelloRadiante.calcPdC(L, ImpiantoCollettore.rugosità.bassa, Tm, Di, G));

            // verifica 
            string verifica = "Soddisfatta";
            // Q and Qamb are both in W and are printed with the "0" format, so Q 1200 against Qamb
            // 1300 gives "Potenza insufficiente 1200<1300"; equal values pass.
            if (Q < Qamb ) verifica = "Potenza insufficiente " + Q.ToString("0") + "<" + Qamb.ToString("0");
            setVarS("Verifica",verifica);

            // Returns true whether or not the power check passed; the outcome is visible only in
            // Verifica.
            return true;
        }
        /// <summary>calcolo di una grandezza R</summary>
        /// <param name="sender">oggetto di partenza</param>
        /// <param name="varname">variabile da calcolare</param>
        /// <param name="value">valore di default della grandezza</param>
        /// <returns>calcola la grandezza solicitata</returns>

        public override double calc(object sender, string varname, double value)
        {
            // parametri aggiuntivi
            if (varname.Equals("Qamb")) return (double)csiParser.resolveD(component, "CalcCarichiTermici.Qti");
            else if (varname.Equals("Ta")) return (double)csiParser.resolveD(component, "CalcCarichiTermici.Ti");
            else if (varname.Equals("Superficie")) return (double)csiParser.resolveD(component, "CalcCarichiTermici.Superficie");
            // Any other variable keeps the default passed in; the three names above return the
            // values of the CalcCarichiTermici calculation on the same component, so room load,
            // room temperature and surface follow that calculation.
            return value;
        }
        /// <summary>Richiesta di ricerca</summary>
        /// <param name="sender">oggetto sorgente</param>
        /// <param name="varname">nome della variabile</param>
        /// <param name="value">stringa in input</param>
        /// <returns>stringa in output</returns>
        public override string find(object sender, string varname, string value)
        {
            // intercetta la variabile
            if (varname.Equals("Tipologia"))
            {
                // The list editor is filtered to tipologie in category
                // Materiali.pannelli_radianti; a null result means the user chose nothing, and the
                // caller then receives an empty string.
                object tipologia = csiActionCommand.SelectByListEditor(component, this,
                    "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.pannelli_radianti'", true, component, false);

                if (!object.Equals(tipologia, null))
                {
                    setVar("Tipologia", ((csiTipologia)tipologia).Nome);
                    // Tipologia is stored first because getParametriTipologia looks the record up
                    // by that name; loading at once makes Rt, De, Di, Interasse and possibly q
                    // reflect the new choice before the next recalc.
                    getParametriTipologia();
                    return ((csiTipologia)tipologia).Nome;
                }
                else return "";
            }
            // Variables other than Tipologia return the input string unchanged.
            return value;
        }
        /// <summary>rende invisibili proprietà non utilizzate</summary>
        /// <returns>lista delle proprietà invisibili</returns>
        public override string[] getHideProperties()
        {
            // proprietà invisibili
            List<string> hide = new List<string>();
            // The list is left empty, so every property stays visible.
            return hide.ToArray();
        }
        /// <summary>Caricamento dei parametri in base a tipologia</summary>
        public void getParametriTipologia()
        {
            // Looks up the tipologia named by the Tipologia property; if none is found, all panel
            // parameters keep their current values.
            csiTipologia t = component.getTipologia(Tipologia, true);
            if (!object.Equals(t, null))
            {
                string min = t.getParameterS("Qmin");
                string max = t.getParameterS("Qmax");
                // q is recomputed only when Qmin or Qmax is non-empty, and it uses the current Tm
                // and dT, so changing either of them changes q at the next recalc; with both empty
                // a hand-entered q is kept.
                if (!min.Equals("") || !max.Equals("")) q = PannelloRadiante.getQ(min, max, Tm, dT);
                // Rt, De, Di and Interasse are overwritten on every call, so hand edits to them
                // are replaced while a tipologia is set; Rs is not loaded here.
                Rt = t.getParameter("Rt");
                De = t.getParameter("De");
                Di = t.getParameter("Di");
                Interasse = t.getParameter("Interasse");
            }
        }

        // **********************************************************************
        #region Proprietà Area ambiente
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.W, uSdM.W)]       
        [Range("[0;100000]")]
        [DisplayName("Fabbisogno termico")]
        [Description("Potenza richiesta")]
        [Category(catAmbiente)]
        public double Qamb
        {
            get { return getVarD("Qamb"); }
            // The setter stores the value only when checkRange accepts it, here 0 to 100000 W;
            // otherwise showRange is called and the old value stays. Every ranged setter below
            // follows the same pattern.
            set { if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb"); }
        }

        /// <summary>
        /// Ta can be taken by calc from CalcCarichiTermici.Ti and is the lower bound that recalc
        /// accepts for Tu.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura ambiente")]
        [Description("Temperatura ambiente\r\ntipicamente 20°C")]
        [Category(catAmbiente)]
        public double Ta
        {
            get { return getVarD("Ta"); }
            set { if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta"); }
        }

        /// <summary>
        /// Ts is passed to calcTp and calcG as the temperature of the room below; init sets it
        /// equal to Ta when it is zero.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura ambiente sottostante")]
        [Description("Temperatura ambiente sottostante")]
        [Category(catAmbiente)]
        public double Ts
        {
            get { return getVarD("Ts"); }
            set { if (checkRange("Ts", value)) setVar("Ts", value); else showRange("Ts"); }
        }

        #endregion

        // **********************************************************************
        #region Proprietà solaio

        [SdM(uSdM.mqK_W, uSdM.mqK_W)]
        [Range("[0.001;1.00]")]
        [DisplayName("Resistenza termica superiore")]
        [Description("Resistenza termica totale sopra il pannello")]
        [Category(catSolaio)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rt
        {
            get { return getVarD("Rt"); }
            // getParametriTipologia also assigns through this setter, so a tipologia value outside
            // 0.001 to 1.00 m²K/W triggers showRange and leaves Rt unchanged.
            set { if (checkRange("Rt", value)) setVar("Rt", value); else showRange("Rt"); }
        }

        /// <summary>
        /// The range 0 to 5 admits zero, which recalc then rejects with the resistance message.
        /// </summary>
        [SdM(uSdM.mqK_W, uSdM.mqK_W)]
        [Range("[0;5]")]
        [DisplayName("Resistenza termica sotto pannello")]
        [Description("Resistenza termica del sotto pannello verso il locale sottostante\r\nvedi help per valori tipici")]
        [Category(catSolaio)]
        public double Rs
        {
            get { return getVarD("Rs"); }
            set { if (checkRange("Rs", value)) setVar("Rs", value); else showRange("Rs"); }
        }
        #endregion

        // **********************************************************************
        #region Proprietà pannello
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Tipologia")]
        [Description("Tipologia del pannello")]
        [Category(catPannello)]
        public string Tipologia
        {
            // Only the name is stored; the panel parameters are read from the tipologia by
            // getParametriTipologia.
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }
        /// <summary>
        /// Superficie, 1 to 100 m², multiplies q to give Q and is divided by the pipe spacing in L;
        /// calc can take it from CalcCarichiTermici.Superficie.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.mq, uSdM.mq)]
        [Range("[1;100]")]
        [Description("Superficie")]
        [Category(catPannello)]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie"); }
        }
        /// <summary>
        /// Tm, 35 to 46 °C, is the upper bound for Tu and an input to getQ, calcTu, calcG and
        /// calcPdC.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [Range("[35;46]")]
        [DisplayName("Temperatura di mandata")]
        [Description("Temperatura di mandata")]
        [Category(catProgetto)]
        public double Tm
        {
            get { return getVarD("Tm"); }
            set { if (checkRange("Tm", value)) setVar("Tm", value); else showRange("Tm"); }
        }


        /// <summary>
        /// La is added to the coil length computed in L.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [Range("[0;100]")]
        [DisplayName("Lunghezza adduzione")]
        [Description("Lunghezza adduzione pannello-collettore")]
        [Category(catPannello)]
        public double La
        {
            get { return getVarD("La"); }
            set { if (checkRange("La", value)) setVar("La", value); else showRange("La"); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Range("[8;20]")]
        [DisplayName("Diametro esterno")]
        [Description("Diametro esterno tubo")]
        [Category(catPannello)]
        public double De
        {
            get { return getVarD("De"); }
            // De, Di and Interasse store without checkRange, so values loaded from a tipologia are
            // kept even outside their Range attributes.
            set { setVar("De", value); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [Range("[8;20]")]
        [DisplayName("Diametro interno")]
        [Description("Diametro interno tubo")]
        [Category(catPannello)]
        public double Di
        {
            // Di is the diameter passed to calcPdC for the pressure loss.
            get { return getVarD("Di"); }
            set { setVar("Di", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [Range("[0;100]")]
        [Description("Interasse tra i tubi del pannello")]
        [Category(catPannello)]
        public double Interasse
        {
            // Interasse is used in L as Interasse/100.0 in a divisor, so L is finite only while
            // Interasse is nonzero.
            get { return getVarD("Interasse"); }
            set { setVar("Interasse", value); }
        }

        [SdM(uSdM.W_mq, uSdM.W_mq)]
        [DisplayName("Flusso verso l'alto specifico")]
        [Description("Flusso di calore verso l'alto specifico\r\nSe presente una tipologia è calcolata in automatico")]
        [Category(catPannello)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double q
        {
            // q is in W/m²; recalc stops when it is zero or negative.
            get { return getVarD("q"); }
            set { setVar("q", value); }
        }

        #endregion

        // **********************************************************************
        #region Proprietà progetto
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Salto termico")]
        [Description("Salto termico nel pannello")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double dT
        { get { return getVarD("dT"); } set { setVar("dT", value); } }


        #endregion
        // **********************************************************************
        #region Proprietà Calcolo

        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura uscita pannello")]
        [Description("Temperatura di uscita del pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tu
        { get { return getVarD("Tu"); } }

        /// <summary>
        /// This and the results below have no setter; recalc alone writes them.
        /// </summary>
        [SdM(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura pavimento")]
        [Description("Temperatura in corrispondenza del pavimento")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tp
        { get { return getVarD("Tp"); } }

        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Flusso verso l'alto")]
        [Description("Flusso di calore verso l'alto emesso\r\ndeve risultare maggiore di Qamb")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        { get { return getVarD("Q"); } }

        /// <summary>
        /// Computed as (Tm − Tu) × G × 1.16, for example Tm 40, Tu 35 and G 100 give Qt = 580.
        /// </summary>
        [SdM(uSdM.W, uSdM.W)]
        [DisplayName("Flusso totale")]
        [Description("Flusso di calore verso totale emesso dal pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qt
        { get { return getVarD("Qt"); } }

        [SdM(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata circolante")]
        [Description("Portata")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        { get { return getVarD("G"); } }

        /// <summary>
        /// The getter computes La + Superficie / (Interasse / 100.0), stores it with setVarD and
        /// returns it; for example La 5, Superficie 20 and Interasse 20 give 5 + 20/0.2 = 105.
        /// recalc reads it when calling calcPdC.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [Range("[0;100]")]
        [DisplayName("Lunghezza pannello")]
        [Description("Lunghezza totale del pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L
        { get { return setVarD("L", La + Superficie/(Interasse/100.0)); }}

        /// <summary>
        /// DY comes from L, the low roughness setting, Tm, Di and G.
        /// </summary>
        [SdM(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico nel pannello")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DY
        { get { return getVarD("DY"); } }

        /// <summary>
        /// Holds "Soddisfatta" or the insufficient-power text; an early stop in recalc leaves it
        /// unchanged.
        /// </summary>
        [Description("Verifica")]
        [Category(catCalcolo)]
        public string Verifica
        { get { return getVarS("Verifica"); } }
        #endregion
    }
}
