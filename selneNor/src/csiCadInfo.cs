/*
 * Stores the settings of a CAD view window as named variables read and written through getVarX and
 * setVar: the class code it belongs to, a sub-view, position, size, a free-view value and whether
 * references are shown. Attributes on the properties group them for a property grid under lettered
 * category names. getCommands adds a view-properties command with code 118 after the base
 * commands. setBound writes the four window bounds in one call. The static option lists and
 * cadView are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor;
using selneNor.System;

namespace selneNor
{
	public class csiCadInfo : csiObject
	{
		public csiCadInfo(csiComponent component) : base(component) { }
		public csiCadInfo(csiComponent component, Int32 index) : base(component, index)
		{
			init();
		}

		/// <summary>
		/// The letter prefixes make an alphabetical category sort follow A, F, G, L, S, T, W.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catFiltro = "F) Filtro";
		public const string catGriglia = "G) Griglia";
		public const string catLayer = "L) Layer";
		public const string catSnap = "S) Snap";
		public const string catCarattere = "T) Carattere";
		public const string catVisualizzazione = "W) Visualizzazione";

		/// <summary>
		/// Display names for the quality and layer modes, held statically and shared by all
		/// instances.
		/// </summary>
		public static string[] _ListofQualityMode = { "Normale", "Bozza" };
		public static string[] _ListofLayerMode = { "Standard", "Elemento", "Tipologia", "Tags", "Unico" };

		/// <summary>
		/// Static, so one CAD view reference is shared by every csiCadInfo.
		/// </summary>
		public static IEdsCADView cadView = null;


		#region Class methods
		/// <summary>
		/// Does no work, so the indexed constructor adds nothing beyond the base constructor.
		/// </summary>
		public override void init()
		{
		}
		#endregion

		#region Class properties
		public override string objectName()
		{
			return "CadInfo";
		}

		public override string objectListName()
		{
			return "CadInfo";
		}

		public override int csiType()
		{
			return 301;
		}


		/// <summary>
		/// Returns the DWG/DXF file dialog filter whatever variable name is passed.
		/// </summary>
		public override string getOpenDialogFilter(string varname)
		{
			return "Disegni cad|*.dwg;*.dxf";
		}
		#endregion

		#region Class methods
		/// <summary>
		/// Each assignment goes through the property setters, so the bounds end up stored as
		/// variables through setVar.
		/// </summary>
		public void setBound(int X, int Y, int Width, int Height)
		{
			this.X = X;
			this.Y = Y;
			this.Width = Width;
			this.Height = Height;
		}
		#endregion

		#region Commands
		public override Dictionary<String, csiActionCommand> getCommands()
		{
			// A null base result is replaced by an empty dictionary so the Add below has a list to
			// add to.
			Dictionary<String, csiActionCommand> cmdList = base.getCommands();
			if (Equals(cmdList, null))
				cmdList = new Dictionary<String, csiActionCommand>();

			csiActionCommand cmd = new csiActionCommand(this.component, this);
			cmd.cmd = 118;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Proprietà vista";
			cmd.icon = 35;
			cmd.bDataEditView = true;
			// Commands are keyed by title, so Add throws ArgumentException if the base set already
			// holds an entry titled the same.
			cmdList.Add(cmd.title, cmd);

			return cmdList;
		}
		#endregion

		#region Class properties

		[DescriptionAttribute("Classe a cui la vista CAD è associata")]
		[CategoryAttribute(catGenerale), BrowsableAttribute(false)]
		public int objType
		{
			// Type code of the class the view is tied to; Vista turns it into a name through the
			// component.
			get { return getVarI("objType"); }
			set
			{
				setVar("objType", value);
			}
		}

		[DescriptionAttribute("Vista dell'oggetto")]
		[CategoryAttribute(catGenerale)]
		public string Vista
		{
			get
			{
				// Requires the component to return an object for objType, since objectName is
				// called on the result without a null check.
				return (component.getObject(objType)).objectName();
			}
		}

		[DescriptionAttribute("Sottovista dell'oggetto")]
		[CategoryAttribute(catGenerale)]
		public string Sottovista
		{
			get { return getVarS("Sottovista"); }
			set
			{
				setVar("Sottovista", value);
			}
		}

		#region finestra
		[TypeConverterAttribute(typeof(edsBooleanConverter))]
		[DescriptionAttribute("Visualizza i riferimenti")]
		[CategoryAttribute(catVisualizzazione)]
		public bool Riferimenti
		{
			get {
				// An empty or "0" stored string reads as true, so references show by default; any
				// other value goes through getVarB. Example: a stored "0" yields true.
				String val = getVarS("Riferimenti");
				if (val.Equals("") || val.Equals("0"))
					return true;
				else
					return getVarB("Riferimenti");
			}
			set
			{
				setVar("Riferimenti", value);
			}
		}

		[DescriptionAttribute("Posizione X della finestra")]
		[CategoryAttribute(catVisualizzazione)]
		public int X
		{
			get { return this.getVarI("X"); }
			set
			{
				setVar("X", value);
			}
		}

		[DescriptionAttribute("Posizione Y della finestra")]
		[CategoryAttribute(catVisualizzazione)]
		public int Y
		{
			get { return this.getVarI("Y"); }
			set
			{
				setVar("Y", value);
			}
		}

		[DescriptionAttribute("Altezza della finestra")]
		[CategoryAttribute(catVisualizzazione)]
		public int Height
		{
			get { return this.getVarI("Height"); }
			set
			{
				setVar("Height", value);
			}
		}

		[DescriptionAttribute("Larghezza della finestra")]
		[CategoryAttribute(catVisualizzazione)]
		public int Width
		{
			get { return this.getVarI("Width"); }
			set
			{
				setVar("Width", value);
			}
		}

		[DescriptionAttribute("Vista libera")]
		[CategoryAttribute(catVisualizzazione)]
		public int VistaLibera
		{
			get { return this.getVarI("VistaLibera"); }
			set
			{
				setVar("VistaLibera", value);
			}
		}

		#endregion

		#endregion	

		#region Class converters
		/// <summary>
		/// Tells a property grid that the property accepts only values from a standard list, which
		/// it asks for through GetStandardValues.
		/// </summary>
		class objStringConverter : StringConverter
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
				return null;
			}
		}
		#endregion
	}
}
