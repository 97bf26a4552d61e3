namespace selbeZa
{
    /// <summary>
    /// icone delle reti di trasporto e dei loro comandi (numeri della copia gemella)
    /// </summary>
    public static class IconName
    {
        public const int UndergroundDrinkingWater = 177;
        public const int RoadNetwork = 1251;
        public const int PointSelected = 328;
        public const int Calculate = 1055;
        public const int Analysis = 1191;
        public const int Project = 1192;
        public const int Book = 270;
        public const int UserCheck = 264;
    }
}
