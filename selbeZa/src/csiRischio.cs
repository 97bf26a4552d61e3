/*
 * Defines the Rischio record on csiObject: its display names, a type code and a Nome field kept in
 * the base's variable store.
 */
using System;
using System.ComponentModel;

namespace selbeZa {
    public class csiRischio: csiObject{
        /// <summary>
        /// Same as the indexed constructor with index 0.
        /// </summary>
        public csiRischio(csiComponent component) : base(component, 0) {
        }
        public csiRischio(csiComponent component, Int32 index) : base(component, index) {
        }
        public override string objectName(){
            return "Rischio";
        }
        public override string objectListName(){
            return "Rischi";
        }
        public override Int32 csiType(){
            return 138;
        }
        [Description("Nome"), Category("A) Generale")]
        [Position(1, 1, 1)]
        public String Nome {
            get { return getVarS("Nome"); }
            // Writes only when checkPrimaryKey accepts the value; otherwise showPrimaryKey runs
            // and the old value stays.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
    }
}
