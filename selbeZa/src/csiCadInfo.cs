/*
 * Holds the settings of a CAD view as properties of a csiObject, and stores each one as a named
 * variable through the base class's getVar/setVar calls. The System.ComponentModel attributes set
 * the description, category and visibility of each property in a property grid. Vista is computed
 * from objType by looking up the matching object in the component. setBound writes the whole
 * window rectangle in one call. getCommands adds a single view-properties command to whatever
 * command list the base class returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa {
	/// <summary>
	/// Vista CAD
	/// categorie ordinate
	/// A) Generale
	/// F) Filtro
	/// G) Griglia
	/// L) Layer
	/// S) Snap
	/// T) Carattere
	/// W) Visualizzazione
	/// </summary>
	public class csiCadInfo:csiObject{

		/// <summary>
		/// The letter prefixes make an alphabetical sort of the category names follow the order
		/// listed in the summary, from A) Generale to W) Visualizzazione.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catFiltro = "F) Filtro";
		public const string catGriglia = "G) Griglia";
		public const string catLayer = "L) Layer";
		public const string catSnap = "S) Snap";
		public const string catCarattere = "T) Carattere";
		public const string catVisualizzazione = "W) Visualizzazione";

		/// <summary>
		/// These lists are static, so every instance shares the same quality and layer mode names.
		/// </summary>
		public static String[] _ListofQualityMode = { "Normale", "Bozza" };
		public static String[] _ListofLayerMode = { "Standard", "Elemento", "Tipologia", "Tags", "Unico" };

		/// <summary>
		/// This view reference is static, so all instances share it, and it stays null until some
		/// code assigns it.
		/// </summary>
		public static IEdsCADView cadView = null;

		/// <summary>
		/// Unlike the indexed constructor below, this one does not call init().
		/// </summary>
		public csiCadInfo(csiComponent component) : base(component) {}

		public csiCadInfo(csiComponent component, int index):base(component, index) {
			init();
		}

		public override void init() {
		}

		public override String objectName() {
			return "CadInfo";
		}

		public override String objectListName() {
			return "CadInfo";
		}

		public override int csiType() {
			// The same type code is written into the command's ot_type in getCommands.
			return 301;
		}

		class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				return null;
			}
		}

		public override String getOpenDialogFilter(String varname) {
			// The filter uses the file-dialog "description|patterns" format, and it returns the
			// same .dwg/.dxf filter whatever varname is passed.
			return "Disegni cad|*.dwg;*.dxf";
		}

		/// <summary>
		/// Each value goes through its property setter, so the rectangle is stored as four separate
		/// variables: X, Y, Width and Height.
		/// </summary>
		public void setBound(int X, int Y, int Width, int Height) {
			this.X = X;
			this.Y = Y;
			this.Width = Width;
			this.Height = Height;
		}

		public override Dictionary<string, csiActionCommand> getCommands() {
			// The base class may return null, and in that case a fresh dictionary is started.
			Dictionary<string, csiActionCommand> commandList = base.getCommands();
			if (commandList == null)
				commandList = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 118;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Proprietà vista";
			cmd.icon = 35;
			cmd.bDataEditView = true;
			// Commands are keyed by title, so Dictionary.Add throws if the base list already holds
			// "Proprietà vista".
			commandList.Add(cmd.title, cmd);
			return commandList;
		}

		[Description("Classe a cui la vista CAD è associata")]
		[Category(catGenerale)]
		[Browsable(false)]
		public int objType {
			// objType is hidden from the grid, but Vista depends on it to find the object whose
			// name it shows.
			get { return getVarI("objType"); }
			set { setVar("objType", value); }
		}

		[Description("Vista dell'oggetto")]
		[Category(catGenerale)]
		public String Vista {
			// Vista has no setter, so it is read-only, and its value is recomputed on each read
			// through component.getObject(objType).
			get { return component.getObject(objType).objectName(); }
		}

		[Description("Sottovista dell'oggetto")]
		[Category(catGenerale)]
		public String Sottovista {
			get { return getVarS("Sottovista"); }
			set { setVar("Sottovista", value); }
		}

		[Description("Visualizza i riferimenti")]
		[Category(catVisualizzazione)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public Boolean Riferimenti {
			get {
				String s = getVarS("Riferimenti");
				// A variable that is unset (empty) or stored as "0" reads as true, so references
				// are shown by default; any other stored value is interpreted by getVarB.
				if (s.Equals("") || s.Equals("0")) return true;
				return getVarB("Riferimenti");
			}
			set {
				setVar("Riferimenti", value);
			}
		}

		[Description("Posizione X della finestra")]
		[Category(catVisualizzazione)]
		public int X {
			get { return getVarI("X"); }
			set { setVar("X", value); }
		}

		[Description("Posizione Y della finestra")]
		[Category(catVisualizzazione)]
		public int Y {
			get { return getVarI("Y"); }
			set { setVar("Y", value); }
		}

		[Description("Altezza della finestra")]
		[Category(catVisualizzazione)]
		public int Height {
			get { return getVarI("Height"); }
			set { setVar("Height", value); }
		}

		[Description("Larghezza della finestra")]
		[Category(catVisualizzazione)]
		public int Width {
			get { return getVarI("Width"); }
			set { setVar("Width", value); }
		}

		[Description("Vista libera")]
		[Category(catVisualizzazione)]
		public int VistaLibera {
			// VistaLibera is stored as a plain int.
			get { return getVarI("VistaLibera"); }
			set { setVar("VistaLibera", value); }
		}

	}
}
