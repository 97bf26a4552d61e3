using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using selbeZa.core;
using selbeZa;

namespace selbeZa
{
    public class csiHecRasJunction : csiObject
    {
        public const string catGeneral = "A) General";
        public csiTerritorio map = null;

        public csiHecRasJunction(csiComponent component)
            : base(component)
        {
        }
        public csiHecRasJunction(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(new int[] { selbeZa.core.csiType.csiSewerJunction_river }, "Name", "");
        }

        public override void init()
        {
            base.init();
            map = (csiTerritorio)component.getObject(selbeZa.core.csiType.csiTerritorio, 1);
        }

        public override string objectName()
        {
            return "HECRASJunction";
        }
        public override int csiType()
        {
            return selbeZa.core.csiType.csiSewerJunction_river;
        }
        public override int csiParent()
        {
            return selbeZa.core.csiType.csiTerritorio;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override string language()
        {
            return "US-en";
        }

        public override int getIcon(int mode)
        {
            return 1239;
        }
        public override string getName()
        {
            return Name;
        }
        public override string getPropKeyName()
        {
            return "Name";
        }

        public static csiHecRasJunction add(csiComponent component, string Name, string Description)
        {
            csiHecRasJunction j = new csiHecRasJunction(component);
            j.createDataRow();
            j.setDefault();
            j.Name = Name;
            j.Description = Description;
            component.addNewObject(j);
            return j;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D sd = new csiShape2D(this);
            sd.setLink(csiType(), ID);
            sd.setTooltip(getTooltip(mode));
            if (csiType() == 1101)
                sd.addCircle(X * 100, Y * 100, 10, PenStyle.solid, getTooltip(mode), csiColor.fucsia);
            else if (csiType() == selbeZa.core.csiType.csiSewerStorage)
            {
                double len = 15;
                double h = 10;
                sd.addLine(X * 100 - len / 2, Y * 100, X * 100 + len / 2, Y * 100, PenStyle.solid, getTooltip(mode), "");
                sd.addLine(X * 100 - len / 2, Y * 100 + h / 2, X * 100 + len / 2, Y * 100 + h / 2, PenStyle.solid, getTooltip(mode), "");
                sd.addLine(X * 100 - len / 2, Y * 100, X * 100 - len / 2, Y * 100 + h, PenStyle.solid, getTooltip(mode), "");
                sd.addLine(X * 100 + len / 2, Y * 100, X * 100 + len / 2, Y * 100 + h, PenStyle.solid, getTooltip(mode), "");

            }
            return sd;
        }


        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;
            if (!object.Equals(component.handleCommand(cmd), null))
                return false;

            return true;
        }
        public override csiRifInfo getRif()
        {
            return map.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Name", Name) > 0)
                return csiCheck.getFalse("Name already present");
            else if (Name.Equals(""))
                return csiCheck.getFalse("Name missing");
            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
                cmds = new Dictionary<String, csiActionCommand>();
            csiActionCommand newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 6;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Properties";
            newcmd.icon = 14;
            newcmd.bCADView = true;
            newcmd.bDataListView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 17;
            newcmd.cmd_cad = 6;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Update";
            newcmd.icon = 1087;
            newcmd.bCADView = true;
            newcmd.bDataEditView = true;
            newcmd.drawmode = 1;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = 17;
            newcmd.cmd_cad = 15;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Localize";
            newcmd.icon = 10;
            newcmd.bDataEditView = true;
            newcmd.bDataListView = true;
            cmds.Add(newcmd.title, newcmd);
            return cmds;
        }

        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            csiObject o = component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            if (mode.drawmode != 2)
            {
                rif = getRif(o);
                if (rif != null)
                {
                    this.X = (X - rif.x) / 100;
                    this.Y = (Y - rif.y) / 100;
                }
            }
            return true;
        }

        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get
            {
                return getVarS("Name");
            }
            set
            {
                if (checkPrimaryKey("Name", value))
                    setVar("Name", value);
                else
                    showPrimaryKey("Name");
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        public double X
        {
            get
            {
                return getVarD("X");
            }
            set
            {
                setVar("X", value);
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }
            set
            {
                setVar("Y", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Description")]
        [Category(catGeneral)]
        public string Description
        {
            get
            {
                return getVarS("Description");
            }
            set
            {
                setVar("Description", value);
            }
        }

        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag
        {
            get
            {
                return getVarS("Tag");
            }
            set
            {
                setVar("Tag", value);
            }
        }
        public override void draw(csiDrawMode mode)
        {
            csiObject o = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string currentlayer = mode.cadView.changeLayer(objectName());
            component.drawReferences(mode, getLink());
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(o);
                csiShape2D sh = getShape2D(mode, rif);
                if (!object.Equals(sh, null))
                    sh.draw(mode.cadView);
            }
            mode.cadView.changeLayer(currentlayer);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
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
                return null;
            }
        }
    }


#if DUPLICATE_IN_SELBEZA
    public class csiHECRASOptions : csiObject
    {
        private const string catGeneral = "A) General";
        private const string catRainfallRunoff = "A.1) Rainfall/Runoff";
        private const string catRoutingModel = "A.2) Routing model";
        private const string catInfiltrationModel = "A.3) Infiltration model";
        private const string catMiscellaneous = "A.4) Miscellaneous";
        private const string catDates = "B) Dates";
        private const string catTimes = "C) Time Steps";
        private const string catDynamic = "K) Dynamic Wave";
        private const string catFile = "L) Interface files";
        private const string catReporting = "R) Reporting";

        public csiHECRASOptions(csiComponent component)
            : base(component)
        {
        }
        public csiHECRASOptions(csiComponent component, int index)
            : base(component, index)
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
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            return cmds;
        }
        public override string objectName()
        {
            return "HECRASOptions";
        }
        public override int csiType()
        {
            return (int)selbeZa.core.csiType.csiHECRASOptions;
        }
        public override int getIcon(int mode)
        {
            return 35;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            return false;
        }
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
                return null;
            }
        }
    }
#endif

#if DUPLICATE_IN_SELBEZA
    public class csiHECRASProject : csiObject
    {
        private string filenameRpt;

        private const string catGeneral = "A) General";
        public csiHECRASProject(csiComponent component)
            : base(component)
        {
        }
        public csiHECRASProject(csiComponent component, int index)
            : base(component, index)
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
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand newcmd = new csiActionCommand(component, this);
            newcmd.cmd = cmds.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.ot_type = csiType();
            newcmd.objID = 1;
            newcmd.icon = 1193;
            newcmd.title = "Import PRJ file";
            newcmd.bDataEditView = true;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = cmds.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.title = "Export PRJ file";
            newcmd.icon = 2;
            newcmd.bDataEditView = true;
            newcmd.bDataTreeView = false;
            cmds.Add(newcmd.title, newcmd);
            newcmd = new csiActionCommand(component, this);
            newcmd.cmd = cmds.Count + 1;
            newcmd.bSend2obj = true;
            newcmd.ot_type = csiType();
            newcmd.objID = ID;
            newcmd.icon = 1055;
            newcmd.title = "Run";
            newcmd.bDataEditView = true;
            newcmd.bCADView = true;
            cmds.Add(newcmd.title, newcmd);
            return cmds;
        }
        public override string objectName()
        {
            return "HECRASProject";
        }
        public override int csiType()
        {
            return (int)selbeZa.core.csiType.csiHECRASProject;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle()
        {
            return true;
        }

        public void fill(selbeZa.HECRAS hecras)
        {
            component.clearData((int)selbeZa.core.csiType.csiHECRASReach);
            component.clearData((int)selbeZa.core.csiType.csiHECRASNode);
            component.clearData((int)selbeZa.core.csiType.csiHECRASReservoir);
            component.clearData((int)selbeZa.core.csiType.csiSewerJunction_river);

            Title = hecras.project.title;
            foreach (HECRAS.Geom.River river in hecras.getCurGeom().rivers)
                csiHECRASRiver.add(component, river.Name);
            foreach (HECRAS.Geom.Reach river in hecras.getCurGeom().reachs)
                csiHECRASReach.add(component, river.Name, river.River, river.points);
            foreach (selbeZa.HECRAS.Junction j in hecras.junctions)
                csiHecRasJunction.add(component, j.title, j.description);
        }

        public void importPRJ(string filename)
        {
            StreamReader r = new StreamReader(filename);
            if (r != null)
            {
                HECRAS hecras = new HECRAS();
                hecras.importProjectFile(r);
                r.Close();
                if (!hecras.getCurGeom().file.Equals(""))
                {
                    r = new StreamReader(System.IO.Path.ChangeExtension(filename, hecras.getCurGeom().file));
                    if (r != null)
                    {
                        hecras.getCurGeom().import(r);
                        r.Close();
                    }
                }
                fill(hecras);
            }
        }

        public bool exportPRJ(string filename)
        {
            HECRAS hecras = makeModelHECRAS();
            string[] s = null;
            try
            {
                s = hecras.getAsPrjFile();
            }
            catch (System.Exception)
            {
                return false;
            }
            if (s != null)
                System.IO.File.WriteAllLines(filename, s);
            return true;
        }

        public HECRAS makeModelHECRAS()
        {
            HECRAS hecras = new HECRAS();
            return hecras;
        }

        public void retrieveResultsHECRAS(HECRAS hecras)
        {
        }

        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();
            return component.messages;
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Title")]
        [Category(catGeneral)]
        public string Title
        {
            get
            {
                return getVarS("Title");
            }
            set
            {
                setVar("Title", value);
            }
        }

        [DisplayName("Junctions")]
        [Description("Junctions")]
        [Category(catGeneral)]
        public int Junctions
        {
            get
            {
                return setVarI("Junctions", component.getDataCount((int)selbeZa.core.csiType.csiSewerJunction));
            }
            set
            {
                setVar("Junctions", value);
            }
        }

        [DisplayName("Reservoirs")]
        [Description("Reservoirs")]
        [Category(catGeneral)]
        public int Reservoirs
        {
            get
            {
                return setVarI("Reservoirs", component.getDataCount((int)selbeZa.core.csiType.csiSewerStorage));
            }
            set
            {
                setVar("Reservoirs", value);
            }
        }


        [DisplayName("Pipes")]
        [Description("Conduits")]
        [Category(catGeneral)]
        public int Pipes
        {
            get
            {
                return setVarI("Pipes", component.getDataCount((int)selbeZa.core.csiType.csiSewerPipe));
            }
            set
            {
                setVar("Pipes", value);
            }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Import PRJ file"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Select a PRJ file", "PRJ files|*.PRJ", "");
                if (!filename.Equals(""))
                {
                    importPRJ(filename);
                }
                return true;
            }
            else if (cmd.Equals("Run"))
            {
                csiActionCommand newcmd = new csiActionCommand(component, sender);
                newcmd.CalculateProcess("Run", new executeProcess2DelegateI(run), 0);
                csiActionCommand.ShowInternalTextEditor(component, this, System.IO.Path.ChangeExtension(component.getActiveFileName(), "rpt"));
                return true;
            }
            else if (cmd.Contains("Export"))
            {
                string filename = component.getActiveFileName();
                filename = System.IO.Path.ChangeExtension(filename, ".PRJ");
                if (!exportPRJ(filename))
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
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
                return null;
            }
        }
    }
#endif
}
