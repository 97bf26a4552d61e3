/*
 * Models a tank node of the water network. Its levels, elevation, diameter, minimum volume, volume
 * curve name and mixing model are named variables read and written through getVar and setVar, and
 * net inflow and actual elevation are exposed as read-only results. The static add method builds a
 * tank in order: data row, defaults, position, description, a fixed mixing model and tag, then
 * registration with the component. Mixing is edited as a closed drop-down filled from
 * EPANET._ListofMixingModels by the nested converter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetTank : csiEpanetNode
    {
        public csiEpanetTank(csiComponent component) : base(component) { }
        /// <summary>
        /// Only the constructor with an index calls init after the base constructor. add uses the
        /// one-argument constructor and prepares the object through createDataRow and setDefault
        /// instead.
        /// </summary>
        public csiEpanetTank(csiComponent component, int index) : base(component, index)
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
            return "EpanetTank";
        }
        public override string objectListName()
        {
            return "EpanetTank";
        }
        public override int csiType()
        {
            return 1105;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Tank." + Name;
        }

        /// <summary>
        /// Only name, position, description, tag and mixing are set here. Levels, elevation,
        /// diameter and volumes keep whatever createDataRow and setDefault left in them.
        /// </summary>
        static public csiEpanetTank add(csiComponent component, string Name, double X, double Y, string Description, string Tag)
        {
            csiEpanetTank obj = new csiEpanetTank(component);
            obj.createDataRow();
            obj.setDefault();

            obj.Name = Name;
            obj.X = X;
            obj.Y = Y;

            obj.Description = Description;
            // Mixing is stored explicitly as the text "Complete Mixing", so the new tank does not
            // depend on the fallback that the Mixing getter passes to getCheckString.
            obj.Mixing = "Complete Mixing";
            obj.Tag = Tag;

            component.addNewObject(obj);

            return obj;
        }

        public override string[] getChartList()
        {
            string[] list = { "NetInflow", "Elevation", "Pressure", "Quality" };
            return list;
        }
        /// <summary>
        /// Modes 1 to 4 follow the order of getChartList, so mode 3 returns the Pressure series.
        /// Mode 2 asks for the Elevation series, not ActualElevation, and any other mode returns
        /// null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cData = null;

            if (mode.mode == 1) cData = component.getSimulChartData(mode, this, "NetInflow");
            else if (mode.mode == 2) cData = component.getSimulChartData(mode, this, "Elevation");
            else if (mode.mode == 3) cData = component.getSimulChartData(mode, this, "Pressure");
            else if (mode.mode == 4) cData = component.getSimulChartData(mode, this, "Quality");

            return cData;
        }

        /// <summary>
        /// Only command 1 is changed: modes 0 and 1 both set the same four columns, and every other
        /// command or mode is returned unchanged.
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

        // Initial Level
        [CategoryAttribute("A) General"), DisplayName("Initial Level")]
        [Description("Initial Level")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double InitialLevel
        {
            // The three level properties, Elevation and Diameter carry the uSdM.m and uSdM.ft
            // pair, while MinimumVolume uses uSdM.mc and uSdM.cf. The setters store values as
            // given, with no check here that the minimum level lies below the maximum.
            get
            {
                return getVarD("InitialLevel");
            }
            set
            {
                setVar("InitialLevel", value);
            }
        }

        // Minimum Level
        [CategoryAttribute("A) General"), DisplayName("Minimum Level")]
        [Description("Minimum Level")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double MinimumLevel
        {
            get
            {
                return getVarD("MinimumLevel");
            }
            set
            {
                setVar("MinimumLevel", value);
            }
        }

        // Maximum Level
        [CategoryAttribute("A) General"), DisplayName("Maximum Level")]
        [Description("Maximum Level")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double MaximumLevel
        {
            get
            {
                return getVarD("MaximumLevel");
            }
            set
            {
                setVar("MaximumLevel", value);
            }
        }

        // Elevation
        [CategoryAttribute("A) General"), DisplayName("Elevation")]
        [Description("Elevation")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Elevation
        {
            get
            {
                return getVarD("Elevation");
            }
            set
            {
                setVar("Elevation", value);
            }
        }

        // Diameter
        [CategoryAttribute("A) General"), DisplayName("Diameter")]
        [Description("Diameter")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Diameter
        {
            get
            {
                return getVarD("Diameter");
            }
            set
            {
                setVar("Diameter", value);
            }
        }

        // MinimumVolume
        [CategoryAttribute("A) General"), DisplayName("Minimum Volume")]
        [Description("Minimum Volume")]
        [SdMAttribute(uSdM.mc, uSdM.cf)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double MinimumVolume
        {
            get
            {
                return getVarD("MinimumVolume");
            }
            set
            {
                setVar("MinimumVolume", value);
            }
        }

        // Curve Volume
        [CategoryAttribute("A) General"), DisplayName("Curve Volume")]
        [Description("Curve Volume")]
        public string CurveVolume
        {
            get
            {
                // CurveVolume holds only a curve name as text. Unlike the pump's Curve property it
                // has no editor attribute, so the grid edits it as plain text.
                return getVarS("CurveVolume");
            }
            set
            {
                setVar("CurveVolume", value);
            }
        }

        // Mixing
        [CategoryAttribute("A) General"), DisplayName("Mixing")]
        [Description("Mixing")]
        [TypeConverter(typeof(objStringConverter))]
        public string Mixing
        {
            get
            {
                // getCheckString receives the first entry of EPANET._ListofMixingModels as its
                // fallback value, the same list the converter offers.
                return getCheckString("Mixing", EPANET._ListofMixingModels[0]);
            }
            set
            {
                setVar("Mixing", value);
            }
        }

        // Net Inflow
        [CategoryAttribute("B) Results"), DisplayName("Net Inflow")]
        [Description("Net Inflow")]
        public double NetInflow
        {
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
            // ActualElevation shares the display name Elevation with the editable Elevation
            // property, but it sits in the B) Results category and has no setter, so the grid
            // shows it read-only.
            get
            {
                return getVarD("ActualElevation");
            }
        }

        // classe di conversione per la variabile Mixing
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                                                      ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Returning true makes the list closed, so the grid lets the user pick only from the
            /// standard values rather than type free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(
                                               ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
                                               ITypeDescriptorContext context)
            {
                // Only a property named Mixing gets the EPANET._ListofMixingModels entries. Any
                // other property using this converter gets null and so no list.
                if (context.PropertyDescriptor.Name.Equals("Mixing"))
                    return new StandardValuesCollection(EPANET._ListofMixingModels);
                else
                    return null;
            }
        }
    }
}
