/*
 * Extends the component with configuration-driven helpers: standard tests, coordinate transforms,
 * generation of type-210 product entries, configuration models, file-type sniffing, styles, tags,
 * language text and simulation stepping. The flags stored in csiConfigObjects decide which types
 * getDataTypesExplore and the checkElementi methods report, and makeElements and makeElementsFull
 * copy objects of those types into a container as type-210 products. setConfigurationModel saves
 * each changed value in its entry's ValoreOriginale, and restoreModel reads that field back, so
 * restoreModel is meant to follow setConfigurationModel for the same configuration name.
 * loadLanguageFile fills languageDict, which translateDisplayName and translateDescription then
 * read; saveLanguageFile writes lines in the same key=name;description form.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Text;
using selbeZa.core;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace selbeZa
{
    public partial class csiComponent : IComponent
    {
        /// <summary>
        /// Gestiti da selneNor
        /// </summary>
        public const int act_PrintDocumentByObj = 166;
        // Nuovo oggetto di tipo Graph con una query
        public const int act_NewGraphObjectWithQuery = 167;
        public const int act_ImportStandardFiles = 168;
        // Nuovo oggetto di tipo Graph con punto
        public const int act_NewGraphObjectWithPoint = 169;
        // Incolla dagli appunti del programma
        public const int act_EditPasteFormat = 170;
        // Apre il treeview
        public const int act_ShowTreeViewObject = 171;
        // Aggiornamento link di un oggetto
        public const int act_UpdateObjectLink = 172;
        // gestione comandi Report
        public const int act_ReportCommand = 173;
        // Disegna un oggettro con punti 2D
        public const int act_Draw2Object = 174;
        // Mostra la pagina web
        public const int act_ShowWebPage = 175;
        // Clear del computo
        public const int act_ClearComputo = 176;
        // Esegue il sommario
        public const int act_MakeSommario = 177;
        // Modifica di proprietà
        public const int act_ModifyPropertyObjects = 178;
        // Disegna un oggettro con punti 3D
        public const int act_Draw3DObject = 179;
        // Stampa il documento corrente - deve essere un oggetto della classe RdlViewer
        public const int act_PrintDocument = 180;
        public const int act_EditClear = 181;
        // action sull'oggetto
        public const int act_ActionObject = 182;
        // Crea un elemento di libreria a partire dalla sua classificazioen in base ai materiali
        public const int act_MakeElementByMaterial = 183;
        // Stampa dell'oggetto
        public const int act_PrintObject = 184;
        // Apertura dell'editor
        public const int act_ShowDocumentEditor = 185;
        // Stampa di oggetti con griglia
        public const int act_PrintObjectList = 186;
        // Nuovo Grafo
        public const int act_NewGraphObject = 187;
        // Disegno di un oggetto
        public const int act_DrawObject = 188;
        // Apertura lista oggetti
        public const int act_ShowListEditorModify = 189;
        public const int act_ViewPropertyObjects = 190;
        public const int act_EditPaste = 191;
        public const int act_EditCopy = 192;
        // Apertura lista oggetti
        public const int act_ShowListEditor = 193;
        // Salvataggio file modello
        public const int act_Save = 194;
        // Help specifico dell'argomento
        public const int act_TopicHelp = 195;
        // Help del sistema
        public const int act_Help = 196;
        // Apertura editor di proprietà
        public const int act_ViewPropertyObject = 197;
        // Nuovo oggetto
        public const int act_EditNewObject = 198;
        // Modifica oggetto
        public const int act_EditObject = 199;
        // Nuovo oggetto con Link
        public const int act_EditNewObjectLink = 200;
        // Contenuto dell'oggetto in Html
        public const int act_Html = 201;
        /// <summary>
        /// Gestiti da selbeZa
        /// </summary>
        // Calcolo di componente
        public const int act_Calculate = 1000;
        public const int act_Export2Excel = 1001;
        public string tArchivio;
        public int dbmAnagrafica = 0;
        public int dbmTipologie = 0;
        public csiComponent cmpComuni;
        public csiComponent cmpAnagrafica;
        public csiComponent cmpTipologie;
        public csiComponent cmpTipiBase;
        public csiComponent cmpManutenzione;
        public csiComponent cmpSicurezza;
        public csiComponent cmpPrezzi;
        public csiComponent cmpRiferimenti;
        // Titolo del componente
        public string Title = "Undefined";
        // Nome driver Jet database
        public string DriverName = "";
        // Numero di opzioni per il componente
        public int NumComp = 0;
        // Numero di images
        public int NumImages = 16;
        // Prima immagine del treeview del componente - F1
        public int MainImage1 = 1;
        // Seconda image del componente - F2
        public int MainImage2 = 2;
        // prima immagine di selezione del treeview del componente - F1
        public int SelectedImage1 = 2;
        // Seconda immagine di selezione del componente  - F2
        public int SelectedImage2 = 2;
        // Se impostato apre il dataBase all'inizializzazione
        public int Database = 0;
        // Id menu di help
        public int HelpNode;
        // Id menu di draws
        public int DrawsNode;
        protected csiDataNode MainNode;
        // Treeview del componente
        protected List<csiDataNode> TreeNodes = new List<csiDataNode>();
        // Handle dello Sql
        protected int hConn = -1;
        // FileName del componente
        public string FileName = "";
        // Path del modello
        public string edsPath;
        // Handle principale del comando
        public handleCommandFunction handleCommand;
        public CultureInfo csiCulture = new CultureInfo("en");
        // Viste collegate al componente
        public List<IEdsView> views = new List<IEdsView>();
        // all'oggetto corrente
        public DataRow[] datarows = null;
        // DataSet globale
        protected DataSet csiDataSet = new DataSet();
        // DataSet di settori
        protected DataSet csiUserDataSet = new DataSet();
        //Dizionari di servizio
        public Dictionary<int, csiObject> csiObjects = new Dictionary<int, csiObject>();
        public Dictionary<int, csiTypeObject> csiTypeObjects = new Dictionary<int, csiTypeObject>();
        public Dictionary<int, csiObjectRelationShip> RelationShips = new Dictionary<int, csiObjectRelationShip>();
        public List<csiObjectEvent> EventListener = new List<csiObjectEvent>();
        public Dictionary<int, csiObjectAlias> csiAliasObjects = new Dictionary<int, csiObjectAlias>();
        /// <summary>
        /// Keyed by object type code: the checkElementi methods and getDataTypesExplore pass each
        /// key straight to getObject or return it as a type.
        /// </summary>
        public Dictionary<int, csiConfigObject> csiConfigObjects = new Dictionary<int, csiConfigObject>();
        protected Dictionary<string, List<string>> Selections = new Dictionary<string, List<string>>();

        // Insieme delle TreeViews del componente
        protected NameValueCollection TreeViews = new NameValueCollection();
        //Status corrente del componente
        protected string statusInfo;
        //Insieme dei calcoli definiti per il componente
        public List<object> calcoli;
        // Componenti collegati
        public List<ISubComponent> subComponents = new List<ISubComponent>();
        // Nome del TreeView corrente
        public string curTreeViewName = "";
        public Dictionary<int, List<csiObjectAccess>> accessSchema = new Dictionary<int, List<csiObjectAccess>>();
        public Dictionary<int, csiObjectAccess> accessObjects = new Dictionary<int, csiObjectAccess>();
        public Dictionary<string, string> Units = new Dictionary<string, string>();
        public bool bRefreshViews = true;
        public csiApp app = null;
        public List<csiWizardTipologia> wizTipologie = new List<csiWizardTipologia>();

        // configura la lista dei tag stile
        public bool loadConfigObject(string filename)
        {
            // A missing file returns false; any existing file, even an empty one, returns true.
            if (!File.Exists(filename))
                return false;

            String[] lines = File.ReadAllLines(filename);
            if (lines != null && lines.Length != 0)
            {
                foreach (string tag in lines)
                {
                    int type = 0;
                    csiConfigObject configObj = new csiConfigObject();
                    if (type != 0 && configObj != null) csiConfigObjects.Add(type, configObj);
                }
            }
            return true;
        }

        public string testObjStandard(csiObject objTest)
        {
            // loadStandardTest returns how many tests the test file holds for this object's name;
            // the tests are then addressed as 1 to n, so zero tests gives an empty result at once.
            int n = test.loadStandardTest(getTestFilename(), objTest.objectName());
            if (n == 0) return "";
            for (int i = 1; i <= n; i++)
            {
                //setta le variabili per questo test
                var vars = test.getVars(i);
                // Each test first writes its input variables into the object, so the recalculation
                // below works on that test's values rather than the previous one's.
                foreach (KeyValuePair<string, string> item in vars)
                    objTest.setVar(item.Key, item.Value);

                // The recalculation has to run after the inputs are set and before the checks,
                // because each check reads its variable back with getVarD and compares it through
                // checkResTest.
                objTest.recalc("@test");

                var checks = test.getChecks(i);
                foreach (KeyValuePair<string, double> item in checks)
                    test.checkResTest(i, item.Key, objTest.getVarD(item.Key));
            }
            // The text is built from every checkResTest call made during the loop over all n
            // tests.
            return test.getResultWithInfo();
        }


        /// <summary>
        /// Each section header in the test file names an object type; every listed type is tested
        /// on its object at index 1 and the texts are concatenated in header order.
        /// </summary>
        public string testStandard()
        {
            string res = "";
            string[] objs;

            IniFile ini = new IniFile();
            // If the test file cannot be opened, the method returns an empty string without
            // testing anything.
            if (ini.open(getTestFilename()))
            {
                objs = ini.loadSectionHeader();
                ini.close();
            }
            else return "";
            if (objs != null)
            {
                foreach (string objName in objs)
                {
                    int ot_type = getCsiTypeByName(objName);
                    // checkSingleObj runs before getObject(ot_type, 1), and a type whose object is
                    // still null adds nothing to the result.
                    checkSingleObj(ot_type);
                    csiObject obj = getObject(ot_type, 1);
                    if (obj != null)
                        res += testObjStandard(obj);
                }
            }

            return res;
        }

        // handler

        public void checkTopoCommands(csiObject csiObj, Dictionary<string, csiActionCommand> commands)
        {
        }


        public static void initTemi()
        {
        }

        /// <summary>
        /// Collects the object names of all configured types whose bTema flag is set, using a fresh
        /// object from getObject(type, 0) only to read its name.
        /// </summary>
        public string[] checkElementiTema()
        {
            List<string> tipoElementiTema = new List<string>();

            foreach (KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            {
                if (kvp.Value.bTema)
                    tipoElementiTema.Add(getObject(kvp.Key, 0).objectName());
            }
            return tipoElementiTema.ToArray();
        }


        public static void initStiliEtichette()
        {
        }

        /// <summary>
        /// Same pattern as checkElementiTema, but selects the types flagged bEtichetta.
        /// </summary>
        public string[] checkElementiEtichetta()
        {
            List<string> tipoElementiEtichetta = new List<string>();

            foreach (KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            {
                if (kvp.Value.bEtichetta)
                    tipoElementiEtichetta.Add(getObject(kvp.Key, 0).objectName());
            }
            return tipoElementiEtichetta.ToArray();
        }

        // Trasform dati territorio
        public void trasformTerritorio()
        {
            csiTerritorio csiObj = getTerritorio();
            // Limiti holds semicolon-separated x;y;z triples, for example "100;200;5;…" for twelve
            // values giving four points; empty or missing text leaves everything unchanged.
            string limiti = csiObj.getVarS("Limiti");
            if (limiti == null || limiti.Equals(""))
                return;
            string[] sLimiti = limiti.Split(';');
            // At least nine values, meaning three points, are needed before any parsing happens.
            if (sLimiti.Length < 9)
                return;
            // One point is made per three values, reading indices i-1, i and i+1 while i steps by
            // three.
            point3D[] LimitiArea = new point3D[sLimiti.Length / 3];
            for (int i = 1, j = 1; i <= sLimiti.Length; i = i + 3, j++)
                LimitiArea[j - 1] = new point3D(Convert.ToDouble(sLimiti[i - 1]), Convert.ToDouble(sLimiti[i]), Convert.ToDouble(sLimiti[i + 1]));

            // Only a four-point area produces control points; three or five points are parsed and
            // then dropped.
            if (LimitiArea != null && LimitiArea.Length == 4)
            {
                for (int ipit = 1; ipit <= LimitiArea.Length; ipit++)
                {
                    // Each point goes through toScale(0.01) and then has its z divided by 100 on
                    // its own line.
                    LimitiArea[ipit - 1] = LimitiArea[ipit - 1].toScale(0.01d);
                    LimitiArea[ipit - 1].z = LimitiArea[ipit - 1].z / 100d;
                }

                // Type 569 is cleared before P1 to P4 are added, so clearing after them would
                // remove the new points as well.
                clearData(569);
                csiGeoControlPoint.add(this, "P1", new point3D(LimitiArea[0].x, LimitiArea[0].y, LimitiArea[0].z));
                csiGeoControlPoint.add(this, "P2", new point3D(LimitiArea[1].x, LimitiArea[1].y, LimitiArea[1].z));
                csiGeoControlPoint.add(this, "P3", new point3D(LimitiArea[2].x, LimitiArea[2].y, LimitiArea[2].z));
                csiGeoControlPoint.add(this, "P4", new point3D(LimitiArea[3].x, LimitiArea[3].y, LimitiArea[3].z));
            }
        }

        /// <summary>
        /// Moves the stored coordinate list of every object of the type: scale first, then shift by
        /// X and Y, so the offset is added in the scaled units, e.g. (200, 300) with scale 0.5 and
        /// X=10 becomes (110, 150).
        /// </summary>
        public void trasformMultilinea(int ot_type, double X, double Y, double scale)
        {
            csiObject[] objs = getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    // A null or empty coordinate list is skipped and not saved back.
                    point3D[] points = objs[i - 1].loadCoords(0);
                    if (points != null && points.Length > 0)
                    {
                        for (int j = 1; j <= points.Length; j++)
                        {
                            if (scale != 1d)
                                points[j - 1] = points[j - 1].toScale(scale);
                            if (X != 0d || Y != 0d)
                            {
                                points[j - 1].x += X;
                                points[j - 1].y += Y;
                            }
                        }
                        objs[i - 1].saveCoords(0, points);
                    }
                }
            }
        }

        /// <summary>
        /// Works on the X and Y variables of point-like objects instead of coordinate lists; the
        /// scaling step runs before the offset, as in trasformMultilinea.
        /// </summary>
        public void trasformPoints(int ot_type, double X, double Y, double scale)
        {
            csiObject[] objs = getObjects(ot_type);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    if (scale != 1d)
                    {
                        objs[i - 1].setVar("X", objs[i - 1].getVarD("X") / 100d);
                        objs[i - 1].setVar("Y", objs[i - 1].getVarD("Y") / 100d);
                    }
                    if (X != 0d || Y != 0d)
                    {
                        objs[i - 1].setVar("X", objs[i - 1].getVarD("X") + X);
                        objs[i - 1].setVar("Y", objs[i - 1].getVarD("Y") + Y);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the same string value into one variable of every object of the given type; a null
        /// object array does nothing.
        /// </summary>
        public void applyVar(int ot_type, string var, string value)
        {
            csiObject[] objs = getObjects(ot_type);
            if (objs!=null)
            {
                for (int i = 1; i <= objs.Length; i++)
                    objs[i - 1].setVar(var, value);
            }
        }

        public void loadFromDefault(int ot_type)
        {
            // The default model is looked up in the module's models folder as "default" followed
            // by the text getActiveFileName(4) returns.
            string modelName = getModulePath() + "models\\default" + getActiveFileName(4);
            if (File.Exists(modelName))
            {
                // The default file is opened as a separate component and only read from; this
                // component receives copies.
                csiComponent src = csiActionCommand.createComponent(this, this, modelName);
                if (src != null)
                {
                    csiObject[] objs = src.getObjects(ot_type);
                    if (objs != null)
                    {
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            // Each source object becomes a new object of the same type here: a
                            // data row is created, defaults are set, and copyFrom runs last so
                            // copied values override the defaults.
                            csiObject obj = getObject(ot_type, 0);
                            obj.createDataRow();
                            obj.setDefault();
                            obj.copyFrom(objs[i - 1]);
                            addNewObject(obj);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the type codes flagged bExplore, in dictionary order; these types feed
        /// makeElements and makeElementsFull.
        /// </summary>
        public int[] getDataTypesExplore()
        {
            List<int> configs = new List<int>();
            foreach (KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            {
                if (kvp.Value.bExplore)
                    configs.Add(kvp.Key);
            }
            return configs.ToArray();
        }

        /// <summary>
        /// Copies every object of the given types that passes filter into the container as a
        /// type-210 product; a null container means this component is used.
        /// </summary>
        public virtual void makeElements(csiComponent container, int[] ot_types, String filter, bool bClear)
        {
            csiComponent cont = container;
            if (Object.Equals(cont, null))
                cont = this;

            // With bClear the container's type-210 entries are cleared before the new ones are
            // added, so repeated calls replace rather than append.
            if (bClear == true)
                cont.clearData(210);
            for (int i = 1; i <= ot_types.Length; i++)
            {
                csiObject[] objs = null;

                // getObjectsFS applies the filter text to each type; a null result skips that
                // type.
                objs = getObjectsFS(ot_types[i - 1], filter, "");

                if (!Object.Equals(objs, null))
                {
                    for (int n = 1; n <= objs.Length; n++)
                    {
                        // The container's type-210 object is cast to csiProduct, so that type must
                        // create csiProduct instances or an InvalidCastException is thrown.
                        csiProduct csiNewObj = (csiProduct)cont.getObject(210, 0);
                        csiNewObj.createDataRow();
                        csiNewObj.setDefault();

                        // The product name joins the source type name and its Nome, e.g. type
                        // "Pozzetto" with Nome "P1" gives "Pozzetto.P1"; Link keeps the way back
                        // to the source object.
                        csiNewObj.Nome = objs[n - 1].objectName() + "." + objs[n - 1].getVarS("Nome");
                        csiNewObj.Link = objs[n - 1].getLink();
                        csiNewObj.TipoElemento = objs[n - 1].objectName();
                        csiNewObj.Tags = objs[n - 1].getVarS("Tags");
                        csiNewObj.setVar("Tipologia", objs[n - 1].getVarS("Tipologia"));

                        cont.addNewObject(csiNewObj);
                    }
                }
            }
        }

        /// <summary>
        /// Builds products from every bExplore type, choosing only objects whose Tags match the
        /// given text, or all objects when tags is empty.
        /// </summary>
        public virtual void makeElements(csiComponent container, string tags, bool bClear)
        {
            csiComponent cont = container;
            if (Object.Equals(cont, null))
                cont = this;
            int[] types = getDataTypesExplore();

            // With no explorable types the method returns before clearing, so the container keeps
            // its old entries.
            if (types.Length == 0)
                return;

            if (bClear == true)
                cont.clearData(210);

            for (int i = 1; i <= types.Length; i++)
            {
                csiObject[] objs = null;
                if (!tags.Equals(""))
                    objs = getObjects(types[i - 1], "Tags", tags);
                else
                    objs = getObjects(types[i - 1]);

                if (!Object.Equals(objs, null))
                {
                    for (int n = 1; n <= objs.Length; n++)
                    {
                        csiProduct csiNewObj = (csiProduct)cont.getObject(210, 0);
                        csiNewObj.createDataRow();
                        csiNewObj.setDefault();

                        csiNewObj.Nome = objs[n - 1].objectName() + "." + objs[n - 1].getVarS("Nome");
                        csiNewObj.Link = objs[n - 1].getLink();
                        csiNewObj.TipoElemento = objs[n - 1].objectName();
                        csiNewObj.Tags = objs[n - 1].getVarS("Tags");
                        csiNewObj.setVar("Tipologia", objs[n - 1].getVarS("Tipologia"));
                        cont.addNewObject(csiNewObj);
                    }
                }
            }
        }

        /// <summary>
        /// Treats filter as several lines and runs one full pass over all bExplore types for each
        /// line of the form Tags=value; other lines are ignored.
        /// </summary>
        public virtual void makeElementsFull(csiComponent container, string filter, bool bClear)
        {
            csiComponent cont = container;
            if (Object.Equals(cont, null))
                cont = this;
            int[] types = getDataTypesExplore();

            if (types.Length == 0)
                return;

            if (bClear == true)
                cont.clearData(210);

            // Line breaks split the filter and blank lines are dropped, e.g.
            // "Tags=a\r\nNome=x\r\nTags=b" gives passes for "a" and "b" only.
            string[] sfilter = filter.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (sfilter != null && sfilter.Length != 0)
            {
                foreach (string f in sfilter)
                {
                    string[] vfilter = f.Split('=');
                    // A line counts only when it splits into exactly two parts and the key is
                    // exactly "Tags"; "Tags=a=b" or "tags=a" is skipped.
                    if (vfilter != null && vfilter.Length == 2 && vfilter[0].Equals("Tags"))
                    {
                        // Each matching line adds its own products, so an object found under two
                        // Tags lines appears twice in the container.
                        for (int i = 1; i <= types.Length; i++)
                        {
                            csiObject[] objs = null;
                            if (!filter.Equals(""))
                                objs = getObjects(types[i - 1], "Tags", vfilter[1]);
                            else
                                objs = getObjects(types[i - 1]);

                            if (!Object.Equals(objs, null))
                            {
                                for (int n = 1; n <= objs.Length; n++)
                                {
                                    csiProduct csiNewObj = (csiProduct)cont.getObject(210, 0);
                                    csiNewObj.createDataRow();
                                    csiNewObj.setDefault();

                                    csiNewObj.Nome = objs[n - 1].objectName() + "." + objs[n - 1].getVarS("Nome");
                                    csiNewObj.Link = objs[n - 1].getLink();
                                    csiNewObj.TipoElemento = objs[n - 1].objectName();
                                    csiNewObj.Tags = objs[n - 1].getVarS("Tags");
                                    csiNewObj.setVar("Tipologia", objs[n - 1].getVarS("Tipologia"));
                                    cont.addNewObject(csiNewObj);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies every type-109 object into the container as a type-210 product, setting Nome,
        /// Link and Tipologia only, without TipoElemento or Tags.
        /// </summary>
        public virtual void makeReferences(csiComponent container, string tags, bool bClear)
        {
            csiComponent cont = container;
            if (Object.Equals(cont, null))
                cont = this;

            if (bClear == true)
                cont.clearData(210);

            csiObject[] objs = getObjects(109);

            if (!Object.Equals(objs, null))
            {
                for (int n = 1; n <= objs.Length; n++)
                {
                    csiProduct csiNewObj = (csiProduct)cont.getObject(210, 0);
                    csiNewObj.createDataRow();
                    csiNewObj.setDefault();

                    csiNewObj.Nome = objs[n - 1].objectName() + "." + objs[n - 1].getVarS("Nome");
                    csiNewObj.Link = objs[n - 1].getLink();
                    csiNewObj.setVar("Tipologia", objs[n - 1].getVarS("Tipologia"));

                    cont.addNewObject(csiNewObj);
                }
            }
        }

        /// <summary>
        /// Applies the named configuration: its entries (type code 170, matched on Configurazione)
        /// say which elements to change and how, and a name with no csiConfigurazione does nothing.
        /// </summary>
        public void setConfigurationModel(string configName)
        {
            csiConfigurazione cfg = (csiConfigurazione)getObject(csiObjectsType.cso_configurazione, "Nome", configName);
            if (cfg != null)
            {
                csiObject[] objs = getObjects(csiComponent.act_EditPasteFormat, "Configurazione", configName);
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        csiVoceConfigurazione voce = obj as csiVoceConfigurazione;
                        // TipoElemento is resolved to a type code; zero means the name is unknown
                        // and the entry is skipped.
                        int ot_type = getCsiTypeByName(voce.TipoElemento);
                        if (ot_type == 0)
                            continue;
                        // Filtro is matched against the elements' Nome to pick the targets of this
                        // entry.
                        csiObject[] elems = getObjects(ot_type, "Nome", voce.Filtro);
                        if (elems != null)
                        {
                            foreach (var elem in elems)
                            {
                                // The operation is chosen by substring in this order, and the
                                // first match wins, so a text containing both "tipologia" and
                                // "Aumenta" is treated as a Tipologia change.
                                if (voce.TipoOperazione.Contains("Disabilita elemento"))
                                {
                                    ((csiProduct)elem).Disabilitato = true;
                                }
                                else if (voce.TipoOperazione.Contains("tipologia"))
                                {
                                    // Each change first saves the current value in
                                    // ValoreOriginale, which is the value restoreModel later
                                    // writes back.
                                    voce.ValoreOriginale = elem.getVarS("Tipologia");
                                    elem.setVarS("Tipologia", voce.Valore);
                                }
                                else if (voce.TipoOperazione.Contains("Cambia valore"))
                                {
                                    voce.ValoreOriginale = elem.getVarS(voce.Proprietà);
                                    elem.setVarS(voce.Proprietà, voce.Valore);
                                }
                                else if (voce.TipoOperazione.Contains("Aumenta"))
                                {
                                    voce.ValoreOriginale = elem.getVarS(voce.Proprietà);
                                    // Arithmetic works on numbers parsed by convertToDouble, e.g.
                                    // original "10" with Aumenta and Valore "2.5" stores 12.5
                                    // through setVarD.
                                    double d = convertToDouble(voce.ValoreOriginale);
                                    d += convertToDouble(voce.Valore);
                                    elem.setVarD(voce.Proprietà, d);
                                }
                                else if (voce.TipoOperazione.Contains("Diminuisci"))
                                {
                                    voce.ValoreOriginale = elem.getVarS(voce.Proprietà);
                                    double d = convertToDouble(voce.ValoreOriginale);
                                    d -= convertToDouble(voce.Valore);
                                    elem.setVarD(voce.Proprietà, d);
                                }
                                else if (voce.TipoOperazione.Contains("Moltiplica"))
                                {
                                    voce.ValoreOriginale = elem.getVarS(voce.Proprietà);
                                    double d = convertToDouble(voce.ValoreOriginale);
                                    d *= convertToDouble(voce.Valore);
                                    elem.setVarD(voce.Proprietà, d);
                                }
                                else if (voce.TipoOperazione.Contains("Dividi"))
                                {
                                    voce.ValoreOriginale = elem.getVarS(voce.Proprietà);
                                    double d = convertToDouble(voce.ValoreOriginale);
                                    d /= convertToDouble(voce.Valore);
                                    elem.setVarD(voce.Proprietà, d);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes setConfigurationModel for the same configuration name, walking the same entries
        /// and elements with the same substring order.
        /// </summary>
        public void restoreModel(string configName)
        {
            csiConfigurazione cfg = (csiConfigurazione)getObject(csiObjectsType.cso_configurazione, "Nome", configName);
            if (cfg != null)
            {
                csiObject[] objs = getObjects(csiComponent.act_EditPasteFormat, "Configurazione", configName);
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        csiVoceConfigurazione voce = obj as csiVoceConfigurazione;
                        int ot_type = getCsiTypeByName(voce.TipoElemento);
                        if (ot_type == 0)
                            continue;
                        csiObject[] elems = getObjects(ot_type, "Nome", voce.Filtro);
                        if (elems != null)
                        {
                            foreach (var elem in elems)
                            {
                                // Disabled elements are re-enabled; every other operation writes
                                // ValoreOriginale back as a string.
                                if (voce.TipoOperazione.Contains("Disabilita elemento"))
                                {
                                    ((csiProduct)elem).Disabilitato = false;
                                }
                                else if (voce.TipoOperazione.Contains("tipologia"))
                                {
                                    elem.setVarS("Tipologia",voce.ValoreOriginale);
                                }
                                else if (voce.TipoOperazione.Contains("Cambia valore"))
                                {
                                    elem.setVarS(voce.Proprietà, voce.ValoreOriginale);
                                }
                                else if (voce.TipoOperazione.Contains("Aumenta"))
                                {
                                    // Arithmetic changes are not reversed by computing; the saved
                                    // original text is written back directly.
                                    elem.setVarS(voce.Proprietà, voce.ValoreOriginale);
                                }
                                else if (voce.TipoOperazione.Contains("Diminuisci"))
                                {
                                    elem.setVarS(voce.Proprietà, voce.ValoreOriginale);
                                }
                                else if (voce.TipoOperazione.Contains("Moltiplica"))
                                {
                                    elem.setVarS(voce.Proprietà, voce.ValoreOriginale);
                                }
                                else if (voce.TipoOperazione.Contains("Dividi"))
                                {
                                    elem.setVarS(voce.Proprietà, voce.ValoreOriginale);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Identifies the module a file belongs to from a marker line near its start and returns
        /// the csiModules value as an int; a missing file returns 0.
        /// </summary>
        public static int getTypeCsiFile(string FileName)
        {
            string data;
            int numline = 0;
            csiModules modo = csiModules.Null;

            if (!File.Exists(FileName))
                return 0;

            StreamReader sr = new StreamReader(FileName);
            while ((data = sr.ReadLine()) != null)
            {
                numline++;
                // Only the first 100 lines are examined, and the scan stops at the first marker
                // found.
                if (numline > 100)
                    break;

                // Markers must match the whole line, ignoring case; a marker indented or followed
                // by other text on the same line is not recognised.
                if (data.Equals("<EdsDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.Library;
                    break;
                }

                // Both EdsDataSet and LibraryDataSet map to the Library module.
                if (data.Equals("<LibraryDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.Library;
                    break;
                }
                if (data.Equals("<EdiModDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.EdiMod;
                    break;
                }
                if (data.Equals("<NetModDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.NetMod;
                    break;
                }
                if (data.Equals("<AcqNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.AcqNet;
                    break;
                }
                if (data.Equals("<DepModDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.DepMod;
                    break;
                }
                if (data.Equals("<FgnNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.FgnNet;
                    break;
                }
                if (data.Equals("<SWMMDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.SWMM;
                    break;
                }
                if (data.Equals("<EPANETDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.EPANET;
                    break;
                }
                if (data.Equals("<HECRASDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.HECRAS;
                    break;
                }
                if (data.Equals("<DefNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.DefNet;
                    break;
                }
                if (data.Equals("<IdrNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.IdrNet;
                    break;
                }
                if (data.Equals("<IrrNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.IrrNet;
                    break;
                }
                if (data.Equals("<EleNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.EleNet;
                    break;
                }
                if (data.Equals("<RoadNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.RoadNet;
                    break;
                }
                if (data.Equals("<MultiModelDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.MultiModel;
                    break;
                }
                if (data.Equals("<BuildModDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.BuildMod;
                    break;
                }
                if (data.Equals("<TerrainModDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.TerrainMod;
                    break;
                }
                if (data.Equals("<GasNetDataSet>", StringComparison.CurrentCultureIgnoreCase))
                {
                    modo = csiModules.GasNet;
                    break;
                }
                // Unlike the other markers, this one is found anywhere inside a line.
                if (data.Contains("<TipoFormato>XMLPwe</TipoFormato>"))
                {
                    modo = csiModules.ComMet;
                    break;
                }
            }
            sr.Close();
            // With no marker in the scanned lines, csiModules.Null is returned as its int value.
            return (int)modo;
        }

        /// <summary>
        /// Delegates loading to the object of the given type in the given component; false if that
        /// component has no such object.
        /// </summary>
        public static bool loadExternalData(csiComponent component, int ot_type, string filename)
        {
            csiObject obj = component.getObject(ot_type);
            if (obj != null)
                return obj.loadExternalData(filename);
            return false;
        }

        public void clearMap()
        {
            map.Clear();
        }

        /// <summary>
        /// Counts how many times each key is added; the first add stores 1 and each later add
        /// increases it.
        /// </summary>
        public void addMap(string key)
        {
            int n = 0;
            if (map.TryGetValue(key, out n))
            {
                map[key] = n + 1;
            }
            else
                map.Add(key, 1);
        }

        /// <summary>
        /// Lists each key with its count as "key=&gt;n" lines, e.g. a key added three times gives
        /// "key=&gt;3".
        /// </summary>
        public string infoMap()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in map.Keys)
                sb.Append(key + "=>" + map[key] + "\n");

            return sb.ToString();
        }

        // Gestione stili
        public csiStile getStile(string Name)
        {
            // Styles are type-258 objects found by Nome; label styles below are type 259.
            return (csiStile)getObject(258, "Nome", Name);
        }

        public csiStileEtichetta getStileEtichetta(string Name)
        {
            return (csiStileEtichetta)getObject(259, "Nome", Name);
        }

        /// <summary>
        /// Redraws every element of the given types whose Stile equals name, in each view whose
        /// getTypeView() returns 1.
        /// </summary>
        public void redrawStile(int[] ot_types, string name)
        {
            if (ot_types != null)
            {
                foreach (int ot_type in ot_types)
                {
                    csiProduct[] elems = getElements(ot_type, "Stile", name).ToArray();
                    if (elems != null && elems.Length != 0)
                    {
                        foreach (csiProduct elem in elems)
                        {
                            foreach (IEdsView vw in views)
                                if (vw.getTypeView() == 1)
                                {
                                    // Views of type 1 are cast to IEdsCADView to reach their draw
                                    // mode.
                                    IEdsCADView cadView = vw as IEdsCADView;
                                    csiDrawMode mode = cadView.getCsiDrawMode();
                                    // The element's old drawing is removed before it is drawn with
                                    // the new style, and the view is redrawn after each element.
                                    elem.removeFromDraw(mode.cadView);
                                    elem.draw(mode);
                                    mode.cadView.redraw();
                                }
                        }
                    }
                }
            }
        }

        public static void initStili()
        {
        }

        /// <summary>
        /// Returns the names of types flagged bStile, the same way the theme and label checks do.
        /// </summary>
        public string[] checkElementiStile()
        {
            List<string> tipoElementiStile = new List<string>();

            foreach (KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            {
                if (kvp.Value.bStile)
                    tipoElementiStile.Add(getObject(kvp.Key, 0).objectName());
            }
            return tipoElementiStile.ToArray();
        }

        /// <summary>
        /// Returns the names of types flagged bStileUpdate.
        /// </summary>
        public string[] checkUpdateStile()
        {
            List<string> tipoElementiStile = new List<string>();

            foreach (KeyValuePair<int, csiConfigObject> kvp in csiConfigObjects)
            {
                if (kvp.Value.bStileUpdate)
                    tipoElementiStile.Add(getObject(kvp.Key, 0).objectName());
            }
            return tipoElementiStile.ToArray();
        }

        // Gestione tags
        public void addTag(csiProduct elem, string newtag)
        {
            // Tags is a semicolon-separated list, and an empty list simply becomes the new tag.
            if (elem.Tags.Equals(""))
                elem.Tags = newtag;
            else if (!elem.Tags.Contains(newtag))
                elem.Tags = elem.Tags + ";" + newtag;
            else
            {
                // A substring hit is not enough: with Tags "abc" and new tag "ab" the whole-token
                // lookup returns 0, treated here as no exact token, so "ab" is appended giving
                // "abc;ab".
                if (ExtStrings.indexOf(newtag, elem.Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) == 0)
                    elem.Tags = elem.Tags + ";" + newtag;
            }
        }

        public void removeTag(csiProduct elem, string removetag)
        {
            if (!elem.Tags.Equals(""))
            {
                string[] tags = elem.Tags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // Only a positive index from ExtStrings.indexOf removes the tag, matching addTag's
                // use of 0 for no exact token.
                if (ExtStrings.indexOf(removetag, tags) > 0)
                {
                    tags = ExtStrings.remove(removetag, tags);
                    // The remaining tags are joined again with ';', with empty entries already
                    // dropped by the split.
                    elem.Tags = ExtStrings.combine(tags, ';');
                }
            }
        }

        public void addTags(csiProduct elem, string newtags)
        {
            // Splits the semicolon list and adds each tag through addTag, so duplicates are
            // checked one by one.
            string[] tags = newtags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (tags != null)
            {
                foreach (string tag in tags)
                    addTag(elem, tag);
            }
        }

        public void removeTags(csiProduct elem, string removetags)
        {
            string[] tags = removetags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (tags != null)
            {
                foreach (string tag in tags)
                    removeTag(elem, tag);
            }
        }

        public void addTags(csiObject[] objs, string newtags)
        {
            if (objs != null)
            {
                // Each object is cast to csiProduct, so a non-product in the array throws an
                // InvalidCastException.
                foreach (csiObject obj in objs)
                    addTags((csiProduct)obj, newtags);
            }
        }

        public void removeTags(csiObject[] objs, string newtags)
        {
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                    removeTags((csiProduct)obj, newtags);
            }
        }

        public static void addCommandHandler(int cmd, object handler)
        {
            handlers.Add(cmd, handler);
        }

        /// <summary>
        /// Calls the handleCommand delegate set on this component; if it was never set the call
        /// throws a NullReferenceException.
        /// </summary>
        public Dictionary<string, string> checkHandleCommand(csiActionCommand action)
        {
            return this.handleCommand(action);
        }

        // gestione multilingua
        public void saveLanguageFile(StreamWriter sw, string langCode,int mode)
        {
            try
            {
                // Iterates the type codes in csiObjects and writes one line per property of each
                // type's object.
                foreach (int ot_type in csiObjects.Keys)
                {
                    csiObject obj = getObject(ot_type);
                    if (obj != null)
                    {
                        var props = obj.getProperties();
                        if (props != null)
                        {
                            foreach (var prop in props)
                            {
                                string displaName = obj.getDisplayNameAttribute(prop.Name);
                                string description = obj.getDescriptionAttribute(prop.Name);
                                // The line format is ObjectName.Property=DisplayName;Description,
                                // which loadLanguageFile reads back and the translate methods
                                // split on ';'.
                                sw.WriteLine(obj.objectName() + "." + prop.Name + "=" + displaName+";"+ description);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The writer is closed here even on exception, so the caller must not use it
                // afterwards.
                sw.Close();
            }
        }

        // cambio lingua
        public void setLanguage(string language)
        {
            // Any error while loading is swallowed and the new language code is stored anyway, so
            // the component can end up with that code and no translations.
            try
            {
                loadLanguageFile(language);
            }
            catch
            {
            }
            this.language = language;
        }

        private void loadLanguageFile(string language)
        {
            // carica il file di linguaggio
            string languageFile = getEtcPath() + "language." + language;
            // Clearing first means a missing file leaves no translations, so lookups fall back to
            // the original texts.
            languageDict.Clear();
            if (!File.Exists(languageFile))
                return;
            StreamReader sr = new StreamReader(languageFile);
            string data;
            while ((data = sr.ReadLine()) != null)
            {
                // Blank lines and lines starting with '#' are ignored.
                if (!data.Equals("") && !data.StartsWith("#"))
                {
                    string[] fields = data.Split('=');
                    // A line is kept only if '=' splits it into exactly two parts, so a text
                    // containing '=' is dropped; a repeated key keeps the last line.
                    if (fields != null && fields.Length == 2)
                    {
                        string key = fields[0];
                        string text = fields[1];
                        languageDict[key] = text;
                    }
                }
            }
            sr.Close();
        }

        /// <summary>
        /// Returns the part after ';' of the stored text, e.g. "Diametro;Diametro interno" gives
        /// "Diametro interno"; an unknown key gives originalDescription.
        /// </summary>
        public string translateDescription(string key, string originalDescription)
        {
            string text;

            if (languageDict.TryGetValue(key, out text))
            {
                string[] Values = text.Split(';');
                // If a found text does not split into exactly two parts, the whole stored text is
                // returned unchanged.
                if (Values != null && Values.Length == 2)
                    return Values[1];
            }
            else
                text = originalDescription;
            return text;
        }
        /// <summary>
        /// Same lookup as translateDescription, but returns the part before ';', the display name.
        /// </summary>
        public string translateDisplayName(string key, string originalDescription)
        {
            string text;
            if (languageDict.TryGetValue(key, out text))
            {
                string[] Values = text.Split(';');
                if (Values != null && Values.Length == 2)
                    return Values[0];
            }
            else
                text = originalDescription;
            return text;
        }

        /// <summary>
        /// The simulation settings are the type-177 object at index 1.
        /// </summary>
        public virtual csiSimulazione getSimulObject()
        {
            return (csiSimulazione)getObject(177, 1);
        }

        /// <summary>
        /// Uses closed bounds "[]", so records exactly at from or to are included.
        /// </summary>
        public csiObject[] getSimulRec(DateTime from, DateTime to, string link, string var)
        {
            return getSimulRec(from, to, "[]", link, var);
        }

        // bounds: intervallo [from,to] ("[]"), [from,to[ ("[[") , ]from,to] ("]]"), ]from,to[ ("][")
        public csiObject[] getSimulRec(DateTime from, DateTime to, string bounds, string link, string var)
        {
            List<csiObject> objs = new List<csiObject>();

            csiObject[] recs = null;
            if (!link.Equals("") && !var.Equals(""))
                recs = getObjects(178, "Link", link, "Var", var, false);
            else
            if (!link.Equals(""))
                recs = getObjects(178, "Link", link);
            else
                recs = getObjects(178);

            if (!Object.Equals(recs, null))
            {
                foreach (csiObject rec in recs)
                {
                    DateTime recDate = rec.getVarDateTime("data");
                    // ora is read as "hours:minutes", e.g. "14:30" adds 14 hours and 30 minutes to
                    // the record's data; text without ':' or with non-numbers throws.
                    string[] recOra = rec.getVarS("ora").Split(':');
                    int recHours = Convert.ToInt16(recOra[0]);
                    int recMinutes = Convert.ToInt16(recOra[1]);
                    recDate = recDate.AddHours(recHours);
                    recDate = recDate.AddMinutes(recMinutes);
                    // bounds[0] decides whether from is included and bounds[1] whether to is
                    // included, e.g. "[[" keeps records at from but drops those at to.
                    if ((bounds[0] == '[' ? recDate >= from : recDate > from) && (bounds[1] == ']' ? recDate <= to : recDate < to))
                        objs.Add(rec);
                }
            }
            // No matching records give an empty array, never null.
            return objs.ToArray();
        }

        /// <summary>
        /// Uses the simulation's start and end dates plus their start and end times as a closed
        /// interval; returns null when there is no simulation object.
        /// </summary>
        public csiObject[] getSimulRec(string link, string var)
        {
            csiSimulazione obj = getSimulObject();
            if (obj != null)
            {
                DateTime tFrom = obj.DataInizio;
                tFrom = tFrom.AddHours(ExtDateTime.getHours(obj.OraInizio));
                tFrom = tFrom.AddMinutes(ExtDateTime.getMinutes(obj.OraInizio));

                DateTime tTo = obj.DataFine;
                tTo = tTo.AddHours(ExtDateTime.getHours(obj.OraFine));
                tTo = tTo.AddMinutes(ExtDateTime.getMinutes(obj.OraFine));

                return getSimulRec(tFrom, tTo, link,var);
            }
            else
                return null;
        }

        /// <summary>
        /// Advances the simulation by one step only if the whole step ends no later than the
        /// simulation end, e.g. a 900-second step is skipped if fewer than 900 seconds remain.
        /// </summary>
        public void simulateNext(bool bUpdateDraw)
        {
            csiSimulazione obj = getSimulObject();
            if (obj != null)
            {
                double passo = ExtDateTime.getTotalSeconds(obj.Passo);
                if (obj.DataCorrente.AddSeconds(passo) <= obj.getDataFineSimul())
                {
                    // The step is played over [current, current+step] before DataCorrente moves,
                    // so the played interval starts at the old current time.
                    play_simulate(obj.DataCorrente, obj.DataCorrente.AddSeconds(passo), bUpdateDraw);
                    obj.DataCorrente = obj.DataCorrente.AddSeconds(passo);
                    // Views of kinds 2 and 3 are refreshed after the time has moved, then the
                    // simulation refresh command is sent.
                    UpdateViews(2);
                    UpdateViews(3);
                    csiActionCommand.setSimulationRefresh(this, this);
                }   // fine simulazione
            }
        }
    }
}
