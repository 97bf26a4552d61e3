using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixSensor : zenlelixObject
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
                if(!object.Equals(zenlelixRTManager._ListofSignals,null) && zenlelixRTManager._ListofSignals.Length>0)
                    return getCheckString("Segnale",zenlelixRTManager._ListofSignals[0]); 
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
                if (context.PropertyDescriptor.Name.Equals("Segnale"))
                    return new StandardValuesCollection(zenlelixRTManager._ListofSignals);
                return null;
            }
        }

        public zenlelixSensor(zenlelixComponent component)
            : base(component, 0)
        {
        }
        public zenlelixSensor(zenlelixComponent component, int index)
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
            zenlelixRTManager._ListofSignals = component.fillStringList(zenlelixRTManager._ListofSignals, 375, "Nome", true);
        }

        public override string objectName() { return "Sensor"; }
        public override string objectListName() { return "Sensors"; }
        public override int zenlelixType() { return 376; }
        public override int getIcon(int mode) { return 463; }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

    }
}
