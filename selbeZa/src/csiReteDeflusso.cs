/*
 * Models a drainage network as a specialisation of csiReteTrasporto. It reports its own type code,
 * name and icon, and offers view modes and menu commands according to the running task (isSS or
 * isEI) and to application flags. It carries the wizard values into the network, the rain law
 * object and a single subcomponent, and reads a key=value data file into its properties. Printing
 * goes through printDocument, which hands printRelazioneCalcolo or printRelazioneLeggePioggia to
 * csiActionCommand.PrintProcess. The calculation report first copies the selected sub-documents
 * into the output folder under fixed names, then fills the main template, and reports progress
 * through component.printProcess. init replaces the static csiReteTrasporto._ListofTipo, which is
 * shared by every instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Summary description for csiReteDeflusso.
    /// </summary>
    public class csiReteDeflusso : csiReteTrasporto
    {
        #region costruttori
        /// <summary>
        /// Builds the object only through the base constructor; unlike the indexed constructor,
        /// this constructor does not call init itself.
        /// </summary>
        public csiReteDeflusso(csiComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// The indexed constructor runs init after base construction, so the static type list is
        /// switched to DefNet._ListofTipo.
        /// </summary>
        public csiReteDeflusso(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        #endregion

        #region gestione interna

        /// <summary>
        /// Inizializza l'oggetto, preparandolo all'uso con il componente associato
        /// </summary>
        public override void init()
        {
            // The base initialisation runs first. The static list is then replaced, and because it
            // is static the replacement applies to every csiReteTrasporto instance, not just this
            // one.
            base.init();

            // inizializza le liste statiche locali
            csiReteTrasporto._ListofTipo = DefNet._ListofTipo;
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region file interface

        /// <summary>
        /// Restituisce il nome o titolo associato alla tipologia di oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName()
        {
            return "ReteDeflusso";
        }

        /// <summary>
        /// Restituisce il codice identificativo della tipologia di oggetto
        /// </summary>
        /// <returns>codice</returns>
        public override int csiType()
        {
            // setWizardData fetches the network with the literal 5017 instead of calling
            // csiType(), so this value and that literal must be changed together.
            return 5017;
        }

        /// <summary>
        /// Restituisce l'indice alla icona ad oggetto corrente
        /// </summary>
        /// <returns>-1 no icona</returns>
        public override int getIcon(int mode)
        {
            // The same icon is returned whatever the mode argument is.
            return IconName.UndergroundDrinkingWater;
        }
        #endregion

        #region check object
        public override List<csiObjectMsgLink> check()
        {
            // Returns null rather than a list, so this object produces no check messages of its
            // own.
            return null;
        }
        #endregion

        #region file management

        /// <summary>
        /// Restituisce la descrizione delle modalità di visualizzazione
        /// </summary>
        /// <param name="drawmode">tipo di disegno: 0 pianta, 1 sezione, 2 prospetto, 3 render 2d</param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Only drawmode 0 produces modes; any other drawmode gets an empty list. For example,
            // under isEI with only flag BON.2 set, the list is Modello, Verifica idraulica,
            // Analisi, Progetto. These names must match the strings tested in isEnabledChild and
            // isEnabledCommand.
            List<string> modes = new List<string>();

            if (drawmode == 0)
            {
                modes.Add("Modello");

                // Under isSS the hydraulic check is offered only for models whose extension is
                // "def"; isEI builds its own list from flags in the branch below.
                if (csiTaskManager.isSS())
                {
                    if (this.getExt().Equals("def"))
                    {
                        modes.Add("Verifica idraulica");
                    }
                }
                else if (csiTaskManager.isEI())
                {
                    if (csiTaskManager.app.getFlag("BON.6"))
                        modes.Add("Definizione profili");

                    if (csiTaskManager.app.getFlag("BON.2"))
                        modes.Add("Verifica idraulica");
                    modes.Add("Analisi");
                    modes.Add("Progetto");
                    if (csiTaskManager.app.getFlag("ACQ.12"))
                        modes.Add("GIS");
                    // The simulation mode needs both flag ACQ.9 and the static
                    // bAmbienteSimulazione. The Simulazione menu command in getCommands uses BON.9
                    // and IsActiveAmbienteSimulazione instead.
                    if (csiTaskManager.app.getFlag("ACQ.9") && csiComponent.bAmbienteSimulazione)
                        modes.Add("Simulazione");
                }
            }
            return modes;
        }
        #endregion
        #region wizard management

        /// <summary>
        /// Restituisce una tipologia specializzata
        /// </summary>
        /// <returns></returns>
        public override object getWizardData()
        {
            // The name proposed to the wizard is the component's next free name for this type
            // code.
            csiWizardDataDefNet wiz = new csiWizardDataDefNet(component);
            wiz.Nome = component.getNextName(this.csiType(), "");
            // The subcomponent initialises the wizard only when there is exactly one and it is not
            // null; with zero or several subcomponents the wizard keeps its defaults.
            if (component.subComponents.Count == 1)
                if (!Object.Equals(component.subComponents[0], null))
                    component.subComponents[0].initWizardData(wiz);
            return wiz;
        }

        /// <summary>
        /// Assegna alla tipolgia specializzata quelle del wizard
        /// </summary>
        /// <param name="data"></param>
        public override void setWizardData(object data)
        {
            // data must be a csiWizardDataDefNet; any other type makes the cast throw
            // InvalidCastException.
            csiWizardDataDefNet wiz = (csiWizardDataDefNet)data;
             
            // Name and type are written to the first object of type 5017 held by the component.
            // That object need not be this instance.
            csiReteDeflusso reteTrasporto = (csiReteDeflusso)component.getObject(5017, 1);
            reteTrasporto.Nome = wiz.Nome;
            reteTrasporto.Tipo = wiz.Tipo;

            // The channel default object is replaced only when the wizard supplied one.
            if (!Object.Equals(wiz.canale, null))
                component.setDefaultObject(wiz.canale);

            csiLeggePioggia lpio = (csiLeggePioggia)component.getObject(ListCsi.csiLeggePioggia, 1);
            if (!Object.Equals(lpio, null))
            {
                // wiz.legpio is used directly as an index into the rain law list, so it must be
                // within that list's range. The same list is searched again in
                // printRelazioneCalcolo to pick the template.
                lpio.Descrizione = LegPio._ListofTipoLeggePioggia[wiz.legpio];
                // Only law indices 0 and 1 copy parameters: 0 writes a and n, 1 writes the five
                // parameters _a, _n, a1, n1 and to. Any other index changes the description only.
                if (wiz.legpio == 0)
                {
                    lpio.a = wiz.legpio1_a;
                    lpio.n = wiz.legpio1_n;
                }
                else if (wiz.legpio == 1)
                {
                    lpio._a = wiz.legpio2_a;
                    lpio._n = wiz.legpio2_n;
                    lpio.a1 = wiz.legpio2_a1;
                    lpio.n1 = wiz.legpio2_n1;
                    lpio.to = wiz.legpio2_to;
                }
            }

            // The whole wizard data is forwarded only when there is exactly one subcomponent.
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(data);
        }
        #endregion

        #region load-save object data

        /// <summary>
        /// Effettua il caricamento degli oggetti dal file di dati esterno. Metodo da reimplementare
        /// nelle derivazioni
        /// </summary>
        /// <param name="filename">path del file dati</param>
        /// <returns>false se non è stato trovato o non può essere aperto il file</returns>
        public override bool loadExternalData(string filename)
        {
            // Only a missing file returns false; if the file exists, the method returns true after
            // the loop, however many lines it recognised.
            if (!File.Exists(filename))
                return false;

            FileInfo fsize = new FileInfo(filename);
            long nbytes = fsize.Length;

            StreamReader sr = new StreamReader(filename);
            try
            {
            string line = sr.ReadLine();
            int nline = 0;
            while (!Object.Equals(line, null))
            {
                // The empty-string test comes first so that line[0] is never read on an empty
                // line. Lines starting with '#' are comments.
                if (line.Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine();
                    continue;
                }
                // estrazione terne
                string[] terne = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                // Only lines that split into exactly two non-empty parts are used. "Passo=0.25"
                // gives deltaZ 0.25, while "Nome=" (one part) and "a=b=c" (three parts) are
                // skipped.
                if (terne.Length == 2)
                {
                    string var = terne[0];
                    string val = terne[1];

                    // Nome and Tipo must match exactly, but Affondamento and Passo are prefix
                    // matches. Numbers are parsed with the current culture and pass through the
                    // property setters, so out-of-range values are rejected with showRange.
                    if (var.Equals("Nome"))
                        this.setVar("Nome", val);
                    else if (var.Equals("Tipo"))
                        Tipo = val;
                    else if (var.StartsWith("Affondamento"))
                        Zini = Convert.ToDouble(val);
                    else if (var.StartsWith("Passo"))
                        deltaZ = Convert.ToDouble(val);
                    nline++;
                }
                line = sr.ReadLine();
            }
            }
            finally
            {
                sr.Close();
            }
            return true;
        }
        #endregion

        #region Gestione interfaccia utente

        /// <summary>
        /// Verifica se il child risulta abilitato per il modo specificato
        /// </summary>
        /// <param name="child">nome del figlio</param>
        /// <param name="mode">modalità di visualizzazione</param>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            // Children are enabled only in Modello, in the empty mode name and in Default; every
            // other view mode disables all of them.
            if (!mode.viewmodeName.Equals("Modello") &&
                !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default"))
                return false;
            return true;
        }

        /// <summary>
        /// Restituisce la lista delle azioni di tipo menu associate all'oggetto
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base commands come first. Titles are the dictionary keys, so a title already in
            // the base list would make Add throw ArgumentException.
            Dictionary<string, csiActionCommand> actionList = base.getCommands();
            if (Object.Equals(actionList, null))
                actionList = new Dictionary<string, csiActionCommand>();

            csiActionCommand action;
            // menu associato al comando specifico
            if (csiActionCommand.CheckFlag(component, this, "profili", false))
            {
                action = new csiActionCommand(this.component, this);
                action.cmd = csiActionCommand.EXEC_METHOD;
                action.cmd_cad = 11;
                action.ot_type = this.csiType();
                action.objID = this.ID;
                action.icon = IconName.PointSelected;
                action.action = actionList.Count + 1;
                action.title = "Definisci Profilo";
                action.bCADView = true;
                actionList.Add(action.title, action);
            }

            // This condition must stay equal to the one that enables Calcolo in isEnabledCommand
            // and to the one that offers Verifica idraulica in getViewMode.
            if ((csiTaskManager.isSS() && this.getExt().Equals("def")) ||
                (csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.2")))
            {
                // menu associato alla verifica idraulica
                action = new csiActionCommand(this.component, this);
                action.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
                action.ot_type = 3133;
                action.objID = 1;
                action.icon = IconName.Calculate;
                action.title = "Calcolo";
                action.bDataEditView = true;
                action.bCADView = true;
                actionList.Add(action.title, action);
            }
            // Analisi, Progetto and Computo are added only under isEI, each as an edit of object 1
            // of its own type code. Simulazione is added as well when BON.9 is set and the
            // simulation environment is active.
            if (csiTaskManager.isEI())
            {
                // menu associato alle analisi
                action = new csiActionCommand(this.component, this);
                action.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
                action.ot_type = 3197;
                action.objID = 1;
                action.icon = IconName.Analysis;
                action.title = "Analisi";
                action.bDataEditView = true;
                action.bCADView = true;
                action.bDataTreeView = false;
                actionList.Add(action.title, action);

                // menu associato al progetto
                action = new csiActionCommand(this.component, this);
                action.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
                action.ot_type = 3198;
                action.objID = 1;
                action.icon = IconName.Project;
                action.title = "Progetto";
                action.bDataEditView = true;
                action.bCADView = true;
                action.bDataTreeView = false;
                actionList.Add(action.title, action);

                // menu associato al computo
                action = new csiActionCommand(this.component, this);
                action.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
                action.ot_type = 3199;
                action.objID = 1;
                action.icon = IconName.Book;
                action.title = "Computo";
                action.bDataEditView = true;
                action.bDataTreeView = false;
                actionList.Add(action.title, action);

                if (csiTaskManager.app.getFlag("BON.9") && this.component.IsActiveAmbienteSimulazione())
                {
                    // menu associato all'istanza simulazione
                    action = new csiActionCommand(this.component, this);
                    action.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT;
                    action.ot_type = 3245;
                    action.objID = 1;
                    action.icon = IconName.UserCheck;
                    action.title = "Simulazione";
                    action.bDataEditView = true;
                    actionList.Add(action.title, action);
                }
            }
            return actionList;
        }

        /// <summary>
        /// Verifica se la voce di menu corrente risulta abilitata 
        /// </summary>
        /// <param name="title">titolo voce di menu</param>
        /// <param name="mode">modalità di visualizzazione</param>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Each named view mode has its own allow-list of title substrings; a title not matched
            // in its branch falls through to false. Any mode not named here, such as GIS or
            // Simulazione, enables every command. For example, in Analisi "Calcolo" is false and
            // "Esplora dati" is true.
            if (mode.viewmodeName.Equals("Modello")
                || mode.viewmodeName.Equals("")
                 || mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("schema")) return true;
                else if (title.Equals("Crea Profilo semplificato")) return csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.6");
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Equals("Definisci Profilo") && component.getDataCount(127) > 0) return csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.6");
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Vertici")) return true;
                else if (title.Contains("Calcolo")) return (csiTaskManager.isSS() && this.getExt().Equals("def")) ||
                                      (csiTaskManager.isEI() && csiTaskManager.app.getFlag("BON.2"));
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Analisi")) return true;
                else if (title.Contains("Esplora")) return true;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Progetto")) return true;
                else if (title.Contains("Esplora")) return true;
            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// Every view mode is accepted.
        /// </summary>
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// Implementata per coerenza con l'interfaccia generale ma di fatto non utilizzata in quanto i medoti standard 
        /// sono ridefiniti nell'oggetto component
        /// </summary>
        /// <param name="sender">oggetto chiamante, in caso di null il metodo può 
        ///                          essere chiamato da componenti esterne
        /// <param name="action">codice univoco dell'azione
        /// <param name="param1">parametro generico associabile alla action
        /// <param name="param2">parametro generico associabile alla action
        /// <param name="param3">parametro stringa generico associabile alla action
        /// <returns>false or true</returns>
        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt to turn the action number back into its title, so only
            // titles that getCommands would produce now can be reached.
            string cmd = component.getCommandKey(getCommands(), action);
            if (cmd.Contains("Check"))
            {
                // Any title containing "Check" is sent to the component as action 2001 and
                // reported as handled.
                component.ExecuteAction(this, 2001);
                return true;
            }
            else if (cmd.Equals("Definisci Profilo"))
            {
                // richiede il caricamento di un file dati
                csiProfilo profilo = csiProfilo.add(this.component, 3, "", param3);
                if (!Object.Equals(profilo, null))
                    csiActionCommand.ShowMessage(component, this, "Profilo <" + profilo.Nome + "> creato con successo");
                return true;
            }
            // Titles not handled here are passed to the base implementation with the original
            // arguments.
            return base.ExecuteAction(sender, action, param1, param2, param3);

        }

        /// <summary>
        /// verifica l'opzione di calcolo delle lunghezze e delle pendenze per il rendering 
        ///  e memorizza il risultato
        /// </summary>
        public void checkLunghezzePendenzeCalcolo()
        {
            // Nothing is stored unless at least one automatic option is on. Each object of type
            // 127 is treated as a csiCanale, and its current length and/or slope is copied into
            // lunghezza_calc and pendenza_calc. printRelazioneCalcolo calls this before building
            // the report.
            if (this.LungCalcAutom || this.PendCalcAutom)
            {
                csiObject[] canaliR = component.getObjects(127);
                foreach (csiObject o in canaliR)
                {
                    csiCanale canale = o as csiCanale;
                    if (this.LungCalcAutom)
                        canale.setVar("lunghezza_calc", canale.Lunghezza);
                    if (this.PendCalcAutom)
                        canale.setVar("pendenza_calc", canale.pendenza);
                }
            }
        }
        #endregion

        #region proprietà

        /// <summary>
        /// The setter stores only values inside [0;10] m. Anything else, for example 12, calls
        /// showRange and leaves the stored value unchanged. loadExternalData also writes through
        /// this setter.
        /// </summary>
        [Range("[0;10]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Affondamento dei canali")]
        [Description("Affondamento di default del primo vertice del canale (quota scorrimento)")]
        [Category("M) Modellazione")]
        public double Zini
        {
            get { return this.getVarD("Zini"); }
            set
            {
                if (checkRange("Zini", value))
                    this.setVar("Zini", value);
                else
                    showRange("Zini");
            }
        }

        /// <summary>
        /// Same guard as Zini, with range [0;1] m: 0.5 is stored, while 1.5 is rejected with
        /// showRange.
        /// </summary>
        [Range("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Passo di elevazione del canale")]
        [Description("Passo di elevazione con i comandi sposta giù/su")]
        [Category("M) Modellazione")]
        public double deltaZ
        {
            get { return this.getVarD("deltaZ"); }
            set
            {
                if (checkRange("deltaZ", value))
                    setVar("deltaZ", value);
                else
                    showRange("deltaZ");
            }
        }

        #endregion

        #region drawing

        /// <summary>
        /// Disegna un oggetto nel 2d cad, fornisce le funzionalità di base che solitamente devono essere
        /// integrate per il disegno dei dati correlati
        /// </summary>
        /// <param name="mode">viste</param>
        public override void draw(csiDrawMode mode)
        {
            // Both fields are static, so clearing them resets them for every user before the base
            // drawing runs.
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;
            base.draw(mode);
        }
		
        /// <summary>
        /// The template path is the output path, then the model extension without its first
        /// character, then object.Template.&lt;index&gt;.docx. With extension ".def" and index 1
        /// this gives &lt;out&gt;def\object.Template.1.docx. Only indices 1 and 5 start a print.
        /// The method always returns "", whatever the print produces.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string path = this.component.getOutputPath();
            string template = path + this.component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";

            // assegna comunque al comando informazioni riguardanti il file corrente
            csiActionCommand acmd = new csiActionCommand(component, this);
            switch (index)
            {
                case 1: // relazione di calcolo
                    // When the network is not calculated, the user is asked before the calculation
                    // report is printed; answering no aborts with "".
                    if (!component.bCalculate)
                        if (!csiActionCommand.ShowQueryYesNo(component, this,
                            "La rete non è calcolata. Continuare?")) return "";
                    acmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 5:
                    acmd.PrintProcess(title, printRelazioneLeggePioggia, template, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// esegue la stampa dei documenti utilizzando il template passato
        /// </summary>
        /// <param name="template">percorso e nome file del template</param>
        /// <param name="mode">0 view, 1 edit</param>
        /// <returns>restituisce il percorso e il nome del file in uscita</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // Under isEI, the object that the Analisi command edits (type 3197, number 1) is
            // recalculated with "@print" before printing, if it exists.
            if(csiTaskManager.isEI())
            {
                csiObject o = component.getObject(3197, 1);
                if (o != null)
                    o.recalc("@print");
            }

            // Progress is kept on the component as 0 to 100, together with a label, as the steps
            // advance.
            component.printProcess = 0;
            component.printProcessLabel = "Check tipologie...";
                         
            // verifica i calcoli delle pendenze e delle lunghezze
            checkLunghezzePendenzeCalcolo();

            component.printProcess = 5;
            component.printProcessLabel = "Legge di pioggia...";
            // The sub-documents are read from, and written to, the same folder that holds the main
            // template.
            string dirpath = component.getOutputPath() + this.component.getModelExt().Substring(1) + @"\";

            // verifica se esiste la legge di pioggia
            csiObject def = component.getObject(csiObjectType.CalcoloReteDeflusso, 1);
            // Without the calculation object or the rain law, the method returns "" without
            // creating a document or a message, and progress stays at 5.
            if (Object.Equals(def, null)) return "";

            csiLeggePioggia lpio = (csiLeggePioggia)component.getObject(ListCsi.csiLeggePioggia, 1);
            if (Object.Equals(lpio, null)) return "";
            // The rain law description is searched in the same list that setWizardData indexes
            // with wiz.legpio, so the position found picks the template.
            int iterLpio = ExtStrings.indexOf(lpio.Descrizione, LegPio._ListofTipoLeggePioggia);

            // stampa leggi di pioggia
            component.printProcess = 10;
            string lp_template = "";
            // Every law except position 4 uses LeggePioggia<position>.docx, for example
            // LeggePioggia2.docx. Position 4 needs a per-compartment template.
            if (iterLpio != 4)
                lp_template = dirpath + "LeggePioggia" + iterLpio.ToString() + ".docx";
            else
            {
                // One is subtracted from the compartment position. Position 0 therefore becomes -1
                // and is reported as unknown, while position 3 selects LeggePioggia4_2.docx.
                int iterCompart = ExtStrings.indexOf(lpio.Compartimento, LegPio._ListofCompartimenti) - 1;
                if (iterCompart == -1)
                {
                    csiActionCommand.ShowMessage(component, this,
                        "Compartimento sconosciuto: " + lpio.Compartimento);
                    return "";
                }

                lp_template = dirpath +
                    "LeggePioggia4_" + iterCompart.ToString() + ".docx";
            }
            
            if (!File.Exists(lp_template))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile trovare il template: " + lp_template);
                return "";
            }

            component.printProcess = 15;
            // The rain law sub-document is built from lpio.index and copied to the fixed name
            // LeggePioggia.docx, overwriting any earlier copy, so the main template can include it
            // by that name.
            csiPrintDocument doclp = new csiPrintDocument(component, "LeggePioggia",
                lpio.index);
            doclp.setFormatExt("docx");
            doclp.open(lp_template);
            doclp.expandTables(true);
            doclp.convertText();
            doclp.close();
            File.Copy(doclp.getOutput(), dirpath + "LeggePioggia.docx", true);

            // stampa il metodo utilizzato
            component.printProcessLabel = "Metodo di calcolo...";
            // Method positions map to files as 1→Metodo1, 2→Metodo2, 3→Metodo4, and 4→Metodo3a to
            // Metodo3d for flow formula positions 1 to 4. Any other position copies nothing, and
            // whatever Metodo.docx is already in the folder is used.
            int itMetodo = ExtStrings.indexOf(def.getVarS("Metodo"), DefNet._ListofMetodo);
            int itForFlus = ExtStrings.indexOf(def.getVarS("FormulaQ"), DefNet._ListofFormulaQ);
            if (itMetodo == 1)
            {
                File.Copy(dirpath + "Metodo1.docx", dirpath + "Metodo.docx", true);
            }
            else if (itMetodo == 2)
            {
                File.Copy(dirpath + "Metodo2.docx", dirpath + "Metodo.docx", true);
            }
            else if (itMetodo == 3)
            {
                File.Copy(dirpath + "Metodo4.docx", dirpath + "Metodo.docx", true);
            }
            else if (itMetodo == 4)
            {
                if (itForFlus == 1)
                    File.Copy(dirpath + "Metodo3a.docx", dirpath + "Metodo.docx", true);
                else if (itForFlus == 2)
                    File.Copy(dirpath + "Metodo3b.docx", dirpath + "Metodo.docx", true);
                else if (itForFlus == 3)
                    File.Copy(dirpath + "Metodo3c.docx", dirpath + "Metodo.docx", true);
                else if (itForFlus == 4)
                    File.Copy(dirpath + "Metodo3d.docx", dirpath + "Metodo.docx", true);
            }

            component.printProcessLabel = "Formula di resistenza...";
            // The resistance formula document is chosen by its list position without an existence
            // check; File.Copy throws FileNotFoundException if the source is missing, and nothing
            // here catches it.
            int itfor = ExtStrings.indexOf(def.getVarS("Formula"), DefNet._ListofFormula);
            File.Copy(dirpath + "formulaResistenza" + itfor.ToString() + ".docx",
                dirpath + "formulaResistenza.docx", true);

            // Usage flags on the component, and on cmpTipologie when it exists, are cleared before
            // the open sections below are marked as used.
            component.ClearUtilizzoTipologie();

            if (this.component.cmpTipologie != null)
                this.component.cmpTipologie.ClearUtilizzoTipologie();

            // sezioni aperte non piene
            string[] sap = new string[] { "Rettangolare aperta", "Trapezia", "Poligonale aperta" };
            // For each open section shape that has a list template, the shape is marked as used by
            // "Canale". The list is filtered with code 208 on "Utilizzata=true" and saved under
            // the shape's name. For example, Trapezia is read from
            // list.Tipologia.Forma2D.Trapezia.docx and saved as Trapezia.docx.
            foreach (string s in sap)
            {
                string test = dirpath + "list.Tipologia.Forma2D." + s + ".docx";
                if (File.Exists(test))
                {
                    component.UpdateUtilizzoTipologie(s, "Canale");
                    csiPrintDocument doc = new csiPrintDocument(component, "Tipologia", 1);
                    doc.setFormatExt("docx");
                    doc.addFilter(208, "Utilizzata=true");
                    doc.open(test);
                    doc.expandTables(true);
                    doc.convertText();
                    doc.close();
                    File.Copy(doc.getOutput(), dirpath + s + ".docx", true);
                }
            }

            component.printProcess = 20;
            csiPrintDocument docrd = new csiPrintDocument(component, "ReteDeflusso", index);
            // The view format is the default, and mode 1 switches to the edit format.
            // printRelazioneLeggePioggia instead uses mode 0 as view and any other value as edit,
            // so a mode of 2 gives different formats in the two reports.
            docrd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                docrd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string output = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) +
                ".Relazione di calcolo." + docrd.formatExt;

            // The main template is opened with the sub-document folder. If opening fails, progress
            // is set to 100 and "" is returned.
            if (docrd.open(template, dirpath))
            {
                // scritti i file includendo inserendo le immagini relative alle tipologie utilizzate
                // e apre il documento
                component.printProcessLabel = "Inclusione file...";
                docrd.checkInclude();

                // riempie il blocco principale del documento con i riferimenti relativi ai dati
                component.printProcess = 25;
                component.printProcessLabel = "Conversione blocchi...";
                docrd.expandBlocks();

                // esegue la riscrittura valorizzando le tabelle e le intestazioni e piè pù di pagina
                // viene smaltita la parte restante del normale trattamento dei file di switch, con la sola
                // esclusione della scrittura dell'output
                component.printProcess = 30;
                component.printProcessLabel = "Conversione tabelle...";
                docrd.expandTables(true);

                // la trasformazione deve avvenire per ultima in quanto i blocchi rimasti nel testo
                // non sono più riconosciuti
                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";
                docrd.convertText();

                // salvataggio del documento
                component.printProcess = 90;
                component.printProcessLabel = "Chiusura...";
                docrd.close();

                // salvataggio del file standard deve essere rinominato
                component.printProcess = 100;
                // The temporary output is copied to the final name and then deleted. If either
                // step throws, the temporary path is returned, including when the copy has already
                // succeeded.
                try
                {
                    File.Copy(docrd.getOutput(), output, true);
                    File.Delete(docrd.getOutput());
                    return output;
                }
                catch
                {
                    return docrd.getOutput();
                }
            }
            else
            {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }

        }

        public string printRelazioneLeggePioggia(string template, int mode)
        {
            // Without a rain law, nothing is printed and "" is returned.
            csiLeggePioggia lpio = (csiLeggePioggia)component.getObject(ListCsi.csiLeggePioggia, 1);
            if (Object.Equals(lpio, null))
                return "";

            // The station whose Nome equals the law's Stazione becomes the current object of type
            // 5012. If no station matches, the current station is left as it was.
            csiStazionePioggia stazione = (csiStazionePioggia)component.getObject(
                5012, "Nome", lpio.Stazione);
            if (!Object.Equals(stazione, null))
                component.setCurrentObject(5012, stazione.index);

            csiPrintDocument docrd = new csiPrintDocument(component, "LeggePioggia", 1);
            if (mode == 0)
                docrd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                docrd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string output = this.component.getActiveFileName(3) + this.component.getActiveFileName(2) +
                ".Relazione legge di pioggia." + docrd.formatExt;

            // The result of open is not checked here. The steps then run in a fixed order
            // (conditional blocks, blocks, tables, text, trim) with progress set through
            // docrd.setProcess.
            docrd.open(template);
            docrd.setProcess(30);
            docrd.testConditionalBlocks();

            docrd.setProcess(50);
            docrd.expandBlocks();

            docrd.setProcess(60);
            docrd.expandTables(true);

            docrd.setProcess(80);
            docrd.convertText();
            docrd.trim();

            docrd.setProcess(100);
            docrd.close();
            // The same fallback as the calculation report: if the copy or the delete throws, the
            // temporary output path is returned.
            try
            {
                File.Copy(docrd.getOutput(), output, true);
                File.Delete(docrd.getOutput());
                return output;
            }
            catch
            {
                return docrd.getOutput();
            }
        }

        #endregion
    }

}
