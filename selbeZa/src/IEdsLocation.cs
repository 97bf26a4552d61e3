/*
 * An implementer gives its location as a description, a double array and a link string.
 */
namespace selbeZa
{
    public interface IEdsLocation
    {
        string getDescriptionLocation();
        double[] getLatLonLocation();
        string getLinkLocation();
    }
}
