/*
 * Defines a beam object type built on zenlelixTrave that reports its own object name, list name
 * and the fixed type code 596. The static add factory creates a data row, applies defaults, stores
 * two 3D end points as X/Y/Z and X2/Y2/Z2, then registers the object with the component. The
 * constructors differ only in whether init runs.
 */
using System.ComponentModel;
using selneNor;
using selneNor.core;

namespace selneNor
{
    /// <summary>
    /// steel beam
    /// </summary>
	 public class zenlelixTraveAcciaio : zenlelixTrave
    {
		/// <summary>
		/// Uses index 0 and, unlike the other overloads, never calls init.
		/// </summary>
		public zenlelixTraveAcciaio(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixTraveAcciaio(zenlelixComponent component, int index)
            : base(component, index)
        {
            this.init();
        }

        /// <summary>
        /// Runs init only when bInit is true, so callers can build the object without initialising
        /// it.
        /// </summary>
        public zenlelixTraveAcciaio(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if(bInit) this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "TraveAcciaio";
        }

        public override string objectListName()
        {
            return "TraviAcciaio";
        }

		public override int zenlelixType()
        {
			return 596;
		}

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException if the source is not a zenlelixTraveAcciaio, so
            // copying needs matching types.
            zenlelixTraveAcciaio objFrom = (zenlelixTraveAcciaio)zenlelixObj;
        }

		
		/// <summary>
		/// custom function:
        /// create and add a new object
		/// </summary>
		public static zenlelixTraveAcciaio add(zenlelixComponent component,point3D pt, point3D pt2)
		{
			
            // create a new instance, assign default, set parameters
			zenlelixTraveAcciaio obj = new zenlelixTraveAcciaio(component);
            // The data row is created before defaults and coordinates are written, and the object
            // joins the component only after all values are set.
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

        /// <summary>
        /// Tells a property grid that GetStandardValues supplies a list the user must pick from.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            // Method overrides GetStandardValuesSupported and 
            // returns true to indicate that GetStandardValues should be called.
            public override bool GetStandardValuesSupported(
               ITypeDescriptorContext context)
            {
                return true;
            }

            // Method overrides GetStandardValuesExclusive and 
            // returns true.
            public override bool GetStandardValuesExclusive(
               ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(
                    ITypeDescriptorContext context)
            {
                return null;
            }

        }
    }
}
