using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// gestore delle richieste (csiActionCommand) del component verso l'applicazione ospite
        /// </summary>
        public delegate Dictionary<string, string> handleCommandFunction(csiActionCommand action);
    }
}
