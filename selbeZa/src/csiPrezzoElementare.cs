using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;

namespace selbeZa
{
    /// <summary>
    /// Classe per la gestione di un prezzo elementare
    /// </summary>
    public class csiPrezzoElementare : csiObject
    {
        public csiPrezzoElementare(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Costruttore con definizione da indice nell'elenco
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiPrezzoElementare(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Override: imposta i valori iniziali delle variabili di classe
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Override: impostazioni dopo l'inserimento del DataRow nell Layers
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Override: Restituisce il nome dll'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "PrezzoElementare";
        }
        public override string objectListName()
        {
            return "PrezziElementari";
        }
        public override string getName()
        {
            return Descrizione;
        }
        /// <summary>
        /// Override: restituisce il tipo di oggetto csi (come da csiType.h)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 131;
        }
        /// <summary>
        /// Override Icona associata alla classe, come da idicazioni di csiIcons
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 259;
        }
        /// <summary>
        /// Override: Restituisce True se l'oggetto può importare dati esterni
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }
        /// <summary>
        /// Override: Filtro di selezione per il caricamento ad elenco di file
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getFilterImportData(int mode)
        {
            return "File CSV|*.csv;*.txt|File xml|*.xml|File XPWE|*.xpwe";
        }
        /// <summary>
        /// Override: Restituisce True se l'oggetto può esportare dati esterni
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override bool canSaveExternalData(int mode)
        {
            if (mode == 0)
                return true;
            return false;
        }
        /// <summary>
        /// Override: Filtro di selezione per l'estrazione ad elenco di file
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }
        /// <summary>
        /// Override: Verifica la validità dei dati
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(checkMode mode)
        {
            // salva
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Articolo", Articolo) > 0)
                return csiCheck.getFalse("Nome articolo già utilizzato");
            else if (Articolo.Equals(""))
                return csiCheck.getFalse("Articolo non assegnato");
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Override: restituisce un elenco di oggetti che appartengono alla classe
        /// </summary>
        /// <returns></returns>
        public override object[] getClassObjects(object selObjParent, bool bArchivio)
        {
            object[] o = _ListofCategorie;
            return o;
        }

        #region Proprietà

        // elenco categorie disponibili
        public static string[] _ListofCategorie = new string[] { "Manodopera", "Noli", "Materiali", "Trasporti" };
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
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                else if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new StandardValuesCollection(Prezzi._UnMisura);
                return null;
            }
        }
        /// <summary>
        /// Override ToString: Restituisce la stringa di indentificazione dell'istanza
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }

        [Description("Categoria")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Manodopera;Noli;Materiali;Trasporti")]
        public string Categoria
        {
            get { return getCheckString("Categoria", _ListofCategorie[0]); }
            set { setVar("Categoria", value); }
        }
        [Description("Articolo")]
        [Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [DisplayName("Unità di misura")]
        [Description("Unità di misura")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            get { return getCheckString("UnMisura", Prezzi._UnMisura[0]); }
            set { setVar("UnMisura", value); }
        }
        [Description("Prezzo")]
        [Category("A) Generale")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
        #endregion

        #region Funzioni

        /// <summary>
        /// Modifica i prezzi del filtro di una percentuale
        /// </summary>
        /// <param name="component"></param>
        /// <param name="filter"></param>
        /// <param name="perc"></param>
        /// <returns></returns>
        public static bool updatePrezzi(csiComponent component, string filter, double perc)
        {
            csiObject[] oo = component.getObjects(131, filter);
            if (oo != null)
            {
                foreach (csiObject o in oo)
                {
                    double d = o.getVarD("Prezzo");
                    if (perc > 0)
                        d *= 1 + Math.Abs(perc) / 100;
                    else
                        d *= 1 - Math.Abs(perc) / 100;
                    o.setVar("Prezzo", d);
                }
            }
            return true;
        }
        /// <summary>
        /// Backup prezzi elementari
        /// </summary>
        /// <param name="component"></param>
        public static void backupPrezzi(csiComponent component)
        {
        }
        /// <summary>
        /// Ripristino prezzi elementari
        /// </summary>
        /// <param name="component"></param>
        public static void restorePrezzi(csiComponent component)
        {
        }
        /// <summary>
        /// Funzione per creare un nuovo oggetto della classe csiPrezzoElementare
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Nome"></param>
        /// <param name="Categoria"></param>
        /// <param name="Descrizione"></param>
        /// <param name="udm"></param>
        /// <param name="prezzo"></param>
        /// <returns></returns>
        public static csiPrezzoElementare add(csiComponent component, string Nome, string Categoria, string Descrizione, string udm, double prezzo)
        {
            csiPrezzoElementare o = (csiPrezzoElementare)component.getObject(131, "Articolo", Nome);
            if (Object.Equals(o, null))
            {
                o = new csiPrezzoElementare(component);
                o.createDataRow();
                o.setDefault();
                o.Articolo = Nome;
                o.Categoria = Categoria;
                o.Descrizione = Descrizione;
                o.UnMisura = udm;
                o.Prezzo = prezzo;
                component.addNewObject(o);
            }
            else
            {
                o.Categoria = Categoria;
                o.Descrizione = Descrizione;
                o.UnMisura = udm;
                o.Prezzo = prezzo;
            }
            return o;
        }
        /// <summary>
        /// Override: carica i dati da file esterno
        /// </summary>
        /// <param name="filename"></param>
        public override bool loadExternalData(string filename)
        {
            // verifica 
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
        /// Caricamento da file .xpwe
        /// </summary>
        /// <param name="filename"></param>
        public void loadXPWE(string filename)
        {
            int i;
            // legge da xml
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            // elenco delle categorie
            XmlNodeList oo = doc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode o in oo)
            {
                // aggiunge nuovo oggetto
                csiObject pr = new csiCategoriaElemento(component);
                pr.createDataRow();
                // attributi
                foreach (XmlAttribute a in o.Attributes)
                {
                    i = pr.getPropertyIndex(a.Name);
                    if (i < 0)
                        continue;
                    pr.setVar(a.Name, a.Value);
                }
                // figli
                foreach (XmlNode f in o.ChildNodes)
                {
                    i = pr.getPropertyIndex(f.Name);
                    if (i < 0)
                        continue;
                    pr.setVar(f.Name, f.InnerText);
                }
                // salva nel componente
                component.addNewObject(pr);
            }
            // elenco delle voci di elenco prezzi
            oo = doc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode o in oo)
            {
                // aggiunge nuovo oggetto
                csiObject pr = new csiVoceElencoPrezzi(component);
                pr.createDataRow();
                // attributi
                foreach (XmlAttribute a in o.Attributes)
                {
                    i = pr.getPropertyIndex(a.Name);
                    if (i < 0)
                        continue;
                    pr.setVar(a.Name, a.Value);
                }
                // figli
                foreach (XmlNode f in o.ChildNodes)
                {
                    i = pr.getPropertyIndex(f.Name);
                    if (i < 0)
                        continue;
                    pr.setVar(f.Name, f.InnerText);
                }
                // salva nel componente
                component.addNewObject(pr);
            }
        }
        /// <summary>
        /// Caricamento da file .xml
        /// </summary>
        /// <param name="filename"></param>
        public void loadXML(string filename)
        {
            string cat = "Varie";
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(filename);
            // Verifica File
            XmlNodeList nodes = xdoc.SelectNodes("ArchivioPrezziElementari");
            if (nodes.Count <= 0)
                return;
            // forza culture invariante
            component.forceCulture(true);
            try
            {
            // carica dati
            nodes = xdoc.SelectNodes("ArchivioPrezziElementari/PrezzoElementare");
            foreach (XmlNode node in nodes)
            {
                string a = "";
                string c = cat;
                string d = "";
                string u = "cad";
                double p= 0;
                
                foreach (XmlAttribute xa in node.Attributes)
                {
                    if (xa.Name.Equals("Articolo"))
                        a = xa.Value;
                    else if (xa.Name.Equals("Categoria"))
                        c = xa.Value;
                    else if (xa.Name.Equals("Descrizione"))
                        d = xa.Value;
                    else if (xa.Name.Equals("Udm"))
                        u = xa.Value;
                    else if (xa.Name.Equals("Prezzo"))
                        p = Convert.ToDouble(xa.Value);
                }
                // registra il prezzo
                try
                {
                    csiPrezzoElementare po = new csiPrezzoElementare(component, 0);
                    if (!Object.Equals(po, null))
                    {
                        // crea definizioni oggetto
                        po.createDataRow();
                        po.setDefault();
                        po.Categoria = c;
                        po.Articolo = a;
                        po.Descrizione = d;
                        po.UnMisura = u;
                        po.Prezzo = p;
                        // inserisce come nuovo oggetto
                        component.addNewObject(po);
                    }
                }
                catch
                {
                }
            }
            }
            finally
            {
                // resoocnverte culture
                component.forceCulture(false);
            }
        }
        /// <summary>
        /// Caricamento da file .csv
        /// </summary>
        /// <param name="filename"></param>
        public void loadCSV(string filename)
        {
            string line;
            StreamReader sr = new StreamReader(filename);
            try
            {
            // esegue finchè c'è stream
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Equals("") || line.StartsWith("#") || line.StartsWith("//")) 
                   continue;
                string[] p = line.Split(';');
                if (Object.Equals(p, null)) 
                    continue;
                // Articolo;Cat;Desc;UDM;Prezzo
                if (p.Length == 5)
                {
                    try
                    {
                        add(component, p[0], p[1], p[2], p[3], component.convertToDouble(p[4]));
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
            }
            finally
            {
                sr.Close();
            }
        }
        /// <summary>
        /// Esportazione su file csv
        /// </summary>
        /// <param name="filename"></param>
        public override bool saveExternalData(string filename, string filter)
        {
            // scrive file
            StreamWriter sw = new StreamWriter(filename);
            try
            {
            // intesta
            sw.WriteLine("#EDS-PREZZI ELEMENTARI: Articolo;Categoria;Descrizione;UDM;Prezzo");
            // scrive
            csiObject[] po = component.getObjects(131, filter);
            if (!Object.Equals(po, null))
            {
                for (int i = 1; i <= po.Length; i++)
                {
                    csiPrezzoElementare p = (csiPrezzoElementare)po[i - 1];
                    sw.WriteLine(p.Articolo + ";" + p.Categoria + ";" + p.Descrizione.Replace(";", ",") + ";" + p.UnMisura + ";" + p.Prezzo.ToString("0.##"));
                }
            }
            }
            finally
            {
                sw.Close();
            }
            return true;
        }
        #endregion
    }
}
