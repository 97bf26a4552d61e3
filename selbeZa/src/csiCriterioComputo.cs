/*
 * Defines a criterion object, type code 168, that links a system element to a price-list article,
 * a filter, a quantity expression and a category. Static lists shared by every instance feed the
 * property-grid dropdowns through objStringConverter. init refreshes those lists from the active
 * domains, and the Modello and Elemento getters fall back to the first entry of each list. The
 * class also offers a "Crea criteri da modello" command that adds default criteria through add.
 * Criteria can be imported from and exported to semicolon-separated text files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCriterioComputo : csiObject
    {
        /// <summary>
        /// These lists are static, so every instance shares them and the most recent init decides
        /// their contents. The categories list starts null, which the Categoria getter handles.
        /// </summary>
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Starts with one placeholder entry so the Elemento and Modello getters have a first item
        /// to fall back on before any init runs.
        /// </summary>
        public static string[] _ListofElementiComputo = new string[] { "(non assegnato)" };
        public static string[] _ListofModelliComputo = new string[] { "(non assegnato)" };

        /// <summary>
        /// Does not call init, so the static lists are not rebuilt; add uses this constructor for
        /// each new criterion.
        /// </summary>
        public csiCriterioComputo(csiComponent component) : base(component, 0)
        {
        }

        public csiCriterioComputo(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller skip the list refresh that the two-argument constructor always
        /// performs.
        /// </summary>
        public csiCriterioComputo(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // The previous category list is passed back in, along with type code 121 and its
            // "Descrizione" field.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 121, "Descrizione", true);
            // In the isEI case the elements come straight from this component. Otherwise the model
            // list is built from the domains, and the elements are read from the domain that
            // Modello selects.
            if (csiTaskManager.isEI())
            {
                _ListofElementiComputo = component.checkElementiComputo();
            }
            else
            {
                if (csiTaskManager.Domains.Count > 0)
                {
                    // The array is sized to the domain count and filled with a 1-based loop that
                    // writes slot i-1. With 3 domains it fills slots 0, 1 and 2. With no domains
                    // the existing list, at first the placeholder, is kept.
                    _ListofModelliComputo = new string[csiTaskManager.Domains.Count];
                    for (int i = 1; i <= csiTaskManager.Domains.Count; i++) 
                        _ListofModelliComputo[i - 1] = csiTaskManager.Domains[i - 1].getActiveFileName(0);
                }
                // Runs after the model list is rebuilt, so Modello can fall back to the first
                // active file name.
                getElementiComputo();
            }
        }

        public override string objectName()
        {
            return "CriterioComputo";
        }

        public override string objectListName()
        {
            return "CriteriComputo";
        }

        public override int csiType()
        {
            return 168;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Only "Articolo" opens a selection over type 101 with the given title. It returns the
        /// chosen object's Articolo, or an empty string if nothing is chosen. Any other variable
        /// returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Articolo"))
            {
                csiObject obj = csiActionCommand.SelectByListEditor(component, this, "Seleziona dall'elenco prezzi",
                    101, "", true);
                if (!Equals(obj, null)) return obj.getVarS("Articolo");
                else return "";
            }
            else return value;
        }

        /// <summary>
        /// Modello is always hidden. Descrizione and Udm are hidden only when Articolo is empty,
        /// since both are looked up from it.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "Modello"});
            if (Articolo.Equals("")) props.AddRange(new string[] { "Descrizione","Udm" });
            return props.ToArray();
        }

        /// <summary>
        /// The lookup uses the Elemento and Articolo pair. If it finds an object, that object is
        /// returned unchanged and Filtro, Qta and Categoria are ignored. For a new object the data
        /// row is created, defaults are set, and only then are the values assigned.
        /// </summary>
        public static csiCriterioComputo add(csiComponent component, string Elemento, string Articolo, string Filtro, string Qta, string Categoria)
        {
            csiCriterioComputo criterio = (csiCriterioComputo)component.getObject(168, "Elemento", Elemento, "Articolo", Articolo);
            if (Equals(criterio, null))
            {
                criterio = new csiCriterioComputo(component);
                criterio.createDataRow();
                criterio.setDefault();
                criterio.Elemento = Elemento;
                criterio.Articolo = Articolo;
                criterio.Filtro = Filtro;
                criterio.Qtà = Qta;
                criterio.Categoria = Categoria;
                component.addNewObject(criterio);
            }
            return criterio;
        }

        /// <summary>
        /// Returns the domain named by Modello, or this criterion's own component when no domain
        /// matches.
        /// </summary>
        public csiComponent getComponent()
        {
            csiComponent comp = csiTaskManager.findActiveDomain(Modello);
            if (comp != null) return comp;
            return component;
        }

        /// <summary>
        /// If no domain matches Modello, the shared element list stays as it was.
        /// </summary>
        public void getElementiComputo()
        {
            csiComponent comp = csiTaskManager.findActiveDomain(Modello);
            if (comp != null) _ListofElementiComputo = comp.checkElementiComputo();
        }

        public void makeByModel()
        {
            // A pipe criterion takes its quantity from the expression "Lunghezza", and a manhole
            // criterion counts 1 per element. Both go through add, so an existing pair found by
            // its lookup is returned rather than added again.
            add(component, "Condotta", "", "", "Lunghezza", "Tubazioni");
            add(component, "PozzettoAcquedotto", "", "", "1", "Pozzetti");
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Only one command is built, so cmd is 0 + 1 = 1. The title doubles as the dictionary
            // key that ExecuteAction compares against.
            Dictionary<string, csiActionCommand> actionCommands = new Dictionary<string, csiActionCommand>();
            csiActionCommand action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = actionCommands.Count + 1;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Crea criteri da modello";
            action.bNoObjAction = true;
            action.bListAction = true;
            action.bDataListView = true;
            action.icon = 1056;
            actionCommands.Add(action.title, action);
            return actionCommands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the action number back to a key. The title string here must match
            // the one set in getCommands exactly.
            string operation = component.getCommandKey(getCommands(), action);
            if (operation.Equals("Crea criteri da modello"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Creo i criteri dal modello?"))
                    makeByModel();
                // Returns true even when the user answers no, so the base class never handles this
                // command.
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Import is allowed only for mode 0, while export is allowed for every mode.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }

        public override string getFilterExportData(int mode)
        {
            // Import accepts .csv and .txt, but export writes only .txt.
            return "File CSV|*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            string line = null;
            System.IO.StreamReader rd = new System.IO.StreamReader(filename);
            // Reads until ReadLine returns null. Blank lines and lines starting with # or // are
            // skipped, so the header written by saveExternalData is skipped on reimport.
            while (!Equals(line = rd.ReadLine(), null))
            {
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//")) continue;
                string[] vars = line.Split(';');
                if (Equals(vars, null))
                {
                    continue;
                }
                // Only lines with exactly six fields are imported; others are passed over
                // silently. The fourth field (Tags) is ignored and Qtà comes from the fifth. For
                // example, "Condotta;A1;;;Lunghezza;Tubazioni" gives Elemento Condotta, Articolo
                // A1 and Qtà Lunghezza. Unlike add, there is no duplicate check.
                if (vars.Length == 6)
                {
                    csiCriterioComputo criterio = (csiCriterioComputo)component.getObject(168, 0);
                    criterio.createDataRow();
                    criterio.setDefault();
                    criterio.Elemento = vars[0];
                    criterio.Articolo = vars[1];
                    criterio.Filtro = vars[2];
                    criterio.Qtà = vars[4];
                    criterio.Categoria = vars[5];
                    component.addNewObject(criterio);
                }
            }
            rd.Close();
            return true;
        }

        public override bool saveExternalData(string filename, string filter)
        {
            System.IO.StreamWriter wr = new System.IO.StreamWriter(filename);
            // The header names the same six columns that loadExternalData expects, starting with #
            // so it is skipped on import.
            wr.WriteLine("#EDS-CRITERI COMPUTO: Elemento;Articolo;Filtro;Tags;Quantità;Categoria");
            csiObject[] objs = component.getObjects(168, filter);
            if (!Equals(objs, null))
            {
                // 1-based loop over the objects that match filter; a null result writes only the
                // header.
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiCriterioComputo prezzo = (csiCriterioComputo)objs[i - 1];
                    // The Tags column is always written empty. A value containing ';' changes the
                    // field count, and loadExternalData then skips that line.
                    wr.WriteLine(prezzo.Elemento + ";" + prezzo.Articolo + ";" + prezzo.Filtro + ";;" + prezzo.Qtà + ";" + prezzo.Categoria);
                }
            }
            wr.Close();
            return true;
        }

        /// <summary>
        /// Supplies the dropdown values for Elemento, Modello and Categoria from the shared static
        /// lists. Because the values are exclusive, only listed entries can be chosen. Any other
        /// property gets null.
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
                else if (context.PropertyDescriptor.Name.Equals("Modello"))
                    return new TypeConverter.StandardValuesCollection(_ListofModelliComputo);
                else if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(_ListofCategorie);
                return null;
            }
        }

        #region properties

        [Description("Modello")]
        [Category("A) Generale")]
        [Position(1,1, 1)]
        [TypeConverter(typeof(objStringConverter))]
        public string Modello
        {
            get
            {
                // If the model list is null or empty, the getter returns the placeholder.
                // Otherwise the first model is passed as the fallback.
                if (_ListofModelliComputo != null && _ListofModelliComputo.Length > 0)
                    return getCheckString("Modello", _ListofModelliComputo[0]);
                else return "(non assegnato)";
            }
            set
            {
                setVar("Modello", value);
            }
        }

        [Description("Elemento del sistema")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        [TypeConverter(typeof(objStringConverter))]
        public string Elemento
        {
            get
            {
                // The element list is refreshed on every read from the domain chosen by Modello,
                // so changing Modello changes the choices offered.
                getElementiComputo();
                if (_ListofElementiComputo != null && _ListofElementiComputo.Length > 0)
                    return getCheckString("Elemento", _ListofElementiComputo[0]);
                else return "(non assegnato)";
            }
            set
            {
                setVar("Elemento", value);
            }
        }

        /// <summary>
        /// The editor's search goes through find, which handles the "Articolo" variable.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Articolo\nLasciare vuoto se le tipologie degli elementi fanno riferimento diretto o indiretto ad un articolo")]
        [Category("A) Generale")]
        [Refresh(true, false, false)]
        public string Articolo
        {
            get
            {
                return getVarS("Articolo");
            }
            set
            {
                setVar("Articolo", value);
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                // Read-only. On each read the description is looked up from the current Articolo
                // and stored through setVarS.
                string desc = csiVoceElencoPrezzi.getDescrizioneEP(component, Articolo);
                return setVarS("Descrizione", desc);
            }
        }

        [Description("Udm")]
        [Category("A) Generale")]
        public string Udm
        {
            get
            {
                // Looked up the same way as Descrizione, from the current Articolo on each read.
                string udm = csiVoceElencoPrezzi.getUdmEP(component, Articolo);
                return setVarS("Udm", udm);
            }
        }

        [Description("Criterio disabilitato")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]

        public bool Disabilitato
        {
            get
            {
                return getVarB("Disabilitato");
            }
            set
            {
                setVar("Disabilitato", value);
            }
        }

        [Description("Filtro da applicare\nLasciare vuoto per includere tutti gli elementi dello stesso tipo.\nVisualizzare l'help")]
        [Category("A) Generale")]
        public string Filtro
        {
            get
            {
                return getVarS("Filtro");
            }
            set
            {
                setVar("Filtro", value);
            }
        }

        [Description("Espressione usata per definire la quantità\nimmettere 1 per la quantità singola\nimmettere ad esempio Lunghezza per una condotta\nVisualizzare l'help")]
        [Category("A) Generale")]
        public string Qtà
        {
            get
            {
                return getVarS("Qtà");
            }
            set
            {
                setVar("Qtà", value);
            }
        }

        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            get
            {
                // Without a category list the stored value is returned as it is. With a list, its
                // first entry is the fallback.
                if (_ListofCategorie == null || _ListofCategorie.Length == 0)
                    return getVarS("Categoria");
                else
                    return getCheckString("Categoria", _ListofCategorie[0]);
            }
            set
            {
                setVar("Categoria", value);
            }
        }
        #endregion
    }
}
