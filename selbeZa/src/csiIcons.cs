/*
 * Gathers the integer icon numbers for commands, objects and hydraulic-check sections as named
 * constants, so getIcon overrides and command icons can share one value per name.
 */
namespace selbeZa
{
    /// <summary>
    /// numeri delle icone di oggetti e comandi (getIcon, csiActionCommand.icon), con i numeri che le copie gemelle scrivono
    /// </summary>
    public static class csiIcons
    {
        // comandi
        public const int EDIT = 14;
        public const int editor = 264;
        public const int command = 1055;
        /// <summary>
        /// Same number as command, so both names give the same icon; other names also share a
        /// number, such as editor and Enum.docAPE.
        /// </summary>
        public const int cmdCheckOK = 1055;
        public const int cmdUpdate = 1087;
        /// <summary>
        /// The previous and next index icons sit on consecutive numbers.
        /// </summary>
        public const int Indice_prev = 137;
        public const int Indice_next = 138;
        public const int RotateAntiOrario = 1079;
        public const int RotateOrario = 1215;
        public const int RotateRibalta = 1216;

        // oggetti
        public const int ICO_ANAGRAFICA = 452;
        public const int ICO_EVENTO = 85;
        public const int OpzioniMateriali = 390;
        public const int iSignalModel = 463;
        public const int iCurveTab = 1250;
        public const int iGREEN_COL = 1103;
        public const int csiPrjStiImm = 1037;
        public const int icoImpIdrico = 441;
        public const int cImpiantoElettrico = 1275;
        public const int Valvola = 1276;
        public const int DiramazioneElica = 1217;
        public const int ElementoTracciato = 1082;
        public const int ot_SezioneSolaio = 183;
        public const int ot_CampoSolaio = 540;

        // sezioni delle verifiche idrauliche
        public const int Condotto = 78;
        public const int geoTrap = 82;
        public const int geoRett = 1051;
        public const int Scatolare = 1294;
        public const int TerChimMin = 1209;

        /// <summary>
        /// Nested holder, so the constant is written as csiIcons.Enum.docAPE.
        /// </summary>
        public static class Enum
        {
            public const int docAPE = 264;
        }
    }
}
