/*
 * Describes one project assignment as a set of named fields that are read and written through the
 * base class's typed accessors (getVarS, getVarD, getVarB, getVarDateTime, setVar), and shows them
 * in a property grid. Static string arrays hold the allowed choices, and the nested converter
 * offers them as drop-down lists. The getters of the choice fields also use the first entry of
 * their array as a fallback. The constructor that takes an index calls init, which asks the
 * component to update its Anagrafica data by "Nominativo". Committente and Impresa read the shared
 * csiComponent._ListofAnagrafica list when their drop-downs open.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    // csiIncarico è la classe generica con cui accodare gli incarichi conferiti da un committente fisso, per sviluppare una progettazione, edilizia, urbanistica o territoriale,
    // a una o più persone fisiche o giuridiche. Serve per implementare numerosi campi supplementari che poco si collegano con il concetto di "committente".
    public class csiIncarico : csiObject
    {
        //***************************************************
        // vettori di Lookup su altre tabelle
        //***************************************************
        //Per le tipologie di stato, possibilità di aggiungerne altre in coda
        public static string[] _ListofStato = new string[] {
            "in corso",
            "sospeso",
            "ultimato",
        };

        //Per le tipologie di classificazione, possibilità di aggiungerne altre in coda
        public static string[] _ListofClassificazione = new string[] {
            "Progetto Integrale",
            "Progetto di Appalto Integrato",
            "Progetto Normale"
        };
        
        //Per le tipologie di conferimento, possibilità di aggiungerne altre in coda
        public static string[] _ListofModalitàConf = new string[] {
            "Incarico fiduciale",
            "Gara pubblica",
            "Concorso di idee",   
            "Appalto concorso",
            "Appalto Integrato",   
            "Project Financing",
            "Affidamento diretto",
            "Accordo Quadro",
            "Dialogo competitivo",
            "Concessione",
            "Altro"
        };

        //Per le forme di atto di conferimento, possibilità di aggiungerne altre in coda
        public static string[] _ListofProvvedimentoConf = new string[]   {
            "Lettera di incarico",         
	        "Delibera",         
	        "Decreto sindacale",         
	        "Contratto",         
	        "Convenzione",         
	        "Disciplinare",         
	        "Conferimento",         
	        "Determina dirigenziale",         
	        "Altro"
        };

        //Per le tipologie di progetto, possibilità di aggiungerne altre in coda
        public static string[] _ListofTipoOpera = new string[]{
            "manutenzione ordinaria",
            "manutenzione straordinaria",
            "restauro/risanamento conservativo",
            "ristrutturazione edilizia",
            "nuova costruz. /ampliamento",
            "ristrutturazione urbanistica",
            "completamento",
            "demolizione",
            "recupero amb.-tutela territorio",
            "altro"
        };

        //Per le tipologie di stato del progetto, possibilità di aggiungerne altre in coda
        public static string[] _ListofStatoOpera = new string[]   {
            "in corso di realizzazione",         
	        "in corso - lavori sospesi",         
	        "realizzata - lavori ultimati",         
	        "NON realizzata",         
	        "NON ancora iniziata"
        };
        
        /// <summary>
        /// Supplies the drop-down values for the string properties of this class that declare it as
        /// their TypeConverter; other classes in the namespace declare their own nested converter
        /// with the same name.
        /// </summary>
        class objStringConverter : StringConverter
        {  
            /// <summary>
            /// Returning true lets the property grid ask for a list of values, so the property is
            /// edited as a drop-down.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive means the user can only pick an entry from the list and cannot type free
            /// text into these fields.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true;  }
            /// <summary>
            /// The property is found by comparing its name as a string, so renaming a property
            /// without updating the matching line here silently leaves it with no drop-down.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the short type name is compared, so the check depends on the exact class
                // name "csiIncarico".
                if (context.PropertyDescriptor.ComponentType.Name == "csiIncarico")
                {
                    // Committente and Impresa share the same Anagrafica name list; its contents
                    // are whatever csiComponent holds when the grid opens the drop-down.
                    if (context.PropertyDescriptor.Name == "Committente" ) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                    if (context.PropertyDescriptor.Name == "Stato" ) return new StandardValuesCollection(_ListofStato);
                    if (context.PropertyDescriptor.Name == "Classificazione" ) return new StandardValuesCollection(_ListofClassificazione);
                    if (context.PropertyDescriptor.Name == "ModalitàConf" ) return new StandardValuesCollection(_ListofModalitàConf); 
                    if (context.PropertyDescriptor.Name == "ProvvedimentoConf") return new StandardValuesCollection(_ListofProvvedimentoConf);
                    if (context.PropertyDescriptor.Name == "TipoOpera") return new StandardValuesCollection(_ListofTipoOpera);
                    if (context.PropertyDescriptor.Name == "StatoOpera") return new StandardValuesCollection(_ListofStatoOpera);
                    // Reached for Impresa as well as Committente, so both fields offer the same
                    // names.
                    if (context.PropertyDescriptor.Name == "Impresa" ) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                // Any other property or owning type gets null, meaning no standard values are
                // offered.
                return null;
            }
        }

        /// <summary>
        /// This constructor always passes index 0 to the base and does not call init, so the
        /// Anagrafica update in init is skipped.
        /// </summary>
        public csiIncarico(csiComponent component) : base(component, 0) 
        { 
        }

        /// <summary>
        /// Calls init after the base constructor has run, so the component reference used inside
        /// init is already set.
        /// </summary>
        public csiIncarico(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Adds no defaults of its own; the list fields instead fall back to the first entry of
        /// their array in their getters.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Updates the component's Anagrafica data by the "Nominativo" field, which the
            // Committente and Impresa drop-downs read through csiComponent._ListofAnagrafica.
            component.updateAnagrafica("Nominativo", false);
        }

        public override string objectName()
        {
            return "Incarico";
        }
        public override int csiType()
        {
            // The Prestazione class fills its Incarico list from type 339 using the "Num" column,
            // so this code and that call must stay equal.
            return 339;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// No validation is done: every mode returns a true check.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        //Da qui in poi azioni speciali sopra il record in tabella
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // A new, empty dictionary is built on every call, so no extra actions are offered for
            // this record.
            Dictionary<string, csiActionCommand> DICT_ACTIONS = new Dictionary<string, csiActionCommand>();
            return DICT_ACTIONS;
        }

        /// <summary>
        /// Category names begin with a letter, so the grid groups them as A) Generale, C)
        /// Conferimento, I) Importi and O) Opera when it sorts by category.
        /// </summary>
        [Description("Committente"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Committente
        {
            get { return getVarS("Committente"); }
            set { setVar("Committente", value); }
        }
        [Description("Numero"), Category("A) Generale")]
        public string Num
        {
            get { return getVarS("Num"); }
            set { setVar("Num", value); }
        }
        [Description("Protocollo"), Category("A) Generale")]
        public string Prot
        {
            get { return getVarS("Prot"); }
            set { setVar("Prot", value); }
        }

        /// <summary>
        /// Shown through edsBooleanConverter rather than the default bool editor.
        /// </summary>
        [Description("Pubblico"), Category("A) Generale"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Pubblico
        {
            get {
                // The raw string is read first so that an empty or "0" value is treated as false
                // before getVarB is called.
                string v = getVarS("Pubblico");
                // For example, a stored "" or "0" returns false here; any other stored text is
                // passed on to getVarB.
                if (v.Equals("0") || v.Equals(""))
                    return false;
                else
                    return getVarB("Pubblico");
            }
            set { setVar("Pubblico", value); }
        }

        [Description("Luogo"), Category("A) Generale")]
        public string Luogo
        {
            get { return getVarS("Luogo"); }
            set { setVar("Luogo", value); }
        }

        [Description("Oggetto"), Category("A) Generale")]
        public string Oggetto
        {
            get { return getVarS("Oggetto"); }
            set { setVar("Oggetto", value); }
        }

        /// <summary>
        /// Unlike most fields, this one sits in the "O) Opera" group together with TipoOpera and
        /// StatoOpera.
        /// </summary>
        [Description("Parte d'Opera"), Category("O) Opera")]
        public string ParteOpera
        {
            get { return getVarS("ParteOpera"); }
            set { setVar("ParteOpera", value); }
        }

        [Description("Classificazione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Classificazione
        {
            // The first entry of the list is passed to getCheckString as the fallback; for
            // example, Classificazione would then give "Progetto Integrale".
            get { return getCheckString("Classificazione", _ListofClassificazione[0]); }
            set { setVar("Classificazione", value); }
        }
        [Description("Numero del conferimento"), Category("C) Conferimento")]
        public string NumConf
        {
            get { return getVarS("NumConf"); }
            set { setVar("NumConf", value); }
        }
        /// <summary>
        /// Dates are edited with csiDateTimeEditor instead of a plain text box.
        /// </summary>
        [Description("Data del conferimento"), Category("C) Conferimento"), Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataConf
        {
            get { return getVarDateTime("DataConf"); }
            set { setVar("DataConf", value); }
        }

        [Description("Modalità del conferimento"), Category("C) Conferimento"), TypeConverter(typeof(objStringConverter))]
        public string ModalitàConf
        {
            // The fallback is "Incarico fiduciale", the first entry of _ListofModalitàConf.
            get { return getCheckString("ModalitàConf", _ListofModalitàConf[0]); }
            set { setVar("ModalitàConf", value); }
        }

        [Description("Provvedimento del conferimento"), Category("C) Conferimento"), TypeConverter(typeof(objStringConverter))]
        public string ProvvedimentoConf
        {
            // The fallback is "Lettera di incarico", the first entry of _ListofProvvedimentoConf.
            get { return getCheckString("ProvvedimentoConf", _ListofProvvedimentoConf[0]); }
            set { setVar("ProvvedimentoConf", value); }
        }
        /// <summary>
        /// The three amounts are stored as double values through getVarD and setVar.
        /// </summary>
        [Description("Importo lordo dei lavori della sola progettazione"), Category("I) Importi")]
        public double ImpProgetto
        {
            get { return getVarD("ImpProgetto"); }
            set { setVar("ImpProgetto", value); }
        }
        [Description("Importo lordo dell’intervento (lavori + somme a disposizione)"), Category("I) Importi")]
        public double ImpIntervento
        {
            get { return getVarD("ImpIntervento"); }
            set { setVar("ImpIntervento", value); }
        }
        [Description("Importo dell'onorario"), Category("I) Importi")]
        public double Onorario
        {
            get { return getVarD("Onorario"); }
            set { setVar("Onorario", value); }
        }

        /// <summary>
        /// The multiline converter and edsTextEditor together let the user edit text that spans
        /// several lines, as with Note further down.
        /// </summary>
        [Description("Approvazioni e certificazioni"), Category("A) Generale"), TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]    
        public string Approvazioni
        {
            get { return getVarS("Approvazioni"); }
            set { setVar("Approvazioni", value); }
        }

        /// <summary>
        /// Uses the same name list and the same RefKey target as Committente.
        /// </summary>
        [Description("Impresa appaltatrice"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Anagrafica.Nominativo")]
        public string Impresa
        {
            get { return getVarS("Impresa"); }
            set { setVar("Impresa", value); }
        }

        [Description("Note"), Category("A) Generale"), TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }
        [Description("Stato dell'incarico"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            // The fallback is "in corso", the first entry of _ListofStato.
            get { return getCheckString("Stato", _ListofStato[0]); }
            set { setVar("Stato", value); }
        }

        [Description("Tipologia dell'opera"), Category("O) Opera"), TypeConverter(typeof(objStringConverter))]
        public string TipoOpera
        {
            // The fallback is "manutenzione ordinaria", the first entry of _ListofTipoOpera.
            get { return getCheckString("TipoOpera", _ListofTipoOpera[0]); }
            set { setVar("TipoOpera", value); }
        }

        [Description("Stato dell'opera"), Category("O) Opera"), TypeConverter(typeof(objStringConverter))]
        public string StatoOpera
        {
            // The fallback is "in corso di realizzazione", the first entry of _ListofStatoOpera.
            get { return getCheckString("StatoOpera", _ListofStatoOpera[0]); }
            set { setVar("StatoOpera", value); }
        }
    }
}
