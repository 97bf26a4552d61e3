/*
 * Acts as the single control panel of the estimate. It exposes model counts, a scope choice and a
 * running total as property-grid fields, and a list of named commands. getCommands builds the
 * command map in a fixed order, and ExecuteAction rebuilds that same map to turn an incoming
 * action number back into a title. It then dispatches on the title to recompute totals, generate
 * or reset estimate lines, export to a spreadsheet or an exchange file, or write the estimate
 * tables as one XML document. update and makeVoci are the only code that writes Importo, so the
 * total shown is the one from whichever of them ran last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace selneNor
{
    /// <summary>
    /// ********************************************************************
    /// Pannello computo file
    /// ********************************************************************    
    /// </summary>
    public class csiPannelloComputo : csiObject
    {
        /// <summary>
        /// The letter prefixes set the order in which the property grid lists these categories,
        /// because the grid sorts categories alphabetically.
        /// </summary>
        public const String catGenerale = "A) Generale";
        public const String catStatistiche = "B) Statistiche modello";
        public const String catComputo = "C) Computo";

        #region setter/getter

        /// <summary>
        /// Each of these read-only counters takes a fresh count from the component on every read
        /// and passes it through setVarI. The getter therefore stores the count and returns it.
        /// Articoli counts records of type 101.
        /// </summary>
        [DisplayName("Articoli di progetto"),
        Description("Numero articoli relativi all'elenco prezzi di progetto"),
        Category(csiPannelloComputo.catGenerale)]
        public int Articoli { get { return setVarI("Articoli", component.getDataCount(101)); } }

        [DisplayName("Voci nel computo"),
        Description("Numero voci di computo"),
        Category(csiPannelloComputo.catGenerale)]
        public int VociComputo { get { return setVarI("VociComputo", component.getDataCount((int)selneNor.objectTypes.otComputoVoci)); } }

        [DisplayName("Voci in sommario"),
        Description("Numero voci di sommario"),
        Category(csiPannelloComputo.catGenerale)]
        public int VociSommario { get { return setVarI("VociSommario", component.getDataCount((int)selneNor.objectTypes.otComputoSommario)); } }

        /// <summary>
        /// Entry 0 is the default scope. Only entry 1 makes makeVoci generate from the selection
        /// instead of the whole model.
        /// </summary>
        public static String[] _ListofSelezione = { "Tutto il modello", "Esplora dati" };

        /// <summary>
        /// Turns Selezione into a drop-down in the property grid. Because the values are exclusive,
        /// only the listed strings can be chosen. Properties with any other name get no list.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Selezione")) return new StandardValuesCollection(_ListofSelezione);
                return null;
            }
        }
        /// <summary>
        /// getCheckString is given _ListofSelezione[0] as its default value.
        /// </summary>
        [Description("Seleziona tutto il modello o una parte di esso"),
        Category(csiPannelloComputo.catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public String Selezione { get { return getCheckString("Selezione", _ListofSelezione[0]); } set { setVar("Selezione", value); } }


        /// <summary>
        /// Read-only in the grid. Only update and makeVoci assign it, each from element 1 of a
        /// statistics array, and the value stays unchanged when that array is null.
        /// </summary>
        [Description("Importo"),
        Category(csiPannelloComputo.catComputo),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Importo { get { return getVarD("Importo"); } }
        #endregion

        public csiPannelloComputo(csiComponent component) :
            base(component, 0)
        {
        }

        public csiPannelloComputo(csiComponent component, int index) :
            base(component, index)
        {
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Returns true, marking this panel type as single.
        /// </summary>
        public override bool isSingle() { return true; }

        public override int getIcon(int mode) { return 270; }
        public override string objectName() { return "PannelloComputo"; }
        public override string objectListName() { return "PannelliComputo"; }
        public override int csiType() { return (int)selneNor.objectTypes.otPannelloComputo; }

        /// <summary>
        /// The two rebuild calls run before the statistic is read, so Importo is taken after both
        /// have finished. Its value comes from element 1 of the type 102 "Importo" statistic.
        /// </summary>
        public virtual void update()
        {
            csiVoceCategoriaComputo.makeComputo(component, 0);
            csiVoceSommario.makeSommario(component, 0);

            double[] resp = component.getStatisticData(102, "Importo");
            if (!object.Equals(resp, null)) setVar("Importo", resp[1]);
        }
        /// <summary>
        /// Keys are the command titles, so Dictionary.Add throws if two entries share a title.
        /// Entries with bSend2obj take cmd from the current map size, so their number equals their
        /// position. With the flag off, "Aggiorna" is 1 and "Genera voci" gets 6, after Aggiorna
        /// plus four list entries. With the "Computo avanzato" flag on, the extra import entry
        /// moves "Genera voci" to 7 and "Esporta in EXCEL" from 10 to 11. Entries with cmd fixed at
        /// 1 instead carry the ot_type of another object type.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> map = new Dictionary<string, csiActionCommand>();
            csiActionCommand action;

            action = new csiActionCommand(component, this);
            action.cmd = map.Count + 1;
            action.bSend2obj = true;
            action.bRefreshView = false;
            action.title = "Aggiorna";
            action.bDataEditView = true;
            action.icon = 1087;
            map.Add(action.title, action);

            // This flag adds optional entries, so it must read the same here and in
            // ExecuteAction's call to getCommands, or the numbers after it shift.
            if (csiActionCommand.CheckFlag(component, this, "Computo avanzato", false))
            {
                action = new csiActionCommand(component, this);
                action.cmd = map.Count + 1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Importa da Xpwe";
                action.icon = 1256;
                action.bDataEditView = true;
                action.bDataTreeView = false;
                map.Add(action.title, action);
            }

            // Entries such as this one use cmd 1 with another object type in ot_type, not a
            // position number.
            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otCategoriaPrezzo;
            action.title = "Categorie Prezzi";
            action.bDataEditView = true;
            action.icon = 264;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otCategoriaComputo;
            action.title = "Categorie Computo";
            action.bDataEditView = true;
            action.icon = 264;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otPrezzo;
            action.title = "Elenco prezzi";
            action.bDataEditView = true;
            action.icon = 264;
            action.bRO = true;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otCriterioComputo;
            action.title = "Criteri computo";
            action.bDataEditView = true;
            action.icon = 390;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = map.Count + 1;
            action.title = "Genera voci";
            action.bDataEditView = true;
            action.icon = 1055;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otComputoVoci;
            action.title = "Voci computo";
            action.bDataEditView = true;
            action.icon = 264;
            action.bRO = true;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otComputoSommario;
            action.title = "Sommario";
            action.bDataEditView = true;
            action.icon = 264;
            map.Add(action.title, action);
            action = new csiActionCommand(component, this);
            action.cmd = 1;
            action.ot_type = (int)objectTypes.otContoMaster;
            action.title = "Capitoli";
            action.bDataEditView = true;
            action.icon = 264;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = map.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Esporta in EXCEL";
            action.icon = 345;
            action.bDataEditView = true;
            action.bDataTreeView = false;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.cmd = map.Count + 1;
            action.bSend2obj = true;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Azzera voci";
            action.bDataTreeView = false;
            map.Add(action.title, action);

            if (csiActionCommand.CheckFlag(component, this, "Computo avanzato", false))
            {
                action = new csiActionCommand(component, this);
                action.cmd = map.Count + 1;
                action.bSend2obj = true;
                action.ot_type = csiType();
                action.objID = ID;
                action.title = "Esporta in Xpwe";
                action.icon = 1256;
                action.bDataEditView = true;
                action.bDataTreeView = false;
                map.Add(action.title, action);
            }

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = map.Count + 1;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Esporta struttura computo";
            action.icon = 2;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = map.Count + 1;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Importa struttura computo";
            action.icon = 2;
            map.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = map.Count + 1;
            action.ot_type = csiType();
            action.objID = ID;
            action.title = "Crea computo standard";
            map.Add(action.title, action);

            return map;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The map is rebuilt on every call and the action number is turned back into a title,
            // so the dispatch below relies on getCommands producing the same order each time.
            string command = component.getCommandKey(getCommands(), action);
            if (command.Equals("Aggiorna"))
            {
                // This branch and "Genera voci" do not return early, so base.ExecuteAction still
                // runs after them.
                update();
            }
            else if (command.Equals("Genera voci"))
            {
                makeVoci();
            }
            else if (command.Contains("EXCEL"))
            {
                // The current file is saved before the export.
                component.Save(); //salva il file corrente
                string filename = csiActionCommand.SaveFileDialog(component, sender, "Salva file", "File Excel|*.xls");
                // A cancelled dialog gives null or an empty string, and then nothing is exported.
                // The result can be opened only when exportComputo2Excel returns 0 and the file
                // exists.
                if (!object.Equals(filename, null) && !filename.Equals(""))
                {
                    int rc = component.exportComputo2Excel(filename, 1);
                    if (rc == 0)
                    {
                        if (File.Exists(filename) && csiActionCommand.ShowQueryYesNo(component, this, "Apro il computo?"))
                            csiActionCommand.ShowDocumentEditor(component, this, filename);
                    }
                }
                return true;
            }
            else if (command.Contains("Azzera voci"))
            {
                // Resetting happens only after the user confirms.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Sei sicuro di voler azzerare le voci?")) azzeraVoci();
                return true;
            }
            else if (command.Equals("Crea computo standard"))
            {
                // makeStandard runs only after the user confirms. It is virtual and has an empty
                // body in this class.
                if (csiActionCommand.ShowQueryYesNo(component, this, "Creo un computo standard?")) makeStandard();
                return true;
            }
            else if (command.Equals("Importa da Xpwe"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona file", "xpwe|*.xpwe", "");
                // The import runs only when the chosen file exists and the user confirms.
                if (File.Exists(filename) && csiActionCommand.ShowQueryYesNo(component, this, "Importo il file?"))
                {
                    int rc = component.importComputoFromXpwe(filename, 1);
                    if (rc != 0) { }
                }
                return true;
            }
            else if (command.Equals("Esporta in Xpwe"))
            {
                component.Save(); //salva il file corrente
                // No dialog is shown. The output takes the active file's name with the extension
                // changed, so "lavoro.dat" becomes "lavoro.xpwe".
                string filename = Path.ChangeExtension(component.getActiveFileName(0), "xpwe");
                int rc = component.exportComputo2Xpwe(filename, 1);
                if (rc == 0)
                {
                    if (File.Exists(filename) && csiActionCommand.ShowQueryYesNo(component, this, "Apro il computo?"))
                        csiActionCommand.ShowDocumentEditor(component, this, filename);
                }
                return true;
            }
            else if (command.Equals("Esporta struttura computo"))
            {
                string filename = csiActionCommand.SaveFileDialog(component, this, "Nome del file da salvare", "File computo|*.cmp");
                // An empty filter string is passed through to exportComputo.
                if (!string.IsNullOrEmpty(filename)) exportComputo(filename, "");
                return true;
            }
            else if (command.Equals("Importa struttura computo"))
            {
                string filename = csiActionCommand.OpenFileDialog(component, this, "Nome del file da importare", "File computo|*.cmp", "");
                if (!string.IsNullOrEmpty(filename)) importComputo(filename);
                return true;
            }
            // Titles not handled above, and the two branches that do not return, go on to the base
            // class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Sets NPS, Lung, Larg and Alt of every computo row to zero and stores the resulting Qta.
        /// getQta gives 0 when all four are zero. Every estimate line's Quantita is then set to 0,
        /// and update recomputes the totals.
        /// </summary>
        public void azzeraVoci()
        {
            csiObject[] obs = component.getObjects((int)objectTypes.otComputoVoci);
            if (!Equals(obs, null))
            {
                foreach (csiObject ob in obs)
                {
                    csiVoceComputo ob2 = ob as csiVoceComputo;
                    // The inner loop fetches every row of type otComputoRigo, not only the rows of
                    // ob2, so each row is reset once for every estimate line.
                    csiObject[] obs2 = component.getObjects((int)objectTypes.otComputoRigo);
                    if (!Equals(obs2, null))
                    {
                        foreach (csiObject ob3 in obs2)
                        {
                            csiRigoComputo ob4 = ob3 as csiRigoComputo;
                            ob4.NPS = 0;
                            ob4.Lung = 0;
                            ob4.Larg = 0;
                            ob4.Alt = 0;
                            ob4.setVar("Qta", ob4.getQta());
                        }
                    }
                    ob2.Quantita = 0;
                }
            }
            update();
        }
        public virtual void makeStandard()
        {

        }

        /// <summary>
        /// bSel is true only when Selezione equals entry 1 of the list exactly. Any other value,
        /// including one that is not in the list, generates from the whole model. The total is then
        /// read from the type 122 statistic.
        /// </summary>
        public void makeVoci()
        {
            bool bSel = false;
            bSel = (Selezione.Equals(_ListofSelezione[1]));
            component.generateComputo(bSel);
            double[] resp = component.getStatisticData(122, "Importo");
            if (!object.Equals(resp, null)) setVar("Importo", resp[1]);
        }

        /// <summary>
        /// Each of the six tables is written in turn with DataTable.WriteXml into the same file,
        /// which leaves a separate wrapper element for each one. The file is then read back and
        /// every wrapper tag named after this panel's dataset is removed, including empty
        /// self-closing ones. Finally it gets an XML declaration and one EdiModDataSet root around
        /// all the rows, and is rewritten. The first writer must be closed before the file is
        /// reopened for reading and writing.
        /// </summary>
        public bool exportComputo(string filename, string filter)
        {
            System.Data.DataSet dst = component.getDataSet(csiType());
            System.Data.DataTable dt_prezzi = component.getDataTable((int)selneNor.objectTypes.otCategoriaPrezzo);
            System.Data.DataTable dt_pc = component.getDataTable((int)selneNor.objectTypes.otCategoriaComputo);
            System.Data.DataTable dt_elenco = component.getDataTable((int)selneNor.objectTypes.otPrezzo);
            System.Data.DataTable dt_criteri = component.getDataTable((int)selneNor.objectTypes.otCriterioComputo);
            System.Data.DataTable dt_voci = component.getDataTable((int)selneNor.objectTypes.otComputoVoci);
            System.Data.DataTable dt_sommario = component.getDataTable((int)selneNor.objectTypes.otComputoSommario);

            System.IO.StreamWriter wr = new System.IO.StreamWriter(filename);
            dt_prezzi.WriteXml(wr);
            dt_pc.WriteXml(wr);
            dt_elenco.WriteXml(wr);
            dt_criteri.WriteXml(wr);
            dt_voci.WriteXml(wr);
            dt_sommario.WriteXml(wr);
            wr.Close();
            System.IO.StreamReader sr = new System.IO.StreamReader(filename);
            string content = sr.ReadToEnd();
            sr.Close();
            content = content.Replace("<" + dst.DataSetName + ">", "");
            content = content.Replace("</" + dst.DataSetName + ">", "");
            content = content.Replace("<" + dst.DataSetName + " />", "");
            content = content.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
            content += "</EdiModDataSet>";

            wr = new StreamWriter(filename);
            wr.Write(content);
            wr.Close();
            return true;
        }
        public bool importComputo(string filename)
        {
            return true;
        }
    }
}
