/*
 * Each load lives in a data row of the component, and its properties read and write named fields
 * of that row through getVarS, getVarD, getVarB and setVar, so the object holds no values of its
 * own. The drop-down lists for Forma, Azione, Condizione and Posizione are static arrays shared by
 * every instance; the nested converter hands them to the property grid. init refills the condition
 * list from the component, and setPosizioni supplies the position list from outside. A new load is
 * built by add, which calls createDataRow, then setDefault, then assigns values, then
 * addNewObject, in that order.
 */
using System;

using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCarico : csiObject
    {
        /// <summary>
        /// Holds the same number that csiType returns, so the two must be changed together.
        /// </summary>
        public const int ot_Type = 136;
        /// <summary>
        /// The letter prefixes of these category names make the property grid list the groups in
        /// the order A, B, D.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catCalcolo = "D) Calcolo";
        #region Property
        [Category(catGenerale), Description("Nome")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A value that checkPrimaryKey rejects is not stored; showPrimaryKey is called instead
            // and the old name stays.
            set
            {
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else showPrimaryKey("Nome");
            }
        }

        [Category(catGenerale), Description("Forma del carico")]
        [RefKey(1, "Fx;Fy;Q;Qx;Qy;Mz")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            // getCheckString receives the first entry, "forza verticale", as its default value.
            get { return getCheckString("Forma", _ListofTipoForma[0]); }
            set { setVar("Forma", value); }
        }

        [Category(catGenerale), Description("Tipo di azione corrispondente: variabile, permanente o permanente strutturale" )]
        [RefKey(1, "Q;G1;G2")]
        [TypeConverter(typeof(objStringConverter))]
        public string Azione
        {
            get { return getCheckString("Azione", _ListofTipoAzione[0]); }
            set { setVar("Azione", value); }
        }

        [Category(catGenerale), Description("Condizione di carico variabile" )]
        [TypeConverter(typeof(objStringConverter))]
        public string Condizione
        {
            // Here the whole condition list is passed instead of a single default; the list is
            // null until init has run.
            get { return getCheckString("Condizione", _ListofCondizioni); }
            set { setVar("Condizione", value); }
        }

        [Category(catPosizione), Description("Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // Before setPosizioni has supplied a list, the raw stored string is returned
            // unchecked; after that it is checked, with the first position as the default.
            get
            {
                if (!object.Equals(_ListofPosizioni, null))
                    return getCheckString("Posizione", _ListofPosizioni[0]);
                else
                    return getVarS("Posizione");
            }
            set
            {
                setVar("Posizione", value);
            }
        }

        [Category(catGenerale), Description("Elemento disabilitato")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get {
                // A stored "0" or an empty string reads as false without calling getVarB; any
                // other text is left to getVarB to interpret.
                string str = getVarS("Disabilitato");
                if (str.Equals("0") || str.Equals(""))
                    return false;
                else
                    return getVarB("Disabilitato"); 
            }
            set { setVar("Disabilitato", value); }
        }

        [Category(catPosizione), Description("Coordinata relativa X del punto base"), SdM(uSdM.cm, uSdM.inch)]
        [Position(0,-1,-1)]
        public double X
        {
            get { return getVarD("X"); }
            // UpdateDraw is raised so that a coordinate change causes a redraw; Y and Z do the
            // same.
            set { setVar("X", value); UpdateDraw = true; }
        }

        [Category(catPosizione), Description("Coordinata relativa Y del punto base"), SdM(uSdM.cm, uSdM.inch)]
        [Position(0, -1, -1)]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); UpdateDraw = true; }
        }

        [Category(catPosizione), Description("Coordinata relativa Z del punto base"), SdM(uSdM.cm, uSdM.inch)]
        [Position(0, -1, -1)]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); UpdateDraw = true; }
        }

        [Category(catCalcolo), Description("Valore [kN;kN/m;kNm]")]
        public double Valore
        {
            get { return getVarD("Valore"); }
            set { setVar("Valore", value); }
        }
        #endregion

        #region Var
        /// <summary>
        /// These arrays are static and shared by all loads and by the converter, so reassigning one
        /// changes the choices offered for every load at once.
        /// </summary>
        public static string[] _ListofTipoAzione = { "variabile", "permanente", "permanente strutturale" };
        public static string[] _ListofTipoForma = { "forza verticale", "forza orizzontale", "carico uniforme", "coppia"};
        /// <summary>
        /// Stays null until the first init call fills it.
        /// </summary>
        public static string[] _ListofCondizioni = null;
        /// <summary>
        /// Stays null until setPosizioni is called; while it is null, Posizione is not checked
        /// against any list.
        /// </summary>
        public static string[] _ListofPosizioni = null;
        #endregion

        /// <summary>
        /// This constructor does not call init, so the condition list is not refreshed; the other
        /// two constructors call it, the last one only when bInit is true.
        /// </summary>
        public csiCarico(csiComponent component) : base(component, 0)
        {
        }

        public csiCarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCarico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// inizializza variabili da componente
        /// </summary>
        public override void init()
        {
            base.init();

            // The result goes into the static field, so the most recent init replaces the
            // condition list for every instance.
            _ListofCondizioni = component.fillStringList(_ListofCondizioni, 117, "Nome", false); 
        }

        /// <summary>
        /// imposta valore di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            // The other fields are first copied from the object that the component returns for
            // this type; Nome is assigned afterwards, so the generated name, with prefix "C",
            // replaces any copied one.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "C");
        }

        public override string objectName()
        {
            return "Carico";
        }

        public override string objectListName()
        {
            return "Carichi";
        }

        public override int csiType()
        {
            return 136;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // valore non assegnato
            if (mode == checkMode.insert)
            {
                // Only on insert is the name checked for duplicates. An empty name fails in every
                // mode, but on insert a duplicate empty name is reported as already used.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
            }

            // verifica nome non definito
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");

            // default
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Restituisce l'icona associata all'oggetto
        /// </summary>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 147;     // LOAD
        }

        /// <summary>
        /// Copia da oggetto d'origine
        /// </summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The source must be a csiCarico, or the cast throws; Nome is not among the fields
            // copied here.
            csiCarico dest = (csiCarico)csiObj;
            Azione = dest.Azione;
            Forma = dest.Forma;
            Condizione = dest.Condizione;
            Link = dest.Link;
            Posizione = dest.Posizione;
            X = dest.X;
            Y = dest.Y;
            Z = dest.Z;
            Valore = dest.Valore;
        }

        /// <summary>
        /// Imposta la lista delle posizioni da associare all'oggetto
        /// </summary>
        /// <param name="_list"></param>
        public static void setPosizioni(string[] _list)
        {
            // The array is stored, not copied, and the change affects every load.
            _ListofPosizioni = _list;
        }

        /// <summary>
        /// Aggiunge un carico di default alla lista e assegna i valori specificati
        /// </summary>
        /// <param name="component">componente</param>
        /// <param name="Link">legame a cui associarlo</param>
        /// <param name="Nome">nome del carico</param>
        /// <param name="Azione">azione</param>
        /// <param name="Forma">forma</param>
        /// <param name="Condizione">condizione</param>
        /// <param name="Posizione">posizione</param>
        /// <param name="valore">intensit del carico</param>
        public static void add(csiComponent component, string Nome, string Azione, string Forma, string Link, string Condizione, string Posizione, double valore)
        {
            // Passing index 0 to this constructor runs init, so the condition list is refreshed
            // before any value is assigned.
            csiCarico carico = new csiCarico(component, 0);
            carico.createDataRow();                           // crea riga fittizia
            carico.setDefault();                              // valori di default
            carico.Link = Link;
            // If the Nome setter rejects this name, the load keeps the name that setDefault
            // generated.
            carico.Nome = Nome;
            carico.Azione = Azione;
            carico.Forma = Forma;
            carico.Condizione = Condizione;
            carico.Posizione = Posizione;
            carico.Valore = valore;
            component.addNewObject(carico);                     // aggiunge il carico nuovo a componente
        }

        #region Command
        /// <summary>
        /// Imposta le proprietà dell'ActionCommand in funzione delle preferenze dell'oggetto
        /// </summary>
        /// <param name="ac"></param>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Semicolon-separated property names that become the list columns for this command.
            ac.columns = "Nome;Descrizione;Condizione;Posizione;Valore";
            return ac;
        }
        #endregion

        /// <summary>
        /// Both overrides return true, so the property grid shows a drop-down and accepts only the
        /// values from the returned list.
        /// </summary>
        private class objStringConverter : StringConverter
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
                // The list is chosen by the name of the edited property; for any other property no
                // standard values are offered.
                if (context.PropertyDescriptor.Name.Equals("Forma"))
                    return new StandardValuesCollection(_ListofTipoForma);
                else
                if (context.PropertyDescriptor.Name.Equals("Azione"))
                    return new StandardValuesCollection(_ListofTipoAzione);
                else
                if (context.PropertyDescriptor.Name.Equals("Condizione"))
                    return new StandardValuesCollection(_ListofCondizioni);
                else 
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new StandardValuesCollection(_ListofPosizioni);
                else
                    return null;
            }
        }


    } //class
} //namespace
