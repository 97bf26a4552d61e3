/*
 * Does what the setup does with the custom action, on a registry kept in the folder MONO_REGISTRY_PATH
 * names: writes the components folder (Path7), sets Context.Parameters, calls Install and then
 * OnAfterInstall, and prints what the installer did. An evaluation developer install: EVAL=1, DEV.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using vdConverterInstall;

namespace ConverterInstallHost
{
    class Program : ConverterInstall
    {
        [STAThread]
        static int Main()
        {
            string registry = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
            if (string.IsNullOrEmpty(registry))
            {
                Console.WriteLine("set MONO_REGISTRY_PATH to the folder that holds the registry");
                return 1;
            }
            string components = Directory.CreateDirectory(Path.Combine(registry, "components")).FullName;
            string dev = Directory.CreateDirectory(Path.Combine(registry, "dev")).FullName;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MiviTro\VDF"))
                key.SetValue("Path7", components);
            Console.WriteLine(@"setup: HKLM\SOFTWARE\MiviTro\VDF Path7 = " + components);

            Program setup = new Program();
            setup.Context = new InstallContext();
            setup.Context.Parameters["EVAL"] = "1";
            setup.Context.Parameters["DEV"] = dev;
            Console.WriteLine("setup: Context.Parameters EVAL=1 DEV=" + dev);
            IDictionary state = new Hashtable();
            try
            {
                setup.Install(state);
            }
            catch (InstallException ex)
            {
                Console.WriteLine("Install refused: " + ex.Message);
                return 1;
            }
            Console.WriteLine("Install: done");

            // The dialogs that OnAfterInstall shows are answered as a user would, with their window closed.
            Timer answer = new Timer { Interval = 200 };
            answer.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    Console.WriteLine("OnAfterInstall: dialog \"" + f.Text + "\" closed");
                    f.Close();
                }
            };
            answer.Start();
            setup.OnAfterInstall(state);
            answer.Stop();

            Console.WriteLine("OnAfterInstall: " + components + "\\vdsetup.log:");
            Console.Write(File.ReadAllText(components + "\\vdsetup.log"));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\MiviTro 8003"))
                Console.WriteLine("OnAfterInstall: reference path " + key.Name + " = " + key.GetValue(""));
            return 0;
        }
    }
}
