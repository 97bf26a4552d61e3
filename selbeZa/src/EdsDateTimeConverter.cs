/*
 * Reads dates with DateTime.Parse and writes them with the "g" pattern (short date plus short
 * time), so seconds are dropped on a round trip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Design;
namespace selbeZa 
{
	public class edsDateTimeConverter : DateTimeConverter 
	{
		public override object ConvertFrom(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value) 
		{
			return DateTime.Parse((string) value);
		}
		public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			return ((DateTime) value).ToString("g");
		}
    }
}
