/*
 * Collects the inputs for a storage basin that empties through one of six outlet types, and works
 * out the outflow for the chosen type. All values live in the object's variable store through
 * setVar and getVarD; the properties are typed wrappers around that store. update (and calcAree)
 * add up the surface and area-weighted runoff coefficient of every core_RcAreaColante object.
 * calcQu picks a flow formula from substrings of Svuotamento, and getHideProperties uses the same
 * substrings to show only the inputs that formula needs. getDataEditTemplate fills a Word template
 * for the chosen outlet type and returns a template path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiProgettoInvarianza : csiObject
    {
        #region Constanti
		/// <summary>
		/// The leading letter keeps the groups in A, B, C, P, V order when a property grid sorts
		/// categories alphabetically.
		/// </summary>
		public const string catBacino = "A) Bacino";
		public const string catLeggePioggia = "B) Legge di pioggia";
		public const string catIetogramma = "C) Ietogramma di pioggia";
        public const string catProgetto = "P) Progetto";
		public const string catVerifica = "V) Verifica";
		#endregion

		/// <summary>
		/// This constructor uses index 0 and skips init, so the default coefficients, to_max and
		/// the surface totals are not set until init is called; the three-argument form skips init
		/// only when bInit is false.
		/// </summary>
		public csiProgettoInvarianza(csiComponent component) : base(component, 0) { }    
		public csiProgettoInvarianza(csiComponent component, int index) : base(component, index) { init(); }
        public csiProgettoInvarianza(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault() { base.setDefault(); }
        /// <summary>
        /// base.init runs first so the variable store exists before defaults are written; update
        /// then refreshes Stot and Phi from the current sub-basins.
        /// </summary>
        public override void init()
        {
            base.init();

           // Defaults apply only when the stored value reads 0, so a user value such as 0.62
           // survives a later init; an explicit 0 is replaced by 0.6 (or 0.4 for mu_bazin).
           if (mu == 0) mu = 0.6;
           if (mu_bazin == 0) mu_bazin = 0.4;
           // to_max has only a getter, so it is written straight into the store; the value is in
           // hours.
           setVar("to_max", 48);
            update();
        }
        public override bool isSingle() { return true; }

        /// <summary>
        /// The substring tests mirror the branches of calcQu, so only the inputs of the chosen
        /// formula stay visible. For "Stramazzo di tipo Bazin", mu_bazin, L and H stay visible, and
        /// mu, Alfa, Area, b and ap are hidden; Vmin and to_max are hidden for every type.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> al = new List<string>();
            al.Add("Vmin");
            al.Add("to_max");

            if (Svuotamento.Contains("Bazin") == false) al.Add("mu_bazin");
            // mu is kept for Thompson, circular orifice and gate, the three formulas that multiply
            // by it.
            if (Svuotamento.Contains("Thompson")==false && Svuotamento.Contains("circolare") == false && Svuotamento.Contains("paratoia")== false) al.Add("mu");
            if (Svuotamento.Contains("Thompson") == false)al.Add("Alfa");
            // L is shared by the Bazin weir and the gate opening, so it shows for either.
            if (Svuotamento.Contains("Bazin") == false && Svuotamento.Contains("paratoia") == false) al.Add("L");
            if (Svuotamento.Contains("circolare") == false) al.Add("Area");
            if (Svuotamento.Contains("larga soglia") == false) al.Add("b");
            if (Svuotamento.Contains("paratoia")== false) al.Add("ap");
            // Only the constant-discharge case ignores the water head, so H is hidden there alone.
            if (Svuotamento.Contains("costante")) al.Add("H");
            return al.ToArray();
        }
        /// <summary>
        /// Returns "" when the document cannot be opened or any step throws; otherwise it writes
        /// Progetto.docx and returns the path of the edit template chosen by the object type.
        /// </summary>
        public override string getDataEditTemplate(int mode)
        {
            component.setCurrentObject(this.csiType(),this.index);
            int n = 1;
            // Template number n is 1 unless the object type is 624 (n = 2) or 625 (n = 3).
            if (csiType() == 624)
            {
                n = 2;
            }
            else if (csiType() == 625)
            {
                n = 3;
            }

            // The Lombardia list holds the same six entries in the same order as this class's
            // list, so the number obtained names the Progetto.<index>.docx template for this
            // outlet type.
            int index = ExtStrings.indexOf(Svuotamento, csiProgettoInvarianzaLombardia._ListofTipoSvuotamento);
            // Substring(1) drops the first character of the model extension; with an output path
            // "C:\out\" and an extension ".abc", index 2 gives "C:\out\abc\Progetto.2.docx".
            string path0 = component.getOutputPath() + component.getModelExt().Substring(1) + "\\Progetto." + index.ToString() + ".docx";
            string path;
            try
            {
                csiPrintDocument pd = new csiPrintDocument(component, objectName(), this.index);
                pd.setFormatExt("docx");
                if (pd.open(path0))
                {
                    pd.expandTables(true);
                    pd.convertText();
                    pd.close();
                    // Overwrite is true, so each run replaces the previous Progetto.docx.
                    System.IO.File.Copy(pd.getOutput(), component.getOutputPath() + component.getModelExt().Substring(1) + "\\Progetto.docx", true);
                }
                else
                    return "";
            }
            catch
            {
                // Every exception is caught, so callers learn of a failure only through the empty
                // string.
                return "";
            }
            // The returned path is the edit template with the "_Gen" suffix, not the Progetto.docx
            // just written.
            path = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template." + n.ToString() + "_Gen.docx";
            return path;			
		}
        /// <summary>
        /// Phi is the area-weighted mean: with sub-basins of 1000 m² at 0.9 and 3000 m² at 0.3,
        /// Stot = 4000 and Phi = (900 + 900) / 4000 = 0.45. When getObjects returns null, the
        /// stored values are left unchanged. When the total is 0, Phi is stored as 0 instead of
        /// dividing by zero.
        /// </summary>
        public void update()
        {
            double Stot = 0.0;
            double Phi = 0.0;
            csiObject[] subbacini = component.getObjects(eiEntityName.core_RcAreaColante);
            if (subbacini != null)
            {
                foreach (csiObject subbac in subbacini)
                {
                    Stot += subbac.getVarD("Superficie");
                    Phi += subbac.getVarD("Superficie") * subbac.getVarD("Phi");
                }
                setVar("Stot", Stot);
                setVar("Phi", Stot != 0 ? Phi / Stot : 0);
            }
        }
        /// <summary>
        /// Q = 2/3·0.8·mu·tan(alfa)·√(2g)·H^2.5, with alfa in degrees converted to radians; taking
        /// g as 9.81, mu 0.6, alfa 45° and H 0.2 m give about 0.0254 m³/s.
        /// </summary>
        public double calcQStramazzoThompson(double mu, double alfa, double H)
        {
            /*	
            Argument
            mu	           :mu = numeratore frazione 2/3 --> mu=0.6 da paper
            alfa	       :angolo corrodenate al punto H.
            H              :altezza battente idrico
            double	       Function returnValue	=>Portata in m3/s.
            */
            return 2.0 / 3.0 * 0.8 * mu * Math.Tan(alfa * Math.PI / 180) * Math.Sqrt(2.0 * ExtMath._g) * Math.Pow(H, 2.5);
        }
        /// <summary>
        /// Q = 2/3·mu·L·√(2g)·H^1.5; with mu 0.4, L 1 m and H 0.1 m (g 9.81) this is about 0.0373
        /// m³/s.
        /// </summary>
        public double calcQStramazzoBazin(double mu, double L, double H)
        {
            /*
               Argument
            mu	           :mu = 2/3 --> mu=0.4 da paper
            L              :Larghezza soglia
            H              :altezza battente idrico
            double	       Function returnValue	=>Portata in m3/s.
            */
            return 2.0 / 3.0 * mu * L * Math.Sqrt(2 * ExtMath._g) * Math.Pow(H, 1.5);
        }
        /// <summary>
        /// Q = 0.385·b·√(2g)·H^1.5.
        /// </summary>
        public double calcQStramazzoLargaSoglia(double mu,double b,double H)
        {
            /*
             Portata attraverso stramazzo a larga soglia
             - b larghezza dello stramazzo
             - H altezza d'acqua sulla soglia
            */
            return 0.385 * b * Math.Sqrt(2 * ExtMath._g) * Math.Pow(H, 1.5); ;
        }
        /// <summary>
        /// Q = mu·A·√(2gH), so the flow grows with the square root of the head; a negative H gives
        /// NaN from Math.Sqrt.
        /// </summary>
        public double calcQBattenteCircolare(double mu, double A, double H)
        {
            /*
              Portata attraverso un orifizio
              a battente a pelo libero a valle
              */
            return mu * A * Math.Sqrt(2*ExtMath._g*H);
        }
        /// <summary>
        /// The opening is a rectangle of height a and width L, so its area a·L takes the place of A
        /// in the orifice formula.
        /// </summary>
        public double calcQBattenteParatoia(double mu,double a,double L,double H)
        {
            /*
              Portata attraverso un orifizio
              a battente a pelo libero a valle
              */
            return mu * a*L * Math.Sqrt(2 * ExtMath._g * H);
        }
        /// <summary>
        /// The first matching substring wins, in the order shown, and a type matching none returns
        /// 0. The result is in l/s: weir and orifice results are multiplied by 1000 to convert from
        /// m³/s.
        /// </summary>
        public double calcQu()
        {
            double Qu = 0.0;
            if (Svuotamento.Contains("costante"))
            {
                // Stot in m² divided by 10000 gives hectares; 4000 m², Phi 0.45 and Qmax 20 l/s·ha
                // give 0.4·0.45·20 = 3.6 l/s.
                Qu = Stot / 10000.0 * Phi * Qmax;     //Portata costante l/sec per ettaro
            }
            else if (Svuotamento.Contains("Thompson"))
            {
                Qu = calcQStramazzoThompson(mu, Alfa, H) * 1000;     //Portata uscente dall'invaso in l/sec attraverso stramazzo di tipo Thompson
            }
            else if (Svuotamento.Contains("Bazin"))
            {
                Qu = calcQStramazzoBazin(mu_bazin, L, H) * 1000;     //Portata uscente dall'invaso in l/sec attraverso stramazzo di tipo Bazin
            }
            else if (Svuotamento.Contains("larga soglia"))
            {
                Qu = calcQStramazzoLargaSoglia(mu, b, H) * 1000;     //Portata uscente dall'invaso in l/sec attraverso stramazzo a larga soglia
            }
            else if (Svuotamento.Contains("circolare"))
            {
                Qu = calcQBattenteCircolare(mu, Area, H) * 1000;     //Portata attraverso un orifizio
            }
            else if (Svuotamento.Contains("paratoia"))
            {
                Qu = calcQBattenteParatoia(mu, ap,L, H) * 1000;     //Portata attraverso un orifizio
            }
            return Qu;
        }
        /// <summary>
        /// Runs the same aggregation as update and writes Stot and Phi in the same way, including
        /// the null and zero-total cases.
        /// </summary>
        public void calcAree()
        {
            double Stot = 0.0;
            double Phi = 0.0;
            csiObject[] subbacini = component.getObjects(eiEntityName.core_RcAreaColante);
            if (subbacini != null)
            {
                foreach (csiObject subbac in subbacini)
                {
                    Stot += subbac.getVarD("Superficie");
                    Phi += subbac.getVarD("Superficie") * subbac.getVarD("Phi");
                }
                setVar("Stot", Stot);
                setVar("Phi", Stot != 0 ? Phi / Stot : 0);
            }
        }

        #region Categoria A) Bacino
        /// <summary>
        /// Read-only; its value comes from the sum stored by update or calcAree.
        /// </summary>
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie totale")]
        [Description("Superficie totale")]
        [Category(csiProgettoInvarianza.catBacino)]
        public double Stot { get { return getVarD("Stot"); } }

		[DisplayName("Coefficiente di afflusso medio")]
        [Description("Coefficiente di afflusso medio")]
        [Category(csiProgettoInvarianza.catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Phi { get { return getVarD("Phi"); } }   //31/03/1017 e' diventata di sola visualizzazione

        /// <summary>
        /// Allowed discharge per hectare, used only by the constant-discharge branch of calcQu.
        /// </summary>
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Q.massima scaricabile")]
        [Description("Portata massima scaricabile")]
        [Category(csiProgettoInvarianza.catBacino)]
        public double Qmax 
        { 
            get {return getVarD("Qmax");}
            set {setVar("Qmax",value);} 
        }

        /// <summary>
        /// Always listed by getHideProperties, so it never appears in the grid for this class.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume minimo")]
        [Description("Volume minimo")]
        [Category(csiProgettoInvarianza.catBacino)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin
        { 
            get {return getVarD("Vmin");}
            set {setVar("Vmin",value);} 
        }
        #endregion Categoria A) Bacino

        #region Categoria P) Progetto
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di progetto")]
        [Description("Volume di progetto")]
        [Category(csiProgettoInvarianza.catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vol 
        { 
            get {return getVarD("Vol");}
            set {setVar("Vol",value);} 
        }
        /// <summary>
        /// Entry order sets the template number in getDataEditTemplate. The substrings "costante",
        /// "Thompson", "Bazin", "larga soglia", "circolare" and "paratoia" drive calcQu and
        /// getHideProperties, so renaming an entry changes which formula applies.
        /// </summary>
        public static string[] _ListofTipoSvuotamento = new[] { "Portata costante", "Stramazzo di tipo Thompson", "Stramazzo di tipo Bazin", "Stramazzo larga soglia", "Luce a battente circolare", "Luce a battente sotto paratoia" };
        [DisplayName("Tipologia di svuotamento")]
        [Description("Tipologia di svuotamento")]
        [Category(csiProgettoInvarianza.catProgetto)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true,false,false)]
        public string Svuotamento 
        { get { return getCheckString("Svuotamento",_ListofTipoSvuotamento[0]); } 
          set { setVar("Svuotamento",value); } 
        }
        /// <summary>
        /// Supported and exclusive together make the grid show a closed drop-down of the six
        /// entries; any property other than Svuotamento gets null, that is no list.
        /// </summary>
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Svuotamento"))
                    return new StandardValuesCollection(_ListofTipoSvuotamento);
                else
                    return null;
            }
        }
        /// <summary>
        /// Used by the Thompson, circular orifice and gate formulas, and passed to the
        /// broad-crested weir call; init sets it to 0.6 when unset.
        /// </summary>
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double mu 
        { 
            get {return getVarD("mu");}
            set {setVar("mu",value);} 
        }

        /// <summary>
        /// Used only by the Bazin branch; init sets it to 0.4 when unset.
        /// </summary>
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente di efflusso")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double mu_bazin
        {
            get { return getVarD("mu_bazin"); }
            set { setVar("mu_bazin", value); }
        }
       
        /// <summary>
        /// Degrees; calcQStramazzoThompson converts it to radians before Math.Tan.
        /// </summary>
        [SdM(uSdM.grado_c, uSdM.grado_c)]
		[DisplayName("Inclinazione sponde")]
        [Description("Angolo di inclinazione sponde")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double Alfa 
        { 
            get {return getVarD("Alfa");}
            set {setVar("Alfa",value);} 
        }

        /// <summary>
        /// Height of the gate opening, multiplied by L to give the flow area.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Apertura paratoia")]
        [Description("Apertura paratoia rispetto al fondo")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double ap 
        { 
            get {return getVarD("ap");}
            set {setVar("ap",value);} 
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza soglia")]
        [Description("Larghezza della soglia")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double b 
        { 
            get {return getVarD("b");}
            set {setVar("b",value);} 
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza della soglia")]
        [Description("Lunghezza della soglia")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double L 
        { 
            get {return getVarD("L");}
            set {setVar("L",value);} 
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Area bocca di uscita")]
        [Description("Area della bocca di uscita")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double Area 
        { 
            get {return getVarD("Area");}
            set {setVar("Area",value);} 
        }

        /// <summary>
        /// Water head used by every formula except constant discharge.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Battente idrico")]
        [Description("Battente idrico")]
        [Category(csiProgettoInvarianza.catProgetto)]
        public double H 
        { 
            get {return getVarD("H");}
            set {setVar("H",value);} 
        }
        #endregion Categoria P) Progetto

        #region Categoria V) Verifica
        /// <summary>
        /// Read-only and in l/s; the getter only reads the stored variable "Qu".
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata uscente")]
        [Description("Portata uscente dall'invaso")]
        [Category(csiProgettoInvarianza.catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qu { get { return getVarD("Qu"); } }

        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di svuotamento")]
        [Description("Tempo di svuotamento")]
        [Category(csiProgettoInvarianza.catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to { get { return getVarD("to"); } }

        /// <summary>
        /// Fixed at 48 hours by init.
        /// </summary>
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Tempo di svuotamento massimo")]
        [Description("Tempo di svuotamento massimo\nart.11 comma2 lettera f")]
        [Category(csiProgettoInvarianza.catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double to_max { get { return getVarD("to_max"); } }

        #endregion Categoria V) Verifica
    }
}
