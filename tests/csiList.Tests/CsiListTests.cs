/*
 * Starts bin/csiList.exe under mono as a separate process on a fresh copy of the example sewer
 * model and judges it only from outside. One test expects the program still running after 12 s,
 * with a window titled "Lista - Canali" in the X window tree; the other expects a prompt exit with
 * code 0 when only two arguments are given.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace csiList.Tests
{
    // bin\csiList.exe <SS|EI> <model> <ot_type> starts the core (loadDomains, OpenCsiComponent) and shows the list
    public class CsiListTests
    {
        static readonly string Root = FindRoot();

        /// <summary>
        /// Walks up from the test binary's folder until selbeZa.sln is found; past the file system
        /// root d becomes null and the next check throws.
        /// </summary>
        static string FindRoot()
        {
            DirectoryInfo d = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "selbeZa.sln")))
                d = d.Parent;
            return d.FullName;
        }

        static Process Run(string args)
        {
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "csiList.exe") + "\" " + args);
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardError = true;
            // Lets mono resolve file paths without regard to case or separator style.
            si.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process p = Process.Start(si);
            // Empty handlers plus the asynchronous reads keep draining both redirected pipes, so
            // the child never blocks on a full buffer.
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        static string CopyExample()
        {
            // Each run gets its own GUID-named folder, so concurrent runs never share the model
            // file.
            string dir = Path.Combine(Path.GetTempPath(), "csilisttests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string f = Path.Combine(dir, "esempio.fgn");
            File.Copy(Path.Combine(Root, "examples", "esempio.fgn"), f);
            return f;
        }

        [Fact]
        public void ShowsTheChannelListOfTheExample()
        {
            // the list form (frmDataGridEditor, title "Lista - " + list name of type 127) is on the screen
            using (Process p = Run("SS \"" + CopyExample() + "\" 127"))
            {
                // Still running after 12 s is the success case, because the open list window keeps
                // the program alive.
                bool exited = p.WaitForExit(12000);
                string windows = "";
                if (!exited)
                {
                    // Only then is the X window tree listed so the title can be searched, and the
                    // process is killed.
                    ProcessStartInfo si = new ProcessStartInfo("xwininfo", "-root -tree");
                    si.UseShellExecute = false;
                    si.RedirectStandardOutput = true;
                    using (Process x = Process.Start(si))
                    {
                        windows = x.StandardOutput.ReadToEnd();
                        x.WaitForExit();
                    }
                    p.Kill();
                }
                // ExitCode is read only once the process has exited; it throws on a running
                // process.
                Assert.False(exited, "csiList ended with code " + (exited ? p.ExitCode : 0));
                Assert.Contains("\"Lista - Canali\"", windows);
            }
        }

        [Fact]
        public void TooFewArgumentsEndsAtOnce()
        {
            // Main returns when it gets fewer than three arguments
            using (Process p = Run("SS \"" + CopyExample() + "\""))
            {
                Assert.True(p.WaitForExit(15000));
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
