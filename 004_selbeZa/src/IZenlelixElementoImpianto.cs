namespace selbeZa
{
    public interface IZenlelixElementoImpianto
    {
        int zenlelixType();
        int getObjID();
        string getLinkName();
        string getLink();
        double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end);
        point3D getImpiantoPoint(int drawmode);
        IZenlelixElementoImpianto getImpiantoNext();
        IZenlelixElementoImpianto getImpiantoPrevious();
        string getNomePiano();
    }
}
