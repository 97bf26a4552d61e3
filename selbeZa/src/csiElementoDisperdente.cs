/*
 * Represents one heat-loss element of a building envelope, with its component kind, boundary,
 * orientation, area and a looked-up typology. U and SxU have no setters. Each read computes them
 * and writes the result back through setVarD, so the store holds the value from the most recent
 * read. Tipologia is chosen through find, which opens a selection list of csiTipologia objects and
 * returns the chosen one's name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;





using Newtonsoft.Json;

namespace selbeZa
{
	public class csiElementoDisperdente : csiObject
	{
		#region static
		/// <summary>
		/// Each dropdown getter passes the first entry of its list to getCheckString as the
		/// default.
		/// </summary>
		public static string[] _ListofComponente = new string[]{"Verticale opaco"
																,"Orizzontale opaco"
																,"Trasparente"};
		public static string[] _ListofConfine = new string[]{"Esterno"
																,"Zona non climatizzata"
																,"Terreno"
																,"Interno"};
		public static string[] _ListofOrientamento = new string[]{"(non assegnato)"
																,"N"
																,"S"
                                                                ,"E"
                                                                ,"O"
                                                                ,"NE"
                                                                ,"SO"
                                                                ,"NO"
                                                                ,"SE"
															};
		#endregion

		#region Constructors
		public csiElementoDisperdente(csiComponent component) : base(component, 0)
		{
		}
		public csiElementoDisperdente(csiComponent component, int index) : base(component, index)
		{
		}
		/// <summary>
		/// bInit is not passed to the base constructor; init runs here only when bInit is true.
		/// </summary>
		public csiElementoDisperdente(csiComponent component, int index, bool bInit) : base(component, index)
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
			return "ElementoDisperdente";
		}
		/// <summary>
		/// ritorna il tipo di oggetto CSI
		/// </summary>
		/// <returns></returns>
		public override int csiType()
		{
			return 509;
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

		#region core
		public double getSpessore ()
		{
			return 0;
		}
		public double getU()
		{
			return 0;
		}
		#endregion
		#region properties
		/// <summary>
		/// tipo di componente edilizio
		/// </summary>
		[Description("Componente edilizio")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(ZonaTermicaStringConverter))]
		public string Componente
		{
			get {return getCheckString("Componente", _ListofComponente[0]);}
			set { setVar("Componente", value);}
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
		/// tipologia dell'elemento
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Tipologia")]
		[Category("A) Generale")]
		public string Tipologia
		{
			get { return getVarS("Tipologia"); }
			set { setVar("Tipologia", value); }
		}
		/// <summary>
		/// confine
		/// </summary>
		[Description("Confine")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(ZonaTermicaStringConverter))]
		public string Confine
		{
			get {return getCheckString("Confine", _ListofConfine[0]);}
			set { setVar("Confine", value);}
		}
		/// <summary>
		/// orientamento
		/// </summary>
		[Description("Orientamento")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(ZonaTermicaStringConverter))]
		public string Orientamento
		{
			get {return getCheckString("Orientamento", _ListofOrientamento[0]);}
			set { setVar("Orientamento", value);}
		}
		/// <summary>
		/// conduttività termica
		/// </summary>
		[Description("Conduttività termica")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double U
		{
			// Reading U calls getU and stores the result under U before returning it.
			get { return setVarD("U", getU()); }
		}
		/// <summary>
		/// superficie 
		/// </summary>
		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[Description("Superficie")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Superficie
		{
			get {return getVarD("Superficie");}
			set { setVar("Superficie", value);}
		}
		[Description("SxU")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double SxU
		{
			// Recomputed and stored on every read. Reading SxU also re-stores U, because the U
			// getter runs inside it.
			get { return setVarD("SxU", Superficie * U); }
		}
		#endregion

		#region eventi
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipologia"))
			{
				// The picked object is cast to csiTipologia. When nothing is picked, an empty
				// string comes back instead of the current value.
				csiTipologia o = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
				if (o != null)
					return o.Nome;
				return "";
			}
			// Other variables are returned unchanged.
			return value;
		}

		#endregion
	}
}
