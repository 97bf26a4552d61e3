using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using selbeZa;
using Xunit;

namespace csiList.Tests
{
    // issue 5: the WinForms handler csiList sets (edsForms.edsCommandManager.handleCommand) runs the process a job hands it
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
    }
}
