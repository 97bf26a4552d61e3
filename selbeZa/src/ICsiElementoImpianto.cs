/*
 * Element of a linked plant network that exposes its type, id, link data, a point for each draw
 * mode, and the neighbours used to walk the chain.
 */
namespace selbeZa
{
    public interface ICsiElementoImpianto
    {
        int csiType();
        int getObjID();
        string getLinkName();
        string getLink();
        /// <summary>
        /// Reads the named property in direction dir, up to element end.
        /// </summary>
        double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end);
        point3D getImpiantoPoint(int drawmode);
        ICsiElementoImpianto getImpiantoNext();
        ICsiElementoImpianto getImpiantoPrevious();
        string getNomePiano();
    }
}
