/*
 * Builds requests and hands them over through send(). Each call sets cmd to one command code, plus
 * the fields that command reads, on a csiActionCommand bound to a component and a sender. Static
 * helpers build a new instance for each request. Instance methods write into the current instance,
 * so fields set by an earlier call, such as filter, param1 or component, go out again with later
 * commands unless overwritten. Answers come back as the dictionary returned by send(), read by key
 * through getResult and parsed where a number, date or point is expected. Newly opened components
 * are read back from component.newComponent instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// chiamate che compongono una richiesta e la consegnano al gestore del component (handleCommand)
    /// </summary>
    public partial class csiActionCommand
    {
        #region messaggi e domande
        public static void ShowMessage(csiComponent component, object sender, string msg)
        {
            // Builds a throwaway request and delegates to the instance overload, so the message
            // travels in title.
            new csiActionCommand(component, sender).ShowMessage(msg);
        }
        public static void ShowMessageLimit(csiComponent component, object sender, string msg)
        {
            // Sends exactly the same request as ShowMessage.
            ShowMessage(component, sender, msg);
        }
        /// <summary>
        /// Overwrites cmd and title on this instance, so any other fields already set on it are
        /// sent along with the message.
        /// </summary>
        public void ShowMessage(string msg)
        {
            cmd = CSI_ACTION_INFO2;
            title = msg;
            send();
        }
        public void ShowError(string msg)
        {
            cmd = CSI_ACTION_ERROR;
            title = msg;
            send();
        }
        public static bool ShowQueryYesNo(csiComponent component, object sender, string query)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_POPUP_QUERY;
            ac.title = query;
            // Only a Query answer of exactly "1" counts as yes; any other text gives false.
            return getResult(ac.send(), "Query").Equals("1");
        }
        public static bool CheckFlag(csiComponent component, object sender, string flag)
        {
            return CheckFlag(component, sender, flag, false);
        }
        /// <summary>
        /// verifica l'abilitazione di una funzione (bMessage: avvisa se non abilitata)
        /// </summary>
        public static bool CheckFlag(csiComponent component, object sender, string flag, bool bMessage)
        {
            // The flag name travels in text, and the answer is read from the "Flag" key.
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_GET_FLAG_QUERY;
            ac.text = flag;
            bool bFlag = getResult(ac.send(), "Flag").Equals("1");
            // The warning is shown only when bMessage is true and the flag is not "1". It goes
            // through a separate request, so it does not reuse this instance.
            if (!bFlag && bMessage) ShowMessage(component, sender, "Funzione non abilitata: " + flag);
            return bFlag;
        }
        public static Dictionary<string, string> getAppInfo(csiComponent component, object sender)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_MODEL_GET_INFO_APP;
            Dictionary<string, string> res = ac.send();
            // A null answer is replaced with an empty dictionary, so callers always receive a
            // dictionary.
            if (Object.Equals(res, null)) res = new Dictionary<string, string>();
            return res;
        }
        #endregion

        #region input
        public static string getInputString(csiComponent component, object sender, string title, string text)
        {
            // Width 0 is passed when the caller gives none.
            return getInputString(component, sender, title, text, 0);
        }
        public static string getInputString(csiComponent component, object sender, string title, string text, int width)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_STRING_EDITOR;
            ac.title = title;
            ac.text = text;
            ac.width = width;
            // The edited text is read back from the "stringa" key.
            return getResult(ac.send(), "stringa");
        }
        public static string getInputNumber(csiComponent component, object sender, string title, string range, string text)
        {
            return getInputNumber(component, sender, title, range, text, 0);
        }
        public static string getInputNumber(csiComponent component, object sender, string title, string range, string text, int width)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_NUMBER_EDITOR;
            ac.title = title;
            // The allowed range is passed as text in range, and the answer stays a string. The
            // caller must parse it.
            ac.range = range;
            ac.text = text;
            ac.width = width;
            return getResult(ac.send(), "numero");
        }
        public static string getInputList(csiComponent component, object sender, string title, string[] list, string text, int width)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_LIST_EDITOR;
            ac.title = title;
            // The choices travel in list and the preselected value in text, and the choice comes
            // back under "stringa" like a free string.
            ac.list = list;
            ac.text = text;
            ac.width = width;
            return getResult(ac.send(), "stringa");
        }
        /// <summary>
        /// richiede una data; senza risposta resta la data odierna
        /// </summary>
        public static DateTime getInputDate(csiComponent component, object sender, string title)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_DATE_EDITOR;
            ac.title = title;
            DateTime dt;
            // DateTime.TryParse uses the current culture. Any answer it cannot parse, including an
            // empty one, yields today's date with no time part.
            if (DateTime.TryParse(getResult(ac.send(), "data"), out dt)) return dt;
            return DateTime.Today;
        }
        public static string OpenFileDialog(csiComponent component, object sender, string title, string filter, string initialDirectory)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_OPEN_FILE_DIALOG;
            ac.title = title;
            ac.filter = filter;
            // The starting folder is carried in filename, the same field that returns the chosen
            // file under the "filename" key.
            ac.filename = initialDirectory;
            return getResult(ac.send(), "filename");
        }
        public static string SaveFileDialog(csiComponent component, object sender, string title, string filter)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SAVE_FILE_DIALOG;
            ac.title = title;
            ac.filter = filter;
            return getResult(ac.send(), "filename");
        }
        public static selbeZa.core.point3D getPoint(csiComponent component, object sender, string title)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_GET_POINT;
            ac.title = title;
            // The sender is also passed as view, so the handler knows which view to pick the point
            // in.
            ac.view = sender;
            Dictionary<string, string> res = ac.send();
            double x, y, z;
            // x and y must parse with the invariant culture, or the method returns null. With
            // NumberStyles.Float, "1,5" fails because the comma is not accepted, while "1.5"
            // parses.
            if (!double.TryParse(getResult(res, "x"), NumberStyles.Float, CultureInfo.InvariantCulture, out x)) return null;
            if (!double.TryParse(getResult(res, "y"), NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return null;
            // z is optional. A failed parse leaves it at 0, so answers "1.5", "2" and "" give the
            // point (1.5, 2, 0).
            double.TryParse(getResult(res, "z"), NumberStyles.Float, CultureInfo.InvariantCulture, out z);
            return new selbeZa.core.point3D(x, y, z);
        }
        #endregion

        #region selezione
        public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter, bool bModal)
        {
            // Short form with no archive component and no new element allowed.
            return SelectByListEditor(component, sender, title, ot_type, filter, bModal, null, false);
        }
        /// <summary>
        /// selezione di un oggetto da lista (archivio: component da cui proporre altri elementi; bNew: ammette un nuovo elemento)
        /// </summary>
        public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter, bool bModal, csiComponent archivio, bool bNew)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SELECT_OBJECTS;
            ac.title = title;
            ac.ot_type = ot_type;
            ac.filter = filter;
            ac.bModal = bModal;
            ac.archivio = archivio;
            ac.bForceNew = bNew;
            // The selected object comes back only as an ID string. The object is then looked up in
            // component by type and ID.
            string id = getResult(ac.send(), "ID");
            // An empty ID means nothing was chosen. A null component cannot be searched, so both
            // cases return null.
            if (id.Equals("") || Object.Equals(component, null)) return null;
            return component.getObject(ot_type, "ID", id);
        }
        public static object SelectObjectEditor(csiObject item, csiObject obj, string propertyName)
        {
            // The request is addressed to obj's component with obj as sender. The selection,
            // however, is resolved in item's component.
            csiActionCommand ac = new csiActionCommand(obj.component, obj);
            ac.cmd = CSI_ACTION_SELECT_OBJECT_EDITOR;
            ac.ot_type = item.csiType();
            ac.objID = item.ID;
            ac.csiObj = item;
            ac.propertyName = propertyName;
            string id = getResult(ac.send(), "ID");
            // An empty answer or an ID not found keeps the current item, so the caller always gets
            // an object back.
            if (id.Equals("")) return item;
            csiObject sel = item.component.getObject(item.csiType(), "ID", id);
            if (Object.Equals(sel, null)) return item;
            return sel;
        }
        /// <summary>
        /// Sends no request. It writes the property on the component's default object for ot_type
        /// and does nothing when there is none.
        /// </summary>
        public static void SetDefaultObjectProperty(csiComponent component, object sender, int ot_type, string propertyName, string propertyValue)
        {
            csiObject obj = component.getDefaultObject(ot_type);
            if (!Object.Equals(obj, null)) obj.setVar(propertyName, propertyValue);
        }
        #endregion

        #region editor e viste
        public static void ShowDataEdit(csiComponent component, object sender, int ot_type, int objID)
        {
            // Defaults to a modal editor.
            ShowDataEdit(component, sender, ot_type, objID, true);
        }
        public static void ShowDataEdit(csiComponent component, object sender, int ot_type, int objID, bool bModal)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_EDIT_OBJECT;
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.bModal = bModal;
            ac.send();
        }
        public static void ShowDataEditSelection(csiComponent component, object sender, int ot_type, string selection)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_DATA_VIEW;
            ac.ot_type = ot_type;
            ac.text = selection;
            ac.send();
        }
        /// <summary>
        /// The DataTable travels in value and extra arguments in list.
        /// </summary>
        public static bool ShowDataSheet(csiComponent component, object sender, string title, DataTable table, string[] args)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_DATA_SHEET;
            ac.title = title;
            ac.value = table;
            ac.list = args;
            // Returns true when the handler gave back any dictionary, even an empty one. It
            // returns false only when send() returned null.
            return !Object.Equals(ac.send(), null);
        }
        public static void ShowListEditor(csiComponent component, object sender, int ot_type, string title, bool bModal)
        {
            // Passes an empty filter instead of null.
            ShowListEditor(component, sender, ot_type, title, bModal, "");
        }
        public static void ShowListEditor(csiComponent component, object sender, int ot_type, string title, bool bModal, string filter)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_LIST_EDIT;
            ac.ot_type = ot_type;
            ac.title = title;
            ac.bModal = bModal;
            ac.filter = filter;
            ac.send();
        }
        /// <summary>
        /// Same CSI_LIST_EDIT command as ShowListEditor. Here mode selects the behaviour, and
        /// bModal and filter are left at their initial values.
        /// </summary>
        public static void ShowListEditorMode(csiComponent component, object sender, int ot_type, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_LIST_EDIT;
            ac.ot_type = ot_type;
            ac.title = title;
            ac.mode = mode;
            ac.send();
        }
        public static void ShowListEditorSelected(csiComponent component, object sender, int ot_type, string title)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            // A distinct command, so the handler works on the current selection instead of a
            // filter.
            ac.cmd = CSI_LIST_EDIT_SELECTION;
            ac.ot_type = ot_type;
            ac.title = title;
            ac.send();
        }
        public static void ShowWizard(csiComponent component, object sender, int ot_type, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_WIZARD;
            ac.ot_type = ot_type;
            ac.mode = mode;
            ac.send();
        }
        /// <summary>
        /// The object itself goes in csiObj. With a null obj, ot_type and objID stay at the values
        /// set by the constructor.
        /// </summary>
        public static void ShowWizard(csiComponent component, object sender, csiObject obj)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_WIZARD;
            ac.csiObj = obj;
            if (!Object.Equals(obj, null))
            {
                ac.ot_type = obj.csiType();
                ac.objID = obj.ID;
            }
            ac.send();
        }
        public static void ShowTreeView(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_TREE_VIEW;
            ac.filename = filename;
            ac.send();
        }
        public static void ShowCAD(csiComponent component, object sender, int ot_type, int objID, int drawmode)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_CAD;
            ac.ot_type = ot_type;
            ac.objID = objID;
            ac.drawmode = drawmode;
            ac.send();
        }
        public static void ShowCalc(csiComponent component, object sender, int ot_type)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHOW_CALC;
            ac.ot_type = ot_type;
            ac.send();
        }
        public static void Redraw(csiComponent component, object sender, int ot_type, int objID, bool bRefreshView)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_REDRAW;
            ac.ot_type = ot_type;
            ac.objID = objID;
            // bRefreshView asks for the view to be refreshed as well as the object redrawn.
            ac.bRefreshView = bRefreshView;
            ac.send();
        }
        public static void createSurface(csiComponent component, object sender, string name, selbeZa.core.point3D[] points)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_CREATE_SURFACE;
            ac.name = name;
            // The surface points go as an array in the untyped value field.
            ac.value = points;
            ac.send();
        }
        public static void ShowInternalTextEditor(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_EDIT_INTERNAL_TEXT;
            ac.filename = filename;
            ac.send();
        }
        public static void ShowTutor(csiComponent component, object sender, string tutor, bool bModal)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SIMUL_PLAYER;
            ac.filename = tutor;
            ac.bModal = bModal;
            ac.send();
        }
        public static void HideTutor(csiComponent component, object sender)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            // Hiding uses CSI_ACTION_SIMUL_GRAPH, not the player command used by ShowTutor.
            ac.cmd = CSI_ACTION_SIMUL_GRAPH;
            ac.send();
        }
        public static void setSimulation(csiComponent component, object sender, bool value, bool bPlay, bool bRefreshView)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SET_SIMULATION;
            // The on/off state goes in value. bPlay is carried in bWait.
            ac.value = value;
            ac.bWait = bPlay;
            ac.bRefreshView = bRefreshView;
            ac.send();
        }
        public static void setSimulationRefresh(csiComponent component, object sender)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SIMULATION_REFRESH;
            ac.send();
        }
        #endregion

        #region processi e servizi
        /// <summary>
        /// The command line travels in param3. The process return code is read from "ReturnCode",
        /// and a missing or non-numeric answer gives 0, because int.TryParse sets ret to 0 on
        /// failure.
        /// </summary>
        public static int ShellCommand(csiComponent component, object sender, string filename, string cmdline, bool bWait)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_SHELL_COMMAND;
            ac.filename = filename;
            ac.param3 = cmdline;
            ac.bWait = bWait;
            int ret = 0;
            int.TryParse(getResult(ac.send(), "ReturnCode"), out ret);
            return ret;
        }
        public static void LaunchIfcService(csiComponent component, object sender, string service)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_EXECUTE_SERVICE;
            // The service name is carried in title.
            ac.title = service;
            ac.send();
        }
        public static void exportExcel(csiComponent component, object sender, int ot_type)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_EXPORT_EXCEL;
            ac.ot_type = ot_type;
            ac.send();
        }
        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegate ep)
        {
            // Delegates to the instance overload on a new request.
            new csiActionCommand(component, sender).ExecuteProcess(title, ep);
        }
        /// <summary>
        /// Variant whose delegate takes a string. The delegate goes in epS and its argument in
        /// param3, under a separate command code.
        /// </summary>
        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegateS ep, string param)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSRI_ACTION_EXECUTE_PROCESS_S;
            ac.title = title;
            ac.epS = ep;
            ac.param3 = param;
            ac.send();
        }
        /// <summary>
        /// The delegate is stored in ep for the handler to run. When it runs is up to the handler.
        /// </summary>
        public void ExecuteProcess(string title, executeProcessDelegate ep)
        {
            cmd = CSRI_ACTION_EXECUTE_PROCESS;
            this.title = title;
            this.ep = ep;
            send();
        }
        /// <summary>
        /// Stores the int-taking delegate in ep2I and its argument in param1, the same field
        /// EditNewObject uses for the parent type.
        /// </summary>
        public void CalculateProcess(string title, executeProcess2DelegateI ep, int param)
        {
            cmd = CSRI_ACTION_CALCULATE_PROCESS;
            this.title = title;
            ep2I = ep;
            param1 = param;
            send();
        }
        /// <summary>
        /// The print mode is stored in printmode, not in mode, so a mode set earlier on this
        /// instance is still sent.
        /// </summary>
        public void PrintProcess(string title, csiPrintDocument.printDocDelegate pd, string filename, int mode)
        {
            cmd = CSRI_ACTION_PRINT_PROCESS;
            this.title = title;
            this.pd = pd;
            this.filename = filename;
            printmode = mode;
            send();
        }
        #endregion

        #region modelli
        /// <summary>
        /// Shared by the model-opening helpers. With no component it returns null without sending.
        /// Otherwise it clears newComponent first, so a component left from an earlier open is not
        /// returned, and reads back whatever the handler stored there.
        /// </summary>
        private static csiComponent openRequest(csiActionCommand ac)
        {
            if (Object.Equals(ac.component, null)) return null;
            ac.component.newComponent = null;
            ac.send();
            return ac.component.newComponent;
        }
        public static csiComponent createComponent(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_MODEL_OPEN;
            ac.filename = filename;
            return openRequest(ac);
        }
        public static csiComponent createComponentArchivio(csiComponent component, object sender, string tipo)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ARCHIVIO_OPEN;
            ac.title = tipo;
            return openRequest(ac);
        }
        public static csiComponent createNewModel(csiComponent component, object sender, bool bSistemaIntegrato)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            // The flag selects between two creation commands. Both are read back through
            // openRequest.
            ac.cmd = bSistemaIntegrato ? CSI_MODEL_NEW_SISTEMA_INTEGRATO : CSI_MODEL_NEW_COMPONENT;
            return openRequest(ac);
        }
        /// <summary>
        /// Unlike createComponent, this one returns nothing. It only sends CSI_ACTION_EDIT_ENTITY
        /// with the file name.
        /// </summary>
        public static void openComponent(csiComponent component, object sender, string filename)
        {
            csiActionCommand ac = new csiActionCommand(component, sender);
            ac.cmd = CSI_ACTION_EDIT_ENTITY;
            ac.filename = filename;
            ac.send();
        }
        #endregion

        #region azioni del component (act_*)
        public void EditObject(int ot_type, int objID, string filter, bool bRO)
        {
            cmd = CSI_ACTION_EDIT_OBJECT;
            this.ot_type = ot_type;
            this.objID = objID;
            this.filter = filter;
            this.bRO = bRO;
            send();
        }
        public void ViewObjectProperty(int ot_type, int objID)
        {
            // Read-only editing with an empty filter.
            EditObject(ot_type, objID, "", true);
        }
        /// <summary>
        /// ot_type and objID are not set here, so the values already on this instance go out with
        /// the filter.
        /// </summary>
        public void ViewObjectsProperty(string filter)
        {
            cmd = CSI_ACTION_EDIT_OBJECT;
            this.filter = filter;
            bRO = true;
            send();
        }
        /// <summary>
        /// Same as ViewObjectsProperty but editable. ot_type and objID are again taken from the
        /// instance as they are.
        /// </summary>
        public void ModifyObjectsProperty(string filter)
        {
            cmd = CSI_ACTION_EDIT_OBJECT;
            this.filter = filter;
            bRO = false;
            send();
        }
        public void EditNewObject(int ot_type, int objID)
        {
            cmd = CSI_OBJECT_NEW;
            this.ot_type = ot_type;
            this.objID = objID;
            send();
        }
        /// <summary>
        /// The parent type and ID are placed in param1 and param2 before the plain overload sends.
        /// That overload does not clear them, so they stay on the instance for later sends.
        /// </summary>
        public void EditNewObject(int ot_type, int objID, int ot_type_parent, int objID_parent)
        {
            param1 = ot_type_parent;
            param2 = objID_parent;
            EditNewObject(ot_type, objID);
        }
        /// <summary>
        /// The link text goes in link under CSI_LINK_NEW, instead of CSI_OBJECT_NEW.
        /// </summary>
        public void EditNewObjectLink(int ot_type, int objID, string link)
        {
            cmd = CSI_LINK_NEW;
            this.ot_type = ot_type;
            this.objID = objID;
            this.link = link;
            send();
        }
        /// <summary>
        /// Overloads chain down to the four-argument form, which does not touch filter. A filter
        /// set by an earlier call on this instance is therefore still applied here.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, bool bRO)
        {
            ShowListEditor(title, ot_type, 0, bRO);
        }
        /// <summary>
        /// Sets the filter, then opens editable with objID 0.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, string filter)
        {
            this.filter = filter;
            ShowListEditor(title, ot_type, 0, false);
        }
        public void ShowListEditor(string title, int ot_type, string filter, int objID, bool bRO)
        {
            this.filter = filter;
            ShowListEditor(title, ot_type, objID, bRO);
        }
        /// <summary>
        /// Common end of the ShowListEditor overloads. Only this one sets cmd and sends.
        /// </summary>
        public void ShowListEditor(string title, int ot_type, int objID, bool bRO)
        {
            cmd = CSI_LIST_EDIT;
            this.title = title;
            this.ot_type = ot_type;
            this.objID = objID;
            this.bRO = bRO;
            send();
        }
        public void ShowTreeViewObject(string title, int ot_type)
        {
            cmd = CSI_ACTION_SHOW_TREE_VIEW;
            this.title = title;
            this.ot_type = ot_type;
            send();
        }
        public void ShowWebPage(string url)
        {
            cmd = CSI_ACTION_SHOW_WEB_PAGE;
            // The address is written both to filename and to url, so a handler reading either
            // field finds it.
            filename = url;
            this.url = url;
            send();
        }
        public void ShowDocumentEditor(string filename, bool bWait)
        {
            cmd = CSI_ACTION_EDIT_DOCUMENT;
            this.filename = filename;
            this.bWait = bWait;
            send();
        }
        /// <summary>
        /// Shared by the three CAD editors, which differ only in drawmode: 0, 1 or 2. It uses DRAW,
        /// not CSI_ACTION_SHOW_CAD like the static ShowCAD.
        /// </summary>
        private void showCAD(int ot_type, int objID, int drawmode)
        {
            cmd = DRAW;
            this.ot_type = ot_type;
            this.objID = objID;
            this.drawmode = drawmode;
            send();
        }
        public void ShowCADEditor(int ot_type, int objID)
        {
            showCAD(ot_type, objID, 0);
        }
        public void ShowCAD3DEditor(int ot_type, int objID)
        {
            showCAD(ot_type, objID, 1);
        }
        public void ShowCAD2Editor(int ot_type, int objID)
        {
            showCAD(ot_type, objID, 2);
        }
        /// <summary>
        /// The resource name travels in filename. title is left as it is on the instance.
        /// </summary>
        public void ShowHelp(string resource)
        {
            cmd = CSI_ACTION_SHOW_HTML;
            filename = resource;
            send();
        }
        public void ShowHTMLEditor(string resource, string title)
        {
            // The title must be set before calling ShowHelp, because ShowHelp sends at once and
            // does not set title.
            this.title = title;
            ShowHelp(resource);
        }
        public void ClearClipboard()
        {
            cmd = CSI_LINK_REMOVE;
            send();
        }
        /// <summary>
        /// Replaces this instance's component, so this request and any later send from the same
        /// instance go to the given component.
        /// </summary>
        public void CopyClipboard(csiComponent component, int ot_type, int objID)
        {
            cmd = CSI_LINK_COPY;
            this.component = component;
            this.ot_type = ot_type;
            this.objID = objID;
            send();
        }
        public void PasteClipboard(csiComponent component, int ot_type)
        {
            // Leaves mode unchanged. After a PasteFormatClipboard on the same instance, mode is
            // still 1.
            cmd = CSI_LINK_PASTE;
            this.component = component;
            this.ot_type = ot_type;
            send();
        }
        public void PasteFormatClipboard(csiComponent component, int ot_type, int objID)
        {
            cmd = CSI_LINK_PASTE;
            this.component = component;
            this.ot_type = ot_type;
            this.objID = objID;
            // mode 1 is the only difference from PasteClipboard besides sending objID, and it
            // marks this paste for the handler.
            mode = 1;
            send();
        }
        #endregion
    }
}
