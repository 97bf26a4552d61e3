/*
 * Modes of csiComponent.getActiveFileName under the names the building model uses:
 * the model's name without extension (2) and the folder that holds it (3).
 */
namespace selbeZa
{
    public static class modelFileName
    {
        public const int stringOnlyName = 2;
        public const int path = 3;
    }
}
