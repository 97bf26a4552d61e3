using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Starts the program for a test as a host does it (csiList: init + load):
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

        /// <summary>the shipped default model of a library file (default.ext: hydrocalc, strucalc, ...) opened in WeltetiaStudio</summary>
        public static csiComponent Default(string ext)
        {
            Program(new appWeltetiaStudio());
            csiComponent c = Open(Copy("modules/WeltetiaStudio/models/default." + ext));
            Assert.NotNull(c);
            return c;
        }

        /// <summary>a sewer model (relative path) opened by EvnoVo Idraulica as the host opens it</summary>
        public static csiComponent Fgn(string model)
        {
            Program(new appEvnoVoIdraulica());
            return Open(Copy(model));
        }

        /// <summary>examples/rete.fgn opened by EvnoVo Idraulica; fails with the program's messages if it does not open</summary>
        public static csiComponent Rete()
        {
            csiComponent c = Fgn("examples/rete.fgn");
            Assert.True(c != null, string.Join("|", Messages()));
            return c;
        }

        /// <summary>a calculator file (Library, code 0) as the program creates it: createDomainByFile + registerObjects (handler: if given)</summary>
        public static csiComponent Calculator(csiComponent.handleCommandFunction handler = null)
        {
            Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            if (handler != null)
                c.handleCommand = handler;
            c.registerObjects();
            return c;
        }

        /// <summary>a component behind its domain's licence gate, with the steps OpenCsiComponent takes before loading (FileName if given, handler, edsApp, the domain's
        /// RegisterObj types and flags, objects, app)</summary>
        public static csiComponent Gated(csiApp app, int code, string file, csiComponent.handleCommandFunction handler)
        {
            csiComponent c = csiTaskManager.createDomainByFile(code, true, "");
            if (file != null)
                c.FileName = file;
            c.handleCommand = handler;
            c.subComponents.Add(new edsApp(c));
            List<csiConfigObject> configs = csiTaskManager.getDomainApplicationConfigObjs(code, Path.GetExtension(file ?? "").TrimStart('.'), 1) ?? new List<csiConfigObject>();
            foreach (csiConfigObject cfg in configs)
                if (c.getCsiTypeByName(cfg.typename) == 0)
                    c.registerObject(cfg.typename, false);
            c.registerObjects();
            foreach (csiConfigObject cfg in configs)
                if ((cfg.ot_type = c.getCsiTypeByName(cfg.typename)) > 0)
                    c.csiConfigObjects[cfg.ot_type] = cfg;
            c.app = app;
            return c;
        }

        /// <summary>a library file's component (code 0, WeltetiaStudio; FileName if given) behind its module's licence gate, as Gated</summary>
        public static csiComponent Library(csiComponent.handleCommandFunction handler, string file = null)
        {
            csiApp app = Program(new appWeltetiaStudio());
            return Gated(app, 0, file, handler);
        }

        /// <summary>a gas plant file (casa.gasflux, Library with Host) with the methane gas type and the G20 (DN20) pipe typology the user enters</summary>
        public static csiComponent GasPlant()
        {
            csiComponent c = Library(Host);
            c.FileName = Path.Combine(Path.GetTempPath(), "casa.gasflux");
            c.registerObject(new csiTipo(c));
            c.createDataSet();
            csiTipo gas = new csiTipo(c);
            gas.createDataRow();
            gas.setDefault();
            gas.setVar("Nome", "Metano");
            gas.setVar("Categoria", "Gas");
            gas.setVar("Parametri", "ro=0.6;Hs=38162;Hi=34400;nic=1.65E-5");
            c.addNewObject(gas);
            csiTipologia pipe = new csiTipologia(c);
            pipe.createDataRow();
            pipe.setDefault();
            pipe.Nome = "G20";
            pipe.setVar("Forma2D", "Circolare piena;0.02");
            c.addNewObject(pipe);
            return c;
        }

        /// <summary>a new EvnoVo Idraulica model (a copy of relFile, its domain read from the file, not loaded) behind its licence gate</summary>
        public static csiComponent New(string relFile)
        {
            csiApp app = Program(new appEvnoVoIdraulica());
            string file = Copy(relFile);
            return Gated(app, csiComponent.getTypeCsiFile(file), file, Record);
        }

        /// <summary>a host that runs the calculate processes it is handed (then the headless handler)</summary>
        public static Dictionary<string, string> Calculate(csiActionCommand a)
        {
            Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_CALCULATE_PROCESS) { a.ep2I(a.param1); return new Dictionary<string, string>(); }
            return csiConsoleCommandManager.handleCommand(a);
        }

        /// <summary>a host that runs the calculate processes it is handed and answers yes to queries</summary>
        public static Dictionary<string, string> Host(csiActionCommand a)
        {
            if (a.cmd != csiActionCommand.CSI_POPUP_QUERY)
                return Calculate(a);
            Requests.Add(a);
            return new Dictionary<string, string> { { "Query", "1" } };
        }

        /// <summary>adds a new object as the component does: clone of the registered object, new row, defaults, addNewObject</summary>
        public static T AddRegistered<T>(csiComponent c, T proto) where T : csiObject
        {
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        /// <summary>registers proto's type on the component (registerObject + createDataSet), then AddRegistered</summary>
        public static T Add<T>(csiComponent c, T proto) where T : csiObject
        {
            c.registerObject(proto);
            c.createDataSet();
            return AddRegistered(c, proto);
        }

        /// <summary>registers proto's type only if the component lacks it, then AddRegistered</summary>
        public static T AddOnce<T>(csiComponent c, T proto) where T : csiObject
        {
            if (c.getCsiTypeByName(proto.objectName()) <= 0)
            {
                c.registerObject(proto);
                c.createDataSet();
            }
            return AddRegistered(c, proto);
        }

        /// <summary>adds the object itself (built by its constructor): registered type, new row, defaults, addNewObject</summary>
        public static T AddObject<T>(csiComponent c, T o) where T : csiObject
        {
            c.registerObject(o);
            c.createDataSet();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return o;
        }

        /// <summary>adds the object itself, registering its type only if the component lacks it</summary>
        public static T AddObjectOnce<T>(csiComponent c, T o) where T : csiObject
        {
            if (c.getCsiTypeByName(o.objectName()) <= 0)
            {
                c.registerObject(o);
                c.createDataSet();
            }
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return o;
        }

        /// <summary>registers each proto's type that the component lacks, then createDataSet</summary>
        public static void Register(csiComponent c, params csiObject[] protos)
        {
            foreach (csiObject o in protos)
                if (c.getCsiTypeByName(o.objectName()) <= 0)
                    c.registerObject(o);
            c.createDataSet();
        }

        /// <summary>the words of a pdf</summary>
        public static string Words(string pdf)
        {
            using (UglyToad.PdfPig.PdfDocument d = UglyToad.PdfPig.PdfDocument.Open(pdf))
                return string.Join(" ", d.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
        }

        /// <summary>runs an object's command by its title (ExecuteAction)</summary>
        public static bool Run(csiObject o, string command)
        {
            return o.ExecuteAction(null, o.getCommands()[command].cmd, 0, 0, "");
        }

        /// <summary>the texts of the component's messages</summary>
        public static string[] Texts(csiComponent c)
        {
            return c.messages.Select(m => m.msg).ToArray();
        }

        /// <summary>the folder of the component's active file</summary>
        public static string Dir(csiComponent c)
        {
            return Path.GetDirectoryName(c.getActiveFileName(0));
        }
    }
}
