/*
 * Exposes one name property stored in the base class's variables, guarding writes with a
 * primary-key check.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.Forms;
using selneNor.Dialogs;

namespace selneNor {
    public class csiRischio : csiObject {
        /// <summary>
        /// Defaults the index to 0.
        /// </summary>
        public csiRischio(csiComponent component) : base(component, 0) { }
        public csiRischio(csiComponent component, Int32 index) : base(component, index) { }
        public override string objectName() { return "Rischio"; }
        public override string objectListName() { return "Rischi"; }

        public override Int32 csiType() { return 138; }

        /// <summary>
        /// A rejected value is never stored; showPrimaryKey is called instead and the old name
        /// stays.
        /// </summary>
        [Description("Nome"), Category("A) Generale"), Position(1, 1, 1)]
        public String Nome { get { return getVarS("Nome"); } set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); } }
    } // csiRischio
} // namespace selneNor
