using System;

namespace selbeZa
{
    /// <summary>
    /// funzioni di servizio dei component (analisi della rete stradale)
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// vero se la lista non esiste o è vuota
        /// </summary>
        public static bool isNullOrEmpty(Array list)
        {
            return list == null || list.Length == 0;
        }
    }
}
