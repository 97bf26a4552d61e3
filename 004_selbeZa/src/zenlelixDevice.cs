using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixDevice : zenlelixObject
    {
        #region Proprietà dell'oggetto
        [Description("Nome del device")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        #endregion

        public zenlelixDevice(zenlelixComponent component)
            : base(component, 0)
        {
        }
        public zenlelixDevice(zenlelixComponent component, int index)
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
        }

        public override string objectName() { return "Device"; }
        public override string objectListName() { return "Devices"; }
        public override int zenlelixType() { return 377; }
        public override int getIcon(int mode) { return 463; }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

    }
}
