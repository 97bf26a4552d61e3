    /*
     * Wraps the executable's own configuration file, opened at machine level rather than per user,
     * as a typed key/value store over its appSettings section. The getValue overloads return the
     * caller's default whenever a key is missing or its text cannot be converted. The setValue
     * overloads remove a key before adding it, so the key ends up holding only the new value.
     * Changes stay in memory until save or close writes them to disk, and open or load replaces
     * the shared config object, which drops unsaved edits.
     */
    using System;
    using System.Collections.Generic;

    using System.Configuration;
    using System.Resources;

namespace selbeZa
{
    #region csiConfig
    //===========================================
    // csiConfig
    //===========================================
    public static class csiConfig
    {
        /// <summary>
        /// Shared by every member and replaced each time open or load runs.
        /// </summary>
        static System.Configuration.Configuration config;

        /// <summary>
        /// Runs before the first member access, so callers do not need to call open first.
        /// </summary>
        static csiConfig()
        {
            open();
        }
        public static void open()
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        public static void load()
        {
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        public static String getValue(String keyName, String defaultValue)
        {
            try
            {
                KeyValueConfigurationElement kvccKeyValue = config.AppSettings.Settings[keyName];
                // The settings indexer gives null for a missing key, and that null becomes the
                // default here instead of an exception.
                if (Equals(kvccKeyValue, null)) return defaultValue;
                return kvccKeyValue.Value;
            }
            catch
            {
                return defaultValue;
            }
        }
        public static int getValue(String keyName, int defaultValue)
        {
            try
            {
                KeyValueConfigurationElement kvccKeyValue = config.AppSettings.Settings[keyName];
                if (Equals(kvccKeyValue, null)) return defaultValue;

                String value = kvccKeyValue.Value;
                // Text that is not a number, or is outside the int range, makes Convert throw and
                // the catch returns the default; "12" gives 12, while "abc" gives defaultValue.
                return Convert.ToInt32(value);
            }
            catch
            {
                return defaultValue;
            }
        }
        public static Boolean getValue(String keyName, Boolean defaultValue)
        {
            try
            {
                KeyValueConfigurationElement kvccKeyValue = config.AppSettings.Settings[keyName];
                if (Equals(kvccKeyValue, null)) return defaultValue;

                String value = kvccKeyValue.Value;
                // The text is read as a 16-bit number: "1" gives true, "0" or "-3" gives false,
                // and "true" or "40000" throws and falls back to the default.
                int i = Convert.ToInt16(value);
                return i > 0;
            }
            catch
            {
                return defaultValue;
            }
        }
        public static void removeKey(String keyName)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch { }
        }
        public static void setValue(String keyName, String keyValue)
        {
            try
            {
                // Removing first means the key holds only the new value after Add; the exception
                // from Remove is ignored.
                config.AppSettings.Settings.Remove(keyName);
            }
            catch { }

            config.AppSettings.Settings.Add(keyName, keyValue);
        }
        public static void setValue(String keyName, int keyValue)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch { }

            config.AppSettings.Settings.Add(keyName, keyValue.ToString());
        }
        public static void setValue(String keyName, Boolean keyValue)
        {
            try
            {
                config.AppSettings.Settings.Remove(keyName);
            }
            catch { }

            // Booleans are written as "1" or "0", the form the Boolean getValue reads back by
            // testing for a value greater than zero.
            if (keyValue)
                config.AppSettings.Settings.Add(keyName, "1");
            else
                config.AppSettings.Settings.Add(keyName, "0");
        }
        /// <summary>
        /// close only saves and keeps config, so later reads and writes still work on the same
        /// object.
        /// </summary>
        public static void close()
        {
            config.Save();
        }
        public static void save()
        {
            config.Save();
        }
    } // endregion
    #endregion csiConfig
}
