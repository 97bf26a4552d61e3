/*
 * The defaults the component keeps for a registered object type (or alias): the default typology
 * category and typology of new objects, and the radix of their automatic names.
 */
namespace selbeZa
{
    public class csiTypeObject
    {
        public string defaultCategoriaTipologia = "";
        public string defaultTipologia = "";
        public string defaultRadixName = "";

        public csiTypeObject()
        {
        }

        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }

        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName)
            : this(defaultCategoriaTipologia, defaultTipologia)
        {
            this.defaultRadixName = defaultRadixName;
        }
    }
}
