/*
 * Computes the minimum bond length of a ground anchor from steel, grout and ground inputs and a
 * chosen load and resistance combination. Inputs and results live as named variables, read through
 * getVarD, getVarI and getCheckString and written through setVar or setVarD. Derived values such
 * as strand area, total steel area, design diameter and summed strand diameter are recomputed and
 * stored each time their getter is read. recalc looks the combination up by its description,
 * builds the design action, copies inputs and the resistance factor into Tiranti, then stores L1,
 * sd, L2, L3 and Lmin from its results. find and objStringConverter supply the choices for
 * Combinazione and TipoTirante in the property editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcTiranti : csiCalcObject
    {
        // Proprietà principali
        #region csiProperties

        // Categorie
        #region csiCategories

        const string catAcciaio = "B1) Caratteristiche dell'acciaio";
        /// <summary>
        /// Category labels for the property grid; the A) Generale category is written as a literal
        /// on Combinazione and TipoTirante rather than through a constant.
        /// </summary>
        const string catMalta = "B2) Caratteristiche della malta";
        const string catAzioni = "C) Azioni";
        const string catAderenzaMT = "D1) Verifica aderenza malta-terreno";
        const string catAderenzaMC = "D2) Verifica aderenza malta-corrugato";
        const string catAderenzaMA = "D3) Verifica aderenza malta-acciaio";
        const string catRisultati = "R) Lunghezza minima";

        #endregion

        // Liste
        #region csiLists
        public static string[] _ListofCombinazioni = new string[] { "(non assegnato)" };

        /// <summary>
        /// Static and shared by every instance; objStringConverter offers these two strings as the
        /// only choices for TipoTirante, and recalc picks the permanent resistance factor only on
        /// an exact match with the first.
        /// </summary>
        public static string[] _ListofTipoTirante = new string[] { "permanenti", "temporanei" };

        #endregion
        #region csiProperties

        /* Generale */
        public bool bStart = true;

        /// <summary>
        /// Holds the Descrizione of a load combination object; find fills it through a list editor,
        /// and recalc looks the object up by this text, failing when no object matches.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Combinazione")]
        [Category("A) Generale")]
        public string Combinazione
        {
            set
            {
                setVar("Combinazione", value);
            }
            get
            {
                // The list's first entry is passed to getCheckString; because init replaces the
                // static list, that entry is A1+M1+R3 once any instance has run init.
                return getCheckString("Combinazione", _ListofCombinazioni[0]);
            }
        }

        [DisplayName("Tipologia Tiranti"), Description("Tipologia Tiranti"),
        Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoTirante
        {
            set
            {
                setVar("TipoTirante", value);
            }
            get
            {
                return getCheckString("TipoTirante", _ListofTipoTirante[0]);
            }
        }

        /* Acciaio */
        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Diametro trefoli"), Description("Diametro trefoli"), Category(catAcciaio)]
        public double d_tref
        {
            // The material and action setters round to two decimals before storing, while D, Csi3,
            // Csi4, Dcorr and the two correction coefficients are stored as given.
            set { setVar("d_tref", Math.Round(value, 2)); }
            get { return getVarD("d_tref"); }
        }

        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Area del trefolo"), Description("Area del trefolo"), Category(catAcciaio)]
        public double Atre
        {
            // Each read computes πd²/4 from d_tref, stores it through setVarD and returns that
            // call's result; a 15.2 strand diameter gives 725.83/4, stored as 181.46.
            get { return setVarD("Atre", Math.Round(Math.PI * Math.Pow(d_tref, 2) / 4, 2)); }
        }

        // numero trefoli
        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Numero trefoli"), Description("Numero di trefoli"), Category(catAcciaio)]
        public int n_tref
        {
            set { setVar("n_tref", value); }
            get { return getVarI("n_tref"); }
        }

        [SdM(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Area complessiva"), Description("Area complessiva dell'acciaio"), Category(catAcciaio)]
        public double At
        {
            // Reads Atre, so it also refreshes the stored strand area; four strands of 181.46 give
            // 725.84.
            get { return setVarD("At", Math.Round(Atre * n_tref, 2)); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione caratteristica di rottura"), Description("Tensione caratteristica di rottura dell'acciaio"), Category(catAcciaio)]
        public double ftpk
        {
            set { setVar("ftpk", Math.Round(value, 2)); }
            get { return getVarD("ftpk"); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione caratteristica di snervamento"), Description("Tensione caratteristica di snervamento dell'acciaio alla deformazione dell'1%"), Category(catAcciaio)]
        public double fp1k
        {
            set { setVar("fp1k", Math.Round(value, 2)); }
            get { return getVarD("fp1k"); }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione unit. media aderenza"), Description("Tensione unitaria media di aderenza malta-terreno"), Category(catAcciaio)]
        public double sk_med
        {
            set { setVar("sk_med", Math.Round(value, 2)); }
            get { return getVarD("sk_med"); }
        }

        // tensione minima di aderenza malta-terreno
        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione unit. min aderenza"), Description("Tensione unitaria minima di aderenza malta-terreno"), Category(catMalta)]
        public double sk_min
        {
            set { setVar("sk_min", Math.Round(value, 2)); }
            get { return getVarD("sk_min"); }
        }

        // Tensione di progetto (valore utilizzato calcolo)
        [DisplayName("Tensione unitaria di progetto "), Description("Tensione unitaria di progetto [MPa]"), Category(catMalta)]
        public double sd
        {
            // No setter; only recalc writes it, copying Tiranti.sd after calc_L1 has run.
            get { return getVarD("sd"); }
        }

        // taucls
        [DisplayName("Resistenza tangenziale"), Description("Resistenza tangenziale della malta [MPa]"), Category(catMalta)]
        public double taucls
        {
            set { setVar("taucls", Math.Round(value, 2)); }
            get { return getVarD("taucls"); }
        }

        /* Azioni */
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione permanente"), Description("Azione permanente sul tirante"), Category(catAzioni)]
        public double Ng
        {
            set { setVar("Ng", Math.Round(value, 2)); }
            get { return getVarD("Ng"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione variabile"), Description("Azione variabile sul tirante"), Category(catAzioni)]
        public double Nq
        {
            set { setVar("Nq", Math.Round(value, 2)); }
            get { return getVarD("Nq"); }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione"), Description("Azione di calcolo sul tirante"), Category(catAzioni)]
        public double Nt
        {
            // Written only by recalc as Ng times the combination's G1_sfav plus Nq times its
            // Q_sfav; with Ng 100, Nq 50 and factors 1.3 and 1.5, 130 plus 75 gives 205.
            get { return getVarD("Nt"); }
        }

        /* Verifica aderenza malta-terreno */
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro perforazione"), Description("Diametro della perforazione"), Category(catAderenzaMT)]
        public double D
        {
            set { setVar("D", value); }
            get { return getVarD("D"); }
        }

        // Coefficiente alfa
        [DisplayName("Coeff.alfa"), Description("Coeff. alfa (abachi Bustamante e Doix)"), Category(catAderenzaMT)]
        public double alfa
        {
            set { setVar("alfa", Math.Round(value, 2)); }
            get { return getVarD("alfa"); }
        }

        // Ds
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro di calcolo"), Description("Diametro di calcolo"), Category(catAderenzaMT)]
        public double Ds
        {
            // Design diameter D times alfa, stored on each read; D 150 with alfa 1.2 gives 180.
            // recalc reads it to fill Tiranti.Ds.
            get { return setVarD("Ds", Math.Round(D * alfa, 2)); }
        }

        // Coefficiente Csi3
        [DisplayName("Coeff. Correlazione Csi3"), Description("Coeff. Correlazione Csi3 per numero verticali indagate"), Category(catAderenzaMT)]
        public double Csi3
        {
            set { setVar("Csi3", value); }
            get { return getVarD("Csi3"); }
        }

        // Coefficiente Csi4
        [DisplayName("Coeff. Correlazione Csi4"), Description("Coeff. Correlazione Csi4 per numero verticali indagate"), Category(catAderenzaMT)]
        public double Csi4
        {
            set { setVar("Csi4", value); }
            get { return getVarD("Csi4"); }
        }

        // L1
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima"), Description("Lunghezza min verifica aderenza malta-terreno"), Category(catAderenzaMT)]
        public double L1
        {
            // L1, L2 and L3 have no setters; recalc writes each from the matching calc method of
            // Tiranti, rounded to two decimals.
            get { return getVarD("L1"); }
        }

        /* Verifica aderenza malta-corrugato */
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro corrugato"), Description("Diametro del corrugato"), Category(catAderenzaMC)]
        public double Dcorr
        {
            set { setVar("Dcorr", value); }
            get { return getVarD("Dcorr"); }
        }

        // L2
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima"), Description("Lunghezza min verifica aderenza malta-corrugato"), Category(catAderenzaMC)]
        public double L2
        {
            get { return getVarD("L2"); }
        }

        /* Verifica aderenza malta-acciaio */
        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Somma diametri dei trefoli"), Description("Somma dei diametri dei trefoli"), Category(catAderenzaMA)]
        public double d
        {
            // Sum of strand diameters as d_tref times n_tref, so four strands of 15.2 give 60.8;
            // like the other derived getters it writes the value on every read.
            get { return setVarD("d", Math.Round(d_tref*n_tref, 2)); }
        }

        // Coefficiente gamma
        [DisplayName("Coeff. gamma"), Description("Coeff. correttivo gamma (dipende da tipo trefoli)"), Category(catAderenzaMA)]
        public double gamma_tipotir
        {
            set { setVar("gamma_tipotir", value); }
            get { return getVarD("gamma_tipotir"); }
        }

        // Coefficiente delta
        [DisplayName("Coeff. delta"), Description("Coeff. correttivo delta (dipende da numero trefoli)"), Category(catAderenzaMA)]
        public double delta_tipotir
        {
            set { setVar("delta_tipotir", value); }
            get { return getVarD("delta_tipotir"); }
        }

        // L3
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima"), Description("Lunghezza min verifica aderenza malta-acciaio"), Category(catAderenzaMA)]
        public double L3
        {
            get { return getVarD("L3"); }
        }

        /* Lunghezza minima */
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza"), Description("Lunghezza minima"), Category(catRisultati)]
        public double Lmin
        {
            // Written by recalc from calc_Lmax, after L1, L2 and L3 have been stored.
            get { return getVarD("Lmin"); }
        }

        #endregion

        #endregion

        #region costructors

        /// <summary>
        /// Unlike the other two constructors this one never runs init, so the shared combination
        /// list keeps whatever it already holds.
        /// </summary>
        public csiCalcTiranti(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// This constructor always runs init, which rewrites the shared combination list.
        /// </summary>
        public csiCalcTiranti(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiCalcTiranti(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #endregion
        #region methods

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Replaces the static list, shared by all instances, with a one-entry array; base.init
            // runs first.
            _ListofCombinazioni = new string[1]; _ListofCombinazioni[0] = "A1+M1+R3";
        }

        public override string objectName()
        {
            return "CalcTiranti";
        }

        public override int csiType()
        {
            return csiObjectsCode.csiCalcTiranti_code;
        }

        public override int getIcon(int mode)
        {
            return 234;
        }

        /// <summary>
        /// Only Combinazione opens a selection; every other name returns the passed value
        /// unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                // Shows a list of load combination objects; the chosen object's Descrizione
                // becomes the stored text, and a null result yields an empty string.
                csiCombinazioneCaricoGEO obj = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiObjectsCode.csiCombinazioneCaricoGEO_code, "", true);
                if (!Object.Equals(obj, null)) return obj.Descrizione; else return "";
            }
            return value;
        }

        public override bool recalc(string name)
        {
            // The @create notification returns true at once, before any combination is looked up,
            // so nothing is computed on creation.
            if (name.Equals("@create")) return true;

            // Carico la combinazione di carico/resistenza
            csiCombinazioneCaricoGEO combinazione = (csiCombinazioneCaricoGEO)component.getObject(csiObjectsCode.csiCombinazioneCaricoGEO_code, "Descrizione", Combinazione);
            // With no combination whose Descrizione matches, recalc returns false and leaves every
            // result, Nt included, as it was.
            if (Object.Equals(combinazione, null)) return false;

            //////////////////////////////////////////
            // Calcolo azione di progetto
            setVarD("Nt", Ng * combinazione.G1_sfav + Nq * combinazione.Q_sfav);

            // Carico i dati per il calcolo:
            // 1) Acciaio;
            Tiranti.Nt = Nt;
            // These assignments come after Nt is stored, so Tiranti.Nt just above receives the new
            // design action; Ds is read through its getter, which refreshes the stored design
            // diameter.
            Tiranti.Ds = Ds;
            Tiranti.sk_med = sk_med;
            Tiranti.sk_min = sk_min;
            Tiranti.Ds = Ds;
            Tiranti.csi3 = Csi3;
            Tiranti.csi4 = Csi4;


            // Carico il parametro di progetto
            double gamma;
            // Any value other than the exact text permanenti, whether temporanei or anything else,
            // takes the temporary anchor factor AncorTmp.
            if (TipoTirante.Equals("permanenti"))
                gamma = combinazione.AncorPerm;
            else
                gamma = combinazione.AncorTmp;

            // carico i parametri fondamentali
            Tiranti.gamma_R = gamma;
            Tiranti.Dcorr = Dcorr;
            Tiranti.taucls = taucls;
            Tiranti.d_tref = d_tref;
            Tiranti.n_tref = n_tref;
            Tiranti.gamma_tipotir = gamma_tipotir;
            Tiranti.delta_tipotir = delta_tipotir;

            // Calcolo della lunghezza minima di ancoraggio in funzione del fallimento che si verifica sulla base di L1, L2, L3.
            try
            {
                // Results are written one at a time, so if a later call throws, L1 and any values
                // already stored stay updated while the rest keep their old ones.
                setVar("L1", Math.Round(Tiranti.calc_L1(), 2));
                // sd is copied from Tiranti right after calc_L1 runs and before L2 and L3 are
                // computed.
                setVar("sd", Math.Round(Tiranti.sd, 2)); // sd è la tensione media di progetto calcolata
                setVar("L2", Math.Round(Tiranti.calc_L2(), 2));
                setVar("L3", Math.Round(Tiranti.calc_L3(), 2));


                // Lmin comes from calc_Lmax rather than from the rounded L1, L2 and L3 stored
                // above.
                setVar("Lmin", Math.Round(Tiranti.calc_Lmax(), 2));
            }
            catch (Exception e)
            {
                // Any exception ends the calculation with its message shown and a false result.
                csiActionCommand.ShowMessage(component, this, e.Message);
                return false;
            }

            return true;
        }

        #endregion

    #region ListEditor
        class objStringConverter : StringConverter
        {

            /// <summary>
            /// Both overrides return true, so the property grid shows a drop-down and accepts only
            /// the listed values.
            /// </summary>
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
                // Only TipoTirante gets a list; for any other property the converter returns null.
                if (context.PropertyDescriptor.Name.Equals("TipoTirante"))
                    return new StandardValuesCollection(_ListofTipoTirante);

                return null;
            }
        }
        #endregion ListEditor

    }
}
