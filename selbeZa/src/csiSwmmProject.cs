/*
 * Stores the single SWMM project object and carries its three commands: import an INP file, export
 * the model to one, or run the external swmm5 engine. On import, the file's lines are parsed into
 * a SWMM object, and fill clears the stored drainage elements and rebuilds them from it. Export
 * and run go the other way: makeModelSWMM collects options, rain gages, nodes, links,
 * subcatchments, curves, time series and patterns from the component into a fresh SWMM object. run
 * writes that model beside the active file, starts swmm5, and loads the binary .out back into the
 * same SWMM object. retrieveResultsSWMM then turns it into a semicolon-separated .simul file,
 * which is loaded into the results object; an EPANET counterpart writes the same kind of file. The
 * component's active file name, progress fields and message list are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;

namespace selbeZa
{
    //*********************************************
    // Swmm Project (swmm5)
    //*********************************************
    public class csiSwmmProject : csiObject
    {
        /// <summary>
        /// Property-grid category under which every property in the Properties region is listed.
        /// </summary>
        private const string catGeneral = "A) General";

        /// <summary>
        /// This overload calls no init itself, unlike the index overload below, which calls it
        /// after the base constructor.
        /// </summary>
        public csiSwmmProject(csiComponent component) : base(component)
        {
        }

        public csiSwmmProject(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing bInit as false builds the object for an existing index but skips init.
        /// </summary>
        public csiSwmmProject(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "SwmmProject";
        }

        public override int csiType()
        {
            return csiDataStore.ObjTypes.csiSwmmProject;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        /// <summary>
        /// Returning true marks the project as a single-instance object; elsewhere in this class
        /// shared objects such as options and simulation are fetched at index 1 in the same way.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// A new dictionary is built on every call, keyed by title. Each cmd number is the count
        /// before the add, so Import is 1, Export is 2 and Run is 3. ExecuteAction turns the action
        /// number back into a title through getCommandKey and compares titles, so a title changed
        /// here must also be changed there.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = commands.Count + 1;
            c.bSend2obj = true;
            c.ot_type = csiType();
            // Import uses objID 1, while Export and Run below use this object's own ID.
            c.objID = 1;
            c.icon = 1193; // import.png
            c.title = "Import INP file";
            c.bDataEditView = true;
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = commands.Count + 1;
            c.bSend2obj = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.title = "Export INP file";
            c.icon = 2; // save.png
            c.bDataEditView = true;
            // Export alone is flagged for the tree view, and Run alone for the CAD view; all three
            // appear in the edit view.
            c.bDataTreeView = true;
            commands.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = commands.Count + 1;
            c.bSend2obj = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1055;
            c.title = "Run";
            c.bDataEditView = true;
            c.bCADView = true;
            commands.Add(c.title, c);

            return commands;
        }
        /// <summary>
        /// Commands are told apart by title text, not by number; any key that matches none of the
        /// three branches is passed to the base object.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Import INP file"))
            {
                // An empty name from the dialog skips the import. True is returned either way, so
                // the base never sees this action.
                string filename = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                if (!filename.Equals(""))
                {
                    importINP(filename);
                }
                return true;
            }
            if (key.Equals("Run"))
            {
                // run is executed through CalculateProcess with mode 0. Afterwards the .rpt file
                // that run writes beside the active file is opened in the internal text editor.
                csiActionCommand cmd = new csiActionCommand(component, sender);
                cmd.CalculateProcess("Run", new executeProcess2DelegateI(this.run), 0);
                csiActionCommand.ShowInternalTextEditor(component, this,
                   Path.ChangeExtension(component.getActiveFileName(0), "rpt"));
                return true;
            }
            // Contains is used rather than Equals, so any command title holding the word Export
            // takes this branch. The target is the active file with its extension swapped, for
            // example project.xyz becomes project.INP, overwriting any earlier export.
            if (key.Contains("Export"))
            {
                String filename = component.getActiveFileName(0);
                filename = Path.ChangeExtension(filename, ".INP");
                if (!exportINP(filename))
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    csiActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// The seven element types listed below are emptied before anything is added, so an import
        /// replaces those elements instead of merging with them. Elements are then added in order:
        /// gages, subcatchments, junctions, outfalls, storage units, conduits, pumps.
        /// </summary>
        public void fill(SWMM swmm)
        {
            // Clear existing data
            component.clearData(csiDataStore.ObjTypes.csiSwmmRainGage);
            component.clearData(csiDataStore.ObjTypes.csiSwmmSubcatchment);
            component.clearData(csiDataStore.ObjTypes.csiSwmmJunction);
            component.clearData(csiDataStore.ObjTypes.csiSwmmOutfall);
            component.clearData(csiDataStore.ObjTypes.csiSwmmStorageUnit);
            component.clearData(csiDataStore.ObjTypes.csiSwmmConduit);
            component.clearData(csiDataStore.ObjTypes.csiSwmmPump);

            // The title goes through the Title property, so it is stored in this object's data
            // row.
            Title = swmm.title;

            // The options object is looked up at index 1; when it is absent, the imported flow
            // units and infiltration model are not kept anywhere.
            csiSwmmOptions swmmOptions = (csiSwmmOptions)component.getObject(csiDataStore.ObjTypes.csiSwmmOptions, 1);
            if (swmmOptions != null)
            {
                swmmOptions.FlowUnits = swmm.options.FLOW_UNITS;
                swmmOptions.InfiltrationModel = swmm.options.INFILTRATION;
            }

           
            // Rain gages
            foreach (SWMM.RainGage raingage in swmm.raingages)
                csiSwmmRainGage.add(component, raingage.name);

            // Subcatchments
            foreach (SWMM.Subcatchment subc in swmm.subcatchments)
                csiSwmmSubcatchment.add(component, subc.Name, subc.Rgage, subc.OutID, subc.vertices);

            // Nodes
            foreach (SWMM.Junction node in swmm.junctions)
                csiSwmmJunction.add(component, node.Name, node.x, node.y, "", node.Tag,
                    node.Elev, node.Ymax, node.Y0, node.Ysur, 0);

            // Outfalls and storage units receive name, position, an empty string and tag; depths
            // are passed for junctions only.
            foreach (SWMM.Outfall node in swmm.outfalls)
                csiSwmmOutfall.add(component, node.Name, node.x, node.y, "", node.Tag);

            foreach (SWMM.Storage node in swmm.storages)
                csiSwmmStorageUnit.add(component, node.Name, node.x, node.y, "", node.Tag);

            // Conduits
            foreach (SWMM.Conduit link in swmm.conduits)
                csiSwmmConduit.add(component, link.Name, link.Node1, link.Node2, link.vertices);
            // Pumps
            foreach (SWMM.Pump link in swmm.pumps)
                csiSwmmPump.add(component, link.Name, link.Node1, link.Node2, link.vertices);

            // territory
            csiTerritorio territorio = (csiTerritorio)component.getObject(csiDataStore.ObjTypes.csiTerritorio, 1);
            // The territory object is looked up, and nothing is done with it yet when it exists.
            if (territorio != null)
            {

            }
        }
        /// <summary>
        /// The whole file is read into memory. Read errors are not caught here, so they reach the
        /// caller of ExecuteAction.
        /// </summary>
        public void importINP(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                SWMM swmm = new SWMM();
                swmm.import(lines);
                fill(swmm);
            }
        }
        /// <summary>
        /// Returns false when building the model or producing the INP text throws. When
        /// getAsInpFile returns null, nothing is written and the result is still true. Errors from
        /// WriteAllLines itself are not caught.
        /// </summary>
        public bool exportINP(string filename)
        {
            SWMM swmm = null;
            try
            {
                    // Any exception type is swallowed here and reported only as a false result;
                    // the message is lost.
                    swmm = makeModelSWMM();
            }
            catch {
                return false;
            }
            string[] s= null;
            try {
                s = swmm.getAsInpFile();
            }
            catch(Exception) {
                return false;
            }
            if (s!=null) File.WriteAllLines(filename, s);
            return true;
        }

        /// <summary>
        /// Builds a new SWMM object from the stored elements, without changing them except for the
        /// subcatchment coords refreshed below. The title combines a fixed prefix, the active file
        /// name and the project Title.
        /// </summary>
        public SWMM makeModelSWMM()
        {
            SWMM swmm = new SWMM();
            swmm.title = "EXPORT FROM EVNOVO: " + component.getActiveFileName(0) + " - " + Title;

            // The bounds are used only when there are exactly four corners. Corners 0 and 2 serve
            // as opposite corners of the map: for example, (0,0) and (100,50) give setMap(0, 0,
            // 100, 50). Any other result leaves the map extent at its SWMM default.
            point3D[] bounds = csiGeoControlPoint.getBounds(component);
            if ((bounds != null) && (bounds.Length == 4))
                swmm.setMap(bounds[0].x, bounds[0].y, bounds[2].x, bounds[2].y);

            // Each section writes into its own collections of the same SWMM object. Options come
            // first, and the remaining sections follow in the order the INP text is later produced
            // from.
            makeOptionsSWMM(swmm);
            makeModelRainGageSWMM(swmm);
            makeModelNodesSWMM(swmm);
            makeModelLinksSWMM(swmm);
            makeModelSubcatchmentSWMM(swmm);
            makeCurvesSWMM(swmm);
            makeTimeSeriesSWMM(swmm);
            makePatternsSWMM(swmm);
            return swmm;
        }

        /// <summary>
        /// Every stored gage is exported by name only; its other fields are empty strings or zero.
        /// </summary>
        private void makeModelRainGageSWMM(SWMM swmm)
        {
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmRainGage);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiSwmmRainGage g = obj as csiSwmmRainGage;
                    swmm.addRainGageTimeSeries(g.Name, "", "", 0, "");
                }
            }
        }
        /// <summary>
        /// Without an options object, swmm.options stays at whatever SWMM sets by default.
        /// Otherwise the user settings are copied, and the remaining fields are given the fixed
        /// values below.
        /// </summary>
        private void makeOptionsSWMM(SWMM swmm)
        {
            csiSwmmOptions options = (csiSwmmOptions)component.getObject(csiDataStore.ObjTypes.csiSwmmOptions, 1);
            if (options == null) return;
            swmm.options.FLOW_UNITS = options.FlowUnits;
            swmm.options.INFILTRATION = options.InfiltrationModel;
            swmm.options.FLOW_ROUTING = options.RoutingModel;
            swmm.options.LINK_OFFSETS = options.LinkOffset;
            swmm.options.FORCE_MAIN_EQUATION = "H-W";   // Hazen Williams
            swmm.options.IGNORE_RAINFALL = false;
            swmm.options.IGNORE_SNOWMELT = false;
            swmm.options.IGNORE_GROUNDWATER = false;
            swmm.options.IGNORE_ROUTING = false;
            swmm.options.IGNORE_QUALITY = false;
            swmm.options.ALLOW_PONDING = options.AllowPonding;   // if some node are breaked
            swmm.options.SKIP_STEADY_STATE = options.SkipSteadyPeriods;
            swmm.options.START_DATE = options.StartAnalysis;
            swmm.options.START_TIME = options.StartAnalysisTime;
            swmm.options.END_DATE = options.EndAnalysis;
            swmm.options.END_TIME = options.EndAnalysisTime;
            // Reporting starts at the simulation start, so results cover the whole run.
            // retrieveResultsSWMM depends on this, because it times period 1 at the simulation
            // start.
            swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
            swmm.options.REPORT_START_TIME = swmm.options.START_TIME;
            swmm.options.SWEEP_START = options.StartSweeping;
            swmm.options.SWEEP_END = options.EndSweeping;
            swmm.options.DRY_DAYS = options.AntecedentDryDay;
            // Fixed numerical settings are written whatever the user chose: no lengthening,
            // variable step 0.75, no inertial damping, the BOTH flow limit, and zero minimum
            // surface area.
            swmm.options.LENGTHENING_STEP = 0;
            swmm.options.VARIABLE_STEP = 0.75;
            swmm.options.INERTIAL_DAMPING = "NONE";
            swmm.options.NORMAL_FLOW_LIMITED = "BOTH";
            swmm.options.MIN_SURFAREA = 0;
            swmm.options.MIN_SLOPE = options.MinimumConduitSlope;
            swmm.options.TEMPDIR = "";

        }
        /// <summary>
        /// A curve whose point list is null is skipped entirely. Points are copied in list order as
        /// value1, value2 pairs.
        /// </summary>
        private void makeCurvesSWMM(SWMM swmm)
        {
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiCurveTab);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiCurveTab curva = obj as csiCurveTab;
                    string tipo = curva.Tipo;
                    // The first nine characters, the length of "Pump type", are replaced by PUMP.
                    // For example, "Pump type1" becomes "PUMP1", and types that don't start with
                    // that text pass through unchanged.
                    if (tipo.StartsWith("Pump type"))
                        tipo = "PUMP" + tipo.Substring(9);
                    if (curva.Curva != null)
                    {
                        SWMM.Curve c = new SWMM.Curve(curva.Nome, tipo);
                        for (int i = 1; i <= curva.Curva.Count; i++)
                            c.addPoint(curva.Curva[i - 1].value1, curva.Curva[i - 1].value2);
                        swmm.curves.Add(c);
                    }
                }
            }
        }
        /// <summary>
        /// One SWMM.TimeSerie entry is added for each value, and each entry repeats the series
        /// name. A series with three values therefore adds three entries, all with the same name.
        /// </summary>
        private void makeTimeSeriesSWMM(SWMM swmm)
        {
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiTimeSerie);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiTimeSerie timeSerie = obj as csiTimeSerie;
                    if (timeSerie.Serie != null)
                    {
                        for (int i=1; i<= timeSerie.Serie.Count; i++)
                        {
                            TimeValue v = timeSerie.Serie[i - 1];
                            // ToShortDateString follows the current culture, so the same date can
                            // be written differently on differently configured machines. The empty
                            // string and "0" fill the entry's other two fields.
                            SWMM.TimeSerie serie = new SWMM.TimeSerie(timeSerie.Nome,
                                v.data.ToShortDateString(), "", "0", v.value);
                            swmm.timeseries.Add(serie);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each pattern keeps its type string unchanged. Its multipliers are added in list order,
        /// and patterns with a null list are skipped.
        /// </summary>
        private void makePatternsSWMM(SWMM swmm)
        {
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiTimePattern);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    csiTimePattern pattern = obj as csiTimePattern;
                    string tipo = pattern.Tipo;
                    if (pattern.Pattern != null)
                    {
                        SWMM.Pattern c = new SWMM.Pattern(pattern.Nome, tipo);
                        for (int i = 1; i <= pattern.Pattern.Count; i++)
                            c.Multiplier.Add(pattern.Pattern[i - 1].value);
                        swmm.patterns.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// Each subcatchment is added with its gage, outlet and area, with zero for the four
        /// numeric fields that follow.
        /// </summary>
        private void makeModelSubcatchmentSWMM(SWMM swmm)
        {
            csiObject[] subcs = component.getObjects(csiDataStore.ObjTypes.csiSwmmSubcatchment);
            if (subcs != null)
            {
                foreach (csiObject o in subcs)
                {
                    csiSwmmSubcatchment subc = o as csiSwmmSubcatchment;
                    swmm.addSubcatchment(subc.Name, subc.RainGage, subc.Outlet, subc.Area,
                        0, 0, 0,0, subc.getLinkName());
                    // The coordinates from slot 0 are loaded into the subcatchment's own coords
                    // field, not just read, so exporting refreshes that field on every
                    // subcatchment. Each vertex becomes one polygon point tagged with the
                    // subcatchment name.
                    subc.coords = subc.loadCoords(0);
                    if (subc.coords != null)
                    {
                        foreach (point3D p in subc.coords)
                        {
                            SWMM.linkPoint l = new SWMM.linkPoint(subc.Name, p.x, p.y);
                            swmm.polygons.Add(l);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Conduits pass length and roughness, with zeros for the next three values. Pumps pass an
        /// empty string and true for the fields after their end nodes.
        /// </summary>
        private void makeModelLinksSWMM(SWMM swmm)
        {
            // Conduits
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmConduit);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmConduit conduit = o as csiSwmmConduit;
                    swmm.addConduit(conduit.Name, conduit.Inlet, conduit.Outlet, conduit.Length,
                        conduit.Roughness, 0, 0, 0, o.getLinkName());
                }
            }
            // Pumps
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmPump);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmPump link = o as csiSwmmPump;
                    swmm.addPump(link.Name, link.Inlet, link.Outlet, "", true, 0, 0, o.getLinkName());
                }
            }
            // Orifices
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmOrifice);
            // Weirs
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmWeir);
            // Outlets
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmOutlet);
        }

        /// <summary>
        /// Each node is written to its own section and also to the coordinates list. Outfalls are
        /// written as free outfalls with 0 and false, dividers add a coordinate entry, and storage
        /// units are written as tabular with three zeros.
        /// </summary>
        private void makeModelNodesSWMM(SWMM swmm)
        {
            // Junctions
            csiObject[] objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmJunction);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmJunction node = o as csiSwmmJunction;
                    swmm.addJunction(node.Name, node.InvertEl, node.MaxDepth, node.InitialDepth,
                        node.SurchargeDepth, node.PondedArea, o.getLinkName());
                    swmm.addCoord(node.Name, node.X, node.Y);
                }
            }
            // Outfalls
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmOutfall);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmOutfall outfall = o as csiSwmmOutfall;
                    swmm.addOutfallFree(outfall.Name, 0, false, o.getLinkName());
                    swmm.addCoord(outfall.Name, outfall.X, outfall.Y);
                }
            }
            // Dividers
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmDivider);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmDivider divider = o as csiSwmmDivider;
                    swmm.addCoord(divider.Name, divider.X, divider.Y);
                }
            }
            // Storages
            objs = component.getObjects(csiDataStore.ObjTypes.csiSwmmStorageUnit);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiSwmmStorageUnit storage = o as csiSwmmStorageUnit;
                    swmm.addStorageTabular(storage.Name, 0, 0, 0, o.getLinkName());
                    swmm.addCoord(storage.Name, storage.X, storage.Y);
                }
            }
        }
        /// <summary>
        /// The start instant is DataInizio plus the hours and minutes of OraInizio, so a time of
        /// 08:30 adds 8 hours and 30 minutes. The file starts with #-prefixed header lines. Then
        /// each period gets a #Periodo line followed by date;ID;Quantity=value lines, which the
        /// results object loads at the end.
        /// </summary>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            csiSimulazione simul = (csiSimulazione)component.getObject(
                csiDataStore.ObjTypes.csiSimulazione,
                1);
            DateTime dataInizio = simul.DataInizio;
            dataInizio = dataInizio.AddHours(ExtDateTime.getHours(simul.OraInizio));
            dataInizio = dataInizio.AddMinutes(ExtDateTime.getMinutes(simul.OraInizio));

            DateTime dataAttuale = DateTime.Now;
            string filename = Path.ChangeExtension(component.getActiveFileName(0), "simul");
            TextWriter tw = File.CreateText(filename);
            if (Equals(tw, null)) return;

            // Write simulation
            string ID;
            string data = "";
            tw.WriteLine("#Simulazione: " + epanet.title);
            tw.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());
            // Periods are 1-based and result arrays 0-based, hence the period - 1 index.
            for (int period = 1; period <= epanet.Nperiods; period++)
            {
                tw.WriteLine("#Periodo: " + (period).ToString());
                // The offset is added as seconds: with RepStart 0 and RepStep 3600, period 3 gives
                // 7200 seconds, so it is stamped two hours after the start.
                int hour = epanet.RepStart + (epanet.RepStep * (period - 1));
                dataAttuale = dataInizio.AddSeconds(hour);
                data = dataAttuale.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int n = 1; n <= epanet.NnodeResults; n++)
                {
                    string nodeName = epanet.nodeNamesResults[n - 1];
                    ID = nodeName;
                    // Result names are mapped to model IDs. An ID mapped to an empty string is
                    // skipped, so such nodes and links write no lines.
                    epanet.nodeNames.TryGetValue(nodeName, out ID);
                    if (ID.Equals("")) continue;
                    double demand = epanet.nodesResultData[period - 1, n - 1, 0];
                    double head = epanet.nodesResultData[period - 1, n - 1, 1];
                    double pressure = epanet.nodesResultData[period - 1, n - 1, 2];
                    double quality = epanet.nodesResultData[period - 1, n - 1, 3];
                    // Values are formatted with at most two decimals in invariant culture: 3.14159
                    // becomes 3.14 and 2.0 becomes 2. Junction IDs write demand and head; other
                    // nodes write the same two slots as NetInflow and ActualElevation.
                    if (ID.Contains("Junction"))
                    {
                        tw.WriteLine(data + ";" + ID + ";ActualDemand=" + demand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";TotalHead=" + head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        tw.WriteLine(data + ";" + ID + ";NetInflow=" + demand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";ActualElevation=" + head.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    tw.WriteLine(data + ";" + ID + ";Pressure=" + pressure.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
                for (int n = 1; n <= epanet.NlinkResults; n++)
                {
                    string linkName = epanet.linkNamesResults[n - 1];
                    ID = linkName;
                    epanet.linkNames.TryGetValue(linkName, out ID);
                    if (ID.Equals("")) continue;
                    double flow = epanet.linksResultData[period - 1, n - 1, 0];
                    double velocity = epanet.linksResultData[period - 1, n - 1, 1];
                    double headloss = epanet.linksResultData[period - 1, n - 1, 2];
                    double quality = epanet.linksResultData[period - 1, n - 1, 3];
                    double status = epanet.linksResultData[period - 1, n - 1, 4];
                    double setting = epanet.linksResultData[period - 1, n - 1, 5];
                    double reactionRate = epanet.linksResultData[period - 1, n - 1, 6];
                    double frictionFactor = epanet.linksResultData[period - 1, n - 1, 7];
                    // Pipes also write friction factor and reaction rate, and valves write
                    // velocity. Every link then writes flow, headloss, quality and status.
                    if (ID.Contains("Pipe"))
                    {
                        tw.WriteLine(data + ";" + ID + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";FrictionFactor=" + frictionFactor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";ReactionRate=" + reactionRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (ID.Contains("Valve"))
                    {
                        tw.WriteLine(data + ";" + ID + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    tw.WriteLine(data + ";" + ID + ";Flow=" + flow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";Headloss=" + headloss.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";Status=" + status.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                }
            }

            // The writer is closed before the file is loaded, so the results object reads the
            // complete file. The old results are cleared first, so the new file replaces them.
            tw.Close();
            // Delele previous simulation data
            component.clearData(csiDataStore.ObjTypes.csiEpanetWaterResults);
            // Load simulation data
            csiObject results = component.getObject(csiDataStore.ObjTypes.csiEpanetWaterResults);
            if (results != null)
                results.loadExternalData(filename);
        }
        /// <summary>
        /// Uses the same file format and start instant as the EPANET version. Period n is stamped
        /// reportStep * (n - 1) seconds after the start, with no separate report start offset: a
        /// step of 300 puts period 4 at 900 seconds.
        /// </summary>
        public void retrieveResultsSWMM(SWMM swmm)
        {
            csiSimulazione simul = (csiSimulazione)component.getObject(
                csiDataStore.ObjTypes.csiSimulazione,
                1);
            DateTime dataInizio = simul.DataInizio;
            dataInizio = dataInizio.AddHours(ExtDateTime.getHours(simul.OraInizio));
            dataInizio = dataInizio.AddMinutes(ExtDateTime.getMinutes(simul.OraInizio));

            DateTime dataAttuale = DateTime.Now;
            string filename = Path.ChangeExtension(component.getActiveFileName(0), "simul");
            TextWriter tw = File.CreateText(filename);
            if (Equals(tw, null)) return;
            // The finally block closes the writer even when a lookup or array access throws, so
            // the .simul file isn't left open. The exception still propagates to run, where it is
            // reported.
            try
            {

            // Write simulation
            string ID;
            string data = "";
            tw.WriteLine("#Simulazione: " + swmm.title);
            tw.WriteLine("#Numero nodes: " + swmm.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + swmm.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods.ToString());
            for (int period = 1; period <= swmm.Nperiods; period++)
            {
                tw.WriteLine("#Periodo: " + (period).ToString());
                int second = swmm.reportStep * (period - 1);
                dataAttuale = dataInizio.AddSeconds(second);
                data = dataAttuale.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int n = 1; n <= swmm.NsubcatchResults; n++)
                {
                    string ID1 = swmm.subcIDs[n - 1];
                    swmm.subcNames.TryGetValue(ID1, out ID);
                    if (ID.Equals("")) continue;
                    double rainfall = swmm.subcResultData[period - 1, n - 1, 0];
                    double snow = swmm.subcResultData[period - 1, n - 1, 1];
                    double evap = swmm.subcResultData[period - 1, n - 1, 2];
                    double infil = swmm.subcResultData[period - 1, n - 1, 3];
                    double runoff = swmm.subcResultData[period - 1, n - 1, 4];
                    double runon = swmm.subcResultData[period - 1, n - 1, 5];
                    double gwS = swmm.subcResultData[period - 1, n - 1, 6];
                    double gwFlow = swmm.subcResultData[period - 1, n - 1, 7];
                    // Only subcatchments whose ID starts with Area are written, and then only
                    // rainfall, evaporation, infiltration and runoff; the other four values read
                    // are not written.
                    if (ID.StartsWith("Area"))
                    {
                        tw.WriteLine(data + ";" + ID + ";rainfall=" + rainfall.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";evap=" + evap.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";infil=" + infil.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(data + ";" + ID + ";runoff=" + runoff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                    }
                }
                for (int n = 1; n <= swmm.NnodeResults; n++)
                {
                    string ID1 = swmm.nodeIDs[n - 1];
                    swmm.nodeNames.TryGetValue(ID1, out ID);
                    if (ID.Equals("")) continue;
                    double inflow = swmm.nodesResultData[period - 1, n - 1, 0];
                    // The raw depth is divided by 100, so a stored 250 is written as h=2.5. Only
                    // nodes whose ID starts with Pozzetto produce a line.
                    double h = (swmm.nodesResultData[period - 1, n - 1, 1])/100;
                    double floodFlow = swmm.nodesResultData[period - 1, n - 1, 2];
                    double pondingVol = swmm.nodesResultData[period - 1, n - 1, 3];
                    double oulet = swmm.nodesResultData[period - 1, n - 1, 4];
                    double poolArea = swmm.nodesResultData[period - 1, n - 1, 5];
                    if (ID.StartsWith("Pozzetto"))
                    {
                        tw.WriteLine(data + ";" + ID + ";h=" + h.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                for (int n = 1; n <= swmm.NlinkResults; n++)
                {
                    string ID1 = swmm.linksIDs[n - 1];
                    swmm.linkNames.TryGetValue(ID1, out ID);
                    if (ID.Equals("")) continue;
                    // Flow, depth and velocity pass through the SWMM object's own conversion
                    // helpers. Flow keeps up to five decimals, so 0.0123456 prints as 0.01235,
                    // while the other two keep two.
                    double Q0 = swmm.getConvSimulMC_SEC(swmm.linksResultData[period - 1, n - 1, 0]);
                    double H = swmm.getConvSimulCM(swmm.linksResultData[period - 1, n - 1, 1]);
                    double modelTrying = swmm.getConvSimulM_SEC(swmm.linksResultData[period - 1, n - 1, 2]);
                    tw.WriteLine(data + ";" + ID + ";Qo=" + Q0.ToString("0.#####", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";h=" + H.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(data + ";" + ID + ";V=" + modelTrying.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            }
            finally
            {
                tw.Close();
            }
            // Delele previous simulation data
            component.clearData(csiDataStore.ObjTypes.csiEpanetWaterResults);
            // Load simulation data
            component.getObject(csiDataStore.ObjTypes.csiEpanetWaterResults).loadExternalData(filename);
        }
        /// <summary>
        /// Progress moves through 0, 10, 30, 80, 85 and 100. The INP, report and output files all
        /// share the active file's name with different extensions. The returned list is the
        /// component's message list, which holds the swmm5 console output and any errors.
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();

            string filename = component.getActiveFileName(0);
            string epanet_exe = component.edsPath + "\\SWMM\\swmm5.exe";
            string filename_inp = Path.ChangeExtension(filename, "inp");
            string filename_rpt = Path.ChangeExtension(filename, "rpt");
            string filename_out = Path.ChangeExtension(filename, "out");
           

            component.addCommentMessage("Delete previous data");
            // The old .rpt and .out files are removed first, so the existence check after the run
            // reflects this run and not an earlier one. File.Delete does nothing when the file is
            // absent.
            File.Delete(filename_rpt);
            File.Delete(filename_out);

            component.addCommentMessage("Make file .INP");
            component.executeProcess = 10;
            component.executeProcessLabel = "Making file .INP...";
            // Unlike exportINP, failures while building or writing the model are not caught here.
            SWMM swmm = makeModelSWMM();
            File.WriteAllLines(filename_inp, swmm.getAsInpFile());

            component.addCommentMessage("Execute external process swmm5");
            Process p = new Process();
            p.StartInfo.FileName = epanet_exe;
            // Each path is quoted so that paths containing spaces reach swmm5 as single arguments:
            // the input, report and binary output files, in that order.
            p.StartInfo.Arguments = "\"" + filename_inp + "\" \"" + filename_rpt + "\" \"" + filename_out + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            component.executeProcessLabel = "Executing external process...";
            p.Start();
            // Standard output is read to the end before WaitForExit; waiting first can block if
            // the child fills the pipe buffer.
            string output = p.StandardOutput.ReadToEnd();
            component.addCommentMessage(output);
            p.WaitForExit();
            p.Dispose();
            component.executeProcess = 80;
            component.executeProcessLabel = "Process executed...";

            // A missing .out means there are no results to load. The messages then point to the
            // report file, if one was written.
            if (!File.Exists(filename_out))
            {
                component.addCommentMessage("File .out not found");
                if (File.Exists(filename_rpt))
                    {
                    component.addCommentMessage("Open the file .rpt");
                }
            }
            else
            {
                try
                {
                    // A nonzero code from loadOutput is reported as a SWMM error and returns at
                    // once with the messages, without writing results.
                    int res = swmm.loadOutput(File.Open(filename_out, FileMode.Open));
                    if (res != 0) {
                        component.addError("SWMM Error: " + res.ToString());
                        return component.messages;
                    }
                    component.addCommentMessage("Execute SWMM successfull");
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Retrieve results...";
                    component.addCommentMessage("Retrieve results from swmm");

                    // Any exception from loading or writing results is turned into an error
                    // message instead of escaping run, and progress still reaches 100.
                    retrieveResultsSWMM(swmm);
                }
                catch (Exception e) {
                    component.addError("Error: " + e.Message);
                }
            }

            component.executeProcess = 100;
            component.executeProcessLabel = "Ready";
            return component.messages;
        }
        #region "Properties"

        /// <summary>
        /// Edited with a multiline text editor in the property grid and stored under the Title key.
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Title")]
        [Category(catGeneral)]
        public string Title
        {
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }
        // number of rain gages
        [DisplayName("RainGages")]
        [Description("RainGages")]
        [Category(catGeneral)]
        public int RainGages
        {
            // Each read takes the component's current count of rain gages and passes it through
            // setVarI, so the value shown comes from the model, not from the last set.
            get { return setVarI("RainGages", component.getDataCount(csiDataStore.ObjTypes.csiSwmmRainGage)); }
            set { setVar("RainGages", value); }
        }

        // number of subcatchments
        [DisplayName("Subcatchments")]
        [Description("Subcatchments")]
        [Category(catGeneral)]
        public int Subcatchments
        {
            // Read the same way as RainGages, counting subcatchments.
            get { return setVarI("Subcatchments", component.getDataCount(csiDataStore.ObjTypes.csiSwmmSubcatchment)); }
            set { setVar("Subcatchments", value); }
        }

        // number of junctions
        [DisplayName("Junctions")]
        [Description("Junctions")]
        [Category(catGeneral)]
        public int Junctions
        {
            // Read the same way as RainGages, counting junctions.
            get { return setVarI("Junctions", component.getDataCount(csiDataStore.ObjTypes.csiSwmmJunction)); }
            set { setVar("Junctions", value); }
        }
        
        // number of conduits
        [DisplayName("Conduits")]
        [Description("Conduits")]
        [Category(catGeneral)]
        public int Conduits
        {
            // Read the same way as RainGages, counting conduits.
            get { return setVarI("Conduits", component.getDataCount(csiDataStore.ObjTypes.csiSwmmConduit)); }
            set { setVar("Conduits", value); }
        }
        #endregion
    }
}
