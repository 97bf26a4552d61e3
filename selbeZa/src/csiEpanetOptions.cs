/*
 * Holds the EPANET model options (hydraulics, quality, reactions and times) as values stored by
 * string key through getVarD, getVarI, getCheckString and setVar, and shows them as property-grid
 * properties grouped in four categories. fill copies 22 of these values from an imported options
 * block, and save writes the same 22 back into the options of the model being exported. The six
 * reaction properties are left alone by both. init replaces zero numeric values with working
 * defaults. A nested converter limits four string properties to fixed lists of choices.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Opzioni del modello EPANET: idraulica, qualità, reazioni globali e tempi.
    /// fill le legge dalle opzioni di un file .inp, save le scrive nelle opzioni del modello da esportare;
    /// le reazioni globali sono lette dalla sezione [REACTIONS] da csiEpanetProject.
    /// </summary>
    public class csiEpanetOptions : csiObject
    {
        /// <summary>
        /// The letter prefixes make the four categories appear in A–D order in a property grid that
        /// sorts categories by name.
        /// </summary>
        private const string catHydraulics = "A) Hydraulics";
        private const string catQuality = "B) Quality";
        private const string catReactions = "C) Reactions";
        private const string catTimes = "D) Times";

        /// <summary>
        /// objStringConverter offers these arrays as the only allowed values for FlowUnits,
        /// HeadlossFormula, WallReactionOrder and Statistic. Because they are public and static,
        /// changing an entry changes what every grid offers for those properties.
        /// </summary>
        public static string[] _ListofFlowUnits = new string[] { "CFS", "GPM", "MGD", "IMGD", "AFD", "LPS", "LPM", "MLD", "CMH", "CMD" };
        public static string[] _ListofHeadloss = new string[] { "H-W", "D-W", "C-M" };
        public static string[] _ListofWallOrder = new string[] { "Zero", "First" };
        public static string[] _ListofStatistic = new string[] { "None", "Averaged", "Minimum", "Maximum", "Range" };

        /// <summary>
        /// This constructor does not call init, unlike the indexed one. Values read through an
        /// object built here stay as stored, zeros included, until init runs.
        /// </summary>
        public csiEpanetOptions(csiComponent component) : base(component)
        {
        }
        public csiEpanetOptions(csiComponent component, int index) : base(component, index)
        {
            // Running init on construction means an options object with unset numeric fields
            // starts with usable values, such as 40 trials and accuracy 0.001.
            init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // A value of 0 is taken to mean "not set" and replaced. For example, a stored
            // SpecificGravity of 0 becomes 1 and an Accuracy of 0 becomes 0.001. An explicitly
            // entered 0 is replaced the same way. The reaction coefficients, LimitingConcentration
            // and WallCoeffCorrelation are not checked here, so they can stay 0.
            if (SpecificGravity == 0) SpecificGravity = 1;
            if (RelativeViscosity == 0) RelativeViscosity = 1;
            if (MaximumTrials == 0) MaximumTrials = 40;
            if (Accuracy == 0) Accuracy = 0.001;
            if (DemandMultiplier == 0) DemandMultiplier = 1;
            if (EmitterExponent == 0) EmitterExponent = 0.5;
            if (RelativeDiffusivity == 0) RelativeDiffusivity = 1;
            if (QualityTolerance == 0) QualityTolerance = 0.01;
            if (BulkReactionOrder == 0) BulkReactionOrder = 1;
        }
        public override string objectName()
        {
            return "EpanetOptions";
        }
        public override int csiType()
        {
            return comp.csiEpanetOptions;
        }
        public override int getIcon(int mode)
        {
            return 35;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Each value is copied one to one, with no zero check. A TRIALS of 0 in the imported
        /// options is stored as 0 and only becomes 40 if init runs again afterwards. None of the
        /// six reaction properties is assigned here.
        /// </summary>
        public void fill(EPANET.Options options)
        {
            FlowUnits = options.UNITS;
            HeadlossFormula = options.HEADLOSS;
            SpecificGravity = options.SPECIFIC_GRAVITY;
            RelativeViscosity = options.VISCOSITY;
            MaximumTrials = options.TRIALS;
            Accuracy = options.ACCURACY;
            IfUnbalanced = options.UNBALANCED;
            DefaultPattern = options.PATTERN;
            DemandMultiplier = options.DEMAND_MULTIPLIER;
            EmitterExponent = options.EMITTER_EXPONENT;
            QualityParameter = options.QUALITY;
            RelativeDiffusivity = options.DIFFUSIVITY;
            QualityTolerance = options.TOLERANCE;
            TotalDuration = options.DURATION;
            HydraulicTS = options.HYDRAULIC_TIMESTEP;
            QualityTS = options.QUALITY_TIMESTEP;
            PatternTS = options.PATTERN_TIMESTEP;
            PatternStart = options.PATTERN_START;
            ReportingTS = options.REPORT_TIMESTEP;
            ReportStart = options.REPORT_START;
            ClockStartTime = options.START_CLOCKTIME;
            Statistic = options.STATISTIC;
        }
        /// <summary>
        /// Mirrors fill field for field, so a value read by fill and then saved returns unchanged.
        /// No reaction property is written here. A field added to one method needs the matching
        /// line in the other to survive an import and export round trip.
        /// </summary>
        public void save(EPANET.Options options)
        {
            options.UNITS = FlowUnits;
            options.HEADLOSS = HeadlossFormula;
            options.SPECIFIC_GRAVITY = SpecificGravity;
            options.VISCOSITY = RelativeViscosity;
            options.TRIALS = MaximumTrials;
            options.ACCURACY = Accuracy;
            options.UNBALANCED = IfUnbalanced;
            options.PATTERN = DefaultPattern;
            options.DEMAND_MULTIPLIER = DemandMultiplier;
            options.EMITTER_EXPONENT = EmitterExponent;
            options.QUALITY = QualityParameter;
            options.DIFFUSIVITY = RelativeDiffusivity;
            options.TOLERANCE = QualityTolerance;
            options.DURATION = TotalDuration;
            options.HYDRAULIC_TIMESTEP = HydraulicTS;
            options.QUALITY_TIMESTEP = QualityTS;
            options.PATTERN_TIMESTEP = PatternTS;
            options.PATTERN_START = PatternStart;
            options.REPORT_TIMESTEP = ReportingTS;
            options.REPORT_START = ReportStart;
            options.START_CLOCKTIME = ClockStartTime;
            options.STATISTIC = Statistic;
        }

        /// <summary>
        /// Applied through TypeConverter attributes to four string properties. Because both
        /// GetStandardValuesSupported and GetStandardValuesExclusive return true, the grid shows a
        /// drop-down and accepts only listed values instead of free text.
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // PropertyDescriptor.Name is the property's code name, not its DisplayName, so the
                // match is on "FlowUnits" and not "Flow Units". Renaming a property without
                // updating this chain loses its list. Any unmatched name returns null.
                if (context.PropertyDescriptor.Name.Equals("FlowUnits"))
                    return new StandardValuesCollection(_ListofFlowUnits);
                else if (context.PropertyDescriptor.Name.Equals("HeadlossFormula"))
                    return new StandardValuesCollection(_ListofHeadloss);
                else if (context.PropertyDescriptor.Name.Equals("WallReactionOrder"))
                    return new StandardValuesCollection(_ListofWallOrder);
                else if (context.PropertyDescriptor.Name.Equals("Statistic"))
                    return new StandardValuesCollection(_ListofStatistic);
                else
                    return null;
            }
        }
        [DisplayName("Flow Units")]
        [Description("Unità di misura delle portate")]
        [Category(catHydraulics)]
        [TypeConverter(typeof(objStringConverter))]
        public string FlowUnits
        {
            // String properties pass a fallback value along with the key to getCheckString, while
            // numeric ones rely on init. Here the fallback is "LPS", which is an entry of
            // _ListofFlowUnits, so it is also a valid drop-down choice.
            get { return getCheckString("FlowUnits", "LPS"); }
            set { setVar("FlowUnits", value); }
        }
        [DisplayName("Headloss Formula")]
        [Description("Formula delle perdite di carico")]
        [Category(catHydraulics)]
        [TypeConverter(typeof(objStringConverter))]
        public string HeadlossFormula
        {
            // The fallback "H-W" is the first entry of _ListofHeadloss. The meaning of each pipe's
            // Roughness depends on this choice.
            get { return getCheckString("HeadlossFormula", "H-W"); }
            set { setVar("HeadlossFormula", value); }
        }
        [DisplayName("Specific Gravity")]
        [Description("Densità relativa del fluido")]
        [Category(catHydraulics)]
        public double SpecificGravity
        {
            get { return getVarD("SpecificGravity"); }
            set { setVar("SpecificGravity", value); }
        }
        [DisplayName("Relative Viscosity")]
        [Description("Viscosità cinematica relativa all'acqua a 20°C")]
        [Category(catHydraulics)]
        public double RelativeViscosity
        {
            get { return getVarD("RelativeViscosity"); }
            set { setVar("RelativeViscosity", value); }
        }
        [DisplayName("Maximum Trials")]
        [Description("Numero massimo di iterazioni")]
        [Category(catHydraulics)]
        public int MaximumTrials
        {
            // Read as an integer through getVarI. The default of 40 comes from init and not from
            // this getter.
            get { return getVarI("MaximumTrials"); }
            set { setVar("MaximumTrials", value); }
        }
        [DisplayName("Accuracy")]
        [Description("Criterio di convergenza")]
        [Category(catHydraulics)]
        public double Accuracy
        {
            get { return getVarD("Accuracy"); }
            set { setVar("Accuracy", value); }
        }
        [DisplayName("If Unbalanced")]
        [Description("Comportamento se la rete non converge")]
        [Category(catHydraulics)]
        public string IfUnbalanced
        {
            // This property has no converter, so any text is accepted. The fallback "Continue 10"
            // is kept as one string, and save passes it on unchanged as UNBALANCED.
            get { return getCheckString("IfUnbalanced", "Continue 10"); }
            set { setVar("IfUnbalanced", value); }
        }
        [DisplayName("Default Pattern")]
        [Description("Pattern di default delle domande")]
        [Category(catHydraulics)]
        public string DefaultPattern
        {
            // This pattern ID is free text with no list converter, so the shown code does not
            // check it against the pattern objects. The fallback is "1".
            get { return getCheckString("DefaultPattern", "1"); }
            set { setVar("DefaultPattern", value); }
        }
        [DisplayName("Demand Multiplier")]
        [Description("Moltiplicatore globale delle domande")]
        [Category(catHydraulics)]
        public double DemandMultiplier
        {
            get { return getVarD("DemandMultiplier"); }
            set { setVar("DemandMultiplier", value); }
        }
        [DisplayName("Emitter Exponent")]
        [Description("Esponente degli emettitori")]
        [Category(catHydraulics)]
        public double EmitterExponent
        {
            // The fallback exponent of 0.5 comes from init. A stored 0 here is indistinguishable
            // from "unset" and is always replaced when init runs.
            get { return getVarD("EmitterExponent"); }
            set { setVar("EmitterExponent", value); }
        }
        [DisplayName("Parameter")]
        [Description("Parametro di qualità")]
        [Category(catQuality)]
        public string QualityParameter
        {
            // Free text with a fallback of "None". This is a different field from Statistic, which
            // also falls back to "None" but is restricted by the converter.
            get { return getCheckString("QualityParameter", "None"); }
            set { setVar("QualityParameter", value); }
        }
        [DisplayName("Relative Diffusivity")]
        [Description("Diffusività molecolare relativa al cloro")]
        [Category(catQuality)]
        public double RelativeDiffusivity
        {
            get { return getVarD("RelativeDiffusivity"); }
            set { setVar("RelativeDiffusivity", value); }
        }
        [DisplayName("Quality Tolerance")]
        [Description("Tolleranza di qualità")]
        [Category(catQuality)]
        public double QualityTolerance
        {
            get { return getVarD("QualityTolerance"); }
            set { setVar("QualityTolerance", value); }
        }
        [DisplayName("Bulk Reaction Order")]
        [Description("Ordine della reazione nel fluido")]
        [Category(catReactions)]
        public double BulkReactionOrder
        {
            // Stored as a double and defaulted to 1 by init. WallReactionOrder, by contrast, is a
            // string limited to "Zero" or "First".
            get { return getVarD("BulkReactionOrder"); }
            set { setVar("BulkReactionOrder", value); }
        }
        [DisplayName("Wall Reaction Order")]
        [Description("Ordine della reazione a parete")]
        [Category(catReactions)]
        [TypeConverter(typeof(objStringConverter))]
        public string WallReactionOrder
        {
            // The fallback "First" is the second entry of _ListofWallOrder, so the default matches
            // a drop-down choice.
            get { return getCheckString("WallReactionOrder", "First"); }
            set { setVar("WallReactionOrder", value); }
        }
        [DisplayName("Global Bulk Coeff.")]
        [Description("Coefficiente globale di reazione nel fluido")]
        [Category(catReactions)]
        public double GlobalBulkCoeff
        {
            // This value, GlobalWallCoeff, LimitingConcentration and WallCoeffCorrelation have no
            // default in init and are not touched by fill or save. Each keeps whatever getVarD
            // returns for its key until something sets it.
            get { return getVarD("GlobalBulkCoeff"); }
            set { setVar("GlobalBulkCoeff", value); }
        }
        [DisplayName("Global Wall Coeff.")]
        [Description("Coefficiente globale di reazione a parete")]
        [Category(catReactions)]
        public double GlobalWallCoeff
        {
            get { return getVarD("GlobalWallCoeff"); }
            set { setVar("GlobalWallCoeff", value); }
        }
        [DisplayName("Limiting Concentration")]
        [Description("Concentrazione limite")]
        [Category(catReactions)]
        public double LimitingConcentration
        {
            get { return getVarD("LimitingConcentration"); }
            set { setVar("LimitingConcentration", value); }
        }
        [DisplayName("Wall Coeff. Correlation")]
        [Description("Correlazione fra coefficiente a parete e scabrezza")]
        [Category(catReactions)]
        public double WallCoeffCorrelation
        {
            get { return getVarD("WallCoeffCorrelation"); }
            set { setVar("WallCoeffCorrelation", value); }
        }
        [DisplayName("Total Duration")]
        [Description("Durata della simulazione (h:mm)")]
        [Category(catTimes)]
        public string TotalDuration
        {
            // Times are kept as text in the form described in the attribute, and nothing here
            // parses them. For example, "24:00" goes to DURATION exactly as stored, so a malformed
            // entry is carried through unchanged.
            get { return getCheckString("TotalDuration", "24:00"); }
            set { setVar("TotalDuration", value); }
        }
        [DisplayName("Hydraulic Time Step")]
        [Description("Passo di calcolo idraulico (h:mm)")]
        [Category(catTimes)]
        public string HydraulicTS
        {
            get { return getCheckString("HydraulicTS", "1:00"); }
            set { setVar("HydraulicTS", value); }
        }
        [DisplayName("Quality Time Step")]
        [Description("Passo di calcolo della qualità (h:mm)")]
        [Category(catTimes)]
        public string QualityTS
        {
            // The fallback quality step of "0:05" is shorter than the "1:00" hydraulic and pattern
            // steps.
            get { return getCheckString("QualityTS", "0:05"); }
            set { setVar("QualityTS", value); }
        }
        [DisplayName("Pattern Time Step")]
        [Description("Passo dei pattern (h:mm)")]
        [Category(catTimes)]
        public string PatternTS
        {
            get { return getCheckString("PatternTS", "1:00"); }
            set { setVar("PatternTS", value); }
        }
        [DisplayName("Pattern Start Time")]
        [Description("Inizio dei pattern (h:mm)")]
        [Category(catTimes)]
        public string PatternStart
        {
            get { return getCheckString("PatternStart", "0:00"); }
            set { setVar("PatternStart", value); }
        }
        [DisplayName("Reporting Time Step")]
        [Description("Passo di stampa dei risultati (h:mm)")]
        [Category(catTimes)]
        public string ReportingTS
        {
            get { return getCheckString("ReportingTS", "1:00"); }
            set { setVar("ReportingTS", value); }
        }
        [DisplayName("Report Start Time")]
        [Description("Inizio della stampa dei risultati (h:mm)")]
        [Category(catTimes)]
        public string ReportStart
        {
            get { return getCheckString("ReportStart", "0:00"); }
            set { setVar("ReportStart", value); }
        }
        [DisplayName("Clock Start Time")]
        [Description("Ora di inizio della simulazione")]
        [Category(catTimes)]
        public string ClockStartTime
        {
            // Unlike the h:mm fields, this one uses a clock form with a suffix, with a fallback of
            // "12 am". It is copied as text to START_CLOCKTIME.
            get { return getCheckString("ClockStartTime", "12 am"); }
            set { setVar("ClockStartTime", value); }
        }
        [DisplayName("Statistic")]
        [Description("Statistica dei risultati")]
        [Category(catTimes)]
        [TypeConverter(typeof(objStringConverter))]
        public string Statistic
        {
            // Restricted by the converter to _ListofStatistic. The fallback "None" is its first
            // entry.
            get { return getCheckString("Statistic", "None"); }
            set { setVar("Statistic", value); }
        }
    }
}
