/*
 * Represents a shading item, either an obstruction or a vertical or horizontal overhang, as a
 * type, a description and an angle kept in the object's variable store, with no calculation of its
 * own.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;



using Newtonsoft.Json;

namespace selbeZa
{
	public class csiOmbreggiatura : csiObject
	{
		#region static
		public static string[] _ListofTipo = new string[]	{"Ostruzione"
															,"Aggetto verticale"
															,"Aggetto orizzontale"
															};
															
		#endregion

		#region Constructors
		public csiOmbreggiatura(csiComponent component) : base(component, 0)
		{
		}
		public csiOmbreggiatura(csiComponent component, int index) : base(component, index)
		{
		}
		/// <summary>
		/// bInit is not passed to the base constructor; init runs here only when bInit is true.
		/// </summary>
		public csiOmbreggiatura(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}
		#endregion
		#region csiObject
		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "Ombreggiatura";
		}
		public override int csiType()
		{
			return 527;
		}
		public override int getIcon(int mode)
		{
			return 1133;
		}
		/// <summary>
		/// identifica il controllo 
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Reports success for every check mode.
			return csiCheck.getTrue();
		}
		#endregion

		
		
		#region properties
		/// <summary>
		/// tipo
		/// </summary>
		[Description("Tipo")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(ZonaTermicaStringConverter))]
		public string Tipo
		{
			get
			{
				// Ostruzione, the first entry, is passed to getCheckString as the default type.
				return getCheckString("Tipo", _ListofTipo[0]);
			}
			set
			{
				setVar("Tipo", value);
			}
		}
		/// <summary>
		/// descrizione
		/// </summary>
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		/// <summary>
		/// angolo 
		/// </summary>
		[Description("Angolo")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Angolo
		{
			// Angolo has no unit attribute, unlike the lengths in the other objects, so it carries
			// no metric–imperial pair.
			get {return getVarD("Angolo");}
			set { setVar("Angolo", value);}
		}

		#endregion

		
	}
}
