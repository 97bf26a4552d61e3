/*
 * Registers or unregisters a comma-separated list of COM files named on the command line and logs
 * each step to vdreg.log beside the executable. Main builds a search path from the executable's
 * folder plus an optional extra path, then passes each file to RegisterFile or UnRegisterFile,
 * which choose a RegUtil call by extension. The current directory and console writer are swapped
 * for the run and put back before the closing result line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace vdRegTLB
{
  internal class Program
  {
    /// <summary>
    /// Uses the folder of the assembly's CodeBase and keeps a trailing separator.
    /// </summary>
    private static string getApplicationDir()
    {
      var uri = new Uri(Path.GetDirectoryName(new Uri(typeof(Program).Assembly.GetName().CodeBase).LocalPath)+Path.DirectorySeparatorChar);
      return Path.GetFullPath(uri.LocalPath);
    }

    private static void runcmdcommand(string path,string cmdname,string parameters)
    {
      try
      {
        var applicationpath = path + cmdname;
        var processInfo = new System.Diagnostics.ProcessStartInfo(applicationpath, parameters);
        processInfo.WorkingDirectory = path;
        processInfo.UseShellExecute = true;
        processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
        var process = System.Diagnostics.Process.Start(processInfo);
        process.WaitForExit();
      }
      catch (Exception ex) { Console.Out.WriteLine("Failed " + ex.Message); }
    }

    /// <summary>
    /// Dispatches on the extension, compared case-insensitively, in the order .tlb, .ocx, .dll; the
    /// option is forwarded only for .dll files, and any other extension returns false.
    /// </summary>
    private static bool RegisterFile(string option, string FileName, string supportPath)
    {
      bool bRet = false;
      bool runcmd = false;
      if (runcmd == false && FileName.EndsWith(".tlb", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.RegisterTLB(FileName, supportPath);
      }
      else if (!runcmd && FileName.EndsWith(".ocx", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.RegisterServer(FileName, supportPath);
      }
      else if (FileName.EndsWith(".dll", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.RegisterAssemblyAndTLB(option, FileName, supportPath);
      }
      return bRet;
    }
    /// <summary>
    /// Same extension dispatch as RegisterFile, calling the matching RegUtil removal.
    /// </summary>
    private static bool UnRegisterFile(string option, string FileName, string supportPath)
    {
      bool bRet = false;
      bool runcmd = false;
      if (!runcmd && FileName.EndsWith(".tlb", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.UnRegisterTLB(FileName, supportPath);
      }
      else if (!runcmd && FileName.EndsWith(".ocx", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.UnRegisterServer(FileName, supportPath);
      }
      else if (!runcmd && FileName.EndsWith(".dll", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bRet = RegUtil.UnRegisterAssemblyAndTLB(option, FileName, supportPath);
      }
      return bRet;
    }

    private static void Main(string[] args)
    {
      string supportPath = "";
      bool bOverAllRet = false;

      string curpath = getApplicationDir();
      string oldCurDir = Environment.CurrentDirectory;
      // Registration runs with the executable's folder as current directory; the caller's
      // directory is restored after the file loop.
      Environment.CurrentDirectory = curpath;
      TextWriter oldConsoleWriter = null;
      TextWriter logFileWriter = null;
      // The log is overwritten on each run; if it cannot be created, the run continues with a null
      // writer.
      try { logFileWriter = new StreamWriter(@"" + curpath + @"\vdreg.log", false); } catch { }
      oldConsoleWriter = RegUtil.SetConsoleWriter(logFileWriter);

      Console.Out.WriteLine("start time : " + System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.ffff", System.Globalization.CultureInfo.InvariantCulture));
      Console.Out.WriteLine(IntPtr.Size == 8 ? "64 bit" : "32 bit");
      Console.Out.WriteLine("aruments : ");
      foreach (string argstr in args)
        Console.Out.WriteLine(argstr);
      Console.Out.WriteLine("---------------------------");

      // Needs a non-blank option and file list; otherwise nothing runs and the run reports
      // failure.
      if (args.Length >= 2 && args[0] != null && args[1] != null &&
        args[0].Trim() != "" && args[1].Trim() != "")
      {
        // Empty entries are dropped, so "a.tlb,,b.ocx" yields two files; a third argument such as
        // C:\lib makes supportPath the app folder followed by ";C:\lib".
        var arrfilenames = args[1].Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (arrfilenames != null && arrfilenames.Length > 0)
        {
          supportPath += curpath;
          if (args.Length > 2)
          {
            supportPath += ";";
            supportPath += args[2].Trim();
          }
          var option = args[0].Trim();
          Console.Out.WriteLine("supportPath : " + supportPath);
          // Any option beginning with -r or -u matches.
          if (option.StartsWith("-r", System.StringComparison.InvariantCultureIgnoreCase))
          {
            // Starts true and uses the non-short-circuit &=, so every file is still tried after a
            // failure, and the run succeeds only if all register.
            bOverAllRet = true;
            foreach (string FileName in arrfilenames)
            {
              bOverAllRet &= RegisterFile(option, FileName, supportPath);
            }
          }
          else if (option.StartsWith("-u", System.StringComparison.InvariantCultureIgnoreCase))
          {
            // Here the result starts false and is ORed, so one successful removal gives overall
            // success.
            foreach (string FileName in arrfilenames)
            {
              bOverAllRet |= UnRegisterFile(option, FileName, supportPath);
            }
          }
        }
      }
      Environment.CurrentDirectory = oldCurDir;
      if (bOverAllRet)
        Console.Out.WriteLine("OverAll Succeed.");
      else Console.Out.WriteLine("OverAll Failed.");

      Console.Out.WriteLine("end time : " + System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.ffff", System.Globalization.CultureInfo.InvariantCulture));
      // Puts the earlier writer back and closes the one handed back.
      TextWriter cw = RegUtil.SetConsoleWriter(oldConsoleWriter);
      if (cw != null)
        cw.Close();
    }
  }
}
