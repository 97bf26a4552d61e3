using System.Collections.Generic;
using System.IO;
using selbeZa;

namespace Core.Tests
{
    /// <summary>
    /// Starts the program for a test as a host does it (005 csiList: init + load):
    /// EdsDIR = the install folder (the repository root), csiTaskManager.app with its own code,
    /// loadDomains(""), then csiTaskManager.OpenCsiComponent on a copy of a model file.
    /// The licence checks stay as they are: the app keeps the config its constructor gives it
    /// (no host may set it here); domains that the app enables only in the program's test mode
    /// are opened with csiTaskManager.test = true (OpenCsiComponent: app.getDomainTest(ext)).
    /// The requests the program sends to the host (csiActionCommand) are recorded in Requests and
    /// then handled by the program's default headless handler, csiConsoleCommandManager.handleCommand.
    /// </summary>
    public static class Start
    {
        /// <summary>the install folder: the repository root, the folder holding selbeZa.sln</summary>
        public static readonly string Root = FindRoot();

        /// <summary>requests the program sent to the host since the last Program()</summary>
        public static readonly List<csiActionCommand> Requests = new List<csiActionCommand>();

        static string FindRoot()
        {
            DirectoryInfo d = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "selbeZa.sln")))
                d = d.Parent;
            return d.FullName;
        }

        /// <summary>host set-up: EdsDIR, app, loadDomains, handleCommand (the recording handler).
        /// A host reads application.xml once (a second loadDomains adds the archives again): so does this.</summary>
        public static csiApp Program(csiApp app, bool test = false)
        {
            csiTaskManager.EdsDIR = Root;
            csiTaskManager.EdsSharedDIR = Root;
            csiTaskManager.test = test;
            csiTaskManager.app = app;
            if (app is appWeltetiaStudio)
                app.code = "WeltetiaStudio";
            if (csiTaskManager.DomainsInfo.Count == 0)
                csiTaskManager.loadDomains("");
            csiTaskManager.handleCommand = Record;
            Requests.Clear();
            return app;
        }

        /// <summary>the host's handler: records the request, then the program's headless handler runs it</summary>
        public static Dictionary<string, string> Record(csiActionCommand action)
        {
            Requests.Add(action);
            return csiConsoleCommandManager.handleCommand(action);
        }

        /// <summary>titles of the messages/errors the program sent</summary>
        public static List<string> Messages()
        {
            List<string> l = new List<string>();
            foreach (csiActionCommand a in Requests)
                if (a.cmd == csiActionCommand.CSI_ACTION_INFO2 || a.cmd == csiActionCommand.CSI_ACTION_ERROR)
                    l.Add(a.title);
            return l;
        }

        /// <summary>a copy of an install-tree file (path relative to the root) in a new temp folder</summary>
        public static string Copy(string relPath)
        {
            string dir = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, Path.GetFileName(relPath));
            File.Copy(Path.Combine(Root, relPath), file);
            return file;
        }

        /// <summary>opens a model as the host does (bHide: no tree view)</summary>
        public static csiComponent Open(string file, bool bNew = false)
        {
            return csiTaskManager.OpenCsiComponent(null, file, bNew, true);
        }
    }
}
