/*
 * Holds a project's seismic input: soil category, topography, and the peak ground acceleration ag
 * for the SLV and SLD limit states. It turns that input into derived values through the static
 * calculator selviRen.NTC18.Sisma, whose inputs are set before each calc() call. The base class
 * only pushes soil, topography and each ag through the calculator. The wall subclass also chooses
 * beta coefficients and copies every resulting Kh and Kv pair back into stored variables. Both
 * recompute in update(), which ExecuteAction runs after an edit to a watched property; the wall
 * subclass also runs it from init() and from its beta setters.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;

using System.Windows.Forms;

using selneNor;
using selneNor.Common;
using selneNor.Cad;
using selneNor.IFC;
using selneNor.SAP2000;
using selneNor.NTC;
using selviRen;

namespace selneNor
{
    public class zenlelixNTC18Sisma : zenlelixObject
    {
        /// <summary>
        /// Does not call init() itself, unlike the two-argument constructor below.
        /// </summary>
        public zenlelixNTC18Sisma(zenlelixComponent component)
            : base(component, 0)
        {
        }

        /// <summary>
        /// Calls init() once the base constructor has run; the call is virtual, so for the wall
        /// subclass it reaches the override that also runs update().
        /// </summary>
        public zenlelixNTC18Sisma(zenlelixComponent component, int index)
            :base(component, index)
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
        }

        public override string objectName()
        {
            return "NTC18Sisma";
        }

        public override int zenlelixType()
        {
            return 3114;
        }

        public override int getIcon(int mode)
        {
            return 1146;
        }


        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// The letter prefixes order the grid categories: general data first, then SLV with its
        /// overturning and stability subgroups, then SLD.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catSLV = "B) SLV";
        public const string catRib = "B.1) Ribaltamento";
        public const string catStab = "B.2) Stabilità";
        public const string catSLD = "C) SLD";

        public static string[] _ListofCombinazioni = null;

        /// <summary>
        /// Sends soil and topography to the shared static calculator, then sets ag and runs calc()
        /// first with the SLV value and then with the SLD value. Nothing is read back here, and the
        /// calculator is left with ag set to ag_SLD.
        /// </summary>
        public virtual void update()
        {
            

            selviRen.NTC18.Sisma.topografia = Topografia;
            selviRen.NTC18.Sisma.suolo = Suolo;

            selviRen.NTC18.Sisma.ag = ag_SLV;
            selviRen.NTC18.Sisma.calc();

            selviRen.NTC18.Sisma.ag = ag_SLD;
            selviRen.NTC18.Sisma.calc();
        }

        /// <summary>
        /// Exports only the two ag values under the list name Sisma; the wall subclass overrides
        /// this to add its Kh and Kv results.
        /// </summary>
        public override core.obbeLiaeter.ParametersList getParameters()
        {
            core.obbeLiaeter.ParametersList Sisma = new core.obbeLiaeter.ParametersList("Sisma");
            Sisma.set("ag_SLV", ag_SLV);
            Sisma.set("ag_SLD", ag_SLD);
            return Sisma;
        }

        [Description("Categoria suolo"),
        Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Suolo
        {
            get
            {
                // Passes the first soil category of the calculator's list as the default for the
                // stored value.
                return getCheckString("Suolo", selviRen.NTC18.Sisma._ListofCatSuolo[0]);
            }
            set
            {
                setVar("Suolo", value);
            }
        }

        [Description("Topografia"),
        Category(catGenerale),
        TypeConverter(typeof(objStringConverter))]
        public string Topografia
        {
            get
            {
                return getCheckString("Topografia", selviRen.NTC18.Sisma._ListofTopografia[0]);
            }
            set
            {
                setVar("Topografia", value);
            }
        }

        /// <summary>
        /// Limits Suolo and Topografia to the calculator's lists. Supported plus exclusive standard
        /// values make the grid offer a closed drop-down instead of free text.
        /// </summary>
        public class objStringConverter : StringConverter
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
                // Chooses the list by the name of the property being edited and returns null for
                // any other name.
                if (context.PropertyDescriptor.Name.Equals("Suolo")) return new TypeConverter.StandardValuesCollection(selviRen.NTC18.Sisma._ListofCatSuolo);
                else if (context.PropertyDescriptor.Name.Equals("Topografia")) return new TypeConverter.StandardValuesCollection(selviRen.NTC18.Sisma._ListofTopografia);
                else return null;
            }
        }

        [Description("accelerazione orizzontale massima"),
        DisplayName("ag"),
        Category(catSLV),
        Position(-1, 1, -1)]
        public double ag_SLV
        {
            get
            {
                // Stored ag for SLV; the ag(g) property divides it by 9.81, so it is held in m/s².
                return getVarD("ag_SLV");
            }
            set
            {
                setVar("ag_SLV", value);
            }
        }

        [Description("accelerazione orizzontale massima"),
        DisplayName("ag(g)"),
        Category(catSLV),
        Decimal(4),
        TypeConverter(typeof(selneNorDoubleConverter)),
        Position(-1, 2, -1)]
        public double ag_g_SLV
        {
            get
            {
                // Divides by 9.81 m/s² to express ag in units of g and stores the ratio under
                // ag_g_SLV; ag_SLV = 2.5 gives about 0.2548. With no setter, the value follows
                // ag_SLV on every read.
                return (setVarD("ag_g_SLV", ag_SLV / 9.81));
            }
        }

        [Description("accelerazione orizzontale massima"),
        DisplayName("ag"),
        Category(catSLD),
        Position(-1, 1, -1)]
        public double ag_SLD
        {
            get
            {
                return getVarD("ag_SLD");
            }
            set
            {
                setVar("ag_SLD", value);
            }
        }

        [Description("accelerazione orizzontale massima"),
        DisplayName("ag(g)"),
        Category(catSLD),
        Decimal(4),
        TypeConverter(typeof(selneNorDoubleConverter)),
        Position(-1, 2, -1)]
        public double ag_g_SLD
        {
            get
            {
                // Same conversion for SLD: ag_SLD = 1.0 gives about 0.1019.
                return (setVarD("ag_g_SLD", ag_SLD / 9.81));
            }
        }

        /// <summary>
        /// Acts only on PROPERTYUPDATE. When the edited property name in param3 starts with ag or
        /// Fo, or equals Suolo or Topografia, it reruns the virtual update() and asks the sending
        /// view to redraw, so ag(g) and the wall Kh/Kv show new values at once. The sender is cast
        /// to IPellelixView without a check, so in that case it must be one.
        /// </summary>
        public override bool ExecuteAction(System.Object sender, int action, int param1, int param2, string param3)
        {
            if (action == (int)zenlelixAction.PROPERTYUPDATE)
            {

                if (param3.StartsWith("ag_g") || param3.StartsWith("ag") || param3.StartsWith("Fo") ||
                   param3.Equals("Suolo") || param3.Equals("Topografia"))
                {
                    {
                        update();
                        ((IPellelixView)sender).RefreshView();
                    }
                }
            }
            // Returns false in every case, including after an update.
            return false;
        }
    }

    /// <summary>
    /// Extends the seismic object for retaining walls. The SLV and SLD beta coefficients come from
    /// fixed lists, the overturning and stability betas are derived from them and from ag, and
    /// update() stores each Kh/Kv pair as a variable.
    /// </summary>
    public class zenlelixNTC18SismaMuri : zenlelixNTC18Sisma
    {
        public zenlelixNTC18SismaMuri(zenlelixComponent component)
            : base(component, 0)
        {
        }

        public zenlelixNTC18SismaMuri(zenlelixComponent component, int index)
            : base(component, index)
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
            // Needed because every Kh, Kv and derived beta property only reads stored variables;
            // without it they hold nothing computed until a beta or a watched property changes.
            update(); //aggiorno tutti i campi
        }

        public override string objectName()
        {
            return "NTC18SismaMuri";
        }

        public override int zenlelixType()
        {
            return 3253;
        }

        /// <summary>
        /// Beta options are kept as strings with a dot separator, and update() parses them with the
        /// invariant culture, so they read the same under any locale. The first entry is the
        /// default.
        /// </summary>
        public static string[] _ListofBetaSLV = { "0.38", "1" };
        public static string[] _ListofBetaSLD = { "0.47", "1" };


        /// <summary>
        /// Picks the stability beta from ag in units of g and the soil category. Up to 0.1 gives
        /// 0.20; above 0.1 up to 0.2 gives 0.27 on soil A and 0.24 otherwise; above 0.2 up to 0.4
        /// gives 0.30 on soil A and 0.28 otherwise. The ranges do not overlap, so the order of the
        /// tests does not matter. Example: ag_SLV = 2.5 m/s² is 0.2548 g, which gives 0.28 on any
        /// soil but A.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double beta = 0.0;
            if (agg > 0.2 && agg <= 0.4)
            {
                if (Suolo.Equals("A"))
                    beta = 0.30;
                else
                    beta = 0.28;
            }
            if (agg > 0.1 && agg <= 0.2)
            {
                if (Suolo.Equals("A"))
                    beta = 0.27;
                else
                    beta = 0.24;
            }
            if (agg <= 0.1)
                beta = 0.20;
            return beta;
        }

        /// <summary>
        /// Recomputes every derived field. Order matters because the static calculator keeps its
        /// inputs between calc() calls: ag is set to ag_SLV once and reused for the SLV, stability
        /// and overturning runs. The SLD step overwrites ag and so has to stay last. Beta_Rib and
        /// Beta_Stab are stored first because the later steps read them back through their
        /// properties.
        /// </summary>
        public override void update()
        {
            selviRen.NTC18.Sisma.topografia = Topografia;
            selviRen.NTC18.Sisma.suolo = Suolo;

            // Overturning beta: a chosen SLV beta of 1 is kept as is, while any other value is
            // multiplied by 1.5, so the default 0.38 becomes 0.57.
            double beta_slv = Convert.ToDouble(Beta_SLV, CultureInfo.InvariantCulture);
            if (beta_slv == 1.0)
                setVar("Beta_Rib", Math.Round(beta_slv,4));
            else
                setVar("Beta_Rib", Math.Round(1.5 * beta_slv,4));


            // Stability beta comes from ag_SLV in units of g and is rounded to four decimals like
            // the other stored results.
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_SLV / 9.81), 4));

            //--------------------------
            //SLV
            selviRen.NTC18.Sisma.ag = ag_SLV;
            selviRen.NTC18.Sisma.beta = Convert.ToDouble(Beta_SLV, CultureInfo.InvariantCulture);
            // Each Kh and Kv pair is copied right after its calc(), since the next run on the
            // shared calculator replaces them.
            selviRen.NTC18.Sisma.calc();
            setVar("Kh_SLV", Math.Round(selviRen.NTC18.Sisma.Kh, 4));
            setVar("Kv_SLV", Math.Round(selviRen.NTC18.Sisma.Kv, 4));

            //--------------------------
            //Ribaltamento - stabilita'
            selviRen.NTC18.Sisma.beta = Beta_Stab;
            // The stability run keeps ag_SLV from the SLV step and only swaps beta.
            selviRen.NTC18.Sisma.calc();
            //verifica di stabilita'
            setVar("Kh_Stab", Math.Round(selviRen.NTC18.Sisma.Kh, 4));
            setVar("Kv_Stab", Math.Round(selviRen.NTC18.Sisma.Kv, 4));

            //--------------------------
            //Ribaltamento - ribaltamento
            selviRen.NTC18.Sisma.beta = Beta_Rib;
            // The overturning run also uses ag_SLV, with beta taken from Beta_Rib.
            selviRen.NTC18.Sisma.calc();
            //verifica al ribaltamento
            setVar("Kh_Rib", Math.Round(selviRen.NTC18.Sisma.Kh, 4));
            setVar("Kv_Rib", Math.Round(selviRen.NTC18.Sisma.Kv, 4));

            //--------------------------
            //SLD
            selviRen.NTC18.Sisma.ag = ag_SLD;
            // The SLD run changes both ag and beta, which is why it follows every run that relies
            // on ag_SLV.
            selviRen.NTC18.Sisma.beta = Convert.ToDouble(Beta_SLD, CultureInfo.InvariantCulture);
            selviRen.NTC18.Sisma.calc();
            setVar("Kh_SLD", Math.Round(selviRen.NTC18.Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(selviRen.NTC18.Sisma.Kv, 4));

        }

        [Description("Coefficiente Beta"),
        DisplayName("Beta"),
        Category(catSLV),
        TypeConverter(typeof(objStringConverter)),
        Position(-1, 3, -1)]
        public string Beta_SLV
        {
            get
            {
                return getCheckString("Beta_SLV", _ListofBetaSLV[0]);
            }
            set
            {
                setVar("Beta_SLV", value);
                    // Recomputing here is needed because ExecuteAction's name filter does not
                    // match Beta_SLV, so an edit would otherwise leave Kh and Kv stale.
                    update(); //aggiorno tutti i campi
            }
        }

        /// <summary>
        /// Every Kh, Kv and derived beta property from here on only reads what update() stored and
        /// has no setter, so it changes only when update() runs.
        /// </summary>
        [Description("Valore di Kh"),
        DisplayName("Kh"),
        Category(catSLV)]
        public double Kh_SLV
        {
            get
            {
                return getVarD("Kh_SLV");
            }
        }

        [Description("Valore di Kv"),
        DisplayName("Kv"),
        Category(catSLV)]
        public double Kv_SLV
        {
            get
            {
                return getVarD("Kv_SLV");
            }
        }

        [Description("Coefficiente Beta"),
        DisplayName("Beta"),
        Category(catRib)]
        public double Beta_Rib
        {
            get
            {
                return getVarD("Beta_Rib");
            }
        }

        [Description("Valore di Kh"),
        DisplayName("Kh"),
        Category(catRib)]
        public double Kh_Rib
        {
            get
            {
                return getVarD("Kh_Rib");
            }
        }

        [Description("Valore di Kv"),
        DisplayName("Kv"),
        Category(catRib)]
        public double Kv_Rib
        {
            get
            {
                return getVarD("Kv_Rib");
            }
        }

        [Description("Coefficiente Beta"),
        DisplayName("Beta"),
        Category(catStab)]
        public double Beta_Stab
        {
            get
            {
                return getVarD("Beta_Stab");
            }
        }

        [Description("Valore di Kh"),
        DisplayName("Kh"),
        Category(catStab)]
        public double Kh_Stab
        {
            get
            {
                return getVarD("Kh_Stab");
            }
        }

        [Description("Valore di Kv"),
        DisplayName("Kv"),
        Category(catStab)]
        public double Kv_Stab
        {
            get
            {
                return getVarD("Kv_Stab");
            }
        }

        [Description("Coefficiente Beta"),
        DisplayName("Beta"),
        Category(catSLD),
        TypeConverter(typeof(objStringConverter)),
        Position(-1, 3, -1)]
        public string Beta_SLD
        {
            get
            {
                return getCheckString("Beta_SLD", _ListofBetaSLD[0]);
            }
            set
            {
                setVar("Beta_SLD", value);
                    // Same reason as for Beta_SLV: ExecuteAction does not catch edits to Beta_SLD.
                    update(); //aggiorno tutti i campi
            }
        }

        [Description("Valore di Kh"),
        DisplayName("Kh"),
        Category(catSLD)]
        public double Kh_SLD
        {
            get
            {
                return getVarD("Kh_SLD");
            }
        }

        [Description("Valore di Kv"),
        DisplayName("Kv"),
        Category(catSLD)]
        public double Kv_SLD
        {
            get
            {
                return getVarD("Kv_SLD");
            }
        }


        /// <summary>
        /// Hides the base converter of the same name. The Beta_SLV and Beta_SLD attributes in this
        /// class bind to this one, while Suolo and Topografia keep the base converter with the soil
        /// and topography lists.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV")) return new TypeConverter.StandardValuesCollection(_ListofBetaSLV);
                else if (context.PropertyDescriptor.Name.Equals("Beta_SLD")) return new TypeConverter.StandardValuesCollection(_ListofBetaSLD);

                else return null;
            }
        }

        /// <summary>
        /// Exports ag and all four Kh/Kv pairs from stored variables, so callers get the values of
        /// the last update(); the beta coefficients are not exported.
        /// </summary>
        public override core.obbeLiaeter.ParametersList getParameters()
        {
            core.obbeLiaeter.ParametersList Sisma = new core.obbeLiaeter.ParametersList("Sisma");
            Sisma.set("ag_SLV", ag_SLV);
            Sisma.set("Kh_SLV", Kh_SLV);
            Sisma.set("Kv_SLV", Kv_SLV);
            Sisma.set("Kh_Rib", Kh_Rib);
            Sisma.set("Kv_Rib", Kv_Rib);
            Sisma.set("Kh_Stab", Kh_Stab);
            Sisma.set("Kv_Stab", Kv_Stab);
            Sisma.set("ag_SLD", ag_SLD);
            Sisma.set("Kh_SLD", Kh_SLD);
            Sisma.set("Kv_SLD", Kv_SLD);
            return Sisma;

        }
    }

}
