/*
 * Runs as a custom action of the setup. Install checks the evaluation markers, the installed .NET
 * runtimes and the serial, and only then calls the base installer. OnAfterInstall registers help
 * collections, type libraries, assemblies and COM servers, then fills an IDE toolbox tab;
 * OnBeforeUninstall undoes those steps. All three read their switches from Context.Parameters
 * (EVAL, DEV_VDRAY, SERIAL, DEV) and find the component folder through the same Path7 registry
 * value. After install, failures are collected into message strings instead of thrown, so a
 * partial registration still finishes and is reported in one dialog.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using EnvDTE;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using vdRegTLB;


namespace vdConverterInstall
{
    [RunInstaller(true)]
    public partial class ConverterInstall : Installer
    {
        public ConverterInstall()
        {
            InitializeComponent();
        }
        #region custom
        /// <summary>
        /// Name of the toolbox tab created on install and searched for on uninstall; both sides
        /// must use this same string or the old tab is left behind.
        /// </summary>
        string VSToolBoxTabName
        {
            get
            {
                return "MiviTro Components 8003";
            }
        }

        /// <summary>
        /// Deletes a folder tree depth first: each subfolder is emptied by recursion before it is
        /// removed, and the folder itself is deleted last. Any IO failure propagates to the caller.
        /// </summary>
        protected void ClearFolder(string FolderName)
        {
            DirectoryInfo dir = new DirectoryInfo(FolderName);

            foreach (FileInfo fi in dir.GetFiles())
            {
                // Cleared first because deleting a read-only file throws.
                fi.IsReadOnly = false;
                fi.Delete();
            }
            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                ClearFolder(di.FullName);
            }
            // Runs only after all files and subfolders are gone, since deleting a non-empty
            // directory throws.
            dir.Delete();
        }
        /// <summary>
        /// Throwing InstallException here aborts the install, so every check must pass before
        /// base.Install runs at the end.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            // The evaluation branch runs only when EVAL is exactly "1"; any other value skips it.
            if (Context.Parameters.ContainsKey("EVAL") && Context.Parameters["EVAL"].Equals("1"))
            {
                // With the add-on flag set, a non-empty value under either marker blocks the
                // evaluation install.
                if (Context.Parameters.ContainsKey("DEV_VDRAY"))
                {
                    string strS = "";
                    string strA = "";
                    // ReadRegStringValue leaves the ref argument untouched when the key is missing
                    // and sets it to null when the value is missing or not a string, hence the
                    // null checks below.
                    ReadRegStringValue(Registry.ClassesRoot, new string(sr), new string(sregS), ref strS);
                    ReadRegStringValue(Registry.ClassesRoot, new string(sr), new string(sregA), ref strA);
                    if (strS == null)
                        strS = "";
                    if (strA == null)
                        strA = "";
                    if (!strS.Equals("") || !strA.Equals(""))
                    {
                        InstallException ex = new InstallException("You have already a registered version of MiviTro Developer FrameWork therefore\n you sould download the full version of this setup \n even if you just want to evaluate the vdRay add-on Library.");
                        throw ex;
                    }
                }
                // _vl writes the evaluation marker values; its 0/1 result is not checked, so only
                // an exception reaching this catch stops the install.
                try
                {
                    _vl();
                }
                catch
                {
                    InstallException ex = new InstallException("Error in loading dlls");
                    throw ex;
                }
            }

            // The runtime and serial checks run only when SERIAL is passed.
            if (Context.Parameters.ContainsKey("SERIAL"))
            {
                // Prefix matching means "4.0" matches an entry like "4.0.30319", while entries
                // built from a Release value, such as "4.5 or later", match neither prefix.
                List<string> installed_versions = DotNetFrameWorkInstallation.GetVersionFromRegistry();
                bool IsDotNetFrameWorkInstalled20 = DotNetFrameWorkInstallation.IsDotNetFrameWorkInstalled(installed_versions, "2.0.50727");
                bool IsDotNetFrameWorkInstalled40 = DotNetFrameWorkInstallation.IsDotNetFrameWorkInstalled(installed_versions, "4.0");
                if (!IsDotNetFrameWorkInstalled20 && !IsDotNetFrameWorkInstalled40)
                {
                    InstallException ex = new InstallException("Microsoft .NET Framework 2.0.50727 or 4.0 Runtimes are required for MiviTro FileConverter.");
                    throw ex;
                }
                string serial = Context.Parameters["SERIAL"];
                bool res = true;
                // The literal serial EVAL bypasses CheckSerial and counts as valid.
                if (serial != "EVAL")
                    res = CheckSerial(serial);
                if (!res)
                {
                    InstallException ex = new InstallException("Invalid Serial");
                    throw ex;
                }
            }
            // Kept last so the base installer runs only after every check above has passed.
            base.Install(stateSaver);
        }

        /// <summary>
        /// Does nothing without the DEV parameter. Each group of steps writes its failure into its
        /// own message string and carries on, so one failing group does not stop the rest.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            base.OnAfterInstall(savedState);
            
            if (!Context.Parameters.ContainsKey("DEV"))
                return;
            bool vdrayInstall = Context.Parameters.ContainsKey("DEV_VDRAY");
            string exmessage = "";
            string exmessageTLB = "";
            string exmessageComp = "";
            string exmessageToolBox = "";
            string exmessageHelp = "";
            string TargetDir = Context.Parameters["DEV"];
            if (TargetDir != null && TargetDir != "")
            {
                // The trailing separator is needed because runcmdcommand joins folder and
                // executable name without adding one.
                TargetDir += "\\dotnethelpfiles\\";
                if (Directory.Exists(TargetDir))
                {
                    try
                    {
                        #region vdRay

                        // Add-on help is registered before the main help, each in four steps:
                        // namespace with collection, title with help file, then links into two
                        // product namespaces; uninstall runs them in reverse.
                        if (vdrayInstall)
                        {
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /N /Namespace:vdRay /Description:\"vdRay\" /Collection:COL_vdRay_Help.hxc");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /T /namespace:vdRay /id:vdRay /langid:1033 /helpfile:vdRay.hxs");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /P /productnamespace:MS.VSIPCC.v80 /producthxt:_DEFAULT /namespace:vdRay /hxt:_DEFAULT");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /P /productnamespace:MS.VSIPCC.v90 /producthxt:_DEFAULT /namespace:vdRay /hxt:_DEFAULT");
                        }
                        #endregion

                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /N /Namespace:MiviTro /Description:\"MiviTro.Render\" /Collection:COL_fenberel6_VDF.hxc");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /T /namespace:MiviTro /id:MiviTro /langid:1033 /helpfile:VDF.hxs");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /P /productnamespace:MS.VSIPCC.v80 /producthxt:_DEFAULT /namespace:MiviTro /hxt:_DEFAULT");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/R /P /productnamespace:MS.VSIPCC.v90 /producthxt:_DEFAULT /namespace:MiviTro /hxt:_DEFAULT");
                    }
                    catch (Exception exc)
                    {
                        exmessageHelp = "MiviTro Help  File Registering error." + "\n" + exc.Message + "\n";
                    }
                }
                else
                    exmessageHelp = string.Format("MiviTro Help File folder {0} does not exist\n", TargetDir);
            }
            else
                exmessageHelp = "MiviTro Intallation TargetDir Error\n";

            // The first exception stops the remaining GUIDs and is reported under exmessageTLB;
            // GUIDs already handled stay handled.
            try
            {
                RegUtil.FixRegistryTypeLib("{963BC29C-6F91-433a-88ED-59F08D1C7141}");
                RegUtil.FixRegistryTypeLib("{97F70494-3355-4d25-8A9B-26E5CD846E50}");
                RegUtil.FixRegistryTypeLib("{CFF8A530-61BE-4416-8EB3-047160921536}");
                RegUtil.FixRegistryTypeLib("{977F5B5D-8198-4f41-B2CB-25B742DF61ED}");
                RegUtil.FixRegistryTypeLib("{729F1920-2308-4618-BB59-AA1B14342BE3}");
                RegUtil.FixRegistryTypeLib("{bc0af5af-4600-4e90-910c-adda88e55613}");
                RegUtil.FixRegistryTypeLib("{9999A075-5AF6-4E1C-8942-FBF0FFFEC282}");
                RegUtil.FixRegistryTypeLib("{A30F13D7-6CF3-4a55-B871-C5450A3EB5AE}");
                RegUtil.FixRegistryTypeLib("{3aeb0489-57c7-44ca-8728-1b0e590a7cad}");
                RegUtil.FixRegistryTypeLib("{146d8567-ab40-4a82-8fbb-ac2e92448ff5}");
                RegUtil.FixRegistryTypeLib("{88f8ac51-c77d-43f0-a815-df89f35962fb}");
            }
            catch (Exception exc)
            {
                exmessageTLB = "Error clearing not existing Type Libraries" + "\n" + exc.Message + "\n";
            }

            // The component folder comes from the Path7 value under HKLM; without it no component,
            // reference path or toolbox step runs.
            string destpath = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MiviTro\VDF"))
            {
                if (key != null)
                {
                    destpath = key.GetValue("Path7") as string;
                }
            }
            if (destpath == null)
                exmessageComp = "Destination path was not retrieved from registry.\n";
            else
            {
                // Console output of the RegUtil calls goes into vdsetup.log in the component
                // folder, overwriting any earlier log; the writer returned here is the one to
                // restore afterwards.
                TextWriter currwriter = RegUtil.SetConsoleWriter(new StreamWriter(destpath + "\\vdsetup.log", false));
                // Each failed registration appends the component name on its own line, and the
                // list gets its header only if it is non-empty.
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "MiviTro.Serialize.dll", destpath))
                    exmessageComp += "MiviTro.Serialize\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "MiviTro.Geometry.dll", destpath))
                    exmessageComp += "MiviTro.Geometry\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "MiviTro.Render.dll", destpath))
                    exmessageComp += "MiviTro.Render\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "MiviTro.Actions.dll", destpath))
                    exmessageComp += "MiviTro.Actions\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "MiviTro.Professional.dll", destpath))
                    exmessageComp += "MiviTro.Professional\n";
                if (!RegUtil.RegisterTLB("vdrawi5.tlb", destpath))
                    exmessageComp += "vdrawi5.tlb\n";

                if (!RegUtil.RegisterAssemblyAndTLB("-r", "vdScrollableControl.dll", destpath))
                    exmessageComp += "vdScrollableControl\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "FenberelPro5.dll", destpath))
                    exmessageComp += "FenberelPro5\n";
                if (!RegUtil.RegisterAssemblyAndTLB("-r", "VdProControl.dll", destpath))
                    exmessageComp += "VdProControl\n";

                if (!RegUtil.RegisterAssemblyAndTLB("-r", "vdPropertyGrid.dll", destpath))
                    exmessageComp += "vdPropertyGrid\n";

                if (!RegUtil.RegisterAssemblyAndTLB("-r", "vdCommandLine.dll", destpath))
                    exmessageComp += "vdCommandLine\n";

                // Register ocx controls
                if (!RegUtil.RegisterServer("fenberel.ocx", destpath))
                    exmessageComp += "fenberel.ocx\n";
                if (!RegUtil.RegisterServer("vdgrid.ocx", destpath))
                    exmessageComp += "vdgrid.ocx\n";
                #region vdRay
                if (vdrayInstall && !RegUtil.RegisterAssemblyAndTLB("-r", "vdRay.dll", destpath))
                    exmessageComp += "vdRay\n";
                #endregion
                // Swapping the earlier writer back returns the log writer, and closing it flushes
                // vdsetup.log.
                TextWriter wr = RegUtil.SetConsoleWriter(currwriter);
                if (wr != null)
                    wr.Close();

                if (exmessageComp != "")
                    exmessageComp = "Error registering following MiviTro Components: \n" + exmessageComp;

                // Set reference path for developer 
                RegistryKey vskey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\MiviTro 8003", RegistryKeyPermissionCheck.ReadWriteSubTree);
                // An AssemblyFoldersEx key whose default value is the component folder lets the
                // IDE's reference dialog list the assemblies in that folder.
                if (vskey != null)
                {
                    // An empty name sets the key's default value.
                    vskey.SetValue("", destpath);
                    vskey.Close();
                }
                else
                    exmessage = "Cannot set Mivitro components reference path for Visual Studio Enviroment.\n";
                #region dev settings

                string exm = "";
                try
                {
                    // For the 8.0 IDE, ShowWindowsAdminDlg under HKCU is forced to 0 while the
                    // toolbox is filled and then put back. Because GetValue defaults to 0,
                    // oldvalue is never null here, so a value that did not exist before ends up
                    // created as 0.
                    RegistryKey ToolBoxRegAdmKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\VisualStudio\\8.0", true);
                    if (ToolBoxRegAdmKey != null)
                    {
                        object oldvalue = ToolBoxRegAdmKey.GetValue("ShowWindowsAdminDlg", 0);
                        ToolBoxRegAdmKey.SetValue("ShowWindowsAdminDlg", 0);
                        AddFenberelToolBoxItems("VisualStudio.DTE.8.0", destpath, VSToolBoxTabName, ref exm);
                        if (oldvalue != null)
                        {
                            ToolBoxRegAdmKey.SetValue("ShowWindowsAdminDlg", oldvalue);
                        }
                        ToolBoxRegAdmKey.Close();
                    }
                }
                catch (Exception exc)
                {
                    exm = exc.Message;
                }
                // A toolbox failure is reported per IDE version; an unregistered ProgID leaves exm
                // empty and is therefore silent.
                if (exm != "")
                    exmessageToolBox += "MiviTro Components were not added in Visual Studio 2005 ToolBox Items. \n" + exm + "\n";

                // Reset so each IDE version reports only its own failure.
                exm = "";/*Visual Studio 2008 */
                try
                {
                    AddFenberelToolBoxItems("VisualStudio.DTE.9.0", destpath, VSToolBoxTabName, ref exm);
                }
                catch (Exception exc)
                {
                    exm = exc.Message;
                }
                if (exm != "")
                    exmessageToolBox += "MiviTro Components were not added in Visual Studio 2008 ToolBox Items. \n" + exm + "\n";

                exm = "";/*Visual Studio 2010 */
                try
                {
                    AddFenberelToolBoxItems("VisualStudio.DTE.10.0", destpath, VSToolBoxTabName, ref exm);
                }
                catch (Exception exc)
                {
                    exm = exc.Message;
                }

                if (exm != "")
                    exmessageToolBox += "MiviTro Components were not added in Visual Studio 2010 ToolBox Items. \n" + exm + "\n";
                #endregion
            }

            // Help, component, type library and reference path problems go into one warning;
            // toolbox problems are shown separately below as information, with the manual steps
            // appended.
            string fullexmessage = exmessageHelp + exmessageComp + exmessageTLB + exmessage;//exceptions
            if (fullexmessage != "")
            {
                // ProcessWindow looks up the running setup window to own the dialog; if none is
                // found its handle stays zero and the dialog has no owner.
                ProcessWindow owner = new ProcessWindow(new string[] { "msiexec", "setup" }, "MiviTro");
                MessageBox.Show(owner.Handle != IntPtr.Zero ? owner : null, fullexmessage, "MiviTro Installation Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            fullexmessage = exmessageToolBox;//information
            if (fullexmessage != "")
            {
                fullexmessage += "\n\n\nYou can add them manually by right clicking on the VS toolbox, selecting 'Choose items..' and checking them in the .NET Framework Components Tab. See our documentation 'vdframed.pdf'.";
                ProcessWindow owner = new ProcessWindow(new string[] { "msiexec", "setup" }, "MiviTro");
                MessageBox.Show(owner.Handle != IntPtr.Zero ? owner : null, fullexmessage, "MiviTro Installation Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #region Sample Update
            // The samples dialog is shown modally at the end of every install that has DEV,
            // whatever failed before.
            ProcessWindow pw = new ProcessWindow(new string[] { "msiexec", "setup" }, "MiviTro");
            SamplesDownload frm = new SamplesDownload();
            frm.ShowDialog(pw);
            #endregion
        }
        #region OnBeforeUninstall
        /// <summary>
        /// Undoes OnAfterInstall, also only when DEV is present. Most steps sit in empty catches,
        /// so a failing step does not stop the ones after it.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);
            if (!Context.Parameters.ContainsKey("DEV"))
                return;

            bool vdrayInstall = Context.Parameters.ContainsKey("DEV_VDRAY");
            string TargetDir = Context.Parameters["DEV"];
            if (TargetDir != null && TargetDir != "")
            {
                try
                {
                    // The images folder under vdRes is removed completely, read-only files
                    // included.
                    string vdresfolder = TargetDir + "\\vdRes\\images";
                    if (Directory.Exists(vdresfolder))
                        ClearFolder(vdresfolder);
                }
                catch
                {
                 
                }
                TargetDir += "\\dotnethelpfiles\\";
                if (Directory.Exists(TargetDir))
                {
                    // Passing false makes a missing key no error. This runs only when the help
                    // folder exists.
                    Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\MiviTro 8003", false);
                    try
                    {
                        // Reverse order of the install steps: product links first, then the help
                        // file, then the namespace.
                        if (vdrayInstall)
                        {
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /P /productnamespace:MS.VSIPCC.v80 /producthxt:_DEFAULT /namespace:vdRay /hxt:_DEFAULT");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /P /productnamespace:MS.VSIPCC.v90 /producthxt:_DEFAULT /namespace:vdRay /hxt:_DEFAULT");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /T /namespace:vdRay /id:vdRay /langid:1033 /helpfile:vdRay.hxs");
                            runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /N /Namespace:vdRay /Description:\"vdRay\" /Collection:COL_vdRay_Help.hxc");
                        }
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /P /productnamespace:MS.VSIPCC.v80 /producthxt:_DEFAULT /namespace:MiviTro /hxt:_DEFAULT");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /P /productnamespace:MS.VSIPCC.v90 /producthxt:_DEFAULT /namespace:MiviTro /hxt:_DEFAULT");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /T /namespace:MiviTro /id:MiviTro /langid:1033 /helpfile:VDF.hxs");
                        runcmdcommand(TargetDir, "InnovaHxReg.exe", "/U /N /Namespace:MiviTro /Description:\"MiviTro.Render\" /Collection:COL_fenberel6_VDF.hxc");
                    }
                    catch { ;}
                }

            }

            #region dev settings

            try
            {
                // Same temporary ShowWindowsAdminDlg override as on install, around the 8.0
                // toolbox removal.
                RegistryKey ToolBoxRegAdmKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\VisualStudio\\8.0", true);
                if (ToolBoxRegAdmKey != null)
                {
                    object oldvalue = ToolBoxRegAdmKey.GetValue("ShowWindowsAdminDlg", 0);
                    ToolBoxRegAdmKey.SetValue("ShowWindowsAdminDlg", 0);
                    RemoveFenberelToolBoxItems("VisualStudio.DTE.8.0", VSToolBoxTabName);
                    if (oldvalue != null)
                    {
                        ToolBoxRegAdmKey.SetValue("ShowWindowsAdminDlg", oldvalue);
                    }
                    ToolBoxRegAdmKey.Close();
                }
                // For a version whose ProgID is not registered, the call does nothing.
                RemoveFenberelToolBoxItems("VisualStudio.DTE.9.0", VSToolBoxTabName);
                RemoveFenberelToolBoxItems("VisualStudio.DTE.10.0", VSToolBoxTabName);
            }
            catch { ;}


            #endregion

            string destpath = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\MiviTro\VDF"))
            {
                if (key != null)
                {
                    destpath = key.GetValue("Path7") as string;
                }
            }
            // Without Path7 nothing is unregistered.
            if (destpath == null)
                return;
            try
            {
                // The uninstall log overwrites the install log in the same file.
                TextWriter currwriter = RegUtil.SetConsoleWriter(new StreamWriter(destpath + "\\vdsetup.log", false));

                RegUtil.UnRegisterAssemblyAndTLB("-u", "MiviTro.Serialize.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "MiviTro.Geometry.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "MiviTro.Render.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "MiviTro.Actions.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "MiviTro.Professional.dll", destpath);
                RegUtil.UnRegisterTLB("vdrawi5.tlb", destpath);

                RegUtil.UnRegisterAssemblyAndTLB("-u", "vdScrollableControl.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "FenberelPro5.dll", destpath);
                RegUtil.UnRegisterAssemblyAndTLB("-u", "VdProControl.dll", destpath);

                RegUtil.UnRegisterAssemblyAndTLB("-u", "vdPropertyGrid.dll", destpath);

                RegUtil.UnRegisterAssemblyAndTLB("-u", "vdCommandLine.dll", destpath);

                RegUtil.UnRegisterServer("fenberel.ocx", destpath);
                RegUtil.UnRegisterServer("vdgrid.ocx", destpath);

                #region vdRay
                // The add-on assembly is unregistered only when DEV_VDRAY is passed again at
                // uninstall.
                if (vdrayInstall)
	                 RegUtil.UnRegisterAssemblyAndTLB("-u", "vdRay.dll", destpath);
                #endregion

                TextWriter wr = RegUtil.SetConsoleWriter(currwriter);
                if (wr != null)
                    wr.Close();
            }
            catch { ;}
        }
        #endregion OnBeforeUninstall

        /// <summary>
        /// Wraps a process's main window handle as IWin32Window so it can own a dialog. The
        /// constructor takes the first process whose name starts with any given prefix and whose
        /// main window title starts with the given text, ignoring case; for example the prefix
        /// "setup" matches a process named "Setup64". With no match, Handle stays IntPtr.Zero.
        /// </summary>
        class ProcessWindow : IWin32Window
        {
            /// <summary>
            /// Finds the window handle of the process whose name starts with one of the provided values.
            /// </summary>
            /// <param name="ProcessNames">The values to be checked.</param>
            /// <param name="StartWithProcessTitle">The title to be checked</param>
            public ProcessWindow(string[] ProcessNames, string StartWithProcessTitle)
            {
                foreach (System.Diagnostics.Process prc in System.Diagnostics.Process.GetProcesses())
                {
                    bool result = false;
                    // A process that exits after the listing has no name to read any more.
                    string name;
                    try { name = prc.ProcessName; } catch (InvalidOperationException) { continue; }

                    foreach (String pn in ProcessNames)
                    {
                        if (name.StartsWith(pn, StringComparison.InvariantCultureIgnoreCase))
                        {
                            result = true;
                            break;
                        }
                    }
                    if (result)
                        {
                            // A process without a main window has an empty title, which fails the
                            // check unless the title prefix is empty.
                            String Title = prc.MainWindowTitle;
                            if ((Title != null) && Title.StartsWith(StartWithProcessTitle, StringComparison.InvariantCultureIgnoreCase))
                            {
                                WindowHandle = prc.MainWindowHandle;
                                break;
                            }
                        }                    
                }
            }

            #region IWin32Window Members

            /// <summary>
            /// Zero until the constructor finds a match.
            /// </summary>
            IntPtr WindowHandle = IntPtr.Zero;

            public IntPtr Handle
            {
                get { return WindowHandle; }
            }

            #endregion
        }


        #region frameworkupdate
        /// <summary>
        /// Fixed segment that every accepted serial must carry at positions 3 to 11.
        /// </summary>
        static char[] s1 = new char[9] { '6', '5', '0', '8', '0', '1', '4', 'A', '9' };
        #endregion

        #region static regstuf
        /// <summary>
        /// Registry path under HKCR where _css stores an accepted serial as the default value.
        /// </summary>
        static char[] b2 = new char[45] { 'L', 'i', 'c', 'e', 'n', 's', 'e', 's', '\\', '8', '8', 'B', '3', '5', '0', '7', 'C', '-', '6', '3', '0', 'C', '-', '4', 'd', 'e', 'e', '-', 'B', '9', 'E', '1', '-', 'E', '2', '9', '4', 'D', 'B', '4', '5', '7', '8', 'D', '6' };

        /// <summary>
        /// Creates or opens SubPath and stores KeyName as data under the value named SectionName.
        /// Any exception, including missing rights, yields false instead of propagating.
        /// </summary>
        static bool WriteRegStringCreateValue(RegistryKey MainKey, string SubPath, string SectionName, string KeyName)
        {
            RegistryKey Section;
            try
            {
                Section = MainKey.CreateSubKey(SubPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (Section == null)
                {
                    return false;
                }
                Section.SetValue(SectionName, KeyName);
                Section.Close();
            }

            catch
            {
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Key path of the evaluation markers; the four arrays below are the value names _vl
        /// writes, and Install reads back the first two.
        /// </summary>
        static char[] sr = { 'L', 'i', 'c', 'e', 'n', 's', 'e', 's', '\\', 'D', 'B', 'E', 'A', '4', 'D', '4', '2', '-', '0', '7', '4', '5', '-', '4', '2', '8', 'e', '-', 'B', '1', '7', 'A', '-', 'A', '5', 'B', '6', 'C', 'A', '3', 'A', 'B', '3', '4', 'B' };
        static char[] sregS = { 't', 'i', 'm', 'o', 's', 'S', 'e' };
        static char[] sregA = { 't', 'i', 'm', 'o', 's', 'A', 'u' };
        static char[] sregSP = { 't', 'i', 'm', 'o', 's', 'P', 'S', 'e' };
        static char[] sregAP = { 't', 'i', 'm', 'o', 's', 'P', 'A', 'u' };
        /// <summary>
        /// Returns true only when the key exists and the value is a string; a missing value or one
        /// of another type gives false with value set to null.
        /// </summary>
        static bool ReadRegStringValue(RegistryKey MainKey, string path, string key, ref string value)
        {
            RegistryKey _Section;
            _Section = MainKey.OpenSubKey(path, false);
            if (_Section == null)
            {
                return false;
            }
            value = _Section.GetValue(key) as string;
            _Section.Close();
            if (value == null)
            {
                return false;
            }
            return true;
        }

        #region serialstuff
        /// <summary>
        /// Accepts a 16-character serial: three digits, the s1 segment, then four digits whose last
        /// digit must equal (first three of those four + leading number) mod 9. Example with 123
        /// and 4567: last digit 7, (456 + 123) % 9 = 579 % 9 = 3, so it is rejected. Non-numeric
        /// digit parts make int.Parse throw, which CheckSerial turns into an InstallException. An
        /// accepted serial is also written to the b2 key, and a failed write rejects it.
        /// </summary>
        static int _css(string ser)
        {
            if (ser == null)
                return 0;
            if (ser.Length != 16)
                return 0;
            if ((string.Compare(ser.Substring(3, 9), new string(s1)) != 0))
                return 0;
            int iFirstPart = int.Parse(ser.Substring(0, 3));
            int iLastFourDigits = int.Parse(ser.Substring(12, 4));
            int iLastDigit = iLastFourDigits % 10;
            if ((((iLastFourDigits - iLastDigit) / 10 + iFirstPart) % 9) != iLastDigit)
                return 0;
            if (!WriteRegStringCreateValue(Registry.ClassesRoot, new string(b2), "", ser))
                return 0;
            return 1;
        }
        /// <summary>
        /// Creates four empty marker values under the sr key and returns 0 at the first failed
        /// write, leaving the earlier ones in place.
        /// </summary>
        static int _vl()
        {
            if (!WriteRegStringCreateValue(Registry.ClassesRoot, new string(sr), new string(sregS), "") || !WriteRegStringCreateValue(Registry.ClassesRoot, new string(sr), new string(sregA), ""))
            {
                return 0;
            }
            if (!WriteRegStringCreateValue(Registry.ClassesRoot, new string(sr), new string(sregSP), "") || !WriteRegStringCreateValue(Registry.ClassesRoot, new string(sr), new string(sregAP), ""))
            {
                return 0;
            }
            return 1;
        }


        /// <summary>
        /// Starts path + cmdname hidden, with the folder as working directory, and blocks until it
        /// exits. Start failures are swallowed and exit codes are not read, so callers cannot tell
        /// whether the command worked.
        /// </summary>
        static void runcmdcommand(string path, string cmdname, string parameters)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(path + cmdname, parameters);
                info.WorkingDirectory = path;
                info.UseShellExecute = true;
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process hcproc;
                hcproc = System.Diagnostics.Process.Start(info);
                hcproc.WaitForExit();
            }
            catch { ;}
        }
        /// <summary>
        /// Maps _css's result to a bool; any exception from it becomes an InstallException, which
        /// aborts the install.
        /// </summary>
        bool CheckSerial(string ser)
        {
            int res = 0;
            try
            {
                res = _css(ser);
                return res == 1;
            }
            catch 
            {
                InstallException ex = new InstallException("Error in loading dlls");
                throw ex;
            }
        }
        #endregion

        #region DevTools
        /// <summary>
        /// Starts an IDE instance through the given ProgID, deletes every toolbox tab named TabName
        /// and quits the instance. With throwOnError false, an unregistered ProgID gives a null
        /// type and nothing happens; other errors are swallowed, and Quit still runs if an instance
        /// was obtained.
        /// </summary>
        private void RemoveFenberelToolBoxItems(string VisualStudioVersion, string TabName)
        {
            bool vdrayInstall = Context.Parameters.ContainsKey("DEV_VDRAY");
            DTE aDTE = null;
            try
            {
                Type aType = Type.GetTypeFromProgID(VisualStudioVersion, false);
                if (aType != null)
                {
                    object obj = Activator.CreateInstance(aType, true);
                    if (obj != null)
                    {
                        aDTE = obj as DTE;
                        if (obj != null)
                        {
                            Window ToolBoxWindow = aDTE.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);
                            if (ToolBoxWindow != null)
                            {
                                ToolBoxTabs aToolBoxTabs = ((ToolBox)ToolBoxWindow.Object).ToolBoxTabs;
                                if (aToolBoxTabs != null)
                                {
                                    foreach (object anObj in aToolBoxTabs)
                                    {
                                        if (anObj != null)
                                        {
                                            ToolBoxTab aTab = anObj as ToolBoxTab;
                                            if (aTab != null && aTab.Name.Equals(TabName))
                                            {
                                                aTab.Delete();
                                                aTab = null;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }

                }
            }
            catch{}
            if (aDTE != null)
                aDTE.Quit();

        }

        /// <summary>
        /// Same IDE automation as RemoveFenberelToolBoxItems, but first deletes any tab with this
        /// name so repeated installs do not stack duplicate tabs, then creates the tab and adds the
        /// component assemblies. Returns true only when every step ran. On failure exceptionmessage
        /// holds the reason, but it stays empty when the ProgID is not registered, which the caller
        /// treats as nothing to report.
        /// </summary>
        private bool AddFenberelToolBoxItems(string VisualStudioVersion, string destpath, string TabName, ref string exceptionmessage)
        {
            bool vdrayInstall = Context.Parameters.ContainsKey("DEV_VDRAY");
            bool ret = false;
            exceptionmessage = "";
            DTE aDTE = null;
            try
            {
                Type aType = Type.GetTypeFromProgID(VisualStudioVersion, false);
                if (aType != null)
                {
                    object obj = Activator.CreateInstance(aType, true);
                    if (obj == null)
                        exceptionmessage = "Can not create Instance of " + aType.Name;
                    else
                    {
                        aDTE = obj as DTE;
                        if (obj == null)
                            exceptionmessage = "Can not create Instance of " + aType.Name;
                        else
                        {
                            Window ToolBoxWindow = aDTE.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);
                            if (ToolBoxWindow == null)
                                exceptionmessage = "Can not get ToolBoxWindow";
                            else
                            {
                                ToolBoxTabs aToolBoxTabs = ((ToolBox)ToolBoxWindow.Object).ToolBoxTabs;
                                if (aToolBoxTabs == null)
                                    exceptionmessage = "Can not get ToolBoxWindowTabs";
                                else
                                {
                                    foreach (object anObj in aToolBoxTabs)
                                    {
                                        if (anObj != null)
                                        {
                                            ToolBoxTab aTab = anObj as ToolBoxTab;
                                            if (aTab != null && aTab.Name.Equals(TabName))
                                            {
                                                aTab.Delete();
                                                aTab = null;
                                            }
                                        }
                                    }
                                    ToolBoxWindow.Visible = true;
                                    // The new tab is created only after the old ones are deleted,
                                    // so exactly one tab with this name remains.
                                    ToolBoxTab FramedControlBoxTab = aToolBoxTabs.Add(TabName);

                                    ToolBoxWindow.DTE.ExecuteCommand("Tools.InstallCommunityControls", "");
                                    
                                    FramedControlBoxTab.Activate();
                                    FramedControlBoxTab.ToolBoxItems.Item(1).Select();

                                    // Items point into the component folder; the add-on assembly
                                    // is added only with DEV_VDRAY.
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\vdFramedControl.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\vdScrollableControl.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\FenbeRelBaseControl.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\MiviTro.Professional.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\vdPropertyGrid.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\vdCommandLine.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                                    #region vdRay
                                    if (vdrayInstall)
                                        FramedControlBoxTab.ToolBoxItems.Add(TabName, destpath + "\\vdRay.dll", vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                                    #endregion

                                    ret = true;
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception exc)
            {
                exceptionmessage = exc.Message;
            }
            // Quits the automation instance started above, also after an exception.
            if (aDTE != null)
                aDTE.Quit();

            return ret;
        }
        #endregion devtools

        #endregion
    }
}
