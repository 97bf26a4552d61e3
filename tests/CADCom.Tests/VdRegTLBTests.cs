/*
 * Runs vdRegTLB.exe as a separate process from a fresh temporary folder with a -r1 list of three
 * files, then looks for the registration and failure lines in the vdreg.log it writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CADCom.Tests
{
    public class VdRegTLBTests
    {
        // Runs the program on the interop assembly built from VDrawLib5 and on a control file: it starts,
        // finds both in the given folder, reports each Windows-only registration as failed and
        // writes the whole report to vdreg.log beside the exe.
        [Fact]
        public void Register_reports_each_failed_registration_in_vdreg_log()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            string exeDir = Path.Combine(Path.GetTempPath(), "vdreg-" + Guid.NewGuid().ToString("N"));
            string filesDir = Path.Combine(exeDir, "files");
            Directory.CreateDirectory(filesDir);
            // The exe is copied out of the test folder so that its vdreg.log lands in a new
            // directory and cannot be mixed with the log of an earlier run.
            File.Copy(Path.Combine(here, "vdRegTLB.exe"), Path.Combine(exeDir, "vdRegTLB.exe"));
            File.Copy(Path.Combine(here, "VDrawLib5.dll"), Path.Combine(filesDir, "VDrawLib5.dll"));
            // An empty vdraw.ocx is enough for the file to be found; missing.tlb is left out on
            // purpose to get the type-library failure line.
            File.WriteAllBytes(Path.Combine(filesDir, "vdraw.ocx"), new byte[0]);

            string exe = Path.Combine(exeDir, "vdRegTLB.exe");
            // Under Mono the exe is started through mono, with its quoted path as the first
            // argument; otherwise it runs directly.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "-r1 VDrawLib5.dll,vdraw.ocx,missing.tlb \"" + filesDir + "\"");
            info.UseShellExecute = false;
            // MONO_IOMAP=all makes Mono ignore case and backslash-versus-slash differences in file
            // paths.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
                // The exit code is 0 even though every registration fails, as the log lines below
                // show.
                Assert.Equal(0, p.ExitCode);
            }

            string log = File.ReadAllText(Path.Combine(exeDir, "vdreg.log"));
            Assert.Contains("RegisterAssembly : codebase = True FileName = " + Path.Combine(filesDir, "VDrawLib5.dll"), log);
            Assert.Contains("RegisterAssembly Failed", log);
            Assert.Contains("DllRegisterServer " + Path.Combine(filesDir, "vdraw.ocx"), log);
            Assert.Contains("RegisterServer Failed", log);
            Assert.Contains("Failed Registering Type library missing.tlb", log);
            Assert.Contains("OverAll Failed.", log);
            Assert.Contains("end time : ", log);
        }
    }
}
