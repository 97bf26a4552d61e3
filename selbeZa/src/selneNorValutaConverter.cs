/*
 * Formats doubles with at most as many decimals as the culture's currency format allows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Design;
namespace selbeZa 
{
    public class selneNorValutaConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            int dec = culture.NumberFormat.CurrencyDecimalDigits;
            // With 2 currency digits the pattern is "0.##", so 3.456 gives "3.46", 3.5 gives "3.5"
            // and 3.0 gives "3".
            string sFormatDouble = "0.";
            for (int i = 1; i <= dec; i++)
                sFormatDouble += "#";
                return ((double)value).ToString(sFormatDouble);
        }
        public static string ConvertTo(string Name, string strValue)
        {
            double d = 0;
            // An unparsable strValue leaves d at 0, so the result is "0".
            double.TryParse(strValue, out d);
            return d.ToString("0.##");
        }
    }
}
