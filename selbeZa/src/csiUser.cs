/*
 * Groups small data holders that other code reads by field: a user with a display-name fallback,
 * version, archive, product, domain, application and tool descriptions, and edsApp, a
 * sub-component whose methods mostly do nothing. edsApp keeps the csiComponent it gets at
 * construction or through setComponent. Its OnLoad, getObject and printDocument all go through
 * that component. printDocument reads mainObject from an application record to choose which object
 * to print.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Holds login fields for one user. The constructor sets both name fields to empty strings, so
    /// ToString can call Equals on them without a null check.
    /// </summary>
    public class csiUser
    {
        public Boolean connect;
        public string Nominativo;
        public string username;
        public string password;
        public csiUser()
        {
            this.Nominativo = "";
            this.username = "";
            this.connect = false;
        }

        /// <summary>
        /// Picks the first non-empty label: Nominativo, then username, then the fixed placeholder
        /// text. A user with an empty Nominativo and a set username shows the username.
        /// </summary>
        public override string ToString()
        {
            if (!this.Nominativo.Equals(""))
                return this.Nominativo;
            else
                if (!this.username.Equals(""))
                    return this.username;
                else
                    return "(non assegnato)";
        }
    }


    /// <summary>
    /// Implements ISubComponent with empty bodies or fixed results for most members. Only object
    /// lookup, loading, printing and naming use the stored component or the task manager.
    /// </summary>
    public class edsApp : ISubComponent
    {
        private csiComponent component;

        public edsApp(csiComponent component)
        {
            this.component = component;
        }

        public void applyWizardData(object data)
        {
        }

        public Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return true;
        }

        public object getCalc(int index)
        {
            return null;
        }

        public int[] getDataTypesExplore()
        {
            return null;
        }

        public string getExtendedProperty(csiObject csiObj, string propertyName, string parameters)
        {
            return null;
        }

        /// <summary>
        /// Returns null when no component is set. Otherwise it asks the component for the object of
        /// that type and index through getObjectAutomatic.
        /// </summary>
        public csiObject getObject(int ot_type, int index, bool bInit)
        {
            if (this.component != null)
            {
                if (bInit)
                    return this.component.getObjectAutomatic(ot_type, index);
                else
                    return this.component.getObjectAutomatic(ot_type, index);
            }
            else
                return null;
        }

        public string getStatusInfo()
        {
            return "";
        }

        public void initializeAccessSchema()
        {
        }

        public void initWizardData(object data)
        {
        }

        /// <summary>
        /// Any exception from the file conversion is caught and shown to the user as a message, so
        /// OnLoad returns normally.
        /// </summary>
        public void OnLoad(Boolean bNew)
        {
            try
            {
                this.component.checkConvertFromOldFile();
            }
            catch
            {
                csiActionCommand.ShowMessage(this.component, this, "Impossibile convertire il file alla nuova versione");
            }
        }

        /// <summary>
        /// Finds the application registered for the model's file extension, turns its mainObject
        /// name into a type code and prints the object of that type at index 1. It returns an empty
        /// string when no application matches, mainObject is empty, the type code is not positive
        /// or no object is found.
        /// </summary>
        public string printDocument(int index, string title, int mode)
        {
            csiApplicationInfo appInfo = csiTaskManager.getDomainApplicationByExt(this.component.getModelExt());
            if (appInfo != null && !appInfo.mainObject.Equals(""))
            {
                int ot_type = this.component.getCsiTypeByName(appInfo.mainObject);
                if (ot_type > 0)
                {
                    csiObject obj = this.component.getObjectAutomatic(ot_type, 1);
                    if (obj != null)
                        return obj.printDocument(index, title, mode);
                }
            }
            return "";
        }

        public void registerObjects()
        {            
        }

        public void setComponent(csiComponent component)
        {
            this.component = component;
        }

        public void setDefault(csiObject csiObj)
        {
        }

        public void updateCommands(csiObject csiObj, ref Dictionary<string, csiActionCommand> commands)
        {
        }
        /// <summary>
        /// The name comes from the running application's code in csiTaskManager, not from the
        /// component.
        /// </summary>
        public string getObjectName()
        {
            return csiTaskManager.app.code;
        }
        public override string ToString()
        {
            return getObjectName();
        }
    }


    public class csiVersionInfo
    {
        public int appCode = 0;
        public Boolean demo = false;
        public int level = 0;
        public int flags = 0;
        public int parameters = 0;
        public int major = 0;
        public int minor = 0;
        public int revision = 0;
        public int build = 0;
        public string version = "";

        /// <summary>
        /// Splits the version on dots and fills major, minor, revision and build in that order.
        /// Missing parts stay 0, so "3.2" gives major 3, minor 2, revision 0 and build 0. Each part
        /// goes through Convert.ToInt16, so a part that is not a number or is larger than 32767
        /// throws.
        /// </summary>
        public csiVersionInfo(int appCode, string version)
        {
            this.appCode = appCode;
            this.version = version;
            string[] digits = version.Split('.');
            if (digits.Length > 0)
                this.major = Convert.ToInt16(digits[0]);
            if (digits.Length > 1)
                this.minor = Convert.ToInt16(digits[1]);
            if (digits.Length > 2)
                this.revision = Convert.ToInt16(digits[2]);
            if (digits.Length > 3)
                this.build = Convert.ToInt16(digits[3]);
        }

        public string getVersion()
        {
            return version;
        }

        public string getCompactVersion()
        {
            return major.ToString() + "." + minor.ToString();
        }

        public string getSiteVersion()
        {
            return major.ToString() + "-" + minor.ToString();
        }
    }

    public class csiArchiveInfo
    {
        public string name;
        public string filename;
        public int mode;

        public csiArchiveInfo(string name, string filename, int mode)
        {
            this.name = name;
            this.filename = filename;
            // Convert.ToInt16 throws OverflowException when mode is outside the 16-bit range, so
            // only values that fit are accepted.
            this.mode = Convert.ToInt16(mode);
        }
    }

    public class csiProductInfo
    {
        public string name;
        public string url;
        public string limits;
        public string urlUpdate;
        public string urlHelp = "";
        public string urlTutorial = "";
        public csiProductInfo(string name, string url, string urlHelp, string urlTutorial, string limits, string urlUpdate)
        {
            this.name = name;
            this.url = url;
            this.urlHelp = urlHelp;
            this.urlTutorial = urlTutorial;
            this.limits = limits;
            this.urlUpdate = urlUpdate;
        }
        /// <summary>
        /// Returns the folder part of urlHelp with a trailing separator. For a value starting with
        /// "http", the length expression reduces to j + 1, so the text is cut just after the last
        /// slash and keeps it. If there is no slash after the first character, the whole value is
        /// returned. Other values are treated as file paths: "help\guide.chm" gives "help\".
        /// </summary>
        public string getUrlHelpPath()
        {
            if (this.urlHelp.Equals(""))
                return "";
            else
            {
                if (this.urlHelp.StartsWith("http"))
                {
                    int j = this.urlHelp.LastIndexOf('/');
                    if (j > 0)
                        return this.urlHelp.Substring(0, this.urlHelp.Length - (this.urlHelp.Length - j) + 1);
                    else
                        return this.urlHelp;
                }
                else
                {
                    string dir = System.IO.Path.GetDirectoryName(this.urlHelp);
                    return dir + @"\";
                }
            }
        }
    }

    public class csiDomainInfo
    {
        public string name;
        public int code;
        public string driver;
        public string extension;
        public List<csiApplicationInfo> applications;

        public csiDomainInfo(string name, int code, string driver, string extension)
        {
            this.name = name;
            this.code = code;
            this.driver = driver;
            this.extension = extension;
            // Starts as an empty list, never null.
            this.applications = new List<csiApplicationInfo>();
        }
    }

    public class csiApplicationInfo
    {
        public string title;
        public string modelName;
        public string code;
        public string name;
        public string mainObject = "";
        public List<csiConfigObject> configObjs;
        public List<csiActionObject> startupActions;

        public csiApplicationInfo(string title, string modelName, string code, string name)
        {
            this.title = title;
            this.modelName = modelName;
            this.code = code;
            this.name = name;
            // Both lists start empty, never null.
            this.configObjs = new List<csiConfigObject>();
            this.startupActions = new List<csiActionObject>();
        }
    }

    public class csiToolInfo
    {
        public string title;
        public string filename;
        public string open;
        public string parameters;
        public Boolean password;
        public Boolean update;

        public csiToolInfo(string title, string filename, string open, string parameters, Boolean password, Boolean update)
        {
            this.title = title;
            this.filename = filename;
            this.open = open;
            this.parameters = parameters;
            this.password = password;
            this.update = update;
        }
    }

}
