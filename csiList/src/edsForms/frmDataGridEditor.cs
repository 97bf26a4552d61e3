/*
 * Lists the component's objects of one type in a grid, filtered by the request and optionally by a
 * parent chosen in a combo. In Load, the base filter, order and columns are copied into working
 * fields, the type's model object may rewrite them through checkActionCommand, and refreshData
 * then rebuilds columns and rows. Each row keeps its object in Tag, which double click, selection
 * and the context menu read back. Property edits and menu commands reload the grid afterwards, so
 * shown values follow the objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using selbeZa;

namespace edsForms
{
    /// <summary>
    /// lista in griglia degli oggetti di un tipo (ot_type) del component, con filtro, ordinamento e colonne di base;
    /// doppio click: proprietà dell'oggetto (sola lettura se bRO), menu contestuale: comandi dell'oggetto
    /// </summary>
    public class frmDataGridEditor : Form
    {
        public csiComponent component = null;
        public string title = "";
        public int ot_type = 0;
        public string baseFilter = "";
        public string baseOrder = "";
        public string baseColumns = "";
        public bool bDisabledMode = false;
        public bool bHideParentCombo = false;
        public int mode = 0;
        public bool bRO = false;
        /// <summary>selezione: il doppio click sceglie l'oggetto (selectedObject) e chiude la lista</summary>
        public bool bSelect = false;
        /// <summary>
        /// Set only by a double click in select mode, just before the form closes with OK. It stays
        /// null otherwise.
        /// </summary>
        public csiObject selectedObject = null;

        private DataGridView grid;
        private ComboBox cmbParent;
        private ContextMenuStrip menu;
        private StatusStrip status;
        private ToolStripStatusLabel lblCount;
        /// <summary>
        /// These working copies are filled in Load and may be changed by the model. refreshData
        /// reads them, not the base fields.
        /// </summary>
        private string filter = "";
        private string order = "";
        private string columns = "";

        public frmDataGridEditor()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            // The grid only displays values; edits go through the property window or object
            // commands.
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            grid.CellMouseDown += new DataGridViewCellMouseEventHandler(grid_CellMouseDown);

            cmbParent = new ComboBox();
            cmbParent.Dock = DockStyle.Top;
            cmbParent.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbParent.SelectedIndexChanged += new EventHandler(cmbParent_SelectedIndexChanged);

            menu = new ContextMenuStrip();
            menu.Opening += new CancelEventHandler(menu_Opening);
            // The menu is rebuilt each time it opens, from the object of the current row.
            grid.ContextMenuStrip = menu;

            status = new StatusStrip();
            lblCount = new ToolStripStatusLabel();
            status.Items.Add(lblCount);

            // Docked controls are laid out from the last added to the first. The status strip and
            // combo therefore take the bottom and top edges, and the grid fills what is left.
            Controls.Add(grid);
            Controls.Add(cmbParent);
            Controls.Add(status);
            Size = new Size(800, 500);
            StartPosition = FormStartPosition.CenterScreen;
            // All settings are read in Load, so the public fields must be set before Show or
            // ShowDialog.
            Load += new EventHandler(frmDataGridEditor_Load);
        }

        private void frmDataGridEditor_Load(object sender, EventArgs e)
        {
            filter = baseFilter;
            order = baseOrder;
            columns = baseColumns;
            string caption = title;
            csiObject model = getModel();
            if (!Object.Equals(model, null))
            {
                // l'oggetto corregge la richiesta di lista (colonne per modo, filtro...)
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = csiActionCommand.CSI_LIST_EDIT;
                ac.ot_type = ot_type;
                ac.mode = mode;
                ac.title = title;
                ac.filter = filter;
                ac.order = order;
                ac.columns = columns;
                ac.bRO = bRO;
                // A null answer keeps the base values. Otherwise filter, order and columns come
                // from the returned command, while mode and bRO are only passed in.
                ac = model.checkActionCommand(ac);
                if (!Object.Equals(ac, null))
                {
                    filter = ac.filter;
                    order = ac.order;
                    columns = ac.columns;
                }
                caption = caption + " - " + model.objectListName();
            }
            Text = caption;
            fillParents();
            // The combo shows only when it is not hidden and there is at least one parent besides
            // "(tutti)".
            cmbParent.Visible = !bHideParentCombo && cmbParent.Items.Count > 1;
            refreshData();
        }

        private csiObject getModel()
        {
            // Returns the type's model object, which serves as a template for columns and the list
            // request. It returns null with no component or with type 0.
            if (Object.Equals(component, null) || ot_type == 0) return null;
            return component.getObject(ot_type);
        }

        private string getFilter()
        {
            string f = Object.Equals(filter, null) ? "" : filter;
            // Index 0 is "(tutti)" and adds nothing. A chosen parent has its quotes doubled and is
            // ANDed after the bracketed base filter: A=1 with parent N'1 gives (A=1) AND
            // parent='N''1'.
            if (cmbParent.SelectedIndex > 0)
            {
                string p = "parent='" + cmbParent.SelectedItem.ToString().Replace("'", "''") + "'";
                f = f.Equals("") ? p : "(" + f + ") AND " + p;
            }
            return f;
        }

        private void fillParents()
        {
            cmbParent.Items.Clear();
            cmbParent.Items.Add("(tutti)");
            // Parents come from the type's DataTable in first-seen order, with empty and repeated
            // values dropped. A table without a parent column leaves only "(tutti)".
            DataTable table = Object.Equals(component, null) ? null : component.getDataTable(ot_type);
            if (!Object.Equals(table, null) && table.Columns.Contains("parent"))
            {
                List<string> parents = new List<string>();
                foreach (DataRow row in table.Rows)
                {
                    string p = Convert.ToString(row["parent"]);
                    if (!p.Equals("") && !parents.Contains(p)) parents.Add(p);
                }
                foreach (string p in parents) cmbParent.Items.Add(p);
            }
            // This fires SelectedIndexChanged, but during Load the form is not yet visible, so no
            // extra refresh runs.
            cmbParent.SelectedIndex = 0;
        }

        /// <summary>
        /// ricarica la griglia dagli oggetti del component
        /// </summary>
        public void refreshData()
        {
            // Each refresh rebuilds columns and rows from scratch, so any column widths set by the
            // user are lost.
            grid.Rows.Clear();
            grid.Columns.Clear();
            csiObject[] objs = null;
            if (!Object.Equals(component, null) && ot_type != 0)
                objs = component.getObjectsFS(ot_type, getFilter(), Object.Equals(order, null) ? "" : order);
            if (Object.Equals(objs, null)) objs = new csiObject[0];
            // The first loaded object acts as the model for headers and default columns. When no
            // objects are found, the type's model object is used instead.
            csiObject model = objs.Length > 0 ? objs[0] : getModel();

            List<string> names = new List<string>();
            // Explicit columns are split on ';' or ',' and trimmed, with empty entries dropped:
            // "ID; Nome,,Stato" gives ID, Nome, Stato. Without them, every browsable property of
            // the model becomes a column.
            if (!Object.Equals(columns, null) && !columns.Trim().Equals(""))
            {
                foreach (string c in columns.Split(';', ','))
                    if (!c.Trim().Equals("")) names.Add(c.Trim());
            }
            else if (!Object.Equals(model, null))
            {
                foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(model, new Attribute[] { BrowsableAttribute.Yes }))
                    names.Add(pd.Name);
            }
            foreach (string name in names)
            {
                string header = name;
                if (!Object.Equals(model, null))
                {
                    PropertyDescriptor pd = TypeDescriptor.GetProperties(model)[name];
                    // A header uses the property's DisplayName when the model has that property;
                    // otherwise it shows the raw name.
                    if (!Object.Equals(pd, null)) header = pd.DisplayName;
                }
                grid.Columns.Add(name, header);
            }
            // With no columns no rows are added, although the count below still reports every
            // object found.
            if (names.Count > 0) foreach (csiObject obj in objs)
            {
                object[] values = new object[names.Count];
                for (int i = 0; i < names.Count; i++)
                    values[i] = getValue(obj, names[i]);
                int r = grid.Rows.Add(values);
                // Tag keeps the object, so the menu, double click and selection need no lookup by
                // ID.
                grid.Rows[r].Tag = obj;
            }
            lblCount.Text = objs.Length.ToString() + " elementi";
        }

        private static string getValue(csiObject obj, string name)
        {
            try
            {
                // A known property is turned to text by its TypeConverter when that can produce a
                // string. Other names fall back to getVarS, and a null value or any exception
                // gives an empty cell.
                PropertyDescriptor pd = TypeDescriptor.GetProperties(obj)[name];
                if (!Object.Equals(pd, null))
                {
                    object v = pd.GetValue(obj);
                    if (Object.Equals(v, null)) return "";
                    if (!Object.Equals(pd.Converter, null) && pd.Converter.CanConvertTo(typeof(string)))
                        return pd.Converter.ConvertToString(v);
                    return v.ToString();
                }
                return obj.getVarS(name);
            }
            catch (Exception)
            {
                return "";
            }
        }

        private csiObject currentObject()
        {
            if (Object.Equals(grid.CurrentRow, null)) return null;
            return grid.CurrentRow.Tag as csiObject;
        }

        private void cmbParent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against the refresh that fillParents would trigger before the first one in
            // Load.
            if (Visible) refreshData();
        }

        private void grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click moves the current row to the clicked one before the menu opens, so the
            // menu acts on that row. A column index of -1 is clamped to the first cell.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                grid.CurrentCell = grid.Rows[e.RowIndex].Cells[Math.Max(e.ColumnIndex, 0)];
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row has index -1 and is ignored.
            if (e.RowIndex < 0) return;
            csiObject obj = grid.Rows[e.RowIndex].Tag as csiObject;
            if (Object.Equals(obj, null)) return;
            if (bSelect)
            {
                selectedObject = obj;
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            // bDisabledMode blocks the property window but not selection, which is handled above.
            if (bDisabledMode) return;
            edsCommandManager.showProperties(obj, bRO);
            // The grid reloads after the property window closes, so edited values show at once.
            refreshData();
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
            menu.Items.Clear();
            csiObject obj = currentObject();
            // No current object, disabled mode or select mode cancels the menu. Otherwise it
            // always holds at least "Proprietà".
            if (Object.Equals(obj, null) || bDisabledMode || bSelect)
            {
                e.Cancel = true;
                return;
            }
            ToolStripItem prop = menu.Items.Add("Proprietà");
            prop.Click += delegate { edsCommandManager.showProperties(obj, bRO); refreshData(); };
            Dictionary<string, csiActionCommand> commands = obj.getCommands();
            if (Object.Equals(commands, null)) return;
            foreach (KeyValuePair<string, csiActionCommand> kv in commands)
            {
                csiActionCommand ac = kv.Value;
                // A non-zero action number takes priority over cmd: action 0 with cmd 5 sends 5 to
                // the object when bSend2obj is set.
                int action = ac.action != 0 ? ac.action : ac.cmd;
                ToolStripItem item = menu.Items.Add(kv.Key);
                item.Click += delegate
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        // comando per l'oggetto (bSend2obj o numero di azione); altrimenti richiesta per l'ospite (liste, viste): al gestore
                        if (ac.bSend2obj || ac.action != 0) obj.ExecuteAction(this, action, 0, 0, "");
                        else ac.send();
                    }
                    catch (Exception ex)
                    {
                        // An error is shown with the menu entry's label as caption and does not
                        // stop the refresh below.
                        MessageBox.Show(this, ex.Message, kv.Key, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // The Default cursor is restored, not the one that was showing before.
                        Cursor = Cursors.Default;
                    }
                    // bRefreshView reloads the grid even after a command that failed.
                    if (ac.bRefreshView) refreshData();
                };
            }
        }
    }
}
