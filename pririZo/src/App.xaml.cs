/*
 * Starts the application either interactively or as a batch driven by command-line switches.
 * Application_Startup first runs AppStart.init so that csiTaskManager is set up. With no arguments
 * it shows MainWindow. Otherwise checkArgs fills opType, filenameIn and filenameOut, and start
 * runs only when csi.checkPlatform() returns true. start opens the model with
 * csiTaskManager.OpenCsiComponent, stores it in the chosen window's static component field and
 * then shows that window; the field must be set before the window is constructed, because each
 * window's constructor reads it.
 */
using System;
using System.IO;
using System.Windows;
using selbeZa;

namespace pririZo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Empty means no mode switch was recognised, which start treats as a request for
        /// MainWindow.
        /// </summary>
        private string opType = "";
        private string filenameIn = "";
        private string filenameOut = "";

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            AppStart.init();
            if (e.Args.Length == 0)
            {
                Window main = new MainWindow();
                main.Show();
            }
            else
            {
                checkArgs(e.Args);
                if (csi.checkPlatform())
                    start();
            } 
        }

        /// <summary>
        /// Later switches overwrite earlier ones and unknown arguments are ignored. Mode switches
        /// match case-insensitively, but the /i: and /o: prefixes match only in lower case.
        /// Substring(3) drops the prefix, so "/i:rete.dat" gives filenameIn "rete.dat".
        /// </summary>
        private void checkArgs(string[] args)
        {
            foreach (string arg in args)
            {
                if (arg.ToLower() == "/fgn2xls") opType = "Fgn2Xls";
                if (arg.ToLower() == "/acq2xls") opType = "Acq2Xls";
                if (arg.ToLower() == "/xls2acq") opType = "Xls2Acq";
                if (arg.ToLower() == "/computo2xls") opType = "Cmp2Xls";

                // Only this test is chained to the path tests below, so an argument is treated as
                // a path only when it is not /computo2xpwe.
                if (arg.ToLower() == "/computo2xpwe") opType = "Cmp2Xpwe";
                else
                if (arg.StartsWith("/i:"))
                {
                    filenameIn = arg.Substring(3);
                }
                else
                if (arg.StartsWith("/o:"))
                {
                    filenameOut = arg.Substring(3);
                }
            }
        }
        private void start()
        {
            if (opType == "") {
                Window main = new MainWindow();
                main.Show();
            }
            else if (opType == "Fgn2Xls" && File.Exists(filenameIn))
            {
                // A null result leaves the window unshown.
                Fgn2Xls.component = csiTaskManager.OpenCsiComponent(this, filenameIn, false, true);
                if (Fgn2Xls.component != null)
                {
                    Window dialog = new Fgn2Xls();
                    dialog.Show();
                }

            }
            else if(opType == "Cmp2Xls" && File.Exists(filenameIn))
            {
                Cmp2Xls.component = csiTaskManager.OpenCsiComponent(this, filenameIn, false, true);
                if (Cmp2Xls.component != null)
                {
                    Window dialog = new Cmp2Xls();
                    dialog.Show();
                }

            }
            else if (opType == "Cmp2Xpwe" && File.Exists(filenameIn))
            {
                return;
            }
            else if (opType == "Acq2Xls")
            {
                Acq2Xls.component = csiTaskManager.OpenCsiComponent(this, filenameIn, false, true);
                if (Acq2Xls.component != null)
                {
                    Window dialog = new Acq2Xls();
                    dialog.Show();
                }
            }
            else if (opType == "Xls2Acq")
            {
                // This mode opens the path given with /o:, not the one given with /i:.
                Xls2Acq.component = csiTaskManager.OpenCsiComponent(this, filenameOut, false, true);
                if (Xls2Acq.component != null)
                {
                    Window dialog = new Xls2Acq();
                    dialog.Show();
                }
            }
        }
    }

    /// <summary>
    /// The task manager's set-up at the start (EdsDIR: the parent of the exe's folder), before a window or the batch opens a model;
    /// kept outside App so that it loads without WPF's PresentationFramework.
    /// </summary>
    public static class AppStart
    {
        public static void init()
        {
            csiTaskManager.app = new appEvnoVoIdraulica();
            csiTaskManager.app.code = "EvnoVoIdraulica";
            csiTaskManager.loadDomains("");
        }
    }
}
