/*
 * csiFascioCaviElettrico is a cable object identified by a unique Codice, placed on the type 599
 * branch named in Posizione and linking an Origine and a Recapito device of type 534. find opens
 * list editors for Tipologia, Posizione, Origine and Recapito, narrowing the device lists to
 * objects housed in the branch's own origin or recipient. add, and the single "Aggiungi cavo
 * standard" command that calls it, create a cable on a branch and prefill its end devices the same
 * way. Length, diameter and conductor area come from the branch and from the Tipologia, while
 * Circuito, Pd, Ib and DVc are only read back from stored variables.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System;

namespace selbeZa
{
	/// ************************************
	/// <summary> 
	/// Fascio cavi elettrici
	/// </summary>
	/// <remarks>
	/// Oggetto cavo elettrico del sistema di gestione progetto
	/// </remarks> 
	/// ************************************
	public class csiFascioCaviElettrico : csiObject
	{
		public csiFascioCaviElettrico(csiComponent component) : base(component)
		{
		}
		public csiFascioCaviElettrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiFascioCaviElettrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public override void init()
		{
			base.init();
		}
		public override void setDefault()
		{
			base.setDefault();
			// Values are copied from the type 598 object returned by getObject. Codice then gets
			// the next name from getNextName, so a new cable does not reuse the copied code.
			this.copyFrom(component.getObject(csiType()));
			Codice = component.getNextName(csiType(), "Codice", "");
		}
		#region " INIZIO PROPRIETA' E METODI HARCODED"
		/// ************************************
		/// <summary>
		/// Restituisce il nome dell'oggetto
		/// </summary>
		/// <returns>Nome dell'oggetto</returns> 
		/// ************************************
		public override string objectName()
		{
			return "FascioCaviElettrico";
		}

		public override string objectListName()
		{
			return "Cavi";
		}

		public override int csiType()
		{
			return 598;
		}
		/// ************************************
		/// <summary>
		/// Restituisce il nome di collegamento dell'oggetto
		/// </summary>
		/// <returns>Nome di collegamento dell'oggetto</returns> 
		/// ************************************
		public override string getLinkName()
		{
			// Link name and tooltip share the form "Cavo." + Codice, so Codice "12" gives
			// "Cavo.12". find and add return and store this form.
			return "Cavo." + Codice;
		}
		
		/// ************************************
		/// <summary>
		/// Restituisce l'indice dell'icona del tipo di oggetto per una data modalità
		/// </summary>
		/// ************************************
		public override int getIcon(int mode)
		{
			return 1275;
		}
		/// ************************************
		/// <summary>
		/// Restituisce il tooltip della dell'oggetto
		/// </summary>
		/// <returns>Tooltip dell'oggetto</returns> 
		/// ************************************
		public override string getTooltip(csiDrawMode drawmode)
		{
			string tooltip = "Cavo." + Codice;
			return tooltip;
		}	
		public override csiCheck getCheck(checkMode mode)
		{
			// The duplicate test comes first and applies only on insert, where any existing row
			// with the same Codice fails. An empty Codice then fails in every mode.
			if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Codice", Codice)>0)
				return csiCheck.getFalse("Codice già utilizzato");
			else if (Codice.Equals(""))
				return csiCheck.getFalse("Codice non assegnato");
			else
				return csiCheck.getTrue();
		}
		public override void copyFrom (csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// Beyond base.copyFrom no cable fields are copied. The cast throws
			// InvalidCastException if csiObj is not a csiFascioCaviElettrico.
			csiFascioCaviElettrico csiObj2 = (csiFascioCaviElettrico)csiObj;
		}
		#endregion   // FINE PROPRIETA' E METODI HARCODED
		#region " INIZIO PROPRIETA'"
		[Description("Codice"),
		Category("A) Generale"),
		Position(1,1,1)]
		public string Codice
		{
			get
			{
				return getVarS("Codice");
			}
			set
			{
				// A value refused by checkPrimaryKey is not stored, and showPrimaryKey is called
				// instead.
				if (checkPrimaryKey("Codice", value))
					setVar("Codice", value);
				else
					showPrimaryKey("Codice");
			}
		}	
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor)),
		Description("Tipologia"),
		Category("A) Generale")]
		public string Tipologia
		{
			get
			{
				return getVarS("Tipologia");
			}
			set
			{
				setVar("Tipologia", value);
			}
		}
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor)),
		Description("Posizione"),
		Category("A) Generale")]
		public string Posizione
		{
			get
			{
				return getVarS("Posizione");
			}
			set
			{
				setVar("Posizione", value);
			}
		}
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor)),
		Description("Origine"),
		Category("A) Generale")]
		public string Origine
		{
			get
			{
				return getVarS("Origine");
			}
			set
			{
				setVar("Origine", value);
			}
		}	
		[DisplayName("Contatto origine"),
		Description("Indica il contatto nel dispositivo di origine, dipende dal dispositivo\nper i morsetti un numero"),
		Category("A) Generale")]
		public string ContattoOrigine
		{
			get
			{
				return getVarS("ContattoOrigine");
			}
			set
			{
				setVar("ContattoOrigine", value);
			}
		}
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor)),
		Description("Recapito"),
		Category("A) Generale")]
		public string Recapito
		{
			get
			{
				return getVarS("Recapito");
			}
			set
			{
				setVar("Recapito", value);
			}
		}	
		[DisplayName("Contatto recapito"),
		Description("Indica il contatto nel dispositivo di recapito, dipende dal dispositivo\nper i morsetti un numero"),
		Category("A) Generale")]
		public string ContattoRecapito
		{
			get
			{
				return getVarS("ContattoRecapito");
			}
			set
			{
				setVar("ContattoRecapito", value);
			}
		}		
		[Description("Circuito di appartenenza impostato in automatico dopo il calcolo"),
		Category("D) Calcolo")]
		public string Circuito
		{
			get
			{
				// Circuito, Pd, Ib and DVc have getters only. They just read stored variables and
				// are never computed in this class.
				return getVarS("Circuito");
			}
		}
		[DisplayName("Potenza"),
		Description("Potenza di dimensionamento"),
		Category("D) Calcolo"),
		SdMAttribute(uSdM.W,uSdM.W),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pd
		{
			get
			{
				return getVarD("Pd");
			}
		}
		[DisplayName("Corrente di impiego"),
		Description("Corrente di impiego"),
		Category("D) Calcolo"),
		SdMAttribute(uSdM.amp,uSdM.amp),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ib
		{
			get
			{
				return getVarD("Ib");
			}
		}
		[DisplayName("Area"),
		Description("Area della sezione"),
		Category("D) Calcolo"),
		SdMAttribute(uSdM.mmq,uSdM.mmq),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double Area
		{
			get
			{
				// Reading Area hands getArea's result to setVarD and returns what setVarD returns,
				// so the getter also writes the Area variable.
				return setVarD("Area", getArea());
			}
		}
		[DisplayName("Caduta di tensione"),
		Description("Caduta di tensione"),
		Category("D) Calcolo"),
		SdMAttribute(uSdM.V,uSdM.V),
		TypeConverter(typeof(selneNorDoubleConverter))]
		public double DVc
		{
			get
			{
				return getVarD("DVc");
			}
		}
		#endregion  // FINE PROPRIETA'

		public override string find(object sender, string varname, string value)
		{
			// Each branch opens a list editor and returns the chosen object's text, or "" when
			// nothing is chosen. A varname not handled here returns value unchanged.
			if (varname.Equals("Tipologia"))
			{
				// Tipologia lists type 208 filtered by Categoria and returns the chosen Nome,
				// whereas the other branches return link names.
				csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona tipologia", 208, "Categoria='Materiali.impiantoBT.cavi'", true);
				if (!object.Equals(obj, null))
					return obj.Nome;
				return "";
			}
			else if (varname.Equals("Posizione"))
			{
				csiDiramazioneElettrico obj = (csiDiramazioneElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 599, "", true);
				if (!object.Equals(obj, null))
					return obj.getLinkName();
				return "";
			}
			else if (varname.Equals("Origine"))
			{
				// Posizione is resolved to its type 599 branch, and the branch's origin is
				// resolved to a device. The list is then filtered on Alloggiamento equal to that
				// device's link name, with quotes doubled so a'b becomes 'a''b'. Without a branch,
				// origin or device, the condition stays "" and all type 534 objects are listed.
				csiDiramazioneElettrico currdir = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
				csiDispositivoElettrico obj = null;
				string condition = "";
				if (currdir!=null)
				{
					ICsiElementoImpianto origine = currdir.getOrigine();
					if (!object.Equals(origine, null))
					{
						csiObject dispositivo = component.getElementByLinkName(origine.csiType(), origine.getLinkName());
						if (!object.Equals(dispositivo, null))
							condition = "Alloggiamento='" + dispositivo.getLinkName().Replace("'", "''") + "'";
					}
				}
				obj = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 534, condition, true);
				if (!object.Equals(obj, null))
					return obj.getLinkName();
				return "";
			}
			else if (varname.Equals("Recapito"))
			{
				// Same narrowing as Origine, but it starts from the branch's recipient instead of
				// its origin.
				csiDiramazioneElettrico currdir = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
				string condition = "";
				if (currdir!=null)
				{
					ICsiElementoImpianto recapito = currdir.getRecapito();
					if (!object.Equals(recapito, null))
					{
						csiObject dispositivo = component.getElementByLinkName(recapito.csiType(), recapito.getLinkName());
						if (!object.Equals(dispositivo, null))
							condition = "Alloggiamento='" + dispositivo.getLinkName().Replace("'", "''") + "'";
					}
				}
				csiDispositivoElettrico obj = (csiDispositivoElettrico)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 534, condition, true);
				if (!object.Equals(obj, null))
					return obj.getLinkName();
				return "";
			}
			return value;
		}
		#region " INIZIO TOOL"
		public static csiFascioCaviElettrico add(csiComponent component, string Posizione, string Tipologia)
		{
			// The object returned by getObject(598, 0) is the one filled in and registered.
			// createDataRow precedes setDefault, which copies template values and assigns the next
			// Codice.
			csiFascioCaviElettrico acavo = (csiFascioCaviElettrico)component.getObject(598, 0);
			acavo.createDataRow();
			acavo.setDefault();
			acavo.Tipologia = Tipologia;
			acavo.Posizione = Posizione;
			csiDiramazioneElettrico dd = (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
			if(!object.Equals(dd, null))
			{
				ICsiElementoImpianto origine = dd.getOrigine();
				if (!object.Equals(origine, null))
				{
					csiObject dispositivo = component.getElementByLinkName(origine.csiType(), origine.getLinkName());
					// Only an origin device of type 502 or 505 is searched. The first type 534
					// object housed in it becomes Origine, and if none is found Origine keeps
					// whatever setDefault left.
					if(!object.Equals(dispositivo, null))
						if (dispositivo.csiType()==502 || dispositivo.csiType()==505)
						{
							csiObject[] dispositivi = component.getObjects(534,"Alloggiamento", dispositivo.getLinkName());
							if (dispositivi!=null && dispositivi.Length>0)
								acavo.Origine = dispositivi[0].getLinkName();
						}
				}
				// The same origine variable is reused for the recipient side, where device types
				// 502 and 504 are searched and the first housed type 534 object becomes Recapito.
				origine = dd.getRecapito();
				if (!object.Equals(origine, null))
				{
					csiObject dispositivo = component.getElementByLinkName(origine.csiType(), origine.getLinkName());
					if(!object.Equals(dispositivo, null))
						if (dispositivo.csiType()==502 || dispositivo.csiType()==504)
						{
							csiObject[] dispositivi = component.getObjects(534,"Alloggiamento", dispositivo.getLinkName());
							if (dispositivi!=null && dispositivi.Length>0)
								acavo.Recapito = dispositivi[0].getLinkName();
						}
				}
			}
			// The cable is registered only after Tipologia, Posizione and any prefilled end
			// devices are set.
			component.addNewObject(acavo);
			return acavo;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Codice;Tipologia;Origine;Recapito";
			}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// A fresh dictionary holds a single command with cmd 1, so base commands are not
			// included. ExecuteAction recognises it by the word "standard" in its title.
			Dictionary<string, csiActionCommand> aCmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj = true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi cavo standard";
			obj.icon = 1275;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			return aCmds;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string title = component.getCommandKey(getCommands(), action);
			// Adds a cable of Tipologia "Cavo15" on the current type 599 object, and nothing is
			// added when there is none. base.ExecuteAction runs afterwards in every case, and its
			// result is returned.
			if (title.Contains("standard"))
			{
				csiObject diram = component.getCurrentObject2(599);
				if (!object.Equals(diram, null))
				{
					csiFascioCaviElettrico.add(component, diram.getLinkName(), "Cavo15");
				}
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion // FINE TOOL
		#region " INIZIO METODI "
		public csiDiramazioneElettrico getDiramazione()
		{
			return (csiDiramazioneElettrico)component.getElementByLinkName(599, Posizione);
		}
		public int getContattoOrigine()
		{
			// Empty gives 0, and otherwise short.TryParse decides: "12" gives 12, while "abc" or
			// "40000", which is outside short, gives 0.
			if (ContattoOrigine.Equals(""))
				return 0;
			else
			{
				short contatto;
				return short.TryParse(ContattoOrigine, out contatto) ? contatto : 0;
			}
		}
		public int getContattoRecapito()
		{
			// Same rule as getContattoOrigine, applied to ContattoRecapito.
			if (ContattoRecapito.Equals(""))
				return 0;
			else
			{
				short contatto;
				return short.TryParse(ContattoRecapito, out contatto) ? contatto : 0;
			}
		}
		public double getLunghezza()
		{
			csiDiramazioneElettrico diramaz = getDiramazione();
			// The branch length for mode 0 is rounded to a whole number: 12.4 gives 12 and 12.6
			// gives 13. With no branch the result is 0.
			if (diramaz!=null)
				return System.Math.Round(diramaz.getLunghezza(0),0);
			return 0;
		}
		public double getDiametro()
		{
			csiTipologia tipologia = component.getTipologia(Tipologia, true);
			if (tipologia!=null)
				return tipologia.Forma2D.getDiametro(uSdM_L.m);
			return 0;
		}
		/// ************************************
		/// <summary>
		/// Restituisce la sezione reale del conduttore in mm2
		/// </summary>
		/// <remarks>
		/// - cavo.Sezione la valore viene lasciato in uSdM.mmq
		/// </remarks>
		/// ************************************
		public double getArea()
		{
			csiTipologia tipologia = component.getTipologia(Tipologia, true);
			if (tipologia!=null)
				return tipologia.getParameter("Sezione");
			return 0;
		}
		#endregion // FINE METODI
	}
}
