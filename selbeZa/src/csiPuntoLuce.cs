/*
 * Models a light point (object type 504) that can house devices of type 534; a device belongs to
 * it when its Alloggiamento equals this object's link name. getDispositivi collects those devices
 * for the tooltip. The extra command 110 lists type 534 objects filtered by the Alloggiamento
 * field. init replaces the shared static csiDistributionFlowElement._ListofTipo with three mount
 * kinds, so the list seen afterwards depends on which element type ran init last.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System;
using System.Linq;
 
namespace selbeZa
{
	/// ************************************
	/// <summary> 
	/// Punto luce
	/// </summary>
	/// <remarks>
	/// L'oggetto Punto luce rappresenta punti luce, lampade o prese
	/// </remarks> 
	/// ************************************
	public class csiPuntoLuce : csiFlowTerminal
	{
		/// <summary>
		/// Skips init; the other overloads call it, the last one only when bInit is true.
		/// </summary>
		public csiPuntoLuce(csiComponent component) : base(component)
		{
		}
		public csiPuntoLuce(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiPuntoLuce(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		public override void init()
		{
			base.init();
			csiDistributionFlowElement._ListofTipo = new string[]{"soffitto","parete","faretti"};
		}
		public override void setDefault()
		{
			base.setDefault();
			// Only the name is defaulted; unlike csiDispositivoElettrico, no values are copied
			// from a component object.
			Nome = component.getNextName(csiType(), "");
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
			return "PuntoLuce";
		}

		public override string objectListName()
		{
			return "Punti luce";
		}

		public override int csiType()
		{
			return 504;
		}
		
		/// ************************************
		/// <summary>
		/// Restituisce l'indice dell'icona del tipo di oggetto per una data modalità
		/// </summary>
		/// ************************************
		public override int getIcon(int mode)
		{
			return 1214;
		}
		public override void copyFrom (csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiPuntoLuce csiObj2 = (csiPuntoLuce)csiObj;
		}

		/// <summary>
		/// verify defers to base. Otherwise a duplicate name fails only in insert mode, and an
		/// empty name fails in any other non-verify mode; e.g. insert with Nome "" and no match
		/// yields "Nome non assegnato".
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.verify)
			{
				return base.getCheck(mode);
			}
			else if (mode == checkMode.insert && component.getDataCount(this.csiType(), "Nome", Nome)>0)
				return csiCheck.getFalse("Nome già utilizzato");
			else if (Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			else
				return csiCheck.getTrue();
		}
		public override string[] getHideProperties()
		{
			List<string> h = new List<string>(base.getHideProperties());
			// Hides Tipologia and shows Tipo; Remove has no effect if base did not hide Tipo.
			h.Add("Tipologia");h.Remove("Tipo");
			
			return h.ToArray();
		}
		public override string getTooltip(csiDrawMode mode)
		{
			string tooltip = this.objectName() + "." + Nome + " Z=" + getZ(mode.drawmode).ToString("0.##");
			string[] dispositivi = this.getDispositivi();
			if (dispositivi.Length > 0)
			{
				foreach (string s in dispositivi)
					tooltip = tooltip + Environment.NewLine + "[" + s + "]";
			}
			return tooltip;
		}
		#endregion   // FINE PROPRIETA' E METODI HARCODED
		#region " INIZIO TOOL"
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Piano;Tipo;Stile";
			}
			return ac;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Extends the base commands, starting from an empty dictionary when base returns null.
			Dictionary<string, csiActionCommand> aCmds = base.getCommands();
			if (Object.Equals(aCmds, null))
				aCmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand cxdocumenti_obj = new csiActionCommand(component, this);
			cxdocumenti_obj.cmd = 110;
			cxdocumenti_obj.ot_type = 534;
			cxdocumenti_obj.text = "Alloggiamento";
			cxdocumenti_obj.title = "Lampade";
			cxdocumenti_obj.icon = 1214;
			cxdocumenti_obj.bCADView = true;
			cxdocumenti_obj.bDataListView = true;
			cxdocumenti_obj.bDataEditView = true;
			aCmds.Add(cxdocumenti_obj.title, cxdocumenti_obj);
			return aCmds;
		}
		public override bool isEnabledCommand(string title, csiDrawMode mode)
		{
			// Reports every command as enabled, whatever the title or mode.
			return true;
		}
		#endregion // FINE TOOL
		#region " INIZIO METODI "
		public string[] getDispositivi()
		{
			List<string> res = new List<string>();
			// Devices whose tipologia cannot be resolved are left out, so the result can be
			// shorter than the match list. Each entry reads Descrizione->Posizione.
			csiObject[] disp = component.getObjects(534, "Alloggiamento", getLinkName());
			if (disp!=null && disp.Length!=0)
			{
				foreach (csiObject dispositivo in disp)
				{
					csiTipologia tipologia = component.getTipologia(dispositivo.getVarS("Tipologia"), true);
					if (tipologia!=null)	
						res.Add(tipologia.Descrizione + "->" + dispositivo.getVarS("Posizione"));
				}
			}			
			return res.ToArray();
		}
		#endregion // FINE METODI
	}
}
