/*
 * Defines property-grid components for rectangular reinforced-concrete sections: one class holding
 * geometry and reinforcement, and four checks built on csiCalcRettCA. Each class reads and stores
 * its inputs and results by name through getVarD, getVarS and setVar. A check's recalc builds a
 * new sezRettCA from Base, Altezza and the tensile and compressed steel areas. It then sets
 * material values and covers on sezStructCA, runs one calculation and writes the results back with
 * unit conversions. If the calculation or storing the results throws, recalc shows a message and
 * returns false.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// Holds section geometry, the two covers and the two reinforcement objects. setDefault seeds a
    /// 30 by 60 section with a cover of 3 on each face, in the cm units the SdM attributes declare.
    /// </summary>
    public class csiCalcSezTCA : csiCalcVerCA
    {
        // *************************************************************
        //                   Constructor
        // *************************************************************
        public csiCalcSezTCA(csiComponent component)
            : base(component, 0)
        {

        }
        public csiCalcSezTCA(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcSezTCA(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        // *************************************************************
        //                   Public methods
        // *************************************************************
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();

            // These assignments run after the base defaults, so they override any value the base
            // set under the same names.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
        }
        public override int getIcon(int mode)
        {
            return 1147;
        }

        #region Misti

        /// <summary>
        /// Written through setVarRange rather than setVar, so the value goes through the range
        /// handling tied to the [10;200] Range attribute. The other lengths in this class use plain
        /// setVar and carry no range.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [Range("[10;200]")]
        [Description("Base sezione")]
        [Category("D) Geometria")]
        public double Base
        {
            get
            {
                return getVarD("Base");
            }
            set
            {
                setVarRange("Base", value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [Range("[10;200]")]
        [Description("Altezza sezione")]
        [Category("D) Geometria")]
        public double Altezza
        {
            get
            {
                return getVarD("Altezza");
            }
            set
            {
                setVarRange("Altezza",  value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Spessore ala")]
        [Description("Spessore ala")]
        [Category("D) Geometria")]
        public double s_ala
        {
            get
            {
                return getVarD("s_ala");
            }
            set
            {
                setVar("s_ala", value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Spessore nervatura")]
        [Description("Spessore nervatura")]
        [Category("D) Geometria")]
        public double s_nervatura
        {
            get
            {
                return getVarD("s_nervatura");
            }
            set
            {
                setVar("s_nervatura", value);
            }
        }

        /// <summary>
        /// The getter hands back the iAft object held by the base on every path. The setter
        /// discards assignments, so the grid changes the bars through the expanded object's own
        /// properties, shown by ExpandableObjectConverter.
        /// </summary>
        [SdM(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro tesa")]
        [Description("Area di ferro tesa")]
        [Category("E) Armature")]
        public csiFerriCA Aft
        {
            get
            {
                if (!iAft._ferri.Equals("")) return iAft;
                string ca = getVarS("Aft");
                if (ca.Equals("0")) ca = "";
                return iAft;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same pattern as Aft: the iAfc object is always returned, and assignments are discarded.
        /// </summary>
        [SdM(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DisplayName("Area di ferro compressa")]
        [Description("Area di ferro compressa")]
        [Category("E) Armature")]
        public csiFerriCA Afc
        {
            get
            {
                if (!iAfc._ferri.Equals("")) return iAfc;
                string ca = getVarS("Afc");
                if (ca.Equals("0")) ca = "";
                return iAfc;
            }
            set
            {
            }
        }

        /// <summary>
        /// Cover on the tension side. recalc copies it to sezStructCA.copriferro, while c2 goes to
        /// copriferro2.
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("copriferro in zona tesa")]
        [Description("Copriferro in zona tesa")]
        [Category("D) Geometria")]
        public double c
        {
            get
            {
                return getVarD("c");
            }
            set
            {
                setVar("c", value);
            }
        }

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("copriferro in zona compressa")]
        [Description("Copriferro in zona compressa")]
        [Category("D) Geometria")]
        public double c2
        {
            get
            {
                return getVarD("c2");
            }
            set
            {
                setVar("c2", value);
            }
        }

        #endregion
        

    }
    /// <summary>
    /// Serviceability crack check. From the applied moment it derives the neutral axis and inertia
    /// of the section without tensile concrete, the steel stress, the first-cracking moment, the
    /// mean crack spacing, the mean steel strain and the crack width.
    /// </summary>
    public class csiCalcSLERettCAFE : csiCalcRettCA
    {
        // *************************************************************
        //                   Constructor
        // *************************************************************
        public csiCalcSLERettCAFE(csiComponent component)
            : base(component, 0)
        {

        }
        public csiCalcSLERettCAFE(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcSLERettCAFE(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }


        // *************************************************************
        //                   Component setting
        // *************************************************************        
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "CalcSLERettCAFE";
        }
        public override int csiType()
        {
            return 3311;
        }
        /// <summary>
        /// Returns false on a creation notification or when either side is zero, leaving stored
        /// results unchanged. Otherwise it returns true unless the inner section calls throw.
        /// </summary>
        public override bool recalc(string name)
        {
            // Names starting with @create arrive while the component is being created, and no
            // calculation runs then.
            if (name.StartsWith("@create")) return false;

            if (Base == 0d || Altezza == 0d) return false;

            // Unlike the other checks, this section is always named R1 instead of taking Nome.
            sezRettCA rettCA = new sezRettCA("R1", Base, Altezza);
            rettCA.setAfTesa(Aft.area);
            rettCA.setAfCompressa(Afc.area);

            // Strengths and the elastic modulus are multiplied by 10 and set on sezStructCA,
            // together with c, c2 and Interferro. All of this happens before any section method is
            // called below.
            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;
            sezStructCA.interferro = Interferro;

            try
            {
                // A zero moment skips the calculation, keeps the previous results and still
                // returns true.
                if (M != 0)
                {
                    double Ict = 0d, xct = 0d, sigmaC = 0d,sigmaFt = 0d;
                    double M1f = 0d, Wk = 0d, sm=0d,epsm=0d;
                    // The mean tensile strength is divided by 1.2 before it is used for the
                    // cracking moment and the crack width; for example, fctm 2.4 gives 2.0.
                    double fctm1 = fctm / 1.2d;
                    // De is computed by Aft from its own bar description text.
                    double De = Aft.calcDe(Aft._ferri);
                    try
                    {
                        Ict = rettCA.getIct();
                        xct = rettCA.getXct();
                        // M in kNm is multiplied by 100·100 before it is passed, and the returned
                        // stresses are divided by 10 to match the MPa of the sigma properties. For
                        // example, M = 50 is passed as 500000.
                        sigmaC = rettCA.GetFlsRSigmaC(M * 100 * 100) / 10d;
                        sigmaFt = rettCA.GetFlsRSigmaFt(M * 100 * 100) / 10d;

                        // M1f uses the reduced strength fctm1 and is divided by 10000 when stored,
                        // mirroring the scaling applied to M.
                        M1f = rettCA.calcM1f(fctm1);

                        // calcWk returns the crack width and fills sm and epsm through its ref
                        // arguments. All three are stored without conversion.
                        Wk = rettCA.calcWk(De, sigmaFt, fctm1, ref sm, ref epsm);

                    }
                    catch
                    {
                        // Any failure in the section calls shows a message and returns false
                        // before anything is stored, so the results from the last successful run
                        // remain.
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    // Ict is divided by 100^4 and xct is stored in cm as returned. For example, an
                    // Ict of 540000 is stored as 0.0054, matching the m4 named in the Ict description.
                    setVar("Ict", Ict / Math.Pow(100d, 4d));
                    setVar("xct", xct);
                    setVar("M1f", M1f / 10000d);
                    setVar("Wk", Wk);
                    setVar("sigmaft", sigmaFt);
                    setVar("sm", sm);
                    setVar("epsm", epsm);
                }
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                return false;
            }

            return true;
        }

        // *************************************************************
        //                   SLE
        // *************************************************************
        #region SLE
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro della sezione non reagente a trazione")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double xct
        {
            get
            {
                return getVarD("xct");
            }
        }


        [DisplayName("Momento di inerzia")]
        [Description("Momento di inerzia della sezione non reagente a trazione[m4]")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)), Decimal(4)]
        public double Ict
        {
            get
            {
                return getVarD("Ict");
            }
        }


        /// <summary>
        /// The only input in this class. Every other property in the SLE region is a read-only view
        /// of a value that recalc stores.
        /// </summary>
        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento applicato")]
        [Description("Momento applicato")]
        [Category("F) Sollecitazioni")]
        public double M
        {
            get
            {
                return getVarD("M");
            }
            set
            {
                setVar("M", value);
            }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("sigma del ferro teso")]
        [Description("Sigma del ferro in zona tesa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmaft
        {
            get
            {
                return getVarD("sigmaft");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento di prima fessurazione")]
        [Description("Momento di prima fessurazione")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double M1f
        {
            get
            {
                return getVarD("M1f");
            }
        }

        /// <summary>
        /// Shown with no decimals, and stored exactly as calcWk returned it.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Distanza media fessure")]
        [Description("Distanza media tra le fessure")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)),Decimal(0)]
        public double sm
        {
            get
            {
                return getVarD("sm");
            }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Deformazione media")]
        [Description("Deformazione media dell'acciaio")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)), Decimal(6)]
        public double epsm
        {
            get
            {
                return getVarD("epsm");
            }
        }



        /// <summary>
        /// Unlike the other results, Wk has a setter, so the grid can overwrite it until the next
        /// recalc with a nonzero moment stores a new value.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza fessure")]
        [Description("Larghezza apertura fessure")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)), Decimal(3)]
        public double Wk
        {
            get
            {
                return getVarD("Wk");
            }
            set
            {
                setVar("Wk", value);
            }
        }
        #endregion

    }
    /// <summary>
    /// Serviceability stress check under the applied moment: it reports the neutral axis depth, the
    /// concrete stress, and the tensile and compressed steel stresses.
    /// </summary>
    public class csiCalcSLERettCAFS : csiCalcRettCA
    {
        // *************************************************************
        //                   Constructor
        // *************************************************************
        public csiCalcSLERettCAFS(csiComponent component)
            : base(component, 0)
        {

        }
        public csiCalcSLERettCAFS(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcSLERettCAFS(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }


        // *************************************************************
        //                   Component setting
        // *************************************************************        
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "CalcSLERettCAFS";
        }
        public override int csiType()
        {
            return 3309;
        }
        /// <summary>
        /// Has the same early exits as the crack check. Here the section takes the component name
        /// Nome, and Interferro is not set on sezStructCA.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            if (Base == 0d || Altezza == 0d) return false;

            sezRettCA rettCA = new sezRettCA(Nome, Base, Altezza);
            rettCA.setAfTesa(Aft.area);
            rettCA.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            try
            {
                if (M != 0)
                {
                    double xc, sigmaC, sigmaft, sigmafc;
                    
                    try
                    {
                        // The neutral axis comes from GetFlsRXc, which receives no moment, and is
                        // stored as returned, in the cm of the xc attribute.
                        xc = rettCA.GetFlsRXc();
                        // Each stress call receives M·10000 and its result is divided by 10. For
                        // example, with M = 80 the calls receive 800000.
                        sigmaC = rettCA.GetFlsRSigmaC(M*100*100) / 10d;
                        sigmaft = rettCA.GetFlsRSigmaFt(M*100*100) / 10d;
                        // The compressed-steel stress is negated before storing, so a section
                        // value of -120 is shown as 120.
                        sigmafc = -rettCA.GetFlsRSigmaFc(M*100*100) / 10d;
                    }
                    catch
                    {
                        // On a failure nothing is stored and recalc returns false, so the previous
                        // stresses stay visible.
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                        return false;
                    }

                    setVar("xc", xc);
                    setVar("sigmac", sigmaC);
                    setVar("sigmaft", sigmaft);
                    setVar("sigmafc", sigmafc);
                }
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Errore interno SLE");
                return false;
            }

            return true;
        }

        // *************************************************************
        //                   SLE
        // *************************************************************
        #region SLE

        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter)),Decimal(4)]
        public double xc
        {
            get
            {
                return getVarD("xc");
            }
        }


        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigma cls")]
        [Description("Sigmac")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmac
        {
            get
            {
                return getVarD("sigmac");
            }
        }


        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigmaf teso")]
        [Description("Sigma del ferro in zona tesa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmaft
        {
            get
            {
                return getVarD("sigmaft");
            }
        }

        [SdM(uSdM.MPa, uSdM.MPa)]
        [DisplayName("Sigmaf compresso")]
        [Description("Sigma del ferro in zona compressa")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmafc
        {
            get
            {
                return getVarD("sigmafc");
            }
        }


        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento applicato")]
        [Description("Momento applicato")]
        [Category("F) Sollecitazioni")]
        public double M
        {
            get
            {
                return getVarD("M");
            }
            set
            {
                setVar("M", value);
            }
        }
        #endregion

    }

    /// <summary>
    /// Ultimate bending check: runs the section's SLU routine for the applied moment and reports
    /// the neutral axis, the ultimate moment and the safety factor.
    /// </summary>
    public class csiCalcSLURettCAFS : csiCalcRettCA
    {
        // *************************************************************
        //                   Constructor
        // *************************************************************
        public csiCalcSLURettCAFS(csiComponent component)
            : base(component, 0)
        {

        }
        public csiCalcSLURettCAFS(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcSLURettCAFS(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        // *************************************************************
        //                   Public methods
        // *************************************************************
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();

            // Seeds the same default geometry and covers as csiCalcSezTCA.
            Base = 30;
            Altezza = 60;
            c = 3;
            c2 = 3;
        }

        public override string objectName()
        {
            return "CalcSLURettCAFS";
        }
        public override int csiType()
        {
            return 3307;
        }

        public override bool recalc(string name)
        {
            // Unlike the other checks, a creation notification returns true here instead of false,
            // still without calculating.
            if (name.StartsWith("@create")) return true;

            if (Base == 0d || Altezza == 0d) return false;

            sezRettCA rettCA = new sezRettCA(Nome, Base, Altezza);
            rettCA.setAfTesa(Aft.area);
            rettCA.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            try
            {
                if (M != 0)
                {
                    try
                    {
                        // Called with zero for the first two arguments and the moment multiplied
                        // by 10000. The results are read from the section's arrays afterwards, so
                        // this call must complete first.
                        rettCA.SLU(0, 0, M * 100 * 100);
                    }
                    catch
                    {
                        csiActionCommand.ShowMessage(component, this, "Errore interno SLU");
                        return false;
                    }

                    // Index 0 of xcl and Mu is read. Mu is divided by 10000 to return to kNm and
                    // rounded to 4 decimals, so 2345678.9 becomes 234.5679.
                    setVar("xc", Math.Round(rettCA.xcl[0], 4));
                    setVar("Mu", Math.Round(rettCA.Mu[0] / 100d / 100d, 4));
                    // Ks is taken at the index the section reports in ver_coeffmin and rounded to
                    // 2 decimals.
                    setVar("Ks", Math.Round(rettCA.Ks[rettCA.ver_coeffmin], 2));
                }
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Errore interno SLU");
                return false;
            }

            return true;
        }

        // *************************************************************
        //                   Variabili Calcolo
        // *************************************************************
        #region Calcolo

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento applicato")]
        [Description("Momento applicato")]
        [Category("F) Sollecitazioni")]
        public double M
        {
            get
            {
                return getVarD("M");
            }
            set
            {
                setVar("M", value);
            }
        }
        #endregion

        // *************************************************************
        //                   SLU
        // *************************************************************
        #region SLU
        [SdM(uSdM.cm, uSdM.inch)]
        [DisplayName("Asse neutro")]
        [Description("Posizione asse neutro")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double xc
        {
            get
            {
                return getVarD("xc");
            }
        }

        [SdM(uSdM.kNm, uSdM.kNm)]
        [DisplayName("Momento ultimo")]
        [Description("Momento ultimo")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mu
        {
            get
            {
                return getVarD("Mu");
            }
        }

        /// <summary>
        /// Has no SdM attribute, so it is shown as a plain number.
        /// </summary>
        [DisplayName("Coefficiente di sicurezza")]
        [Description("Coefficiente di sicurezza")]
        [Category("G) Verifiche")]
        public double Ks
        {
            get
            {
                return getVarD("Ks");
            }
        }
        #endregion

    }
    /// <summary>
    /// Shear check for the applied axial load: computes the resistance without shear reinforcement
    /// and, when stirrups are given, the resistance with them.
    /// </summary>
    public class csiCalcSLURettCAT : csiCalcRettCA
    {
        // *************************************************************
        //                   private member
        // *************************************************************
        private csiStaffeCA iStaffe_t;

        // *************************************************************
        //                   Constructor
        // *************************************************************
        public csiCalcSLURettCAT(csiComponent component)
            : base(component, 0)
        {

        }
        public csiCalcSLURettCAT(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiCalcSLURettCAT(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }

        // *************************************************************
        //                   Public methods
        // *************************************************************
        public override void init()
        {
            base.init();
            // Rebuilt on every init, so it picks up the Staffe text as it is stored at that
            // moment.
            iStaffe_t = new csiStaffeCA(this, "Staffe", getVarS("Staffe"), false);
        }
        public override void setDefault()
        {
            base.setDefault();


        }

        public override string objectName()
        {
            return "CalcSLURettCAT";
        }
        public override int csiType()
        {
            return 3310;
        }

        public override bool recalc(string name)
        {
            if (name.StartsWith("@create")) return false;

            if (Base == 0d || Altezza == 0d) return false;

            sezRettCA rettCA = new sezRettCA(Nome, Base, Altezza);
            rettCA.setAfTesa(Aft.area);
            rettCA.setAfCompressa(Afc.area);

            sezStructCA.Rb_primo = fcd * 10;
            sezStructCA.Ra_star = fyd * 10;
            sezStructCA.Ea = Es * 10;
            sezStructCA.copriferro = c;
            sezStructCA.copriferro2 = c2;

            
            // Besides the values scaled by 10, the characteristic and design strengths are also
            // set unscaled before calcTlim runs.
            sezStructCA.fck = fck;
            sezStructCA.fcd = fcd;
            sezStructCA.fyk = fyk;
            sezStructCA.fyd = fyd;

            try
            {
                // calcolo per staffe
                double area_stt = iStaffe_t.area;
                // Stirrup area and spacing come from the stirrup object. An area of zero or less
                // skips the reinforced calculation.
                double passo_stt = iStaffe_t.passo;
                double TcRd = 0d, TRd_NoFe = 0d, v3 = 0d, v4 = 0d, TRd = 0d;
                try
                {
                    // N in kN is multiplied by 1000 before both calls, and the results are divided
                    // by 1000 when stored; for example, N = 150 is passed as 150000. TcRd is
                    // filled through the out argument.
                    TRd_NoFe = rettCA.calcTlim(N * 1000d, out TcRd);
                    // Without stirrups TRd stays 0, so Vrd is stored as 0.
                    if (area_stt > 0) TRd = rettCA.calcTlim(N * 1000d, area_stt, passo_stt, out v3, out v4);
                }
                catch
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo");
                    return false;
                }
                // A zero unreinforced resistance stores a text instead of a number, with the TcRd
                // bound in kN on a second line. For example, TcRd 85432 gives Vrd<85.43, formatted
                // with the current culture's decimal separator.
                if (TRd_NoFe == 0)
                    setVar("Vrd_NoFe", "Occorre armare a taglio" + "\r\nVrd<" + (TcRd / 1000d).ToString("0.##"));
                else
                    setVar("Vrd_NoFe", (TRd_NoFe / 1000d).ToString("0.##"));

                // Divided by 1000 like the other shear results, then rounded to 2 decimals.
                setVar("Vrd", Math.Round(TRd / 1000d, 2));
            }
            catch
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo");
                return false;
            }

            return true;
        }

       

        // *************************************************************
        //                   Variabili Calcolo
        // *************************************************************
        #region Calcolo

        [SdM(uSdM.cmq, uSdM.cmq)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("Area di ferro tesa")]
        [Category("E) Armature")]
        public csiStaffeCA Staffe
        {
            // Returns the object built in init. Assignments are discarded, so edits go through its
            // expanded properties.
            get
            {
                return iStaffe_t;
            }
            set
            {
            }
        }


        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Carico assiale")]
        [Description("Carico assiale applicato")]
        [Category("F) Sollecitazioni")]
        public double N
        {
            get
            {
                return getVarD("N");
            }
            set
            {
                setVar("N", value);
            }
        }
        #endregion

        // *************************************************************
        //                   SLU
        // *************************************************************
        #region SLU
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd senza armatura a taglio")]
        [Description("Resistenza a taglio per sezioni non armate")]
        [Category("G) Verifiche")]
        public string Vrd_NoFe
        {
            // Read as text because recalc stores either a formatted number or the reinforcement
            // message.
            get
            {
                return getVarS("Vrd_NoFe");
            }
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Vrd con armatura a taglio")]
        [Description("Resistenza a taglio per sezioni armate a taglio")]
        [Category("G) Verifiche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vrd
        {
            get
            {
                return getVarD("Vrd");
            }
        }
        #endregion

    }
}
