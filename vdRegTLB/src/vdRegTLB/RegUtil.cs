/*
 * Registers and unregisters COM components on Windows: .NET assemblies through
 * RegistrationServices, type libraries through oleaut32, native servers through their exported
 * register functions, and assemblies in the GAC by running gacutil.exe. Most public methods first
 * resolve a bare file name against a semicolon-separated support path with FindFile, then write
 * progress and failures to Console.Out, which SetConsoleWriter can redirect. Type library export
 * goes through the private CreateAssemblyTLB with a ConversionEventHandler. That handler resolves
 * each referenced assembly by loading its .tlb from the support path, or by exporting one through
 * the same method. RegisterAssemblyAndTLB and UnRegisterAssemblyAndTLB chain these steps in fixed
 * orders.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace vdRegTLB
{
  /// <summary>
  /// This class contains auxiliary methods to register com visible components
  /// </summary>
  public static class RegUtil
  {
    /// <summary>
    ///  REGKIND enumeration.
    /// </summary>
    public enum REGKIND : int
    {
      /// <summary>
      /// Passed to LoadTypeLibEx. The code here uses only REGKIND_NONE, which loads a library
      /// without touching the registry and leaves registration to RegisterTypeLib.
      /// </summary>
      REGKIND_DEFAULT = 0,
      REGKIND_REGISTER = 1,
      REGKIND_NONE = 2
    }

    /// <summary>
    /// Shape of the exported register and unregister entry points: no arguments and an HRESULT
    /// result, where zero means success and anything else counts as failure.
    /// </summary>
    private delegate int DllRegisterServerDelegate();
    private delegate int DllUnRegisterServerDelegate();
    /// <summary>
    /// COM uses an interface type for object identification
    /// </summary>
    [ComImport]
    [ComVisible(false)]
    [Guid("00020406-0000-0000-C000-000000000046")]
    [InterfaceType((ComInterfaceType.InterfaceIsIUnknown))]
    public interface UCOMICreateITypeLib
    {
      /// <summary>
      /// COM calls these by vtable slot, so the order of the declarations must not change. Only
      /// SaveAllChanges is ever called, so the other methods carry no parameters.
      /// </summary>
      void CreateTypeInfo();
      void SetName();
      void SetVersion();
      void SetGuid();
      void SetDocString();
      void SetHelpFileName();
      void SetHelpContext();
      void SetLcid();
      void SetLibFlags();
      void SaveAllChanges();
    }


    /// <summary>
    /// A class to implement a method that resolves references to types
    /// that aren't located in primary interop assemblies, by converting
    /// those types to equivalent types.
    /// </summary>
    public class ConversionEventHandler : ITypeLibExporterNotifySink
    {
      /// <summary>
      /// Semicolon-separated folder list, handed to FindFile when a referenced assembly or its type
      /// library is looked up.
      /// </summary>
      private string mSupportPath = "";
      public ConversionEventHandler(string SupportPath)
      {
        mSupportPath = SupportPath;
      }
      // Implement this method to display warning message for exporting
      // warnings (including message prompted in Regasm.exe tool).
      public void ReportEvent(ExporterEventKind eventKind, int eventCode, string eventMsg)
      {
        // Notices about converted types are dropped, and every other exporter event is printed.
        if (eventKind != ExporterEventKind.NOTIF_TYPECONVERTED)
          Console.Out.WriteLine(eventMsg);
      }

      // If a reference fails to resolve, display a warning and convert it to an
      // equivalent type.
      public Object ResolveRef(Assembly asm)
      {
        // For a referenced assembly named Foo, Foo.tlb is tried first and loaded without
        // registering it. If that file is missing or does not load, Foo.dll is located and a new
        // Foo.tlb is exported beside it.
        String asmname = asm.GetName().Name;
        String supportTlbName = asmname + ".tlb";
        String supportName = asmname + ".dll";
        Console.Out.WriteLine("ResolveRef " + supportName);
        string AssemblyTLB = RegUtil.FindFile(supportTlbName, mSupportPath);
        if (AssemblyTLB != null)
        {
          ITypeLib typelib = null;
          // The import uses PreserveSig=false, so a load failure throws a COMException out of
          // ResolveRef and into the exporter call rather than returning here.
          RegUtil.LoadTypeLibEx(AssemblyTLB, REGKIND.REGKIND_NONE, out typelib);
          if (typelib != null)
          {
            Console.Out.WriteLine("ResolveRef Succeeded");
            return typelib;
          }
        }
        string AssemblyDLL = RegUtil.FindFile(supportName, mSupportPath);
        if (AssemblyDLL == null)
        {
          Console.Out.WriteLine("ResolveRef Failed <1>");
          return null;
        }
        // The new library goes next to the DLL that was found, so C:\lib\Foo.dll yields
        // C:\lib\Foo.tlb.
        AssemblyTLB = Path.GetDirectoryName(AssemblyDLL) + Path.DirectorySeparatorChar + asmname + ".tlb";
        // isResolved=true skips SaveAllChanges, so the nested library goes back to the exporter
        // without being saved here. Its own references resolve through a new handler that uses the
        // same support path.
        var res = RegUtil.CreateAssemblyTLB(asm, AssemblyTLB, mSupportPath, true);
        Console.Out.WriteLine("ResolveRef " + (res == null ? "Failed" : "Succeeded")+ " <1>");
        return res;
      }
    }

    [DllImport("ole32.dll", CharSet = CharSet.Ansi)]
    static extern int OleInitialize(IntPtr pvReserved);

    [DllImport("ole32.dll", CharSet = CharSet.Ansi)]
    static extern void OleUninitialize();

    [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
    static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPTStr)] string libFilename);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    static extern IntPtr FreeLibrary(IntPtr hModule);

    [DllImport("oleaut32.dll", CharSet = CharSet.Auto, PreserveSig = false)]
    static extern int UnRegisterTypeLib(ref Guid libID, short wVerMajor, short wVerMinor, int lcid, System.Runtime.InteropServices.ComTypes.SYSKIND syskind);

    [DllImport("oleaut32.dll", CharSet = CharSet.Auto, PreserveSig = false)]
    static extern int LoadTypeLibEx(string strTypeLibName, REGKIND regKind, out System.Runtime.InteropServices.ComTypes.ITypeLib TypeLib);

    [DllImport("oleaut32.dll", CharSet = CharSet.Auto, PreserveSig = false)]
    static extern int RegisterTypeLib(System.Runtime.InteropServices.ComTypes.ITypeLib TypeLib, string szFullPath, string szHelpDirs);

    /// <summary>
    /// Under HKCR\TypeLib\&lt;guid&gt;, this removes stale versions, but only when more than one
    /// version subkey exists. A version is deleted when its 0\win32 default value names a file that
    /// no longer exists. The key is opened writable, so registry write access is needed.
    /// </summary>
    public static void FixRegistryTypeLib(string guid)
    {
      var key1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("TypeLib\\" + guid, true);
      if (key1 == null)
        return;
      var tlibs = key1.GetSubKeyNames();
      if (tlibs != null && tlibs.Length > 1)
      {
        foreach(string name in tlibs)
        {
          var key2 = key1.OpenSubKey(name + "\\0\\win32");
          if (key2 != null)
          {
            bool del = false;
            // The default value holds the type library path. A version that has no such value, or
            // a non-string one, is kept.
            string tlpath = key2.GetValue("") as string;
            if (tlpath != null && File.Exists(tlpath) == false)
            {
              del = true;
            }
            key2.Close();
            if (del)
            {
              // Deleting during the loop is fine because tlibs is an array of names taken before
              // the loop began.
              key1.DeleteSubKeyTree(name);
            }
          }
        }
      }
      key1.Close();
    }

    /// <summary>
    /// Joins the folder with only the file-name part of filename, so ("sub\a.dll", "C:\x") checks
    /// C:\x\a.dll. A null or empty folder, an invalid path (its exception is swallowed) and a
    /// missing file all yield null.
    /// </summary>
    private static string GetValidPathName(string filename, string npath)
    {
      System.IO.FileInfo fileinfo = null;

      if (npath == "" || npath == null)
        return null;

      try { fileinfo = new System.IO.FileInfo(npath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(filename)); } catch { }

      if (fileinfo != null && fileinfo.Exists)
      {
        return fileinfo.FullName;
      }

      return null;
    }

    public static string FindFile(string filename, string SupportPath)
    {
      // Empty entries are dropped and each entry is trimmed, and the folders are searched in list
      // order with the first match winning. For "C:\a; C:\b", C:\a is checked and then C:\b.
      // SupportPath must not be null, since Split is called on it.
      var arrsupportpath = SupportPath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

      if (arrsupportpath != null && arrsupportpath.GetLength(0) > 0)
      {
        foreach (string npath in arrsupportpath)
        {
          string fullfilename = GetValidPathName(filename, npath.Trim());
          if (fullfilename != null) return fullfilename;
        }
      }
      else
      {
        // Reached only when the list has no non-empty entries, as with an empty SupportPath, which
        // GetValidPathName rejects.
        string fullfilename = GetValidPathName(filename, SupportPath);
        if (fullfilename != null) return fullfilename;
      }
      Console.Out.WriteLine("FindFile " + filename + " Failed: ");
      return null;
    }

    /// <summary>
    /// Starts the command through the shell in a hidden window, blocks until it exits and returns
    /// its exit code. If anything throws, including a null process object, the message is printed
    /// and -1 is returned.
    /// </summary>
    public static int runcommand(string workdir, string FullPathCommandName, string parameters)
    {
      try
      {
        var processInfo = new System.Diagnostics.ProcessStartInfo(FullPathCommandName, parameters);
        processInfo.WorkingDirectory = workdir;
        processInfo.UseShellExecute = true;
        processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
        var process = System.Diagnostics.Process.Start(processInfo);
        process.WaitForExit();
        return process.ExitCode;
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("runcommand Failed " + e.Message);
        return -1;
      }
    }

    /// <summary>
    /// This method adds an assembly to GAC
    /// </summary>
    /// <param name="filename">The assembly filename</param>
    /// <returns>true if successful, false otherwise</returns>
    public static bool AddGAC(string filename, string SupportPath)
    {
      // gacutil.exe itself must also lie in one of the support-path folders.
      string gacutilfullpath = RegUtil.FindFile("gacutil.exe", SupportPath);
      if (gacutilfullpath == null)
      {
        Console.Out.WriteLine("AddGAC Failed gacutil.exe File not found");
        return false;
      }

      string AssemblyFullPath = RegUtil.FindFile(filename, SupportPath);
      if (AssemblyFullPath == null)
      {
        Console.Out.WriteLine("AddGAC Failed " + filename + " File not found");
        return false;
      }
      string strTemp = string.Format("AddGAC : FileName = {0}", AssemblyFullPath);
      Console.Out.WriteLine(strTemp);
      var nameonly = Path.GetFileNameWithoutExtension(filename);
      // The working directory is the assembly's folder and the argument names the DLL relative to
      // it, so "Foo" and "Foo.dll" both become /i "Foo.dll".
      int exitCode = runcommand(
        Path.GetDirectoryName(AssemblyFullPath),
        gacutilfullpath,
        "/i \"" + nameonly + ".dll\""
        );
      // Any exit code other than zero, including -1 from runcommand, counts as failure.
      return exitCode == 0;
    }

    /// <summary>
    /// This method removes an assembly from GAC
    /// </summary>
    /// <param name="filename">The assembly filename</param>
    /// <returns>true if successful, false otherwise</returns>
    public static bool RemoveGAC(string filename, string SupportPath)
    {
      string gacutilfullpath = RegUtil.FindFile("gacutil.exe", SupportPath);
      if (gacutilfullpath == null)
      {
        Console.Out.WriteLine("RemoveGAC Failed gacutil.exe File not found");
        return false;
      }

      string AssemblyFullPath = RegUtil.FindFile(filename, SupportPath);
      if (AssemblyFullPath == null)
      {
        Console.Out.WriteLine("RemoveGAC Failed " + filename + " File not found");
        return false;
      }
      string strTemp = string.Format("RemoveGAC : FileName = {0}", AssemblyFullPath);
      Console.Out.WriteLine(strTemp);
      var nameonly = Path.GetFileNameWithoutExtension(filename);
      // /u takes the assembly name without its extension, for example /u "Foo".
      int exitCode = runcommand(
        Path.GetDirectoryName(filename),
        gacutilfullpath,
        "/u \"" + nameonly + "\""
        );
      return exitCode == 0;
    }

    /// <summary> 
    /// Registers an assembly
    /// </summary> 
    /// <param name="filename">The assembly filename</param> 
    /// <param name="codebase">Use codebase</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool RegisterAssembly(string filename, bool codebase, string SupportPath)
    {
      // Stays false unless RegistrationServices reports success, so a load failure or any
      // exception yields false.
      bool bRet = false;

      string AssemblyFullPath = RegUtil.FindFile(filename, SupportPath);
      if (AssemblyFullPath == null)
      {
        Console.Out.WriteLine("RegisterAssembly Failed " + filename + " File not found");
        return false;
      }
      string strTemp = string.Format("RegisterAssembly : codebase = {0} FileName = {1}", codebase, AssemblyFullPath);
      Console.Out.WriteLine(strTemp);

      try
      {
        Assembly asm = Assembly.LoadFrom(AssemblyFullPath);
        if (asm != null)
        {
          RegistrationServices regAsm = new RegistrationServices();
          // With codebase set, the registration also records the file location, so COM clients can
          // load the assembly from outside the GAC.
          bRet = regAsm.RegisterAssembly(asm, codebase ? AssemblyRegistrationFlags.SetCodeBase : AssemblyRegistrationFlags.None);
        }
        else
        {
          Console.Out.WriteLine("Assembly can not be loaded.");
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("RegisterAssembly Failed " + e.Message);
      }
      return bRet;

    }

    /// <summary>
    /// filename is the target .tlb path, and the export is 32-bit. Only a top-level export
    /// (isResolved false) is written to disk, through the ICreateTypeLib layout declared above. Any
    /// exception yields null.
    /// </summary>
    private static ITypeLib CreateAssemblyTLB(Assembly asm, string filename, string SupportPath, bool isResolved)
    {
      ITypeLib tlb = null;
      try
      {
        RegUtil.ConversionEventHandler eventHandler = new RegUtil.ConversionEventHandler(SupportPath);
        TypeLibConverter typeConv = new TypeLibConverter();
        tlb = (ITypeLib)typeConv.ConvertAssemblyToTypeLib(asm, filename, TypeLibExporterFlags.ExportAs32Bit, eventHandler);
        if (tlb != null && !isResolved)
        {
          Console.Out.WriteLine("CreateAssemblyTLB SaveAllChanges for " + filename);
          ((RegUtil.UCOMICreateITypeLib)tlb).SaveAllChanges();
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("CreateAssemblyTLB Failed " + e.Message);
        tlb = null;
      }
      return tlb;
    }


    /// <summary> 
    /// Creates a type library
    /// </summary> 
    /// <param name="filename">The assembly filename</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool CreateAssemblyTLB(string filename, string SupportPath)
    {
      string AssemblyFullPath = RegUtil.FindFile(filename, SupportPath);
      if (AssemblyFullPath == null)
      {
        Console.Out.WriteLine("CreateAssemblyTLB Failed " + filename + " File not found");
        return false;
      }
      string strTemp = string.Format("CreateAssemblyTLB : FileName = {0}", AssemblyFullPath);
      Console.Out.WriteLine(strTemp);
      try
      {
        Assembly asm = Assembly.LoadFrom(AssemblyFullPath);
        if (asm != null)
        {
          // The target path swaps the extension in the same folder: C:\x\Foo.dll becomes
          // C:\x\Foo.tlb.
          AssemblyFullPath = Path.GetDirectoryName(AssemblyFullPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(AssemblyFullPath) + ".tlb";
          ITypeLib tlb = CreateAssemblyTLB(asm, AssemblyFullPath, SupportPath, false);
          if (tlb != null)
            return true;

        }
        else
        {
          Console.Out.WriteLine("Assembly can not be loaded.");
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("CreateAssemblyTLB Failed " + e.Message);
      }

      return false;
    }



    /// <summary> 
    /// Unregisters an assembly 
    /// </summary> 
    /// <param name="filename">The assembly filename</param> 
    /// <param name="removeTlb">Delete type library</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool UnRegisterAssembly(string filename, bool removeTlb, string SupportPath)
    {
      // removeTlb deletes the sibling .tlb only after unregistration succeeds. If the delete
      // fails, the error is printed and true is still returned.
      string AssemblyFullPath = RegUtil.FindFile(filename, SupportPath);
      if (AssemblyFullPath == null)
      {
        Console.Out.WriteLine("Failed UnRegistering assebly " + filename + " File not found");
        return false;
      }
      Console.Out.WriteLine("UnRegistering assebly " + AssemblyFullPath);
      try
      {
        Assembly asm = Assembly.LoadFrom(AssemblyFullPath);
        if (asm != null)
        {
          RegistrationServices regAsm = new RegistrationServices();
          if (regAsm.UnregisterAssembly(asm))
          {
            // The .tlb path is derived from the assembly path, so C:\x\Foo.dll maps to
            // C:\x\Foo.tlb.
            AssemblyFullPath = Path.GetDirectoryName(AssemblyFullPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(AssemblyFullPath) + ".tlb";
            if (removeTlb == true)
            {
              try { File.Delete(AssemblyFullPath); }
              catch (Exception e) { Console.Out.WriteLine("UnRegistering Failed " + e.Message); }
            }
            return true;
          }
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("UnRegistering Failed " + e.Message);
      }
      return false;
    }


    /// <summary> 
    /// Registers a type library 
    /// </summary> 
    /// <param name="tlbname">The type library filename</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool RegisterTLB(string tlbname, string SupportPath)
    {
      // The library is loaded without registration and then registered explicitly, with its own
      // folder given as the help directory.
      string typelibfullpath = RegUtil.FindFile(tlbname, SupportPath);
      if (typelibfullpath == null)
      {
        Console.Out.WriteLine("Failed Registering Type library " + tlbname);
        return false;
      }
      Console.Out.WriteLine("Registering Type library " + typelibfullpath);
      try
      {
        ITypeLib tlb = null;
        RegUtil.LoadTypeLibEx(typelibfullpath, REGKIND.REGKIND_NONE, out tlb);
        if (tlb != null)
        {
          // With PreserveSig=false, a failing HRESULT arrives as an exception that the catch below
          // turns into false.
          uint err = (uint)RegUtil.RegisterTypeLib(tlb, typelibfullpath, Path.GetDirectoryName(typelibfullpath));
          if (err == 0)
          {
            return true;
          }
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("RegisterTLB Failed " + e.Message);
      }
      return false;
    }


    /// <summary> 
    /// Unregisters a type library 
    /// </summary> 
    /// <param name="tlbname">The type library name</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool UnRegisterTLB(string tlbname, string SupportPath)
    {
      // The GUID, version, LCID and system kind are read from the library's own attributes, so the
      // removed registration matches the file exactly.
      string typelibfullpath = RegUtil.FindFile(tlbname, SupportPath);
      if (typelibfullpath == null)
      {
        Console.Out.WriteLine("Failed UnRegistering Type library " + tlbname);
        return false;
      }
      Console.Out.WriteLine("UnRegistering Type library " + typelibfullpath);
      bool bRet = false;
      ITypeLib tlb = null;
      IntPtr typelibattrptr = System.IntPtr.Zero;
      try
      {
        RegUtil.LoadTypeLibEx(typelibfullpath, REGKIND.REGKIND_NONE, out tlb);
        if (tlb != null)
        {
          tlb.GetLibAttr(out typelibattrptr);
          if (typelibattrptr != System.IntPtr.Zero)
          {
            System.Runtime.InteropServices.ComTypes.TYPELIBATTR tlbattr = (System.Runtime.InteropServices.ComTypes.TYPELIBATTR)
                Marshal.PtrToStructure(typelibattrptr, typeof(System.Runtime.InteropServices.ComTypes.TYPELIBATTR));
            uint err = (uint)RegUtil.UnRegisterTypeLib(ref tlbattr.guid, tlbattr.wMajorVerNum, tlbattr.wMinorVerNum, tlbattr.lcid, tlbattr.syskind);
            if (err == 0)
            {
              bRet = true;
            }
          }
        }
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("UnRegisterTLB Failed " + e.Message);
      }
      finally
      {
        // Attributes from GetLibAttr must be handed back through ReleaseTLibAttr. Doing it in
        // finally covers the case where UnRegisterTypeLib throws.
        if (typelibattrptr != System.IntPtr.Zero) tlb.ReleaseTLibAttr(typelibattrptr);
      }

      return bRet;
    }

    /// <summary> 
    /// Registers a com visible component 
    /// </summary> 
    /// <param name="tlbname">The component name. It must expose the DllRegisterServer method. It can be an .ocx, .dll or .exe component</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool RegisterServer(string tlbname, string SupportPath)
    {
      // Stays -1 when the DllRegisterServer export is missing or an exception occurs, so those
      // cases return false.
      int ret = -1;
      string filename = RegUtil.FindFile(tlbname, SupportPath);
      if (filename == null)
      {
        Console.Out.WriteLine("Failed DllRegisterServer " + tlbname);
        return false;
      }
      Console.Out.WriteLine("DllRegisterServer " + filename);
      try
      {
        // OLE is initialized before the component's code runs and uninitialized on each normal
        // exit path, including when LoadLibrary fails.
        OleInitialize(IntPtr.Zero);
        IntPtr MyHandle = LoadLibrary(filename);
        if (MyHandle == System.IntPtr.Zero)
        {
          OleUninitialize();
          return false;
        }
        // With CharSet.Ansi, the export name is passed as an ANSI string, which is the form
        // GetProcAddress takes.
        IntPtr MyProcInPtr = GetProcAddress(MyHandle, "DllRegisterServer");
        if (MyProcInPtr != System.IntPtr.Zero)
        {
          DllRegisterServerDelegate callback = (DllRegisterServerDelegate)Marshal.GetDelegateForFunctionPointer(MyProcInPtr, typeof(DllRegisterServerDelegate));
          if (callback != null)
          {
            ret = callback();
          }
        }
        // The library is freed only after the callback returns, because the delegate points into
        // its code.
        FreeLibrary(MyHandle);
        OleUninitialize();
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("RegisterServer Failed " + e.Message);
      }
      return ret == 0;
    }


    /// <summary> 
    /// Unregisters a com visible component 
    /// </summary> 
    /// <param name="tlbname">The component name. It must expose the DllUnregisterServer method. It can be an .ocx, .dll or .exe component</param> 
    /// <returns>True if successful, false otherwise</returns>
    public static bool UnRegisterServer(string tlbname, string SupportPath)
    {
      // Mirrors RegisterServer, but looks up the export "DllUnregisterServer", spelled with a
      // lowercase r.
      int ret = -1;
      string filename = RegUtil.FindFile(tlbname, SupportPath);
      if (filename == null)
      {
        Console.Out.WriteLine("Failed UnDllRegisterServer " + tlbname);
        return false;
      }
      Console.Out.WriteLine("UnDllRegisterServer " + filename);
      try
      {
        OleInitialize(IntPtr.Zero);
        IntPtr MyHandle = LoadLibrary(filename);
        if (MyHandle == System.IntPtr.Zero)
        {
          OleUninitialize();
          return false;
        }
        IntPtr MyProcInPtr = GetProcAddress(MyHandle, "DllUnregisterServer");
        if (MyProcInPtr != System.IntPtr.Zero)
        {
          DllUnRegisterServerDelegate callback = (DllUnRegisterServerDelegate)Marshal.GetDelegateForFunctionPointer(MyProcInPtr, typeof(DllUnRegisterServerDelegate));
          if (callback != null)
          {
            ret = callback();
          }
        }
        FreeLibrary(MyHandle);
        OleUninitialize();
      }
      catch (Exception e)
      {
        Console.Out.WriteLine("UnRegisterServer Failed " + e.Message);
      }

      return ret == 0;
    }


    /// <summary>
    /// The assembly's own folder is appended to the support path, so "C:\tools" with
    /// "C:\app\Foo.dll" becomes "C:\tools;C:\app\". The assembly is unregistered first, and its
    /// type library only if that succeeds.
    /// </summary>
    public static bool UnRegisterAssemblyAndTLB(string option, string _AsseblySingleFileName, string supportPath)
    {
      bool bret = false;
      var assemblyPathNoExt = Path.GetFileNameWithoutExtension(_AsseblySingleFileName);
      var supportPath2 = supportPath;
      supportPath2 += ";";
      supportPath2 += Path.GetFullPath(Path.GetDirectoryName(_AsseblySingleFileName) + "\\");
      bret = UnRegisterAssembly(assemblyPathNoExt + ".dll", false, supportPath2);
      // An option ending in "1", such as "-1", skips the type library step and returns only the
      // assembly result.
      if (option.EndsWith("1", System.StringComparison.InvariantCultureIgnoreCase) == false)
      {
        if (bret)
          bret = UnRegisterTLB(assemblyPathNoExt + ".tlb", supportPath2);
      }
      return bret;
    }

    /// <summary>
    /// This runs in the reverse order of unregistration: the type library is registered first, then
    /// the assembly with its code base, but only if the first step succeeded. An option ending in
    /// "1" skips the type library step.
    /// </summary>
    public static bool RegisterAssemblyAndTLB(string option, string _AsseblySingleFileName, string supportPath)
    {
      bool bret = false;
      var assemblyPathNoExt = Path.GetFileNameWithoutExtension(_AsseblySingleFileName);
      var supportPath2 = supportPath;
      supportPath2 += ";";
      supportPath2 += Path.GetFullPath(Path.GetDirectoryName(_AsseblySingleFileName) + "\\");
      if (option.EndsWith("1", System.StringComparison.InvariantCultureIgnoreCase))
      {
        bret = true;
      }
      else
      {
        bret = RegUtil.RegisterTLB(assemblyPathNoExt + ".tlb", supportPath2);
      }
      if (bret)
        bret = RegUtil.RegisterAssembly(assemblyPathNoExt + ".dll", true, supportPath2);

      return bret;
    }

    /// <summary>
    /// Returns the previous writer so the caller can restore it later. A null writer leaves output
    /// unchanged but still returns the current writer.
    /// </summary>
    public static TextWriter SetConsoleWriter(TextWriter writer)
    {
      TextWriter oldConsoleWriter = Console.Out;
      if (writer != null) Console.SetOut(writer);
      return oldConsoleWriter;
    }

  }
}
