/*
 * Computes internal forces and resistances for a single-span beam with optional overhangs, and
 * draws its load, moment and shear diagrams; a second class describes a rectangular reinforced
 * concrete section. recalc first splits Schema into VincoloA and VincoloB, stores the factored
 * loads Q and Fm, then calls calcSollecitazioni, which reads them back through the properties. It
 * stores the seven results under their property names and computes Mrd and Vrd from Wpl and A.
 * getM and getT give moment and shear at a position x, and draw samples them after calling recalc
 * so the stored values they read are current. csiCalcRettCA sets default geometry and, in init,
 * builds csiFerriCA holders for tensile and compressed reinforcement from the stored Aft and Afc
 * strings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa {
    public class csiCalcSchemi : csiCalcObject
    {
		public const string catCls = "B) Calcestruzzo";
		public const string catAcciaio = "C) Acciaio";
		public const string catSchema = "C) Schema";
		public const string catResistenza = "D) Resistenza";
		public const string catCarichiG = "E) Carichi permanenti";
		public const string catCarichiQ = "F) Carichi variabili";
		public const string catArmature = "F) Armature";
		public const string catReazioni = "R) Reazioni vincolari";
		public const string catSollecitazioni = "G) Sollecitazioni";
		public const string catVerificheFlessione = "H) Verifiche a flessione";
		public const string catVerificheTaglio = "I) Verifiche a taglio";
		/// <summary>
		/// These arrays feed the objStringConverter drop-downs and the getCheckString fallbacks;
		/// each Schema entry joins two constraint names with "-" so setVincoli can split it, e.g.
		/// "Incastro-Libero" gives Incastro at A and Libero at B.
		/// </summary>
		private static string[] _ListofVincolo = { "Appoggio", "Incastro", "Libero"};
		private static string[] _ListofSchema = { "Appoggio-Appoggio","Appoggio-Incastro","Incastro-Incastro","Incastro-Libero"};
        #region csi interface

        /// <summary>
        /// Unlike the constructor with an index, this one does not call init.
        /// </summary>
        public csiCalcSchemi(csiComponent component): base(component, 0) {
		}
	
		public csiCalcSchemi(csiComponent component, int index): base(component, index) {
			init();
		}

		public csiCalcSchemi(csiComponent component, int index, bool bInit): base(component, index) {
			if (bInit) init();
		}
		
		/// <summary>
		/// Exclusive standard values make the property grid offer a fixed drop-down; the list is
		/// chosen by the edited property's name, and any other property gets null.
		/// </summary>
		class objStringConverter : System.ComponentModel.StringConverter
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
				if (context.PropertyDescriptor.Name.Equals("Schema")) {
					return new TypeConverter.StandardValuesCollection(_ListofSchema);
				}
				else if (context.PropertyDescriptor.Name.Equals("VincoloA")) {
					return new TypeConverter.StandardValuesCollection(_ListofVincolo);
				}
				else if (context.PropertyDescriptor.Name.Equals("VincoloB")) {
					return new TypeConverter.StandardValuesCollection(_ListofVincolo);
				}
				
				return null;
			}
		}
		
		public override void init() {
			base.init();
		}
		
		public override void setDefault()
		{
			base.setDefault();
		}
		
        public override string objectName() { return ("CalcSchemi"); }

        public override int csiType() { return(3312); }

        public override int getIcon(int mode)
        {
            return 183;
        }

        public override bool isSingle() { return(true); }
		
		/// <summary>
		/// Ls stays visible while either overhang flag is set; with both off it joins the base
		/// class's hidden list.
		/// </summary>
		public override string[] getHideProperties()
		{
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(base.getHideProperties());
			if (!SbalzoSx && !SbalzoDx) list.Add("Ls");
			return list.ToArray();
		}

        /// <summary>
        /// Adds one "Disegna" command keyed by its title, so Dictionary.Add throws if the base
        /// already returned that key; drawmode 3 is the value draw checks before drawing anything.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> _commands = base.getCommands();
            if (_commands == null) _commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand _action;
            _action = new csiActionCommand(component, this);
            _action.cmd = 5;
            _action.ot_type = this.csiType();
            _action.objID = this.ID;
            _action.title = "Disegna";
            _action.icon = 1058;
            _action.bDataEditView = true;
            _action.bDataListView = true;
            _action.drawmode = 3;
            _commands.Add(_action.title, _action);
            return (_commands);
        }
		
		/// <summary>
		/// Each local array holds two load cases: index 0 for the distributed load Q and index 1
		/// for the midspan force Fm, and only Appoggio-Appoggio fills index 1. The result order is
		/// ma, mab, mb, va, vb, ra, rb, which recalc maps onto stored names by position.
		/// </summary>
		private double[] calcSollecitazioni()
		{
			double[] Ma_sd={0,0};
			double[] Mab_sd={0,0};
			double[] Mb_sd={0,0};
			double[] Va_sd={0,0};
			double[] Vb_sd={0,0};
			double[] Ra={0,0};
			double[] Rb={0,0};

			// Without overhangs the VincoloA/VincoloB pair picks closed-form formulas; a pair not
			// listed, such as Appoggio-Libero, throws and recalc reports the message.
			if (!SbalzoSx && !SbalzoDx) {
				if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
					Ma_sd[0]=0;
					// For Q=10 and L=6 this gives midspan moment 45 and reactions of 30 at each
					// end; Fm=20 adds 20*6/4=30 at midspan and 10 to each reaction through index
					// 1.
					Mab_sd[0]=Q*Math.Pow(L,2)/8;
					Mb_sd[0]=0;
					Va_sd[0]=Q*L/2;
					Vb_sd[0]=-Q*L/2;
					Ra[0]=Q*L/2;
					Rb[0]=Q*L/2;
					
					Ma_sd[1]=0;
					Mab_sd[1]=Fm*L/4;
					Mb_sd[1]=0;
					Va_sd[1]=Fm/2;
					Vb_sd[1]=-Fm/2;
					Ra[1]=Fm/2;
					Rb[1]=Fm/2;
				} else if (VincoloA=="Incastro" && VincoloB=="Incastro") {
					// Fixed at both ends: Q=10, L=6 gives -30 at each end and 15 at midspan.
					Ma_sd[0]=-Q*Math.Pow(L,2)/12;
					Mab_sd[0]=Q*Math.Pow(L,2)/24;
					Mb_sd[0]=Ma_sd[0];
					Va_sd[0]=Q*L/2;
					Vb_sd[0]=-Va_sd[0];
					Ra[0]=Q*L/2;
					Rb[0]=Q*L/2;
				} else if (VincoloA=="Appoggio" && VincoloB=="Incastro") {
					Ma_sd[0]=0;
					Mb_sd[0]=-(Q*Math.Pow(L,2)/8);
					// With Q=10 and L=6 the midspan entry is 360/14.2, about 25.35, while the
					// fixed end B gets -45.
					Mab_sd[0]=Q*Math.Pow(L,2)/(14.2);
					// Reactions split three eighths to the supported end and five eighths to the
					// fixed end, so Q=10, L=8 gives Ra=30 and Rb=50, summing to QL.
					Ra[0]=(3.0/8.0)*Q*L;
					Rb[0]=(5.0/8.0)*Q*L;
					Va_sd[0]=Ra[0];
					Vb_sd[0]=-Rb[0];
				} else if (VincoloA=="Incastro" && VincoloB=="Appoggio") {
					// Moments and reactions mirror the previous case with the ends swapped.
					Ma_sd[0]=-(Q*Math.Pow(L,2)/8);
					Mb_sd[0]=0;
					Mab_sd[0]=Q*Math.Pow(L,2)/(14.2);
					Ra[0]=(5.0/8.0)*Q*L;
					Rb[0]=(3.0/8.0)*Q*L;
					Va_sd[0]=-Ra[0];
					Vb_sd[0]=Rb[0];
				} else if (VincoloA=="Incastro" && VincoloB=="Libero") {
					// Cantilever fixed at A and free at B: Q=10, L=3 gives Ma=-45 and Va=Ra=30,
					// while Mb, Vb and Rb stay 0.
					Ma_sd[0]=-(Q*Math.Pow(L,2)/2);
					Mb_sd[0]=0;
					Mab_sd[0]=0;
					Va_sd[0]=Q*L;
					Vb_sd[0]=0;
					Ra[0]=Q*L;
				} else {
					throw new Exception("schema non supportato");
				}
			} else {
				if (SbalzoSx && SbalzoDx) {
					
				} else if (SbalzoSx && !SbalzoDx) {
					// The left overhang of length Ls extends beyond A, so the load acts over L+Ls;
					// for Q=10, L=4, Ls=1 this gives Ra=31.25 and Rb=18.75 (summing to 50), Ma=-5,
					// Mab about 17.58 and Va=-10.
					if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
						Ra[0]=Q*(L+Ls)*(L+Ls)/(2*L);
						Rb[0]=Q*(L+Ls)*(L-Ls)/(2*L);
						Ma_sd[0]=-(0.5*Q*Ls*Ls);
						Mab_sd[0]=0.5*Rb[0]*Rb[0]/Q;
						Va_sd[0]=-(Q*Ls);
					}					
				} else if (!SbalzoSx && SbalzoDx) {
					
				} else {
					throw new Exception("schema non supportato");
				}
			}
			
			double ma=0;
			double mab=0;
			double mb=0;
			double va=0;
			double vb=0;
			double ra=0;
			double rb=0;
			
			// Adds the two load cases position by position, so a scheme that fills only index 0
			// returns just the distributed-load values.
			for (int i=1;i<=2;i++) {
				ma+=Ma_sd[i-1];
				mb+=Mb_sd[i-1];
				mab+=Mab_sd[i-1];
				va+=Va_sd[i-1];
				vb+=Vb_sd[i-1];
				ra+=Ra[i-1];
				rb+=Rb[i-1];
			}
			
			return new double[]{ma,mab,mb,va,vb,ra,rb};
		}
		
		/// <summary>
		/// Moment at distance x from A; Q and L are parameters that hide the properties of the same
		/// name, but two branches read the stored Ma_sd and Ra, so this is meaningful only after
		/// recalc has stored them.
		/// </summary>
		private double getM(double Q,double L,double x)
		{
			double result=0;
			
			if (!SbalzoSx && !SbalzoDx) {
				if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
					// For Q=10, L=6, x=3 this gives 45, the same value calcSollecitazioni stores
					// as Mab_sd.
					result=Q*x*(L-x)/2;
				} else if (VincoloA=="Incastro" && VincoloB=="Incastro") {
					// At x=0 and x=L this gives -QL²/12, matching the stored end moments of the
					// fixed-fixed case.
					result=-(Q*L*L/12)+(Q*L*x/2)-(Q*x*x/2);
				} else if (VincoloA=="Incastro" && VincoloB=="Appoggio") {
					result=Ma_sd-(Q*x*x/2)+Ra*x;
				} else if (VincoloA=="Appoggio" && VincoloB=="Incastro") {
					result=Ra*x-(Q*x*x/2);
				} else if (VincoloA=="Incastro" && VincoloB=="Libero") {
					// Gives -QL²/2 at the fixed end and 0 at the free end x=L.
					result=-Q*(L-x)*(L-x)/2;
				} else {
					throw new Exception("schema non supportato");
				}
			} else {
				if (SbalzoSx && SbalzoDx) {
					
				} else if (SbalzoSx && !SbalzoDx) {
					if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
						// x is measured from support A, so x+Ls is the distance from the overhang
						// tip and the load term covers the overhang too.
						result=Ra*x-Q*(x+Ls)*(x+Ls)/2;
					}
				} else if (!SbalzoSx && SbalzoDx) {
					
				} else {
					throw new Exception("schema non supportato");
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Shear at distance x from A, evaluated with the given Q and L only.
		/// </summary>
		private double getT(double Q,double L,double x)
		{
			double result=0;
			
			if (!SbalzoSx && !SbalzoDx) {
				if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
					// Runs linearly from QL/2 at A to -QL/2 at B, e.g. 30 to -30 for Q=10, L=6.
					result=Q*(L-2*x)/2;
				} else if (VincoloA=="Incastro" && VincoloB=="Incastro") {
					result=Q*(L-2*x)/2;
				} else if (VincoloA=="Incastro" && VincoloB=="Appoggio") {
				} else if (VincoloA=="Appoggio" && VincoloB=="Incastro") {
					// At x=0 this equals Ra=3QL/8 and at x=L it equals -5QL/8, the negated Rb of
					// the same scheme.
					result=-Q*x+(3.0/8.0)*Q*L;
				} else if (VincoloA=="Incastro" && VincoloB=="Libero") {
					result=Q*(L-x);
				} else {
					throw new Exception("schema non supportato");
				}
			} else {
				if (SbalzoSx && SbalzoDx) {
					
				} else if (SbalzoSx && !SbalzoDx) {
					if (VincoloA=="Appoggio" && VincoloB=="Appoggio") {
					}
				} else if (!SbalzoSx && SbalzoDx) {
					
				} else {
					throw new Exception("schema non supportato");
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Only a value that splits into exactly two parts updates the constraints; otherwise
		/// VincoloA and VincoloB keep their stored values.
		/// </summary>
		private void setVincoli()
		{
			string[] ss=Schema.Split(new char[]{'-'});
			if (ss!=null && ss.Length==2) {
				VincoloA=ss[0];
				VincoloB=ss[1];
			}
		}
		
        public override bool recalc(string name)
        {
			// Must run first because every formula below branches on VincoloA and VincoloB, which
			// are hidden in the grid and rewritten from Schema here.
			setVincoli();
			// Factored design load, e.g. G1=5, gG1=1.3, G2=2, gG2=1.5, Q1=3, gQ1=1.5 gives
			// 6.5+3+4.5=14.
			double Qd=gG1*G1+gG2*G2+gQ1*Q1;
			double Fmd=gF2*F2;
			// Q and Fm are stored before calcSollecitazioni because it reads them back through the
			// read-only properties.
			setVar("Q",Qd);
			setVar("Fm",Fmd);
			try {
				double[] result=calcSollecitazioni();
				if (result!=null) {
					setVar("Ma_sd",result[0]);
					setVar("Mab_sd",result[1]);
					setVar("Mb_sd",result[2]);
					setVar("Va_sd",result[3]);
					setVar("Vb_sd",result[4]);
					setVar("Ra",result[5]);
					setVar("Rb",result[6]);
				}
			} catch (Exception e) {
                csiActionCommand.ShowMessage(component, this, "Errore: "+e.Message);
                return false;
			}
			// Bending resistance from the plastic modulus: Wpl=100 gives 100*235/1.05/1000, about
			// 22.38.
			double Mrd=Wpl*235.0/1.05/1000.0;
			// Shear resistance from the shear area: A=10 gives 2350/(1.05*1.732)/10, about 129.2.
			double Vrd=A*235.0/(1.05*Math.Sqrt(3))/10.0;
			setVar("Mrd",Mrd);
			setVar("Vrd",Vrd);
			
			return false;
        }

#endregion

		[DisplayName("SbalzoSx"),Description("Sbalzo a sinistra")]
		[Category(catSchema)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool SbalzoSx {
			get {return (getVarB("SbalzoSx"));}
			set {setVar("SbalzoSx",value);}
		}
		
		/// <summary>
		/// The only browsable constraint input; its value replaces VincoloA and VincoloB at each
		/// recalc through setVincoli.
		/// </summary>
		[DisplayName("Schema"),Description("Schema A-B")]
		[Category(catSchema)]
		[Refresh(true, false, false)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		public string Schema {
			get
			{
				return (getCheckString("Schema",_ListofSchema[0]));
			}
			set {setVar("Schema",value);}
		}
		
		[DisplayName("Vincolo in B"),Description("Vincolo nell'estremo B")]
		[Category(catSchema)]
		[Refresh(true, false, false)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		[Browsable(false)]
		public string VincoloA {
			get
			{
				return (getCheckString("VincoloA",_ListofVincolo[0]));
			}
			set {setVar("VincoloA",value);}
		}
		
		[DisplayName("Vincolo in B"),Description("Vincolo nell'estremo B")]
		[Category(catSchema)]
		[Refresh(true, false, false)]
		[TypeConverterAttribute(typeof(objStringConverter))]
		[Browsable(false)]
		public string VincoloB {
			get
			{
				return (getCheckString("VincoloB",_ListofVincolo[0]));
			}
			set {setVar("VincoloB",value);}
		}
		
		[DisplayName("SbalzoDx"),Description("Sbalzo a destra")]
		[Category(catSchema)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool SbalzoDx {
			get {return (getVarB("SbalzoDx"));}
			set {setVar("SbalzoDx",value);}
		}
		
		/// <summary>
		/// draw splits this span into ten equal segments for both diagrams.
		/// </summary>
		[DisplayName("Luce"),Description("Luce")]
		[Category(catSchema)]
		[SdMAttribute(uSdM.m,uSdM.ft)]
		public double L {
			get {return (getVarD("L"));}
			set {setVarRange("L",value);}
		}
		
		[DisplayName("Luce sbalzo"),Description("Luce sbalzo")]
		[Category(catSchema)]
		[SdMAttribute(uSdM.m,uSdM.ft)]
		public double Ls {
			get {return (getVarD("Ls"));}
			set {setVarRange("Ls",value);}
		}
		
		[DisplayName("Permanente strutturale"),Description("Peso proprio permanente strutturale")]
		[Category(catCarichiG)]
		[SdMAttribute(uSdM.kN_m,uSdM.kN_m)]
		public double G1 {
			get {return (getVarD("G1"));}
			set {setVarRange("G1",value);}
		}
		
		[DisplayName("Coeff.perm.strutturale"),Description("Coefficiente permanente strutturale")]
		[Category(catCarichiG)]
		public double gG1 {
			get {return (getVarD("gG1"));}
			set {setVarRange("gG1",value);}
		}		

		[DisplayName("Permanente non strutturale"),Description("Peso proprio permanente non strutturale")]
		[Category(catCarichiG)]
		[SdMAttribute(uSdM.kN_m,uSdM.kN_m)]
		public double G2 {
			get {return (getVarD("G2"));}
			set {setVarRange("G2",value);}
		}
		
		[DisplayName("Coeff.perm.non strutturale"),Description("Coefficiente permanente no strutturale")]
		[Category(catCarichiG)]
		public double gG2 {
			get {return (getVarD("gG2"));}
			set {setVarRange("gG2",value);}
		}
		
		[DisplayName("Carico uniformemente distribuito"),Description("Carico variabile uniformemente distribuito")]
		[Category(catCarichiQ)]
		[SdMAttribute(uSdM.kN_m,uSdM.kN_m)]
		public double Q1 {
			get {return (getVarD("Q1"));}
			set {setVarRange("Q1",value);}
		}
		
		[DisplayName("Coeff.carico distribuito"),Description("Coeff.carico distribuito")]
		[Category(catCarichiQ)]
		public double gQ1 {
			get {return (getVarD("gQ1"));}
			set {setVarRange("gQ1",value);}
		}

		[DisplayName("Forza centrata"),Description("Carico variabile uniformemente distribuito")]
		[Category(catCarichiQ)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[Browsable(false)]
		public double F2 {
			get {return (getVarD("F2"));}
			set {setVarRange("F2",value);}
		}
		
		[DisplayName("Coeff.forza centrata"),Description("Coeff.forza centrata")]
		[Category(catCarichiQ)]
		[Browsable(false)]
		public double gF2 {
			get {return (getVarD("gF2"));}
			set {setVarRange("gF2",value);}
		}
		
		[DisplayName("Momento d'inerzia"),Description("Momento d'inerzia")]
		[Category(catResistenza)]
		[SdMAttribute(uSdM.cm4,uSdM.cm4)]
		public double J {
			get {return (getVarD("J"));}
			set {setVarRange("J",value);}
		}
		
		[DisplayName("Modulo plastico"),Description("Modulo di resistenza plastica")]
		[Category(catResistenza)]
		[SdMAttribute(uSdM.cm3,uSdM.cm3)]
		public double Wpl {
			get {return (getVarD("Wpl"));}
			set {setVarRange("Wpl",value);}
		}
		
		[DisplayName("Area a taglio"),Description("Area resistente al taglio")]
		[Category(catResistenza)]
		[SdMAttribute(uSdM.cmq,uSdM.cmq)]
		public double A {
			get {return (getVarD("A"));}
			set {setVarRange("A",value);}
		}
		
		/// <summary>
		/// Written only by recalc as gG1*G1+gG2*G2+gQ1*Q1.
		/// </summary>
		[DisplayName("Carico uniforme"),Description("Carico uniformemente distribuito di progetto")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kN_m,uSdM.kN_m)]
		public double Q {
			get {return (getVarD("Q"));}
		}
		
		[DisplayName("Forza in mezzeria"),Description("Forza in mezzeria di progetto")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[Browsable(false)]
		public double Fm {
			get {return (getVarD("Fm"));}
		}
		
		[DisplayName("Momento nell'appoggio A"),Description("Momento nell'appoggio A")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kNm,uSdM.kNm)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ma_sd {
			get {return (getVarD("Ma_sd"));}
		}
		
		[DisplayName("Momento max. in mezzeria"),Description("Momento massimo in mezzeria")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kNm,uSdM.kNm)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mab_sd {
			get {return (getVarD("Mab_sd"));}
		}
		
		[DisplayName("Momento nell'appoggio B"),Description("Momento nell'appoggio B")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kNm,uSdM.kNm)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mb_sd {
			get {return (getVarD("Mb_sd"));}
		}
		
		[DisplayName("Resistenza amm.a flessione"),Description("Resistenza ammissibile a flessione")]
		[Category(catVerificheFlessione)]
		[SdMAttribute(uSdM.kNm,uSdM.kNm)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Mrd {
			get {return (getVarD("Mrd"));}
		}
		
		[DisplayName("Taglio max. in A"),Description("Taglio massimo all'appoggio A")]
		[Category(catVerificheTaglio)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Va_sd {
			get {return (getVarD("Va_sd"));}
		}
		
		[DisplayName("Taglio max. in B"),Description("Taglio massimo all'appoggio B")]
		[Category(catVerificheTaglio)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vb_sd {
			get {return (getVarD("Vb_sd"));}
		}
		
		[DisplayName("Resistenza amm. a taglio"),Description("Resistenza ammissibile a taglio")]
		[Category(catVerificheTaglio)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Vrd {
			get {return (getVarD("Vrd"));}
		}
		
		[DisplayName("Reazione in A"),Description("Reazione vincolare in A")]
		[Category(catReazioni)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Ra {
			get {return (getVarD("Ra"));}
		}
		
		[DisplayName("Reazione in B"),Description("Reazione vincolare in B")]
		[Category(catReazioni)]
		[SdMAttribute(uSdM.kN,uSdM.kN)]
		[TypeConverter(typeof(selneNorDoubleConverter))]
		public double Rb {
			get {return (getVarD("Rb"));}
		}

        /// <summary>
        /// Draws only when drawmode is 3; recalc runs first so Q and the stored moments and
        /// reactions read by getM and getT are current.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
			csiObject o = component.getDrawObject(mode.cadView);
			mode.cadView.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true);
			string l=mode.cadView.changeLayer(getLayerName(mode));
			if (mode.drawmode==3) {
				double LsSx=0;
				double LsDx=0;
				double sc=0.2;
				double h1;
				double h2;
				
				// Overhang lengths count only when the flag is set and Ls is positive, so the load
				// strips below start at -LsSx and span LsSx+L+LsDx.
				if (SbalzoSx && Ls>0) LsSx=Ls;
				if (SbalzoDx && Ls>0) LsDx=Ls;
				recalc("@draw");
				csiShape2D t=new csiShape2D();
				if (SbalzoSx && Ls>0) t.addLine(-Ls,0,0,0,PenStyle.solid,"SbalzoSx "+Ls.ToString()+"m","");
				t.addLine(0,0,L,0,PenStyle.solid,"Luce "+L.ToString()+"m","");
				if (SbalzoDx && Ls>0) t.addLine(L,0,L+Ls,0,PenStyle.solid,"SbalzoDx "+Ls.ToString()+"m","");
				
				if (VincoloA=="Appoggio") t.addAuxiliaryBlock(0,0,component.getBlocksPath()+"strucalc\\appoggio.dwg",sc,sc,0,"","Appoggio");
				else if (VincoloA=="Incastro") t.addAuxiliaryBlock(0,0,component.getBlocksPath()+"strucalc\\incastrosx.dwg",sc,sc,0,"","Incastro");
				
				if (VincoloB=="Appoggio") t.addAuxiliaryBlock(L,0,component.getBlocksPath()+"strucalc\\appoggio.dwg",sc,sc,0,"","Appoggio");
				else if (VincoloB=="Incastro") t.addAuxiliaryBlock(L,0,component.getBlocksPath()+"strucalc\\incastrodx.dwg",sc,sc,0,"","Incastro");
				
				csiShape2D.rect2D r;
				// Each load is a hatched strip at heights 0.2, 0.4 and 0.6, with thickness equal
				// to its value divided by 100.
				r=t.addRect(-LsSx,0.2,"G1="+G1.ToString("0.##"),LsSx+L+LsDx,G1/100,0,"");
				r.hatchBlock="|";
				r=t.addRect(-LsSx,0.4,"G2="+G2.ToString("0.##"),LsSx+L+LsDx,G2/100,0,"");
				r.hatchBlock="|";
				r=t.addRect(-LsSx,0.6,"Q1="+Q1.ToString("0.##"),LsSx+L+LsDx,Q1/100,0,"");
				r.hatchBlock="|";

				// M
				h1=-2;
				h2=5;
				// The larger absolute end moment sets the half-height of the dashed ticks at both
				// supports, scaled by 1/100 like the curve.
				double max=Math.Max(Math.Abs(getM(Q,L,0)),Math.Abs(getM(Q,L,L)));
				t.addLine(0,h1,L,h1,PenStyle.solid,"","");
				t.addLine(0,h1+max/100,0,h1-max/100,PenStyle.dash,"","");
				t.addLine(L,h1+max/100,L,h1-max/100,PenStyle.dash,"","");

				// Ten segments between x=0 and x=L; values are subtracted from the baseline, so
				// positive moments are drawn below it, and overhangs get no diagram.
				int istep=10;
				double step=L/istep;
				double x=0;
				double px,px1;
				double value=getM(Q,L,x);
				// la linea
				for (int i=1;i<=istep;i++) {
					double ptot=getM(Q,L,x+step);
					// Each segment is labelled with the mean of its end values; for
					// Appoggio-Appoggio with Q=10, L=6 the first segment runs from 0 to 16.2 and
					// reads "M=8.1".
					px=(value+ptot)/2;
					csiShape2D.line2D pl;
					pl=t.addLine(x,h1-value/100,x+step,h1-ptot/100,PenStyle.solid,"M="+px.ToString("0.##"),"");
					pl.color=csiColor.red;
					x=x+step;
					value=getM(Q,L,x);
				}

				
				// T
				h1=-7;
				h2=8;
				double max1=Math.Max(Math.Abs(getT(Q,L,0)),Math.Abs(getT(Q,L,L)));
				t.addLine(0,h1,L,h1,PenStyle.solid,"","");
				t.addLine(0,h1+max1/100,0,h1-max1/100,PenStyle.dash,"","");
				t.addLine(L,h1+max1/100,L,h1-max1/100,PenStyle.dash,"","");

				istep=10;
				step=L/istep;
				x=0;
				double value1=getT(Q,L,x);
				// la linea
				for (int i=1;i<=istep;i++) {
					double ptot=getT(Q,L,x+step);
					px1=(value1+ptot)/2;
					csiShape2D.line2D pl1;
					pl1=t.addLine(x,h1-value1/100,x+step,h1-ptot/100,PenStyle.solid,"T="+px1.ToString("0.##"),"");
					pl1.color=csiColor.green;
					x=x+step;
					value1=getT(Q,L,x);
				}

				t.draw(mode.cadView);
			}
		}
    }

    /// <summary>
    /// A rectangular section: Base and Altezza set the shape, c and c2 the covers, and Aft and Afc
    /// expose the reinforcement holders created by init.
    /// </summary>
    public class csiCalcRettCA : csiCalcVerCA
    {
        #region csi interface

        /// <summary>
        /// Unlike the other constructors, this one does not call init, which builds the holders Aft
        /// and Afc return.
        /// </summary>
        public csiCalcRettCA(csiComponent component): base(component, 0) {
		}
	
		public csiCalcRettCA(csiComponent component, int index): base(component, index) {
			init();
		}

		public csiCalcRettCA(csiComponent component, int index, bool bInit): base(component, index) {
			if (bInit) init();
		}
		
		/// <summary>
		/// Builds both reinforcement holders from the stored strings after base.init, and must run
		/// before the Aft or Afc getters are used.
		/// </summary>
		public override void init() {
			base.init();
			iAft = new csiFerriCA(this, "Aft", getVarS("Aft"), false);
			iAfc = new csiFerriCA(this, "Afc", getVarS("Afc"), false);
		}
		
		public override void setDefault()
		{
			// Defaults to a 30 by 60 cm section with 3 cm covers, inside the declared [10;200]
			// ranges.
			base.setDefault();
			Base=30;
			Altezza=60;
			c=3;
			c2=3;
		}

        #endregion
		
		public override int getIcon(int mode)
        {
            return(1103);
        }

		[Description("Base sezione")]
		[Category("D) Geometria")]
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Range("[10;200]")]
		public double Base {
			get {return (getVarD("Base"));}
			set {setVarRange("Base",value);}
		}
		
		[Description("Altezza sezione")]
		[Category("D) Geometria")]
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Range("[10;200]")]
		public double Altezza {
			get {return (getVarD("Altezza"));}
			set {setVarRange("Altezza",value);}
		}
		
		[DisplayName("Area di ferro tesa"),Description("Area di ferro tesa\r\ninserire i tipi di ferro oppure l'area")]
		[Category("E) Armature")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[SdMAttribute(uSdM.cmq,uSdM.cmq)]
		public csiFerriCA Aft {
			// Returns iAft whether or not its _ferri text is empty; the setter discards assigned
			// values, so edits go through the expandable csiFerriCA object itself.
			get {
				if (!iAft._ferri.Equals(""))
					return (iAft);
				
				string s=getVarS("Aft");
				if (s.Equals("0")) s="";
				return (iAft);
			}
			set {
			}
		}
		
		[DisplayName("Area di ferro compressa"),Description("Area di ferro compressa\r\ninserire i tipi di ferro oppure l'area")]
		[Category("E) Armature")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[SdMAttribute(uSdM.cmq,uSdM.cmq)]
		public csiFerriCA Afc {
			// Same pattern as Aft, returning iAfc on both paths.
			get {
				if (!iAfc._ferri.Equals(""))
					return (iAfc);
				
				string s=getVarS("Afc");
				if (s.Equals("0")) s="";
				return (iAfc);
			}
			set {
			}
		}
		
		[DisplayName("Copriferro in zona tesa"),Description("Copriferro in zona tesa")]
		[Category("D) Geometria")]
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		public double c {
			// Covers are stored with plain setVar, while Base, Altezza and Interferro go through
			// setVarRange.
			get {return (getVarD("c"));}
			set {setVar("c",value);}
		}
		
		[DisplayName("Copriferro in zona compressa"),Description("Copriferro in zona compressa")]
		[Category("D) Geometria")]
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		public double c2 {
			get {return (getVarD("c2"));}
			set {setVar("c2",value);}
		}

		[Description("Interferro")]
		[Category("D) Geometria")]
		[SdMAttribute(uSdM.cm,uSdM.inch)]
		[Range("[1;5]")]
		public double Interferro {
			get {return (getVarD("Interferro"));}
			set {setVarRange("Interferro",value);}
		}
    }
}
