/*
 * Checks a timber floor made of main beams, optional secondary beams and optional planking. The
 * property setters keep inputs in the base object's named variable store. recalc copies those
 * inputs into the SolaioLegno calculator held in solaio, adds strength, stiffness and density read
 * from the chosen "Legnami" material types, calls its Verifica, and writes each result back into
 * the store, where the read-only properties return it. init must run before recalc, since recalc
 * uses solaio without a null check. getHideProperties and find shape the property grid: the hidden
 * groups follow TS, Tav and Vincolo, and fields whose names start with Materiale open a material
 * picker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using zenlelixBase;
using pellelixDatalayer;
using selneNor.core;

namespace selneNor 
{
	/// <summary>
	/// The category constants sort the grid into inputs (A to E) and results (V.1 to V.6), with one
	/// result group per limit state and per member kind: main beams, secondary beams and planking.
	/// </summary>
	public class selviRenSolaioLegno : selviRenObject 
	{
		public const string catGenerale = "A) Generale";
		public const string catTraviPrincipali = "B.1) Travi principali";
		public const string catTraviSecondarie = "B.2) Travi secondarie";
		public const string catTavolato = "B.3) Tavolato";
		public const string catVincoli = "C) Vincoli";
		public const string catCarichi = "D) Sovraccarichi";
		public const string catResFuoco = "E) Resistenza al fuoco";
		public const string catVerificaSLU_TP = "V.1) Verifica S.L.U. travi principali";
		public const string catVerificaSLU_TS = "V.2) Verifica S.L.U. travi secondarie";
		public const string catVerificaSLU_Tav = "V.3) Verifica S.L.U. tavolato";
		public const string catVerificaSLE_TP = "V.4) Verifica S.L.E. travi principali";
		public const string catVerificaSLE_TS = "V.5) Verifica S.L.E. travi secondarie";
		public const string catVerificaSLE_Tav = "V.6) Verifica S.L.E. tavolato";
		
		public selviRenSolaioLegno(zenlelixComponent component) 
		: base(component,0)
		{
		}
		public selviRenSolaioLegno(zenlelixComponent component,int index) 
		: base(component,index)
		{
			// init creates solaio and the Ke and Km defaults, and recalc needs both of these
			// before it can run.
			init();
		}
		/// <summary>
		/// init creates this one instance and each recalc reuses it, so a calculator field that is
		/// not assigned in a run keeps the value it had before.
		/// </summary>
		public selviRen.SolaioLegno solaio = null;
		public override void init()
		{
			base.init();
			this.solaio = new selviRen.SolaioLegno();
			// The default of 12 is written only when the stored value is 0, so a loaded value is
			// kept. setVar is called directly because the Ke and Km setters drop any write unless
			// Vincolo is Personalizzato.
			if (Ke == 0)
				setVar("Ke", 12);
			if (Km == 0)
				setVar("Km", 12);
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName()
		{
			return "CalcSolaioLegno";
		}
		public override int zenlelixType()
		{
			return 3305;
		}
		public override int getIcon(int mode)
		{
			return 1210;
		}
		/// <summary>
		/// The list is rebuilt on every call from the current TS, Tav and Vincolo values, so
		/// changing one of these changes what is hidden the next time the list is asked for.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> arHide = new List<string>();
			// When there are no secondary beams, their inputs are hidden together with all of
			// their SLU and SLE results.
			if (!TS)
            {
				arHide.Add("Materiale_TS");
				arHide.Add("Base_TS");
				arHide.Add("Altezza_TS");
				arHide.Add("iTS");
				arHide.Add("qs");
				arHide.Add("Ms");
				arHide.Add("Ts");
				arHide.Add("sigmas");
				arHide.Add("taus");
				arHide.Add("VerificaSLU_TS");
				arHide.Add("ufins");
				arHide.Add("VerificaSLE_TS");
            }
			// Without planking, its material, thickness and every planking result are hidden in
			// the same way.
			if (!Tav)
            {
				arHide.Add("Materiale_Tav");
				arHide.Add("Spessore_Tav");
				arHide.Add("qt");
				arHide.Add("Mt");
				arHide.Add("Tt");
				arHide.Add("sigmat");
				arHide.Add("taut");
				arHide.Add("VerificaSLU_Tav");
				arHide.Add("ufint");
				arHide.Add("VerificaSLE_Tav");
			}
			// Km and Ke feed only the custom restraint formulas, so they stay visible just for
			// Personalizzato, the same string their setters test.
			if (!Vincolo.Equals("Personalizzato"))
				arHide.AddRange(new string[] { "Km", "Ke" });

			return arHide.ToArray();
		}
		/// <summary>
		/// Only fields whose names start with Materiale get the picker. Any other field returns the
		/// value passed in, unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
        {
            if (varname.StartsWith("Materiale"))
            {
				// The editor lists only types whose Categoria is Legnami, the same category recalc
				// searches by name. If nothing is picked, ret is null and an empty string is
				// returned.
				zenlelixTipo ret = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(this.component.cmpTipologie, this, "Seleziona", 262, "Categoria='Legnami'", true);
				if (!object.Equals(ret, null))
				{
					return ret.Nome;
				}
				return "";
			}
            else
            {
				return value;
            }

		}
		public override bool recalc(string name)
		{
			// The @create call returns before any input is copied or Verifica runs, so the stored
			// results stay as they are until a later recalc.
			if (name.Equals("@create"))
				return true;

			// Every input is copied, including the sizes of members that TS or Tav switch off;
			// whether they are used is left to the calculator through bTraviSecondarie and
			// bTavolato.
			solaio.luce = Luce;

			solaio.Bp = Base_TP;
			solaio.Hp = Altezza_TP;
			solaio.Ip = iTP;
			solaio.bTraviSecondarie = TS;
			solaio.Bs = Base_TS;
			solaio.Hs = Altezza_TS;
			solaio.Is = iTS;
			solaio.bTavolato = Tav;
			solaio.St = Spessore_Tav;

			solaio.G2 = G2;
			solaio.Q1k = Q1k;

			// Both list positions are shifted down by one before they go to the calculator. Only
			// the service class is also floored at 0 by Math.Max.
			solaio.vincolo = ExtStrings.indexOf(Vincolo, selviRen.SolaioLegno._ListofTipoVincolo) - 1;
			solaio.Ke = Ke;
			solaio.Km = Km;
			solaio.classe = Math.Max(0, ExtStrings.indexOf(ClasseServizio, selviRen.SolaioLegno._ListofClasseServizio) - 1);
			// Each material is looked up by name among the Legnami types. If none is found, the
			// calculator keeps its earlier values for that member. Density rom is divided by 100,
			// so rom 420 becomes 4.2.
			zenlelixTipo mat = component.getTipo("Legnami", Materiale_TP);
			if (mat != null) { solaio.fmkp = mat.getParameter("Fmk"); solaio.fvkp = mat.getParameter("Fvk"); solaio.Ep = mat.getParameter("E0mean"); solaio.Gp = mat.getParameter("rom") / 100.0; }
			mat = component.getTipo("Legnami", Materiale_TS);
			if (mat != null) { solaio.fmks = mat.getParameter("Fmk"); solaio.fvks = mat.getParameter("Fvk"); solaio.Es = mat.getParameter("E0mean"); solaio.Gs = mat.getParameter("rom") / 100.0; }
			mat = component.getTipo("Legnami", Materiale_Tav);
			if (mat != null) { solaio.fmkt = mat.getParameter("Fmk"); solaio.fvkt = mat.getParameter("Fvk"); solaio.Et = mat.getParameter("E0mean"); solaio.Gt = mat.getParameter("rom") / 100.0; }

			// Verifica must come after every input assignment above, because all the values read
			// below come from this call.
			solaio.Verifica();

			// G1 is an output of the calculator, not a user input, which is why the G1 property
			// has only a getter.
			setVar("G1", solaio.G1);

			// Every result is written, even for members that are switched off; getHideProperties
			// only hides them in the grid.
			setVar("qp", solaio.qp);
			setVar("Mpm", solaio.Mpm);
			setVar("Mpe", solaio.Mpe);
			setVar("Tp", solaio.Tp);
			setVar("Sigmapm", solaio.sigmapm);
			setVar("Sigmape", solaio.sigmape);
			setVar("Taup", solaio.taup);
			setVar("VerificaSLU_TP", solaio.verSLUp);

			setVar("qs", solaio.qs);
			setVar("Ms", solaio.Ms);
			setVar("Ts", solaio.Ts);
			setVar("Sigmas", solaio.sigmas);
			setVar("Taus", solaio.taus);
			setVar("VerificaSLU_TS", solaio.verSLUs);

			setVar("qt", solaio.qt);
			setVar("Mt", solaio.Mt);
			setVar("Tt", solaio.Tt);
			setVar("Sigmat", solaio.sigmat);
			setVar("Taut", solaio.taut);
			setVar("VerificaSLU_Tav", solaio.verSLUt);

			setVar("ufinp", solaio.ufinp);
			setVar("VerificaSLE_TP", solaio.verSLEp);
			setVar("ufins", solaio.ufins);
			setVar("VerificaSLE_TS", solaio.verSLEs);
			setVar("ufint", solaio.ufint);
			setVar("VerificaSLE_Tav", solaio.verSLEt);

			return true;
		}
		/// <summary>
		/// Gives Vincolo, ClasseServizio and CategoriaEdificio a fixed drop-down. The values are
		/// exclusive, so only entries of the matching SolaioLegno list can be picked.
		/// </summary>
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
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Any other property name falls through and gets null instead of a list.
				switch (context.PropertyDescriptor.Name)
				{
					case "Vincolo": return new TypeConverter.StandardValuesCollection(selviRen.SolaioLegno._ListofTipoVincolo);
					case "ClasseServizio": return new TypeConverter.StandardValuesCollection(selviRen.SolaioLegno._ListofClasseServizio);
					case "CategoriaEdificio": return new TypeConverter.StandardValuesCollection(selviRen.SolaioLegno._ListofCategorieEdificio);
				}
				return null;
			}

		}
		/// <summary>
		/// From here on, the input setters store values as given, without the range checks the
		/// downpipe class uses.
		/// </summary>
		[SdM(uSdM.m, uSdM.inch)]
		[Description("Luce del solaio")]
		[Category(catGenerale)]
		public double Luce
		{
			get { return getVarD("Luce"); }
			set { setVar("Luce", value); }
		}

		[DisplayName("Classe di servizio")]
		[Description("Classe di servizio")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string ClasseServizio
		{
			get { return getVarS("ClasseServizio"); }
			set { setVar("ClasseServizio", value); }
		}

		[DisplayName("Categoria edificio")]
		[Description("Categoria edificio")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string CategoriaEdificio
		{
			get { return getVarS("CategoriaEdificio"); }
			set { setVar("CategoriaEdificio", value); }
		}

		/// <summary>
		/// The property name must keep the Materiale prefix, or find will return the typed value
		/// instead of opening the picker.
		/// </summary>
		[Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Materiale")]
		[Description("Materiale")]
		[Category(catTraviPrincipali)]
		public string Materiale_TP
		{
			get { return getVarS("Materiale_TP"); }
			set
			{ setVar("Materiale_TP", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Base")]
		[Description("Base della sezione")]
		[Category(catTraviPrincipali)]
		public double Base_TP
		{
			get { return getVarD("Base_TP"); }
			set { setVar("Base_TP", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Altezza")]
		[Description("Altezza della sezione")]
		[Category(catTraviPrincipali)]
		public double Altezza_TP
		{
			get { return getVarD("Altezza_TP"); }
			set { setVar("Altezza_TP", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Interasse")]
		[Description("Interasse")]
		[Category(catTraviPrincipali)]
		public double iTP
		{
			get { return getVarD("iTP"); }
			set { setVar("iTP", value); }
		}

		/// <summary>
		/// Toggling this changes which properties getHideProperties returns. recalc also passes it
		/// to the calculator as bTraviSecondarie.
		/// </summary>
		[DisplayName("Travi secondarie")]
		[Description("Indica se le travi secondarie sono presenti")]
		[Category(catGenerale)]
		[Refresh(true, false, false)]
		[TypeConverter(typeof(pellelixBooleanConverter))]
		public bool TS
		{
			get { return getVarB("TS"); }
			set { setVar("TS", value); }
		}
		[Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Materiale")]
		[Description("Materiale")]
		[Category(catTraviSecondarie)]
		public string Materiale_TS
		{
			get { return getVarS("Materiale_TS"); }
			set { setVar("Materiale_TS", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Base")]
		[Description("Base della sezione")]
		[Category(catTraviSecondarie)]
		public double Base_TS
		{
			get { return getVarD("Base_TS"); }
			set { setVar("Base_TS", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Altezza")]
		[Description("Altezza della sezione")]
		[Category(catTraviSecondarie)]
		public double Altezza_TS
		{
			get { return getVarD("Altezza_TS"); }
			set { setVar("Altezza_TS", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Interasse")]
		[Description("Interasse")]
		[Category(catTraviSecondarie)]
		public double iTS
		{
			get { return getVarD("iTS"); }
			set { setVar("iTS", value); }
		}
		/// <summary>
		/// Works like TS for the planking group and reaches the calculator as bTavolato.
		/// </summary>
		[DisplayName("Tavolato")]
		[Description("Indica se il tavolato è presente")]
		[Category(catGenerale)]
		[Refresh(true, false, false)]
		[TypeConverter(typeof(pellelixBooleanConverter))]
		public bool Tav
		{
			get { return getVarB("Tav"); }
			set { setVar("Tav", value); }
		}
		[Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Materiale")]
		[Description("Materiale")]
		[Category(catTavolato)]
		public string Materiale_Tav
		{
			get { return getVarS("Materiale_Tav"); }
			set { setVar("Materiale_Tav", value); }
		}
		[SdM(uSdM.m, uSdM.inch)]
		[DisplayName("Spessore")]
		[Description("Spessore del tavolato")]
		[Category(catTavolato)]
		public double Spessore_Tav
		{
			get { return getVarD("Spessore_Tav"); }
			set { setVar("Spessore_Tav", value); }
		}
		/// <summary>
		/// The stored string is looked up in _ListofTipoVincolo during recalc, and its position,
		/// shifted down by one, becomes solaio.vincolo.
		/// </summary>
		[Description("Appoggio->Mm=Q*L^2/8 Me=0\n\r" +
			"Incastro->Mm=Q*L^2/24 Me=Q*L^2/12\n\r" +
			"Semincastro->Mm=Q*L^2/10 Me=Q*L^2/36\n\r" +
			"Personalizzato->Mm=Q*L^2/Km Me=Q*L^2/Ke")]
		[Category(catVincoli)]
		[TypeConverter(typeof(objStringConverter))]
		public string Vincolo
		{
			// getCheckString gets the first restraint in the list as its default value.
			get { return getCheckString("Vincolo", selviRen.SolaioLegno._ListofTipoVincolo[0]); }
			set { setVar("Vincolo", value); }
		}
		/// <summary>
		/// Writes are ignored unless Vincolo is already Personalizzato, so Vincolo must be set
		/// first. By the formula in the description, Ke 12 with Q 3 and L 4 gives Me = 3·16/12 = 4.
		/// </summary>
		[DisplayName("Ke di estremità")]
		[Description("In caso di vincolo personalizzato\n\r" +
			"per il calcolo di Me=Q*L^2/Ke")]
		[Category(catVincoli)]
		public double Ke
		{
			get { return getVarD("Ke"); }
			set { if (Vincolo.Equals("Personalizzato")) setVar("Ke", value); }
		}
		/// <summary>
		/// Km follows the same rule as Ke. With Km 12, Q 3 and L 4, the description's formula gives
		/// Mm = 3·16/12 = 4.
		/// </summary>
		[DisplayName("Km di mezzeria")]
		[Description("In caso di vincolo personalizzato\n\r" +
			"per il calcolo di Mm=Q*L^2/Km")]
		[Category(catVincoli)]
		public double Km
		{
			get { return getVarD("Km"); }
			set { if (Vincolo.Equals("Personalizzato")) setVar("Km", value); }
		}
		/// <summary>
		/// recalc fills this value from solaio.G1, so it reads 0 until the first full recalc.
		/// </summary>
		[SdM(uSdM.kg_mq, uSdM.kg_mq)]
		[DisplayName("Permanenti")]
		[Description("Valore del carico permanente")]
		[Category(catCarichi)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double G1
        {
			get { return getVarD("G1"); }
			
		}
		[SdM(uSdM.kg_mq, uSdM.kg_mq)]
		[DisplayName("Permanenti non strutturali")]
		[Description("Valore del carico permanente non strutturale")]
		[Category(catCarichi)]
		public double G2
		{
			get { return getVarD("G2"); }
			set { setVar("G2", value); }
		}
		[SdM(uSdM.kg_mq, uSdM.kg_mq)]
		[DisplayName("Variabili di breve durata")]
		[Description("Valore del carico variabile di breve durata")]
		[Category(catCarichi)]
		public double Q1k
		{
			get { return getVarD("Q1k"); }
			set { setVar("Q1k", value); }
		}
		/// <summary>
		/// The main-beam SLU results start here. Like all results below, they are read-only and
		/// change only when recalc writes them.
		/// </summary>
		[SdM(uSdM.kN_m, uSdM.kN_m)]
		[DisplayName("Carico")]
		[Description("q travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double qp
		{
			get { return getVarD("qp"); }
		}
		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("M mezzeria")]
		[Description("M in mezzeria travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mpm
		{
			get { return getVarD("Mpm"); }
		}
		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("M estremità")]
		[Description("M all'estremità travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mpe
		{
			get { return getVarD("Mpe"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DisplayName("Sigma in mezzeria")]
		[Description("Sigma in mezzeria travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigmapm
		{
			get { return getVarD("sigmapm"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DisplayName("Sigma all'estremità")]
		[Description("Sigma all'estremità travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigmape
		{
			get { return getVarD("sigmape"); }
		}
		[SdM(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio")]
		[Description("T travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tp
		{
			get { return getVarD("Tp"); }
		}
		/// <summary>
		/// DecimalAttribute(4) gives shear stresses four decimals, while the other results use the
		/// converter's default.
		/// </summary>
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DecimalAttribute(4)]
		[DisplayName("Tensione tangenziale")]
		[Description("Tau travi principali")]
		[Category(catVerificaSLU_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double taup
		{
			get { return getVarD("taup"); }
		}
		/// <summary>
		/// Holds the text the calculator left in verSLUp after Verifica.
		/// </summary>
		[DisplayName("Verifica")]
		[Description("Verifica delle travi principali")]
		[Category(catVerificaSLU_TP)]
		public string VerificaSLU_TP
		{
			get { return getVarS("VerificaSLU_TP"); }
		}
		[SdM(uSdM.kN_m, uSdM.kN_m)]
		[DisplayName("Carico")]
		[Description("q travi secondarie")]
		[Category(catVerificaSLU_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double qs
		{
			get { return getVarD("qs"); }
		}
		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento")]
		[Description("M travi secondarie")]
		[Category(catVerificaSLU_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ms
		{
			get { return getVarD("Ms"); }
		}
		[SdM(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio")]
		[Description("T travi secondarie")]
		[Category(catVerificaSLU_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ts
		{
			get { return getVarD("Ts"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DisplayName("Sigma")]
		[Description("Sigma travi secondarie")]
		[Category(catVerificaSLU_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigmas
		{
			get { return getVarD("sigmas"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DecimalAttribute(4)]
		[DisplayName("Tensione tangenziale")]
		[Description("Tau travi secondarie")]
		[Category(catVerificaSLU_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double taus
		{
			get { return getVarD("taus"); }
		}
		[DisplayName("Verifica")]
		[Description("Verifica travi secondarie")]
		[Category(catVerificaSLU_TS)]
		public string VerificaSLU_TS
		{
			get { return getVarS("VerificaSLU_TS"); }
		}
		[SdM(uSdM.kN_m, uSdM.kN_m)]
		[DisplayName("Carico")]
		[Description("q tavolato")]
		[Category(catVerificaSLU_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double qt
		{
			get { return getVarD("qt"); }
		}
		[SdM(uSdM.kNm, uSdM.kNm)]
		[DisplayName("Momento")]
		[Description("M tavolato")]
		[Category(catVerificaSLU_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mt
		{
			get { return getVarD("Mt"); }
		}
		[SdM(uSdM.kN, uSdM.kN)]
		[DisplayName("Taglio")]
		[Description("T tavolato")]
		[Category(catVerificaSLU_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tt
		{
			get { return getVarD("Tt"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DisplayName("Sigma")]
		[Description("Sigma tavolato")]
		[Category(catVerificaSLU_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigmat
		{
			get { return getVarD("sigmat"); }
		}
		[SdM(uSdM.kN_cmq, uSdM.kN_cmq)]
		[DecimalAttribute(4)]
		[DisplayName("Tau")]
		[Description("Tau tavolato")]
		[Category(catVerificaSLU_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double taut
		{
			get { return getVarD("taut"); }
		}
		[DisplayName("Verifica")]
		[Description("Verifica tavolato")]
		[Category(catVerificaSLU_Tav)]
		public string VerificaSLU_Tav
		{
			get { return getVarS("VerificaSLU_Tav"); }
		}
		/// <summary>
		/// The SLE groups pair one deflection value, ufinp, ufins or ufint, with the verdict string
		/// the calculator gives for that member.
		/// </summary>
		[SdM(uSdM.cm, uSdM.inch)]
		[DisplayName("deformazione")]
		[Description("deformazione travi principali")]
		[Category(catVerificaSLE_TP)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double ufinp
		{
			get { return getVarD("ufinp"); }
		}
		[DisplayName("Verifica")]
		[Description("Verifica travi principali")]
		[Category(catVerificaSLE_TP)]
		public string VerificaSLE_TP
		{
			get { return getVarS("VerificaSLE_TP"); }
		}
		[SdM(uSdM.cm, uSdM.inch)]
		[DisplayName("deformazione")]
		[Description("deformazione travi secondarie")]
		[Category(catVerificaSLE_TS)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double ufins
		{
			get { return getVarD("ufins"); }
		}
		[DisplayName("Verifica")]
		[Description("Verifica travi secondarie")]
		[Category(catVerificaSLE_TS)]
		public string VerificaSLE_TS
		{
			get { return getVarS("VerificaSLE_TS"); }
		}
		[SdM(uSdM.cm, uSdM.inch)]
		[DisplayName("deformazione")]
		[Description("deformazione tavolato")]
		[Category(catVerificaSLE_Tav)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double ufint
		{
			get { return getVarD("ufint"); }
		}
		/// <summary>
		/// This field is hidden together with ufint whenever Tav is false.
		/// </summary>
		[DisplayName("Verifica")]
		[Description("Verifica tavolato")]
		[Category(catVerificaSLE_Tav)]
		public string VerificaSLE_Tav
		{
			get { return getVarS("VerificaSLE_Tav"); }
		}
		
	}
}
