/*
 * Drives vdConverterInstall's ConverterInstall through an install and checks what it leaves
 * behind. A Windows Forms timer closes the dialogs the install opens and keeps their titles in
 * order. A developer install is checked through its vdsetup.log and an AssemblyFoldersEx key, and
 * a serial install is checked to be refused for a bad serial or for a missing .NET 2.0 or 4.0
 * runtime. Parallel runs are turned off because every test shares one sandbox registry.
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
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CADCom.Tests
{
    // The setup host's part, which Mono's installutil does not do: it sets the parameters, calls
    // Install and then OnAfterInstall, on a machine whose registry is files in a temporary folder.
    // (HKEY_CURRENT_USER, which Mono keeps under HOME fixed at start-up, is only read here.)
    public class ConverterInstallTests
    {
        /// <summary>
        /// A fresh GUID in the folder name keeps the registry files of one run apart from those of
        /// any earlier run.
        /// </summary>
        static readonly string Sandbox = Path.Combine(Path.GetTempPath(), "vdinstall-" + Guid.NewGuid().ToString("N"));

        static ConverterInstallTests()
        {
            Directory.CreateDirectory(Sandbox);
            // This is set in the static constructor, before any test touches
            // Registry.LocalMachine, so that the machine hive is kept under the sandbox.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Sandbox, "machine"));
        }

        class Host : ConverterInstall
        {
            public Host(params string[] nameValues)
            {
                // nameValues alternates names and values, so ("EVAL", "1", "DEV", dev) gives
                // EVAL=1 and DEV=dev; an odd count makes nameValues[i + 1] throw.
                Context = new InstallContext();
                for (int i = 0; i < nameValues.Length; i += 2)
                    Context.Parameters[nameValues[i]] = nameValues[i + 1];
            }

            /// <summary>
            /// OnAfterInstall is protected on Installer, so this public wrapper lets the test call
            /// it after Install, as a setup host would.
            /// </summary>
            public void AfterInstall(IDictionary savedState) { OnAfterInstall(savedState); }
        }

        // The machine's .NET Framework setup keys hold only the given version subkey.
        static void FrameworkSetup(string subKey, string version)
        {
            // With false, no exception is thrown when the key is absent, so the first call on an
            // empty sandbox works; deleting the whole tree first removes any version key left by
            // an earlier test.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\NET Framework Setup", false);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\" + subKey))
            {
                key.SetValue("Version", version);
                key.SetValue("Install", 1);
            }
        }

        [Fact]
        public void Developer_install_registers_the_components_and_shows_its_dialogs()
        {
            string components = Directory.CreateDirectory(Path.Combine(Sandbox, "components")).FullName;
            string dev = Directory.CreateDirectory(Path.Combine(Sandbox, "dev")).FullName;
            // The test later expects vdsetup.log and the AssemblyFoldersEx default value to point
            // at the folder given here as Path7.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MiviTro\VDF"))
                key.SetValue("Path7", components);
            var host = new Host("EVAL", "1", "DEV", dev);
            var state = new Hashtable();

            var shown = new List<string>();
            // A Windows Forms timer ticks only while a message loop runs, which here is the loop
            // of each dialog the install shows; every tick closes all open forms.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a form removes it from the collection
                // being enumerated.
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    shown.Add(f.Text);
                    f.Close();
                }
            };
            closer.Start();
            host.Install(state);
            host.AfterInstall(state);
            closer.Stop();

            Assert.Equal(new[] { "MiviTro Installation Warning", "MiviTro Installation Information", "MiviTro Samples Download" }, shown);
            string log = File.ReadAllText(components + "\\vdsetup.log");
            // The install goes on past these failures and logs them: the type library is not found
            // and the OCX cannot be registered in the sandbox.
            Assert.Contains("FindFile MiviTro.Serialize.tlb Failed", log);
            Assert.Contains("Failed DllRegisterServer vdgrid.ocx", log);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\MiviTro 8003"))
                Assert.Equal(components, key.GetValue(""));
        }

        [Fact]
        public void Install_with_a_wrong_serial_is_refused()
        {
            // A 4.0 Client key passes the runtime check, so the refusal comes from the serial
            // itself.
            FrameworkSetup(@"v4.0\Client", "4.0.0.0");
            var host = new Host("SERIAL", "0000000000000000");

            var ex = Assert.Throws<InstallException>(() => host.Install(new Hashtable()));
            Assert.Equal("Invalid Serial", ex.Message);
        }

        [Fact]
        public void Install_with_a_serial_needs_the_2_0_or_4_0_runtime()
        {
            // With only a 3.5 key, the same invalid serial gets the runtime message instead, so
            // the runtime check comes before the serial check.
            FrameworkSetup(@"v3.5", "3.5.30729.4926");
            var host = new Host("SERIAL", "0000000000000000");

            var ex = Assert.Throws<InstallException>(() => host.Install(new Hashtable()));
            Assert.StartsWith("Microsoft .NET Framework 2.0.50727 or 4.0 Runtimes are required", ex.Message);
        }
    }
}
