/*
 * Models one internal system of a structure for a lightning risk calculation. It stores its
 * settings as named variables through the csiObject base and turns them into probability factors.
 * Choice properties hold display strings from the static lists, and each calculation maps a stored
 * string back to a number, either through a parallel coefficient array with ExtStrings.lookup or
 * through Array.IndexOf into the _PLD and _PLI tables. Structure data (Ks1, PEB) and line data
 * (length, shielding, bonding, type) are fetched from the owning component on every call, so
 * results follow the current structure and the line whose number equals Linea. The cached cKS3,
 * cKS4, cSpd, cCld and cCli variables are refreshed only by init, the KS3 and UW setters and
 * forcesUpdate.
 */
using System;

namespace selbeZa
{
    public class csiImpiantoInternoRF : csiObject
    {
        #region Categorie
        /// <summary>
        /// Category names used by the Category attributes below to group the properties into
        /// installation, protection measures and prevention measures.
        /// </summary>
        public const String catImpianto = "A) Impianto";
        public const String catProtezione = "P) Misure di protezione";
        public const String catMisure = "S) Misure di prevenzione";
        #endregion

        /// <summary>
        /// Display strings offered for Spd. Each position lines up with _Pspd, so "LPL II" at index
        /// 2 sits beside 0.02. add() takes an index into this list, not the text.
        /// </summary>
        static public String[] _ListofSPD = {
            "Nessun sistema di SPD",
            "LPL III-IV",
            "LPL II",
            "LPL I",
            "SPD a protezione rinforzata (1.5x)",
            "SPD a protezione rinforzata (2x)",
            "SPD a protezione rinforzata (3x)"
        };
        /// <summary>
        /// Choices for Cldi, index-aligned with both _Cld and _Cli as the trailing notes show.
        /// Entry 9 is also compared by value in calcPMS, so the order must stay in step with those
        /// arrays.
        /// </summary>
        static public String[] _ListofCldi = {
            "Linea aerea non schermata",                    // CLD = 1                              CLI = 1
            "Linea interrata non schermata",                // CLD = 1                              CLI = 1
            "Linea di energia sistema TN-CS",               // CLD = 1                              CLI = 0.2
            "Linea interrata schermata",                    // CLD = 1                              CLI = 0.3
            "Linea aerea schermata",                        // CLD = 1                              CLI = 0.1
            "Linea interrata schermata",                    // CLD = 1                              CLI = 0
            "Linea aerea schermata",                        // CLD = 1                              CLI = 0
            "Cavi protetti contro i fulmini",               // CLD = 0                              CLI = 0
            "Nessuna linea esterna",                        // CLD = 0                              CLI = 0
            "Ogni tipo di linea"                            // per impostare le linee fuori library
        };
        /// <summary>
        /// Choices for KS3, aligned with _Ks3, so the 10 mq entry sits beside 0.2.
        /// </summary>
        static public String[] _ListofKs3 = {
            "Cavi non schermati con area spire 50 mq",
            "Cavi non schermati con area spire 10 mq",
            "Cavi non schermati con area spire 0.5 mq",
            "Cavi schermati"
        };
        /// <summary>
        /// Withstand voltage choices. Their position selects the _Uw value and the row of _PLD and
        /// _PLI, so "2,5 kV" is row 2 and 2.5.
        /// </summary>
        static public String[] _ListofUw = {
            "1 kV",
            "1,5 kV",
            "2,5 kV",
            "4 kV",
            "6 kV"
        };

        /// <summary>
        /// objStringConverter fornisce le stringhe per le properties del listbox
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            // abilita la combo standard
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            // limita i valori a quelli della lista
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            // then call your method to get your own set of StandardValues
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
                GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Picks the list by the name of the property being edited, so these strings must
                // match the property names Spd, Cldi, KS3 and UW. Any other property gets null and
                // thus no list.
                if (context.PropertyDescriptor.Name.Equals("Spd"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiImpiantoInternoRF._ListofSPD);
                else if (context.PropertyDescriptor.Name.Equals("Cldi"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiImpiantoInternoRF._ListofCldi);
                else if (context.PropertyDescriptor.Name.Equals("KS3"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiImpiantoInternoRF._ListofKs3);
                else if (context.PropertyDescriptor.Name.Equals("UW"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiImpiantoInternoRF._ListofUw);
                else
                    return null;
            }
        }

        /// <summary>
        /// Probability per SPD choice, in the order of _ListofSPD. Index 0 ("Nessun sistema di
        /// SPD") is 1.0, which leaves the products in calcPC, calcPM, calcPW and calcPZ unchanged.
        /// </summary>
        double[] _Pspd = { 1.0, 0.05, 0.02, 0.01, 0.005, 0.002, 0.001 };
        /// <summary>
        /// _Cld and _Cli follow _ListofCldi position by position, matching its trailing notes. For
        /// example, index 2 gives Cld 1 and Cli 0.2.
        /// </summary>
        double[] _Cld = { 1, 1, 1, 1, 1, 1, 1, 0, 0, 0 };
        double[] _Cli = { 1, 1, 0.2, 0.3, 0.1, 0, 0, 0, 0, 0 };

        /// <summary>
        /// KS3 factor per _ListofKs3 entry, from 1 for 50 mq loops down to 0.0001 for shielded
        /// cables.
        /// </summary>
        double[] _Ks3 = { 1, 0.2, 0.01, 0.0001 };

        /// <summary>
        /// Withstand voltage in kV per _ListofUw entry; getKS4 takes its reciprocal.
        /// </summary>
        double[] _Uw = { 1, 1.5, 2.5, 4, 6 };

        /// <summary>
        /// Rows follow _ListofUw and columns follow rangelrs(): 0 for Lrs in (5,20], 1 for (1,5], 2
        /// for at most 1. For example, UW "4 kV" with Lrs 3 reads _PLD[3,1] = 0.3.
        /// </summary>
        double[,] _PLD = { { 1.00, 0.9, 0.6 }, { 1.00, 0.8, 0.4 }, { 0.95, 0.6, 0.2 }, { 0.90, 0.3, 0.04 }, { 0.80, 0.1, 0.02 } };
        /// <summary>
        /// Rows follow _ListofUw and columns follow getLtype(); only columns 0 and 1 exist. For
        /// example, "1,5 kV" with line type 1 gives 0.6.
        /// </summary>
        double[,] _PLI = { { 1.00, 1.0 }, { 0.50, 0.6 }, { 0.20, 0.3 }, { 0.08, 0.16 }, { 0.040, 0.1 } };

        /// <summary>
        /// Last structure and line fetched. Each getter reassigns them before reading, so no result
        /// depends on an earlier fetch.
        /// </summary>
        csiStrutturaRF _str = null;
        csiLineaRF _line = null;

        public csiImpiantoInternoRF(csiComponent component) : base(component) { }
        public csiImpiantoInternoRF(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Passing bInit true also runs init, so the cached cKS3 and cKS4 are filled at
        /// construction.
        /// </summary>
        public csiImpiantoInternoRF(csiComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // Stores the KS3 and KS4 coefficients derived from the current KS3 and UW strings, the
            // same values the setters of those properties keep up to date.
            setVar("cKS3", getKS3());
            setVar("cKS4", getKS4());
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the values of the object the component returns for this type, then takes a
            // fresh number from getNextName, which replaces any copied Num.
            copyFrom(component.getObject(csiType()));
            Num = System.Convert.ToInt32(component.getNextName(csiType(), "Num", ""));
        }

        public override String objectName()
        {
            return "ImpiantoInternoRF";
        }

        public override int csiType()
        {
            return (int)csiApp.Types.cINT;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Reports this object as valid whatever the mode.
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 1124;
        }

        /// <summary>
        /// Builds an installation from twelve string fields: the zone list, the line number,
        /// indexes into _ListofSPD, _ListofCldi, _ListofKs3 and _ListofUw (fields 2, 3, 7, 8),
        /// booleans for shield, SPD4 and the three PTU measures, and a number for KS2. For example,
        /// field 2 = "2" sets Spd to "LPL II".
        /// </summary>
        static public void add(csiComponent component, String[] parameters)
        {
            csiImpiantoInternoRF newobj = new csiImpiantoInternoRF(component);

            newobj.createDataRow();
            newobj.setDefault();
            // A missing field, unparsable text or out-of-range list index ends up here and is
            // rethrown as one generic error, so a bad row is never added to the component.
            try
            {
                // Numbered after the objects of this type already in the component, overriding the
                // number setDefault chose.
                newobj.Num = component.getDataCount((int)csiApp.Types.cINT) + 1;
                newobj.Zone = parameters[0];
                newobj.Linea = Convert.ToInt32(parameters[1]);
                newobj.Spd = _ListofSPD[Convert.ToInt16(parameters[2])];
                newobj.Cldi = _ListofCldi[Convert.ToInt16(parameters[3])];
                newobj.InShield = Convert.ToBoolean(parameters[4]);
                newobj.SPD4 = Convert.ToBoolean(parameters[5]);
                newobj.KS2 = Convert.ToDouble(parameters[6]);
                newobj.KS3 = _ListofKs3[Convert.ToInt16(parameters[7])];
                newobj.UW = _ListofUw[Convert.ToInt16(parameters[8])];
                newobj.PTU0 = Convert.ToBoolean(parameters[9]);
                newobj.PTU1 = Convert.ToBoolean(parameters[10]);
                newobj.PTU2 = Convert.ToBoolean(parameters[11]);
            }
            catch
            {
                throw new Exception("formato impianto interno errata");
            }

            component.addNewObject(newobj);
        }

        private csiStrutturaRF getStruttura()
        {
            // Asks for the structure object at position 1 of its type. When none is returned,
            // getKs1 and getPeb fall back to 0, which zeroes Ks1 in calcPMS and PEB in calcPU and
            // calcPV.
            return (csiStrutturaRF)component.getObject((int)csiApp.Types.cSTR, 1);
        }
        private int getKs1()
        {
            return (_str = getStruttura()) != null ? _str.Ks1 : 0;
        }
        private double getPeb()
        {
            return (_str = getStruttura()) != null ? _str.getPEB() : 0;
        }

        private csiLineaRF getLinea()
        {
            // Finds the line whose Numero equals Linea as text. The line getters below each repeat
            // this search and use 0 or false when nothing matches.
            return (csiLineaRF)component.getObject((int)csiApp.Types.cLIN, "Numero", Linea.ToString());
        }
        private double getLrs()
        {
            return (_line = getLinea()) != null ? _line.Lrs : 0;
        }
        private Boolean getLsShield()
        {
            return (_line = getLinea()) != null ? _line.Lb : false;
        }
        private Boolean getLBond()
        {
            return (_line = getLinea()) != null ? _line.Ls : false;
        }
        private int getLtype()
        {
            return (_line = getLinea()) != null ? _line.getLType() : 0;
        }

        /// <summary>
        /// These getters pass the stored string, its display list and the index-aligned coefficient
        /// array to ExtStrings.lookup.
        /// </summary>
        private double getSPD()
        {
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd);
        }
        private double getCLD()
        {
            return ExtStrings.lookup(Cldi, _ListofCldi, _Cld);
        }
        private double getCLI()
        {
            return ExtStrings.lookup(Cldi, _ListofCldi, _Cli);
        }
        private double getUW()
        {
            return ExtStrings.lookup(UW, _ListofUw, _Uw);
        }
        private double getKS3()
        {
            return ExtStrings.lookup(KS3, _ListofKs3, _Ks3);
        }
        private double getKS4()
        {
            // KS4 is the reciprocal of the withstand voltage in kV; for example, "2,5 kV" gives 1
            // / 2.5 = 0.4.
            return 1d / getUW();
        }
        /// <summary>
        /// Cpc - parte c 
        /// </summary>
        public double calcPC()
        {
            double vRet = 0;

            // Without an internal shield the SPD probability stands alone. With one, Cld also
            // multiplies in, so a Cldi choice with Cld 0 brings PC to 0 whatever the SPD.
            if (InShield == false)
            {
                vRet = ExtStrings.lookup(Spd, _ListofSPD, _Pspd);
            }
            else
            {
                vRet = ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * ExtStrings.lookup(Cldi, _ListofCldi, _Cld);
            }

            return vRet;
        }
        /// <summary>
        /// calcPMS - parte M senza SPD
        /// </summary>
        public double calcPMS()
        {
            // The "Ogni tipo di linea" entry returns 0 before any structure or line factor is
            // read.
            if (Cldi.Equals(_ListofCldi[9]))
                return 0;

            // Squares the product of Ks1, KS2, KS3 and KS4. With Ks1 1, KS2 1, KS3 0.2 and UW "2,5
            // kV" (KS4 0.4), the product is 0.08 and PMS is 0.0064.
            return Math.Pow(getKs1() * KS2 * getKS3() * getKS4(), 2);
        }
        /// <summary>
        /// Cpm - parte M 
        /// </summary>
        public double calcPM()
        {
            // Without an SPD4 system the result is PMS alone. With one, PMS is scaled by the SPD
            // probability; for example, "LPL III-IV" (0.05) times 0.0064 gives 0.00032.
            if (SPD4 == false)
                return calcPMS();

            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPMS();
        }

        public int rangelrs()
        {
            // Buckets the line's Lrs into a _PLD column. Values above 20 fall through every test
            // and throw, which calcPLD avoids by checking Lrs <= 20 first.
            double vlrs = getLrs();

            if (vlrs <= 20 && vlrs > 5) return 0;
            if (vlrs <= 5 && vlrs > 1) return 1;
            if (vlrs <= 1) return 2;

            throw (new Exception("rangelrs()"));
        }
        /// <summary>
        /// calcPLD - parte LD
        /// </summary>
        public double calcPLD()
        {
            // Uses the table only when both line flags are true and Lrs is within 20; otherwise
            // PLD is 1. UW must be one of the _ListofUw strings, because Array.IndexOf returns -1
            // for any other text and the array access then throws.
            if (getLsShield() && getLBond() && getLrs() <= 20)
                return _PLD[Array.IndexOf(_ListofUw, UW), rangelrs()];
            return 1;
        }
        /// <summary>
        /// calcPTU0 - parte PTU 0 misure dicostruttive
        /// </summary>
        public double calcPTU0()
        {
            // Each PTU measure is a factor of 1 when absent. Present, warning notices give 0.1,
            // while insulation and barriers give 0.01 each.
            return (PTU0 == false) ? 1.0 : 0.1;
        }
        /// <summary>
        /// calcPTU1 - parte PTU 1 misure dicostruttive
        /// </summary>
        public double calcPTU1()
        {
            return (PTU1 == false) ? 1.0 : 0.01;
        }
        /// <summary>
        /// calcPTU2 - parte PTU 2 misure dicostruttive
        /// </summary>
        public double calcPTU2()
        {
            return (PTU2 == false) ? 1.0 : 0.01;
        }
        /// <summary>
        /// calcPTU 
        /// </summary>
        public double calcPTU()
        {
            // With all three measures present the product is 0.1 * 0.01 * 0.01 = 0.00001.
            return calcPTU0() * calcPTU1() * calcPTU2();
        }
        /// <summary>
        /// calcPU 
        /// </summary>
        public double calcPU()
        {
            //  PU = PTU * PEB * PLD * Cld
            return calcPTU() * getPeb() * calcPLD() * getCLD();
        }
        /// <summary>
        /// calcPV 
        /// </summary>
        public double calcPV()
        {
            //  PV = PEB * PLD * Cld
            return getPeb() * calcPLD() * getCLD();
        }

        /// <summary>
        /// calcPW 
        /// </summary>
        public double calcPW()
        {
            /*
                PW = PSPD * PLD * Cld
             */
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPLD() * getCLD();
        }

        /// <summary>
        /// Row comes from the UW position, column from the line type, which is 0 when no line
        /// matches Linea. A type above 1, or a UW outside _ListofUw, has no cell in the table.
        /// </summary>
        public double calcPLI()
        {
            return _PLI[Array.IndexOf(_ListofUw, UW), getLtype()];
        }
        /// <summary>
        /// Same shape as calcPW but with PLI and Cli, so a Cldi choice whose Cli is 0 makes PZ 0.
        /// </summary>
        public double calcPZ()
        {
            /*
                PZ = PSPD * PLI * Cli
            */
            return ExtStrings.lookup(Spd, _ListofSPD, _Pspd) * calcPLI() * getCLI();
        }
        /// <summary>
        /// Refreshes the hidden cSpd, cCld and cCli values, which no setter updates; cKS3 and cKS4
        /// are kept by the KS3 and UW setters instead.
        /// </summary>
        public override void forcesUpdate()
        {
            setVar("cSpd", getSPD());
            setVar("cCld", getCLD());
            setVar("cCli", getCLI());
        }
        public Boolean serveZona(int Num)
        {
            // Zone holds zone numbers separated by spaces, and repeated spaces produce no empty
            // entries. The parameter Num hides the Num property, so the zone number asked about is
            // what gets matched. The method returns false when Zone holds no numbers and otherwise
            // depends on where ExtStrings.indexOf finds Num.
            String[] vzone = Zone.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (vzone == null || vzone.Length == 0)
                return false;

            return (ExtStrings.indexOf(Num.ToString(), vzone) > 0);
        }

        [System.ComponentModel.DisplayName("Numero"),
        System.ComponentModel.Description("Numero di impianto"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catImpianto)]
        public int Num
        {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [System.ComponentModel.DisplayName("Descrizione"),
        System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)),
        System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter)),
        System.ComponentModel.Description("Descrizione"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catImpianto)]
        public String Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [System.ComponentModel.DisplayName("Zone"),
        System.ComponentModel.Description("Zone servite:\r\nImmettere i numeri di zona separati da spazio"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catImpianto)]
        public String Zone
        {
            // Read by serveZona; add() fills it from the first field.
            get { return getVarS("Zone"); }
            set { setVar("Zone", value); }
        }
        [System.ComponentModel.DisplayName("Linea"),
        System.ComponentModel.Description("Linea"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catImpianto)]
        public int Linea
        {
            // Matched as text against each line's Numero in getLinea, so an unknown number leaves
            // every line-based factor at its fallback.
            get { return getVarI("Linea"); }
            set { setVar("Linea", value); }
        }
        [System.ComponentModel.DisplayName("Sistema coordinato"),
        System.ComponentModel.Description("Sistema coordinato di Spd"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public String Spd
        {
            // Stored as display text, which is what the SPD lookups and objStringConverter work
            // with.
            get { return getCheckString("Spd", _ListofSPD[0]); }
            set { setVar("Spd", value); }
        }
        [System.ComponentModel.DisplayName("cSpd"),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double cSpd
        {
            // Hidden cached coefficient written by forcesUpdate; the calculations read Spd through
            // lookup, not this value.
            get { return getVarD("cSpd"); }
            set { setVar("cSpd", value); }
        }
        [System.ComponentModel.DisplayName("Coefficienti Cld e Cli"),
        System.ComponentModel.Description("Coefficienti Cld e Cli"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public String Cldi
        {
            // One string drives both the Cld and Cli lookups and the special case in calcPMS.
            get { return getCheckString("Cldi", _ListofCldi[0]); }
            set { setVar("Cldi", value); }
        }
        [System.ComponentModel.DisplayName("cCld"),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double cCld
        {
            get { return getVarD("cCld"); }
            set { setVar("cCld", value); }
        }
        [System.ComponentModel.DisplayName("cCli"),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double cCli
        {
            get { return getVarD("cCli"); }
            set { setVar("cCli", value); }
        }
        [System.ComponentModel.DisplayName("Impianto schermato"),
        System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.Description("InShield - Impianto interno schermato"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public Boolean InShield
        {
            // Chooses between the two formulas in calcPC.
            get { return getVarB("InShield"); }
            set { setVar("InShield", value); }
        }
        [System.ComponentModel.DisplayName("Sistema SPD"),
        System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.Description("Sistema di SPD conforme a IEC 62305-4"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public Boolean SPD4
        {
            // Decides whether calcPM scales PMS by the SPD probability.
            get { return getVarB("SPD4"); }
            set { setVar("SPD4", value); }
        }

        [System.ComponentModel.DisplayName("LPS schermatura interna"),
        System.ComponentModel.Description("LPS schermatura interna"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double KS2
        {
            // Used directly as a number in calcPMS, unlike KS3 and UW, which are stored as list
            // text.
            get { return getVarD("KS2"); }
            set { setVar("KS2", value); }
        }
        [System.ComponentModel.DisplayName("Condutture interne"),
        System.ComponentModel.Description("Caratteristiche delle condutture interne"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public String KS3
        {
            get { return getCheckString("KS3", _ListofKs3[0]); }
            // Setting KS3 also refreshes cKS3 so the cached value follows the new choice.
            set { setVar("KS3", value); setVar("cKS3", getKS3()); }
        }
        [System.ComponentModel.DisplayName("cKS3"),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double cKS3
        {
            // Read-only; changed only by the KS3 setter and init.
            get { return getVarD("cKS3"); }
        }
        [System.ComponentModel.DisplayName("Tensione di tenuta"),
        System.ComponentModel.Description("Tensione di tenuta degli apparati"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public String UW
        {
            // Besides the KS4 lookup, its position in _ListofUw indexes the rows of _PLD and _PLI.
            get { return getCheckString("UW", _ListofUw[0]); }
            // Setting UW also refreshes cKS4 as 1 / withstand voltage.
            set { setVar("UW", value); setVar("cKS4", getKS4()); }
        }
        [System.ComponentModel.DisplayName("cKS4"),
        System.ComponentModel.Browsable(false),
        System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter)),
        System.ComponentModel.Category(csiImpiantoInternoRF.catProtezione)]
        public double cKS4
        {
            get { return getVarD("cKS4"); }
        }

        [System.ComponentModel.DisplayName("Presenza cartelli"),
        System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.Description("Presenza di cartelli monitori"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catMisure)]
        public Boolean PTU0
        {
            // Each PTU flag only switches its own factor in calcPTU0 to calcPTU2.
            get { return getVarB("PTU0"); }
            set { setVar("PTU0", value); }
        }
        [System.ComponentModel.DisplayName("Isolamento elettrico"),
        System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.Description("Isolamento elettrico"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catMisure)]
        public Boolean PTU1
        {
            get { return getVarB("PTU1"); }
            set { setVar("PTU1", value); }
        }
        [System.ComponentModel.DisplayName("Barriere"),
        System.ComponentModel.TypeConverter(typeof(edsBooleanConverter)),
        System.ComponentModel.Description("Barriere"),
        System.ComponentModel.Category(csiImpiantoInternoRF.catMisure)]
        public Boolean PTU2
        {
            get { return getVarB("PTU2"); }
            set { setVar("PTU2", value); }
        }
    }
}
