using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace csiList.Tests
{
    // the WinForms handler csiList sets (edsForms.edsCommandManager.handleCommand) runs the process a job hands it
    // a view command of a row in the list window (frmDataGridEditor) goes to that handler as a list request
    // a property edited in the row's properties dialog is sent to the object as action 99 with the property's name
    public class CommandManagerTests
    {
        static readonly string Root = FindRoot();

        static string FindRoot()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "selbeZa.sln")))
                d = d.Parent;
            return d.FullName;
        }

        [Fact]
        public void WaterNetworkCalculationRunsAndItsMessagesAreShown()
        {
            // Acquedotto "Calcolo" -> csiAcqNet action 2002 -> CalculateProcess("Calcolo rete", calculate): the handler runs
            // calculate (rete.acq has no intake manhole) and shows the messages it returns in a dialog titled as the request.
            // The water module (ACQ.1) stays behind its licence gate: the component is built with the steps OpenCsiComponent
            // takes once the domain is enabled.
            csiTaskManager.EdsDIR = Root;
            csiTaskManager.EdsSharedDIR = Root;
            csiApp app = csiTaskManager.app = new appEvnoVoIdraulica();
            if (csiTaskManager.DomainsInfo.Count == 0) csiTaskManager.loadDomains("");
            string dir = Path.Combine(Path.GetTempPath(), "csilisttests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "rete.acq");
            File.Copy(Path.Combine(Root, "examples", "rete.acq"), file);
            csiComponent c = csiTaskManager.createDomainByFile(csiComponent.getTypeCsiFile(file), true, "");
            c.FileName = file;
            c.handleCommand = edsForms.edsCommandManager.handleCommand;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.app = app;
            try { c.Load(file, false); } catch (Exception) { }

            // the user closes each dialog the handler shows
            List<string> shown = new List<string>();
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                Form[] open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form f in open)
                {
                    shown.Add(f.Text);
                    f.Close();
                }
            };
            t.Start();
            try { c.ExecuteAction(c.getMainObject(), 2002, 0, 0, "Calcolo rete"); }
            finally { t.Stop(); }

            Assert.Contains(c.messages, m => m.msg.Equals("Non sono presenti pozzetti di presa!"));
            Assert.Equal(new[] { "Calcolo rete" }, shown.ToArray());
        }

        [Fact]
        public void RowViewCommandOpensTheListOfItsMode()
        {
            // csiList's list of examples/esempio.fgn, type 127; the row menu of C2, "Verifiche": csiCanale.getCommands builds
            // it as cmd 1 (CSI_LIST_EDIT), mode 3, title "Verifiche"; the handler gets it, checkActionCommand gives mode 3 the
            // columns "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica" and a second list window opens,
            // captioned title + " - " + objectListName() (frmDataGridEditor_Load). The sewer domain stays behind its licence gate:
            // the component is built with the steps OpenCsiComponent takes once the domain is enabled.
            List<csiActionCommand> requests = new List<csiActionCommand>();
            csiComponent c = OpenExample(delegate (csiActionCommand a) { requests.Add(a); return edsForms.edsCommandManager.handleCommand(a); });
            DataGridView grid = ShowList(c, 1);
            Form list = grid.FindForm();
            requests.Clear();

            // the user closes the window the handler opens
            string shown = null;
            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f != list) { shown = f.Text; f.Close(); break; }
            };
            t.Start();
            try
            {
                grid.ContextMenuStrip.Show(grid, new System.Drawing.Point(10, 10));
                foreach (ToolStripItem item in grid.ContextMenuStrip.Items)
                    if (item.Text.Equals("Verifiche")) item.PerformClick();
            }
            finally { t.Stop(); list.Close(); }

            csiActionCommand r = Assert.Single(requests);
            Assert.Equal(new object[] { csiActionCommand.CSI_LIST_EDIT, 127, 3, "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica" },
                new object[] { r.cmd, r.ot_type, r.mode, r.columns });
            Assert.Equal("Verifiche - Canali", shown);
        }

        [Fact]
        public void SlopeEditedInThePropertiesRecomputesTheChannelLevels()
        {
            // csiList's list of examples/esempio.fgn, type 127; C1 drawn with the vertices (0,0,-2) and (30,40,-2), slope 0.
            // Row menu "Proprietà" -> showProperties; the user types 2 in "pendenza" and presses Enter: the grid sends
            // action 99 "pendenza" and csiCanale.recalcQuote(-2) gives, with no topographic points (ground quotaDefault 0):
            // diff = 0 - (-2) = 2, prog(2) = 50 m, QCan = 2 - 50 * 2/100 = 1, z2 = 0 - 1 = -1 -> "0;0;-2;30;40;-1".
            csiComponent c = OpenExample(edsForms.edsCommandManager.handleCommand);
            csiObject c1 = c.getObject(127, "Nome", "C1");
            c1.setVar("Coordinate", "0;0;-2;30;40;-2");
            DataGridView grid = ShowList(c, 0);

            Timer t = new Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    PropertyGrid pg = f.Controls.Count > 0 ? f.Controls[0] as PropertyGrid : null;
                    if (pg == null) continue;
                    t.Stop();
                    GridItem root = pg.SelectedGridItem;
                    while (root.Parent != null) root = root.Parent;
                    foreach (GridItem cat in root.GridItems)
                        foreach (GridItem gi in cat.GridItems)
                            if (gi.PropertyDescriptor.Name.Equals("pendenza")) pg.SelectedGridItem = gi;
                    List<Control> all = new List<Control> { pg };
                    for (int i = 0; i < all.Count; i++) foreach (Control x in all[i].Controls) all.Add(x);
                    TextBox tb = (TextBox)all.Find(x => x is TextBox);
                    tb.Text = "2";
                    Message m = Message.Create(tb.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);   // WM_KEYDOWN Enter
                    tb.PreProcessMessage(ref m);
                    f.Close();
                    break;
                }
            };
            t.Start();
            try
            {
                grid.ContextMenuStrip.Show(grid, new System.Drawing.Point(10, 10));
                foreach (ToolStripItem item in grid.ContextMenuStrip.Items)
                    if (item.Text.Equals("Proprietà")) item.PerformClick();
            }
            finally { t.Stop(); grid.FindForm().Close(); }

            Assert.Equal(2.0, c1.getVarD("pendenza"));
            Assert.Equal("0;0;-2;30;40;-1", c1.getVarS("Coordinate"));
        }

        static csiComponent OpenExample(csiComponent.handleCommandFunction handler)
        {
            csiTaskManager.EdsDIR = Root;
            csiTaskManager.EdsSharedDIR = Root;
            csiApp app = csiTaskManager.app = new appWeltetiaStudio();
            app.code = "WeltetiaStudio";
            if (csiTaskManager.DomainsInfo.Count == 0) csiTaskManager.loadDomains("");
            string dir = Path.Combine(Path.GetTempPath(), "csilisttests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "esempio.fgn");
            File.Copy(Path.Combine(Root, "examples", "esempio.fgn"), file);
            csiComponent c = csiTaskManager.createDomainByFile(csiComponent.getTypeCsiFile(file), true, "");
            c.FileName = file;
            c.handleCommand = handler;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.app = app;
            c.Load(file, false);
            return c;
        }

        // the list as csiList's Main sets it up, with the given row current
        static DataGridView ShowList(csiComponent c, int row)
        {
            edsForms.frmDataGridEditor list = new edsForms.frmDataGridEditor();
            list.component = c;
            list.title = "Lista";
            list.ot_type = 127;
            list.bHideParentCombo = true;
            list.bRO = true;
            list.Show();
            Application.DoEvents();
            DataGridView grid = null;
            foreach (Control ctl in list.Controls) if (ctl is DataGridView) grid = (DataGridView)ctl;
            grid.CurrentCell = grid.Rows[row].Cells[0];
            return grid;
        }
    }
}
