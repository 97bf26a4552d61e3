namespace selbeZa
{
    /// <summary>
    /// tipi oggetto (csiType()) e icone usati dalla fatturazione di vendita
    /// </summary>
    public static class OBJ_TYPES
    {
        public const int ANAGRAFICA = 100;
        public const int CONTI = 128;
        public const int CODICIIMPOSTA = 246;
        public const int FATTUREVENDITA = 306;
        public const int PRIMANOTAVOCE = 314;
        public const int FATTUREVENDITAVOCI = 597;
        public const int CLIENTI = 641;
        public const int COSTRUZIONE = 6002;
        public const int MANUTENZIONI = 6005;

        // icone dei comandi
        public const int CONTRATTO_ECO = 85;
        public const int MONEYWALLET = 259;
        public const int DOCUMENTOPDF = 321;
        public const int LISTVIEW = 478;
        public const int MONEYWALLET_USE = 1122;
    }

    /// <summary>
    /// codici dei comandi verso l'applicazione ospite
    /// </summary>
    public enum COMMANDS
    {
        CMD_NEW = csiActionCommand.CSI_LIST_EDIT,
        CMD_FILE_VIEW = csiActionCommand.CSI_ACTION_EDIT_DOCUMENT
    }
}
