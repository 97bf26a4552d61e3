/*
 * An implementer reports an integer csiType and ID and accepts a Link and LinkPos string.
 */
namespace selbeZa
{
    public interface ISezioneEMTrasporto
    {
        int csiType();
        int getID();
        void setLink(string Link, string LinkPos);
    }
}
