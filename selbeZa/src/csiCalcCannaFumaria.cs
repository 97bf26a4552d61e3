/*
 * Runs a flue-gas calculation for a heating generator, its flue pipe and its chimney, and exposes
 * inputs, results and pass/fail checks as grid properties. Every property is a typed view over a
 * named variable in the base object's store, read with getVarD/getVarS and written with setVar.
 * recalc builds a fresh ImpiantoSmaltimentoFumi from the input properties, runs calcola, and
 * writes the outputs back into the store under the names the read-only properties read. The
 * verdicts are then computed from those stored outputs, so they reflect the latest run. The nested
 * converter supplies fixed drop-down lists for the four string choices.
 */
//*************************************************
//		csiCalcCannaFumaria
//*************************************************

using System;

namespace selbeZa
{
	/// <summary>
	/// Classe di calcolo della canna fumaria derivata da csiCalcObject
	/// </summary>

	public class csiCalcCannaFumaria: csiCalcObject
	{
		const string catGeneratore = "B) Generatore";
		const string catCanaleFumo = "C) Canale da fumo";
		const string catCamino = "D) Camino";
		/// <summary>
		/// These constants are used as Category names by the check properties below; the prefixes
		/// make the property grid's alphabetical category sort place them after the A) to D)
		/// groups.
		/// </summary>
		const string catVerifiche = "V) Verifiche";
		const string catCasoA = "V.1) Caso A - Generatore a Pot.max e Tmax esterna";
		const string catCasoC = "V.2) Caso C - Generatore a Pot.max e Tmin esterna";
		
		/// <summary>
		/// Holds the model from the latest recalc; it is null until the first call and is replaced,
		/// not reused, on every call.
		/// </summary>
		ImpiantoSmaltimentoFumi impianto = null;
		
		
		/// <summary>
		/// Inizializza una nuova istanza della classe <see cref="csiCalcCannaFumaria"/>.
		/// </summary>
		/// <param name="component">componete padre</param>
		public csiCalcCannaFumaria( csiComponent component):base(component,0)
		{
		}

		/// <summary>
		/// Inizializza una nuova istanza della classe <see cref="csiCalcCannaFumaria"/> specificia l'indice.
		/// </summary>
		/// <param name="component">componete padre</param>
		/// <param name="index">indice dell'oggetto</param>
		public csiCalcCannaFumaria( csiComponent component, int index):base(component,index)
		{
		}

		/// <summary>
		/// Inizializza una nuova istanza della classe <see cref="csiCalcCannaFumaria"/>.
		/// </summary>
		/// <param name="component">componete padre</param>
		/// <param name="index">indice dell'oggetto</param>
		/// <param name="bInit">parametro non utilizzato</param>
		public csiCalcCannaFumaria( csiComponent component, int index, bool bInit):base(component,index)
		{
		}

		/// <summary>
		/// Imposta o recupera i valori di default per il tipo
		/// </summary>
		public override void setDefault()
		{
			// variabili ereditate
			base.setDefault();
		}

		/// <summary>
		/// Gestisce il nome dell'oggetto
		/// </summary>
		public override string objectName()
		{			
			return "CalcCannaFumaria";
		}
		/// <summary>
		/// Gestisce il tipo dell'oggetto
		/// </summary>
		public override int csiType()
		{			
			return 3289;
		}
		/// <summary>
		/// Gestisce l'icona dell'oggetto
		/// </summary>
		/// <param name="mode">Modo</param>
		public override int getIcon(int mode)
		{			
			return 1211;
		}


		/// <summary>
		/// Imposta l'oggetto come oggetto singolo (solo uno per oggetto principale)
		/// </summary>
		public override bool isSingle()
		{
			// è un oggetto singolo
			return true;
		}
		/// <summary>
		/// Esegue il calcolo per l'oggetto corrente
		/// </summary>
		/// <param name="name">nome del report o stringa vuota (può venir ignorata)</param>
		public override bool recalc(string name)
		{
			// A new model per call means no result from an earlier run can leak into this one.
			impianto = new ImpiantoSmaltimentoFumi();
						
			// These are static members, so they are shared by every model; the values set here
			// hold until another calculation sets them again.
			ImpiantoSmaltimentoFumi.sh = 0.5;
			ImpiantoSmaltimentoFumi.se = 1.5;
			ImpiantoSmaltimentoFumi.QUOTA = Altitudine;
			// The same outside temperature is used for both the chimney and the flue pipe.
			impianto.test_cam = Te;
			impianto.test_cf = Te;
			impianto.qnom = Pgen;
			impianto.rend = Rgen;
			impianto.co2p = CO2;
			impianto.TGENER = Tw;
			// Diameters are entered in millimetres and the model takes metres, so each is divided
			// by 1000; for example DiamCF = 150 gives 0.15. The generator outlet diameter is taken
			// from the flue pipe diameter, so it is always the same value as diamcf.
			impianto.dgener = DiamCF / 1000.0;
			impianto.pgener = Pw;
			
			impianto.diamc = DiamCAM / 1000.0;
			impianto.spess_cam = spessCAM / 1000.0;
			impianto.rug_cam = rugCAM / 1000.0;
			// The outer coefficient is fixed at 23.0 for the chimney and at 8.0 for the flue pipe
			// and for alfaest; none of them can be edited.
			impianto.alfaest_cam = 23.0;
			impianto.h = AltCAM;
			impianto.lungh = LenCAM;
			impianto.kconcC = kCAM;
			
			impianto.diamcf = DiamCF / 1000.0;
			impianto.spess_cf = spessCF / 1000.0;
			impianto.rug_cf = rugCF / 1000.0;
			impianto.alfaest_cf = 8.0;
			impianto.lunghcf = LenCF;
			impianto.hf = AltCF;
			impianto.kconcV = kCF;

			impianto.pb = 0.0;
			impianto.alfaest = 8.0;
			
			// calcola must run after every input is assigned and before any output below is read.
			impianto.calcola();
			
			// Each key must match the name read by the matching read-only property, or that
			// property will not show the new result.
			setVar("TuCF", impianto.TUSCCF);
			setVar("PeCF", impianto.prv);
			setVar("Mw", impianto.M);
			
			setVar("TuCAM", impianto.tusc);
			setVar("PeCAM", impianto.pt);

			setVar("Tiob", impianto.tiob);
			setVar("pz", impianto.pz);
			setVar("pze", impianto.pze);
			
			// The dew-point temperature comes from a static helper and depends only on the CO2
			// content passed to the model.
			setVar("Tg", ImpiantoSmaltimentoFumi.trugiada(impianto.co2p));
			
			// This check reads pz and pze back through their properties, so it must follow the
			// setVar calls above. The comparison is strict: equal values give NON VERIFICATO.
			if(pz > pze) setVar("CasoA_P1", "VERIFICATO");
			else setVar("CasoA_P1", "NON VERIFICATO");
			
			// The check needs Tiob and Tg to be stored first, because both are read back from the
			// store. Tiob equal to Tg passes, as the Tiob>=Tg requirement states.
			if(Tiob >= Tg) setVar("CasoC_T1", "VERIFICATO");
			else setVar("CasoC_T1", "NON VERIFICATO");

			// The method returns true on every path; an exception thrown by calcola is not caught
			// here.
			return true;
		}

		/// <summary>
		/// Analizza il text box per fis le variabili da parte del componente
		/// </summary>
		/// <param name="sender">oggetto richedente (pipe)</param>
		/// <param name="varname">varname</param>
		/// <param name="value">value</param>
		public override string find(object sender, string varname, string value)
		{
			// Only variables whose name starts with "Tipologia" open a selection dialog; any other
			// name falls through to the end of the method.
			if (varname.StartsWith("Tipologia"))
			{
				csiTipologia t = null;
				// attiva il dialogo per la selezione dalla lista delle tipologie
				if (!object.Equals(component.cmpTipologie, null))
					t = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.cannefumarie%'", true);

				else
					t = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista Tipologie", 208, "Categoria Like 'Materiali.cannefumarie%'", true,component.getCmpArchivio("tipologie"), false);
				// A dialog closed without a selection returns null, and the method then returns an
				// empty string rather than the old value.
				if (!object.Equals(t, null))
				{
					return t.Nome;
				}

				return "";
			}
			// For names outside the Tipologia family the incoming value is returned unchanged.
			return value;
		}
		
		
		//-------------------------------------------------------------
		// variabili accessibili
		//-------------------------------------------------------------
		
		//----
		#region  A) Generale 

		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.Description("Altitudine")]
		[System.ComponentModel.Category("A) Generale")]
		public double Altitudine
		{
			// Inputs read and write the variable store under their own property name, so that name
			// is also the key recalc relies on.
			get {return getVarD("Altitudine");}
			set	{setVar("Altitudine",value);}
		}
		
		[SdMAttribute(uSdM.gradoc,uSdM.gradoc)]
		[System.ComponentModel.Description("Temperatura esterna dell'aria")]
		[System.ComponentModel.Category("A) Generale")]
		public double Te
		{
			get {return getVarD("Te");}
			set	{setVar("Te",value);}
		}
		
		[System.ComponentModel.Description("Funzionamento")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Funzionamento
		{
			// getCheckString is given the first entry of the generator-type list as its default
			// value; the entry can be picked from the drop-down that objStringConverter supplies.
			get {return getCheckString("Funzionamento",ImpiantoSmaltimentoFumi._ListofTipoFunzionamento[0]);}
			set {setVar("Funzionamento",value);}
		}
		
		[System.ComponentModel.Description("Verifica")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Verifica
		{
			// The default passed here is the first entry of the verification-type list.
			get {return getCheckString("Verifica",ImpiantoSmaltimentoFumi._ListofTipoVerificaUNI13384[0]);}
			set {setVar("Verifica",value);}
		}
		#endregion

		//----
		#region  B) Generatore di calore  

		[System.ComponentModel.Description("Generatore")]
		[System.ComponentModel.Category("B) Generatore")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Generatore
		{
			get {return getCheckString("Generatore",ImpiantoSmaltimentoFumi._ListofTipoGeneratore[0]);}
			set {setVar("Generatore",value);}
		}
		
		[System.ComponentModel.Description("Combustibile")]
		[System.ComponentModel.Category("B) Generatore")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Combustibile
		{
			get {return getCheckString("Combustibile",ImpiantoSmaltimentoFumi._ListofTipoCombustibile[0]);}
			set {setVar("Combustibile",value);}
		}

		[SdMAttribute(uSdM.kW,uSdM.kW)]
		[System.ComponentModel.DisplayName("Potenza nominale")]
		[System.ComponentModel.Description("Potenza nominale")]
		[System.ComponentModel.Category("B) Generatore")]
		public double Pgen
		{
			// recalc passes this value to the model as qnom, and Rgen as rend.
			get {return getVarD("Pgen");}
			set {setVar("Pgen",value);}
		}
		[System.ComponentModel.DisplayName("Rendimento")]
		[System.ComponentModel.Description("Rendimento")]
		[System.ComponentModel.Category("B) Generatore")]
		public double Rgen
		{
			get {return getVarD("Rgen");}
			set {setVar("Rgen",value);}
		}
		[SdMAttribute(uSdM.gradoc,uSdM.gradoF)]
		[System.ComponentModel.DisplayName("Temperatura fumi")]
		[System.ComponentModel.Description("Temperatura dei fumi")]
		[System.ComponentModel.Category("B) Generatore")]
		public double Tw
		{
			// recalc passes this value to the model as TGENER; CO2 is passed as co2p, which also
			// drives the dew-point temperature Tg.
			get {return getVarD("Tw");}
			set {setVar("Tw",value);}
		}
		
		[System.ComponentModel.DisplayName("tenore CO2 fumi")]
		[System.ComponentModel.Description("Tenore CO2 dei fumi [%]")]
		[System.ComponentModel.Category("B) Generatore")]
		public double CO2
		{
			get {return getVarD("CO2");}
			set {setVar("CO2",value);}
		}
		
		[SdMAttribute(uSdM.Pa,uSdM.Pa)]
		[System.ComponentModel.DisplayName("Tiraggio minimo")]
		[System.ComponentModel.Description("Tiraggio minimo")]
		[System.ComponentModel.Category("B) Generatore")]
		public double Pw
		{
			// recalc passes this value to the model as pgener.
			get {return getVarD("Pw");}
			set {setVar("Pw",value);}
		}
		[SdMAttribute(uSdM.kg_sec,uSdM.kg_sec)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[DecimalAttribute(4)]
		[System.ComponentModel.DisplayName("Portata massica fumi")]
		[System.ComponentModel.Description("Portata massica dei fumi")]
		[System.ComponentModel.Category("B) Generatore")]
		public double Mw
		{
			// This property is read-only; recalc writes it from the model's M output, and the grid
			// shows it with four decimals.
			get {return getVarD("Mw");}
		}
		#endregion
		
		//--------
		#region  C) Canale da fumo  
		
		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Diametro")]
		[System.ComponentModel.Description("Diametro")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double DiamCF
		{
			// recalc uses this value twice, for the flue pipe diameter and for the generator
			// outlet diameter, both after dividing by 1000.
			get {return getVarD("DiamCF");}
			set {setVar("DiamCF",value);}
		}
		
		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Spessore")]
		[System.ComponentModel.Description("Spessore")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double spessCF {
			get {return getVarD("spessCF");}
			set {setVar("spessCF",value);}
		}
		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Rugosità")]
		[System.ComponentModel.Description("Rugosità")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double rugCF {
			// Roughness is entered in millimetres and also divided by 1000 before it reaches the
			// model.
			get {return getVarD("rugCF");}
			set {setVar("rugCF",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.DisplayName("Dislivello")]
		[System.ComponentModel.Description("Dislivello")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double AltCF {
			// AltCF becomes the model's hf, and LenCF becomes lunghcf.
			get {return getVarD("AltCF");}
			set {setVar("AltCF",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.DisplayName("Lunghezza")]
		[System.ComponentModel.Description("Sviluppo")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double LenCF {
			get {return getVarD("LenCF");}
			set {setVar("LenCF",value);}
		}
		[System.ComponentModel.DisplayName("Accidentalità")]
		[System.ComponentModel.Description("Accidentalità")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double kCF {
			// recalc passes this value to the model as kconcV; the chimney value kCAM goes to
			// kconcC.
			get {return getVarD("kCF");}
			set {setVar("kCF",value);}
		}

		[SdMAttribute(uSdM.gradoc,uSdM.gradoc)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Temperatura di uscita")]
		[System.ComponentModel.Description("Temperatura di uscita")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double TuCF {
			// recalc fills this value from TUSCCF, and it fills PeCF from prv.
			get {return getVarD("TuCF");}
		}
		
		[SdMAttribute(uSdM.Pa,uSdM.Pa)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Perdite totali")]
		[System.ComponentModel.Description("Perdite totali")]
		[System.ComponentModel.Category("C) Canale da fumo")]
		public double PeCF {
			get {return getVarD("PeCF");}
		}
		#endregion
		
		//------
		#region  D) Camino 

		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Diametro")]
		[System.ComponentModel.Description("Diametro")]
		[System.ComponentModel.Category("D) Camino")]
		public double DiamCAM
		{
			// This value is divided by 1000 before it is assigned to diamc.
			get {return getVarD("DiamCAM");}
			set {setVar("DiamCAM",value);}
		}
		
		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Spessore")]
		[System.ComponentModel.Description("Spessore")]
		[System.ComponentModel.Category("D) Camino")]
		public double spessCAM {
			get {return getVarD("spessCAM");}
			set {setVar("spessCAM",value);}
		}
		[SdMAttribute(uSdM.mm,uSdM.inch)]
		[System.ComponentModel.DisplayName("Rugosità")]
		[System.ComponentModel.Description("Rugosità")]
		[System.ComponentModel.Category("D) Camino")]
		public double rugCAM {
			get {return getVarD("rugCAM");}
			set {setVar("rugCAM",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.DisplayName("Dislivello")]
		[System.ComponentModel.Description("Dislivello")]
		[System.ComponentModel.Category("D) Camino")]
		public double AltCAM {
			// AltCAM goes to the model as h, and LenCAM goes to lungh.
			get {return getVarD("AltCAM");}
			set {setVar("AltCAM",value);}
		}
		[SdMAttribute(uSdM.m,uSdM.m)]
		[System.ComponentModel.DisplayName("Lunghezza")]
		[System.ComponentModel.Description("Sviluppo")]
		[System.ComponentModel.Category("D) Camino")]
		public double LenCAM {
			get {return getVarD("LenCAM");}
			set {setVar("LenCAM",value);}
		}
		[System.ComponentModel.DisplayName("Accidentalità")]
		[System.ComponentModel.Description("Accidentalità")]
		[System.ComponentModel.Category("D) Camino")]
		public double kCAM {
			get {return getVarD("kCAM");}
			set {setVar("kCAM",value);}
		}
		[SdMAttribute(uSdM.gradoc,uSdM.gradoc)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Temperatura di uscita")]
		[System.ComponentModel.Description("Temperatura di uscita")]
		[System.ComponentModel.Category("D) Camino")]
		public double TuCAM {
			// recalc fills these two chimney results from the model's tusc and pt outputs.
			get {return getVarD("TuCAM");}
		}
		[SdMAttribute(uSdM.Pa,uSdM.Pa)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Perdite totali")]
		[System.ComponentModel.Description("Perdite totali")]
		[System.ComponentModel.Category("D) Camino")]
		public double PeCAM {
			get {return getVarD("PeCAM");}
		}
		#endregion

		//-------
		#region V) Verifiche
		
		[SdMAttribute(uSdM.Pa, uSdM.Pa)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("PZ")]
		[System.ComponentModel.Description("Pressione pz")]
		[System.ComponentModel.Category(catVerifiche)]
		public double pz
		{
		    // pz and pze are compared by recalc to produce the CasoA_P1 verdict.
		    get { return getVarD("pz"); }
		}
		
		[SdMAttribute(uSdM.Pa, uSdM.Pa)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("PZE")]
		[System.ComponentModel.Description("Pressione pze")]
		[System.ComponentModel.Category(catVerifiche)]
		public double pze
		{
		    get { return getVarD("pze"); }
		}
		
		[SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Temp. parete (Tiob)")]
		[System.ComponentModel.Description("Temperatura della parete interna")]
		[System.ComponentModel.Category(catVerifiche)]
		public double Tiob
		{
		    // Tiob is compared with Tg by recalc to produce the CasoC_T1 verdict.
		    get { return getVarD("Tiob"); }
		}
		
		[SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		[System.ComponentModel.DisplayName("Temp. di rugiada (Tg)")]
		[System.ComponentModel.Description("Temperatura di rugiada")]
		[System.ComponentModel.Category(catVerifiche)]
		public double Tg
		{
		    get { return getVarD("Tg"); }
		}
		
		[System.ComponentModel.DisplayName("Pz>=Pze")]
		[System.ComponentModel.Description("Requisito pressioni: Pz>=Pze")]
		[System.ComponentModel.Category(catCasoA)]
		public string CasoA_P1
		{
			// Holds "VERIFICATO" or "NON VERIFICATO", as written by the last recalc.
			get {return getVarS("CasoA_P1");}
		}

		[System.ComponentModel.DisplayName("Tiob>=Tg")]
		[System.ComponentModel.Description("Requisito temperature: Tiob>=Tg")]
		[System.ComponentModel.Category(catCasoC)]
		public string CasoC_T1
		{
			// This verdict is written the same way by recalc, from the temperature comparison.
			get {return getVarS("CasoC_T1");}
		}

		#endregion

		
		/// <summary>
		/// Classe per la gestione delle stringhe in converter
		/// </summary>
		public class objStringConverter: System.ComponentModel.StringConverter
		{
			
			/// <summary>
			/// gestione dei messaggi per i valori standard
			/// </summary>


			public override bool GetStandardValuesSupported(
				System.ComponentModel.ITypeDescriptorContext context
				)
			{
				// Returning true makes the property grid show a drop-down list for every property
				// that uses this converter.
				return true;
			}
			
			/// <summary>
			/// gestione per i valori standard lista
			/// </summary>
			public override bool GetStandardValuesExclusive(
				System.ComponentModel.ITypeDescriptorContext context
				)
			{
				// Exclusive values turn the drop-down into a fixed pick list, so the user cannot
				// type free text.
				return true;
			}
			
			/// <summary>
			/// gestione dei messaggi lista per i valori standard
			/// </summary>
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// The list is chosen by the property's name, so renaming Generatore, Combustibile,
				// Funzionamento or Verifica means changing the matching string here. Any other
				// property using this converter gets null.
				if (context.PropertyDescriptor.Name.Equals("Generatore"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoGeneratore);
				else if (context.PropertyDescriptor.Name.Equals("Combustibile"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoCombustibile);
				else if (context.PropertyDescriptor.Name.Equals("Funzionamento"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoFunzionamento);
				else if (context.PropertyDescriptor.Name.Equals("Verifica"))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(ImpiantoSmaltimentoFumi._ListofTipoVerificaUNI13384);
				else
					return null;
			}
		}
		
	}
}
