namespace selbeZa
{
    public interface IZenlelixConvert
	{
        void readCSV(string csv_string);
        string writeXML();
    }
}
