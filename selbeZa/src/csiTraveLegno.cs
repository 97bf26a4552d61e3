/*
 * Defines a beam type on csiTrave with no data of its own, overriding only its name, list name and
 * type code. The static add creates one from two points. It builds the data row, applies defaults,
 * sets the start point through the X, Y and Z properties and the end point through setX2 and
 * setY2, then adds the object to the component.
 */
using System.ComponentModel;

namespace selbeZa
{
    public class csiTraveLegno : csiTrave
    {
        #region primitive
        /// <summary>
        /// Uses index 0 and makes no init call; add uses this form.
        /// </summary>
        public csiTraveLegno(csiComponent component)
            :base(component,0)
        {
        }

        public csiTraveLegno(csiComponent component, int index)
         : base(component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false this behaves like the two-argument form without the init call.
        /// </summary>
        public csiTraveLegno(csiComponent component, int index, bool bInit)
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
        { return "TraveLegno"; }
        public override string objectListName()
        { return "TraviLegno"; }
        public override int csiType()
        { return 582; }

        /// <summary>
        /// The cast throws InvalidCastException when csiObj is not a csiTraveLegno.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiTraveLegno p = (csiTraveLegno)csiObj;
        }

        /// <summary>
        /// Defaults are applied before the coordinates so they cannot overwrite them. Of pt2, only
        /// x and y are written, at index 0; its z is not used.
        /// </summary>
        static public csiTraveLegno add(csiComponent component, point3D pt, point3D pt2)
        {
            csiTraveLegno t = new csiTraveLegno(component);
            t.createDataRow();
            t.setDefault();
            t.X=pt.x;
            t.Y=pt.y;
            t.Z = pt.z;
            t.setX2(0, pt2.x);
            t.setY2(0, pt2.y);
            component.addNewObject(t);
            return t;

        }

        #endregion

        #region Proprieta private

        /// <summary>
        /// Declares exclusive standard values but supplies none, since GetStandardValues returns
        /// null.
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
