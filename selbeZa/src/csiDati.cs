using System;

namespace selbeZa
{

    /// <summary>
    /// Modalità di scrittura
    /// </summary>
    [Serializable]
    public enum writeMode
    {
        /// <summary>
        /// Accedi ad un file in sola lettura
        /// </summary>
        sola_lettura = -1,
        normale = 0,
        automatico = 1,
        semi_automatico = 2
    }

    /// <summary>
    /// combinazioni di carico
    /// </summary>
    public enum tCombinazione
    {
        qpermanente = 0,
        frequente = 1,
        rara = 2,
        ultima = 3,
        ultima_sismica = 4
    }

    public enum mAngle
    {
        rad = 0,
        sessadec = 1,
        cent = 2
    }



}
