/*
 * Builds the SWMM and HEC-RAS command set for a zenlelixSimulazione object and handles the
 * commands aimed at the object itself. getCommands extends the base class's command dictionary
 * with entries keyed by title. ExecuteAction rebuilds that dictionary, resolves the incoming
 * action code to a title, branches on substrings of it and passes anything else to the base class.
 * The save and run branches derive an .INP or .PRJ path from the component's active file before
 * calling the save helpers. objStringConverter supplies fixed SWMM option lists for property-grid
 * drop-downs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Policy;
using selviRen;

namespace selneNor
{
    public class zenlelixSimulazioneReteDeflusso : zenlelixSimulazione
    {
        public const string catSWMM = "S) Opzioni SWMM";
        /// <summary>
        /// Static, so one value is shared by every instance; getCommands copies its current value
        /// into the report command each time it builds the list, and it starts empty.
        /// </summary>
        public static string filenameRpt = "";

        /// <summary>
        /// Unlike the overload that takes an index, this constructor does not call init().
        /// </summary>
        public zenlelixSimulazioneReteDeflusso(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixSimulazioneReteDeflusso(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override String objectName()
        {
            return "SimulazioneReteDeflusso";
        }

        public override int zenlelixType()
        {
            return 3245;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> com;

            // The list starts from the base class's commands, or from an empty dictionary when the
            // base returns null; titles are the keys, so Add throws ArgumentException if the base
            // already holds one of the titles added here.
            com = base.getCommands();
            if (Equals(com, null))
                com = new Dictionary<string, zenlelixActionCommand>();

            // The entries with bSend2obj set carry exactly the titles ExecuteAction tests for; the
            // others carry only a command code, a type number and an icon.
            var act = new zenlelixActionCommand(component, this)
            {
                cmd = 6,
                objID = 1,
                ot_type = 1005,
                title = "Opzioni SWMM",
                icon = 264,
                bDataEditView = true
            };
            com.Add(act.title, act);

            // cmd is taken from the count at this point, so it depends on the entries before it:
            // with an empty base dictionary this entry gets 2, "Salva file SWMM" 3, "Salva file
            // HEC-RAS" 8, "Esegui SWMM" 9 and "Simula con SWMM" 11, while the fixed-number entries
            // repeat 1 and 6.
            act = new zenlelixActionCommand(component, this)
            {
                cmd = com.Count + 1,
                bSend2obj = true,
                ot_type = zenlelixType(),
                objID = ID,
                title = "Importa da SWMM",
                icon = 1193,
                bDataEditView = true,
                bDataTreeView = false
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = com.Count + 1,
                bSend2obj = true,
                ot_type = zenlelixType(),
                objID = ID,
                title = "Salva file SWMM",
                icon = 2,
                bDataEditView = true,
                bDataTreeView = false
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = 1,
                ot_type = 1206,
                title = "HEC-RAS Stations",
                icon = 264,
                bDataEditView = true
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = 1,
                ot_type = 1201,
                title = "HEC-RAS Junctions",
                icon = 264,
                bDataEditView = true
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = 6,
                objID = 1,
                ot_type = 1208,
                title = "HEC-RAS Plan",
                icon = 264,
                bDataEditView = true
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = 6,
                objID = 1,
                ot_type = 1209,
                title = "HEC-RAS SteadyFlow",
                icon = 264,
                bDataEditView = true
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = com.Count + 1,
                bSend2obj = true,
                ot_type = zenlelixType(),
                objID = ID,
                title = "Salva file HEC-RAS",
                icon = 2,
                bDataEditView = true,
                bDataTreeView = false
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = com.Count + 1,
                bSend2obj = true,
                ot_type = zenlelixType(),
                objID = ID,
                title = "Esegui SWMM",
                icon = 1149,
                bDataEditView = true,
                bDataTreeView = false
            };

            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = 6,
                ot_type = 191,
                objID = 1,
                icon = 264,
                title = "Export",
                bDataEditView = true,
                bDataTreeView = false
            };
            com.Add(act.title, act);

            act = new zenlelixActionCommand(component, this)
            {
                cmd = com.Count + 1,
                bSend2obj = true,
                title = "Simula con SWMM",
                icon = 1055,
                bDataEditView = true
            };
            com.Add(act.title, act);

            // The report path is whatever filenameRpt holds when the list is built, so it is an
            // empty string until something assigns it.
            act = new zenlelixActionCommand(component, this)
            {
                cmd = 95,
                filename = filenameRpt,
                title = "Apri file di report",
                icon = 1135,
                bDataEditView = true
            };
            com.Add(act.title, act);

            return com;
        }

        public bool SaveAsSWMMInp(string filename)
        {
            // An empty filename opens a save dialog filtered to .INP files and takes the chosen
            // name; a null filename throws NullReferenceException at Equals.
            if (filename.Equals(""))
                filename = zenlelixActionCommand.SaveFileDialog(component, this, "Salva file", "File INP|*.INP");
            return false;
        }

        public bool SaveAsHECRASPrj(string filename)
        {
            // Same as above, with the dialog filtered to .PRJ files.
            if (filename.Equals(""))
                filename = zenlelixActionCommand.SaveFileDialog(component, this, "Salva file", "File PRJ|*.PRJ");
            return false;
        }

        public bool ImportFromSWMMInp()
        {
            var filename = zenlelixActionCommand.OpenFileDialog(component, this, "Apri file", "File INP|*.INP", "");
            return false;
        }

        /// <summary>
        /// Esegue l'azione dell'utente.
        /// </summary>
        /// <param name="sender">la finestra o l'oggetto grafico che ha richiesto l'esecuzione del comando</param>
        /// <param name="action">codice dell'azione</param>
        /// <param name="param1">parametro 1</param>
        /// <param name="param2">parametro 2</param>
        /// <param name="param3">parametro 3</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The list is rebuilt on every call, so the action code is resolved against the
            // current titles and the current filenameRpt. Substrings are tested in this order:
            // "Importa", "Simula", "Salva file SWMM", "Salva file HEC-RAS", "Esegui". The first
            // match wins, and every matched branch returns true whether or not its operation
            // succeeded.
            var cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("Importa"))
            {
                if (!ImportFromSWMMInp())
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione");
                else
                    zenlelixActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
                return true;
            }
            if (cmd.Contains("Simula"))
            {
                var act = new zenlelixActionCommand(component, this);
                return true;
            }
            if (cmd.Contains("Salva file SWMM"))
            {
                var filename = component.getActiveFileName(0);
                // Only the extension is replaced, so "C:\dati\rete.prj" becomes
                // "C:\dati\rete.INP"; an empty active name stays empty, and SaveAsSWMMInp then
                // asks for a name with a dialog.
                filename = Path.ChangeExtension(filename, ".INP");
                if (!SaveAsSWMMInp(filename))
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    zenlelixActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }

            if (cmd.Contains("Salva file HEC-RAS"))
            {
                var filename = component.getActiveFileName(0);
                // Same derivation with .PRJ, for example "C:\dati\rete.INP" becomes
                // "C:\dati\rete.PRJ".
                filename = Path.ChangeExtension(filename, ".PRJ");
                if (!SaveAsHECRASPrj(filename))
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    zenlelixActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }

            if (cmd.Contains("Esegui"))
            {
                // The configured SWMM.Exe path is preferred; when it is blank or the file does not
                // exist, the copy under pellelixPath\SWMM is tried, and only when that copy is
                // missing too does the user get a message.
                var prg = zenlelixConfig.getValue("SWMM.Exe", "");
                if (prg.Equals("") || !File.Exists(prg))
                {
                    prg = component.pellelixPath + @"\SWMM\Epaswmm5.exe";
                    if (!File.Exists(prg))
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile trovare SWMM");
                        return true;
                    }
                }
                var filename = component.getActiveFileName(0);
                filename = Path.ChangeExtension(filename, ".INP");
                // The executable is started on the .INP file only after SaveAsSWMMInp returns
                // true; otherwise nothing is launched and no message is shown.
                if (SaveAsSWMMInp(filename))
                    zenlelixActionCommand.ShellCommand(component, this, prg, filename, false);
                return true;
            }
            // Actions whose title matches none of the substrings above are handled by the base
            // class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Only the property name is checked, not the owning type, so any property named UDM,
        /// Infiltrazione, LinkOffset or MainEquation that uses this converter gets the matching
        /// SWMM list and any other name gets null. Because the values are exclusive, the grid
        /// accepts only entries from the list.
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("UDM"))
                    return new TypeConverter.StandardValuesCollection(SWMM._ListofFlowUnits);
                if (context.PropertyDescriptor.Name.Equals("Infiltrazione"))
                    return new TypeConverter.StandardValuesCollection(SWMM._ListofInfiltration);
                if (context.PropertyDescriptor.Name.Equals("LinkOffset"))
                    return new TypeConverter.StandardValuesCollection(SWMM._ListofLinkOffset);
                if (context.PropertyDescriptor.Name.Equals("MainEquation"))
                    return new TypeConverter.StandardValuesCollection(SWMM._ListofMainEquation);

                return null;
            }
        }
    }
}
