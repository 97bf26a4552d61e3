/*
 * Models a storage tank as a csiVasca subtype that adds an outflow opening, either rectangular or
 * circular, and computes the peak outflow Qu from the opening geometry. Every value lives in the
 * object's variable store through getVarD and setVar. The store keys are strings equal to the
 * property names, and the hidden-property list and the column list refer to those same names.
 * FormaLuce drives two paths: getHideProperties shows only the dimensions of the chosen shape, and
 * calc picks the matching area formula. New tanks come from add, and find locates one by plan
 * distance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;



using Newtonsoft.Json;

namespace selbeZa
{
	public class csiVascaAccumulo : csiVasca
	{
		/// <summary>
		/// The Category attributes below repeat these literals instead of using the constants, so
		/// editing a constant alone moves no property.
		/// </summary>
		public const string catScarico = "H) Scarico";
		public const string catScaricoR = "H.1) Luce rettangolare";
		public const string catScaricoC = "H.2) Luce circolare";
		public const string catCalcolo = "K) Calcolo";

		/// <summary>
		/// These are the allowed FormaLuce values, in dropdown order. getHideProperties and calc
		/// compare against these exact strings.
		/// </summary>
		public static string[] _ListofFormaLuce = new string[]{"Rettangolare"
															  ,"Circolare"};

		#region Constructors
		public csiVascaAccumulo(csiComponent component) : base(component)
		{
		}
		public csiVascaAccumulo(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVascaAccumulo(csiComponent component, int index, bool bInit) : base(component, index, bInit)
		{
			if (bInit)
				init();
		}
		#endregion

		#region csiObject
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
			return "VascaAccumulo";
		}
		public override string objectListName()
		{
			return "VascaAccumulo";
		}
		public override int csiType()
		{
			return 575;
		}
		public override int getIcon(int mode)
		{
			return 292;
		}
		/// <summary>
		/// ritorna le proprietà che devono essere nascoste
		/// </summary>
		/// <returns></returns>
		public override string[] getHideProperties()
		{
			// Starts from the base list so inherited hidden properties stay hidden, then always
			// adds Piano.
			List<string> prop = new List<string>(base.getHideProperties());

			prop.Add("Piano");

			// Any value other than Rettangolare, not only Circolare, hides the width and height
			// and shows the diameter.
			if(FormaLuce.Equals("Rettangolare"))
				prop.AddRange(new string[]{"DLuce"});
			else
				prop.AddRange(new string[]{"BLuce", "HLuce"});
				
			return prop.ToArray();
		}
		#endregion

		#region event
		/// <summary>
		/// richiamato dalla funzione di modifica dell'oggetto
		/// qui si continuano tutti gli eventi che sono legati all'operazione
		/// </summary>
		/// <param name="ac"></param>
		/// <returns></returns>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			
			// Only command 1 with mode 1 or lower is changed, getting a semicolon-separated list
			// of property names as columns. Every other command passes through unchanged.
			if (ac.cmd == 1)
			{
				if(ac.mode <= 1)
					ac.columns = "Nome;Tipologia;Superficie;Volume;LivelloMax";

				
			}
				

			return ac;
		}
		/// <summary>
		/// funzione di aggiunta di un oggetto
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public static csiVascaAccumulo add(csiComponent component, string Nome, double x, double y, double z)
		{
			// createDataRow runs before setDefault and the coordinate setters, which all write
			// through setVar.
			csiVascaAccumulo o = new csiVascaAccumulo(component, 0);
			o.createDataRow();
			o.setDefault();
			// An empty Nome keeps the name set by setDefault. A null Nome throws, since Equals is
			// called on it.
			if (!Nome.Equals(""))
				o.Nome = Nome;
			o.X = x;
			o.Y = y;
			o.Z = z;
			component.addNewObject(o);
			
			return o;
		}
		/// <summary>
		/// sostituisce la portata in uscita (Qu) in base alla geometria della luce
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="varname"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Qu"))
			{
				// Starting from the incoming value means an unrecognised shape returns it
				// unchanged, apart from rounding to two decimals.
				double Qu = value;
				// For example, mu 0.6, B 0.5, H 0.2 and yLuce 2 give 0.06 × sqrt(39.24) = 0.06 ×
				// 6.264 = 0.376, rounded to 0.38.
				if(FormaLuce.Equals("Rettangolare"))
					Qu = mu * BLuce * HLuce * Math.Sqrt(2 * 9.81 * yLuce); 
				else
				if(FormaLuce.Equals("Circolare"))
					Qu = mu * Math.PI * Math.Pow(DLuce, 2) / 4 * Math.Sqrt(2 * 9.81 * yLuce); 
				return Math.Round(Qu, 2);
			}
			return value;
		}
		#endregion

		#region core
		public static csiVascaAccumulo find(csiComponent component, int ot_type, point3D pt, double prec)
		{
			// Each object of type ot_type is cast to csiVascaAccumulo, so a type code of another
			// class makes the cast throw.
			csiObject[] obs = component.getObjects(ot_type);
			if (obs!=null)
			for (int ii=1;ii<=obs.Length; ii++)
			{
				csiVascaAccumulo o = (csiVascaAccumulo)obs[ii-1];
				// Distance is measured in plan only and Z is ignored. The first object strictly
				// closer than prec wins, so a tank exactly 5 away is missed with prec 5.
				double d = Math.Sqrt(Math.Pow(o.X - pt.x,2) + Math.Pow(o.Y - pt.y,2));
				if (d < prec)
					return o;
			}
			return null;
		}
		#endregion

		#region properties
		
		#region Geometria
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Livello della vasca")]
		[Category("G) Geometria")]
		public double Livello
		{
			get {return getVarD("Livello");}
			set { setVar("Livello", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Livello minimo")]
		[Description("Livello minimo della vasca")]
		[Category("G) Geometria")]
		public double LivelloMin
		{
			get {return getVarD("LivelloMin");}
			set { setVar("LivelloMin", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Livello massimo")]
		[Description("Livello massimo della vasca")]
		[Category("G) Geometria")]
		public double LivelloMax
		{
			get {return getVarD("LivelloMax");}
			set { setVar("LivelloMax", value);}
		}
		#endregion

		#region Calcolo
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Portata entrante")]
		[Category("K) Calcolo")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Qe
		{
			get {return getVarD("Qe");}
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Portata massima in uscita")]
		[Category("K) Calcolo")]
		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		public double Qu
		{
			get {return getVarD("Qu");}
			set { setVar("Qu", value);}
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Volume utile")]
		[Category("K) Calcolo")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Vu
		{
			get {return getVarD("Vu");}
		}
		#endregion

		#region Scarico
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Posizione")]
		[Description("Posizione della luce di scarico")]
		[Category("H) Scarico")]
		public double xLuce
		{
			get {return getVarD("xLuce");}
			set { setVar("xLuce", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Affondamento")]
		[Description("Affondamento della luce di scarico")]
		[Category("H) Scarico")]
		public double yLuce
		{
			get {return getVarD("yLuce");}
			set { setVar("yLuce", value);}
		}
		[DisplayName("Coeff.mu")]
		[Description("Coeff.mu della luce di scarico")]
		[Category("H) Scarico")]
		public double mu
		{
			get {return getVarD("mu");}
			set { setVar("mu", value);}
		}
		[DisplayName("Forma")]
		[Description("Forma della luce")]
		[Category("H) Scarico")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string FormaLuce
		{
			// Rettangolare, the first list entry, is passed to getCheckString as the default.
			get {return getCheckString("FormaLuce", _ListofFormaLuce[0]);}
			set { setVar("FormaLuce", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Larghezza luce")]
		[Description("Larghezza della luce rettangolare")]
		[Category("H) Scarico")]
		public double BLuce
		{
			get {return getVarD("BLuce");}
			set { setVar("BLuce", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza luce")]
		[Description("Altezza della luce rettangolare")]
		[Category("H) Scarico")]
		public double HLuce
		{
			get {return getVarD("HLuce");}
			set { setVar("HLuce", value);}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Diametro luce")]
		[Description("Diametro della luce circolare")]
		[Category("H) Scarico")]
		public double DLuce
		{
			get {return getVarD("DLuce");}
			set { setVar("DLuce", value);}
		}
		#endregion
		#region Convertitori e liste tendine

		/// <summary>
		/// identifica il convertitore stringa
		/// </summary>
		private class objStringConverter : StringConverter
		{
			/// <summary>
			/// With supported and exclusive both true, the value is picked from the list rather
			/// than typed freely.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;//stringa con tendina
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;// stringa con riquadro
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only FormaLuce has a list; any other property using this converter gets null.
				if (context.PropertyDescriptor.Name.Equals("FormaLuce"))
						return new StandardValuesCollection(_ListofFormaLuce);
				return null;
			}
		}

		#endregion

		#endregion
	}
}
