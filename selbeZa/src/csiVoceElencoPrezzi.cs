/*
 * Manages price-list entries (type 101). Each entry is filed under a category of type 107 and
 * identified by its Articolo code. Static helpers find, create or update entries by Articolo, and
 * find falls back to the component's linked price component. Entries can be generated from the
 * tipologie in use and exchanged with CSV files and XPWE XML. Loading parses the whole file and
 * adds objects through the component, while saving XPWE writes only the entries used by
 * computation items of type 102. A static category list, refreshed by init, feeds the Categoria
 * drop-down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Threading.Tasks;

namespace selbeZa
{
    /**
	 * <summary>csiVoceElencoPrezzi - classe per la gestione di una voce dell'elence prezzi</summary>
     */
    public class csiVoceElencoPrezzi : csiObject
	{
		/// <summary>
		/// Shared by every instance and replaced by each init. The Categoria getter and its
		/// drop-down both read it, and it can be null before any init has run.
		/// </summary>
		public static string[] _ListofCategorie;
        /**
         * <summary>costruttore con un parametro</summary>
         * <param name="component">componente di riferimento</param>
         */
        public csiVoceElencoPrezzi(csiComponent component) :
            base(component, 0)
        {
        }
        /**
         * <summary>costruttore con due parametri</summary>
         * <param name="component">componente di riferimento</param>
         * <param name="index">indice di riferimento</param>
         */
        public csiVoceElencoPrezzi(csiComponent component, int index) :
            base(component, index)
        {
            // Only the indexed constructors run init, and the three-argument one does so only when
            // bInit is true. Objects built with just the component leave the category list as it
            // is.
            init();
        }
        /**
         * <summary>costruttore con tre parametri</summary>
         * <param name="component">componente di riferimento</param>
         * <param name="index">indice di riferimento</param>
         * <param name="bInit">true per inizializzare i default</param>
         */
        public csiVoceElencoPrezzi(csiComponent component, int index, bool bInit) :
			base(component, index)
		{
            if (bInit)
    			init();
		}
        /**
         * <summary>impostazione dei valori di default</summary>
         */
        public override void setDefault()
		{
			base.setDefault();
            // Categoria is set before copyFrom, which does not copy it, so a new entry starts
            // unassigned whatever the source holds.
            Categoria = "(non assegnato)";
            // The object the component returns for this type must be a price-list entry, or the
            // cast throws.
            copyFrom((csiVoceElencoPrezzi)component.getObject(csiType()));
		}
        /**
         * <summary>inizializzazione del componente</summary>
         */
        public override void init()
        {
            base.init();

			// Category names come from the Descrizione field of type 107.
			_ListofCategorie = component.fillStringList(_ListofCategorie, 107, "Descrizione", true);
        }
        /**
         * <summary>nome dell'oggetto (singolare)</summary>
         * <returns>restituisce il nome dell'oggetto</returns>
         */
        public override string objectName()
        {
            return "VoceElencoPrezzi";
        }
        /**
         * <summary>nome dell'oggetto (plurale)</summary>
         * <returns>restituisce il nome dell'oggetto</returns>
         */
        public override string objectListName()
        {
            return "Elenco Prezzi";
        }
        /**
         * <summary>tipo dell'oggetto</summary>
         * <returns>restituisce il tipo dell'oggetto</returns>
         */
        public override int csiType()
        {
            return 101;
        }
        /**
         * <summary>tipo del padre dell'oggetto</summary>
         * <returns>restituisce il tipo del padre dell'oggetto</returns>
         */
        public override int csiParent()
        {
            return 107;
        }
		/**
		 * <summary>relazione con il padre</summary>
		 * <returns>restituisce la relazione con il padre</returns>
		 */
		public override string[] csiParentRelation()
		{
			return new string[] { "Categoria", "Descrizione" };
		}
		/**
         * <summary>restituisce l'indice dell'icona associata all'oggetto</summary>
         * <param name="mode">0 vista lista, 1 vista dettaglio</param>
         * <returns>restituisce l'indice dell'icona</returns>
         */
        public override int getIcon(int mode)
		{
            return 259;
        }
        /**
         * <summary>indica se è possibile leggere dati esterni</summary>
         * <param name="mode">modalità dati esterni</param>
         * <returns>restituisce true se è possibile utilizzare dati esterni</returns>
         */
        public override bool canLoadExternalData(int mode)
        {
            // Loading is allowed only in mode 0; saving is allowed in every mode.
            if (mode == 0)
                return true;
            return false;
        }
        /**
         * <summary>indica se è possibile scrivere dati esterni</summary>
         * <param name="mode">modalità dati esterni</param>
         * <returns>restituisce true se è possibile utilizzare dati esterni</returns>
         */
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        /**
         * <summary>restituisce la stringa di filtro per i dati esterni</summary>
         * <param name="mode">modalità dati esterni</param>
         * <returns>restituisce la stringa di filtro</returns>
         */
        public override string getFilterImportData(int mode)
        {
            // Each filter pairs a label with patterns separated by '|', so the dialog offers
            // CSV/TXT and XPWE. The same string serves import and export.
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }
        /**
         * <summary>restituisce la stringa di filtro per l'export dei dati</summary>
         * <param name="mode">modalità dati esterni</param>
         * <returns>restituisce la stringa di filtro</returns>
         */
        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }
        public override void copyFrom(csiObject csiObj)
        {
            csiVoceElencoPrezzi vsrc = (csiVoceElencoPrezzi)csiObj;
            // Categoria is left out, so a copy keeps the target's own category.
            Tariffa = vsrc.Tariffa;
            Articolo = vsrc.Articolo;
            Descrizione = vsrc.Descrizione;
            UnMisura = vsrc.UnMisura;
            Prezzo = vsrc.Prezzo;
            pQta = vsrc.pQta;
        }
        /**
         * <summary>applica controllo per verificare se il dato è valido</summary>
         * <returns>restituisce csiCheck</returns>
         */
        public override csiCheck getCheck(checkMode mode)
		{
			// On insert, a duplicate Articolo is rejected before the empty check, so an empty code
			// that already exists reports the duplicate message. In other modes only an empty code
			// fails.
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Articolo", Articolo) > 0)
				return csiCheck.getFalse("Nome articolo già utilizzato");
			else if (Articolo.Equals(""))
				return csiCheck.getFalse("Articolo non assegnato");
			return csiCheck.getTrue();
        }
        /**
         * <summary>aggiunge voci standard all'elenco</summary>
         */
        public void makeStandard()
        {
            // Runs first, before the loop below reads each tipologia's Utilizzata flag.
            component.UpdateUtilizzoTipologie();
            if (csiTaskManager.isEI())
            {
                // In this mode the two categories that the acq branch below assigns are added up
                // front.
                csiCategoriaElencoPrezzi.add(component, "Tubazioni");
                csiCategoriaElencoPrezzi.add(component, "Pozzetti");
            }
            csiObject[] vect = component.getObjects(208);
            if (vect != null)
            {
                foreach (csiObject elem in vect)
                {
                    // Objects that are not csiTipologia become null here.
                    csiTipologia tipologia = elem as csiTipologia;
                    if (tipologia.Utilizzata)
                    {
                        // An existing entry is left untouched; a new one is made only when the
                        // lookup by Nome finds nothing.
                        csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)component.getObject(101, "Nome", tipologia.Nome);
                        if (vep == null)
                        {
                            // Entries are generated only when this object's extension is "acq".
                            // Condotta maps to Tubazioni and PozzettoAcquedotto to Pozzetti; other
                            // elements get no category and are skipped. Code, description, unit
                            // and price come from the tipologia.
                            if (this.getExt().Equals("acq"))
                            {
                                string categoria = "";
                                if (tipologia.Elemento.Equals("Condotta"))
                                    categoria = "Tubazioni";
                                else if (tipologia.Elemento.Equals("PozzettoAcquedotto"))
                                    categoria = "Pozzetti";
                                if (!categoria.Equals(""))
                                    add(component, tipologia.Nome, categoria, tipologia.Descrizione, tipologia.Udm, tipologia.Costo);
                            }
                        }
                    }
                }
            }
            else
            {
                // Shown only when the component returns no objects of type 208. An empty array, or
                // a list with no tipologia in use, gives no message.
                csiActionCommand.ShowMessage(component, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
            }
        }
        public static string getUdmEP(csiComponent component, string voceEP)
        {
            // Both "" and "0" mean no article. Those values and an unknown code all give an empty
            // unit.
            if (voceEP.Equals("") || voceEP.Equals("0"))
                return "";
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", voceEP);
            if (!Object.Equals(ep, null))
                return ep.UnMisura;
            return "";
        }
        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, IComputable cmp)
        {
            // The entry is found through the item's tipologia: its Articolo variable is looked up
            // in the tipologia's own component. No tipologia, "" or "0" gives null.
            csiTipologia tipo = ((csiObject)cmp).getTipologia();
            if (Object.Equals(tipo, null))
                return null;          
            string Articolo = tipo.getVarS("Articolo");
            if (Articolo.Equals("0") || Articolo.Equals(""))
                return null;
            return (csiVoceElencoPrezzi)tipo.component.getObject(101, "Articolo", Articolo);
        }
        /**
         * <summary>restituisce la voce di elenco prezzi associata alla tipologia</summary>
         * <param name="component">componente di riferimento</param>
         * <param name="t">tipologia di riferimento</param>
         * <returns>restituisce la voce di elenco prezzi associata</returns>
         */
        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, csiTipologia t)
        {
            // Same lookup as the overload above, starting directly from the tipologia.
            if (Object.Equals(t, null))
                return null;
            string Articolo = t.getVarS("Articolo");
            if (Articolo.Equals("0") || Articolo.Equals(""))
                return null;
            return (csiVoceElencoPrezzi)t.component.getObject(101, "Articolo", Articolo);
        }
        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, string art)
        {
            // Looks up by Articolo in the given component, with "" and "0" treated as unassigned.
            if (art.Equals("0") || art.Equals(""))
                return null;
            return (csiVoceElencoPrezzi)component.getObject(101, "Articolo", art);
        }
        public static string getDescrizioneEP(csiComponent component, string voceEP)
        {
            if (voceEP.Equals("") || voceEP.Equals("0"))
                return "";
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", voceEP);
            if (!Object.Equals(ep, null))
                return ep.Descrizione;
            return "";
        }
        public static csiVoceElencoPrezzi find(csiComponent component, string Name)
        {
            csiVoceElencoPrezzi analisi_ep = null;
            // Searches this component first. On a miss, the search repeats in cmpPrezzi, which can
            // have its own cmpPrezzi, so the chain is walked until a match or a component without
            // one. Example: a code absent here but present in the linked price component is
            // returned from there.
            analisi_ep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Name);
            if (!Object.Equals(analisi_ep, null))
                return analisi_ep;

            if (!Object.Equals(component.cmpPrezzi, null))
            {
                return find(component.cmpPrezzi, Name);
            }
            return null;
        }
        public static void clear(csiComponent component)
        {
            component.clearData(101);
        }
        public static void checkExists(csiComponent component, string Nome, string Descrizione, string udm, double prezzo)
        {
            // Creates an entry only when none has this Articolo; an existing entry keeps its
            // description, unit and price. A new entry gets no category beyond the one setDefault
            // leaves.
            csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Nome);
            if(Object.Equals(voce, null))
            {
                // Order: data row, then defaults, then values, then registration with the
                // component.
                voce = new csiVoceElencoPrezzi(component);
                voce.createDataRow();
                voce.setDefault();
                voce.Articolo = Nome;
                voce.Descrizione = Descrizione;
                voce.UnMisura = udm;
                voce.Prezzo = prezzo;
                component.addNewObject(voce);
            }
        }
        public static csiVoceElencoPrezzi add(csiComponent component, string Nome, string Categoria, string Descrizione, string udm, double prezzo)
        {
            // Unlike checkExists, an existing entry is updated. Its category, description, unit
            // and price are replaced, while Articolo and Tariffa stay as they are.
            csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Nome);
            if (Object.Equals(voce, null))
            {
                voce = new csiVoceElencoPrezzi(component);
                voce.createDataRow();
                voce.setDefault();
                voce.Articolo = Nome;
                // The category goes through csiCategoriaElencoPrezzi.add before the entry refers
                // to it, in both branches.
                csiCategoriaElencoPrezzi.add(component, Categoria);
                voce.Categoria = Categoria;
                voce.Descrizione = Descrizione;
                voce.UnMisura = udm;
                voce.Prezzo = prezzo;
                component.addNewObject(voce);
            }
            else
            {
                csiCategoriaElencoPrezzi.add(component, Categoria);
                voce.Categoria = Categoria;
                voce.Descrizione = Descrizione;
                voce.UnMisura = udm;
                voce.Prezzo = prezzo;
            }
            return voce;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by title, so each title can appear only once. ExecuteAction finds
            // a command again from its number through getCommandKey.
            Dictionary<string, csiActionCommand> addActions = new Dictionary<string, csiActionCommand>();
            csiActionCommand action;

            // The analysis view is offered only when this object's extension is "anaprz".
            if (this.getExt().Equals("anaprz"))
            {
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                action.cmd = 1;
                action.ot_type = this.csiType();
                action.objID = this.ID;
                action.bDataEditView = true;
                action.icon = 1055; //analisi prezzi
                action.title = "Visualizza analisi";
                addActions.Add(action.title, action);
            }

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            // Opens the list of price categories (type 107) and is always present.
            action.ot_type = 107;
            action.title = "Categorie Prezzi";
            action.bDataListView = true;
            action.bNoObjAction = true;
            action.bListAction = true;
            action.icon = 1037;
            addActions.Add(action.title, action);

            if (csiTaskManager.isEI())
            {
                action = new csiActionCommand(component, this);
                action.bSend2obj = true;
                // Its number follows the commands already added: 2 without the analysis command, 3
                // with it.
                action.cmd = addActions.Count + 1;
                action.ot_type = this.csiType();
                action.objID = this.ID;
                action.title = "Crea elenco da tipologie";
                action.bNoObjAction = true;
                action.bListAction = true;
                action.bDataListView = true;
                action.icon = 1056;
                addActions.Add(action.title, action);
            }
            return addActions;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string actkey = component.getCommandKey(getCommands(), action);

            // The command is matched by title. A declined confirmation still returns true, so the
            // action counts as handled either way.
            if (actkey.Equals("Crea elenco da tipologie"))
            {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Creo un elenco dalle tipologie utilizzate?"))
                    makeStandard();

                return true;
            }
            switch (action)
            {
                // Action 1 is treated as handled here with no further work; any other number goes
                // to the base class.
                case 1:
                    return true;
                default:
                    return base.ExecuteAction(sender, action, param1, param2, param3);
            }
        }
        /**
         * <summary>funzione per la scrittura dei dati esterni</summary>
         * <param name="filename">nome del file</param>
         * <param name="filter">filtro sul nome</param>
         * <returns>restituisce false</returns>
         */
        public override bool saveExternalData(string filename, string filter)
        {
            if (filename.EndsWith(".xpwe"))
            {
                // saveXPWE has no await, so waiting on its task here runs it to the end. A false
                // result, which saveXPWE gives when the document cannot be saved, becomes an
                // IOException.
                Task<bool> t =saveXPWE(filename);
                if (!t.GetAwaiter().GetResult())
                    throw new IOException("Impossibile salvare il file " + filename);
            }
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
                saveCSV(filename);
            // The result is false whichever format was written, and a name with any other
            // extension writes nothing.
            return false;
        }
        /**
         * <summary>funzione per la lettura dei dati esterni</summary>
         * <param name="filename">nome del file</param>
         * <returns>restituisce false</returns>
         */
        public override bool loadExternalData(string filename)
        {
            // Extensions are matched here without regard to case.
            if (filename.EndsWith(".xpwe", StringComparison.OrdinalIgnoreCase))
            {
                Task t =loadXPWE(filename);
                // Blocks until the XPWE load ends, so an exception from the load surfaces here.
                t.GetAwaiter().GetResult();
            }
            else if (filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                loadCSV(filename);
            return false;
        }
        public void loadCSV(string filename)
        {
            StreamReader reader = new StreamReader(filename);
            try
            {
            String line;
            do
            {
                // The loop runs until ReadLine returns null at end of file. The reader is closed
                // in the finally block even when a line throws.
                line = reader.ReadLine();
                // Empty lines and lines starting with "#" or "//" are skipped, which drops the
                // header written by saveCSV.
                if (line != null && !line.Equals("") && !line.StartsWith("#") && !line.StartsWith("//"))
                {
                    string[] vect = line.Split(';');
                    if (Object.Equals(vect, null))
                        continue;
                    // A five-field line is Articolo;Categoria;Descrizione;UnMisura;Prezzo and goes
                    // through add, which updates an existing code. A line whose conversion or add
                    // throws is skipped. Example: "A1;Scavi;Scavo;m3;12" creates or updates entry
                    // A1 at price 12.
                    if (vect.Length == 5)
                    {
                        try
                        {
                            csiVoceElencoPrezzi.add(component, vect[0], vect[1], vect[2], vect[3], component.convertToDouble(vect[4]));
                        }
                        catch
                        {
                            continue;
                        }
                    }
                    else if (vect.Length == 7)
                    {
                        // The entry is obtained from the component for type 101 at index 0, then
                        // given a fresh data row and defaults.
                        csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)component.getObject(101, 0);
                        voce.createDataRow();
                        voce.setDefault();
                        voce.Categoria = vect[0];
                        voce.Tariffa = vect[1];
                        voce.Articolo = vect[2];
                        voce.Descrizione = vect[3];
                        voce.UnMisura = vect[4];
                        voce.Prezzo = component.convertToDouble(vect[5]);
                        voce.pQta = component.convertToDouble(vect[6]);
                        component.addNewObject(voce);
                   }
                }
            } while (!Object.Equals(line, null));
            }
            finally
            {
                reader.Close();
            }
        }
        public void saveCSV(string filename)
        {
            csiObject[] vect = component.getObjects(101);
            // No file is created when there are no entries.
            if (vect != null && vect.Length > 0)
            {
                StreamWriter writer = new StreamWriter(filename);
                // The header starts with "#", so loadCSV skips it when the file is read back.
                writer.WriteLine("#Categoria;Tariffa;Articolo;Descrizione;UnMisura;Prezzo;pQta");
                foreach (csiObject elem in vect)
                {
                    csiVoceElencoPrezzi el = elem as csiVoceElencoPrezzi;
                    // Fields are joined without quoting. A value containing ';' gives a line with
                    // more than seven fields, which loadCSV ignores.
                    writer.WriteLine(el.Categoria + ";" + el.Tariffa + ";" + el.Articolo + ";" + el.Descrizione + ";" + el.UnMisura + ";" + ExtConvert.ToString(el.Prezzo) + ";" + ExtConvert.ToString(el.pQta));
                }
                writer.Close();
            }
        }
        public async Task<bool> loadXPWE(string filename)
        {
            int n = 0;
            // The whole file is parsed up front, then categories and then articles are added to
            // the component.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
			component.executeProcessLabel = "Caricamento categorie";
		            // Each super-category item becomes a csiCategoriaElemento. Attributes and
		            // child elements are copied only when their name matches a property; the rest
		            // is ignored. No setDefault runs for these objects.
		            XmlNodeList nodes = doc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode node in nodes)
            {
                csiObject csiObj = new csiCategoriaElemento(component);
                csiObj.createDataRow();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    int index = csiObj.getPropertyIndex(attribute.Name);
                    if (index < 0)
                        continue;
                    csiObj.setVar(attribute.Name, attribute.Value);
                }
                foreach (XmlNode childnode in node.ChildNodes)
                {
                    int index = csiObj.getPropertyIndex(childnode.Name);
                    if (index < 0)
                        continue;
                    csiObj.setVar(childnode.Name, childnode.InnerText);
                }
                component.addNewObject(csiObj);
            }

            component.executeProcessLabel = "Caricamento articoli";
            nodes = doc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode node in nodes)
            {
                csiObject csiObj = new csiVoceElencoPrezzi(component);
                csiObj.createDataRow();
                // Defaults are applied before the XML values, so the values override them.
                csiObj.setDefault();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    int index = csiObj.getPropertyIndex(attribute.Name);
                    if (index < 0)
                        continue;
                    csiObj.setVar(attribute.Name, attribute.Value);
                }
                // Progress counts the items done before this one: item n = 3 of 12 shows 25
                // percent, so the last item shows less than 100.
                component.executeProcess =  Convert.ToInt32((n*1.0/nodes.Count) * 100);
                component.executeProcessLabel = "Caricamento articoli " + n + "/" + nodes.Count;

                foreach (XmlNode childnode in node.ChildNodes)
                {
                    string varname = childnode.Name;
                    // Prezzo1 is stored as Prezzo, and a non-empty DesBreve, DesEstesa or
                    // DesRidotta is stored as Descrizione. Each later match overwrites, so the
                    // last non-empty description in document order wins. An empty description
                    // element keeps its own name and is dropped unless a property has that name.
                    if (varname.Equals("Prezzo1"))
                        varname = "Prezzo";
                    else if (varname.Equals("Tariffa") && !childnode.InnerText.Equals(""))
                        varname = "Tariffa";
                    else if (varname.Equals("DesBreve") && !childnode.InnerText.Equals(""))
                        varname = "Descrizione";
                    else if (varname.Equals("DesEstesa") && !childnode.InnerText.Equals(""))
                        varname = "Descrizione";  
                    else if(varname.Equals("DesRidotta") && !childnode.InnerText.Equals(""))
                        varname = "Descrizione";
                    
                    int index = csiObj.getPropertyIndex(varname);
                    if (index < 0)
                        continue;
                    csiObj.setVar(varname, childnode.InnerText);
                }
                // An item without an Articolo takes its Tariffa as its code.
                if (csiObj.getVar("Articolo").Equals(""))
                    csiObj.setVar("Articolo", csiObj.getVar("Tariffa"));
                component.addNewObject(csiObj);
                n++;
            }
            // Always true; parse errors propagate as exceptions.
            return true;
        }
        public void loadXML(string filename)
        {
            string Categoria = "Varie";
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList nodes = doc.SelectNodes("ArchivioArticoli");
            // A document without an ArchivioArticoli root is ignored.
            if (nodes.Count == 0)
                return;

            component.forceCulture(true);
            nodes = doc.SelectNodes("ArchivioArticoli/Set");
            foreach (XmlNode node in nodes)
            {
                string Var = "";
                string Value = "";
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (attribute.Name.Equals("Var"))
                        Var = (attribute.Value);
                    else if (attribute.Name.Equals("Value"))
                        Value = (attribute.Value);
                }
                // A Set element with Var "Categoria" and a non-empty Value gives the default
                // category for articles without their own; the last such element wins.
                if (Var.Equals("Categoria") && !Value.Equals(""))
                    Categoria = Value;
            }

            nodes = doc.SelectNodes("ArchivioArticoli/Articolo");
            foreach (XmlNode node in nodes)
            {
                string Articolo = "";
                string Categoria2 = Categoria;
                string Descrizione = "";
                string Descrizione2 = "";
                string Descrizione3 = "";
                string Descrizione4 = "";
                string Tariffa = "";
                string Udm = "cad";
                double Prezzo = 0;
                double Prezzo1 = 0;
                double Prezzo2 = 0;
                double Prezzo3 = 0;
                double Prezzo4 = 0;
                double Prezzo5 = 0;
                // Any exception while reading or adding an article, such as a price that does not
                // convert, skips that article only.
                try
                {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (attribute.Name.Equals("Nome"))
                        Articolo = (attribute.Value);
                    else if (attribute.Name.Equals("Categoria"))
                        Categoria2 = (attribute.Value);
                    else if (attribute.Name.Equals("Descrizione"))
                        Descrizione = (attribute.InnerText);
                    else if (attribute.Name.Equals("Udm"))
                        Udm = (attribute.InnerText);
                    else if (attribute.Name.Equals("Prezzo"))
                        Prezzo = Convert.ToDouble(attribute.InnerText);
                }
                foreach (XmlNode childnode in node.ChildNodes)
                {
                    if (childnode.Name.Equals("Tariffa"))
                        Tariffa = childnode.InnerText;
                    else if (childnode.Name.Equals("Descrizione"))
                        Descrizione = childnode.InnerText;
                    else if (childnode.Name.Equals("DesRidotta"))
                        Descrizione = childnode.InnerText;
                    else if (childnode.Name.Equals("DesEstesa"))
                        Descrizione2 = childnode.InnerText;
                    else if (childnode.Name.Equals("DesBreve"))
                        Descrizione3 = childnode.InnerText;
                    else if (childnode.Name.Equals("Udm"))
                        Udm = childnode.InnerText;
                    else if (childnode.Name.Equals("Prezzo"))
                        Prezzo = Convert.ToDouble(childnode.InnerText);
                    else if (childnode.Name.Equals("Prezzo1"))
                        Prezzo1 = Convert.ToDouble(childnode.InnerText);
                    else if (childnode.Name.Equals("Prezzo2"))
                        Prezzo2 = Convert.ToDouble(childnode.InnerText);
                    else if (childnode.Name.Equals("Prezzo3"))
                        Prezzo3 = Convert.ToDouble(childnode.InnerText);
                    else if (childnode.Name.Equals("Prezzo4"))
                        Prezzo4 = Convert.ToDouble(childnode.InnerText);
                    else if (childnode.Name.Equals("Prezzo5"))
                        Prezzo5 = Convert.ToDouble(childnode.InnerText);
                }
                    csiCategoriaElencoPrezzi.add(component, Categoria2);
                    // The description is chosen in this order: DesBreve, then Descrizione or
                    // DesRidotta, then DesEstesa. Example: with only DesEstesa present,
                    // Descrizione4 takes its text.
                    if (Descrizione4.Equals("") && !Descrizione3.Equals(""))
                        Descrizione4 = Descrizione3;
                    if (Descrizione4.Equals("") && !Descrizione.Equals(""))
                        Descrizione4 = Descrizione;
                    if (Descrizione4.Equals("") && !Descrizione2.Equals(""))
                        Descrizione4 = Descrizione2;
                    // Prezzo1 is used only when Prezzo is 0.
                    if (Prezzo == 0 && Prezzo1 != 0)
                        Prezzo = Prezzo1;

                    // This constructor runs init, which refreshes the shared category list after
                    // the category add above.
                    csiVoceElencoPrezzi voceep = new csiVoceElencoPrezzi(component, 0);
                    if (!Object.Equals(voceep, null))
                    {
                        voceep.createDataRow();
                        voceep.setDefault();
                        voceep.Categoria = Categoria2;
                        voceep.Articolo = Articolo;
                        voceep.Tariffa = Tariffa;
                        voceep.Descrizione = Descrizione4;
                        voceep.UnMisura = Udm;
                        voceep.Prezzo = Prezzo;
                        component.addNewObject(voceep);
                    }
                }
                catch
                {
                    continue;
                }
            }
            component.forceCulture(false);
        }
        private async Task<bool> saveXPWE(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // DocumentElement is still null here, so the declaration is inserted at the end of the
            // empty document, which makes it the first node.
            XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xmlDeclaration, root);

            // The skeleton of sections is written even when they stay empty.
            XmlElement _elemDocumento = doc.CreateElement(string.Empty, "PweDocumento", string.Empty);
            doc.AppendChild(_elemDocumento);

            XmlElement _elemDatiGenerali = doc.CreateElement(string.Empty, "PweDatiGenerali", string.Empty);
            _elemDocumento.AppendChild(_elemDatiGenerali);

            XmlElement _elemDGProgetto = doc.CreateElement(string.Empty, "PweDGProgetto", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGProgetto);

            XmlElement _elemDGCapitoliCategorie = doc.CreateElement(string.Empty, "PweDGCapitoliCategorie", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGCapitoliCategorie);

            XmlElement _elemDGWBS = doc.CreateElement(string.Empty, "PweDGWBS", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGWBS);

            /* vuoto */
            XmlElement _elemDGModuli = doc.CreateElement(string.Empty, "PweDGModuli", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGModuli);
            /* vuoto */
            XmlElement _elemDGConfigurazione = doc.CreateElement(string.Empty, "PweDGConfigurazione", string.Empty);
            _elemDatiGenerali.AppendChild(_elemDGConfigurazione);

            XmlElement _elemMisurazioni = doc.CreateElement(string.Empty, "PweMisurazioni", string.Empty);
            _elemDocumento.AppendChild(_elemMisurazioni);

            // The distinct Articolo codes used by computation items (type 102) are gathered, and
            // only price entries whose code is among them are exported. Example: items using A, A
            // and B, with entries A, B and C, export A and B.
            csiObject[] _vociComputo = component.getObjects(102);
            List<string> ElencoPrezzi = new List<string>();
            if (_vociComputo != null && _vociComputo.Length > 0)
            {
                for (int i = 1; i <= _vociComputo.Length; i++)
                {
                    csiVoceComputo _voce = _vociComputo[i - 1] as csiVoceComputo;
                    if (!ElencoPrezzi.Exists(p => p.Equals(_voce.Articolo)))
                        ElencoPrezzi.Add(_voce.Articolo);
                }
            }
            XmlElement _elemElencoPrezzi = doc.CreateElement(string.Empty, "PweElencoPrezzi", string.Empty);
            csiObject[] _vociEP = component.getObjects(101);
            _elemMisurazioni.AppendChild(_elemElencoPrezzi);
            if (_vociEP != null && _vociEP.Length > 0)
            {
                for (int i = 1; i <= _vociEP.Length; i++)
                {
                    csiVoceElencoPrezzi _voce = _vociEP[i - 1] as csiVoceElencoPrezzi;
                    // With no computation items nothing is exported, but the empty document is
                    // still saved.
                    if (!ElencoPrezzi.Exists(p => p.Equals(_voce.Articolo)))
                        continue;
                    XmlElement _elemEPItem = doc.CreateElement("EPItem");
                    // The entry's ID becomes the EPItem attribute. Its children are Articolo,
                    // Tariffa, DesRidotta, UnMisura and Prezzo1, names that loadXPWE maps back to
                    // Articolo, Tariffa, Descrizione, UnMisura and Prezzo.
                    _elemEPItem.SetAttribute("ID", _voce.ID.ToString());
                    _elemElencoPrezzi.AppendChild(_elemEPItem);

                    XmlElement _elemArticolo = doc.CreateElement("Articolo");
                    _elemArticolo.AppendChild(doc.CreateTextNode(_voce.Articolo));

                    XmlElement _elemTariffa = doc.CreateElement("Tariffa");
                    _elemTariffa.AppendChild(doc.CreateTextNode(_voce.Tariffa));

                    XmlElement _elemDesRidotta = doc.CreateElement("DesRidotta");
                    _elemDesRidotta.AppendChild(doc.CreateTextNode(_voce.Descrizione));

                    XmlElement _elemUnMisura = doc.CreateElement("UnMisura");
                    _elemUnMisura.AppendChild(doc.CreateTextNode(_voce.UnMisura));

                    XmlElement _elemPrezzo1 = doc.CreateElement("Prezzo1");
                    // The invariant culture keeps the decimal point, so 12.5 is written as "12.5"
                    // whatever the user's settings.
                    _elemPrezzo1.AppendChild(doc.CreateTextNode(_voce.Prezzo.ToString(CultureInfo.InvariantCulture)));

                    _elemEPItem.AppendChild(_elemArticolo);
                    _elemEPItem.AppendChild(_elemTariffa);
                    _elemEPItem.AppendChild(_elemDesRidotta);
                    _elemEPItem.AppendChild(_elemUnMisura);
                    _elemEPItem.AppendChild(_elemPrezzo1);
                }
            }
            try
            {
                // A failure to save becomes false, which saveExternalData reports as an
                // IOException.
                doc.Save(filename);
            }
            catch { return false; }
            return true;
        }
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The grid offers only these lists for Categoria and UnMisura; other properties
                // get null.
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(csiVoceElencoPrezzi._ListofCategorie);
                else if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new TypeConverter.StandardValuesCollection(Prezzi._UnMisura);
                return null;
            }
        }
        /**
         * Categoria
         */
        [Description("Categoria"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter)), RefKey(2, "CategoriaElencoPrezzi.Descrizione")]
        public string Categoria
        {
            get
            {
                // Without a loaded category list the getter returns "(non assegnato)" and does not
                // read the stored value. Otherwise the stored value goes through getCheckString
                // with the first category as fallback.
                if (csiVoceElencoPrezzi._ListofCategorie != null && csiVoceElencoPrezzi._ListofCategorie.Length > 0)
                    return getCheckString("Categoria", csiVoceElencoPrezzi._ListofCategorie[0]);
                return "(non assegnato)";
            }
            set
            {
                setVar("Categoria", value);
            }
        }
        /**
         * Tariffa
         */
        [Description("Tariffa elenco prezzi"), Category("A) Generale")]
        public string Tariffa
        {
            get
            {
                return getVarS("Tariffa");
            }
            set
            {
                setVar("Tariffa", value);
            }
        }
        /**
         * Articolo
         */
        [Description("Articolo elenco prezzi"), Category("A) Generale")]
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
        /**
         * Descrizione
         */
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return getVarS("Descrizione");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        /**
         * Udm
         */
        [Description("Unità di misura"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            get
            {
                // Passed through getCheckString with the first shared unit as fallback.
                return getCheckString("UnMisura", Prezzi._UnMisura[0]);
            }
            set
            {
                setVar("UnMisura", value);
            }
        }
        /**
         * Prezzo
         */
        [Description("Prezzo"), Category("A) Generale")]
        public double Prezzo
        {
            get
            {
                return getVarD("Prezzo");
            }
            set
            {
                setVar("Prezzo", value);
            }
        }
        /**
         * pQta
         */
        [DisplayName("Numero di pezzi per quantità"), Description("Numero di pezzi per una quantità pari ad 1"), Category("P) Produzione"), TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true), Position(-1, -1)]
        public double pQta
        {
            get
            {
                // Stored as given; copyFrom and the seven-field CSV layout both carry it.
                return getVarD("pQta");
            }
            set
            {
                setVar("pQta", value);
            }
        }
    }
}
