/*
 * Computes the minimum length of a ground anchor from the inputs grouped under three bond
 * categories: grout to ground, grout to corrugated sheath and grout to steel. Inputs and results
 * live as named variables in the base class. The derived geometry properties Atre, At, Ds and d
 * compute their value and store it each time they are read. recalc looks up the load combination
 * named by Combinazione and forms the design action Nt. It then copies every input into the static
 * selviRen.Tiranti members and stores the lengths that object returns. find and the nested
 * converter supply the pick lists shown in the property grid.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    //////////////////////////////////////////
    public class selviRenTiranti : selviRenObject
    {

        public bool bStart = true;

        /// <summary>
        /// Static, so init's replacement of this array is seen by every instance. Its first entry
        /// is passed to getCheckString by the Combinazione getter.
        /// </summary>
        public static String[] _ListofCombinazioni = new String[] { "(non assegnato)" };
        /// <summary>
        /// The exact strings matter: recalc uses the permanent factor only when TipoTirante equals
        /// "permanenti", and any other text gets the temporary one. objStringConverter offers this
        /// array as the only choices.
        /// </summary>
        public static String[] _ListofTipoTirante = new String[] { "permanenti", "temporanei" };

        /// <summary>
        /// The letter prefixes sort the categories in order; the "A) Generale" category is written
        /// inline on Combinazione and TipoTirante.
        /// </summary>
        private const String catAcciaio = "B1) Caratteristiche dell'acciaio";
        private const String catMalta = "B2) Caratteristiche della malta";
        private const String catAzioni = "C) Azioni";

        private const String catAderenzaMT = "D1) Verifica aderenza malta-terreno";

        private const String catAderenzaMC = "D2) Verifica aderenza malta-corrugato";

        private const String catAderenzaMA = "D3) Verifica aderenza malta-acciaio";

        private const String catRisultati = "R) Lunghezza minima";

        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the shared combination
        /// list keeps whatever it currently holds.
        /// </summary>
        public selviRenTiranti(csiComponent component) : base(component, 0)
        {
        }


        /// <summary>
        /// Every object built this way runs init, which resets the shared static combination list.
        /// </summary>
        public selviRenTiranti(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // A new one-element array replaces the old one for all instances, so the "(non
            // assegnato)" start value is dropped once any object runs init.
            _ListofCombinazioni = new string[1];
            _ListofCombinazioni[0] = "A1+M1+R3";
        }


        public override string objectName()
        {
            return "CalcTiranti";
        }



        public override int csiType()
        {
            return 3280;
        }


        public override int getIcon(int mode)
        {
            return 234;
        }

        /// <summary>
        /// find below handles this property name: it lets the user pick a type-140 object and
        /// stores that object's Descrizione. recalc later looks the object up again by that text.
        /// </summary>
        [Editor(typeof(pellelixFindObjectEditor), typeof(UITypeEditor))]
        [Description("Combinazione")]
        [Category("A) Generale")]
        public String Combinazione
        {
            get { return getCheckString("Combinazione", _ListofCombinazioni[0]); }
            set
            {
                setVar("Combinazione", value);
            }
        }

        [DisplayName("Tipologia Tiranti")]
        [Description("Tipologia Tiranti")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public String TipoTirante
        {
            get { return getCheckString("TipoTirante", _ListofTipoTirante[0]); }
            set
            {
                setVar("TipoTirante", value);
            }
        }

        [SdMAttribute(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Diametro trefoli")]
        [Description("Diametro trefoli")]
        [Category(catAcciaio)]
        public double d_tref
        {
            get { return getVarD("d_tref"); }
            // Most input setters round to two decimals before storing, so 15.234 is kept as 15.23.
            // D, Csi3, Csi4, Dcorr, gamma_tipotir and delta_tipotir are stored as given.
            set { setVar("d_tref", Math.Round(value, 2)); }
        }

        /// <summary>
        /// Reading this property computes π·d²/4 from d_tref and writes it through setVarD, so the
        /// stored value follows d_tref only after a read. Example: d_tref 15.2 gives 725.83 / 4 =
        /// 181.46.
        /// </summary>
        [SdMAttribute(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Area del trefolo")]
        [Description("Area del trefolo")]
        [Category(catAcciaio)]
        public double Atre => 
            setVarD("Atre", Math.Round(Math.PI * Math.Pow(d_tref, 2) / 4, 2));

        [SdMAttribute(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Numero trefoli")]
        [Description("Numero di trefoli")]
        [Category(catAcciaio)]
        public int n_tref
        {
            get { return getVarI("n_tref"); }
            set { setVar("n_tref", value); }
        }

        /// <summary>
        /// Reads Atre first, which refreshes Atre's stored value too. Example: 181.46 × 4 strands =
        /// 725.84.
        /// </summary>
        [SdMAttribute(uSdM.mmq, uSdM.mmq)]
        [DisplayName("Area complessiva")]
        [Description("Area complessiva dell'acciaio")]
        [Category(catAcciaio)]
        public double At => 
            setVarD("At", Math.Round(Atre * n_tref, 2));

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione caratteristica di rottura")]
        [Description("Tensione caratteristica di rottura dell'acciaio")]
        [Category(catAcciaio)]
        public double ftpk
        {
            get { return getVarD("ftpk"); }
            set { setVar("ftpk", Math.Round(value,2)); }

        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione caratteristica di snervamento")]
        [Description("Tensione caratteristica di snervamento dell'acciaio alla deformazione dell'1%")]
        [Category(catAcciaio)]
        public double fp1k
        {
            get { return getVarD("fp1k"); }
            set { setVar("fp1k", Math.Round(value, 2)); }
        }

        

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione unit. media aderenza")]
        [Description("Tensione unitaria media di aderenza malta-terreno")]
        [Category(catAcciaio)]
        public double sk_med
        {
            get { return getVarD("sk_med"); }
            set { setVar("sk_med", Math.Round(value, 2)); }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Tensione unit. min aderenza")]
        [Description("Tensione unitaria minima di aderenza malta-terreno")]
        [Category(catMalta)]
        public double sk_min
        {
            get { return getVarD("sk_min"); }
            set { setVar("sk_min", Math.Round(value, 2)); }
        }

        /// <summary>
        /// Read-only here; recalc fills it from selviRen.Tiranti.sd.
        /// </summary>
        [DisplayName("Tensione unitaria di progetto ")]
        [Description("Tensione unitaria di progetto [MPa]")]
        [Category(catMalta)]
        public double sd => getVarD("sd");

        [DisplayName("Resistenza tangenziale")]
        [Description("Resistenza tangenziale della malta [MPa]")]
        [Category(catMalta)]
        public double taucls
        {
            get { return getVarD("taucls"); }
            set { setVar("taucls", Math.Round(value, 2)); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione permanente")]
        [Description("Azione permanente sul tirante")]
        [Category(catAzioni)]
        public double Ng
        {
            get { return getVarD("Ng"); }
            set { setVar("Ng", Math.Round(value, 2)); }
        }

        [DisplayName("Azione variabile")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Azione variabile sul tirante")]
        [Category(catAzioni)]
        public double Nq
        {
            get { return getVarD("Nq"); }
            set { setVar("Nq", Math.Round(value, 2)); }
        }

        /// <summary>
        /// Filled only by recalc from Ng, Nq and the chosen combination's factors.
        /// </summary>
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DisplayName("Azione")]
        [Description("Azione di calcolo sul tirante")]
        [Category(catAzioni)]
        public double Nt => getVarD("Nt");

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro perforazione")]
        [Description("Diametro della perforazione")]
        [Category(catAderenzaMT)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [DisplayName("Coeff.alfa")]
        [Description("Coeff. alfa (abachi Bustamante e Doix)")]
        [Category(catAderenzaMT)]
        public double alfa
        {
            get { return getVarD("alfa"); }
            set { setVar("alfa", Math.Round(value, 2)); }
        }

        /// <summary>
        /// Same read-and-store pattern as Atre. Example: 150 mm × alfa 1.2 = 180 mm.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro di calcolo")]
        [Description("Diametro di calcolo")]
        [Category(catAderenzaMT)]
        public double Ds => setVarD("Ds", Math.Round(D * alfa, 2));

        [DisplayName("Coeff. Correlazione Csi3")]
        [Description("Coeff. Correlazione Csi3 per numero verticali indagate")]
        [Category(catAderenzaMT)]
        public double Csi3
        {
            get { return getVarD("Csi3"); }
            set { setVar("Csi3", value); }
        }

        [DisplayName("Coeff. Correlazione Csi4")]
        [Description("Coeff. Correlazione Csi4 per numero verticali indagate")]
        [Category(catAderenzaMT)]
        public double Csi4
        {
            get { return getVarD("Csi4"); }
            set { setVar("Csi4", value); }
        }

        /// <summary>
        /// L1, L2, L3 and Lmin have no setter. recalc writes them rounded to two decimals, and they
        /// keep their previous values whenever recalc stops before reaching them.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima")]
        [Description("Lunghezza min verifica aderenza malta-terreno")]
        [Category(catAderenzaMT)]
        public double L1 => getVarD("L1");

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro corrugato")]
        [Description("Diametro del corrugato")]
        [Category(catAderenzaMC)]
        public double Dcorr
        {
            get { return getVarD("Dcorr"); }
            set { setVar("Dcorr", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima")]
        [Description("Lunghezza min verifica aderenza malta-corrugato")]
        [Category(catAderenzaMC)]
        public double L2 => getVarD("L2");

        /// <summary>
        /// Takes the sum of strand diameters as d_tref times n_tref and stores it on each read.
        /// Example: 15.2 × 4 = 60.8.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Somma diametri dei trefoli")]
        [Description("Somma dei diametri dei trefoli")]
        [Category(catAderenzaMA)]
        public double d => setVarD("d", Math.Round(d_tref * n_tref, 2));

        [DisplayName("Coeff. gamma")]
        [Description("Coeff. correttivo gamma (dipende da tipo trefoli)")]
        [Category(catAderenzaMA)]
        public double gamma_tipotir
        {
            get { return getVarD("gamma_tipotir"); }
            set { setVar("gamma_tipotir", value); }
        }

        [DisplayName("Coeff. delta")]
        [Description("Coeff. correttivo delta (dipende da numero trefoli)")]
        [Category(catAderenzaMA)]
        public double delta_tipotir
        {
            get { return getVarD("delta_tipotir"); }
            set { setVar("delta_tipotir", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza minima")]
        [Description("Lunghezza min verifica aderenza malta-acciaio")]
        [Category(catAderenzaMA)]
        public double L3 => getVarD("L3");

        [SdMAttribute(uSdM.m,uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza minima")]
        [Category(catRisultati)]
        public double Lmin => getVarD("Lmin");

        /// <summary>
        /// For Combinazione, opens a list of type-140 objects and returns the chosen one's
        /// Descrizione, or an empty string when nothing is picked. For any other name the incoming
        /// value comes back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Combinazione"))
            {
                csiCombinazioneCaricoGEO currobj = (csiCombinazioneCaricoGEO)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 140, "", true);
                if (!Equals(currobj, null))
                    return currobj.Descrizione;
                else
                    return "";
            }
            return value;
        }

        public override bool recalc(String name)
        {
            // The @create notification returns success without computing anything, so no lengths
            // are produced at creation.
            if (name.Equals("@create"))
                return true;

            // The combination is found by matching Descrizione to the stored text. If no object
            // matches, recalc returns false before Nt or any length is written.
            csiCombinazioneCaricoGEO currobj = (csiCombinazioneCaricoGEO)component.getObject(140, "Descrizione", Combinazione);
            if (Equals(currobj, null))
                return false;

            // Example: Ng 300 and Nq 100 with factors 1.3 and 1.5 give 390 + 150 = 540.
            setVarD("Nt", Ng * currobj.G1_sfav + Nq * currobj.Q_sfav);

            // The length calculation works on static members of selviRen.Tiranti shared by every
            // caller, so all inputs must be copied in before the calc_ methods run. Reading Ds
            // here also stores its value.
            selviRen.Tiranti.Nt = Nt;
            selviRen.Tiranti.Ds = Ds;
            selviRen.Tiranti.sk_med = sk_med;
            selviRen.Tiranti.sk_min = sk_min;
            selviRen.Tiranti.Ds = Ds;
            selviRen.Tiranti.csi3 = Csi3;
            selviRen.Tiranti.csi4 = Csi4;

            double gamma_R;
            // The comparison is exact and case-sensitive: any other text, such as "temporanei",
            // selects AncorTmp.
            if (TipoTirante.Equals("permanenti"))
                gamma_R = currobj.AncorPerm;
            else
                gamma_R = currobj.AncorTmp;

            selviRen.Tiranti.gamma_R = gamma_R;
            selviRen.Tiranti.Dcorr = Dcorr;
            selviRen.Tiranti.taucls = taucls;
            selviRen.Tiranti.d_tref = d_tref;
            selviRen.Tiranti.n_tref = n_tref;
            selviRen.Tiranti.gamma_tipotir = gamma_tipotir;
            selviRen.Tiranti.delta_tipotir = delta_tipotir;
            // The calls run in order, and each result is stored as soon as it is computed. An
            // exception in a later call leaves the earlier lengths updated and the later ones
            // unchanged; its message is shown and recalc returns false.
            try
            {
                setVar("L1", Math.Round(selviRen.Tiranti.calc_L1(), 2));
                // sd is taken from Tiranti only after calc_L1 has run.
                setVar("sd", Math.Round(selviRen.Tiranti.sd, 2));
                setVar("L2", Math.Round(selviRen.Tiranti.calc_L2(), 2));
                setVar("L3", Math.Round(selviRen.Tiranti.calc_L3(), 2));
                // Lmin stores the result of calc_Lmax.
                setVar("Lmin", Math.Round(selviRen.Tiranti.calc_Lmax(), 2));
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returning true from both the supported and exclusive overrides makes the property grid
        /// show a closed drop-down for TipoTirante that holds only the values in
        /// _ListofTipoTirante.
        /// </summary>
        class objStringConverter : StringConverter
        {
            //#####################################################
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //#####################################################
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //#####################################################
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TipoTirante"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoTirante);
                // Any other property gets null, so it has no list of standard values.
                return null;
            }
        }
    }
}
