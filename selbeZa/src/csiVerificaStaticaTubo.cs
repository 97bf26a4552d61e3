/*
 * Holds the inputs and results of a static check on a buried pipe and runs that check through the
 * CondInt routines. Values are stored as named variables through getVar and setVar. Inputs come
 * from the property grid, from the pipe and soil catalogues through the change handlers, or from a
 * linked pipe and vertex through reload. recalc then writes the inputs into CondInt fields, calls
 * the routine chosen by getTipoCalcolo and stores the outputs and verdict texts back. The static
 * method list is rebuilt whenever the static behaviour changes, so init must run before
 * MetodoCalcolo is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>Verifica statica tubo
	/// <para><image url="../pic/csi/docs/csiVerificaStaticaTubo.jpg" scale="0.8" /></para>
	/// </summary>
	/// <category> csi </category>
	public class csiVerificaStaticaTubo : csiObject
	{
		/// <summary>
		/// init fills this from the base types of category "Terreni". Being static, the list is
		/// shared by every instance.
		/// </summary>
		static public string[] _ListofTerreni = null;
		/// <summary>
		/// Index 0 is the default. reload assigns index 0 to _CN_EMTI_INTERRATO pipes and index 1
		/// to _CN_CONDOTTA_MANDATA pipes; the check itself only tests whether the text contains
		/// "pressione" or "libero".
		/// </summary>
		static public string[] _ListofTipoCondotta = { "Condotta a pelo libero", "Condotta in pressione" };
		/// <summary>
		/// getTipoCalcolo compares against these exact texts, and calcolaRigidezza picks index 0
		/// when CalcRG returns 0 and index 1 otherwise. Renaming an entry therefore changes which
		/// method runs.
		/// </summary>
		static public string[] _ListofComportamentoStatico = { "Condotta rigida", "Condotta flessibile" };
		/// <summary>
		/// Stays null until onChangeComportamentoStatico builds it, and reading MetodoCalcolo
		/// before then throws on the index. Because it is static, switching the behaviour on one
		/// record swaps the method list offered for every record.
		/// </summary>
		static public string[] _ListofMetodoCalcolo = null;

		public const string catGenerale			= "A) Caratteristiche generali";
		public const string catCondotta			= "B) Caratteristiche della condotta";
		/// <summary>
		/// getHideProperties hides the properties in this category unless ComportamentoStatico
		/// contains "flessibile".
		/// </summary>
		public const string catCondFlessibile	= "B.1) Condotta flessibile";
		/// <summary>
		/// getHideProperties hides the properties in this category unless MetodoCalcolo contains
		/// "AWWA".
		/// </summary>
		public const string catCondFlessibileAWWA= "B.2) Condotta flessibile (AWWA)";
		public const string catTerreno			= "C) Caratteristiche del terreno";
		public const string catPosa				= "D) Caratteristiche di posa";
		public const string catSovrMobili		= "E) Caratteristiche dei sovraccarichi mobili";
		/// <summary>
		/// TipoConvoglio and QmaxRuota in this category are hidden while calcSovrConc is false.
		/// </summary>
		public const string catSovrConc			= "E.1) Sovraccarichi concentrati";
		public const string catSovrDistr		= "E.2) Sovraccarichi distribuiti";
		public const string catVerifica			= "V) Verifica";

		#region Proprieta'
		/// <summary>Nome del tratto</summary> 
		[Description("Nome del tratto")]
		[Category(catGenerale), Position(1,1)]
		public		string			Nome						
			{ get { return getVarS( "Nome" ); } 
			  // An empty Nome also has effects: recalc reloads from the Link and skips the check,
			  // and getCheck rejects the record.
			  set { setVar( "Nome", value ); } }	

		/// <summary>Tipo di condotta</summary> 
		[DisplayName("Tipo di condotta")]
		[Description("Tipo di condotta")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		public		string			TipoCondotta						
			{ get { return getCheckString( "TipoCondotta", _ListofTipoCondotta[ 0 ] ); } 
			  // Any change clears Fatt1, Fatt2 and VerificaPress, so pressure results from the
			  // previous type are not shown.
			  set { setVar( "TipoCondotta", value ); onChangeTipoCondotta(); } }	

		/// <summary>Pressione di esercizio</summary> 
		[DisplayName("Pressione di esercizio")]
		[Description("Pressione di esercizio")]
		[Category(catGenerale), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.mca, uSdM.mca )]
		public		double			Pe						
			{ get { return getVarD( "Pe" ); } 
			  // Used only when TipoCondotta contains "pressione". calc_verificaStaticaTubo then
			  // passes Pe divided by 10.33 as CondInt.tubaz_PressIdr.
			  set { setVar( "Pe", value ); } }	
			  
		/// <summary>Comportamento statico</summary> 
		[DisplayName("Comportamento statico")]
		[Description("Comportamento statico della condotta")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		[Refresh( true, false, false )]
		public		string			ComportamentoStatico						
			{ get { return getCheckString( "ComportamentoStatico", _ListofComportamentoStatico[ 0 ] ); } 
			  // The setter rebuilds the method list first, then sets CoeffEla to "-", because a
			  // stiffness value from calcolaRigidezza no longer matches a class chosen by hand.
			  // calcolaRigidezza writes this variable with setVar so that this reset does not run.
			  set { setVar( "ComportamentoStatico", value ); onChangeComportamentoStatico(); setVar("CoeffEla","-"); } }	

		/// <summary>Coefficiente di elasticità</summary> 
		[DisplayName("Coeff. di elasticità")]
		[Description("Coeff. di elasticità")]
		[Category(catGenerale)]
		public		string			CoeffEla						
			{ get { return getVarS( "CoeffEla" ); } 
			}

		/// <summary>Metodo di Calcolo</summary> 
		[DisplayName("Metodo di calcolo")]
		[Description("Metodo di calcolo")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		[Refresh( true, false, false )]
		public		string			MetodoCalcolo						
			{ get { return getCheckString( "MetodoCalcolo", _ListofMetodoCalcolo[ 0 ] ); } 
			  // Stored as given. getTipoCalcolo matches it by substring ("SLU", "francese",
			  // "AWWA", "Spangler") together with ComportamentoStatico.
			  set { setVar( "MetodoCalcolo", value ); } }

		/// <summary>Rigidità</summary> 
		[Description("Rigidità")]
		[Category(catGenerale), Browsable(false)]
		public		double			RIG						
			{ get { return getVarD( "RIG" ); } 
			}

		/// <summary>Tipologia tubo</summary> 
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Tubazione")]
		[Category(catCondotta)]
		public		string			Tubazione						
			{ get { return getVarS( "Tubazione" ); } 
			  // Choosing a pipe type also overwrites spessore, diametro, ModuloE, psTubazione and
			  // Materiale from the catalogue entry, so values typed in before it are lost.
			  set { setVar( "Tubazione", value ); onChangeTubazione(); } }	

		/// <summary>Materiale</summary> 
		[Description("Materiale")]
		[Category(catCondotta), TypeConverter(typeof(objStringConverter))]
		public		string			Materiale						
			{ get { return getCheckString( "Materiale", CondInt._ListofMateriali[ 0 ] ); } 
			  // Defaults to the first entry of CondInt._ListofMateriali. When the linked type has
			  // no Et, reload passes this text to CondInt.getModuloE to get a modulus.
			  set { setVar( "Materiale", value ); } }

		/// <summary>diametro tubazione</summary> 
		[Description("Diametro")]
		[Category(catCondotta)]
		[SdM(uSdM.mm,uSdM.inch)]
		public		double			diametro						
			{ get { return getVarD( "diametro" ); } 
			  // recalc runs the check only when this is above 0. draw uses it divided by 1000 when
			  // no linked shape exists.
			  set { setVar( "diametro", value ); } }	

		/// <summary>spessore tubazione</summary> 
		[Description("Spessore")]
		[Category(catCondotta)]
		[SdM(uSdM.mm,uSdM.inch)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			spessore						
			{ get { return getVarD( "spessore" ); } 
			  // Passed to CondInt.tubaz_Spessore by both calc_verificaStaticaTubo and
			  // calcolaRigidezza.
			  set { setVar( "spessore", value ); } }		

		/// <summary>ModuloE tubazione</summary> 
		[Description("Modulo elastico")]
		[Category(catCondotta)]
		[SdM(uSdM.MPa,uSdM.MPa)]
		public		double			ModuloE						
			{ get { return getVarD( "ModuloE" ); } 
			  // A value of 0 stops both calc_verificaStaticaTubo and calcolaRigidezza before
			  // CondInt is called, so results from an earlier run stay in the record.
			  set { setVar( "ModuloE", value ); } }	

		/// <summary>Peso specifico tubazione</summary> 
		[DisplayName("Peso specifico")]
		[Description("Peso specifico della tubazione")]
		[Category(catCondotta)]
		[SdM( uSdM.kN_mc, uSdM.kN_mc )]
		public		double			psTubazione						
			{ get { return getVarD( "psTubazione" ); } 
			  // Passed to CondInt.tubaz_ps before every check.
			  set { setVar( "psTubazione", value ); } }	

		/// <summary>Fattore di ritardo</summary> 
		[Description("Fattore di ritardo\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			De						
			{ get { return getVarD( "De" ); } 
			  // Passed to CondInt.tubaz_fattR by both flexible methods. The instance setDefault
			  // puts 1.50 here when the value is 0.
			  set { setVar( "De", value ); } }	

		/// <summary>Coefficiente di inflessione</summary> 
		[Description("Coefficiente di inflessione\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Kx						
			{ get { return getVarD( "Kx" ); } 
			  // Passed to CondInt.tubaz_coeff_Kx. setDefault fills 0.10 only when the value is 0,
			  // while reload always writes 0.103.
			  set { setVar( "Kx", value ); } }	

		/// <summary>Parametro Ka</summary> 
		[Description("Parametro Ka\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Ka						
			{ get { return getVarD( "Ka" ); } 
			  // Passed to CondInt.tubaz_Ka by the AWWA and Spangler branches alike.
			  set { setVar( "Ka", value ); } }	

		/// <summary>Parametro Da</summary> 
		[Description("Parametro Da\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Da						
			{ get { return getVarD( "Da" ); } 
			  // Passed to CondInt.tubaz_Da by both flexible methods; reload resets it to 0.
			  set { setVar( "Da", value ); } }	

		/// <summary>Fattore di forma</summary> 
		[Description("Fattore di forma\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Df						
			{ get { return getVarD( "Df" ); } 
			  // Read only by the AWWA branch, as CondInt.tubaz_Df. setDefault fills 3.8 when it is
			  // 0.
			  set { setVar( "Df", value ); } }	

		/// <summary>Fattore di progettazione</summary> 
		[Description("Fattore di progettazione\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			FS						
			{ get { return getVarD( "FS" ); } 
			  // setDefault and reload put 2.5 here; copyFrom carries it to saved copies.
			  set { setVar( "FS", value ); } }	

		/// <summary>Depressione interna</summary> 
		[Description("Depressione interna\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.kN_mq, uSdM.kN_mq )]
		public		double			Pv						
			{ get { return getVarD( "Pv" ); } 
			  // In the AWWA branch, VerificaBuck_q1 is evaluated only when this is above 0. At 0
			  // it shows "-" and does not affect the overall result.
			  set { setVar( "Pv", value ); } }	
			  
		/// <summary>Verifica</summary> 
		[Description("Verifica")]
		[Category(catVerifica)]
		public		string			Verifica						
			{ get { return getVarS( "Verifica" ); } 
			}	
			  
		/// <summary>Classificazione del terreno</summary> 
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Classificazione")]
		[Category(catTerreno)]
		public		string			Classificazione						
			{ get { return getVarS( "Classificazione" ); } 
			  // Loads ps, phi, Et and descTerreno from the "Terreni" base type with this name. An
			  // unknown name leaves them unchanged.
			  set { setVar( "Classificazione", value ); onChangeTipoTerreno(); } }	

		/// <summary>Descrizione del terreno</summary> 
		[DisplayName("Descrizione")]
		[Description("Terreno")]
		[Category(catTerreno)]
		public		string			descTerreno						
			{ get { return getVarS( "descTerreno" ); } 
			  // Shown as the Terreno attribute of the soil block in the section drawing.
			  set { setVar( "descTerreno", value ); } }	

		/// <summary>Costipamento</summary> 
		[Description("Costipamento del terreno")]
		[Category(catTerreno), TypeConverter(typeof(objStringConverter))]
		public		string			Costipamento					
			{ get { return getCheckString( "Costipamento", CondInt._ListofCostipamento[ 0 ] ); } 
			  // The default is the first entry of CondInt._ListofCostipamento. draw shows it as
			  // the Costipamento attribute of the soil block.
			  set { setVar( "Costipamento", value ); } }

		/// <summary>Modulo E terreno</summary> 
		[DisplayName("Modulo elastico")]
		[Description("Modulo elastico")]
		[Category(catTerreno)]
		[SdM(uSdM.MPa,uSdM.MPa)]
		public		double			Et						
			{ get { return getVarD( "Et" ); } 
			  // A value of 0 ends both the check and the stiffness calculation with a status
			  // message before CondInt runs.
			  set { setVar( "Et", value ); } }	

		/// <summary>phi terreno</summary> 
		[DisplayName("Angolo di attrito")]
		[Description("Angolo di attrito")]
		[Category(catTerreno)]
		public		double			phi						
			{ get { return getVarD( "phi" ); } 
			  // Passed to CondInt.terreno_fi and drawn as the Attrito attribute. reload and
			  // onChangeTipoTerreno overwrite it.
			  set { setVar( "phi", value ); } }	

		/// <summary>ps terreno</summary> 
		[DisplayName("Peso specifico")]
		[Description("Peso specifico")]
		[Category(catTerreno)]
		[SdM(uSdM.kN_mc,uSdM.kN_mc)]
		public		double			ps						
			{ get { return getVarD( "ps" ); } 
			  // Passed to CondInt.terreno_gamma. Both reload and onChangeTipoTerreno replace it
			  // from the soil source.
			  set { setVar( "ps", value ); } }	

		/// <summary>Ricoprimento</summary> 
		[DisplayName("Ricoprimento")]
		[Description("Ricoprimento terreno")]
		[Category(catPosa)]
		[SdM(uSdM.m,uSdM.ft)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Hr						
			{ get { return getVarD( "Hr" ); } 
			  // Passed to CondInt as posa_Hr and also used by draw, which subtracts the paving
			  // layers from it to get the backfill height. reload takes it from the vertex z, or
			  // from the pipe's minimum cover when no vertex is linked.
			  set { setVar( "Hr", value ); } }	

		/// <summary>Larghezza del fondo trincea</summary> 
		[DisplayName("Larghezza fondo")]
		[Description("Larghezza del fondo trincea")]
		[Category(catPosa)]
		[SdM(uSdM.m,uSdM.ft)]
		public		double			Bo						
			{ get { return getVarD( "Bo" ); } 
			  // Passed to CondInt.posa_Lt and used by draw as the trench bottom width, running
			  // from x 0 to Bo.
			  set { setVar( "Bo", value ); } }	

		/// <summary>Inclinazione </summary> 
		[DisplayName("Inclinazione")]
		[Description("Inclinazione trincea (tangente angolo sulla verticale) [m/m]")]
		[Category(catPosa)]
		public		double			beta						
			{ get { return getVarD( "beta" ); } 
			  // Passed unchanged to CondInt.posa_It. draw converts it with beta*PI/180 before
			  // calling Math.Tan to get the wall slope.
			  set { setVar( "beta", value ); } }	

		/// <summary>Coefficiente K di posa</summary> 
		[DisplayName("Coefficiente di posa")]
		[Description("Coefficiente di posa (condotta rigida)")]
		[Category(catPosa)]
		public		double			K						
			{ get { return getVarD( "K" ); } 
			  // Passed to CondInt.posa_Coeff_K; reload always sets it to 1.
			  set { setVar( "K", value ); } }	

		/// <summary>Livello falda</summary> 
		[DisplayName("Altezza falda")]
		[Description("Altezza della falda sulla generatrice del tubo\r\nHw=0 falda assente")]
		[Category(catPosa)]
		[SdM(uSdM.m,uSdM.ft)]
		public		double			Hw						
			{ get { return getVarD( "Hw" ); } 
			  // Any value above 0 sets CondInt.posa_Falda and stores "presente" in Falda. draw
			  // then puts a dashed water line Hw below the ground line.
			  set { setVar( "Hw", value ); } }	


		/// <summary>Ampiezza di appoggio</summary> 
		[DisplayName("Ampiezza di appoggio")]
		[Description("Ampiezza di appoggio 2alfa")]
		[Category(catPosa), TypeConverter(typeof(objStringConverter))]
		public		string			AmpiezzaAppoggio						
			{ get { return getCheckString( "AmpiezzaAppoggio", CondInt._ListofAmpiezzaAppoggio[ 0 ] ); } 
			  // calc_verificaStaticaTubo looks for "180", then "120", then "90" in this text and
			  // passes the first match to CondInt.posa_a. A text containing none of them leaves
			  // posa_a as it was.
			  set { setVar( "AmpiezzaAppoggio", value ); } }	

		/// <summary>Fattore dinamico</summary> 
		[DisplayName("Fattore dinamico")]
		[Description("Fattore dinamico")]
		[Category(catSovrMobili), TypeConverter(typeof(objStringConverter))]
		public		string			FattoreDinamico						
			{ get { return getCheckString( "FattoreDinamico", CondInt._ListofFattoreDinamico[ 0 ] ); } 
			  // calc passes the position of this text in CondInt._ListofFattoreDinamico, minus
			  // one, as CondInt.carichi_Fd when computing Qc.
			  set { setVar( "FattoreDinamico", value ); } }		

		/// <summary>Flag per il calcolo dei sovraccarichi mobili concentrati</summary> 
		[DisplayName("Calcola carico convoglio")]
		[Description("Seleziona per attivare il calcolo del carico per convoglio")]
		[Category(catSovrConc), TypeConverter(typeof(edsBooleanConverter))]
		[Refresh( true, false, false )]
		public		bool			calcSovrConc						
			{ get { return getVarB( "calcSovrConc" ); } 
			  // While false, TipoConvoglio and QmaxRuota are hidden, calc returns Qc unchanged,
			  // and both flexible routines receive false as their first argument.
			  set { setVar( "calcSovrConc", value ); } }	

		/// <summary>Tipo di convoglio</summary> 
		[DisplayName("Tipo di convoglio")]
		[Description("Tipo di convoglio")]
		[Category(catSovrConc), TypeConverter(typeof(objStringConverter))]
		public		string			TipoConvoglio						
			{ get { return getCheckString( "TipoConvoglio", CondInt._ListofTipoConvoglio[ 0 ] ); } 
			  // The wheel load comes from the fixed table below: "HT 30" gives QmaxRuota 50, "LT
			  // 6" gives 10, and the two arbitrary convoys give 0. Qc is then recomputed through
			  // calc, which changes it only when calcSovrConc is set. Finally "(non assegnato)"
			  // forces Qc back to 0.
			  set { setVar( "TipoConvoglio", value ); if(value.Equals("(non assegnato)")) QmaxRuota = 0; if(value.Equals("LT 3")) QmaxRuota = 5; else if(value.Equals("LT 6")) QmaxRuota = 10; else if(value.Equals("LT 12")) QmaxRuota = 20; else if(value.Equals("HT 26")) QmaxRuota = 35; else if(value.Equals("HT 30")) QmaxRuota = 50; else if(value.Equals("HT 38")) QmaxRuota = 62.5; else if(value.Equals("HT 45")) QmaxRuota = 75; else if(value.Equals("HT 60")) QmaxRuota = 100; else if(value.Equals("convoglio qualsiasi a 2 assi")) QmaxRuota = 0; else if(value.Equals("convoglio qualsiasi a 3 assi")) QmaxRuota = 0; setVar("Qc",calc(this,"Qc",getVarD("Qc"))); if(value.Equals("(non assegnato)")) Qc = 0;} 
			}

		/// <summary>Qmax ruota</summary> 
		[DisplayName("Qmax ruota")]
		[Description("Qmax ruota nel caso di convogli qualsiasi a 2/3 assi")]
		[Category(catSovrConc), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.kN_m, uSdM.kN_m )]
		public		double			QmaxRuota						
			{ get { return getVarD( "QmaxRuota" ); } 
			  // Passed to CondInt.carichi_QmaxRuota for both CalcolaPvc and the check. The
			  // TipoConvoglio setter overwrites it for the named convoys.
			  set { setVar( "QmaxRuota", value ); } }	

		/// <summary>Sovraccarico mobile concentrato</summary> 
		[Description("Sovraccarico mobile concentrato sulla tubazione")]
		[Category(catSovrConc), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.kN_m, uSdM.kN_m )]
		public		double			Qc						
			{ get { return getVarD( "Qc" ); } 
			  // calc computes it through CondInt.CalcolaPvc when calcSovrConc is set, and the
			  // Spangler branch writes back CondInt.carichi_Qc. draw shows a concentrated-load
			  // block when it is above 0.
			  set { setVar( "Qc", value ); } }	

		/// <summary>Sovraccaricoverticale mobile distribuito</summary> 
		[DisplayName("Sovraccarico verticale")]
		[Description("Sovraccarico verticale mobile distribuito")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.kN_mq, uSdM.kN_mq )]
		public		double			Qvd						
			{ get { return getVarD( "Qvd" ); } 
			  // Input of CondInt.CalcolaQd, together with Ai, Li, Hr and diametro. draw shows a
			  // distributed-load block when it is above 0.
			  set { setVar( "Qvd", value ); } }	

		/// <summary>Larghezza impronta</summary> 
		[DisplayName("Larghezza impronta")]
		[Description("Larghezza dell'area di impronta")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.m, uSdM.m )]
		public		double			Ai						
			{ get { return getVarD( "Ai" ); } 
			  // Sent to CondInt.carichi_Ai when calc computes Qd.
			  set { setVar( "Ai", value ); } }	

		/// <summary>Lunghezza impronta</summary> 
		[DisplayName("Lunghezza impronta")]
		[Description("Lunghezza dell'area di impronta")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM( uSdM.m, uSdM.m )]
		public		double			Li						
			{ get { return getVarD( "Li" ); } 
			  // Sent to CondInt.carichi_Li when calc computes Qd.
			  set { setVar( "Li", value ); } }	

		/// <summary>Sovraccarico mobile distribuito sulla tubazione</summary> 
		[DisplayName("Sovraccarico")]
		[Description("Sovraccarico mobile distribuito sulla tubazione")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM(uSdM.kN_m,uSdM.kN_m)]
		[Editor(typeof(edsCalcObjectEditor),typeof(UITypeEditor))]
		public		double			Qd						
			{ get { return getVarD( "Qd" ); } 
			  // For this name calc returns CondInt.CalcolaQd. The stored value is what
			  // calc_verificaStaticaTubo passes as CondInt.carichi_Qd.
			  set { setVar( "Qd", value ); } }	

		//Risultati

		/// <summary>Carico esterno totale</summary> 
		[Description("Carico esterno totale")]
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		[SdM(uSdM.kN_m,uSdM.kN_m)]
		public		double			Qt						
			{ get { return getVarD( "Qt" ); } 
			  // This and the read-only values that follow are outputs written with setVar by
			  // calc_verificaStaticaTubo. Each method branch writes only its own subset, so values
			  // from a method run earlier remain in the record.
			  set { setVar( "Qt", value ); } }	

		/// <summary>mu</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			mu						
			{ get { return getVarD( "mu" ); } 
			}	

		/// <summary>mu in pressione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			muPress						
			{ get { return getVarD( "muPress" ); } 
			}	

		/// <summary>Tensione in pressione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			sigmaPress						
			{ get { return getVarD( "sigmaPress" ); } 
			}	

		/// <summary>Deformazione in pressione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			epsPress						
			{ get { return getVarD( "epsPress" ); } 
			}	

		/// <summary>Qst carico esterno totale senza fattore ridutore</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Qst						
			{ get { return getVarD( "Qst" ); } 
			}	
		/// <summary>Qver carico esterno verticale</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Qver						
			{ get { return getVarD( "Qver" ); } 
			}	

		/// <summary>Q risultante totale</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Q						
			{ get { return getVarD( "Q" ); } 
			}	

		/// <summary>Pressione risultante al fondo della tubazione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Pa						
			{ get { return getVarD( "Pa" ); } 
			}	

		/// <summary>Carico permanente della tubazione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Qw						
			{ get { return getVarD( "Qw" ); } 
			}	

		/// <summary>Carico permanente della tubazione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Gc						
			{ get { return getVarD( "Gc" ); } 
			}	

		/// <summary>Spinta idrostatica interna</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			pw						
			{ get { return getVarD( "pw" ); } 
			}
				
		/// <summary>Gw risultante dei carichi sulla generatrice superiore</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Gw						
			{ get { return getVarD( "Gw" ); } 
			}	

		/// <summary>Fattore di sicurezza 1 per pressione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Fatt1						
			{ get { return getVarD( "Fatt1" ); } 
			}	

		/// <summary>Fattore di sicurezza 2 per pressione</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Fatt2						
			{ get { return getVarD( "Fatt2" ); } 
			}

		/// <summary>Tipo di trincea</summary> 
		[Browsable(false)]
		public		string			TipoTrincea
			{ get { return getVarS( "TipoTrincea" ); } 
			}

		/// <summary>Indicatore falda</summary> 
		[Browsable(false)]
		public		string			Falda						
			{ get { return getVarS( "Falda" ); } 
			}
#region Verifiche

		/// <summary>Verifica di mu</summary> 
		[Browsable(false)]
		public		string			VerificaSL						
			{ get { return getVarS( "VerificaSL" ); } 
			}

		/// <summary>Verifica in pressione</summary> 
		[Browsable(false)]
		public		string			VerificaPress						
			{ get { return getVarS( "VerificaPress" ); } 
			}

		/// <summary>Verifica a deformazione</summary> 
		[Browsable(false)]
		public		string			VerificaFless						
			{ get { return getVarS( "VerificaFless" ); } 
			}		

		/// <summary>Verifica a flessione 1</summary> 
		[Browsable(false)]
		public		string			VerificaFless1						
			{ get { return getVarS( "VerificaFless1" ); } 
			}		

		/// <summary>Verifica a flessione 2</summary> 
		[Browsable(false)]
		public		string			VerificaFless2						
			{ get { return getVarS( "VerificaFless2" ); } 
			}
		
		/// <summary>Verifica a flessione 3</summary> 
		[Browsable(false)]
		public		string			VerificaFless3						
			{ get { return getVarS( "VerificaFless3" ); } 
			}

		/// <summary>Verifica dell'inflessione</summary> 
		[Browsable(false)]
		public		string			VerificaDY						
			{ get { return getVarS( "VerificaDY" ); } 
			}		

		/// <summary>Verifica di buckling 1</summary> 
		[Browsable(false)]
		public		string			VerificaBuck_q1						
			{ get { return getVarS( "VerificaBuck_q1" ); } 
			}

		/// <summary>Verifica di buckling 2</summary> 
		[Browsable(false)]
		public		string			VerificaBuck_q2						
			{ get { return getVarS( "VerificaBuck_q2" ); } 
			}

#endregion

#region Risultati vari
		/// <summary>Momento MM</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			MM						
			{ get { return getVarD( "MM" ); } 
			}	

		/// <summary>Tensione SigmaM</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			SigmaM						
			{ get { return getVarD( "SigmaM" ); } 
			}	

		/// <summary>Deformazione DefM</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		[Decimal(4)]
		public		double			DefM						
			{ get { return getVarD( "DefM" ); } 
			}	

		/// <summary>muM</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			muM						
			{ get { return getVarD( "muM" ); } 
			}	

		/// <summary>Deformazione orizzontale DY</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			DY						
			{ get { return getVarD( "DY" ); } 
			}	

		/// <summary>Deformazione orizzontale percentuale DY_D</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			DY_D						
			{ get { return getVarD( "DY_D" ); } 
			}			

		/// <summary>qa</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			qa						
			{ get { return getVarD( "qa" ); } 
			}	

		/// <summary>q1</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			q1						
			{ get { return getVarD( "q1" ); } 
			}	

		/// <summary>q2</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			q2						
			{ get { return getVarD( "q2" ); } 
			}
		/// <summary>SigmaF</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			SigmaF						
			{ get { return getVarD( "SigmaF" ); } 
			}	

		/// <summary>DefF</summary> 
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			DefF						
			{ get { return getVarD( "DefF" ); } 
			}	

		/// <summary>Spinta attiva massima</summary> 
		[Category(catVerifica), Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			H0						
			{ get { return getVarD( "H0" ); } 
			}
			
		/// <summary>Componenete orizzontale di Gt</summary> 
		[Category(catVerifica), Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public		double			Ht						
			{ get { return getVarD( "Ht" ); } 
			}
		
		/// <summary>Sforzo normale, sezione 0</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			N0						
			{ get { return getVarS( "N0" ); } 
			}	
		  
		/// <summary>Sforzo normale, sezione 1</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			N1						
			{ get { return getVarS( "N1" ); } 
			}	
			  
		/// <summary>Sforzo normale, sezione 2</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			N2						
			{ get { return getVarS( "N2" ); } 
			}	
		  
		/// <summary>Momento, sezione 0</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			M0						
			{ get { return getVarS( "M0" ); } 
			}	
		  
		/// <summary>Momento, sezione 1</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			M1						
			{ get { return getVarS( "M1" ); } 
			}	
		  
		/// <summary>Momento, sezione 2</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			M2						
			{ get { return getVarS( "M2" ); } 
			}	
		  
		/// <summary>Tensione, Informazione verifica</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			sigma0						
			{ get { return getVarS( "sigma0" ); } 
			}	
		  
		/// <summary>Tensione, Informazione verifica</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			sigma1						
			{ get { return getVarS( "sigma1" ); } 
			}	
		  
		/// <summary>Tensione, Informazione verifica</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			sigma2						
			{ get { return getVarS( "sigma2" ); } 
			}	
		  
		/// <summary>Deformazione x</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			Dx						
			{ get { return getVarS( "Dx" ); } 
			}	

		/// <summary>Deformazione percentuale x</summary> 
		[Category(catVerifica), Browsable(false)]
		public		string			Dx_D						
			{ get { return getVarS( "Dx_D" ); } 
			}	
		#endregion;
		#endregion Proprieta'

		/// <summary>
		/// Turns the string properties into closed drop-down lists. Values come from the list that
		/// matches the property name, and free text is refused because the list is exclusive.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
			{	return true; }

			public override bool GetStandardValuesExclusive( ITypeDescriptorContext context ) 
			{ return true; }
				   
			/// <summary>
			/// A property not named here gets null, so it offers no standard values. For
			/// MetodoCalcolo the list returned is whichever static array is current at the time of
			/// the call.
			/// </summary>
			public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
			{
				if( context.PropertyDescriptor.Name == "TipoCondotta"	 )	return new StandardValuesCollection(_ListofTipoCondotta );
				else if( context.PropertyDescriptor.Name == "ComportamentoStatico"	) return new StandardValuesCollection(_ListofComportamentoStatico );
				else if( context.PropertyDescriptor.Name == "MetodoCalcolo")  return new StandardValuesCollection(_ListofMetodoCalcolo );
				else if( context.PropertyDescriptor.Name == "Materiale")  return new StandardValuesCollection(CondInt._ListofMateriali );
				else if( context.PropertyDescriptor.Name == "TipoConvoglio")  return new StandardValuesCollection(CondInt._ListofTipoConvoglio );
				else if( context.PropertyDescriptor.Name == "FattoreDinamico")  return new StandardValuesCollection(CondInt._ListofFattoreDinamico );
				else if( context.PropertyDescriptor.Name == "AmpiezzaAppoggio")  return new StandardValuesCollection(CondInt._ListofAmpiezzaAppoggio );
				else if( context.PropertyDescriptor.Name == "Costipamento")  return new StandardValuesCollection(CondInt._ListofCostipamento );
				else return null;
			}
		}

		/// <summary>Costruttore</summary>
		/// <param name="component"> Nome del componente cui appartiene</param>
		public csiVerificaStaticaTubo( csiComponent component ) : base( component, 0 ) { }

		/// <summary>Costruttore</summary>
		/// <param name="component"> Nome del componente cui appartiene</param>
		/// <param name="index"> Indice del record</param>
		public csiVerificaStaticaTubo( csiComponent component, int index ) : base( component, index ) { }

		/// <summary>Costruttore</summary>
		/// <param name="component"> Nome del componente cui appartiene</param>
		/// <param name="index"> Indice del record</param>
		public csiVerificaStaticaTubo( csiComponent component, int index, bool bInit ) : base( component, index )
		{
			// Only this constructor runs init, which loads the soil list and builds the method
			// list.
			if( bInit ) init();
		}

		/// <summary>Inizializzazioni</summary>
		/// <remarks>Operazioni "una tantum" nel programma.</remarks>
		public override void init()
		{
			base.init();
			// Soil names are loaded only when the component has a types archive. fillStringList
			// receives the old array, and its result replaces it.
			if( component.cmpTipologie != null ) _ListofTerreni = component.cmpTipologie.fillStringList( _ListofTerreni, constants._CN_TIPI_BASE, "Nome", "Categoria", "Terreni", false );
			// Builds the method list here so that MetodoCalcolo can be read, since its default is
			// the first entry of that list.
			onChangeComportamentoStatico();
			// A record without a stiffness value shows "-" rather than an empty field.
			if(CoeffEla.Equals("")) setVar("CoeffEla","-");
		}		

		/// <summary>Imposta i valori di default dell'oggetto</summary>
		public override void setDefault()
		{
			base.setDefault();
			// Starts from the component's default object of this type, then takes a fresh name
			// with prefix "VER" from the component.
			copyFrom( component.getObject( csiType() ) );
			Nome  = component.getNextName( csiType(), "VER" );
			
			// Zero means unset. Only missing flexible and AWWA factors receive these values;
			// values copied from the default object are kept.
			if( De == 0 ) De = 1.50;
			if( Kx == 0 ) Kx = 0.10;
			if( Ka == 0 ) Ka = 0.75;
			if( Df == 0 ) Df = 3.8;
			if( FS == 0 ) FS = 2.5;
		}

        /// <summary>Imposta i valori di default</summary> 
		public static void setDefault( csiComponent component )
		{
			// Prepares the component's default object once. It creates the data row, runs init to
			// build the lists, runs the instance setDefault, then writes steel with diameter 500,
			// thickness 5 and modulus 210000 before registering it with setDefaultObject.
			csiVerificaStaticaTubo vs = (csiVerificaStaticaTubo)component.getObject(constants._CN_VERIFICA_STATICA_TUBO);
			if( !Equals( vs, null ) )
			{	
				vs.createDataRow( false );
				vs.init();
				vs.setDefault();
				vs.Materiale = "acciaio";
				vs.diametro = 500;
				vs.spessore = 5;
				vs.ModuloE = 210000;
				vs.De = 1.50;
				vs.Kx = 0.10;
				vs.Ka = 0.75;
				vs.Df = 3.8;
				vs.FS = 2.5;
				component.setDefaultObject( vs );
			}
		}
		
		/// <summary>Restituisce il nome dell'oggetto</summary>
		public override string objectName() { return "VerificaStaticaTubo"; }

		/// <summary>Restituisce il tipo dell'oggetto</summary>
		public override int csiType() { return constants._CN_VERIFICA_STATICA_TUBO; }

		/// <summary>Restituisce l'icona dell'oggetto</summary>
		public override int getIcon( int mode )
		{
			return constants._CN_ICON_VERIFICASTATICA;
		}
			
		#region csiObject
		/// <summary>Verifica nome univoco</summary>
		public override csiCheck getCheck( checkMode mode )
		{
			// On insert, a name already used by a record of this type is refused. In any mode an
			// empty name is refused.
			if( mode == checkMode.insert && component.getDataCount( csiType(), "Nome", Nome ) > 0 )
				return csiCheck.getFalse( "Verifica già presente. Modificare il nome" );
			else if( Nome.Equals( "" ) )
				return csiCheck.getFalse( "Nome non assegnato" );
			else
				return csiCheck.getTrue();
		}

		/// <summary>Proprietà da nascondere nelle viste</summary>
		public override string[] getHideProperties()
		{
			// Which names are hidden depends on the current choices: the AWWA factors without an
			// AWWA method, the flexible factors unless the behaviour is flexible, and the convoy
			// fields while calcSovrConc is off.
			List<string> h = new List<string>();
			if( !MetodoCalcolo.Contains("AWWA") )
			{
				h.Add("Df");
				h.Add("FS");	
				h.Add("Pv");	
			}
			if( !ComportamentoStatico.Contains("flessibile") )
			{
				h.Add("De");
				h.Add("Kx");
				h.Add("Ka");
				h.Add("Da");
			}
			if( !calcSovrConc )
			{
				h.Add("TipoConvoglio");
				h.Add("QmaxRuota");
			}
			return h.ToArray();
		}

        /// <summary> Copia dall'oggetto passato</summary> 
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast assumes the source object is of this type.
            csiVerificaStaticaTubo o = (csiVerificaStaticaTubo)csiObj;
			Link           = o.Link;
			Nome                      = o.Nome                      ;
            // Order matters here. TipoCondotta, ComportamentoStatico, Tubazione and
            // Classificazione run change handlers that clear or overwrite other values, so the
            // values those handlers touch are copied after them.
            TipoCondotta              = o.TipoCondotta              ;
            Pe                        = o.Pe                        ;
            ComportamentoStatico      = o.ComportamentoStatico      ;
            // Written with setVar after ComportamentoStatico, whose setter has just reset CoeffEla
            // to "-".
            setVar("CoeffEla", o.CoeffEla);
			// Set after ComportamentoStatico so the static method list already matches the copied
			// behaviour.
			MetodoCalcolo             = o.MetodoCalcolo             ;
            // onChangeTubazione fires here, and the pipe values copied next replace what it
            // loaded.
            Tubazione                 = o.Tubazione                 ;
            Materiale                 = o.Materiale                 ;
            diametro                  = o.diametro                  ;
            spessore                  = o.spessore                  ;
            ModuloE                   = o.ModuloE                   ;
            psTubazione               = o.psTubazione               ;
            // onChangeTipoTerreno fires here, and the soil values copied just below replace what
            // it loaded.
            Classificazione           = o.Classificazione           ;
            descTerreno               = o.descTerreno               ;
            Costipamento              = o.Costipamento              ;
            Et                        = o.Et                        ;
            phi                       = o.phi                       ;
            ps                        = o.ps                        ;
            Hr                        = o.Hr                        ;
            Bo                        = o.Bo                        ;
            beta                      = o.beta                      ;
            K                         = o.K                         ;
            Hw                        = o.Hw                        ;
            AmpiezzaAppoggio          = o.AmpiezzaAppoggio          ;
            De                        = o.De                        ;
            Kx                        = o.Kx                        ;
            Ka                        = o.Ka                        ;
            Da                        = o.Da                        ;
            Df                        = o.Df                        ;
            FS                        = o.FS                        ;
            Pv                        = o.Pv                        ;
            FattoreDinamico           = o.FattoreDinamico           ;
            calcSovrConc              = o.calcSovrConc              ;
            // setVar bypasses the TipoConvoglio setter, which would recompute QmaxRuota and Qc;
            // both are copied as stored right after.
            setVar("TipoConvoglio", o.TipoConvoglio);
            QmaxRuota                 = o.QmaxRuota                 ;
            Qc                        = o.Qc                        ;
            Qvd                       = o.Qvd                       ;
            Ai                        = o.Ai                        ;
            Li                        = o.Li                        ;
            Qd                        = o.Qd                        ;
            // Only the overall verdict is copied. The detailed results are produced again by the
            // next recalc.
            setVar("Verifica",o.Verifica);
        }
		#endregion
        /// <summary>Ritorna il nome del template DataEdit</summary>
		public override string getDataEditTemplate( int mode )
		{
			// Makes record 1 of the static-check options the current object before the template is
			// chosen.
			component.setCurrentObject( constants._CN_OPZIONI_VERIFICA_STATICA,1 );
			// The incoming mode is replaced by the method number, 1 to 4 or -1, so each method is
			// shown with its own template.
			int i = getTipoCalcolo();
			mode  = i;
			// Results are recalculated before the template opens, so it shows current values.
			recalc( "@print" );
			return component.getDataEditTemplateFilename( this, mode );
		}		
						
		#region csiDisplay3d
		/// <summary>Ritorna la descrizione dell'oggetto per il tooltip delle tabelle</summary> 
		public override string getTooltip( csiDrawMode mode )
		{
			string str = "Verifica "+Nome+"\r\n";
			// The diameter is printed with 0 decimals, so 500 shows as "500".
			str += "Diametro "+ExtConvert.ToString(diametro,0)+"\r\n";
			str += Verifica+"\r\n";
			return str;
		}
		#endregion
	
		#region csiEditor
		/// <summary>Metodo chiamato alla ricerca delle classi di default per un campo di tipo Object</summary> 
		public override object getDefaultClass( string tipo )
		{	
			// Object fields of type "Terreno" default to the class "Territorio.terreni";
			// everything else goes to the base class.
			if( tipo.Equals( "Terreno" ) ) return "Territorio.terreni";
			return base.getDefaultClass( tipo );
		}

		/// <summary>Ritorna l'eventuale modalità di archivio di un oggetto key</summary> 
		public override int getArchivioMode( string key )
		{	
			// Keys starting with "Terreno" use the types archive; every other key has no archive.
			if( key.StartsWith( "Terreno" ) )
				return component.dbmTipologie;
			else return 0;
		}
		#endregion
		#region csiActionCommand
		/// <summary>Restituisce la Tipologia dell'oggetto</summary>
		public override csiTipologia getTipologia()
		{	
			// Needs a Link with at least two dot-separated parts, since getObject returns null
			// otherwise.
			return getObject().getTipologia();
		}
		#endregion
        #region csiEditor
        /// <summary>Ricerca Tipologie o Tipi attribuiti al campo</summary>
        public override string find( object sender, string varname, string value )
        {
            if (varname.StartsWith("Tubazione"))
            {
                // Lists the types whose category starts with "Materiali.Tubazioni.". It returns
                // the chosen name, or an empty text when nothing is picked.
                csiTipologia tip = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this,"Seleziona da lista Tipologie",constants._CN_TIPOLOGIA, "Categoria Like 'Materiali.Tubazioni.%'", true, component.getCmpArchivio("tipologie"), false);
                if (!Equals(tip, null)) return tip.Nome; else return "";
            }
            else if (varname.StartsWith("Terreno") || varname.StartsWith("Classificazione"))
            {
                // Soil fields pick from base types of category "Terreni" and return the chosen
                // Nome, or empty text when nothing is picked.
                csiTipo obj = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", constants._CN_TIPI_BASE, "Categoria='Terreni'", true);
                if (obj != null) return obj.getVarS("Nome"); else return "";
            }
            else return value;
        }
        #endregion
        #region csiActionCommand
        /// <summary>Ritorna il dizionario dei commandi</summary>
        public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			// The base may return null, in which case a new dictionary is used.
			if( Equals( cmds, null ) ) cmds = new Dictionary<string, csiActionCommand>();
			
			csiActionCommand ac;

			ac = new csiActionCommand( component, this );
			ac.bSend2obj = true;
			// Commands handled by this object are numbered cmds.Count+1 at the moment they are
			// added, so their numbers depend on how many commands were added before them.
			// ExecuteAction finds them again by title through getCommandKey on a freshly built
			// dictionary.
			ac.cmd = cmds.Count+1;
			ac.bRefreshView = false;
			ac.bDataEditView = true;
			ac.icon = constants._CN_ICON_RESET;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Reset";
			cmds.Add( ac.title, ac );

			// Disegna uses a fixed command mode but still raises Count. With no base commands,
			// Reset is 1 and Calcolo comportamento statico is 3, or 2 when View2D.Disable is set.
			if(!csiConfig.getValue("View2D.Disable",false))
			{
				ac = new csiActionCommand( component, this );
				ac.cmd = csiActionCommand.DRAW;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Disegna";
				ac.icon = constants._CN_ICON_VERIFICASTATICA;
				ac.bDataEditView = true;
				ac.bDataListView = true;
				ac.drawmode = csiDrawMode.dlgDraw;
				cmds.Add( ac.title, ac );
			}

			ac = new csiActionCommand( component, this );
			ac.bSend2obj = true;
			ac.cmd = cmds.Count+1;
			ac.bRefreshView = false;
			ac.bDataEditView = true;
			ac.icon = constants._CN_ICON_VARIABLE;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.title = "Calcolo comportamento statico";
			cmds.Add( ac.title, ac );

			// Saving is offered only on record index 1 and only when the driver is not "Library".
			if( component.getDriverName().Equals("Library") == false && index == 1 )
			{
				ac = new csiActionCommand( component, this );
				ac.bSend2obj = true;
				ac.cmd = cmds.Count+1;
				ac.bRefreshView = false;
				ac.bDataEditView = true;
				ac.icon = constants._CN_ICON_SAVE;
				ac.ot_type = csiType();
				ac.objID = ID;
				ac.title = "Salva verifica";
				cmds.Add( ac.title, ac );
			}
			
			// Targets options record 1 of type _CN_OPZIONI_VERIFICA_STATICA, not this object.
			ac = new csiActionCommand( component, this );
			ac.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
			ac.bDataEditView = true;
			ac.icon = enumActionCommands.CONST_ICONS.PROPERTIES;
			ac.ot_type = constants._CN_OPZIONI_VERIFICA_STATICA;
			ac.objID = 1;
			ac.title = "Opzioni";
			cmds.Add( ac.title, ac );
			return cmds;
		}	

		/// <summary>Custom del tabellare</summary>
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			// In the table view with no mode set, only these five columns are shown.
			if( ac.cmd == csiActionCommand.CSI_LIST_EDIT )
			{
				if( ac.mode == csiActionCommand.commandNOOP )	
					ac.columns = "Nome;TipoCondotta;Materiale;diametro;Verifica";
			}
			return ac;
		}	

		/// <summary>Esegue l'azione richiesta</summary>
		public override bool ExecuteAction( object sender, int action, int param1, int param2, string param3 )
		{	
			// The action number is turned back into a title using commands built again now, so the
			// same conditions must hold as when the menu was built.
			string key = component.getCommandKey( getCommands(), action );

			if( key.Equals("Reset") )
			{
				// Clearing the name makes recalc call reload, which refills the record from the
				// linked pipe. Without a Link, the record keeps an empty name and no check runs.
				Nome = "";
				recalc( "@reset" );
				return true;
			}
			else if( key.StartsWith("Salva")  ) 
			{
				// Looks up a record with the same name. When there is none, or the match has ID 1,
				// a new record is created instead.
				csiVerificaStaticaTubo vs = (csiVerificaStaticaTubo)component.getObject(csiType(),"Nome",Nome);
				if(Equals(vs,null) || vs.ID == 1)
				{
					vs = new csiVerificaStaticaTubo(component);						
					vs.createDataRow();
					// setDefault gives the new record a generated name, and copyFrom then replaces
					// it with this record's name.
					vs.setDefault();
					vs.copyFrom(this);
					component.addNewObject(vs);
				}
				else
				{
					// An existing record with this name is overwritten in place.
					vs.copyFrom(this);
				}
				return true;
			}
			else if( key.Equals("Calcolo comportamento statico") )  
			{
				// Replaces ComportamentoStatico and CoeffEla with the computed class and
				// stiffness.
				calcolaRigidezza();
				return true;
			}
			else return base.ExecuteAction( sender, action, param1, param2, param3 );
		}
		#endregion;	
		/// <summary>Aggiorna la lista dei metodi di calcolo</summary> 
		public void onChangeComportamentoStatico()
		{
			// Rigid behaviour offers the SLU and French methods; any other text offers AWWA and
			// Spangler. A new array is created on each call.
			if(ComportamentoStatico.Equals(_ListofComportamentoStatico[ 0 ]))
			{
				_ListofMetodoCalcolo = new string[ 2 ];
				_ListofMetodoCalcolo[ 0 ] = "Criterio di rottura SLU";
				_ListofMetodoCalcolo[ 1 ] = "Normativa francese";
			}			
			else 
			{
				_ListofMetodoCalcolo = new string[ 2 ];
				_ListofMetodoCalcolo[ 0 ] = "Normativa ANSI-AWWA";
				_ListofMetodoCalcolo[ 1 ] = "Metodo di Spangler";
			}			

			// When ExtStrings.indexOf returns 0 for the current method in the new list, the method
			// is set to the first entry.
			if(ExtStrings.indexOf( MetodoCalcolo,_ListofMetodoCalcolo ) == 0 ) MetodoCalcolo= _ListofMetodoCalcolo[0];
		}			
		/// <summary>Carica i dati della tubazione</summary> 
		public void onChangeTubazione()
		{	
			// getTipologia is called with true as its second argument. A missing type leaves every
			// value unchanged.
			csiTipologia tipo = component.getTipologia(Tubazione,true);
			if( !Equals( tipo ,null ) )
			{
				// Shape dimensions are read in millimetres. A type without Forma2D still supplies
				// Et, ps and Materiale.
				if( tipo.Forma2D != null )
				{	
					spessore = tipo.Forma2D.getSpessore( uSdM_L.mm );
					diametro = tipo.Forma2D.getDiametro( uSdM_L.mm );
				}
				ModuloE = tipo.getParameter("Et");
				psTubazione = tipo.getParameter("ps");
				Materiale = tipo.getParameterS("Materiale");
			}
		}			
		/// <summary>Carica i dati del terreno</summary> 
		public void onChangeTipoTerreno()
		{
			// The "Terreni" base type is looked up by Classificazione; a null result leaves the
			// soil values untouched.
			csiTipo tipo = component.getTipo("Terreni",Classificazione);
			if( !Equals( tipo ,null ) )
			{	
				ps = tipo.getParameter("ps");
				phi = tipo.getParameter("phi");
				Et = tipo.getParameter("Et");
				descTerreno = tipo.Descrizione;
			}
		}			
		/// <summary>onChangeTipoCondotta</summary> 
		public void onChangeTipoCondotta()
		{
			// Pressure outputs are cleared because they belonged to the previous pipe type.
			setVar("Fatt1",0);
			setVar("Fatt2",0);
			setVar("VerificaPress","-");
		}
		#region functions
		/// <summary>reload</summary> 
		public void reload()
		{
			// Fills the inputs from the linked pipe: name, type, cover, pressure, soil at the pipe
			// and excavation type. Nothing changes when no pipe is linked.
			csiEMTIInterrato oCondotta = getObject();
			if( !Equals( oCondotta ,null ) )
			{	
				Nome = oCondotta.Nome;
				csiTipologia tipo = oCondotta.getTipologia();
				csiTipo scavo = oCondotta.getTipologiaScavo();
				if( tipo != null && tipo.Forma2D != null )
				{	
					diametro = tipo.Forma2D.getDiametro( uSdM_L.mm );
					spessore = tipo.Forma2D.getSpessore( uSdM_L.mm );
					Tubazione = tipo.Nome;
					// An empty Materiale parameter keeps the current material.
					if( tipo.getParameterS("Materiale").Equals("") == false ) 
						Materiale = tipo.getParameterS("Materiale");					
				}

				// Vertex 0 means the whole pipe. Otherwise coordinates are loaded and entry n-1 is
				// used: Link "A.B.3" reads coords[2].z and names the record after the pipe with
				// ".3" appended.
				int vertice = getVertice();
				
				if( vertice == 0  )
					Hr = oCondotta.getRicoprimentoMinimo();
				else
				{
					oCondotta.coords = oCondotta.loadCoords( 0 );
					Hr = oCondotta.coords[vertice-1].z;
					Nome = oCondotta.Nome+"."+vertice;
				}
				// The highest groundwater level along the pipe, as returned by getHwMax, is used.
				Hw = oCondotta.getHwMax();
				if(oCondotta.csiType() == constants._CN_EMTI_INTERRATO ) //gravità
				{
					TipoCondotta = _ListofTipoCondotta[0];
					Pe = 0;
				}
				// The delivery type takes pressure index 1. Pe is the smaller of HIni and HEnd for
				// the whole pipe, or getPtubo at the linked vertex.
				if(oCondotta.csiType() == constants._CN_CONDOTTA_MANDATA )
				{
					TipoCondotta = _ListofTipoCondotta[1];
					if(vertice == 0)  Pe = Math.Min(((csiCondotta)oCondotta).HIni, ((csiCondotta)oCondotta).HEnd);
					else Pe = ((csiCondotta)oCondotta).getPtubo(vertice);
				}
				// The modulus comes from the type's Et parameter, falling back to
				// CondInt.getModuloE for the material when that is 0.
				if( Equals( tipo ,null ) == false )
					{
						ModuloE = tipo.getParameter("Et");
						if( ModuloE == 0) ModuloE = CondInt.getModuloE(Materiale);
					}
				
				// Soil is looked up at the first coordinate, or at the linked vertex when there is
				// one. A null stratum leaves the soil fields unchanged.
				point3D p = new point3D( oCondotta.coords[0].x, oCondotta.coords[0].y, oCondotta.coords[0].z );
				if( getVertice() != 0 ) p = oCondotta.coords[ getVertice() - 1 ]; 
				StratoTerreno strato = 	component.getTerritorio().getStratoTerreno(p.x, p.y, p.z);
				if( Equals( strato ,null ) == false )
				{
					Classificazione = strato.nome;
					descTerreno = strato.descrizione; 
					phi = strato.fi;
					ps = strato.gamma;
					Et = strato.Et;
				}

				if( Equals( scavo ,null ) == false )
				{
					// The excavation's Bo parameter is divided by 100 before being stored.
					Bo = scavo.getParameter("Bo")/100.0;
					beta = scavo.getParameter("beta");
				}
				// Installation and flexible factors are reset to these fixed values on every
				// reload, discarding earlier edits.
				K = 1;	
				
				De = 1.50;
				Kx = 0.103;
				Ka = 0.75;
				Da = 0.0;
				Df = 3.8;
				FS = 2.5;
				Pv = 0.0;
			}
		}
		
        /// <summary>Calcola le grandezze variabili</summary>
		public override bool recalc( string name )
		{
			// An empty name with a Link reloads everything from the pipe first; this is how Reset
			// refills the record.
			if(Nome.Equals("")&&!Link.Equals(""))reload();
			// Switching calcSovrConc resets the convoy. The TipoConvoglio setter runs with the
			// first list entry, then QmaxRuota and Qc are forced to 0.
			if(name.Equals("calcSovrConc"))
			{
				TipoConvoglio = CondInt._ListofTipoConvoglio[0];
				QmaxRuota = 0;
				Qc = 0;
			}
            // The check runs only with a name and a positive diameter; otherwise Verifica keeps
            // its old text. The method always returns true.
            if (!Nome.Equals("") && diametro > 0)
            {
                csiVerificaStatica o = calc_verificaStaticaTubo();
                setVar("Verifica", o.status);
            }
			return true;
		}
        
        /// <summary>Calcola variabile name</summary>
        public override double calc(object sender, string varname, double value)
        {
            // Qc is computed only when calcSovrConc is set; with it off, the stored value comes
            // back unchanged. List positions are passed minus one.
            if (varname.Equals("Qc") && calcSovrConc == true)
            {
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                CondInt.carichi_Fd = ExtStrings.indexOf(FattoreDinamico, CondInt._ListofFattoreDinamico) - 1;
                CondInt.carichi_TipoConvoglio = ExtStrings.indexOf(TipoConvoglio, CondInt._ListofTipoConvoglio) - 1;
                CondInt.carichi_QmaxRuota = QmaxRuota;
                return CondInt.CalcolaPvc();
            }
            else if (varname.Equals("Qd"))
            {
                // Qd is always computed from Hr, diametro, Qvd, Ai and Li. Any other name returns
                // the given value.
                CondInt.posa_Hr = Hr;
                CondInt.tubaz_De = diametro;
                CondInt.carichi_Pd = Qvd;
                CondInt.carichi_Ai = Ai;
                CondInt.carichi_Li = Li;
                return CondInt.CalcolaQd();
            }
            else return value;
        }
		
		///<summary>Calcola TipoCalcolo</summary>
		public int getTipoCalcolo()
		{
			// ComportamentoStatico must equal the list text exactly, while MetodoCalcolo is
			// matched by substring. "Condotta flessibile" with "Metodo di Spangler" gives 4.
			if( ComportamentoStatico.Equals( "Condotta rigida" ) && MetodoCalcolo.Contains( "SLU" ) ) 
				return 1;
			else if( ComportamentoStatico.Equals( "Condotta rigida" ) && MetodoCalcolo.Contains( "francese" ) ) 
				return 2;
			else if( ComportamentoStatico.Equals( "Condotta flessibile" ) && MetodoCalcolo.Contains( "AWWA" ) ) 
				return 3;
			else if( ComportamentoStatico.Equals( "Condotta flessibile" ) && MetodoCalcolo.Contains( "Spangler" ) ) 
				return 4;
			// -1 means no method matched. calc_verificaStaticaTubo then returns "Non disponibile",
			// and getDataEditTemplate passes -1 as the mode.
			return -1;
		}

		///<summary>Calcola Verifica</summary>
		public csiVerificaStatica calc_verificaStaticaTubo()
		{	
			csiVerificaStatica verificaStatica = new csiVerificaStatica();
			// The status stays "Non disponibile" unless a later step overwrites it.
			verificaStatica.status = "Non disponibile";

			// CondInt inputs are written field by field and must all be in place before a Calcolo
			// routine runs. Its results are read back from CondInt straight after the call.
			CondInt.FlagPressione = false; 
			// Only a TipoCondotta containing "pressione" enables the pressure check; otherwise the
			// pressure input is set to 0.
			if ( TipoCondotta.Contains("pressione") )
			{
				CondInt.FlagPressione = true;
				CondInt.tubaz_PressIdr = Pe/10.33;
			}
			else
			{
				CondInt.FlagPressione = false;
				CondInt.tubaz_PressIdr = 0;
			}

			CondInt.tubaz_ModuloE = ModuloE;
			// A zero pipe or soil modulus ends the check here with a message, before any result is
			// written.
			if( CondInt.tubaz_ModuloE == 0 ) 
                { verificaStatica.status = "Modulo_E della tubazione non assegnato"; return verificaStatica; }

			CondInt.tubaz_Spessore = spessore;
			CondInt.tubaz_De = diametro;
			CondInt.tubaz_ps = psTubazione;

			CondInt.posa_Hr = Hr;
			CondInt.terreno_ModuloE = Et;
			if( CondInt.terreno_ModuloE == 0 ) 
            {verificaStatica.status = "Modulo_E del terreno non assegnato"; return verificaStatica;}
			CondInt.posa_Hw = Hw;
			// Groundwater counts as present only when Hw is above 0.
			CondInt.posa_Falda = ( CondInt.posa_Hw > 0 );
			CondInt.posa_Lt = Bo;
			CondInt.posa_It = beta;
			CondInt.terreno_gamma = ps;
			CondInt.terreno_fi = phi;
			CondInt.posa_Coeff_K = K;

			if(CondInt.posa_Falda)setVar("Falda","presente");
			else setVar("Falda","assente");

			if(AmpiezzaAppoggio.Contains("180")) CondInt.posa_a = 180;
			else if(AmpiezzaAppoggio.Contains("120"))CondInt.posa_a = 120;
			else if(AmpiezzaAppoggio.Contains("90"))CondInt.posa_a = 90;
			// The convoy type is passed as its position in CondInt._ListofTipoConvoglio minus one.
			CondInt.carichi_TipoConvoglio = ExtStrings.indexOf( TipoConvoglio,CondInt._ListofTipoConvoglio ) - 1;
			CondInt.carichi_Qc = Qc;
			CondInt.carichi_Qd = Qd;
			CondInt.carichi_QmaxRuota = QmaxRuota;

			int tipoCalcolo = getTipoCalcolo();
			if ( tipoCalcolo == 1 ) 
			{
				// Method 1 reads its limits from the project options through csiParser. The
				// pressure limits Ps, vz and vd are read only for pressure pipes.
				CondInt.ClasseRes = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.ClasseRes" );
				CondInt.CoeffSicR = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.CoeffSicR" );
				if( CondInt.FlagPressione )
				{
					CondInt.Ps = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.Ps" );
					CondInt.vz = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.vz" );
					CondInt.vd = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.vd" );
				}

				// TipoVerificaRigide selects the rigid variant: 0 here for SLU, 1 in the French
				// branch.
				CondInt.TipoVerificaRigide = 0;
				CondInt.CalcoloRigido();

				// CondInt.tipotrincea 0 is shown as a wide trench and any other value as a narrow
				// one.
				if(CondInt.tipotrincea == 0) setVar("TipoTrincea","trincea larga");
				else setVar("TipoTrincea","trincea stretta");
						
				setVar("Qt",CondInt.Qt);
				setVar("Q",CondInt.Q);
				setVar("Qst",CondInt.Qst);
				setVar("Qver",CondInt.Qver);
				setVar("Pa",CondInt.Pa);
				setVar("Qw",CondInt.Qw);
				setVar("mu",CondInt.mu);

				setVar("VerificaSL","-");
				if( CondInt.FlagPressione ) 
				{
					// Fatt1 and Fatt2 are stored before the failure message reads them back
					// through the properties. "#.00" prints 12.5 as "12.50".
					setVar("Fatt1",CondInt.Fatt1);
					setVar("Fatt2",CondInt.Fatt2);
					if(CondInt.bVerificaPress)setVar("VerificaPress","soddisfatta");
					else setVar("VerificaPress","non soddisfatta: pe>"+Fatt1.ToString("#.00")+" o Qt>"+Fatt2.ToString( "#.00" ));					
				}
				if(CondInt.bVerifica)setVar("VerificaSL","soddisfatta");
				else setVar("VerificaSL","non soddisfatta: mu<CoeffSicR");

					
				// A gravity pipe reports the SLU text alone. A pressure pipe combines both, as
				// "SLU soddisfatta-Pressione soddisfatta", and passes only when both checks pass.
				if(CondInt.FlagPressione == false)
				{
					verificaStatica.status = VerificaSL;
					verificaStatica.bResult = CondInt.bVerifica;
				}
				else
				{
					verificaStatica.status = "SLU "+VerificaSL+"-Pressione "+VerificaPress;
					verificaStatica.bResult = (CondInt.bVerifica && CondInt.bVerificaPress);
				}										
			}
			else if ( tipoCalcolo == 2 ) 
			{
				CondInt.Kalfa = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.Kalfa" );
				// Stress limits read from the options are multiplied by 10 before being passed to
				// CondInt.
				CondInt.SigmaMLim = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.SigmaLimR" )*10;
				CondInt.EpsMLim = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.DefLimR" );
				CondInt.CoeffSicM = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.CoeffSicFlessR" );

				CondInt.TipoVerificaRigide = 1;
				CondInt.CalcoloRigido();

				if(CondInt.tipotrincea == 0) setVar("TipoTrincea","trincea larga");
				else setVar("TipoTrincea","trincea stretta"); 

				setVar("Qt",CondInt.Qt);
				setVar("Q",CondInt.Q);
				setVar("Qst",CondInt.Qst);
				setVar("Qver",CondInt.Qver);
				setVar("Pa",CondInt.Pa);
				setVar("Qw",CondInt.Qw);
				setVar("mu",CondInt.mu);
				// Besides the outputs of method 1, the French method stores moment, stress, mu for
				// bending and strain.
				setVar("MM",CondInt.MM);
				setVar("SigmaM",CondInt.sigmaM);
				setVar("muM",CondInt.muM);
				setVar("DefM",CondInt.epsM);
				
				if( CondInt.FlagPressione ) 
				{
					setVar("Fatt1",CondInt.Fatt1);
					setVar("Fatt2",CondInt.Fatt2);
					if(CondInt.bVerificaPress)setVar("VerificaPress","soddisfatta");
					else setVar("VerificaPress","non soddisfatta: pe>"+Fatt1.ToString("#.00") + " o Qt>"+Fatt2.ToString( "#.00" ));
				}
				if(CondInt.bVerifica)setVar("VerificaSL","soddisfatta");
				else setVar("VerificaSL","non soddisfatta");
				if( CondInt.FlagPressione == false )
				{
					verificaStatica.status = VerificaSL;
					verificaStatica.bResult = CondInt.bVerifica;
				}
				else
				{
					verificaStatica.status = "Verifica "+VerificaSL+"-Pressione "+VerificaPress;
					verificaStatica.bResult = (CondInt.bVerifica && CondInt.bVerificaPress);
				}
			}	
			else if ( tipoCalcolo == 3 ) 
			{
				// AWWA reads strain, safety, deflection and stress limits from the options, then
				// passes this record's flexible factors.
				CondInt.EpsMLim = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.DefLimF" );
				CondInt.CoeffSicF = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.CoeffSicFlessF" );
				CondInt.DyMax = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.InflessioneMax" );
				CondInt.SigmaMLim = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.SigmaLimF" )*10;

				CondInt.tubaz_fattR = De;
				CondInt.tubaz_coeff_Kx = Kx;
				CondInt.tubaz_Ka = Ka;
				CondInt.tubaz_Da = Da;
				CondInt.tubaz_Df = Df;
				CondInt.tubaz_Pv = Pv;
				
				// calcSovrConc is passed on, so the convoy load enters the routine only when its
				// flag is set.
				CondInt.CalcoloFlessibileAWWA( calcSovrConc, true );

				if(CondInt.tipotrincea == 0) setVar("TipoTrincea","trincea larga");
				else setVar("TipoTrincea","trincea stretta"); 

				setVar("Qt",CondInt.Qt);
				setVar("Q",CondInt.Q);
				setVar("Qst",CondInt.Qst);
				setVar("Qver",CondInt.Qver);
				setVar("Pa",CondInt.Pa);
				setVar("Qw",CondInt.Qw);

				setVar("DY",CondInt.DY);
				setVar("DY_D",CondInt.DY_D);
				// SigmaF is stored as CondInt.sigmaF divided by 100.
				setVar("SigmaF",CondInt.sigmaF/100.0);
				setVar("DefF",CondInt.epsF);
				setVar("qa",CondInt.Buckling_qa);
				setVar("q1",CondInt.Buckling_q1);
				setVar("q2",CondInt.Buckling_q2);
					
				setVar("mu",CondInt.mu);
				// Free-surface pipes get zero pressure results and "-" as the pressure verdict;
				// pressure pipes get CondInt's values and verdict.
				if(TipoCondotta.Contains("libero"))
				{
					setVar("muPress",0);
					setVar("sigmaPress",0);
					setVar("epsPress",0);
					setVar("VerificaPress","-");
				}
				else
				{
					setVar("muPress",CondInt.muPress);
					setVar("sigmaPress",CondInt.sigmaPress);
					setVar("epsPress",CondInt.epsPress);
					if(CondInt.bVerificaPress)setVar("VerificaPress","Verifica soddisfatta");
					else setVar("VerificaPress","Verifica NON soddisfatta");
				}

				if(CondInt.bVerifica)setVar("VerificaDY","Verifica soddisfatta");
				else setVar("VerificaDY","Verifica NON soddisfatta");

				if(CondInt.bVerifica1)setVar("VerificaFless","Verifica soddisfatta");
				else setVar("VerificaFless","Verifica NON soddisfatta");

				// Each buckling verdict exists only when its load applies: q1 needs Pv above 0 and
				// q2 needs CondInt.Wl above 0. Otherwise "-" is stored.
				if( CondInt.tubaz_Pv > 0 )
				{
					if(CondInt.bVerifica2)setVar("VerificaBuck_q1","Verifica soddisfatta");
					else setVar("VerificaBuck_q1","Verifica NON soddisfatta");
				}
				else
				{
					setVar("VerificaBuck_q1","-");
				}	
				if( CondInt.Wl > 0 )
				{
					if(CondInt.bVerifica3)setVar("VerificaBuck_q2","Verifica soddisfatta");
					else setVar("VerificaBuck_q2","Verifica NON soddisfatta");
				}
				else 
				{
					setVar("VerificaBuck_q2","-");
				}
				#region result.status					
				// Checks that do not apply count as passed. For a free-surface pipe with Pv 0 and
				// Wl 0, the result is true when bVerifica and bVerifica1 are both true.
				verificaStatica.bResult = 
						CondInt.bVerifica 
					&&	CondInt.bVerifica1 
					&& ( CondInt.bVerificaPress || TipoCondotta.Contains("libero") ) 
					&& ( CondInt.bVerifica2 || CondInt.tubaz_Pv == 0 ) 
					&& ( CondInt.bVerifica3 || CondInt.Wl == 0 );
				
				if( verificaStatica.bResult) verificaStatica.status = "Verifica soddisfatta";
				else verificaStatica.status = "Verifica non soddisfatta";
				#endregion;
			}
			else if ( tipoCalcolo == 4 ) 
			{
				// Spangler reads only the deflection and stress limits from the options; its
				// section results cover three sections.
				CondInt.DyMax = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.InflessioneMax" );
				CondInt.SigmaMLim = csiParser.resolveD( component, "ProgettoVerificaStaticaTubo.SigmaLimF" )*10;
				CondInt.tubaz_fattR = De;
				CondInt.tubaz_coeff_Kx = Kx;
				CondInt.tubaz_Ka = Ka;
				CondInt.tubaz_Da = Da;
				
				CondInt.CalcoloFlessibileSpangler( calcSovrConc, true );

				// For each section i from 0 to 2, N and M are stored as semicolon-separated texts
				// holding N[i] or M[i] followed by the six other arrays in the order shown. sigma
				// holds the two stress values. Each number is formatted "0.##", so 12.345 becomes
				// "12.35" and 3 stays "3".
				for(int i=0;i<3;i++)
				{
					setVar("N"+i,CondInt.N[i].ToString("0.##")+";"+CondInt.NGc[i].ToString("0.##")+";"+CondInt.NGw[i].ToString("0.##")+";"+CondInt.NQ[i].ToString("0.##")+";"+CondInt.NHt[i].ToString("0.##")+";"+CondInt.NHo[i].ToString("0.##")+";"+CondInt.Np[i].ToString("0.##"));
					setVar("M"+i,CondInt.M[i].ToString("0.##")+";"+CondInt.MGc[i].ToString("0.##")+";"+CondInt.MGw[i].ToString("0.##")+";"+CondInt.MQ[i].ToString("0.##")+";"+CondInt.MHt[i].ToString("0.##")+";"+CondInt.MHo[i].ToString("0.##")+";"+CondInt.Mp[i].ToString("0.##"));
					setVar("sigma"+i,CondInt.sigmae[i].ToString("0.##")+";"+CondInt.sigmai[i].ToString("0.##")); 
				}

				setVar("H0",CondInt.Ho);
				setVar("Ht",CondInt.Ht);
				setVar("Gw",CondInt.Gw);
				setVar("Qst",CondInt.Qst);
				setVar("Qt",CondInt.Qt);
				setVar("Qw",CondInt.Qw);
				setVar("Gc",CondInt.Gc);
				setVar("pw",CondInt.pw);

				// Dx and Dx_D take CondInt's DY and DY_D. Qc is written back when the convoy load
				// was computed.
				setVar("Dx",CondInt.DY);
				setVar("Dx_D",CondInt.DY_D);
				if(calcSovrConc)setVar("Qc",CondInt.carichi_Qc);

				if(CondInt.bVerificaDY)setVar("VerificaDY","Verifica soddisfatta");
				else setVar("VerificaDY","Verifica NON soddisfatta");

				if(CondInt.bVerificaFless)setVar("VerificaFless","Verifica soddisfatta");
				else setVar("VerificaFless","Verifica NON soddisfatta");

				if(CondInt.bVerificaFless_i[0])setVar("VerificaFless1","Verifica soddisfatta");
				else setVar("VerificaFless1","Verifica NON soddisfatta");

				if(CondInt.bVerificaFless_i[1])setVar("VerificaFless2","Verifica soddisfatta");
				else setVar("VerificaFless2","Verifica NON soddisfatta");

				if(CondInt.bVerificaFless_i[2])setVar("VerificaFless3","Verifica soddisfatta");
				else setVar("VerificaFless3","Verifica NON soddisfatta");

				// The overall result follows CondInt.bVerifica alone; the individual verdict texts
				// are stored separately.
				verificaStatica.bResult = CondInt.bVerifica;
								   			
				if( verificaStatica.bResult) verificaStatica.status = "Verifica soddisfatta";
				else verificaStatica.status = "Verifica NON soddisfatta";
			}
			return verificaStatica;
		}
		
		///<summary>Ricalcola la rigidita'</summary>
		public void calcolaRigidezza()
		{
			csiVerificaStatica verificaStatica = new csiVerificaStatica();
			verificaStatica.status = "Non disponibile";

			// The method returns without changing anything when either modulus is 0.
			CondInt.tubaz_ModuloE = ModuloE;
			if( CondInt.tubaz_ModuloE == 0 ) 
                {verificaStatica.status = "Modulo_E della tubazione non assegnato"; return; }
			
			CondInt.terreno_ModuloE = Et;
			if( CondInt.terreno_ModuloE == 0 ) 
                {verificaStatica.status = "Modulo_E del terreno non assegnato"; return;}

			CondInt.tubaz_Spessore = spessore;
			CondInt.tubaz_De = diametro;
						
			// CalcRG returning 0 means rigid and anything else flexible. setVar is used so that
			// the ComportamentoStatico setter does not reset CoeffEla.
			if(CondInt.CalcRG() == 0) setVar("ComportamentoStatico",_ListofComportamentoStatico[0]);
			else setVar("ComportamentoStatico",_ListofComportamentoStatico[1]);
			// The method list is rebuilt here because the setter was bypassed.
			onChangeComportamentoStatico();
			// CondInt.RIG is rounded to two decimals, so 0.1234 is shown as 0.12.
			setVar("CoeffEla", Math.Round(CondInt.RIG,2));

			// All views are told that the object changed, so the new class and stiffness show up.
			component.UpdateViews(2);
		}
		#endregion;
		
		/// <summary>Ritorna la condotta collegata</summary> 
		public csiEMTIInterrato getObject()
		{
			// Link parts are separated by dots. The first two identify the pipe and an optional
			// third the vertex, so "A.B" means the whole pipe and "A.B.3" means vertex 3.
			string[] names = Link.Split( '.' );
			if( names.Length >= 2 )
				return (csiEMTIInterrato)csiObjectLink.getCsiObject( component, names[ 0 ]+"."+names[ 1 ] );
			return null; 
		}
		
		/// <summary>Ritorna il vertice collegato</summary> 
		public int getVertice()
		{
			string[] links = Link.Split( '.' );
			// A missing third part returns 0, meaning the whole pipe. A non-numeric third part
			// makes Convert.ToInt16 throw.
			if(links.Length > 2) return Convert.ToInt16( links[2] );
			else return 0;
		}

		/// <summary>Ritorna la Forma2D</summary>
		public csiForma2D getForma2D() 
		{ 
			// Without a linked pipe there is no shape, and draw falls back to a circle.
			csiEMTIInterrato tuboVerifica = getObject();
			if( tuboVerifica != null )  
				return tuboVerifica.getTipologia().Forma2D;
			return null;
		}

		/// <summary>Ritorna il tipo di scavo</summary>
		public csiTipo getTipoScavo() 
		{ 
			csiEMTIInterrato tuboVerifica = getObject();
			if( tuboVerifica != null )  
				return component.getTipo("Sezioni scavo",tuboVerifica.TipologiaScavo);
			return null;
		}
		#region Draw2D

		/// <summary> 
		/// Disegno 2D
		/// </summary>
		public override void draw( csiDrawMode mode )
		{
			IEdsCADView view = mode.cadView;
			csiObject o = (csiObject)view.getObjectDraw();
			
			// When the view draws an object of type 5000 or 5020 in drawmode 0 and view "Verifica
			// statica", a linked record marks its vertex on the pipe plan.
			if( o.csiType() == 5000 || o.csiType() == 5020 ) 
				if( mode.drawmode == 0 && mode.viewmodeName.Equals( "Verifica statica" ) && !Link.Equals("") ) 
				{
					csiProduct sf = (csiProduct)csiObjectLink.getCsiObject(component,Link);
					string pos = csiObjectLink.getPos(component,Link);
					// Only the two pipe types are marked, and only when the link resolves to a
					// position.
					if( !pos.Equals("") && ( sf.csiType() == constants._CN_EMTI_INTERRATO || sf.csiType() == constants._CN_CONDOTTA_MANDATA ) )
					{
						point3D[] pc = sf.loadCoords( mode.drawmode );
						point3D sect_start = null;
						// A position containing "p" gets no circle. A number is a 1-based vertex
						// used only when it lies within the coordinates, so "3" marks pc[2].
						if( !pos.Contains("p") ) 
						{
							int i = Convert.ToInt16( pos );
							if( i >= 1 && i <= pc.Length ) sect_start = new point3D( pc[i-1] );
						}
						mode.cadView.setTooltip(getTooltip(mode));
						mode.cadView.setLink(getLink());
						// The tooltip and link are set even when no vertex circle is drawn.
						if( sect_start != null ) mode.cadView.addCircle(sect_start.x,sect_start.y,3);
					}
				}

			// The trench section is drawn only when this view's object is of this type and the
			// mode is dlgDraw.
			if( o.csiType() == csiType() && mode.drawmode == csiDrawMode.dlgDraw ) //Visualizzazione della verifica!!!!!
			{
				// The section goes on its own layer. The previous layer name is kept and restored
				// at the end.
				mode.cadView.addLayer(getLayerName(mode),csiColor.foreground,0,true);
				string lay = mode.cadView.changeLayer(getLayerName(mode));
				double ts = 0;
				double tl = 0;
				double td = 0;
				string forma = "(non assegnato)";
				// A shape list holding only "(non assegnato)" is replaced by a single "Circolare
				// cava" entry.
				if( csiForma2D._ListofForme.Length == 1 && csiForma2D._ListofForme[0].Equals("(non assegnato)")) csiForma2D._ListofForme=new string[]{"Circolare cava"};
				
				// A linked shape supplies width, length, diameter and type. Without one, a hollow
				// circle is assumed with diametro divided by 1000.
				csiForma2D tipologia = getForma2D();
				if(tipologia != null)
				{
					ts = tipologia.Larghezza;
					tl = tipologia.Lunghezza;
					td = tipologia.Diametro;
					forma = tipologia.Tipo;
				}
				else
				{
					forma="Circolare cava";
					td = diametro/1000;
				}
				
				double Hr4nario = Hr;
				csiTipo scavo = getTipoScavo();
				double sp_usura=0;
				double sp_binder=0;
				double sp_base=0;
				double sp_misto=0;
				double sp_fondazione=0;
				double sp_ricoprimento=0;
				double sp_posa=0;
				// Reading the layer thicknesses also writes the section's Bo (divided by 100, as
				// reload stores it) and beta back into this record. Without a section type all
				// thicknesses stay 0.
				if(scavo != null)
				{
					Bo = scavo.getParameter("Bo")/100.0;
					beta = scavo.getParameter("beta");
					sp_usura = scavo.getParameter("sp_usura");
					sp_binder = scavo.getParameter("sp_binder");
					sp_base = scavo.getParameter("sp_base");
					sp_misto = scavo.getParameter("sp_misto");
					sp_fondazione = scavo.getParameter("sp_fondazione");
					sp_ricoprimento = scavo.getParameter("sp_ricoprimento");
					sp_posa = scavo.getParameter("sp_posa");
				}
				// The cover is split into paving layers and backfill, so height = sp_posa +
				// diametroMax + backfill + layers. Hr 1.5 with layers summing 0.5, sp_posa 0.1 and
				// diameter 0.5 gives backfill 1.0 and height 2.1.
				double sp_nario = sp_ricoprimento+sp_fondazione+sp_misto+sp_base+sp_binder+sp_usura;
				double diametroMax = td;
				// Rectangular and box shapes use ts as their vertical size in place of the
				// diameter.
				if(forma.Equals("Rettangolare")||forma.Equals("Scatolare")) diametroMax = ts;
				double scavo_Hinterrato = Hr4nario-sp_nario;
				double scavo_Hverificaterreno = sp_posa+diametroMax+scavo_Hinterrato +sp_nario;
				// Each wall widens by d at the top. With height 2.1 and beta 10, the tangent is
				// about 0.176 and d about 0.37.
				double d=scavo_Hverificaterreno*Math.Tan(beta*Math.PI/180);
				double x=0;
				double y=0;
				// The ground line runs from -Bsport to Bo+Bsport, with Bsport = Bo+2d, so it
				// reaches well beyond both trench edges.
				double Bsport=Bo+2*d;
				view.setTooltip("Terreno");
				view.addLine(-Bsport, scavo_Hverificaterreno, Bo+Bsport, scavo_Hverificaterreno);    
				view.addLine(0, 0, Bo, 0);    
				view.addLine(0, 0, -d, scavo_Hverificaterreno);    
				view.addLine(Bo, 0, Bo+d, scavo_Hverificaterreno); 
				
				// The water line is drawn dashed, Hw below the ground line; colour and pen are
				// restored afterwards.
				if(!Hw.Equals(0))
				{
					view.setTooltip("Falda");
					view.setPenStyle(PenStyle.dash);
					view.setColor(csiColor.acqua);
					view.addLine(-Bsport,  scavo_Hverificaterreno-Hw,Bo+Bsport, scavo_Hverificaterreno-Hw); 
					view.setColor(csiColor.foreground);
					view.setPenStyle(PenStyle.solid);
				}
				
				view.setTooltip("Tubo");
				// Circular and oval shapes are drawn as a circle resting on the bedding.
				// Rectangular and box shapes are drawn as a closed rectangle of width tl and
				// height diametroMax.
				if(forma.StartsWith("Circolare") || forma.Equals("Ovoidale") ) view.addCircle(Bo / 2, sp_posa+td / 2, td / 2);
				else if(forma.StartsWith("Rettangolare") || forma.Equals("Scatolare") )
				{
					view.polyline3DStart(csiColor.green, "VUOTO", 4);
						view.polyline3DAdd(Bo/2-tl/2, sp_posa, 0);
						view.polyline3DAdd(Bo/2+tl/2, sp_posa, 0);
						view.polyline3DAdd(Bo/2+tl/2, sp_posa+diametroMax, 0);
						view.polyline3DAdd(Bo/2-tl/2, sp_posa+diametroMax, 0);
					view.polylineEnd(true);
				}

				// One line is drawn per layer top, from the bedding up to the last paving layer,
				// each spanning the trench at that height with x = y*tan(beta) on both sides. The
				// last y equals scavo_Hverificaterreno, and the blocks below are placed at it.
				y = sp_posa;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);
				y = sp_posa+diametroMax;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);	
				y = sp_posa+diametroMax+sp_ricoprimento;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);	
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato+sp_fondazione;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato+sp_fondazione+sp_misto;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato+sp_fondazione+sp_misto+sp_base;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato+sp_fondazione+sp_misto+sp_base+sp_binder;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);	
				y = sp_posa+diametroMax+sp_ricoprimento+scavo_Hinterrato+sp_fondazione+sp_misto+sp_base+sp_binder+sp_usura;
				x = y * Math.Tan(beta*Math.PI/180);
				view.addLine(-x,y,Bo+x,y);	
				
				view.setMisure(1, 2);
				view.setTextHeight(0.05);
				List<double> misure = new List<double>();
				// Vertical dimensions list only layers with a non-zero thickness, in the same
				// bottom-up order as the lines.
				if(!sp_posa.Equals(0))  misure.Add(sp_posa);
				if(!diametroMax.Equals(0))  misure.Add(diametroMax);
				if(!sp_ricoprimento.Equals(0))  misure.Add(sp_ricoprimento);
				if(!scavo_Hinterrato.Equals(0))  misure.Add(scavo_Hinterrato);
				if(!sp_fondazione.Equals(0))  misure.Add(sp_fondazione);
				if(!sp_misto.Equals(0))  misure.Add(sp_misto);
				if(!sp_base.Equals(0))  misure.Add(sp_base);
				if(!sp_binder.Equals(0))  misure.Add(sp_binder);
				if(!sp_usura.Equals(0))  misure.Add(sp_usura);
				// The vertical chain sits 0.5 left of the top wall end; the horizontal dimension
				// shows Bo below the bottom.
				view.misureV(0,0,-0.5-d, misure.ToArray());
				view.misureH(0,0,-0.5,new double[] {Bo});
				
				// Info blocks sit at the top of the section: soil on the right, check data on the
				// left, and the pipe data at the pipe centre.
				view.addBlock3d( Bsport, y, 0, component.getBlocksPath( ) + "condint\\terreno_info.dwg", 0.5, 0.5, 0, Link, false );
				view.addAttrib( "Terreno", descTerreno );
				view.addAttrib( "Costipamento", Costipamento );
				view.addAttrib( "Attrito", phi.ToString() );
				
				view.addBlock3d( -Bsport, y, 0, component.getBlocksPath( ) + "condint\\verifica_info.dwg", 0.5, 0.5, 0, Link, false );
				view.addAttrib( "Nome", Nome );
				view.addAttrib( "ComportamentoStatico", ComportamentoStatico );

				view.addBlock3d( Bo / 2, sp_posa+td / 2, 0, component.getBlocksPath( ) + "condint\\tubo_info.dwg", 0.5, 0.5, 0, Link, false );
				view.addAttrib( "Materiale", Materiale );
				view.addAttrib( "Diametro", diametro.ToString() );
				view.addAttrib( "Spessore", spessore.ToString() );

				// Load blocks appear only for positive loads; the concentrated one is placed 0.2
				// above the ground line.
				if( Qc > 0 )
				{
					view.addBlock3d( Bo / 2, y+0.2, 0, component.getBlocksPath( ) + "condint\\carico_concentrato_info.dwg", 0.5, 0.5, 0, Link, false );
					view.addAttrib( "CaricoConcentrato", ExtConvert.ToString( Qc, 2 ) );
				}

				if( Qvd > 0 )
				{
					view.addBlock3d( Bo / 2, y, 0, component.getBlocksPath( ) + "condint\\carico_distribuito_info.dwg", 0.5, 0.5, 0, Link, false );
					view.addAttrib( "CaricoDistribuito", ExtConvert.ToString( Qvd, 2 ) );
				}
				
				// Restores the layer that was active before the section was drawn.
				mode.cadView.changeLayer(lay);
			}
		}
		#endregion;
	}
}
