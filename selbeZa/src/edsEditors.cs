/*
 * Provides property-grid editors for the model's objects. Most of them turn the current value into
 * one-per-line text and open it in edsTextEditForm's modal box. They then parse the edited text
 * back into the property's type, and a null from the box means cancel, which returns the original
 * value untouched. The date editor instead opens a drop-down calendar, and the color editor uses
 * the system color dialog. The find editor asks the object itself through IObjectEditor, and the
 * include editor sends a csiActionCommand to the host and splits the "objects" entry of its reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using selbeZa.core;

namespace selbeZa
{
    /// <summary>
    /// finestra di modifica di un testo su più righe usata dagli editor della griglia proprietà
    /// </summary>
    public static class edsTextEditForm
    {
        /// <summary>
        /// restituisce il testo modificato, null se annullato
        /// </summary>
        public static string edit(IServiceProvider provider, string title, string text)
        {
            // Disposing the form at the end of the using block is why txt.Text is read inside it.
            using (Form frm = new Form())
            {
                frm.Text = title;
                frm.Size = new Size(420, 320);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.MinimizeBox = false;
                frm.MaximizeBox = false;
                TextBox txt = new TextBox();
                txt.Multiline = true;
                txt.AcceptsReturn = true;
                txt.ScrollBars = ScrollBars.Both;
                txt.Dock = DockStyle.Fill;
                txt.Text = text;
                Panel pnl = new Panel();
                pnl.Dock = DockStyle.Bottom;
                pnl.Height = 36;
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Location = new Point(230, 6);
                Button cancel = new Button();
                cancel.Text = "Annulla";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Location = new Point(315, 6);
                pnl.Controls.Add(ok);
                pnl.Controls.Add(cancel);
                // The Fill text box is added before the bottom panel, so the panel claims its
                // strip first and the text box fills only what is left. In the other order the
                // panel would cover the bottom of the text.
                frm.Controls.Add(txt);
                frm.Controls.Add(pnl);
                // Escape closes with Cancel. No AcceptButton is set, so Enter inserts a new line,
                // as AcceptsReturn allows.
                frm.CancelButton = cancel;

                IWindowsFormsEditorService edSvc = null;
                if (provider != null) edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                // Inside a property grid the editor service shows the dialog. Without a provider
                // or service it falls back to a plain ShowDialog.
                DialogResult res = (edSvc != null) ? edSvc.ShowDialog(frm) : frm.ShowDialog();
                // Anything but OK returns null, including the close box and Escape, and every
                // caller treats null as cancel.
                if (res != DialogResult.OK) return null;
                return txt.Text;
            }
        }

        public static string title(ITypeDescriptorContext context)
        {
            // Without a context or property descriptor the window title is empty.
            if (context != null && context.PropertyDescriptor != null) return context.PropertyDescriptor.DisplayName;
            return "";
        }
    }

    public class edsTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), Convert.ToString(value));
            if (Object.Equals(s, null)) return value;
            return s;
        }
    }

    /// <summary>
    /// moltiplicatori del pattern, uno per riga
    /// </summary>
    public class edsPatternEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The stored pattern may be separated by spaces, ';' or tabs and is shown one item per
            // line. For example, "1 2;3" is shown as three lines.
            string[] items = Convert.ToString(value).Split(new char[] { ' ', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), string.Join(Environment.NewLine, items));
            if (Object.Equals(s, null)) return value;
            // Line breaks, spaces, tabs and ';' all act as separators and empty items are dropped.
            // Lines "1", "", "2 3" come back as "1;2;3".
            return string.Join(";", s.Split(new char[] { '\r', '\n', ' ', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// coppie data/ora e valore della serie, una per riga
    /// </summary>
    public class edsTimeSeriesEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), Convert.ToString(value));
            if (Object.Equals(s, null)) return value;
            // The series text is returned exactly as edited, with no reformatting or validation.
            return s;
        }
    }

    /// <summary>
    /// vertici (x;y;z), uno per riga
    /// </summary>
    public class edsCoordsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            List<string> lines = new List<string>();
            // A value that is not a point3D array opens an empty box.
            point3D[] pts = value as point3D[];
            // Invariant culture always writes '.' as the decimal point, which is the form parse
            // reads back whatever the locale.
            if (pts != null)
                foreach (point3D p in pts)
                    lines.Add(p.x.ToString(CultureInfo.InvariantCulture) + ";" + p.y.ToString(CultureInfo.InvariantCulture) + ";" + p.z.ToString(CultureInfo.InvariantCulture));
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), string.Join(Environment.NewLine, lines));
            if (Object.Equals(s, null)) return value;
            List<point3D> res = new List<point3D>();
            foreach (string line in s.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // A line that fails to parse is dropped silently. "1;2" becomes (1,2,0), "1;a;3"
                // is skipped, and values past the third are ignored.
                double[] v = parse(line, 3);
                if (v != null) res.Add(new point3D(v[0], v[1], v[2]));
            }
            // An empty box gives an empty array, not the original value.
            return res.ToArray();
        }

        /// <summary>
        /// valori separati da ';' (mancanti = 0), null se la riga non è numerica
        /// </summary>
        public static double[] parse(string line, int n)
        {
            // Missing trailing values stay 0 from the array's default. Only the first n items are
            // checked, and any failing item rejects the whole line.
            string[] items = line.Split(';');
            double[] v = new double[n];
            for (int i = 0; i < n && i < items.Length; i++)
                if (!double.TryParse(items[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return null;
            return v;
        }
    }

    /// <summary>
    /// vertici (x;y), uno per riga
    /// </summary>
    public class edsCoords2DEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            List<string> lines = new List<string>();
            point2D[] pts = value as point2D[];
            if (pts != null)
                foreach (point2D p in pts)
                    lines.Add(p.x.ToString(CultureInfo.InvariantCulture) + ";" + p.y.ToString(CultureInfo.InvariantCulture));
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), string.Join(Environment.NewLine, lines));
            if (Object.Equals(s, null)) return value;
            List<point2D> res = new List<point2D>();
            foreach (string line in s.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The 3D parser is reused with n = 2, so a z value typed on a line is ignored.
                double[] v = edsCoordsEditor.parse(line, 2);
                if (v != null) res.Add(new point2D(v[0], v[1]));
            }
            return res.ToArray();
        }
    }

    /// <summary>
    /// latitudine e longitudine nella forma testuale di LatLon
    /// </summary>
    public class edsLatLonEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            string s = edsTextEditForm.edit(provider, edsTextEditForm.title(context), Object.Equals(value, null) ? "" : value.ToString());
            if (Object.Equals(s, null)) return value;
            // The trimmed text is handed to LatLon's constructor, so its parsing rules decide the
            // result.
            return new LatLon(s.Trim());
        }
    }

    public class csiDateTimeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Without the editor service no calendar can be dropped down, and the value stays
            // unchanged.
            IWindowsFormsEditorService edSvc = (provider == null) ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null) return value;
            DateTime dt = DateTime.Today;
            if (value is DateTime) dt = (DateTime)value;
            else DateTime.TryParse(Convert.ToString(value), out dt);
            MonthCalendar cal = new MonthCalendar();
            cal.MaxSelectionCount = 1;
            if (dt >= cal.MinDate && dt <= cal.MaxDate) cal.SetDate(dt);
            bool bSelected = false;
            // Only picking a date sets bSelected. Closing the drop-down any other way returns the
            // original value.
            cal.DateSelected += delegate { bSelected = true; edSvc.CloseDropDown(); };
            edSvc.DropDownControl(cal);
            if (!bSelected) return value;
            // String properties get the short date text in the current culture, so the property
            // keeps its type. Other properties get a DateTime.
            if (value is string) return cal.SelectionStart.ToShortDateString();
            return cal.SelectionStart;
        }
    }

    public class edsColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            csiColor col = value as csiColor;
            using (ColorDialog dlg = new ColorDialog())
            {
                // Only red, green and blue are carried into and out of the dialog, and a new
                // csiColor is built from the choice.
                if (col != null) dlg.Color = Color.FromArgb(col.Red, col.Green, col.Blue);
                if (dlg.ShowDialog() != DialogResult.OK) return value;
                return new csiColor(dlg.Color.R, dlg.Color.G, dlg.Color.B);
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            csiColor col = e.Value as csiColor;
            // Values that are not a csiColor paint no swatch.
            if (col == null) return;
            using (SolidBrush br = new SolidBrush(Color.FromArgb(col.Red, col.Green, col.Blue)))
                e.Graphics.FillRectangle(br, e.Bounds);
        }
    }

    /// <summary>
    /// "Cerca": l'oggetto propone il valore con find; per proprietà non di testo il nome trovato diventa l'oggetto (getObjectByName)
    /// </summary>
    public class edsFindObjectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Instances that do not implement IObjectEditor leave the value unchanged.
            IObjectEditor obj = context.Instance as IObjectEditor;
            if (obj != null)
            {
                string propname = context.PropertyDescriptor.Name;
                string res = obj.find(obj, propname, Object.Equals(value, null) ? "" : value.ToString());
                // A null or empty answer means nothing was chosen. String properties take the
                // name, and other types resolve it to an object through getObjectByName.
                if (!Object.Equals(res, null) && !res.Equals(""))
                {
                    if (context.PropertyDescriptor.PropertyType == typeof(string)) value = res;
                    else value = obj.getObjectByName(propname, res);
                }
            }
            return value;
        }
    }

    /// <summary>
    /// elenco degli oggetti inclusi, scelti dall'ospite (CSI_ACTION_EDIT_OBJECT_INCLUDE, risposta "objects" separata da ';')
    /// </summary>
    public class edsIncludeObjectsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            csiObject obj = context.Instance as csiObject;
            if (obj == null) return value;
            // The request carries the object's type, ID, the property name and the current list,
            // so the host can answer for this property.
            csiActionCommand ac = new csiActionCommand(obj.component, obj);
            ac.cmd = csiActionCommand.CSI_ACTION_EDIT_OBJECT_INCLUDE;
            ac.ot_type = obj.csiType();
            ac.objID = obj.ID;
            ac.csiObj = obj;
            ac.propertyName = context.PropertyDescriptor.Name;
            string[] cur = value as string[];
            ac.list = cur;
            Dictionary<string, string> res = ac.send();
            // A missing reply or a reply without "objects" keeps the current list.
            if (Object.Equals(res, null) || !res.ContainsKey("objects")) return value;
            // Empty entries are removed: "a;;b" gives {"a","b"}, and an empty reply gives an empty
            // array.
            return res["objects"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    /// <summary>
    /// comandi del menu delle liste
    /// </summary>
    public enum edsCmdListMnu
    {
        /// <summary>
        /// The single menu command shares its value with csiActionCommand.CSI_LIST_EDIT.
        /// </summary>
        cmd_Aggiungi = csiActionCommand.CSI_LIST_EDIT
    }

    /// <summary>
    /// tipi di vista di disegno (csiDrawMode.drawmode)
    /// </summary>
    public static class csiDrawView
    {
        public static class csiDrawViewType
        {
            public const int vPianta = 0;
            public const int vSezione = 3;
            public const int vSchema = 4;
        }
    }
}
