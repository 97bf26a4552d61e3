/*
 * Declares a contract through which an implementer returns a bill name plus two further strings.
 */
namespace selbeZa
{
    public interface IBill
    {
        string getBillName();
        string getVarDARE();
        string getVarAVERE();
    }
}
