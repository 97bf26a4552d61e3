/*
 * Holds the handlers that the console dispatcher handleCommand calls for each action. They open
 * documents and external programs, create and activate model components, show help and tutor
 * content, answer application queries, print objects and create graphic objects in a CAD view.
 * Handlers that produce an answer put it in the shared static results dictionary, which
 * checkResult and setError reset or replace and which GetInputString and GetInputDate test for
 * null. External programs are started through System.Diagnostics.Process with shell execution, and
 * a wait flag decides whether the caller blocks until they exit. Tutor audio plays through the
 * shared SoundPlayer created by the static constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public partial class csiConsoleCommandManager
    {
        #region properties    
        #endregion

        #region constructor
        #endregion
        #region getProperty
        public static void getPropertySetting(csiActionCommand ac)
        {
        }        
        #endregion
        #region handleCommand

        #endregion
        #region list
        public static void ShowListEditor(csiActionCommand ac)
        {
        }
        #endregion
        #region editor 
        /// <summary>
        /// Opens an existing file or folder with the program the operating system shell associates
        /// with it. An empty name, or a path that is neither a file nor a directory, is ignored
        /// without error, while a null name throws on the Equals call. With bWait true the caller
        /// blocks until the started program exits. Otherwise the call returns at once and the
        /// program keeps running.
        /// </summary>
        public static void ShowDocumentEditor(csiComponent component, string filename, bool bWait)
        {
            if (!filename.Equals(""))
            {
                if (File.Exists(filename) || Directory.Exists(filename))
                {
                    System.Diagnostics.Process procDoc = new System.Diagnostics.Process();
                    procDoc.StartInfo.FileName = filename;
                    procDoc.StartInfo.Arguments = "";
                    // Shell execution is what lets a document or folder path be started, not just
                    // an executable, and it requires RedirectStandardOutput to stay false.
                    procDoc.StartInfo.UseShellExecute = true;
                    procDoc.StartInfo.RedirectStandardOutput = false;
                    procDoc.Start();
                    if (bWait) procDoc.WaitForExit();
                    // Dispose only releases the handle this Process object holds and does not end
                    // the started program.
                    procDoc.Dispose();
                }
            }            
        }
        public static void ShowInternalTextEditor(csiComponent component, string filename)
        {
            if (File.Exists(filename))
            {
            }
        }
        #endregion
        #region process
        /// <summary>
        /// Starts filename through the shell with cmdline as its argument string, in the folder
        /// that contains filename, and optionally waits for it to exit. No existence check is made,
        /// so a missing program makes Start throw to the caller. Afterwards results holds the
        /// single entry ReturnCode = "1", set the same way whether or not the call waited.
        /// </summary>
        public static void ShellCommand(csiComponent component, string filename, string cmdline, bool bWait)
        {
            System.Diagnostics.Process procExec = new System.Diagnostics.Process();

            procExec.StartInfo.FileName = filename;
            procExec.StartInfo.Arguments = cmdline;
            procExec.StartInfo.UseShellExecute = true;
            // GetDirectoryName of a bare file name yields an empty string, which leaves the child
            // in the current directory.
            procExec.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
            procExec.Start();
            if (bWait) 
                        procExec.WaitForExit();

            // Clearing the existing dictionary rather than replacing it means earlier references
            // to results see the new contents, unlike setError, which swaps in a new instance.
            if (results != null) results.Clear(); else results = new Dictionary<string, string>();
            results.Add("ReturnCode", "1");
        }
        /// <summary>
        /// Starts the executable configured under the key csiIfc.exe, but only if that setting is
        /// non-empty and names an existing file, and does not wait for it. The service name becomes
        /// a number (explore 0, maketype 1, import 2, any other name 0) and is passed with the
        /// application code from getCode. For example, service "import" with code 7 gives the
        /// argument /csiIfc:2:7.
        /// </summary>
        public static void LaunchIfcService(csiComponent component, string service)
        {
            string filename = csiConfig.getValue("csiIfc.exe", "");
            if (!filename.Equals("") && File.Exists(filename))
            {
                int val = csiTaskManager.app.getCode();
                int ns = 0;
                if (service.Equals("explore")) ns = 0;
                else if (service.Equals("maketype")) ns = 1;
                else if (service.Equals("import")) ns = 2;

                System.Diagnostics.Process procExec = new System.Diagnostics.Process();

                procExec.StartInfo.FileName = filename;
                procExec.StartInfo.Arguments = "/csiIfc:" + ns.ToString() + ":" + val.ToString();
                                procExec.StartInfo.UseShellExecute = true;
                procExec.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                procExec.Start();
            }
        }
        /// <summary>
        /// Follows the same launch sequence as LaunchIfcService but reads the csiCAD.exe setting
        /// and prefixes the argument with /csiCAD. The two copies of the service-name mapping are
        /// separate, so changing one does not change the other.
        /// </summary>
        public static void LaunchCADService(csiComponent component, string service)
        {
            string filename = csiConfig.getValue("csiCAD.exe", "");
            if (!filename.Equals("") && File.Exists(filename))
            {
                int val = csiTaskManager.app.getCode();
                int ns = 0;
                if (service.Equals("explore")) ns = 0;
                else if (service.Equals("maketype")) ns = 1;
                else if (service.Equals("import")) ns = 2;

                System.Diagnostics.Process procExec = new System.Diagnostics.Process();

                procExec.StartInfo.FileName = filename;
                procExec.StartInfo.Arguments = "/csiCAD:" + ns.ToString() + ":" + val.ToString();
                procExec.StartInfo.UseShellExecute = true;
                procExec.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                procExec.Start();
            }
        }
        /// <summary>
        /// Starts the executable configured under csiMap.exe with the service text as its only
        /// argument. Any double quotes inside the text are removed and the whole is wrapped in
        /// quotes, so it reaches the program as one argument; a null service becomes an empty
        /// quoted argument. For example, the service a"b c is passed as "ab c".
        /// </summary>
        public static void LaunchMAPService(csiComponent component, string service)
        {
            string filename = csiConfig.getValue("csiMap.exe", "");
            if (!filename.Equals("") && File.Exists(filename))
            {
                int val = csiTaskManager.app.getCode();
                int ns = 0;

                System.Diagnostics.Process procExec = new System.Diagnostics.Process();

                procExec.StartInfo.FileName = filename;
                procExec.StartInfo.Arguments = @"""" + (service ?? "").Replace("\"", "") + @"""";
                                procExec.StartInfo.UseShellExecute = true;
                procExec.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                procExec.Start();
            }
        }
        /// <summary>
        /// Starts the executable configured under csiOffice.exe with no arguments, in its own
        /// folder, without waiting. An unset or missing path does nothing.
        /// </summary>
        public static void LaunchOfficeService(csiComponent component, string service)
        {
            string filename = csiConfig.getValue("csiOffice.exe", "");
            if (!filename.Equals("") && File.Exists(filename))
            {
                int val = csiTaskManager.app.getCode();
                int ns = 0;

                System.Diagnostics.Process procExec = new System.Diagnostics.Process();

                procExec.StartInfo.FileName = filename;
                procExec.StartInfo.Arguments = "";

                procExec.StartInfo.UseShellExecute = true;
                procExec.StartInfo.WorkingDirectory = Path.GetDirectoryName(filename);
                procExec.Start();
            }
        }
        #endregion


        #region models
        /// <summary>
        /// Activates the editor of the component already open for ac.filename. When no active
        /// component matches that file, it opens the file through OpenCsiComponent with the main
        /// form as owner.
        /// </summary>
        public static void ShowModelEditor(csiActionCommand ac)
        {
            csiComponent active = csiTaskManager.findActiveDomain(ac.filename);
            if (Object.Equals(active, null)) csiTaskManager.OpenCsiComponent(csiTaskManager.mainForm, ac.filename, false,false);
            else
            {
                // Views are matched by their runtime class name, so renaming frmTreeViewEditor
                // would stop them being activated. Every matching view is activated, not only the
                // first.
                foreach (IEdsView vew in active.views)
                    if (vew.GetType().Name.Equals("frmTreeViewEditor"))
                        vew.ActivateView();
            }
        }
        /// <summary>
        /// Returns the component already registered for filename, or builds one. The file type from
        /// getTypeCsiFile selects the domain, and a negative type gives null. The new domain gets
        /// this class's handleCommand as its command handler, so its commands come back through the
        /// console dispatcher, and it also gets an edsApp subcomponent and its registered objects.
        /// The tipibase, comuni, anagrafica and tipologie archives are attached before Load reads
        /// filename. An existing component is returned as it is, without reloading the file.
        /// </summary>
        public static csiComponent createComponent(string filename, bool bAddTaskList, string tArchivio)
        {
            csiComponent component = csiTaskManager.getDomainByFilename(filename);
            if (!Object.Equals(component, null)) return component;
            int modelId = csiComponent.getTypeCsiFile(filename);
            if (modelId < 0) return null;
                component = csiTaskManager.createDomainByFile(modelId, bAddTaskList, tArchivio);
                if (component != null)
                {
                    component.handleCommand = handleCommand;
                    component.subComponents.Add(new edsApp(component));
                    component.registerObjects();

                }
                else return null;
                component.cmpTipiBase = csiTaskManager.openArchivio(@"tipibase");
                component.cmpComuni = csiTaskManager.openArchivio(@"comuni");
                component.cmpAnagrafica = csiTaskManager.openArchivio(@"anagrafica");
                component.cmpTipologie = csiTaskManager.openArchivio(@"tipologie");
                component.Load(filename);
                return component;

        }
        public static csiComponent createNewComponent(csiDomainInfo domainInfo, bool bSistemaIntegrato)
        {
            csiComponent component = null;
            return component;
        }
        public static csiComponent createNewModel(bool bSistemaIntegrato)
        {

            csiComponent component = null;
            return component;
        }
        #endregion

        #region help
        /// <summary>
        /// Shortcut that passes the default title Aiuto.
        /// </summary>
        public static void ShowHelp(object sender, csiComponent component, string helpResource)
        {
            ShowHelp(sender, component, helpResource, "Aiuto");
        }
        /// <summary>
        /// Picks the viewer by extension. A resource whose extension begins with .htm, such as
        /// .html, takes the first branch, and anything else goes to ShowDocumentEditor without
        /// waiting. The check is case-sensitive, so page.HTML goes to the shell handler.
        /// </summary>
        public static void ShowHelp(object sender, csiComponent component, string helpResource, string title)
        {
            if (Path.GetExtension(helpResource).StartsWith(".htm"))
            {

            }
            else
            {
                ShowDocumentEditor(component, helpResource, false);
            }
        }
        /// <summary>
        /// Only the Audio tutor mode has something to undo: it stops the shared player if one
        /// exists.
        /// </summary>
        public static void HideTutor(object sender)
        {
            if (TutorMode.Equals("Html"))
            {

            }
            else if (TutorMode.Equals("Audio"))
            {
                if (player != null) player.Stop();
            }
        }

        /// <summary>
        /// Does nothing unless bTutor is set. The tutor name becomes a file in the tutor folder
        /// under EdsDIR, ending in .html in Html mode and .wav in Audio mode. A missing file is
        /// skipped silently.
        /// </summary>
        public static void ShowTutor(object sender, string tutorString, bool bModal)
        {
            if (!bTutor) return;
            if (TutorMode.Equals("Html"))
            {
                string docFilename = csiTaskManager.EdsDIR + @"\tutor\" + tutorString + ".html";
                if (File.Exists(docFilename))
                    if (Path.GetExtension(docFilename).StartsWith(".htm"))
                    {

                    }
            }
            else if (TutorMode.Equals("Audio"))
            {
                string audioFilename = csiTaskManager.EdsDIR + @"\tutor\" + tutorString + ".wav";
                if (player != null) if (File.Exists(audioFilename))
                    {
                        // Stopping first ends any clip still playing, since the same SoundPlayer
                        // is reused. Play returns immediately and plays the file on another
                        // thread.
                        player.Stop();
                        player.SoundLocation = audioFilename;
                        player.Play();
                    }
            }
        }
        /// <summary>
        /// Uses the same extension rule as ShowHelp: names whose extension starts with .htm take
        /// the first branch, and others are opened through the shell without waiting.
        /// </summary>
        public static void ShowHtml(object sender, csiComponent component, string htmlResource)
        {
            if (Path.GetExtension(htmlResource).StartsWith(".htm"))
            {

            }
            else
            {
                ShowDocumentEditor(component, htmlResource, false);
            }
        }
        /// <summary>
        /// Builds the help page name from the component help path, the object name and the key.
        /// With help path H\, object name Obj and key edit, the file is H\Obj.edit.html. A missing
        /// page is ignored.
        /// </summary>
        public static void ShowHelpCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string filename = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (File.Exists(filename)) ShowHelp(sender, component, filename);
        }
        /// <summary>
        /// Uses the same page-name rule as ShowHelpCommand, but the page goes to ShowHtml instead
        /// of ShowHelp.
        /// </summary>
        public static void ShowHtmlCommand(object sender, csiComponent component, csiObject obj, string key)
        {
            string filename = component.getHelpPath() + obj.objectName() + "." + key + ".html";
            if (File.Exists(filename)) ShowHtml(sender, component, filename);
        }
        public static void ShowAbout(object sender, csiComponent component)
        {
        }
        public static void ShowLicense(object sender, csiComponent component, csiVersionInfo vinfo)
        {
        }
        #endregion

        #region form
        /// <summary>
        /// Makes sure results exists and is empty, reusing the dictionary when there is one. The
        /// GetApp handlers call it first, so Add never meets a key left over from an earlier
        /// command.
        /// </summary>
        public static void checkResult()
        {
            if (Object.Equals(results, null)) results = new Dictionary<string, string>(); else results.Clear();
        }
        public static void ShowForm(csiComponent component, string filename, string title)
        {

        }
        #endregion
        #region simulobj
        /// <summary>
        /// Mode 0 stores the full version string under version, and mode 1 stores the compact form
        /// from csiApp.getCompactVersion. Any other mode leaves results empty.
        /// </summary>
        public static void GetAppVersion(csiComponent component, int mode)
        {
            checkResult();
            if (mode == 0) results.Add("version", csiTaskManager.app.getVersion());
            else if (mode == 1) results.Add("version", csiApp.getCompactVersion(csiTaskManager.app.getVersion()));

        }
        /// <summary>
        /// Fills results with version, driver_name, layer_prefix and app_code taken from the
        /// application object.
        /// </summary>
        public static void GetAppInfo(csiComponent component)
        {
            checkResult();
            results.Add("version", csiTaskManager.app.getVersion());
            results.Add("driver_name", csiTaskManager.app.getDriverName());
            results.Add("layer_prefix", csiTaskManager.app.getLayerPrefix());
            results.Add("app_code",csiTaskManager.app.getCode().ToString());
            if (csiTaskManager.app != null)             results.Add("app_info_code", csiTaskManager.app.code);

        }
        /// <summary>
        /// Stores the help URL from csiTaskManager.getAppUrlHelp under the key url.
        /// </summary>
        public static void GetAppUrl(csiComponent component)
        {
            checkResult();
            results.Add("url", csiTaskManager.getAppUrlHelp());

        }
        public static void GetLayers(csiComponent component, string filename)
        {
        }
        public static void GetExtends(csiComponent component, string filename)
        {
        }
        /// <summary>
        /// Reports true only when results currently exists. Callers then look for the entered text
        /// under the key stringa.
        /// </summary>
        public static bool GetInputString(csiComponent component, string title, string text)
        {
            return !Object.Equals(results, null);
        }
        public static bool GetInputString(csiActionCommand ac)
        {
            return !Object.Equals(results, null);
        }
        public static void GetInputList(csiComponent component, string title, string[] list, string current, int width)
        {
        }
        public static void GetInputNumber(csiComponent component, string title, string range, string text, int width)
        {
            
        }
        public static int GetIntNumber(string title, string range, string text , int width)
        {
           return 0;
        }        
        public static void GetRifInfo(csiComponent component, string title)
        {            
        }
        
        public static void TextEditor(csiActionCommand action)
        {
        }
        /// <summary>
        /// Reports true only when results currently exists. Callers then read the date under the
        /// key data.
        /// </summary>
        public static bool GetInputDate(csiComponent component, string title)
        {
            return !Object.Equals(results, null);
        }
        public static bool GetInputDate(csiActionCommand ac)
        {
            return !Object.Equals(results, null);
        }
        public static void GetInputDateRange(csiComponent component, string title)
        {
        }
        public static void ShowWarnings(object sender, csiComponent component, string title, csiObjectMsgLink[] warnings)
        {
                }

        public static void ShowLinkList(object sender, csiComponent component, string title, csiObjectMsgLink[] list)
        {
        }
        /// <summary>
        /// Finds the object whose ID field equals objID, asks it to print itself in the given mode,
        /// and opens the produced file through csiActionCommand.ShellCommand without waiting. The
        /// call ends silently, checked in this order, on a missing object, a null or empty file
        /// name, or a file that does not exist.
        /// </summary>
        public static void PrintObject(object sender, csiComponent component, int ot_type, int objID,int mode)
        {
            csiObject obj = component.getObject(ot_type, "ID", objID.ToString());
            if (Object.Equals(obj, null)) return;
            string filename = obj.printObject(mode);
            if (Object.Equals(filename, null)) return;
            if (Object.Equals(filename, "")) return;
            if (!File.Exists(filename)) return;
            csiActionCommand.ShellCommand(component,sender, filename, "", false);

        }
        /// <summary>
        /// Works like PrintObject, but uses the type object for ot_type and prints the list matched
        /// by filter instead of a single record.
        /// </summary>
        public static void PrintObjectList(object sender, csiComponent component, int ot_type, string filter, int mode)
        {
            csiObject obj = component.getObject(ot_type);
            if (Object.Equals(obj, null)) return;
            string filename = obj.printList(filter,mode);
            if (Object.Equals(filename, null)) return;
            if (Object.Equals(filename, "")) return;
            if (!File.Exists(filename)) return;
            csiActionCommand.ShellCommand(component, sender, filename, "", false);
        }
        public static void ShowParametersEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {

        }
        public static void ShowSubTipologieEditor(object sender, csiComponent component, string title, int ot_type, int objID)
        {
        }
        public static void EditTipologia(object sender, csiComponent component, int ot_type, int objID)
        {
            csiObject cobj = component.getObject(ot_type, "ID", objID.ToString());
            if (!Object.Equals(cobj, null))
            {
                csiTipologia tip = component.getTipologia(cobj.getVarS("Tipologia"), true);
                if (tip != null)
                {
                    csiActionCommand ac = new csiActionCommand(tip.component, sender);
                    ac.ot_type = (int)csiTypes.CSI_OT_TIPOLOGIA;
                    ac.objID = tip.ID;
                }
            }
        }
        public static void ExecuteProcess(object sender, csiComponent component, string title, executeProcessDelegate ep)
        {
        }
        public static void ExecuteProcessI(object sender, csiComponent component, string title, executeProcessDelegateI ep, int paramI)
        {
        }
        public static void CalculateProcess(object sender, csiComponent component, string title, executeProcess2DelegateI ep, int paramI)
        {
        }
        public static void SimulPlayer(object sender, csiComponent component, string title)
        {
        }
        public static void SimulGraph(object sender, csiComponent component, string title)
        {
        }
        public static void ExecuteProcessS(object sender, csiComponent component, string title, executeProcessDelegateS ep, string paramS)
        {
        }
        public static void ExecuteProcessSS(object sender, csiComponent component, string title, executeProcessDelegateSS ep, string paramSS)
        {
        }
        public static void ExecuteProcessIS(object sender, csiComponent component, string title, executeProcessDelegateIS ep, int paramI, string paramS)
        {
        }
        public static void PrintProcess(object sender, csiComponent component, string title, string filename, csiPrintDocument.printDocDelegate pd, int mode)
        {        
        }
        public static void ShowDataEditorViewSection(object sender, csiComponent component, string selection)
        {
        }
        public static void ShowImage(object sender, csiComponent component, string urlResource)
        {
        }        
        public static void ShowMedia(object sender, csiComponent component, string urlResource)
        {
        }
        public static void CopyChildreen(object sender, csiComponent component, int ot_type, int objID)
        {

        }
        #endregion

        #region newobj
        /// <summary>
        /// Asks the type object for ot_type to create a graphic object in cadview on behalf of
        /// sender. If the view then reports a last object, sender runs the given action on that
        /// object's type and ID. Any exception, including one from a type with no object, is caught
        /// and shown as a message with its text.
        /// </summary>
        public static void NewGraphObject(IEdsCADView cadview, csiComponent component, int ot_type, csiObject sender, int action)
        {
            try
            {
                csiObject snd = sender;
                component.getObject(ot_type).newGraphObject(new csiObject.csiNewObjectRequest(cadview,snd));
                if (!Object.Equals(cadview.getLastObject(), null))
                {
                    csiObjectLink link = cadview.getLastObject();
                    sender.ExecuteAction(cadview, action, link.ot_type, link.objID, "");
                }

            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, sender,"Impossibile completare il comando grafico: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates the graphic object through the parent type of the alias. Only when
        /// newGraphObject reports success is the alias updated with the ID of the view's last
        /// object. An unknown alias returns quietly, and other failures are caught and shown as a
        /// message.
        /// </summary>
        public static void NewGraphObjectAlias(IEdsCADView cadview, csiComponent component, int ot_type_alias, csiObject sender, int action)
        {
            try
            {
                csiObject snd = sender;
                csiObjectAlias objAlias= component.getAlias(ot_type_alias);
                if (Object.Equals(objAlias, null)) return;
                csiObject obj=component.getObject(objAlias.ot_type_parent);
                if (obj.newGraphObject(new csiObject.csiNewObjectRequest(cadview,snd)))
                {
                        if (!Object.Equals(cadview.getLastObject(), null))
                        {
                            csiObjectLink link=cadview.getLastObject();
                            component.updateAliasObject(ot_type_alias,cadview, link.objID);
                    }
                }

            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, sender,"Impossibile completare il comando grafico: " + ex.Message);
            }
        }

        /// <summary>
        /// Prompts for a name and for a number in the range [1;5], reading the answers from results
        /// under stringa and numero. A value Convert.ToInt16 cannot convert, or a missing results
        /// dictionary, raises an exception that the empty catch discards.
        /// </summary>
        public static void NewEdiMod(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                int np = 1; string label = "A";
                string sNumber = "";
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out label);
                GetInputNumber(component, "Numero di piani:", "[1;5]", "1", 0);
                if (results.TryGetValue("numero", out sNumber)) np = Convert.ToInt16(sNumber);
            }
            catch (Exception)
            {
            }
        }

        public static void NewBuildMod(IEdsCADView cadview, csiComponent component, string filter)
        {
        }

        /// <summary>
        /// Prompts for a name and reads it from results under stringa. Any exception is discarded
        /// by the empty catch.
        /// </summary>
        public static void NewAcqNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string label = "A";
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out label);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same name prompt as NewAcqNet.
        /// </summary>
        public static void NewFgnNet(IEdsCADView cadview, csiComponent component, string filter)
        {
            try
            {
                string label = "A";
                GetInputString(component, "Nome:", "");
                results.TryGetValue("stringa", out label);
            }
            catch (Exception)
            {
            }
        }

        #endregion
        
        #region web
        public static void ShowSendMail(object sender, csiComponent component, string selection)
        {
        }
        #endregion

        #region oggetti
        public static void ShowObjectOptions(object sender, csiComponent component, int ot_type, int objID)
        {
            
        }
        #endregion
        #region selectType
        /// <summary>
        /// Returns the first entry of ac.list without asking the user. An empty list throws.
        /// </summary>
        public static string SelectType(csiActionCommand ac)
        {
            return ac.list[0];
        }
        #endregion
        #region web
        public static void ShowWebPage(object sender, csiComponent component, string title, string url)
        {
            

        }

        #endregion
        #region list
        public static void ShowDataExplorer(object sender, csiComponent component, string title)
        {
        }
        #endregion
        #region flag

        #endregion
        #region advanced

        #endregion
        #region error
        /// <summary>
        /// Replaces results with a new dictionary holding only ErrorCode, so a dictionary a caller
        /// obtained earlier keeps its old contents.
        /// </summary>
        public static void setError(int errorCode)
        {
            results = new Dictionary<string, string>();
            results.Add("ErrorCode", errorCode.ToString());
        }
        #endregion
        #region selection

        #endregion



        public static void ShowIncludeObjectsEditor(csiActionCommand ac)
        {
           
        }
        public static void ShowSelectObjectsEditor(csiActionCommand ac)
        {
           
        }
        public static void ExportExcel(csiActionCommand ac)
        {
                        
        }


    }


}
