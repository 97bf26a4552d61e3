/*
 * Holds the on/off choices for which slab results get printed: load conditions, envelopes and
 * verifications. Each group is split into quasi-permanent, frequent, rare, ultimate and
 * seismic-ultimate cases. Every flag is a bool property that reads through the inherited getVarB
 * and writes through setVar, keyed by the property's own name, so the class declares no fields of
 * its own. The attributes place the fifteen flags in three lettered categories for a property
 * grid. setDefault fills in a starting set with only the ultimate envelope and the four
 * non-seismic verifications switched on.
 */
using System.Security.Cryptography;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Gestione opzioni di stampa dei solai
    /// </summary>
    public class csiOpzioniStampaSolaio : csiObject
    {
        #region "Costruttori"

        /// <summary>
        /// Passes index 0 to the base and, unlike the overload below, does not call init here.
        /// </summary>
        public csiOpzioniStampaSolaio(csiComponent component) : base(component, 0)
        {
        }
        public csiOpzioniStampaSolaio(csiComponent component, int index) : base(component, index)
        {
            // Calls init once the base constructor has run with the given component and index.
            init();
        }
        #endregion

        #region "Inherited methods"
        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Definisce i valori di default
        /// </summary>
        public override void setDefault()
        {
            // Base defaults are applied first, so the fifteen assignments below take precedence
            // over any value the base writes under the same names.
            base.setDefault();

            // Load conditions: all five cases are off by default.
            this.CondizioniQP = false;
            this.CondizioniF = false;
            this.CondizioniR = false;
            this.CondizioniU = false;
            this.CondizioniUS = false;

            // Envelopes: only the ultimate case is on, so a freshly defaulted object prints a
            // single envelope group.
            this.InviluppiQP = false;
            this.InviluppiF = false;
            this.InviluppiR = false;
            this.InviluppiU = true;
            this.InviluppiUS = false;

            // Verifications: every case except the seismic ultimate one is on by default.
            this.VerificheQP = true;
            this.VerificheF = true;
            this.VerificheR = true;
            this.VerificheU = true;
            this.VerificheUS = false;
        }

        public override string objectName()
        {
            // Name reported to the base class; csiOpzioniTASolaio returns its own, different name.
            return "OpzioniStampaSolaio";
        }

        public override int csiType()
        {
            // Type code for this class; csiOpzioniTASolaio returns 3104, so the two options
            // classes answer with different values.
            return 3119;
        }

        public override bool isSingle()
        {
            // Returns true unconditionally, as csiOpzioniTASolaio does.
            return true;
        }

        #endregion

        #region "Categorie di visualizzazione dei dati"
        /// <summary>
        /// The letter prefixes fix the category order, because a categorized property grid sorts
        /// categories alphabetically; csiOpzioniTASolaio continues the series with "D) Calcolo".
        /// </summary>
        public const string catCondizioni = "A) Condizioni";
        public const string catInviluppi = "B) Inviluppi";
        public const string catVerifiche = "C) Verifiche";
        #endregion

        #region "Condizioni di carico"

        [System.ComponentModel.DisplayName("Quasi permanenti")]
        [Description("Stampa condizioni di carico quasi permanenti"),
            Category(catCondizioni),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool CondizioniQP
        {
            // Like every flag below, the value lives in the base's named-variable store under a
            // key equal to the property name, so changing the key string in only one accessor, or
            // in both, makes the getter read a different variable from the one stored before.
            get { return getVarB("CondizioniQP"); }
            set { setVar("CondizioniQP", value); }
        }
        [System.ComponentModel.DisplayName("Frequenti")]
        [Description("Stampa condizioni di carico frequenti"),
            Category(catCondizioni),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool CondizioniF
        {
            get { return getVarB("CondizioniF"); }
            set { setVar("CondizioniF", value); }
        }
        [System.ComponentModel.DisplayName("Rare")]
        [Description("Stampa condizioni di carico rare"),
            Category(catCondizioni),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool CondizioniR
        {
            get { return getVarB("CondizioniR"); }
            set { setVar("CondizioniR", value); }
        }
        [Description("Stampa condizioni di carico ultime"),
            System.ComponentModel.DisplayName("Ultime"),
            Category(catCondizioni),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool CondizioniU
        {
            get { return getVarB("CondizioniU"); }
            set { setVar("CondizioniU", value); }
        }
        [Description("Stampa condizioni di carico ultime sismiche"),
            System.ComponentModel.DisplayName("Ultime sismiche"),
            Category(catCondizioni),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool CondizioniUS
        {
            get { return getVarB("CondizioniUS"); }
            set { setVar("CondizioniUS", value); }
        }
        #endregion

        #region "Inviluppi"

        /// <summary>
        /// Same get/set pattern as the load conditions, grouped under catInviluppi; only InviluppiU
        /// defaults to true.
        /// </summary>
        [System.ComponentModel.DisplayName("Quasi permanenti")]
        [Description("Stampa inviluppi quasi permanenti"),
            Category(catInviluppi),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppiQP
        {
            get { return getVarB("InviluppiQP"); }
            set { setVar("InviluppiQP", value); }
        }
        [Description("Stampa inviluppi frequenti"),
            System.ComponentModel.DisplayName("Frequenti"),
            Category(catInviluppi),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppiF
        {
            get { return getVarB("InviluppiF"); }
            set { setVar("InviluppiF", value); }
        }
        [Description("Stampa inviluppi rari"),
            System.ComponentModel.DisplayName("Rari"),
            Category(catInviluppi),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppiR
        {
            get { return getVarB("InviluppiR"); }
            set { setVar("InviluppiR", value); }
        }
        [Description("Stampa inviluppi ultimi"),
            System.ComponentModel.DisplayName("Ultimi"),
            Category(catInviluppi),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppiU
        {
            get { return getVarB("InviluppiU"); }
            set { setVar("InviluppiU", value); }
        }
        [Description("Stampa inviluppi ultimi sismici"),
            System.ComponentModel.DisplayName("Ultimi sismici"),
            Category(catInviluppi),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool InviluppiUS
        {
            get { return getVarB("InviluppiUS"); }
            set { setVar("InviluppiUS", value); }
        }
        #endregion

        #region "Verifiche"

        /// <summary>
        /// Grouped under catVerifiche; this flag and the three after it default to true, while
        /// VerificheUS defaults to false.
        /// </summary>
        [System.ComponentModel.DisplayName("Quasi permanenti")]
        [Description("Stampa verifiche quasi permanenti"),
            Category(catVerifiche),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificheQP
        {
            get { return getVarB("VerificheQP"); }
            set { setVar("VerificheQP", value); }
        }
        [Description("Stampa verifiche frequenti"),
            System.ComponentModel.DisplayName("Frequenti"),
            Category(catVerifiche),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificheF
        {
            get { return getVarB("VerificheF"); }
            set { setVar("VerificheF", value); }
        }
        [Description("Stampa verifiche rare"),
            System.ComponentModel.DisplayName("Rari"),
            Category(catVerifiche),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificheR
        {
            get { return getVarB("VerificheR"); }
            set { setVar("VerificheR", value); }
        }
        [Description("Stampa verifiche ultime"),
            System.ComponentModel.DisplayName("Ultimi"),
            Category(catVerifiche),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificheU
        {
            get { return getVarB("VerificheU"); }
            set { setVar("VerificheU", value); }
        }
        [Description("Stampa verifiche ultime sismiche"),
            System.ComponentModel.DisplayName("Ultimi sismici"),
            Category(catVerifiche),
            TypeConverter(typeof(edsBooleanConverter))]
        public bool VerificheUS
        {
            get { return getVarB("VerificheUS"); }
            set { setVar("VerificheUS", value); }
        }
        #endregion

    }
}
