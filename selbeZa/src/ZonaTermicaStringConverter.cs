/*
 * Gives string properties a fixed pick-list of values in a designer or property grid, choosing the
 * list from the owning component's type name and the property name.
 */
using System.ComponentModel;


namespace selbeZa
{

    public class ZonaTermicaStringConverter : StringConverter
    {

        #region Overrides

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
           
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
           
            // Returning true limits the property to the listed values, so typed text outside the
            // list is not accepted.
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            
            // The match is on the plain type name, so a renamed class falls through to null;
            // context and its PropertyDescriptor must be non-null.
            if (context.PropertyDescriptor.ComponentType.Name == "csiElementoDisperdente")
            {
                if (context.PropertyDescriptor.Name == "Componente") return new StandardValuesCollection(csiElementoDisperdente._ListofComponente);
                if (context.PropertyDescriptor.Name == "Confine") return new StandardValuesCollection(csiElementoDisperdente._ListofConfine);
                if (context.PropertyDescriptor.Name == "Orientamento") return new StandardValuesCollection(csiElementoDisperdente._ListofOrientamento);
            }
            else if (context.PropertyDescriptor.ComponentType.Name == "csiOmbreggiatura")
            {
                if (context.PropertyDescriptor.Name == "Tipo") return new StandardValuesCollection(csiOmbreggiatura._ListofTipo);
            }
            
            // Any other type or property gets no list.
            return null;
        }
        #endregion



    }
}
