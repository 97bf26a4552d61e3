/*
 * An implementer supplies per-level strings and icon integers, a position string, and reordering
 * to a position.
 */
namespace selbeZa
{
    public interface IEdsTreeObject
    {
        string[] getVarsLevel();
        string getVarPos();
        int[] getIconsLevel();
        void reOrder(int pos);
    }
}
