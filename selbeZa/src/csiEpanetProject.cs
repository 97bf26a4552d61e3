/*
 * Keeps a water network, stored as objects in the component's data store, in step with an EPANET
 * model. It imports and exports INP files, runs the external EPANET solver and turns its output
 * into time-stamped result records. Import goes through fill, which clears every EPANET object
 * type and rebuilds them from a parsed file. Export and run both go through makeModelEPANET, which
 * reads the stored objects back into a model. A run writes the INP file, starts epanet2d.exe,
 * loads the binary output and then calls retrieveResultsEPANET, which writes a semicolon-separated
 * ".simul" file and reloads the water-results object from it. The options object and the
 * simulation object at index 1 are shared by these steps.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class csiEpanetProject : csiObject
    {
        /// <summary>
        /// Category labels that group the properties in the property grid: general settings, then
        /// the read-only summary counts.
        /// </summary>
        const string catGeneral = "A) General";
        const string catRiepilogo = "R) Riepilogo";

        /// <summary>
        /// A string converter that reports standard values as supported and exclusive, while
        /// GetStandardValues returns null instead of a list.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }


        /// <summary>
        /// Runs only the base constructor and does not call init, unlike the overload that takes an
        /// index.
        /// </summary>
        public csiEpanetProject(csiComponent component)
            : base(component)
        {
        }

        public csiEpanetProject(csiComponent component, int index)
            : base(component, index)
        {
            // Initialisation runs after the base constructor, so init sees the component and index
            // already set.
            init();
        }

        public csiEpanetProject(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            // Lets the caller skip init, for example when the object's variables will be filled
            // from elsewhere straight after construction.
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
            // Returns the fixed type name "EpanetProject" used for this object.
            return "EpanetProject";
        }

        public override int csiType()
        {
            // Binds the object to the comp.csiEpanet type code, which getCommands also uses as the
            // target type of its own commands.
            return comp.csiEpanet;
        }

        public override int getIcon(int mode)
        {
            return ico.epanet;
        }

        public override bool isSingle()
        {
            // Returns true; the object is used as the project root, one per component.
            return true;
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Title"),
        Category(catGeneral),
        ]
        public string Title
        {
            // The title lives in the generic variable "Title"; fill sets it from the imported file
            // and makeModelEPANET copies it back into the model.
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }

        [DisplayName("Lunghezze automatiche"),
        Description("Lunghezze di calcolo automaticamente impostate dalla planimetria"),
        TypeConverter(typeof(edsBooleanConverter)),
        Category(catGeneral),
        ]
        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            set { 
                // The value is stored in the object's variables first, so it is saved with the
                // project.
                setVar("LungCalcAutom", value);
                // The same flag is also pushed into the type-level field
                // csiEMTrasporto.bLengthAutom. Only assigning through this setter keeps that field
                // in step with the stored variable.
                csiEMTrasporto.bLengthAutom = value;
            }
        }

        [DisplayName("Junctions"),
        Description("Junctions"),
        Category(catRiepilogo),
        ]
        public int Junctions
        {
            // Each summary getter counts objects of one type through getDataCount every time it is
            // read, stores the count through setVarI and returns what setVarI gives back. The
            // property has no setter, so the stored value is only a cache of the last count.
            get { return setVarI("Junctions", component.getDataCount(comp.csiEpanetJunction)); }
        }

        [DisplayName("Reservoirs"),
        Description("Reservoirs"),
        Category(catRiepilogo),
        ]
        public int Reservoirs
        {
            get { return setVarI("Reservoirs", component.getDataCount(comp.csiEpanetReservoir)); }
        }

        [DisplayName("Tanks"),
        Description("Tanks"),
        Category(catRiepilogo),
        ]
        public int Tanks
        {
            get { return setVarI("Tanks", component.getDataCount(comp.csiEpanetTank)); }
        }

        [DisplayName("Pipes"),
        Description("Pipes"),
        Category(catRiepilogo),
        ]
        public int Pipes
        {
            get { return setVarI("Pipes", component.getDataCount(comp.csiEpanetPipe)); }
        }

        [DisplayName("Pumps"),
        Description("Pumps"),
        Category(catRiepilogo),
        ]
        public int Pumps
        {
            get { return setVarI("Pumps", component.getDataCount(comp.csiEpanetPump)); }
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, and ExecuteAction finds the chosen command by that
            // title. Two commands with the same title would make Add throw.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand action;

            action = new csiActionCommand(component, this);
            // Numbers come from the running count, so the first three commands get 1, 2 and 3 in
            // the order they are added.
            action.cmd = commands.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            // The import command targets object ID 1, while export and run target this object's
            // own ID.
            action.objID = 1;
            action.icon = ico.open;
            action.title = "Import INP file";
            action.bDataEditView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = commands.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Export INP file";
            action.icon = ico.save;
            action.bDataEditView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = commands.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.icon = ico.run;
            action.title = "Run";
            action.bDataEditView = true;
            // Run is also offered in the CAD view, not only in the data-edit view.
            action.bCADView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            // This entry does not set bSend2obj; it points at the water-results object type, with
            // command 1.
            action.cmd = 1;
            action.ot_type = csiDataStore.ObjTypes.csiEpanetWaterResults;
            action.title = "Registrazioni";
            action.icon = ico.csvimp;
            action.bDataEditView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            // The player command uses the shared tools command code, not a number from the running
            // count.
            action.cmd = edsConst.osyn_tools;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Player";
            action.icon = ico.player;
            action.bDataEditView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = 258;
            action.title = "Stili";
            action.icon = ico.epanet;
            action.bDataEditView = true;
            // The styles command is last, so adding it does not change the numbers of the commands
            // before it.
            commands.Add(action.title, action);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Turns the action number back into a command title. The branches below compare
            // titles, so renaming a title here without renaming it in getCommands stops that
            // branch from matching.
            string cmd = component.getCommandKey(getCommands(), action);

            if (cmd.Equals("Import INP file"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
                // An empty file name from the dialog skips the import, and the action still counts
                // as handled.
                if (!filename.Equals(""))
                {
                    importINP(filename);
                }
                return true;
            }
            else if (cmd.Equals("Run"))
            {
                csiActionCommand act = new csiActionCommand(component, sender);
                // Runs the solver through CalculateProcess, passing the run method as the work to
                // do with mode 0.
                act.CalculateProcess("Run", run, 0);
                return true;
            }
            else if (cmd.Contains("Export"))
            {
                string fileName = component.getActiveFileName(0);
                // The output is written next to the active project file, with the extension
                // changed to ".INP"; for example "net.prj" becomes "net.INP".
                fileName = Path.ChangeExtension(fileName, ".INP");
                if (exportINP(fileName) == false)
                    csiActionCommand.ShowMessage(component, this, "Impossibile salvare: " + fileName);
                else
                    csiActionCommand.ShowMessage(component, this, fileName + " salvato con successo");
                return true;
            }

            // Titles not handled here, such as Registrazioni, Player and Stili, go to the base
            // class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Rebuilds the whole network from a parsed model. All eleven EPANET object types are
        /// cleared first, so an import replaces the network instead of adding to it. The order of
        /// the steps matters: nodes are created before pipes because pipe coordinates look up their
        /// end nodes, and junctions and tanks exist before emitters and mixing models are applied
        /// to them.
        /// </summary>
        public void fill(EPANET epanet)
        {
            component.clearData(comp.csiEpanetJunction);
            component.clearData(comp.csiEpanetReservoir);
            component.clearData(comp.csiEpanetTank);
            component.clearData(comp.csiEpanetPipe);
            component.clearData(comp.csiEpanetPump);
            component.clearData(comp.csiEpanetValve);
            component.clearData(comp.csiEpanetCurve);
            component.clearData(comp.csiEpanetPattern);
            component.clearData(comp.csiEpanetQuality);
            component.clearData(comp.csiEpanetDemand);
            component.clearData(comp.csiEpanetControl);

            Title = epanet.title;

            // Options
            csiEpanetOptions options = (csiEpanetOptions)component.getObject(comp.csiEpanetOptions, 1);
            // Assumes an options object exists at index 1; its fill copies the imported option
            // values into it.
            options.fill(epanet.options);

            foreach (EPANET.Junction j in epanet.junctions)
            {
                // Coordinates and elevation pass through ToSI_L, while the base demand and pattern
                // are stored as read. The last argument is 0.
                csiEpanetJunction junction = csiEpanetJunction.add(component, j.ID, epanet.ToSI_L(j.x), epanet.ToSI_L(j.y), "",
                    j.Tag,
                    epanet.ToSI_L(j.Elevation), j.BaseDemand, j.DemandPattern, 0);
                // Keeps the "had coordinates" flag, so that export writes coordinates only for
                // nodes whose file had them.
                junction.HasCoords = j.hasCoord;
            }

            foreach (EPANET.Reservoir r in epanet.reservoirs)
            {
                csiEpanetReservoir reservoir = csiEpanetReservoir.add(component, r.ID, epanet.ToSI_L(r.x), epanet.ToSI_L(r.y), "",
                    r.Tag,
                    epanet.ToSI_L(r.Head), r.Pattern);
                reservoir.HasCoords = r.hasCoord;
            }

            foreach (EPANET.Tank tk in epanet.tanks)
            {
                csiEpanetTank tank = csiEpanetTank.add(component, tk.ID, epanet.ToSI_L(tk.x), epanet.ToSI_L(tk.y), "",
                tk.Tag);
                // Tank sizes are set after creation, one property at a time; all lengths and the
                // minimum volume pass through ToSI_L.
                tank.HasCoords = tk.hasCoord;
                tank.Elevation = epanet.ToSI_L(tk.Elevation);
                tank.InitialLevel = epanet.ToSI_L(tk.InitLevel);
                tank.MinimumLevel = epanet.ToSI_L(tk.MinLevel);
                tank.MaximumLevel = epanet.ToSI_L(tk.MaxLevel);
                tank.Diameter = epanet.ToSI_L(tk.Diameter);
                tank.MinimumVolume = epanet.ToSI_L(tk.MinVol);
                tank.CurveVolume = tk.VolCurve;
            }

            foreach (EPANET.Pipe p in epanet.pipes)
            {
                // Pipes refer to their end nodes by name, so those nodes must already exist for
                // the coordinate lookup below to find them.
                csiEpanetPipe pipe = csiEpanetPipe.add(component, p.ID, p.Node1, p.Node2);
                pipe.Length = epanet.ToSI_L(p.Length);
                pipe.Diameter = epanet.ToSI_L(p.Diameter);
                pipe.Roughness = p.Roughness;
                pipe.LossCoeff = p.MinorLoss;
                pipe.InitialStatus = p.Status;

                // Carico le coordinate
                csiEpanetNode n1 = csiEpanetNode.find(component, p.Node1);
                csiEpanetNode n2 = csiEpanetNode.find(component, p.Node2);
                // The polyline is built only when both end nodes are found; otherwise the pipe is
                // kept without geometry.
                if (n1 != null && n2 != null)
                {
                    List<point3D> coords = new List<point3D>();
                    // Primo punto
                    coords.Add(new point3D(n1.X, n1.Y, 0.0));

                    // Vertici
                    foreach (EPANET.linkPoint lp in epanet.vertices)
                    {
                        // Scans the full vertex list once for each pipe, matching on the pipe ID.
                        if (lp.Name.Equals(p.ID)) coords.Add(new point3D(lp.x, lp.y, lp.z));
                    }

                    // Ultimo punto
                    coords.Add(new point3D(n2.X, n2.Y, 0.0));
                    // The finished point array is saved as the coordinate set with index 0.
                    pipe.saveCoords(0, coords.ToArray());
                }
            }

            foreach (EPANET.Pump p in epanet.pumps)
            {
                // Pumps get only their ID, end nodes, power, speed and pattern; the returned
                // object is not changed afterwards.
                csiEpanetPump pump = csiEpanetPump.add(component, p.ID, p.Node1, p.Node2, p.Power, p.Speed, p.Pattern);
            }

            foreach (EPANET.Valve v in epanet.valves)
            {
                csiEpanetValve valve = csiEpanetValve.add(component, v.ID, v.Node1, v.Node2);
            }

            csiEpanetPattern.fill(component, epanet.patterns);

            foreach (EPANET.Control c in epanet.controls)
            {
                // Simple controls and rule-based rules share one object type and differ only in
                // the "Simple" or "Rule-Based" type string. makeModelEPANET maps "Simple" back to
                // a control and any other type to a rule.
                csiEpanetControl.add(component, "Simple", c.Description);
            }

            foreach (EPANET.Rule r in epanet.rules)
            {
                csiEpanetControl.add(component, "Rule-Based", r.Description);
            }

            csiEpanetCurve.fill(component, epanet.curves);

            foreach (EPANET.Quality q in epanet.quality)
            {
                // Initial-quality entries and source entries share the quality object type.
                // Quality entries get a zero source quality and an empty source type, so that on
                // export only their initial quality is written.
                csiEpanetQuality.add(component, q.ID, q.InitialQuality, 0.0, "", "");
            }
            foreach (EPANET.Source s in epanet.sources)
            {
                // Source entries get an initial quality of 0. Export writes a source only when its
                // type is not empty, and a quality line only when its initial quality is not zero.
                csiEpanetQuality.add(component, s.ID, 0.0, s.Quality, s.Pattern, s.Type);
            }

            foreach (EPANET.Demand d in epanet.demands)
            {
                csiEpanetDemand.add(component, d.ID, d.BaseDemand, d.DemandPattern, d.Category);
            }

            foreach (EPANET.Emitter e in epanet.emitters)
            {
                // Emitters become a coefficient on the junction found by "Name". An emitter whose
                // junction does not exist is ignored.
                csiEpanetJunction junction = (csiEpanetJunction)component.getObject(comp.csiEpanetJunction, "Name", e.ID);
                if (junction != null) junction.EmitterCoeff = e.FlowCoefficient;
            }

            foreach (EPANET.Mixing m in epanet.mixings)
            {
                // The mixing model is stored on the tank with the same name, and tanks that are
                // not found are skipped.
                csiEpanetTank tank = (csiEpanetTank)component.getObject(comp.csiEpanetTank, "Name", m.tank);
                if (tank != null) tank.Mixing = m.model;
            }

            foreach (EPANET.Reaction r in epanet.reactions)
            {
                // Maps each reaction command and parameter pair onto one option field. Pairs not
                // listed here are dropped.
                if (r.command.Equals("Order") && r.parameter.Equals("Bulk")) options.BulkReactionOrder = r.value;
                else if (r.command.Equals("Order") && r.parameter.Equals("Wall"))
                {
                    // The wall reaction order is turned into a label: 0 gives "Zero" and any other
                    // value, for example 1, gives "First".
                    if (r.value == 0) options.WallReactionOrder = "Zero";
                    else options.WallReactionOrder = "First";
                }
                else if (r.command.Equals("Global") && r.parameter.Equals("Bulk")) options.GlobalBulkCoeff = r.value;
                else if (r.command.Equals("Global") && r.parameter.Equals("Wall")) options.GlobalWallCoeff = r.value;
                else if (r.command.Equals("Limiting") && r.parameter.Equals("Potential")) options.LimitingConcentration = r.value;
                else if (r.command.Equals("Roughness") && r.parameter.Equals("Correlation")) options.WallCoeffCorrelation = r.value;
            }

            foreach (EPANET.BackdropEntry b in epanet.backdrop)
            {
                if (b.command.Equals("DIMENSIONS"))
                {
                    // A DIMENSIONS entry is read as four numbers at indexes 0 to 3, so the entry
                    // needs at least four parameters; each number passes through ToSI_L.
                    double x1 = epanet.ToSI_L(ExtConvert.ToDouble(b.parameters[0]));
                    double y1 = epanet.ToSI_L(ExtConvert.ToDouble(b.parameters[1]));
                    double x2 = epanet.ToSI_L(ExtConvert.ToDouble(b.parameters[2]));
                    double y2 = epanet.ToSI_L(ExtConvert.ToDouble(b.parameters[3]));
                    csiTerritorio territorio = component.getTerritorio();
                }
            }
        }

        public void importINP(string filename)
        {
            // Reads the whole INP file into memory; a missing or unreadable file makes
            // ReadAllLines throw to the caller.
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                EPANET epanet = new EPANET();
                // Parses all lines into the model before fill touches the stored data, so the
                // clearing in fill starts only after parsing has finished.
                epanet.import(lines);
                fill(epanet);
            }
        }

        /// <summary>
        /// Returns false when building the model or turning it into INP lines throws. The file is
        /// written only when lines were produced, and a failure while writing still throws to the
        /// caller.
        /// </summary>
        public bool exportINP(string filename)
        {
            EPANET epanet=null;
            try
            {
                epanet = makeModelEPANET();
            }
            catch (Exception)
            {         
                return false;
            }
            
            string[] fileinp = null;
            try
            {
                fileinp = epanet.getAsInpFile();
            }
            catch (Exception)
            {            
            }              

            if (fileinp != null) File.WriteAllLines(filename, fileinp);
            return fileinp != null;
        }

        /// <summary>
        /// Builds a fresh model from the stored objects, section by section, converting lengths
        /// back from SI with FromSI_L. It throws when a needed object such as the options object or
        /// the territory is missing; exportINP and run catch that as a model failure.
        /// </summary>
        public EPANET makeModelEPANET()
        {
            csiObject[] objs = null;

            // Carico dentro a EPANET
            EPANET epanet = new EPANET();

            // Il titolo
            epanet.title = Title;

            // Options
            csiEpanetOptions options = (csiEpanetOptions)component.getObject(comp.csiEpanetOptions, 1);
            // Copies the stored option values into the model's options, the reverse of
            // options.fill used on import.
            options.save(epanet.options);

            // Junctions
            objs = component.getObjects(comp.csiEpanetJunction);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetJunction j = (csiEpanetJunction)o;
                    // Each node also passes the name returned by getLinkName.
                    epanet.addJunction(j.Name, epanet.FromSI_L(j.Elevation), j.BaseDemand, j.DemandPattern, j.getLinkName());
                    // Coordinates are written only for nodes flagged HasCoords, the flag that fill
                    // copies from the imported file.
                    if (j.HasCoords) epanet.addCoord(j.Name, epanet.FromSI_L(j.X), epanet.FromSI_L(j.Y));
                    // An emitter line is added only for a positive coefficient, so zero or
                    // negative coefficients are not exported.
                    if (j.EmitterCoeff > 0) epanet.addEmitter(j.Name, j.EmitterCoeff);
                }
            }

            // Reservoirs
            objs = component.getObjects(comp.csiEpanetReservoir);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetReservoir r = (csiEpanetReservoir)o;
                    epanet.addReservoir(r.Name, epanet.FromSI_L(r.TotaleHead), r.HeadPattern, r.getLinkName());
                    if (r.HasCoords) epanet.addCoord(r.Name, epanet.FromSI_L(r.X), epanet.FromSI_L(r.Y));
                }
            }

            // Tanks
            objs = component.getObjects(comp.csiEpanetTank);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetTank t = (csiEpanetTank)o;
                    epanet.addTank(t.Name, epanet.FromSI_L(t.Elevation), epanet.FromSI_L(t.InitialLevel), epanet.FromSI_L(t.MinimumLevel), epanet.FromSI_L(t.MaximumLevel), epanet.FromSI_L(t.Diameter), epanet.FromSI_L(t.MinimumVolume), t.CurveVolume, t.getLinkName());
                    if (t.HasCoords) epanet.addCoord(t.Name, epanet.FromSI_L(t.X), epanet.FromSI_L(t.Y));
                    // A mixing line is written only when the model differs from the first entry of
                    // _ListofMixingModels, so tanks using that first model produce no line.
                    if (!t.Mixing.Equals(EPANET._ListofMixingModels[0])) epanet.addMixing(t.Name, t.Mixing);
                }
            }

            // Pipes
            objs = component.getObjects(comp.csiEpanetPipe);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetPipe p = (csiEpanetPipe)o;
                    epanet.addPipe(p.Name, p.StartNode, p.EndNode, epanet.FromSI_L(p.Length), epanet.FromSI_L(p.Diameter), p.Roughness, p.LossCoeff, p.InitialStatus, p.getLinkName());
                    // Pipe-level bulk and wall reactions are written only for positive
                    // coefficients.
                    if (p.BulkCoeff > 0) epanet.addReaction("Bulk", p.Name, p.BulkCoeff);
                    if (p.WallCoeff > 0) epanet.addReaction("Wall", p.Name, p.WallCoeff);
                }
            }

            // Pumps
            objs = component.getObjects(comp.csiEpanetPump);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetPump p = (csiEpanetPump)o;
                    epanet.addPump(p.Name, p.StartNode, p.EndNode, p.Curve, p.getLinkName());
                }
            }

            // Valves
            objs = component.getObjects(comp.csiEpanetValve);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetValve v = (csiEpanetValve)o;
                    epanet.addValve(v.Name, v.StartNode, v.EndNode, v.Diameter, v.Tipo, v.Settings, 0, v.getLinkName());
                }
            }

            // Controls
            objs = component.getObjects(comp.csiEpanetControl);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetControl c = (csiEpanetControl)o;
                    // Any control type other than "Simple" is exported as a rule-based rule.
                    if (c.Type.Equals("Simple")) epanet.addControl(c.Description);
                    else epanet.addRule(c.Description);
                }
            }

            // Qualities
            objs = component.getObjects(comp.csiEpanetQuality);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetQuality q = (csiEpanetQuality)o;
                    // A quality line is written only for a non-zero initial quality, and a source
                    // line only when a source type is set.
                    if (q.InitialQuality != 0) epanet.addQuality(q.Element, q.InitialQuality);
                    if (!q.SourceType.Equals("")) epanet.addSource(q.Element, q.SourceType, q.SourceQuality, q.TimePattern);
                }
            }

            // Demands
            objs = component.getObjects(comp.csiEpanetDemand);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetDemand d = (csiEpanetDemand)o;
                    epanet.addDemand(d.Element, d.BaseDemand, d.DemandPattern, d.Category);
                }
            }

            // Patterns
            objs = component.getObjects(comp.csiEpanetPattern);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiEpanetPattern p = (csiEpanetPattern)o;
                    // The multiplier values come from one semicolon-separated row, and empty
                    // pieces are dropped, so ";;" does not count as a value.
                    string[] data = p.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Unica riga
                    if (data.Length <= 6)
                    {
                        double[] args = new double[6];
                        for (int i = 1; i <= data.Length; i++)
                            args[i - 1] = ExtConvert.ToDouble(data[i - 1]);
                        if (data.Length > 0)
                            epanet.addPattern(p.Name, args[0], args[1], args[2], args[3], args[4], args[5]);
                    }
                    else
                    {
                        int rows = (data.Length + 5) / 6;
                        int mod = data.Length % 6;

                        for (int r = 1; r <= rows; r++)
                        {
                            double[] args = new double[6];
                            // When the count is a multiple of six, mod is 0, so the last line is
                            // read in full as well. For example, 12 values give 2 full lines.
                            if (r < rows || mod == 0)
                            {
                                for (int i = 1; i <= 6; i++)
                                    args[i - 1] = ExtConvert.ToDouble(data[(r - 1) * 6 + i - 1]);
                            }
                            else
                            {
                                for (int i = 1; i <= 6; i++)
                                    if (mod > i - 1) args[i - 1] = ExtConvert.ToDouble(data[(r - 1) * 6 + i - 1]);
                            }
                            epanet.addPattern(p.Name, args[0], args[1], args[2], args[3], args[4], args[5]);
                        }
                    }
                }
            }

            // Curves
            objs = component.getObjects(comp.csiCurveTab);
            if (objs != null)
            {
                foreach (csiObject o in objs)
                {
                    csiCurveTab c = (csiCurveTab)o;
                    // Curves come from the generic curve-table objects, whose "Curva" variable
                    // holds the point pairs separated by ';'. Every pair is added as one point of
                    // the curve named by Nome.
                    CurveTabCollection ctc = new CurveTabCollection(c.getVarS("Curva"), ';');
                    for (int i = 1; i <= ctc.Count; i++)
                    {
                        epanet.addCurve(c.Nome, ctc[i - 1].value1, ctc[i - 1].value2);
                    }
                }
            }

            // BackDrop
            csiTerritorio territorio = component.getTerritorio();


            // The backdrop size is taken from the territory bounds; all four values are converted
            // with FromSI_L and written with up to two decimals in invariant culture. For example,
            // 1234.567 becomes "1234.57".
            double[] bounds = territorio.getBounds();

            string[] s = new string[4];
            for (int i = 1; i <= 4; i++)
                s[i - 1] = epanet.FromSI_L(bounds[i - 1]).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);

            epanet.addBackdropEntry("DIMENSIONS", s);

            return epanet;
        }

        /// <summary>
        /// Needs a model whose binary output has already been loaded, as run does through
        /// loadOutput. It first brings the simulation object in line with the options, then writes
        /// one line per result value with a timestamp built from the simulation start date and
        /// start time.
        /// </summary>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            checkSimulationObject();
            csiSimulazione simulazione = (csiSimulazione)component.getObject(comp.csiSimulazione, 1);

            DateTime datastart = simulazione.DataInizio;
            // The start time string is split into hours and minutes and added to the start date.
            // For the "0:00" that checkSimulationObject sets, this leaves the date at midnight.
            datastart = datastart.AddHours(ExtDateTime.getHours(simulazione.OraInizio));
            datastart = datastart.AddMinutes(ExtDateTime.getMinutes(simulazione.OraInizio));
            DateTime data = DateTime.Now;

            // The result file sits next to the active project file with the extension "simul", and
            // each run overwrites it.
            string filename = Path.ChangeExtension(component.getActiveFileName(0), "simul");

          

            TextWriter tw = File.CreateText(filename);

            if (Equals(tw, null)) return;
            // Everything written to the file is inside try, so the writer is closed even if a
            // lookup or an array access throws.
            try
            {

            string idObj;

            string t;

            // The header lines start with '#', apart from the data lines that follow.
            tw.WriteLine("#Simulazione: " + epanet.title);
            tw.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());

            // Read results output
            for (int p = 1; p <= epanet.Nperiods; p++)                                   // Simulation period
            {
                tw.WriteLine("#Periodo: " + p.ToString());
                // Period times come from the report start and report step in seconds. For example,
                // RepStart 0, RepStep 3600 and p = 3 give 7200 s, which is two hours after the
                // start.
                int seconds = epanet.RepStart + epanet.RepStep * (p - 1);
                data = datastart.AddSeconds(seconds);

                t = data.ToString("dd/MM/yyyy-HH:mm:ss");

                for (int i = 1; i <= epanet.NnodeResults; i++)
                { // Nodes
                    string name = epanet.nodeNamesResults[i - 1];
                    idObj = name;
                    // The result name is mapped to the stored object id through nodeNames. An
                    // entry that maps to an empty string is skipped, so that node writes no lines.
                    epanet.nodeNames.TryGetValue(name, out idObj);
                    if (idObj.Equals("")) continue;
                    // The third index picks the node variable: 0 demand or inflow, 1 head, 2
                    // pressure, 3 quality.
                    double qtot = epanet.nodesResultData[p - 1, i - 1, 0]; // Demand / Inflow
                    double htot = epanet.nodesResultData[p - 1, i - 1, 1]; // Head / Elevation
                    double p1 = epanet.nodesResultData[p - 1, i - 1, 2]; // Pressure
                    double q1 = epanet.nodesResultData[p - 1, i - 1, 3]; // Quality
                    // The label depends on whether the object id contains "Junction". Any other
                    // node is treated as a reservoir or tank and gets net inflow and actual
                    // elevation labels. Each line reads "timestamp;id;Label=value".
                    if (idObj.Contains("Junction"))
                    {
                        tw.WriteLine(t + ";" + idObj + ";ActualDemand=" + qtot.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(t + ";" + idObj + ";TotalHead=" + htot.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Reservoir / Tank
                        tw.WriteLine(t + ";" + idObj + ";NetInflow=" + qtot.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(t + ";" + idObj + ";ActualElevation=" + htot.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    tw.WriteLine(t + ";" + idObj + ";Pressure=" + p1.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(t + ";" + idObj + ";Quality=" + q1.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }

                for (int i = 1; i <= epanet.NlinkResults; i++)
                { // Links
                    string name = epanet.linkNamesResults[i - 1];
                    idObj = name;
                    // Links are mapped to object ids through linkNames in the same way, and ids
                    // that map to an empty string are skipped.
                    epanet.linkNames.TryGetValue(name, out idObj);
                    if (idObj.Equals("")) continue;
                    // Link variables are read by fixed index from 0 to 7: flow, velocity,
                    // headloss, quality, status, setting, reaction rate and friction factor. The
                    // setting value is read but never written out.
                    double q = epanet.linksResultData[p - 1, i - 1, 0]; // Flow
                    double v = epanet.linksResultData[p - 1, i - 1, 1]; // Velocity
                    double hd = epanet.linksResultData[p - 1, i - 1, 2]; // Headloss
                    double q1 = epanet.linksResultData[p - 1, i - 1, 3]; // Quality
                    double st = epanet.linksResultData[p - 1, i - 1, 4]; // Status
                    double s = epanet.linksResultData[p - 1, i - 1, 5]; // Setting
                    double rr = epanet.linksResultData[p - 1, i - 1, 6]; // ReactionRate
                    double ff = epanet.linksResultData[p - 1, i - 1, 7]; // FrictionFactor
                    // Ids containing "Pipe" get velocity, friction factor and reaction rate. Ids
                    // containing "Valve" get velocity only. Every link then gets flow, headloss,
                    // quality and status.
                    if (idObj.Contains("Pipe"))
                    {
                        tw.WriteLine(t + ";" + idObj + ";Velocity=" + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(t + ";" + idObj + ";FrictionFactor=" + ff.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(t + ";" + idObj + ";ReactionRate=" + rr.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (idObj.Contains("Valve"))
                    {
                        tw.WriteLine(t + ";" + idObj + ";Velocity=" + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    tw.WriteLine(t + ";" + idObj + ";Flow=" + q.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(t + ";" + idObj + ";Headloss=" + hd.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(t + ";" + idObj + ";Quality=" + q1.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(t + ";" + idObj + ";Status=" + st.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            }
            finally
            {
                tw.Close();
            }

            // Old records are cleared before the water-results object loads the file just written,
            // so the stored results hold only this run.
            component.clearData(csiDataStore.ObjTypes.csiEpanetWaterResults);

            csiObject ressim = component.getObject(csiDataStore.ObjTypes.csiEpanetWaterResults);
            // If no water-results object exists, the file is written but not loaded.
            if (ressim != null) ressim.loadExternalData(filename);
        }

        /// <summary>
        /// Creates the simulation object from the options when it is missing. Otherwise it resets
        /// the start and end dates to today at midnight, the start time to "0:00", and the end time
        /// and step to the options' total duration and hydraulic time step. Each retrieval
        /// therefore dates the results from today.
        /// </summary>
        public void checkSimulationObject()
        {
            csiEpanetOptions options = (csiEpanetOptions)component.getObject(comp.csiEpanetOptions, 1);
            csiSimulazione simulazione = (csiSimulazione)component.getObject(comp.csiSimulazione, 1);
            if (simulazione == null) csiSimulazione.add(component, "0:00", options.TotalDuration, options.HydraulicTS);
            else
            {
                simulazione.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                simulazione.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                simulazione.OraInizio = "0:00";
                simulazione.OraFine = options.TotalDuration;
                simulazione.Passo = options.HydraulicTS;
            }
        }

        /// <summary>
        /// Runs the whole solve and returns the component's message list, reporting progress
        /// through executeProcess: 0, 10, 30, 80, 85 and finally 100.
        /// </summary>
        public List<csiObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();

            string fileName = component.getActiveFileName(0);
            // The solver executable is expected under the EPANET folder of edsPath.
            string epanetsolver = component.edsPath + "\\EPANET\\epanet2d.exe";
            // The input, report and binary output files all sit next to the active project file
            // and share its name.
            string filenameinp = Path.ChangeExtension(fileName, "inp");
            string filenamerpt = Path.ChangeExtension(fileName, "rpt");
            string filenameout = Path.ChangeExtension(fileName, "out");

            // Cancello i file precedenti
            component.addCommentMessage("Cancellazione dei dati precedenti");
            // Old report and output files are deleted first, so the existence checks after the
            // solver runs only see files from this run. File.Delete does not throw when the file
            // is absent.
            File.Delete(filenamerpt);
            File.Delete(filenameout);

            component.addCommentMessage("Creazione del file dati epanet");
            component.executeProcess = 10;
            component.executeProcessLabel = "Creazione file...";
            // Creo il file del modello del processo Epanet
            EPANET epanet = null;
            try {
                // A model that cannot be built ends the run before any input file is written, with
                // an error in the messages.
                epanet = makeModelEPANET();
            } catch (Exception) {
                component.addError("Impossibile generare il modello");
                return component.messages;
            }

            // Writes the INP file the solver will read, overwriting the one from the previous run.
            File.WriteAllLines(filenameinp, epanet.getAsInpFile());

            // Eseguo il processo Epanet
            component.addCommentMessage("Esecuzione del processo Epanet...");
            Process process = new Process();
            process.StartInfo.FileName = epanetsolver;
            // Each path is wrapped in quotes so that paths with spaces reach the solver as single
            // arguments, in the order input, report, output.
            process.StartInfo.Arguments = "\"" + filenameinp + "\" \"" + filenamerpt + "\" \"" + filenameout + "\"";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            component.executeProcessLabel = "Esecuzione del processo Epanet...";
            process.Start();
            // Standard output is read to the end before WaitForExit, so the solver cannot block on
            // a full output buffer while this method waits for it.
            string output = process.StandardOutput.ReadToEnd();
            component.addCommentMessage(output);
            process.WaitForExit();
            process.Dispose();
            component.executeProcess = 80;
            component.executeProcessLabel = "Processo eseguito...";

            // Recupero i risultati 
            if (File.Exists(filenameout) == false)
            {
                // Il processo non ha generato i risultati
                // Mostro gli errori del file rpt
                component.addCommentMessage("Errore nel recupero dei risultati");
                if (File.Exists(filenamerpt))
                {
                    component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", Path.ChangeExtension(component.getActiveFileName(0), "rpt")));
                }
            }
            else
            {
                // i risultati sono stati generati
                try
                {
                    // A non-zero code from loadOutput is reported as an EPANET error together with
                    // a link to the report, and the method returns before any results are read.
                    int error = epanet.loadOutput(File.Open(filenameout, FileMode.Open), false);
                    if (error != 0)
                    {
                        component.executeProcess = 100;
                        component.addError("Errore EPANET: " + error.ToString());
                        if (File.Exists(filenamerpt))
                            component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", Path.ChangeExtension(component.getActiveFileName(0), "rpt")));
                        return component.messages;
                    }
                    component.addCommentMessage("Esecuzione di Epanet con successo");
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Recupero dei risultati...";

                    component.addCommentMessage("Recupero dei risultati");
                    component.executeProcess = 100;
                    // Turns the loaded output into result records; any exception from here or from
                    // loading is reported as an error message instead of escaping.
                    retrieveResultsEPANET(epanet);
                    component.addMessage(new csiObjectMsgLink(component, "Visualizza il report", Path.ChangeExtension(component.getActiveFileName(0), "rpt")));
                }
                catch (Exception ex)
                {
                    component.addError("Errore: " + ex.Message);
                }
            }
            // Every path that reaches the end sets progress to 100 and the label to "Ready".
            component.executeProcess = 100;
            component.executeProcessLabel = "Ready";
            return component.messages;
        }
    }
}
