/*
 * Shows a double with at most two decimal places and no trailing zeros, using the current
 * culture's formatting.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Design;
namespace selbeZa 
{
	public class Double2DecConverter :DoubleConverter 
	{
		public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture, object value, Type destType) 
		{
			return ((double) value).ToString("0.##");
		}
    }
}
