/*
 * Defines two objects for a retaining wall, both keeping their values in the base object's named
 * variable store. The strip object holds four points as independent x/y pairs. The cantilever
 * structure object exposes the section at height z and four checks (bending, shear, stress and
 * cracking). Each check has acting and resisting values, a factor K and a verdict string. None of
 * its properties has a setter, so this class only reads those values.
 */
using System.ComponentModel;
using System.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.CodeDom;
using System.ServiceProcess;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

using selbeZa;

namespace selbeZa
{
	public class csiStrisciaMuroSostegno: csiObject
	{
		/// <summary>
		/// This constructor does not run init, unlike the indexed one.
		/// </summary>
		public csiStrisciaMuroSostegno(csiComponent component) : base(component) { }

		public csiStrisciaMuroSostegno(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public override string objectName() { return "StrisciaMuroSostegno"; }
		
		public override int csiType() { return 478; }
		
		public override int getIcon(int mode) {return 378;}
		
		/// <summary>
		/// The four corners are separate stored values; this class keeps no relation between them,
		/// such as order or closure.
		/// </summary>
		public double x1 { get { return getVarD("x1"); } set { setVar("x1", value); } }
		public double y1 { get { return getVarD("y1"); } set { setVar("y1", value); } }
		public double x2 { get { return getVarD("x2"); } set { setVar("x2", value); } }
		public double y2 { get { return getVarD("y2"); } set { setVar("y2", value); } }
		public double x3 { get { return getVarD("x3"); } set { setVar("x3", value); } }
		public double y3 { get { return getVarD("y3"); } set { setVar("y3", value); } }
		public double x4 { get { return getVarD("x4"); } set { setVar("x4", value); } }
		public double y4 { get { return getVarD("y4"); } set { setVar("y4", value); } }
	};

	public class csiStrutturaAMensolaMuroSostegno: csiObject
	{

		/// <summary>
		/// These category titles group the section data and the four checks, V1 to V4, in the
		/// property grid.
		/// </summary>
		protected const string catSezione="C) Caratteristiche sezione a quota z";
		protected const string catSollecitazioni="S) Sollecitazioni massime";
		protected const string catVerificaFls="V1) Verifica a flessione più gravosa";
		protected const string catVerificaTaglio="V2) Verifica a taglio più gravosa";
		protected const string catVerificaTensioni="V3) Verifica tensionale più gravosa";
		protected const string catVerificaFessurazione="V4) Verifica a fessurazione più gravosa";

		public csiStrutturaAMensolaMuroSostegno(csiComponent component) : base(component) { }

		/// <summary>
		/// This indexed constructor always runs init; the overload below can skip it when bInit is
		/// false.
		/// </summary>
		public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiStrutturaAMensolaMuroSostegno(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		//--------------------------------- CAMPI -------------------------------------------
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Position(1, 1)]
		[DescriptionAttribute("z")
		]
		[CategoryAttribute("A) Generale")
		]
		public double z { get { return getVarD("z"); } }

		/// <summary>
		/// B and H describe the section at level z in centimetres, and the two area values below
		/// are in square centimetres.
		/// </summary>
		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DescriptionAttribute("Base")
		]
		[CategoryAttribute(catSezione)
		]
		public double B { get { return getVarD("B"); } }

		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DescriptionAttribute("Altezza")
		]
		[CategoryAttribute(catSezione)
		]
		public double H { get { return getVarD("H"); } }

		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[DescriptionAttribute("Afinf")
		]
		[CategoryAttribute(catSezione)
		]
		public double Afinf { get { return getVarD("Afinf"); } }

		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[DescriptionAttribute("Afsup")
		]
		[CategoryAttribute(catSezione)
		]
		public double Afsup { get { return getVarD("Afsup"); } }

		/// <summary>
		/// For each check, the acting value (here M) sits beside a resisting one (Mu), the factor K
		/// and the verdict, all under one category.
		/// </summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DescriptionAttribute("Momento")
		]
		[CategoryAttribute(catVerificaFls)
		]
		public double M { get { return getVarD("M"); } }

		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DescriptionAttribute("Mu")
		]
		[CategoryAttribute(catVerificaFls)
		]
		public double Mu { get { return getVarD("Mu"); } }

		/// <summary>
		/// Kfls shares the display name K with Kt, Ktens and Kfess; only their categories tell them
		/// apart in the grid.
		/// </summary>
		[DisplayNameAttribute("K"),
		DescriptionAttribute("K a pressoflessione")
		]
		[CategoryAttribute(catVerificaFls)
		]
		public double Kfls { get { return getVarD("Kfls"); } }

		[DisplayNameAttribute("Verifica"),
		DescriptionAttribute("Verifica")
		]
		[CategoryAttribute(catVerificaFls)
		]
		public string VerificaFls { get { return getVarS("VerificaFls"); } }

		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DescriptionAttribute("T")
		]
		[CategoryAttribute(catVerificaTaglio)
		]
		public double T { get { return getVarD("T"); } }

		[SdMAttribute(uSdM.kN, uSdM.kN)]
		[DescriptionAttribute("Tu")
		]
		[CategoryAttribute(catVerificaTaglio)
		]
		public double Tu { get { return getVarD("Tu"); } }

		[DisplayNameAttribute("K"),
		DescriptionAttribute("K a taglio")
		]
		[CategoryAttribute(catVerificaTaglio)
		]
		public double Kt { get { return getVarD("Kt"); } }

		[DisplayNameAttribute("Verifica"),
		DescriptionAttribute("Verifica")
		]
		[CategoryAttribute(catVerificaTaglio)
		]
		public string VerificaT { get { return getVarS("VerificaT"); } }
		
		/// <summary>
		/// The stress-check values and the crack-check moment and width are formatted through
		/// selneNorDoubleConverter, unlike the bending and shear values.
		/// </summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DescriptionAttribute("Momento")
		]
		[CategoryAttribute(catVerificaTensioni)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mtens { get { return getVarD("Mtens"); } }
		
		[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
		[DescriptionAttribute("Tensione nel calcestruzzo")
		]
		[CategoryAttribute(catVerificaTensioni)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SigmaC { get { return getVarD("SigmaC"); } }
		
		[SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
		[DescriptionAttribute("Tensione nell'acciaio")
		]
		[CategoryAttribute(catVerificaTensioni)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double SigmaF { get { return getVarD("SigmaF"); } }

		[DisplayNameAttribute("K"),
		DescriptionAttribute("K min tensionale")
		]
		[CategoryAttribute(catVerificaTensioni)
		]
		public double Ktens { get { return getVarD("Ktens"); } }

		[DisplayNameAttribute("Verifica"),
		DescriptionAttribute("Verifica")
		]
		[CategoryAttribute(catVerificaTensioni)
		]
		public string VerificaSigma { get { return getVarS("VerificaSigma"); } }

		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[DescriptionAttribute("Momento di prima fessurazione")
		]
		[CategoryAttribute(catVerificaFessurazione)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double M1fess { get { return getVarD("M1fess"); } }
		
		/// <summary>
		/// Wk is shown in centimetres with four decimals through DecimalAttribute.
		/// </summary>
		[SdMAttribute(uSdM.cm, uSdM.cm)]
		[DescriptionAttribute("Apertura fessura")
		]
		[DecimalAttribute(4)
		]
		[CategoryAttribute(catVerificaFessurazione)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Wk { get { return getVarD("Wk"); } }
		
		[DisplayNameAttribute("K"),
		DescriptionAttribute("Coeff. di sicurezza alla fessurazione")
		]
		[CategoryAttribute(catVerificaFessurazione)
		]
		public double Kfess { get { return getVarD("Kfess"); } }

		[DisplayNameAttribute("Verifica"),
		DescriptionAttribute("Verifica")
		]
		[CategoryAttribute(catVerificaFessurazione)
		]
		public string VerificaFess { get { return getVarS("VerificaFess"); } }
		
		/// <summary>
		/// Wlim is declared in millimetres and hidden from the grid by Browsable(false), though it
		/// is still read from the store like the others.
		/// </summary>
		[SdMAttribute(uSdM.mm, uSdM.mm)]
		[BrowsableAttribute(false)
		]
		[CategoryAttribute(catVerificaFessurazione)
		]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Wlim { get { return getVarD("Wlim"); } }

	}


}
