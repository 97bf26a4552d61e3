/*
 * Wraps a HEC-RAS steady flow setup as a single-instance object. Its only editable value is a
 * Title kept in the base variable store. It defines no commands of its own, so every action ends
 * in the base class.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiHecRasSteadyFlow : csiObject
    {
        const string catGeneral = "A) General";

        /// <summary>
        /// Unlike the constructor taking an index, this one does not call init, so that setup is
        /// left to the caller.
        /// </summary>
        public csiHecRasSteadyFlow(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Runs init right after the base constructor, so an object created with an index is set up
        /// at once.
        /// </summary>
        public csiHecRasSteadyFlow(csiComponent component, int index) : base(component, index)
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
        /// A new empty dictionary is built on every call, so this class adds no commands to list or
        /// match.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }

        public override string objectName()
        {
            return "HecRasSteadyFlow";
        }

        public override int csiType()
        {
            return 1209;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        public override bool isSingle()
        {
            return true;
        }

        public void fill(HECRAS.Plan plan)
        {

        }

        public void save(HECRAS.Plan plan)
        {

        }

        // Properties

        // A) Generale

        [DisplayName("Title")]
        [Description("Title")]
        [Category(catGeneral)]
        public string Title
        {
            // Title is stored in the variable table under the key "Title", so reads and writes go
            // straight through getVarS and setVar.
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }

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
        /// The action and its arguments reach the base implementation unchanged, and its result is
        /// returned.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);


            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

}
