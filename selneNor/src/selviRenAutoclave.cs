/*
 * Sizes a pressure tank for a pumping group. The user enters mains pressure, upstream losses,
 * cut-in and cut-out pressures, flow and hourly starts, and recalc derives the tank volume from
 * them. Pmonte and H are recomputed from the stored inputs on each read. Potenza and Sh can be
 * filled in through calc from pump helper functions. Every editable setter stores its value only
 * when checkRange accepts it, and calls showRange otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
	public class selviRenAutoclave : selviRenObject
	{
		/// <summary>
		/// The letter prefixes set the order of the property groups, since the property grid sorts
		/// category names alphabetically.
		/// </summary>
		public  const string			catImpianto="B) Impianto";
		public  const string			catPompaggio="C) Gruppo di pompaggio";
		public  const string			catAutoclave="D) Autoclave";

		/// <summary>
		/// Uses index 0. Both constructors run init after the base constructor.
		/// </summary>
		public selviRenAutoclave(csiComponent component) : base(component, 0)
		{	init();
		}
		public selviRenAutoclave(csiComponent component, int index) : base(component, index)
		{	init();
		}
		public override void setDefault()
		{	base.setDefault();
        }
		public override void init() 
		{	base.init();
		}
		public override string objectName()  
		{ return "CalcAutoclave"; 
		}
		public override int csiType()  
		{ return 3284; 
		}
		public override int getIcon(int mode)
		{	return 1131;
		}
		public override bool recalc(string name)
		{double						Vol=0;

			// Equal cut-in and cut-out pressures would divide by zero, so recalc returns without
			// touching Volume, which keeps its last stored value.
			if (Pmax-Pmin==0)	return true;

			// Example: Q=2, Sh=10, Pmax=40, Pmin=30 gives 30*2*60 = 3600, divided by 10 = 360,
			// times (40+10) = 18000, divided by (40-30) = 1800.
			Vol=(30.0*Q*60.0/Sh*(Pmax+10.0)/(Pmax-Pmin));
			setVar("Volume", Vol);
			return true;
		}
        public override double calc(object sender, string varname, double value)
        {

	        // Answers the calc editor for Potenza from the current H and Q with a fixed 0.6
	        // factor. For Sh it uses the stored Potenza, so Potenza should be filled in before Sh.
	        // Any other name returns the incoming value unchanged.
	        if (varname.Equals("Potenza"))				return selviRen.Pompa.getPotenza(H, Q, 0.6);
	        else if (varname.Equals("Sh"))				return selviRen.Pompa.getMaxAttacchi(Potenza);
	        else return value;
        }

        #region Categoria: Impianto
        [Category(catImpianto),
		Description("Pressione dall'acquedotto"),
		DisplayName("Pressione acquedotto"),
		RangeAttribute("[10;100]"),
		SdMAttribute(uSdM.mca, uSdM.mca)
		]
		public double Pa
		{	get { return getVarD("Pa"); }
			set	{if (checkRange("Pa", value)) setVar("Pa", value); else showRange("Pa");}
		}
		[Category(catImpianto),
		Description("Perdite di carico nel tratto di monte"),
		DisplayName("Perdite di carico"),
		RangeAttribute("[0;100]"),
		SdMAttribute(uSdM.m, uSdM.m)
		]
		public double DY
		{
			get { return getVarD("DY"); }
			set { if (checkRange("DY", value)) setVar("DY", value); else showRange("DY"); }
		}
		[Category(catImpianto),
		Description("Pressione a monte della pompa"),
		DisplayName("Pressione a monte pompa"),
		SdMAttribute(uSdM.mca, uSdM.mca)
		]
		public double Pmonte
		{
			// Computed on each read as Pa minus DY and written back through setVarD, so the stored
			// Pmonte follows the inputs; e.g. Pa=30 and DY=5 give 25.
			get { return setVarD("Pmonte", Pa - DY); }
		}
        #endregion

        #region Categoria: Gruppo
		[Category(catPompaggio),
		Description("Pressione minima che attacca la pompa"),
		DisplayName("Pressione minima di attacco"),
		RangeAttribute("[10;100]"),
		SdMAttribute(uSdM.mca, uSdM.mca)
		]
		public double Pmin
		{
			get { return getVarD("Pmin"); }
			set { if (checkRange("Pmin", value)) setVar("Pmin", value); else showRange("Pmin"); }
		}
		[Category(catPompaggio),
		Description("Pressione massima di stacco"),
		DisplayName("Pressione massima di stacco"),
		RangeAttribute("[10;100]"),
		SdMAttribute(uSdM.mca, uSdM.mca)
		]
		public double Pmax
		{
			get { return getVarD("Pmax"); }
			set { if (checkRange("Pmax", value)) setVar("Pmax", value); else showRange("Pmax"); }
		}
		[Category(catPompaggio),
		Description("Portata del gruppo di pompaggio"),
		DisplayName("Portata gruppo"),
		RangeAttribute("[1;10]"),
		SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)
		]
		public double Q
		{
			get { return getVarD("Q"); }
			set { if (checkRange("Q", value)) setVar("Q", value); else showRange("Q"); }
		}
		[Category(catPompaggio),
		Description("Prevalenza del gruppo di pompaggio"),
		DisplayName("Prevalenza gruppo"),
		SdMAttribute(uSdM.m, uSdM.m)
		]
		public double H
		{
			// Head is the cut-out pressure minus Pmonte, e.g. Pmax=40 with Pmonte=25 gives 15.
			// calc reads it when computing Potenza.
			get { return setVarD("H", Pmax - Pmonte); }
		}
		[Category(catPompaggio),
		Description("Potenza della pompa"),
		DisplayName("Potenza gruppo"),
		RangeAttribute("[0;100]"),
		Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)),
		TypeConverterAttribute(typeof(selneNorDoubleConverter)),
		SdMAttribute(uSdM.kW, uSdM.kW)
		]
		public double Potenza
		{
			get { return getVarD("Potenza");}
			set { if (checkRange("Potenza", value)) setVar("Potenza", value); else showRange("Potenza"); }
		}
		[Category(catPompaggio),
		Description("Numero di attacchi/stacchi orario della pompa"),
		DisplayName("Attacchi/stacchi orari"),
		RangeAttribute("[1;30]"),
		Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))
		]
		public double Sh
		{
			get { return getVarD("Sh"); }
			set { if (checkRange("Sh", value)) setVar("Sh", value); else showRange("Sh"); }
		}
        #endregion

        #region Categoria: Autoclave
		[Category(catAutoclave),
		Description("Volume autoclave"),
		SdMAttribute(uSdM.litri, uSdM.litri)
		]
		public double Volume
		{
			get { return getVarD("Volume"); }
        }
        #endregion
    }
}
