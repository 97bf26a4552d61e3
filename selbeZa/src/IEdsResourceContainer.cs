/*
 * Quantity can be queried by a link string or by a csiTipologia resource.
 */
namespace selbeZa
{
    public interface IEdsResourceContainer
    {
        double getQuantity(string link);
        double getQuantity(csiTipologia resource);
    }
}
