/*
 * Models a flue, air or coaxial duct in a plant column and keeps its data as named variables in
 * the base element's store through getVar/setVar. Geometric values such as DN, diameters,
 * roughness and insulation thickness are not edited here. They are read from the assigned type
 * each time a getter runs, and the getter writes the value back into the store. The per-floor
 * smoke and air result arrays are only read here. The tooltip pairs each array entry with a floor
 * and adds a final roof row. init fills the calculation length from the geometric length when it
 * is still zero, and getCommands adds a command that opens the type's parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using selneNor.Properties;

using selneNor.Elements;
using selneNor;
using selneNor.Universali;
using selneNor.core;
using selneNor.core.widgets;
using selneNor.Forms;
using selneNor.Symbols;

namespace selneNor
{
	/// <summary>
	/// Condotto/canale di un impianto
	/// </summary>
	public class csiCondottoImpiantoFumi : csiElementoColonna, ICsiNodoImpianto, ICsiElementoImpianto
	{
		/// <summary>
		/// These strings become the property grid's group headings, and their letter prefixes (A,
		/// C, R.1, R.2) set the order in which the groups are sorted.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catGeometria = "C) Geometria";
		private const string catFumi = "R.1) Fumi";
		private const string catAria = "R.2) Aria";
		//

		#region costruttori e init
		//
		public csiCondottoImpiantoFumi(csiComponent component)
			: base(component) { }

		/// <summary>
		/// Unlike the three-argument form, this constructor never calls init, so Lc keeps whatever
		/// value is stored.
		/// </summary>
		public csiCondottoImpiantoFumi(csiComponent component, int index)
			: base(component, index)
		{ }

		public csiCondottoImpiantoFumi(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			// init runs only on request, so an object built with bInit false keeps a zero Lc until
			// init is called.
			if (bInit) init();
		}

		public override void init()
		{
			base.init();
			// A zero Lc counts as unset and is filled from Lunghezza rounded to two decimals
			// (312.456 gives 312.46). A non-zero value, such as one the user typed, is kept; a
			// user-entered 0 is replaced on the next init.
			if (Lc == 0) Lc = Math.Round(Lunghezza, 2);
		}
		//
		public override void setDefault()
		{
			base.setDefault();
			// The name is asked of the component for this object's csiType and is assigned after
			// base.setDefault, so it is the last name written.
			Nome = component.getNextName(this.csiType(), "");
		}
		#endregion

		#region metodi di classe
		public override string objectName() { return "CondottoImpiantoFumi"; }
		public override string objectListName() { return "CondottiImpiantoFumi"; }
		public override int csiType() { return (int)csiBaseType.CondottoImpiantoFumi; }
		public override int getIcon(int mode) { return (int)csiIcon.symPianoPianta; }
		/// <summary>
		/// DN is hidden from the property list even though a DN property exists below.
		/// </summary>
		public override string[] getHideProperties() { return new string[] { "DN" }; }

		public override double getLunghezza(csiPiano piano, int pos)
		{
			// Only position 0 has a length; every other position returns 0.
			double l = 0;
			if (pos == 0)
			{
				double z = getZ();
				double ztetto = piano.quota_pc + piano.h;
				// This is the distance from the element's base up to the top of the floor. With
				// quota_pc 300, h 280 and z 350 it gives 580 - 350 = 230; it turns negative if z
				// lies above the floor top.
				l = ztetto - z;
			}
			return l;
		}

		//
		public override string getTooltip(csiDrawMode mode)
		{
			// Floors are fetched with the quota_pc argument. Row i-1 of each result array belongs
			// to floor pc[i-1], and the row just after the last floor is the roof.
			csiObject[] pc = component.getObjectsFS((int)csiBaseType.Piano, "", "quota_pc");
			string tip = "Camino " + Nome;
			tip += "\r\n" + Tipologia;
			// The "0.##" format drops trailing zeros, so 312.5 prints as 312.5 and 300 as 300.
			tip += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";
			// With no floors, the tooltip holds only the name, type and length, even if results
			// exist.
			if (pc != null && pc.Length > 0)
			{
				// Tipo values are tested by substring. "fumo" shows only the smoke block, "aria"
				// shows only the air block, and "coassiale" contains neither word, so it shows
				// both.
				if (!Tipo.Contains("aria"))
				{
					tip += "\r\nFumi";
					// All three arrays must exist. The row count is the smallest of the three
					// lengths and the floor count plus one. With 3 floors and arrays of length 5
					// you get 4 rows: three floors and the roof. If any array has only 3 entries,
					// the roof row is left out.
					if (T_fumi != null && Ti_fumi != null && Tu_fumi != null)
						for (int i = 1; i <= ExtMath.Min(Ti_fumi.Length, T_fumi.Length, Tu_fumi.Length, pc.Length + 1); i++)
						{
							string nm = "Tetto";
							// Only the index one past the last floor keeps the "Tetto" label.
							if (i <= pc.Length) nm = pc[i - 1].getVarS("Nome");
							tip += "\r\n" + nm + ": Ti=" + Ti_fumi[i - 1].ToString("0.##") + " Tmedia=" + T_fumi[i - 1].ToString("0.##") + " Tu=" + Tu_fumi[i - 1].ToString("0.##");
						}
				}

				if (!Tipo.Contains("fumo"))
				{
					tip += "\r\nAria";
					// Same pairing as the smoke block, applied to the air arrays.
					if (T_aria != null && Ti_aria != null && Tu_aria != null)
						for (int i = 1; i <= ExtMath.Min(Ti_aria.Length, T_aria.Length, Tu_aria.Length, pc.Length + 1); i++)
						{
							string nm = "Tetto";
							if (i <= pc.Length) nm = pc[i - 1].getVarS("Nome");
							tip += "\r\n" + nm + ": Ti=" + Ti_aria[i - 1].ToString("0.##") + " Tmedia=" + T_aria[i - 1].ToString("0.##") + " Tu=" + Tu_aria[i - 1].ToString("0.##");
						}
				}
			}
			return tip;
		}
		#endregion


		#region CHECK
		// controlli di integrità: verifica di consistenza dei dati
		public override csiCheck getCheck(checkMode mode)
		{
			// No checks beyond those of the base class.
			return base.getCheck(mode);
		}
		#endregion

		/// <summary>
		/// Copia i dati dal parametro all'ogetto corrente
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
		}

		/// <summary>
		/// override commands: accesso ai parametri della tipologia
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> l = base.getCommands();
			// The base may return null, so an empty dictionary is created before commands are
			// added.
			if (object.Equals(l, null)) l = new Dictionary<string, csiActionCommand>();
			// aggiunta proprieta commands
			csiActionCommand cmd;

			// tipologia
			csiTipologia tipologia = this.getTipologia();
			// When no type is assigned, no command is added and the base commands are returned
			// unchanged.
			if (!object.Equals(tipologia, null))
			{
				// The command is bound to the type's own component, which is passed along with
				// this element. It targets the type by its ID so that the type's property view
				// opens.
				cmd = new csiActionCommand(tipologia.component, this);
				cmd.cmd = csiModality.goToObjectPropertyByObjectID;
				cmd.ot_type = (int)csiBaseType.Tipologia;
				cmd.objID = tipologia.ID;
				cmd.icon = (int)csiIcon.symDimMod;
				cmd.bDataEditView = true;
				cmd.bCADView = true;
				cmd.bDataListView = true;
				cmd.title = "Parametri tipologia";
				cmd.bMultipleAction = false;
				// The title doubles as the dictionary key, and Dictionary.Add throws if the base
				// list already holds "Parametri tipologia".
				l.Add(cmd.title, cmd);
			}
			return l;
		}

		//
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);

			// Every action, including the type command added above, is handled by the base
			// implementation.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		// evento generato dal passaggio tra tipo di canna/canale
		public void OnChangeTipo()
		{
		}

		//
		public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{ }

		public csiEdificio getEdificio()
		{
			// Returns the building stored at index 1 of the component. A null result passes
			// through the cast as null.
			return (csiEdificio)component.getObject((int)csiBaseType.Edificio, 1);
		}
		public override void initResult()
		{ }
		
		public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
		{
			double tot = 0;
			return tot;
		}

		/// <summary>
		/// ritorna l'oggetto check generato dall'analisi dell'oggetto e dallo stato dell'oggetto stesso
		/// </summary>
		public override csiVerifica getVerifica(int mode)
		{
			// The verification result here is always OK, whatever the object's state.
			return csiVerifica.getTrue("OK");
		}
		
		/// <summary>
		/// Imposta tutte le diramazioni 
		/// </summary>
		public bool updateDiramazioni(csiDrawMode mode)
		{
			bool ret = false;

			return ret;
		}

		#region property generali

		// lista tipologia in formato string
		public static string[] _ListofTipo = new string[] { "fumo", "aria", "coassiale" };
		/// <summary>
		/// Tipologia del condotto(fumo, aria, coassiale)
		/// </summary>
		[System.ComponentModel.Description("Tipo"), Category(catGenerale), TypeConverter(typeof(objStringConverter)), Refresh(true, true, true)]
		public string Tipo
		{
			// "fumo" is passed to getCheckString as the fallback value.
			get { return getCheckString("Tipo", _ListofTipo[0]); }
			// The setter stores any string; only selections made in the property grid are limited
			// to _ListofTipo.
			set { setVar("Tipo", value); }
		}

		//
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

			/// <summary>
			/// Returning true for exclusive makes the grid show a closed drop-down with no free
			/// text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The converter offers values only to a property named Tipo and returns null for
				// any other.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new StandardValuesCollection(_ListofTipo);
				else return null;
			}
		}
		//
		#endregion

		#region property geometria

		/// <summary>
		/// Diametro tubazione (cm)
		/// </summary>
		[SdM(uSdM.mm, uSdM.inch), Description("Diametro nominale"), Category(catGeometria)]
		public double DN
		{
			get
			{
				// Each read takes the DN parameter from the type again, stores it and returns it,
				// so the stored value follows the type.
				csiTipologia tip = this.getTipologia();
				if (!object.Equals(tip, null))
					return setVarD("DN", tip.getParameter("DN"));
				// Without a type, 0 is stored and returned.
				return setVarD("DN", 0);
			}
		}


		/// <summary>
		/// Diametro tubazione (cm) in base alla tipologia
		/// In format 0.00
		/// </summary>
		[SdM(uSdM.mm, uSdM.inch), DisplayName("Diametro esterno"), Description("Diametro"), Category(catGeometria)]
		public double diametro
		{
			get
			{
				csiTipologia tip = this.getTipologia();
				if (!object.Equals(tip, null))
				{
					// Only shapes whose Tipo starts with "Circolare" or equals "Coassiale" give a
					// diameter, measured in mm. Other shapes return 0 and leave the stored
					// "diametro" unchanged.
					if (tip.Forma2D.Tipo.StartsWith("Circolare") || tip.Forma2D.Tipo.Equals("Coassiale"))
					{
						double v = tip.Forma2D.getDiametro(uSdM_L.mm);
						// The value is stored as text through ToString, so its format follows the
						// current culture.
						setVar("diametro", v.ToString());
						return v;
					}
					else return 0;
				}
				return 0;
			}
		}

		
		/// <summary>
		/// Diametro tubazione (cm) in base alla tipologia
		/// In format 0.00
		/// </summary>
		[SdM(uSdM.mm, uSdM.inch), DisplayName("Diametro interno"), Description("Diametro"), Category(catGeometria)]
		public double diametro_interno
		{
			get
			{
				csiTipologia tip = this.getTipologia();
				if (!object.Equals(tip, null))
				{
					// Same shape rule as the outer diameter; the inner diameter is also taken in
					// mm.
					if (tip.Forma2D.Tipo.StartsWith("Circolare") || tip.Forma2D.Tipo.Equals("Coassiale"))
					{
						double v = tip.Forma2D.getDiametroInterno(uSdM_L.mm);
						setVar("diametro_interno", v.ToString());
						return v;
					}
					else return 0;
				}
				return 0;
			}
		}
		/// <summary>
		/// Rugosita del materiale componente il condotto (mm) in base alla tipologia
		/// </summary>
		[SdM(uSdM.mm, uSdM.mm), DisplayName("Rugosità"), Description("Rugosità della tubazione"), Category(catGeometria)]
		public double K
		{
			// Reads the type parameter Kcw, with 1.0 as the default, and stores the result under
			// K.
			get
			{
				csiTipologia tip = this.getTipologia();
				if (object.Equals(tip, null)) return setVarD("K", 1.0);
				return setVarD("K", component.getTipologiaParameter(tip.Nome, "Kcw", 1.0, true));
			}
		}

		/// <summary>
		/// Spessore dello strato di isolamento (cm)
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.mm, uSdM.mm), DisplayName("Spessore dell'isolante"), Description("Spessore dell'isolante termico"), Category(catGeometria)]
		public double iso_spess
		{
			// Reads the type parameter iso-spess, with 0 as the default, and stores the result.
			get
			{
				csiTipologia tip = this.getTipologia();
				if (object.Equals(tip, null)) return setVarD("iso_spess", 0);
				return setVarD("iso_spess", component.getTipologiaParameter(tip.Nome, "iso-spess", 0, true));
			}
		}
		
		/// <summary>
		/// Perdite concentrate su tutto il canale
		/// </summary>
		[DisplayName("Accidentalità"), Description("Valore della accidentalità lungo il canale"), Category(catGeometria)]
		public double kconcV
		{
			// Unlike the geometric values above, this value is entered by the user and stored
			// directly.
			get { return getVarD("kconcV"); }
			set { setVar("kconcV", value); }
		}

		/// <summary>
		/// Lunghezza di calcolo
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.cm, uSdM.cm), DisplayName("Lunghezza di calcolo"), Description("Lunghezza di calcolo"), Category(catGeometria)]
		public double Lc
		{
			get { return getVarD("Lc"); }
			set { setVar("Lc", value); }
		}
		//
		#endregion

		#region proprieta FUMI
		/// <summary>
		/// Temperatura del fumo (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura media"), Description("Temperatura"), Category(catFumi)]
		public double[] T_fumi
		{
			// These result arrays have no setter in this class; they are only read, for example by
			// the tooltip.
			get { return getVarDA("T_fumi"); }
		}

		/// <summary>
		/// Temperatura di ingresso del fumo (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura ingresso"), Description("Temperatura di ingresso"), Category(catFumi)]
		public double[] Ti_fumi
		{
			get { return getVarDA("Ti_fumi"); }
		}

		/// <summary>
		/// Temperatura di uscita del fumo (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura uscita"), Description("Temperatura di uscita"), Category(catFumi)]
		public double[] Tu_fumi
		{
			get { return getVarDA("Tu_fumi"); }
		}

		/// <summary>
		/// Temperatura della parete interna (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura parete interna"), Description("Temperatura della parete interna"), Category(catFumi), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tiob_fumi
		{
			get { return getVarD("Tiob_fumi"); }
		}

		/// <summary>
		/// Velocità del fluido (mt/sec)
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catFumi)]    
		public double[] V_fumi
		{
			// Smoke velocity is a per-floor array, while air velocity (V_aria) is a single value.
			get { return getVarDA("V_fumi"); }
		}
		/// <summary>
		/// Perdita di carico totale a metro (Pa/m):
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico a metro"), Description("Perdita di carico totale a metro nella montante"), Category(catFumi), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DH_m_fumi
		{
			get { return getVarD("DH_m_fumi"); }
		}

		/// <summary>
		/// Perdita di carico totale (kPa):
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico"), Description("Perdita di carico totale nella montante"), Category(catFumi), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DH_fumi
		{
			// The stored key is "H_fumi", not "DH_fumi", so the value must be written under
			// "H_fumi" to appear here.
			get { return getVarD("H_fumi"); }
		}
		//
		#endregion

		#region proprieta ARIA
		/// <summary>
		/// Temperatura aria (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura media"), Description("Temperatura"), Category(catAria)]
		public double[] T_aria
		{
			get { return getVarDA("T_aria"); }
		}

		/// <summary>
		/// Temperatura di ingresso
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura ingresso"), Description("Temperatura di ingresso"), Category(catAria)]
		public double[] Ti_aria
		{
			get { return getVarDA("Ti_aria"); }
		}

		/// <summary>
		/// Temperatura di uscita dell'aria (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura uscita"), Description("Temperatura di uscita"), Category(catAria)]
		public double[] Tu_aria
		{
			get { return getVarDA("Tu_aria"); }
		}
		
		/// <summary>
		/// Temperatura della parete interna (°C)
		/// In format 0.0 
		/// </summary>
		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Temperatura parete interna"), Description("Temperatura della parete interna"), Category(catAria), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Tiob_aria
		{
			get { return getVarD("Tiob_aria"); }
		}

		/// <summary>
		/// Velocità del fluido (mt/sec)
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.m_sec, uSdM.m_sec), DisplayName("Velocità"), Description("Velocità"), Category(catAria), TypeConverter(typeof(selneNorDoubleConverter))]
		public double V_aria
		{
			// Scalar value, unlike V_fumi; the tooltip shows neither velocity.
			get { return getVarD("V_aria"); }
		}
		/// <summary>
		/// Perdita di carico totale a metro (Pa/m):
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico a metro"), Description("Perdita di carico totale a metro nella montante"), Category(catAria), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DH_m_aria
		{
			get { return getVarD("DH_m_aria"); }
		}


		/// <summary>
		/// Perdita di carico totale (kPa):
		/// In format 0.00 
		/// </summary>
		[SdM(uSdM.kPa, uSdM.kPa), DisplayName("Perdita di carico"), Description("Perdita di carico totale nella montante"), Category(catAria), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DH_aria
		{
			// Read from the key "H_aria", following the same pattern as DH_fumi.
			get { return getVarD("H_aria"); }
		}
		//
		#endregion
	}
}
