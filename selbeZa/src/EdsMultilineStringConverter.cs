/*
 * Indents each line after the first by one space for display and strips that space when the text
 * is read back, so "a\r\nb" shows as "a\r\n b" and returns as "a\r\nb".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Design;
namespace selbeZa 
{
    public class edsMultilineStringConverter : StringConverter 
	{
		public override object ConvertFrom(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value) 
		{
            string s = (string)value;
            return s.Replace("\r\n ", "\r\n");
		}

		public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value, Type destType) 
		{
            // A null value goes to the base converter instead of failing on Replace.
            if (value == null) return base.ConvertTo(context, culture, value, destType);
            string s = (string)value;
            return s.Replace("\r\n", "\r\n ");
		}
	}
}
