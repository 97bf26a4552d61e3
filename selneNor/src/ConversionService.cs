/*
 * Formats double values as text, both for the property grid and for direct calls.
 * selneNorValutaConverter takes its decimal count from the culture's currency settings.
 * selneNorDoubleConverter asks the edited zenlelixObject for its formats and decimal count, and
 * passes the value through SdM.Convert when the two formats differ. The static overloads parse a
 * string or read an object variable, then build the same "0." plus optional "#" pattern.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class selneNorValutaConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destType)
        {
            // Each decimal digit adds an optional "#", so 2 digits give "0.##", 3.456 prints as
            // "3.46" and 3.5 as "3.5". destType is not consulted, and the result is always a
            // string.
            int nd = culture.NumberFormat.CurrencyDecimalDigits;
            string fm = "0.";

            for (int i = 1; i <= nd; i++)
                fm += "#";

            return ((double)value).ToString(fm);
        }

        public static string ConvertTo(string Name, string strValue)
        {
            double value = 0;
            Double.TryParse(strValue, out value); // rimane 0

            return ((double)value).ToString("0.##");
        }
    }

    public class selneNorDoubleConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destType)
        {
            zenlelixObject obj = ((zenlelixObject)context.Instance);

            // fm1 is the format stored on the object and fm2 the one the component asks for this
            // property. The value is converted only when they differ, so the displayed text
            // follows fm2.
            uSdM fm1 = obj.getSdM(context.PropertyDescriptor.Name,0);
            uSdM fm2 = obj.component.getPropertyFormat(obj, context.PropertyDescriptor.Name);

            if (fm1 != fm2) value = SdM.Convert(fm1,fm2,(double)value);

            int nd = ((zenlelixObject)context.Instance).getDec(context.PropertyDescriptor.Name);
          
            // A decimal count of 100 switches to exponential notation instead of building a digit
            // pattern.
            if (nd==100) return ((double)value).ToString("E");

            string fm = "0.";

            for (int i = 1; i <= nd; i++)
                fm += "#";

            return ((double)value).ToString(fm);
        }

        public static string ConvertTo(string Name, string strValue)
        {
            double value = 0;
            Double.TryParse(strValue, out value); // rimane 0
            // Every named case except Millesimi ends in "0.##", the same as the fallback. "#.###"
            // drops the leading zero, so 0.5 prints as ".5".
            if (Name == "Superficie")
                return ((double)value).ToString("0.##");
            else if (Name == "Volume")
                return ((double)value).ToString("0.##");
            else if (Name == "Millesimi")
                return ((double)value).ToString("#.###");

            else if (Name == "Costo")
                return ((double)value).ToString("0.##");
            else
            {
                return ((double)value).ToString("0.##");
            }
        }

        public static string ConvertTo(string Name, string strValue,int dec)
        {
            double value = 0;
            Double.TryParse(strValue, out value); // rimane 0
            string fm = "";

            // dec optional digits follow the separator, so dec 3 gives "0.###"; a dec of 0 or less
            // adds none.
            for (int i = 1; i <= dec; i++)
                fm += "#";

            return ((double)value).ToString("0." + fm);
        }

        /// <summary>
        /// Follows the same path as the grid overload, but reads the value by variable name with
        /// getVarD instead of taking it from the grid.
        /// </summary>
        public static string ConvertTo(zenlelixObject zenlelixObj, string varname)
        {
            double value = zenlelixObj.getVarD(varname);

            uSdM fm1 = zenlelixObj.getSdM(varname, 0);
            uSdM fm2 = zenlelixObj.component.getPropertyFormat(zenlelixObj, varname);

            if (fm1 != fm2) value = SdM.Convert(fm1, fm2, value);

            int nd = zenlelixObj.getDec(varname);
            
            if (nd==100) return value.ToString("E");

            string fm_ = "0.";

            for (int i = 1; i <= nd; i++)
                fm_ += "#";

            return value.ToString(fm_);
        }
    }
}
