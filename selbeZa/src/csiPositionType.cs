/*
 * Positions for the Position attribute: Nessuna (-1) keeps a property out of the lists.
 */
namespace selbeZa
{
    public static class csiPositionType
    {
        public const int Nessuna = -1;
    }
}
