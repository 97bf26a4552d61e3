/*
 * Holds the estimate panel object. It reports item counts and a stored total, builds the command
 * list shown to the user, and dispatches those commands back to itself by title. Its main job is
 * automatic generation, which walks the enabled criteria, picks model elements per criterion, and
 * creates estimate items and rows from price-list entries. It then recalculates the items, the
 * summary and the category totals. Static helpers load XPWE-structured XML into the data set,
 * write several tables into a single XML file, and launch external converter executables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// Panel object for the estimate; isSingle returns true and csiType returns ot_PannelloComputo.
    /// </summary>
    public class csiPannelloComputo : csiObject
    {
        public csiPannelloComputo(csiComponent component)
                : base(component, 0)
        {
        }
        /// <summary>
        /// Passes the given index to the base; the one-argument constructor passes index 0.
        /// </summary>
        public csiPannelloComputo(csiComponent component, int index)
                : base(component, index)
        {
        }
        /// <summary>
        /// Only the index is forwarded; bInit does not change construction.
        /// </summary>
        public csiPannelloComputo(csiComponent component, int index, bool bInit)
                : base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        #region properties
        /// <summary>
        /// definisce se l'oggetto è di tipo singolo
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 270;
        }

        public override string objectName()
        {
            return ("PannelloComputo");
        }

        public override string objectListName()
        {
            return ("PannelliComputo");
        }

        public override int csiType()
        {
            return (csiConst.ot_PannelloComputo);
        }

        /// <summary>
        /// Category name for the summary group; the properties below repeat the same text as a
        /// literal in their Category attributes.
        /// </summary>
        public const string catRiepilogo = "A) Riepilogo";

        [DisplayName("Articoli di progetto"), Description("Numero articoli relativi all'elenco prezzi di progetto")]
        [Category("A) Riepilogo")]
        public int Articoli
        {
            // Recounts on every read and passes the count through setVarI, so the getter returns
            // whatever setVarI returns for the new count.
            get { return setVarI("Articoli", component.getDataCount(csiConst.ot_VoceElencoPrezzi)); }
        }

        [DisplayName("Voci nel computo"), Description("Numero voci di computo")]
        [Category("A) Riepilogo")]
        public int VociComputo
        {
            get { return setVarI("VociComputo", component.getDataCount(csiConst.ot_VoceComputo)); }
        }
        [DisplayName("Voci in sommario"), Description("Numero voci di sommario")]
        [Category("A) Riepilogo")]
        public int VociSommario
        {
            get { return setVarI("VociSommario", component.getDataCount(csiConst.ot_VoceSommario)); }
        }



        /// <summary>
        /// Read-only here; the value is stored only when update or makeVoci writes "Importo" from
        /// the statistics.
        /// </summary>
        [Description("Importo")]
        [Category("A) Riepilogo")]
        [TypeConverter(typeof(selbeZa.selneNorDoubleConverter))]
        public double Importo
        {
            get { return getVarD("Importo"); }
        }
        #endregion

        public const string catGenerazione = "G) Generazione automatica";

        /// <summary>
        /// Gives the Selezione property a closed drop-down list in the property grid; because
        /// GetStandardValuesExclusive is true, free text is not offered.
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
                // Only a property named exactly "Selezione" gets values; any other property using
                // this converter gets null instead of a list.
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new TypeConverter.StandardValuesCollection(_ListofSelezione);
                else
                    return null;
            }
        }
        /// <summary>
        /// Index 0 selects the whole model and index 1 selects data exploration; makeVoci compares
        /// against index 1, so reordering the array changes generation mode.
        /// </summary>
        public static string[] _ListofSelezione = { "Tutto il modello", "Esplora dati" };

        [Description("Seleziona tutto il modello o una parte di esso")]
        [Category("G) Generazione automatica")]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione {
            // The first list entry is passed as the default, so a missing value reads as
            // whole-model selection.
            get { return getCheckString("Selezione", _ListofSelezione[0]); }

            set
            {
                setVar("Selezione", value);
            }
        }

        public const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// Rebuilds categories, then the summary, then the total from the item statistics. It takes
        /// the second element of the statistics array, and it leaves Importo unchanged when no
        /// statistics come back.
        /// </summary>
        public virtual void update()
        {
            csiVoceCategoriaComputo.makeComputo(component, 0);
            csiVoceSommario.makeSommario(component, 0);

            double[] val = component.getStatisticData(csiConst.ot_VoceComputo, "Importo");
            if (!Object.Equals(val, null))
                setVar("Importo", val[1]);
        }

        public override string [] getHideProperties()
        {
            // Adds Selezione to the inherited hidden list, so it does not appear in the property
            // grid even though makeVoci reads it.
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "Selezione" });
            return (props.ToArray());
        }

        #region this and action
        /// <summary>
        /// Recupera la lista delle action eseguibili sul oggetto corrente
        /// </summary>
        /// <returns>Ritorna la lista di matching tra stringa e relativo comando csiActionCommand</returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Titles are dictionary keys, so two commands with the same title would throw on Add;
            // ExecuteAction finds commands by these titles.
            Dictionary<string, csiActionCommand> actionCommand = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            // Count+1 numbering gives this first command the number 1; the commands that open data
            // views all use cmd 1 and differ by ot_type.
            cmd.cmd = actionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.bRefreshView = false;
            cmd.title = "Aggiorna";
            cmd.bDataEditView = true;
            cmd.icon = 1087;
            actionCommand.Add(cmd.title, cmd);
            // When getExt() is "computo", the price list, criteria and generation commands are
            // left out, and the numbers derived from Count shift to match.
            if (!getExt().Equals("computo"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = csiConst.ot_VoceElencoPrezzi;
                cmd.title = "Elenco prezzi";
                cmd.bDataEditView = true;
                cmd.icon = 259;
                cmd.bRO = true;
                actionCommand.Add(cmd.title, cmd);
            }
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiConst.ot_VoceCategoriaComputo;
            cmd.title = "Categorie Computo";
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            actionCommand.Add(cmd.title, cmd);

            if (!getExt().Equals("computo"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = csiConst.ot_CriterioComputo;
                cmd.title = "Criteri computo";
                cmd.bDataEditView = true;
                cmd.icon = 390;
                actionCommand.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                // Here Count is 4 after Aggiorna, Elenco prezzi, Categorie Computo and Criteri
                // computo, so the number is 5.
                cmd.cmd = actionCommand.Count + 1;
                cmd.title = "Genera voci";
                cmd.bDataEditView = true;
                cmd.icon = 1055;
                actionCommand.Add(cmd.title, cmd);
            }

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiConst.ot_VoceComputo;
            cmd.title = "Voci computo";
            cmd.bDataEditView = true;
            cmd.icon = 270;
            cmd.bRO = true;
            actionCommand.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiConst.ot_VoceSommario;
            cmd.title = "Sommario";
            cmd.bDataEditView = true;
            cmd.icon = 1286;
            actionCommand.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiConst.ot_Capitolo;
            cmd.title = "Capitoli";
            cmd.bDataEditView = true;
            cmd.icon = 114;
            actionCommand.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Azzera voci gets 9 when all eight earlier commands exist, and 6 when the "computo"
            // extension leaves out three of them.
            cmd.cmd = actionCommand.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Azzera voci";
            cmd.bDataTreeView = false;
            actionCommand.Add(cmd.title, cmd);

            return (actionCommand);
        }

        /// <summary>
        /// Esecuzione della action sull'oggetto
        /// </summary>
        /// <param name="sender">Control d'origine</param>
        /// <param name="action">codice azione</param>
        /// <param name="param1">parametro 1</param>
        /// <param name="param2">parametro 2</param>
        /// <param name="param3">parametro 3</param>
        /// <returns>Ritorna true se l'esecuzione è andata a buon fine</returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the same command list so the action number maps back to a title;
            // getCommands must produce the same set and order as when the menu was shown.
            string key = component.getCommandKey(getCommands(), action);

            // Aggiorna and Genera voci fall through to the base call after running; only the EXCEL
            // and Azzera voci branches return true directly.
            if (key.Equals("Aggiorna"))
            {
                update();
            }
            else
                if (key.Equals("Genera voci"))
                {
                makeVoci();
            }
            else
            if (key.Contains("EXCEL"))
            {
                // Saves the component before asking for a file name, so the save happens even if
                // the dialog is cancelled.
                component.Save();
                string fileName = csiActionCommand.SaveFileDialog(component, sender, "Salva file", "File Excel|*.xls");
                // Both a null and an empty name count as a cancelled dialog.
                if (!Object.Equals(fileName, null) && !fileName.Equals(""))
                {
                    component.exportComputo2Excel(fileName, 0);
                }
                return(true);
            }
            else
                if (key.Contains("Azzera voci"))
                {
                    // Zeroes quantities only after a Yes, but the branch returns true either way,
                    // so the base never sees this action.
                    if (csiActionCommand.ShowQueryYesNo(component, this,  "Sei sicuro di voler azzerare le voci?"))
                        azzeraVoci();
        return (true);
            }
            return (base.ExecuteAction(sender, action, param1, param2, param3));
        }
        #endregion

        #region static functions
        /// <summary>
        /// Generates estimate items from scratch. It clears existing items, processes each enabled
        /// criterion, then runs update, summary and category builds. When no criteria exist, it
        /// shows a message and returns before any of those rebuilds.
        /// </summary>
        public static void generateComputo(csiComponent component, bool bEsploraDati)
        {
            component.addCommentMessage("Generazione computo");
            // Clears before checking criteria, so existing items are gone even when the method
            // ends early for lack of criteria.
            csiVoceComputo.clear(component, false);

            csiObject[] criteri = component.getObjects(csiConst.ot_CriterioComputo);
            if (!Object.Equals(criteri, null) && criteri.Length > 0)
            {
                foreach (csiObject obj in criteri)
                {
                    csiCriterioComputo criterio = (csiCriterioComputo)obj;
                    if (criterio.Disabilitato)
                    {
                        component.addCommentMessage("Criterio <" + criterio.Descrizione + "> disabilitato");
                        continue;
                    }

                    // Criteria whose component is missing, or whose element name resolves to a
                    // type of 0 or less, are skipped without a message.
                    csiComponent _component = criterio.getComponent();
                    if (_component == null)
                        continue;

                    int otype = _component.getCsiTypeByName(criterio.Elemento);
                    if (otype <= 0)
                        continue;

                    string strFilter = criterio.Filtro;
                    csiObject[] obRef = null;
                    csiVoceComputo voce = null;
                    csiRigoComputo rigo = null;

                    component.addCommentMessage("GENERAZIONI VOCI CRITERIO <" + criterio.Descrizione + "> Filtro <" + criterio.Filtro + ">");

                    // In whole-model mode, elements of the criterion type are taken, narrowed by
                    // Filtro when it is not empty. In exploration mode, Tipologia objects whose
                    // Tipo equals the criterion's Elemento are taken instead.
                    if (!bEsploraDati)
                    {
                        if (!criterio.Filtro.Equals(""))
                            obRef = _component.getObjects(otype, criterio.Filtro);
                        else
                            obRef = _component.getObjects(otype);

                        if (Object.Equals(obRef, null))
                        {
                            component.addCommentMessage("Non esistono elementi da computare!");
                            continue;
                        }
                    }
                    else
                    {
                        obRef = _component.getObjects(csiConst.ot_Tipologia, "Tipo", criterio.Elemento);
                        if (Object.Equals(obRef, null))
                            continue;
                    }

                    // An empty Articolo on the criterion means the price item comes from each
                    // element: either its own article or its tipologia name.
                    if (criterio.Articolo.ToLower().Equals(""))
                    {
                        List<csiTipologia> listTipologie = new List<csiTipologia>();
                        // Every selected enabled object is cast to IComputable, so an object that
                        // does not implement it makes the cast throw.
                        foreach (csiObject ob in obRef)
                            if (!ob.isDisabilitato())
                            { 
                            csiTipologia tipo = ob.getTipologia();
                            if (tipo != null)
                            {
                                string _art = ((IComputable)ob).getArticolo();
                                if (!_art.Equals(""))
                                {
                                    // l'elemento computabile ha un articolo da elenco prezzi
                                    if (Object.Equals(listTipologie.Find(p => p.Articolo.Equals(_art)), null))
                                        listTipologie.Add(tipo);
                                }
                                else
                                {


                                    // An element without its own article gets a separate item for
                                    // each element, looked up by tipologia name; no item is made
                                    // when the name has no price entry.
                                    csiVoceElencoPrezzi vocePrezzo = csiVoceElencoPrezzi.getVoceEP(component, tipo.Nome);
                                    if (vocePrezzo != null)
                                    {
                                        voce = csiVoceComputo.add(component, criterio.Categoria, vocePrezzo.Articolo, vocePrezzo.Descrizione, 0);
                                        if (voce != null)
                                        {
                                            {
                                                voce.Automatica = true;
                                                rigo = ((IComputable)ob).addRigoComputo(component, voce, criterio);
                                            }
                                        }
                                    }
                                }
                            }
                                }
                        // For each collected tipologia, one item is created, and a row is added
                        // for every enabled element whose tipologia has the same Nome.
                        foreach (csiTipologia tipo in listTipologie)
                        {
                            csiVoceElencoPrezzi vocePrezzo = csiVoceElencoPrezzi.getVoceEP(component, tipo);
                            if (vocePrezzo != null)
                            {
                                voce = csiVoceComputo.add(component, criterio.Categoria, vocePrezzo.Articolo, vocePrezzo.Descrizione, 0);
                                if (voce != null)
                                {
                                        voce.Automatica = true;
                                        foreach (csiObject ob in obRef)
                                                if (!ob.isDisabilitato()) { 
                                        csiTipologia _tipo = ob.getTipologia();
                                        if (_tipo != null)
                                        {
                                            if (_tipo.Nome.Equals(tipo.Nome))
                                                rigo = ((IComputable)ob).addRigoComputo(component, voce, criterio);
                                        }}
                                    }
                                }
                            }
                            }
                    else
                    {
                        // With a fixed article in whole-model mode, a single item is created and
                        // every enabled element adds a row to it; disabled ones are only logged.
                        if (!bEsploraDati)
                        {
                            csiVoceElencoPrezzi vocePrezzo = csiVoceElencoPrezzi.getVoceEP(component, criterio.Articolo);
                            if (vocePrezzo != null)
                            {
                                voce = csiVoceComputo.add(component, criterio.Categoria, vocePrezzo.Articolo, vocePrezzo.Descrizione, 0);
                                if (voce != null)
                                {
                                    {
                                            voce.Automatica = true;
                                            foreach (csiObject ob in obRef)
                                                if (!ob.isDisabilitato()) { 
                                    rigo = ((IComputable)ob).addRigoComputo(component, voce, criterio);
                                }
                                else
                                        component.addCommentMessage("Elemento <" + ob.getName() + "> disabilitato");
                                        }
                                    }
                                }
                        }
                                    else
                                foreach (csiObject ob in obRef)
                                    if (!ob.isDisabilitato())
                                    {
                                        // In exploration mode each enabled object builds its own
                                        // item from the criterion, and only non-null results are
                                        // marked automatic.
                                        voce = csiVoceComputo.add(component,(IComputable) ob, criterio);
                                        if (!Object.Equals(voce, null))
                                        voce.Automatica = true;
                                    }
                            }
                            }
                            }
            else
            {
                csiActionCommand.ShowMessage(component, component, "Non esistono criteri per la generazione delle voci!");
                return;
            }
            // The count logged covers every item present after generation.
            component.addCommentMessage("generate " + component.getDataCount(csiConst.ot_VoceComputo).ToString() + " voci");
            // Items are updated before the summary and category builds, which run afterwards.
            csiVoceComputo.update(component);
            csiVoceSommario.makeSommario(component, 0);
            csiVoceCategoriaComputo.makeComputo(component, 0);
        }

        public void azzeraVoci()
        {
            // Sets NPS, Lung, Larg and Alt to zero on every row and stores the recomputed Qta. It
            // then sets each item's Quantita to 0 and calls update to refresh totals.
            csiObject[] voci = component.getObjects(csiConst.ot_VoceComputo);
            if (voci != null)
                foreach (csiObject ob in voci)
                {
                    // Uses "as", so a non-csiVoceComputo entry leaves voce null and the later
                    // Quantita assignment would throw.
                    csiVoceComputo voce = ob as csiVoceComputo;

                    // All rows in the component are reset for every item, not just the rows of
                    // that item. With 3 items, the full row list is walked 3 times.
                    csiObject[] rcs = component.getObjects(csiConst.ot_RigoComputo);
                    if (rcs != null)
                        foreach (csiObject rc in rcs)
                        {
                            csiRigoComputo rigo = rc as csiRigoComputo;

                            rigo.NPS = 0;
                            rigo.Lung = 0;
                            rigo.Larg = 0;
                            rigo.Alt = 0;
                            rigo.setVar("Qta", rigo.getQta());
                        }

                    voce.Quantita = 0;
                }
                            update();
                        }

        public virtual void makeStandard()
        { 
        }

        public void makeVoci()
        {
            bool bEsploraDati = false;

            // Only the second list entry selects exploration mode; any other value, including the
            // default, generates from the whole model.
            bEsploraDati = Selezione.Equals(_ListofSelezione[1]);
            generateComputo(component, bEsploraDati);

            // Unlike update, the total here comes from summary statistics rather than from the
            // estimate items.
            double[] val = component.getStatisticData(csiConst.ot_VoceSommario, "Importo");
            if (!Object.Equals(val, null))
                setVar("Importo", val[1]);
        }

        /// <summary>
        /// Writes six tables as consecutive XML fragments into the file, reads the text back, and
        /// rewrites the file as one document. The filter argument is not read.
        /// </summary>
        public bool exportComputo(string filename, string filter)
        {
            DataSet dataSet = component.getDataSet(csiType());
            DataTable listOfCategorieComputo = component.getDataTable(107);
            DataTable listOfCategorieElemento = component.getDataTable(csiConst.ot_VoceCategoriaComputo);
            DataTable listOfVoceElencoPrezzi = component.getDataTable(csiConst.ot_VoceElencoPrezzi);
            DataTable listOfCriterioComputo = component.getDataTable(csiConst.ot_CriterioComputo);
            DataTable listOfVoceComputo = component.getDataTable(csiConst.ot_VoceComputo);
            DataTable listOfVoceSommario = component.getDataTable(csiConst.ot_VoceSommario);

            // Each DataTable.WriteXml call writes its own wrapper element, so the raw file has
            // several root elements until the text is rewritten below.
            StreamWriter sw = new StreamWriter(filename);
            listOfCategorieComputo.WriteXml(sw);
            listOfCategorieElemento.WriteXml(sw);
            listOfVoceElencoPrezzi.WriteXml(sw);
            listOfCriterioComputo.WriteXml(sw);
            listOfVoceComputo.WriteXml(sw);
            listOfVoceSommario.WriteXml(sw);
            sw.Close();

            StreamReader sr = new StreamReader(filename);
            string strConf = sr.ReadToEnd();
            sr.Close();

            // Strips every opening, closing and empty wrapper tag named after the data set,
            // leaving only the rows. This relies on the tables writing wrappers with that data
            // set's name.
            strConf = strConf.Replace("<" + dataSet.DataSetName + ">", "");
            strConf = strConf.Replace("</" + dataSet.DataSetName + ">", "");
            strConf = strConf.Replace("<" + dataSet.DataSetName + " />", "");
            // Adds the XML declaration and a single EdiModDataSet root so the concatenated rows
            // form one well-formed document.
            strConf = strConf.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
            strConf += "</EdiModDataSet>";

            sw = new StreamWriter(filename);
            sw.Write(strConf);
            sw.Close();

            // Returns true whenever no exception is thrown; file errors propagate as exceptions.
            return true;
        }

        public bool importComputo(string filename)
        {
            return true;
        }

        #region file
        /// <summary>
        /// Clears the whole data set, then reads three sections of the file: super-categories as
        /// csiCategoriaElemento, price-list items, and estimate items. FileName is set only after
        /// all three load.
        /// </summary>
        public static void LoadXPWE(csiComponent component, string filename)
        {
            component.getDataSet(0).Clear();
            int index;
            csiObject ob;

            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            // The XPath starts at the document node, so nothing matches unless the root element is
            // PweDocumento; empty sections just add no objects.
            XmlNodeList nodes = doc.SelectNodes(@"PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode node in nodes)
            {
                ob = new csiCategoriaElemento(component);
                ob.createDataRow();

                // Only attribute and child names that match a property index of 0 or more are
                // stored; other names are skipped.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    index = ob.getPropertyIndex(attr.Name);
                    if (index >= 0)
                        ob.setVar(attr.Name, attr.Value);
                }
                // Child elements are applied after attributes, so a child with the same name as an
                // attribute wins.
                foreach (XmlNode child in node.ChildNodes)
                {
                    index = ob.getPropertyIndex(child.Name);
                    if (index >= 0)
                        ob.setVar(child.Name, child.InnerText);
                }

                // The row is created before the values are set, and the object is added only after
                // all of its values are in place.
                component.addNewObject(ob);
            }

            nodes = doc.SelectNodes(@"PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode node in nodes)
            {
                ob = new csiVoceElencoPrezzi(component);
                ob.createDataRow();

                foreach (XmlAttribute attr in node.Attributes)
                {
                    index = ob.getPropertyIndex(attr.Name);
                    if (index >= 0)
                        ob.setVar(attr.Name, attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    index = ob.getPropertyIndex(child.Name);
                    if (index >= 0)
                        ob.setVar(child.Name, child.InnerText);
                }

                component.addNewObject(ob);
            }

            nodes = doc.SelectNodes(@"PweDocumento/PweMisurazioni/PweVociComputo/VCItem");
            foreach (XmlNode node in nodes)
            {
                ob = new csiVoceComputo(component);
                ob.createDataRow();

                foreach (XmlAttribute attr in node.Attributes)
                {
                    index = ob.getPropertyIndex(attr.Name);
                    if (index >= 0)
                        ob.setVar(attr.Name, attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    index = ob.getPropertyIndex(child.Name);
                    if (index >= 0)
                        ob.setVar(child.Name, child.InnerText);
                }

                component.addNewObject(ob);
            }
            component.FileName = filename;
        }
        #endregion
        #region conversion
        /// <summary>
        /// Runs Cmp2Xls.exe from the bin folder with three arguments: a fixed key, the active file
        /// and the target file, the last two quoted. It returns the result of ShellCommand.
        /// </summary>
        public static int exportComputo2Excel(csiComponent component, string filename, int mode)
        {
            int ret = csiActionCommand.ShellCommand(component, component, component.getBinPath() + "Cmp2Xls.exe", "<HELPER_KEY> \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", false);
            return (ret);
        }

        /// <summary>
        /// Same call pattern with Cmp2Xpwe.exe; the final flag passed to ShellCommand is false.
        /// </summary>
        public static int exportComputo2Xpwe(csiComponent component, string filename, int mode)
        {
            int ret = csiActionCommand.ShellCommand(component, component, component.getBinPath() + "Cmp2Xpwe.exe", "<HELPER_KEY> \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", false);
            return (ret);
        }

        /// <summary>
        /// Same call pattern with Xpwe2Cmp.exe and the source file as the last argument, but the
        /// final flag is true. The mode argument is not read by any of the three helpers.
        /// </summary>
        public static int importComputoFromXpwe(csiComponent component, string filename, int mode)
        {
            int ret = csiActionCommand.ShellCommand(component, component, component.getBinPath() + "Xpwe2Cmp.exe", "<HELPER_KEY> \"" + component.getActiveFileName(0) + "\" \"" + filename + "\"", true);
            return (ret);
        }
        #endregion
        #endregion
    }

}
