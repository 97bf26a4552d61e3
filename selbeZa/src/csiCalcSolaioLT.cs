using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing.Design;
using selbeZa;
using selbeZa.core;

namespace selbeZa 
{
	/// <summary>
	/// Oggetto di calcolo calcestruzzo
	/// </summary>
	public class csiCalcSolaioLT : csiCalcObject
	{

		/// <summary>Ferri appoggio1: superiore</summary>
		public csiFerriCA iAf_a1;
		/// <summary>Ferri appoggio2: superiore</summary>
		public csiFerriCA iAf_a2;
		/// <summary>Ferri appoggio3: superiore</summary>
		public csiFerriCA iAf_a3;
		/// <summary>Ferri appoggio4: superiore</summary>
		public csiFerriCA iAf_a4;
		/// <summary>Ferri campata1: inferiore</summary>
		public csiFerriCA iAf_c1;
		/// <summary>Ferri campata2: inferiore</summary>
		public csiFerriCA iAf_c2;
		/// <summary>Ferri campata3: inferiore</summary>
		public csiFerriCA iAf_c3;

		/// <summary>Numero di campate: Lista predefinita</summary>
		private static string[] _ListofNumCampate={"1","2","3"};
		/// <summary>Tipo di sbalzi: Lista predefinita</summary>
		private static string[] _ListofTipoSbalzi={"Nessuno","Sinistra","Destra","Entrambi"};


		/// <summary>propieta' di tipo lista</summary>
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
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
			{
				if (context.PropertyDescriptor.Name.Equals("Campate"))
					return new StandardValuesCollection(_ListofNumCampate);
				else if (context.PropertyDescriptor.Name.Equals("Sbalzi"))
					return new StandardValuesCollection(_ListofTipoSbalzi);
				else
					return null;
			}

		}

		/// <summary>
		/// Categorie
		/// </summary>
		public const string catMateriali= "B) Materiali";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catGeometria= "C) Geometria";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catSbalzoSx= "D1) Sbalzo a sinistra";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catCampata1= "D2) Campata1";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catCampata2= "D3) Campata2";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catCampata3= "D4) Campata3";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catSbalzoDx= "D5) Sbalzo a destra";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catAppoggio1= "E1) Appoggio1";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catAppoggio2= "E2) Appoggio2";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catAppoggio3= "E3) Appoggio3";
		/// <summary>
		/// Categorie
		/// </summary>
		public const string catAppoggio4= "E4) Appoggio4";

		/// <summary>
		/// Ultimo solaio calcolato
		/// </summary>
		public SolaioLC solaio=null;


		public csiCalcSolaioLT(csiComponent component) : base(component,0)
		{
		}

		public csiCalcSolaioLT(csiComponent component, int index): base(component,index)
		{
			init();
		}

		public override void init()
		{
			base.init();
			// interrogate
			iAf_c1=new csiFerriCA(this,"Af_c1",getVarS("Af_c1"),true);
			iAf_a1=new csiFerriCA(this,"Af_a1",getVarS("Af_a1"),true);
			iAf_a2=new csiFerriCA(this,"Af_a2",getVarS("Af_a2"),true);
			iAf_c2=new csiFerriCA(this,"Af_c2",getVarS("Af_c2"),true);
			iAf_c3=new csiFerriCA(this,"Af_c3",getVarS("Af_c3"),true);
			iAf_a3=new csiFerriCA(this,"Af_a3",getVarS("Af_a3"),true);
			iAf_a4=new csiFerriCA(this,"Af_a4",getVarS("Af_a4"),true);
			if (gammaCls==0) setVar("gammaCls",1.5);
			if (gammaAcciaio==0) setVar("gammaAcciaio",1.15);
			if (alfaCls==0) setVar("alfaCls",0.85);
		}

		/// <summary>
		/// Ripristina le impostazioni di default dell'oggetto
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			setVar("Calcestruzzo","C20_25");
			setVar("Acciaio","B450A");
			setVar("H",20);
			setVar("Hs",4);
			setVar("Lt",12);
			setVar("It",50);
			setVar("cPP",1.3);
			setVar("cG",1.5);
			setVar("cQ",1.5);
		}

		/// <summary>
		/// Nome dell'oggetto
		/// </summary>
		/// <returns></returns>
		public override string objectName()
		{
			return "CalcSolaioLT"; // oggetto disponibile per il calcolo
		}

		/// <summary>
		/// Tipo di oggetto
		/// </summary>
		/// <returns></returns>
		public override int csiType()
		{
			return 3272;
		}

		public override int getIcon(int mode)
		{
			return 188;
		}

		/// <summary>
		/// Ricerca personalizzata da catalogo dei materiali
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="varname"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Calcestruzzo")) // usa tipologie
			{
				csiTipo cls=(csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipologie,this,"Seleziona",0x106,"Categoria='Calcestruzzi'",true);
				if (!object.Equals(cls,null))
					return cls.Nome;
				else
					return "";
			}
			else if (varname.Equals("Acciaio")) // usa tipologie
			{
				csiTipo acciaio=(csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipologie,this,"Seleziona",0x106,"Categoria='Acciai.ca'",true);
				if (!object.Equals(acciaio,null))
					return acciaio.Nome;
				else
					return "";
			}
			else
				return value;
		}

		/// <summary>
		/// Da Nascondere
		/// </summary>
		/// <returns></returns>
		public override string[] getHideProperties()
		{
			System.Collections.Generic.List<string> list= new System.Collections.Generic.List<string>();

			if (Campate.Equals("1"))
				list.AddRange(new string[] {"Luce2","PP2","G_2","Q_2","Mmax_c2","Mu_c2","Af_c2","Mmin_a3","Mu_a3","Af_c3","Luce3","PP3","G_3","Q_3","Mmax_c3","Mu_c3","Af_c3","Mmin_a4","Mu_a4","Af_c4","Af_a3","Af_a4"});
			else if (Campate.Equals("2"))
				list.AddRange(new string[] {"Luce3","PP3","G_3","Q_3","Mmax_c3","Mu_c3","Af_c3","Mmin_a4","Mu_a4","Af_c4","Af_a4"});
			if (Sbalzi.Equals("Nessuno"))
				list.AddRange(new string[] {"LuceSx","PPSx","G_Sx","Q_Sx","LuceDx","PPDx","G_Dx","Q_Dx"});
			else if (Sbalzi.Equals("Sinistra"))
				list.AddRange(new string[] {"LuceDx","PPDx","G_Dx","Q_Dx"});
			else if (Sbalzi.Equals("Destra"))
				list.AddRange(new string[] {"LuceSx","PPSx","G_Sx","Q_Sx"});

			return list.ToArray();
		}

		public override string getDataEditTemplate(int mode)
		{
			string template= component.getDataEditTemplateFilename(this,mode);

			if (!template.Equals(""))
				template=ExtPath.AppendTo(template,"_"+ Campate);

			return template;
		}


		/// <summary>
		/// Inizializza la geometria
		/// </summary>
		public virtual void setGeometria()
		{
			int iFonteLuce= 0;
			double Ls= 0; // lunghezza significativa

			if (LuceSx > 0)
				solaio.addLuce("", (LuceSx*100), PPSx,G_Sx,Q_Sx,iFonteLuce,0,0,Ls,H,Hs,Lt,It);

			solaio.addLuce("", (Luce1*100), PP1,G_1,Q_1,iFonteLuce,0,0,Ls,H,Hs,Lt,It);
			if (!solaio.addFerriCampata("", 1, iAf_c1._ferri, +10,(Luce1*100)-10))
				csiActionCommand.ShowMessage(component,this,"ferri non corretti: "+ Af_c1);

			if (!Campate.Equals("1"))
			{
				solaio.addLuce("", (Luce2*100), PP2, G_2, Q_2, iFonteLuce, 0, 0, Ls, H, Hs, Lt, It);
				if (!solaio.addFerriCampata("", 2, iAf_c2._ferri, +10, (Luce2 * 100)-10))
					csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_c2);
			}

			if (Campate.Equals("3"))
			{
				solaio.addLuce("", (Luce3*100),PP3,G_3,Q_3,iFonteLuce,0,0,Ls,H,Hs,Lt,It);
				if (!solaio.addFerriCampata("", 3, iAf_c3._ferri, +10, (Luce3 * 100) - 10))
					csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_c3);	
			}

			if (LuceDx > 0)
				solaio.addLuce("", (LuceDx*100), PPDx,G_Dx,Q_Dx,iFonteLuce,0,0,Ls,H,Hs,Lt,It);

			for (int i=1;i<=Convert.ToInt16(Campate)+1;i++)
				solaio.addAppoggio("",30);

			if (!solaio.addFerriAppoggio("", 1, iAf_a1._ferri, 0, +10))
				csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_a1);
			if (!solaio.addFerriAppoggio("", 2, iAf_a2._ferri, -10, +10))
				csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_a2);
			if (((Campate.Equals("2"))||(Campate.Equals("3"))))
				if (!solaio.addFerriAppoggio("", 3, iAf_a3._ferri, -10, +10))
					csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_a3);
			if (Campate.Equals("3"))
				if (!solaio.addFerriAppoggio("", 4, iAf_a4._ferri, -10, 0))
					csiActionCommand.ShowMessage(component, this, "ferri non corretti: " + Af_a4);
		}

		/// <summary>
		/// Ricalcolo
		/// </summary>
		/// <param name="name"></param>
		public override bool recalc(string name)
		{
			if (name.StartsWith("@create"))
				return false;

			// check
			if ((H == 0) || (Hs==0)||(Luce1 == 0))
				return false;

			solaio=new SolaioLC(component.bDebugMode);
			solaio.setInputSdM(uSdM.cm, uSdM.kN_mq, uSdM.kN);
			solaio.setOutputSdM(uSdM.cm,uSdM.cmq,uSdM.kN_mq,uSdM.kN,uSdM.kNm);
			// geometria
			solaio.Metodo = 1;

			csiTipo Cls= component.getTipo("Calcestruzzi", Calcestruzzo);
			if (object.Equals(Cls,null))
			{
                  csiActionCommand.ShowMessage(component,this,"Tipo di calcestruzzo errato");
				  return true;
			}
			csiTipo FeCA= component.getTipo("Acciai.ca", Acciaio);
			if (object.Equals(FeCA,null))
			{
				csiActionCommand.ShowMessage(component, this, "Tipo di acciaio errato");
				return true;
			}
			solaio.Cls = Cls.getParameters();
			solaio.Acciaio = FeCA.getParameters();
			solaio.bSbalzoSx= LuceSx>0;
			solaio.bSbalzoDx = LuceDx>0;
			solaio.cinf=copriferro;
			solaio.csup=copriferro;
			solaio.interf=copriferro;

			setGeometria();

			Solaio._cmb[3,1]=cPP;
			Solaio._cmb[3,3]=cG;
			Solaio._cmb[3,5]=cQ;
			for (int i=1;i<=10;i++)	Solaio._psi[i-1,0]=1.0;

			solaio.FRcSLU_c = gammaCls;
			solaio.FRcSLU_f = gammaAcciaio;
			solaio.alfaCls = alfaCls;
			solaio.bOpt_AfCompr = false;

			if (solaio.tratti.Count == 0) return false;

			try
			{
				solaio.Verifica();
			}
			catch (Exception ex)
			{
				csiActionCommand.ShowMessage(component, this, ex.Message);
			}

			solaio.SaveLog(component.getTempPath() + component.getActiveFileName(2) + "-Solaio.log");

			verStructCA ver = null;
			double dLuce= Luce1;
			setVarD("Mmax_c1",solaio.getMaxInvInfM(1));
			ver=solaio.getVerificaSLU(1,dLuce/2);
			if (!object.Equals(ver,null))
				setVarD("Mu_c1", Math.Round(ver.getMlim(uSdM.kNm) / (It/100.0), 2));
			setVarD("Mmin_a1",solaio.getMaxInvSupM(1,0));
			ver = solaio.getVerificaSLU(1, 0);
			if (!object.Equals(ver,null))
				setVarD("Mu_a1", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
			setVarD("Mmin_a2",solaio.getMaxInvSupM(1,dLuce));
			ver = solaio.getVerificaSLU(1, dLuce);
			if (!object.Equals(ver,null))
				setVarD("Mu_a2", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
			if ((Campate.Equals("2"))||(Campate.Equals("3")))
			{
				dLuce=getVarD("Luce2");
				setVarD("Mmax_c2",solaio.getMaxInvInfM(2));
				ver=solaio.getVerificaSLU(2,dLuce/2);
				if (!object.Equals(ver,null))
					setVarD("Mu_c2", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
				setVarD("Mmin_a3",solaio.getMaxInvSupM(2,getVarD("Luce2")));
				ver = solaio.getVerificaSLU(2, dLuce);
				if (!object.Equals(ver,null))
					setVarD("Mu_a3", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
			}
			if (Campate.Equals("3"))
			{
				dLuce=getVarD("Luce3");
				setVarD("Mmax_c3",solaio.getMaxInvInfM(3));
				ver=solaio.getVerificaSLU(3,dLuce/2);
				if (!object.Equals(ver,null))
					setVarD("Mu_c3", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
				setVarD("Mmin_a4",solaio.getMaxInvSupM(3,getVarD("Luce3")));
				ver = solaio.getVerificaSLU(3, dLuce);
				if (!object.Equals(ver,null))
					setVarD("Mu_a4", Math.Round(ver.getMlim(uSdM.kNm) / (It / 100.0), 2));
			}
			return true;
		}


		/// <summary>Get: Numero di campate [string]</summary>
		/// <summary>Set: Numero di campate [string]</summary>
		[Category("A) Generale")]
		[Description("Numero di campate")]
		[DisplayName("Numero di campate")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true,false,false)]
		public string Campate
		{
			get { return getCheckString("Campate",_ListofNumCampate[0]); }
			set { setVar("Campate",value); }
		}

		/// <summary>Get: Sbalzi [string]</summary>
		/// <summary>Set: Sbalzi [string]</summary>
		[Category("A) Generale")]
		[Description("Numero di sbalzi")]
		[DisplayName("Sbalzi")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true,false,false)]
		public string Sbalzi
		{
			get { return getCheckString("Sbalzi",_ListofTipoSbalzi[0]); }
			set { setVar("Sbalzi",value); }
		}
		/// <summary>Get: Calcestruzzo [String]</summary>
		/// <summary>Set: Calcestruzzo [String]</summary>
		[Category(catMateriali)]
		[Description("Calcestruzzo")]
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		public string Calcestruzzo
		{
			get { return getVarS("Calcestruzzo"); }
			set { setVar("Calcestruzzo",value); }
		}

		/// <summary>Get: Acciaio [String]</summary>
		/// <summary>Set: Acciaio [String]</summary>
		[Category(catMateriali)]
		[Description("Acciaio")]
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		public string Acciaio
		{
			get { return getVarS("Acciaio"); }
			set { setVar("Acciaio",value); }
		}

		/// <summary>Get: Fattore di resistenza cls [double]</summary>
		/// <summary>Set: Fattore di resistenza cls [double]</summary>
		[Category(catMateriali)]
		[Description("Fattore di resistenza per il cls")]
		[DisplayName("Fattore di resistenza cls")]
		public double gammaCls 
		{
			get { return getVarD("gammaCls")	; }
			set { setVar("gammaCls",value);	}
		}

		/// <summary>Get: Fattore di resistenza acciaio [double]</summary>
		/// <summary>Set: Fattore di resistenza acciaio [double]</summary>
		[Category(catMateriali)]
		[Description("Fattore di resistenza per l'acciaio")]
		[DisplayName("Fattore di resistenza acciaio")]
		public double gammaAcciaio
		{
			get { return getVarD("gammaAcciaio")	; }
			set { setVar("gammaAcciaio",value)	; }
		}

		/// <summary>Get: Coefficiente riduttivo [double]</summary>
		/// <summary>Set: Coefficiente riduttivo [double]</summary>
		[Category(catMateriali)]
		[Description("Coefficiente riduttivo per le resistenze di lunga durata del cls")]
		[DisplayName("Coefficiente riduttivo")]
		public double alfaCls
		{
			get { return getVarD("alfaCls")	; }
			set { setVar("alfaCls",value)	; }
		}

		/// <summary>Get: Coeff.per i carichi permanenti [double]</summary>
		/// <summary>Set: Coeff.per i carichi permanenti [double]</summary>
		[Category(catMateriali)]
		[Description("Coeff.per i carichi permanenti strutturali")]
		[DisplayName("Coeff.per i carichi permanenti")]
		public double cPP
		{
			get { return getVarD("cPP")	; }
			set { setVar("cPP",value)	; }
		}

		/// <summary>Get: Coeff.per i carichi permanenti [double]</summary>
		/// <summary>Set: Coeff.per i carichi permanenti [double]</summary>
		[Category(catMateriali)]
		[Description("Coeff.per i carichi permanenti non strutturali")]
		[DisplayName("Coeff.per i carichi permanenti")]
		public double cG
		{
			get { return getVarD("cG")	; }
			set { setVar("cG",value)	; }
		}

		/// <summary>Get: Coeff.per i carichi accidentali [double]</summary>
		/// <summary>Set: Coeff.per i carichi accidentali [double]</summary>
		[Category(catMateriali)]
		[Description("Coeff.per i sovraccarichi accidentali")]
		[DisplayName("Coeff.per i carichi accidentali")]
		public double cQ
		{
			get { return getVarD("cQ")	; }
			set { setVar("cQ",value)	; }
		}
		/// <summary>Get: Altezza totale [double]</summary>
		/// <summary>Set: Altezza totale [double]</summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Category(catGeometria)]
		[Description("Altezza totale del solaio")]
		[DisplayName("Altezza totale")]
		public double H
		{
			get { return getVarD("H"); }
			set { setVar("H", value); }
		}

		/// <summary>Get: Altezza soletta [double]</summary>
		/// <summary>Set: Altezza soletta [double]</summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Category(catGeometria)]
		[Description("Altezza soletta")]
		[DisplayName("Altezza soletta")]
		public double Hs
		{
			get { return getVarD("Hs"); }
			set { setVar("Hs", value); }
		}

		/// <summary>Get: Interasse travetto [double]</summary>
		/// <summary>Set: Interasse travetto [double]</summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Category(catGeometria)]
		[Description("Interasse travetto")]
		[DisplayName("Interasse travetto")]
		public double It
		{
			get { return getVarD("It"); }
			set { setVar("It", value); }
		}

		/// <summary>Get: Larghezza travetto [double]</summary>
		/// <summary>Set: Larghezza travetto [double]</summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Category(catGeometria)]
		[Description("Larghezza travetto")]
		[DisplayName("Larghezza travetto")]
		public double Lt
		{
			get { return getVarD("Lt"); }
			set { setVar("Lt", value); }
		}

		/// <summary>Get: Copriferro [double]</summary>
		/// <summary>Set: Copriferro [double]</summary>
		[SdMAttribute(uSdM.cm, uSdM.inch)]
		[Category(catGeometria)]
		[Description("Copriferro")]
		public double copriferro
		{
			get { return getVarD("copriferro"); }
			set { setVar("copriferro", value); }
		}

		/// <summary>Get: Luce [double]</summary>
		/// <summary>Set: Luce [double]</summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[Category(catSbalzoSx)]
		[Description("Luce (0 per disattivare)")]
		[DisplayName("Luce")]
		public double LuceSx  
		{
			get { return getVarD("LuceSx")	; }
			set { setVar("LuceSx",value);	}
		}
		/// <summary>Get: Peso proprio [double]</summary>
		/// <summary>Set: Peso proprio [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoSx)]
		[Description("Peso proprio e carico permanente strutturale")]
		[DisplayName("Peso proprio")]
		public double PPSx
		{
			get { return getVarD("PPSx")	; }
			set { setVar("PPSx",value)		; }
		}

		/// <summary>Get: Peso portato [double]</summary>
		/// <summary>Set: Peso portato [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoSx)]
		[Description("Carico permanente non strutturale")]
		[DisplayName("Carico permanente")]
		public double G_Sx
		{
			get { return getVarD("G_Sx")	; }
			set { setVar("G_Sx",value)		; }
		}

		/// <summary>Get: Peso accidentale [double]</summary>
		/// <summary>Set: Peso accidentale [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoSx)]
		[Description("Sovraccarico accidentale")]
		[DisplayName("Sovraccarico accidentale")]
		public double Q_Sx
		{
			get { return getVarD("Q_Sx")	; }
			set { setVar("Q_Sx",value)		; }
		}

		/// <summary>Get: Luce [double]</summary>
		/// <summary>Set: Luce [double]</summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[Category(catCampata1)]
		[Description("Luce (0 per disattivare)")]
		[DisplayName("Luce")]
		public double Luce1
		{
			get { return getVarD("Luce1"); }
			set { setVar("Luce1", value); }
		}
		/// <summary>Get: Peso proprio [double]</summary>
		/// <summary>Set: Peso proprio [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata1)]
		[Description("Peso proprio e carico permanente strutturale")]
		[DisplayName("Peso proprio")]
		public double PP1
		{
			get { return getVarD("PP1"); }
			set { setVar("PP1", value); }
		}

		/// <summary>Get: Peso portato [double]</summary>
		/// <summary>Set: Peso portato [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata1)]
		[Description("Carico permanente non strutturale")]
		[DisplayName("Carico permanente")]
		public double G_1
		{
			get { return getVarD("G_1"); }
			set { setVar("G_1", value); }
		}

		/// <summary>Get: Peso accidentale [double]</summary>
		/// <summary>Set: Peso accidentale [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata1)]
		[Description("Sovraccarico accidentale")]
		[DisplayName("Sovraccarico accidentale")]
		public double Q_1
		{
			get { return getVarD("Q_1"); }
			set { setVar("Q_1", value); }
		}
		/// <summary>Get: Momento massimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata1)]
		[Description("Momento massimo")]
		[DisplayName("Momento massimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmax_c1
		{
			get { return getVarD("Mmax_c1"); }
		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata1)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_c1
		{
			get { return getVarD("Mu_c1"); }
		}

		/// <summary>Get: Ferri inferiori  [csiFerriCA]</summary>
		/// <summary>Get: Ferri inferiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catCampata1)]
		[Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_c1
		{
			get 
			{
				if (!iAf_c1._ferri.Equals(""))
					return iAf_c1; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_c1");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_c1;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}






		/// <summary>Get: Luce [double]</summary>
		/// <summary>Set: Luce [double]</summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[Category(catSbalzoDx)]
		[Description("Luce (0 per disattivare)")]
		[DisplayName("Luce")]
		public double LuceDx
		{
			get { return getVarD("LuceDx"); }
			set { setVar("LuceDx", value); }
		}
		/// <summary>Get: Peso proprio [double]</summary>
		/// <summary>Set: Peso proprio [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoDx)]
		[Description("Peso proprio e carico permanente strutturale")]
		[DisplayName("Peso proprio")]
		public double PPDx
		{
			get { return getVarD("PPDx"); }
			set { setVar("PPDx", value); }
		}

		/// <summary>Get: Peso portato [double]</summary>
		/// <summary>Set: Peso portato [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoDx)]
		[Description("Carico permanente non strutturale")]
		[DisplayName("Carico permanente")]
		public double G_Dx
		{
			get { return getVarD("G_Dx"); }
			set { setVar("G_Dx", value); }
		}

		/// <summary>Get: Peso accidentale [double]</summary>
		/// <summary>Set: Peso accidentale [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catSbalzoDx)]
		[Description("Sovraccarico accidentale")]
		[DisplayName("Sovraccarico accidentale")]
		public double Q_Dx
		{
			get { return getVarD("Q_Dx"); }
			set { setVar("Q_Dx", value); }
		}

		/// <summary>Get: Momento minimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio1)]
		[Description("Momento minimo")]
		[DisplayName("Momento minimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmin_a1
		{
			get { return getVarD("Mmin_a1"); }

		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio1)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_a1
		{
			get { return getVarD("Mu_a1"); }
		}

		/// <summary>Get: Ferri superiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catAppoggio1)]
		[Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_a1
		{
			get 
			{
				if (!iAf_a1._ferri.Equals(""))
					return iAf_a1; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_a1");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_a1;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}


		/// <summary>Get: Momento minimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio2)]
		[Description("Momento minimo")]
		[DisplayName("Momento minimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmin_a2
		{
			get { return getVarD("Mmin_a2"); }

		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio2)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_a2
		{
			get { return getVarD("Mu_a2"); }
		}

		/// <summary>Get: Ferri superiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catAppoggio2)]
		[Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_a2
		{
			get 
			{
				if (!iAf_a2._ferri.Equals(""))
					return iAf_a2; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_a2");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_a2;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}



		/// <summary>Get: Luce [double]</summary>
		/// <summary>Set: Luce [double]</summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[Category(catCampata2)]
		[Description("Luce (0 per disattivare)")]
		[DisplayName("Luce")]
		public double Luce2
		{
			get { return getVarD("Luce2"); }
			set { setVar("Luce2", value); }
		}
		/// <summary>Get: Peso proprio [double]</summary>
		/// <summary>Set: Peso proprio [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata2)]
		[Description("Peso proprio e carico permanente strutturale")]
		[DisplayName("Peso proprio")]
		public double PP2
		{
			get { return getVarD("PP2"); }
			set { setVar("PP2", value); }
		}

		/// <summary>Get: Peso portato [double]</summary>
		/// <summary>Set: Peso portato [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata2)]
		[Description("Carico permanente non strutturale")]
		[DisplayName("Carico permanente")]
		public double G_2
		{
			get { return getVarD("G_2"); }
			set { setVar("G_2", value); }
		}

		/// <summary>Get: Peso accidentale [double]</summary>
		/// <summary>Set: Peso accidentale [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata2)]
		[Description("Sovraccarico accidentale")]
		[DisplayName("Sovraccarico accidentale")]
		public double Q_2
		{
			get { return getVarD("Q_2"); }
			set { setVar("Q_2", value); }
		}
		/// <summary>Get: Momento massimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata2)]
		[Description("Momento massimo")]
		[DisplayName("Momento massimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmax_c2
		{
			get { return getVarD("Mmax_c2"); }
		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata2)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_c2
		{
			get { return getVarD("Mu_c2"); }
		}
		/// <summary>Get: Ferri inferiori  [csiFerriCA]</summary>
		/// <summary>Get: Ferri inferiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catCampata2)]
		[Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_c2
		{
			get 
			{
				if (!iAf_c2._ferri.Equals(""))
					return iAf_c2; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_c2");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_c2;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}



		/// <summary>Get: Momento minimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio3)]
		[Description("Momento minimo")]
		[DisplayName("Momento minimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmin_a3
		{
			get { return getVarD("Mmin_a3"); }

		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio3)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_a3
		{
			get { return getVarD("Mu_a3"); }
		}

		/// <summary>Get: Ferri superiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catAppoggio3)]
		[Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_a3
		{
			get 
			{
				if (!iAf_a3._ferri.Equals(""))
					return iAf_a3; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_a3");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_a3;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}





		/// <summary>Get: Luce [double]</summary>
		/// <summary>Set: Luce [double]</summary>
		[SdMAttribute(uSdM.m, uSdM.inch)]
		[Category(catCampata3)]
		[Description("Luce (0 per disattivare)")]
		[DisplayName("Luce")]
		public double Luce3 
		{
			get { return getVarD("Luce3")	; }
			set { setVar("Luce3",value)		; }
		}
		/// <summary>Get: Peso proprio [double]</summary>
		/// <summary>Set: Peso proprio [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata3)]
		[Description("Peso proprio e carico permanente strutturale")]
		[DisplayName("Peso proprio")]
		public double PP3
		{
			get { return getVarD("PP3")	; }
			set { setVar("PP3",value)		; }
		}
		/// <summary>Get: Peso portato [double]</summary>
		/// <summary>Set: Peso portato [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata3)]
		[Description("Carico permanente non strutturale")]
		[DisplayName("Carico permanente")]
		public double G_3
		{
			get { return getVarD("G_3")	; }
			set { setVar("G_3",value)		; }
		}

		/// <summary>Get: Peso accidentale [double]</summary>
		/// <summary>Set: Peso accidentale [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata3)]
		[Description("Sovraccarico accidentale")]
		[DisplayName("Sovraccarico accidentale")]
		public double Q_3
		{
			get { return getVarD("Q_3")	; }
			set { setVar("Q_3",value)		; }
		}
		/// <summary>Get: Momento massimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata3)]
		[Description("Momento massimo")]
		[DisplayName("Momento massimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmax_c3
		{
			get { return getVarD("Mmax_c3"); }
		}
		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catCampata3)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_c3
		{
			get { return getVarD("Mu_c3"); }
		}
		/// <summary>Get: Ferri inferiori  [csiFerriCA]</summary>
		/// <summary>Get: Ferri inferiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catCampata3)]
		[Description("Area di ferro inferiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_c3
		{
			get 
			{
				if (!iAf_c3._ferri.Equals(""))
					return iAf_c3; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_c3");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_c3;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}


		/// <summary>Get: Momento minimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio4)]
		[Description("Momento minimo")]
		[DisplayName("Momento minimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mmin_a4
		{
			get { return getVarD("Mmin_a4"); }

		}

		/// <summary>Get: Momento ultimo [double]</summary>
		[SdMAttribute(uSdM.kNm, uSdM.kNm)]
		[Category(catAppoggio4)]
		[Description("Momento ultimo")]
		[DisplayName("Momento ultimo")]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mu_a4
		{
			get { return getVarD("Mu_a4"); }
		}

		/// <summary>Get: Ferri superiori [csiFerriCA]</summary>
		[SdMAttribute(uSdM.cmq, uSdM.cmq)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Category(catAppoggio4)]
		[Description("Area di ferro superiore nel formato:\r\n1f12 o 1f12+1f16")]
		[DisplayName("Area di ferro")]
		public csiFerriCA Af_a4
		{
			get 
			{
				if (!iAf_a4._ferri.Equals(""))
					return iAf_a4; //formato di ritorno
				else 
				{
					// prima volta. formato da item
					string sArea= getVarS("Af_a4");
					if (sArea.Equals("0"))
						sArea="";
					return iAf_a4;
				}
			}
			set
			{
				// altrimenti niente salvataggio alcuno
			}
		}
	}
}
