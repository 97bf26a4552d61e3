/*
 * Provides the helpers behind the object property editors and data layer. A double converter
 * formats numbers with a per-property unit change and decimal count. Modal UITypeEditors hand the
 * edited value to csiActionCommand dialogs or to a calc routine. csiUndoList replays inverse edits
 * on the component's data tables and drawn objects, moving commands between an undo stack and a
 * redo stack. csiDataRow and csiDataTable wrap ADO.NET rows and tables with lenient access and
 * change flags. csiConvertTxt imports and exports text files using column maps read from
 * convert.ini, which must be loaded into options before any column lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


namespace selbeZa
{
    /// <summary>
    /// The converter turns a stored double into display text. It first converts the value between
    /// the two unit formats reported by the object, then formats it with the number of optional
    /// decimals reported for that property.
    /// </summary>
    public class selneNorDoubleConverter : DoubleConverter
    {

        /// <summary>
        /// The context instance must be a csiObject and the value a boxed double. The value is
        /// converted from the format returned by getSdM(name, 0) into the one returned by
        /// getPropertyFormat, and only when the two differ. Example: ndec 2 and 3.14159 give format
        /// "0.##" and "3.14", while 3.0 gives "3". Formatting uses the current culture, not the
        /// culture argument.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            csiObject obj = (csiObject)context.Instance;
            uSdM themeUdm = obj.getSdM(context.PropertyDescriptor.Name, 0);
            uSdM thisUdm = obj.component.getPropertyFormat(obj, context.PropertyDescriptor.Name);
            if (themeUdm != thisUdm) value = SdM.Convert(themeUdm, thisUdm, (double)value);
            int ndec = obj.getDec(context.PropertyDescriptor.Name);
            // A decimal count of 100 selects exponent notation, so 12345.6 becomes "1.234560E+004"
            // in a culture that uses '.' as the decimal separator.
            if (ndec == 100) return ((double)value).ToString("E");
            string str = "0.";
            // One '#' is added per decimal, so ndec 3 builds "0.###". With ndec 0 the format has
            // no fractional digits and the value is rounded to an integer.
            for (int i = 1; i <= ndec; i++) str += "#";
            return ((double)value).ToString(str);
        }

        /// <summary>
        /// Text that does not parse leaves Value at 0, because TryParse writes 0 on failure.
        /// "Millesimi" uses "#.###", so zero gives an empty string and 0.5 gives ".5". Every other
        /// name, known or not, gets "0.##".
        /// </summary>
        public static string ConvertTo(string Name, string strValue)
        {
            // verifica elemento numerico
            double Value = 0;
            double.TryParse(strValue, out Value);
            // controlla il formato
            if (Name == "Superficie") return Value.ToString("0.##");
            else if (Name == "Volume") return Value.ToString("0.##");
            else if (Name == "Millesimi") return Value.ToString("#.###");
            else if (Name == "Costo") return Value.ToString("0.##");
            else return Value.ToString("0.##");
        }

        /// <summary>
        /// The decimal count comes from the caller here. For example, "1.23456" with dec 3 gives
        /// "1.235" in a culture that uses '.' as the decimal separator. A dec of 0 or less adds no
        /// '#', so the result is a whole number.
        /// </summary>
        public static string ConvertTo(string Name, string strValue, int dec)
        {
            // verifica elemento numerico
            double Value = 0;
            double.TryParse(strValue, out Value);
            string str = "";
            for (int i = 1; i <= dec; i++) str += "#";
            return Value.ToString("0." + str);
        }

        /// <summary>
        /// This repeats the instance ConvertTo, but reads the value by variable name through
        /// getVarD instead of from a descriptor context. Changes to either formatting path must be
        /// made in both to keep the two outputs the same.
        /// </summary>
        public static string ConvertTo(csiObject csiObj, string varname)
        {
            double d = csiObj.getVarD(varname);
            uSdM themeUdm = csiObj.getSdM(varname, 0);
            uSdM thisUdm = csiObj.component.getPropertyFormat(csiObj, varname);
            if (themeUdm != thisUdm) d = SdM.Convert(themeUdm, thisUdm, d);
            int ndec = csiObj.getDec(varname);
            if (ndec == 100) return d.ToString("E");
            string str = "0.";
            for (int i = 1; i <= ndec; i++) str += "#";
            return d.ToString(str);
        }
    }

    public class csiSwapData
    {
        public string title;
        public object[] selections;


        public csiSwapData()
        {
        }
    }

    /// <summary>
    /// Holds a caption with an action code and an image index. The one-argument constructor sets
    /// both numbers to 0.
    /// </summary>
    public class csiDataButton
    {
        public string caption;
        public int action;
        public int image;

        public csiDataButton(string caption, int action, int image)
        {
            this.caption = caption;
            this.action = action;
            this.image = image;
        }

        public csiDataButton(string caption)
        {
            this.caption = caption;
            this.action = 0;
            this.image = 0;
        }
    }

    /// <summary>
    /// This modal editor edits a 2D shape. Before the dialog opens, it loads the shape list into
    /// the static csiForma2D._ListofForme, which all csiForma2D instances share.
    /// </summary>
    public class edsForma2DEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                // The branch is chosen by the runtime type name. Any instance not named exactly
                // "csiStile" is cast to csiTipologia, so other csiObject types would throw here.
                if (obj.GetType().Name.Equals("csiStile")) csiForma2D._ListofForme = ((csiStile)obj).loadForme2D();
                else csiForma2D._ListofForme = ((csiTipologia)obj).loadForme2D();

                // The object at type 264, index 2 is filled from the instance's "Forma2D" string
                // before the dialog runs. It is fetched again afterwards and becomes the returned
                // value, so set must happen before ShowDataEdit and the read must happen after it.
                csiForma2D frm = (csiForma2D)obj.component.getObject(264, 2);
                frm.set(obj.getVarS("Forma2D"));
                csiActionCommand.ShowDataEdit(obj.component, obj, 264, 2, true);
                value = obj.component.getObject(264, 2);
            }

            return value;
        }
    }

    /// <summary>
    /// This mirrors the 2D editor. It uses csiForma3D's static list, the object at type 265, index
    /// 2, and the "Forma3D" variable, in the same set, show, read-back order.
    /// </summary>
    public class edsForma3DEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                if (obj.GetType().Name.Equals("csiStile")) csiForma3D._ListofForme = ((csiStile)obj).loadForme3D();
                else csiForma3D._ListofForme = ((csiTipologia)obj).loadForme3D();

                csiForma3D frm = (csiForma3D)obj.component.getObject(265, 2);
                frm.set(obj.getVarS("Forma3D"));
                csiActionCommand.ShowDataEdit(obj.component, obj, 265, 2, true);
                value = obj.component.getObject(265, 2);
            }

            return value;
        }
    }

    /// <summary>
    /// The instance must implement IObjectEditor. The current value is passed as a double to calc
    /// together with the property name, and calc's result replaces the value. A null value is
    /// returned unchanged without calling calc.
    /// </summary>
    public class edsCalcObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {


            IObjectEditor obj = (IObjectEditor)context.Instance;
            if (obj != null)
            {
                if (!Object.Equals(value, null))
                {
                    // Any type name starting with "Int" (Int16, Int32, Int64) takes this branch,
                    // and the result is always an Int32. Convert.ToInt32 rounds halves to even, so
                    // a calc result of 2.5 becomes 2 and 3.5 becomes 4.
                    if (value.GetType().Name.Substring(0, 3).Equals("Int"))
                        value = Convert.ToInt32(obj.calc(obj, context.PropertyDescriptor.Name, Convert.ToDouble(value)));
                    else
                        value = obj.calc(obj, context.PropertyDescriptor.Name, Convert.ToDouble(value));
                }
            }

            return value;
        }
    }

    /// <summary>
    /// The selection dialog is started from an item. If the current value is of type 208 and its
    /// "Nome" is empty or "(non assegnato)", the component's default tipologia for the owner's type
    /// is used as the starting item instead.
    /// </summary>
    public class edsSelectObjectEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if ((obj != null) && !Object.Equals(value, null))
            {
                string propname = context.PropertyDescriptor.Name;
                csiObject item = (csiObject)value;
                // The inner if has no braces, so the name test and the substitution only apply to
                // type 208. If there is no default tipologia, the original value is used.
                if (item.csiType() == 208)
                    if (item.getVarS("Nome").Equals("") || item.getVarS("Nome").Equals("(non assegnato)"))
                    {
                        item = item.component.getDefaultTipologia(obj.csiType());
                        if (Object.Equals(item, null)) item = (csiObject)value;
                    }

                value = csiActionCommand.SelectObjectEditor(item, obj, propname);
            }

            return value;
        }

    }

    /// <summary>
    /// The stored value can carry a directory in a trailing " [dir]" suffix, and the file dialog
    /// opens in that directory.
    /// </summary>
    public class edsReferenceFileNameEditor : UITypeEditor
    {

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            string sVal = (string)value;
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                // The pattern matches one space, then '[', then any run of word characters, '|',
                // '.', '\' or ':', then ']'. Inside a character class the '|' is a literal pipe.
                Regex reg = new Regex("\\ {1}\\[{1}[\\w|\\.|\\\\|\\:]*\\]{1}");
                Match mch = reg.Match(sVal);
                // Example: "file.txt [C:\data]" matches " [C:\data]" at index 8. Substring(2, 7)
                // gives "C:\data", so sVal becomes "C:\data\file.txt" and sDir becomes "C:\data".
                if (mch.Success) sVal = mch.Value.Substring(2, mch.Value.Length - 3) + @"\" + sVal.Substring(0, mch.Index);
                string sDir = mch.Success ? Path.GetDirectoryName(sVal) : null;
                // With no suffix, or an empty directory, the dialog starts in the application base
                // directory. Whatever the dialog returns replaces sVal.
                sVal = csiActionCommand.OpenFileDialog(obj.component, this, "Seleziona file", obj.getOpenDialogFilter(context.PropertyDescriptor.Name), String.IsNullOrEmpty(sDir) ? AppDomain.CurrentDomain.BaseDirectory : sDir);
            }

            // The result is rebuilt from the directory and file name parts. An empty string from
            // the dialog is returned as an empty string.
            if (!sVal.Equals("")) return Path.GetDirectoryName(sVal) + @"\" + Path.GetFileName(sVal);
            else return "";
        }
    }

    /// <summary>
    /// Holds a unit system name (default "SI"), a sub-unit name (default "default") and a
    /// string-to-string map of sub-units, created empty.
    /// </summary>
    public class csiUnits
    {
        public Dictionary<string, string> subUnits;
        public string udm = "SI";
        public string subUnit = "default";

        public csiUnits()
        {
            subUnits = new Dictionary<string, string>();
        }

    }

    // undo class
    public class csiUndoCommand
    {
        /// <summary>
        /// The command is replayed through this component by looking up ot_type and ID. The command
        /// holds no reference to the object itself.
        /// </summary>
        private csiComponent component;
        public string undoDesc;
        public string redoDesc;
        /// <summary>
        /// tipo chooses which inverse action restoreUndo runs and which forward action restoreRedo
        /// runs.
        /// </summary>
        public typeUndoCommand tipo;
        public int ot_type;
        /// <summary>
        /// This snapshot of the row's values is only used when undoing an erase: it is re-added as
        /// a new row.
        /// </summary>
        public object[] rowdata;
        public int ID;
        public double x, y;
        /// <summary>
        /// For moves, dx and dy are the displacement, negated on undo. For vertex insert and remove
        /// they are passed to insertVertexRelative as the vertex offsets.
        /// </summary>
        public double dx, dy;
        public csiDrawMode drawmode;
        /// <summary>
        /// This is the vertex position. It is passed unchanged for lines and as index + 1 for
        /// polylines in the move_vertex cases.
        /// </summary>
        public int index;

        /// <summary>
        /// The row values are copied when the command is built, so it must be created before the
        /// object is erased. drawmode, dx, dy and index keep their default values here.
        /// </summary>
        public csiUndoCommand(csiComponent component, string undoDesc, string redoDesc, typeUndoCommand tipo, csiObject obj)
        {
            this.component = component;
            this.undoDesc = undoDesc;
            this.redoDesc = redoDesc;
            this.tipo = tipo;
            this.ot_type = obj.csiType();
            DataRow dr = component.getDataRow(obj.csiType(), obj.index);
            // ItemArray returns a new array, so later edits to the row do not change this
            // snapshot.
            rowdata = dr.ItemArray;
            ID = obj.ID;
        }
    }

    // undo list
    public class csiUndoList
    {
        private csiComponent component;
        /// <summary>
        /// op_list holds commands that can be undone and redo_list holds commands that were undone.
        /// The Stack constructor's level is only an initial capacity, not a limit on depth.
        /// </summary>
        public Stack<csiUndoCommand> op_list, redo_list;

        public csiUndoList(csiComponent component, int level)
        {
            op_list = new Stack<csiUndoCommand>(level);
            redo_list = new Stack<csiUndoCommand>(level);
            this.component = component;
        }

        /// <summary>
        /// push adds only to the undo stack and leaves redo_list as it is.
        /// </summary>
        public void push(csiUndoCommand ucmd)
        {
            op_list.Push(ucmd);
        }

        /// <summary>
        /// The command is popped before it is replayed, so if restoreUndo throws, the command is
        /// lost from both stacks and undo returns false. On success, restoreUndo itself moves the
        /// command to redo_list.
        /// </summary>
        public bool undo()
        {
            if (op_list.Count > 0)
            {
                csiUndoCommand ucmd = op_list.Pop();
                try
                {
                    restoreUndo(ucmd);
                }
                catch (Exception) { return false; }
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Here the caller pushes the command back onto op_list, while in undo the push to
        /// redo_list happens inside restoreUndo. If restoreRedo throws, the push is skipped and the
        /// command is dropped.
        /// </summary>
        public bool redo()
        {
            if (redo_list.Count > 0)
            {
                csiUndoCommand ucmd = redo_list.Pop();
                try
                {
                    restoreRedo(ucmd);
                    op_list.Push(ucmd);
                }
                catch (Exception) { return false; }
                return true;
            }
            else return false;
        }

        public int countUndo()
        {
            return op_list.Count;
        }

        public int countRedo()
        {
            return redo_list.Count;
        }

        /// <summary>
        /// Returns the description of the next command for menu text, or "&lt;Vuoto&gt;" when the
        /// stack is empty. getFirstRedo does the same for redo.
        /// </summary>
        public String getFirstUndo()
        {
            if (op_list.Count > 0) return op_list.Peek().undoDesc;
            else return "<Vuoto>";
        }

        public String getFirstRedo()
        {
            if (redo_list.Count > 0) return redo_list.Peek().redoDesc;
            else return "<Vuoto>";
        }
        /// <summary>
        /// Applies the inverse of the stored action. For every case except erase, the command goes
        /// to redo_list only when the object is still found by ID. Otherwise it is discarded.
        /// </summary>
        public void restoreUndo(csiUndoCommand ucmd)
        {
            csiObject obj = null;
            switch (ucmd.tipo)
            {
                // An erase is undone by adding the snapshot values back as a new row. The command
                // is pushed to redo_list before the object is looked up and redrawn.
                case typeUndoCommand.erase:
                    DataTable dt = component.getDataTable(ucmd.ot_type);
                    dt.Rows.Add(ucmd.rowdata);
                    redo_list.Push(ucmd);
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (obj != null) obj.redraw();
                    break;
                case typeUndoCommand.move:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        obj.moveLocation(ucmd.drawmode, -ucmd.dx, -ucmd.dy);
                        obj.redraw(ucmd.drawmode);
                        redo_list.Push(ucmd);
                    }
                    break;
                case typeUndoCommand.move_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        // The interface is found by name. A polyline gets index + 1, so stored
                        // index 2 moves polyline vertex 3. A line gets the index as stored. If the
                        // object implements neither interface, nothing moves, but it is still
                        // redrawn and pushed.
                        if (!Object.Equals(obj.GetType().GetInterface("ICsiPolyline"), null)) ((ICsiPolyline)obj).moveVertex(ucmd.drawmode, ucmd.index + 1, -ucmd.dx, -ucmd.dy);
                        else if (!Object.Equals(obj.GetType().GetInterface("ICsiLine"), null)) ((ICsiLine)obj).moveVertex(ucmd.drawmode, ucmd.index, -ucmd.dx, -ucmd.dy);

                        obj.redraw(ucmd.drawmode);
                        redo_list.Push(ucmd);
                    }
                    break;
                // An inserted vertex is undone by removing it at the stored index. The object is
                // cast to ICsiPolyline without checking.
                case typeUndoCommand.insert_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        ((ICsiPolyline)obj).removeVertex(ucmd.index);
                        obj.redraw(ucmd.drawmode);
                        redo_list.Push(ucmd);
                    }
                    break;
                // A removed vertex is undone by inserting it again at the stored index, using dx
                // and dy as its relative position.
                case typeUndoCommand.remove_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        ((ICsiPolyline)obj).insertVertexRelative(ucmd.drawmode, ucmd.index, ucmd.dx, ucmd.dy);
                        obj.redraw(ucmd.drawmode);
                        redo_list.Push(ucmd);
                    }
                    break;
            }
        }
        /// <summary>
        /// Reapplies the original action. Nothing is pushed here, and when the object is missing
        /// the case does nothing, yet redo still moves the command onto op_list.
        /// </summary>
        public void restoreRedo(csiUndoCommand ucmd)
        {
            DataTable dt;
            DataRow[] drs;
            csiObject obj;
            switch (ucmd.tipo)
            {
                case typeUndoCommand.erase:
                    dt = component.getDataTable(ucmd.ot_type);
                    // The filter "ID=" + number compares numerically. Select returns an empty
                    // array when there is no match, and then nothing is removed.
                    drs = dt.Select("ID=" + ucmd.ID.ToString());
                    if (!Object.Equals(drs, null) && (drs.Length > 0)) dt.Rows.Remove(drs[0]);
                    break;
                case typeUndoCommand.move:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        obj.moveLocation(ucmd.drawmode, ucmd.dx, ucmd.dy);
                        obj.redraw(ucmd.drawmode);
                    }
                    break;
                case typeUndoCommand.move_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        // Uses the same index mapping as restoreUndo, but with the original signs
                        // of dx and dy.
                        if (!Object.Equals(obj.GetType().GetInterface("ICsiPolyline"), null)) ((ICsiPolyline)obj).moveVertex(ucmd.drawmode, ucmd.index + 1, ucmd.dx, ucmd.dy);
                        else if (!Object.Equals(obj.GetType().GetInterface("ICsiLine"), null)) ((ICsiLine)obj).moveVertex(ucmd.drawmode, ucmd.index, ucmd.dx, ucmd.dy);

                        obj.redraw(ucmd.drawmode);
                    }
                    break;
                case typeUndoCommand.insert_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        ((ICsiPolyline)obj).insertVertexRelative(ucmd.drawmode, ucmd.index, ucmd.dx, ucmd.dy);
                        obj.redraw(ucmd.drawmode);
                    }
                    break;
                case typeUndoCommand.remove_vertex:
                    obj = component.getObject(ucmd.ot_type, "ID", ucmd.ID.ToString());
                    if (!Object.Equals(obj, null))
                    {
                        ((ICsiPolyline)obj).removeVertex(ucmd.index);
                        obj.redraw(ucmd.drawmode);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Wraps a DataRow with typed getters that fall back to defaults and setters that swallow
    /// errors.
    /// </summary>
    public class csiDataRow
    {
        public DataRow dr;

        public csiDataRow(DataRow dr)
        {
            this.dr = dr;
        }

        /// <summary>
        /// This is a direct cast, so a non-string value or DBNull throws an InvalidCastException.
        /// </summary>
        public string get(string field)
        {
            return (string)dr[field];
        }

        /// <summary>
        /// DateTime values are shown as a short date in the current culture. DBNull becomes an
        /// empty string through Convert.ToString.
        /// </summary>
        public string getS(string field)
        {
            if (dr[field].GetType().FullName.Equals("System.DateTime"))
                return ((DateTime)dr[field]).ToShortDateString();
            else
                return Convert.ToString(dr[field]);
        }

        /// <summary>
        /// index is 1-based. For "a;b;c", index 2 gives "b" and index 4 gives the whole text. An
        /// index below 1 throws, because strs[index - 1] would be out of range.
        /// </summary>
        public string getS(string field, int index)
        {
            string txt = Convert.ToString(dr[field]);
            string[] strs = txt.Split(';');
            if (index <= strs.Length) return strs[index - 1];

            return txt;
        }

        /// <summary>
        /// An empty, DBNull or non-integer value gives 0. For example, "12.5" gives 0, because
        /// Int32.TryParse rejects decimals.
        /// </summary>
        public int getI(string field)
        {
            string txt = Convert.ToString(dr[field]);
            if (txt.Equals("")) return 0;

            int value = 0;
            if (Int32.TryParse(txt, out value))
                return value;
            else
                return 0;
        }

        /// <summary>
        /// Parses in the current culture. An empty or unparsable value gives 0.
        /// </summary>
        public double getD(string field)
        {
            string txt = Convert.ToString(dr[field]);
            if (txt.Equals("")) return 0;

            double value = 0;
            if (Double.TryParse(txt, out value))
                return value;
            else
                return 0;
        }

        /// <summary>
        /// The field must hold a string. "True" or "false" parse in any letter case, and any other
        /// text gives false.
        /// </summary>
        public bool getB(string field)
        {
            bool value = false;
            Boolean.TryParse((string)dr[field], out value);
            return value;
        }

        /// <summary>
        /// Any failure, such as an unknown column or a value the column type does not accept, is
        /// ignored and the row is left unchanged. The other set overloads behave the same way.
        /// </summary>
        public void set(string field, string value)
        {
            try
            {
                dr[field] = value;
            }
            catch { }
        }
        public void set(string field, int value)
        {
            try
            {
                dr[field] = value;
            }
            catch { }
        }
        public void set(string field, double value)
        {
            try
            {
                dr[field] = value;
            }
            catch { }
        }
        public void set(string field, bool value)
        {
            try
            {
                dr[field] = value;
            }
            catch { }
        }
    }

    /// <summary>
    /// The table is named after the objectName of the component's object for ot_type. Each row
    /// event calls component.syncronize while bSyncronize is set. These overrides don't call the
    /// base methods, so the matching public events of this table are not raised.
    /// </summary>
    public class csiDataTable : DataTable
    {
        private csiComponent component;
        public int ot_type;
        public bool bModified = false;
        public bool bSyncronize = false;
        public int ID = 0;
        public bool bExtDb = false; // se usa connessione db esterno

        public csiDataTable(csiComponent component, int ot_type) : base(component.getObject(ot_type).objectName())
        {
            this.component = component;
            this.ot_type = ot_type;
            bModified = false;
        }


        /// <summary>
        /// Deleting a row or creating one marks the table as modified. Changes to existing rows do
        /// not.
        /// </summary>
        protected override void OnRowDeleted(DataRowChangeEventArgs e)
        {
            if (bSyncronize) component.syncronize(ot_type);
            bModified = true;
        }
        /// <summary>
        /// OnTableNewRow runs on NewRow, before the row is added, so bModified becomes true even if
        /// the new row is never added.
        /// </summary>
        protected override void OnTableNewRow(DataTableNewRowEventArgs e)
        {
            if (bSyncronize) component.syncronize(ot_type);
            bModified = true;
        }
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            if (bSyncronize) component.syncronize(ot_type);
        }
    }

    // convert base class
    public class csiConvert
    {
        public Dictionary<string, string> options;
        public csiComponent component;

        public csiConvert(csiComponent component)
        {
            this.component = component;
        }

        /// <summary>
        /// The section name joins "Import.", the object name and the file extension with its
        /// leading dot, for example "Import.&lt;objectName&gt;.txt". Returns false if convert.ini
        /// is missing, cannot be opened, or yields no section.
        /// </summary>
        public bool readImportConvertInfo(int ot_type, string ext)
        {
            // The ini path is formed by appending "convert.ini" directly to getEtcPath().
            string fileini = component.getEtcPath() + "convert.ini";
            if (!File.Exists(fileini)) return false;
            string sectionname = "Import." + component.getObject(ot_type).objectName() + ext;
            IniFile ini = new IniFile();
            if (!ini.open(fileini)) return false;
            options = ini.loadKeySection(sectionname, "@");
            ini.close();

            return (!Object.Equals(options, null));
        }

        public bool readExportConvertInfo(int ot_type, string ext)
        {
            string fileini = component.getEtcPath() + "convert.ini";
            if (!File.Exists(fileini)) return false;

            string sectionname = "Export." + component.getObject(ot_type).objectName() + ext;
            IniFile ini = new IniFile();
            if (!ini.open(fileini)) return false;
            options = ini.loadKeySection(sectionname, "@");
            ini.close();

            return (!Object.Equals(options, null));
        }
        /// <summary>
        /// Needs options to be loaded first. A missing key leaves name null, so null is returned,
        /// not an empty string.
        /// </summary>
        public string getNamePropertyByPos(int pos)
        {
            string name = "";
            options.TryGetValue("@" + pos.ToString(), out name);

            return name;
        }
        public string[] getWriteLine()
        {
            List<string> list = new List<string>();
            for (int i = 1; i <= 1000; i++)
            {
                string name = "";
                if (!options.TryGetValue("@" + i.ToString(), out name))
                {
                    break;
                }

                list.Add(name);
            }
            return list.ToArray();
        }

        /// <summary>
        /// The base class does not import or export and returns false. Subclasses override Import
        /// and Export.
        /// </summary>
        public virtual bool Import(int ot_type, string filename)
        {
            return false;
        }

        public virtual bool Export(int ot_type, string filename)
        {
            return false;
        }

    }

    // convert txt
    public class csiConvertTxt : csiConvert
    {

        public csiConvertTxt(csiComponent component) : base(component)
        {
        }

        public override bool Import(int ot_type, string filename)
        {
            if (!File.Exists(filename)) return false;
            if (!readImportConvertInfo(ot_type, Path.GetExtension(filename))) return false;

            bool newrow = false;
            csiObject newobj = null;
            // open file
            StreamReader rstr = new StreamReader(filename);
            string[] sval;
            string line = rstr.ReadLine();
            int icont = 0;
            int ierr = 0;
            string sep = ";";
            // TryGetValue sets sep to null when the key is absent, so sep is assigned again.
            if (!options.TryGetValue("separator", out sep)) sep = ";";
            while (!Object.Equals(line, null))
            {
                // The empty check comes first, so line[0] is never read on an empty line.
                if (line.Equals("") || line[0] == '#')
                {
                    line = rstr.ReadLine();
                }
                else if (line.Equals("NEW"))
                {
                    // Starts a block record on a fresh object from getObject(ot_type, 0), with a
                    // new data row and default values. Following lines go to setImportProperty
                    // until END.
                    newobj = component.getObject(ot_type, 0);
                    newobj.createDataRow();
                    newobj.setDefault();
                    newrow = true;
                    line = rstr.ReadLine();
                }
                else if (line.Equals("END") && (newobj != null))
                {
                    try
                    {
                        // The object adds itself. A failure counts as one error, and the finally
                        // block clears the block state so that later key=value lines are not
                        // applied before the next NEW.
                        newobj.add(newobj);
                        component.executeProcessLabel = (icont + 1).ToString();
                        icont++;
                    }
                    catch
                    {
                        ierr++;
                    }
                    finally
                    {
                        newobj = null;
                        newrow = false;
                    }
                    line = rstr.ReadLine();
                }
                else if (newrow)
                {
                    // The line is split on every '=', so a value that contains '=' gives more than
                    // two parts and the line is ignored.
                    sval = line.Split('=');
                    if ((sval != null) && (sval.Length == 2)) newobj.setImportProperty(sval[0], sval[1]);

                    line = rstr.ReadLine();
                }
                else
                {
                    sval = line.Split(new string[] { sep }, StringSplitOptions.None);
                    try
                    {

                        csiObject newrow0 = component.getObject(ot_type, 0);
                        newrow0.createDataRow();
                        newrow0.setDefault();
                        // Column i (1-based) uses the property named by "@i". An unknown property
                        // type skips that column, and each column's exceptions are swallowed so
                        // one bad cell does not lose the row. Only a failure in creating or adding
                        // the object counts as an error.
                        for (int i = 1; i <= sval.Length; i++)
                        {
                            try
                            {
                                // importazione da file esterno
                                string name = getNamePropertyByPos(i);
                                string val_string = sval[i - 1];
                                Type valxtype = newrow0.getPropertyType(name);
                                if (Object.Equals(valxtype, null)) continue;
                                if (valxtype.Name.Equals("Double")) newrow0.setVarD(name, ExtConvert.ToDouble(val_string));
                                else if (valxtype.Name.Equals("DateTime")) newrow0.setVar(name, DateTime.Parse(val_string), false);
                                else if (valxtype.Name.Equals("csiTipologia"))
                                {
                                    // caso particolare in cui il campo è tipologia : va salvato come variabile DataTable
                                    newrow0.setVarS(name, val_string);
                                }
                                else if (valxtype.Name.Equals("point3D[]"))
                                {
                                    // Points are stored as '|'-separated triples. At least two
                                    // points and a multiple of three parts are required. Only the
                                    // first two numbers of each triple are used, so "0|0|0|10|5|0"
                                    // gives (0,0) and (10,5).
                                    string[] strs = val_string.Split('|');
                                    if (strs.Length < 6) continue;
                                    if ((strs.Length % 3) != 0) continue;
                                    point3D[] newpts = new point3D[strs.Length / 3];
                                    int k = 0;
                                    for (int j = 1; j <= strs.Length; j += 3)
                                    {
                                        newpts[k] = new point3D(Convert.ToDouble(strs[j - 1]), Convert.ToDouble(strs[j]));
                                        k++;
                                    }
                                    newrow0.saveCoords(0, newpts);
                                }
                                else newrow0.setVarS(name, val_string);
                            }
                            catch (Exception) { }
                        }
                        newrow0.add(newrow0);
                        component.executeProcessLabel = (icont + 1).ToString();
                        icont++;
                    }
                    catch
                    {
                        ierr++;
                    }
                    finally
                    {
                        line = rstr.ReadLine();
                    }
                }
            }

            rstr.Close();

            // The error count covers both block and single-line records that could not be added.
            if (ierr > 0) csiActionCommand.ShowMessage(component, this, ierr.ToString() + " elementi non caricati");

            return true;
        }

        public override bool Export(int ot_type, string filename)
        {
            if (!readExportConvertInfo(ot_type, Path.GetExtension(filename))) return false;
            // leggo separatore
            string sep = ";";
            csiParser parser = new csiParser(component);
            if (!options.TryGetValue("separator", out sep)) sep = ";";

            // scrivo il file
            StreamWriter wstr = new StreamWriter(filename);
            // carico l'elenco degli oggetti
            csiObject[] objs = component.getObjects(ot_type);
            // If getObjects returns null, the file is still created but left empty.
            if (!Object.Equals(objs,null))
            {
                // scrivo la lista delle variabili
                string[] strs = getWriteLine();
                if (!Object.Equals(strs,null) && (strs.Length > 0))
                {
                    wstr.WriteLine("#EXPORT AUTOMATICO: " + objs[0].objectListName());
                    wstr.Write("#");
                    for (int i = 1; i <= strs.Length; i++)
                    {
                        string varname = strs[i - 1];
                        wstr.Write(varname);
                        if (i < strs.Length) wstr.Write(sep);
                    }
                    wstr.WriteLine("");
                    // scrivo le righe di dati
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        csiObject obj = objs[i - 1];
                        for (int j = 1; j <= strs.Length; j++)
                        {
                            string varname = strs[j - 1];
                            // The parser is pointed at each object before its variables are read.
                            // A value containing '[' is read again with parse_var2.
                            parser.setObject(obj);
                            string val = parser.parse_var(varname);
                            if (val.Contains('[')) val = parser.parse_var2(varname);
                            // Semicolons inside a value become '|', whatever separator is in use,
                            // so values do not split on the default ';' separator.
                            val = val.Replace(";", "|");
                            wstr.Write(val);
                            if (j < strs.Length) wstr.Write(sep);
                        }
                        wstr.WriteLine("");
                    }
                }
            }
            wstr.Close();

            return true;
        }
    }


}
