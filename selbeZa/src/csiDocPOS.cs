/*
 * Holds the revision data and print switches of one document object of type 5044, and turns them
 * into a composite Word-based printout. printObject opens the master template, makes object 1 of
 * types 390, 382 and 3108 current, and appends one section per enabled switch, in a fixed order.
 * generaSezionePOS builds each section from a template variant suffixed ".1" to ".9".
 * insertSchedeRischio appends per-item risk sheets found as .docx files. getCommands lists the
 * navigation commands. ExecuteAction treats only "Modifica template" itself, letting the user pick
 * a section name whose template is opened by modificaTemplate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiDocPOS : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catStampa = "S) Opzioni di Stampa";


        #region Property

        [Category(catGenerale), Description("Numero di revisione")]
        public string Rev
        {
            get { return getVarS("Rev"); }
            set { setVar("Rev", value); }
        }

        [Category(catGenerale), Description("Data")]
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Category(catGenerale), Description("Descrizione revisione")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Category(catGenerale), Description("Redattore del documento")]
        public string Redazione
        {
            get { return getVarS("Redazione"); }
            set { setVar("Redazione", value); }
        }

        /// <summary>
        /// Each bool from here to Firme is tested by printObject to decide whether its section is
        /// added; the converter only changes how the grid shows and parses the value.
        /// </summary>
        [Category(catStampa), Description("Stampa la copertina")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Copertina
        {
            get { return getVarB("Copertina"); }
            set { setVar("Copertina", value); }
        }

        [Category(catStampa), Description("Stampa le informazioni sull'opera")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Opera
        {
            get { return getVarB("Opera"); }
            set { setVar("Opera", value); }
        }

        [Category(catStampa), Description("Stampa le informazioni sull'impresa")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Impresa
        {
            get { return getVarB("Impresa"); }
            set { setVar("Impresa", value); }
        }

        [DisplayName("Elenco lavorazioni"), Category(catStampa), Description("Stampa l'elenco delle lavorazioni")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoLavorazioni
        {
            get { return getVarB("ElencoLavorazioni"); }
            set { setVar("ElencoLavorazioni", value); }
        }

        /// <summary>
        /// Read in two places: by generaSezionePOS for section 4, and by printObject when
        /// ElencoLavorazioni is off. So the sheets are added either inside the list section or
        /// straight into the master, never both.
        /// </summary>
        [DisplayName("Rischi lavorazioni"), Category(catStampa), Description("Stampa le schede di rischio delle lavorazioni")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiLavorazioni
        {
            get { return getVarB("RischiLavorazioni"); }
            set { setVar("RischiLavorazioni", value); }
        }

        [DisplayName("Elenco attrezzature"), Category(catStampa), Description("Stampa l'elenco delle attrezzature")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoAttrezzature
        {
            get { return getVarB("ElencoAttrezzature"); }
            set { setVar("ElencoAttrezzature", value); }
        }

        [DisplayName("Rischi attrezzature"), Category(catStampa), Description("Stampa le schede di rischio delle attrezzature")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiAttrezzature
        {
            get { return getVarB("RischiAttrezzature"); }
            set { setVar("RischiAttrezzature", value); }
        }

        [DisplayName("Elenco sostanze"), Category(catStampa), Description("Stampa l'elenco delle sostanze pericolose")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoSostanze
        {
            get { return getVarB("ElencoSostanze"); }
            set { setVar("ElencoSostanze", value); }
        }

        [DisplayName("Rischi sostanze"), Category(catStampa), Description("Stampa le schede di rischio delle sostanze pericolose")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiSostanze
        {
            get { return getVarB("RischiSostanze"); }
            set { setVar("RischiSostanze", value); }
        }

        [Category(catStampa), Description("Stampa la sezione relativa alla valutazione del rumore")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Rumore
        {
            get { return getVarB("Rumore"); }
            set { setVar("Rumore", value); }
        }

        [Category(catStampa), Description("Stampa la sezione relativa alla informazione/formazione dei lavoratori")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Informazione
        {
            get { return getVarB("Informazione"); }
            set { setVar("Informazione", value); }
        }

        [Category(catStampa), Description("Stampa la pagina finale con le firme")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Firme
        {
            get { return getVarB("Firme"); }
            set { setVar("Firme", value); }
        }
        #endregion

        #region Var
        /// <summary>
        /// The names offered by "Modifica template"; modificaTemplate turns the chosen name into
        /// its zero-based position here, which becomes the suffix of the template file it opens.
        /// </summary>
        public static string[] _ListofTemplate = { "Copertina", "Opera", "Impresa", "Lavorazioni", "Attrezzature", "Sostanze", "Rumore", "Informazione", "Firme" };
        #endregion

        public csiDocPOS(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the one-argument constructor, this one calls init right away, loading the
        /// object's values for the given index.
        /// </summary>
        public csiDocPOS(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "DocPOS";
        }

        public override int csiType()
        {
            return 5044;
        }

        public override int getIcon(int mode)
        {
            return 264;                             // PAGENUMBERS
        }

        /// <summary>
        /// Returning true marks this type as having a single instance.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// A new dictionary is built on every call and keyed by title, so each title must be unique
        /// or Dictionary.Add throws; ExecuteAction rebuilds it to resolve an action number.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac = null;

            // The first three entries use cmd 6 with objID 1, pointing at object 1 of the type
            // named in each comment; printObject makes these same three type/id pairs current
            // before printing.
            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 390;                                                                   // Committenti
            ac.objID = 1;
            ac.title = "Lavori";
            ac.bDataEditView = true;
            ac.icon = 1195;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 382;                                                                   // Imprese
            ac.objID = 1;
            ac.title = "Impresa";
            ac.bDataEditView = true;
            ac.icon = 1196;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 6;
            ac.ot_type = 3108;                                                                  // Cantiere
            ac.objID = 1;
            ac.title = "Cantiere";
            ac.bDataEditView = true;
            ac.icon = 387;
            actions.Add(ac.title, ac);

            // The cmd 1 entries carry no objID; this one also sets order to "Pos", which the other
            // entries leave unset.
            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 310;                                                                   // Lavorazioni
            ac.order = "Pos";
            ac.title = "Lavorazioni";
            ac.bDataEditView = true;
            ac.icon = 1197;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 318;                                                                   // Attrezzature
            ac.title = "Attrezzature";
            ac.bDataEditView = true;
            ac.icon = 1148;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 227;                                                                   // Sostanze
            ac.title = "Sostanze pericolose";
            ac.bDataEditView = true;
            ac.icon = 1181;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 364;                                                                   // Ruoli
            ac.title = "Ruoli";
            ac.bDataEditView = true;
            ac.icon = 1113;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 1;
            ac.ot_type = 363;                                                                   // Addetti
            ac.title = "Addetti";
            ac.bDataEditView = true;
            ac.icon = 452;
            actions.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            // Derived from the entries already added: eight come before this one, so cmd is 9;
            // adding or removing an entry above changes this number.
            ac.cmd = actions.Count + 1;
            ac.ot_type = csiType();
            // ot_type is this object's own type and bSend2obj is set, unlike the entries above;
            // ExecuteAction recognises this entry by its title.
            ac.bSend2obj = true;
            ac.title = "Modifica template";
            ac.bDataEditView = true;
            ac.icon = 371;
            actions.Add(ac.title, ac);

            return actions;
        }

        /// <summary>
        /// esegue il comando specificato
        /// </summary>
        /// <param name="sender">chiamante</param>
        /// <param name="action">comando</param>
        /// <param name="param1">1° parametro</param>
        /// <param name="param2">2° parametro</param>
        /// <param name="param3">3° parametro</param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to its title key through a freshly built command
            // set, so the match depends on getCommands returning the same entries each time.
            string name = component.getCommandKey(getCommands(), action);

            if (name.StartsWith("Modifica template"))
            {
                // The chosen list entry comes back as text; an empty string is taken as no choice
                // and nothing is opened.
                string template = csiActionCommand.getInputList(component, this, "Modifica template", _ListofTemplate, "", 0);
                if (!template.Equals(""))
                    modificaTemplate(template);
            }

            // The base handler runs for every action, including "Modifica template" after its
            // template has been handled.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Finds a csiTipo for each object of the given type through that object's Classificazione,
        /// then appends the Word file named after the tipo. Objects with no matching tipo, or with
        /// no file on disk, are skipped without notice. A null object array appends nothing.
        /// </summary>
        public void insertSchedeRischio(csiPrintDocument print, int ot_type)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (!object.Equals(objs, null))
            {
                foreach (csiObject csiobj in objs)
                {
                    csiTipo tipo = null;

                    // Only three types are mapped; any other ot_type leaves tipo null, so nothing
                    // is appended for it.
                    if (ot_type == coObjectType.cotLavorazione)
                        tipo = component.getTipo("Lavorazioni", csiobj.getVarS("Classificazione"));
                    else if (ot_type == 318)
                        tipo = component.getTipo("Attrezzature", csiobj.getVarS("Classificazione"));
                    else if (ot_type == 227)
                    {
                        tipo = component.getTipo("Materiali", csiobj.getVarS("Classificazione"));
                        // For type 227 the "Materiali" list is tried first, and "Sostanze" only
                        // when no tipo is found there.
                        if (tipo == null) tipo = component.getTipo("Sostanze", csiobj.getVarS("Classificazione"));
                    }

                    if (tipo != null)
                    {
                        // The file name joins the path from getSicurezzaPath("") with the tipo
                        // name and ".docx". For example, a tipo named "Scavo" gives that path
                        // followed by "Scavo.docx".
                        String name = component.getSicurezzaPath("") + tipo.Nome + ".docx";
                        if ( !name.Equals("") && File.Exists(name))
                        {
                            print.appendDocument(name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds section s as its own docx output from the template variant with suffix "." plus
        /// s. For example, s = 4 opens the variant with ".4". Sections 4 to 6 may also receive risk
        /// sheets. The returned output path is what printObject appends.
        /// </summary>
        public string generaSezionePOS(int s, string template)
        {
            template = ExtPath.AppendTo(template, "." + s.ToString());
            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            print.setFormatExt("docx");
            print.open(template);
            // An output path set on the object overrides the default output of the print document;
            // an empty setting keeps the default.
            if (!getDataEditOutput().Equals(""))
                print.setOutput(getDataEditOutput());
            // Since s is one value, at most one branch runs, and it runs only when the matching
            // risk switch is on.
            if (s == 4 && RischiLavorazioni)
                insertSchedeRischio(print, coObjectType.cotLavorazione);
            else
            if (s == 5 && RischiAttrezzature)
                insertSchedeRischio(print, 318);
            else
            if (s == 6 && RischiSostanze)
                insertSchedeRischio(print, 227);
            // These run after any risk sheets have been appended, and close is called before the
            // output path is read.
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close();
            return print.getOutput();

        }

        /// <summary>
        /// Output di stampa
        ///     Impresa, Cantieri, Lavorazioni, Attrezzature, Sostanze e relativi elenchi, 
        ///     con operatori, figure della sicurezza, firme e controfirme
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override string printObject(int mode)
        {
            string template = "";
            // The master template path depends on mode; if that file does not exist, nothing is
            // printed and an empty string is returned.
            string action = getDataEditTemplate(mode);
            if (!File.Exists(action)) return "";

            // Expand case
            component.setCurrentObject(390, 1);
            component.setCurrentObject(382, 1);
            component.setCurrentObject(3108, 1);


            // Preview & Merge case
            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            // The view format is the default, "pdf" unless configured; mode 1 replaces it with the
            // edit format, "docx" unless configured.
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            print.open(action);
            if (!getDataEditOutput().Equals(""))
                print.setOutput(getDataEditOutput());
            setPrintObjectOption(mode, print);

            // Creazione stampa
            if (Copertina)
            {
                template = generaSezionePOS(1, action);
                if (!template.Equals("")) print.appendDocument(template);
            }

            if (Opera)
            {
                template = generaSezionePOS(2, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }

            if (Impresa)
            {
                template = generaSezionePOS(3, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }

            if (ElencoLavorazioni)
            {
                template = generaSezionePOS(4, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }
            else
            if (RischiLavorazioni)
                insertSchedeRischio(print, coObjectType.cotLavorazione);

            if (ElencoAttrezzature)
            {
                template = generaSezionePOS(5, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }
            else
            if (RischiAttrezzature)
                insertSchedeRischio(print, 318);

            if (ElencoSostanze)
            {
                template = generaSezionePOS(6, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }
            else
            if (RischiSostanze)
                insertSchedeRischio(print, 227);

            if (Rumore)
            {
                template = generaSezionePOS(7, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }

            if (Informazione)
            {
                template = generaSezionePOS(8, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }

            if (Firme)
            {
                template = generaSezionePOS(9, action);
                if (!template.Equals(""))
                    print.appendDocument(template);
            }

            // Campi aggiuntivi
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close();

            return print.getOutput();
        }

        /// <summary>
        /// Opens the mode 0 template variant matching a name from _ListofTemplate. A name not in
        /// the list returns at once. For example, "Rumore" is at position 6, so the suffix is ".6".
        /// The editor opens only when that file exists.
        /// </summary>
        public void modificaTemplate(string template)
        {
            string action = getDataEditTemplate(0);
            int idx = ExtStrings.indexOf(template, _ListofTemplate);
            if (idx == -1) return;

            action = ExtPath.AppendTo(action, "." + idx.ToString());
            if (File.Exists(action))
            {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.ShowDocumentEditor(action, false);
            }
        }

    } // Class
} // namespace
