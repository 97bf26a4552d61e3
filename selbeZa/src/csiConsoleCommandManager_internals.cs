/*
 * Dispatches console action commands. handleCommand resets the shared results dictionary and lets
 * the action's object type veto the command. It then switches on the command code and either calls
 * the matching handler or changes fields of the action for the caller to read. Answers come back
 * either in the returned results dictionary, filled by cases such as the flag query, popup query
 * and application info, or on the action itself, such as newComponent, filter, objID and link.
 * getMapViewerService and getIfcViewerService run helper programs whose key=value output replaces
 * results. The static constructor prepares the tutor sound player and the helper program paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace selbeZa
{
    public partial class csiConsoleCommandManager
    {
        /// <summary>
        /// Shared output of the latest command. handleCommand sets it to null on entry and returns
        /// whatever the handlers left in it, so a caller must copy values out before dispatching
        /// another command.
        /// </summary>
        public static Dictionary<string, string> results = null;
        public static bool bChartOK = false;
        /// <summary>
        /// Must be true for ShowTutor, and for the simulation player command, to show anything.
        /// </summary>
        public static bool bTutor = false;
        /// <summary>
        /// Html or Audio selects how ShowTutor and HideTutor present tutor content; any other value
        /// makes both do nothing.
        /// </summary>
        public static string TutorMode = "";
        /// <summary>
        /// Set to each action as handleCommand starts, before any check, so it also records actions
        /// that the type object vetoes.
        /// </summary>
        public static csiActionCommand lastAction = null;
        /// <summary>
        /// One player serves all tutor audio, so starting a clip stops the one before it.
        /// </summary>
        public static System.Media.SoundPlayer player = null;
        public static string MapViewerPath;
        public static string IfcViewerPath;

        /// <summary>
        /// Runs before the first use of any member of the class, so csiTaskManager.EdsDIR must
        /// already hold the install folder. Both helper programs are expected in their own folders
        /// under it.
        /// </summary>
        static csiConsoleCommandManager()
        {
            player = new System.Media.SoundPlayer();
            MapViewerPath = csiTaskManager.EdsDIR + "\\MapViewer\\MapViewer.exe";
            IfcViewerPath = csiTaskManager.EdsDIR + "\\IfcViewer\\IfcViewer.exe";
        }
       
        /// <summary>
        /// Entry point for every console command. The previous results are dropped first. If the
        /// action names a registered object type, that type's checkActionCommand may return null to
        /// cancel the command, and then null is returned. Otherwise the command code selects one
        /// case, and the returned dictionary is whatever that case left in results, which is null
        /// for cases that store nothing.
        /// </summary>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            csiObject obj=null;
            string filename;
            results = null;
            lastAction = action;
            string path;
            csiActionCommand acAction;
            bool bm = false;
            List<string> objects;
            csiObjectInSelection[] selarray;
            IGroup group;

            if (action.ot_type != 0)
            {
                obj = action.component.getObject(action.ot_type);
                if (!Object.Equals(obj, null))
                {
                    acAction = obj.checkActionCommand(action);
                    // The type object found here stays in obj, so the CSI_OBJECT_NEW cases below
                    // use it without looking it up again.
                    if (Object.Equals(acAction, null)) return results;
                }
            }
            switch (action.cmd)
            {
                case csiActionCommand.CSI_MODEL_DEVELOP:
                    // The development command looks the record up by its ID field and asks it to
                    // run CSI_ACT_EXEC. A missing record does nothing.
                    obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                    if (!Object.Equals(obj, null)) obj.ExecuteAction(action.sender,csiActionCommand.CSI_ACT_EXEC,0,0,"");            
                    break;
                case csiActionCommand.CSI_MODEL_OPEN:
                    // The opened component is handed back through action.component.newComponent,
                    // not through results.
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(action.sender, action.filename, true,true);
                    break;
                case csiActionCommand.CSI_MODEL_NEW_COMPONENT:
                    action.component.newComponent = createNewModel(false);
                    break;
                case csiActionCommand.CSI_MODEL_NEW_SISTEMA_INTEGRATO:
                    action.component.newComponent = createNewModel(true);
                    break;

                case csiActionCommand.CSI_ARCHIVIO_OPEN:
                    // The action title names the archive: it gives the path through
                    // getArchivioPath and is also passed on as the archive name. createComponent
                    // returns an already open component for that path instead of loading it again.
                    action.component.newComponent = createComponent(csiTaskManager.getArchivioPath(action.title), true, action.title);            
                    break;
                case csiActionCommand.CSI_ARCHIVIO_LINK:
                    action.component.newComponent = csiTaskManager.OpenCsiComponent(null, action.filename,false,false);                
                    break;
                case csiActionCommand.CSI_MODEL_OPEN_DEFAULT:
                    // The default model is named default plus the model extension and sits in the
                    // models folder of the module. With module path M\ and extension .ext, that is
                    // M\models\default.ext. Nothing opens when the file is absent.
                    filename = action.component.getModulePath() + @"models\" + "default" + action.component.getModelExt();
                    if (File.Exists(filename)) action.component.newComponent = csiTaskManager.OpenCsiComponent(null, filename, false,false);
                    break;
                case csiActionCommand.CSI_MODEL_SAVE_DEFAULT:

                    try
                    {

                            // Saving the default copies the first active file over the default
                            // model, overwriting it.
                            string fsrc = action.component.getActiveFileName(0);
                            string fdst = action.component.getModulePath() + @"models\" + "default" + action.component.getModelExt();
                            File.Copy(fsrc, fdst, true);

                            // A companion file with .default appended to its name is copied too,
                            // when the source has one.
                            fsrc += ".default";
                            fdst += ".default";
                            if (File.Exists(fsrc)) File.Copy(fsrc, fdst, true);

                    }
                    catch (Exception ex)
                    {
                        // A copy failure, such as a missing source or a locked target, is only
                        // printed to the console, and the command ends normally.
                        Console.WriteLine(ex.Message);
                    }
                    break;

                //LIST
                case csiActionCommand.CSI_LIST_EDIT:
                    // With no type given, the user is asked for an object name, which
                    // getCsiTypeByName maps to a type. A null or empty answer leaves ot_type at 0,
                    // and no editor opens.
                    if (action.ot_type == 0)
                    {
                        string inputString = csiActionCommand.getInputString(action.component, action.sender, "Nome oggetto", "");
                        if (!Object.Equals(inputString, null) && !inputString.Equals("")) action.ot_type = action.component.getCsiTypeByName(inputString);
                    }
                    if (action.ot_type > 0) ShowListEditor(action);
                    break;
                case csiActionCommand.CSI_LIST_EDIT_FROM_FAVORITE:
                    break;
                case csiActionCommand.CSI_LIST_EDIT_WITH_FATHER_FOCUS:
                    break;
                case csiActionCommand.CSI_LIST_EDIT_FROM_LINK:
                    if (action.ot_type > 0)
                    {
                        // The sender must be a csiObject here; any other sender type throws
                        // InvalidCastException out of handleCommand.
                        obj = (csiObject)action.sender;
                        // Limits the list to records whose LINK equals the sender's link. For
                        // example, the filter is LINK='L' when getLink returns L.
                        action.filter = "LINK='" + obj.getLink() + "'";
                        ShowListEditor(action);
                    }
                    break;
                case csiActionCommand.CSI_LIST_EDIT_FROM_FIELD:
                    // action.text names the field to filter on and must not be null. With text F
                    // and sender link name N, the filter becomes F='N'. The sender becomes the
                    // component's current object before the list opens.
                    if (action.ot_type > 0 && !action.text.Equals(""))
                    {
                        obj = (csiObject)action.sender;
                        action.filter = action.text + "='" + obj.getLinkName() + "'";
                        if (action.component != null) action.component.setCurrentObject(obj);
                        ShowListEditor(action);
                    }
                    break;
                case csiActionCommand.CSI_LIST_EDIT_SELECTION:
                    if (action.ot_type > 0)
                    {
                        obj = (csiObject)action.sender;
                        // Shows only the records flagged as selected.
                        action.filter = "selected=True";
                        ShowListEditor(action);
                    }
                    break;
                case csiActionCommand.CSI_OPERATOR_DEFINE:
                case csiActionCommand.CSI_OPERATOR_UNDEFINE:
                    break;
                case csiActionCommand.CSI_LIST_ADD:
                    break;
                case csiActionCommand.CSI_LIST_MODIFY:
                    break;
                case csiActionCommand.CSI_ACTION_DELETE_OBJECT:
                    break;
                case csiActionCommand.CSI_ACTION_DELETE_CHILDREEN:
                    break;
                case csiActionCommand.CSI_ACTION_COPY_CHILDREEN:
                    CopyChildreen(action.sender, action.component, action.ot_type, action.objID);
                    break;
                case csiActionCommand.CSI_LIST_REMOVE:
                    break;
                case csiActionCommand.CSI_LIST_MOVE_TO:
                    break;
                //LINK 
                case csiActionCommand.CSI_LINK_NEW:

                    if (action.ot_type > 0)
                    {
                        // For link-arc types, the action is redirected from the arc to the object
                        // it names. The arc is found, its name is looked up through
                        // csiObjectLink.getCsiObjectByName, and ot_type and objID are replaced
                        // with that object's type and ID. If either lookup fails, the action keeps
                        // its original values.
                        if (action.ot_type == (int)csiTypes.CSI_OT_LINK_ARC)
                        {
                            csiObject obj2 = null;
                            // objID chooses how the arc is found: positive means the value of its
                            // ID field, negative means a position given by its absolute value, and
                            // 0 means position 1. For example, objID -3 takes the third record.
                            if (action.objID > 0) obj2 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                            else if (action.objID < 0) obj2 = action.component.getObject(action.ot_type, Math.Abs(action.objID)); else obj2 = action.component.getObject(action.ot_type, 1);
                            if (obj2 != null)
                            {
                                csiObject lobj = csiObjectLink.getCsiObjectByName(action.component, obj2.getName());
                                if (lobj != null)
                                {
                                    action.ot_type = lobj.csiType();
                                    action.objID = lobj.ID;
                                }
                            }
                        }
                    }

                    break;
                case csiActionCommand.CSI_LINK_MOVE_TO:
                    break;
                case csiActionCommand.CSI_LINK_REMOVE:
                    break;
                case csiActionCommand.CSI_LINK_COPY:
                    break;
                case csiActionCommand.CSI_LINK_PASTE:
                    break;
                case  csiActionCommand.CSI_LINK_COPY_AS_CHILDREEN:
                    // Stores the sender's link in action.link for the caller; the sender must be a
                    // csiObject.
                    path = ((csiObject)action.sender).getLink();
                    action.link=path;
                    break;
                case csiActionCommand.CSI_LINK_PASTE_AS_CHILDREEN:
                    break;
                case csiActionCommand.CSI_OBJECT_NEW:
                    // A type with its own way of creating objects handles the request here.
                    // Otherwise bForceNew is set on the action for the caller to act on.
                    if (obj != null && obj.isAlternativeNew()) obj.onAlternativeNewObject();
                    else
                    {

                        action.bForceNew = true;
                    }


                    break;
                case csiActionCommand.CSI_OBJECT_NEW_INTERNAL:
                    // The internal variant only serves types with an alternative creation path and
                    // leaves the action unchanged otherwise.
                    if (obj != null && obj.isAlternativeNew()) obj.onAlternativeNewObject();
                    break;
               case csiActionCommand.CSI_OBJECT_INFO:
                    break;
                //EDITOR
                case csiActionCommand.CSI_ACTION_EDIT_DOCUMENT:
                    ShowDocumentEditor(action.component, action.filename, action.bWait);
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_INTERNAL_TEXT:
                    ShowInternalTextEditor(action.component, action.filename);
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_PARAMETERS_OBJECT:
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_SUBTIPOLOGIE_OBJECT:
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_TIPOLOGIA_OBJECT:
                    break;
                //PROCESS
                case csiActionCommand.CSI_ACTION_SHELL_COMMAND:
                    // param3 carries the command-line arguments for the program named in
                    // action.filename.
                    ShellCommand(action.component, action.filename, action.param3,action.bWait);
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_SERVICE:
                    // The action title is the service name, which LaunchIfcService maps to its
                    // numeric code.
                    LaunchIfcService(action.component, action.title);
                    break;

                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS:
                    // For a typed action with objID 0 or less, objID is turned from a position
                    // into a real ID: 0 means the first record, and a negative value means the
                    // record at its absolute position. The position must lie between 1 and
                    // getDataCount for the type. With objID -3 and 5 records, objID becomes the ID
                    // of the third record, while -7 leaves it unchanged.
                    if (action.ot_type != 0) if (action.objID <= 0) {
                            int lobjID = 1;
                            if (action.objID<0) lobjID = Math.Abs(action.objID);
                            if (lobjID > 0 && lobjID <= action.component.getDataCount(action.ot_type)){ 
                                csiObject cobj = action.component.getObject(action.ot_type, lobjID);
                                if (cobj != null) action.objID = cobj.ID;
                            }
                        }
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_INFO:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_I:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_II:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_S:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_IS:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_PROCESS_SS:
                    break;
                case csiActionCommand.CSI_ACTION_CALCULATE_PROCESS:
                    break;
                case csiActionCommand.CSI_ACTION_CALCULATE_NETWORKS:
                    break;
                case csiActionCommand.CSI_ACTION_CALCULATE_ABS:
                    break;
                case csiActionCommand.CSI_ACTION_CALCULATE_NCNM:
                    break;
                case csiActionCommand.CSI_ACTION_INTERSECT:
                    break;
                case csiActionCommand.CSI_ACTION_BUFFER:
                    break;
                case csiActionCommand.CSI_ACTION_ANALIZE_ADJ:
                    break;

                case csiActionCommand.CSI_ACTION_SIMUL_PLAYER:
                    // The simulation player command shows the tutor content named by filename when
                    // tutoring is on.
                    if (bTutor) ShowTutor(action.sender, action.filename, action.bModal);
                    break;
                case csiActionCommand.CSI_ACTION_SIMUL_GRAPH:
                    // The simulation graph command hides the tutor content.
                    HideTutor(action.sender);
                    break;
                
                    
                case csiActionCommand.CSI_ACTION_SHOW_HTML:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_HTML_HELP_COMMAND:
                    ShowHtml(action.sender, action.component, action.filename);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_HELP_COMMAND:
                    // The help page is found from the object in csiObj and the key in text.
                    ShowHelpCommand(action.sender, action.component, action.csiObj, action.text);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_ABOUT:
                    ShowAbout(action.sender, action.component);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_LICENSE:
                    ShowLicense(action.sender, action.component,action.vinfo);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_VER:
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_FORM:
                    ShowForm(action.component, action.filename, action.title);
                    break;
                //pannelli simil-exe
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR:
                    TextEditor(action);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR_TO_PROPERTY:
                    // The property is written only when GetInputString reports a results
                    // dictionary and propertyName is non-empty. The target record is found by its
                    // ID field, and the value is the stringa entry.
                    if (GetInputString(action)&&!action.propertyName.Equals(""))
                    {
                        csiObject obj3 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                        if (!Object.Equals(obj3, null) && !Object.Equals(results, null))
                        {
                            string s= "";
                            if (results.TryGetValue("stringa", out s))
                            {
                                try
                                {
                                    // A rejected value is printed to the console instead of ending
                                    // the command.
                                    obj3.setVar(action.propertyName,s);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);
                                }
                            }
                        }
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_LIST_EDITOR:
                    // action.width must be something Convert.ToInt32 can convert, or the exception
                    // leaves handleCommand.
                    GetInputList(action.component, action.title, action.list, action.text, Convert.ToInt32(action.width));
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR:
                    GetInputNumber(action.component, action.title, action.range, action.text, Convert.ToInt32(action.width));
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_DATE_EDITOR:
                    // Follows the same flow as the string editor, but the value is read from the
                    // data entry.
                    if (GetInputDate(action)&&!action.propertyName.Equals(""))
                    {
                        csiObject obj4 = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                        if (!Object.Equals(obj4, null) && !Object.Equals(results, null))
                        {
                            string s= "";
                            if (results.TryGetValue("data", out s))
                            {
                                try
                                {
                                    obj4.setVar(action.propertyName,s);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex.Message);
                                }
                            }
                        }
                    }
                    break;
                    case csiActionCommand.CSI_ACTION_SHOW_DATERANGE_EDITOR:
                    GetInputDateRange(action.component, action.title);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_RIF_SPATIAL_EDITOR:
                    // The spatial reference editor is given the fixed title Traslazione.
                    GetRifInfo(action.component, "Traslazione");
                    break;
                case csiActionCommand.CSI_ACTION_CREATE_TASK:
                    break;
                case csiActionCommand.CSI_ACTION_MODIFY_TASK:
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_DATA_VIEW:
                    break;
                case csiActionCommand.CSI_ACTION_CADSERVICE:
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_WARNINGS:
                    ShowWarnings(action.sender, action.component, action.title, action.msglist);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_LINK_LIST:
                    ShowLinkList(action.sender, action.component, action.title, action.msglist);
                    break;
                case csiActionCommand.CSI_ACTION_HANDLE_FILE_CSIPINPAD:
                    break;
                case csiActionCommand.CSI_ACTION_HANDLE_TABLET_SIGNATURE:
                    break;
                case csiActionCommand.CSI_ACTION_HANDLE_TABLET_SIGNATURE_RETURN:
                    break;

                case csiActionCommand.CSI_ACTION_PRINT_SELECTED_LAYERS:
                    break;

                case csiActionCommand.CSI_ACTION_ERROR:
                    // Errors are only reported on the console.
                    Console.WriteLine(action.title + " Errore");
                    break;
                case csiActionCommand.CSI_ACTION_INFO:
                    break;
                case csiActionCommand.CSI_ACTION_COMPLETED:
                    break;
                case csiActionCommand.CSI_ACTION_PRINT_OBJECT:
                    PrintObject(action.sender, action.component,action.ot_type,action.objID,action.mode);
                    break;
                case csiActionCommand.CSI_ACTION_PRINT_LIST:
                    
                    PrintObjectList(action.sender, action.component, action.ot_type, action.filter, action.mode);
                    break;
                    case csiActionCommand.CSI_ACTION_PRINT_PROCESSO:
                    break;

                case csiActionCommand.CSI_LIST_USER_PASSW_ADD:
                    break;
                case csiActionCommand.CSI_LIST_USER_PASSW_FIND:
                    break;
                case csiActionCommand.CSI_LIST_USER_PASSW_MOD:
                    break;
                case csiActionCommand.CSI_LIST_USER_PASSW_DEL:
                    break;
                case csiActionCommand.CSI_PASSW_QUERY:
                    break;
                case csiActionCommand.CSI_ACTION_INFO2:
                    if (action.name.Equals("")) Console.WriteLine(action.title + " Informazioni"); else Console.WriteLine(action.title + " " + action.name);
                    break;
                case csiActionCommand.CSI_POPUP_QUERY:
                    // The query prints the title, reads one console line, and stores Query as 1
                    // when ExtStrings.existsString matches the answer against the listed
                    // yes-words, otherwise 0. This case creates results itself, so the caller
                    // always receives a dictionary.
                    results = new Dictionary<string, string>();
                    Console.Write(action.title);
                    string aAnswer = Console.ReadLine();
                    if (ExtStrings.existsString(aAnswer,"si;Si;SI;YES;Yes;yes;1")) results.Add("Query", "1");
                    else results.Add("Query", "0");
                    break;
                //apertura finestra...
                case csiActionCommand.CSI_ACTION_EDIT_OBJECT:
                    // The parameters editor opens only for a positive type and a positive ID.
                    if (action.ot_type > 0)
                    {
                        if (action.objID > 0)
                        {
                            ShowParametersEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                        }
                    }
                    break;
                case csiActionCommand.CSI_ACTION_EXPLORE_SUBTIPOLOGIE:
                    ShowSubTipologieEditor(action.sender, action.component, action.title, action.ot_type, action.objID);
                    break;
                case csiActionCommand.CSI_ACTION_LINE_TIPOLOGIA_EDIT:
                    EditTipologia(action.sender, action.component, action.ot_type, action.objID);
                    break;
                //processo...
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS:
                    ExecuteProcess(action.sender, action.component, action.title, action.ep);
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II:
                    ExecuteProcessI(action.sender, action.component, action.title, action.epI, action.param1);
                    break;
                case csiActionCommand.CSRI_ACTION_CALCULATE_PROCESS:
                    CalculateProcess(action.sender, action.component, action.title, action.ep2I, action.param1);
                    break;
                case csiActionCommand.CSI_ACTION_SIMUL_PLAYER_PROCESS:
                    SimulPlayer(action.sender, action.component, action.title);
                    break;
                case csiActionCommand.CSI_ACTION_SIMUL_GRAPH_PROCESS:
                    SimulGraph(action.sender, action.component, action.title);
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S:
                    ExecuteProcessS(action.sender, action.component, action.title, action.epS, action.param3);
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S_SS:
                    ExecuteProcessSS(action.sender, action.component, action.title, action.epSS, action.param3);
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II_S:
                    ExecuteProcessIS(action.sender, action.component, action.title, action.epIS, action.param1, action.param3);
                    break;
                //stampa...
                case csiActionCommand.CSI_ACTION_PRINT_ELABORATO:
                    break;
                case csiActionCommand.CSRI_ACTION_PRINT_PROCESS:
                    PrintProcess(action.sender, action.component, action.title, action.filename, action.pd, action.printmode);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_OBJECT_IN_VIEW:
                    action.component.SelectObjectInViews(action.ot_type, action.objID);
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_DATA_REPORTS:
                    break;
                case csiActionCommand.CSI_ACTION_PRINT_REPORT_OBJECT:
                    break;
                case csiActionCommand.CSI_ACTION_EXTERNAL_ROUTINE:
                    break;
                //insieme
                case csiActionCommand.CSI_ACTION_SELECT_SELECTION:
                    // The sender must be an IGroup. If the group returns no element array, the
                    // command returns null at once.
                    group = (IGroup)action.sender;
                    objects = new List<string>();
                    selarray = group.getElements();
                    if (selarray == null) return null;
                    // The index runs from 1 to Length and reads element i - 1, so every element's
                    // link is collected in order.
                    for (int i = 1; i <= selarray.Length; i++)
                        objects.Add(selarray[i - 1].getLink());
                    // The links are stored as the component selection named l1, and the same name
                    // is passed to the data editor so it shows that selection.
                    action.component.addSelection("l1", objects);
                    ShowDataEditorViewSection(group, action.component, "l1");
                    break;
                case csiActionCommand.CSI_ACTION_EXPLORE_RESOURCE:
                    ShowImage(action.sender, action.component, action.filename);
                    break;

                case csiActionCommand.CSI_ACTION_EDIT_MEDIA:
                    ShowMedia(action.sender, action.component, action.url);
                    break;


                case csiActionCommand.CSRI_NEW_GRAPH_OBJECT:
                    // action.view must implement IEdsCADView and action.sender must be a
                    // csiObject, or the casts throw before the handler's own try block.
                    NewGraphObject((IEdsCADView)(action.view), action.component, action.ot_type, (csiObject)action.sender, action.action);
                    break;
                case csiActionCommand.CSRI_NEW_GRAPH_OBJECT_ALIAS:
                    NewGraphObjectAlias((IEdsCADView)(action.view), action.component, action.ot_type, (csiObject)action.sender, action.action);
                    break;
                case csiActionCommand.CSRI_NEW_SO_GES_EDI_MOD:
                    NewEdiMod((IEdsCADView)(action.view), action.component, action.filter);
                    break;
                case csiActionCommand.CSRI_NEW_SO_IND_MOD:
                    NewBuildMod((IEdsCADView)(action.view), action.component, action.filter);
                    break;
                case csiActionCommand.CSRI_NEW_SO_GES_ACQ_NET:
                    NewAcqNet((IEdsCADView)(action.view), action.component, action.filter);
                    break;
                case csiActionCommand.CSRI_NEW_SO_GIS_FGN_NET:
                    NewFgnNet((IEdsCADView)(action.view), action.component, action.filter);
                    break;

                case csiActionCommand.CSI_ACTION_SEND_MAIL_SELECTION_OBJECT:
                    ShowSendMail(action.sender, action.component,"selected");
                    break;

                //altro

                case csiActionCommand.CSI_ACTION_EDIT_OBJECT_OPTIONS:
                    ShowObjectOptions(action.sender, action.component, action.ot_type, action.objID);
                    break;

                case csiActionCommand.CSI_ACTION_SELECT_TYPE:
                    // Answers with the chosen type under the key Tipo.
                    results = new Dictionary<string, string>();
                    results.Add("Tipo", SelectType(action));
                    break;

                case csiActionCommand.CSI_ACTION_EDIT_ENTITY:
                    ShowModelEditor(action);
                    break;

                case csiActionCommand.CSI_ACTION_SHOW_WEB_PAGE:
                    ShowWebPage(action.sender, action.component, action.title, action.filename);
                    break;

                case csiActionCommand.CSI_GET_FLAG_QUERY:

                    // The answer is Flag set to 1 or 0. results is created even when no
                    // application object exists, and the flag is then 0.
                    bm = false;
                    results = new Dictionary<string, string>();
                    if (!Object.Equals(csiTaskManager.app, null)) { 
                        // A positive index selects a numbered flag. Otherwise text is the flag
                        // name and must be non-empty, because its first character is read.
                        if (action.index > 0) bm = (csiTaskManager.app.getFlag(action.index));
                        else if (action.text[0]== '$')
                        {
                            // Names starting with $ are special flags that depend on the
                            // component's model extension, and an unknown $ name leaves the flag
                            // at 0. Any other name goes to getFlag by name.
                            if (action.text.Equals("$AdvancedImportCAD")) bm = csiTaskManager.app.getFlagAdvancedImportCAD(action.component.getModelExt());
                            else if (action.text.Equals("$AdvancedExportCAD")) bm = csiTaskManager.app.getFlagAdvancedExportCAD(action.component.getModelExt());
                            else if (action.text.Equals("$ExportAdvancedComputo")) bm = csiTaskManager.app.getFlagAdvancedComputo(action.component.getModelExt());
                            else if (action.text.Equals("$ImportGIS")) bm = csiTaskManager.app.getFlagImportGIS(action.component.getModelExt());
                            else if (action.text.Equals("$ExportGIS")) bm = csiTaskManager.app.getFlagExportGIS(action.component.getModelExt());
                            else if (action.text.Equals("$ImportExcel")) bm = csiTaskManager.app.getFlagImportExcel(action.component.getModelExt());
                            else if (action.text.Equals("$ExportExcel")) bm = csiTaskManager.app.getFlagExportExcel(action.component.getModelExt());
                            else if (action.text.Equals("$DTM")) bm = csiTaskManager.app.getFlagDTM(action.component.getModelExt()); 
                        }
                        else bm = csiTaskManager.app.getFlag(action.text);
                    }
                    if(bm)results.Add("Flag","1");
                    else results.Add("Flag","0");

                    break;

                case csiActionCommand.CSI_ACTION_EDIT_FOLDER:
                    ShowDataExplorer(action.sender, action.component, action.title);

                    break;
                case csiActionCommand.CSI_ACTION_EXPORT_CAD:
                case csiActionCommand.CSI_ACTION_IMPORT_CAD:
                    break;
               case csiActionCommand.CSI_MODEL_SET_DEFAULT_OBJECT_PROPERTY:
                    // Passes the property name and value for ot_type on to
                    // csiActionCommand.SetDefaultObjectProperty.
                    csiActionCommand.SetDefaultObjectProperty(action.component, action.sender,action.ot_type,action.propertyName,action.propertyValue);
                   break;
                case csiActionCommand.CSI_MODEL_GET_VER_APP:
                    GetAppVersion(action.component, action.mode);
                    break;
                case csiActionCommand.CSI_MODEL_GET_INFO_APP:
                    GetAppInfo(action.component);
                    break;
                case csiActionCommand.CSI_MODEL_GET_URL_APP:
                    GetAppUrl(action.component);
                    break;
                case csiActionCommand.CSI_MODEL_GET_LAYER_APP:
                    GetLayers(action.component, action.filename);
                    break;
                case csiActionCommand.CSI_MODEL_GET_EXTENTS_APP:
                    GetExtends(action.component, action.filename);
                    break;
                case csiActionCommand.CSI_ACTIVE_DOMAIN:

                    // Makes the action's component the active domain of csiTaskManager.
                    csiTaskManager.activeDomain = action.component;

                    break;
                case csiActionCommand.CSI_MODEL_SAVE_SCREENSHOT:
                    break;
                case csiActionCommand.CSI_MODEL_ADD_TODAY_DIARIO_LAVORI:
                    break;
                case csiActionCommand.CSI_MODEL_ADD_BOOKMARK:
                    break;
                case csiActionCommand.CSI_MODEL_SET_BOOKMARK:
                    break;
                case csiActionCommand.CSI_MODEL_IMAGE_VIEWER:
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_GRAPHQUERY:
                    break; 
                
                case csiActionCommand.CSI_ACTION_EDIT_OBJECT_INCLUDE:
                    ShowIncludeObjectsEditor(action);
                    break;
                case csiActionCommand.CSI_ACTION_SELECT_OBJECTS:
                    ShowSelectObjectsEditor(action);
                    break;
                case csiActionCommand.CSI_ACTION_ADVANCED_IMPORT_CAD:
                    // Option 1 is used for advanced CAD import and option 2 for advanced CAD
                    // export. Nothing happens when csiCadInfo holds no CAD view.
                    if (csiCadInfo.cadView != null) csiCadInfo.cadView.changeCADOptions(1);
                    break;
                case csiActionCommand.CSI_ACTION_ADVANCED_EXPORT_CAD:
                    if (csiCadInfo.cadView != null) csiCadInfo.cadView.changeCADOptions(2);
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_DATALINK:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_MESSAGE_PUT:
                    break;
                case csiActionCommand.CSI_ACTION_EXECUTE_MESSAGE_GET:
                    break;
                case csiActionCommand.CSI_ACTION_EXPORT_EXCEL:
                    ExportExcel(action);
                    break;
                case csiActionCommand.CSI_ACTION_REFRESH_CUSTOMER_USER:
                    break;
                default:
                    break;
            }
            // This is null unless the chosen case, or a handler it called, created results.
            return results;
        }
        /// <summary>
        /// Turns helper-program output into results. Carriage returns are removed, the text is
        /// split into lines, and each line with exactly one equals sign becomes a key and a value.
        /// For the lines a=1, b=2=3 and an empty line, results holds only a=1. results is replaced
        /// even when no line qualifies, leaving it empty.
        /// </summary>
        private static void getResultsByMapString(string map)
        {
            string[] lines = map.Replace("\r", "").Split('\n');
            if (lines != null)
            {
                if (lines.Length > 0)
                {
                    results = new Dictionary<string, string>();
                    foreach (string lrow in lines)
                    {
                        string[] keys = lrow.Split('=');
                        if (keys != null)
                        {
                            if (keys.Length == 2)
                            {
                                // A key that appears twice makes Add throw ArgumentException.
                                results.Add(keys[0], keys[1]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the map viewer under EdsDIR and waits for it to finish. The request is passed
        /// through the SERVICE, CRS and FORMAT environment variables, and the viewer's standard
        /// output is loaded into results as key=value lines. If the process does not start, results
        /// is left as it was.
        /// </summary>
        public static void getMapViewerService(string service, string crs)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(MapViewerPath);
            startInfo.WorkingDirectory = Path.GetDirectoryName(MapViewerPath);
            // Redirecting standard output and setting environment variables both need
            // UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            // Add throws ArgumentException if the inherited environment already defines one of
            // these names.
            startInfo.EnvironmentVariables.Add("SERVICE", service);
            startInfo.EnvironmentVariables.Add("CRS", crs);
            startInfo.EnvironmentVariables.Add("FORMAT", "MAP");
            startInfo.Verb = "runas";
            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                bool started = process.Start();
                if (started)
                {
                    // Reading the whole output before WaitForExit keeps the child from blocking on
                    // a full output pipe while this side waits for it to exit.
                    string text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    getResultsByMapString(text);
                }
            }
          
      
        }
        /// <summary>
        /// Follows the same pattern as getMapViewerService for the IFC viewer, without environment
        /// variables. Its output also replaces results, and a process that does not start leaves
        /// results unchanged.
        /// </summary>
        public static void getIfcViewerService()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(IfcViewerPath);
            startInfo.WorkingDirectory = Path.GetDirectoryName(IfcViewerPath);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.Verb = "runas";
            using (Process process = new Process())
            {
                process.StartInfo = startInfo;
                bool started = process.Start(); 
                if (started)
                {
                    string text = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    getResultsByMapString(text);
                }
            }
        }
        /// <summary>
        /// Reports whether the component has an object for ot_type. When it does not, a console
        /// message naming the type is printed.
        /// </summary>
        private static bool checkRegisterObject(csiComponent component, int ot_type)
        {
            csiObject obj = component.getObject(ot_type);
            if (!Object.Equals(obj,null))
                    return true;
            Console.WriteLine("Classe <"+ ot_type.ToString() + "> non correttamente registrata!");
            return false;
        }
    }
}
