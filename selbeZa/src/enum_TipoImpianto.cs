/*
 * Indexes and codes that the treatment-plant files (csiImpiantoDepurazione, csiDepMod) use by name:
 * the plant types of ImpDep._ListofTipoImpianto, the sewer types of ImpDep._ListofTipoFognatura,
 * the coordinate level of the units and the command codes of the plant's commands.
 */
namespace selbeZa
{
    public enum enum_TipoImpianto
    {
        FANGHIATTIVI = 0,
        FANGHIATTIVI_SEMPLIFICATO = 1,
        FANGHIATTIVI_AP = 2,
        CONTATTOSTABILIZZAZIONE = 3,
        FILTRIPERCOLATORI = 4,
        NITRODENITRO = 5,
        DENITRONITRO = 6,
        DENITRONITRO_APOST = 7
    }

    public enum enum_TipoFognatura
    {
        MISTA = 0,
        SEPARATA = 1
    }

    public enum enum_HeadLevel
    {
        INIZIO = 0
    }

    public static class ActionCode
    {
        public const int ACTION_VAR = csiActionCommand.CSI_ACTION_EDIT_OBJECT;   // modifica dell'oggetto (Normativa)
        public const int ACTION_DRAW = csiActionCommand.DRAW;
        public const int ACTION_END = 99;                                         // dati modificati
    }
}
