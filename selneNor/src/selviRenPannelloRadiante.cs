/*
 * Sizes a radiant floor panel. calc can pull the room load, room temperature and area from the
 * CalcCarichiTermici values. Choosing a panel type through find loads the pipe data and the
 * specific upward flux q via getParametriTipologia. recalc then checks the resistances and q, and
 * computes the upward output Q and the outlet temperature Tu. If Tu lies between Ta and Tm, it
 * goes on to compute the floor temperature, flow rate, total output, pressure drop and a pass/fail
 * text. Results are stored with setVar and exposed through read-only properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using selneNor.core;


namespace selneNor
{
	public class selviRenPannelloRadiante : selviRenObject
	{
		public  const string			catAmbiente="B) Ambiente";
		public  const string			catSolaio="C) Solaio";
		public  const string			catPannello="D) Pannello";
		public  const string			catProgetto="E) Progetto";
		public  const string			catCalcolo="F) Calcolo";

		public selviRenPannelloRadiante(csiComponent component) : base(component, 0)
		{	
		}
		/// <summary>
		/// Only this indexed constructor calls init; the single-argument one leaves the defaults
		/// unapplied.
		/// </summary>
		public selviRenPannelloRadiante(csiComponent component, int index) : base(component, index)
		{	init();
		}
		public override void setDefault()
		{	base.setDefault();
		}
		/// <summary>
		/// Does not call base.init. Ta is defaulted first so that a zero Ts copies the room
		/// temperature, giving 20 for both on a fresh object.
		/// </summary>
		public override void init() 
		{
	        if (Ta==0)						Ta=20;
	        if (Ts==0)						Ts=Ta;
        }
		public override string objectName()  
		{ return "CalcPannelloRadiante"; 
		}
		public override int csiType()  
		{ return 3288; 
		}
		public override int getIcon(int mode)
		{	return 1134;
		}
		public override bool recalc(string name)
		{

			// The "@create" pass returns immediately, so no computation or message happens while
			// the object is being created.
			if (name.Equals("@create"))	return true;
	        // Reloads the type parameters first so the checks below see the Rt and q of the
	        // current Tipologia. Rs is never loaded from the type and must be entered by hand.
	        getParametriTipologia();
	        if (Rt==0 || Rs==0)
	        {csiActionCommand.ShowMessage(component, this, "Parametri di resistenza non corretti");
		        return true;
	        }
	        if (q<=0)
	        {csiActionCommand.ShowMessage(component, this, "Valore del flusso verso l'alto specifico (q) non corretto");
		        return true;
	        }

            // Upward output is the specific flux times the area, e.g. q=80 over 15 m² gives 1200.
            // It must be stored before the reads of Q below.
            setVar("Q", q * Superficie);
            setVar("Tu", selviRen.PannelloRadiante.calcTu(dT, Ta, Tm));
	        // Tu must lie between Ta and Tm inclusive. Outside that range recalc returns false
	        // right after the message, leaving Tp, G, Qt, DY and Verifica at their previous stored
	        // values.
	        if (Tu>Tm)
	        {	csiActionCommand.ShowMessage(component, this, "Pannello radiante insufficiente: scegliere superficie più grande o interasse più piccolo");
		        return false;
	        }
	        if (Tu<Ta)
	        {	csiActionCommand.ShowMessage(component, this, "Pannello radiante sovradimensionato: scegliere superficie più piccola o interasse più grande");
		        return false;
	        }

            // Tp and G use the Q stored above. G must be stored before Qt reads it on the next
            // line.
            setVar("Tp", selviRen.PannelloRadiante.calcTp(Q, Superficie, Ts));
            setVar("G", selviRen.PannelloRadiante.calcG(Q, Superficie, Tm - Tu, Rt, Rs, Ta, Ts));
            // Total output from the water temperature drop, e.g. Tm=40, Tu=35 and G=100 give
            // 5*100*1.16 = 580.
            setVar("Qt", (Tm - Tu) * G * 1.16);
            // L is read through its getter, which recomputes and stores it from La, Superficie and
            // Interasse before the pressure drop is calculated.
            setVar("DY", selviRen.PannelloRadiante.calcPdC(L, selviRen.ImpiantoCollettore.rugosità.bassa, Tm, Di, G));
            string verifica = "Soddisfatta";
	        // Both values are formatted with no decimals, e.g. Q=1234.6 and Qamb=1500 give
	        // "Potenza insufficiente 1235<1500".
	        if (Q<Qamb)		verifica="Potenza insufficiente "+Q.ToString("0")+"<"+Qamb.ToString("0");
            setVarS("Verifica", verifica);
	        return true;
		}
		public override double calc(object sender, string varname, double value)
		{
	        // Each calc-enabled input is resolved against the component from the matching
	        // CalcCarichiTermici value: Qamb from Qti, Ta from Ti and Superficie from Superficie.
	        // Other names keep the incoming value.
	        if (varname.Equals("Qamb"))			return csiParser.resolveD(component, "CalcCarichiTermici.Qti");
	        else if (varname.Equals("Ta"))		return csiParser.resolveD(component, "CalcCarichiTermici.Ti");
            else if (varname.Equals("Superficie")) return csiParser.resolveD(component, "CalcCarichiTermici.Superficie");
	        else return value;
        }

		public override string find(object sender, string varname, string value)
		{ 
	        // Opens a list editor limited to types whose Categoria matches
	        // 'Materiali.pannelli_radianti'. On a selection it stores the name, reloads the type
	        // parameters and returns the name; on cancel it returns an empty string.
	        if (varname.Equals("Tipologia"))
	        {	csiTipologia tip=(csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista Tipologie", 208,
				        "Categoria Like 'Materiali.pannelli_radianti'", true,
				        component, false);
		        if (!object.Equals(tip, null))
		        {	setVar("Tipologia", tip.Nome);
			        getParametriTipologia();
			        return tip.Nome;
		        }
		        else return "";
	        }
	        else return value;
		}
	    public void		getParametriTipologia()
	    {csiTipologia	tip=component.getTipologia(Tipologia, true);
		    // When the named type is not found, nothing is changed and the current values stay.
		    if (!object.Equals(tip, null))
		    {	string qmin=tip.getParameterS("Qmin");
			    string qmax=tip.getParameterS("Qmax");
			    // q is recomputed from Qmin and Qmax at the current Tm and dT only when at least
			    // one of them is non-empty; otherwise a manually entered q is kept.
			    if (!qmin.Equals("") || !qmax.Equals(""))
                    q = selviRen.PannelloRadiante.getQ(qmin, qmax, Tm, dT);
		        // Rt goes through its setter, so a value that checkRange refuses is not stored and
		        // showRange is called instead. De, Di and Interasse are stored without checks.
		        Rt=tip.getParameter("Rt");
		        De=tip.getParameter("De");
		        Di=tip.getParameter("Di");
		        Interasse=tip.getParameter("Interasse");
		    }
		}
        /// <summary>
        /// Returns an empty list, so no property is hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideproperties = new List<string>();
            return hideproperties.ToArray();
        }

        #region proprietà
        #region Categoria: Ambiente
		[Category(catAmbiente),
		Description("Potenza richiesta"),
		DisplayName("Fabbisogno termico"),
		Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
		RangeAttribute("[0;100000]"),
		SdMAttribute(uSdM.W, uSdM.W)
		]
		public double Qamb
		{
			get { return getVarD("Qamb"); }
			set {if (checkRange("Qamb", value)) setVar("Qamb", value); else showRange("Qamb");}
		}
		[Category(catAmbiente),
		Description("Temperatura ambiente\r\ntipicamente 20°C"),
		DisplayName("Temperatura ambiente"),
		Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
		public double Ta
		{
			get { return getVarD("Ta"); }
			set {if (checkRange("Ta", value)) setVar("Ta", value); else showRange("Ta");}
		}
		[Category(catAmbiente),
		Description("Temperatura ambiente sottostante"),
		DisplayName("Temperatura ambiente sottostante"),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
		public double Ts
		{	get { return getVarD("Ts"); }
			set {if (checkRange("Ts", value)) setVar("Ts", value); else showRange("Ts");}
		}
        #endregion

        #region Categoria: Solaio
		[Category(catSolaio),
		Description("Resistenza termica totale sopra il pannello"),
		DisplayName("Resistenza termica superiore"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		RangeAttribute("[0.001;1.00]"),
		SdMAttribute(uSdM.mqK_W, uSdM.mqK_W)
		]
		public double Rt
		{
			get { return getVarD("Rt");}
			set {if (checkRange("Rt", value)) setVar("Rt", value); else showRange("Rt");}
		}
		[Category(catSolaio),
		Description("Resistenza termica del sotto pannello verso il locale sottostante\r\nvedi help per valori tipici"),
		DisplayName("Resistenza termica sotto pannello"),
		RangeAttribute("[0;5]"),
		SdMAttribute(uSdM.mqK_W, uSdM.mqK_W)
		]
		public double Rs
		{	get { return getVarD("Rs"); }
			set { if (checkRange("Rs", value)) setVar("Rs", value); else showRange("Rs"); }
		}
        #endregion

        #region Categoria: Pannello
		[Category(catPannello),
		Description("Tipologia del pannello"),
		DisplayName("Tipologia"),
		Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))
		]
		public string Tipologia
		{
			get { return getVarS("Tipologia"); }
			set { setVar("Tipologia", value); }
		}
		[Category(catPannello),
		Description("Superficie"),
		Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
		RangeAttribute("[1;100]"),
		SdMAttribute(uSdM.mq, uSdM.mq)
		]
		public double Superficie
		{	get { return getVarD("Superficie");}
			set { if (checkRange("Superficie", value)) setVar("Superficie", value); else showRange("Superficie"); }
		}
		[Category(catPannello),
        Description("Lunghezza adduzione pannello-collettore"),
        DisplayName("Lunghezza adduzione"),
        RangeAttribute("[0;100]"),
        SdMAttribute(uSdM.m, uSdM.m)
        ]
        public double La
        {
            get { return getVarD("La"); }
            set { if (checkRange("La", value)) setVar("La", value); else showRange("La"); }
        }
        [Category(catPannello),
		Description("Diametro esterno tubo"),
		DisplayName("Diametro esterno"),
		RangeAttribute("[8;20]"),
		SdMAttribute(uSdM.mm, uSdM.mm)
		]
        public double De
        {
            get { return getVarD("De"); }
            set { setVar("De", value); }
        }
        [Category(catPannello),
		Description("Diametro interno tubo"),
		DisplayName("Diametro interno"),
		RangeAttribute("[8;20]"),
		SdMAttribute(uSdM.mm, uSdM.mm)
		]
        public double Di
        {
            get { return getVarD("Di"); }
            set { setVar("Di", value); }
        }
		[Category(catPannello),
		Description("Interasse tra i tubi del pannello"),
		RangeAttribute("[0;100]"),
		SdMAttribute(uSdM.m, uSdM.m)
		]
        public double Interasse
        {
            get { return getVarD("Interasse"); }
            set { setVar("Interasse", value); }
        }
		[Category(catPannello),
		Description("Flusso di calore verso l'alto specifico\r\nSe presente una tipologia è calcolata in automatico"),
        DisplayName("Flusso verso l'alto specifico"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.W_mq, uSdM.W_mq)
		]
        public double q
        {
            get { return getVarD("q"); }
            set { setVar("q", value); }
        }
        #endregion

        #region Categoria: Progetto
		[Category(catProgetto),
		Description("Temperatura di mandata"),
		DisplayName("Temperatura di mandata"),
		RangeAttribute("[35;46]"),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
        public double Tm
        {
            get { return getVarD("Tm"); }
            set { if (checkRange("Tm", value)) setVar("Tm", value); else showRange("Tm"); }
        }
		[Category(catProgetto),
		Description("Salto termico nel pannello"),
		DisplayName("Salto termico"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
        public double dT
        {
            get { return getVarD("dT"); }
            set { setVar("dT", value); }
        }
        #endregion

        #region Categoria: Calcolo
		[Category(catCalcolo),
		Description("Temperatura di uscita del pannello"),
		DisplayName("Temperatura uscita pannello"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
		public double Tu
		{
			get { return getVarD("Tu"); }
		}
		[Category(catCalcolo),
		Description("Temperatura in corrispondenza del pavimento"),
		DisplayName("Temperatura pavimento"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.gradoc, uSdM.gradoc)
		]
        public double Tp
        {
            get { return getVarD("Tp"); }
        }
		[Category(catCalcolo),
		Description("Flusso di calore verso l'alto emesso\r\ndeve risultare maggiore di Qamb"),
		DisplayName("Flusso verso l'alto"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.W, uSdM.W)
		]
        public double Q
        {
            get { return getVarD("Q"); }
        }
		[Category(catCalcolo),
		Description("Flusso di calore verso totale emesso dal pannello"),
		DisplayName("Flusso totale"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.W, uSdM.W)
		]
        public double Qt
        {
            get { return getVarD("Qt"); }
        }
		[Category(catCalcolo),
		Description("Portata"),
		DisplayName("Portata circolante"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.litri_h, uSdM.litri_h)
		]
        public double G
        {
            get { return getVarD("G"); }
        }
		[Category(catCalcolo),
		Description("Lunghezza totale del pannello"),
		DisplayName("Lunghezza pannello"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		RangeAttribute("[0;100]"),
		SdMAttribute(uSdM.m, uSdM.m)
		]
        public double L
        {
            // Panel length is the feed length plus the area divided by the pipe spacing, with
            // Interasse divided by 100. For example, La=5, Superficie=20 and Interasse=20 give 5 +
            // 20/0.2 = 105. Each read stores the result as L.
            get { return setVarD("L", La + Superficie / (Interasse / 100.0)); }
        }
		[Category(catCalcolo),
		Description("Perdita di carico nel pannello"),
		DisplayName("Perdita di carico"),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.kPa, uSdM.kPa)
		]
        public double DY
        {
            get { return getVarD("DY"); }
        }

		[Category(catCalcolo),
		Description("Verifica")
		]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #endregion
        #endregion
    }
}
