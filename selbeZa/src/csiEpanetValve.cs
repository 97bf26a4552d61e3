/*
 * Models a valve link in the network model on top of csiEpanetLink, with its values kept in a data
 * row that is read through getVarD and written through setVar. The static add creates the row,
 * applies defaults, sets the name and end nodes, then registers the object with the component, in
 * that order. getChartData maps chart modes 1 to 5 to result series names for
 * component.getSimulChartData. Tipo is limited to _ListofTipo through the nested converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiEpanetValve : csiEpanetLink
    {
        /// <summary>
        /// Does not call init; add uses this constructor and creates the data row itself.
        /// </summary>
        public csiEpanetValve(csiComponent component) : base(component) { }
        public csiEpanetValve(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false only the base constructor runs, and init is left to the caller.
        /// </summary>
        public csiEpanetValve(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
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
            return "EpanetValve";
        }
        public override string objectListName()
        {
            return "EpanetValves";
        }
        public override int csiType()
        {
            return 1108;
        }
        public override int getIcon(int mode)
        {
            return 299;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            return "Valve." + Name;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiEpanetValve obj = (csiEpanetValve)csiObj;
        }

        public override string[] getHideProperties()
        {
            // Length is appended to whatever the base list already holds; duplicates are not
            // checked.
            List<string> hideCols = new List<string>(base.getHideProperties());
            hideCols.Add("Length");
            return hideCols.ToArray();
        }

        static public csiEpanetValve add(csiComponent component, string Name, string StartNode, string EndNode)
        {
            csiEpanetValve obj = new csiEpanetValve(component);
            // The row is created before setDefault and the property setters, which all store their
            // values through setVar.
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.StartNode = StartNode;
            obj.EndNode = EndNode;

            // Registration comes last, once name and end nodes are filled in.
            component.addNewObject(obj);

            return obj;
        }

        public override string[] getChartList()
        {
            // Same order as the mode numbers handled in getChartData, from Flow for 1 to Status
            // for 5.
            string[] list = { "Flow", "Velocity", "Headloss", "Quality", "Status" };
            return list;
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            // Any mode outside 1 to 5 matches no branch, so null is returned.
            csiChartData cData = null;

            if (mode.mode == 1) cData = component.getSimulChartData(mode, this, "Flow");
            else if (mode.mode == 2) cData = component.getSimulChartData(mode, this, "Velocity");
            else if (mode.mode == 3) cData = component.getSimulChartData(mode, this, "Headloss");
            else if (mode.mode == 4) cData = component.getSimulChartData(mode, this, "Quality");
            else if (mode.mode == 5) cData = component.getSimulChartData(mode, this, "Status");

            return cData;
        }

        /// <summary>
        /// Allowed valve types. The first entry is the fallback passed to getCheckString in Tipo,
        /// and objStringConverter offers this same array as the dropdown.
        /// </summary>
        public static string[] _ListofTipo = { "PRV", "PSV", "PBV" };

        // Setting	
        [CategoryAttribute("A) General"), DisplayName("Settings")]
        [Description("Assegna una pressione da utilizzare con le valvole tipo PRV,PSV,PVB")]
        [SdMAttribute(uSdM.m, uSdM.m)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Settings
        {
            get
            {
                return getVarD("Settings");
            }
            set
            {
                setVar("Settings", value);
            }
        }

        // Velocity
        [CategoryAttribute("B) Results"), DisplayName("Velocity")]
        [Description("Velocity")]
        public double Velocity
        {
            get
            {
                return getVarD("Velocity");
            }
        }

        // Tipo
        [CategoryAttribute("A) General")]
        [Description("Tipo di valvola\nPRV: limita ad una pressione assegnata\nPSV: mantiene una pressione assegnata\nPVB: forza una perdita di pressione assegnata")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        // classe di conversione per la variabile Tipo
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                                                      ITypeDescriptorContext context)
            {
                // Supported and exclusive both return true, so the grid shows a closed list
                // instead of free text.
                return true;
            }

            public override bool GetStandardValuesExclusive(
                                               ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
                                               ITypeDescriptorContext context)
            {
                // Only a property named Tipo gets the list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }
    }
}
