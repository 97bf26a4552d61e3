/*
 * Models a reservoir node of the water network. It keeps its total head and head pattern as named
 * variables through the getVar and setVar accessors, and exposes simulation results as read-only
 * values. The static add method builds a reservoir in order: it creates the data row, applies
 * defaults, sets position and settings, and then registers the reservoir with the component. Chart
 * modes are mapped by number to simulation result series.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetReservoir : csiEpanetNode
    {
        public csiEpanetReservoir(csiComponent component) : base(component) { }
        /// <summary>
        /// Only this constructor calls init after the base constructor. The one-argument
        /// constructor used by add does not, and add relies on createDataRow and setDefault
        /// instead.
        /// </summary>
        public csiEpanetReservoir(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        // chiamato alla fine dell'inizializzazione
        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "EpanetReservoir";
        }
        public override string objectListName()
        {
            return "EpanetReservoir";
        }
        public override int csiType()
        {
            return 1104;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }

        /// <summary>
        /// The head is formatted with at most two decimals and no trailing zeros, so a head of 12.5
        /// shows as "12.5" and 3.0 shows as "3".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string res = "Reservoir." + Name;
            res += "\nHead: " + TotaleHead.ToString("0.##");
            return res;
        }

        static public csiEpanetReservoir add(csiComponent component, string Name, double X, double Y, string Description, string Tag, double TotaleHead, string HeadPattern)
        {
            csiEpanetReservoir obj = new csiEpanetReservoir(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;

            obj.Description = Description;
            obj.Tag = Tag;
            obj.TotaleHead = TotaleHead;
            obj.HeadPattern = HeadPattern;

            // Registration comes last, after every field is set, so the component receives a
            // complete reservoir.
            component.addNewObject(obj);

            return obj;
        }

        public override string[] getChartList()
        {
            string[] list = { "Demand", "Elevation" };
            return list;
        }
        /// <summary>
        /// Mode 1 requests the NetInflow series and mode 2 the ActualElevation series, in the order
        /// of getChartList. Any other mode, including 0, returns null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cData = null;

            if (mode.mode == 1) cData = component.getSimulChartData(mode, this, "NetInflow");
            else if (mode.mode == 2) cData = component.getSimulChartData(mode, this, "ActualElevation");

            return cData;
        }

        /// <summary>
        /// Only command 1 is changed, and its modes 0 and 1 both get the same column list. Other
        /// commands and modes come back untouched.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        { 
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Name;X;Y;Elevation";
                else if (ac.mode == 1) ac.columns = "Name;X;Y;Elevation";
            }
            return ac;
        }

        // Totale Head

        [CategoryAttribute("A) General"), DisplayName("Totale Head")]
        [Description("Totale Head")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double TotaleHead
        {
            get
            {
                return getVarD("TotaleHead");
            }
            set
            {
                setVar("TotaleHead", value);
            }
        }

        // HeadPattern
        [CategoryAttribute("A) General"), DisplayName("Head Pattern")]
        [Description("Head Pattern")]
        public string HeadPattern
        {
            get
            {
                return getVarS("HeadPattern");
            }
            set
            {
                setVar("HeadPattern", value);
            }
        }

        // Net Inflow
        [CategoryAttribute("B) Results"), DisplayName("Net Inflow")]
        [Description("Net Inflow")]
        public double NetInflow
        {
            // NetInflow and ActualElevation have only getters, so the property grid shows these
            // results as read-only.
            get
            {
                return getVarD("NetInflow");
            }
        }

        // Actual elevation
        [CategoryAttribute("B) Results"), DisplayName("Elevation")]
        [Description("Elevation")]
        public double ActualElevation
        {
            get
            {
                return getVarD("ActualElevation");
            }
        }
    }
}
