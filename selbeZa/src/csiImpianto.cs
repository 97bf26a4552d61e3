/*
 * Models an installation object (type 800) that builds its command list and dispatches actions,
 * copies stored results back into the objects they name, and draws floors, child elements and
 * labels. getCommands keys every command by its title, and ExecuteAction rebuilds that list on
 * each call to turn the action number back into a title before branching. check, calculate,
 * updateStatistiche and updateSchema do nothing or return null here and are reached through those
 * commands or through draw. The static gruppoSelezione list is shared by every instance and
 * persists between commands. draw resets the static csiDistributionFlowElement.posLogX and posLogY
 * before any child is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiImpianto : csiDistributionSystem
	{
		public const string catGenerale = "A) Generale";
		public const string catElementi = "E) Elementi";
 
		public csiImpianto(csiComponent component) : base(component,0) { }
		public csiImpianto(csiComponent component, int index) : base(component,index) { }
        public csiImpianto(csiComponent component, int index, bool bInit) : base(component, index) { }

		public override void setDefault()
		{
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
		}

		public override void init()
		{
			base.init() ;
			if (Nome.Equals("")) Nome = component.getNextName(csiType(), "");
            // Modalita has no setter, so the value is written through setVar, and an empty or "0"
            // value becomes "Schema".
            if (Modalita.Equals("") || Modalita.Equals("0")) setVar("Modalita", _ListofModalita[0]);
		}

		public override string objectName()
		{
			return "Impianto";
		}

        public override string objectListName()
        {
            return "Impianti";
        }

		public override int csiType()
		{
			return 800;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override bool isInsertChildren(int drawmode)
		{
			return drawmode == 4;
		}

		public override string getLabelCoords(csiDrawMode mode, double x, double y)
		{
			// In drawmode 4 the label shows up to two decimals, so x=1.5, y=2 gives "1.5,2". Every
			// other mode gets an empty string.
			if (mode.drawmode == 4) return x.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "," + y.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
			return "";
		}

		public override string[] getHideProperties()
		{
			List<string> l = new List<string>();
			l.AddRange(new string[] { "X", "Y", "Z","Elementi"});
			return l.ToArray();
		}

		virtual public List<csiObjectMsgLink> calculate(int mode)
		{
			// Returns null here, so the Verifica command's process receives no message links
			// unless an override supplies them.
			return null;
		}

		virtual public List<csiObjectMsgLink> check(int mode)
		{
			return null;
		}

		virtual public void updateStatistiche()
		{
		}

		virtual public void updateDiramazioni(csiDrawMode mode)
		{
		}
 
		virtual public bool drawPiani(csiDrawMode mode)
		{
			return true;
		}

		public override bool isEnabledChild(string child, csiDrawMode mode)
		{
			// In a schematic view (drawmode 4) an installation in "Modello" mode disables all of
			// its children.
			if (mode.drawmode == 4 && Modalita == "Modello") return false;
			return true;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Commands are keyed by title, and Dictionary.Add throws ArgumentException on a
			// duplicate key, so every title here must differ from the titles the base already
			// returned.
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 6;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Proprietà";
			cmd.icon = 14;
			cmd.bCADView = true;
			cmd.bDataListView = true;
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			// The number is cmds.Count + 1 at the moment of creation. If the base returns 2
			// commands, Proprietà makes 3, so Check gets 4 and Verifica gets 6 after Check is
			// added. Aggiorna's number also shifts with Modalita, because exactly one drawing
			// command is added before it.
			cmd.cmd = cmds.Count + 1;
			cmd.ot_type = csiType();
			cmd.icon = 1135;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.title = "Check";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = cmds.Count + 1;
			cmd.ot_type = csiType();
			cmd.icon = 1055;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.title = "Verifica";
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.ot_type = 400;
			cmd.title = "Piani";
			cmd.icon = 129;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmds.Add(cmd.title, cmd);

			if (Modalita == "Schema")
			{
				cmd = new csiActionCommand(component, this);
				cmd.cmd = 5;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.title = "Disegna schema";
				cmd.drawmode = 4;
				cmd.icon = 1071;
				cmd.bDataEditView = true;
				cmd.bDataTreeView = false;
				cmds.Add(cmd.title, cmd);
			}
			else cmds.Remove("Disegna schema");
			if (Modalita == "Modello")
			{
				cmd = new csiActionCommand(component, this);
				cmd.cmd = 5;
				cmd.ot_type = csiType();
				cmd.objID = ID;
				cmd.title = "Disegna 3D";
				cmd.drawmode = 1;
				cmd.icon = 413;
				cmd.bDataEditView = true;
				cmd.bDataTreeView = false;
				cmds.Add(cmd.title, cmd);
			}

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 6;
			cmd.ot_type = 223;
			cmd.objID = 1;
			cmd.title = "Dichiarazione di conformità";
			cmd.icon = 264;
			cmd.bDataListView = true;
			cmd.bDataEditView = true;
			cmd.bDataTreeView = false;
			cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
			cmd.cmd = cmds.Count + 1;
			cmd.bSend2obj = true;
			cmd.title = "Aggiorna";
			cmd.icon = 1087; 
			cmd.bDataEditView = true;
			cmd.bRefreshView = false;
			cmd.bDataTreeView = false;
			cmds.Add(cmd.title, cmd);

			cmd = new csiActionCommand(component, this);
			cmd.cmd = 112;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Wizard";
			cmd.icon = 446;
			cmd.bDataEditView = true;
			cmds.Add(cmd.title, cmd);
			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt so the action number resolves against the current
			// Modalita, the same way the numbers were assigned.
			string sel = component.getCommandKey(getCommands(), action);
			if (sel.Equals("Aggiorna"))
			{
				updateStatistiche();
				return true;
			}
			else if (sel.Equals("Seleziona elementi"))
			{
				// The selection is replaced only when param3 is non-empty, so "a;b" yields two
				// links, while an empty param3 leaves the previous selection intact.
				if (param3 != null && param3.Length > 0)
				{
					gruppoSelezione.Clear();
					string[] vars = param3.Split(';');
					foreach (string var in vars)
						gruppoSelezione.Add(new csiObjectLink(var));
				}
				return true;
			}
			else if (sel.Equals("Posiziona elementi da piano"))
			{
				// A sender that is not an IEdsCADView makes this cast throw InvalidCastException.
				// A null sender reaches the message below.
				IEdsCADView cadview = (IEdsCADView)sender;
				csiDrawMode mode = null;
				if (cadview != null) mode = cadview.getCsiDrawMode();
				else
				{
					csiActionCommand.ShowMessage(component, this, "Impossibile eseguire il comando");
					return true;
				}
				if (gruppoSelezione.Count == 0)
					csiActionCommand.ShowMessage(component, this, "Non ci sono elementi selezionati. Posizionarsi sulla vista del piano ed utilizzare il comando <seleziona elementi>");
				else if (gruppoSelezione.Count == 1)
				{
				}
				return true;
			}
			else if (sel.Equals("Check"))
			{
				csiActionCommand act = new csiActionCommand(component, sender);
				// Runs check with mode 0 through CalculateProcess under the given title. Verifica
				// does the same with calculate.
				act.CalculateProcess("Check impianto", new executeProcess2DelegateI(check), 0);
				return true;
			}
			else if (sel.Equals("Verifica"))
			{
				csiActionCommand act = new csiActionCommand(component, sender);
				act.CalculateProcess("Verifica impianto", new executeProcess2DelegateI(calculate), 0);
				return true;
			}
			else return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// Exclusive standard values make the property grid offer Modalita only as a choice between
		/// the entries of _ListofModalita. Other properties get no list.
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

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Modalita")) return new StandardValuesCollection(_ListofModalita);
				return null;
			}
		}

		[Description("Nome"),
		 Category(catGenerale),
		 Position(1, 1, 1)
		 ] public string Nome
		{
			get { return getVarS("Nome"); }
			set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
		}

		[TypeConverterAttribute(typeof(edsMultilineStringConverter)),
		 Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
		 Description("Descrizione dell'impianto"),
		 Category(catGenerale),
		 Position(2, 2, 2)
		 ] public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[Browsable(false)]
		public bool Calcolato
		{
			get { return getVarB("Calcolato"); }
			set { setVar("Calcolato", value); }
		}

		/// <summary>
		/// The first entry is the value init writes when Modalita is empty or "0".
		/// </summary>
		public static string[] _ListofModalita = { "Schema", "Modello" };
		[DisplayName("Modalità di utilizzo"),
		Description("Modalità di utilizzo"),
		Category(catGenerale)
		] public string Modalita
		{
			get { return getCheckString("Modalita", _ListofModalita[0]); }
		}

		/// <summary>
		/// Static, so one selection is shared by all installations and all components until
		/// "Seleziona elementi" replaces it.
		/// </summary>
		public static List<csiObjectLink> gruppoSelezione = new List<csiObjectLink>();

		public static bool InGruppoSelezione(csiComponent component,string link)
		{
			foreach (csiObjectLink ln in gruppoSelezione)
			{
				// Membership is an ordinal string comparison against each stored link, so the cost
				// grows linearly with the selection.
				if (ln.getLink().Equals(link)) return true;
			}
			return false;
		}

		virtual public void resetCalcolo()
		{
			Calcolato = false;
		}

		public void getResult(string cond)
		{
			// Collects the type-244 objects whose Condizione equals cond. Each one names its
			// target through Link and carries a variable name and a value.
			csiObject[] res = component.getObjects(244, "Condizione", cond);
			if (res != null)
			{
				foreach (csiObject r in res) 
				{
					csiObject r1 = csiObjectLink.getCsiObjectByName(component, r.Link);
					if (r1 != null)
					{
						string varname = r.getVarS("var");
						int varIndex = 0;
						// Splits an indexed name into its base name and index. varIndex stays 0
						// when no index applies.
						varname = ExtStrings.getIndexVarArray(varname, out varIndex);
						Type varType = r1.getPropertyType(varname); 
						if ( varType != null )
						{
							// The target property's type picks the setter: Double uses the numeric
							// value, Double[] with an index above 0 sets that element, and
							// anything else, including Double[] at index 0, receives the string
							// value. Results whose target or property type cannot be found are
							// skipped.
							if (varType.Name.Equals("Double")) r1.setVarD(varname, r.getVarD("value"));
							else if (varType.Name.Equals("Double[]") && varIndex > 0) r1.setVarDA(varname, varIndex, r.getVarD("value"));
							else r1.setVar(varname, r.getVarS("value"));
						}
					}
				}
			}
		}

		virtual public void updateSchema(csiDrawMode mode)
		{
		}

		public override void draw(csiDrawMode mode)
		{
			// Floors (type 400) are drawn first, only in drawmodes 3 and 4 and only while
			// drawPiani allows it, which it always does here.
			if ((mode.drawmode == 3 || mode.drawmode == 4) && drawPiani(mode))
			{
				csiObject[] piani = component.getObjects(400);
				if (piani != null)
				{
					foreach (csiObject piano in piani)
						piano.draw(mode);
				}
			}
			if (mode.drawmode == 4 && Modalita == "Modello") updateSchema(mode);
			// Reset before any child draws, so each drawing pass starts these shared counters from
			// zero.
			csiDistributionFlowElement.posLogX = 0;
			csiDistributionFlowElement.posLogY = 0;
			if (mode.bShowChildreen)
			{
				List<csiObjectAccess> acc = component.getAccessObject(csiType());
				if (!Object.Equals(acc, null))
				{
					// The access list is walked 1-based and read at n - 1. The flags below skip
					// kinds hidden in 2D (drawmode 0) or 3D (drawmode 1).
					for (int n = 1; n <= acc.Count; n++)//accesso diretto
					{
						csiObjectAccess access = acc[n - 1];
						if (!access.bDrawShow && mode.drawmode == 0) continue;
						if (!access.bDraw3DShow && mode.drawmode == 1) continue;

						csiObject obj = component.getObject(access.ot_type);
						if (obj != null)
						{
							// Objects of a kind are fetched by index from 1 up to getDataCount.
							// Each is drawn on a layer named after its list name, with the child
							// and container flags of the access entry rather than the parent
							// mode's.
							for (int i = 1; i <= component.getDataCount(access.ot_type); i++)//loop su oggetti di accesso
							{
								csiObject child = component.getObject(access.ot_type, i);
								mode.cadView.changeLayer(child.objectListName());
								csiDrawMode m = new csiDrawMode(mode.cadView, mode.drawmode, access.bShowChildreen, access.bShowContainer);
								// In drawmode 3 only vertical flow segments are drawn.
								// IsSubclassOf excludes an object whose exact type is
								// csiFlowSegment, so such an object is always drawn.
								if (mode.drawmode == 3 && child.GetType().IsSubclassOf(typeof(csiFlowSegment)) && !((csiFlowSegment)child).IsVertical()) continue;
								child.draw(m);
							}
							if (obj.HasEtichette())
							{
								// Labels (type 260) are matched on the element kind's objectName
								// and on the drawmode written as text, and they are drawn with the
								// parent mode.
								csiObject[] labelsobj = component.getObjects(260, "TipoElemento", obj.objectName(), "LinkView", mode.drawmode.ToString(),false);
								if (labelsobj != null)
								{
									foreach (csiObject lbl in labelsobj)
										lbl.draw(mode);
								}
							}
						}
					}
				}
			}
		}
	}
}
