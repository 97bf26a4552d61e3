/*
 * Sizes a corrugated conduit for a number of single-core copper cables. init sets a default cable
 * count. recalc passes the count, the section and the allowance flag to DiamMinCorrugato and
 * stores the rounded diameter as Dmin. A nested converter limits the section to the values in
 * _ListofSezione.
 */
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    public class selviRenCorrugato : selviRenObject
    {
	    public static string[]		_ListofSezione=new string[] { "1.5", "2.5", "4", "6"};
	    public  const string		catGenerale="A) Generale";

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the default cable count
        /// is not applied through it.
        /// </summary>
        public selviRenCorrugato(csiComponent component) : base(component, 0)
        { 

        }

        public selviRenCorrugato(csiComponent component, int index) : base(component, index)
        {	init();
        }
        public override void setDefault()
        {	base.setDefault();
        }

        public override void init()
        {
            base.init();
            // A stored count of zero is treated as unset and replaced by 3.
            if (NumCavi == 0) NumCavi = 3;
        }

        public override string objectName()
        { return "CalcCorrugato"; }

        public override int csiType()
        { return 3290; }

        public override int getIcon(int mode)
        { return 1020; }

        public override bool recalc(string name)
	    {double val = selviRen.libf_Electr.DiamMinCorrugato(NumCavi, ExtConvert.ToDouble(Sezione), Maggiorazione);
            // Math.Round rounds halves to even here, so 20.5 becomes 20 and 21.5 becomes 22; other
            // values go to the nearest integer, e.g. 19.6 gives 20.
            setVar("Dmin", (int)System.Math.Round(val));
		    return true;
	    }

        #region Categoria: Generale
        [Category(catGenerale),
        Description("Numero di cavi unipolari in rame"),
        DisplayName("Numero di cavi")
        ]
        public int NumCavi
        {
            get { return getVarI("NumCavi"); }
            set { setVar("NumCavi", value); }
        }
        [Category(catGenerale),
        Description("Sezione del cavo: 1.5,2.5,4,6 mmq"),
        DisplayName("Sezione cavo"),
        TypeConverterAttribute(typeof(objStringConverter)),
        SdMAttribute(uSdM.mmq, uSdM.mmq)
        ]
        public string Sezione
        {
            // The first list entry, "1.5", is passed to getCheckString as its second argument.
            get { return getCheckString("Sezione", _ListofSezione[0]); }
            set { setVar("Sezione", value); }
        }
        [Category(catGenerale),
        Description("Considera la maggiorazione per curve e/o lunghezze superiori a 10 metri"),
        DisplayName("Maggiorazione curve"),
        TypeConverterAttribute(typeof(edsBooleanConverter))
        ]
	    public bool Maggiorazione
	    {
            get { return getVarB("Maggiorazione");}
		    set { setVar("Maggiorazione", value);}
	    }
        [Category(catGenerale),
        Description("Diametro minimo del corrugato"),
        DisplayName("Diametro minimo corrugato"),
        SdMAttribute(uSdM.mm, uSdM.mm)
        ]
	    public int Dmin
	    {
            get { return getVarI("Dmin"); }
	    }
        #endregion

        /// <summary>
        /// Reports the list as supported and exclusive, so the grid offers a drop-down limited to
        /// the section values. For any property other than Sezione it returns null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Sezione"))
                    return new TypeConverter.StandardValuesCollection(selviRenCorrugato._ListofSezione);
                return null;
            }
        }
    }
}
