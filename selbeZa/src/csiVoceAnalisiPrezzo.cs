/*
 * Holds one line of a price analysis: an article of type 132, a quantity and a link to an
 * elementary price of type 131, stored by name. Category, unit, price and amount are not kept on
 * their own. They are read through PrezzoElementare on every access, and each derived value is
 * passed through setVarS before it is returned. Two static lists, refilled by init, feed the
 * drop-downs that objStringConverter offers for Articolo and PrezzoElementare.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace selbeZa
{
    public class csiVoceAnalisiPrezzo : csiObject
    {
        public csiVoceAnalisiPrezzo(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Only this constructor runs init. An object built with an index refreshes the shared
        /// drop-down lists; the one-argument constructor leaves them as they are.
        /// </summary>
        public csiVoceAnalisiPrezzo(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            // After the base defaults, the values of the object the component returns for type 133
            // are copied in through copyFrom.
            copyFrom(component.getObject(csiType()));
        }

        //----------------------------------------------

        public override void init()
        {
            base.init();

            // Both lists are static and shared by every instance, so each init replaces the
            // choices seen by all analysis lines. Article names come from the Articolo field of
            // type 132, and elementary prices from the Descrizione field of type 131.
            _ListofAnalisi = component.fillStringList(_ListofAnalisi, 132, "Articolo", false);
            _ListofPrezzi = component.fillStringList(_ListofPrezzi, 131, "Descrizione", false);
        }

        public override string objectName() { return "VoceAnalisiPrezzo"; }
        public override string objectListName() { return "VociAnalisiPrezzo"; }

        //----------------------------------------------

        public override int csiType() { return 133; }
        public override int csiParent() { return 132; }
        public override string[] csiParentRelation() { return new string[] { "Articolo", "Articolo" }; }

        public override int getIcon(int mode) { return 264; }

        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

        public override int getArchivioMode(string key)
        {
            // A variable whose key begins with PrezzoElementare is tied to the component's price
            // archive mode; every other key gets 0.
            if (key.StartsWith("PrezzoElementare")) return component.dbmPrezzi;
            else return 0;
        }

        public override void copyFrom(csiObject csiObj)
        {
            csiVoceAnalisiPrezzo obj = (csiVoceAnalisiPrezzo)csiObj;

            Articolo = obj.Articolo;
            Quantità = obj.Quantità;
            // The price link is copied as its raw stored name instead of through the
            // PrezzoElementare property, so no lookup runs during the copy.
            setVar("PrezzoElementare", obj.getVarS("PrezzoElementare"));
        }

        //------------------------------------------------

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// The list is picked by property name. Both lists are exclusive, so the grid offers
            /// only these values; any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Articolo"))
                    return new StandardValuesCollection(_ListofAnalisi);
                else if (context.PropertyDescriptor.Name.Equals("PrezzoElementare"))
                    return new StandardValuesCollection(_ListofPrezzi);
                else
                    return null;
            }
        }

        public static string[] _ListofPrezzi;
        public static string[] _ListofAnalisi;

        [Browsable(false)]
        [Description("Articolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Articolo
        { get { return getVarS("Articolo"); } set { setVar("Articolo", value); } }

        [Browsable(false)]
        [Description("Articolo del prezzo elementare")]
        [Category("A) Generale")]
        [Position(0, -1)]
        public string ArticoloPE
        { get { return setVarS("ArticoloPE", PrezzoElementare.Articolo); } }

        [Description("Categoria")]
        [Category("A) Generale")]
        public string Categoria
        {
            get
            {
                if (!object.Equals(PrezzoElementare, null))
                    return setVarS("Categoria", PrezzoElementare.Categoria);
                else
                    return setVarS("Categoria", "(non assegnato)");
            }
        }

        [Editor(typeof(edsSelectObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        [DisplayName("Prezzo elementare")]
        [Description("Prezzo elementare")]
        [Category("A) Generale")]
        public csiPrezzoElementare PrezzoElementare
        {
            get
            {
                csiPrezzoElementare PE;
                string value = getVarS("PrezzoElementare");
                // The empty string, "0" and "(non assegnato)" all mean no link. In that case the
                // type 131 object at index 1 is used instead of a lookup by Descrizione.
                if (!value.Equals("") && !value.Equals("0") && !value.Equals("(non assegnato)"))
                    PE = (csiPrezzoElementare)component.getObject(131, "Descrizione", value);
                else
                    PE = (csiPrezzoElementare)component.getObject(131, 1);

                // The stored link is rewritten with the found object's name, so every read of this
                // property also sets the variable.
                setVar("PrezzoElementare", PE.getName());
                return PE;
            }
            set
            {
                // A null assignment is ignored and keeps the current link. A real price also
                // becomes the line's Descrizione.
                if (!object.Equals(value, null))
                {
                    setVar("PrezzoElementare", value.getName());
                    Descrizione = value.getName();
                }
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // A stored "0" counts as no description and is replaced once by the linked price's
                // name; later reads return the stored text.
                if (getVarS("Descrizione").Equals("0"))
                    setVar("Descrizione", PrezzoElementare.getName());
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }

        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UnMisura
        {
            get
            {
                if (!object.Equals(PrezzoElementare, null))
                    return setVarS("UnMisura", PrezzoElementare.UnMisura);
                else
                    return setVarS("UnMisura", Prezzi._UnMisura[0]);
            }
        }

        [Description("Quantità")]
        [Category("A) Generale")]
        public double Quantità
        { get { return getVarD("Quantità"); } set { setVar("Quantità", value); } }

        [Description("Prezzo")]
        [Category("A) Generale")]
        public double Prezzo
        {
            get { return setVarD("Prezzo", PrezzoElementare.Prezzo); }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo
        {
            // Quantity times the linked price, recomputed on each read: Quantità 2.5 with a price
            // of 40 gives 100. The result is passed through setVarS under Importo.
            get { return setVarD("Importo", Quantità * PrezzoElementare.Prezzo); }
        }
    }
}
