namespace selbeZa
{
    /// <summary>
    /// Tipi degli oggetti di calcolo e verifica dello schema di solaio in legno
    /// </summary>
    public static class sezioneSldL
    {
        /// <summary>sezioni di calcolo</summary>
        public static class stSldL { public const int ot_type = 626; }
        /// <summary>verifiche SLU</summary>
        public static class stSlSLU { public const int ot_type = 636; }
        /// <summary>verifiche SLE</summary>
        public static class stSlSLE { public const int ot_type = 635; }
        /// <summary>verifiche al fuoco</summary>
        public static class stSlF { public const int ot_type = 634; }
    }
}
