/*
 * Represents one row of a market-comparison table as a csiObject. Each row holds a feature
 * name and a data text for the subject. For each of five comparables it also holds a data text, a
 * calculation text and a numeric adjustment. Every property reads and writes through getVarS,
 * getVarD and setVar, using a key string equal to its own name. The static add builds a row, fills
 * it, and only then registers it with the component. The category constants group each
 * comparable's three properties in a property grid.
 */
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Xml.Serialization;

namespace selbeZa
{
    public class csiTabellaMCA : csiObject
    {
        /// <summary>
        /// Each comparable's three properties share one category label. The letter and number
        /// prefixes make an alphabetical category sort list the subject first, then comparables 1
        /// to 5.
        /// </summary>
        private const string catSubject = "B) Subject";
        private const string catC1 = "C.1) 1° Comparabile";
        private const string catC2 = "C.2) 2° Comparabile";
        private const string catC3 = "C.3) 3° Comparabile";
        private const string catC4 = "C.4) 4° Comparabile";
        private const string catC5 = "C.5) 5° Comparabile";

        /// <summary>
        /// Always uses index 0. Unlike the bInit form, it never calls init.
        /// </summary>
        public csiTabellaMCA(csiComponent component) : base(component, 0) { }

        public csiTabellaMCA(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// init runs only when bInit is true. Otherwise the object is left as the base constructor
        /// built it.
        /// </summary>
        public csiTabellaMCA(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string objectName()
        {
            return "TabellaMCA";
        }

        public override int csiType()
        {
            return 3161;
        }

        /// <summary>
        /// Returns the true check for every mode. No field of the row is inspected.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return 1038;
        }

        /// <summary>
        /// The data row is created before setDefault runs and before Caratteristica is written. The
        /// component receives the object only after it is filled in. Codice becomes the feature
        /// name, and the index is always 0.
        /// </summary>
        public static csiTabellaMCA add(csiComponent component, string Codice)
        {
            var oTabellaMCA = new csiTabellaMCA(component, 0);
            oTabellaMCA.createDataRow();
            oTabellaMCA.setDefault();
            oTabellaMCA.Caratteristica = Codice;
            component.addNewObject(oTabellaMCA);
            return oTabellaMCA;
        }

        [Description("Caratteristica")]
        [Category("A) Generale")]
        public string Caratteristica
        {
            get { return getVarS("Caratteristica"); }
            set { setVar("Caratteristica", value); }
        }

        /// <summary>
        /// Only the subject has a data field here. It has no calculation or adjustment, unlike the
        /// comparables.
        /// </summary>
        [DisplayName("Dati Subject")]
        [Description("Dati del Subject")]
        [Category(catSubject)]
        public string Dati0
        {
            get { return getVarS("Dati0"); }
            set { setVar("Dati0", value); }
        }

        [DisplayName("Dati 1°")]
        [Description("Dati del 1° comparabile")]
        [Category(catC1)]
        public string Dati1
        {
            get { return getVarS("Dati1"); }
            set { setVar("Dati1", value); }
        }

        [DisplayName("Calcolo")]
        [Description("Calcolo del 1° comparabile")]
        [Category(catC1)]
        public string Calcolo1
        {
            get { return getVarS("Calcolo1"); }
            set { setVar("Calcolo1", value); }
        }

        /// <summary>
        /// The adjustment is a double read with getVarD, while the Dati and Calcolo fields are
        /// strings. It is stored under the key Prezzo1, not under its display name.
        /// </summary>
        [DisplayName("Aggiustamento")]
        [Description("Aggiustamento del 1° comparabile")]
        [Category(catC1)]
        public double Prezzo1
        {
            get { return getVarD("Prezzo1"); }
            set { setVar("Prezzo1", value); }
        }

        /// <summary>
        /// Comparables 2 to 5 repeat the first one's layout, with their number in both the keys and
        /// the category.
        /// </summary>
        [DisplayName("Dati 2°")]
        [Description("Dati del 2° comparabile")]
        [Category(catC2)]
        public string Dati2
        {
            get { return getVarS("Dati2"); }
            set { setVar("Dati2", value); }
        }

        [DisplayName("Calcolo")]
        [Description("Calcolo del 2° comparabile")]
        [Category(catC2)]
        public string Calcolo2
        {
            get { return getVarS("Calcolo2"); }
            set { setVar("Calcolo2", value); }
        }

        [DisplayName("Aggiustamento")]
        [Description("Aggiustamento del 2° comparabile")]
        [Category(catC2)]
        public double Prezzo2
        {
            get { return getVarD("Prezzo2"); }
            set { setVar("Prezzo2", value); }
        }

        [DisplayName("Dati 3°")]
        [Description("Dati del 3° comparabile")]
        [Category(catC3)]
        public string Dati3
        {
            get { return getVarS("Dati3"); }
            set { setVar("Dati3", value); }
        }

        [DisplayName("Calcolo")]
        [Description("Calcolo del 3° comparabile")]
        [Category(catC3)]
        public string Calcolo3
        {
            get { return getVarS("Calcolo3"); }
            set { setVar("Calcolo3", value); }
        }

        [DisplayName("Aggiustamento")]
        [Description("Aggiustamento del 3° comparabile")]
        [Category(catC3)]
        public double Prezzo3
        {
            get { return getVarD("Prezzo3"); }
            set { setVar("Prezzo3", value); }
        }

        [DisplayName("Dati 4°")]
        [Description("Dati del 4° comparabile")]
        [Category(catC4)]
        public string Dati4
        {
            get { return getVarS("Dati4"); }
            set { setVar("Dati4", value); }
        }

        [DisplayName("Calcolo")]
        [Description("Calcolo del 4° comparabile")]
        [Category(catC4)]
        public string Calcolo4
        {
            get { return getVarS("Calcolo4"); }
            set { setVar("Calcolo4", value); }
        }

        [DisplayName("Aggiustamento")]
        [Description("Aggiustamento del 4° comparabile")]
        [Category(catC4)]
        public double Prezzo4
        {
            get { return getVarD("Prezzo4"); }
            set { setVar("Prezzo4", value); }
        }

        [DisplayName("Dati 5°")]
        [Description("Dati del 5° comparabile")]
        [Category(catC5)]
        public string Dati5
        {
            get { return getVarS("Dati5"); }
            set { setVar("Dati5", value); }
        }

        [DisplayName("Calcolo")]
        [Description("Calcolo del 5° comparabile")]
        [Category(catC5)]
        public string Calcolo5
        {
            get { return getVarS("Calcolo5"); }
            set { setVar("Calcolo5", value); }
        }

        [DisplayName("Aggiustamento")]
        [Description("Aggiustamento del 5° comparabile")]
        [Category(catC5)]
        public double Prezzo5
        {
            get { return getVarD("Prezzo5"); }
            set { setVar("Prezzo5", value); }
        }
    }
}
