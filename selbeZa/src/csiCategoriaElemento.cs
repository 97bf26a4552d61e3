/*
 * Element category record whose name and code overrides answer the base object's queries;
 * Descrizione keeps no field and reads and writes the base's variable store under the key
 * "Descrizione".
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiCategoriaElemento : csiObject
    {
        /// <summary>
        /// No bInit constructor exists here, so neither constructor ever calls init.
        /// </summary>
        public csiCategoriaElemento(csiComponent component) : base(component,0)
        {
        }

        public csiCategoriaElemento(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "CategoriaElemento";
        }

        public override string objectListName()
        {
            return "Categorie Elemento";
        }

        public override int csiType()
        {
            return 105;
        }

        /// <summary>
        /// The Description attribute supplies the text that ComponentModel-based tools show for
        /// this property; the getter and setter share one key, so a value that is set is read back
        /// through getVarS.
        /// </summary>
        [Description("Descrizione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
    }
}
