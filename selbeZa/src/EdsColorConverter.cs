/*
 * Wraps strings in csiColor and turns csiColor values back into strings through its ToString,
 * leaving every other case to TypeConverter.
 */
using System;
using System.Globalization;
using System.ComponentModel;
namespace selbeZa 
{
	public class edsColorConverter : TypeConverter 
	{
		public override object ConvertFrom (ITypeDescriptorContext context,CultureInfo culture, object value)
		{
			if ( Equals(value.GetType(), typeof(string)) ) 
				return new csiColor((string) value );
			else
				return base.ConvertFrom(context, culture, value); 
		}
		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture, object value, Type destType) 
		{
			if(Equals(destType,typeof(string)) && value is csiColor) 
			{
				csiColor c = (csiColor) value;
				return c.ToString();
			}
			else 
				return base.ConvertTo(context, culture, value, destType);
		}
	}
}
