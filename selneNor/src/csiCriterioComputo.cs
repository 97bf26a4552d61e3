/*
 * Defines a computation criterion (object type 168) that ties a system element to a price-list
 * article, a filter, a quantity expression and a category, each kept as a named variable through
 * the base object's getVar/setVar. init refills two static lists shared by every instance, and the
 * nested converter offers them as dropdown choices for Elemento and Categoria. add reuses an
 * existing criterion with the same Elemento and Articolo before creating one. loadExternalData and
 * saveExternalData read and write semicolon-separated lines of six fields, with the Tags column
 * left empty.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selneNor
{
    public class csiCriterioComputo : csiObject
	{
        /// <summary>
        /// Unlike the indexed constructor, this one uses index 0 and skips init, so the static
        /// choice lists keep whatever an earlier init filled.
        /// </summary>
        public csiCriterioComputo(csiComponent component) : base(component, 0) {}
        
        public csiCriterioComputo(csiComponent component, int index) : base(component, index)	{ init(); }

        public override void setDefault()
		{
			base.setDefault();
            // This is the same value find returns when the list editor yields no object.
            Articolo = "ByTipologia";
		}

		public override void init()
		{
			base.init();
            // Assigning to the static field replaces the list for every instance, so all Categoria
            // dropdowns show the latest fill.
            _ListofCategorie=component.fillStringList(_ListofCategorie,121,"Descrizione",true);
            _ListofElementiComputo = component.checkElementiComputo();
		}

		public override string objectName()	{ return "CriterioComputo"; }
		public override string objectListName()	{ return "CriteriComputo"; }
		public override int csiType()	{ return 168; }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // No check mode ever flags a criterion.
            return csiCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Articolo"))
            {
                // Opens the list editor on object type 101 and returns the chosen object's
                // Articolo; any other variable keeps the value passed in.
                csiObject o = csiActionCommand.SelectByListEditor(this.component, this, "Seleziona dall'elenco prezzi", 101, "", true);
                if (!Object.Equals(o, null))
                    return o.getVarS("Articolo");
                else
                    return "ByTipologia";
            }
            return value;
        }

        public static csiCriterioComputo add(csiComponent component, string Elemento, string Articolo, string Filtro,string Qta, string Categoria)
		{
            // The lookup matches only Elemento and Articolo, so a second add with those two equal
            // returns the first criterion unchanged and ignores the new Filtro, Qta and Categoria.
            csiCriterioComputo c = (csiCriterioComputo)component.getObject(168,"Elemento", Elemento, "Articolo", Articolo);
			if (!Object.Equals(c, null))
				return c;

            c = new csiCriterioComputo(component);
			// The row is created first, then defaults are applied, then the given values overwrite
			// them, and only after that is the object added to the component.
			c.createDataRow();
			c.setDefault();
            c.Elemento = Elemento;
            c.Articolo = Articolo;
            c.Filtro = Filtro;
			c.Qtà=Qta;
            c.Categoria = Categoria;
			component.addNewObject(c);
			return c;
		}
        public override bool canLoadExternalData(int mode)
        {
            // Import is offered only in mode 0, while export is allowed in every mode.
            if (mode == 0)
                return true;

            return false;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override String getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }

        public override String getFilterExportData(int mode)
        {
            return "File CSV|*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            String line;

            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            while ((line = file.ReadLine()) != null)
            {
                // Skipping lines that start with # also drops the header written by
                // saveExternalData when a saved file is reloaded.
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//"))
                    continue;
                string[] sp = line.Split(';');

                if (Object.Equals(sp, null))
                {
                    continue;
                }

                // Only six-field lines are kept: "Wall;A1;;;2;Cat" splits into six fields and is
                // imported, while a five-field line is silently skipped. The fourth field (Tags)
                // is read but never stored.
                if (sp.Length != 6)//Elemento;Articolo;Filtro;Tags;Qta;Categoria
                {
                    continue;
                }

                // Each accepted line adds a new object without the duplicate check done by add, so
                // importing the same file twice doubles the criteria.
                csiCriterioComputo cr = (csiCriterioComputo)component.getObject(168,0);
                cr.createDataRow();
                cr.setDefault();
                cr.Elemento=sp[0];
                cr.Articolo = sp[1];
                cr.Filtro = sp[2];
                cr.Qtà = sp[4];
                cr.Categoria = sp[5];
                component.addNewObject(cr);
            }
            file.Close();

            // Returns true even when no line was imported.
            return true;
        }

        public override bool saveExternalData(string filename, string filter)
        {
            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            file.WriteLine("#EDS-CRITERI COMPUTO: Elemento;Articolo;Filtro;Tags;Quantità;Categoria");

            // Only the criteria matching the given filter are written.
            csiObject[] cs = component.getObjects(168, filter);
            if (!Object.Equals(cs, null))
            {
                // The 1-based counter with cs[i - 1] visits each element once.
                for (int i = 1; i <= cs.Length; i++)
                {
                    csiCriterioComputo cr = (csiCriterioComputo)cs[i - 1];
                    // Values are joined without escaping, and the empty slot keeps the six-column
                    // layout the loader expects; a value containing ';' shifts the columns, so
                    // that line is skipped on reload.
                    file.WriteLine(cr.Elemento+";"+cr.Articolo+";"+cr.Filtro+";;"+cr.Qtà+";"+cr.Categoria);
                }
            }
            file.Close();

            return true;
        }
        public static string[] _ListofCategorie=null;
        /// <summary>
        /// The placeholder gives the Elemento getter an index 0 to read before init has run.
        /// </summary>
        public static string[] _ListofElementiComputo={"(non assegnato)"};

        /// <summary>
        /// Exclusive standard values make the property grid show a dropdown that accepts only
        /// listed entries; the list is picked by property name.
        /// </summary>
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
 
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Elemento"))
                    return new TypeConverter.StandardValuesCollection(_ListofElementiComputo);
                else
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(_ListofCategorie);

                // Any other property gets no list.
                return null;
            }
        } 

		[Category("A) Generale")]
        [Description("Elemento del sistema")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        [Position(1, 1, 1)]
        public string Elemento
		{
            // The first entry of the shared element list is passed as the fallback value.
            get { return getCheckString("Elemento", _ListofElementiComputo[0]); }
            set { setVar("Elemento", value); }
		}
        [Category("A) Generale")]
        [Description("Articolo")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }
        [Category("A) Generale")]
        [Description("Descrizione")]
        public string Descrizione
        {
            get 
            { 
                // Read-only: every get looks up the description for the current Articolo and
                // stores it through setVarS, whose result is returned.
                string s=component.getDescrizioneEP(Articolo);
                return setVarS("Descrizione", s); 
            }
        }
        [Category("A) Generale")]
        [Description("Udm")]
        public string Udm
        {
            get
            {
                // Works like Descrizione, using the unit of measure for the current Articolo.
                string s = component.getUdmEP(Articolo);
                return setVarS("Udm", s);
            }
        }
        [Category("A) Generale")]
        [Description("Criterio disabilitato")]
        [TypeConverterAttribute(typeof(edsBooleanConverter))]
        [Extended(true)]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }
        [Category("A) Generale")]
        [Description("Filtro da applicare")]
        public string Filtro
        {
            get { return getVarS("Filtro"); }
            set { setVar("Filtro", value); }
        }
        [Category("A) Generale")]
        [Description("Espressione usata per definire la quantità")]
        public string Qtà
        {
            get { return getVarS("Qtà"); }
            set { setVar("Qtà", value); }
        }
        [Category("A) Generale")]
        [Description("Categoria")]
        [TypeConverterAttribute(typeof(objStringConverter))]
        public string Categoria
        {
            // The first entry of the shared category list is passed as the fallback value.
            get { return getCheckString("Categoria", _ListofCategorie[0]); }
            set { setVar("Categoria", value); }
        }
	}
}
