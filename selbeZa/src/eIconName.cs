namespace selbeZa
{
    /// <summary>
    /// icone degli elementi dello scarico delle acque meteoriche (numeri delle copie gemelle)
    /// </summary>
    public enum eIconName
    {
        ico_pluviale = 1023,
        ico_canale_pluviale = 1030,
        ico_raccordo_pluviale = 1068
    }
}
