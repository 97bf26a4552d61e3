/*
 * Carries a request from a model object to the host application: the int codes identify the
 * request, the public fields carry its arguments, flags and callbacks, and send delivers the whole
 * object to a handler. The handler is the component's handleCommand when a component is attached,
 * otherwise csiTaskManager.handleCommand. Its string-to-string dictionary comes back as the
 * result. getResult reads single entries from that dictionary, turning a null dictionary, a
 * missing key or a null value into "". A caller creates the request, fills cmd and the fields that
 * code needs, calls send and then reads results by key.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// richiesta con cui un oggetto del modello parla con l'applicazione ospite:
    /// codice comando (cmd), dati della richiesta e gestore (component.handleCommand) che la esegue
    /// </summary>
    public partial class csiActionCommand
    {
        #region codici comando
        // codici con numero scritto nel codice dei chiamanti
        public const int CSI_LIST_EDIT = 1;
        /// <summary>
        /// This first group keeps fixed, non-contiguous values (1, 3, 5, 6, 17 and so on) because
        /// callers write the numbers directly. csiActivity, for instance, sends cmd 54, which is
        /// CSI_LIST_EDIT_FROM_LINK, so changing a value here silently changes what those calls
        /// request.
        /// </summary>
        public const int CSI_ACTION_EDIT_DOCUMENT = 3;
        /// <summary>
        /// DRAW is also reached through commands.ot_draw, so both names mean 5.
        /// </summary>
        public const int DRAW = 5;
        public const int CSI_ACTION_EDIT_OBJECT = 6;
        public const int EXEC_METHOD = 17;
        public const int CSI_ACTION_SHOW_WARNINGS = 18;
        public const int CSI_ACTION_PRINT_OBJECT = 27;
        public const int CSI_ACTION_EDIT_PARAMETERS_OBJECT = 30;
        public const int CSI_ACTION_SHOW_WEB_PAGE = 48;
        public const int CSI_LIST_EDIT_FROM_LINK = 54;
        public const int CSI_ACTION_EDIT_ENTITY = 57;
        public const int CSI_ACTION_EDIT_INTERNAL_TEXT = 95;
        public const int CSI_LIST_EDIT_FROM_FIELD = 110;

        // altri codici (numeri liberi)
        public const int CSI_MODEL_DEVELOP = 300;
        /// <summary>
        /// From 300 upward the codes run without gaps, one per constant, up to 451. A new code
        /// takes the next free number, since a repeated number makes two requests identical to
        /// whoever reads cmd.
        /// </summary>
        public const int CSI_MODEL_OPEN = 301;
        public const int CSI_MODEL_NEW_COMPONENT = 302;
        public const int CSI_MODEL_NEW_SISTEMA_INTEGRATO = 303;
        public const int CSI_ARCHIVIO_OPEN = 304;
        public const int CSI_ARCHIVIO_LINK = 305;
        public const int CSI_MODEL_OPEN_DEFAULT = 306;
        public const int CSI_MODEL_SAVE_DEFAULT = 307;
        public const int CSI_LIST_EDIT_FROM_FAVORITE = 308;
        public const int CSI_LIST_EDIT_WITH_FATHER_FOCUS = 309;
        public const int CSI_LIST_EDIT_SELECTION = 310;
        public const int CSI_OPERATOR_DEFINE = 311;
        public const int CSI_OPERATOR_UNDEFINE = 312;
        public const int CSI_LIST_ADD = 313;
        public const int CSI_LIST_MODIFY = 314;
        public const int CSI_ACTION_DELETE_OBJECT = 315;
        public const int CSI_ACTION_DELETE_CHILDREEN = 316;
        public const int CSI_ACTION_COPY_CHILDREEN = 317;
        public const int CSI_LIST_REMOVE = 318;
        public const int CSI_LIST_MOVE_TO = 319;
        public const int CSI_LINK_NEW = 320;
        public const int CSI_LINK_MOVE_TO = 321;
        public const int CSI_LINK_REMOVE = 322;
        public const int CSI_LINK_COPY = 323;
        public const int CSI_LINK_PASTE = 324;
        public const int CSI_LINK_COPY_AS_CHILDREEN = 325;
        public const int CSI_LINK_PASTE_AS_CHILDREEN = 326;
        public const int CSI_OBJECT_NEW = 327;
        public const int CSI_OBJECT_NEW_INTERNAL = 328;
        public const int CSI_OBJECT_INFO = 329;
        public const int CSI_ACTION_EDIT_SUBTIPOLOGIE_OBJECT = 330;
        public const int CSI_ACTION_EDIT_TIPOLOGIA_OBJECT = 331;
        public const int CSI_ACTION_SHELL_COMMAND = 332;
        public const int CSI_ACTION_EXECUTE_SERVICE = 333;
        public const int CSI_ACTION_EXECUTE_PROCESS = 334;
        public const int CSI_ACTION_EXECUTE_PROCESS_INFO = 335;
        public const int CSI_ACTION_EXECUTE_PROCESS_I = 336;
        public const int CSI_ACTION_EXECUTE_PROCESS_II = 337;
        public const int CSI_ACTION_EXECUTE_PROCESS_S = 338;
        public const int CSI_ACTION_EXECUTE_PROCESS_IS = 339;
        public const int CSI_ACTION_EXECUTE_PROCESS_SS = 340;
        public const int CSI_ACTION_CALCULATE_PROCESS = 341;
        public const int CSI_ACTION_CALCULATE_NETWORKS = 342;
        public const int CSI_ACTION_CALCULATE_ABS = 343;
        public const int CSI_ACTION_CALCULATE_NCNM = 344;
        public const int CSI_ACTION_INTERSECT = 345;
        public const int CSI_ACTION_BUFFER = 346;
        public const int CSI_ACTION_ANALIZE_ADJ = 347;
        public const int CSI_ACTION_SIMUL_PLAYER = 348;
        public const int CSI_ACTION_SIMUL_GRAPH = 349;
        public const int CSI_ACTION_SHOW_HTML = 350;
        public const int CSI_ACTION_SHOW_HTML_HELP_COMMAND = 351;
        public const int CSI_ACTION_SHOW_HELP_COMMAND = 352;
        public const int CSI_ACTION_SHOW_ABOUT = 353;
        public const int CSI_ACTION_SHOW_LICENSE = 354;
        public const int CSI_ACTION_SHOW_VER = 355;
        public const int CSI_ACTION_SHOW_FORM = 356;
        public const int CSI_ACTION_SHOW_STRING_EDITOR = 357;
        public const int CSI_ACTION_SHOW_STRING_EDITOR_TO_PROPERTY = 358;
        public const int CSI_ACTION_SHOW_LIST_EDITOR = 359;
        public const int CSI_ACTION_SHOW_NUMBER_EDITOR = 360;
        public const int CSI_ACTION_SHOW_DATE_EDITOR = 361;
        public const int CSI_ACTION_SHOW_DATERANGE_EDITOR = 362;
        public const int CSI_ACTION_SHOW_RIF_SPATIAL_EDITOR = 363;
        public const int CSI_ACTION_CREATE_TASK = 364;
        public const int CSI_ACTION_MODIFY_TASK = 365;
        public const int CSI_ACTION_SHOW_DATA_VIEW = 366;
        public const int CSI_ACTION_CADSERVICE = 367;
        public const int CSI_ACTION_SHOW_LINK_LIST = 368;
        public const int CSI_ACTION_HANDLE_FILE_CSIPINPAD = 369;
        public const int CSI_ACTION_HANDLE_TABLET_SIGNATURE = 370;
        public const int CSI_ACTION_HANDLE_TABLET_SIGNATURE_RETURN = 371;
        public const int CSI_ACTION_PRINT_SELECTED_LAYERS = 372;
        public const int CSI_ACTION_ERROR = 373;
        public const int CSI_ACTION_INFO = 374;
        public const int CSI_ACTION_COMPLETED = 375;
        public const int CSI_ACTION_PRINT_LIST = 376;
        public const int CSI_ACTION_PRINT_PROCESSO = 377;
        public const int CSI_LIST_USER_PASSW_ADD = 378;
        public const int CSI_LIST_USER_PASSW_FIND = 379;
        public const int CSI_LIST_USER_PASSW_MOD = 380;
        public const int CSI_LIST_USER_PASSW_DEL = 381;
        public const int CSI_PASSW_QUERY = 382;
        public const int CSI_ACTION_INFO2 = 383;
        public const int CSI_POPUP_QUERY = 384;
        public const int CSI_ACTION_EXPLORE_SUBTIPOLOGIE = 385;
        public const int CSI_ACTION_LINE_TIPOLOGIA_EDIT = 386;
        public const int CSRI_ACTION_EXECUTE_PROCESS = 387;
        public const int CSRI_ACTION_EXECUTE_PROCESS_II = 388;
        public const int CSRI_ACTION_CALCULATE_PROCESS = 389;
        public const int CSI_ACTION_SIMUL_PLAYER_PROCESS = 390;
        public const int CSI_ACTION_SIMUL_GRAPH_PROCESS = 391;
        public const int CSRI_ACTION_EXECUTE_PROCESS_S = 392;
        public const int CSRI_ACTION_EXECUTE_PROCESS_S_SS = 393;
        public const int CSRI_ACTION_EXECUTE_PROCESS_II_S = 394;
        public const int CSI_ACTION_PRINT_ELABORATO = 395;
        public const int CSRI_ACTION_PRINT_PROCESS = 396;
        public const int CSI_ACTION_SHOW_OBJECT_IN_VIEW = 397;
        public const int CSI_ACTION_SHOW_DATA_REPORTS = 398;
        public const int CSI_ACTION_PRINT_REPORT_OBJECT = 399;
        public const int CSI_ACTION_EXTERNAL_ROUTINE = 400;
        public const int CSI_ACTION_SELECT_SELECTION = 401;
        public const int CSI_ACTION_EXPLORE_RESOURCE = 402;
        public const int CSI_ACTION_EDIT_MEDIA = 403;
        public const int CSRI_NEW_GRAPH_OBJECT = 404;
        public const int CSRI_NEW_GRAPH_OBJECT_ALIAS = 405;
        public const int CSRI_NEW_SO_GES_EDI_MOD = 406;
        public const int CSRI_NEW_SO_IND_MOD = 407;
        public const int CSRI_NEW_SO_GES_ACQ_NET = 408;
        public const int CSRI_NEW_SO_GIS_FGN_NET = 409;
        public const int CSI_ACTION_SEND_MAIL_SELECTION_OBJECT = 410;
        public const int CSI_ACTION_EDIT_OBJECT_OPTIONS = 411;
        public const int CSI_ACTION_SELECT_TYPE = 412;
        public const int CSI_GET_FLAG_QUERY = 413;
        public const int CSI_ACTION_EDIT_FOLDER = 414;
        public const int CSI_ACTION_EXPORT_CAD = 415;
        public const int CSI_ACTION_IMPORT_CAD = 416;
        public const int CSI_MODEL_SET_DEFAULT_OBJECT_PROPERTY = 417;
        public const int CSI_MODEL_GET_VER_APP = 418;
        public const int CSI_MODEL_GET_INFO_APP = 419;
        public const int CSI_MODEL_GET_URL_APP = 420;
        public const int CSI_MODEL_GET_LAYER_APP = 421;
        public const int CSI_MODEL_GET_EXTENTS_APP = 422;
        public const int CSI_ACTIVE_DOMAIN = 423;
        public const int CSI_MODEL_SAVE_SCREENSHOT = 424;
        public const int CSI_MODEL_ADD_TODAY_DIARIO_LAVORI = 425;
        public const int CSI_MODEL_ADD_BOOKMARK = 426;
        public const int CSI_MODEL_SET_BOOKMARK = 427;
        public const int CSI_MODEL_IMAGE_VIEWER = 428;
        public const int CSI_ACTION_EDIT_GRAPHQUERY = 429;
        public const int CSI_ACTION_EDIT_OBJECT_INCLUDE = 430;
        public const int CSI_ACTION_SELECT_OBJECTS = 431;
        public const int CSI_ACTION_ADVANCED_IMPORT_CAD = 432;
        public const int CSI_ACTION_ADVANCED_EXPORT_CAD = 433;
        public const int CSI_ACTION_EXECUTE_DATALINK = 434;
        public const int CSI_ACTION_EXECUTE_MESSAGE_PUT = 435;
        public const int CSI_ACTION_EXECUTE_MESSAGE_GET = 436;
        public const int CSI_ACTION_EXPORT_EXCEL = 437;
        public const int CSI_ACTION_REFRESH_CUSTOMER_USER = 438;
        // richieste all'ospite senza caso nel gestore da console
        public const int CSI_ACTION_OPEN_FILE_DIALOG = 439;
        public const int CSI_ACTION_SAVE_FILE_DIALOG = 440;
        public const int CSI_ACTION_SHOW_DATA_SHEET = 441;
        public const int CSI_ACTION_SHOW_WIZARD = 442;
        public const int CSI_ACTION_SHOW_TREE_VIEW = 443;
        public const int CSI_ACTION_SHOW_CAD = 444;
        public const int CSI_ACTION_REDRAW = 445;
        public const int CSI_ACTION_GET_POINT = 446;
        public const int CSI_ACTION_CREATE_SURFACE = 447;
        public const int CSI_ACTION_SET_SIMULATION = 448;
        public const int CSI_ACTION_SIMULATION_REFRESH = 449;
        public const int CSI_ACTION_SHOW_CALC = 450;
        public const int CSI_ACTION_SELECT_OBJECT_EDITOR = 451;

        /// <summary>azione inviata all'oggetto da CSI_MODEL_DEVELOP: calcolo (act_Calculate)</summary>
        public const int CSI_ACT_EXEC = 1000;

        // sinonimi usati dagli oggetti
        public const int PROPERTY = CSI_ACTION_EDIT_OBJECT;
        /// <summary>
        /// Synonyms carry the same number as their target, so code that compares cmd cannot tell,
        /// for example, cmd_listview from CSI_LIST_EDIT: both arrive as 1.
        /// </summary>
        public const int cmd_vista_dati = CSI_LIST_EDIT;
        public const int cmd_listview = CSI_LIST_EDIT;
        public const int cmdEditData = CSI_LIST_EDIT;
        public const int _csi_ListData = CSI_LIST_EDIT;
        public const int EDIT_New = CSI_LIST_EDIT;
        public const int cmdOnClick = CSI_LIST_EDIT;
        /// <summary>
        /// _csi_ShowTemplate resolves to 30, while PROPERTY above resolves to 6; neither adds a new
        /// code.
        /// </summary>
        public const int _csi_ShowTemplate = CSI_ACTION_EDIT_PARAMETERS_OBJECT;
        /// <summary>nuovo oggetto grafico puntuale nella vista cad (target)</summary>
        public const int cmd_addObject = 8;
        /// <summary>modo della richiesta: griglia dati</summary>
        public const int commandNOOP = 0;
        /// <summary>
        /// ICO_DataSheet is 345 and IMG_Calc is 300, the same numbers as CSI_ACTION_INTERSECT and
        /// CSI_MODEL_DEVELOP, so only the context in which the number is read keeps them apart.
        /// </summary>
        public const int ICO_Chart = 250;
        public const int ICO_DataSheet = 345;
        public const int IMG_Calc = 300;

        /// <summary>
        /// Enum members tied to constants cast back to the same int, so (int)eAction.ListActivity
        /// is 54 and can be stored in cmd. Members given literal numbers, such as List.Results = 1,
        /// match codes by value only.
        /// </summary>
        public enum eAction { List = CSI_LIST_EDIT, ListActivity = CSI_LIST_EDIT_FROM_LINK }
        public enum evCommand { cmReportList = CSI_LIST_EDIT, cmProperty = CSI_ACTION_EDIT_OBJECT }
        public enum evMode { cmDataListView = 0 }
        public enum Menu { List = CSI_LIST_EDIT }
        public enum List { Data = 0, Results = 1, DataResults = 2 }
        public enum _ENUMLibraryAction { objEdit = CSI_LIST_EDIT, createFromTool = 2 }
        public enum commands { command = 0, ot_list2 = CSI_LIST_EDIT, ot_draw = DRAW }
        public enum tipoCmd { SHOW_CHILD = CSI_LIST_EDIT, EDIT_PARENT = CSI_ACTION_EDIT_OBJECT }
        public enum confGridRows { modeGridShowLine = 0 }
        public enum actionMode { act_List = 0 }
        public enum Commands { OpenFile = 1, OpenExternalFile = CSI_ACTION_EDIT_DOCUMENT }
        public enum COMMAND { SHOWDLG = CSI_ACTION_EDIT_OBJECT }
        /// <summary>
        /// Cmds.New is 8, the value of cmd_addObject, which no named command code above uses.
        /// </summary>
        public static class Cmds { public const int New = cmd_addObject; }
        #endregion

        #region dati della richiesta
        /// <summary>
        /// cmd holds one of the codes above. Its default 0 equals commandNOOP and none of the
        /// command constants.
        /// </summary>
        public int cmd = 0;
        public int cmd_cad = 0;
        public int action = 0;
        public int ot_type = 0;
        /// <summary>
        /// objID and ot_type name the object a request concerns; csiActivity sets them to its own
        /// ID and csiType for its risks command.
        /// </summary>
        public int objID = 0;
        public int index = 0;
        public int mode = 0;
        public int printmode = 0;
        public int drawmode = 0;
        public int icon = 0;
        public int width = 0;
        public int param1 = 0;
        public int param2 = 0;
        /// <summary>
        /// String fields start as "" rather than null, so a consumer can call Equals or Length on a
        /// field the sender never set. The array fields below start as null and must be checked
        /// before use.
        /// </summary>
        public string param3 = "";
        public string title = "";
        public string name = "";
        public string text = "";
        public string filename = "";
        public string filter = "";
        public string columns = "";
        public string order = "";
        public string link = "";
        public string url = "";
        public string range = "";
        public string menu_group = "";
        public string propertyName = "";
        public string propertyValue = "";
        public string[] list = null;
        /// <summary>
        /// Both scale factors default to 1, the neutral value for a multiplication.
        /// </summary>
        public double scala = 1;
        public double scala2 = 1;
        /// <summary>
        /// sender, view and value are typed object, so the receiving code must cast them back to
        /// whatever the sending code stored there.
        /// </summary>
        public object sender = null;
        public object view = null;
        public IEdsCADView target = null;
        /// <summary>
        /// component decides the handler in send: when it is null, the request goes to
        /// csiTaskManager.handleCommand instead of a component's own handler.
        /// </summary>
        public csiComponent component = null;
        public csiComponent archivio = null;
        public csiObject csiObj = null;
        public csiObject.csiNewObjectRequest req = null;
        public csiObjectMsgLink[] msglist = null;
        public csiVersionInfo vinfo = null;
        public object value = null;
        // flag di vista e di comportamento
        public bool bSend2obj = false;
        public bool bDataEditView = false;
        public bool bDataListView = false;
        public bool bDataTreeView = false;
        public bool bCADView = false;
        /// <summary>
        /// bRefreshView, bMultipleAction and bModal are the only flags that start true. A request
        /// that should not refresh, act on several objects or be modal must clear them explicitly.
        /// </summary>
        public bool bRefreshView = true;
        public bool bNoObjAction = false;
        public bool bListAction = false;
        public bool bMultipleAction = true;
        public bool bRO = false;
        public bool bIsElementoInterno = false;
        public bool bHideParentCombo = false;
        public bool bDisabledMode = false;
        public bool bForceNew = false;
        public bool bModal = true;
        public bool bWait = false;
        // processi da eseguire
        public executeProcessDelegate ep = null;
        public executeProcessDelegateI epI = null;
        public executeProcess2DelegateI ep2I = null;
        public executeProcessDelegateS epS = null;
        public executeProcessDelegateSS epSS = null;
        public executeProcessDelegateIS epIS = null;
        public csiPrintDocument.printDocDelegate pd = null;
        #endregion

        #region costruttori
        /// <summary>
        /// Leaves every field at its default, including a null component, so send routes to the
        /// application handler.
        /// </summary>
        public csiActionCommand()
        {
        }

        /// <summary>
        /// Binds the request to component, whose handler send will use, and records sender. Every
        /// other field keeps its default.
        /// </summary>
        public csiActionCommand(csiComponent component, object sender)
        {
            this.component = component;
            this.sender = sender;
        }
        #endregion

        /// <summary>
        /// consegna la richiesta al gestore del component (senza component: al gestore dell'applicazione, csiTaskManager.handleCommand)
        /// e ne restituisce i risultati (null se non c'è gestore o risposta)
        /// </summary>
        public Dictionary<string, string> send()
        {
            // The choice depends only on whether component is null: when a component is attached,
            // its handleCommand is used.
            csiComponent.handleCommandFunction handler = Object.Equals(component, null) ? csiTaskManager.handleCommand : component.handleCommand;
            // Without a handler the request is not delivered and null is returned. That is the
            // same value a handler may give for no answer, so callers see both cases alike.
            if (Object.Equals(handler, null)) return null;
            // The handler receives the whole request object and may read any field. Its dictionary
            // is returned unchanged and may itself be null.
            return handler(this);
        }

        /// <summary>
        /// valore restituito dal gestore per la chiave, "" se assente
        /// </summary>
        public static string getResult(Dictionary<string, string> results, string key)
        {
            string value;
            // Returns the stored string only when the dictionary exists, holds key and maps it to
            // a non-null value. For example, with {"path": "a.txt"}, "path" yields "a.txt" and
            // "name" yields "". A null key makes TryGetValue throw ArgumentNullException.
            if (!Object.Equals(results, null) && results.TryGetValue(key, out value) && !Object.Equals(value, null)) return value;
            return "";
        }
    }
}
