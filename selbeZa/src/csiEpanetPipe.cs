/*
 * Models one pipe link of a water network. Its inputs and simulation results are stored and read
 * by string key through getVarD, getVarS and setVar, so the key strings used here must match
 * across the tooltip, charts, hidden list and table columns. add builds a pipe, gives it a data
 * row and defaults, sets its name and end nodes, and registers it with the component. getCommands
 * offers two read-only table commands with modes 1 and 2, and checkActionCommand fills in the
 * columns for those same modes. getChartData maps chart modes 1 to 3 to simulation series.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe che rappresenta una tubazione in una rete di distribuzione acqua
    /// </summary>
    public class csiEpanetPipe : csiEpanetLink
    {

        public csiEpanetPipe(csiComponent component) : base(component)
        {
        }

        public csiEpanetPipe(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Runs the base defaults first, then overrides the pipe inputs: diameter 60, roughness
        /// 100, length 20, status "Open".
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            Diameter = 60;
            Roughness = 100;
            Length = 20;
            InitialStatus = "Open";

            //forza il ripristino del simbolo grafico
            Stile = objectName();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            // The same string is assigned to Stile in setDefault, so changing it also changes the
            // default symbol.
            return "EpanetPipe";
        }

        public override string objectListName()
        {
            return "EpanetPipes";
        }

        public override int csiType()
        {
            // The type code is copied into each command's ot_type in getCommands.
            return 1106;
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // With numbers formatted to at most two decimals, a pipe P1 from N1 to N2 with length
            // 20 and diameter 60 gives "Pipe.P1 (N1-N2)", then "Lenght:20" and "Diameter:60" on
            // new lines, and a last line with its flow and velocity.
            string Out =  "Pipe."+Name + " (" + StartNode + "-" + EndNode +")";
                   Out += "\nLenght:" + Length.ToString("0.##");
                   Out += "\nDiameter:" + Diameter.ToString("0.##");
                   Out += "\nFlow:" + Flow.ToString("0.##") + " Velocity:" + Velocity.ToString("0.##");
            return Out;
        }

        public override void copyFrom(csiObject csiObj)
        {

            base.copyFrom(csiObj);

            csiEpanetPipe pipe = (csiEpanetPipe)csiObj;



        }

        public override string[] getHideProperties()
        {
            // Keeps the base entries and appends six more; duplicate names are not removed.
            List<string> d = new List<string>(base.getHideProperties());

            d.AddRange(new[] { "InitialStatus", "BulkCoeff", "WallCoeff", "ReactionRate", "Quality", "Status"});

            return d.ToArray();
        }

        public override string[] getTemaProperties()
        { 
            // The first entry is a "not assigned" choice, and the rest are property names.
            return new string[] { "(non assegnato)", "ID", "Diameter", "Length" ,"Roughness", "Headloss", "Velocity", "Flow"};
        }

        public static csiEpanetPipe add(csiComponent component, string Name, string StartNode, string EndNode)
        {

            csiEpanetPipe pipe = new csiEpanetPipe(component);
            pipe.createDataRow();
            // Name and the end nodes are assigned after setDefault, so the caller's values replace
            // whatever the defaults set for those three.
            pipe.setDefault();


            pipe.Name = Name;
            pipe.StartNode = StartNode;
            pipe.EndNode = EndNode;

            // The pipe is only added to the component here, after all its values are set.
            component.addNewObject(pipe, true);
            
            return pipe;
        }

        public override string[] getChartList()
        {
            return new string[] { "Flow", "Velocity", "Headloss"};
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData d = null;

            // Mode 1 maps to Flow, 2 to Velocity and 3 to Headloss, matching the order of
            // getChartList; any other mode returns null.
            if (mode.mode == 1)
                d = component.getSimulChartData(mode, this, "Flow");

            else if (mode.mode == 2)
                d = component.getSimulChartData(mode, this, "Velocity");

            else if (mode.mode == 3)
                d = component.getSimulChartData(mode, this, "Headloss");

            return d;
        }

        //commands
        public override Dictionary<string, csiActionCommand> getCommands()
        {

            Dictionary<string, csiActionCommand> d = base.getCommands();
            // A null result from the base is replaced by an empty dictionary, so the two adds
            // below always have a target.
            if (Equals(d, null)) d = new Dictionary<string, csiActionCommand>();

            //Table General - Commands to open recSet editor
            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            c.mode = 1; //tabella Geometry
            c.title = "Geometria";
            c.menu_group = "Tabelle";
            c.icon = 1104;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            // Commands are keyed by title, so Dictionary.Add throws if the base already holds a
            // "Geometria" or "Verifiche" entry.
            d.Add(c.title, c);

            //Table General - Commands to open recSet editor
            c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.bRO = true;
            c.ot_type = csiType();
            c.objID = ID;
            // The mode value is what checkActionCommand later reads to pick this table's columns.
            c.mode = 2; //tabella Flow e Velocity
            c.title = "Verifiche";
            c.menu_group = "Tabelle";
            c.icon = 1105;
            c.bDataListView = true;
            c.bListAction = true;
            c.bNoObjAction = true;
            d.Add(c.title, c);

            return d;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {

            if (ac.cmd == 1)
            {
                // Any mode of 1 or less, including 0 and negatives, gets the geometry columns.
                // Mode 2 adds the three result columns. Other modes, and commands whose cmd is not
                // 1, are returned unchanged.
                if (ac.mode <= 1)
                {
                    ac.columns = "Name;StartNode;EndNode;Length;Diameter"; 
                }
                else if (ac.mode == 2)
                {
                    ac.columns = "Name;StartNode;EndNode;Length;Diameter;Flow;Velocity;Headloss";
                }
            }

            return ac;
        }

        #region Properties
        #region Input parameter


        /// <summary>
        /// The meaning of the value depends on the headloss formula chosen in the options.
        /// </summary>
        [DisplayName("Roughness")]
        [Description("Roughness of the pipe\nScabrezza della tubazione\nDipende dalla formula adottata nelle opzioni")]
        [Category("A) General")]
        public double Roughness { get { return getVarD("Roughness"); }set { setVar("Roughness", value); } }

        //if pipe
        [DisplayName("Loss Coeff")]
        [Description("Loss Coeff of the pipe")]
        [Category("A) General")]
        public double LossCoeff { get { return getVarD("LossCoeff"); }set { setVar("LossCoeff", value); } }

         /// <summary>
         /// Set to "Open" by setDefault and listed among the hidden properties.
         /// </summary>
         [DisplayName("Initial Status")]
         [Description("Initial Status of the end node of the link\nStato iniziale della tubazione")]
         [Category("A) General")]
         public string InitialStatus { get { return getVarS("InitialStatus"); }set { setVar("InitialStatus", value); } }

        /// <summary>
        /// BulkCoeff and WallCoeff are both hidden through getHideProperties.
        /// </summary>
        [DisplayName("Bulk Coeff")]
        [Description("Bulk Coeff of the pipe")]
        [Category("A) General")]
        public double BulkCoeff { get { return getVarD("BulkCoeff"); }set { setVar("BulkCoeff", value); } }
        [DisplayName("Wall Coeff")]
        [Description("Wall Coeff of the pipe")]
        [Category("A) General")]
        public double WallCoeff { get { return getVarD("WallCoeff"); }set { setVar("WallCoeff", value); } }

        #endregion

        #region Ouput parameter

        /// <summary>
        /// The result properties have no setter, so they only reflect what has been stored under
        /// their keys elsewhere. Velocity is also used in the tooltip, the charts and the mode 2
        /// table.
        /// </summary>
        [DisplayName("Velocity")]
        [Description("Velocity")]
        [Category("B) Results")]
        public double Velocity { get { return getVarD("Velocity"); }}
        [DisplayName("Friction Factor")]
        [Description("Friction Factor")]
        [Category("B) Results")]
        public double FrictionFactor { get { return getVarD("FrictionFactor"); }}
        [DisplayName("Reaction Rate")]
        [Description("Reaction Rate")]
        [Category("B) Results")]
        public double ReactionRate { get { return getVarD("ReactionRate"); }}
        #endregion
        #endregion

    }
}
