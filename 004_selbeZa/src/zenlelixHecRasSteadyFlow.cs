using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixHecRasSteadyFlow : zenlelixObject
    {
        const string catGeneral = "A) General";

        public zenlelixHecRasSteadyFlow(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixHecRasSteadyFlow(zenlelixComponent component, int index) : base(component, index)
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


        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();
            return commands;
        }

        public override string objectName()
        {
            return "HecRasSteadyFlow";
        }

        public override int zenlelixType()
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

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);


            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

}
