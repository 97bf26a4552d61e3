using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
// TypeConverter:https://msdn.microsoft.com/it-it/library/system.componentmodel.typeconverter.aspx
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO.Compression;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Classe che implementa la gestione dell'Anagrafica
    /// </summary>
    public class csiAnagrafica : csiObject, IEdsLocation
    {
        // csiType : 100
        // csiParent : 120 (CategoriaAnagrafica)
        public static int initialCode = 1;
        public static string[] _ListofCategorie = null;

        public static string[,] _ListofTipoResources = null;
        
        /// <summary>
        /// Costruttore di default
        /// </summary>
        /// <param name="component">Riferimento al componente cui l'oggetto appartiene</param>
        public csiAnagrafica(csiComponent component) : base(component, 0) { init(); }
        /// <summary>
        /// Costruttore di default
        /// </summary>
        /// <param name="component">Riferimento al componente cui l'oggetto appartiene</param>
        /// <param name="index">Riferimento a datarow in cui l'oggetto ï¿½ memorizzato</param>
        public csiAnagrafica(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// Costruttore di default
        /// </summary>
        /// <param name="component">Riferimento al componente cui l'oggetto appartiene</param>
        /// <param name="index">Riferimento a datarow in cui l'oggetto ï¿½ memorizzato</param>
        /// <param name="bInit">Se true esegue l'inizializzazione altrimenti no</param>
        public csiAnagrafica(csiComponent component, int index, bool bInit) : base(component, index) { init(); }
        public override void setDefault()
        {
            base.setDefault();
            // Assegnamento codice ID
            int ID = component.getDataCount(csiType()) + initialCode+1;
            int i = initialCode;
            while (!(component.getCsiDataRow(csiType(), "Anagrafica", "Codice", i.ToString()) == null))
            { i++; }
            Codice = i.ToString();
        }
        /// <summary>
        /// Metodo di inizializzazione dell'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
            iOrdine = new InfoIscrizione(this, "OrdineProfessionale");
            iCCIAA = new InfoIscrizione(this, "CCIAA");
            iAlboArt = new InfoIscrizione(this, "AlboArtigiani");
            // Caricamento array di descrizioni categoria anagrafica
            System.Data.DataTable dt = component.getDataTable((int)csiTypes.CSI_CATEGORIA_ANAGRAFICA); // Tabella delle categorie anagrafiche
            if (dt != null)
            {
                _ListofCategorie = new string[dt.Rows.Count];
                if (!dt.Equals(null))
                {
                    for (int i = 1; i <= dt.Rows.Count; i++)
                        _ListofCategorie[i - 1] = (string)dt.Rows[i - 1]["Descrizione"];
                }
            }
        }
        public override string objectName() { return "Anagrafica"; }
        public override string objectListName() { return "Anagrafica"; }
        public override string getName() { return Codice; }
        public override int csiType() { return (int)csiTypes.CSI_ANAGRAFICA; } // 100
        public override int csiParent() { return (int)csiTypes.CSI_CATEGORIA_ANAGRAFICA; } // 120
        public override string[] csiParentRelation() { return new string[] { "Categoria", "Descrizione" }; }

        public override int getIcon(int mode) { return csiIcons.ICO_ANAGRAFICA; } // 452
        public override bool canLoadExternalData(int mode)
        {
            if (mode == (int)csiDataCheckMode.Import) return true;
            else return false;
        }
        public override string ToString() { return Nominativo; }

        /// <summary>
        /// Metodo da eseguire prima della cancellazione di un'anagrafica.
        /// Cancella eventuali oggetti collegati all'anagrafica
        /// </summary>
        /// <returns>Numero di oggetti cancellati</returns>
        public override int onRemoving() 
        {
            // Cancella tutti gli oggetti che sono collegati all'anagrafica
            int count = 0;
            count += component.removeObjects((int)csiTypes.CSI_EVENTO, "ObjLink", getLink(';')); // evento
            count += component.removeObjects((int)csiTypes.CSI_REFERENZA, "ObjLink", getLink(';')); // referenza
            return count; 
        }

        /// <summary>
        /// Esegue una ricerca
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Comune"))
            {
                csiComune com = (csiComune)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista comuni", (int)csiTypes.CSI_COMUNE, "", true);
                if (com != null) return com.Nome;
                else return "";
            }
            else return value;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && (component.getDataCount(csiType(), "Codice", Codice) > 0)) return csiCheck.getFalse("Codice già utilizzato");
            else if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");
            else return csiCheck.getTrue();
        }

        /// <summary>
        /// Copia i valori dell'oggetto ricevuto nell'oggetto corrente
        /// </summary>
        /// <param name="csiObj">Oggetto da copiare</param>
        public override void copyFrom(csiObject csiObj)
        {
            csiAnagrafica ob = (csiAnagrafica)csiObj;
            Codice = ob.Codice;
            Titolo = ob.Titolo;
            Nome = ob.Nome;
            Cognome = ob.Cognome;
            Categoria = ob.Categoria;
            RagioneSociale = ob.RagioneSociale;
            Titolare = ob.Titolare;
            Settore = ob.Settore;
            CF = ob.CF;
            PIVA = ob.PIVA;
            Indirizzo = ob.Indirizzo;
            Comune = ob.Comune;
            Provincia = ob.Provincia;
            CAP = ob.CAP;
            Telefono = ob.Telefono;
            Fax = ob.Fax;
            Email = ob.Email;
            SitoWeb = ob.SitoWeb;
            pec = ob.pec;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> acs = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = null;
            return acs;
        }
        /// <summary>
        /// Esegue il comando distringuendolo dall'indice
        /// </summary>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string act = component.getCommandKey(getCommands(), action);
            if (act.Equals("Storico"))
            {
                csiEvento evento = (csiEvento)component.getDefaultObject((int)csiTypes.CSI_EVENTO);
                if (evento != null)
                {
                    evento.createDataRow(false);
                    evento.setDefault();
                    evento.objLink = csiType().ToString() + ";" + ID.ToString();
                    component.setDefaultObject(evento);
                    csiActionCommand comm = new csiActionCommand(component, this);
                    comm.cmd = (int)csiCommands.DATASET_EDITLIST;
                    comm.ot_type = (int)csiTypes.CSI_EVENTO; // Giï¿½ memorizzato nel default
                    comm.filter = "ObjLink='" + csiType().ToString() + ";" + ID.ToString() + "'";
                    comm.title = "Storico";
                    comm.bDataEditView = true;
                    comm.bDataListView = true;
                    comm.icon = csiIcons.ICO_EVENTO;
                    component.handleCommand(comm);
                }
                return true;
            }
            
            else
            {
                // Cerca tra le risorse associate per Tipo anche di tipo DATAROW;
                // Esempio: Aziende_Dipendenti
                if (!(_ListofTipoResources == null))
                    for (int i = 1; i <= _ListofTipoResources.GetLength(0); i++)
                    {
                        string tip = _ListofTipoResources[i-1,2];
                        if (!tip.Equals(objectName())) continue;
                        string obj_type = _ListofTipoResources[i - 1, 0];
                        string obj_ref = _ListofTipoResources[i - 1, 1];
                        int otype = component.getCsiTypeByName(obj_type);
                        if (otype == 0) continue;
                        csiObject ob = component.getObject(otype); // Oggetto da controllare
                        if (ob == null) continue;
                        if (!act.Equals(ob.objectListName())) continue; // ï¿½ uguale al nome della lista degli oggetti dell'anagrafica

                        // Trova gli oggetti associati per displayname e poi li collega tramite il campo Link (String)
                        csiObject[] obs = component.queryAssociazioni(ob.objectName() + ".*", obj_ref, objectName() + "." + getName());
                        if (obs.Length == 0) return true; // Nessuna risorsa collegata all'anagrafica (esce senza visualizzare la DataEditView)
                        List<string> ids = component.getSelectionByAssociazioni(obs, "Link1"); // chiavi link
                        if (ids.Count > 0)
                        {
                            component.addSelection("associazioni", ids);
                            csiActionCommand.ShowDataEditSelection(component, this, ob.csiType(), "associazioni");
                        }
                        return true;
                    }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Controlla ed eventualemente modifica i dati dell'azione
        /// </summary>
        /// <param name="ac">Riferimento all'azione da controllare</param>
        /// <returns>Riferimento all'azione controllata</returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiCommands.TREELIST)
            {
                if (ac.mode==(int)csiFilterMode.Default) ac.columns = "Codice;Nominativo;Categoria"; 
            }
            return ac;
        }
        /// <summary>
        /// Genera un oggetto anagrafica specificando la categoria e il codice
        /// </summary>
        /// <param name="component">Riferimento all'app <see cref="csiComponent"/> che lo contiene</param>
        /// <param name="Categoria">Oggetto categoria (di tipo csiCategoriaAnagrafica) o stringa rappresentate il nome della categoria</param>
        /// <param name="Codice">Stringa contenente il codice dell'anagrafica</param>
        /// <returns>Riferimento all'oggetto <see cref="csiAnagrafica"/> generato oppure null</returns>
        public static csiAnagrafica add(csiComponent component, string Categoria, string Codice)
        {
            csiCategoriaAnagrafica.check(component, Categoria); // Controlla l'esistenza della categoria
            // Cerco se esiste giï¿½ quel Codice nell'anagrafica
            csiAnagrafica an = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            if (an == null)    // Non la trova, la crea!
            {
                an = new csiAnagrafica(component);
                an.createDataRow();
                an.setDefault();
                an.Codice = Codice;
                an.Categoria = Categoria;
                // Aggiunge l'oggetto senza input grafico
                component.addNewObject(an);
            }
            return an;
        }
        /// <summary>
        /// Genera un oggetto anagrafica usando come modello un ulteriore oggetto anagrafica
        /// </summary>
        /// <param name="component">Riferimento all'app <see cref="csiComponent"/> che lo contiene</param>
        /// <param name="an">Oggetto <see cref="csiAnagrafica"/> da utilizzare come modello</param>
        /// <returns>Riferimento all'oggetto <see cref="csiAnagrafica"/> generato oppure null</returns>
        public static csiAnagrafica createAnagrafica(csiComponent component, csiAnagrafica an)
        {
            csiCategoriaAnagrafica.check(component, an.Categoria); // Controlla l'esistenza della categoria
            // Cerco se esiste giï¿½ quel Codice nell'anagrafica
            csiAnagrafica net = (csiAnagrafica)component.getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", an.Codice);
            if (net == null)    // Non la trova, la crea!
            {
                net = new csiAnagrafica(component);
                net.createDataRow();
                net.setDefault();
                net.copyFrom(an);
                // Aggiunge l'oggetto senza input grafico
                component.addNewObject(net);
            }
            return net;
        }
        /// <summary>
        /// Cerca un oggetto anagrafica tramite il suo ID
        /// </summary>
        /// <param name="component">Riferimento all'app <see cref="csiComponent"/> che lo contiene</param>
        /// <param name="ID">ID dell'oggetto da cercare</param>
        /// <returns>Riferimento all'oggetto <see cref="csiAnagrafica"/> trovato oppure null</returns>
        public static csiAnagrafica getAnagraficaByID(csiComponent component, int ID)
        {
            csiAnagrafica an = (csiAnagrafica)component.getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, ID);
            if (an == null && component.cmpAnagrafica != null)
                an = (csiAnagrafica)component.cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, ID);
            return an;
        }
        /// <summary>
        /// Cerca un oggetto anagrafica tramite il suo codice
        /// </summary>
        /// <param name="component">Riferimento all'app <see cref="csiComponent"/> che lo contiene</param>
        /// <param name="Codice">Codice dell'oggetto da cercare</param>
        /// <returns>Riferimento all'oggetto <see cref="csiAnagrafica"/> trovato oppure null</returns>
        public static csiAnagrafica getAnagraficaByCodice(csiComponent component, string Codice)
        {
            if (Codice.Equals("") || Codice.Equals("0")) return null;
            if (Codice.Equals("(non assegnato)")) return null; 
            csiAnagrafica an = (csiAnagrafica)component.getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            if (an == null && component.cmpAnagrafica != null)
                an = (csiAnagrafica)component.cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, "Codice", Codice);
            return an;
        }
        /// <summary>
        /// Cerca un oggetto anagrafica tramite il suo nominativo
        /// </summary>
        /// <param name="component">Riferimento all'app <see cref="csiComponent"/> che lo contiene</param>
        /// <param name="nominativo">Nominativo dell'oggetto da cercare</param>
        /// <returns>Riferimento all'oggetto <see cref="csiAnagrafica"/> trovato oppure null</returns>
        public static csiAnagrafica getAnagraficaByNominativo(csiComponent component, string nominativo)
        {
            if (nominativo.Equals("") || nominativo.Equals("0")) return null;
            if (nominativo.Equals("(non assegnato)")) return null; 
            csiAnagrafica an = (csiAnagrafica)component.getCmpBase("anagrafica").getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", nominativo);
            if (an == null && component.cmpAnagrafica != null)
                an = (csiAnagrafica)component.cmpAnagrafica.getObject((int)csiTypes.CSI_ANAGRAFICA, "Nominativo", nominativo);
            return an;
        }

        /// <summary>
        /// Proprietï¿½ che visualizza il codice
        /// </summary>
        [Description("Codice")]
        [Category("A) Generale")]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza il titolo (ing, dott, ecc)
        /// </summary>
        [Description("Titolo")]
        [Category("A) Generale")]
        public string Titolo
        {
            get { return getVarS("Titolo"); }
            set { setVar("Titolo", value); }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il nome
        /// </summary>
        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il cognome
        /// </summary>
        [Description("Cognome")]
        [Category("A) Generale")]
        public string Cognome
        {
            get { return getVarS("Cognome"); }
            set { setVar("Cognome", value); }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la categoria
        /// </summary>
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        // La sintassi della chiave ï¿½ qui ("NomeCollezione.ProprietaDaRicercare")
        [RefKey(2, "CategoriaAnagrafica.Descrizione")] 
        public string Categoria
        {
            get { return getCheckString("Categoria", "Generico"); }
            set { setVar("Categoria", value); }
        }
        private class objStringConverter :
        StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                else return null;
            }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta una lista di tags separati da ';'
        /// </summary>
        [Description("Tags cui è associata l'anagrafica")]
        [Category("A) Generale")]
        [Position(csiPositionType.Nessuna, 0, 0)]
        [Extended  (true)]
        public string Tags {  get { return getVarS("Tags"); } set { setVar("Tags", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza il nominativo come concatenazione di Titolo+Nome+Cognome
        /// </summary>
        [Description("Nominativo")]
        [Category("A) Generale")]
        public string Nominativo
        {
            get {
                string nome = RagioneSociale;
                if (nome.Equals(""))
                {
                    if (!Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals("")) nome = Titolo + " " + Nome + " " + Cognome;
                    else if (Titolo.Equals("") && !Nome.Equals("") && !Cognome.Equals("")) nome = Nome + " " + Cognome;
                    else if (Titolo.Equals("") && Nome.Equals("") && !Cognome.Equals("")) nome = Cognome;
                    else if (!Titolo.Equals("") && Nome.Equals("") && !Cognome.Equals("")) nome = Titolo + " " + Cognome;
                    else if (Titolo.Equals("") && !Nome.Equals("") && Cognome.Equals("")) nome = Nome;
                }
                if (nome.Equals("")) nome = Codice; // Se non compare alcuna ragione sociale... Usa il codice (specialmente per aziende mono nominativo)
                setVar("Nominativo", nome);
                return nome;  
            }
        }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la ragione sociale
        /// </summary>
        [Description("Ragione sociale")]
        [Category("A) Generale")]
        public string RagioneSociale  {  get { return getVarS("RagioneSociale"); } set { setVar("RagioneSociale", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il titolare della societï¿½
        /// </summary>
        [Description("Titolare/Legale rappresentante")]
        [Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Titolare  {  get { return getVarS("Titolare"); } set { setVar("Titolare", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il settore di attivitï¿½ (commercio, ecc)
        /// </summary>
        [Description("Settore di attività")]
        [Category("I.1) Info fiscali")]
        [Extended(true)]
        public string Settore  {  get { return getVarS("Settore"); } set { setVar("Settore", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il Codice Fiscale
        /// </summary>
        [Description("Codice fiscale")]
        [Category("I.1) Info fiscali")]
        [Extended(true)]
        public string CF  {  get { return getVarS("CF"); } set { setVar("CF", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la partita IVA
        /// </summary>
        [Description("Partita IVA")]
        [Category("I.1) Info fiscali")]
        [Extended(true)]
        public string PIVA  {  get { return getVarS("PIVA"); } set { setVar("PIVA", value); } }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Ordine professionale")]
        [Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione OrdineProfessionale
        {
            get
            {
                if (!iOrdine.descrizione.Equals("")) return iOrdine;
                string info =  getVarS("OrdineProfessionale");
                if (info.Equals("0")) info = ""; // Vale zero
                iOrdine.set(info);
                return iOrdine;
            }
            set { }
        }
        private InfoIscrizione iOrdine;
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Camera di Commercio (inserire Provincia e numero di iscrizione)")]
        [Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione CCIAA
        {
            get
            {
                if (!iCCIAA.descrizione.Equals("")) return iCCIAA;
                string info = getVarS("CCIAA");
                if (info.Equals("0")) info = ""; // Vale zero
                iCCIAA.set(info);
                return iCCIAA;
            }
            set { }
        }
        private InfoIscrizione iCCIAA;
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Albo Imprese Artigiane (inserire Provincia e numero di iscrizione)")]
        [Category("I.2) Info iscrizioni/abilitazioni")]
        [Extended(true)]
        public InfoIscrizione AlboArtigiani
        {
            get
            {
                if (!iAlboArt.descrizione.Equals("")) return iAlboArt;
                string info = getVarS("AlboArtigiani");
                if (info.Equals("0")) info = ""; // Vale zero
                iAlboArt.set(info);
                return iAlboArt;
            }
            set { }
        }
        private InfoIscrizione iAlboArt;
        /// <summary>
        /// Proprietï¿½ che visualizza o setta l'indirizzo
        /// </summary>
        [Description("Indirizzo")]
        [Category("B) Posizione")]
        public string Indirizzo  {  get { return getVarS("Indirizzo"); } set { setVar("Indirizzo", value); } }
        /// <summary>
        /// Propriï¿½ che visualizza o setta il comune
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Comune")]
        [Category("A) Generale")]
        public string Comune { get { return getVarS("Comune"); } set { setVar("Comune", value); Provincia = component.getProv(value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la provincia
        /// </summary>
        [Description("Provincia")]        
        [Category("B) Posizione")]
        public string Provincia  {  get { return getVarS("Provincia"); } set { setVar("Provincia", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il C.A.P.
        /// </summary>
        [Description("CAP")]
        [Category("B) Posizione")]
        public string CAP  {  get { return getVarS("CAP"); } set { setVar("CAP", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la numero di telefono
        /// </summary>
        [Description("Telefono")]
        [Category("R) Recapiti")]
        public string Telefono  {  get { return getVarS("Telefono"); } set { setVar("Telefono", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il numero di fax
        /// </summary>
        [Description("Fax")]
        [Category("R) Recapiti")]
        public string Fax  {  get { return getVarS("Fax"); } set { setVar("Fax", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la mail
        /// </summary>
        [Description("Email")]
        [Category("R) Recapiti")]
        public string Email  {  get { return getVarS("Email"); } set { setVar("Email", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta la pec
        /// </summary>
        [Description("pec")]
        [Category("R) Recapiti")]
        public string pec  {  get { return getVarS("pec"); } set { setVar("pec", value); } }
        /// <summary>
        /// Proprietï¿½ che visualizza o setta il sito web
        /// </summary>
        [DisplayName("Sito web")]
        [Description("Sito web")]
        [Category("R) Recapiti")]
        public string SitoWeb  {  get { return getVarS("SitoWeb"); } set { setVar("SitoWeb", value); } }
        
        /// <summary>
        /// Proprietï¿½ che visualizza o setta un codice di riferimento ad un archivio esterno
        /// </summary>
        [Description("Eventuale riferimento ad un archivio esterno")]
        [Category("A) Generale")]
        [Extended(true)]
        public string Riferimento  {  get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }

        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".xml")) return false;

            // Lettura dal file XML
            XmlDocument myXmlDoc = new XmlDocument();
            myXmlDoc.XmlResolver = null;
            try { myXmlDoc.Load(filename); }
            catch (Exception ex)
            {
                component.addWarning("Errore nel caricamento anagrafica: " + ex.Message);
                return false;
            }
            // Controlla che sia un ArchivioAnagrafica
            XmlNodeList nodes;
            nodes = myXmlDoc.SelectNodes("ArchivioAnagrafica");
            if (nodes.Count == 0) return true; // Esce ma senza errori
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            nodes = myXmlDoc.SelectNodes("ArchivioAnagrafica/Anagrafica");
            foreach (XmlNode node in nodes)
            {
                string Codice = "", Titolo = "", Nome = "", Cognome = "", Nominativo = "", RagioneSociale = "", Categoria = "Generico";
                string Via = "", Comune = "", Prov = "", CAP="";
                string Telefono = "", Fax = "", Cell = "", Email = "";
                string CF = "", PIVA = "", Titolare = "", Settore = "";
                string Ordine="", OrdNum="", OrdData="";
                string AlboArtigiani = "", ArtNum = "", ArtData = "";
                string CCIAA = "", CCIAANum = "", CCIAAData = "";

                component.executeProcessLabel = "Caricamento dati " + node.InnerText;
                foreach (XmlAttribute Attr in node.Attributes)
                {
                    if (Attr.Name.Equals("Codice")) Codice = Attr.Value;
                    else if (Attr.Name.Equals("Nominativo")) Nominativo = Attr.Value;
                    else if (Attr.Name.Equals("Nome")) Nome = Attr.Value;
                    else if (Attr.Name.Equals("Cognome")) Cognome = Attr.Value;
                    else if (Attr.Name.Equals("Titolo")) Titolo = Attr.Value;
                    else if (Attr.Name.Equals("RagioneSociale")) RagioneSociale = Attr.Value;
                    else if (Attr.Name.Equals("Categoria")) Categoria = Attr.Value;
                }
                foreach (XmlNode item in node.ChildNodes)
                {
                    if (item.Name.Equals("Indirizzo"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("Via")) Via = Attr.Value;
                            else if (Attr.Name.Equals("Comune")) Comune = Attr.Value;
                            else if (Attr.Name.Equals("Prov")) Prov = Attr.Value;
                            else if (Attr.Name.Equals("CAP")) CAP = Attr.Value;
                        }
                    }
                    else if (item.Name.Equals("Recapiti"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("Tel")) Telefono = Attr.Value;
                            else if (Attr.Name.Equals("Fax")) Fax = Attr.Value;
                            else if (Attr.Name.Equals("Cell")) Cell = Attr.Value;
                            else if (Attr.Name.Equals("Email")) Email = Attr.Value;
                        }
                    }
                    else if (item.Name.Equals("DatiFiscali"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("CF")) CF = Attr.Value;
                            else if (Attr.Name.Equals("PIVA")) PIVA = Attr.Value;
                            else if (Attr.Name.Equals("Titolare")) Titolare = Attr.Value;
                            else if (Attr.Name.Equals("Settore")) Settore = Attr.Value;
                        }
                    }
                    else if (item.Name.Equals("OrdineProfessionale"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("Ente")) Ordine = Attr.Value;
                            else if (Attr.Name.Equals("Num")) OrdNum = Attr.Value;
                            else if (Attr.Name.Equals("Data")) OrdData = Attr.Value;
                        }
                    }
                    else if (item.Name.Equals("AlboArtigiani"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("Ente")) AlboArtigiani = Attr.Value;
                            else if (Attr.Name.Equals("Num")) ArtNum = Attr.Value;
                            else if (Attr.Name.Equals("Data")) ArtData = Attr.Value;
                        }
                    }
                    else if (item.Name.Equals("CCIAA"))
                    {
                        foreach (XmlAttribute Attr in item.Attributes)
                        {
                            if (Attr.Name.Equals("Ente")) CCIAA = Attr.Value;
                            else if (Attr.Name.Equals("Num")) CCIAANum = Attr.Value;
                            else if (Attr.Name.Equals("Data")) CCIAAData = Attr.Value;
                        }
                    }
                } // Child
                try
                {
                    if (Codice.Equals("")) Codice = Cognome + " " + Nome; // Assegna il nominativo come codice

                    if (!Nominativo.Equals("") && Titolo.Equals("") && Nome.Equals("") && Cognome.Equals(""))
                    {
                        string[] parts = Nominativo.Split(' ');
                        if (parts.Length == 3)
                        {
                            Titolo = parts[0];
                            Nome = parts[1];
                            Cognome = parts[2];
                        }
                        else if (parts.Length == 2)
                        {
                            Nome = parts[0];
                            Cognome = parts[1];
                        }
                        else if (parts.Length == 1)
                        {
                            Cognome = parts[0];
                        }
                    }
                    csiAnagrafica an = csiAnagrafica.add(component, Categoria, Codice);
                    // Assegnamento variabili
                    if (!an.Equals(null))
                    {
                        an.Codice = Codice;
                        an.Titolo = Titolo;
                        an.Nome = Nome;
                        an.Cognome = Cognome;
                        an.RagioneSociale = RagioneSociale;
                        an.Indirizzo = Via;
                        an.Comune = Comune;
                        if (!Prov.Equals("")) an.Provincia = Prov;
                        an.CAP = CAP;
                        an.Telefono = Telefono;
                        an.Fax = Fax;
                        an.Email = Email;
                        an.CF = CF;
                        an.PIVA = PIVA;
                        an.Titolare = Titolare;
                        an.Settore = Settore;
                        if (!Ordine.Equals(""))
                        {
                            an.OrdineProfessionale = new InfoIscrizione(an, "OrdineProfessionale");
                            an.OrdineProfessionale.Descrizione = Ordine;
                            an.OrdineProfessionale.Numero = OrdNum;
                            if (!OrdData.Equals("")) an.OrdineProfessionale.Data = Convert.ToDateTime(OrdData);
                        }
                        if (!AlboArtigiani.Equals(""))
                        {
                            an.AlboArtigiani = new InfoIscrizione(an, "AlboArtigiani");
                            an.AlboArtigiani.Descrizione = AlboArtigiani;
                            an.AlboArtigiani.Numero = ArtNum;
                            if (!ArtData.Equals("")) an.AlboArtigiani.Data = Convert.ToDateTime(ArtData);
                        }
                        if (!CCIAA.Equals(""))
                        {
                            an.CCIAA = new InfoIscrizione(an, "CCIAA");
                            an.CCIAA.Descrizione = CCIAA;
                            an.CCIAA.Numero = CCIAANum;
                            if (!CCIAAData.Equals("")) an.CCIAA.Data = Convert.ToDateTime(CCIAAData);
                        }
                    }
                }
                catch { }
            } // Anagrafica
            return true;
        }

        #region IPos Interface
        /// <summary>
        /// Restituisce un'unica stringa con l'indirizzo completo.
        /// </summary>
        /// <returns>Indirizzo come stringa.</returns>
        public string getDescriptionLocation()
        {
            return Indirizzo;
        }
        /// <summary>
        /// Restituisce la posizione come vettore di double {latitudine,longitudine}.
        /// </summary>
        /// <returns>Vettore con latitudine e longitudine.</returns>
        public double[] getLatLonLocation()
        {
            return null;
        }
        /// <summary>
        /// Restituisce il puntamento esatto dell'oggetto.
        /// </summary>
        /// <returns>Lista degli oggetti.</returns>
        public string getLinkLocation()
        {
            return getLink();
        }
        #endregion

        /// <summary>
        /// Classe che implementa la gestione delle INFO delle abilitazioni/iscrizioni
        /// </summary>
        public class InfoIscrizione
        {
            public csiObject csiObj;
            public string varname;
            public string descrizione;          // descrizione ( es. ordine ingegneri di torino / cciaa di torino / albo imprese artigiane di torino )
            private string numero;              // numero iscrizione
            private DateTime data;              // data iscrizione
            public InfoIscrizione(csiObject csiObj, string varname)
            {
                this.csiObj = csiObj;
                this.varname = varname;
                this.descrizione = "";
                this.numero = "";
            }
            public void set(string values)
            {
                string[] parts = values.Split(';');
                if (parts.Length > 0) this.descrizione = parts[0];
                if (parts.Length > 1) this.numero = parts[1];
                if (parts.Length > 2) setData(parts[2]);
            }
            public void setData(string sData)
            {
                string[] parts = sData.Split('/');
                if (parts.Length == 3) this.data = new DateTime(System.Convert.ToInt16(parts[2]), System.Convert.ToInt16(parts[1]), System.Convert.ToInt16(parts[0]));
                else this.data = DateTime.Now;
            }
            public override string ToString()
            {
                if (!descrizione.Equals("")) return descrizione + " n°" + numero + " in data " + data.ToShortDateString();
                else return "(non assegnato)";
            }
            public void save()
            {
                csiObj.setVar(varname, descrizione + ";" + numero + ";" + data.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));
            }
            /// <summary>
            /// Propriï¿½ che visualizza o setta l'ente dell'informazione
            /// </summary>
            public string Descrizione { get { return descrizione; } set { descrizione = value; save(); } }
            /// <summary>
            /// Propriï¿½ che visualizza o setta il numero di iscrizione
            /// </summary>
            public string Numero { get { return numero; } set { numero = value; save(); } }
            /// <summary>
            /// Propriï¿½ che visualizza o setta la data dell'informazione
            /// </summary>
            public DateTime Data { get { return data; } set { data = value; save(); } }
        }
    }

}
