/*
 * Defines a beam type built on csiTrave that adds no data of its own. Its constructors, setDefault
 * and init all defer to the base, and it overrides only the object name, list name and type code.
 * The static add builds one from two points: it creates the data row, applies defaults, writes
 * both end coordinates as named variables and registers the object with the component.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiTraveAcciaio : csiTrave
    {
        #region primitive
        /// <summary>
        /// Passes index 0 to the base and, unlike the other constructors, does not call init; add
        /// uses this form and sets the object up with createDataRow and setDefault instead.
        /// </summary>
        public csiTraveAcciaio(csiComponent component)
            :base(component,0)
        {
        }

        public csiTraveAcciaio(csiComponent component, int index)
         : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false this behaves like the two-argument form without the init call.
        /// </summary>
        public csiTraveAcciaio(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
      
        public override void init()
        {
            base.init();
        }
        #endregion

        #region csiObject method
        public override string objectName()
        { return "TraveAcciaio"; }
        public override string objectListName()
        { return "TraviAcciaio"; }
        public override int csiType()
        { return 596; }

        /// <summary>
        /// The cast throws InvalidCastException when csiObj is not a csiTraveAcciaio.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiTraveAcciaio p = (csiTraveAcciaio)csiObj;
        }

        /// <summary>
        /// setDefault runs before the six setVar calls, so the given coordinates are written after
        /// the defaults; pt supplies X, Y and Z, and pt2 supplies X2, Y2 and Z2.
        /// </summary>
        public static csiTraveAcciaio add(csiComponent component, point3D pt, point3D pt2)
        {
            csiTraveAcciaio obj = new csiTraveAcciaio(component);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("X", pt.x);
            obj.setVar("Y", pt.y);
            obj.setVar("Z", pt.z);
            obj.setVar("X2", pt2.x);
            obj.setVar("Y2", pt2.y);
            obj.setVar("Z2", pt2.z);
            component.addNewObject(obj);
            return obj;
        }
      
        #endregion

        #region Proprieta private

        /// <summary>
        /// Declares a fixed, exclusive value list but returns null for it, so no standard values
        /// are offered.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }

        #endregion

    }
}
