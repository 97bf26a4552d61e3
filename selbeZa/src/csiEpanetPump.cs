/*
 * Models a pump link in a water network and keeps its Power, Speed, Curve and Pattern settings as
 * named variables read and written through the base class's getVar and setVar accessors. Compared
 * with the base link, it hides Length and Diameter from the property grid, sends Curve lookups to
 * a list picker, and maps chart modes to simulation result series. The static add method builds a
 * complete pump in order: it creates the data row, applies defaults, assigns the nodes and
 * settings, and then registers the pump with the component.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiEpanetPump : csiEpanetLink
    {
        #region Constructor
        public csiEpanetPump(csiComponent component) : base(component) { }
        public csiEpanetPump(csiComponent component, int index) : base(component, index) { }
        public csiEpanetPump(csiComponent component, int index, bool bInit) : base(component, index) { }
        #endregion

        #region csiObject members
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
            return 1107;
        }

        public override int getIcon(int mode)
        {
            return 300;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Pump." + Name;
        }
        #endregion

        #region Parameter and Var
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [DisplayName("Power")]
        [Description("Power")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Power
        {
            get { return getVarD("Power"); }
            set { setVar("Power", value); }
        }

        [DisplayName("Speed")]
        [Description("Speed")]
        [Category("A) General")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Speed
        {
            get { return getVarD("Speed"); }
            set { setVar("Speed", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Curve")]
        [Description("Pump Curve")]
        [Category("A) General")]
        public string Curve
        {
            get { return getVarS("Curve"); }
            set { setVar("Curve", value); }
        }

        [DisplayName("Pattern")]
        [Description("Pattern")]
        [Category("A) General")]
        public string Pattern
        {
            get { return getVarS("Pattern"); }
            set { setVar("Pattern", value); }
        }
        #endregion

        #region override
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiEpanetPump obj = (csiEpanetPump)csiObj;
        }

        /// <summary>
        /// Starts from a copy of the base list, so the base link's hidden properties stay hidden
        /// and Length and Diameter are added to them.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lstProp = new List<string>(base.getHideProperties());

            lstProp.AddRange(new string[]{
                "Length", "Diameter",
            });

            return lstProp.ToArray();
        }

        /// <summary>
        /// The property grid calls this method when the user asks to look up a value, and the value
        /// it returns becomes the property's new value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            // The match uses EndsWith, so any variable whose name ends in Curve opens the curve
            // picker, not only the Curve property itself.
            if (varname.EndsWith("Curve"))
            {
                // The selected object is cast to csiCurveTab, and the pump stores that curve's
                // Nome rather than a reference to the curve.
                csiCurveTab obj = (csiCurveTab)csiActionCommand.SelectByListEditor(component,
                      this, "Seleziona curva", (int)csiTypes.CurveTab, "", true);
                // A null result means nothing was picked, and the earlier value is returned so the
                // property does not change.
                if (obj != null)
                    return obj.Nome;
                else
                    return value;
            }

            return base.find(sender, varname, value);
        }
        #endregion

        #region Encapsulating Method to add a new object and init it
        /// <summary>
        /// Hides the base add with new, so calling add on this class creates and returns a pump.
        /// </summary>
        public static new csiEpanetPump add(csiComponent component, string Name,
            string StartNode, string EndNode, double Power, double Speed, string Pattern)
        {
            // first, create a no INIT object
            csiEpanetPump item = new csiEpanetPump(component);
            // The data row is created first so that the defaults and the property setters that
            // follow have a row to write to.
            item.createDataRow();

            // Some initial default value.
            item.setDefault();

            // Now update data.

            // manually insert
            item.Name = Name;
            // The node names are stored exactly as given, and nothing here checks that the nodes
            // exist.
            item.StartNode = StartNode;
            item.EndNode = EndNode;

            item.Power = Power;
            item.Speed = Speed;
            item.Pattern = Pattern;

            // The pump is registered only after all its fields are set, so the component never
            // holds a half-filled pump.
            component.addNewObject(item);

            return item;
        }
        #endregion

        #region Epanet Chart Utility
        public override string[] getChartList()
        {
            return new string[] { "Flow", "Headloss", "Quality", "Status" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = null;
            // Modes 1 to 4 follow the order of getChartList, so mode 2 returns the Headloss
            // series. Any other mode, including 0, returns null.
            if (mode.mode == 1)
                data = component.getSimulChartData(mode, this, "Flow");
            else if (mode.mode == 2)
                data = component.getSimulChartData(mode, this, "Headloss");
            else if (mode.mode == 3)
                data = component.getSimulChartData(mode, this, "Quality");
            else if (mode.mode == 4)
                data = component.getSimulChartData(mode, this, "Status");

            return data;
        }
        #endregion
    }
}
