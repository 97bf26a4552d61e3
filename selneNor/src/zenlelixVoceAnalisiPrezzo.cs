/*
 * Models one line of a price analysis: an article, a quantity and a link to an elementary price
 * record found by its description. Category, unit, price and amount are never entered directly.
 * Their getters read the linked price, store the derived value through setVarS or setVarD and
 * return the result, so each read refreshes the stored copy. init fills two static name lists that
 * the drop-down converter offers, and setDefault copies the fields of an existing object of the
 * same type into a new one.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// A) Generale
    /// </summary>
    public class zenlelixVoceAnalisiPrezzo : zenlelixObject
    {
        const string catGenerale = "A) Generale";

        /// <summary>
        /// Static, shared by all instances and refilled by every init.
        /// </summary>
        public static string[] _ListofPrezzi = null;
        public static string[] _ListofAnalisi = null;

        #region Methods

        /// <summary>
        /// Passes index 0 to the base and skips init, unlike the indexed constructor.
        /// </summary>
        public zenlelixVoceAnalisiPrezzo(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixVoceAnalisiPrezzo(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies article, quantity and price link from the object the component returns for
            // this type, so a new line starts from those values instead of blanks.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
            // 132 is the parent type returned by zenlelixParent, and its Articolo column fills the
            // article list; the Descrizione column of type 131, the type cast to
            // zenlelixPrezzoElementare below, fills the price list.
            _ListofAnalisi = component.fillStringList(_ListofAnalisi, 132, "Articolo", false);
            _ListofPrezzi = component.fillStringList(_ListofPrezzi, 131, "Descrizione", false);
        }

        #endregion

        #region Overrides

        #region Static data

        public override string objectName() { return "VoceAnalisiPrezzo"; }
        public override string objectListName() { return "VociAnalisiPrezzo"; }
        public override int zenlelixType() { return 133; }
        public override int zenlelixParent() { return 132; }
        /// <summary>
        /// Links each line to its parent by matching the Articolo columns.
        /// </summary>
        public override string[] zenlelixParentRelation() { return new string[] { "Articolo", "Articolo" }; }

        #endregion

        #region Treeview

        public override int getIcon(int mode) { return 264; }

        #endregion

        #region Checks

        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        #endregion

        #region Config db

        public override int getArchivioMode(string key)
        {
            // Keys starting with PrezzoElementare use the component's price archive mode; all
            // other keys use mode 0.
            if (key.StartsWith("PrezzoElementare")) return component.dbmPrezzi;
            return 0;
        }

        #endregion

        #region Copy

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException for any other object type.
            zenlelixVoceAnalisiPrezzo zenlelixObj_ = (zenlelixVoceAnalisiPrezzo)zenlelixObj;

            Articolo = zenlelixObj_.Articolo;
            Quantità = zenlelixObj_.Quantità;
            // Copies the raw stored link text, so no price lookup happens during the copy.
            setVar("PrezzoElementare", zenlelixObj_.getVarS("PrezzoElementare"));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Articolo
        /// </summary>
        [Browsable(false)]
        [Description("Articolo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        /// <summary>
        /// Articolo
        /// </summary>
        [Browsable(false)]
        [Description("Articolo del prezzo elementare")]
        [Category(catGenerale)]
        [Position(0, -1)]
        public string ArticoloPE
        {
            // Read-only; each read stores the linked price's article as ArticoloPE.
            get { return setVarS("ArticoloPE", PrezzoElementare.Articolo); }
        }

        /// <summary>
        /// Categoria
        /// </summary>
        [Description("Categoria")]
        [Category(catGenerale)]
        public string Categoria
        {
            get
            {
                // Falls back to the text (non assegnato) when the PrezzoElementare getter yields
                // null.
                if (!Equals(PrezzoElementare, null)) return setVarS("Categoria", PrezzoElementare.Categoria);
                else return setVarS("Categoria", "(non assegnato)");
            }
        }

        /// <summary>
        /// Prezzo elementare
        /// </summary>
        [Editor(typeof(pellelixSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Prezzo elementare")]
        [Description("Prezzo elementare")]
        [Category(catGenerale)]
        public zenlelixPrezzoElementare PrezzoElementare
        {
            get
            {
                zenlelixPrezzoElementare c;
                string nome = getVarS("PrezzoElementare");
                // Empty, "0" and "(non assegnato)" count as unset and resolve to the object the
                // component returns for type 131 with argument 1; any other value is looked up by
                // its Descrizione column.
                if (nome.Equals("") || nome.Equals("0") || nome.Equals("(non assegnato)"))
                    c = (zenlelixPrezzoElementare)component.getObject(131, 1);
                else
                    c = (zenlelixPrezzoElementare)component.getObject(131, "Descrizione", nome);
                // The stored link is rewritten with the resolved object's name, so an unset link
                // holds that object's name after the first read.
                setVar("PrezzoElementare", c.getName());
                return c;
            }
            set
            {
                // Null is ignored and the current link kept; otherwise Descrizione is also
                // overwritten with the same name.
                if (!Equals(value, null))
                {
                    setVar("PrezzoElementare", value.getName());
                    Descrizione = value.getName();
                }
            }
        }

        /// <summary>
        /// Descrizione
        /// </summary>
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get
            {
                // A stored "0" is replaced by the linked price's name and saved before it is
                // returned.
                if (getVarS("Descrizione").Equals("0")) setVar("Descrizione", PrezzoElementare.getName());
                return getVarS("Descrizione");
            }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Unità di misura
        /// </summary>
        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category(catGenerale)]
        public string UnMisura
        {
            get
            {
                // Uses the first entry of the unit list when no price is linked.
                if (!Equals(PrezzoElementare, null)) return setVarS("UnMisura", PrezzoElementare.UnMisura);
                else return setVarS("UnMisura", selviRen.Prezzi._UnMisura[0]);
            }
        }

        /// <summary>
        /// Quantità dell'articolo per il prezzo
        /// </summary>
        [Description("Quantità")]
        [Category(catGenerale)]
        public double Quantità
        {
            get { return getVarD("Quantità"); }
            set { setVar("Quantità", value); }
        }

        /// <summary>
        /// Prezzo
        /// </summary>
        [Description("Prezzo")]
        [Category(catGenerale)]
        public double Prezzo
        {
            // Read-only copy of the linked unit price, stored on each read.
            get { return setVarD("Prezzo", PrezzoElementare.Prezzo); }
        }

        /// <summary>
        /// Importo
        /// </summary>
        [Description("Importo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            get
            {
                // Amount is quantity times the linked unit price: Quantità 2.5 with Prezzo 40
                // gives 100, which is stored as Importo and returned.
                return setVarD("Importo", Quantità * PrezzoElementare.Prezzo);
            }
        }

        #endregion

        #region converters

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Articolo draws its choices from the analysis list and PrezzoElementare from the
                // price list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Articolo"))
                    return new StandardValuesCollection(_ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("PrezzoElementare"))
                    return new StandardValuesCollection(_ListofPrezzi);
                return null;
            }
        }

        #endregion

        #endregion
    }
}
