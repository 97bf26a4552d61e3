/*
 * Represents one retaining-wall combination record of type 501. Its editable inputs are Nome,
 * Disabilitato, Analisi, Verifica and Combinazione. Its read-only results are thrust coefficients,
 * weights, inertias, thrust components, resultants, foundation pressures and check values. Every
 * property reads or writes a named variable through the base getVar/setVar storage, so the
 * property name and the stored key must stay identical. Combinazione links by name to a type-140
 * record, cast to csiCombinazioneCaricoGEO: find lets the user pick that record from a list, and
 * getParameters hands back the linked record's parameters. The static choice lists are shared by
 * all instances and refreshed whenever init runs.
 */
#pragma warning disable 1591

namespace selneNor
{
	
	using static selviRen.Muro;

	public class csiCombinazioneMuroSostegno : csiObject
	{
		public static string[] _ListofAnalisi = null;
		/// <summary>
		/// Shared by every instance because it is static. Each init call replaces it with the array
		/// returned by fillStringList for type 140, and the Combinazione getter reads its first
		/// element.
		/// </summary>
		public static string[] _ListofCombinazioni = null;

		/// <summary>
		/// This constructor skips init, so it does not refresh _ListofCombinazioni. add builds
		/// objects through this overload.
		/// </summary>
		public csiCombinazioneMuroSostegno(csiComponent component) : base(component, 0)
		{

		}

		/// <summary>
		/// Unlike the single-argument constructor, this one runs init after the base constructor,
		/// which refreshes the shared combination list.
		/// </summary>
		public csiCombinazioneMuroSostegno(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Runs after the base defaults so that a new record starts enabled, with false stored
			// explicitly.
			Disabilitato = false;
		}
        
		public override void init()
		{
			base.init();

			// The current array is passed in and the returned one stored back, so one instance's
			// init changes the list every other instance sees.
			_ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 140, "Descrizione", false);
		}
		public override string objectName()
		{
			return "CombinazioneMuroSostegno";
		}

		public override int csiType()
		{
			// getCheck passes this type code to getDataCount, so the duplicate-name check only
			// counts records of this same type.
			return 501;
		}
		//==============================================================================
		#region Descrittore dell'oggetto
		//==============================================================================
		#region Defenizione Categorie
		private const string catKSpinte = "K) Coeff. di Spinta";
		private const string catInerzie = "I) Inerzie";
		private const string catPesi = "P) Pesi";
		private const string catSpinteH = "S.1) Componente orizzontale spinte";
		private const string catSpinteV = "S.2) Componente verticale spinte";
		private const string catRisultanti = "T.1) Risultanti";
		private const string catPressioniFondazione = "T.2) Pressioni sul terreno di fondazione";
		private const string catVerifiche = "V) Verifiche";
		#endregion
		//==============================================================================
		#region Dati di base
		#region A) Generale
		[System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")]
		[Position(1, 1, 1)]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set
			{
				// A name is stored only when checkPrimaryKey accepts it. On rejection the old
				// value stays and showPrimaryKey is called instead, with no exception reaching the
				// caller.
				if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
				else showPrimaryKey("Nome");
			}
		}

		[System.ComponentModel.Description("Abilita/Disabilita la combinazione")]
		[System.ComponentModel.Category("A) Generale")]
		[Extended(true)]
		[System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
		public bool Disabilitato
		{
			get
			{
				// The stored text is inspected before getVarB is called. An unset variable ("") or
				// a stored "0" reads as false, so an empty or new row counts as enabled; any other
				// text is left to getVarB.
				string val = getVarS("Disabilitato"); if (val.Equals("0") || val.Equals("")) return false; else return getVarB("Disabilitato");
			}
			set { setVar("Disabilitato", value); }
		}
		/// <summary>
		/// Gives the Analisi and Verifica grid properties a drop-down, choosing the list by the
		/// property's descriptor name. Because the values are exclusive, the editor accepts only
		/// entries from that list.
		/// </summary>
		class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Uses the list from selviRen.Muro, not this class's own static field of the same
				// name. Any property name other than the two handled gets null, which means no
				// standard values.
				if (context.PropertyDescriptor.Name.Equals("Analisi")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(selviRen.Muro._ListofAnalisi);
				else if (context.PropertyDescriptor.Name.Equals("Verifica")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofVerifica);
				return null;
			}
		}

		[System.ComponentModel.Description("Tipo di analisi")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Analisi
		{
			// Passes the first entry of selviRen.Muro._ListofAnalisi as the fallback argument, so
			// that list must hold at least one entry whenever this getter runs.
			get { return this.getCheckString("Analisi", selviRen.Muro._ListofAnalisi[0]); }
			set { setVar("Analisi", value); }
		}

		[System.ComponentModel.Description("Tipo di verifica")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Verifica
		{
			// Reads the unqualified _ListofVerifica, which is resolved through the base class or
			// the static import. Its first entry is the fallback, so that list must not be empty.
			get { return this.getCheckString("Verifica", _ListofVerifica[0]); }
			set { setVar("Verifica", value); }
		}
		
		[System.ComponentModel.Description("Combinazione")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Combinazione
		{
			// Indexes _ListofCombinazioni[0], so init (or another instance's init) must have
			// filled the shared list before this getter is read. Picking a value goes through the
			// editor attribute, which calls find.
			get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
			set { setVar("Combinazione", value); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region K) Coeff. di Spinta
		[Decimal(3)]
		[System.ComponentModel.Description("Coeff. spinta attiva statiche")]
		[System.ComponentModel.Category(catKSpinte)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double ka
		{
			// From here on every result property is getter-only. In this class their variables are
			// written only by reset, which sets them to zero.
			get { return getVarD("ka"); }
		}
		[Decimal(3)]
		[System.ComponentModel.Description("Coeff. spinta attiva in condizioni sismiche")]
		[System.ComponentModel.Category(catKSpinte)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double ksisma
		{
			get { return getVarD("ksisma"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region P) Pesi
		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Peso muro")]
		[System.ComponentModel.Description("Peso del muro")]
		[System.ComponentModel.Category("P) Pesi")]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Gm
		{
			// Reset by reset like the other results. Ppq, SpintaN_H, SpintaN_V and AltezzaC below
			// are not in reset's list and keep their stored values through it.
			get { return getVarD("Gm"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Peso terreno")]
		[System.ComponentModel.Description("Peso del terreno stabilizzante")]
		[System.ComponentModel.Category("P) Pesi")]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ppt
		{
			get { return getVarD("Ppt"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Peso sovraccarico")]
		[System.ComponentModel.Description("Peso del sovraccarico stabilizzante")]
		[System.ComponentModel.Category("P) Pesi")]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ppq
		{
			get { return getVarD("Ppq"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region I) Inerzie
		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Inerzia muro verticale")]
		[System.ComponentModel.Description("Componente verticale dell'inerzia del muro")]
		[System.ComponentModel.Category(catInerzie)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double InerziaGmV
		{
			// The vertical and horizontal inertia pairs for wall and backfill are stored under
			// separate keys; each pair is reset independently in reset.
			get { return getVarD("InerziaGmV"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Inerzia terrapieno verticale")]
		[System.ComponentModel.Description("Componente verticale dell'inerzia del terrapieno")]
		[System.ComponentModel.Category(catInerzie)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double InerziaPptV
		{
			get { return getVarD("InerziaPptV"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Inerzia muro orizzontale")]
		[System.ComponentModel.Description("Componente orizzontale dell'inerzia del muro")]
		[System.ComponentModel.Category(catInerzie)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double InerziaGmH
		{
			get { return getVarD("InerziaGmH"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Inerzia terrapieno orizzontale")]
		[System.ComponentModel.Description("Componente orizzontale dell'inerzia del terrapieno")]
		[System.ComponentModel.Category(catInerzie)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double InerziaPptH
		{
			get { return getVarD("InerziaPptH"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region 
		#region OrizzontaleS
		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta terreno")]
		[System.ComponentModel.Description("Componente orizzontale spinta del terreno")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaT_H
		{
			// The horizontal thrust components each map to their own stored key with the _H
			// suffix. The vertical group mirrors them with _V keys, but has no hydrostatic entry.
			get { return getVarD("SpintaT_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta sovraccarico")]
		[System.ComponentModel.Description("Componente orizzontale spinta del sovraccarico")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaQ_H
		{
			get { return getVarD("SpintaQ_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta coesione")]
		[System.ComponentModel.Description("Componente orizzontale spinta coesione")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaC_H
		{
			get { return getVarD("SpintaC_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta negativa")]
		[System.ComponentModel.Description("Componente orizzontale spinta negativa")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaN_H
		{
			get { return getVarD("SpintaN_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta attiva")]
		[System.ComponentModel.Description("Componente orizzontale spinta attiva")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaA_H
		{
			get { return getVarD("SpintaA_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta idrostatica")]
		[System.ComponentModel.Description("Spinta idrostatica")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaW_H
		{
			get { return getVarD("SpintaW_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta sismica")]
		[System.ComponentModel.Description("Componente orizzontale spinta sismica")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaS_H
		{
			get { return getVarD("SpintaS_H"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta globale")]
		[System.ComponentModel.Description("Componente orizzontale spinta globale")]
		[System.ComponentModel.Category(catSpinteH)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaG_H
		{
			// Read like any other stored value. The getter does not sum the components above, so
			// it shows whatever was last written under SpintaG_H.
			get { return getVarD("SpintaG_H"); }
		}
		#endregion
		#endregion
		//------------------------------------------------------------------------------
		#region VerticaleS
		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta terreno")]
		[System.ComponentModel.Description("Componente verticale spinta del terreno")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaT_V
		{
			get { return getVarD("SpintaT_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta sovraccarico")]
		[System.ComponentModel.Description("Componente verticale spinta del sovraccarico")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaQ_V
		{
			get { return getVarD("SpintaQ_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta coesione")]
		[System.ComponentModel.Description("Componente verticale spinta coesione")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaC_V
		{
			get { return getVarD("SpintaC_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta negativa")]
		[System.ComponentModel.Description("Componente verticale spinta negativa")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaN_V
		{
			get { return getVarD("SpintaN_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta attiva")]
		[System.ComponentModel.Description("Componente verticale spinta attiva")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaA_V
		{
			get { return getVarD("SpintaA_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta sismica")]
		[System.ComponentModel.Description("Componente verticale spinta sismica")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaS_V
		{
			get { return getVarD("SpintaS_V"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.DisplayName("Spinta globale")]
		[System.ComponentModel.Description("Componente verticale spinta globale")]
		[System.ComponentModel.Category(catSpinteV)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double SpintaG_V
		{
			// Like SpintaG_H, this returns the stored SpintaG_V value rather than adding up the
			// vertical components.
			get { return getVarD("SpintaG_V"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region Risultanti
		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.Description("Risultante delle forze verticali")]
		[System.ComponentModel.DisplayName("N")]
		[System.ComponentModel.Category(catRisultanti)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Snv
		{
			// Shown in the grid under the display name N; the storage key stays Snv, which reset
			// also uses.
			get { return getVarD("Snv"); }
		}

		[SdM(selneNor.core.uSdM.kN, selneNor.core.uSdM.kN)]
		[System.ComponentModel.Description("T")]
		[System.ComponentModel.Category(catRisultanti)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Taglio
		{
			// Has no DisplayName attribute, so the grid label falls back to the property name,
			// with the description text T.
			get { return getVarD("Taglio"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region PressioniTerreno
		[SdM(selneNor.core.uSdM.kNm, selneNor.core.uSdM.kNm)]
		[System.ComponentModel.DisplayName("Pressione max")]
		[System.ComponentModel.Description("Pressione max sul terreno di fondazione\r\nverifica portanza")]
		[System.ComponentModel.Category(catPressioniFondazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double QQ1
		{
			// QQ1 and QQ2 use kNm unit attributes, unlike the kN forces above, and are stored
			// under their own keys.
			get { return getVarD("QQ1"); }
		}

		[SdM(selneNor.core.uSdM.kNm, selneNor.core.uSdM.kNm)]
		[System.ComponentModel.DisplayName("Pressione min")]
		[System.ComponentModel.Description("Pressione min sul terreno di fondazione\r\nverifica portanza")]
		[System.ComponentModel.Category(catPressioniFondazione)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double QQ2
		{
			get { return getVarD("QQ2"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region PressioniTerrenoEQU
		[System.ComponentModel.DisplayName("Altezza critica")]
		[System.ComponentModel.Description("Altezza critica in caso di presenza di coesione")]
		[System.ComponentModel.Category(catVerifiche)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double AltezzaC
		{
			// Sits in the Verifiche category even though its region is separate. It has no unit
			// attribute and is not cleared by reset.
			get { return getVarD("AltezzaC"); }
		}
		#endregion
		//------------------------------------------------------------------------------
		#region Verifiche
		[System.ComponentModel.Description("Resistenza di progetto")]
		[System.ComponentModel.Category(catVerifiche)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Rd
		{
			// Rd, Ed and k are three independent stored values. No getter here derives k from Rd
			// and Ed.
			get { return getVarD("Rd"); }
		}

		[System.ComponentModel.Description("Azione di progetto")]
		[System.ComponentModel.Category(catVerifiche)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ed
		{
			get { return getVarD("Ed"); }
		}

		[System.ComponentModel.DisplayName("Coefficiente di Sicurezza")]
		[System.ComponentModel.Description("Coefficiente di sicurezza per la verifica")]
		[System.ComponentModel.Category(catVerifiche)]
		[System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
		public double k
		{
			get { return getVarD("k"); }
		}
		#endregion
		#endregion
		#endregion
		//==============================================================================

		public override string find(object sender, string varname, string value)
		{
			// Only the Combinazione field gets a selector. For any other field name the incoming
			// value is returned unchanged.
			if (varname.Equals("Combinazione"))
			{
				// Opens a list editor over type-140 objects and casts the selection to
				// csiCombinazioneCaricoGEO through object.
				csiCombinazioneCaricoGEO _value = (csiCombinazioneCaricoGEO)(object)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
				// A cancelled or empty selection gives null and yields "", which clears the link.
				// Otherwise the selected record's Nome is stored as the link key.
				if (!object.Equals(_value, null)) return _value.Nome;
				return "";
			}
			else
				return value;
		}
		//------------------------------------------------------------------------------
		public static csiCombinazioneMuroSostegno add(csiComponent component, string Nome, string Verifica, string Analisi, string comb)
		{
			// The single-argument constructor is used here, so init does not run and the shared
			// combination list is not refreshed.
			csiCombinazioneMuroSostegno _value = new csiCombinazioneMuroSostegno(component);
			// The data row is created before setDefault and the property setters run. Those
			// setters all write through setVar, so this order must stay.
			_value.createDataRow();
			// Defaults are applied first so that the caller's values in the following lines
			// overwrite them; Disabilitato stays false.
			_value.setDefault();
			// This assignment goes through checkPrimaryKey. A rejected name leaves Nome at its
			// default, yet the object is still registered below.
			_value.Nome = Nome;
			_value.Verifica = Verifica;
			_value.Analisi = Analisi;
			_value.Combinazione = comb;
			// The object is registered with the component only after every field is set. The same
			// instance is then returned to the caller.
			component.addNewObject(_value);

			return _value;
		}
		//------------------------------------------------------------------------------
		public override csiCheck getCheck(checkMode mode)
		{
			// The uniqueness count runs only in insert mode. On insert a duplicate is reported
			// before an empty name is checked. Example: inserting "C1" while one type-501 record
			// named "C1" exists gives a count of 1, which fails with "Nome già utilizzato". In any
			// other mode an empty Nome fails with "Nome non assegnato", and any non-empty name
			// passes.
			if (mode==checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
				return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			else
				return csiCheck.getTrue();
		}
		//------------------------------------------------------------------------------
		public override selneNor.core.obbeLiaeter.ParametersList getParameters()
		{
			// This list, named after this record, is returned only when the linked combination
			// cannot be found.
			core.obbeLiaeter.ParametersList _value = new core.obbeLiaeter.ParametersList(Nome);

			// The linked record is looked up by name among type-140 objects, using the stored
			// Combinazione text as the key.
			csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)(object)component.getObject(140, "Nome", Combinazione);
			// When the link resolves, the linked combination's own parameter list is returned in
			// place of the one built above, so the result carries that record's data rather than
			// this record's Nome.
			if (!object.Equals(obj, null))
				return obj.getParameters();
			else return _value;
		}
		//------------------------------------------------------------------------------
		public void reset()
		{
			// Zeroes the stored results listed here, in the same key order as the property groups
			// above. Ppq, SpintaN_H, SpintaN_V and AltezzaC are not among them, and the input
			// fields (Nome, Disabilitato, Analisi, Verifica, Combinazione) are not touched.
			setVar("ka", 0);
			setVar("ksisma", 0);
			setVar("Gm", 0);
			setVar("Ppt", 0);
			setVar("InerziaGmV", 0);
			setVar("InerziaPptV", 0);
			setVar("InerziaGmH", 0);
			setVar("InerziaPptH", 0);
			setVar("SpintaT_H", 0);
			setVar("SpintaQ_H", 0);
			setVar("SpintaC_H", 0);
			setVar("SpintaA_H", 0);
			setVar("SpintaW_H", 0);
			setVar("SpintaS_H", 0);
			setVar("SpintaG_H", 0);
			setVar("SpintaT_V", 0);
			setVar("SpintaQ_V", 0);
			setVar("SpintaC_V", 0);
			setVar("SpintaA_V", 0);
			setVar("SpintaS_V", 0);
			setVar("SpintaG_V", 0);
			setVar("Snv", 0);
			setVar("Taglio", 0);
			setVar("QQ1", 0);
			setVar("QQ2", 0);
			setVar("Rd", 0);
			setVar("Ed", 0);
			setVar("k", 0);

		}
	}
}
