/*
 * Defines a csiTrave subclass with two extra settings: Posizione, chosen from
 * _ListofTipoPosizione, and the boolean Ripartitore. add creates an instance placed between two
 * points and registers it with the component. copyFrom carries both settings over after the base
 * copy.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using selneNor.core;	// csiRif
using selneNor.Forms.Controls; // SelectionList, TexBoxListView

namespace selneNor
{
    [Serializable()]
    [IOCAttribute(TipoOggetto.csiTraveCA, 581, Nome = "TraveCA", ListName = "TraviCA", Icon = icon.travePianta)]
    [iconAttribute(icon.trave)]
    public class csiTraveCA : csiTrave
    {
        #region Constructors
        public csiTraveCA(csiComponent component) : base(component, 0) { }
        public csiTraveCA(csiComponent component, int index) : base(component, index) { init(); }
        public csiTraveCA(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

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
            return "TraveCA";
        }
        public override string objectListName()
        {
            return "TraviCA";
        }
        public override int csiType()
        {
            return (int)TipoOggetto.csiTraveCA;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException when csiObj is not a csiTraveCA, but only after
            // base.copyFrom has already run.
            csiTraveCA Obj = (csiTraveCA)csiObj;
            this.Posizione = Obj.Posizione;
            this.Ripartitore = Obj.Ripartitore;
        }

        #endregion
        public static csiTraveCA add(csiComponent component, string Piano, point3D from, point3D to)
        {
            // Order is data row, defaults, then name, Piano and end points, with addNewObject
            // last. Only x and y of from and to are used. The start is written directly as X and
            // Y, while the end goes through setX2 and setY2.
            csiTraveCA csiObj = new csiTraveCA(component);
            csiObj.createDataRow();
            csiObj.setDefault();
            csiObj.Nome = component.getNextName((int)TipoOggetto.csiTraveCA, "");
            csiObj.Piano = Piano;
            csiObj.setVar("X", from.x);
            csiObj.setVar("Y", from.y);
            csiObj.setX2(to.x);
            csiObj.setY2(to.y);
            component.addNewObject(csiObj);
            return csiObj;
        }

        #region Sottoclassi
        private class objStringConverter : StringConverter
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
                // Offers _ListofTipoPosizione as the only choices for Posizione, the same list
                // whose entry 0 is the Posizione fallback. Any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoPosizione);
                else
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// Posizione  
        /// </summary>
        [Description("Posizione"), Category("B) Posizione"), TypeConverter(typeof(objStringConverter))]
        public string Posizione { get { return getCheckString("Posizione", _ListofTipoPosizione[0]); } set { setVar("Posizione", value); } }
        /// <summary>
        /// Travetto di ripartizione: sovraccarichi derivanti dai divisori e dalle tamponature 
        /// </summary>
        [Description("Travetto di ripartizione"), Category("C) Geometria"), TypeConverter(typeof(edsBooleanConverter))]
        public bool Ripartitore
        {
            get
            {
                // A stored "0" or an empty string reads as false without calling getVarB. Any
                // other stored value goes through getVarB.
                string vS = getVarS("Ripartitore");
                if (vS.Equals("0") || vS.Equals("")) return false;
                else return getVarB("Ripartitore");
            }
            set { setVar("Ripartitore", value); }
        }
    }
}
