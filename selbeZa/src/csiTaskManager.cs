/*
 * Keeps one process-wide record, in static fields, of domain descriptions, open components, system
 * archives, tools and product data, and opens document files into components. loadDomains parses
 * the application XML into DomainsInfo, Archives, ToolsInfo and product. Most lookups then read
 * DomainsInfo by a 1-based index or by a numeric domain code. OpenCsiComponent maps a file to its
 * domain code and creates the component through createDomainByFile and createDomain. It then
 * applies the configured object settings, attaches archives via openArchivio and LoadSharedFiles,
 * loads the file and its views, and runs startup actions. Static app must be set before anything
 * that reads its code or version, and loadDomains must run before the lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace selbeZa
{
    /// <summary>
    /// Holds no instance state: each instance member reads or forwards to the static fields, so
    /// every instance sees the same data.
    /// </summary>
    public class csiTaskManager : ITaskManager
    {
        /// <summary>
        /// The folder above the executable's base directory; the etc, shared, bin, modules, help
        /// and test paths used below are all built under it with backslash separators.
        /// </summary>
        public static String EdsDIR;
        /// <summary>
        /// The static constructor gives this the same value as EdsDIR; the shared paths in this
        /// class, such as getSharedPath, are built from EdsDIR rather than from this field.
        /// </summary>
        public static String EdsSharedDIR;
        /// <summary>
        /// Passed to csiActionCommand when showing errors and tree views.
        /// </summary>
        public static Object mainForm;
        public static csiComponent activeDomain;
        /// <summary>
        /// Components currently open. createDomain adds to it when asked, removeDomain takes from
        /// it, and notifyDomains hands this same list instance to every component.
        /// </summary>
        public static List<csiComponent> Domains;
        /// <summary>
        /// Filled by loadDomains, which clears it first. Its order defines the 1-based indexes used
        /// by getDomainName, getDomainType, getDomainIndex and the multi-application getters.
        /// </summary>
        public static List<csiDomainInfo> DomainsInfo;
        /// <summary>
        /// Filled by loadDomains, which appends to it. Only tools whose file exists under
        /// EdsDIR\bin at load time are added.
        /// </summary>
        public static List<csiToolInfo> ToolsInfo;
        /// <summary>
        /// System archives keyed by their Name attribute, such as tipologie or comuni. loadDomains
        /// fills it with Dictionary.Add, so a name already present throws ArgumentException.
        /// </summary>
        public static Dictionary<String, csiArchiveInfo> Archives;
        /// <summary>
        /// Hold the Name and Title attributes of the last Domains node read; getApplicationTitle
        /// joins them.
        /// </summary>
        public static String mainName = "";
        /// <summary>
        /// Created by loadDomains only when a Product node has a Name. Otherwise it stays null,
        /// which the URL getters check.
        /// </summary>
        public static csiProductInfo product = null;
        public static string mainTitle = "";
        /// <summary>
        /// Its code and version drive isEI, isSS, the version-info getters and domain enabling. It
        /// must be set before those are called, or they throw NullReferenceException.
        /// </summary>
        public static csiApp app = null;
        /// <summary>
        /// Created on demand by UpdateUserWithEmail.
        /// </summary>
        public static csiUser user = null;
        /// <summary>
        /// Copied into each new component's bDebugMode by createDomainByFile.
        /// </summary>
        public static bool debug = false;
        /// <summary>
        /// When true, OpenCsiComponent also opens domains that app reports as testable, and sets
        /// the testing flag on both the component and app.
        /// </summary>
        public static bool test = false;
        /// <summary>
        /// free, demo and subscription are raised from the registry Mode value by checkRegister and
        /// written back by registerLicenseMode; no code here clears them.
        /// </summary>
        public static bool demo = false;
        public static bool free = false;
        public static bool subscription = false;

        /// <summary>
        /// Handler given to components. OpenCsiComponent falls back to the console command manager
        /// when this is null, while openArchivio assigns it even when it is null.
        /// </summary>
        public static csiComponent.handleCommandFunction handleCommand = null;
        /// <summary>
        /// Creates the shared collections once, before the class is first used, and derives the
        /// install folder from the application's base directory.
        /// </summary>
        static csiTaskManager()
        {
            Domains = new List<csiComponent>();
            DomainsInfo = new List<csiDomainInfo>();
            ToolsInfo = new List<csiToolInfo>();
            Archives = new Dictionary<string, csiArchiveInfo>();
            DirectoryInfo info = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Takes the parent of the base directory, so an executable kept in a subfolder of the
            // install folder gets that install folder. If the base directory is a drive root,
            // Parent is null and this line throws.
            EdsDIR = info.Parent.FullName;
            EdsSharedDIR = EdsDIR;
        }

        /// <summary>
        /// Reads the license mode from the LocalMachine key chosen by isSS and raises the matching
        /// flag. In the SS branch, OpenSubKey returns null for a missing key and nothing is read; a
        /// missing Mode value also leaves every flag as it was.
        /// </summary>
        public static void checkRegister()
        {
            Microsoft.Win32.RegistryKey reg;
            // isSS reads app, so app must be set before this is called.
            if (isSS())
                reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\SS2022") as Microsoft.Win32.RegistryKey;
            else
                reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\EI2022") as Microsoft.Win32.RegistryKey;
            if (!Equals(reg, null))
            {
                //verifica licenza        
                String mode = (String)reg.GetValue("Mode");
                // The comparisons are case-sensitive, and any other value, for example standard,
                // raises no flag.
                if (!Equals(mode, null))
                {
                    if (mode.Equals("free"))
                        free = true;
                    if (mode.Equals("demo"))
                        demo = true;
                    if (mode.Equals("subscription"))
                        subscription = true;
                }
                reg.Close();
            }
        }

        /// <summary>
        /// Writes the current flags back as the Mode value. The first true flag wins, in the order
        /// free, subscription, demo, else standard, so free and demo both true store free.
        /// </summary>
        public static void registerLicenseMode()
        {
            Microsoft.Win32.RegistryKey reg;
            if (isSS())
                reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\SS2022") as Microsoft.Win32.RegistryKey;
            else
                reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\EI2022") as Microsoft.Win32.RegistryKey;
            if (free)
                reg.SetValue("Mode", "free");
            else if (subscription)
                reg.SetValue("Mode", "subscription");
            else if (demo)
                reg.SetValue("Mode", "demo");
            else
                reg.SetValue("Mode", "standard");
            reg.Close();
        }
        /// <summary>
        /// Copies each listed library from EdsDIR\etc into EdsDIR\shared only when the file is not
        /// already there, so existing shared copies are never overwritten. A missing source file
        /// makes File.Copy throw and stops the remaining copies.
        /// </summary>
        public static void UpdateSharedLibraries()
        {
            String[] libraries = new String[] { "anagrafica.ana", "base.btip", "tipologie.tip", "comuni.comuni", "standard.mapps","materiali.prz" };
            String commonDir = EdsDIR + "\\etc";
            String applicationDir = EdsDIR + "\\shared";
            if (!Directory.Exists(applicationDir))
                Directory.CreateDirectory(applicationDir);
            foreach (String l in libraries)
                if (!File.Exists(applicationDir + "\\" + l))
                    File.Copy(commonDir + "\\" + l, applicationDir + "\\" + l);
        }

        /// <summary>
        /// Makes sure user exists, then stores the email as its username.
        /// </summary>
        public static void UpdateUserWithEmail(String email)
        {
            if (Equals(user, null))
                user = new csiUser();
            user.username = email;
        }

        public static int getToolCount()
        {
            return ToolsInfo.Count;
        }

        /// <summary>
        /// index is 1-based: getTool(1) returns ToolsInfo[0]. Index 0, or one above getToolCount,
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static csiToolInfo getTool(int index)
        {
            return ToolsInfo[index - 1];
        }

        /// <summary>
        /// True only when exactly one domain was loaded; several domains or none give false.
        /// </summary>
        public static bool isMonoDomain()
        {
            if (DomainsInfo.Count == 1)
                return true;
            return false;
        }
        /// <summary>
        /// Builds the version info from app, not from the domain. It differs from
        /// getMultiDomainVersionInfo only in needing exactly one domain instead of at least one.
        /// </summary>
        public static csiVersionInfo getMonoDomainVersionInfo()
        {
            if (isMonoDomain())
            {
                return new csiVersionInfo(app.getCode(), app.getVersion());
            }
            return null;
        }
        /// <summary>
        /// getMonoDomainName and getMonoDomainDriver return the only domain's name or driver, and
        /// an empty string rather than null when there is not exactly one domain.
        /// </summary>
        public static String getMonoDomainName()
        {
            if (isMonoDomain())
                return DomainsInfo[0].name;
            return "";
        }


        public static String getMonoDomainDriver()
        {
            if (isMonoDomain())
                return DomainsInfo[0].driver;
            return "";
        }
        public static csiVersionInfo getMultiDomainVersionInfo()
        {
            if (DomainsInfo.Count > 0)
            {
                return new csiVersionInfo(app.getCode(), app.getVersion());
            }
            return null;
        }
        public static int getDomainCount()
        {
            return DomainsInfo.Count;
        }
        /// <summary>
        /// 1-based like getTool: getDomainName(2) reads DomainsInfo[1]. getDomainType and
        /// getDomainDriverByIndex use the same numbering.
        /// </summary>
        public static String getDomainName(int index)
        {
            return DomainsInfo[index - 1].name;
        }

        public static int getDomainType(int index)
        {
            return DomainsInfo[index - 1].code;
        }
        public static String getDomainDriverByIndex(int index)
        {
            return DomainsInfo[index - 1].driver;
        }
        /// <summary>
        /// Looks up by domain code, not by index, and the first match wins. An unknown code gives
        /// an empty string, which OpenCsiComponent reports as a file it cannot load.
        /// </summary>
        public static String getDomainDriver(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.driver;
            return "";
        }

        /// <summary>
        /// Exact, case-sensitive name match; null when no domain has the name.
        /// </summary>
        public static csiDomainInfo findDomain(string name)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.name.Equals(name))
                    return info;
            return null;
        }

        /// <summary>
        /// Compares each open component's getActiveFileName(0) with filename by exact,
        /// case-sensitive string equality, so two different spellings of the same path do not
        /// match.
        /// </summary>
        public static csiComponent findActiveDomain(String filename)
        {
            foreach (csiComponent component in Domains)
                if (component.getActiveFileName(0).Equals(filename))
                    return component;
            return null;
        }

        /// <summary>
        /// Returns the 1-based position of the first domain with this code, in the numbering
        /// getDomainName uses, or 0 when no domain has it.
        /// </summary>
        public static int getDomainIndex(int code)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                csiDomainInfo info = DomainsInfo[i - 1];
                if (info.code == code)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Driver names are compared case-insensitively under the current culture, while the
        /// overload below matches the numeric code. Both return the extension as stored (csi by
        /// default), or an empty string when nothing matches.
        /// </summary>
        public static string getDomainExtension(string drivername)
        {
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                csiDomainInfo info = DomainsInfo[i - 1];
                if (info.driver.Equals(drivername, StringComparison.CurrentCultureIgnoreCase))
                    return info.extension;
            }

            return "";
        }
        public static string getDomainExtension(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.extension;
            return "";
        }


        /// <summary>
        /// Counts the applications of the first domain with this code. 0 covers both an unknown
        /// code and a domain without applications.
        /// </summary>
        public static int getDomainApplicationCount(int code)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications.Count;
            return 0;
        }
        /// <summary>
        /// app is 1-based here and in the next getters: app 1 reads applications[0]. The empty
        /// default covers only an unknown code; an app number past the list throws.
        /// </summary>
        public static string getDomainApplicationModelName(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].modelName;
            return "";
        }
        public static string getDomainApplicationTitle(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].title;
            return "";
        }
        public static string getDomainApplicationCode(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1].code;
            return "";
        }
        /// <summary>
        /// Same lookup as the getters above, but returns the whole application description, or null
        /// for an unknown code.
        /// </summary>
        public static csiApplicationInfo getDomainApplication(int code, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code)
                    return info.applications[app - 1];
            return null;
        }
        /// <summary>
        /// Leading dots are stripped before the comparison, so ".csi" and "csi" both match a domain
        /// whose extension is csi. Returns that domain's first application.
        /// </summary>
        public static csiApplicationInfo getDomainApplicationByExt(string ext)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (ext.TrimStart('.').Equals(info.extension))
                    return info.applications[0];
            return null;
        }
        /// <summary>
        /// Both code and extension must match. The list returned is the one stored in DomainsInfo,
        /// so changes callers make to its objects, such as the ot_type values OpenCsiComponent
        /// sets, stay in place for later opens.
        /// </summary>
        public static List<csiConfigObject> getDomainApplicationConfigObjs(int code, String ext, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code && info.extension.Equals(ext))
                    return info.applications[app - 1].configObjs;
            return null;
        }
        /// <summary>
        /// Same matching as getDomainApplicationConfigObjs. OpenCsiComponent runs these actions
        /// after the file and its views are loaded.
        /// </summary>
        public static List<csiActionObject> getDomainApplicationStartupActions(int code, String ext, int app)
        {
            foreach (csiDomainInfo info in DomainsInfo)
                if (info.code == code && info.extension.Equals(ext))
                    return info.applications[app - 1].startupActions;
            return null;
        }
        /// <summary>
        /// Assigns the one Domains instance to every component, so all components share the same
        /// list, including entries added later.
        /// </summary>
        public static void notifyDomains()
        {
            foreach (csiComponent component in Domains)
                component.components = Domains;
        }

        /// <summary>
        /// Same test as findActiveDomain; openArchivio uses it to reuse an archive that is already
        /// open.
        /// </summary>
        public static csiComponent getDomainByFilename(string filename)
        {
            foreach (csiComponent component in Domains)
                if (component.getActiveFileName(0).Equals(filename))
                    return component;
            return null;
        }

        /// <summary>
        /// Creates a component for a file type, using the absolute value of TypeCsiFile as the
        /// domain code. With an empty tArchivio the component takes the tipologie, anagrafica and
        /// prezzi modes from Archives, and a missing archive entry leaves that mode untouched.
        /// Product and debug flag are always copied. If creation fails, a message is shown and null
        /// is returned.
        /// </summary>
        public static csiComponent createDomainByFile(int TypeCsiFile, bool bAddTaskList, string tArchivio)
        {
            int iTypeCsiFile = Math.Abs(TypeCsiFile);

            csiComponent cmpDomain = createDomain(iTypeCsiFile, bAddTaskList, tArchivio);

            if (Equals(cmpDomain, null))
            {
                csiActionCommand.ShowMessage(null, null, "impossibile creare il modello!");
                return null;
            }

            if (tArchivio.Equals(""))
            {
                csiArchiveInfo info = null;
                if (Archives.TryGetValue("tipologie", out info))
                    cmpDomain.dbmTipologie = info.mode;
                if (Archives.TryGetValue("anagrafica", out info))
                    cmpDomain.dbmAnagrafica = info.mode;
                if (Archives.TryGetValue("prezzi", out info))
                    cmpDomain.dbmPrezzi = info.mode;
            }
            cmpDomain.product = product;
            cmpDomain.bDebugMode = debug;
            return cmpDomain;
        }

        /// <summary>
        /// Builds a component from a domain code cast to csiModules. Library uses the csiComponent
        /// constructor with the archive type. Any other value is found by reflection, with
        /// MultiModel mapped to csiMultiComponent. GetType is called with throwOnError false, so a
        /// name with no class behind it gives null. The component joins Domains only when
        /// bAddTaskList is true.
        /// </summary>
        public static csiComponent createDomain(int code, bool bAddTaskList, string tArchivio)
        {
            csiComponent cmpDomain = null;

            csiModules module = (csiModules)code;
            if (module == csiModules.Library)
                cmpDomain = new csiComponent(EdsDIR, tArchivio);
            else
            {
                // For a module value named X this looks up selbeZa.csiX. The type found is
                // constructed with EdsDIR as its only argument.
                Type t = Type.GetType("selbeZa.csi" + (module == csiModules.MultiModel ? "MultiComponent" : module.ToString()), false);
                if (!Equals(t, null))
                    cmpDomain = (csiComponent)Activator.CreateInstance(t, EdsDIR);
            }
            if (!Equals(cmpDomain, null) && bAddTaskList)
            {
                Domains.Add(cmpDomain);
                notifyDomains();
            }
            return cmpDomain;
        }

        /// <summary>
        /// Uses the same naming rule as createDomain, but without the MultiModel mapping and
        /// without adding the component to Domains. Any failure, a missing type included, is
        /// swallowed and gives null.
        /// </summary>
        public static csiComponent getComponentAutomatic(csiModules module)
        {
            try
            {
                csiComponent comp = null;
                comp = (csiComponent)Activator.CreateInstance(Type.GetType("selbeZa.csi" + module.ToString()), EdsDIR);
                if (comp != null)
                    return comp;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// List.Remove drops the first equal entry and does nothing when the component is absent.
        /// notifyDomains then hands the list out again.
        /// </summary>
        public static void removeDomain(csiComponent component)
        {
            Domains.Remove(component);
            notifyDomains();
        }
        /// <summary>
        /// Parses the application XML in four passes: domains with their applications, then
        /// archives, tools and product. An empty FileName means EdsDIR\etc\application.xml. A load
        /// or parse failure is rethrown as ApplicationException carrying the original message.
        /// DomainsInfo is cleared first, while Archives and ToolsInfo are only appended to.
        /// </summary>
        public static void loadDomains(String FileName)
        {
            XmlDocument xmldocument = new XmlDocument();
            if (FileName.Equals(""))
                FileName = EdsDIR + "\\etc\\application.xml";
            XmlNodeList nodeList;

            try
            {
                xmldocument.Load(FileName);
            }
            catch (Exception es)
            {
                throw new ApplicationException("Impossibile caricare il file di configurazione. Contattare l'assistenza: " + es.Message);
            }
            DomainsInfo.Clear();

            //carico i domini e le rispettive applicazioni
            nodeList = xmldocument.SelectNodes("ApplicationDataSet/Domains");
            // With several Domains nodes the domain lists accumulate, and the last node's Name and
            // Title win.
            foreach (XmlNode nodeDomain in nodeList)
            {
                foreach (XmlAttribute attr in nodeDomain.Attributes)
                {
                    if (attr.Name == "Name")
                        mainName = attr.Value;
                    else if (attr.Name == "Title")
                        mainTitle = attr.Value;
                }
                foreach (XmlNode node in nodeDomain.ChildNodes)
                {
                    if (node.Name == "DomainItem")
                    {
                        csiDomainInfo domainInfo = null;
                        // Convert.ToInt16 throws FormatException on a non-numeric Code and
                        // OverflowException above 32767.
                        int code = 0;
                        String name = "";
                        String driver = "";
                        String extension = "csi";
                        //leggo gli attributi dell'area
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Name == "Name")
                                name = attr.Value;
                            else if (attr.Name == "Code")
                                code = Convert.ToInt16(attr.Value);
                            else if (attr.Name == "Driver")
                                driver = attr.Value;
                            else if (attr.Name == "Extension")
                                extension = attr.Value;
                        }
                        // A DomainItem with neither a positive code nor a name is dropped. Its
                        // applications fail the same test below, so domainInfo is never null when
                        // an application is added to it.
                        if (code > 0 || !name.Equals(""))
                        {
                            domainInfo = new csiDomainInfo(name, code, driver, extension);
                            DomainsInfo.Add(domainInfo);
                        }

                        //leggo le applicazioni di questo modello
                        foreach (XmlNode nodeApplication in node.ChildNodes)
                        {
                            if (nodeApplication.Name == "ApplicationItem")
                            {
                                string tapp = "";
                                string nmd = "";
                                string cap = "";
                                string nmp = "";
                                string noty = "";
                                String mainObject = "";
                                foreach (XmlAttribute attr in nodeApplication.Attributes)
                                {
                                    if (attr.Name == "Title")
                                        tapp = attr.Value;
                                    else if (attr.Name == "ModelName")
                                        nmd = attr.Value;
                                    else if (attr.Name == "AppCode")
                                        cap = attr.Value;
                                    else if (attr.Name == "AppName")
                                        nmp = attr.Value;
                                    else if (attr.Name == "MainObject")
                                        mainObject = attr.Value;
                                }
                                if (code > 0 || !name.Equals(""))
                                {
                                    csiApplicationInfo appInfo = new csiApplicationInfo(tapp, nmd, cap, nmp);
                                    if (!mainObject.Equals(""))
                                        appInfo.mainObject = mainObject;

                                    //verifico se ci sono impostazioni predefinite
                                    foreach (XmlNode node1 in nodeApplication.ChildNodes)
                                    {
                                        // RegisterObj children become config objects. Their
                                        // boolean attributes go through Convert.ToBoolean, which
                                        // accepts True or False in any letter case and throws
                                        // FormatException on anything else.
                                        if (node1.Name.Equals("RegisterObj"))
                                        {
                                            csiConfigObject objInfo = new csiConfigObject();
                                            foreach (XmlAttribute attr in node1.Attributes)
                                            {
                                                if (attr.Name == "typename")
                                                    objInfo.typename = attr.Value; 
                                                else if (attr.Name == "checkSingle")
                                                    objInfo.bCheckSingle = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "style")
                                                    objInfo.bStile = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "styleUpdate")
                                                    objInfo.bStileUpdate = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "label")
                                                    objInfo.bEtichetta = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "theme")
                                                    objInfo.bTema = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "compute")
                                                    objInfo.bComputo = Convert.ToBoolean(attr.Value);
                                                else if (attr.Name == "explore")
                                                    objInfo.bExplore = Convert.ToBoolean(attr.Value);
                                            }
                                            // An entry without a typename is dropped, together
                                            // with its AccessObj children.
                                            if (!objInfo.typename.Equals(""))
                                            {
                                                foreach (XmlNode node2 in node1.ChildNodes)
                                                    if (node2.Name.Equals("AccessObj"))
                                                    {
                                                        // Each AccessObj starts from the constructor's
                                                        // values; only the attributes listed override them.
                                                        // It is kept only when it names a typename.
                                                        csiObjectAccess access = new csiObjectAccess(0, true, true, true, true, true, true, true, true);
                                                        foreach (XmlAttribute attr in node2.Attributes)
                                                        {
                                                            if (attr.Name == "typename")
                                                                access.typename = attr.Value;
                                                            else if (attr.Name == "DrawNew")
                                                                access.bDrawNew = Convert.ToBoolean(attr.Value);
                                                            else if (attr.Name == "DrawShow")
                                                                access.bDrawShow = Convert.ToBoolean(attr.Value);
                                                            else if (attr.Name == "ShowChildreen")
                                                                access.bShowChildreen = Convert.ToBoolean(attr.Value);
                                                        }
                                                        if (!access.typename.Equals(""))
                                                            objInfo.accesslist.Add(access);
                                                    }
                                                appInfo.configObjs.Add(objInfo);
                                            }
                                        }
                                        else if (node1.Name.Equals("ActionObj"))
                                        {
                                            // ActionObj children become startup actions. action
                                            // goes through Convert.ToInt16, like the domain code.
                                            csiActionObject actionObj = new csiActionObject();
                                            foreach (XmlAttribute attr in node1.Attributes)
                                            {
                                                if (attr.Name == "typename")
                                                    actionObj.typename = attr.Value;
                                                else if (attr.Name == "action")
                                                    actionObj.action = Convert.ToInt16(attr.Value);
                                            }
                                            if (!actionObj.typename.Equals(""))
                                                appInfo.startupActions.Add(actionObj);
                                        }
                                    }
                                    domainInfo.applications.Add(appInfo);
                                }
                            }
                        }
                    }

                }
            }

            //carico gli archivi di sistema
            nodeList = xmldocument.SelectNodes("ApplicationDataSet/Archives");
            foreach (XmlNode nodeArchives in nodeList)
            {
                foreach (XmlNode node in nodeArchives.ChildNodes)
                {
                    if (node.Name == "ArchiveItem")
                    {
                        String tipo = "";
                        String file = "";
                        // Mode defaults to ie when neither a known Name nor a Mode attribute sets
                        // it.
                        String mode = "ie";
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            // Attributes are applied in document order, and a known Name sets both
                            // file and mode, so File or Mode only overrides it when written after
                            // Name. Mode="i" before Name="comuni" ends with mode e; Name="comuni"
                            // Mode="i" keeps i.
                            if (attr.Name == "Name")
                            {
                                tipo = attr.Value;
                                if (tipo.Equals("tipologie"))
                                {
                                    file = "tipologie.tip";
                                    mode = "ie";
                                }
                                else if (tipo.Equals("tipibase"))
                                {
                                    file = "base.btip";
                                    mode = "ie";
                                }
                                else if (tipo.Equals("comuni"))
                                {
                                    file = "comuni.comuni";
                                    mode = "e";
                                }
                                else if (tipo.Equals("anagrafica"))
                                {
                                    file = "anagrafica.ana";
                                    mode = "ie";
                                }
                                else if (tipo.Equals("prezzi"))
                                {
                                    file = "prezzi.prz";
                                    mode = "ie";
                                }
                                else if (tipo.Equals("sicurezza"))
                                {
                                    file = "sicurezza.sic";
                                    mode = "e";
                                }
                                else if (tipo.Equals("manutenzione"))
                                {
                                    file = "manutenzione.man";
                                    mode = "e";
                                }
                                else if (tipo.Equals("riferimenti"))
                                {
                                    file = "riferimenti.rif";
                                    mode = "ie";
                                }

                            }
                            else if (attr.Name == "File")
                                file = attr.Value;
                            else if (attr.Name == "Mode")
                                mode = attr.Value;
                        }
                        if (!tipo.Equals(""))
                        {
                            // i maps to 1, e to 2, and any other string, ie included, to 0. For
                            // example, comuni by default is stored as 2 and tipologie as 0.
                            int iMode = 0;
                            if (mode.Equals("i"))
                                iMode = 1;
                            else if (mode.Equals("e"))
                                iMode = 2;
                            Archives.Add(tipo, new csiArchiveInfo(tipo, file, iMode));
                        }
                    }
                }
            }

            //carico i tools
            nodeList = xmldocument.SelectNodes("ApplicationDataSet/Tools");
            foreach (XmlNode nodeTools in nodeList)
            {
                foreach (XmlNode node in nodeTools.ChildNodes)
                {
                    if (node.Name.Equals("ToolItem"))
                    {
                        String title = "";
                        String fileName = "";
                        String openWith = "";
                        String parameters = "";
                        bool bPassword = false;
                        bool bUpdate = false;
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Name.Equals("Title"))
                                title = attr.Value;
                            else if (attr.Name.Equals("FileName"))
                                fileName = attr.Value;
                            else if (attr.Name.Equals("Open"))
                                openWith = attr.Value;
                            else if (attr.Name.Equals("Parameters"))
                                parameters = attr.Value;
                            else if (attr.Name.Equals("Password"))
                            {
                                // Password and Update become true only for the value SI in any
                                // letter case; any other value leaves them false.
                                if (attr.Value.ToUpper().Equals("SI"))
                                    bPassword = true;
                            }
                            else if (attr.Name.Equals("Update"))
                            {
                                if (attr.Value.ToUpper().Equals("SI"))
                                    bUpdate = true;
                            }
                        }
                        // A tool needs a title and a file name, and that file must be present in
                        // EdsDIR\bin when this runs.
                        if (!title.Equals("") && !fileName.Equals("") && File.Exists(EdsDIR + "\\bin\\" + fileName))
                        {
                            ToolsInfo.Add(new csiToolInfo(title, fileName, openWith, parameters, bPassword, bUpdate));
                        }
                    }
                }
            }

            //prodotto e licenza
            nodeList = xmldocument.SelectNodes("ApplicationDataSet/Product");
            // Only the first Product node is read.
            if (!Equals(nodeList, null) && nodeList.Count > 0)
            {
                String productName = "";
                String productUrl = "";
                String productHelpUrl = "";
                String productTutorialUrl = "";
                String limits = "";
                String updateUrl = "";
                foreach (XmlAttribute attr in nodeList[0].Attributes)
                {
                    if (attr.Name == "Name")
                        productName = attr.Value;
                    else if (attr.Name == "Url")
                        productUrl = attr.Value;
                    else if (attr.Name == "UrlHelp")
                        productHelpUrl = attr.Value;
                    else if (attr.Name == "UrlTutorial")
                        productTutorialUrl = attr.Value;
                }
                foreach (XmlNode node in nodeList[0].ChildNodes)
                    if (node.Name.Equals("Limits"))
                    {
                        // Limits keeps the inner XML of the Limits child as text; with several
                        // Limits children, the last one wins.
                        limits = node.InnerXml;
                        foreach (XmlAttribute attr in node.Attributes)
                        {
                            if (attr.Name == "UrlUpdate")
                                updateUrl = attr.Value;
                        }
                    }
                if (!productName.Equals(""))
                {
                    // $INSTALLDIR in the help URL is replaced by EdsDIR, so a local help path can
                    // be written relative to the install folder.
                    if (!productHelpUrl.Equals(""))
                        productHelpUrl = productHelpUrl.Replace("$INSTALLDIR", EdsDIR);
                    product = new csiProductInfo(productName, productUrl, productHelpUrl, productTutorialUrl, limits, updateUrl);
                }
            }
        }

        /// <summary>
        /// Instance forwarder to removeDomain; the other instance methods below likewise read or
        /// forward to static state.
        /// </summary>
        public void RemoveDomain(csiComponent component)
        {
            removeDomain(component);
        }

        /// <summary>
        /// isEI and isSS compare app's code with fixed numbers, so app must be set first.
        /// </summary>
        public static bool isEI()
        {
            return (app.getCode() == 120);
        }
        public static bool isSS()
        {
            return (app.getCode() == 121);
        }

        /// <summary>
        /// Runs each eligible domain's standard self test and writes the combined report to
        /// EdsDIR\test\log.txt, replacing any earlier file. A domain is skipped when its extension
        /// is on the fixed exclusion list, when app reports it disabled, or when no
        /// &lt;ext&gt;.test marker exists in the test folder. Otherwise the default model of its
        /// first application is copied to a temporary file, opened hidden as new, and its
        /// testStandard output appended under a header line.
        /// </summary>
        public static void execTest()
        {
            String data = "";
            String tfile = EdsDIR + "\\test\\log.txt";
            for (int i = 1; i <= DomainsInfo.Count; i++)
            {
                csiDomainInfo info = (csiDomainInfo)DomainsInfo[i - 1];
                if (info.extension.Equals("mapps") || info.extension.Equals("edi") || info.extension.Equals("piano") ||
                    info.extension.Equals("terrain") || info.extension.Equals("ana") || info.extension.Equals("tip") || info.extension.Equals("btip") ||
                    info.extension.Equals("prz"))
                    continue;
                if (!app.getDomainEnabled(info.extension))
                    continue;
                String fileName = EdsDIR + "\\test\\" + info.extension + ".test";
                if (File.Exists(fileName))
                {
                    String srcfile = EdsDIR + "\\modules\\" + info.applications[0].code + "\\models\\default." + info.extension;
                    // GetTempFileName yields a unique name, and ChangeExtension gives the copy the
                    // domain's own extension, which OpenCsiComponent then reads as ext.
                    String dstfile = Path.ChangeExtension(Path.GetTempFileName(), info.extension);
                    File.Copy(srcfile, dstfile, true);
                    // A null component, for example a disabled or unrecognised file, adds nothing
                    // to the report.
                    csiComponent component = OpenCsiComponent(null, dstfile, true, true);
                    if (!Equals(component, null))
                    {
                        data += "----- " + info.extension.ToUpper() + "\r\n";
                        data += component.testStandard();
                    }
                }
            }
            File.WriteAllText(tfile, data);
        }

        /// <summary>
        /// Prefers the single application's name, then the single domain's name, else a fixed
        /// fallback name. isMonoApplication throws when no domain is loaded.
        /// </summary>
        public static String getAppName()
        {
            if (isMonoApplication())
                return getMonoApplicationName();
            if (isMonoDomain())
                return getMonoDomainName();
            return "EvnoVo.NET";
        }
        /// <summary>
        /// Example: mainName A and mainTitle B give A-B; an empty title gives just A.
        /// </summary>
        public static String getApplicationTitle()
        {
            if (!mainTitle.Equals(""))
                return mainName + "-" + mainTitle;
            return mainName;
        }

        /// <summary>
        /// True when every domain has exactly one application and all of them share the first
        /// domain's application code. Each domain needs at least one application, or indexing [0]
        /// throws ArgumentOutOfRangeException. When app is set, its code is overwritten with the
        /// code of each domain that passes both checks. So after a true result app.code holds the
        /// shared code.
        /// </summary>
        public static bool isMonoApplication()
        {
            if (DomainsInfo.Count == 0)
                throw new Exception("Non è presente nessun dominio! Contattare l'assistenza");
            String appCode = DomainsInfo[0].applications[0].code;
            foreach (csiDomainInfo domain in DomainsInfo)
            {
                if (domain.applications.Count > 1)
                    return false;
                if (!domain.applications[0].code.Equals(appCode))
                    return false;
                if (!Equals(app, null))
                    app.code = domain.applications[0].code;
            }
            return true;
        }
        /// <summary>
        /// Reads the first domain's first application without checking that it is the only one.
        /// OpenCsiComponent also uses it to build the alias when there are several applications.
        /// </summary>
        public static String getMonoApplicationCode()
        {
            return DomainsInfo[0].applications[0].code;
        }
        public static String getMonoApplicationName()
        {
            if (isMonoApplication())
            {
                return DomainsInfo[0].applications[0].name;
            }
            return "";
        }
        public static String getMonoApplicationTitle()
        {
            if (isMonoApplication())
            {
                return DomainsInfo[0].applications[0].title;
            }
            return "";
        }
        /// <summary>
        /// With a single application but a null app.appClass, this throws. OpenCsiComponent assigns
        /// appClass on each open.
        /// </summary>
        public static csiVersionInfo getMonoApplicationVersionInfo()
        {
            if (isMonoApplication())
            {
                ISubComponent component = app.appClass;
                if (!Equals(component, null))
                    return new csiVersionInfo(app.getCode(), app.getVersion());
                throw new Exception("impossibile creare l'applicazione " + DomainsInfo[0].applications[0].code);
            }
            return null;
        }


        /// <summary>
        /// Both numbers are 1-based: (1, 2) reads DomainsInfo[0].applications[1].
        /// </summary>
        public static String getMultiApplicationCode(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].code;
        }
        public static String getMultiApplicationName(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].name;
        }
        public static String getMultiApplicationTitle(int domain, int app)
        {
            return DomainsInfo[domain - 1].applications[app - 1].title;
        }


        /// <summary>
        /// True as soon as one element is non-null; an empty array gives false.
        /// </summary>
        public static bool checkSubComponent(ISubComponent[] subComponents)
        {
            foreach (ISubComponent component in subComponents)
                if (!Equals(component, null))
                    return true;

            return false;
        }


        /// <summary>
        /// Opens a document into a new component that joins Domains, and returns it. It returns
        /// null when the file type is invalid or unknown, the domain is disabled, or the view
        /// configuration fails. bNew is passed to Load. bHide skips the comuni archive, the first
        /// shared-file pass, the tree view and restored views, and is used for nested archive opens
        /// and tests. If Load throws, the error is shown and the half-built component is returned
        /// without views or startup actions.
        /// </summary>
        public static csiComponent OpenCsiComponent(Object sender, string filename, bool bNew, bool bHide)
        {
            int iTypeCsiFile = 0;
            csiComponent cmpComp = null;
            // A negative type marks an invalid file. A non-negative type must map to a domain that
            // has a driver.
            iTypeCsiFile = csiComponent.getTypeCsiFile(filename);
            if (iTypeCsiFile < 0)
            {
                csiActionCommand.ShowMessage(null, null, "Il file non è valido");
                return null;
            }
            if (getDomainDriver(Math.Abs(iTypeCsiFile)).Equals(""))
            {
                csiActionCommand.ShowMessage(null, null, "Impossibile caricare il file");
                return null;
            }

            // ext keeps its leading dot, and Substring(1) turns it into the bare extension used by
            // the enable checks and the config lookups, so filename must carry an extension.
            String ext = Path.GetExtension(filename);
            // In test mode a disabled domain is still opened when app marks it testable; otherwise
            // null is returned without a message.
            bool brun = app.getDomainEnabled(ext.Substring(1));
            if (!brun)
                if (test && app.getDomainTest(ext.Substring(1)))
                    brun = true;
            if (!brun)
            {
                return null;
            }

            // Object settings come from the domain's first application.
            List<csiConfigObject> pconfigs = getDomainApplicationConfigObjs(iTypeCsiFile, ext.Substring(1), 1);


            // true adds the component to Domains, so it stays listed even when a later step
            // returns null.
            cmpComp = createDomainByFile(iTypeCsiFile, true, "");
            if (Equals(cmpComp, null))
                return null;
            if (!Equals(cmpComp, null))
            {
                cmpComp.FileName = filename;
                if (handleCommand != null)
                    cmpComp.handleCommand = handleCommand;
                else
                    cmpComp.handleCommand = csiConsoleCommandManager.handleCommand;
                // The new edsApp is both added to the component and stored as app.appClass, so
                // after each open app.appClass refers to the edsApp of the component just opened.
                cmpComp.subComponents.Add(app.appClass = new edsApp(cmpComp));
                //registro gli oggetti predefiniti
                if (pconfigs != null)
                {
                    // Configured types the component does not yet know (type 0) are registered
                    // before registerObjects. After that call, types still at 0 are looked up
                    // again, so those registered in the first loop can be resolved.
                    foreach (csiConfigObject cfg in pconfigs)
                    {
                        cfg.ot_type = cmpComp.getCsiTypeByName(cfg.typename);
                        if (cfg.ot_type == 0)
                            cmpComp.registerObject(cfg.typename, false);
                    }
                }
                cmpComp.registerObjects();
                if (pconfigs != null)
                {
                    foreach (csiConfigObject cfg in pconfigs)
                    {
                        if (cfg.ot_type == 0)
                            cfg.ot_type = cmpComp.getCsiTypeByName(cfg.typename);
                    }
                }
                //imposto i setup per lo stampato delle viste
                if (pconfigs != null)
                {
                    foreach (csiConfigObject cfg in pconfigs)
                    {
                        if (cfg.accesslist.Count > 0)
                        {
                            //ciclo per gli oggetti all'interno del file di configurazione
                            foreach (csiObjectAccess access in cfg.accesslist)
                            {
                                // For each AccessObj, the component's own access list for that
                                // type is adjusted. A copy of the access settings is relabelled
                                // with the owning RegisterObj's type name and number and checked
                                // against the list, then the list is checked for the AccessObj's
                                // type. Types with no access list are skipped.
                                access.ot_type = cmpComp.getCsiTypeByName(access.typename);
                                //ciclo per gli oggetti di questo file
                                List<csiObjectAccess> accesslist = cmpComp.getAccessList(access.ot_type);
                                if (accesslist != null)
                                {
                                    csiObjectAccess access1 = new csiObjectAccess(access);
                                    access1.typename = cfg.typename;
                                    access1.ot_type = cfg.ot_type;
                                    int ot_type = access.ot_type;
                                    cmpComp.checkObjectAccessList(accesslist, access1);
                                    cmpComp.checkAccessList(ot_type, accesslist);
                                }
                            }
                        }
                    }
                }
                if (pconfigs != null)
                {
                    // Only resolved types, above 0, are stored in csiConfigObjects.
                    foreach (csiConfigObject cfg in pconfigs)
                        if (cfg.ot_type > 0)
                            cmpComp.csiConfigObjects.Add(cfg.ot_type, cfg);
                }
            }

            // The test flag is set on both the component and app, so the two agree on test mode.
            cmpComp.app = app;
            cmpComp.bTesting = test;
            app.bTest = test;

            // EvaluateException from the comuni archive or the first shared-file pass is ignored,
            // and opening continues without that archive.
            if (!bHide)
            {
                try
                {
                    cmpComp.cmpComuni = openArchivio("comuni");
                }
                catch (EvaluateException) { }
                try
                {
                    LoadSharedFiles(cmpComp);
                }
                catch (EvaluateException) { }
            }

            try
            {
                // Tipi base is attached for every open, hidden or not, and its EvaluateException
                // is ignored as well.
                cmpComp.cmpTipiBase = openArchivio("tipibase");
            }
            catch (EvaluateException) { }

            try
            {
                // Both catch branches show the error and return the component as it stands. It
                // stays in Domains, with no views, startup actions or onOpen call.
                cmpComp.Load(filename, bNew);
            }
            catch (EvaluateException es)
            {
                csiActionCommand cmd = new csiActionCommand(cmpComp, mainForm);
                cmd.ShowError("Impossibile leggere il file: " + es.Message);
                return cmpComp; //per gestire dati di sistema
            }
            catch (Exception es)
            {
                csiActionCommand cmd = new csiActionCommand(cmpComp, mainForm);
                cmd.ShowError("Impossibile leggere il file: " + es.Message);
                return cmpComp; //per gestire dati di sistema
            }
            try
            {
                // Runs again after Load, so it sees the file info as it stands once the document
                // is read. This pass is not limited to visible opens, so hidden nested opens also
                // attach their own external archives and can open further files.
                LoadSharedFiles(cmpComp);
            }
            catch (EvaluateException) { }
            //imposto il tipo di check solo singolo
            if (pconfigs != null)
            {
                // checkSingleObj applies only to resolved types flagged checkSingle.
                foreach (csiConfigObject cfg in pconfigs)
                    if (cfg.ot_type > 0 && cfg.bCheckSingle)
                        cmpComp.checkSingleObj(cfg.ot_type);
            }
            // The common tree file is EdsDIR\modules\<code>\etc\tree.xml. code is the single
            // application's code, or app.code when there are several applications.
            String commonFileName = EdsDIR + "\\modules\\" + (isMonoApplication() ? getMonoApplicationCode() : cmpComp.app.code) + "\\etc\\tree.xml";
            //struttura generale dell'albero
            try
            {
                // Setups with a single application or a single domain read the common tree file;
                // otherwise the component supplies its own. Any exception shows a configuration
                // message and returns null, leaving the component in Domains.
                if (isMonoApplication())
                    cmpComp.LoadViews(commonFileName);
                else if (isMonoDomain())
                    cmpComp.LoadViews(commonFileName);
                else
                    cmpComp.LoadViews(cmpComp.getFileNameXMLIni());
            }
            catch(Exception)
            {
                csiActionCommand.ShowMessage(cmpComp, null, "Configurazione errata. Contattare l'assistenza");
                return null;
            }
            //apertura vista iniziale
            int counttrees = cmpComp.getTreeViewsCount();
            //struttura della singola vista
            if (isMonoApplication() && counttrees > 1)
            {
                // Alias example: application name N, driver D and ext .csi give N.D.csi; the ext
                // passed to LoadXMLIni keeps its dot.
                String ApplicationConfigAlias = getMonoApplicationName() + "." + cmpComp.getDriverName();
                ApplicationConfigAlias = ApplicationConfigAlias + ext;
                cmpComp.LoadXMLIni(commonFileName, ApplicationConfigAlias, ext);
            }
            else
            {
                // With a single domain and several tree views, no alias is loaded. In every other
                // case the alias starts from the first domain's first application code.
                if (isMonoDomain() && counttrees > 1)
                {
                }
                else
                {
                    String ApplicationConfigAlias = getMonoApplicationCode() + "." + cmpComp.getDriverName();
                    ApplicationConfigAlias = ApplicationConfigAlias + ext;
                    cmpComp.LoadXMLIni(commonFileName, ApplicationConfigAlias, ext);
                }
            }
            // Only visible opens show the tree view and, when the SaveViews setting is true,
            // restore the saved views.
            if (!bHide)
                csiActionCommand.ShowTreeView(cmpComp, mainForm, cmpComp.getActiveFileName(1));

            //set deiparametri nel programma
            cmpComp.AppName = getAppName();
            // AppName and DocumentAuthor are set on every open; the author defaults to an empty
            // string.
            cmpComp.DocumentAuthor = csiConfig.getValue("Document.Author", "");
            if (!bHide)
            {
                if (csiConfig.getValue("SaveViews", false))
                    cmpComp.loadOpenViews();
            }
            // The first application's startup actions run in their configured order, then app gets
            // the model extension through onOpen.
            List<csiActionObject> startupActions = getDomainApplicationStartupActions(iTypeCsiFile, ext.Substring(1), 1);
            if (startupActions != null)
                foreach (csiActionObject actionObjInfo in startupActions)
                    actionObjInfo.run(cmpComp);
            app.onOpen(cmpComp.getModelExt());
            return cmpComp;
        }

        /// <summary>
        /// Attaches the external archives the loaded file refers to. For tipologie, anagrafica and
        /// prezzi, an empty path means the system archive from openArchivio. Otherwise the
        /// referenced file is opened hidden through OpenCsiComponent, which can recurse. Territorio
        /// is opened only when a path is given. The dbm modes then come from the file info,
        /// replacing those createDomainByFile copied from Archives. A null file info changes
        /// nothing.
        /// </summary>
        private static void LoadSharedFiles(csiComponent component)
        {
            csiFileInfo fileInfo = component.getFileInfo();
            if (!Equals(fileInfo, null))
            {
                if (fileInfo.isTipologieExternal())
                {
                    if (fileInfo.tipologie.Equals(""))
                        component.cmpTipologie = openArchivio("tipologie");
                    else
                        component.cmpTipologie = OpenCsiComponent(null, fileInfo.tipologie, false, true);
                }
                if (fileInfo.isAnagraficaExternal())
                {
                    if (fileInfo.anagrafica.Equals(""))
                        component.cmpAnagrafica = openArchivio("anagrafica");
                    else
                        component.cmpAnagrafica = OpenCsiComponent(null, fileInfo.anagrafica, false, true);
                }
                if (fileInfo.isPrezziExternal())
                {
                    if (fileInfo.prezzi.Equals(""))
                        component.cmpPrezzi = openArchivio("prezzi");
                    else
                        component.cmpPrezzi = OpenCsiComponent(null, fileInfo.prezzi, false, true);
                }
                if (fileInfo.isTerritorioExternal())
                {
                    if (!fileInfo.territorio.Equals(""))
                        component.cmpTerritorio = OpenCsiComponent(null, fileInfo.territorio, false, true);
                }
                component.dbmAnagrafica = fileInfo.getDbmMode("anagrafica");
                component.dbmTipologie = fileInfo.getDbmMode("tipologie");
                component.dbmPrezzi = fileInfo.getDbmMode("prezzi");
            }
        }

        /// <summary>
        /// A bare file name is placed in the shared folder, so comuni.comuni becomes
        /// EdsDIR\shared\comuni.comuni. A name that already has a directory is returned unchanged.
        /// An unknown type gives an empty string.
        /// </summary>
        public static String getArchivioPath(String tipo)
        {
            csiArchiveInfo info = null;
            if (Archives.TryGetValue(tipo, out info))
            {
                if (Path.GetDirectoryName(info.filename).Equals(""))
                    return getSharedPath() + "\\" + info.filename;
                return info.filename;
            }
            return "";
        }
        /// <summary>
        /// Instance forwarders to getArchivioPath and openArchivio.
        /// </summary>
        public String GetArchivioPath(String tipo)
        {
            return getArchivioPath(tipo);
        }

        public csiComponent OpenArchivio(String tipo)
        {
            return openArchivio(tipo);
        }
        /// <summary>
        /// Opens a system archive as a library component. The path comes from the config key
        /// Archivi.&lt;tipo&gt;, defaulting to getArchivioPath. When the file is missing or its
        /// type is not 0, null is returned, and an archive already open under the same name is
        /// reused. A new one is built with code 0 and tipo as archive type, added to Domains, given
        /// tree settings from the default tree file under the alias Archivio.Library.&lt;tipo&gt;,
        /// and loaded.
        /// </summary>
        public static csiComponent openArchivio(String tipo)
        {
            csiComponent cmpComp = null;
            String fileName = csiConfig.getValue("Archivi." + tipo, getArchivioPath(tipo));
            if (File.Exists(fileName))
            {
                int iTypeCsiFile = csiComponent.getTypeCsiFile(fileName);
                if (iTypeCsiFile == 0)
                {
                    cmpComp = getDomainByFilename(fileName);
                    if (cmpComp == null)
                    {
                        cmpComp = createDomain(0, true, tipo);
                        if (!Equals(cmpComp, null))
                        {
                            cmpComp.setRootImage(114);
                            cmpComp.handleCommand = handleCommand;
                            cmpComp.subComponents.Add(new edsApp(cmpComp));
                            cmpComp.registerObjects();
                            cmpComp.createDataSet();
                            cmpComp.LoadXMLIni(getFileNameXMLIni(null), "Archivio.Library." + tipo, "");

                            // A read failure shows a message but the component is still returned
                            // and stays in Domains; other exceptions propagate to the caller.
                            try
                            {
                                cmpComp.Load(fileName);
                            }
                            catch (EvaluateException es)
                            {
                                csiActionCommand.ShowMessage(null, null, "Impossibile leggere il file: " + es.Message);
                            }
                        }
                    }
                }
            }
            return cmpComp;
        }

        /// <summary>
        /// Loads the configuration file the same way loadDomains does: an empty FileName means the
        /// default path, and load errors are rethrown as ApplicationException.
        /// </summary>
        public static void saveDomainsArchivioTipologie(String FileName, String fileTipologie)
        {
            XmlDocument xmldocument = new XmlDocument();
            if (FileName.Equals(""))
                FileName = EdsDIR + "\\etc\\application.xml";
            XmlNodeList nodeList;

            try
            {
                xmldocument.Load(FileName);
            }
            catch (Exception es)
            {
                throw new ApplicationException("Impossibile caricare il file di configurazione. Contattare l'assistenza: " + es.Message);
            }

            //carico gli archivi di sistema
            nodeList = xmldocument.SelectNodes("ApplicationDataSet/Archives/ArchiveItem");
        }

        /// <summary>
        /// Needs app set. It gives the same values as the other version-info getters, without any
        /// domain check.
        /// </summary>
        public static csiVersionInfo getVersionInfo()
        {
            return new csiVersionInfo(app.getCode(), app.getVersion());
        }

        /// <summary>
        /// Both URL getters return an empty string when no product was loaded.
        /// </summary>
        public static String getAppUrlHelp()
        {
            if (!Equals(product, null))
                return product.urlHelp;
            return "";
        }
        public static String getAppUrlTutorial()
        {
            if (!Equals(product, null))
                return product.urlTutorial;
            return "";
        }
        /// <summary>
        /// Reads a help text named by caption. With a single application it first tries that
        /// application's module help folder. It falls back to EdsDIR\help when there is a single
        /// domain or the module file is missing, and returns an empty string when neither file
        /// exists. Caption Intro with application code C first tries modules\C\help\Intro.txt. With
        /// several applications the address stays empty, File.Exists is false, and the general
        /// folder is used.
        /// </summary>
        public static String getHelpMenu(String caption)
        {
            String address = "";
            if (isMonoApplication())
                address = EdsDIR + "\\modules\\" + getMonoApplicationCode() + "\\help\\" + caption + ".txt";
            if (isMonoDomain() || !File.Exists(address))
                address = EdsDIR + "\\help\\" + caption + ".txt";
            if (File.Exists(address))
            {
                return File.ReadAllText(address);
            }
            return "";
        }

        /// <summary>
        /// getEtcPath and getSharedPath give the same two folders that UpdateSharedLibraries copies
        /// between.
        /// </summary>
        public static String getEtcPath()
        {
            return EdsDIR + "\\etc";
        }
        public static String getSharedPath()
        {
            return EdsDIR + "\\shared";
        }

        /// <summary>
        /// A null component gives the default EdsDIR\etc\tree.xml, which is what openArchivio uses.
        /// </summary>
        public static String getFileNameXMLIni(csiComponent component)
        {
            if (!Equals(component, null))
                return component.getFileNameXMLIni();
            else
            {
                return EdsDIR + "\\etc\\tree.xml";
            }
        }

        public csiApp GetApp()
        {
            return app;
        }
        public string GetEdsPath()
        {
            return EdsDIR;
        }
        public bool IsDebug()
        {
            return debug;
        }
        /// <summary>
        /// Same as getMonoApplicationCode; it throws when no domain or application is loaded.
        /// </summary>
        public string GetApplicationCode()
        {
            return DomainsInfo[0].applications[0].code;
        }
        public Object GetMainForm()
        {
            return mainForm;
        }
    }
}
