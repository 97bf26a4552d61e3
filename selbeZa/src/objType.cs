/*
 * Type numbers of the sewer network's base objects as the hosts name them (manhole 116, sewer 115).
 */
namespace selbeZa
{
    public enum objType
    {
        OT_BACK_COLLETTORE_SCARICO = 115,
        OT_BACK_POZZETTO_FOGNA = 116
    }
}
