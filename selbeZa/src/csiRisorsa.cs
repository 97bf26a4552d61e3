/*
 * Describes a resource record (code, description, quantity, date, category, location, year) whose
 * values are read and written through the inherited getVar/setVar accessors under each property's
 * name. The category choices sit in a static list that init fills through the component and that
 * all instances share. The nested converter turns that list into a fixed drop-down for Categoria.
 * setDefault copies values from the object the component returns for this type.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiRisorsa : csiObject
    {
        /// <summary>
        /// Shared by every csiRisorsa and stays null until some instance runs init; both the
        /// Categoria getter and the converter read it.
        /// </summary>
        public static string[] _ListofCategorie = null;

        /// <summary>
        /// This constructor does not call init, so the category list may still be null when an
        /// object built this way is read.
        /// </summary>
        public csiRisorsa(csiComponent component) : base (component, 0) { }
        public csiRisorsa(csiComponent component, int index) : base(component, index) { init(); }

        public override void setDefault()
        {
            base.setDefault();
            // base.setDefault runs first, then every property below is overwritten from the
            // component's object of the same type.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
            // The current list is passed in and the result is stored back, so each init call can
            // replace the shared array.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 326, "Descrizione", false);
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws InvalidCastException if the source is not a csiRisorsa. Only the
            // eight properties listed here are copied.
            csiRisorsa obj = (csiRisorsa)csiObj;
            objLink = obj.objLink;
            Codice = obj.Codice;
            Descrizione = obj.Descrizione;
            Quantita = obj.Quantita;
            Data = obj.Data;
            Categoria = obj.Categoria;
            Ubicazione = obj.Ubicazione;
            Anno = obj.Anno;
        }

        public override string objectName() { return "Risorsa"; }
        public override string objectListName() { return "Risorsa"; }
        public override int csiType() { return typeObject.risorsa; }
        public override int getIcon(int mode) { return 390; }
        public override csiCheck getCheck(checkMode mode)
        {
            // Only an insert with an empty Codice fails; every other mode, and any insert that has
            // a code, passes.
            if (mode == checkMode.insert && Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            return csiCheck.getTrue();
        }

        #region proprietà utente
        [Description("Oggetto proprietario del riferimento"), Browsable(false)]
        [Position(0, 0, 0)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }

        [Description("Data")]
        [Category("A) Generale")]
        [Position(1, -1)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Description("Codice")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            // The default passed to getCheckString is the first loaded category, or "(non
            // assegnato)" if init has not yet filled the list.
            get { if (_ListofCategorie != null) return getCheckString("Categoria",_ListofCategorie[0]); return getCheckString("Categoria","(non assegnato)"); }
            set { setVar("Categoria", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [DisplayName("Quantità")]
        [Description("Quantità")]
        [Category("A) Generale")]
        public double Quantita
        {
            get {return getVarD("Quantita"); }
            set { setVar("Quantita", value); }
        }

        [Description("Ubicazione")]
        [Category("A) Generale")]
        public string Ubicazione
        {
            get { return getVarS("Ubicazione"); }
            set { setVar("Ubicazione", value); }
        }

        [Description("Anno")]
        [Category("A) Generale")]
        public int Anno
        {
            get 
                {
                string value = getVarS("Anno");
                // Reading has a side effect: an empty or "0" stored year is written back as 2000
                // first, so after Anno = 0 a read returns 2000.
                if (value.Equals("") || value.Equals("0")) setVar("Anno", 2000);
                return getVarI("Anno"); 
                }
            set { setVar("Anno", value); }
        }
        #endregion

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Categoria gets the shared list as exclusive choices; any other property
                // gets null.
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(csiRisorsa._ListofCategorie);
                return null;
            }

        }

    }
}
