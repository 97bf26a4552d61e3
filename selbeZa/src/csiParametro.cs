/*
 * Defines a catalogue parameter and imports parameters in bulk from an XML file. Each field is
 * stored in the base object's named variables, under a key equal to the property's name. The host
 * calls canLoadExternalData and getFilterImportData to offer the import, then calls
 * loadExternalData. That method reads every Parametro entry under an EdsDataSet root and collects
 * its child values. For each named entry it asks the component for a new object with the type code
 * that csiType returns, then fills it and adds it to the component.
 */
using selbeZa;//da4 114
using System;//da4 115
using System.Collections;//da4 116
using System.Xml;//da4 117

namespace selbeZa//da4 120
{
    public class csiParametro : csiObject//da4 121
    {
        public csiParametro(csiComponent component)//da4 122
            : base(component, 0)//da4 123
        { }//da4 124
        public csiParametro(csiComponent component, int index)//da4 125
            : base(component, index)//da4 126
        { }//da4 127      

        /// <summary>
        /// After the base defaults, Tipo starts as double; an import later overwrites it with the
        /// entry's Tipo text, even when that text is empty.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Tipo = "double";
        }
        public override string objectName()//da4 128
        {
            return "Parametro";
        }
        public override string objectListName()//da4 134
        {
            return "Parametri";
        }
        /// <summary>
        /// loadExternalData passes this same 225 to component.getObject when it creates imported
        /// parameters.
        /// </summary>
        public override int csiType()//da4 137
        {
            return 225;
        }
        public override int getIcon(int mode)//da4 139
        {
            return 14;
        }
        /// <summary>
        /// Shows the description with the unit in brackets: Descrizione "Pressione" with Udm "bar"
        /// gives "Pressione [bar] " with a trailing space, and an empty unit gives the description
        /// alone.
        /// </summary>
        public override string ToString()
        {
            if (!Udm.Equals(""))
                return Descrizione + " [" + Udm + "] ";
            else
                return Descrizione;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)//da4 147
        {
            return csiCheck.getTrue();
        }
        #region "DATI ESTERNI" //da4 178
        /// <summary>
        /// Only mode 0 offers the import; every other mode returns false.
        /// </summary>
        public override bool canLoadExternalData(int mode)//da4 179
        {
            if (mode == 0) return true;
            else return false;
        }
        //da5 inizio
        public override string getFilterImportData(int mode)//da4 180
        {
            // File-dialog filter: the text before the bar is the label, and *.xml after it is the
            // pattern.
            return objectListName() + " File xml|*.xml";
        }
        //da5 fine
        public override Boolean loadExternalData(String filename)//da4 182
        {
            // The suffix test is case-sensitive, so a name ending in .XML returns false without
            // opening the file.
            if (!filename.EndsWith(".xml")) return false;
            XmlDocument objDoc = new XmlDocument();
            XmlNodeList objDatiNodeList;
            try
            {
                // A missing or malformed file is reported as a warning on the component, and the
                // method returns false.
                objDoc.Load(filename);//da4 195
            }
            catch (Exception excErr)
            {
                component.addWarning("Errore nel caricamento parametri: " + excErr.Message);
                return false;
            }
            //da4 197
            objDatiNodeList = objDoc.SelectNodes(@"EdsDataSet");//da4 198
            // This path matches only a document root named EdsDataSet; any other root ends the
            // import with true and creates no objects.
            if (objDatiNodeList.Count == 0) return true;
            else
            {
                //da4 200
                component.executeProcess = 0;
                // Resets the component's progress fields before the loop; the label is then
                // updated for each entry.
                component.executeProcessLabel = "Caricamento dati";

                objDatiNodeList = objDoc.SelectNodes(@"EdsDataSet/Parametro");//da4 204
                foreach (XmlNode objNode in objDatiNodeList)//da4 206
                {
                    String pNome = "";
                    String pCategoria = "";
                    String pDescrizione = "";
                    String pUdm = "";
                    String pTipo = "";
                    String pLimiti = "";
                    String pDefault = "";
                    // InnerText joins the text of all the entry's children, so the label shows
                    // every field value run together.
                    component.executeProcessLabel = "Caricamento dati " + objNode.InnerText;
                    // Children with other names are ignored, a repeated name keeps its last value,
                    // and a field that is absent stays empty.
                    foreach (XmlNode objColumnNode in objNode.ChildNodes)
                    {
                        if (objColumnNode.Name.Equals("Nome")) pNome = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Categoria")) pCategoria = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Descrizione")) pDescrizione = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Udm")) pUdm = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Tipo")) pTipo = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Limiti")) pLimiti = objColumnNode.InnerText;
                        else
                        if (objColumnNode.Name.Equals("Default")) pDefault = objColumnNode.InnerText;
                    }
                    try
                    {
                        // Entries with an absent or empty Nome create nothing.
                        if (!pNome.Equals(""))
                        {
                            // A null result skips the entry; if the result is another type, the
                            // cast throws and the empty catch skips the entry, so the loop always
                            // moves on to the next one.
                            csiParametro objNew = (csiParametro)component.getObject(225, 0);
                            if (!Object.Equals(objNew, null))
                            {
                                objNew.createDataRow();
                                // setDefault runs before the file values so every field from the
                                // entry replaces its default; an entry with no Tipo therefore
                                // stores an empty Tipo instead of double.
                                objNew.setDefault();
                                objNew.Nome = pNome;
                                objNew.Categoria = pCategoria;
                                objNew.Descrizione = pDescrizione;
                                objNew.Udm = pUdm;
                                objNew.Tipo = pTipo;
                                objNew.Limiti = pLimiti;
                                objNew.Default = pDefault;
                                component.addNewObject(objNew);
                            }
                        }
                    } catch
                    {
                    }
                }
                // Returns true even if no entry produced an object.
                return true;
            }
        }
        #endregion

        [System.ComponentModel.Description("Categoria di appartenenza")]
        [System.ComponentModel.Category("Dati")]
        //da5 inizio
        public string Categoria
        {
            get
            {
                return getVarS("Categoria");
            }
            set
            {
                setVar("Categoria", value);
            }
        }
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("Dati")]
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
        [System.ComponentModel.Description("Nome")]
        [System.ComponentModel.Category("Dati")]
        public string Nome
        {
            get
            {
                return getVarS("Nome");
            }
            set
            {
                setVar("Nome", value);
            }
        }
        [System.ComponentModel.Description("Unità di misura")]
        [System.ComponentModel.Category("Dati")]
        public string Udm
        {
            get
            {
                return getVarS("Udm");
            }
            set
            {
                setVar("Udm", value);
            }
        }
        [System.ComponentModel.Description("Tipo")]
        [System.ComponentModel.Category("Dati")]
        public string Tipo
        {
            get
            {
                // Reads through getCheckString with double as its second argument, the same text
                // setDefault assigns.
                String actual = getCheckString("Tipo", "double");
                return actual;
            }
            set
            {
                setVar("Tipo", value);
            }
        }
        [System.ComponentModel.Description("Limiti")]
        [System.ComponentModel.Category("Dati")]
        public string Limiti
        {
            get
            {
                return getVarS("Limiti");
            }
            set
            {
                setVar("Limiti", value);
            }
        }
        [System.ComponentModel.Description("Default")]
        [System.ComponentModel.Category("Dati")]
        public string Default
        {
            get
            {
                return getVarS("Default");
            }
            set
            {
                setVar("Default", value);
            }
        }
        //da5 fine
    }
}//da4 131
