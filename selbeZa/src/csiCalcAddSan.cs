/*
 * Sizes a sanitary water branch from counts of fixtures and a maximum allowed velocity. It gives
 * load units, design flow and a suggested commercial pipe diameter for three cases: cold, hot, and
 * cold plus hot. recalc first clears every output. Then, for each case, it sums per-fixture load
 * units taken from libf_QBianche, turns the total into a flow, and turns the flow and Vmax into a
 * diameter. Results are stored as named variables with setVar and read back by read-only
 * properties, while the editable inputs go through checkRange before they are stored.
 */
using System;
using System.ComponentModel;

namespace selbeZa {
    public class csiCalcAddSan : csiCalcObject {
        /// <summary>
        /// The letter prefixes order the property grid categories: A for general, B for fixtures,
        /// then C.1 to C.3 for the three result groups.
        /// </summary>
        private const string catApp = "B) Apparecchi sanitari";
        private const string catDirFredda = "C.1) Diramazione acqua fredda";
        private const string catDirCalda = "C.2) Diramazione acqua calda";
        private const string catDirFC = "C.3) Diramazione acqua fredda + calda";

        /// <summary>
        /// The one- and two-argument constructors always call init; the three-argument one calls it
        /// only when bInit is true.
        /// </summary>
        public csiCalcAddSan(csiComponent component) : base(component, 0) { init(); }
        public csiCalcAddSan(csiComponent component, int index) : base(component, index) { init(); }
        public csiCalcAddSan(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        public override void init() {
            base.init();
            // A stored Vmax of 0 becomes 1.0, which lies inside the [0.5;3] range; with 0, recalc
            // would stop right after clearing its results.
            if (Vmax == 0) Vmax = 1.0;
        }
        public override void setDefault() {
            base.setDefault();
        }
        public override String objectName() { return "CalcAddSan"; }
        public override int csiType() { return 3276; }
        public override int getIcon(int mode) { return 1047; }
        public override bool recalc(String name) {
            // All nine results are reset before any early return, so a call named "@create", or
            // one with Vmax 0, leaves zeros and "-" instead of values from an earlier run.
            setVar("UCfredda", 0);
            setVar("UCcalda", 0);
            setVar("UCfc", 0);
            setVar("Qfredda", 0);
            setVar("Qcalda", 0);
            setVar("Qfc", 0);
            setVar("Dfredda", "-");
            setVar("Dcalda", "-");
            setVar("Dfc", "-");
            // non serve calcolare niente..
            if (name.Equals("@create")) return true;
            else if (Vmax == 0) return true;

            // Index 0 is cold water, 1 is hot and 2 is cold plus hot, as shown by where each
            // element is stored below; the same n is passed to getUC to pick the column.
            double[] UC = new double[3];
            double[] Q = new double[3];
            double[] D = new double[3];

            for (int n = 0; n <= 2; n++) {
                // A fixture type adds its load unit for case n times its count, and a count of 0
                // skips the lookup; with 2 lavabi and 1 doccia, UC[n] is 2 times the Lavabo value
                // plus the Doccia value.
                if (lavabi > 0) UC[n] = UC[n] + (libf_QBianche.getUC("Lavabo", n) * lavabi);
                if (bidet > 0) UC[n] = UC[n] + (libf_QBianche.getUC("Bidet", n) * bidet);
                if (vasi > 0) UC[n] = UC[n] + (libf_QBianche.getUC("WC 4lt", n) * vasi);
                if (vasche > 0) UC[n] = UC[n] + (libf_QBianche.getUC("Vasca", n) * vasche);
                if (docce > 0) UC[n] = UC[n] + (libf_QBianche.getUC("Doccia", n) * docce);
                if (lavelli > 0) UC[n] = UC[n] + (libf_QBianche.getUC("Lavello", n) * lavelli);

                // da norma se l'Unità di Carico è < 6 va bene così
                // Q = N / 10 (N = Unità di Carico);
                if (UC[n] >= 6) Q[n] = libf_QBianche.calcQDiramazione(UC[n], 0);
                else Q[n] = UC[n] / 10;
                // For example, 4.5 load units give a flow of 0.45 by the rule above. D[n] is the
                // raw diameter from that flow and Vmax, and it becomes a commercial size only when
                // stored.
                D[n] = libf_QBianche.calcDiamDiramazione(Q[n], Vmax);
            }

            setVar("UCfredda", UC[0]);
            setVar("UCcalda", UC[1]);
            setVar("UCfc", UC[2]);
            setVar("Qfredda", Q[0]);
            setVar("Qcalda", Q[1]);
            setVar("Qfc", Q[2]);
            // Diameters are stored as strings from getDiamCommerciale, the same type as the "-"
            // placeholder set at the start.
            setVar("Dfredda", libf_QBianche.getDiamCommerciale(D[0]));
            setVar("Dcalda", libf_QBianche.getDiamCommerciale(D[1]));
            setVar("Dfc", libf_QBianche.getDiamCommerciale(D[2]));
            return true;
        }

        // parametri salvati
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec),
        Range("[0.5;3]"),
        Description("Velocità massima ammissibile"),
        Category("A) Generale")]
        public double Vmax {
            get { return getVarD("Vmax"); }
            // A value outside the Range attribute is not stored: showRange is called instead and
            // the old value stays, so setting 4 leaves Vmax unchanged.
            set { if (checkRange("Vmax", value)) setVar("Vmax", value); else showRange("Vmax"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero lavabi"),
        Description("Numero di lavabi"),
        Category(catApp)]
        public int lavabi {
            get { return getVarI("lavabi"); }
            // Every fixture count follows the same rule with range 0 to 200; setting 250 keeps the
            // previous count.
            set { if (checkRange("lavabi", value)) setVar("lavabi", value); else showRange("lavabi"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero bidet"),
        Description("Numero di bidet"),
        Category(catApp)]
        public int bidet {
            get { return getVarI("bidet"); }
            set { if (checkRange("bidet", value)) setVar("bidet", value); else showRange("bidet"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero vasi"),
        Description("Numero di vasi"),
        Category(catApp)]
        public int vasi {
            get { return getVarI("vasi"); }
            set { if (checkRange("vasi", value)) setVar("vasi", value); else showRange("vasi"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero vasche"),
        Description("Numero di vasche"),
        Category(catApp)]
        public int vasche {
            get { return getVarI("vasche"); }
            set { if (checkRange("vasche", value)) setVar("vasche", value); else showRange("vasche"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero docce"),
        Description("Numero di docce"),
        Category(catApp)]
        public int docce {
            get { return getVarI("docce"); }
            set { if (checkRange("docce", value)) setVar("docce", value); else showRange("docce"); }
        }
        [Range("[0;200]"),
        DisplayName("Numero lavelli"),
        Description("Numero di lavelli"),
        Category(catApp)]
        public int lavelli {
            get { return getVarI("lavelli"); }
            set { if (checkRange("lavelli", value)) setVar("lavelli", value); else showRange("lavelli"); }
        }
        // parametri che posso leggere
        [TypeConverter(typeof(selneNorDoubleConverter)),
        DisplayName("Unità di carico totale"),
        Description("Unità di carico"),
        Category(catDirFredda)]
        public double UCfredda {
            // The result properties have no setter; they show what the last recalc stored, and
            // nothing is recomputed on read.
            get { return getVarD("UCfredda"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)),
        SdM(uSdM.litri_sec, uSdM.litri_sec),
        DisplayName("Portata totale"),
        Description("Portata di progetto"),
        Category(catDirFredda)]
        public double Qfredda {
            get { return getVarD("Qfredda"); }
        }
        [SdM(uSdM.inch, uSdM.inch),
        DisplayName("Diametro commerciale"),
        Description("Diametro commerciale suggerito"),
        Category(catDirFredda)]
        public String Dfredda {
            // Holds "-" until a recalc has run past the early returns.
            get { return getVarS("Dfredda"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)),
        DisplayName("Unità di carico totale"),
        Description("Unità di carico"),
        Category(catDirCalda)]
        public double UCcalda {
            // Hot-water results come from index 1 of the recalc arrays.
            get { return getVarD("UCcalda"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)),
        SdM(uSdM.litri_sec, uSdM.litri_sec),
        DisplayName("Portata totale"),
        Description("Portata di progetto erogata"),
        Category(catDirCalda)]
        public double Qcalda {
            get { return getVarD("Qcalda"); }
        }
        [SdM(uSdM.inch, uSdM.inch),
        DisplayName("Diametro commerciale"),
        Description("Diametro commerciale suggerito"),
        Category(catDirCalda)]
        public String Dcalda {
            get { return getVarS("Dcalda"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)),
        DisplayName("Unità di carico totale"),
        Description("Unità di carico"),
        Category(catDirFC)]
        public double UCfc {
            // Combined cold plus hot results come from index 2 of the recalc arrays.
            get { return getVarD("UCfc"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)),
        SdM(uSdM.litri_sec, uSdM.litri_sec),
        DisplayName("Portata totale"),
        Description("Portata di progetto erogata"),
        Category(catDirFC)]
        public double Qfc {
            get { return getVarD("Qfc"); }
        }
        [SdM(uSdM.inch, uSdM.inch),
        DisplayName("Diametro commerciale"),
        Description("Diametro commerciale suggerito"),
        Category(catDirFC)]
        public String Dfc {
            get { return getVarS("Dfc"); }
        }
    }
}
