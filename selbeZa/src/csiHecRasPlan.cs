/*
 * Holds a HEC-RAS plan's title, short identifier and flow type as named variables read and written
 * through getVarS and setVar. TypeFlow appears in the property grid as a drop-down limited to
 * HECRAS._ListofTypeFlow by the nested converter. The object reports itself as single, and since
 * it defines no commands of its own, its actions are passed to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiHecRasPlan : csiObject
    {
        const string catGeneral = "A) General";

        public csiHecRasPlan(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Only this index-based constructor runs init; the plain constructor relies on the base
        /// alone.
        /// </summary>
        public csiHecRasPlan(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }


        /// <summary>
        /// A new empty dictionary on each call, so this object adds no commands to any view.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        public override string objectName()
        {
            return "HecRasPlan";
        }

        public override int csiType()
        {
            return 1208;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle()
        {
            return true;
        }

        public void fill (HECRAS.Plan plan)
        {

        }

        public void save (HECRAS.Plan plan)
        {

        }

        // Properties

        // A) Generale

        [DisplayName("Plan Title")]
        [Description("Plan Title")]
        [Category(catGeneral)]
        public string PlanTitle
        {
            get { return getVarS("PlanTitle"); }
            set { setVar("PlanTitle", value); }
        }

        [DisplayName("Short Identifier")]
        [Description("Short Identifier")]
        [Category(catGeneral)]
        public string ShortIdentifier
        {
            get { return getVarS("ShortIdentifier"); }
            set { setVar("ShortIdentifier", value); }
        }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive means the grid accepts only values from the supplied list, not free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the TypeFlow property receives a value list; any other property using this
                // converter gets null.
                if (context.PropertyDescriptor.Name.Equals("TypeFlow")) return new StandardValuesCollection(HECRAS._ListofTypeFlow);
                else return null;
            }
        }

        [DisplayName("Type Flow")]
        [Description("Type Flow")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string TypeFlow
        {
            // The first entry of HECRAS._ListofTypeFlow is passed as the default, so an empty list
            // would throw here.
            get { return getCheckString("TypeFlow", HECRAS._ListofTypeFlow [0]); }
            set { setVar("TypeFlow", value); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // With no commands defined, every action falls through to the base handler.
            string cmdKey = component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

}
