/*
 * Builds a list of installed .NET Framework versions from the NDP setup key under HKLM and answers
 * prefix queries on it; Install fetches the list once and asks it about each runtime version it
 * accepts.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace vdConverterInstall
{
    public static class DotNetFrameWorkInstallation
    {
        /// <summary>
        /// Case-insensitive prefix match: "4.0" matches "4.0.30319", and "4" would also match "4.5
        /// or later".
        /// </summary>
        public static bool IsDotNetFrameWorkInstalled(List<string> installed_versions, string checkVersion)
        {
            foreach (string v in installed_versions)
            {
                if (v.StartsWith(checkVersion, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A top-level v-key with a Version value and Install set to 1 contributes its own name
        /// without the "v", so v2.0.50727 gives "2.0.50727". Keys without a Version value are
        /// scanned subkey by subkey instead. Duplicates are skipped.
        /// </summary>
        public static List<string> GetVersionFromRegistry()
        {
            List<string> installed_versions = new List<string>();
            // Opens the registry key for the .NET Framework entry.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                foreach (string versionKeyName in ndpKey.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {

                        RegistryKey versionKey = ndpKey.OpenSubKey(versionKeyName);
                        string name = (string)versionKey.GetValue("Version", "");
                        // Read as text so that numeric and string data both compare to "1".
                        string sp = versionKey.GetValue("Install", "").ToString();

                        if (name != "" && sp == "1")
                        {
                            name = versionKeyName.Substring(1);
                            if (!installed_versions.Contains(name))
                                installed_versions.Add(name);
                        }
                        // Only keys without their own Version value reach the subkey scan.
                        if (name == "")
                        {
                            //Check each SubKey
                            foreach (string subKeyName in versionKey.GetSubKeyNames())
                            {
                                RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                                name = (string)subKey.GetValue("Version", "");
                                sp = subKey.GetValue("Install", "").ToString();
                                // Convert.ToInt32(null) gives 0 for a missing Release value, which
                                // maps to "" and falls back to the subkey's Version value.
                                string release = CheckFor45DotVersion(Convert.ToInt32(subKey.GetValue("Release")));
                                if (release != "")
                                {
                                    name = release;
                                    if (!installed_versions.Contains(name))
                                        installed_versions.Add(name);
                                }
                                else if (name != "" && sp == "1")
                                {
                                    if (!installed_versions.Contains(name))
                                        installed_versions.Add(name);
                                }
                            }
                        }
                    }
                }
            }
            return installed_versions;
        }

        // Checking the version using >= will enable forward compatibility,  
        // however you should always compile your code on newer versions of 
        // the framework to ensure compatibility with new releases 
        private static string CheckFor45DotVersion(int releaseKey)
        {
            if (releaseKey >= 393295)
            {
                return "4.6 or later";
            }
            if ((releaseKey >= 379893))
            {
                return "4.5.2 or later";
            }
            if ((releaseKey >= 378675))
            {
                return "4.5.1 or later";
            }
            if ((releaseKey >= 378389))
            {
                return "4.5 or later";
            }
            return "";
        }
    }
}
