// Stand-in for the outside CAD engine (not the engine itself): the two system dialogs of
// VectorDraw.Professional.Dialogs whose captions vdFormsRes.fr/.de/.el translate. Each is a plain form that lays out,
// in English, the controls those parts set; it does no printing and assigns no pens.
using System.Drawing;
using System.Windows.Forms;

namespace VectorDraw.Professional.Dialogs
{
    public class frmPrintManager : Form
    {
        protected PictureBox picPreview = new PictureBox();
        protected GroupBox groupPrintArea = new GroupBox();
        protected RadioButton radioExtends = new RadioButton();
        protected RadioButton radioWindow = new RadioButton();
        protected Button butPick = new Button();
        protected GroupBox groupBox1 = new GroupBox();
        protected CheckBox checkBnW = new CheckBox();
        protected CheckBox checkGrayScale = new CheckBox();
        protected CheckBox chkIgnoreGradientBG = new CheckBox();
        protected Button butPen = new Button();
        protected GroupBox groupScale = new GroupBox();
        protected Label label1 = new Label();
        protected Label label2 = new Label();
        protected TextBox textPunits = new TextBox();
        protected TextBox textDunits = new TextBox();
        protected CheckBox checkFit = new CheckBox();
        protected GroupBox groupBox2 = new GroupBox();
        protected RadioButton radioPortrait = new RadioButton();
        protected RadioButton radioLand = new RadioButton();
        protected GroupBox groupBox3 = new GroupBox();
        protected RadioButton radiomm = new RadioButton();
        protected RadioButton radioinches = new RadioButton();
        protected Label label3 = new Label();
        protected Label label4 = new Label();
        protected Label label5 = new Label();
        protected Label label6 = new Label();
        protected TextBox textMarTop = new TextBox();
        protected TextBox textMarLeft = new TextBox();
        protected Button butUpsideDown = new Button();
        protected Button button1 = new Button();
        protected GroupBox groupBox4 = new GroupBox();
        protected RadioButton radioPreview = new RadioButton();
        protected RadioButton radioPreview1 = new RadioButton();
        protected CheckBox checkAsBitmap = new CheckBox();
        protected GroupBox groupBox5 = new GroupBox();
        protected CheckBox checkCustom = new CheckBox();
        protected Label labelCopies = new Label();
        protected NumericUpDown textCopies = new NumericUpDown();
        protected Button butUpdate = new Button();
        protected Button butPrint = new Button();
        protected Button butSelPrinter = new Button();
        protected Button butExit = new Button();

        public frmPrintManager()
        {
            SuspendLayout();
            Place(this, picPreview, "picPreview", null, 8, 8, 345, 560);
            Place(this, groupBox5, "groupBox5", "Paper", 360, 145, 240, 50);
            Place(groupBox5, checkCustom, "checkCustom", "Custom", 6, 20, 70, 17);
            Place(this, groupBox2, "groupBox2", "Orientation", 360, 222, 240, 40);
            Place(groupBox2, radioPortrait, "radioPortrait", "Portrait", 6, 16, 70, 17);
            Place(groupBox2, radioLand, "radioLand", "Landscape", 90, 16, 80, 17);
            Place(this, groupBox3, "groupBox3", "Print margins", 360, 8, 240, 135);
            Place(groupBox3, radiomm, "radiomm", "mm", 6, 16, 45, 17);
            Place(groupBox3, radioinches, "radioinches", "inches", 60, 16, 60, 17);
            Place(groupBox3, label3, "label3", "Top:", 8, 43, 45, 17);
            Place(groupBox3, textMarTop, "textMarTop", null, 56, 42, 50, 20);
            Place(groupBox3, label5, "label5", "Bottom:", 111, 43, 50, 17);
            Place(groupBox3, label4, "label4", "Left:", 8, 79, 45, 17);
            Place(groupBox3, textMarLeft, "textMarLeft", null, 51, 79, 50, 20);
            Place(groupBox3, label6, "label6", "Right:", 112, 79, 50, 17);
            Place(groupBox3, butUpsideDown, "butUpsideDown", "Upside down", 6, 105, 100, 23);
            Place(groupBox3, button1, "button1", "Center to paper", 113, 105, 113, 23);
            Place(this, labelCopies, "labelCopies", "Copies :", 379, 199, 46, 13);
            Place(this, textCopies, "textCopies", null, 430, 197, 50, 20);
            Place(this, groupScale, "groupScale", "Scale", 360, 265, 240, 90);
            Place(groupScale, label1, "label1", "Printer units:", 6, 16, 90, 13);
            Place(groupScale, textPunits, "textPunits", null, 106, 13, 80, 20);
            Place(groupScale, label2, "label2", "Drawing units:", 6, 42, 90, 13);
            Place(groupScale, textDunits, "textDunits", null, 106, 39, 80, 20);
            Place(groupScale, checkFit, "checkFit", "Fit to paper", 6, 65, 127, 17);
            Place(this, groupBox4, "groupBox4", "Preview options", 360, 360, 153, 33);
            Place(groupBox4, radioPreview, "radioPreview", "Partial", 4, 12, 70, 17);
            Place(groupBox4, radioPreview1, "radioPreview1", "Full", 78, 12, 70, 17);
            Place(this, groupBox1, "groupBox1", "Display options", 361, 410, 239, 98);
            Place(groupBox1, butPen, "butPen", "Pen assignment", 38, 15, 169, 23);
            Place(groupBox1, checkBnW, "checkBnW", "Black and white", 2, 37, 110, 17);
            Place(groupBox1, checkAsBitmap, "checkAsBitmap", "as image", 141, 52, 80, 17);
            Place(groupBox1, checkGrayScale, "checkGrayScale", "Gray scale", 2, 53, 112, 17);
            Place(groupBox1, chkIgnoreGradientBG, "chkIgnoreGradientBG", "Ignore gradient background color", 5, 74, 233, 17);
            Place(this, groupPrintArea, "groupPrintArea", "Print area", 360, 514, 240, 50);
            Place(groupPrintArea, radioExtends, "radioExtends", "Drawing extents", 6, 14, 120, 17);
            Place(groupPrintArea, radioWindow, "radioWindow", "Window", 6, 33, 70, 17);
            Place(groupPrintArea, butPick, "butPick", "Pick", 134, 16, 75, 23);
            Place(this, butUpdate, "butUpdate", "Update preview", 171, 578, 153, 25);
            Place(this, butPrint, "butPrint", "Print", 330, 579, 68, 25);
            Place(this, butSelPrinter, "butSelPrinter", "Select printer", 404, 578, 120, 25);
            Place(this, butExit, "butExit", "Exit", 530, 578, 68, 25);
            ClientSize = new Size(603, 612);
            Text = "Print Manager";
            ResumeLayout(false);
        }

        internal static void Place(Control parent, Control c, string name, string text, int x, int y, int w, int h)
        {
            c.Name = name;
            if (text != null) c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            parent.Controls.Add(c);
        }
    }

    public class frmPenAsigment : Form
    {
        protected Label label1 = new Label();
        protected Label label2 = new Label();
        protected Label label3 = new Label();
        protected Label label4 = new Label();
        protected Label label5 = new Label();
        protected PictureBox picColor = new PictureBox();
        protected TextBox textWidth = new TextBox();
        protected Button butOk = new Button();
        protected Button butCancel = new Button();

        public frmPenAsigment()
        {
            SuspendLayout();
            frmPrintManager.Place(this, label3, "label3", "Color index / Width in mm", 8, 4, 165, 13);
            frmPrintManager.Place(this, label1, "label1", "Color:", 8, 24, 60, 17);
            frmPrintManager.Place(this, picColor, "picColor", null, 190, 20, 60, 20);
            frmPrintManager.Place(this, label2, "label2", "Width", 8, 62, 60, 17);
            frmPrintManager.Place(this, textWidth, "textWidth", null, 185, 59, 80, 20);
            frmPrintManager.Place(this, label4, "label4", " mm", 273, 64, 30, 13);
            frmPrintManager.Place(this, label5, "label5", null, 272, 62, 4, 13);
            frmPrintManager.Place(this, butOk, "butOk", "OK", 150, 142, 65, 25);
            frmPrintManager.Place(this, butCancel, "butCancel", "Cancel", 220, 142, 65, 25);
            ClientSize = new Size(291, 178);
            Text = "Pen Assignment";
            ResumeLayout(false);
        }
    }
}
