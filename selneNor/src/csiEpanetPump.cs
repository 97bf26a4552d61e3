/*
 * Models a pump link in the water network, keeping its four settings as named values through the
 * base class's getVarD, getVarS and setVar accessors and showing them under one property-grid
 * category. The static factory builds a pump by creating its data row, applying defaults, filling
 * every field and registering it with the owning component. Charts map each chart mode to a single
 * simulation result series fetched from that component.
 */
using System.Windows.Forms;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class csiEpanetPump : csiEpanetLink
    {
        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Power"), Description("Power"),
        Category("A) General"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Power
        {
            // The getter and setter share the key "Power"; renaming one without the other would
            // lose the stored value.
            get { return getVarD("Power"); }
            set { setVar("Power", value); }
        }
        /// <summary>
        /// Head and Pattern are kept as strings, unlike Power and Speed, and have no type
        /// converter.
        /// </summary>
        [DisplayName("Head"), Description("Head"),
        Category("A) General")]
        public string Head
        {
            get { return getVarS("Head"); }
            set { setVar("Head", value); }
        }
        [DisplayName("Speed"), Description("Speed"),
        Category("A) General"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Speed
        {
            get { return getVarD("Speed"); }
            set { setVar("Speed", value); }
        }
        [DisplayName("Pattern"), Description("Pattern"),
        Category("A) General")]
        public string Pattern
        {
            get { return getVarS("Pattern"); }
            set { setVar("Pattern", value); }
        }
        
        public csiEpanetPump(csiComponent component) : base(component)
        {
        }

        public csiEpanetPump(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Adds nothing pump-specific, so defaults come only from the base link.
        /// </summary>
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
            return "EpanetPump";
        }
        public override string objectListName()
        {
            return "EpanetPumps";
        }
        public override int csiType()
        {
            return (int)csiObjectType.TEpanetPump;
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcon.I_EpanetPump;
        }
        //!!! super important to instantiate the constructor using the current csicomponent
        //otherwise it will end up adding a brand new csi instead (new params)
        public static csiEpanetPump add(csiComponent component, string Name, string StartNode, string EndNode, double Power, string Head, double Speed, string Pattern)
        {
            csiEpanetPump obj = new csiEpanetPump(component);
            // The row is created first and setDefault runs before the assignments, so defaults
            // never overwrite the caller's arguments.
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.StartNode = StartNode;
            obj.EndNode = EndNode;
            obj.Power = Power;
            obj.Head = Head;
            obj.Speed = Speed;
            obj.Pattern = Pattern;
            // Registration happens only after every field is set, so the component receives a
            // fully filled pump.
            component.addNewObject(obj);
            return obj;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // The mode is ignored; a pump named P1 shows "Pump.P1".
            string label = "Pump." + Name;
            return label;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiEpanetPump csiEpanetPump = (csiEpanetPump)csiObj;
        }
        public override string[] getChartList()
        {
            return new string[] { "Flow", "Headloss", "Quality", "Status" };
        }
       
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData chData = null;
            // Time selects Flow, Distance selects Headloss, History selects Quality and Magnitude
            // selects Status; any other mode leaves chData null, and that null is returned.
            if (mode.mode == (int)csiChartMode.EChartMode.Time)
                chData = component.getSimulChartData(mode, this, "Flow");
            else if(mode.mode == (int)csiChartMode.EChartMode.Distance)
                chData = component.getSimulChartData(mode, this, "Headloss");
            else if (mode.mode == (int)csiChartMode.EChartMode.History)
                chData = component.getSimulChartData(mode, this, "Quality");
            else if (mode.mode == (int)csiChartMode.EChartMode.Magnitude)
                chData = component.getSimulChartData(mode, this, "Status");

            return chData;
        }

    }
}
