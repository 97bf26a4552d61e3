using System;
using System.ComponentModel;
using System.IO;

namespace selbeZa
{
    #region FattureVendita
    /// <summary>
    /// Voce fattura di vendita
    /// </summary>
    public class csiVoceFatturaVendita : csiObject
    {
        /// <summary>
        /// Numero fattura
        /// </summary>
        [Description("Fattura"), Category("A) Generale")]
        public string Fattura { get { return getVarS("Fattura"); } set { setVar("Fattura", value); } }
        
        /// <summary>
        /// Codice dell'articolo
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Codice dell'articolo"), Category("A) Generale")]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }

        /// <summary>
        /// Descrizione dell'articolo
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        
        /// <summary>
        /// Unità di misura
        /// </summary>
        [Description("Unità di misura"), Category("A) Generale")]
        public string UdM { get { return getVarS("Udm"); } set { setVar("Udm", value); } }
        
        /// <summary>
        /// Quantità
        /// </summary>
        [DisplayName("Quantità"), Description("Quantità"), Category("A) Generale")]
        public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }
        
        /// <summary>
        /// Prezzo unitario
        /// </summary>
        [DisplayName("Pezzo unitario"), Description("Prezzo unitario"), Category("A) Generale")]
        public double PrezzoU { get { return getVarD("PrezzoU"); } set { setVar("PrezzoU", value); } }
        
        /// <summary>
        /// Imponibile riga
        /// </summary>
        [DisplayName("Imponibile"), Description("Imponibile"), Category("A) Generale")]
        public double Imponibile { get { return setVarD("Imponibile", PrezzoU*Qta); } }

        static public string[] _ListofCodiciIVA = null;
        
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("codIVA")) return new StandardValuesCollection(_ListofCodiciIVA);
                return null;
            }
        }
        /// <summary>
        /// Codice IVA
        /// </summary>
        [DisplayName("Codice IVA"), Description("Codice iva"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string codIVA { 
            get 
            {
                if (!Object.Equals(_ListofCodiciIVA, null))
                    return getCheckString("codIVA", _ListofCodiciIVA[0]);
                else
                    return "(non assegnato)";
            } 
            set 
            {
                setVar("codIVA", value); 
            } 
        }
        /// <summary>
        /// Restituisce la percentuale dell'iva
        /// </summary>
        /// <returns></returns>
        private double getPercIVA()
        {
            csiCodiceImposta cimp = (csiCodiceImposta)component.getObject(246, "Nome", codIVA);
            if (cimp != null) return cimp.Percentuale/100.0;
            return 0;
        }
        /// <summary>
        /// Iva calcolata
        /// </summary>
        [DisplayName("IVA"), Description("IVA"), Category("A) Generale")]
        public double IVA { get { return setVarD("IVA", Imponibile * getPercIVA()); } }
        
        /// <summary>
        /// Imponibile + IVA
        /// </summary>
        [DisplayName("Importo"), Description("Importo"), Category("A) Generale")]
        public double Importo { get { return setVarD("Importo", Imponibile+IVA); } }

        /// <summary>
        /// Costruttore senza inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        public csiVoceFatturaVendita(csiComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Costruttore con inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiVoceFatturaVendita(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Costruttore con inizializzazione eventuale delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializzazione liste esterne</param>
        public csiVoceFatturaVendita(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Attribuzione valori di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Fattura = component.getCurrentObject2(306).getVarS("Numero");
        }

        /// <summary>
        /// Inizializzazione liste esterne e interne
        /// </summary>
        public override void init()
        {
            // Inizializzazione liste esterne
            _ListofCodiciIVA = component.fillStringList(_ListofCodiciIVA, 246, "Nome", false);
        }
        
        /// <summary>
        /// Info sull'oggetto Fattura
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VoceFatturaVendita";
        }
        
        /// <summary>
        /// Info sul tipo di oggetto (come definito in SPREADSHEET)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 597;
        }

        /// <summary>
        /// Restituisce l'icona associata all'oggetto
        /// </summary>
        /// <param name="mode">Mode 0 è l'icona standard.</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 264;
        }
        
        /// <summary>
        /// Info sul tipo oggetto: Calcolabile
        /// </summary>
        /// <returns></returns>
        public override bool isCalcObj()
        {
            return true;
        }
        
        /// <summary>
        /// Info sul tipo oggetto padre: fattura di vendita
        /// </summary>
        /// <returns></returns>
        public override int csiParent()
        {
            return 306;
        }
        
        /// <summary>
        /// Relazione con l'oggetto padre
        /// </summary>
        /// <returns></returns>
        public override string[] csiParentRelation()
        {
            return new string[]{"Fattura", "Numero"};
        }

        /// <summary>
        /// Copia le proprietà da un altro oggetto
        /// </summary>
        /// <param name="csiObj">Oggetto da cui copiare i dati</param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiVoceFatturaVendita cSubj = (csiVoceFatturaVendita)csiObj;
        }

        /// <summary>
        /// Controllo sulla consistenza dei dati
        /// </summary>
        /// <param name="mode">0 = DefaultCheck, 1 = addObject,  2 = saveObject, 3 = deleteObject</param>
        /// <returns>Check = true se OK</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Funzione di ricerca
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Codice") && component.cmpPrezzi!=null)
            {
                csiVoceElencoPrezzi voce = (csiVoceElencoPrezzi)csiActionCommand.SelectByListEditor(component.cmpPrezzi, this, "Seleziona da lista", 101, "Categoria='Studio'", true, component.cmpPrezzi, false);
                if (!Object.Equals(voce, null))
                {
                    Descrizione = voce.Descrizione;
                    UdM = voce.UnMisura;
                    PrezzoU = voce.Prezzo;
                    return voce.Articolo;
                }
            }
            return value;
        }

        /// <summary>
        /// Metodo per l'aggiunta di un elemento voce fattura di vendita.
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="fattura">Fattura di riferimento</param>
        /// <param name="descrizione">Descrizione del documento</param>
        /// <param name="prezzoU">Prezzo unitario</param>
        /// <param name="qta">Quantità</param>
        /// <returns></returns>
        public static csiVoceFatturaVendita add(csiComponent component, string fattura, string descrizione, double prezzoU, double qta, string codIVA)
        {
            csiVoceFatturaVendita item = new csiVoceFatturaVendita(component);
            item.createDataRow();
            item.setDefault();
            item.Fattura = fattura;
            item.Descrizione = descrizione;
            item.PrezzoU = prezzoU;
            item.Qta = qta;
            item.codIVA = codIVA;
            double _d;
            _d = item.Imponibile; //(Aggiorna Imponibile)
            _d = item.IVA; //(Aggiorna IVA)
            _d = item.Importo; //(Aggiorna Importo)
            component.addNewObject(item);
            return item;
        }
    }
    #endregion
    #region PrimaNota
    /// <summary>
    /// Voce prima nota
    /// </summary>
    public class csiVocePrimaNota : csiObject
    {
        private const string catGenerale = "A) Generale";
        private const string catRiferimento = "R) Riferimento";
        /// <summary>
        /// Data 
        /// </summary>
        [Description("Data"), Category(catGenerale), Position(1, -1)]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
        /// <summary>
        /// Descrizione dell'operazione
        /// </summary>
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter)), Description("Descrizione"), Category(catGenerale), Position(3, -1)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// Conto di DARE
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("DARE"), Category(catGenerale)]
        public string DARE { get { return getVarS("DARE"); } set { setVar("DARE", value); } }
        /// <summary>
        /// Conto di AVERE
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("AVERE"), Category(catGenerale)]
        public string AVERE { get { return getVarS("AVERE"); } set { setVar("AVERE", value); } }
        /// <summary>
        /// Importo nel DARE
        /// </summary>
        [DisplayName("Importo DARE"), Description("Importo DARE"), Category(catGenerale)]
        public double ImportoDARE { get { return getVarD("ImportoDARE"); } set { setVar("ImportoDARE", value); } }
        /// <summary>
        /// Importo nell'AVERE
        /// </summary>
        [DisplayName("Importo AVERE"), Description("Importo AVERE"), Category(catGenerale)]
        public double ImportoAVERE { get { return getVarD("ImportoAVERE"); } set { setVar("ImportoAVERE", value); } }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("DARE")) return new StandardValuesCollection(csiContabilita._ListofConti);
                if (context.PropertyDescriptor.Name.Equals("AVERE")) return new StandardValuesCollection(csiContabilita._ListofConti);
                if (context.PropertyDescriptor.Name.Equals("Riferimento")) return new StandardValuesCollection(csiContabilita._ListofDocumenti);
                return null;
            }
        }
        /// <summary>
        /// Numero del Documento marca del riferimento
        /// </summary>
        [DisplayName("Documento"), Description("Documento di riferimento"), Category(catRiferimento)]
        [TypeConverter(typeof(objStringConverter))]
        public string Riferimento { get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }
        /// <summary>
        /// Intestatario documento
        /// </summary>
        [DisplayName("Intestatario"), Description("Intestatario documento"), Category(catRiferimento)]
        public string IntestatarioRif { get { return setVarS("IntestatarioRif", getVarRiferimento("Cliente", "Fornitore")); } }
        /// <summary>
        /// Importo totale del documento
        /// </summary>
        [DisplayName("Importo"), Description("Totale documento"), Category(catRiferimento)]
        public string ImportoRif { get { return setVarS("ImportoRif", getVarRiferimento("Netto", "Totale")); } }
        /// <summary>
        /// IVA del documento
        /// </summary>
        [DisplayName("IVA"), Description("IVA documento"), Category(catRiferimento)]
        public string IVARif { get { return setVarS("IVARif", getVarRiferimento("ImpIVA", "ImpIVA")); } }

        /// <summary>
        /// Costruttore senza inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        public csiVocePrimaNota(csiComponent component)
            : base(component,0)
        {
        }

        /// <summary>
        /// Costruttore con inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiVocePrimaNota(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Costruttore con inizializzazione eventuale delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="index">Indice dell'oggetto</param>
        /// <param name="bInit">Inizializzazione liste esterne</param>
        public csiVocePrimaNota(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Inizializzazione liste esterne e interne
        /// </summary>
        public override void init()
        {
        }
        /// <summary>
        /// Info sull'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "VocePrimaNota";
        }
        /// <summary>
        /// Info sul tipo di oggetto (come definito in SPREADSHEET)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 314;
        }
        /// <summary>
        /// Restituisce l'icona associata all'oggetto
        /// </summary>
        /// <param name="mode">Mode 0 è l'icona standard.</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 118;
        }
        
        /// <summary>
        /// Controllo sulla consistenza dei dati
        /// </summary>
        /// <param name="mode">0 = DefaultCheck, 1 = addObject,  2 = saveObject, 3 = deleteObject</param>
        /// <returns>Check = true se OK</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// Funzione di ricerca
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("DARE"))
            {
                csiConto voce = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto DARE", 128, "Tipo='DARE' OR Tipo='DARE/AVERE'", true);
                if (!Object.Equals(voce, null)) return voce.Nome; else return "";
            }
            else if (varname.Equals("AVERE"))
            {
                csiConto voce = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto AVERE", 128, "Tipo='AVERE' OR Tipo='DARE/AVERE'", true);
                if (!Object.Equals(voce, null)) return voce.Nome; else return "";
            }
            return value;
        }
        /// <summary>
        /// Restituisce l'oggetto di documento associato al riferimento
        /// </summary>
        /// <returns></returns>
        public csiObject getRiferimento()
        {
            if (Riferimento.Equals("") || Riferimento.Equals("(non assegnato)"))
                return null;
            else if (Riferimento.StartsWith("FatturaVendita"))
                return component.getObject(306, "Numero", Riferimento.Substring(15));
            else if (Riferimento.StartsWith("FatturaAcquisto"))
                return component.getObject(enumCsiType.FatturaAcquisto, "Numero", Riferimento.Substring(16));
            return null;
        }
        /// <summary>
        /// Restituisce la variabile del documento riferita al riferimento
        /// </summary>
        /// <param name="varnameVendita"></param>
        /// <param name="varnameAcquisto"></param>
        /// <returns></returns>
        public string getVarRiferimento(string varnameVendita, string varnameAcquisto)
        {
            string s = "";
            csiObject o = getRiferimento();
            if (!Object.Equals(o, null))
            {
                if (o.GetType().FullName.Equals("selbeZa.csiFatturaVendita"))
                    s = o.getVarS(varnameVendita);
                if (o.GetType().FullName.Equals("selbeZa.csiFatturaAcquisto"))
                    s = o.getVarS(varnameAcquisto);
            }
            return s;
        }
        /// <summary>
        /// Aggiunge una nuova voce di prima nota
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="data">Data operazione</param>
        /// <param name="Descrizione">Descrizione operazione</param>
        /// <param name="DARE">Conto di DARE</param>
        /// <param name="AVERE">Conto di AVERE</param>
        /// <param name="ImportoDARE">Importo di DARE</param>
        /// <param name="ImportoAVERE">Importo di AVERE</param>
        /// <returns></returns>
        public static csiVocePrimaNota add(csiComponent component, DateTime data, string Descrizione, string DARE, string AVERE, double ImportoDARE, double ImportoAVERE, string Riferimento)
        {
            csiVocePrimaNota item = new csiVocePrimaNota(component);
            item.createDataRow();
            item.setDefault();
            item.Data = data;
            item.Descrizione = Descrizione;
            item.DARE = DARE;
            item.AVERE = AVERE;
            item.ImportoDARE = ImportoDARE;
            item.ImportoAVERE = ImportoAVERE;
            item.Riferimento = Riferimento;
            component.addNewObject(item);
            return item;
        }
        public override bool canLoadExternalData(int mode) { return true; }
        public override string getFilterImportData(int mode) { return "Prima nota " + "([" + "Data" + ";" + "Descrizione" + ";" + "DATE" + ";" + "AVERE" + ";" + "Importo" + "[" + ";" + "Riferimento" + "])|*.csv;*.dat;*.txt"; }
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename)) return false;
            else
            {
                StreamReader reader = new StreamReader(filename);
                try
                {
                string line = reader.ReadLine();
                int objCount = 0;
                while (!Object.Equals(line, null))
                {
                    if ((line.Equals("")) || (line[0] == '#'))
                    {
                        line = reader.ReadLine();
                        continue;
                    }
                    else
                    {
                        string[] data = line.Split(line.IndexOf(';') >= 0 ? new char[] { ';' } : new char[] { ',' });
                        if (data.Length >= 6)
                        {
                            csiVocePrimaNota vp = (csiVocePrimaNota)component.getObject(314, 0);
                            vp.createDataRow();
                            vp.setDefault();
                            vp.Data = Convert.ToDateTime(data[0]);
                            vp.Descrizione = data[1];
                            vp.DARE = data[2];
                            vp.AVERE = data[3];
                            vp.ImportoDARE = Convert.ToDouble(data[4]);
                            vp.ImportoAVERE = Convert.ToDouble(data[5]);
                            if (data.Length > 6)
                                vp.Riferimento = data[6];
                            component.addNewObject(vp);
                            component.executeProcessLabel = (objCount+1).ToString();
                            objCount++;
                        }
                        line = reader.ReadLine();
                    }
                }
                }
                finally { reader.Close(); }
                return true;
            }
        }
        public override bool canSaveExternalData(int mode) { return true; }
        public override string getFilterExportData(int mode) { return "Prima nota " + "([" + "Data" + ";" + "Descrizione" + ";" + "DATE" + ";" + "AVERE" + ";" + "Importo" + "[" + ";" + "Riferimento" + "])|*.csv;*.dat;*.txt"; }
        public override bool saveExternalData(string filename, string filter)
        {
            string delimiter = ";";
            StreamWriter writer = new StreamWriter(filename);
            writer.WriteLine("#" + "Data" + delimiter + "Descrizione" + delimiter + "DARE" + delimiter + "AVERE" + delimiter + "ImportoDARE" + delimiter + "ImportoAVERE" + delimiter + "Riferimento");

            csiObject[] vps = component.getObjects(314);
            if (!Object.Equals(vps, null))
            {
                for (int n = 1; n <= vps.Length; n++)
                {
                    csiVocePrimaNota vp = (csiVocePrimaNota)vps[n - 1];
                    writer.WriteLine(vp.Data.ToShortDateString() + delimiter + vp.Descrizione + delimiter + vp.DARE + delimiter + vp.AVERE + delimiter + vp.ImportoDARE.ToString("0.##") + delimiter + vp.ImportoAVERE.ToString("0.##") + delimiter + vp.Riferimento);
                }
            }
            writer.Close();

            return true;
        }
    }
    #endregion
    #region Annotazioni
    /// <summary>
    /// Annotazioni
    /// </summary>
    public class csiAnnotazione : csiObject
    {
        static public string _DefaultLink = "";
        static public string[] _ListofPosizioni = null;
        
        /// <summary>
        /// Descrizione
        /// </summary>
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizioni);
                return null;
            }
        }
        /// <summary>
        /// Posizione nel Report
        /// </summary>
        [Description("Posizione"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get
            {
                if (!Object.Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
                    return getCheckString("Posizione", _ListofPosizioni[0]);
                else
                    return getVarS("Posizione");
            }
            set { setVar("Posizione", value); }
        }
        /// <summary>
        /// Costruttore senza inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        public csiAnnotazione(csiComponent component) : base(component) { }

        /// <summary>
        /// Costruttore con inizializzazione delle liste esterne
        /// </summary>
        /// <param name="component">Dataset</param>
        /// <param name="index">Indice dell'oggetto</param>
        public csiAnnotazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Imposta un valore di default per le variabili dipendenti dallo stato
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Link = _DefaultLink;
        }
        /// <summary>
        /// Inizializzazione liste esterne e interne
        /// </summary>
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Info sull'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "Annotazione";
        }
        /// <summary>
        /// Info sull'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectListName()
        {
            return "Annotazioni";
        }
        /// <summary>
        /// Info sul tipo di oggetto (come definito in SPREADSHEET)
        /// </summary>
        /// <returns></returns>
        public override int csiType()
        {
            return 142;
        }
        /// <summary>
        /// Restituisce l'icona associata all'oggetto
        /// </summary>
        /// <param name="mode">Mode 0 è l'icona standard.</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            return 240;
        }
        /// <summary>
        /// Controllo sulla consistenza dei dati
        /// </summary>
        /// <param name="mode">0 = DefaultCheck, 1 = addObject,  2 = saveObject, 3 = deleteObject</param>
        /// <returns>Check = true se OK</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Imposta un array di posizioni nel Report
        /// </summary>
        /// <param name="_list"></param>
        static public void setPosizioni(string[] _list)
        {
            _ListofPosizioni = _list;
        }
    }
    #endregion
}
