/*
 * Editable properties of the elevator shaft: its stair (Scala) and the floors it runs from and to,
 * each stored with setVar and read back through getCheckString together with an entry of a static
 * list. The nested converter turns the three properties into closed drop-downs, fed by
 * _ListofScale for Scala and by the building's floor list for the other two. These lists are
 * static and shared by every shaft, so they must be filled before the getters or drop-downs are
 * used.
 */
using System;
using System.ComponentModel;

using selbeZa.core;

namespace selbeZa
{
    public partial class csiVanoAscensore : csiBuildingElement

    {
        // This place where properties are defined. The are grouped by attribute
        #region Properties

        [Description("Scala")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String Scala
        {
            get
            {
                // Indexes _ListofScale directly, so the list must hold at least one entry before
                // Scala is read.
                return getCheckString("Scala", _ListofScale[0]);
            }

            set
            {
                setVar("Scala", value);
            }
        }

        /// <summary>
        /// daPiano is also the parent link: csiParentRelation pairs it with the floor's Nome, and
        /// draw looks up this floor to place the shape.
        /// </summary>
        [DisplayName("Da piano")]
        [Description("Piano")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public String daPiano
        {
            get
            {
                // Without a floor list the getter returns an empty string and never reads the
                // stored value; with _ListofPiani null, a value set earlier still reads back as
                // "".
                if (!Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("daPiano", csiEdificio._ListofPiani[0]);

                else
                    return "";
            }

            set
            {
                setVar("daPiano", value);
            }
        }

        [DisplayName("A piano")]
        [Description("Piano")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public String aPiano
        {
            get
            {
                // Same guard and same first list entry as daPiano, although setDefault assigns the
                // last floor here.
                if (!Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("aPiano", csiEdificio._ListofPiani[0]);

                else
                    return "";
            }

            set
            {
                setVar("aPiano", value);
            }
        }

        #endregion

        // These are the variables which MUST be accessible in the object list (csiObjList)
        #region Public Vars

        // Types of lists
        internal static String[] _ListofScale = null;        

        #endregion

        // Subclasses used for defining this object behaviors
        #region Optional

        public class objStringConverter : StringConverter
        {
            public override bool
              GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive standard values limit the grid to the listed entries instead of free text.
            /// </summary>
            public override bool
              GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection
              GetStandardValues(ITypeDescriptorContext context)
            {
                // One converter serves all three properties, chosen by property name; any other
                // property gets null.
                if (context.PropertyDescriptor.Name == "Scala")
                    return new TypeConverter.StandardValuesCollection(
                    _ListofScale);

                else if (context.PropertyDescriptor.Name == "daPiano" || context.PropertyDescriptor.Name == "aPiano")
                    return new TypeConverter.StandardValuesCollection(
                    csiEdificio._ListofPiani);

                else
                    return null;
            }
        }

        #endregion
    }
}
