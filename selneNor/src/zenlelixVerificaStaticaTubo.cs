/*
 * Checks whether a buried pipe section carries its loads. It gathers pipe, soil, trench,
 * water-table and traffic inputs, either typed in or taken by reload from a linked buried network
 * object, and runs one of four methods that getTipoCalcolo picks from the rigid/flexible behaviour
 * and the method name. Every calculation goes through the shared selviRen.CondInt calculator:
 * inputs are written into its fields, one Calcolo method is called, and its result fields are
 * copied back with setVar, so all input writes must come before the call. recalc is the usual
 * entry point and stores the status text in Verifica. calcolaRigidezza classifies the pipe and
 * rebuilds the shared method list, and draw renders the trench cross-section with its layers,
 * water table and info blocks.
 */
using System;
using System.Collections.Generic;
using selneNor.core;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace selneNor
{
	/// <summary>
	/// Values live in named variables read through getVarS, getVarD and getVarB and written with
	/// setVar, so most properties are thin wrappers. Setters that call an onChange method also pull
	/// dependent values, which is why copyFrom and the calculations sometimes write variables with
	/// setVar directly instead of through the property.
	/// </summary>
	public class zenlelixVerificaStaticaTubo : zenlelixObject
	{
		#region costanti

		/// <summary>
		/// Category captions group the properties in the editor; the letter prefixes A to E and V
		/// set the order of the groups, because categories are sorted by caption.
		/// </summary>
		public const String catGenerale			 = "A) Caratteristiche generali";
		public const String catCondotta			 = "B) Caratteristiche della condotta";
		public const String catCondFlessibile	 = "B.1) Condotta flessibile";
		public const String catCondFlessibileAWWA= "B.2) Condotta flessibile (AWWA)";
		public const String catTerreno			 = "C) Caratteristiche del terreno";
		public const String catPosa				 = "D) Caratteristiche di posa";
		public const String catSovrMobili		 = "E) Caratteristiche dei sovraccarichi mobili";
		public const String catSovrConc			 = "E.1) Sovraccarichi concentrati";
		public const String catSovrDistr		 = "E.2) Sovraccarichi distribuiti";
		public const String catVerifica			 = "V) Verifica";
		#endregion
		/// <summary>
		/// The two short constructors do not run init, so the terrain list and the method list stay
		/// unfilled; MetodoCalcolo reads the shared _ListofMetodoCalcolo, which only
		/// onChangeComportamentoStatico fills.
		/// </summary>
		public zenlelixVerificaStaticaTubo(zenlelixComponent component) : base(component, 0) { }
		public zenlelixVerificaStaticaTubo(zenlelixComponent component, int index) : base(component, index) { }
		/// <summary>
		/// With bInit true, init runs right after the base constructor, so the lists are ready
		/// before any property is read.
		/// </summary>
		public zenlelixVerificaStaticaTubo(zenlelixComponent component, int index,
			bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		/// <summary>
		/// Order matters: terrain names load only when the component has a cmpTipologie source,
		/// then the method list is built for the current behaviour. CoeffEla has no setter, so an
		/// empty value is replaced with the placeholder "-" through setVar.
		/// </summary>
		public override void init()
		{
			base.init();
			if (component.cmpTipologie != null)
				_ListofTerreni	= component.cmpTipologie.fillStringList(_ListofTerreni,
												262, "Nome", "Categoria", "Terreni", false);
			onChangeComportamentoStatico();
			if (CoeffEla.Equals("")) setVar("CoeffEla", "-");
		}

		/// <summary>
		/// Starts from the component's stored default object of this type and takes a fresh name
		/// from getNextName with the "VER" prefix. Only coefficients still at zero get fixed
		/// values, so copied values survive. For example, a copied Kx of 0.103 stays, while a Kx of
		/// 0 becomes 0.1.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(zenlelixType()));
			Nome = component.getNextName(zenlelixType(), "VER");
			if (De==0) De = 1.5;
			if (Kx==0) Kx = 0.1;
			if (Ka==0) Ka = 0.75;
			if (Df==0) Df = 3.8;
			if (FS==0) FS = 2.5;
		}

		/// <summary>
		/// Builds the component's default object for type 3124, the same code zenlelixType returns.
		/// A data row is created, init and setDefault run, and then a steel pipe of diameter 500
		/// and thickness 5 with ModuloE 210000 and the listed coefficients is registered with
		/// setDefaultObject. The instance setDefault later copies from this object. Nothing happens
		/// when getObject returns null.
		/// </summary>
		public static void setDefault(zenlelixComponent component)
		{
			zenlelixVerificaStaticaTubo verStatTubo = (zenlelixVerificaStaticaTubo)component.getObject(3124);
			if (!zenlelixVerificaStaticaTubo.Equals(verStatTubo, null))
			{
				verStatTubo.createDataRow(false);
				verStatTubo.init();
				verStatTubo.setDefault();
				verStatTubo.Materiale	= "acciaio";
				verStatTubo.diametro	= 500;
				verStatTubo.spessore	= 5;
				verStatTubo.ModuloE		= 210000;
				verStatTubo.De			= 1.50;
				verStatTubo.Kx			= 0.1;
				verStatTubo.Ka			= 0.75;
				verStatTubo.Df			= 3.8;
				verStatTubo.FS			= 2.5;
				component.setDefaultObject(verStatTubo);
			}
		}


		public override string objectName()
		{
			return "VerificaStaticaTubo";
		}
		public override int zenlelixType()
		{
			return 3124;
		}
		public override int getIcon(int mode)
		{
			return (int)zenlelixAsIcons.verificaStaticaTubo;
		}
		/// <summary>
		/// On insert, a name already stored for this type is rejected. In every mode an empty name
		/// is rejected, and otherwise the check passes, so edits of an existing record skip the
		/// duplicate test.
		/// </summary>
		public override zenlelixCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
				return zenlelixCheck.getFalse("Verifica già presente. Modificare il nome");
			else if (Nome.Equals(""))
				return zenlelixCheck.getFalse("Nome non assegnato");
			else
				return zenlelixCheck.getTrue();
		}
		/// <summary>
		/// Lists the properties the editor hides. Df, FS and Pv are hidden unless the method
		/// contains "AWWA". De, Kx, Ka and Da are hidden unless the behaviour contains
		/// "flessibile". The convoy inputs are hidden unless calcSovrConc is set. Example: a rigid
		/// pipe with the SLU method and no convoy calculation hides all nine.
		/// </summary>
		public override String[] getHideProperties()
		{
			List<String> list = new List<String>();
			if (!MetodoCalcolo.Contains("AWWA"))
			{
				list.Add("Df");
				list.Add("FS");
				list.Add("Pv");
			}
			if (!ComportamentoStatico.Contains("flessibile"))
			{
				list.Add("De");
				list.Add("Kx");
				list.Add("Ka");
				list.Add("Da");
			}
			if (!calcSovrConc)
			{
				list.Add("TipoConvoglio");
				list.Add("QmaxRuota");
			}
			return list.ToArray();
		}

		/// <summary>
		/// Copy order matters, because some setters reload or reset other fields. Each group is
		/// copied after the setter that could overwrite it, so the source's own values end up in
		/// place.
		/// </summary>
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			base.copyFrom(zenlelixObj);
			zenlelixVerificaStaticaTubo obj = (zenlelixVerificaStaticaTubo)zenlelixObj;
			
			Link = obj.Link;
			Nome = obj.Nome;

			TipoCondotta = obj.TipoCondotta;
			Pe = obj.Pe;
			// The ComportamentoStatico setter resets CoeffEla to "-". CoeffEla is therefore copied
			// right after it, through setVar because it has no setter.
			ComportamentoStatico = obj.ComportamentoStatico;
			setVar("CoeffEla", obj.CoeffEla);
			MetodoCalcolo = obj.MetodoCalcolo;

			// The Tubazione setter reloads material, diameter, thickness and weight from its type
			// record, and Classificazione later reloads the soil fields. The fields copied after
			// each of them overwrite those reloaded values with the source's.
			Tubazione = obj.Tubazione;
			Materiale = obj.Materiale;
			diametro = obj.diametro;
			spessore = obj.spessore;
			ModuloE = obj.ModuloE;
			psTubazione = obj.psTubazione;

			Classificazione = obj.Classificazione;
			descTerreno		= obj.descTerreno;
			Costipamento	= obj.Costipamento;
			Et				= obj.Et;
			phi				= obj.phi;
			ps				= obj.ps;

			Hr = obj.Hr;
			Bo = obj.Bo;
			beta = obj.beta;
			K = obj.K;
			Hw = obj.Hw;
			AmpiezzaAppoggio = obj.AmpiezzaAppoggio;

			De = obj.De;
			Kx = obj.Kx;
			Ka = obj.Ka;
			Da = obj.Da;

			Df = obj.Df;
			FS = obj.FS;
			Pv = obj.Pv;

			FattoreDinamico = obj.FattoreDinamico;
			calcSovrConc = obj.calcSovrConc;
			// TipoConvoglio goes through setVar to skip its setter, which would recompute
			// QmaxRuota and Qc instead of keeping the copied ones. Verifica has no setter, so it
			// is copied with setVar too.
			setVar("TipoConvoglio",	obj.TipoConvoglio);
			QmaxRuota	= obj.QmaxRuota;
			Qc			= obj.Qc;
			Qvd			= obj.Qvd;
			Ai			= obj.Ai;
			Li			= obj.Li;
			Qd			= obj.Qd;
			setVar("Verifica", obj.Verifica);
		}

		/// <summary>
		/// The incoming mode is ignored. The template is chosen by getTipoCalcolo, which gives 1 to
		/// 4, or -1 for an unmatched pair. recalc runs first so the template shows current results,
		/// after the environment object has been made current.
		/// </summary>
		public override string getDataEditTemplate(int mode)
		{
			component.setCurrentObject(zenlelixEnv._zenlelixType, 1);
			mode = getTipoCalcolo();
			recalc("@print");
			return component.getDataEditTemplateFilename(this, mode);
		}

		/// <summary>
		/// Three-line tooltip: the check name, the diameter with no decimals, and the last status
		/// text held in Verifica.
		/// </summary>
		public override string getTooltip(zenlelixDrawMode mode)
		{
			String s = "Verifica "+Nome+"\r\n";
			s += "Diametro "+ExtConvert.ToString(diametro, 0)+"\r\n";
			s += Verifica + "\r\n";
			return s;
		}

		/// <summary>
		/// The Terreno lookup points to the "Territorio.terreni" class; every other kind falls back
		/// to the base class.
		/// </summary>
		public override object getDefaultClass(String tipo)
		{
			if (tipo.Equals("Terreno"))
				return "Territorio.terreni";
			else
				return base.getDefaultClass(tipo);
		}

		/// <summary>
		/// Keys starting with "Terreno" are looked up in the tipologie archive; every other key
		/// uses no archive.
		/// </summary>
		public override int getArchivioMode(String key)
		{
			if (key.StartsWith("Terreno"))
				return component.dbmTipologie;
			else
				return component.dbmNothing;
		}

		/// <summary>
		/// Delegates to the linked buried object that getObject resolves from Link.
		/// </summary>
		public override zenlelixTipologia getTipologia()
		{
			return getObject().getTipologia();
		}

		/// <summary>
		/// Opens a selection list for a lookup field and returns the chosen name, or an empty
		/// string when nothing is picked. Tubazione searches pipe types under the
		/// Materiali.Tubazioni categories, and Terreno or Classificazione search category Terreni.
		/// Any other field returns value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.StartsWith("Tubazione"))
			{
				zenlelixTipologia o = (zenlelixTipologia)zenlelixActionCommand.SelectByListEditor(
					component.getCmpBase("tipologie"),
					this, "Seleziona da lista Tipologie", 208,
					"Categoria Like 'Materiali.Tubazioni.%'",
					true, component.getCmpArchivio("tipologie"), false);
				if (!zenlelixTipologia.Equals(o, null)) return o.Nome; else return "";
			}
			if (varname.StartsWith("Terreno") || varname.StartsWith("Classificazione"))
			{
				zenlelixTipo o = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipologie, 
					this, "Seleziona", 262, "Categoria='Terreni'", true);
				if (o!=null) return o.getVarS("Nome"); else return "";
			}
			else
				return value;
		}

		/// <summary>
		/// Extends the base commands. Each command's number is commands.Count+1 at the moment it is
		/// added, so the numbers depend on how many base commands exist and on which optional
		/// commands were included. ExecuteAction maps numbers back to titles, so titles must stay
		/// unique.
		/// </summary>
		public override Dictionary<String, zenlelixActionCommand> getCommands()
		{
			Dictionary<String, zenlelixActionCommand> commands = base.getCommands();
			if (zenlelixActionCommand.Equals(commands, null))
				commands = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand c;

			// Reset is sent to this object and shown in the data-edit view without a view refresh.
			c = new zenlelixActionCommand(component, this);
			c.bSend2obj		= true;
			c.cmd			= commands.Count+1;
			c.bRefreshView	= false;
			c.bDataEditView	= true;
			c.icon			= (int)zenlelixAsIcons.reset;
			c.ot_type		= zenlelixType();
			c.objID			= ID;
			c.title			= "Reset";
			commands.Add(c.title, c);

			if (!zenlelixConfig.getValue("View2D.Disable", false))
			{
			// Disegna is added only when View2D.Disable is not set in the configuration. It uses
			// the fixed number 5 and the data-edit draw mode, which is the mode draw uses for the
			// trench section.
			c = new zenlelixActionCommand(component, this);
			c.cmd			= 5;
			c.ot_type		= zenlelixType();
			c.objID			= ID;
			c.title			= "Disegna";
			c.icon			= (int)zenlelixAsIcons.geometry;
			c.bDataEditView	= true;
			c.bDataListView	= true;
			c.drawmode		= (int)zenlelixActionCommand.drawModes.dataedit;
			commands.Add(c.title, c);
			}

			c = new zenlelixActionCommand(component, this);
			c.bSend2obj		= true;
			c.cmd			= commands.Count+1;
			c.bRefreshView	= false;
			c.bDataEditView	= true;
			c.icon			= (int)zenlelixAsIcons.calcolo;
			c.ot_type		= zenlelixType();
			c.objID			= ID;
			c.title			= "Calcolo comportamento statico";
			commands.Add(c.title, c);

			//nel caso di libreria esterna compare il comando "Salva verifica"
			if (!component.getDriverName().Equals("Library") && index == 1)
			{
			// Added only when the component's driver is not "Library" and this instance has index
			// 1.
			c = new zenlelixActionCommand(component, this);
			c.bSend2obj		= true;
			c.cmd			= commands.Count+1;
			c.bRefreshView	= false;
			c.bDataEditView	= true;
			c.icon			= (int)zenlelixAsIcons.salva;
			c.ot_type		= zenlelixType();
			c.objID			= ID;
			c.title			= "Salva verifica";
			commands.Add(c.title, c);
			}

			// Opzioni targets the environment object with ID 1, not this check.
			c = new zenlelixActionCommand(component, this);
			c.cmd			= (int)zenlelixActionCommand.actionType.opzioni;
			c.bDataEditView	= true;
			c.icon		= (int)zenlelixAsIcons.local;
			c.ot_type		= zenlelixEnv._zenlelixType;
			c.objID			= 1;
			c.title			= "Opzioni";
			commands.Add(c.title, c);

			return commands;
		}

		/// <summary>
		/// In mode 0, the data form shows a fixed set of columns: name, pipe type, material,
		/// diameter and status.
		/// </summary>
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			if (ac.cmd == (int)zenlelixActionCommand.actionType.dataForm)
			{
				if (ac.mode == 0)
					ac.columns	= "Nome;TipoCondotta;Materiale;diametro;Verifica";
			}
			return ac;
		}

		/// <summary>
		/// The action number is turned back into a title by rebuilding the command list, so
		/// getCommands must give the same numbering on both calls. Reset clears Nome, so recalc
		/// reloads everything from Link when one is set and then recomputes.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			String actionKey = component.getCommandKey(getCommands(), action);

			if(actionKey.Equals("Reset"))
			{
				Nome = "";
				this.recalc("@reset");
				return true;
			}

			else if(actionKey.StartsWith("Salva"))
			{
				// Looks for a saved record with the same name. When there is none, or the match
				// has ID 1, a new record is created, given defaults, overwritten with this
				// object's values and added. Otherwise the existing record is overwritten in
				// place. setDefault runs before copyFrom, so the copied values win.
				zenlelixVerificaStaticaTubo obj = (zenlelixVerificaStaticaTubo)
					component.getObject(zenlelixType(), "Nome", Nome);
				if (zenlelixVerificaStaticaTubo.Equals(obj, null) || obj.ID == 1)
				{
					obj = new zenlelixVerificaStaticaTubo(component);
					obj.createDataRow();
					obj.setDefault();
					obj.copyFrom(this);
					component.addNewObject(obj);
				}
				else
				{
					obj.copyFrom(this);
				}
				return true;
			}

			else if(actionKey.Equals("Calcolo comportamento statico"))
			{
				// Classifies the pipe and stores the stiffness. It does not run the check itself.
				calcolaRigidezza();
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Rebuilds the static _ListofMetodoCalcolo, which every instance shares and which feeds
		/// both the MetodoCalcolo default and its drop-down. The first behaviour (rigid) offers the
		/// SLU and French methods, and any other behaviour offers AWWA and Spangler. getTipoCalcolo
		/// matches these names by substring, so they must keep "SLU", "francese", "AWWA" and
		/// "Spangler".
		/// </summary>
		public void onChangeComportamentoStatico()
		{
			if (ComportamentoStatico.Equals(_ListofComportamentoStatico[0]))
			{
				_ListofMetodoCalcolo = new String[2];
				_ListofMetodoCalcolo[0] = "Criterio di rottura SLU";
				_ListofMetodoCalcolo[1] = "Normativa francese";
			}
			else
			{
				_ListofMetodoCalcolo = new String[2];
				_ListofMetodoCalcolo[0] = "Normativa ANSI-AWWA";
				_ListofMetodoCalcolo[1] = "Metodo di Spangler";
			}
			// When indexOf gives 0 for the current method against the new list, the method is
			// reset to the list's first entry.
			if (MetodoCalcolo.indexOf(_ListofMetodoCalcolo)==0)
				MetodoCalcolo = _ListofMetodoCalcolo[0];
		}

		/// <summary>
		/// Fills pipe data from the selected type record. Thickness and diameter come in
		/// millimetres from its 2D shape when it has one, then ModuloE, psTubazione and Materiale
		/// come from its parameters. An unknown name leaves every field as it was.
		/// </summary>
		public void onChangeTubazione()
		{
			zenlelixTipologia o = component.getTipologia(Tubazione, true);
			if (!zenlelixTipologia.Equals(o, null))
			{
				if (o.Forma2D != null)
				{
					spessore = o.Forma2D.getSpessore(uSdM_L.mm);
					diametro = o.Forma2D.getDiametro(uSdM_L.mm);
				}
				ModuloE 				= o.getParameter("Et");
				psTubazione 		= o.getParameter("ps");
				Materiale 			= o.getParameterS("Materiale");
			}
		}

		/// <summary>
		/// Copies unit weight, friction angle, modulus and description from the chosen soil type in
		/// category Terreni. An unknown name changes nothing.
		/// </summary>
		public void onChangeTipoTerreno()
		{
			zenlelixTipo o = component.getTipo("Terreni", Classificazione);
			if (!zenlelixTipo.Equals(o, null))
			{
				ps					= o.getParameter("ps");
				phi					= o.getParameter("phi");
				Et					= o.getParameter("Et");
				descTerreno			= o.Descrizione;
			}
		}

		/// <summary>
		/// Clears the pressure factors and the pressure outcome. The next calculation writes them
		/// again only for pressure pipes.
		/// </summary>
		public void onChangeTipoCondotta()
		{
			setVar("Fatt1", 0.0);
			setVar("Fatt2", 0.0);
			setVar("VerificaPress", "-");
		}

		/// <summary>
		/// Fills the inputs from the buried object named by Link, and does nothing when Link does
		/// not resolve. Each block reads one source: pipe type, cover, water table, pressure,
		/// material modulus, soil at the location, and excavation section. The final block resets
		/// the flexible-pipe and buckling coefficients to fixed values.
		/// </summary>
		public void reload()
		{
			zenlelixEMTIInterrato o 	= getObject();
			if (!zenlelixEMTIInterrato.Equals(o, null))
			{
				Nome				= o.Nome;

				// informazioni tipologia
				zenlelixTipologia tip 	= o.getTipologia();
				zenlelixTipo tipscavo	= o.getTipologiaScavo();
				// Pipe geometry is taken only when the type has a 2D shape, and Materiale is taken
				// only when the type gives a non-empty value.
				if (tip != null && tip.Forma2D != null)
				{
					diametro			= tip.Forma2D.getDiametro(uSdM_L.mm);
					spessore 			= tip.Forma2D.getSpessore(uSdM_L.mm);
					Tubazione			= tip.Nome;
					if (!tip.getParameterS("Materiale").Equals(""))
						Materiale 		= tip.getParameterS("Materiale");
				}

				// informazioni ricoprimento minimo
				int i = getVertice();
				// getVertice gives 0 when Link names the whole object, and then the cover is the
				// object's minimum cover. Otherwise the vertex is 1-based: for a link ending in
				// ".3", Hr is coords[2].z and Nome becomes the object name followed by ".3".
				if (i == 0) Hr	= o.getRicoprimentoMinimo();
				else
				{
					o.coords		= o.loadCoords();
					Hr				= o.coords[i-1].z;
					Nome			= o.Nome+"."+i;
				}
				Hw					= o.getHwMax();

				// informazioni pressione idraulica
				if (o.zenlelixType() == zenlelixCondotta._zenlelixType)
				{
					// A plain condotta is treated as free-surface with no pressure. A 3D condotta
					// is treated as pressurised, using the lower of HIni and HEnd for the whole
					// object or getPtubo at the chosen vertex.
					TipoCondotta	= _ListofTipoCondotta[0];
					Pe				= 0;
				}
				else if (o.zenlelixType() == zenlelixCondotta3D._zenlelixType)
				{
					TipoCondotta	= _ListofTipoCondotta[1];
					if (i == 0) Pe	= Math.Min(((zenlelixCondotta)o).HIni, ((zenlelixCondotta)o).HEnd);
					else			Pe	= ((zenlelixCondotta)o).getPtubo(i);
				}

				// informazioni materiale tubazione
				if (!zenlelixTipologia.Equals(tip, null))
				{
					ModuloE 			= tip.getParameter("Et");
					// A pipe type with no Et parameter falls back to the modulus CondInt gives for
					// the material name.
					if (ModuloE == 0) 	ModuloE = selviRen.CondInt.getModuloE(Materiale);
				}

				// informazioni terreno
				point3D p			= new point3D(o.coords[0].x, o.coords[0].y, o.coords[0].z);
				if (getVertice()!=0)	p = o.getVertex(getVertice());
				selviRen.StratoTerreno strato	= component.getTerritorio().getStratoTerreno(p.x, p.y, p.z);
				if (!selviRen.StratoTerreno.Equals(strato, null))
				{
					Classificazione 	= strato.nome;
					descTerreno			= strato.descrizione;
					phi 				= strato.fi;
					ps 					= strato.gamma;
					Et 					= strato.Et;
				}

				// informazioni posa (tipologia scavo)
				if (!zenlelixTipo.Equals(tipscavo, null))
				{
					// The section's Bo parameter is divided by 100 before it is stored, while beta
					// is stored as read.
					Bo					= tipscavo.getParameter("Bo")/100.0;
					beta				= tipscavo.getParameter("beta");
				}

				// These coefficients are always reset on reload, so manual edits of K, De, Kx, Ka,
				// Da, Df, FS and Pv are replaced whenever reload runs.
				K					= 1.0;
				De					= 1.5;
				Kx					= 0.103;
				Ka					= 0.75;
				Da					= 0.0;
				Df					= 3.8;
				FS					= 2.5;
				Pv					= 0.0;
			}
		}

		/// <summary>
		/// Receives the name of the changed variable. An empty Nome with a non-empty Link triggers
		/// reload, which also sets Nome. A change of calcSovrConc clears the convoy type, the wheel
		/// load and Qc. The check runs only when there is a name and a positive diameter; otherwise
		/// Verifica keeps its last text. Always returns true.
		/// </summary>
		public override bool recalc(string name)
		{
			if (Nome.Equals("") && !Link.Equals(""))
				reload();
			if (name.Equals("calcSovrConc"))
			{
				TipoConvoglio		= selviRen.CondInt._ListofTipoConvoglio[0];
				QmaxRuota			= 0;
				Qc					= 0;
			}
			if (!Nome.Equals("") && diametro > 0)
			{
				zenlelixVerificaStatica verStat = calc_verificaStaticaTubo();
				setVar("Verifica", verStat.status);
			}
			return true;
		}

		/// <summary>
		/// Supplies computed values for Qc and Qd. Qc is computed from cover, diameter, dynamic
		/// factor, convoy and wheel load only when calcSovrConc is set; otherwise the caller's
		/// value comes back. Qd is always computed, from cover, diameter, Qvd and the footprint Ai
		/// by Li. List choices are passed as indexOf minus one, as everywhere CondInt receives a
		/// list position.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if(varname.Equals("Qc") && calcSovrConc)
			{
				selviRen.CondInt.posa_Hr				= Hr;
				selviRen.CondInt.tubaz_De				= diametro;
				selviRen.CondInt.carichi_Fd			= FattoreDinamico.indexOf(selviRen.CondInt._ListofFattoreDinamico)-1;
				selviRen.CondInt.carichi_TipoConvoglio= TipoConvoglio.indexOf(selviRen.CondInt._ListofTipoConvoglio)-1;
				selviRen.CondInt.carichi_QmaxRuota		= QmaxRuota;
				return selviRen.CondInt.CalcolaPvc();
			}
			else if(varname.Equals("Qd"))
			{
				selviRen.CondInt.posa_Hr				= Hr;
				selviRen.CondInt.tubaz_De				= diametro;
				selviRen.CondInt.carichi_Pd			= Qvd;
				selviRen.CondInt.carichi_Ai			= Ai;
				selviRen.CondInt.carichi_Li			= Li;
				return selviRen.CondInt.CalcolaQd();
			}
			else
				return value;
		}

		/// <summary>
		/// Maps the behaviour and method to a case: rigid with SLU gives 1, rigid with francese 2,
		/// flexible with AWWA 3, and flexible with Spangler 4. The behaviour must match exactly,
		/// while the method matches by substring. Any other pair, such as a flexible pipe still
		/// holding an SLU method, gives -1.
		/// </summary>
		public int getTipoCalcolo()
		{
			if (ComportamentoStatico.Equals("Condotta rigida") 
				&& MetodoCalcolo.Contains("SLU")) 
				return 1;
			else if (ComportamentoStatico.Equals("Condotta rigida") 
				&& MetodoCalcolo.Contains("francese")) 
				return 2;
			else if (ComportamentoStatico.Equals("Condotta flessibile") 
				&& MetodoCalcolo.Contains("AWWA")) 
				return 3;
			else if (ComportamentoStatico.Equals("Condotta flessibile") 
				&& MetodoCalcolo.Contains("Spangler")) 
				return 4;
			else 
				return -1;
		}
        
                /// <summary>
        /// Crea un oggetto Verifica
        /// </summary>
        /// <returns>oggetto verifica di tipo zenlelixVerificaStatica</returns>
        /// <remarks>IMPORTANTE!
        /// Prima di chiamare questa funzione occorre aver inizializzato
        /// la classe mediante il costruttore zenlelixVerificaStaticaTubo()
        /// o mediante la funzione init()
        /// Occorre, inoltre, settare tutte le variabili da cui dipende
        /// l'oggetto verifica</remarks>

		public zenlelixVerificaStatica calc_verificaStaticaTubo()
        {
            // The status starts as "Non disponibile" and stays that way when getTipoCalcolo gives
            // -1, since no case matches. Inputs go into the shared CondInt before the selected
            // Calcolo method runs, and any CondInt field not written here keeps what an earlier
            // run left.
            zenlelixVerificaStatica verStatica = new zenlelixVerificaStatica();
            verStatica.status = "Non disponibile";

            //Pressione
			selviRen.CondInt.FlagPressione = false;
			// Only pipe types containing "pressione" turn on the pressure checks, and Pe is
			// divided by 10.33 before it is handed over. Free-surface pipes pass zero.
			if (TipoCondotta.Contains("pressione"))
			{
				selviRen.CondInt.FlagPressione = true;
				selviRen.CondInt.tubaz_PressIdr = Pe/10.33;
			}
			else
			{
				selviRen.CondInt.FlagPressione = false;
				selviRen.CondInt.tubaz_PressIdr = 0;
			}
			//Tubazione
			selviRen.CondInt.tubaz_ModuloE = ModuloE;
			// A zero modulus for the pipe, or below for the soil, ends the check at once with a
			// message as status. bResult stays at its default and no result variable is updated.
			if (selviRen.CondInt.tubaz_ModuloE == 0)
			{
                verStatica.status = "Modulo_E della tubazione non assegnato";
                return verStatica;
			}
			selviRen.CondInt.tubaz_Spessore = spessore;
			selviRen.CondInt.tubaz_De = diametro;
			selviRen.CondInt.tubaz_ps = psTubazione;
			// terreno
			selviRen.CondInt.posa_Hr = Hr;
			selviRen.CondInt.terreno_ModuloE = Et;
			if (selviRen.CondInt.terreno_ModuloE == 0)
			{
                verStatica.status = "Modulo_E del terreno non assegnato";
                return verStatica;
			}
			// dati di posa
			selviRen.CondInt.posa_Hw = Hw;
			// The water table counts as present only when Hw is greater than zero. The flag is
			// also published as the Falda text.
			selviRen.CondInt.posa_Falda = (selviRen.CondInt.posa_Hw > 0);
			selviRen.CondInt.posa_Lt = Bo;
			selviRen.CondInt.posa_It = beta;
			selviRen.CondInt.terreno_gamma = ps;
			selviRen.CondInt.terreno_fi = phi;
			selviRen.CondInt.posa_Coeff_K = K;

			if (selviRen.CondInt.posa_Falda)	setVar("Falda", "presente");
			else setVar("Falda", "assente");

			// The support angle is taken from the first of "180", "120" or "90" found in the text.
			// If none matches, posa_a is not written and CondInt keeps its previous value.
			if (AmpiezzaAppoggio.Contains("180")) selviRen.CondInt.posa_a = 180;
			else if (AmpiezzaAppoggio.Contains("120")) selviRen.CondInt.posa_a = 120;
			else if (AmpiezzaAppoggio.Contains("90")) selviRen.CondInt.posa_a = 90;
			// carichi
			selviRen.CondInt.carichi_TipoConvoglio = TipoConvoglio.indexOf(selviRen.CondInt._ListofTipoConvoglio)-1;
			selviRen.CondInt.carichi_Qc = Qc;
			selviRen.CondInt.carichi_Qd = Qd;
			selviRen.CondInt.carichi_QmaxRuota = QmaxRuota;

			int i;
			switch (getTipoCalcolo())
			{
				// Rigid pipe with the failure criterion. The resistance class and the safety
				// factor come from project parameters resolved by name, and three more parameters
				// are read only for pressure pipes. TipoVerificaRigide 0 selects this variant, and
				// a tipotrincea of 0 is reported as a wide trench.
				case 1: //Condotta rigida e Criterio di rottura SLU
					selviRen.CondInt.ClasseRes =
						zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.ClasseRes");
					selviRen.CondInt.CoeffSicR =
						zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.CoeffSicR");
					if (selviRen.CondInt.FlagPressione)
					{
						selviRen.CondInt.Ps =
							zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.Ps");
						selviRen.CondInt.vz =
							zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.vz");
						selviRen.CondInt.vd =
							zenlelixParser.resolveD(component, "ProgettoVerificaStaticaTubo.vd");
					}
					selviRen.CondInt.TipoVerificaRigide = 0;
					selviRen.CondInt.CalcoloRigido();
					if (selviRen.CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
					else setVar("TipoTrincea", "trincea stretta");
					setVar("Qt", selviRen.CondInt.Qt);
					setVar("Q", selviRen.CondInt.Q);
					setVar("Qst", selviRen.CondInt.Qst);
					setVar("Qver", selviRen.CondInt.Qver);
					setVar("Pa", selviRen.CondInt.Pa);
					setVar("Qw", selviRen.CondInt.Qw);
					setVar("mu", selviRen.CondInt.mu);
					setVar("VerificaSL", "-");
					// The failure text reads the Fatt1 and Fatt2 properties, so they must be
					// stored just before. For example, 2.5 and 31.2 give "non soddisfatta: pe>2.50
					// o Qt>31.20", because "#.00" keeps two decimals.
					if (selviRen.CondInt.FlagPressione)
					{
						setVar("Fatt1", selviRen.CondInt.Fatt1);
						setVar("Fatt2", selviRen.CondInt.Fatt2);
						if (selviRen.CondInt.bVerificaPress)
							setVar("VerificaPress", "soddisfatta");
						else
							setVar("VerificaPress", "non soddisfatta: pe>" +
								Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
					}
					if (selviRen.CondInt.bVerifica)
						setVar("VerificaSL", "soddisfatta");
					else
						setVar("VerificaSL", "non soddisfatta: mu<CoeffSicR");
					// Without pressure, the status is the VerificaSL text just stored. With
					// pressure, both outcomes are joined, such as "SLU soddisfatta-Pressione
					// soddisfatta", and bResult needs both checks to pass.
					if (!selviRen.CondInt.FlagPressione)
					{
						verStatica.status = VerificaSL;
						verStatica.bResult = selviRen.CondInt.bVerifica;
					}
					else
					{
						verStatica.status = "SLU " + VerificaSL + "-Pressione " + VerificaPress;
						verStatica.bResult = (selviRen.CondInt.bVerifica && selviRen.CondInt.bVerificaPress);
					}
					break;
				// Rigid pipe with the French method. The limit stress parameter is multiplied by
				// 10 before it reaches CondInt, and TipoVerificaRigide 1 selects this variant of
				// CalcoloRigido. Besides the loads, the moment, stress, safety factor and strain
				// are stored.
				case 2: //Condotta rigida e Normativa francese
					selviRen.CondInt.Kalfa =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.Kalfa");
					selviRen.CondInt.SigmaMLim =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.SigmaLimR")*10.0;
					selviRen.CondInt.EpsMLim =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.DefLimR");
					selviRen.CondInt.CoeffSicM =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.CoeffSicFlessR");
					selviRen.CondInt.TipoVerificaRigide = 1;
					selviRen.CondInt.CalcoloRigido();
					if (selviRen.CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
					else setVar("TipoTrincea", "trincea stretta");
					setVar("Qt", selviRen.CondInt.Qt);
					setVar("Q", selviRen.CondInt.Q);
					setVar("Qst", selviRen.CondInt.Qst);
					setVar("Qver", selviRen.CondInt.Qver);
					setVar("Pa", selviRen.CondInt.Pa);
					setVar("Qw", selviRen.CondInt.Qw);
					setVar("mu", selviRen.CondInt.mu);
					setVar("MM", selviRen.CondInt.MM);
					setVar("SigmaM", selviRen.CondInt.sigmaM);
					setVar("muM", selviRen.CondInt.muM);
					setVar("DefM", selviRen.CondInt.epsM);

					if (selviRen.CondInt.FlagPressione)
					{
						setVar("Fatt1", selviRen.CondInt.Fatt1);
						setVar("Fatt2", selviRen.CondInt.Fatt2);
						if (selviRen.CondInt.bVerificaPress)
							setVar("VerificaPress", "soddisfatta");
						else
							setVar("VerificaPress", "non soddisfatta: pe>" +
								Fatt1.ToString("#.00") + " o Qt>" + Fatt2.ToString("#.00"));
					}
					if (selviRen.CondInt.bVerifica)
						setVar("VerificaSL", "soddisfatta");
					else
						setVar("VerificaSL", "non soddisfatta");
					// bResult follows bVerifica alone for free-surface pipes and needs
					// bVerificaPress as well for pressure pipes.
					if (!selviRen.CondInt.FlagPressione)
					{
						verStatica.status = VerificaSL;
						verStatica.bResult = selviRen.CondInt.bVerifica;
					}
					else
					{
						verStatica.status = "Verifica " + VerificaSL + "-Pressione " + VerificaPress;
						verStatica.bResult = (selviRen.CondInt.bVerifica &&
							selviRen.CondInt.bVerificaPress);
					}
					break;
				// Flexible pipe with AWWA. The strain, safety, deflection and stress limits come
				// from project parameters, with the stress limit multiplied by 10. The deflection
				// and buckling coefficients come from this object's properties, and calcSovrConc
				// is passed on to CalcoloFlessibileAWWA.
				case 3: //Condotta flessibile e Normativa ANSI-AWWA
					selviRen.CondInt.EpsMLim =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.DefLimF");
					selviRen.CondInt.CoeffSicF =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.CoeffSicFlessF");
					selviRen.CondInt.DyMax =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.InflessioneMax");
					selviRen.CondInt.SigmaMLim =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.SigmaLimF")*10.0;
					selviRen.CondInt.tubaz_fattR = De;
					selviRen.CondInt.tubaz_coeff_Kx = Kx;
					selviRen.CondInt.tubaz_Ka = Ka;
					selviRen.CondInt.tubaz_Da = Da;
					selviRen.CondInt.tubaz_Df = Df;
					selviRen.CondInt.tubaz_Pv = Pv;
					selviRen.CondInt.CalcoloFlessibileAWWA(calcSovrConc, true);
					if (selviRen.CondInt.tipotrincea == 0) setVar("TipoTrincea", "trincea larga");
					else setVar("TipoTrincea", "trincea stretta");
					setVar("Qt", selviRen.CondInt.Qt);
					setVar("Q", selviRen.CondInt.Q);
					setVar("Qst", selviRen.CondInt.Qst);
					setVar("Qver", selviRen.CondInt.Qver);
					setVar("Pa", selviRen.CondInt.Pa);
					setVar("Qw", selviRen.CondInt.Qw);
					setVar("DY", selviRen.CondInt.DY);
					setVar("DY_D", selviRen.CondInt.DY_D);
					// SigmaF is stored divided by 100, while DefF and the buckling pressures are
					// stored as CondInt returns them.
					setVar("SigmaF", selviRen.CondInt.sigmaF / 100);
					setVar("DefF", selviRen.CondInt.epsF);
					setVar("qa", selviRen.CondInt.Buckling_qa);
					setVar("q1", selviRen.CondInt.Buckling_q1);
					setVar("q2", selviRen.CondInt.Buckling_q2);
					setVar("mu", selviRen.CondInt.mu);
					// For free-surface pipes, the pressure results are zeroed and marked "-".
					// Otherwise they are copied together with their own outcome text.
					if (TipoCondotta.Contains("libero"))
					{
						setVar("muPress", 0);
						setVar("sigmaPress", 0);
						setVar("epsPress", 0);
						setVar("VerificaPress", "-");
					}
					else
					{
						setVar("muPress", selviRen.CondInt.muPress);
						setVar("sigmaPress", selviRen.CondInt.sigmaPress);
						setVar("epsPress", selviRen.CondInt.epsPress);
						if (selviRen.CondInt.bVerificaPress)
							setVar("VerificaPress", "Verifica soddisfatta");
						else
							setVar("VerificaPress", "Verifica NON soddisfatta");
					}
					if (selviRen.CondInt.bVerifica)
						setVar("VerificaDY", "Verifica soddisfatta");
					else
						setVar("VerificaDY", "Verifica NON soddisfatta");
					if (selviRen.CondInt.bVerifica1)
						setVar("VerificaFless", "Verifica soddisfatta");
					else
						setVar("VerificaFless", "Verifica NON soddisfatta");
					// Buckling checks are reported only when they apply: q1 when a vacuum Pv is
					// given, and q2 when CondInt's Wl is positive. Otherwise "-" is shown.
					if (selviRen.CondInt.tubaz_Pv > 0)
					{
						if (selviRen.CondInt.bVerifica2)
							setVar("VerificaBuck_q1", "Verifica soddisfatta");
						else
							setVar("VerificaBuck_q1", "Verifica NON soddisfatta");
					}
					else
					{
						setVar("VerificaBuck_q1", "-");
					}
					if (selviRen.CondInt.Wl > 0)
					{
						if (selviRen.CondInt.bVerifica3)
							setVar("VerificaBuck_q2", "Verifica soddisfatta");
						else
							setVar("VerificaBuck_q2", "Verifica NON soddisfatta");
					}
					else
					{
						setVar("VerificaBuck_q2", "-");
					}
					// The overall result skips checks that do not apply. Example: a free-surface
					// pipe with Pv 0 and Wl 0 passes when bVerifica and bVerifica1 are true,
					// whatever bVerificaPress, bVerifica2 and bVerifica3 hold.
					verStatica.bResult = selviRen.CondInt.bVerifica &&
						selviRen.CondInt.bVerifica1 &&
						(selviRen.CondInt.bVerificaPress || TipoCondotta.Contains("libero")) &&
						(selviRen.CondInt.bVerifica2 || selviRen.CondInt.tubaz_Pv == 0) &&
						(selviRen.CondInt.bVerifica3 || selviRen.CondInt.Wl == 0);
					if (verStatica.bResult)
						verStatica.status = "Verifica soddisfatta";
					else
						verStatica.status = "Verifica non soddisfatta";
					break;
				// Flexible pipe with Spangler. Only the deflection limit and the stress limit,
				// multiplied by 10, come from project parameters. Df and Pv are not passed in this
				// case.
				case 4: //Condotta flessibile e Normativa Spangler
					selviRen.CondInt.DyMax =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.InflessioneMax");
					selviRen.CondInt.SigmaMLim =
						zenlelixParser.resolveD(component,
							"ProgettoVerificaStaticaTubo.SigmaLimF")*10.0;
					selviRen.CondInt.tubaz_fattR = De;
					selviRen.CondInt.tubaz_coeff_Kx = Kx;
					selviRen.CondInt.tubaz_Ka = Ka;
					selviRen.CondInt.tubaz_Da = Da;
					selviRen.CondInt.CalcoloFlessibileSpangler(calcSovrConc, true);
					// For each of the three points i = 0, 1 and 2, N and M are stored as seven
					// ';'-separated numbers. N[i] comes first, then the NGc, NGw, NQ, NHt, NHo and
					// Np parts, and M follows the same order. sigma holds the sigmae and sigmai
					// pair. Format "0.##" gives 12.345 as "12.35" and 5 as "5".
					for (i = 0; i <= 2; i++)
					{
						setVar("N" + i, selviRen.CondInt.N[i].ToString("0.##")
							+ ";" + selviRen.CondInt.NGc[i].ToString("0.##")
							+ ";" + selviRen.CondInt.NGw[i].ToString("0.##")
							+ ";" + selviRen.CondInt.NQ[i].ToString("0.##")
							+ ";" + selviRen.CondInt.NHt[i].ToString("0.##")
							+ ";" + selviRen.CondInt.NHo[i].ToString("0.##")
							+ ";" + selviRen.CondInt.Np[i].ToString("0.##"));
						setVar("M" + i, selviRen.CondInt.M[i].ToString("0.##")
							+ ";" + selviRen.CondInt.MGc[i].ToString("0.##")
							+ ";" + selviRen.CondInt.MGw[i].ToString("0.##")
							+ ";" + selviRen.CondInt.MQ[i].ToString("0.##")
							+ ";" + selviRen.CondInt.MHt[i].ToString("0.##")
							+ ";" + selviRen.CondInt.MHo[i].ToString("0.##")
							+ ";" + selviRen.CondInt.Mp[i].ToString("0.##"));
						setVar("sigma" + i, selviRen.CondInt.sigmae[i].ToString("0.##")
							+ ";" + selviRen.CondInt.sigmai[i].ToString("0.##"));
					}
					setVar("H0", selviRen.CondInt.Ho);
					setVar("Ht", selviRen.CondInt.Ht);
					setVar("Gw", selviRen.CondInt.Gw);
					setVar("Qst", selviRen.CondInt.Qst);
					setVar("Qt", selviRen.CondInt.Qt);
					setVar("Qw", selviRen.CondInt.Qw);
					setVar("Gc", selviRen.CondInt.Gc);
					setVar("pw", selviRen.CondInt.pw);
					// The deflection from DY and DY_D is published as Dx and Dx_D. When the convoy
					// option is on, Qc is written back from CondInt's value.
					setVar("Dx", selviRen.CondInt.DY);
					setVar("Dx_D", selviRen.CondInt.DY_D);
					if (calcSovrConc)
						setVar("Qc", selviRen.CondInt.carichi_Qc);
					if (selviRen.CondInt.bVerificaDY) setVar("VerificaDY", "Verifica soddisfatta");
					else setVar("VerificaDY", "Verifica NON soddisfatta");
					if (selviRen.CondInt.bVerificaFless)
						setVar("VerificaFless", "Verifica soddisfatta");
					else
						setVar("VerificaFless", "Verifica NON soddisfatta");
					if (selviRen.CondInt.bVerificaFless_i[0])
						setVar("VerificaFless1", "Verifica soddisfatta");
					else
						setVar("VerificaFless1", "Verifica NON soddisfatta");
					if (selviRen.CondInt.bVerificaFless_i[1])
						setVar("VerificaFless2", "Verifica soddisfatta");
					else
						setVar("VerificaFless2", "Verifica NON soddisfatta");
					if (selviRen.CondInt.bVerificaFless_i[2])
						setVar("VerificaFless3", "Verifica soddisfatta");
					else
						setVar("VerificaFless3", "Verifica NON soddisfatta");
					// The overall result uses bVerifica alone; the separate deflection and bending
					// outcomes set above are only reported.
					verStatica.bResult = selviRen.CondInt.bVerifica;
					if (verStatica.bResult)
						verStatica.status = "Verifica soddisfatta";
					else
						verStatica.status = "Verifica NON soddisfatta";
					break;
			}
            return verStatica;
        }



        /// <summary>
        /// Effettua la stima della rigidità anulare nominale
        /// Il risultato è posto nella variabile CoeffEla
        /// </summary>
		public void calcolaRigidezza()
		{
            // Classifies the pipe from CondInt.CalcRG: 0 selects the first, rigid behaviour and
            // anything else the flexible one. A zero pipe or soil modulus ends the method with
            // nothing changed. The behaviour is written with setVar, which skips the setter that
            // would blank CoeffEla, so the method list is rebuilt explicitly. CoeffEla then gets
            // RIG rounded to two decimals (0.12345 becomes 0.12), and data-edit views refresh.
            zenlelixVerificaStatica verStatica = new zenlelixVerificaStatica();
            verStatica.status = "Non disponibile";
			selviRen.CondInt.tubaz_ModuloE = ModuloE;
			if (selviRen.CondInt.tubaz_ModuloE == 0)
			{
                verStatica.status = "Modulo_E della tubazione non assegnato";
				return;
			}
			else
			{
				selviRen.CondInt.terreno_ModuloE = Et;
				if (selviRen.CondInt.terreno_ModuloE == 0)
				{
					verStatica.status = "Modulo_E del terreno non assegnato";
					return;
				}
				else
				{
					selviRen.CondInt.tubaz_Spessore = spessore;
					selviRen.CondInt.tubaz_De = diametro;
					if (selviRen.CondInt.CalcRG() == 0)
						setVar("ComportamentoStatico", _ListofComportamentoStatico[0]);
					else
						setVar("ComportamentoStatico", _ListofComportamentoStatico[1]);
					onChangeComportamentoStatico();
					setVar("CoeffEla", Math.Round(selviRen.CondInt.RIG, 2));
					component.UpdateViews(zenlelixComponent.UPD_DATAEDIT);
				}
			}
		}

		/// <summary>
		/// Link is split on '.'; its first two parts name the buried object. A link with fewer than
		/// two parts, including an empty one, gives null.
		/// </summary>
		public zenlelixEMTIInterrato getObject()
		{
			String[] parm = Link.Split(new char[] {'.'});
			if (parm.Length >=2)
				return (zenlelixEMTIInterrato)zenlelixObjectLink.getZenlelixObject(component, parm[0]+"."+parm[1]);
			else
				return null;
		}

		/// <summary>
		/// Returns Link's third part as the vertex number, which reload reads as 1-based, or 0 when
		/// there is no third part. A third part that is not a number makes Convert.ToInt16 throw.
		/// </summary>
		public int getVertice()
		{
			String[] parm = Link.Split(new char[] {'.'});
			if (parm.Length >2)
				return Convert.ToInt16(parm[2]);
			else
				return 0;
		}

		/// <summary>
		/// Gives the 2D shape of the linked object's pipe type, or null when there is no linked
		/// object.
		/// </summary>
		public zenlelixForma2D getForma2D()
		{
			zenlelixEMTIInterrato e = getObject();
			if (e != null)
				return e.getTipologia().Forma2D;
			else
				return null;
		}

		/// <summary>
		/// Looks up the linked object's excavation section among the "Sezioni scavo" types, or
		/// returns null when there is no linked object.
		/// </summary>
		public zenlelixTipo getTipoScavo()
		{
			zenlelixEMTIInterrato e = getObject();
			if (e != null)
				return component.getTipo("Sezioni scavo", e.TipologiaScavo);
			else
				return null;
		}

		/// <summary>
		/// Handles two drawings. On views of objects of type 5000 or 5020, in products mode with
		/// the "Verifica statica" view and a link set, it marks the linked vertex with a circle of
		/// radius 3 carrying this check's tooltip and link. When this object is drawn in data-edit
		/// mode, it draws the trench section on its own layer and restores the previous layer at
		/// the end.
		/// </summary>
		public override void draw(zenlelixDrawMode mode)
		{
			IPellelixCADView view = mode.cadView;
			zenlelixObject objDraw = (zenlelixObject)view.getObjectDraw();
			if (objDraw.zenlelixType() == 5000 || objDraw.zenlelixType() == 5020)
				if (mode.drawmode == (int)zenlelixDrawMode.drawModes.dtProducts &&
					mode.viewmodeName.Equals("Verifica statica") && !Link.Equals(""))
				{
					zenlelixProduct obj;	String pos;
					obj = (zenlelixProduct)zenlelixObjectLink.getZenlelixObject(component, Link);
					pos = zenlelixObjectLink.getPos(component, Link);
					if (!pos.Equals("") && (obj.zenlelixType() == zenlelixCondotta._zenlelixType || obj.zenlelixType() == zenlelixCondotta3D._zenlelixType))
					{
						point3D[] p = obj.loadCoords(); point3D op=null;
						// A position containing "p" is not a vertex number. Only a numeric
						// position from 1 to the number of coordinates sets op.
						if (!pos.Contains("p"))
						{
							int i = Convert.ToInt16(pos);
							if (i>=1 && i<=p.Length) op = new point3D(p[i-1]);
						}
						if (op != null)
						{
							mode.cadView.setTooltip(getTooltip(mode));
							mode.cadView.setLink(getLink());
							mode.cadView.addCircle(op.x, op.y, 3);
						}
					}
				}
			if (objDraw.zenlelixType() == this.zenlelixType() && mode.drawmode == (int)zenlelixDrawMode.drawModes.dataedit)
			{
				mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
				String layer = mode.cadView.changeLayer(getLayerName(mode));
				
				// The locals larghezza, lunghezza and diametro are drawing sizes, and diametro
				// hides the property; this.diametro still holds the millimetre value used in the
				// pipe label.
				double larghezza = 0;
				double lunghezza = 0;
				double diametro = 0;
				String forma = "(non assegnato)";
				// When the shape list holds only "(non assegnato)", it is replaced with "Circolare
				// cava". The list is static, so the change is seen everywhere.
				if (zenlelixForma2D._ListofForme.Length == 1 && zenlelixForma2D._ListofForme[0].Equals("(non assegnato)"))
					zenlelixForma2D._ListofForme = new string[1]{"Circolare cava"};

				zenlelixForma2D Forma2D = getForma2D();
				if(Forma2D != null)
				{
					larghezza 	= Forma2D.Larghezza;
					lunghezza 	= Forma2D.Lunghezza;
					diametro 	= Forma2D.Diametro;
					forma 		= Forma2D.Tipo;
				}
				else
				{
					// Without a 2D shape, the pipe is drawn as a hollow circle and its millimetre
					// diameter is turned into metres, so 500 becomes 0.5.
					forma 		= "Circolare cava";
					diametro = this.diametro / 1000.0;
				}

				double Hr = this.Hr;

				zenlelixTipo SezioneScavo 	= getTipoScavo();
				double sp_usura			= 0;
 				double sp_binder		= 0;
 				double sp_base			= 0;
 				double sp_misto			= 0;
				double sp_fondazione	= 0;
 				double sp_ricoprimento	= 0;
 				double sp_posa			= 0;

				// Layer thicknesses stay zero without a section type. With one, its values are
				// read, and the Bo and beta properties are overwritten with the section's
				// values, Bo divided by 100 as reload stores it.
				if(SezioneScavo != null)
				{
					Bo					 = SezioneScavo.getParameter("Bo")/100.0;
					beta				 = SezioneScavo.getParameter("beta");
					sp_usura			 = SezioneScavo.getParameter("sp_usura");
					sp_binder			 = SezioneScavo.getParameter("sp_binder");
					sp_base				 = SezioneScavo.getParameter("sp_base");
					sp_misto			 = SezioneScavo.getParameter("sp_misto");
					sp_fondazione		 = SezioneScavo.getParameter("sp_fondazione");
					sp_ricoprimento		 = SezioneScavo.getParameter("sp_ricoprimento");
					sp_posa				 = SezioneScavo.getParameter("sp_posa");
				}

				// spessori sums every layer above the pipe zone, including the cover layer
				// sp_ricoprimento.
				double spessori			= sp_ricoprimento + sp_fondazione + sp_misto
										+ sp_base + sp_binder + sp_usura;

				// Rectangular and box shapes use their larghezza as the height of the pipe zone
				// instead of the diameter.
				double HD				 = diametro;
				if(forma.Equals("Rettangolare") || forma.Equals("Scatolare"))
					HD					 = larghezza;

				// HN is the cover Hr less all section layers, and h is the total trench height.
				// Example: sp_posa 0.1, HD 0.5, Hr 1.5 and spessori 0.3 give HN 1.2 and h 2.1.
				// With beta 45 the tangent is 1, so L is Bo + 4.2.
				double HN				 = Hr - spessori;
				double h				 = sp_posa+HD+HN+spessori;
				// beta is read as degrees and converted to radians before its tangent is taken.
				// Each wall then leans outward by h times that tangent.
				double L				 = Bo + 2 * (h*Math.Tan((beta * Math.PI) / 180.0));

				view.setTooltip("Terreno");
				// The ground line is drawn at height h, the trench bottom from 0 to Bo at height
				// 0, and the two sloped walls from the bottom corners up to the ground.
				view.addLine(-L, h, Bo + L, h);
				view.addLine(0.0, 0.0, Bo, 0.0);
				view.addLine(0.0, 0.0, -(h*Math.Tan((beta * Math.PI) / 180.0)), h);
				view.addLine(Bo, 0.0, Bo + (h*Math.Tan((beta * Math.PI) / 180.0)), h);
				// The water table is a dashed water-coloured line at height h - Hw, so Hw counts
				// down from the ground line. The pen and colour are restored afterwards, and Hw 0
				// draws nothing.
				if (Hw != 0)
				{
					view.setTooltip("Falda");
					view.setPenStyle(PenStyle.dash);
					view.setColor(zenlelixColor.acqua);
					view.addLine(-L, h-Hw, Bo + L, h-Hw);
					view.setColor(zenlelixColor.foreground);
					view.setPenStyle(PenStyle.solid);
				}
				view.setTooltip("Tubo");
				// Circular and ovoid shapes are drawn as a circle resting on the bedding at the
				// trench centre. Rectangular and box shapes are drawn as a closed rectangle
				// lunghezza wide and HD high, and any other shape draws no pipe.
				if (forma.StartsWith("Circolare") || forma.Equals("Ovoidale"))
					view.addCircle(Bo/2, sp_posa + diametro/2, diametro/2);
				else if (forma.StartsWith("Rettangolare") || forma.Equals("Scatolare"))
				{
					view.polyline3DStart(zenlelixColor.green, "VUOTO", 4);
					view.polyline3DAdd(Bo/2-lunghezza/2, sp_posa, 0);
					view.polyline3DAdd(Bo/2+lunghezza/2, sp_posa, 0);
					view.polyline3DAdd(Bo/2+lunghezza/2, sp_posa+HD, 0);
					view.polyline3DAdd(Bo/2-lunghezza/2, sp_posa+HD, 0);
					view.polylineEnd(true);
				}

				// Layer boundaries are drawn upward in order: bedding, pipe zone, cover layer, HN,
				// foundation, misto, base, binder and wear course. Each line widens with its
				// height by tan(beta). Because HN already excludes the other layers, the last line
				// lands at h, on the ground line.
				double curHeight, curBo;
				curHeight = sp_posa;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += HD;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_ricoprimento;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += HN;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_fondazione;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_misto;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_base;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_binder;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);
				curHeight += sp_usura;
				curBo = curHeight*Math.Tan((beta * Math.PI)/180);
				view.addLine (-curBo, curHeight, Bo+curBo, curHeight);

				view.setMisure(1, 2);
				view.setTextHeight(0.05);
				// Only non-zero thicknesses become vertical dimensions, placed 0.5 left of the
				// left wall's top edge. The single horizontal dimension is the bottom width Bo.
				List<double> mv = new List<double>();
				if (sp_posa != 0) mv.Add(sp_posa);
				if (HD != 0) mv.Add(HD);
				if (sp_ricoprimento != 0) mv.Add(sp_ricoprimento);
				if (HN != 0) mv.Add(HN);
				if (sp_fondazione != 0) mv.Add(sp_fondazione);
				if (sp_misto != 0) mv.Add(sp_misto);
				if (sp_base != 0) mv.Add(sp_base);
				if (sp_binder != 0) mv.Add(sp_binder);
				if (sp_usura != 0) mv.Add(sp_usura);
				view.misureV(0, 0, -0.5 - (h*Math.Tan((beta * Math.PI) / 180.0)), mv.ToArray()); 

				double[] Distanze = {Bo};
				view.misureH(0, 0, -0.5, Distanze); 
				
				// Info blocks sit at the top corners, terrain data at L and check data at -L, and
				// at the pipe centre. Each addBlock3d is followed by the attributes that fill it.
				view.addBlock3d(L, curHeight, 0, component.getBlocksPath()+"condint\\terreno_info.dwg", 0.5, 0.5, 0, Link, false);
				view.addAttrib("Terreno", descTerreno);
				view.addAttrib("Costipamento", Costipamento);
				view.addAttrib("Attrito", phi.ToString());

				view.addBlock3d(-L, curHeight, 0, component.getBlocksPath()+"condint\\verifica_info.dwg", 0.5, 0.5, 0, Link, false);
				view.addAttrib("Nome", Nome);
				view.addAttrib("ComportamentoStatico", ComportamentoStatico);

				view.addBlock3d(Bo/2, sp_posa + diametro/2, 0, component.getBlocksPath()+"condint\\tubo_info.dwg", 0.5, 0.5, 0, Link, false);
				view.addAttrib("Materiale", Materiale);
				view.addAttrib("Diametro", this.diametro.ToString());
				view.addAttrib("Spessore", spessore.ToString());
				
				// Load blocks appear only for positive loads: the concentrated one 0.2 above the
				// top line, and the distributed one on it.
				if (this.Qc > 0)
				{
					view.addBlock3d(Bo/2, curHeight + 0.2, 0, component.getBlocksPath()+"condint\\carico_concentrato_info.dwg", 0.5, 0.5, 0, Link, false);
					view.addAttrib("CaricoConcentrato", ExtConvert.ToString(this.Qc,2));
				}
				if(this.Qvd > 0)
				{
					view.addBlock3d(Bo/2, curHeight, 0, component.getBlocksPath()+"condint\\carico_distribuito_info.dwg", 0.5, 0.5, 0, Link, false);
					view.addAttrib("CaricoDistribuito", ExtConvert.ToString(this.Qvd,2));
				}

				mode.cadView.changeLayer(layer);
			}
		}

				#region proprietà
		/// <summary>
		/// Key of the record. getCheck requires it non-empty and unique on insert, recalc reloads
		/// from Link while it is empty, and the check runs only once it is set.
		/// </summary>
		[Description("Nome del tratto")]
		[Category(catGenerale), Position(1,1)]
		public String Nome			{ get { return getVarS("Nome"); }				set { setVar("Nome", value); } }

		/// <summary>
		/// Setting the type clears the pressure results through onChangeTipoCondotta. The
		/// calculation treats values containing "pressione" as pressurised, and in the AWWA case
		/// values containing "libero" as free-surface.
		/// </summary>
		[DisplayName("Tipo di condotta"), Description("Tipo di condotta")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		public String TipoCondotta	{ get { return getCheckString("TipoCondotta", _ListofTipoCondotta[0]); }
									  set { setVar("TipoCondotta", value); onChangeTipoCondotta(); } }

		/// <summary>
		/// Used only for pressure pipes and divided by 10.33 before the calculation. reload takes
		/// it from a linked 3D condotta.
		/// </summary>
		[SdM(uSdM.mca, uSdM.mca)]
		[DisplayName("Pressione di esercizio"), Description("Pressione di esercizio")]
		[Category(catGenerale), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pe			{ get { return getVarD("Pe"); }					set { setVar("Pe",value); } }

		/// <summary>
		/// Setting it rebuilds the shared method list and blanks CoeffEla, because the stored
		/// stiffness no longer matches. The Refresh attribute makes the editor redraw.
		/// </summary>
		[DisplayName("Comportamento statico")]
		[Description("Comportamento statico della condotta")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String ComportamentoStatico
									{ get { return getCheckString("ComportamentoStatico", _ListofComportamentoStatico[0]); }
									  set { setVar("ComportamentoStatico", value); onChangeComportamentoStatico();
											setVar("CoeffEla", "-"); } }

		/// <summary>
		/// Read-only text that is "-" until calcolaRigidezza stores the rounded stiffness.
		/// </summary>
		[DisplayName("Coeff. di elasticità")]
		[Description("Coeff. di elasticità")]
		[Category(catGenerale)]
		public String CoeffEla		{ get { return getVarS("CoeffEla"); }			}

		/// <summary>
		/// Defaults to the first entry of the shared method list, so that list must be built before
		/// this is read.
		/// </summary>
		[DisplayName("Metodo di calcolo"), Description("Metodo di calcolo")]
		[Category(catGenerale), TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public String MetodoCalcolo
									{ get { return getCheckString("MetodoCalcolo", _ListofMetodoCalcolo[0]); }
									  set { setVar("MetodoCalcolo", value);  } } 

		[Description("Rigidità")]
		[Category(catGenerale)]
		[Browsable(false)]
		public double RIG			{ get { return getVarD("RIG"); } }
		
		/// <summary>
		/// Choosing a pipe type loads diameter, thickness, modulus, weight and material from it
		/// through onChangeTubazione.
		/// </summary>
		[Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Tubazione")]
		[Category(catCondotta)]
		public String Tubazione			{ get { return getVarS("Tubazione"); }			set { setVar("Tubazione", value); onChangeTubazione(); } }
		
		[Description("Materiale")]
		[Category(catCondotta), TypeConverter(typeof(objStringConverter))]
		public String Materiale			{ get { return getCheckString("Materiale", selviRen.CondInt._ListofMateriali[0]); }				set { setVar("Materiale", value); } }
		
		/// <summary>
		/// Stored in millimetres. It must be positive for recalc to run a check.
		/// </summary>
		[SdM(uSdM.mm, uSdM.inch), Description("Diametro")]
		[Category(catCondotta)]
		public double diametro			{ get { return getVarD("diametro"); }			set { setVar("diametro", value); } }

		[SdM(uSdM.mm, uSdM.inch), Description("Spessore")]
		[Category(catCondotta), TypeConverter(typeof(selneNorDoubleConverter))]
		public double spessore			{ get { return getVarD("spessore"); }			set { setVar("spessore", value); } }
		
		[SdM(uSdM.MPa, uSdM.MPa), Description("Modulo elastico")]
		[Category(catCondotta)]
		public double ModuloE			{ get { return getVarD("ModuloE"); }			set { setVar("ModuloE", value); } }

		[SdM(uSdM.kN_mc, uSdM.kN_mc), DisplayName("Peso specifico"), Description("Peso specifico della tubazione")]
		[Category(catCondotta)]
		public double psTubazione			{ get { return getVarD("psTubazione"); }		set { setVar("psTubazione", value); } }

		/// <summary>
		/// The deflection inputs below are hidden for rigid pipes and passed to CondInt only in the
		/// two flexible cases.
		/// </summary>
		[Description("Fattore di ritardo\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public double De					{ get { return getVarD("De"); }	set { setVar("De", value); } }
		[Description("Coefficiente di inflessione\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Kx					{ get { return getVarD("Kx"); }		set { setVar("Kx", value); } }
		[Description("Parametro Ka\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ka					{ get { return getVarD("Ka"); }		set { setVar("Ka", value); } }
		[Description("Parametro Da\n\rper il calcolo di DY")]
		[Category(catCondFlessibile), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Da					{ get { return getVarD("Da"); }		set { setVar("Da", value); } }
		/// <summary>
		/// The AWWA buckling inputs are hidden unless the method contains "AWWA". A Pv of 0 turns
		/// off the q1 buckling check.
		/// </summary>
		[Description("Fattore di forma\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Df					{ get { return getVarD("Df"); }		set { setVar("Df", value); } }
		[Description("Fattore di progettazione\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		public double FS					{ get { return getVarD("FS"); }		set { setVar("FS", value); } }
		[SdM(uSdM.kN_mq, uSdM.kN_mq),Description("Depressione interna\n\rpressione di Buckling")]
		[Category(catCondFlessibileAWWA), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pv					{ get { return getVarD("Pv"); }		set { setVar("Pv", value); } }

		/// <summary>
		/// Read-only status text that recalc writes after each check.
		/// </summary>
		[Description("Verifica")]
		[Category(catVerifica)]
		public String Verifica		{ get { return getVarS("Verifica"); }			}

		/// <summary>
		/// Choosing a soil type loads unit weight, friction angle, modulus and description through
		/// onChangeTipoTerreno.
		/// </summary>
		[Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Classificazione")]
		[Category(catTerreno)]
		public String Classificazione	{ get { return getVarS("Classificazione"); }	set { setVar("Classificazione", value); onChangeTipoTerreno(); } }

		[DisplayName("Descrizione"), Description("Terreno")]
		[Category(catTerreno)]
		public String descTerreno	{ get { return getVarS("descTerreno"); }		set { setVar("descTerreno", value); } }

		[Description("Costipamento del terreno")]
		[Category(catTerreno), TypeConverter(typeof(objStringConverter))]
		public String Costipamento	{ get { return getCheckString("Costipamento", selviRen.CondInt._ListofCostipamento[0]); }		set { setVar("Costipamento", value); } }
		
		[SdM(uSdM.MPa, uSdM.MPa), DisplayName("Modulo elastico"), Description("Modulo elastico")]
		[Category(catTerreno)]
		public double Et			{ get { return getVarD("Et"); }				set { setVar("Et", value); } }

		[DisplayName("Angolo di attrito"), Description("Angolo di attrito")]
		[Category(catTerreno)]
		public double phi			{ get { return getVarD("phi"); }			set { setVar("phi", value); } }

		[SdM(uSdM.kN_mc, uSdM.kN_mc), DisplayName("Peso specifico"), Description("Peso specifico")]
		[Category(catTerreno)]
		public double ps			{ get { return getVarD("ps"); }				set { setVar("ps", value); } }

		/// <summary>
		/// Cover depth. reload sets it from the minimum cover or the chosen vertex's z, and draw
		/// subtracts the section layers from it.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft), DisplayName("Ricoprimento"), Description("Ricoprimento terreno")]
		[Category(catPosa), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Hr			{ get { return getVarD("Hr"); }				set { setVar("Hr", value); } }

		[SdM(uSdM.m, uSdM.ft), DisplayName("Larghezza fondo"), Description("Larghezza del fondo trincea")]
		[Category(catPosa)]
		public double Bo			{ get { return getVarD("Bo"); }				set { setVar("Bo", value); } }
		
		/// <summary>
		/// draw takes the tangent of this value after converting it from degrees.
		/// </summary>
		[DisplayName("Inclinazione"), Description("Inclinazione trincea (tangente angolo sulla verticale) [m/m]")]
		[Category(catPosa)]
		public double beta			{ get { return getVarD("beta"); }			set { setVar("beta", value); } }
		
		[DisplayName("Coefficiente di posa"), Description("Coefficiente di posa (condotta rigida)")]
		[Category(catPosa)]
		public double K				{ get { return getVarD("K"); }				set { setVar("K", value); } }

		/// <summary>
		/// Zero means no water table: posa_Falda is set only for Hw above zero, and draw draws no
		/// line.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft), DisplayName("Altezza falda"), Description("Altezza della falda sulla generatrice del tubo\r\nHw=0 falda assente")]
		[Category(catPosa)]
		public double Hw			{ get { return getVarD("Hw"); }				set { setVar("Hw", value); } }
		
  		/// <summary>
  		/// Only texts containing 180, 120 or 90 set the support angle passed to CondInt.
  		/// </summary>
  		[DisplayName("Ampiezza di appoggio"), Description("Ampiezza di appoggio 2alfa")]
		[Category(catPosa), TypeConverter(typeof(objStringConverter))]
		public String AmpiezzaAppoggio
									{ get { return getCheckString("AmpiezzaAppoggio", selviRen.CondInt._ListofAmpiezzaAppoggio[0]); }	set { setVar("AmpiezzaAppoggio", value); } }
		
		[DisplayName("Fattore dinamico"), Description("Fattore dinamico")]
		[Category(catSovrMobili), TypeConverter(typeof(objStringConverter))]
		public String FattoreDinamico
									{ get { return getCheckString("FattoreDinamico", selviRen.CondInt._ListofFattoreDinamico[0]); }	set { setVar("FattoreDinamico", value); } }
		
		/// <summary>
		/// Turning it on or off makes recalc clear the convoy inputs. It hides or shows
		/// TipoConvoglio and QmaxRuota, and it controls whether calc computes Qc.
		/// </summary>
		[DisplayName("Calcola carico convoglio"), Description("Seleziona per attivare il calcolo del carico per convoglio")]
		[Category(catSovrConc), TypeConverter(typeof(pellelixBooleanConverter))]
		[Refresh(true, false, false)]
		public bool calcSovrConc	{ get { return getVarB("calcSovrConc"); }		set { setVar("calcSovrConc", value); } }

		[DisplayName("Tipo di convoglio"), Description("Tipo di convoglio")]
		[Category(catSovrConc), TypeConverter(typeof(objStringConverter))]
		public String TipoConvoglio	{ get { return getCheckString("TipoConvoglio", selviRen.CondInt._ListofTipoConvoglio[0]); } 
									  // Each named convoy sets a fixed wheel load; for example,
									  // "HT 38" gives 62.5. The generic two- and three-axle
									  // convoys set 0, so QmaxRuota must be typed in, and a value
									  // outside the chain leaves it unchanged. QmaxRuota is set
									  // first because calc reads it when Qc is recomputed. Qc
									  // keeps its old value when calcSovrConc is off, and becomes
									  // 0 for "(non assegnato)".
									  set { setVar("TipoConvoglio", value);
									  if (value.Equals("(non assegnato)")) QmaxRuota = 0;
									  if (value.Equals("LT 3")) QmaxRuota = 5;
									  else if (value.Equals("LT 6")) QmaxRuota = 10;
									  else if (value.Equals("LT 12")) QmaxRuota = 20;
									  else if (value.Equals("HT 26")) QmaxRuota = 35;
									  else if (value.Equals("HT 30")) QmaxRuota = 50;
									  else if (value.Equals("HT 38")) QmaxRuota = 62.5;
									  else if (value.Equals("HT 45")) QmaxRuota = 75;
									  else if (value.Equals("HT 60")) QmaxRuota = 100;
									  else if (value.Equals("convoglio qualsiasi a 2 assi")) QmaxRuota = 0;
									  else if (value.Equals("convoglio qualsiasi a 3 assi")) QmaxRuota = 0;
									  setVar("Qc", calc(this, "Qc", getVarD("Qc")));
									  if (value.Equals("(non assegnato)")) Qc = 0;
									  }
									}

		[SdM(uSdM.kN_m, uSdM.kN_m), DisplayName("Qmax ruota"), Description("Qmax ruota nel caso di convogli qualsiasi a 2/3 assi")]
		[Category(catSovrConc), TypeConverter(typeof(selneNorDoubleConverter))]
		public double QmaxRuota		{ get { return getVarD("QmaxRuota"); }			set { setVar("QmaxRuota", value); } }
	
		/// <summary>
		/// Concentrated load. calc recomputes it when calcSovrConc is on, and draw shows it as a
		/// block when it is positive.
		/// </summary>
		[SdM(uSdM.kN_m, uSdM.kN_m), Description("Sovraccarico mobile concentrato sulla tubazione")]
		[Category(catSovrConc), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qc			{ get { return getVarD("Qc"); }					set { setVar("Qc", value); } }

		[SdM(uSdM.kN_mq, uSdM.kN_mq), DisplayName("Sovraccarico verticale"), Description("Sovraccarico verticale mobile distribuito")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qvd			{ get { return getVarD("Qvd"); }				set { setVar("Qvd", value); } }

		[SdM(uSdM.m, uSdM.m), DisplayName("Larghezza impronta"), Description("Larghezza dell'area di impronta")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ai			{ get { return getVarD("Ai"); }					set { setVar("Ai", value); } }

		[SdM(uSdM.m, uSdM.m), DisplayName("Lunghezza impronta"), Description("Lunghezza dell'area di impronta")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Li			{ get { return getVarD("Li"); }					set { setVar("Li", value); } }
		
		/// <summary>
		/// calc computes this from Qvd, Ai, Li, cover and diameter.
		/// </summary>
		[SdM(uSdM.kN_m, uSdM.kN_m), Editor(typeof(pellelixCalcObjectEditor), typeof(UITypeEditor)), DisplayName("Sovraccarico"), Description("Sovraccarico mobile distribuito sulla tubazione")]
		[Category(catSovrDistr), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qd			{ get { return getVarD("Qd"); }					set { setVar("Qd", value); } }

		/// <summary>
		/// The values below are hidden from the grid and, except Qt, read-only.
		/// calc_verificaStaticaTubo stores them with setVar, and only those of the last method run
		/// are refreshed, so the others keep older values.
		/// </summary>
		[SdM(uSdM.kN_m, uSdM.kN_m), Description("Carico esterno totale"), TypeConverter(typeof(selneNorDoubleConverter))]
		[Browsable(false)]
		public double Qt			{ get { return getVarD("Qt"); }					set { setVar("Qt", value); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double mu			{ get { return getVarD("mu"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double muPress		{ get { return getVarD("muPress"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double sigmaPress	{ get { return getVarD("sigmaPress"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double epsPress		{ get { return getVarD("epsPress"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qst			{ get { return getVarD("Qst"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qver			{ get { return getVarD("Qver"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Q				{ get { return getVarD("Q"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Pa			{ get { return getVarD("Pa"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Qw			{ get { return getVarD("Qw"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Gc			{ get { return getVarD("Gc"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double pw			{ get { return getVarD("pw"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Gw			{ get { return getVarD("Gw"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Fatt1			{ get { return getVarD("Fatt1"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double Fatt2			{ get { return getVarD("Fatt2"); } }

		[Browsable(false)]
		public String TipoTrincea	{ get { return getVarS("TipoTrincea"); } }

		[Browsable(false)]
		public String Falda			{ get { return getVarS("Falda"); } }

		[Browsable(false)]
		public String VerificaSL	{ get { return getVarS("VerificaSL"); } }

		[Browsable(false)]
		public String VerificaPress	{ get { return getVarS("VerificaPress"); } }

		[Browsable(false)]
		public String VerificaFless	{ get { return getVarS("VerificaFless"); } }

		[Browsable(false)]
		public String VerificaFless1{ get { return getVarS("VerificaFless1"); } }

		[Browsable(false)]
		public String VerificaFless2{ get { return getVarS("VerificaFless2"); } }

		[Browsable(false)]
		public String VerificaFless3{ get { return getVarS("VerificaFless3"); } }

		[Browsable(false)]
		public String VerificaDY	{ get { return getVarS("VerificaDY"); } }

		[Browsable(false)]
		public String VerificaBuck_q1{ get { return getVarS("VerificaBuck_q1"); } }
		
		[Browsable(false)]
		public String VerificaBuck_q2{ get { return getVarS("VerificaBuck_q2"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double MM			{ get { return getVarD("MM"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double SigmaM		{ get { return getVarD("SigmaM"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
		public double DefM			{ get { return getVarD("DefM"); } }
		
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double muM			{ get { return getVarD("muM"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DY			{ get { return getVarD("DY"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DY_D			{ get { return getVarD("DY_D"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double qa			{ get { return getVarD("qa"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double q1			{ get { return getVarD("q1"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double q2			{ get { return getVarD("q2"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double SigmaF		{ get { return getVarD("SigmaF"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		public double DefF			{ get { return getVarD("DefF"); } }

		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		[Category(catVerifica)]
		public double H0			{ get { return getVarD("H0"); } }
		
		[Browsable(false), TypeConverter(typeof(selneNorDoubleConverter))]
		[Category(catVerifica)]
		public double Ht			{ get { return getVarD("Ht"); } }

		/// <summary>
		/// The N, M and sigma texts below hold the ';'-separated numbers written by the Spangler
		/// case for the three points.
		/// </summary>
		[Browsable(false)]
		[Category(catVerifica)]
		public String N0			{ get { return getVarS("N0"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String N1			{ get { return getVarS("N1"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String N2			{ get { return getVarS("N2"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String M0			{ get { return getVarS("M0"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String M1			{ get { return getVarS("M1"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String M2			{ get { return getVarS("M2"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String sigma0			{ get { return getVarS("sigma0"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String sigma1			{ get { return getVarS("sigma1"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String sigma2			{ get { return getVarS("sigma2"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String Dx			{ get { return getVarS("Dx"); } }

		[Browsable(false)]
		[Category(catVerifica)]
		public String Dx_D			{ get { return getVarS("Dx_D"); } }
				#endregion

		/// <summary>
		/// Static lists shared by every instance. _ListofTerreni is filled by init, and
		/// _ListofMetodoCalcolo stays null until onChangeComportamentoStatico runs. The behaviour
		/// texts must match the exact comparisons in getTipoCalcolo.
		/// </summary>
		public static String[] _ListofTerreni		= null;
		public static String[] _ListofTipoCondotta	= {"Condotta a pelo libero", "Condotta in pressione"};
		public static String[] _ListofComportamentoStatico
													= {"Condotta rigida", "Condotta flessibile"};
		public static String[] _ListofMetodoCalcolo	= null;

		/// <summary>
		/// Gives the grid a closed drop-down for each property name; both flags true mean only the
		/// listed values may be chosen. MetodoCalcolo reads the shared list as it is when the
		/// drop-down opens, so it follows the last behaviour change. Unknown names get null.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(
				System.ComponentModel.ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(
				System.ComponentModel.ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name == "TipoCondotta")			return new StandardValuesCollection(_ListofTipoCondotta);
				else if (context.PropertyDescriptor.Name == "ComportamentoStatico")
				return new StandardValuesCollection(_ListofComportamentoStatico);
				else if (context.PropertyDescriptor.Name == "MetodoCalcolo")
				return new StandardValuesCollection(_ListofMetodoCalcolo);
				else if (context.PropertyDescriptor.Name == "Materiale")		return new StandardValuesCollection(selviRen.CondInt._ListofMateriali);
				else if (context.PropertyDescriptor.Name == "TipoConvoglio")	return new StandardValuesCollection(selviRen.CondInt._ListofTipoConvoglio);
				else if (context.PropertyDescriptor.Name == "FattoreDinamico")	return new StandardValuesCollection(selviRen.CondInt._ListofFattoreDinamico);
				else if (context.PropertyDescriptor.Name == "AmpiezzaAppoggio")	return new StandardValuesCollection(selviRen.CondInt._ListofAmpiezzaAppoggio);
				else if (context.PropertyDescriptor.Name == "Costipamento")	return new StandardValuesCollection(selviRen.CondInt._ListofCostipamento);
				else return null;
			}
		}
	}
}
