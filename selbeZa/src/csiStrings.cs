/*
 * Groups string constants into static classes used as keys for stored properties, as command
 * titles and as load codes. Only the string values are stored or compared, so a constant's value,
 * not its identifier, is what has to match existing data. Several identifiers carry values
 * different from their names, and a few values repeat across classes.
 */
namespace selbeZa
{
    /// <summary>
    /// Nomi delle proprietà persistenti e titoli dei comandi delle sezioni di solaio.
    /// </summary>
    public static class csiStrings
    {
        public const string Aggiorna = "Aggiorna";
        public const string Appoggio = "Appoggio";
        public const string Calcolato = "Calcolato";
        public const string Campate = "Campate";
        public const string CampoSolaio = "CampoSolaio";
        public const string Combinazione = "Combinazione";
        public const string Condizione = "Condizione";
        /// <summary>
        /// The identifier says Disegna_schema but the stored text is only "Disegna", so a key typed
        /// from the identifier would not match.
        /// </summary>
        public const string Disegna_schema = "Disegna";
        public const string G1 = "G1";
        public const string G2 = "G2";
        public const string Inclinazione = "Inclinazione";
        public const string Link = "Link";
        public const string Ltot = "Ltot";
        public const string MaxCombinazioni = "MaxCombinazioni";
        public const string MaxCondizioni = "MaxCondizioni";
        public const string Nome = "Nome";
        public const string NomeCombinazione = "NomeCombinazione";
        public const string Normativa = "Normativa";
        public const string Piano = "Piano";
        /// <summary>
        /// The value carries the accented "à" while the identifier Proprieta does not, so the two
        /// spellings are different keys.
        /// </summary>
        public const string Proprieta = "Proprietà";
        public const string Qk = "Qk";
        public const string Qneve = "Qneve";
        public const string Qvento = "Qvento";
        public const string SbalzoDx = "SbalzoDx";
        public const string SbalzoSx = "SbalzoSx";
        public const string Schema = "Schema";
        public const string Sezione = "Sezione";
        public const string TipoQk = "TipoQk";
        public const string Tratti = "Tratti";
        public const string Trave = "Trave";
        /// <summary>
        /// Trave1 and Trave2 map to the keys "Appoggio1" and "Appoggio2", so data written through
        /// these constants is stored under support names even though the identifiers say Trave.
        /// </summary>
        public const string Trave1 = "Appoggio1";
        public const string Trave2 = "Appoggio2";
        public const string Verifica = "Verifica";
        public const string VisualizzaArea = "VisualizzaArea";
        /// <summary>
        /// Unlike the other keys here, the value contains a space and does not match the
        /// identifier's underscore form.
        /// </summary>
        public const string Visualizza_elementi = "Visualizza elementi";
        public const string bAuto = "bAuto";
        public const string profilato = "profilato";
    }

    /// <summary>
    /// Nomi dei carichi di sbalzo e delle variabili di combinazione/condizione.
    /// </summary>
    public static class strConstStrings
    {
        public const string ForzaSbalzoSx = "ForzaSbalzoSx";
        public const string MomentoSbalzoSx = "MomentoSbalzoSx";
        public const string ForzaSbalzoDx = "ForzaSbalzoDx";
        public const string MomentoSbalzoDx = "MomentoSbalzoDx";
        /// <summary>
        /// Combinazione and Condizione have the same values as the csiStrings constants of the same
        /// names, so either class yields an equal key.
        /// </summary>
        public const string Combinazione = "Combinazione";
        public const string Condizione = "Condizione";
    }

    /// <summary>
    /// Tipo di azione di un carico (csiCarico.Azione).
    /// </summary>
    public static class strTipoCarico
    {
        public const string Q = "Q";
    }

    /// <summary>
    /// Forma/direzione di un carico (csiCarico.Forma).
    /// </summary>
    public static class strDirCarico
    {
        public const string Fy = "Fy";
        public const string Mz = "Mz";
    }

    /// <summary>
    /// Condizione e posizione dei carichi variabili di sbalzo.
    /// </summary>
    public static class strCaricoVariabileSbalzo
    {
        public const string VAR = "VAR";
        /// <summary>
        /// SbalzoSx and SbalzoDx have the same values as csiStrings.SbalzoSx and
        /// csiStrings.SbalzoDx, so a position written through one class compares equal to the
        /// other.
        /// </summary>
        public const string SbalzoSx = "SbalzoSx";
        public const string SbalzoDx = "SbalzoDx";
    }
}
