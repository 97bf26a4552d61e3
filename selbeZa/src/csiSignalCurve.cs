/*
 * Defines a curve element that refers to one signal by name, chosen in a property grid from the
 * static _ListofSignal. init rebuilds that list from the component, so all instances share the
 * list built last, and the dropdown and the getter default both read from it.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSignalCurve : csiElement
    {
        public static string[] _ListofSignal = null;
        #region Proprietà dell'oggetto
        [Description("Signal")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Signal
        {
            // The first entry of the shared list is the default passed to getCheckString.
            get { return getCheckString("Signal",_ListofSignal[0]); }
            set { setVar("Signal", value); }
        }

        #endregion
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Only a property named Signal gets the list; any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("Signal"))
                    return new StandardValuesCollection(_ListofSignal);
                return null;
            }
        }
        public csiSignalCurve(csiComponent component)
            : base(component, 0)
        {
        }
        public csiSignalCurve(csiComponent component, int index)
            : base(component, index)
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
            // The list is static, so each indexed construction rebuilds it for every curve; the
            // single-argument constructor skips init and leaves the list as it was.
            csiSignalCurve._ListofSignal = component.fillStringList(csiSignalCurve._ListofSignal, 616, "Nome", true);
        }

        public override string objectName() { return "SignalCurve"; }
        public override string objectListName() { return "SignalCurve"; }
        public override int csiType() { return 617; }
        public override int getIcon(int mode) { return 463; }
    }
}
