/*
 * Sewer-network simulation object that connects the network component to SWMM. It builds a command
 * menu and dispatches each command by matching a keyword in the title found for the action number.
 * Through the component cast to csiFgnNet it saves and imports INP files and runs the simulation.
 * It can also launch an external SWMM executable on a freshly saved INP file, and it copies its
 * start and end dates and times into the SWMM options object. filenameINP and filenameRpt are
 * static, so all instances share them. A nested converter supplies fixed drop-down choices for the
 * rain properties "tipop" and "formap".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using selbeZa.core;

namespace selbeZa
{
    public class csiSimulazioneReteFognatura : csiSimulazione
    {


        /// <summary>
        /// This constructor uses index 0 and, unlike the indexed constructor, does not call init.
        /// </summary>
        public csiSimulazioneReteFognatura(csiComponent component)
            : base(component, 0)
        {
        }
        public csiSimulazioneReteFognatura(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Derives the INP path from the active file: for example "C:\rete\prog.xyz" becomes
        /// "C:\rete\prog.INP". Because filenameINP is static, the last init call sets it for every
        /// instance. The simulation-environment value is also copied into a static flag on
        /// csiComponent.
        /// </summary>
        public override void init()
        {
            base.init();
            filenameINP = System.IO.Path.ChangeExtension(component.getActiveFileName(0), ".INP");
            csiComponent.bAmbienteSimulazione = AmbienteSimulazione;

        }

        public override string objectName()
        {
            return "SimulazioneReteFognatura";
        }
        public override int csiType()
        {
            return selbeZa.core.eds.FGNReteFgn;
        }
        /// <summary>
        /// Returns an empty array, so no property is hidden.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new System.Collections.Generic.List<string>();
            return l.ToArray();
        }

        public override string getCmdSimulationName()
        {
            return "Simula con SWMM";
        }

        public const string catPioggia = "P) Pioggia";
        /// <summary>
        /// Shared by all instances and empty until set. Its current value is copied into the report
        /// command each time getCommands runs.
        /// </summary>
        public static string filenameRpt = "";
        public static string filenameINP = "";

        /// <summary>
        /// Fetches the SWMM options object at index 1 and casts it to csiSwmmOptions.
        /// </summary>
        public csiSwmmOptions getSWMMOptions()
        {
            return (csiSwmmOptions)component.getObject(selbeZa.core.csiType.csiSWMMoptions, 1);
        }

        /// <summary>
        /// Copies the simulation start and end dates and times into the matching SWMM option
        /// variables; nothing happens when no options object is found.
        /// </summary>
        public override void onChangeDate()
        {
            csiSwmmOptions swmmopt = getSWMMOptions();
            if (swmmopt != null)
            {
                swmmopt.setVar("StartAnalysis", DataInizio);
                swmmopt.setVar("StartAnalysisTime", OraInizio);
                swmmopt.setVar("EndAnalysis", DataFine);
                swmmopt.setVar("EndAnalysisTime", OraFine);
            }
        }

        /// <summary>
        /// An empty name opens a save dialog. If the dialog yields null or an empty name, for
        /// example on cancel, the method returns false and writes nothing. Otherwise the component
        /// saves the file.
        /// </summary>
        public bool SaveAsSWMMInp(string filename)
        {
            if (filename.Equals(""))
                filename = csiActionCommand.SaveFileDialog(component, this, "Salva file", "File INP|*.INP");
            if (!object.Equals(filename, null) && !filename.Equals(""))
            {
                return ((csiFgnNet)component).SaveAsSWMMInp(filename);
            }
            return false;
        }

        /// <summary>
        /// Asks for a file through an open dialog. A null or empty choice returns false and imports
        /// nothing.
        /// </summary>
        public bool ImportFromSWMMInp()
        {
            string filename = csiActionCommand.OpenFileDialog(component, this, "Apri file", "File INP|*.INP", "");
            if (!object.Equals(filename, null) && !filename.Equals(""))
            {
                return ((csiFgnNet)component).ImportFromSwmmInp(filename);
            }
            return false;
        }

        /// <summary>
        /// Adds the SWMM commands to the base commands, keyed by title. ExecuteAction later finds a
        /// command by its action number and then checks the title for keywords. Commands sent to
        /// this object take cmds.Count + 1 at the moment they are added. If the base returns no
        /// commands and the "Simulazione" flag is set, "Importa da SWMM" gets 5, "Salva file SWMM"
        /// 7, "Esegui SWMM" 9 and the simulation command 10. Without the flag, "Salva" gets 6 and
        /// "Esegui" gets 8.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand newcmd = null;
            // A "Registrazioni" command inherited from the base is hidden from the data edit view.
            if (cmds.TryGetValue("Registrazioni", out newcmd))
                newcmd.bDataEditView = false;
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 6;
            newcmd.objID = 1;
            newcmd.ot_type = selbeZa.core.csiType.csiSWMMoptions;
            newcmd.title = "Opzioni";
            newcmd.icon = 264;
            newcmd.bDataEditView = true;
            // Dictionary.Add throws ArgumentException if a command with the same title is already
            // present, for example one returned by the base.
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 1;
            newcmd.ot_type = selbeZa.core.csiType.csiSwmmTimePattern;
            newcmd.title = "Time Patterns";
            newcmd.icon = 264;
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 1;
            newcmd.ot_type = selbeZa.core.csiType.csiSwmmTimeSeries;
            newcmd.title = "Time Series";
            newcmd.icon = 264;
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 1;
            newcmd.ot_type = selbeZa.core.csiType.csiSwmmCurves;
            newcmd.title = "Curves";
            newcmd.icon = 264;
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            // The import command is offered only when the "Simulazione" flag check passes.
            if (csiActionCommand.CheckFlag(component, this, "Simulazione"))
            {
                newcmd = new csiActionCommand(component, this);
                newcmd.cmd = cmds.Count + 1;
                newcmd.bSend2obj = true;
                newcmd.ot_type = csiType();
                newcmd.objID = ID;
                newcmd.title = "Importa da SWMM";
                newcmd.icon = 1193;
                newcmd.bDataEditView = true;
                newcmd.bDataTreeView = false;
                cmds.Add(newcmd.title, newcmd);
            }
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 6;
            newcmd.ot_type = selbeZa.core.csiType.csiSwmmRainGage;
            // The command targets the ID of the rain gage object at index 1.
            newcmd.objID = component.getObject(newcmd.ot_type, 1).ID;
            newcmd.title = "Legge di pioggia";
            newcmd.icon = 1180;
            newcmd.bCADView = true;
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = cmds.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Salva file SWMM";
            newcmd.icon = 2;
            newcmd.bDataEditView = true;
            newcmd.bDataTreeView = false;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 95;
            // The command takes the INP path as it is when the menu is built.
            newcmd.filename = filenameINP;
            newcmd.title = "Apri file SWMM";
            newcmd.icon = 347;
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = cmds.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Esegui SWMM";
            newcmd.icon = 1149;
            newcmd.bDataEditView = true;
            newcmd.bDataTreeView = false;
            cmds.Add(newcmd.title, newcmd);
            // The simulation and report commands also depend on the "Simulazione" flag.
            if (csiActionCommand.CheckFlag(component, this, "Simulazione"))
            {
                newcmd = new csiActionCommand(component, this);
                newcmd.cmd = cmds.Count + 1;
                newcmd.bSend2obj = true;
                // The title "Simula con SWMM" is what the "Simula" branch of ExecuteAction
                // matches.
                newcmd.title = getCmdSimulationName();
                newcmd.icon = 1055;
                newcmd.bDataEditView = true;
                cmds.Add(newcmd.title, newcmd);

                newcmd = new csiActionCommand(component, this);
                newcmd.cmd = 95;
                newcmd.filename = filenameRpt;
                newcmd.title = "Apri file di report";
                newcmd.icon = 1135;
                newcmd.bDataEditView = true;
                cmds.Add(newcmd.title, newcmd);
            }
            return cmds;
        }

        /// <summary>
        /// The command list is rebuilt so the action number can be mapped to its title. Keywords
        /// are tested in the order Importa, Simula, Salva, Esegui, so a title that contains several
        /// of them goes to the first branch that matches. "Apri file SWMM" contains none of them
        /// and goes to the base handler.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("Importa"))
            {
                if (!ImportFromSWMMInp())
                    csiActionCommand.ShowMessage(component, this, "Impossibile eseguire l'importazione");
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Importazione eseguita con successo");
                }
                return true;
            }
            else if (cmd.Contains("Simula"))
            {
                csiActionCommand newcmd = new csiActionCommand(component, this);
                // Runs the component's simulate method through CalculateProcess under the name
                // "Simulazione", with 0 as the extra argument.
                newcmd.CalculateProcess("Simulazione", new executeProcess2DelegateI(((csiFgnNet)component).simulate), 0);
                return true;
            }
            else if (cmd.Contains("Salva"))
            {
                // Passing the derived .INP name means SaveAsSWMMInp never opens the dialog on this
                // path.
                string filename = component.getActiveFileName(0);
                filename = System.IO.Path.ChangeExtension(filename, ".INP");
                if (!SaveAsSWMMInp(filename))
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }
            else if (cmd.Contains("Esegui"))
            {
                // The "SWMM.Exe" configuration value is tried first. If it is empty or the file
                // does not exist, the code falls back to SWMM\Epaswmm5.exe under edsPath. If that
                // file is also missing, a message is shown and nothing is run.
                string epa = csiConfig.getValue("SWMM.Exe", "");
                if (epa.Equals("") || !System.IO.File.Exists(epa))
                {
                    epa = component.edsPath + "\\SWMM\\Epaswmm5.exe";
                    if (!System.IO.File.Exists(epa))
                    {
                        csiActionCommand.ShowMessage(component, this, "Impossibile trovare SWMM");
                        return true;
                    }
                }
                string filename = component.getActiveFileName(0);
                filename = System.IO.Path.ChangeExtension(filename, ".INP");
                // SWMM is launched on the INP file only if saving it succeeded; a failed save
                // produces no message here.
                if (SaveAsSWMMInp(filename))
                    csiActionCommand.ShellCommand(component, this, epa, filename, false);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Choices for the "tipop" property.
        /// </summary>
        public static string[] _ListofTipoPioggia = new string[]
        {
             "Legge di pioggia",
             "eventi"
        };
        public static string[] _ListofTipoFormaPioggia = new string[]
        {
             "uniforme",
             "triangolare",
             "chicago"
        };
        /// <summary>
        /// Because the standard values are exclusive, the property grid allows only the listed
        /// strings. Properties other than "tipop" and "formap" get null instead of a list.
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
                if (context.PropertyDescriptor.Name.Equals("tipop"))
                    return new StandardValuesCollection(_ListofTipoPioggia);
                else if (context.PropertyDescriptor.Name.Equals("formap"))
                    return new StandardValuesCollection(_ListofTipoFormaPioggia);
                else
                    return null;

            }
        }

    }
}
