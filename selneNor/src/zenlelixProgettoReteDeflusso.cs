/*
 * Defines a project object that is marked single and has no commands of its own; its one editable
 * setting, Selezione, is chosen from a fixed two-entry list. Both constructors keep the component
 * cast to zenlelixDefNet, and the object name, type number and icon are fixed overrides.
 * ProgettoReteDeflussoStringConverter serves the list from the same static array the Selezione
 * getter uses for its default, so the default and the drop-down always agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;

namespace selneNor
{
    public class zenlelixProgettoReteDeflusso : zenlelixObject
    {
        /// <summary>
        /// Typed copy of the base component, set by both constructors; the cast throws
        /// InvalidCastException when the component is not a zenlelixDefNet.
        /// </summary>
        private zenlelixDefNet _component;
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Shared by the Selezione default and the converter's drop-down; entry 0 is the default,
        /// so reordering the array changes the value a new object reports.
        /// </summary>
        public static string[] _ListofSelezione = {
            "Tutta la rete",
            "Esplora dati"
        };

        public zenlelixProgettoReteDeflusso(zenlelixComponent component) : base(component, 0)
        {
            _component = (zenlelixDefNet)component;
        }

        public zenlelixProgettoReteDeflusso(zenlelixComponent component, int index) : base(component, index)
        {
            _component = (zenlelixDefNet)component;
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override String objectName()
        {
            return "ProgettoReteDeflusso";
        }

        public override int zenlelixType()
        {
            return 3198;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1192;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> com = new Dictionary<string, zenlelixActionCommand>();
            return com;
        }

        [Description("Seleziona tutta la rete o una parte di essa")]
        [Category(catGenerale)]
        [TypeConverter(typeof(ProgettoReteDeflussoStringConverter))]
        public string Selezione
        {
            // Entry 0, "Tutta la rete", is passed to getCheckString as the default value.
            get { return getCheckString("Selezione", _ListofSelezione[0]); }
            set { setVar("Selezione", value); }
        }
        
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            var cmd = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #region Tools
        public override double calc(object sender, String varname, double value)
        {
            return value;
        }

        #endregion
    }
    internal class ProgettoReteDeflussoStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Matching is done on the type and property names as strings; any other type or
            // property gets null, and the grid then shows no list.
            if (context.PropertyDescriptor.ComponentType.Name == "zenlelixProgettoReteDeflusso")
            {
                if (context.PropertyDescriptor.Name == "Selezione")
                    return new TypeConverter.StandardValuesCollection(zenlelixProgettoReteDeflusso._ListofSelezione);
            }
            return null;
        }

    }
}
