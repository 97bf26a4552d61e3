/*
 * Represents one electrical circuit record whose properties read and write named fields of the
 * owning component's data through getVarS, getVarI, getVarD and setVar. Only Nome, Descrizione,
 * Quadro and Origine have setters; the calculation fields are read-only here. New circuits come
 * from add, which takes the index-0 object of type 604, creates a data row, applies defaults and
 * registers the object with the component. getCheck rejects a missing name, and on insert a name
 * already used by this type. find backs the list-selection editor on Quadro and Origine and turns
 * the chosen object into its link name.
 */
using System;

namespace selneNor {
    public class zenlelixCircuitoElettrico : zenlelixObject {
        public zenlelixCircuitoElettrico(zenlelixComponent component) : base(component) { }
        /// <summary>
        /// Runs init at once; the three-argument constructor lets the caller skip init by passing
        /// bInit false.
        /// </summary>
        public zenlelixCircuitoElettrico(zenlelixComponent component, int index) : base(component, index) {
            init();
        }
        public zenlelixCircuitoElettrico(zenlelixComponent component, int index, bool bInit)
            : base(component, index) { if (bInit) init(); }
        public override void init() {
            base.init();
        }
        public override void setDefault() {
            base.setDefault();
            // Defaults are copied from the object the component returns for this type. Nome is
            // assigned after the copy, so the copied name is replaced by the next generated one
            // with prefix "C" instead of duplicating a name that getCheck would reject on insert.
            copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "Nome", "C");
        }

        public override string objectName() { return "CircuitoElettrico"; }
        public override string objectListName() { return "Circuito"; }

        /// <summary>
        /// Must stay equal to the 604 used in add, because add casts the object returned for that
        /// number to this class.
        /// </summary>
        public override int zenlelixType() { return 604; }

        public override int getIcon(int mode) {
            return 1278;
        }
        /// <summary>
        /// Link names are the strings that find stores in reference fields; for example, Nome "C1"
        /// gives "Circuito.C1".
        /// </summary>
        public override string getLinkName() { return "Circuito." + Nome; }

        public static zenlelixCircuitoElettrico add(zenlelixComponent component, string Tipologia, string Alloggiamento) {
            // Index 0 is used as the working instance. Its row is created, filled by setDefault,
            // and only then handed to addNewObject.
            zenlelixCircuitoElettrico zenlelixC = (zenlelixCircuitoElettrico)component.getObject(604, 0);
            zenlelixC.createDataRow();

            zenlelixC.setDefault();
            component.addNewObject(zenlelixC);
            return zenlelixC;
        }

        public override zenlelixCheck getCheck(checkMode mode) {
            // Duplicates are only counted in insert mode, so a check in another mode accepts an
            // existing name. On insert, a duplicate is reported before an empty name.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            return zenlelixCheck.getTrue();
        }

        public override void copyFrom(zenlelixObject zenlelixObj) {
            base.copyFrom(zenlelixObj);
            zenlelixCircuitoElettrico cO = (zenlelixCircuitoElettrico)zenlelixObj;
        }

        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome {
            get { return getVarS("Nome"); }
            // The value is stored only if checkPrimaryKey accepts it. Otherwise showPrimaryKey is
            // called and the field keeps its old value.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Quadro elettrico")]
        [System.ComponentModel.Category("A) Generale")]
        public string Quadro {
            get { return getVarS("Quadro"); }
            set { setVar("Quadro", value); }
        }

        [System.ComponentModel.Editor(typeof(pellelixFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Dispositivo di origine")]
        [System.ComponentModel.Category("A) Generale")]
        public string Origine {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        /// <summary>
        /// This property and the calculation properties below have only getters, so this class only
        /// reads these stored values and never computes them.
        /// </summary>
        [System.ComponentModel.DisplayName("Numero terminali")]
        [System.ComponentModel.Description("Numero di terminali che fa capo al circuito")]
        [System.ComponentModel.Category("D) Calcolo")]
        public int NumTerminali {
            get { return getVarI("NumTerminali"); }
        }

        [System.ComponentModel.DisplayName("Potenza massima")]
        [System.ComponentModel.Description("Potenza massima richiesta o erogata")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pmax {
            get { return getVarD("Pmax"); }
        }
        [SdMAttribute(core.uSdM.amp, core.uSdM.amp)]
        [System.ComponentModel.DisplayName("Corrente di impiego")]
        [System.ComponentModel.Description("Corrente di impiego")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ib {
            get { return getVarD("Ib"); }
        }
        [SdMAttribute(core.uSdM.V, core.uSdM.V)]
        [System.ComponentModel.DisplayName("Caduta di tensione")]
        [System.ComponentModel.Description("Caduta di tensione")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DVc {
            get { return getVarD("DVc"); }
        }

        [SdMAttribute(core.uSdM.m, core.uSdM.m)]
        [System.ComponentModel.DisplayName("Lunghezza massima")]
        [System.ComponentModel.Description("Lunghezza massima del circuito")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lmax {
            get { return getVarD("Lmax"); }
        }

        public override string find(object sender, string varname, string value) {
            if (varname.Equals("Quadro")) {
                // The selection is cast to zenlelixQuadroElettrico. Cancelling yields null and
                // returns "", which clears the field. Any property other than Quadro or Origine
                // gets its current value back unchanged.
                zenlelixQuadroElettrico zenlelixD = (zenlelixQuadroElettrico)zenlelixActionCommand.SelectByListEditor(component, this,
                    "Seleziona elemento", 505, "", true);
                if (!Object.Equals(zenlelixD, null)) return zenlelixD.getLinkName();
                else return "";
            } else if (varname.Equals("Origine")) {
                // Same flow for Origine, but selecting among type 534 objects and casting to
                // zenlelixDispositivoElettrico.
                zenlelixDispositivoElettrico zenlelixD = (zenlelixDispositivoElettrico)zenlelixActionCommand.SelectByListEditor(component, this,
                    "Seleziona elemento", 534, "", true);
                if (!Object.Equals(zenlelixD, null)) return zenlelixD.getLinkName();
                else return "";
            } else return value;
        }
    }
}
