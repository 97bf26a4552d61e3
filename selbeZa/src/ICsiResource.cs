/*
 * Cost resource that reports its link, description, udm, tipologia and cost.
 */
namespace selbeZa
{
    public interface ICsiResource
    {
        string getLink();
        string getDescrizione();
        string getUdm();
        string getTipologia();
        double getCosto();
    }
}
