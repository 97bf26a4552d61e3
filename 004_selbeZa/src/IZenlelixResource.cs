namespace selbeZa
{
    public interface IZenlelixResource
    {
        string getLink();
        string getDescrizione();
        string getUdm();
        string getTipologia();
        double getCosto();
    }
}
