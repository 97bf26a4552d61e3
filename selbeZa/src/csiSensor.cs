/*
 * Holds a named sensor with an optional device and a signal. The signal is chosen from
 * csiRTManager._ListofSignals, a static list that each init refills from the "Nome" values of the
 * component's objects of another type. The Segnale getter and the nested converter both read that
 * list, so what a sensor shows depends on the most recent init.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSensor : csiObject
    {
        #region Proprietà dell'oggetto
        [Description("Nome del sensore")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Segnale del sensore")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Segnale
        {
            get { 
                // When the signal list is null or empty, the getter returns "(non assegnato)"
                // whatever is stored. Otherwise the stored value is checked with the first signal
                // passed as the alternative.
                if(!object.Equals(csiRTManager._ListofSignals,null) && csiRTManager._ListofSignals.Length>0)
                    return getCheckString("Segnale",csiRTManager._ListofSignals[0]); 
                return "(non assegnato)";
            }
            set { setVar("Segnale", value); }
        }

        [Description("Eventuale device a cui appartiene il sensore")]
        [Category("A) Generale")]
        public string Device
        {
            get { return getVarS("Device"); }
            set { setVar("Device", value); }
        }
        #endregion

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return (true); }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return (true); }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Exclusive standard values limit Segnale to the current signal list; any other
                // property gets null.
                if (context.PropertyDescriptor.Name.Equals("Segnale"))
                    return new StandardValuesCollection(csiRTManager._ListofSignals);
                return null;
            }
        }

        /// <summary>
        /// This constructor uses index 0 and does not call init, so the signal list is not
        /// refreshed.
        /// </summary>
        public csiSensor(csiComponent component)
            : base(component, 0)
        {
        }
        public csiSensor(csiComponent component, int index)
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
            csiRTManager._ListofSignals = component.fillStringList(csiRTManager._ListofSignals, 375, "Nome", true);
        }

        public override string objectName() { return "Sensor"; }
        public override string objectListName() { return "Sensors"; }
        public override int csiType() { return 376; }
        public override int getIcon(int mode) { return 463; }
        public override csiCheck getCheck(checkMode mode)
        {
            // Only insert mode checks the name; every other mode passes.
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

    }
}
