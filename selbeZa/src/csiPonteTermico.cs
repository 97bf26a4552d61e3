/*
 * Represents a thermal bridge, with a description, a looked-up typology, a boundary kind and a
 * length, all held in the object's variable store. Tipologia is filled through find, which opens a
 * selection list of csiTipologia objects and returns the chosen one's name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;



using Newtonsoft.Json;

namespace selbeZa
{
	public class csiPonteTermico : csiObject
	{
		#region static
		public static string[] _ListofTipo = new string[]{"Lineare"
															,"Puntuale"};
		/// <summary>
		/// The boundary values and their order are the same as in csiElementoDisperdente, so both
		/// types offer the same choices.
		/// </summary>
		public static string[] _ListofConfine = new string[]{"Esterno"
																,"Zona non climatizzata"
																,"Terreno"
																,"Interno"};
		#endregion

		#region Constructors
		public csiPonteTermico(csiComponent component) : base(component, 0)
		{
		}
		public csiPonteTermico(csiComponent component, int index) : base(component, index)
		{
		}
		/// <summary>
		/// bInit is not passed to the base constructor; init runs here only when bInit is true.
		/// </summary>
		public csiPonteTermico(csiComponent component, int index, bool bInit) : base(component, index)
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
			return "PonteTermico";
		}
		public override int csiType()
		{
			return 528;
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
		public double getPsi(int tipo)
		{
			return 0;
		}
		#endregion
		#region properties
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
			get
			{
				// Esterno, the first boundary entry, is passed to getCheckString as the default.
				return getCheckString("Confine", _ListofConfine[0]);
			}
			set
			{
				setVar("Confine", value);
			}
		}
		/// <summary>
		/// lunghezza 
		/// </summary>
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Lunghezza")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(selneNorDoubleConverter))]
		public double Lunghezza
		{
			get {return getVarD("Lunghezza");}
			set { setVar("Lunghezza", value);}
		}

		#endregion

		#region eventi
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Tipologia"))
			{
				// A cancelled selection returns an empty string rather than the previous
				// Tipologia. Other variables pass through unchanged.
				csiTipologia o = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 208, "", true);
				if (o != null)
					return o.Nome;
				return "";
			}
			
			return value;
		}

		#endregion
	}
}
