/*
 * Energy certificate document whose fields are named variables on the object, grouped in the
 * property grid under numbered categories. init copies volume, dispersing surface, degree days and
 * floor area from the component's thermal zone object at index 1. getDataEdificio copies address
 * and construction year from the building at index 1. getCheck requires a non-empty Codice and, on
 * insert, one not already in the component's data, while copyFrom copies only Codice. find opens a
 * registry selection list for six person fields and returns the chosen Nominativo.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace selbeZa
{
    //***************************************************************************************************************************
    //* Classe di gestione dei documenti AE
    //***************************************************************************************************************************
    public class csiDocAPE : csiObject
    {
        //******************** categorie del foglio proprietà
        private const string catInformazioniGenerali = "01.Informazioni Generali";
        /// <summary>
        /// The two-digit prefixes keep these categories in numeric order when the grid sorts them
        /// alphabetically.
        /// </summary>
        private const string catClasseEnergeticaGlobale = "02.Classe Energetica Globale dell'edificio";
        private const string catGrafico = "03.Grafico delle prestazioni energetiche globali e parziali";
        private const string catQualità = "04.Qualità dell'involucro";
        private const string catMetodologie = "05.Metodologie di calcolo adottate";
        private const string catRaccomandazioni = "06.Raccomandazioni";
        private const string catCEG = "07.Classificazione Energetica Globale dell'edificio";
        private const string catDatiPrestazioniParziali = "08.Dati prestazioni energetiche parziali";
        private const string catNote = "09.Note";
        private const string catEdificio = "10.Edificio";
        private const string catImpianti = "11.Impianti";
        private const string catProgettazione = "12.Progettazione";
        private const string catCostruzione = "13.Costruzione";
        private const string catCertificatore = "14.Soggetto Certificatore";
        private const string catSopralluoghi = "15.Sopralluoghi";
        private const string catDatiIngresso = "16.Dati di ingresso";
        private const string catSoftware = "17.Software";
        //******************** costruttori
        public csiDocAPE(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// The indexed constructor runs init, so zone data are pulled in as soon as the object is
        /// bound to a row; the component-only constructor does not.
        /// </summary>
        public csiDocAPE(csiComponent component, int index) : base(component, index) { init(); }
        //******************** gestione oggetti padre
        public override void setDefault()
        {
            base.setDefault();
        }
        //******************** gestione oggetto in DataBase
        public override void init()
        {
            base.init();
            // When a zone exists, each init overwrites V, Sd, GG and Su, replacing any values
            // typed in by hand.
            getDataZonaTermica();
        }
        public override string objectName() { return "docAPE"; }
        public override string objectListName() { return "docAPE"; }
        public override int csiType() { return csiTypeCode.typeDocAPE; }
        public override int getIcon(int mode) { return csiIcons.Enum.docAPE; }
        //******************** check dei dati
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The duplicate test comes first and only on insert. Inserting an empty Codice while
            // another record already has an empty one therefore reports "Codice già utilizzato",
            // not "Codice non assegnato".
            if ((mode == csiObject.checkMode.insert) && (component.getDataCount(csiType(), "Codice", Codice) > 0))
                return csiCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");
            else
                return csiCheck.getTrue();
        }
        //******************** copia
        public override void copyFrom(csiObject csiObj)
        {
            // The base copyFrom is not called, so only Codice is copied; the cast throws for any
            // other object type.
            csiDocAPE csiO = (csiDocAPE)csiObj;
            Codice = csiO.Codice;
        }
        public override double calc(object sender, string varname, double value)
        {
            // Every variable's value is returned unchanged, so no field is recalculated here.
            return value;
        }
        /// <summary>
        /// Both getters take index 1 of their type and cast the result, so the document always
        /// reads that one building and that one zone.
        /// </summary>
        public csiEdificio getEdificio() { return (csiEdificio)component.getObject(csiTypeCode.typeEdificio, 1); }
        public csiZonaTermica getZonaTermica() { return (csiZonaTermica)component.getObject(csiTypeCode.typeZona, 1); }
        public void getDataEdificio()
        {
            csiEdificio e = getEdificio();
            // With no building, nothing is changed.
            if (!Object.Equals(e, null))    
            {
                // Only the address and construction year are copied from the building.
                IndirizzoEdificio = e.Indirizzo;
                AnnoCostruzione = e.Anno;
            }
        }
        public void getDataZonaTermica()
        {
            csiZonaTermica z = getZonaTermica();
            if (!Object.Equals(z, null))
            {
                V = z.Vlordo;
                // Sd comes from the zone's calcS, and the int cast truncates the degree days:
                // 2404.7 becomes 2404.
                Sd = z.calcS();
                GG = (int)z.GG;
                Su = z.Apav;
            }
        }

      [Description("Codice"),
       Category(catInformazioniGenerali),
       Position(0, 0, 0)]
       public String Codice
       {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
       }

        /// <summary>
        /// The date is edited through csiDateTimeEditor and stored as a DateTime variable.
        /// </summary>
        [Description("Data"),
         Category(catInformazioniGenerali),
         Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Description("Riferimenti catastali"),
         Category(catInformazioniGenerali),
         DisplayName("Riferimenti catastali")]
        public String RifCatastali
        {
            get { return getVarS("RifCatastali"); }
            set { setVar("RifCatastali", value); }
        }

        /// <summary>
        /// The find editor on this field leads to find below, which fills it from the registry.
        /// </summary>
        [Description("Proprietario"),
         Category(catInformazioniGenerali),
         Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
         public String Proprietario
        {
            get { return getVarS("Proprietario"); }
            set { setVar("Proprietario", value); }
        }

        [Description("Indirizzo Edificio"),
        Category(catInformazioniGenerali),
        DisplayName("Indirizzo Edificio"),
        Position(1, 1, 1)]
        public String IndirizzoEdificio
        {
            get { return getVarS("IndirizzoEdificio"); }
            set { setVar("IndirizzoEdificio", value); }
        }

        /// <summary>
        /// Stored as a boolean variable and shown through CheckConverter.
        /// </summary>
        [Description("Nuova costruzione"),
        Category(catInformazioniGenerali),
        DisplayName("Nuova costruzione"),
        TypeConverter(typeof(CheckConverter))]
        public Boolean bNC
        {
            get { return getVarB("bNC"); }
            set { setVar("bNC", value); }
        }

        [Description("Classe Energetica"),
         Category(catClasseEnergeticaGlobale)]
        public String Classe
        {
            get { return getVarS("Classe"); }
            set { setVar("Classe", value); }
        }

        [Description("Emissioni di CO2 [kgCO2/mq anno]"),
         Category(catGrafico),
         DisplayName("Emissioni di CO2")]
        public Double CO2
        {
            get { return getVarD("CO2"); }
            set { setVar("CO2", value); }
        }

        [Description("Riscaldamento: Indice di energia primaria [kWh/mq anno]"),
         Category(catDatiPrestazioniParziali),
         DisplayName("Indice di energia primaria")]
        public Double EPi
        {
            get { return getVarD("EPi"); }
            set { setVar("EPi", value); }
        }

        [Description("Riscaldamento: Indice involucro [kWh/mq anno]"),
         Category(catDatiPrestazioniParziali),
         DisplayName("Indice involucro")]
        public Double EPi_invol
        {
            get { return getVarD("EPi_invol"); }
            set { setVar("EPi_invol", value); }
        }


        [Description("Note"),
         Category(catNote),
         Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
         TypeConverter(typeof(edsMultilineStringConverter))]
        public String Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }


        [Description("Tipologia edilizia"),
         Category(catEdificio),
         DisplayName("Tipologia Edilizia")]
        public string TipologiaEdilizia
        {
            get { return getVarS("TipologiaEdilizia"); }
            set { setVar("TipologiaEdilizia", value); }
        }

        [Description("Tipologia costruttiva"),
        Category(catEdificio),
        DisplayName("Tipologia Costruttiva")]
        public string TipologiaCostruttiva
        {
            get { return getVarS("TipologiaCostruttiva"); }
            set { setVar("TipologiaCostruttiva", value); }
        }

        [Description("Anno di costruzione"),
        Category(catEdificio),
        DisplayName("Anno di costruzione")]
        public Int32 AnnoCostruzione
        {
            // Filled from the building's Anno by getDataEdificio.
            get { return getVarI("AnnoCostruzione"); }
            set { setVar("AnnoCostruzione", value); }
        }

        [Description("Numero di unità immobiliari"),
        Category(catEdificio),
        DisplayName("Numero di unità")]
        public Int32 NumUnità
        {
            get { return getVarI("NumUnità"); }
            set { setVar("NumUnità", value); }
        }

        [SdM(uSdM.mc, uSdM.mc),
        Description("Volume lordo riscaldato"),
        Category(catEdificio),
        DisplayName("Volume lordo riscaldato")]
        public double V
        {
            // Volume is overwritten from the zone's Vlordo at each init when a zone exists.
            get { return getVarD("V"); }
            set { setVar("V", value); }
        }


        [SdM(uSdM.mq, uSdM.ftsq),
        Description("Superficie utile"),
        Category(catEdificio),
        DisplayName("Superficie utile")]
        public double Su
        {
            // Floor area is taken from the zone's Apav at init.
            get { return getVarD("Su"); }
            set { setVar("Su", value); }
        }

        [SdM(uSdM.mq, uSdM.ftsq),
        Description("Superficie disperdente"),
        Category(catEdificio),
        DisplayName("Superficie disperdente")]
        public double Sd
        {
            get { return getVarD("Sd"); }
            set { setVar("Sd", value); }
        }

        [Description("rapporto S/V"),
        Category(catEdificio),
        DisplayName("S/V"),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sd_V
        {
            // The read-only getter computes the ratio on every read, stores it through setVarD and
            // returns what setVarD returns. Sd 600 and V 1500 give 0.4, and a V of 0 gives 0.
            get {
                if (V != 0)
                    return setVarD("Sd_V", Sd / V);
                else
                    return setVarD("Sd_V", 0);
            }        
        }
       
        [Description("Zona climatica"),
        Category(catEdificio),
        DisplayName("Zona climatica")]
        public string Zona
        {
            get { return getVarS("Zona"); }
            set { setVar("Zona", value); }
        }

        [Description("Numero di gradi giorno"),
        Category(catEdificio),
        DisplayName("Gradi Giorno")]
        public Int32 GG
        {
            // Degree days are stored as an integer; at init they are truncated from the zone's GG.
            get { return getVarI("GG"); }
            set { setVar("GG", value); }
        }

        [Description("Destinazione d'uso"),
        Category(catEdificio),
        DisplayName("Destinazione d'uso")]
        public string Uso
        {
            get { return getVarS("Uso"); }
            set { setVar("Uso", value); }
        }


        [Description("Progettista architettonico"),
         Category(catProgettazione),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        DisplayName("Progettista Architettonico")]
        public string ProgettistaArchitettonico
        {
            get { return getVarS("ProgettistaArchitettonico"); }
            set { setVar("ProgettistaArchitettonico", value); }
        }

        [Description("Progettista impianti"),
         Category(catProgettazione),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        DisplayName("Progettista Impianti")]
        public string ProgettistaImpianti
        {
            get { return getVarS("ProgettistaImpianti"); }
            set { setVar("ProgettistaImpianti", value); }
        }

        [Description("Costruttore"),
         Category(catCostruzione),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Costruttore
        {
            get { return getVarS("Costruttore"); }
            set { setVar("Costruttore", value); }
        }

        [Description("Direzione lavori"),
         Category(catCostruzione),
        Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        DisplayName("Direzione Lavori")]
        public string DL
        {
            get { return getVarS("DL"); }
            set { setVar("DL", value); }
        }

        [Description("Certificatore"),
         Category(catCertificatore),
         Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Certificatore
        {
            get { return getVarS("Certificatore"); }
            set { setVar("Certificatore", value); }
        }

        [Description("Software"),
         Category(catSoftware)]
        public string Software
        {
            get { return getVarS("Software"); }
            set { setVar("Software", value); }
        }

        [Description("Produttore del software"),
         Category(catSoftware),
        DisplayName("Produttore Software")]
        public string ProduttoreSoftware
        {
            get { return getVarS("ProduttoreSoftware"); }
            set { setVar("ProduttoreSoftware", value); }
        }
        public override string find(object sender, string varname, string value)
        {
            // Only these six person fields open the registry list; any other variable returns
            // value unchanged.
            if (varname.Equals("ProgettistaArchitettonico") ||
                varname.Equals("ProgettistaImpianti") ||
                varname.Equals("Proprietario") ||
                varname.Equals("Costruttore") ||
                varname.Equals("DL") ||
                varname.Equals("Certificatore"))
            {
                csiAnagrafica a;
                // The selection runs over objects of the registry type. When nothing is chosen the
                // result is null, and find returns the empty string, not the previous value.
                a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", csiTypeCode.typeAnagrafica, "", true);
                if (!Object.Equals(a, null))
                    return a.Nominativo;
                return "";
            }
            return value;
        }
    }

}
