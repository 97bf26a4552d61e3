/*
 * Represents one incoming line of a lightning risk assessment as a csiObject whose inputs and
 * results are kept as named variables through getVar and setVar. Choices picked from the static
 * text lists become numeric factors by their position. The calc methods combine those factors with
 * the line length, the adjacent-structure dimensions and the NG value read from another object of
 * the component. init and forcesUpdate write the computed values back as variables, and the
 * read-only result properties return those stored values, so they reflect the inputs only as of
 * the last refresh. The nested converter offers the fixed choices in the property grid.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiLineaRF : csiObject
    {
        /// <summary>
        /// Entries are stored as their exact text, so renaming one stops previously saved text from
        /// matching any entry. add picks entries by zero-based index into these lists.
        /// </summary>
        public static string[] _ListofTipo = 
        {
            "Linea TLC",
            "Linea energia"
        };
        /// <summary>
        /// Pairs by position with _Ci: aerial gives 1, buried gives 0.5, buried under a mesh gives
        /// 0.01.
        /// </summary>
        public static string[] _ListofInstallazione = 
        {
            "Linea aerea",
            "Linea interrata",
            "Linea interrata interamente sotto una rete magliata"
        };
        /// <summary>
        /// Pairs by position with _Ct, so reordering the list or the array swaps the factor without
        /// any error.
        /// </summary>
        public static string[] _ListofCoeffTipoLinea = 
        {
            "Linea di energia BT, TLC o dati",
            "Linea di energia AT con trasformatore AT/BT"
        };
        public static string[] _ListofCoeffAmbLinea = 
        {
            "Ambiente rurale",
            "Ambiente suburbano",
            "Ambiente urbano",
            "Ambiente urbano con altri edifici (H>20m)",
        };
        public static string[] _ListofCoeffStrAdiac = 
        {
            "Struttura circondata da oggetti di altezza maggiore",
            "Struttura circondata da oggetti di altezza uguale o minore",
            "Struttura isolata: non vi sono altri oggetti nelle vicinanze",
            "Struttura isolata sulla cima di una collina o montagna",
        };

        /// <summary>
        /// The letter prefixes put the categories in A, B, P, R order when the grid sorts them by
        /// name.
        /// </summary>
        public const string catLinea         = "A) Linea";
        public const string catAdiacente     = "B) Struttura adiacente";
        public const string catProtezione    = "P) Misure di protezione";
        public const string catRisultati     = "R) Risultati";


        /// <summary>
        /// Each array must keep the same length and order as its matching text list, because the
        /// getters index it by the position of the chosen text.
        /// </summary>
        private double[] _Ci = { 1, 0.5, 0.01 };
        private double[] _Ct = { 1, 0.2 };
        private double[] _Ce = { 1, 0.5, 0.1, 0.01 };
        private double[] _Cd = { 0.25, 0.5, 1, 2 };


        public csiLineaRF(csiComponent component) : base(component) { }
        public csiLineaRF(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// With bInit the derived variables are computed right after construction. The other
        /// constructors leave them unset until init is called.
        /// </summary>
        public csiLineaRF(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        /// <summary>
        /// Caches each factor and result as a variable so the read-only properties have values. Nl
        /// is not set here and is first stored by forcesUpdate.
        /// </summary>
        public override void init() {
            base.init();

            setVar("cCI", getCI());
            setVar("cCt", getCt());
            setVar("cCe", getCE());
            setVar("cCDJ", getCdj());
            setVar("ADJ", calcADJ());
            setVar("NDJ", calcNDJ());
            setVar("AI", calcAI());
            setVar("AL", calcAL());
            setVar("NL", calcNL());
        }

        public override void setDefault() {
            base.setDefault();

            // Starts from a copy of the component's object of this same type, then gives the line
            // its own number.
            this.copyFrom(component.getObject(this.csiType()));

            Numero = Convert.ToInt32(component.getNextName(this.csiType(), "Numero", ""));
        }
        public override string objectName()
        {
            return "LineaRF";
        }
        public override int csiType()
        {
            return 561;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override int getIcon(int mode)
        {
            return (int)csiBitmap.bmpLinea_RF;
        }

        /// <summary>
        /// Expects at least 13 parameters in a fixed order: type, installation, line type,
        /// environment (list indexes), length, adjacent position (index), LJ, WJ, HJ, HPJ, two
        /// booleans and the shield resistance.
        /// </summary>
        public static void add(csiComponent component, String[] parameters)
        {
            csiLineaRF obj = new csiLineaRF(component);
            obj.createDataRow();
            obj.setDefault();

            try
            {
                // Overwrites the number chosen by setDefault with the count of existing type-561
                // objects plus one, so with three lines already present the new one gets 4.
                obj.Numero = component.getDataCount(561) + 1;
                obj.LType = _ListofTipo[Convert.ToInt16(parameters[0])];
                obj.CI = _ListofInstallazione[Convert.ToInt16(parameters[1])];
                obj.Ct = _ListofCoeffTipoLinea[Convert.ToInt16(parameters[2])];
                obj.Ce = _ListofCoeffAmbLinea[Convert.ToInt16(parameters[3])];
                obj.LL = Convert.ToDouble(parameters[4]);
                obj.CDJ = _ListofCoeffStrAdiac[Convert.ToInt16(parameters[5])];
                obj.LJ = Convert.ToDouble(parameters[6]);
                obj.WJ = Convert.ToDouble(parameters[7]);
                obj.HJ = Convert.ToDouble(parameters[8]);
                obj.HPJ = Convert.ToDouble(parameters[9]);
                obj.Lb = Convert.ToBoolean(parameters[10]);
                obj.Ls = Convert.ToBoolean(parameters[11]);
                obj.Lrs = Convert.ToDouble(parameters[12]);

            }
            catch
            {
                // A missing parameter, a bad number format or an index past the end of a list all
                // end here and replace the original exception with this one, so nothing is added.
                throw new Exception("formato linea errata");
            }

            // Reached only when every parameter has parsed.
            component.addNewObject(obj);          
        }
      
        /// <summary>
        /// NG comes from the type-560 object at index 1. When that object is absent, NG is 0 and
        /// every event count below becomes 0.
        /// </summary>
        public int getNG()
        {
            csiObject obj = component.getObject(560, 1);
            if (obj != null)
                return obj.getVarI("NG");
            else
                return 0;
        }
        public double getCI()
        {
            // The position from ExtStrings.indexOf is lowered by one before indexing _Ci, so the
            // first installation entry maps to _Ci[0].
            return _Ci[ExtStrings.indexOf(CI, _ListofInstallazione)-1];
        }
        public double getCE()
        {
            return _Ce[ExtStrings.indexOf(Ce, _ListofCoeffAmbLinea)-1];
        }
        public double getCt()
        {
            // Returns the _Ct factor paired with the chosen text, for example 0.2 for the AT line
            // with an AT/BT transformer.
            return ExtStrings.lookup(Ct, _ListofCoeffTipoLinea, _Ct);
        }
        public double getCdj()
        {
            return ExtStrings.lookup(CDJ, _ListofCoeffStrAdiac, _Cd);
        }
        public int getLType()
        {
            // Gives a zero-based type, so "Linea TLC" maps to 0 and "Linea energia" maps to 1.
            return ExtStrings.indexOf(LType, _ListofTipo) - 1;
        }

        public double calcADJ()
        {
            // Takes the larger of the rectangular collection area and the area around the
            // protrusion. Example: LJ=20, WJ=10, HJ=5 gives 200 + 900 + 706.9 = 1806.9, and HPJ=10
            // gives 2827.4, so the result is 2827.4.
            return System.Math.Max(LJ * WJ + 6 * HJ * (LJ + WJ) + 9 * Math.PI * Math.Pow(HJ,2), 9*Math.PI*Math.Pow(HPJ,2));
        }
        public double calcNDJ()
        {
            // Example: NG=4, ADJ=1806.9, Cdj=0.5, Ct=1 gives 4 × 1806.9 × 0.5 × 1e-6 ≈ 0.0036.
            return getNG() * calcADJ() * getCdj() * getCt() * 1e-6;
        }
        public double calcAL()
        {
            // For LL=1000 this gives 40000.
            return 40 * LL;
        }
        public double calcAI()
        {
            // For LL=1000 this gives 4,000,000.
            return 4000 * LL;
        }
        public double calcNL()
        {
            // Example: NG=4, LL=1000, aerial (1), rural (1), Ct=1 gives 4 × 40000 × 1e-6 = 0.16.
            return getNG() * calcAL()  * getCI() * getCE() * getCt() * 1e-6;
        }
        public double calcNl()
        {
            // Same factors as calcNL but with AI in place of AL, so the same example gives 16.
            return getNG() * calcAI() * getCI() * getCE() * getCt() * 1e-6;
        }
        public double calcNLDJ()
        {

            // Both terms are recomputed from the current inputs here, not read from the cached
            // variables.
            return calcNL() + calcNDJ();
        }
        /// <summary>
        /// Refreshes only the installation factor and the two line counts. ADJ, NDJ, AL and AI keep
        /// the values stored by init.
        /// </summary>
        public override void forcesUpdate()
        {
            setVar("cCI", getCI());
            setVar("NL", calcNL());
            setVar("Nl", calcNl());
        }

        [Description("Numero di linea"),Category(catLinea), Position(1,1,1)]
        public int Numero
        {
            get { return getVarI("Numero"); }
            set { setVar("Numero", value); }
        }
        [DisplayName("Tipo"), Description("Tipo di linea"), TypeConverter(typeof(objStringConverter)), Category(catLinea), Position(2, 2, 2)]
        public String LType
        {
            get { return getCheckString("LType", _ListofTipo[0]); }
            set { setVar("LType", value); }
        }
        //Linea aerea-Linea interrata-Linea interrata interamente sotto una rete magliata
        [DisplayName("Installazione"), Description("Tipo di linea"), TypeConverter(typeof(objStringConverter)), Category(catLinea), Position(3, 3, 3)]
        public String CI
        {
            get { return getCheckString("CI", _ListofInstallazione[0]); }
            // Storing the text first matters, because getCI reads CI back to find the factor it
            // caches in cCI.
            set { setVar("CI", value); setVar("cCI", getCI()); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catLinea)]
        public double cCI
        {
            get { return getVarD("cCI"); }
        }
        //Linea di energia BT, TLC o dati-Linea di energia AT con trasformatore AT/BT
        [DisplayName("Tipo linea"), Description("Coefficiente di tipo linea (Tr AT/BT)"), TypeConverter(typeof(objStringConverter)), Category(catLinea), Position(4, 4, 4)]
        public String Ct
        {
            get { return getCheckString("Ct", _ListofCoeffTipoLinea[0]); }
            // Caches the factor of the newly stored text.
            set { setVar("Ct", value); setVar("cCt", getCt()); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catLinea)]
        public double cCt
        {
            get { return getVarD("cCt"); }
        }
        //Ambiente rurale-Ambiente suburbano-Ambiente urbano-Ambiente urbano con altri edifici (H>20m)
        [DisplayName("Ambiente"), Description("Coefficiente ambientale linea"), TypeConverter(typeof(objStringConverter)), Category(catLinea), Position(5, 5, 5)]
        public String Ce
        {
            get { return getCheckString("Ce", _ListofCoeffAmbLinea[0]); }
            set { setVar("Ce", value); setVar("cCe", getCE()); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catLinea)]
        public double cCe
        {
            get { return getVarD("cCe"); }
        }
        [DisplayName("Lunghezza"), Description("Lunghezza linea"), Category(catLinea)]
        public double LL
        {
            get { return getVarD("LL"); }
            // Setting the length does not recompute AL, AI, NL or Nl; they change only at the next
            // init or forcesUpdate.
            set { setVar("LL", value); }
        }
        //Struttura circondata da oggetti di altezza maggiore-Struttura circondata da oggetti di altezza uguale o minore-Struttura isolata: non vi sono altri oggetti nelle vicinanze-Struttura isolata sulla cima di una collina o montagna
        [DisplayName("Posizione"), Description("Coefficiente di posizione struttura adiacente"), TypeConverter(typeof(objStringConverter)), Category(catAdiacente)]
        public String CDJ
        {
            get { return getCheckString("CDJ", _ListofCoeffStrAdiac[0]); }
            // Updates only cCDJ. The cached ADJ and NDJ stay as they were.
            set { setVar("CDJ", value); setVar("cCDJ", getCdj()); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catLinea)]
        public double cCDJ
        {
            get { return getVarD("cCDJ"); }
        }
        [DisplayName("Lunghezza"), Description("Lunghezza della struttura adiacente"), Category(catAdiacente)]
        public double LJ
        {
            get { return getVarD("LJ"); }
            set { setVar("LJ", value); }
        }
        [DisplayName("Larghezza"), Description("Larghezza della struttura adiacente"), Category(catAdiacente)]
        public double WJ
        {
            get { return getVarD("WJ"); }
            set { setVar("WJ", value); }
        }
        [DisplayName("Altezza"), Description("Altezza della struttura adiacente"), Category(catAdiacente)]
        public double HJ
        {
            get { return getVarD("HJ"); }
            set { setVar("HJ", value); }
        }
        [DisplayName("Altezza protusione"), Description("Altezza protusione della struttura adiacente"), Category(catAdiacente)]
        public double HPJ
        {
            get { return getVarD("HPJ"); }
            set { setVar("HPJ", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("LSshield"), Description("LSshield - cavo schermato"), Category(catProtezione)]
        public bool Lb
        {
            get { return getVarB("Lb"); }
            set { setVar("Lb", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter)), DisplayName("LBond"), Description("LBond - schermo collegato alla barra EQP ed apparecchi connessi alla stessa barra"), Category(catProtezione)]
        public bool Ls
        {
            get { return getVarB("Ls"); }
            set { setVar("Ls", value); }
        }
        [DisplayName("Resistenza schermo"), Description("Resistenza dello schermo del cavo [ohm/km]"), Category(catProtezione)]
        public double Lrs
        {
            get { return getVarD("Lrs"); }
            set { setVar("Lrs", value); }
        }
        [DisplayName("NL"), Description("Numero medio annuo di eventi pericolosi dovuti a fulmini sulla linea"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati)]
        public double NL
        {
            // Returns the value stored by init or forcesUpdate, not a fresh calculation.
            get { return getVarD("NL"); }
        }
        [DisplayName("Nldj"), Description("Numero complessivo medio annuo di eventi pericolosi"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati)]
        public double Nldj {
            // Recomputes on every read and stores the result, relying on setVarD to hand back the
            // value it stored.
            get { return setVarD("Nldj", calcNLDJ()); }
        }
        [DisplayName("Nl"), Description("Numero medio annuo di eventi pericolosi dovuti a fulmini sulla linea"), TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4), Category(catRisultati)]
        public double Nl
        {
            get { return getVarD("Nl"); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati)]
        public double ADJ
        {
            get { return getVarD("ADJ"); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati)]
        public double NDJ
        {
            get { return getVarD("NDJ"); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati)]
        public double AI
        {
            get { return getVarD("AI"); }
        }
        [Browsable(false), TypeConverter(typeof(selneNorDoubleConverter)), Category(catRisultati)]
        public double AL
        {
            get { return getVarD("AL"); }
        }

        /// <summary>
        /// Serves the fixed choices for the text properties, choosing the list by the property
        /// name.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive values make the grid accept only entries from the list, which keeps
                // the position lookups above matched to a known entry.
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Properties with any other name get null, meaning no list is offered.
                if (context.PropertyDescriptor.Name.Equals("LType"))
                    return new StandardValuesCollection(csiLineaRF._ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("CI"))
                    return new StandardValuesCollection(csiLineaRF._ListofInstallazione);
                else if (context.PropertyDescriptor.Name.Equals("Ct"))
                    return new StandardValuesCollection(csiLineaRF._ListofCoeffTipoLinea);
                else if (context.PropertyDescriptor.Name.Equals("Ce"))
                    return new StandardValuesCollection(csiLineaRF._ListofCoeffAmbLinea);
                else if (context.PropertyDescriptor.Name.Equals("CDJ"))
                    return new StandardValuesCollection(csiLineaRF._ListofCoeffStrAdiac);
                else
                    return null;
            }
        }
    }
}
