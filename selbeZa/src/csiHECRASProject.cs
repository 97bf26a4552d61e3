/*
 * Holds two single-instance HEC-RAS objects. csiHECRASOptions (type 1202) offers no commands and
 * handles no actions. csiHECRASProject (type 1203) offers Import PRJ file, Export PRJ file and
 * Run. Import parses the project file and its geometry file into a HECRAS model, then fill clears
 * the river-related object types and rebuilds rivers, reaches and junctions from it. Export writes
 * the lines from getAsPrjFile next to the active file, and Run goes through CalculateProcess
 * before opening the report file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class csiHECRASOptions : csiObject
    {
        #region Category Name Strings
        const string catGeneral = "A) General";
        const string catRainfallRunoff = "A.1) Rainfall/Runoff";
        const string catRoutingModel = "A.2) Routing model";
        const string catInfiltrationModel = "A.3) Infiltration model";
        const string catMiscellaneous = "A.4) Miscellaneous";
        const string catDates = "B) Dates";
        const string catTimes = "C) Time Steps";
        const string catDynamic = "K) Dynamic Wave";
        const string catFile = "L) Interface files";
        const string catReporting = "R) Reporting";

        #endregion

        /* constructors */
        public csiHECRASOptions(csiComponent component) : base(component) { }

        /// <summary>
        /// The index constructor always runs init; the three-argument form lets the caller skip it.
        /// </summary>
        public csiHECRASOptions(csiComponent component, int index)
            : base(component, index)
        { init(); }

        public csiHECRASOptions(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        /* methods */

        public override void setDefault()
        {
            base.setDefault();

        }

        public override void init()
        {
            base.init();
        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            { return null; }
        }

        //=====================================================================
        //  Methods
        //=====================================================================
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // With no commands, getCommandKey has nothing to match, so ExecuteAction returns false
            // for every action and never calls the base class.
            return new Dictionary<string, csiActionCommand>();
        }

        public override string objectName()
        {
            return "HECRASOptions";
        }

        public override int csiType()
        {
            return 1202;
        }
        public override int getIcon(int mode)
        {
            return 35;
        }
        public override bool isSingle()
        {
            return true;
        }

        //=====================================================================
        public override bool ExecuteAction(
            Object sender,
            int action,
            int param1,
            int param2,
            string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            return false;
        }
    }

    public class csiHECRASProject : csiObject
    {
        #region Category Name Strings
        const string catGeneral = "A) General";
        private string filenameRpt;
        #endregion

        /* constructors */
        public csiHECRASProject(csiComponent component) : base(component) { }

        public csiHECRASProject(csiComponent component, int index)
            : base(component, index)
        { init(); }

        public csiHECRASProject(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        /* methods */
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
            Dictionary<string, csiActionCommand> cAction = new Dictionary<string, csiActionCommand>();
            #region Commands...
            csiActionCommand cmd = new csiActionCommand(component, this);
            // The counts run from an empty dictionary, so the commands are numbered 1, 2 and 3 in
            // the order they are added.
            cmd.cmd = cAction.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = 1;
            cmd.icon = 1193;
            cmd.title = "Import PRJ file";
            cmd.bDataEditView = true;
            cAction.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cAction.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Export PRJ file";
            cmd.icon = 2;
            cmd.bDataEditView = true;
            cmd.bDataTreeView = false;
            cAction.Add(cmd.title, cmd);


            cmd = new csiActionCommand(component, this);
            cmd.cmd = cAction.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Run";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cAction.Add(cmd.title, cmd);
            #endregion
            return cAction;
        }
        public override string objectName()
        {
            return "HECRASProject";
        }
        public override int csiType()
        {
            return 1203;
        }
        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle()
        {
            return true;
        }

        public void fill(HECRAS hecras)
        {
            // Clearing first makes an import replace earlier river data instead of adding to it.
            component.clearData(1204);
            component.clearData(1205);
            component.clearData(1206);
            component.clearData(selbeZa.core.csiType.csiSewerJunction_river);
            this.Title = hecras.project.title;
            // Rivers are added before reaches, which carry their river's name.
            foreach (HECRAS.Geom.River r in hecras.getCurGeom().rivers)
                csiHECRASRiver.add(component, r.Name);

            foreach (HECRAS.Geom.Reach reach in hecras.getCurGeom().reachs)
                csiHECRASReach.add(component, reach.Name, reach.River, reach.points);

            foreach (HECRAS.Junction j in hecras.junctions)
                csiHecRasJunction.add(component, j.title, j.description);

        }

        /// <summary>
        /// importa un filenname.prj creando il modello hecras
        /// </summary>
        /// <param name="filename"></param>
        public void importPRJ(string filename)
        {
            // Opens the project file read-only while letting others read it; a missing file throws
            // here.
            FileStream fsInput = new FileStream(filename,
                FileMode.Open,
                FileAccess.Read,
                FileShare.Read);

            StreamReader srPRJ = new StreamReader(fsInput);

            if (srPRJ != null)
            {
                HECRAS hecras = new HECRAS();
                // The reader is closed even if parsing throws; the exception still propagates and
                // fill is not reached.
                try { hecras.importProjectFile(srPRJ); }
                finally { srPRJ.Close(); }

                // The geometry file shares the project's path and name with its own extension; for
                // example, project "C:\m\river.prj" and geometry file "g01" give "C:\m\river.g01".
                if (!hecras.getCurGeom().file.Equals(""))
                {
                    fsInput = new FileStream(Path.ChangeExtension(filename, hecras.getCurGeom().file),
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.Read);

                    srPRJ = new StreamReader(fsInput);


                    if (srPRJ != null)
                    {
                        try { hecras.getCurGeom().import(srPRJ); }
                        finally { srPRJ.Close(); }
                    }
                }

                // fill runs whether or not a geometry file was read.
                fill(hecras);
            }
        }

        /// <summary>
        /// esporta il modello in formato hecras
        /// </summary>
        /// <param name="filename"></param>
        public bool exportPRJ(string filename)
        {
            // Writes the lines of the HECRAS model built by makeModelHECRAS.
            HECRAS hecras_o = makeModelHECRAS();

            string[] log=null;
            try
            { log = hecras_o.getAsPrjFile();  }
            catch (Exception) { return false; }

            if(log!=null)
                File.WriteAllLines(filename, log);

            return true;
        }

        public HECRAS makeModelHECRAS()
        {
            // Returns a newly constructed HECRAS with nothing filled in.
            HECRAS hecras = new HECRAS();
            
            return hecras;
        }

        public void retrieveResultsHECRAS(HECRAS hecras)
        {
        }

        public List<csiObjectMsgLink> run(int mode)
        {
            // Resets progress to 0, sets the label and clears the messages, then returns the
            // component's message list to the caller.
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();

            return component.messages;
        }

        #region variables...
        //==== Title/Project
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Category(catGeneral), Description("Title")]
        public string Title { get { return getVarS("Title"); } set { setVar("Title", value); } }
        //====== Options ================================================================
        [DisplayName("Junctions"), Description("Junctions"),
        Category(catGeneral)]
        public int Junctions
        {
            // The getter passes the live count of type 1101 objects to setVarI instead of reading
            // getVarI, so what it shows follows that count rather than the last value set.
            get { return setVarI("Junctions", component.getDataCount(1101)); }
            set { setVar("Junctions", value); }
        }

        [DisplayName("Reservoirs"), Description("Reservoirs"),
        Category(catGeneral)]
        public int Reservoirs
        {
            // Same pattern, counting type 1104 objects.
            get { return setVarI("Reservoirs", component.getDataCount(1104)); }
            set { setVar("Reservoirs", value); }
        }
        [DisplayName("Pipes"), Description("Conduits"),
        Category(catGeneral)]
        public int Pipes
        {
            // Same pattern, counting type 1106 objects.
            get { return setVarI("Pipes", component.getDataCount(1106)); }
            set { setVar("Pipes", value); }
        }

        #endregion


        #region objects...

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            { return null; }
        }
        #endregion


        //=====================================================================
        public override bool ExecuteAction(
            Object sender,
            int action,
            int param1,
            int param2, 
            string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            #region Drawing actions...
            if (cmd.Equals("Import PRJ file")){
                string filename = csiActionCommand.OpenFileDialog(
                   component, this,
                   "Select a PRJ file", "PRJ files|*.PRJ", "");
                // An empty name skips the import, and the action still counts as handled.
                if (!filename.Equals(""))
                {
                    importPRJ(filename);
                }
                return true;
            }

            if (cmd.Equals("Run"))
            {
                csiActionCommand aCmd = new csiActionCommand(component, sender);
                // Runs run through CalculateProcess with thread type 0, then opens the report
                // named after the active file with the .rpt extension, for example "net.inp"
                // becomes "net.rpt".
                aCmd.CalculateProcess(
                   "Run",
                   new executeProcess2DelegateI(run),
                   0); // type of thread
                csiActionCommand.ShowInternalTextEditor(
                    component,
                    this,
                    Path.ChangeExtension(component.getActiveFileName(0), "rpt"));
                return true;
            }

            // Matches any title containing "Export", which here is "Export PRJ file".
            if (cmd.Contains("Export"))
            {

                string filename = component.getActiveFileName(0);
                // The output sits beside the active file, for example "C:\m\net.inp" becomes
                // "C:\m\net.PRJ", and any existing file there is overwritten.
                filename = Path.ChangeExtension(filename, ".PRJ");


                if (!exportPRJ(filename))
                    csiActionCommand.ShowMessage(
                        component,
                        this, "Impossibile salvare: " + filename);
                else csiActionCommand.ShowMessage(
                    component,
                        this, filename + " salvato con successo");
                return true;
            }
            #endregion

            // Titles not handled above go to the base class.
            return base.ExecuteAction(sender, action, param1, param2,param3);
        }
    }
}
