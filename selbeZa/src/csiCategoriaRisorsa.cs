/*
 * Wraps one resource category whose single attribute, Descrizione, lives in the inherited variable
 * store through getVarS and setVar. The identity overrides tie the record to its component, and
 * getCheck asks that component for a data count before an insert.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaRisorsa : csiObject
    {
        #region Construct

        /// <summary>
        /// Passes index 0 to the base constructor, while the second overload lets the caller choose
        /// the index.
        /// </summary>
        public csiCategoriaRisorsa(csiComponent component) : base(component, 0) { }

        public csiCategoriaRisorsa(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CategoriaRisorsa"; }
        public override string objectListName() { return "CategorieRisorsa"; }
        public override int csiType() { return 326; }

        public override string getPropKeyName() { return "Descrizione"; }

        /// <summary>
        /// Restituisce l'indice dell'icona
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1037;
        }

        /// <summary>
        /// Copia da un oggetto tutti gli attributi
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            // A non-category argument makes this cast throw InvalidCastException before anything
            // is copied.
            csiCategoriaRisorsa csiObjCateg = (csiCategoriaRisorsa)csiObj;
            Descrizione = csiObjCateg.Descrizione;
        }

        /// <summary>
        /// Verifica che la descrizione sia assegnata e, in inserimento, non già esistente
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate test comes first and runs only in insert mode, so any positive count
            // for this type code and description fails before the empty test.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }

        #endregion

        #region metodi pubblici

        public override string ToString()
        {
            return Descrizione;
        }

        #endregion

        #region Proprietà

        [Description("Descrizione")]
        public string Descrizione
        {
            // Uses the same variable key that getPropKeyName returns.
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        #endregion


    }
}
