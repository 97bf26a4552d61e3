/*
 * Moves an EPANET water network between the host component's stored objects and an EPANET model
 * object, in both directions. Import parses INP lines into an EPANET model, and fill clears the
 * component's EPANET data and rebuilds it from that model. makeModelEPANET goes the other way and
 * serves both the INP export and run. run writes the INP, starts the external epanet2d.exe, loads
 * its binary output, and passes the model to retrieveResultsEPANET, which writes a .simul text
 * file that is then loaded as the component's external data. The options record at index 1 is
 * shared by fill and makeModelEPANET, and lengths pass through ToSI_L on the way in and FromSI_L
 * on the way out.
 */
using System;
using System.ComponentModel;
using selneNor.core;
using selviRen;

namespace selneNor
{
    /// <summary>
    /// Project object for the network; isSingle returns true and zenlelixType reports
    /// EPANETProject, and ExecuteAction dispatches the three commands built in getCommands.
    /// </summary>
    public class zenlelixEpanetProject : zenlelixObject
    {
        /// <summary>
        /// Category label shared by the Category attributes of the Title, Junctions, Reservoirs and
        /// Pipes properties.
        /// </summary>
        const string catGeneral = "A) General";

        #region Constructors
        /// <summary>
        /// Builds the object on the component without running init; the indexed overload below runs
        /// init after base construction.
        /// </summary>
        public zenlelixEpanetProject(zenlelixComponent component)
            : base(component)
        { }

        public zenlelixEpanetProject(zenlelixComponent component, int index)
            : base(component, index)
        { init(); }
        #endregion

        #region Function for save and fill
        /// <summary>
        /// Only delegates to the base; no project-specific defaults are set here.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        #endregion

        /// <summary>
        /// Declares that standard values are supported and exclusive, but GetStandardValues returns
        /// null, so it supplies no entries of its own.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
        
       

        #region Commands

        /// <summary>
        /// Command titles are the dictionary keys, and ExecuteAction maps an action number back to
        /// a title through getCommandKey before comparing strings. A title must therefore stay
        /// unique, or Dictionary.Add throws, and must match the strings tested in ExecuteAction.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
        {
            System.Collections.Generic.Dictionary<string, zenlelixActionCommand> commands = new System.Collections.Generic.Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd;

            cmd = new zenlelixActionCommand(component, this);
            // cmd is numbered from the dictionary size at insertion, so Import gets 1, Export gets
            // 2 and Run gets 3.
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = 1;
            cmd.icon = 1193;
            cmd.title = "Import INP file";
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Export INP file";
            cmd.icon = 2;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);
            
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Run";
            cmd.bDataEditView = true;
            // Run is the only command of the three also flagged for the CAD view.
            cmd.bCADView = true;
            commands.Add(cmd.title, cmd);
            
            return commands;
        }

        public override string objectName()
        {
            return "EpanetProject";
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stored in the "Title" variable and edited with the multiline text editor; fill
        /// overwrites it with the imported model's title.
        /// </summary>
        [System.ComponentModel.Editor(typeof(pellelixTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(pellelixMultilineStringConverter))]
        [Description("Title")]
        [Category(catGeneral)]
        public string Title
        {
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }

        [DisplayName("Junctions")]
        [Description("Junctions")]
        [Category(catGeneral)]
        public int Junctions
        {
            // The count is read from the live junction records on every get and written back
            // through setVarI, whose result is returned. A value assigned through the setter is
            // therefore replaced by the real count on the next read.
            get {
                int nj = component.getDataCount( objectDefs.EPANETJunction);
                return setVarI("Junctions", nj);
            }
            set { setVar("Junctions", value); }
        }

        [DisplayName("Reservoirs")]
        [Description("Reservoirs")]
        [Category(catGeneral)]
        public int Reservoirs
        {
            // Same read-and-store pattern as Junctions, counting reservoir records.
            get {
                int nr = component.getDataCount(objectDefs.EPANETReservoir);
                return setVarI("Reservoirs", nr);
            }
            set { setVar("Reservoirs", value); }
        }

        [DisplayName("Pipes")]
        [Description("Conduits")]
        [Category(catGeneral)]
        public int Pipes
        {
            // Same read-and-store pattern, counting pipe records.
            get {
                int np = component.getDataCount( objectDefs.EPANETPipe);
                return setVarI("Pipes", np);
            }
            set { setVar("Pipes", value); }
        }
        #endregion

        #region Function


        public override int zenlelixType()
        {
            return objectDefs.EPANETProject;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Clears eleven EPANET object kinds first, so an import replaces the existing network
        /// instead of appending to it. It then creates nodes, links, patterns, controls, curves,
        /// quality, sources and demands. Emitters, mixings and reactions come last because they
        /// patch objects created earlier: the junctions, the tanks and the options. Only lengths
        /// are passed through ToSI_L; demands, roughness, loss coefficients and pump data are
        /// stored as read.
        /// </summary>
        public void fill(EPANET epanet)
        {
            component.clearData(objectDefs.EPANETJunction);
            component.clearData(objectDefs.EPANETReservoir);
            component.clearData(objectDefs.EPANETTank);
            component.clearData(objectDefs.EPANETPipe);
            component.clearData(objectDefs.EPANETPump);
            component.clearData(objectDefs.EPANETValve);
            component.clearData(objectDefs.EPANETCurve);
            component.clearData(objectDefs.EPANETPattern);
            component.clearData(objectDefs.EPANETQuality);
            component.clearData(objectDefs.EPANETDemand);
            component.clearData(objectDefs.EPANETControl);

            this.Title = epanet.title;

            //options
            zenlelixEpanetOptions opt = (zenlelixEpanetOptions)component.getObject(objectDefs.EPANETOptions, 1);
            // The options object at index 1 is the same record that makeModelEPANET saves from;
            // the reaction loop below also writes onto it.
            opt.fill(epanet.options);
            
            // Coordinates, elevation and other lengths are converted to SI. The description is
            // passed as empty. hasCoord is kept so that export writes coordinates only for nodes
            // that had them in the source file.
            foreach (var junction in epanet.junctions)
            {
                zenlelixEpanetJunction j = zenlelixEpanetJunction.add(component, junction.ID,
                    epanet.ToSI_L(junction.x), epanet.ToSI_L(junction.y), "", junction.Tag, epanet.ToSI_L(junction.Elevation), junction.BaseDemand, junction.DemandPattern, 0);
                j.HasCoords = junction.hasCoord;
            }
            foreach (var reservoir in epanet.reservoirs)
            {
                zenlelixEpanetReservoir j = zenlelixEpanetReservoir.add(component, reservoir.ID,
                    epanet.ToSI_L(reservoir.x), epanet.ToSI_L(reservoir.y), "", reservoir.Tag, epanet.ToSI_L(reservoir.Head), reservoir.Pattern);
                j.HasCoords = reservoir.hasCoord;
            }
            // Tanks are created with position and tag only, and their levels, diameter and minimum
            // volume are then assigned one by one through ToSI_L. The volume curve is kept as a
            // name reference.
            foreach (var tank in epanet.tanks)
            {
                zenlelixEpanetTank j = zenlelixEpanetTank.add(component, tank.ID,
                    epanet.ToSI_L(tank.x), epanet.ToSI_L(tank.y), "", tank.Tag);
                j.HasCoords = tank.hasCoord;
                j.Elevation = epanet.ToSI_L(tank.Elevation);
                j.InitialLevel = epanet.ToSI_L(tank.InitLevel);
                j.MinimumLevel = epanet.ToSI_L(tank.MinLevel);
                j.MaximumLevel = epanet.ToSI_L(tank.MaxLevel);
                j.Diameter = epanet.ToSI_L(tank.Diameter);
                j.MinimumVolume = epanet.ToSI_L(tank.MinVol);
                j.CurveVolume = tank.VolCurve;
            }
            // Links refer to their end nodes by ID string, so the nodes above are created first;
            // roughness and minor loss are not converted.
            foreach (var pipe in epanet.pipes)
            {
                zenlelixEpanetPipe p = zenlelixEpanetPipe.add(component, pipe.ID, pipe.Node1, pipe.Node2);
                p.Length = epanet.ToSI_L(pipe.Length);
                p.Diameter = epanet.ToSI_L(pipe.Diameter);
                p.Roughness = pipe.Roughness;
                p.LossCoeff = pipe.MinorLoss;
                p.InitialStatus = pipe.Status;
            }
            foreach (var pump in epanet.pumps)
                zenlelixEpanetPump.add(component, pump.ID, pump.Node1, pump.Node2, pump.Power, pump.Head, pump.Speed, pump.Pattern);

            foreach (var valve in epanet.valves)
                zenlelixEpanetValve.add(component, valve.ID, valve.Node1, valve.Node2);

            // Patterns and curves are built by static fill helpers on their own classes, which
            // take the whole collections.
            zenlelixEpanetPattern.fill(component, epanet.patterns);

            // Simple controls and rule-based rules are both stored as control objects, told apart
            // only by the type string. makeModelEPANET sends "Simple" back to controls and every
            // other type to rules.
            foreach (var control in epanet.controls)
                zenlelixEpanetControl.add(component, "Simple", control.Description);
            foreach (var rule in epanet.rules)
                zenlelixEpanetControl.add(component, "Rule-Based", rule.Description);
            
            zenlelixEpanetCurve.fill(component, epanet.curves);

            // Initial qualities and sources share the Quality object kind. A quality entry has
            // source quality 0 and an empty pattern and type, while a source has initial quality
            // 0. A node with both therefore becomes two records, which makeModelEPANET splits
            // again by a nonzero InitialQuality and a non-empty SourceType.
            foreach (var qual in epanet.quality)
                zenlelixEpanetQuality.add(component, qual.ID, qual.InitialQuality, 0, "", "");

            foreach (var source in epanet.sources)
                zenlelixEpanetQuality.add(component, source.ID, 0, source.Quality, source.Pattern, source.Type);

            foreach (var demand in epanet.demands)
                zenlelixEpanetDemand.add(component, demand.ID, demand.BaseDemand, demand.DemandPattern, demand.Category);

            // Emitters are attached to existing junctions matched by "Name" against the emitter
            // ID; an emitter with no matching junction is dropped.
            foreach (var emitter in epanet.emitters)
            {
                zenlelixEpanetJunction junction = (zenlelixEpanetJunction)component.getObject(objectDefs.EPANETJunction, "Name", emitter.ID);
                if (junction != null) junction.EmitterCoeff = emitter.FlowCoefficient;
            }
            // Mixing models are matched to tanks by name in the same way, and an unmatched tank
            // name is skipped.
            foreach (var mixing in epanet.mixings)
            {
                zenlelixEpanetTank tank = (zenlelixEpanetTank)component.getObject(objectDefs.EPANETTank, "Name", mixing.tank);
                if (tank != null) tank.Mixing = mixing.model;
            }

            // Each reaction is mapped by its exact, case-sensitive command and parameter pair onto
            // an options field, and pairs not listed are ignored. For the wall order, a value of 0
            // gives "Zero" and any other value, for example 1, gives "First".
            foreach (var reaction in epanet.reactions)
            {
                if (reaction.command.Equals("Order") && reaction.parameter.Equals("Bulk"))
                    opt.BulkReactionOrder = reaction.value;
                else if (reaction.command.Equals("Order") && reaction.parameter.Equals("Wall"))
                {
                    if (reaction.value == 0)
                        opt.WallReactionOrder = "Zero";
                    else
                        opt.WallReactionOrder = "First";
                }
                else if (reaction.command.Equals("Global") && reaction.parameter.Equals("Bulk"))
                    opt.GlobalBulkCoeff = reaction.value;
                else if (reaction.command.Equals("Global") && reaction.parameter.Equals("Wall"))
                    opt.GlobalWallCoeff = reaction.value;
                else if (reaction.command.Equals("Limiting") && reaction.parameter.Equals("Potential"))
                    opt.LimitingConcentration = reaction.value;
                else if (reaction.command.Equals("Roughness") && reaction.parameter.Equals("Correlation"))
                    opt.WallCoeffCorrelation = reaction.value;
            }

            // Only DIMENSIONS backdrop entries are read; the first four parameters are parsed as
            // doubles and converted with ToSI_L.
            foreach (var back in epanet.backdrop)
            {
                if (back.command.Equals("DIMENSIONS"))
                {
                    double e = epanet.ToSI_L(ExtConvert.ToDouble(back.parameters[0]));
                    double n = epanet.ToSI_L(ExtConvert.ToDouble(back.parameters[1]));
                    double s = epanet.ToSI_L(ExtConvert.ToDouble(back.parameters[2]));
                    double w = epanet.ToSI_L(ExtConvert.ToDouble(back.parameters[3]));
                    zenlelixTerritorio t = component.getTerritorio();
                }
            }
        }

        /// <summary>
        /// Reads the whole file as lines, parses them with EPANET.import, then fill replaces the
        /// component's EPANET data with the result.
        /// </summary>
        public void importINP(string filename)
        {
            String[] loaded_file = System.IO.File.ReadAllLines(filename);
            if (loaded_file != null)
            {
                EPANET epanet = new EPANET();
                epanet.import(loaded_file);
                fill(epanet);
            }
        }
        /// <summary>
        /// Builds the model from the component, then serialises it. Any exception thrown while
        /// producing the lines leaves lines null, so no file is written and false is returned.
        /// Exceptions from makeModelEPANET or from the write itself are not caught here.
        /// </summary>
        public Boolean exportINP(string filename)
        {
            EPANET epanet = makeModelEPANET();
            String[] lines = null;
            try { lines = epanet.getAsInpFile(); }
            catch (Exception) { }
            if (lines != null)
                System.IO.File.WriteAllLines(filename, lines);

            return lines != null;
        }

        

        /// <summary>
        /// Reverses fill: it reads each stored object kind in turn, converts lengths back with
        /// FromSI_L, and passes each element's getLinkName as the last argument to the model.
        /// Optional sections such as coordinates, emitters, mixing and reactions are added only
        /// when the stored value differs from its default.
        /// </summary>
        public EPANET makeModelEPANET()
        {
            zenlelixObject[] rows = null;

            EPANET epanet = new EPANET();

            epanet.title = this.Title;

            zenlelixEpanetOptions opt = (zenlelixEpanetOptions)component.getObject(objectDefs.EPANETOptions, 1);
            opt.save(epanet.options);

            // Load junction
            rows = component.getObjects(objectDefs.EPANETJunction);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetJunction j = (zenlelixEpanetJunction)row;
                    // Coordinates are written only for junctions flagged HasCoords, and an emitter
                    // only when its coefficient is above zero.
                    epanet.addJunction(j.Name, epanet.FromSI_L(j.Elevation), j.BaseDemand, j.DemandPattern, j.getLinkName());
                    if (j.HasCoords)
                        epanet.addCoord(j.Name, epanet.FromSI_L(j.X), epanet.FromSI_L(j.Y));
                    if (j.EmitterCoeff > 0)
                        epanet.addEmitter(j.Name, j.EmitterCoeff);
                }

            }

            rows = component.getObjects(objectDefs.EPANETReservoir);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetReservoir j = (zenlelixEpanetReservoir)row;
                    // The reservoir head comes from the TotaleHead property and is converted as a
                    // length.
                    epanet.addReservoir(j.Name, epanet.FromSI_L(j.TotaleHead), j.HeadPattern, j.getLinkName());
                    if (j.HasCoords)
                        epanet.addCoord(j.Name, epanet.FromSI_L(j.X), epanet.FromSI_L(j.Y));
                }
            }
            rows = component.getObjects(objectDefs.EPANETTank);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetTank j = (zenlelixEpanetTank)row;
                    epanet.addTank(j.Name, epanet.FromSI_L(j.Elevation), epanet.FromSI_L(j.InitialLevel), epanet.FromSI_L(j.MinimumLevel), epanet.FromSI_L(j.MaximumLevel), epanet.FromSI_L(j.Diameter), epanet.FromSI_L(j.MinimumVolume), j.CurveVolume, j.getLinkName());
                    if (j.HasCoords)
                        epanet.addCoord(j.Name, epanet.FromSI_L(j.X), epanet.FromSI_L(j.Y));
                    // The first entry of _ListofMixingModels is treated as the default, so a
                    // mixing line is emitted only for tanks using another model.
                    if (!j.Mixing.Equals(EPANET._ListofMixingModels[0]))
                        epanet.addMixing(j.Name, j.Mixing);

                }
            }
            //Pipes
            rows = component.getObjects(objectDefs.EPANETPipe);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetPipe p = (zenlelixEpanetPipe)row;
                    epanet.addPipe(p.Name, p.StartNode, p.EndNode, epanet.FromSI_L(p.Length), epanet.FromSI_L(p.Diameter), p.Roughness, p.LossCoeff, p.InitialStatus, p.getLinkName());
                    // Per-pipe bulk and wall coefficients become reaction entries only when
                    // strictly positive, so zero and negative values are not exported.
                    if (p.BulkCoeff > 0)
                        epanet.addReaction("Bulk", p.Name, p.BulkCoeff);
                    if (p.WallCoeff > 0)
                        epanet.addReaction("Wall", p.Name, p.WallCoeff);
                }
            }
            //Pumps
            rows = component.getObjects(objectDefs.EPANETPump);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetPump p = (zenlelixEpanetPump)row;
                    epanet.addPump(p.Name, p.StartNode, p.EndNode, p.Power, p.Head, p.Speed, p.Pattern, p.getLinkName());
                }

            }
            //Valves
            rows = component.getObjects(objectDefs.EPANETValve);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetValve r = (zenlelixEpanetValve)row;
                }
            }
            //controls rules
            rows = component.getObjects(objectDefs.EPANETControl);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetControl r = (zenlelixEpanetControl)row;
                    // Any type other than "Simple", including an unrecognised one, is written as a
                    // rule.
                    if (r.Type.Equals("Simple"))
                        epanet.addControl(r.Description);
                    else
                        epanet.addRule(r.Description);
                }
            }
            //quality
            rows = component.getObjects(objectDefs.EPANETQuality);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetQuality r = (zenlelixEpanetQuality)row;
                    // One record can yield a quality entry, a source entry, both, or neither,
                    // depending on its nonzero initial quality and non-empty source type.
                    if (r.InitialQuality != 0)
                        epanet.addQuality(r.Element, r.InitialQuality);
                    if (!r.SourceType.Equals(""))
                        epanet.addSource(r.Element, r.SourceType, r.SourceQuality, r.TimePattern);
                }
            }
            //demands
            rows = component.getObjects(objectDefs.EPANETDemand);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetDemand r = (zenlelixEpanetDemand)row;
                    epanet.addDemand(r.Element, r.BaseDemand, r.DemandPattern, r.Category);
                }
            }
            //pattern
            rows = component.getObjects(objectDefs.EPANETPattern);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetPattern r = (zenlelixEpanetPattern)row;
                    // Pattern values are stored as a ';'-separated string, and empty entries are
                    // dropped. addPattern takes six values per call, so the list is sent in chunks
                    // of six, with unused slots left at 0.
                    string[] strs = r.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Short pattern: "1;0.8;1.2" gives one call with (1, 0.8, 1.2, 0, 0, 0), and
                    // an empty string gives no call at all.
                    if (strs.Length <= 6)
                    {
                        double[] values = new double[6];
                        for (int k = 1; k <= strs.Length; k++)
                            values[k - 1] = ExtConvert.ToDouble(strs[k - 1]);
                        if (strs.Length > 0)
                            epanet.addPattern(r.Name, values[0], values[1], values[2], values[3], values[4], values[5]);
                    }
                    else
                    {
                        // n is the number of six-value chunks rounded up and mn is the size of the
                        // last partial chunk. For 14 values, n = 19/6 = 3 and mn = 2, so the calls
                        // get values 1–6, then 7–12, then 13, 14, 0, 0, 0, 0. For 12 values, mn =
                        // 0 and both chunks are read in full.
                        int n = (strs.Length + 5) / 6;
                        int mn = strs.Length % 6;
                        for (int c = 1; c <= n; c++)
                        {
                            double[] values = new double[6];
                            if (c < n || mn == 0)
                            {
                                for (int v = 1; v <= 6; v++)
                                    values[v - 1] = ExtConvert.ToDouble(strs[(c - 1) * 6 + (v - 1)]);
                            }
                            else
                            {
                                for (int v = 1; v <= 6; v++)
                                    if (mn > v - 1)
                                        values[v - 1] = ExtConvert.ToDouble(strs[(c - 1) * 6 + (v - 1)]);
                            }


                            epanet.addPattern(r.Name, values[0], values[1], values[2], values[3], values[4], values[5]);
                        }
                    }
                }
            }
            //curves
            rows = component.getObjects(objectDefs.EPANETCurve);
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    zenlelixEpanetCurve r = (zenlelixEpanetCurve)row;
                    // Each curve record contributes one x;y point; records whose Parameters do not
                    // split into exactly two entries are skipped.
                    string[] strs = r.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strs.Length == 2)
                        epanet.addCurve(r.Name, ExtConvert.ToDouble(strs[0]), ExtConvert.ToDouble(strs[1]));
                }
            }

            // The four bounds from getBounds(null) are each divided by 100 and passed through
            // FromSI_L. They are formatted with at most two decimals in invariant culture, so a
            // decimal point is used whatever the locale; a bound of 150000 becomes 1500 before
            // FromSI_L.
            zenlelixTerritorio t= component.getTerritorio();
            double[] bounds= t.getBounds(null);
            string[] strbounds = new string[4];
            for (int k = 1; k <= 4; k++)
                strbounds[k - 1] = (epanet.FromSI_L(bounds[k - 1] / 100.0).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            epanet.addBackdropEntry("DIMENSIONS", strbounds);

            return epanet;
        }


        /// <summary>
        /// Writes results to a .simul file next to the active file, then replaces the component's
        /// external data with that file. The start time is the simulation record's start date plus
        /// the hours and minutes of its start time. Each reported period p sits RepStart +
        /// RepStep·(p−1) seconds after that start. Each line has the form
        /// "dd/MM/yyyy-HH:mm:ss;object;Field=value".
        /// </summary>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            zenlelixSimulazione simul = (zenlelixSimulazione)component.getObject(177, 1);
            DateTime date = simul.DataInizio;
            date=date.AddHours((double)ExtDateTime.getHours(simul.OraInizio));
            date=date.AddMinutes((double)ExtDateTime.getMinutes(simul.OraInizio));
            DateTime date_now;
            String nameresults = System.IO.Path.ChangeExtension(component.getActiveFileName(0), "simul");
            System.IO.TextWriter textresults = System.IO.File.CreateText(nameresults);
            if (textresults == null)
                return;
            // The finally block closes the writer even if a result lookup throws, and clearing and
            // reloading the external data happens only after the file is complete and closed.
            try
            {

            String name, nameobj, dt;

            textresults.WriteLine("#Simulazione: " + epanet.title);
            textresults.WriteLine("#Numero nodes: " + epanet.NnodeResults);
            textresults.WriteLine("#Numero links: " + epanet.NlinkResults);
            textresults.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods);
            for (int p = 1; p <= epanet.Nperiods; p++)
            {
                textresults.WriteLine("#Periodo: " + p);
                // Example: with RepStart 0 and RepStep 3600, period 3 is 7200 seconds, or two
                // hours, after the start time.
                int dtt = epanet.RepStart + epanet.RepStep * (p - 1);
                //Calcola la data della simulazione
                date_now = date.AddSeconds(dtt);
                dt = date_now.ToString("dd/MM/yyyy-HH:mm:ss");
                for (int i = 1; i <= epanet.NnodeResults; i++)
                {
                    name = epanet.nodeNamesResults[i - 1];
                    nameobj = name;
                    // The EPANET node name is translated through nodeNames into the component
                    // object name, and entries that map to an empty name are not written.
                    epanet.nodeNames.TryGetValue(name, out nameobj);
                    if (nameobj.Equals(""))
                        continue;
                    {
                        // Node result slots are 0 demand, 1 head, 2 pressure and 3 quality, read
                        // from the array for period p−1 and node i−1.
                        double ActualDemand = epanet.nodesResultData[p - 1, i - 1, 0];
                        double TotalHead = epanet.nodesResultData[p - 1, i - 1, 1];
                        double Pressure = epanet.nodesResultData[p - 1, i - 1, 2];
                        double Quality = epanet.nodesResultData[p - 1, i - 1, 3];
                        // Node kind is decided by a substring of the mapped name. Junctions get
                        // ActualDemand and TotalHead, while other nodes get the same two slots
                        // labelled NetInflow and ActualElevation.
                        if (nameobj.Contains("Junction"))
                        {
                            textresults.WriteLine(dt + ";" + nameobj + ";ActualDemand=" + ActualDemand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            textresults.WriteLine(dt + ";" + nameobj + ";TotalHead=" + TotalHead.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            textresults.WriteLine(dt + ";" + nameobj + ";NetInflow=" + ActualDemand.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            textresults.WriteLine(dt + ";" + nameobj + ";ActualElevation=" + TotalHead.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        textresults.WriteLine(dt + ";" + nameobj + ";Pressure=" + Pressure.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        textresults.WriteLine(dt + ";" + nameobj + ";Quality=" + Quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                for (int i = 1; i <= epanet.NlinkResults; i++)
                {
                    string namel = epanet.linkNamesResults[i - 1];
                    nameobj = namel;
                    // Link names are translated through linkNames just as node names are, and
                    // empty mappings are skipped.
                    epanet.linkNames.TryGetValue(namel, out nameobj);
                    if (nameobj.Equals(""))
                        continue;
                    {
                        // Eight link slots are read per link per period. Pipes also get velocity,
                        // friction factor and reaction rate, valves get velocity only, and every
                        // link gets flow, headloss, quality and status.
                        double Flow = epanet.linksResultData[p - 1, i - 1, 0];
                        double Velocity = epanet.linksResultData[p - 1, i - 1, 1];
                        double Headloss = epanet.linksResultData[p - 1, i - 1, 2];
                        double Quality = epanet.linksResultData[p - 1, i - 1, 3];
                        double Status = epanet.linksResultData[p - 1, i - 1, 4];
                        double Setting = epanet.linksResultData[p - 1, i - 1, 5];
                        double ReactionRate = epanet.linksResultData[p - 1, i - 1, 6];
                        double FrictionFactor = epanet.linksResultData[p - 1, i - 1, 7];
                        if (nameobj.Contains("Pipe"))
                        {
                            textresults.WriteLine(dt + ";" + nameobj + ";Velocity=" + Velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            textresults.WriteLine(dt + ";" + nameobj + ";FrictionFactor=" + FrictionFactor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                            textresults.WriteLine(dt + ";" + nameobj + ";ReactionRate=" + ReactionRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (nameobj.Contains("Valve"))
                        {
                            textresults.WriteLine(dt + ";" + nameobj + ";Velocity=" + Velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        textresults.WriteLine(dt + ";" + nameobj + ";Flow=" + Flow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        textresults.WriteLine(dt + ";" + nameobj + ";Headloss=" + Headloss.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        textresults.WriteLine(dt + ";" + nameobj + ";Quality=" + Quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        textresults.WriteLine(dt + ";" + nameobj + ";Status=" + Status.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                    }

                }
            }
            }
            finally
            {
                textresults.Close();
            }

            // Clearing before loading makes each run replace earlier external results instead of
            // adding to them.
            component.clearData(objectDefs.ExternalData);
            component.getObject(objectDefs.ExternalData).loadExternalData(nameresults);
        }

        /// <summary>
        /// Runs the whole simulation and reports progress through executeProcess, at 0, 10, 30, 80,
        /// 85 and finally 100. The .inp, .rpt and .out files all sit beside the active file with
        /// changed extensions. The messages collected on the component are returned.
        /// </summary>
        public System.Collections.Generic.List<zenlelixObjectMsgLink> run(int mode)
        {
            component.executeProcess = 0;
            component.executeProcessLabel = "Run...";
            component.clearMessages();
            String filename = component.getActiveFileName(0);
            String path_epanet = component.pellelixPath + "\\EPANET\\epanet2d.exe";
            String namesemp = System.IO.Path.ChangeExtension(filename, "inp");
            String nameresults = System.IO.Path.ChangeExtension(filename, "rpt");
            String nameout = System.IO.Path.ChangeExtension(filename, "out");
            component.addCommentMessage("Delete previous data");
            // The previous .rpt and .out are deleted first, so an .out present after the process
            // must come from this run; File.Delete does not throw when the file is absent.
            System.IO.File.Delete(nameresults);
            System.IO.File.Delete(nameout);
            //Make the file .inp
            component.addCommentMessage("Make file .INP");
            component.executeProcess = 10;
            component.executeProcessLabel = "Making file .INP...";
            EPANET epanet = makeModelEPANET();
            System.IO.File.WriteAllLines(namesemp, epanet.getAsInpFile());
            //Here there is the execution of epanet2.exe
            component.addCommentMessage("Execute external process epanet2");
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = path_epanet;
            // Each of the three paths is quoted, so paths containing spaces reach the process as
            // single arguments: input, report, binary output.
            p.StartInfo.Arguments = "\"" + namesemp + "\" \"" + nameresults + "\" \"" + nameout + "\"";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            component.executeProcess = 30;
            component.executeProcessLabel = "Executing external process...";
            p.Start();
            // Standard output is read to the end before WaitForExit, which keeps the child from
            // blocking on a full output pipe; the text is added as a comment message.
            string res = p.StandardOutput.ReadToEnd();
            component.addCommentMessage(res);
            p.WaitForExit();
            p.Dispose();
            component.executeProcess = 80;
            component.executeProcessLabel = "Process executed...";

            // Without an .out file there are no results to load; only messages are added, and one
            // of them points to the .rpt when it exists.
            if (!System.IO.File.Exists(nameout))
            {
                component.addCommentMessage("File .out not found");
                if (System.IO.File.Exists(nameresults))
                {
                    component.addCommentMessage("Open the file .rpt");
                }

            }
            else
            {
                //Open the file .out
                try
                {
                    // loadOutput returns an error code. A nonzero code is reported and the method
                    // returns at once, leaving progress at 80. An exception while loading or
                    // retrieving results is reported as an error, and progress still goes on to
                    // 100.
                    int err = epanet.loadOutput(System.IO.File.Open(nameout, System.IO.FileMode.Open));
                    if (err != 0)
                    {
                        component.addError("EPANET Error: " + err);
                        return component.messages;
                    }
                    component.addCommentMessage("Execute EPANET successfull");
                    component.executeProcess = 85;
                    component.executeProcessLabel = "Retrieve results...";
                    component.addCommentMessage("Retrieve results from epanet");
                    //Retrieve the results
                    retrieveResultsEPANET(epanet);
                }
                catch (Exception exx)
                {
                    component.addError("Error: " + exx.Message);
                }
            }

            component.executeProcess = 100; 
            component.executeProcessLabel = "Ready";
            return component.messages;
        }


        /// <summary>
        /// The action number is turned back into a command title through getCommands, so the
        /// strings tested here must match the titles built there. Unmatched actions fall through to
        /// the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = base.component.getCommandKey(getCommands(), action);
            if (cmd.Equals("Import INP file"))
            {
                string filter = "INP files|*.INP";
                string filename = zenlelixActionCommand.OpenFileDialog(component, this, "Select a INP file", filter, "");
                // An empty file name from the dialog means nothing was chosen, so the import is
                // skipped, but the action still counts as handled.
                if (!filename.Equals(""))
                {
                    importINP(filename);
                }
                return true;
            }
            if (cmd.Equals("Run"))
            {
                zenlelixActionCommand p=new zenlelixActionCommand(component,sender);
                // run is passed as the delegate with mode 0, and the .rpt is then opened in the
                // internal text editor using the same path derivation as run.
                p.CalculateProcess("Run", new executeProcess2DelegateI(this.run), 0);
                zenlelixActionCommand.ShowInternalTextEditor(component, this, System.IO.Path.ChangeExtension(component.getActiveFileName(0), "rpt"));
                return true;
            }
            // Matched by substring rather than equality. The file goes next to the active file
            // with an .INP extension, and a message reports whether exportINP wrote it.
            if (cmd.Contains("Export"))
            {
                string filename = component.getActiveFileName(0);
                filename = System.IO.Path.ChangeExtension(filename, ".INP");
                if (!exportINP(filename))
                    zenlelixActionCommand.ShowMessage(component, this, "Impossibile salvare: " + filename);
                else
                    zenlelixActionCommand.ShowMessage(component, this, filename + " salvato con successo");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion
    }
}
