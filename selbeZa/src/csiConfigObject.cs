/*
 * Holds configuration for one object type: default category, typology and radix name for new
 * items, the ot_type number, a set of on/off options, and a list of csiObjectAccess entries. The
 * constructors fill only the default strings, and every other field keeps its initializer until it
 * is set.
 */
using System.Collections.Generic;

namespace selbeZa
{
    public class csiConfigObject
    {
        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;
        public string typename = "";
        public int ot_type = 0;
        public bool bStile = false;
        public bool bStileUpdate = false;
        public bool bEtichetta = false;
        public bool bTema = false;
        public bool bComputo = false;
        public bool bVoceConfig = false;
        public bool bParametroConfig = false;
		public bool bExplore = false;
		public List<csiObjectAccess> accesslist = new List<csiObjectAccess>();

        public bool bCheckSingle = false;

        /// <summary>
        /// Leaves all three default strings null.
        /// </summary>
        public csiConfigObject()
        {

        }

        /// <summary>
        /// With only a typology given, the category defaults to "Varie" and the radix name stays
        /// null.
        /// </summary>
        public csiConfigObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            this.defaultCategoriaTipologia = "Varie";
        }

        public csiConfigObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }

        public csiConfigObject(string defaultCategoriaTipologia, string defaultTipologia,string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }

    }
}
