/*
 * Supplies the closed drop-down list for the Comune property of csiEdificio objects. It reads the
 * property's reference type and value from the instance. When the type is 2, the value is split on
 * '.' and the two parts are passed to the component's getDataColumnsValues to fill the list; every
 * other case returns null.
 */
using System.Collections;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Classe di gestione delle stringhe per il comandi Comune del modulo edificio
    /// </summary>
    public class EdiModStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Both checks compare names as strings, so renaming csiEdificio or Comune silently
            // removes the list.
            if (context.PropertyDescriptor.ComponentType.Name == "csiEdificio")
            {
                if (context.PropertyDescriptor.Name == "Comune")
                {
                    string[] v;
                    var o = (csiObject)context.Instance;
                    var type = o.getRefTypeAttribute(context.PropertyDescriptor.Name);
                    var str = o.getRefValueAttribute(context.PropertyDescriptor.Name);
                    // The reference value must contain at least one dot, as in "A.B": parts after
                    // the second are ignored, and a value with no dot leaves v[1] out of range.
                    if (type == 2)
                    {
                        v = str.Split('.');
                        var dict = o.component.getDataColumnsValues(v[0], v[1]);
                        return new TypeConverter.StandardValuesCollection(dict);
                    }
                }
            }

            return null;
        }
    }
}
