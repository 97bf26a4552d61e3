/*
 * Models a pipe link in the network. setDefault fills in its size, roughness, length and status,
 * and the tooltip shows its name, length and diameter. Numbered chart modes map to simulation
 * result series, and one table command gets its entry columns here. Every property reads and
 * writes base-class variable storage by string key. New pipes should come through add, which
 * prepares the row and defaults before registering the object with the component.
 */
using System;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiEpanetPipe : csiEpanetLink
    {

        #region constructor
        public csiEpanetPipe(csiComponent component) : base(component)
        {
        }
        public csiEpanetPipe(csiComponent component, int index) : base(component, index)
        {
        }
        #endregion

        /// <summary>
        /// Base defaults are applied first and then overridden with pipe values. LossCoeff,
        /// BulkCoeff and WallCoeff are not assigned here.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Diameter = 12;
            Roughness = 100;
            Length = 1000;
            InitialStatus = "Open";
        }

        public override void init()
        {
            base.init();
        }

        #region properties

        public override string objectName()
        {
            return "EpanetPipe";
        }
        public override string objectListName()
        {
            return "EpanetPipes";
        }

        public override int csiType()
        {
            return 1106;
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string s = "Pipe." + Name;
            // The "0.##" format drops trailing zeros and keeps at most two decimals, so a length
            // of 1000 shows as "1000" and 12.5 shows as "12.5".
            s = s + "\nLenght:" + Length.ToString("0.##");
            s = s + "\nDiameter:" + Diameter.ToString("0.##");
            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiEpanetPipe.
            csiEpanetPipe csiPip = (csiEpanetPipe)csiObj;
        }
        #endregion

        #region static methods

        /// <summary>
        /// createDataRow runs before setDefault and the name and node assignments. The pipe is
        /// handed to component.addNewObject only after all of them are set.
        /// </summary>
        public static csiEpanetPipe add(csiComponent component, string Name, string StartNode, string EndNode)
        {
            csiEpanetPipe obj = new csiEpanetPipe(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.StartNode = StartNode;
            obj.EndNode = EndNode;
            // Add Object
            component.addNewObject(obj);
            return obj;
        }

        #endregion

        public override string[] getChartList()
        {
            // The position of each entry matches a mode number in getChartData, counting from 1.
            // For example, "Friction" is fourth, so mode 4 requests the "FrictionFactor" series.
            return new string[] { "Flow", "Velocity", "Headloss", "Friction", "Reaction", "Quality", "Status" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // Any mode outside 1 to 7 leaves chartData null, and null is what the caller receives.
            csiChartData chartData = null;
            if (mode.mode == 1) chartData = component.getSimulChartData(mode, this, "Flow");
            if (mode.mode == 2) chartData = component.getSimulChartData(mode, this, "Velocity");
            if (mode.mode == 3) chartData = component.getSimulChartData(mode, this, "Headloss");
            if (mode.mode == 4) chartData = component.getSimulChartData(mode, this, "FrictionFactor");
            if (mode.mode == 5) chartData = component.getSimulChartData(mode, this, "ReactionRate");
            if (mode.mode == 6) chartData = component.getSimulChartData(mode, this, "Quality");
            if (mode.mode == 7) chartData = component.getSimulChartData(mode, this, "Status");
            // Return data
            return chartData;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                // Only command 1 in mode 0 gets this semicolon-separated column list. Every other
                // command is returned unchanged.
                if (ac.mode == 0) ac.columns = "Name;StartNode;EndNode;Length;Diameter";
            }
            return ac;
        }

        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diameter"), Description("Diameter of the pipe"), Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diameter
        {get { return getVarD("Diameter"); }set { setVar("Diameter", value); }}

        [DisplayName("Roughness"), Description("Roughness of the pipe"), Category("A) General")]
        public double Roughness
        { get { return getVarD("Roughness"); } set { setVar("Roughness", value); } }
        [DisplayName("Loss Coeff"), Description("Loss Coeff of the pipe"), Category("A) General")]
        public double LossCoeff
        { get { return getVarD("LossCoeff"); } set { setVar("LossCoeff", value); } }
        /// <summary>
        /// Stored as free text rather than a fixed set of values. setDefault writes "Open".
        /// </summary>
        [DisplayName("Initial Status"), Description("Initial Status of the end node of the link"), Category("A) General")]
        public string InitialStatus
        { get { return getVarS("InitialStatus"); } set { setVar("InitialStatus", value); } }
        [DisplayName("Bulk Coeff"), Description("Bulk Coeff of the pipe"), Category("A) General")]
        public double BulkCoeff
        { get { return getVarD("BulkCoeff"); } set { setVar("BulkCoeff", value); } }
        [DisplayName("Wall Coeff"), Description("Wall Coeff of the pipe"), Category("A) General")]
        public double WallCoeff
        { get { return getVarD("WallCoeff"); } set { setVar("WallCoeff", value); } }
        /// <summary>
        /// The result properties have getters only. Velocity, FrictionFactor and ReactionRate read
        /// the same keys that getChartData requests for modes 2, 4 and 5.
        /// </summary>
        [DisplayName("Velocity"), Description("Velocity"), Category("B) Results")]
        public double Velocity
        { get { return getVarD("Velocity"); } }
        [DisplayName("Friction Factor"), Description("Friction Factor"), Category("B) Results")]
        public double FrictionFactor
        { get { return getVarD("FrictionFactor"); } }
        [DisplayName("Reaction Rate"), Description("Reaction Rate"), Category("B) Results")]
        public double ReactionRate
        { get { return getVarD("ReactionRate"); } }

    }
}
