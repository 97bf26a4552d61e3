/*
 * Models a terminal electrical device (object type 534), such as a switch, socket, lamp, relay,
 * terminal or panel breaker, that sits in another element through its Alloggiamento link name and
 * its slot Posizione. getCommands builds eleven "Aggiungi ..." commands. ExecuteAction maps the
 * chosen title to a tipologia code and an index into _ListofCategoria, so the titles, the
 * substring tests and the list order must stay in step. The static add method creates each device:
 * it builds a row, applies defaults, sets housing and category, and picks the first free slot from
 * 1 to 10 in that housing. init reassigns the static csiDistributionFlowElement._ListofTipo, which
 * csiPuntoLuce also reassigns, so the list reflects whichever init ran last.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System;

namespace selbeZa
{
	/// ************************************
	/// <summary> 
	/// Dispositivo elettrico terminale
	/// </summary>
	/// <remarks>
	/// L'oggetto DispositivoElettrico rappresenta elementi di comando e controllo situati nell'impianto elettrico
	/// </remarks> 
	/// ************************************
	public class csiDispositivoElettrico : csiFlowController
	{
		/// <summary>
		/// Does not call init, so _ListofTipo keeps its current value; the index overloads call
		/// init, the three-argument one only when bInit is true.
		/// </summary>
		public csiDispositivoElettrico(csiComponent component) : base(component)
		{
		}
		public csiDispositivoElettrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiDispositivoElettrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public override void init()
		{
			base.init();
            // Assigns a static list shared by every element type, replacing the list set by the
            // last init of another type, e.g. the three mount kinds from csiPuntoLuce.
            csiDistributionFlowElement._ListofTipo = new string[]{"Frutto-interruttore","Frutto-presa elettrica","Frutto-presa TV","Frutto-presa telefono","Frutto-segnalazione","Lampada","Quadro-interruttore","Relè","Morsetto"};
		}
		public override void setDefault()
		{
			base.setDefault();
			// Copies the values of the object the component returns for type 534 into this one;
			// Nome is set afterwards, so the copied values never supply the name.
			copyFrom(component.getObject(this.csiType()));
			Nome = component.getNextName(this.csiType(), "");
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
			return "DispositivoElettrico";
		}

		public override string objectListName()
		{
			return "Dispositivi";
		}

		public override int csiType()
		{
			return 534;
		}
		public override int getIcon(int mode)
		{
			return 1124;
		}
		public override string getLinkName()
		{
			return  "Dispositivo." + Nome;
		}
		public override string getTooltip(csiDrawMode drawmode)
		{
			string tooltip = "Dispositivo." + Nome;
			return tooltip;
		}
		public override string[] getHideProperties()
		{
			List<string> h = new List<string>(base.getHideProperties());
			h.AddRange(new string[]{"Stile","Piano","X","Y","Z","rotZ"});
			return h.ToArray();
		}
		/// <summary>
		/// Derives a default type label from Tipo and the rated current: a switch gives
		/// "interruttore unipolare", and a socket gives "presa10" when Imax is exactly 10 and
		/// "presa16" when it is 16. Every other case gives an empty string, including a socket
		/// whose Imax is 0 because no tipologia resolves.
		/// </summary>
		public string getTipoDefault()
		{
			string tipo = "";
			if (Tipo.Equals("Frutto-interruttore"))
				tipo = "interruttore unipolare";
			else if (Tipo.Equals("Frutto-presa elettrica"))
			{
				if (Imax==10)
					tipo = "presa10";
				else if (Imax==16)
					tipo = "presa16";
			}
			return tipo;
		}
		public override csiTipologia getTipologia()
		{
			// Resolves the stored Tipologia name through the component; Pmax and Imax depend on
			// this and return 0 when it gives null.
			return component.getTipologia(Tipologia,true);
		}
		public override void copyFrom (csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException if csiObj is not a csiDispositivoElettrico, so
			// callers must pass an object of this type.
			csiDispositivoElettrico csiObj2 = (csiDispositivoElettrico)csiObj;
		}
		/// <summary>
		/// Supplies the value for a property lookup: Tipologia and Alloggiamento open a selection
		/// list and return the chosen Nome, or an empty string when nothing is chosen. Any other
		/// varname returns value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipologia"))
			{
				// Lamps are picked from the lamp category and every other Tipo from the devices
				// category; the condition is passed to list 208 as a filter on Categoria.
				string condition = "Materiali.impiantoBT.dispositivi";
				if (Tipo.Equals("Lampada"))
					condition = "Materiali.impiantoBT.lampade";
				csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona tipologia", 208, "Categoria='"+ condition +"'", true);
				if (!object.Equals(obj, null))
				{
					return obj.Nome;
				}
				return "";
			}
			else if (varname.Equals("Alloggiamento"))
			{
				// Calls makeElements for types 502, 505 (csiQuadroElettrico) and 504
				// (csiPuntoLuce), the types offered as housings, before list 210 is shown.
				component.makeElements(component, new int[]{502,505,504}, "", true);
				csiProduct obj = (csiProduct)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", 210, "", true);
				if (!object.Equals(obj, null))
					return obj.Nome;
				return "";
			}
			return value;
		}
		#endregion   // FINE PROPRIETA' E METODI HARCODED

		#region " INIZIO PROPRIETA'"
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor)),
		Description("Alloggiamento"),
		Category("A) Generale")]
		public string Alloggiamento
		{
			get
			{
				return getVarS("Alloggiamento");
			}
			set
			{
				setVar("Alloggiamento", value);
			}
		}
		
		/// <summary>
		/// The slot is stored as text; add writes "1" to "10" and compares by string, so a value
		/// such as "01" would not count as slot 1.
		/// </summary>
		[Description("Posizione: 1 o 2+3"),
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
		[DisplayName("Potenza massima"),
		Description("Potenza massima richiesta o erogata"),
		Category("A) Generale")]
		public double Pmax
		{
			// Read-only and recomputed on every read: it returns setVarD's result for the current
			// tipologia's Pmax parameter, or 0 when no tipologia resolves.
			get 
			{
				csiTipologia tipol = this.getTipologia();
				if (tipol!=null)
					return setVarD("Pmax", tipol.getParameter("Pmax"));
				return 0;
			}
		}	
			
		[DisplayName("Corrente massima"),
		Description("Corrente massima richiesta o erogata"),
		Category("A) Generale")]
		public double Imax
		{
			// Works like Pmax with the Imax parameter; getTipoDefault depends on its exact values
			// 10 and 16.
			get 
			{
				csiTipologia tipol = this.getTipologia();
				if (tipol!=null)
					return setVarD("Imax", tipol.getParameter("Imax"));
				return 0;
			}
		}	
		
		[Description("Circuito di appartenenza impostato in automatico dopo il calcolo"),
		Category("A) Generale")]
		public string Circuito
		{
			// There is no setter, so the value can only come from the stored Circuito variable.
			get 
			{
				return getVarS("Circuito");
			}
		}				
		#endregion  // FINE PROPRIETA'

		#region " PROPRIETA' STATICHE "
        /// <summary>
        /// Must keep the same order as the list in init, because ExecuteAction indexes it: [0]
        /// switches, [1] electrical sockets, [2] TV sockets, [3] telephone sockets, [5] lamps, [6]
        /// panel breakers.
        /// </summary>
        public static string[] _ListofCategoria = new string[]{"Frutto-interruttore","Frutto-presa elettrica","Frutto-presa TV","Frutto-presa telefono","Frutto-segnalazione","Lampada","Quadro-interruttore","Relè","Morsetto"};


        /// <summary>
        /// Offers _ListofCategoria as a closed drop-down, but only for a property named Categoria;
        /// for any other property GetStandardValues returns null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported (ITypeDescriptorContext context) 
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) 
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(_ListofCategoria);
                return null;
            }
        }
		#endregion // FINE PROPRIETA' STATICHE
		#region " METODI STATICI"
		
		/// <summary>
		/// Creates and registers one device. Alloggiamento must not be null, since Equals is called
		/// on it. An empty value is stored as "(non assegnato)", but the slot search below still
		/// uses the original argument.
		/// </summary>
		public static csiDispositivoElettrico add(csiComponent component, string Alloggiamento, string Tipologia, string Categoria)
		{
			csiDispositivoElettrico dist = (csiDispositivoElettrico)component.getObject(534, 0);
			dist.createDataRow();
			dist.setDefault();
			if (!Alloggiamento.Equals(""))
				dist.Alloggiamento = Alloggiamento;
			else
				dist.Alloggiamento = "(non assegnato)";
			dist.Tipologia = Tipologia;
			dist.Tipo  = Categoria;
			// Slots are assigned only when the housing name resolves to an existing object.
			csiObject dispositivo = csiObjectLink.getCsiObjectByKeyName(component, Alloggiamento);
			if (!object.Equals(dispositivo, null))
			{
				csiObject[] occupati = component.getObjects(534, "Alloggiamento", Alloggiamento);
				// Takes the lowest slot from 1 to 10 that no device already in this housing uses;
				// the new device is not added yet, so it is not counted. Example: with "1", "2"
				// and "4" occupied, the device gets "3". If all ten are taken, the loop ends
				// without assigning, and Posizione keeps the value setDefault left.
				for (int i = 1; i<=10; i++)
					if (Object.Equals(occupati, null) || !Array.Exists(occupati, d => d.getVarS("Posizione").Equals(i.ToString())))
					{
						dist.Posizione = i.ToString();
						break;
					}
			}
			// The object is registered only after every field, slot included, has been set.
			component.addNewObject(dist);
			return dist;
		}
		#endregion // FINE METODI STATICI

		#region " INIZIO TOOL"
		/// <summary>
		/// For command 1 in mode 0, fixes the columns of the list view.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Tipo;Tipologia;Alloggiamento;Posizione;Circuito";
			}
			return ac;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Builds a new dictionary instead of extending base.getCommands(), so this type offers
			// exactly these eleven commands.
			Dictionary<string, csiActionCommand> aCmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand obj = new csiActionCommand(component, this);
			// cmd numbers follow insertion order, from 1 to 11. Titles are the keys, so a repeated
			// title would make Add throw ArgumentException.
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj = true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi presa 10A";
			obj.icon = 1269;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi presa 16A";
			obj.icon = 1270;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi presa shuko";
			obj.icon = 1268;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi presa telefonica RJ11";
			obj.icon = 1279;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi interruttore unipolare";
			obj.icon = 1271;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi interruttore bipolare";
			obj.icon = 1272;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi deviatore";
			obj.icon = 1271;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi invertitore";
			obj.icon = 1271;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj= true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi presa antenna TV";
			obj.icon = 1273;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj = true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi lampada";
			obj.icon  = 1214;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj = true;
			obj.ot_type = csiType();
			obj.title = "Aggiungi magnetotermico";
			obj.icon  = 1213;
			obj.bListAction = true;
			obj.bNoObjAction = true;
			obj.bDataListView = true;
			aCmds.Add(obj.title, obj);
			return aCmds;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Rebuilds the command list to turn the numeric action back into its title; the branch
			// taken depends on substrings of that title.
			string title = component.getCommandKey(getCommands(), action);
			if (title.Contains("10A")||title.Contains("16A")||title.Contains("shuko")||title.Contains("RJ11")
			      ||title.Contains("interruttore")||title.Contains("deviatore")||title.Contains("invertitore")
			      ||title.Contains("TV")||title.Contains("lampada")||title.Contains("Pulsante")||title.Contains("Relè")||title.Contains("magnetotermico"))
			{
				string alloggiamento = "";
				// The housing is the link name of the current type 502 object if there is one;
				// otherwise it stays empty, which add stores as "(non assegnato)".
				csiObject allogg = component.getCurrentObject2(502);
				if (!object.Equals(allogg, null))
					alloggiamento = allogg.getLinkName();	
				string n = csiActionCommand.getInputNumber(component, this, "Quantità?", "", "1", 300);
				// An empty answer creates nothing but still returns true.
				if (!n.Equals(""))
				{
					// Convert.ToInt16 runs on every pass and throws FormatException or
					// OverflowException for text that is not a number in Int16 range. An answer of
					// "3" runs the chain three times, and each add call does its own slot search.
					// "bipolare" is tested before "interruttore" because the title "Aggiungi
					// interruttore bipolare" contains both.
					for (int i=1; i<=System.Convert.ToInt16(n); i++)
                        if(title.Contains("10A"))
						    csiDispositivoElettrico.add(component, alloggiamento, "PRE-10A", csiDispositivoElettrico._ListofCategoria[1]);
                        else if (title.Contains("16A"))
                            csiDispositivoElettrico.add(component, alloggiamento, "PRE-16A", csiDispositivoElettrico._ListofCategoria[1]);
                        else if (title.Contains("shuko"))
                            csiDispositivoElettrico.add(component, alloggiamento, "PRE-Shuko", csiDispositivoElettrico._ListofCategoria[1]);
                        else if (title.Contains("RJ11"))
                            csiDispositivoElettrico.add(component, alloggiamento, "PRE-RJ11", csiDispositivoElettrico._ListofCategoria[3]);
                        else if (title.Contains("bipolare"))
                            csiDispositivoElettrico.add(component, alloggiamento, "BIP-10A", csiDispositivoElettrico._ListofCategoria[0]);
                        else if (title.Contains("interruttore"))
                            csiDispositivoElettrico.add(component, alloggiamento, "INT-10A", csiDispositivoElettrico._ListofCategoria[0]);
                        else if (title.Contains("deviatore"))
                            csiDispositivoElettrico.add(component, alloggiamento, "DEV-10A", csiDispositivoElettrico._ListofCategoria[0]);
                        else if (title.Contains("invertitore"))
                            csiDispositivoElettrico.add(component, alloggiamento, "INV-10A", csiDispositivoElettrico._ListofCategoria[0]);
                        else if (title.Contains("TV"))
                            csiDispositivoElettrico.add(component, alloggiamento, "PRE-TV", csiDispositivoElettrico._ListofCategoria[2]);
                        else if (title.Contains("lampada"))
                            csiDispositivoElettrico.add(component, alloggiamento, "Alo60W", csiDispositivoElettrico._ListofCategoria[5]);
			            else if (title.Contains("Pulsante"))
						    csiDispositivoElettrico.add(component, alloggiamento, "PULS-10A", csiDispositivoElettrico._ListofCategoria[1]);
			            else if (title.Contains("Relè"))
						    csiDispositivoElettrico.add(component, alloggiamento, "Relè", csiDispositivoElettrico._ListofCategoria[1]);
                        else if (title.Contains("magnetotermico"))
							csiDispositivoElettrico.add(component, alloggiamento, "MGM-10A", csiDispositivoElettrico._ListofCategoria[6]);
				}
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion // FINE TOOL
    }
}
