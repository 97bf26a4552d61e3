namespace selbeZa {
    public class zenlelixValvolaIdrico : zenlelixFlowController {

        public zenlelixValvolaIdrico(zenlelixComponent component) : base(component) {
        }
        public zenlelixValvolaIdrico(zenlelixComponent component, int index) : base(component, index,false) {
            init();
        }
        public zenlelixValvolaIdrico(zenlelixComponent component, int index, bool bInit) : base(component, index,bInit) {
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
            Nome=component.getNextName(zenlelixType(), "");
        }

        public override string objectName() {
            return "ValvolaIdrico";
        }
        public override string objectListName() {
            return "ValvolaIdrici";
        }

        public override int zenlelixType() {
            return (int)e_ot_type.zenlelixValvolaIdrico;
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            switch (ac.cmd) {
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
