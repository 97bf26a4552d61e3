/*
 * An implementer exposes integer level, type and image plus a string caption; this sits in
 * selbeZa.core.
 */
namespace selbeZa.core
{
    public interface IDataNode
    {
        int getLevel();
        int getType();
        string getCaption();
        int getImage();
    }
}
