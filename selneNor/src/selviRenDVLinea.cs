/*
 * Computes the voltage drop on a single-phase line from power, rated voltage, cable section,
 * length, frequency and power factor. init fills zero inputs with defaults. recalc calls calcDV
 * and stores both the drop in volts (DV) and its percentage of the rated voltage (DVmax). DV and
 * DVmax have no setters and are written only in recalc. A nested converter limits the section
 * choice to _ListofSezione.
 */
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System;

namespace selneNor
{
    public class selviRenDVLinea : selviRenObject
    {
	    public static string[]		_ListofSezione=new string[] { "1.5", "2.5", "4", "6"};
	    public  const string		catGenerale="A) Generale";
        public  const string		catCalcolo="C) Calcolo";

        /// <summary>
        /// Does not call init, unlike the indexed constructor, so the defaults set there are not
        /// applied through this constructor.
        /// </summary>
        public selviRenDVLinea(csiComponent component) : base(component, 0)
        { 

        }

        public selviRenDVLinea(csiComponent component, int index) : base(component, index)
        {	init();
        }
        public override void setDefault()
        {	base.setDefault();
        }

        public override void init()
        {	base.init();
	        // Each default applies only when the stored value is zero, so an input deliberately
	        // set to 0 is replaced on the next init: 1000 W, cosfi 0.95, 50 Hz, 10 m and 230 V.
	        if (Potenza==0)		Potenza=1000;
	        if (cosfi==0)		cosfi=0.95;
	        if (freq==0)		freq=50;
	        if (Lunghezza==0)	Lunghezza=10;
	        if (Vn==0)			Vn=230;
        }
	    public override string		objectName()   
	    { return "CalcDVLinea";}

	    public override int			csiType()   
	    { return 3291;}
        public override int getIcon(int mode)
	    {	return 1020;}

	    public override bool		recalc(string name)
	    {double val = selviRen.libf_Electr.calcDV(Potenza, Vn, ExtConvert.ToDouble(Sezione), Lunghezza, freq, cosfi);
		    setVar("DV", val);
            // Percentage of the rated voltage, e.g. DV=4.6 V at Vn=230 gives 4.6*100/230 = 2.
            setVar("DVmax", val * 100.0 / Vn);
		    return true;
	    }

        #region Categoria: Generale
		[Category(selviRenDVLinea.catGenerale),
		Description("Potenza"),
		DisplayName("Potenza"),
		SdMAttribute(uSdM.W, uSdM.W)
		]
        public double Potenza
        {
            get { return getVarD("Potenza");}
            set { setVar("Potenza", value); }
        }
		[Category(catGenerale),
		Description("Sezione del cavo: 1.5,2.5,4,6 mmq"),
		DisplayName("Sezione cavo"),
		TypeConverterAttribute(typeof(objStringConverter)),
		SdMAttribute(uSdM.mmq, uSdM.mmq)
		]
        public string Sezione
        {
            // Passes the first list entry, "1.5", to getCheckString as the second argument.
            get { return getCheckString("Sezione", _ListofSezione[0]); }
            set { setVar("Sezione", value); }
        }
		[Category(catGenerale),
		Description("Lunghezza del cavo"),
		DisplayName("Lunghezza cavo"),
		SdMAttribute(uSdM.m, uSdM.m)
		]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }
		[Category(catGenerale),
		Description("Valore nominale della tensione della linea elettrica monofase"),
		DisplayName("Tensione nominale"),
		SdMAttribute(uSdM.V, uSdM.V)
		]
        public double Vn
        {
            get { return getVarD("Vn"); }
            set { setVar("Vn", value); }
        }
		[Category(catGenerale),
		Description("Valore nominale della frequenza della linea elettrica monofase"),
		DisplayName("Frequenza nominale"),
		SdMAttribute(uSdM.Hz, uSdM.Hz)
		]
        public double freq
        {
            get { return getVarD("freq"); }
            set { setVar("freq", value); }
        }
		[Category(catGenerale),
		Description("Valore nominale Cosfi"),
		DisplayName("Cosfi")
		]
        public double cosfi
        {
            get { return getVarD("cosfi"); }
            set { setVar("cosfi", value); }
        }
        #endregion

        #region Categoria: Calcolo
		[Category(catCalcolo),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		Description("Caduta di tensione massima nella linea"),
		DisplayName("Caduta di tensione"),
		SdMAttribute(uSdM.V, uSdM.V)
		]
        public double DV
        {
            get { return getVarD("DV"); }
        }
        [Category(catCalcolo),
        TypeConverterAttribute(typeof(selneNorDoubleConverter)),
        Description("% Caduta di tensione nella linea: deve essere inferiore al 4%"),
        DisplayName("%Caduta di tensione")
        ]
        public double DVmax
        {
            get { return getVarD("DVmax"); }
        }
        #endregion

        /// <summary>
        /// Supported and exclusive standard values make the grid offer only the listed sections.
        /// Any other property name gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Sezione"))	return new TypeConverter.StandardValuesCollection(selviRenDVLinea._ListofSezione);
                return null;
            }
        }
    }
}
