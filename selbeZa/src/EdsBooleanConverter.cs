/*
 * Converts between bool values and the display strings "Si"/"No" (edsBooleanConverter) or "x"/"o"
 * (CheckConverter), using TypeConverter overrides plus static helpers that turn a "true"/"false"
 * text straight into the display string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Design;
namespace selbeZa 
{
    public class edsBooleanConverter : BooleanConverter 
	{
		public override object ConvertFrom(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value) 
		{
			// Only the exact, case-sensitive "Si" gives true, so "si", "No" or null give false,
			// and a non-string value throws on the cast.
			return (string) value == "Si";
		}

		public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			return ((bool) value) ? "Si" : "No";
		}
		public static string ConvertTo(string Name, string strValue)
		{
			// The match is case-insensitive, so "True" gives "Si" and any other text, such as
			// "yes", gives "No".
			if ( strValue.ToLower().Equals("true") )
				return "Si";
			else
				return "No";
		}
    }
    public class CheckConverter : BooleanConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return (string)value == "x";
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            return ((bool)value) ? "x" : "o";
        }
        public static string ConvertTo(string Name, string strValue)
        {
            if (strValue.ToLower().Equals("true"))
                return "x";
            else
                return "o";
        }
    }
}
