namespace selbeZa
{
    /// <summary>
    /// icone delle radici dei moduli e dei nodi SWMM (numeri delle copie gemelle; la rete stradale usa l'icona della ReteStradale)
    /// </summary>
    public static class csiResources
    {
        public const int ICON_SWM_ROOTINPUT = 177;
        public const int ICON_RN_ROOTINPUT = 1251;
        public const int ICON_SWM_JUNCTION_NODE = 1239;
        public const int ICON_SWM_DIVIDER_NODE = 1241;
    }
}
