/*
 * Opens one component file and shows its objects of a single type in a read-only list window. The
 * first argument selects how the shared csiTaskManager app is created and coded, the second is the
 * file opened as the component, and the third is the object type the grid lists. Requests raised
 * by the component are routed to edsCommandManager.handleCommand.
 */
using System;
using System.Windows.Forms;

namespace csiList
{
    static class Program
    {
        private static selbeZa.csiComponent component;
        static string filename = "D:\\NorvalixRelease\\WeltetiaStudio\\examples\\fogne\\esempio.fgn";
        /// <summary>
        /// Punto di ingresso principale dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Fewer than three arguments ends the program before any app setup or window.
            if (args == null || args.Length < 3)
                return;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            init(args[0]);
            load(args[1]);
            if (component == null)
                return;
            edsForms.frmDataGridEditor f = new edsForms.frmDataGridEditor();
            f.component = component;
            f.title = "Lista";
            // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767; for
            // example "12" lists type 12.
            f.ot_type = Convert.ToInt16(args[2]);
            f.baseFilter = "";
            f.baseOrder = "";
            f.baseColumns = "";
            f.bDisabledMode = false;
            f.bHideParentCombo = true;
            f.mode = 0;
            f.bRO = true;
            Application.Run(f);
        }
        static void init(string mode)
        {
           if (mode == "SS")
            {
                selbeZa.csiTaskManager.app=  new selbeZa.appWeltetiaStudio();
                selbeZa.csiTaskManager.app.code = "WeltetiaStudio";
                selbeZa.csiTaskManager.loadDomains("");
            }
            else if (mode == "EI")
            {
                selbeZa.csiTaskManager.app = new selbeZa.appWeltetiaStudio();
                selbeZa.csiTaskManager.app.code = "EvnoVoIdraulica";
                selbeZa.csiTaskManager.loadDomains("");
            }
            selbeZa.csiTaskManager.app.config = 9223372036854775807;
        }
        static void load(string filename)
        {
            component = selbeZa.csiTaskManager.OpenCsiComponent(null, filename, false, true);
            // Exit only posts a request, so Main's own null check is what keeps the form from
            // running when the file cannot be opened.
            if (component == null)
                Application.Exit();
            else
                component.handleCommand = new selbeZa.csiComponent.handleCommandFunction(edsForms.edsCommandManager.handleCommand);
        }
    }
}
