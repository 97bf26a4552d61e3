/*
 * Device record with a single stored property, Nome, whose insert check refuses an empty name.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiDevice : csiObject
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

        /// <summary>
        /// Fixes the index at 0 and, unlike the indexed constructor, skips init.
        /// </summary>
        public csiDevice(csiComponent component)
            : base(component, 0)
        {
        }
        public csiDevice(csiComponent component, int index)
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
        public override int csiType() { return 377; }
        public override int getIcon(int mode) { return 463; }
        /// <summary>
        /// Only insertion is checked: an empty Nome is rejected with a message, while every other
        /// mode or any non-empty name passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && (Nome.Equals("")))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }

    }
}
