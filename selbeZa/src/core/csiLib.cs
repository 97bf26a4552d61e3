using System;

namespace selbeZa.core
{
    public static class csiLib
    {
        /// <summary>
        /// modo di getActiveFileName: solo la cartella
        /// </summary>
        public const int FN_FULLDIRONLY = 3;

        /// <summary>
        /// codice applicazione del modello multiplo
        /// </summary>
        public const int APP_MODEL = 99;
    }
}
