/*
 * Converter that reads CSV text and writes the content out as XML.
 */
namespace selbeZa
{
    public interface ICsiConvert
	{
        void readCSV(string csv_string);
        string writeXML();
    }
}
