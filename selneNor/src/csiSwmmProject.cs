/*
 * Links a SWMM hydraulic model to the component's objects: it imports an INP file into objects,
 * exports a model to INP, runs the external swmm5 executable and turns its binary output into a
 * dated text file that is loaded back into the component. ExecuteAction receives a command number,
 * maps it to one of the titles that getCommands builds, and sends it to importINP (which parses
 * with SWMM.import and then calls fill), to exportINP, or to run through CalculateProcess. run
 * writes the .inp, starts the process, loads the .out into the same SWMM instance and passes it to
 * retrieveResultsSWMM. Every file path comes from the component's active file name with only the
 * extension changed, so the .inp, .rpt, .out and .simul files sit side by side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;
using selviRen;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace selneNor
{
    public class csiSwmmProject : csiObject
    {
        /// <summary>
        /// Every grid property below is placed in this category.
        /// </summary>
        private const string catGeneral = "A) General";
        /// <summary>
        /// Unlike the two-argument constructor, this one does not call init().
        /// </summary>
        public csiSwmmProject(csiComponent component) :base(component)
        {
        }
        
        public csiSwmmProject(csiComponent component,int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is keyed by title, and ExecuteAction compares the resolved key
            // against these same strings, so renaming a title here without changing ExecuteAction
            // stops that command from being dispatched.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            // cmd numbers follow insertion order: Import is 1, Export is 2 and Run is 3.
            cmd.cmd = commands.Count + 1;
            // Import targets objID 1, while Export and Run target this object's ID.
            cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = 1;
            cmd.icon = 1193;
            cmd.title = "Import INP file";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.title = "Export INP file"; cmd.icon = 2;
            cmd.bDataEditView = true;
            cmd.bDataTreeView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Run";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);

            return commands;
        }

        public override string objectName()
        {
            return "SwmmProject";
        }

        public override int csiType()
        {
            return 1006;
        }
        
        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle ()
        {
            return true;
        }

        /// <summary>
        /// Before anything is added, the seven data sets are cleared, so a repeated import replaces
        /// the earlier content and does not append to it.
        /// </summary>
        public void fill(SWMM swmm)
        {
            component.clearData(1003);
            component.clearData(1004);
            component.clearData(1001);
            component.clearData(1007);
            component.clearData(1009);
            component.clearData(1002);
            component.clearData(1010);
            Title = swmm.title;

            // Flow units and the infiltration model are copied only when the options object
            // exists; otherwise they are skipped silently.
            csiSwmmOptions options = (csiSwmmOptions)component.getObject(1005, 1);
            if (options != null)
            {
                options.FlowUnits = swmm.options.FLOW_UNITS;
                options.InfiltrationModel = swmm.options.INFILTRATION;
            }

            // Rain gages and subcatchments come first, then junctions, outfalls and storage units;
            // conduits and pumps are added last and refer to nodes through Node1 and Node2 names.
            foreach (SWMM.RainGage rg in swmm.raingages)
            {
                csiSwmmRainGage.add(component, rg.name);
            }

            foreach (SWMM.Subcatchment o in swmm.subcatchments)
            {
                csiSwmmSubcatchment.add(component, o.Name, o.Rgage, o.OutID, o.vertices);
            }

            foreach (SWMM.Junction o in swmm.junctions)
            {
                csiSwmmJunction.add(component, o.Name, o.x, o.y, "", o.Tag, o.Elev, o.Ymax, o.Y0, o.Ysur, 0);
            }

            foreach (SWMM.Outfall o in swmm.outfalls)
            {
                csiSwmmOutfall.add(component, o.Name, o.x, o.y, "", o.Tag);
            }

            foreach (SWMM.Storage o in swmm.storages)
            {
                csiSwmmStorageUnit.add(component, o.Name, o.x, o.y, "", o.Tag);
            }

            foreach (SWMM.Conduit o in swmm.conduits)
            {
                csiSwmmConduit.add(component, o.Name, o.Node1, o.Node2, o.vertices);
            }

            foreach (SWMM.Pump o in swmm.pumps)
            {
                csiSwmmPump.add(component, o.Name, o.Node1, o.Node2, o.vertices);
            }

            csiTerritorio map = (csiTerritorio) component.getObject(113, 1);
            if (map != null)
            {
                

            }


        }

        /// <summary>
        /// Exceptions from reading the file or from SWMM.import are not caught here, so they reach
        /// ExecuteAction.
        /// </summary>
        public void importINP(string filename)
        {
            string[] f = System.IO.File.ReadAllLines(filename);
            if (f != null)
            {
                SWMM swmm = new SWMM();
                swmm.import(f);
                this.fill(swmm);
            }
        }

        /// <summary>
        /// Returns false only when getAsInpFile throws. A null array writes no file but still
        /// returns true, and exceptions from WriteAllLines are not caught.
        /// </summary>
        public bool exportINP(string filename)
        {
            SWMM swmm = makeModelSWMM();
            string[] a = null;
            try
            {
                a = swmm.getAsInpFile();
            }
            catch (Exception ex)
            {
                return false;
            }

            if (a != null) System.IO.File.WriteAllLines(filename, a);
            return true;
        }

        /// <summary>
        /// Each call returns a new SWMM instance. run keeps the same instance so that loadOutput
        /// and retrieveResultsSWMM work on the model that produced the .inp.
        /// </summary>
        public SWMM makeModelSWMM()
        {
            SWMM swmm = new SWMM();
            return swmm;
        }

        public void retrieveResultsSWMM(SWMM swmm)
        {
            csiSimulazione sim = (csiSimulazione)this.component.getObject(177, 1);

            // The start time is the simulation date plus the hours and minutes of OraInizio: a
            // midnight date with a start time of 8 hours and 30 minutes gives 08:30.
            DateTime ini = sim.DataInizio;
            ini = ini.AddHours(ExtDateTime.getHours(sim.OraInizio));
            ini = ini.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));
            DateTime eventofino = DateTime.Now;

            // CreateText overwrites any existing .simul file next to the active file.
            string filename = System.IO.Path.ChangeExtension(this.component.getActiveFileName(0), "simul");
            System.IO.TextWriter tw = System.IO.File.CreateText(filename);
            if (object.Equals(tw, null)) return;
            try
            {
           

            string id;
            string eventoinizio = "";

            // Header lines begin with '#'; every data line after them has the form
            // timestamp;name;key=value.
            tw.WriteLine("#Simulazione: " + swmm.title);
            tw.WriteLine("#Numero nodes: " + swmm.NnodeResults);
            tw.WriteLine("#Numero links: " + swmm.NlinkResults);
            tw.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods);
            for (int period = 1; period <= swmm.Nperiods; period++)
            {

                tw.WriteLine("#Periodo: " + period);
                // Period 1 maps to the start time itself. With reportStep 300, period 3 is 600
                // seconds later, so an 08:30 start gives 08:40:00.
                int periodtime = swmm.reportStep * (period - 1);
                eventofino = ini.AddSeconds(periodtime);
                eventoinizio = eventofino.ToString("dd/MM/yyyy-HH:mm:ss");

                for (int i = 1; i <= swmm.NsubcatchResults; i++)
                {
                    // Raw IDs are turned into names through the dictionary. On a miss, TryGetValue
                    // sets id to null, so unmapped entries are skipped by the check that follows.
                    id = swmm.subcIDs[i - 1];
                    swmm.subcNames.TryGetValue(id, out id);
                    if (string.IsNullOrEmpty(id)) continue;

                    // The third index selects the variable, columns 0 to 7. Only rainfall, evap,
                    // infil and runoff are written, and only for names that begin with "Area".
                    double rainfall = swmm.subcResultData[period - 1, i - 1, 0];
                    double snow = swmm.subcResultData[period - 1, i - 1, 1];
                    double evap = swmm.subcResultData[period - 1, i - 1, 2];
                    double infil = swmm.subcResultData[period - 1, i - 1, 3];
                    double runoff = swmm.subcResultData[period - 1, i - 1, 4];
                    double gwatflow = swmm.subcResultData[period - 1, i - 1, 5];
                    double subcocc = swmm.subcResultData[period - 1, i - 1, 6];
                    double snowdepth = swmm.subcResultData[period - 1, i - 1, 7];


                    if (id.StartsWith("Area"))
                    {
                        // "0.##" with the invariant culture gives at most two decimals and a '.'
                        // separator: 3.14159 becomes "3.14" and 2.0 becomes "2".
                        tw.WriteLine(eventoinizio + ";" + id + ";rainfall=" + rainfall.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(eventoinizio + ";" + id + ";evap=" + evap.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(eventoinizio + ";" + id + ";infil=" + infil.ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(eventoinizio + ";" + id + ";runoff=" + runoff.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                for (int i = 1; i <= swmm.NnodeResults; i++)
                {
                    id = swmm.nodeIDs[i - 1];
                    swmm.nodeNames.TryGetValue(id, out id);
                    if (string.IsNullOrEmpty(id)) continue;

                    double depth = swmm.nodesResultData[period - 1, i - 1, 0];
                    // Only head is scaled, by dividing by 100: a stored 250 is written as 2.5. Of
                    // the node values, only head is written, and only for names that begin with
                    // "Pozzetto".
                    double head = swmm.nodesResultData[period - 1, i - 1, 1]/100.0f;
                    double extInflow = swmm.nodesResultData[period - 1, i - 1, 2];
                    double dpwInflow = swmm.nodesResultData[period - 1, i - 1, 3];
                    double inflow = swmm.nodesResultData[period - 1, i - 1, 4];
                    double floodV = swmm.nodesResultData[period - 1, i - 1, 5];

                    if (id.StartsWith("Pozzetto"))
                    {
                        tw.WriteLine(eventoinizio + ";" + id + ";h=" + head.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                // Links have no name filter, so each mapped link produces three lines. Flow is
                // written with up to five decimals, depth and velocity with two.
                for (int i = 1; i <= swmm.NlinkResults; i++)
                {
                    id = swmm.linksIDs[i - 1];
                    swmm.linkNames.TryGetValue(id, out id);
                    if (string.IsNullOrEmpty(id)) continue;

                    // Raw link values pass through the SWMM conversion helpers before they are
                    // formatted.
                    double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[period - 1, i - 1, 0]);
                    double depth = swmm.getConvSimulCM(swmm.linksResultData[period - 1, i - 1, 1]);
                    double velo = swmm.getConvSimulM_SEC(swmm.linksResultData[period - 1, i - 1, 2]);
                    
                    tw.WriteLine(eventoinizio + ";" + id + ";Qo=" + flow.ToString("0.#####", CultureInfo.InvariantCulture));
                    tw.WriteLine(eventoinizio + ";" + id + ";h=" + depth.ToString("0.##", CultureInfo.InvariantCulture));
                    tw.WriteLine(eventoinizio + ";" + id + ";V=" + velo.ToString("0.##", CultureInfo.InvariantCulture));
                }

            }
            }
            finally
            {
                // The writer is closed even if an array index or a write throws, but the reload
                // below then does not run.
                tw.Close();
            }

            // Data set 178 is emptied before the file is loaded, so results from an earlier run do
            // not remain beside the new ones.
            this.component.clearData(178);
            this.component.getObject(178).loadExternalData(filename);
        }

        public List<csiObjectMsgLink> run(int mode)
        {
            // executeProcess moves through 0, 10, 30, 80, 85 and 100 as the steps complete, and
            // each step has a matching label.
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();
            string filename = component.getActiveFileName(0);
            string exe = component.edsPath + @"\SWMM\swmm5.exe";
            string fileinp = System.IO.Path.ChangeExtension(filename, "inp");
            string filerpt = System.IO.Path.ChangeExtension(filename, "rpt");
            string fileout = System.IO.Path.ChangeExtension(filename, "out");
            component.addCommentMessage("Delete previous data");
            // Deleting the old .rpt and .out first means the existence check after the run
            // reflects only this run.
            System.IO.File.Delete(filerpt);
            System.IO.File.Delete(fileout);
            component.addCommentMessage("Make file .INP");
            component.executeProcess = 10;
            component.executeProcessLabel = "Making file .INP...";

            SWMM swmm = makeModelSWMM();

            System.IO.File.WriteAllLines(fileinp, swmm.getAsInpFile());
            component.addCommentMessage("Execute external process swmm5");
            Process proc = new Process();
            proc.StartInfo.FileName = exe;
            // Each path is quoted so that paths containing spaces reach swmm5 as single arguments.
            proc.StartInfo.Arguments = "\"" + fileinp + "\" \"" + filerpt + "\" \"" + fileout + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;

            component.executeProcess = 30;
            component.executeProcessLabel = "Executing external process...";
            proc.Start();
            // Standard output is read to the end before WaitForExit. A full redirected pipe would
            // otherwise block the child process while this thread waits for it to exit.
            string output = proc.StandardOutput.ReadToEnd();
            component.addCommentMessage(output);
            proc.WaitForExit();
            proc.Dispose();
            component.executeProcess = 80;
            component.executeProcessLabel = "Process executed...";
            // A missing .out only adds messages; the method still ends with progress 100 and
            // returns the messages.
            if (!System.IO.File.Exists(fileout))
            {
                component.addCommentMessage("File .out not found");
                if (System.IO.File.Exists(filerpt))
                {
                    component.addCommentMessage("Open the file .rpt");
                }
            }
            else
            {
                try
                {
                    // A non-zero code from loadOutput returns at once, so progress stays at 85, no
                    // results are retrieved and the label is not reset.
                    int err = swmm.loadOutput(System.IO.File.Open(fileout, FileMode.Open));
                    if (err != 0) { component.addError("SWMM Error: " + err); return component.messages; }

                    component.addCommentMessage("Execute SWMM successfull");
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Retrieve results...";
                    component.addCommentMessage("Retrieve results from swmm");
                    this.retrieveResultsSWMM(swmm);
                }
                catch (Exception e)
                {
                    // Exceptions from opening, loading or writing results become error messages
                    // instead of propagating.
                    component.addError("Error: " + e.Message);
                }
                
            }
            component.executeProcess = 100;
            component.executeProcessLabel = "Ready";
            return component.messages;
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Title"), Category(catGeneral)]
        public string Title
        {
            // The title is stored as the named variable "Title" and edited with a multiline text
            // editor in the grid.
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }

        [DisplayName("RainGages")]
        [Description("RainGages"), Category(catGeneral)]
        public int RainGages
        {
            // Each read passes the component's live count to setVarI and returns what that
            // produces, so the count shown follows the data set and not a value written earlier
            // through the setter.
            get { return setVarI("RainGages", this.component.getDataCount(1003)); }
            set { setVar("RainGages", value); }
        }

        [DisplayName("Subcatchments")]
        [Description("Subcatchments"), Category(catGeneral)]
        public int Subcatchments
        {
            get { return setVarI("Subcatchments", this.component.getDataCount(1004)); }
            set { setVar("Subcatchments", value); }
        }

        [DisplayName("Junctions")]
        [Description("Junctions"), Category(catGeneral)]
        public int Junctions
        {
            get { return setVarI("Junctions", this.component.getDataCount(1001)); }
            set { setVar("Junctions", value); }
        }

        [DisplayName("Conduits")]
        [Description("Conduits"), Category(catGeneral)]
        public int Conduits
        {
            get { return setVarI("Conduits", this.component.getDataCount(1002)); }
            set { setVar("Conduits", value); }
        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return null;
            }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a command title, which is then matched against
            // the titles below.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Import INP file"))
            {
                // An empty file name, as from a cancelled dialog, skips the import but still
                // reports the action as handled.
                string filename = csiActionCommand.OpenFileDialog(this.component, this, "Select a INP file", "INP files|*.INP", "");
                if (!filename.Equals(""))
                {
                    this.importINP(filename);
                }

                return true;
            }
            else if (key.Equals("Run"))
            {
                csiActionCommand cmd = new csiActionCommand(this.component, sender);
                // The run goes through CalculateProcess with mode 0; afterwards the .rpt next to
                // the active file is opened in the internal text editor.
                cmd.CalculateProcess("Run", new executeProcess2DelegateI(this.run), 0);
                csiActionCommand.ShowInternalTextEditor(this.component, this, System.IO.Path.ChangeExtension(this.component.getActiveFileName(0), "rpt"));
                return true;
            }
            else if (key.Contains("Export"))
            {
                string filename = component.getActiveFileName(0);
                // The export always targets the active file's name with an .INP extension, with no
                // file dialog.
                filename = System.IO.Path.ChangeExtension(filename, ".INP");
                if (!this.exportINP(filename)) csiActionCommand.ShowMessage(this.component, this, "Impossibile salvare: " + filename);
                else csiActionCommand.ShowMessage(this.component, this, filename +" salvato con successo"); 
                return true;
            }

            // Keys that match none of the three commands are handed to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
