/*
 * Icon numbers and command codes under the names the hydraulic and network files use
 * (getIcon, csiActionCommand.icon/cmd/mode); the numbers are the literals their twin copies write.
 */
namespace selbeZa
{
    public static class ico
    {
        public const int epanet = 35;
        public const int open = 1193;
        public const int save = 2;
        public const int run = 1055;
        public const int csvimp = 264;
        public const int player = 304;
    }

    public enum icon16
    {
        laminazione = 1166,
        pozzo_perdente = 1075,
        trincea_infiltrante = 1166
    }

    public enum eIcons
    {
        ICON_DEP_DISSAB = 292
    }

    public enum IconList
    {
        IDX_CalcDeflussoStradale = 1223
    }

    public static class edsConst
    {
        public const int osyn_tools = 0x45;     // Player della simulazione
    }

    public enum csiCommandList
    {
        GetTableColumns = 1,
        OnFormulaRecalc = 99
    }

    public enum csiActionMode
    {
        Tab = 0
    }

    public static class iCommands
    {
        public const int Calc = 1;
    }
}
