/*
 * Defines a link between a signal and a model element, each chosen from a drop-down in the
 * property grid. init refreshes the shared csiRTManager._ListofSignals with the names of the
 * component's Signal objects, and resets _ListofModel to a single entry. objStringConverter offers
 * these two arrays for Segnale and Elemento. Each getter falls back to the first entry of its
 * list, or to fixed text when the list is null or empty.
 */
using System.ComponentModel;
using System;

namespace selbeZa
{
    public class csiSignalModel : csiObject
    {
        /// <summary>
        /// Does not call init, so neither shared list is refreshed.
        /// </summary>
        public csiSignalModel(csiComponent component) : base(component, 0)
        {
        }

        public csiSignalModel(csiComponent component, int index) : base(component, index)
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

            // Replaces a static array on csiRTManager, so every reader of that list sees the
            // refreshed signal names.
            csiRTManager._ListofSignals = component.fillStringList(csiRTManager._ListofSignals, (int)csiTypes.Signal, "Nome", true);
            // Every init call discards whatever _ListofModel held before.
            _ListofModel = new string[] { "(non assegnato)" };
        }

        public override string objectName()
        {
            return "SignalModel";
        }

        public override string objectListName()
        {
            return "SignalsModel";
        }

        public override int csiType()
        {
            return (int)csiTypes.SignalModel;
        }

        public override int getIcon(int mode)
        {
            return csiIcons.iSignalModel;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // No validation: every value passes in every mode.
            return csiCheck.getTrue();
        }
        private class objStringConverter : StringConverter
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
                // Each property name selects its own array; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Segnale"))
                    return new StandardValuesCollection(csiRTManager._ListofSignals);
                else if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new StandardValuesCollection(csiSignalModel._ListofModel);
                else
                    return null;
            }
        }

        [Description("Segnale da collegare")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiSignalModel.objStringConverter))]
        public string Segnale
        {
            get
            {
                // Guards against a missing or empty signal list before indexing its first entry.
                if (!Equals(csiRTManager._ListofSignals,null) && csiRTManager._ListofSignals.Length>0)
                    return getCheckString("Segnale", csiRTManager._ListofSignals[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Segnale", value);
            }
        }
        [Description("Elemento da collegare")]
        [Category("A) Generale")]
        [TypeConverter(typeof(csiSignalModel.objStringConverter))]
        public string Elemento
        {
            get
            {
                // _ListofModel is null until some instance runs init, hence this check.
                if (!Equals(_ListofModel, null) && _ListofModel.Length > 0)
                    return getCheckString("Elemento", _ListofModel[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Elemento", value);
            }
        }

        /// <summary>
        /// Shared by all instances; set by init and read by the converter and by Elemento.
        /// </summary>
        public static string[] _ListofModel;
    }
}
