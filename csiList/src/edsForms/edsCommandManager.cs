/*
 * Turns the component's requests into WinForms interaction. handleCommand first sorts requests
 * into those it answers with dialogs and those passed unchanged to the console manager. The object
 * of the request's type then gets a chance to veto, and the matching message box, input dialog,
 * file dialog, list form or process run follows. Answers return as a small string dictionary whose
 * key depends on the request, or as null when nothing is answered. List requests build a
 * frmDataGridEditor through newList, and that form reuses showProperties for its property window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using selbeZa;

namespace edsForms
{
    /// <summary>
    /// gestore WinForms delle richieste csiActionCommand (component.handleCommand): le richieste che chiedono
    /// qualcosa all'utente (messaggi, domande, input, scelta file, liste, proprietà) e i processi si fanno qui con
    /// finestre di dialogo; tutte le altre come nel gestore da console (csiConsoleCommandManager.handleCommand)
    /// </summary>
    public class edsCommandManager
    {
        /// <summary>
        /// Returns null for messages, lists, processes, vetoed requests and cancelled dialogs.
        /// Otherwise the key is "Query" ("1" for yes, "0" for no), "stringa", "numero", "data",
        /// "filename" or "ID".
        /// </summary>
        public static Dictionary<string, string> handleCommand(csiActionCommand action)
        {
            Dictionary<string, string> results = null;
            csiObject obj = null;
            string value;

            // This switch only sorts requests. The listed commands fall through to the dialog
            // switch below; any other command is returned as whatever the console manager gives.
            switch (action.cmd)
            {
                case csiActionCommand.CSI_ACTION_INFO2:
                case csiActionCommand.CSI_ACTION_ERROR:
                case csiActionCommand.CSI_POPUP_QUERY:
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR:
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR_TO_PROPERTY:
                case csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR:
                case csiActionCommand.CSI_ACTION_SHOW_LIST_EDITOR:
                case csiActionCommand.CSI_ACTION_SHOW_DATE_EDITOR:
                case csiActionCommand.CSI_ACTION_OPEN_FILE_DIALOG:
                case csiActionCommand.CSI_ACTION_SAVE_FILE_DIALOG:
                case csiActionCommand.CSI_ACTION_SHOW_WARNINGS:
                case csiActionCommand.CSI_LIST_EDIT:
                case csiActionCommand.CSI_LIST_EDIT_FROM_LINK:
                case csiActionCommand.CSI_LIST_EDIT_FROM_FIELD:
                case csiActionCommand.CSI_LIST_EDIT_SELECTION:
                case csiActionCommand.CSI_ACTION_SELECT_OBJECTS:
                case csiActionCommand.CSI_ACTION_SELECT_OBJECT_EDITOR:
                case csiActionCommand.CSI_ACTION_EDIT_OBJECT:
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS:
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II:
                case csiActionCommand.CSRI_ACTION_CALCULATE_PROCESS:
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S:
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S_SS:
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II_S:
                case csiActionCommand.CSRI_ACTION_PRINT_PROCESS:
                    break;
                default:
                    return csiConsoleCommandManager.handleCommand(action);
            }

            // come da console: l'oggetto del tipo può correggere o annullare la richiesta
            if (action.ot_type != 0 && !Object.Equals(action.component, null))
            {
                obj = action.component.getObject(action.ot_type);
                // A null answer from checkActionCommand drops the request. A non-null answer is
                // not read, and everything below keeps using action itself.
                if (!Object.Equals(obj, null) && Object.Equals(obj.checkActionCommand(action), null)) return results;
            }

            switch (action.cmd)
            {
                //messaggi e domande
                case csiActionCommand.CSI_ACTION_INFO2:
                    // The message text is action.title, and an empty action.name gives the caption
                    // "Informazioni".
                    MessageBox.Show(action.title, action.name.Equals("") ? "Informazioni" : action.name, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case csiActionCommand.CSI_ACTION_ERROR:
                    MessageBox.Show(action.title, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case csiActionCommand.CSI_POPUP_QUERY:
                    results = new Dictionary<string, string>();
                    if (MessageBox.Show(action.title, "Domanda", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) results.Add("Query", "1");
                    else results.Add("Query", "0");
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_WARNINGS:
                    // A null or empty msglist shows nothing. The array is copied to a list so it
                    // can take the same path as process warnings.
                    if (!Object.Equals(action.msglist, null) && action.msglist.Length > 0)
                        showMessages(action.title, new List<csiObjectMsgLink>(action.msglist));
                    break;

                //input
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR:
                case csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR_TO_PROPERTY:
                    TextBox txt = new TextBox();
                    txt.Text = action.text;
                    // Text is returned only on OK. On cancel, results stays null and no property
                    // is written.
                    if (inputDialog(action.title, txt, action.width))
                    {
                        results = new Dictionary<string, string>();
                        results.Add("stringa", txt.Text);
                        if (action.cmd == csiActionCommand.CSI_ACTION_SHOW_STRING_EDITOR_TO_PROPERTY) setProperty(action, txt.Text);
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR:
                    TextBox num = new TextBox();
                    num.Text = action.text;
                    // A non-empty range is appended to the caption: title "Diametro" with range
                    // "[0-100]" shows "Diametro [0-100]". The typed text is returned as is, with
                    // no check against the range.
                    if (inputDialog(action.range.Equals("") ? action.title : action.title + " " + action.range, num, action.width))
                    {
                        results = new Dictionary<string, string>();
                        results.Add("numero", num.Text);
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_LIST_EDITOR:
                    ComboBox cmb = new ComboBox();
                    cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                    if (!Object.Equals(action.list, null)) cmb.Items.AddRange(action.list);
                    // Text not among the items leaves nothing selected. OK with no selection then
                    // returns null, just as a cancel does.
                    cmb.SelectedItem = action.text;
                    if (inputDialog(action.title, cmb, action.width) && !Object.Equals(cmb.SelectedItem, null))
                    {
                        results = new Dictionary<string, string>();
                        results.Add("stringa", cmb.SelectedItem.ToString());
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SHOW_DATE_EDITOR:
                    DateTimePicker dtp = new DateTimePicker();
                    // Width 0 gives the dialog its 320-pixel minimum. The picker starts at its own
                    // default date, not at action.text.
                    if (inputDialog(action.title, dtp, 0))
                    {
                        results = new Dictionary<string, string>();
                        // The time is cut to midnight and the value is formatted with the current
                        // culture. The same string is what setProperty stores when propertyName is
                        // set.
                        results.Add("data", dtp.Value.Date.ToString());
                        if (!action.propertyName.Equals("")) setProperty(action, results["data"]);
                    }
                    break;
                case csiActionCommand.CSI_ACTION_OPEN_FILE_DIALOG:
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = action.title;
                    if (!action.filter.Equals("")) ofd.Filter = action.filter;
                    // filename is used only as the starting folder, and only when that directory
                    // exists. The save dialog below does not use it.
                    if (!action.filename.Equals("") && Directory.Exists(action.filename)) ofd.InitialDirectory = action.filename;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        results = new Dictionary<string, string>();
                        results.Add("filename", ofd.FileName);
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SAVE_FILE_DIALOG:
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Title = action.title;
                    if (!action.filter.Equals("")) sfd.Filter = action.filter;
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        results = new Dictionary<string, string>();
                        results.Add("filename", sfd.FileName);
                    }
                    break;

                //liste
                case csiActionCommand.CSI_LIST_EDIT:
                    // Type 0 asks the user for an object name and resolves it with
                    // getCsiTypeByName. An empty or null answer leaves the type at 0, so no list
                    // opens.
                    if (action.ot_type == 0)
                    {
                        string inputString = csiActionCommand.getInputString(action.component, action.sender, "Nome oggetto", "");
                        if (!Object.Equals(inputString, null) && !inputString.Equals("")) action.ot_type = action.component.getCsiTypeByName(inputString);
                    }
                    if (action.ot_type > 0) showList(action);
                    break;
                case csiActionCommand.CSI_LIST_EDIT_FROM_LINK:
                    if (action.ot_type > 0)
                    {
                        // sender must be a csiObject or the cast throws. The link filter replaces
                        // any filter the request carried.
                        action.filter = "LINK='" + ((csiObject)action.sender).getLink() + "'";
                        showList(action);
                    }
                    break;
                case csiActionCommand.CSI_LIST_EDIT_FROM_FIELD:
                    if (action.ot_type > 0 && !action.text.Equals(""))
                    {
                        obj = (csiObject)action.sender;
                        // text names the field to match: text "FIELD" with link name "N12" gives
                        // FIELD='N12'. The sender also becomes the component's current object
                        // before the list opens.
                        action.filter = action.text + "='" + obj.getLinkName() + "'";
                        if (action.component != null) action.component.setCurrentObject(obj);
                        showList(action);
                    }
                    break;
                case csiActionCommand.CSI_LIST_EDIT_SELECTION:
                    if (action.ot_type > 0)
                    {
                        // Limits the list to objects whose selected column is True.
                        action.filter = "selected=True";
                        showList(action);
                    }
                    break;
                case csiActionCommand.CSI_ACTION_SELECT_OBJECTS:
                case csiActionCommand.CSI_ACTION_SELECT_OBJECT_EDITOR:
                    if (action.ot_type > 0 && !Object.Equals(action.component, null))
                    {
                        // The list opens modally in select mode. An ID comes back only when the
                        // form closes with OK and an object picked, which a double click on a row
                        // does.
                        frmDataGridEditor f = newList(action);
                        f.bSelect = true;
                        if (f.ShowDialog() == DialogResult.OK && !Object.Equals(f.selectedObject, null))
                        {
                            results = new Dictionary<string, string>();
                            results.Add("ID", f.selectedObject.ID.ToString());
                        }
                    }
                    break;
                case csiActionCommand.CSI_ACTION_EDIT_OBJECT:
                    if (action.ot_type > 0 && action.objID > 0)
                    {
                        // The object is looked up by ID within its type. No match shows nothing,
                        // and bRO opens the window read-only.
                        obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
                        if (!Object.Equals(obj, null)) showProperties(obj, action.bRO);
                    }
                    break;

                //processi
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS:
                    // The process cases differ only in which delegate they call and with which of
                    // param1, param3 and filter. A null delegate skips the request without any
                    // message.
                    if (!Object.Equals(action.ep, null)) runProcess(action.title, delegate { action.ep(); });
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II:
                    if (!Object.Equals(action.epI, null)) runProcess(action.title, delegate { action.epI(action.param1); });
                    break;
                case csiActionCommand.CSRI_ACTION_CALCULATE_PROCESS:
                    if (!Object.Equals(action.ep2I, null))
                    {
                        List<csiObjectMsgLink> msgs = null;
                        // msgs is assigned inside the delegate so it can be read after runProcess
                        // returns. If the process throws, msgs stays null and only the error box
                        // appears.
                        runProcess(action.title, delegate { msgs = action.ep2I(action.param1); });
                        if (!Object.Equals(msgs, null) && msgs.Count > 0) showMessages(action.title, msgs);
                    }
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S:
                    if (!Object.Equals(action.epS, null)) runProcess(action.title, delegate { action.epS(action.param3); });
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S_SS:
                    if (!Object.Equals(action.epSS, null)) runProcess(action.title, delegate { action.epSS(action.param3, action.filter); });
                    break;
                case csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_II_S:
                    if (!Object.Equals(action.epIS, null)) runProcess(action.title, delegate { action.epIS(action.param1, action.param3); });
                    break;
                case csiActionCommand.CSRI_ACTION_PRINT_PROCESS:
                    if (!Object.Equals(action.pd, null))
                    {
                        value = null;
                        // pd returns a file path. Only a non-null path to an existing file is
                        // opened in the console manager's document editor.
                        runProcess(action.title, delegate { value = action.pd(action.filename, action.printmode); });
                        if (!Object.Equals(value, null) && File.Exists(value)) csiConsoleCommandManager.ShowDocumentEditor(action.component, value, false);
                    }
                    break;
            }
            return results;
        }

        /// <summary>
        /// finestra delle proprietà dell'oggetto (bRO: sola lettura)
        /// </summary>
        public static void showProperties(csiObject obj, bool bRO)
        {
            TypeDescriptionProvider ro = null;
            // AddAttributes marks only this instance read-only, so the grid shows every property
            // as read-only.
            if (bRO) ro = TypeDescriptor.AddAttributes(obj, new Attribute[] { ReadOnlyAttribute.Yes });
            try
            {
                Form f = new Form();
                f.Text = obj.objectName() + " " + obj.getName();
                f.Size = new Size(450, 550);
                f.StartPosition = FormStartPosition.CenterParent;
                PropertyGrid pg = new PropertyGrid();
                pg.Dock = DockStyle.Fill;
                pg.SelectedObject = obj;
                // proprietà modificata: l'oggetto ricalcola (azione 99 col nome della proprietà)
                pg.PropertyValueChanged += delegate (object s, PropertyValueChangedEventArgs e) { obj.ExecuteAction(pg, csiAction.CSI_ACTION_RECALC, 0, 0, e.ChangedItem.PropertyDescriptor.Name); };
                f.Controls.Add(pg);
                f.ShowDialog();
            }
            finally
            {
                // The provider is removed even when the window throws, so later property windows
                // for the same object can edit again.
                if (!Object.Equals(ro, null)) TypeDescriptor.RemoveProvider(ro, obj);
            }
        }

        /// <summary>
        /// Copies the request's list settings onto a new form that has not been shown yet. Filter,
        /// order and columns become base values, which the form's model may still change during
        /// Load.
        /// </summary>
        private static frmDataGridEditor newList(csiActionCommand action)
        {
            frmDataGridEditor f = new frmDataGridEditor();
            f.component = action.component;
            f.title = action.title;
            f.ot_type = action.ot_type;
            f.baseFilter = action.filter;
            f.baseOrder = action.order;
            f.baseColumns = action.columns;
            f.mode = action.mode;
            f.bRO = action.bRO;
            f.bDisabledMode = action.bDisabledMode;
            f.bHideParentCombo = action.bHideParentCombo;
            return f;
        }

        private static void showList(csiActionCommand action)
        {
            frmDataGridEditor f = newList(action);
            // With bModal the call blocks until the list closes. Otherwise it returns at once and
            // the list stays open beside the caller.
            if (action.bModal) f.ShowDialog();
            else f.Show();
        }

        private static void setProperty(csiActionCommand action, string value)
        {
            // Used after a string or date is entered. An empty propertyName, an unknown object ID
            // or a throwing setVar each end the call silently.
            if (action.propertyName.Equals("")) return;
            csiObject obj = action.component.getObject(action.ot_type, "ID", action.objID.ToString());
            if (Object.Equals(obj, null)) return;
            try
            {
                obj.setVar(action.propertyName, value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the process on the calling UI thread with a wait cursor. Any exception becomes an
        /// error box captioned with title, and the old cursor is restored in every case.
        /// </summary>
        private static void runProcess(string title, MethodInvoker process)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                process();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        private static void showMessages(string title, List<csiObjectMsgLink> msgs)
        {
            string text = "";
            // Null entries are skipped, and each message ends with CRLF. Three messages therefore
            // give three lines plus a trailing break.
            foreach (csiObjectMsgLink m in msgs)
                if (!Object.Equals(m, null)) text += m.msg + "\r\n";
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// piccola finestra modale con un campo di input e i tasti OK/Annulla
        /// </summary>
        private static bool inputDialog(string title, Control input, int width)
        {
            Form f = new Form();
            f.Text = title;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.StartPosition = FormStartPosition.CenterParent;
            f.MinimizeBox = false;
            f.MaximizeBox = false;
            // A width below 320 is raised to 320, so width 0 gives a 320x80 client area. Label,
            // input and buttons are placed from that width, with OK at width-170 and Annulla at
            // width-85.
            f.ClientSize = new Size(Math.Max(width, 320), 80);
            Label lbl = new Label();
            lbl.Text = title;
            lbl.SetBounds(10, 8, f.ClientSize.Width - 20, 16);
            input.SetBounds(10, 26, f.ClientSize.Width - 20, 22);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(f.ClientSize.Width - 170, 52, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Annulla";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(f.ClientSize.Width - 85, 52, 75, 23);
            f.Controls.AddRange(new Control[] { lbl, input, ok, cancel });
            // Enter presses OK and Escape presses Annulla, and only OK returns true. Closing the
            // window counts as a cancel.
            f.AcceptButton = ok;
            f.CancelButton = cancel;
            return f.ShowDialog() == DialogResult.OK;
        }
    }
}
