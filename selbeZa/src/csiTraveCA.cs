/*
 * Defines a beam type on csiTrave that stores two extra values, Posizione and Ripartitore, as
 * named variables and exposes them as property-grid properties. The nested converter limits
 * Posizione to the entries of csiTrave._ListofTipoPosizione. copyFrom carries both values over
 * after the base copy. The static add creates a named beam on a given Piano from two plan points
 * and registers it with the component.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiTraveCA : csiTrave
    {
        #region primitive
        /// <summary>
        /// Skips init; this is the form the add factory uses.
        /// </summary>
        public csiTraveCA(csiComponent component)
            :base(component,0)
        {
        }

        public csiTraveCA(csiComponent component, int index)
         : base(component, index)
        {
            init();
        }

        public csiTraveCA(csiComponent component, int index, bool bInit)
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
        { return "TraveCA"; }
        public override string objectListName()
        { return "TraviCA"; }
        public override int csiType()
        { return 581; }

        /// <summary>
        /// The base copy runs first, then the two values held only by this type are copied. csiObj
        /// must be a csiTraveCA, or the cast throws.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiTraveCA p = (csiTraveCA)csiObj;
            this.Posizione = p.Posizione;
            this.Ripartitore = p.Ripartitore;
        }
       
        #endregion

        /// <summary>
        /// The name comes from component.getNextName for this type code. Only the x and y of each
        /// point are written, and the end point goes through setX2 and setY2 at index 0.
        /// </summary>
        static public csiTraveCA add(csiComponent component,string Piano, point3D from, point3D to)
        {
            csiTraveCA t = new csiTraveCA(component);
            t.createDataRow();
            t.setDefault();
            t.Nome = component.getNextName(t.csiType(), "");
            t.Piano = Piano;
            t.setVar("X", from.x);
            t.setVar("Y", from.y);
            t.setX2(0, to.x);
            t.setY2(0, to.y);
            component.addNewObject(t);
            return t;

        }

        #region Proprieta

        [Description("Posizione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // The first entry of the same list the converter offers is passed with the key, so the
            // getter and the drop-down draw on one list.
            get { return getCheckString("Posizione", csiTrave._ListofTipoPosizione[0]); }
            set { setVar("Posizione", value); }
        }

        [Description("Travetto di ripartizione")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public new bool Ripartitore
        {
            get {
                // An empty or "0" value returns false before getVarB is called, so an unset
                // variable never reaches it.
                string s=getVarS("Ripartitore");
                if (s.Equals("0") || s.Equals(""))
                    return false; 
                return getVarB("Ripartitore");
            }
            set { setVar("Ripartitore", value); }
        }

        #endregion

        #region Proprieta private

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
            /// <summary>
            /// Returns the position list only for the Posizione property. Because the values are
            /// exclusive, the grid limits input to those entries; any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new StandardValuesCollection(csiTrave._ListofTipoPosizione);
                return null;
            }
        }

        #endregion

    }
}
