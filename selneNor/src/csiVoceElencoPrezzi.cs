/*
 * Holds one price-list entry whose values live in the csiObject data row and are read and written
 * by name through getVar and setVar. The static helpers look an entry up by Articolo and then
 * either create it or update it. loadExternalData picks a CSV, XML or XPWE reader from the file
 * extension. Each reader gives every new entry a data row, runs setDefault, fills its fields and
 * registers it with addNewObject. saveExternalData writes the entries back as semicolon-separated
 * lines. init fills the static category list that both the Categoria getter and the grid drop-down
 * read, so it must run before either is used.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

namespace selneNor
{
    /// <summary>
    /// csiVoceElencoPrezzi
    /// </summary>
    public class csiVoceElencoPrezzi : csiObject
    {
        /// <summary>
        /// Builds the entry at index 0 without running init, so the shared category list keeps
        /// whatever an earlier init loaded.
        /// </summary>
        public csiVoceElencoPrezzi(csiComponent component):base(component, 0)
        { }
        public csiVoceElencoPrezzi(csiComponent component, int index)
            : base(component, index)
        { }
        /// <summary>
        /// When bInit is true, init also runs and reloads the shared category list.
        /// </summary>
        public csiVoceElencoPrezzi(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Order matters here: the base defaults come first, then the category placeholder.
        /// copyFrom leaves Categoria alone, so the placeholder survives the copy from the
        /// component's default VoceElencoPrezzi object.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Categoria = "(non assegnato)";

            copyFrom(
                component.getObject(
                    csiType()
                    )
                );
        }
        public override void init()
        {
            base.init();
            // The list is static, so every instance and the grid drop-down see the latest load. It
            // is built from the Descrizione field of CategoriaElemento objects.
            _ListofCategorie = component.fillStringList(_ListofCategorie, (int)selneNor.csiType.CategoriaElemento, "Descrizione", true);
        }
        public override string objectName()
        {
            return "VoceElencoPrezzi";
        }
        public override string objectListName()
        {
            return "Elenco Prezzi";
        }
        public override int csiType()
        {
            return (int)selneNor.csiType.VoceElencoPrezzi;
        }
        public override int csiParent()
        {
            return (int)selneNor.csiType.CategoriaElemento;
        }
        /// <summary>
        /// Pairs this entry's Categoria field with the Descrizione field of its CategoriaElemento
        /// parent.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Categoria", "Descrizione" };
        }
        public override int getIcon(int mode)
        {
            return (int)csiIcon.csiVoceElencoPrezzi;
        }
        /// <summary>
        /// Import is offered only in mode 0; every other mode refuses it.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            switch (mode)
            {
                case 0: return true;
                default: return false;
            }
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // The filter lists exactly the extensions that loadExternalData dispatches on: csv and
            // txt, xml, and xpwe.
            return "File CSV|*.csv;*.txt|File xml|*.xml|File XPWE|*.xpwe";
        }
        /// <summary>
        /// The cast throws InvalidCastException for any other csiObject type. Categoria is
        /// deliberately not copied, which is why setDefault can keep its placeholder.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiVoceElencoPrezzi csi = (csiVoceElencoPrezzi)csiObj;
            Tariffa = csi.Tariffa;
            Articolo = csi.Articolo;
            Descrizione = csi.Descrizione;
            UnMisura = csi.UnMisura;
            Prezzo = csi.Prezzo;
            pQta = csi.pQta;
        }
        /// <summary>
        /// The duplicate test runs only on insert and counts stored entries with the same Articolo.
        /// The empty test applies in every mode. Because the duplicate test comes first, an empty
        /// Articolo inserted while another empty one exists reports the duplicate message.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert &&
                component.getDataCount(csiType(), "Articolo", Articolo) > 0)
                return csiCheck.getFalse("Nome articolo già utilizzato");

            if (Articolo.Equals(""))
                return csiCheck.getFalse("Articolo non assegnato");

            return csiCheck.getTrue();
        }
        /// <summary>
        /// controlla se esiste un articolo con Nome definito e lo crea se non esiste
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="Nome">Nome da controllare ("" per controllare che ci siano elementi)</param>
        /// <param name="Descrizione">Descrizione</param>
        /// <param name="udm">Unità di misura</param>
        /// <param name="prezzo">Prezzo</param>
        public static void checkExists(csiComponent component, string Nome, string Descrizione, string udm, double prezzo)
        {
            // When an entry already exists it is left untouched. A new entry keeps the Categoria
            // placeholder and the Tariffa and pQta values copied by setDefault.
            csiVoceElencoPrezzi cv = (csiVoceElencoPrezzi)component.getObject((int)selneNor.csiType.VoceElencoPrezzi, "Articolo", Nome);
            if (object.Equals(cv, null))
            {
                cv = new csiVoceElencoPrezzi(component);
                cv.createDataRow();
                cv.setDefault();
                cv.Articolo = Nome;
                cv.Descrizione = Descrizione;
                cv.UnMisura = udm;
                cv.Prezzo = prezzo;
                component.addNewObject(cv);
            }
        }
        /// <summary>
        /// tenta di aggiungere un articolo all'elenco prezzi
        /// </summary>
        /// <param name="Nome">Nome dell'articolo (unico)</param>
        /// <param name="Categoria">Categoria</param>
        /// <param name="Descrizione">Descrizione</param>
        /// <param name="udm">Unità di misura</param>
        /// <param name="prezzo">Prezzo</param>
        public static csiVoceElencoPrezzi add(csiComponent component, string Nome, string Categoria, string Descrizione, string udm, double prezzo)
        {
            // Unlike checkExists, this updates an existing entry. Categoria, Descrizione, UnMisura
            // and Prezzo are overwritten, while Tariffa and pQta stay as they were.
            csiVoceElencoPrezzi cv = (csiVoceElencoPrezzi)component.getObject((int)selneNor.csiType.VoceElencoPrezzi, "Articolo", Nome);
            if (object.Equals(cv, null))
            {
                cv = new csiVoceElencoPrezzi(component);
                cv.createDataRow();
                cv.setDefault();
                cv.Articolo = Nome;
                // Registers the category before assigning it, so the entry never points at a
                // category that is missing from the list.
                csiCategoriaElencoPrezzi.add(component, Categoria);
                cv.Categoria = Categoria;
                cv.Descrizione = Descrizione;
                cv.UnMisura = udm;
                cv.Prezzo = prezzo;
                component.addNewObject(cv);
            }
            else
            {
                csiCategoriaElencoPrezzi.add(component, Categoria);
                cv.Categoria = Categoria;
                cv.Descrizione = Descrizione;
                cv.UnMisura = udm;
                cv.Prezzo = prezzo;
            }
            return cv;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdKey = component.getCommandKey(getCommands(), action);
            switch (action)
            {
                default: break;
                // Prepares a new price-analysis object carrying this entry's Articolo and makes it
                // the component's default object. It then selects this entry as current and
                // dispatches the command. Returning true here skips the base handler.
                case (int)csiActionID.cmdAnalisiPrezzoFromVoce:
                        csiVoceAnalisiPrezzo analisi = (csiVoceAnalisiPrezzo)component.getObject((int)selneNor.csiType.VoceAnalisiPrezzo);
                    if (!object.Equals(analisi, null))
                    {
                        analisi.createDataRow(false);
                        analisi.init();
                        analisi.setDefault();
                        analisi.Articolo = Articolo;
                        component.setDefaultObject(analisi);
                    }
                    // The current object is set before handleCommand runs, so the command handling
                    // sees this entry selected.
                    component.setCurrentObject((int)selneNor.csiType.VoceElencoPrezzi, index);
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.cmd = (int)csiActionID.cmdAnalisiPrezzoFromVoce;
                    cmd.ot_type = (int)selneNor.csiType.VoceAnalisiPrezzo;
                    component.handleCommand(cmd);
                    return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override bool saveExternalData(string filename, string filter)
        {
            // The header line starts with "#", so loadCSV skips it when the file is read back in.
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("#EDS-ARTICOLI: Tariffa;Articolo;Descrizione;UDM;Prezzo;NumPezzi");
            csiObject[] vep = component.getObjects((int)selneNor.csiType.VoceElencoPrezzi, filter);
            if (!object.Equals(vep, null))
            {
                // The loop counts from 1 and reads element i - 1, so every array element is
                // written once.
                for (int i = 1; i <= vep.Length; i++)
                {
                    csiVoceElencoPrezzi v = (csiVoceElencoPrezzi)vep[i - 1];
                    // Each line has seven fields: Categoria, Tariffa, Articolo, Descrizione,
                    // UnMisura, Prezzo and pQta. That matches the seven-field branch of loadCSV.
                    // Prezzo keeps at most two decimals, so 12.5 gives "12.5" and 3 gives "3".
                    // pQta keeps at most four decimals. Both use the current culture's decimal
                    // separator.
                    sw.WriteLine(v.Categoria + ";" +
                        v.Tariffa + ";" + v.Articolo +
                    ";" + v.Descrizione + ";" + v.UnMisura +
                    ";" + v.Prezzo.ToString("0.##") +
                    ";" + v.pQta.ToString("0.####"));
                }
            }
            sw.Close();
            return true;
        }
        /// <summary>
        /// carica gli articoli da file
        /// </summary>
        /// <param name="filename">nome file</param>
        /// <returns>true se è riuscito</returns>
        public override bool loadExternalData(string filename)
        {
            // EndsWith ignores case here, so "LISTA.CSV" is read as CSV. Any other extension
            // returns false without reading anything.
            if (filename.EndsWith(".xpwe", StringComparison.OrdinalIgnoreCase))
                loadXPWE(filename);
            else if (filename.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                loadXML(filename);
            else if (filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                loadCSV(filename);
            else
                return false;
            return true;
        }
        /// <summary>
        /// carica articoli da file csv
        /// </summary>
        /// <param name="filename">nome file</param>
        public void loadCSV(string filename)
        {
            // Lines that are blank or start with "#" or "//" are skipped. A line with five fields
            // goes through add, and a line with seven fields always creates a new entry. Any other
            // field count is ignored, including a description that contains a semicolon.
            StreamReader sr = new StreamReader(filename);
            try
            {
            string s;
            while (!object.Equals((s = sr.ReadLine()), null))
            {
                if (s.Equals("") || s.StartsWith("#") || s.StartsWith("//"))
                    continue;
                string[] vals = s.Split(';');
                if (object.Equals(vals, null))
                    continue;
                if (vals.Length == 5)
                {
                    try
                    {
                        // The five fields are read as Articolo, Categoria, Descrizione, unit and
                        // price. For example, "A1;Scavi;Scavo a mano;mc;12,50" creates or updates
                        // article A1 in category Scavi. A conversion error drops only that line.
                        add(component, vals[0], vals[1],
                            vals[2], vals[3],
                            component.convertToDouble(vals[4])
                            );
                    }
                    catch { continue; }
                    continue;
                }
                if (vals.Length == 7)
                {
                    // The seven-field branch does no Articolo lookup, so importing the same file
                    // twice produces repeated articles.
                    csiVoceElencoPrezzi cv = (csiVoceElencoPrezzi)component.getObject((int)selneNor.csiType.VoceElencoPrezzi, 0);
                    cv.createDataRow();
                    cv.setDefault();
                    cv.Categoria = vals[0];
                    cv.Tariffa = vals[1];
                    cv.Articolo = vals[2];
                    cv.Descrizione = vals[3];
                    cv.UnMisura = vals[4];
                    cv.Prezzo = component.convertToDouble(vals[5]);
                    cv.pQta = component.convertToDouble(vals[6]);
                    component.addNewObject(cv);
                }
            }
            }
            finally
            {
                sr.Close();
            }
        }
        /// <summary>
        /// carica articoli da file di Primus
        /// </summary>
        /// <param name="filename">nome file</param>
        public void loadXPWE(string filename)
        {
            int i;
            csiObject o;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With the resolver set to null, the XmlDocument does not fetch external DTDs or
            // entities while loading.
            doc.XmlResolver = null;
            doc.Load(filename);
            // Super-categories are read first, so the category objects are registered before the
            // price entries that refer to them.
            System.Xml.XmlNodeList oNodeSuperCategorie = doc.SelectNodes(
                "PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (System.Xml.XmlNode oNodeList in oNodeSuperCategorie)
            {
                o = new csiCategoriaElemento(component);
                o.createDataRow();
                foreach (System.Xml.XmlAttribute oAttr in oNodeList.Attributes)
                {
                    i = o.getPropertyIndex(oAttr.Name);
                    // Attribute and child names that match no property of the object are skipped.
                    if (i < 0) continue;
                    o.setVar(oAttr.Name, oAttr.Value);
                }
                foreach (System.Xml.XmlNode Node in oNodeList.ChildNodes)
                {
                    i = o.getPropertyIndex(Node.Name);
                    if (i < 0)
                        continue;
                    o.setVar(Node.Name, Node.InnerText);
                }
                component.addNewObject(o);
            }
            oNodeSuperCategorie = doc.SelectNodes(
                "PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (System.Xml.XmlNode oNodeList in oNodeSuperCategorie)
            {
                o = new csiVoceElencoPrezzi(component);
                o.createDataRow();
                o.setDefault();
                foreach (System.Xml.XmlAttribute oAttr in oNodeList.Attributes)
                {
                    i = o.getPropertyIndex(oAttr.Name);
                    if (i < 0) continue;
                    o.setVar(oAttr.Name, oAttr.Value);
                }
                foreach (System.Xml.XmlNode Node in oNodeList.ChildNodes)
                {
                    string s = Node.Name;
                    // Prezzo1 is stored as Prezzo. Any non-empty DesBreve, DesEstesa or DesRidotta
                    // is stored as Descrizione. Children are handled in document order, so the
                    // last non-empty description element wins.
                    if (s.Equals("Prezzo1"))
                        s = "Prezzo";
                    else if (s.Equals("Tariffa") && !Node.InnerText.Equals("")) s = "Tariffa";
                    else if (s.Equals("DesBreve") && !Node.InnerText.Equals("")) s = "Descrizione";
                    else if (s.Equals("DesEstesa") && !Node.InnerText.Equals("")) s = "Descrizione";
                    else if (s.Equals("DesRidotta") && !Node.InnerText.Equals("")) s = "Descrizione";
                    i = o.getPropertyIndex(s);
                    if (i < 0) continue;
                    o.setVar(s, Node.InnerText);
                }
                // An item without Articolo takes its Tariffa as the article name. No duplicate
                // check follows, so repeated codes are all added.
                if (o.getVar("Articolo").Equals(""))
                    o.setVar("Articolo", o.getVar("Tariffa"));
                component.addNewObject(o);
            }
        }
        /// <summary>
        /// carica articoli da file xml
        /// </summary>
        /// <param name="filename">nome file</param>
        public void loadXML(string filename)
        {
            // Articles with no Categoria attribute fall back to "Varie" unless a Set element
            // overrides it.
            string categoria = "Varie";

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filename);
            System.Xml.XmlNodeList oNodeSet = doc.SelectNodes("ArchivioArticoli");
            // A file whose root is not ArchivioArticoli is left unread.
            if (oNodeSet.Count == 0)
                return;

            component.forceCulture(true);

            oNodeSet = doc.SelectNodes("ArchivioArticoli/Set");
            foreach (System.Xml.XmlNode Node in oNodeSet)
            {
                string Var = "";
                string Value = "";
                foreach (System.Xml.XmlAttribute Attr in Node.Attributes)
                {
                    if (Attr.Name.Equals("Var"))
                        Var = Attr.Value;
                    else if (Attr.Name.Equals("Value"))
                        Value = Attr.Value;
                }
                // Only Set elements with Var="Categoria" and a non-empty Value matter, and the
                // last such element wins.
                if (Var.Equals("Categoria") && !Value.Equals(""))
                    categoria = Value;
            }
            oNodeSet = doc.SelectNodes("ArchivioArticoli/Articolo");
            foreach (System.Xml.XmlNode Node in oNodeSet)
            {
                string nome = "";
                string cat = categoria;
                string tariffa = "";
                string descrizione = "";
                string descrizioneEstesa = "";
                string descrizioneBreve = "";
                string descrizioneRidotta = "";
                string udm = "cad";
                double prezzo = 0.0;
                double prezzo1 = 0.0;
                double prezzo2 = 0.0;
                double prezzo3 = 0.0;
                double prezzo4 = 0.0;
                double prezzo5 = 0.0;

                try
                {
                foreach (System.Xml.XmlAttribute Attr in Node.Attributes)
                {
                    if (Attr.Name.Equals("Nome")) nome = Attr.Value;
                    else if (Attr.Name.Equals("Categoria")) cat = Attr.Value;
                    else if (Attr.Name.Equals("Descrizione")) descrizioneRidotta = Attr.InnerText;
                    else if (Attr.Name.Equals("Udm")) udm = Attr.InnerText;
                    else if (Attr.Name.Equals("Prezzo")) prezzo = Convert.ToDouble(Attr.InnerText);
                }
                foreach (System.Xml.XmlNode sn in Node.ChildNodes)
                {
                    if (sn.Name.Equals("Tariffa")) tariffa = sn.InnerText;
                    else if (sn.Name.Equals("Descrizione")) descrizioneRidotta = sn.InnerText;
                    else if (sn.Name.Equals("DesRidotta")) descrizioneRidotta = sn.InnerText;
                    else if (sn.Name.Equals("DesEstesa")) descrizioneEstesa = sn.InnerText;
                    else if (sn.Name.Equals("DesBreve")) descrizioneBreve = sn.InnerText;
                    else if (sn.Name.Equals("Udm")) udm = sn.InnerText;
                    else if (sn.Name.Equals("Prezzo")) prezzo = Convert.ToDouble(sn.InnerText);
                    else if (sn.Name.Equals("Prezzo1")) prezzo1 = Convert.ToDouble(sn.InnerText);
                    else if (sn.Name.Equals("Prezzo2")) prezzo2 = Convert.ToDouble(sn.InnerText);
                    else if (sn.Name.Equals("Prezzo3")) prezzo3 = Convert.ToDouble(sn.InnerText);
                    else if (sn.Name.Equals("Prezzo4")) prezzo4 = Convert.ToDouble(sn.InnerText);
                    else if (sn.Name.Equals("Prezzo5")) prezzo5 = Convert.ToDouble(sn.InnerText);
                }
                    component.checkCategoriaElencoPrezzi(cat);
                    // Descriptions are chosen by priority: DesBreve first, then DesRidotta (which
                    // also receives a Descrizione attribute or child), then DesEstesa.
                    if (descrizione.Equals("") && !descrizioneBreve.Equals(""))
                        descrizione = descrizioneBreve;
                    if (descrizione.Equals("") && !descrizioneRidotta.Equals(""))
                        descrizione = descrizioneRidotta;
                    if (descrizione.Equals("") && !descrizioneEstesa.Equals(""))
                        descrizione = descrizioneEstesa;
                    // Prezzo1 is used only when Prezzo is absent or zero. For example, Prezzo 0
                    // and Prezzo1 8.5 give 8.5.
                    if (prezzo == 0.0 && prezzo1 != 0.0)
                        prezzo = prezzo1;
                    csiVoceElencoPrezzi cv = new csiVoceElencoPrezzi(component, 0);
                    if (!object.Equals(cv, null))
                    {
                        cv.createDataRow();
                        cv.setDefault();
                        cv.Categoria = cat;
                        cv.Articolo = nome;
                        cv.Tariffa = tariffa;
                        cv.Descrizione = descrizione;
                        cv.UnMisura = udm;
                        cv.Prezzo = prezzo;
                        component.addNewObject(cv);
                    }
                }
                catch { }
            }
            component.forceCulture(false);
        }
        //------------------------------------------------------------------------------------
        #region ProprietaBase
        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Supplies fixed drop-down lists to the property grid. The values are exclusive, so the
        /// user can only pick an entry that is listed.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true; // true means show a combobox
            }

            // Return true if the collection cannot be extended
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // Return a collection that defines the members of the dropdown listbox
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by the edited property's name. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(csiVoceElencoPrezzi._ListofCategorie);
                if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new StandardValuesCollection(selviRen.Prezzi._UnMisura);
                return null;
            }
        }
        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey((int)selneNor.csiType.CategoriaElencoPrezzi, "CategoriaElencoPrezzi.Descrizione")]
        public string Categoria
        {
            // Passes the first loaded category as the fallback value to getCheckString.
            get { return getCheckString("Categoria", _ListofCategorie[0]); }
            set { setVar("Categoria", value); }
        }
        [Description("Tariffa elenco prezzi")]
        [Category("A) Generale")]
        public string Tariffa
        {
            get { return getVarS("Tariffa"); }
            set { setVar("Tariffa", value); }
        }
        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Unità di misura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            // Passes the first entry of the shared unit list as the fallback value to
            // getCheckString.
            get { return getCheckString("UnMisura", selviRen.Prezzi._UnMisura[0]); }
            set { setVar("UnMisura", value); }
        }
        [Description("Prezzo")]
        [Category("A) Generale")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
        /// <summary>
        /// Gives the number of pieces in one unit of quantity; for example, 4 means one unit holds
        /// four pieces. The value is exported with up to four decimals.
        /// </summary>
        [DisplayName("Numero di pezzi per quantità")]
        [Description("Numero di pezzi per una quantità pari ad 1")]
        [Category("P) Produzione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Extended(true)]
        [Position(-1, -1)]
        public double pQta
        {
            get { return getVarD("pQta"); }
            set { setVar("pQta", value); }
        }
        #endregion
    }
}
