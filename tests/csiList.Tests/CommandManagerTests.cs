using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace csiList.Tests
{
    // issue 5: the WinForms handler csiList sets (edsForms.edsCommandManager.handleCommand) runs the process a job hands it
    // issue 19: a view command of a row in the list window (frmDataGridEditor) goes to that handler as a list request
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
            // csiList's list of examples/esempio.fgn, type 127; the row menu of C2, "Verifiche": zenlelixCanale.getCommands builds
            // it as cmd 1 (CSI_LIST_EDIT), mode 3, title "Verifiche"; the handler gets it, checkActionCommand gives mode 3 the
            // columns "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica" and a second list window opens,
            // captioned title + " - " + objectListName() (frmDataGridEditor_Load). The sewer domain stays behind its licence gate:
            // the component is built with the steps OpenCsiComponent takes once the domain is enabled.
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
            List<csiActionCommand> requests = new List<csiActionCommand>();
            c.handleCommand = delegate (csiActionCommand a) { requests.Add(a); return edsForms.edsCommandManager.handleCommand(a); };
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.app = app;
            c.Load(file, false);

            // the list as csiList's Main sets it up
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
            grid.CurrentCell = grid.Rows[1].Cells[0];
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
    }
}
