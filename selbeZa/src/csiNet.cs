/*
 * Defines the drainage-network project object and the simulation object that drives the external
 * SWMM and HEC-RAS tools. The project object exists once per component and exposes one Selezione
 * choice, which a string converter limits to a fixed list in the property grid. The simulation
 * object builds its command list on top of the base commands. ExecuteAction then finds the command
 * title for an action and acts according to words contained in that title. Running SWMM needs an
 * executable found from configuration or under the component's path, and an INP file saved next to
 * the active file.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using DocumentFormat.OpenXml.Spreadsheet;

namespace selbeZa
{
	/// <summary>
	/// Both constructors cast the component to csiDefNet, so building this object under another
	/// component type throws InvalidCastException.
	/// </summary>
	public class csiProgettoReteDeflusso : csiObject
	{
		#region -- attributi comuni

        public const string catGenerale = "A) Generale";

		/// <summary>
		/// Typed copy of the owning component, kept alongside the base class reference.
		/// </summary>
		private csiDefNet _component;
		#endregion

		#region -- costruttori \ distruttori

		public csiProgettoReteDeflusso(csiComponent component) : base(component, 0)
		{
			_component = (csiDefNet)component;
		}

		public csiProgettoReteDeflusso(csiComponent component, int index)
			: base(component, index)
		{
			_component = (csiDefNet)component;
		}
		#endregion

		#region -- overrides

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "ProgettoReteDeflusso";
		}

		public override int csiType()
		{
			return 3198;
		}

		/// <summary>
		/// Returning true tells the framework that only one instance of this object is expected.
		/// </summary>
		public override bool isSingle()
		{
			return true;
		}

		public override int getIcon(int mode)
		{
			return 1192;
		}

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			return commands;
		}
        #endregion
        
        #region -  proprietà attributi comuni

        /// <summary>
        /// The first list entry is passed as the fallback to getCheckString. The converter named in
        /// the attribute restricts edits to the list entries.
        /// </summary>
        [Description("Seleziona tutta la rete o una parte di essa"), Category(catGenerale), TypeConverterAttribute(typeof(ProgettoReteDeflussoStringConverter))]
		public string Selezione { get { return getCheckString("Selezione", _ListofSelezione[0]); } set { setVar("Selezione", value); } }

		#endregion
		#region -  liste enumerate e converters
		/// <summary>
		/// Public and static so the converter can read it. Its order matters, because entry 0
		/// serves as the fallback value.
		/// </summary>
		public static String[] _ListofSelezione = {
				"Tutta la rete",
				"Esplora dati",
			};
		#endregion

		#region -  Action

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmd = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		#endregion


		#region -  OnCalc
		//Occorre implementare calc se si desidera lanciare un ricalcolo su di un oggetto
		public override double calc(object sender, string varname, double value)
		{
			// Returns the incoming value unchanged, whatever the variable name, so no
			// recalculation happens on this object.
			return value;
		}
		#endregion
	}

	/// <summary>
	/// Because both flags are true, the property grid offers a drop-down and accepts only the
	/// listed values.
	/// </summary>
	internal class ProgettoReteDeflussoStringConverter : StringConverter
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
			// Matches on the class name text and the property name. Renaming either makes the
			// method return null, and the drop-down is lost.
			if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoReteDeflusso")
			{
				if (context.PropertyDescriptor.Name == "Selezione")
					return new TypeConverter.StandardValuesCollection(csiProgettoReteDeflusso._ListofSelezione);
			}

			return null;
		}
	}

    public class csiSimulazioneReteDeflusso : csiSimulazione
    {
		/// <summary>
		/// Static, so it is shared by all simulation objects. The report command reads it when
		/// getCommands builds the list.
		/// </summary>
		public static string filenameRpt = "";

        public const string catSWMM = "S) Opzioni SWMM";

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init.
        /// </summary>
        public csiSimulazioneReteDeflusso(csiComponent component)
            : base(component, 0)
        {
        }

        public csiSimulazioneReteDeflusso(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public override string objectName()
        {
            return "SimulazioneReteDeflusso";
        }

        public override int csiType()
        {
            return 3245;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            // A null base result is replaced by an empty dictionary so the entries below can be
            // added. Because entries are keyed by title, a base entry with the same title would
            // make Add throw.
            if (Object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 6; // EditView
            act.objID = 1;
            act.ot_type = 1005;
            act.title = "Opzioni SWMM";
            act.icon = 264;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            // Sequential ids come from the current count. With an empty base list, this entry gets
            // 2, "Salva file SWMM" gets 3, "Salva file HEC-RAS" gets 8, "Esegui SWMM" gets 9 and
            // "Simula con SWMM" gets 11.
            act.cmd = commands.Count + 1;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Importa da SWMM";
            act.icon = 1193;
            act.bDataEditView = true;
            act.bDataTreeView = false;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = commands.Count + 1;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
			act.title = "Salva file SWMM";
            act.icon = 2;
            act.bDataEditView = true;
            act.bDataTreeView = false;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            // Entries with bSend2obj set go back to this object's ExecuteAction. Fixed-cmd entries
            // such as New (1) and EditView (6) name a target type through ot_type.
            act.cmd = 1; // New
            act.ot_type = 1206;
            act.title = "HEC-RAS Stations";
            act.icon = 264;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 1; // New
            act.ot_type = 1201;
            act.title = "HEC-RAS Junctions";
            act.icon = 264;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 6; // EditView
            act.objID = 1;
            act.ot_type = 1208;
            act.title = "HEC-RAS Plan";
            act.icon = 264;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 6; // EditView
            act.objID = 1;
			act.ot_type = 1209;
			act.title = "HEC-RAS SteadyFlow";
            act.icon = 264;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = commands.Count + 1;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
			act.title = "Salva file HEC-RAS";
            act.icon = 2;
            act.bDataEditView = true;
            act.bDataTreeView = false;
            commands.Add(act.title, act);

			act = new csiActionCommand(component, this);
			act.cmd = commands.Count + 1;
            act.bSend2obj = true;
            act.ot_type = csiType();
            act.objID = ID;
			act.title = "Esegui SWMM";
			act.icon = 1149;
			act.bDataEditView = true;
			act.bDataTreeView = false;
			commands.Add(act.title, act);

			act = new csiActionCommand(component, this);
			act.cmd = 6; // EditView
			act.ot_type = 191;
			act.objID = 1;
			act.icon = 264;
			act.title = "Export";
			act.bDataEditView = true;
			act.bDataTreeView = false;
			commands.Add(act.title, act);

			act = new csiActionCommand(component, this);
			act.cmd = commands.Count + 1;
			act.bSend2obj = true;
			act.title = "Simula con SWMM";
			act.icon = 1055;
			act.bDataEditView = true;
			commands.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 95; // Apre file di report
            // Takes the static report path as it is when this list is built, so a later change
            // appears only after the commands are rebuilt.
            act.filename = filenameRpt;
            act.title = "Apri file di report";
            act.icon = 1135;
            act.bDataEditView = true;
            commands.Add(act.title, act);

            return commands;
        }

        public bool SaveAsSWMMInp(string filename)
        {
            // richiedo il filename
            if (filename.Equals("")) filename = csiActionCommand.SaveFileDialog(component, this, "Salva file", "File INP|*.INP");
            return false;
        }

        public bool SaveAsHECRASPrj(string filename)
        {
            // richiedo il filename
            if (filename.Equals("")) filename = csiActionCommand.SaveFileDialog(component, this, "Salva file", "File PRJ|*.PRJ");
            return false;
        }

        /// <summary>
        /// Asks the user for an input file through an open dialog before the import.
        /// </summary>
        public bool ImportFromSWMMInp()
        {
            string filename = csiActionCommand.OpenFileDialog(component, this, "Apri file", "File INP|*.INP", "");
            return false;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmd = component.getCommandKey(getCommands(), action);
			// Titles are matched by contained text, in this order. "Importa da SWMM" matches
			// "Importa", "Simula con SWMM" matches "Simula", and "Esegui SWMM" matches "Esegui".
			// Any other title falls through to the base class.
			if (cmd.Contains("Importa"))
            {
                if (!ImportFromSWMMInp()) csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione");
                else csiActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
                return true;
            }
            if (cmd.Contains("Simula"))
            {
                csiActionCommand actCmd = new csiActionCommand(component, this);
                return true;
            }
            // The output path is the active file with its extension swapped, so a file named
            // rete.dat becomes rete.INP in the same folder.
            if (cmd.Contains("Salva file SWMM"))
            {
                string filename = component.getActiveFileName(0);
                filename = System.IO.Path.ChangeExtension(filename, ".INP");
                // The success message is shown only when the save method returns true. Otherwise
                // the path is reported as not saved.
                if (!SaveAsSWMMInp(filename)) csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }
            if (cmd.Contains("Salva file HEC-RAS"))
            {
                string filename = component.getActiveFileName(0);
                filename = System.IO.Path.ChangeExtension(filename, ".PRJ");
                if (!SaveAsHECRASPrj(filename)) csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }

			// The executable is looked up first from the SWMM.Exe configuration value and then
			// under the component's path. If neither file exists, a message is shown and the
			// action still counts as handled.
			if (cmd.Contains("Esegui"))
			{
				string exe_path = csiConfig.getValue("SWMM.Exe", "");
				if (exe_path.Equals("") || !File.Exists(exe_path))
				{
					exe_path = component.edsPath + "\\SWMM\\Epaswmm5.exe";
					if (!File.Exists(exe_path))
					{
						csiActionCommand.ShowMessage(component, this, "Impossibile trovare SWMM");
						return true;
					}
				}

				string filename = component.getActiveFileName(0);
				filename = System.IO.Path.ChangeExtension(filename, ".INP");
                // SWMM is started on the INP file only after the save method returns true.
                if (SaveAsSWMMInp(filename)) csiActionCommand.ShellCommand(component, this, exe_path, filename, false);
				return true;
			}

			// Actions whose titles match none of the words above, such as "Opzioni SWMM" or the
			// HEC-RAS entries, are handled by the base class.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        #region -  liste enumerate e converters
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches by property name alone, without the owning type, and returns null for
                // any other name.
                if (context.PropertyDescriptor.Name.Equals("UDM")) return new StandardValuesCollection(SWMM._ListofFlowUnits);
                if (context.PropertyDescriptor.Name.Equals("Infiltrazione")) return new StandardValuesCollection(SWMM._ListofInfiltration);
                if (context.PropertyDescriptor.Name.Equals("LinkOffset")) return new StandardValuesCollection(SWMM._ListofLinkOffset);
                if (context.PropertyDescriptor.Name.Equals("MainEquation")) return new StandardValuesCollection(SWMM._ListofMainEquation);
                return null;
            }
        }
        #endregion
    }
}
