/*
 * Turns named sewer collectors into manhole objects. Collettori holds collector names separated by
 * spaces. The single Genera command from getCommands reaches ExecuteAction, which runs
 * generaPozzettiElementi. That method looks each name up and passes the object to
 * generaPozzettiElemento. ExecuteAction then refreshes the CAD view tied to this type, if one
 * exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiGeneraPozzetti : csiObject
    {
		// blocchi di input per la genearzione di fognature

		public static string[] _ListofTipoCollettore;

		public csiGeneraPozzetti(csiComponent component)
			: base(component, 0)
		{
		}
		public csiGeneraPozzetti(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "GeneraPozzetti";
		}
		public override int csiType()
		{
			return 3175;
		}
		public override bool isSingle()
		{
			return true;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand action = new csiActionCommand(component, this);
			// commands.Count is still 0 here, so Genera gets cmd 1. ExecuteAction maps the number
			// back to the title through getCommandKey, so the title is what must stay stable.
			action.cmd = commands.Count + 1;
			action.bSend2obj = true;
			action.ot_type = csiType();
			action.objID = this.ID;
			action.title = "Genera";
			action.icon = 1056;
			action.bDataEditView = true;
			commands.Add(action.title, action);
			return commands;
		}

		public void generaPozzettiElementi()
		{
			// An empty list does nothing. Names are split on single spaces, and each piece is
			// looked up by Nome among objects of type 115. Names that resolve to no object are
			// skipped.
			if (Collettori.Equals("")) return;
			// read names of collector
			string names = Collettori;
			string[] array = names.Split(' ');
			if (!object.Equals(array, null) && array.Length > 0)
			{
				foreach (string s in array)
				{
					csiObject obj = component.getObject(115, "Nome", s);
					// if the object exists, generate its manholes
					if (!object.Equals(obj, null)) generaPozzettiElemento(obj);
				}
			}
		}

		/// <summary>
		/// Accepts only objects whose runtime type is exactly csiCollettoreScarico, since a
		/// subclass has a different Name, and returns false for all others. It places a manhole,
		/// scaled through toScale(0.01), at every interior vertex of coordinate set 0, labelled by
		/// i. With four points, i=2 and i=3 put manholes at coords[1] and coords[2], labelled 2 and
		/// 3, and the first and last points get none. A collector with two points or fewer gets no
		/// manholes but still returns true.
		/// </summary>
		public bool generaPozzettiElemento(csiObject obj)
		{
			if (obj.GetType().Name.Equals("csiCollettoreScarico"))
			{
				csiCollettoreScarico col = (csiCollettoreScarico)obj;
				// Reloads coordinate set 0 into col.coords before the loop reads it, so the loop
				// works on the stored points.
				col.coords = col.loadCoords(0);
				// il secondo punto conta come pozzetto perch di ispezione e alla partenza di una fognatura
				for (int i = 2; i < col.coords.Length; i++) csiPozzettoFogna.add(component, col.coords[i-1].toScale(0.01), col.getLink(),i.ToString());
				// l'ultimo punto  il pozzetto di ispezione sopra l'impianto di collegamento alle tubazioni
				return true;
			}
			else return false;
		}

		// propriet dei pozzetti
		[Description("Nome dei collettori separati da spazio")]
		[Category("A) Generale")]
		public string Collettori { get { return getVarS("Collettori"); } set { setVar("Collettori", value); } }

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Tipologia")]
		[Description("Tipologia di pozzetto")]
		[Category("A) Generale")]
		public string Tipologia
		{
			get { return getCheckString("Tipologia", "(non assegnato)"); }
			set { setVar("Tipologia", value); }
		}

		[Description("Distanza tra i pozzetti")]
		[Category("A) Generale")]
		public double Distanza { get { return getVarD("Distanza"); } set { setVar("Distanza", value); } }

		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipologia"))
			{
				csiTipologia t = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "Categoria='Pozzetti'", true);
				if (!object.Equals(t, null)) return t.Nome;
				else
					return "";
			}
			else return value;
		}

		#region ACTIONS

		/// <summary>
		/// The base class gets the first chance at the action. Only actions it does not handle
		/// reach the Genera lookup below.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

			string s = component.getCommandKey(getCommands(), action);
			if (s.Equals("Genera")) { generaPozzettiElementi(); IEdsCADView cadview=component.getAssociateCADView(csiType()); if (!object.Equals(cadview, null)) cadview.RefreshView(); return true; }
			return false;
		}
		#endregion
	}
}
