/*
 * Hydraulic valve object built on the flow controller: it supplies only its type code, object and
 * list names, a default name and the column list for one command, and leaves all other behaviour
 * to the base class.
 */
namespace selbeZa {
    public class csiValvolaIdrico : csiFlowController {

        public csiValvolaIdrico(csiComponent component) : base(component) {
        }
        /// <summary>
        /// The base receives false and init is called here instead, so this overload always
        /// initialises, while the three-argument overload does so only when bInit is true.
        /// </summary>
        public csiValvolaIdrico(csiComponent component, int index) : base(component, index,false) {
            init();
        }
        public csiValvolaIdrico(csiComponent component, int index, bool bInit) : base(component, index,bInit) {
            if (bInit) init();
        }
        //----------------------------------------------------------------------------------
        // Copia delle proprietà
        //----------------------------------------------------------------------------------
        public override void init() {
            base.init();
        }
        //----------------------------------------------------------------------------------
        // Metodi 
        //----------------------------------------------------------------------------------
        public override void setDefault() {
            // Inizializza tutti i campi interni all'oggetto
            base.setDefault();
            // Il default di Nome è una stringa vuota
            Nome=component.getNextName(csiType(), "");
        }

        public override string objectName() {
            return "ValvolaIdrico";
        }
        public override string objectListName() {
            return "ValvolaIdrici";
        }

        public override int csiType() {
            // The same code is passed to getNextName in setDefault.
            return e_ot_type.csiValvolaIdrico;
        }
        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            switch (ac.cmd) {
                // Only command 1 in mode 0 is changed, by setting its semicolon-separated column
                // names; any other command is returned untouched.
                case 1:
                    if (ac.mode == 0) {
                        ac.columns = "Nome;Tipologia;Stile";
                    }
                    break;
            }
            return ac;
        }
    }
}
