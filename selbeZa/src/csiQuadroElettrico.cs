/*
 * Models an electrical panel (object type 505) that houses devices of type 534, linked through
 * their Alloggiamento value. Defaults are copied from the object the component returns for type
 * 505, and then a new name is assigned. The tooltip and getDispositivi list the housed devices.
 * The commands add a Circuiti list tied to this panel's ID and handled in ExecuteAction, plus a
 * Dispositivi list of type 534 filtered by Alloggiamento.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System;

namespace selbeZa
{
	/// ************************************
	/// <summary> 
	/// Quadro elettrico
	/// </summary>
	/// <remarks>
	/// L'oggetto quadro elettrico rappresenta il sistema di governo degli impianti elettrici
	/// </remarks> 
	/// ************************************
	public class csiQuadroElettrico : csiFlowController
	{
		public csiQuadroElettrico(csiComponent component) : base(component)
		{
		}
		public csiQuadroElettrico(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiQuadroElettrico(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Nome is set after copyFrom, so the copied values never supply the name.
			copyFrom(component.getObject(this.csiType()));
			Nome = component.getNextName(this.csiType(), "");
		}
		public override void init()
		{
			// Adds nothing to base.init and, unlike the device and light point types, leaves the
			// shared _ListofTipo as it is.
			base.init();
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
			return "QuadroElettrico";
		}

		public override string objectListName()
		{
			return "Quadri elettrici";
		}

		public override int csiType()
		{
			return 505;
		}
		
		/// ************************************
		/// <summary>
		/// Restituisce l'indice dell'icona del tipo di oggetto per una data modalità
		/// </summary>
		/// ************************************
		public override int getIcon(int mode)
		{
			return 1274;
		}
		public override string[] getHideProperties()
		{
			List<string> h = new List<string>(base.getHideProperties());
			h.Add("Tipo");
			return h.ToArray();
		}
		public override void copyFrom (csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException unless csiObj is a csiQuadroElettrico.
			csiQuadroElettrico csiObj2 = (csiQuadroElettrico)csiObj;
		}
		public override string getTooltip(csiDrawMode mode)
		{
			string tooltip = this.objectName() + "." + Nome + " Z=" + getZ(mode.drawmode).ToString("0.##");
			// Reads Nome from getTipologia() directly, so a tipologia must resolve for the tooltip
			// to be built.
			tooltip = tooltip + Environment.NewLine + getTipologia().Nome;
			string[] dispositivi = this.getDispositivi();
			if (dispositivi.Length > 0)
			{
				foreach (string s in dispositivi)
					tooltip = tooltip + Environment.NewLine + "[" + s + "]";
			}
			return tooltip;
		}
		public string[] getDispositivi()
		{
			List<string> res = new List<string>();
			// Unlike csiPuntoLuce, lists every matching device as Tipologia.Codice->Posizione
			// without resolving its tipologia.
			csiObject[] disp = component.getObjects(534, "Alloggiamento", getLinkName());
			if (disp!=null && disp.Length!=0)
			{
				foreach (csiObject dispositivo in disp)
					res.Add(dispositivo.getVarS("Tipologia") + "." + dispositivo.getVarS("Codice") + "->" + dispositivo.getVarS("Posizione"));
			}			
			return res.ToArray();
		}
		#endregion   // FINE PROPRIETA' E METODI HARCODED
		#region " INIZIO TOOL"
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Tipologia";
			}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> aCmds = base.getCommands();
			if (Object.Equals(aCmds, null))
				aCmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand obj = new csiActionCommand(component, this);
			// Numbered after the base commands; objID ties the command to this panel.
			obj.cmd = aCmds.Count +1;
			obj.bSend2obj = true;
			obj.ot_type = 505;
			obj.objID = this.ID;
			obj.title = "Circuiti";
			obj.bCADView = true;
			obj.bDataEditView = true;
			obj.bDataListView = true;
			obj.icon = 1278;
			aCmds.Add(obj.title, obj);
			obj = new csiActionCommand(component, this);
			// Uses the fixed number 110 and the Alloggiamento field to list the type 534 devices
			// housed in this panel.
			obj.cmd = 110;
			obj.ot_type = 534;
			obj.text = "Alloggiamento";
			obj.title = "Dispositivi";
			obj.icon  = 1124;
			obj.bCADView = true;
			obj.bDataListView = true;
			obj.bDataEditView = true;
			aCmds.Add(obj.title, obj);
			return aCmds;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string title = component.getCommandKey(getCommands(), action);
			// Matched by prefix; any other title goes to the base handler.
			if (title.StartsWith("Circuiti"))
			{
				csiActionCommand.ShowListEditor(component, this, csiSpecService.Types.CircuitoElettrico, "Circuiti", true);
				return true;
			}
			else
				return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion // FINE TOOL
	}
}
