/*
 * Lets a signal and an element be picked from closed drop-down lists in a property grid, with the
 * choices held in shared static arrays rather than per object. init fills the shared signal list
 * from the component's data and resets the element list to a single placeholder entry, so the
 * getters and the nested converter see meaningful lists only after some instance has run init.
 * When a list is null or empty, a getter returns the placeholder text without reading the stored
 * value.
 */
using System;
using System.ComponentModel;

namespace selneNor
{
    public class csiSignalModel : csiObject
    {
        /// <summary>
        /// Element choices shared by every instance; init replaces it with a one-entry array
        /// holding only the placeholder, so until it is refilled the Elemento drop-down offers just
        /// that entry.
        /// </summary>
        public static string[] _ListofModel = null;

        /// <summary>
        /// Unlike the indexed constructor, this one skips init, so the shared lists are not
        /// refreshed.
        /// </summary>
        public csiSignalModel(csiComponent component) : base(component) { }

        public csiSignalModel(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // The current shared array is handed to fillStringList and its result replaces it, so
            // every instance's init rebuilds the list that all instances read.
            csiRTManager._ListofSignals = this.component.fillStringList(csiRTManager._ListofSignals, 375, "Nome", true);
            _ListofModel = new string[] { "(non assegnato)" };
        }

        public override string objectName()
        {
            return "SignalModel";
        }
        public override String objectListName()
        {
            return "SignalsModel";
        }
        public override int csiType()
        {
            return 613;
        }

        public override int getIcon(int mode)
        {
            return 463;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Segnale da collegare"), TypeConverter(typeof(objStringConverter))]
        public string Segnale
        {
            get
            {
                // With at least one signal, the first one is passed to getCheckString as its
                // second argument; with a null or empty list, the placeholder is returned and the
                // stored "Segnale" value is not read.
                if (csiRTManager._ListofSignals != null && csiRTManager._ListofSignals.Length != 0)
                    return this.getCheckString("Segnale", csiRTManager._ListofSignals[0]);
                else
                    return "(non assegnato)";
            }
            set { this.setVar("Segnale", value); }
        }

        [CategoryAttribute("A) Generale"), DescriptionAttribute("Elemento da collegare"), TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            get
            {
                if (_ListofModel != null && _ListofModel.Length != 0)
                    return this.getCheckString("Elemento", _ListofModel[0]);
                else
                    return "(non assegnato)";
            }
            set { this.setVar("Elemento", value); }
        }
        /// <summary>
        /// Marks both string properties as a closed list, so the grid only accepts values from the
        /// array returned for that property.
        /// </summary>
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
                // Chooses the array by the name of the property being edited, so one converter
                // serves both Segnale and Elemento; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Segnale"))
                    return new StandardValuesCollection(csiRTManager._ListofSignals);
                else if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(_ListofModel);
                return null;
            }
        }
    }
}
