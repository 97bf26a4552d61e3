namespace selbeZa
{
    /// <summary>
    /// Liste del modulo di calcolo delle reti di fognatura: tipo di rete, ambito e modi di
    /// assegnare la portata scaricata dagli scaricatori (Q nota [mc/s], % della portata in arrivo,
    /// k volte la portata nera Qn, portata di pioggia meno k volte Qn).
    /// </summary>
    public class FgnNet
    {
        public static string[] _ListofTipo = new string[] { "mista", "nera", "bianca" };
        public static string[] _ListofAmbito = new string[] { "lottizzazione", "urbano", "extraurbano", "industriale" };
        public static string[] _ListofQScar = new string[] { "Q nota", "%Q in arrivo", "kQn", "Qp-kQn" };
    }
}
