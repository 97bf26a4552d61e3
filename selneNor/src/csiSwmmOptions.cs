/*
 * Keeps SWMM simulation options as named variables of a csiObject and shows them as property-grid
 * properties in lettered categories. fill copies a selviRen.SWMM.Options into these properties,
 * and save writes them back, giving fixed values to the options that are not shown. Each setter of
 * an analysis date or time calls onChangeDates, which copies all four analysis values to the
 * simulation object that getSimulation returns. init fills in defaults for sweeping, the reporting
 * step and the routing step when they are empty or zero. objStringConverter limits four string
 * properties to the matching SWMM lists.
 */
using System.ComponentModel;
using System.Collections.Generic;
#pragma warning disable 1591

namespace selneNor
{
    public class csiSwmmOptions : csiObject
    {
        /// <summary>
        /// The letter prefixes make the categories appear in a fixed order, because a property grid
        /// sorts category names alphabetically.
        /// </summary>
        const string catGeneral = "A) General";
        const string catDates = "B) Dates";
        const string catTimes = "C) Time Steps";
        const string catDynamic = "K) Dynamic Wave";
        const string catFile = "L) Interface files";
        const string catReporting = "R) Reporting";
        #region "Sistema"

        public csiSwmmOptions(csiComponent component) : base(component) { }
        /// <summary>
        /// Only this constructor calls init, so defaults are applied when an index is given; the
        /// single-argument constructor leaves stored values as they are.
        /// </summary>
        public csiSwmmOptions(csiComponent component, int index) : base(component, index)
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
            // An empty string and "0" both count as unset. The defaults are in month/day form and
            // cover the whole year, from 01/01 to 12/31.
            if (StartSweeping.Equals("") || StartSweeping.Equals("0")) StartSweeping = "01/01";
            if (EndSweeping.Equals("") || EndSweeping.Equals("0")) EndSweeping = "12/31";
            // In the Hr:Min:Sec form that save hands to parseTime, "00:01:00" is one minute.
            if (ReportingStepHours.Equals("") || ReportingStepHours.Equals("0")) ReportingStepHours = "00:01:00";
            // RoutingStep is in seconds, because save adds it with AddSeconds, so the default is
            // one minute.
            if (RoutingStep == 0) RoutingStep = 60;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The dictionary is empty, so this object offers no commands.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            return commands;
        }
        public override string objectName()
        {
            return "SwmmOptions";
        }
        public override int csiType() { return 1005; }
        public override int getIcon(int mode) { return 35; }
        public override bool isSingle() { return true; }

        #endregion
        public csiSimulazione getSimulation()
        {
            // The cast throws if the returned object has another type. A null passes the cast, and
            // onChangeDates checks for it.
            return (csiSimulazione)component.getObject(184, 1);
        }
        /// <summary>
        /// All four values are copied whenever any one of them changes, so the simulation always
        /// holds the current start and end as a set.
        /// </summary>
        public void onChangeDates()
        {
            var simulation = getSimulation();
            if (simulation != null)
            {
                simulation.setVar("DataInizio", StartAnalysis);
                simulation.setVar("OraInizio", StartAnalysisTime);
                simulation.setVar("DataFine", EndAnalysis);
                simulation.setVar("OraFine", EndAnalysisTime);
            }
        }
        /// <summary>
        /// Copies only the fields listed below. Other properties, such as ponding, sweeping and the
        /// step values, keep what is stored. Each analysis date or time setter calls onChangeDates,
        /// so the simulation is updated several times while this runs and matches the options after
        /// the last of those setters.
        /// </summary>
        public void fill(selviRen.SWMM.Options options)
        {
            FlowUnits = options.FLOW_UNITS;
            InfiltrationModel = options.INFILTRATION;
            LinkOffset = options.LINK_OFFSETS;
            // .Date drops the time of day, which is kept as a separate string in
            // StartAnalysisTime.
            StartAnalysis = options.START_DATE.Date;
            // ToShortTimeString follows the current culture. Replacing dots with colons turns a
            // result such as "14.30" into "14:30", so the stored times always use colons.
            StartAnalysisTime = options.START_TIME.ToShortTimeString().Replace(".", ":");
            EndAnalysis = options.END_DATE.Date;
            EndAnalysisTime = options.END_TIME.ToShortTimeString().Replace(".", ":");
            // Unlike the analysis dates, the report start date is stored with its time part as
            // received.
            StartReporting = options.REPORT_START_DATE;
            StartReportingTime = options.REPORT_START_TIME.ToShortTimeString().Replace(".", ":");
            RoutingModel = options.FLOW_ROUTING;
            AntecedentDryDay = options.DRY_DAYS;
        }
        public void save(selviRen.SWMM.Options options)
        {
            // Sets every field, so an Options object filled here does not depend on its earlier
            // contents. Options that have no property get constants.
            options.FLOW_UNITS = FlowUnits;
            options.INFILTRATION = InfiltrationModel;
            options.FLOW_ROUTING = RoutingModel;
            options.LINK_OFFSETS = LinkOffset;
            options.FORCE_MAIN_EQUATION = "H-W";

            options.IGNORE_RAINFALL=false;
            options.IGNORE_SNOWMELT=false;
            options.IGNORE_GROUNDWATER = false;
            options.IGNORE_ROUTING=false;
            options.IGNORE_QUALITY=false;
            options.ALLOW_PONDING=AllowPonding;
            options.SKIP_STEADY_STATE=SkipSteadyPeriods;
            options.START_DATE=StartAnalysis;
            // Each time string goes through parseTime. An unparsable string becomes the current
            // moment.
            options.START_TIME=parseTime(StartAnalysisTime);
            options.END_DATE=EndAnalysis;
            options.END_TIME=parseTime(EndAnalysisTime);
            options.REPORT_START_DATE=StartReporting;
            options.REPORT_START_TIME=parseTime(StartReportingTime);
            options.SWEEP_START = StartSweeping;
            options.SWEEP_END = EndSweeping;
            options.DRY_DAYS = AntecedentDryDay;
            // parseTime gives today's date with the parsed time of day, and AddDays adds the day
            // count. For example, "00:15:00" with 1 day gives tomorrow at 00:15, so the step is
            // carried in both the date and the time.
            options.REPORT_STEP=parseTime(ReportingStepHours).AddDays(ReportingStepDays); 
            options.WET_STEP=System .DateTime .Now ;
            options.DRY_STEP=System .DateTime .Now ;
            // Midnight today plus the step in seconds. For example, 60 gives today at 00:01:00.
            // Fractional seconds are allowed because RoutingStep is a double.
            options.ROUTING_STEP=System.DateTime.Today.AddSeconds(RoutingStep);
            options.LENGTHENING_STEP = 0;
            options.VARIABLE_STEP = 0.75;
            options.INERTIAL_DAMPING = "NONE";
            options.NORMAL_FLOW_LIMITED = "BOTH";
            options.MIN_SURFAREA = 0;
            options.MIN_SLOPE = MinimumConduitSlope;
            options.TEMPDIR="";

        }

        /// <summary>
        /// TryParse uses the current culture. An empty or unreadable string returns DateTime.Now
        /// instead of throwing, so a bad time turns into the time of the save.
        /// </summary>
        private static System.DateTime parseTime(string s)
        {
            System.DateTime t;
            return System.DateTime.TryParse(s, out t) ? t : System.DateTime.Now;
        }

        #region "Azioni"
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command key is looked up, but the method returns false in every case, so no
            // action counts as handled.
            string comando = component.getCommandKey(getCommands(), action);

            return false;
        }
        #endregion

        #region "Proprietà"
        /// <summary>
        /// The four string properties use objStringConverter, which offers their SWMM list as a
        /// drop-down. Each getter passes the first entry of that same list to getCheckString.
        /// </summary>
        [DisplayName("Flow Units"), Description("Flow Units"), Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string FlowUnits
        {
            get
            {
                return getCheckString("FlowUnits", selneNor.selviRen.SWMM._ListofFlowUnits[0]);
            }
            set
            {
                setVar("FlowUnits", value);
            }
        }
        [DisplayName("Link Offset"), Description("Link Offset"), Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string LinkOffset
        {
            get
            {
                return getCheckString("LinkOffset", selneNor.selviRen.SWMM._ListofLinkOffset[0]);
            }
            set
            {
                setVar("LinkOffset", value);
            }
        }
        [DisplayName("Routing Model"), Description("RoutingModel Model"), Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string RoutingModel
        {
            get
            {
                return getCheckString("RoutingModel", selneNor.selviRen.SWMM._ListofRouting[0]);
            }
            set
            {
                setVar("RoutingModel", value);
            }
        }
        [DisplayName("Infiltration Model"), Description("Infiltration Model"), Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string InfiltrationModel
        {
            get
            {
                return getCheckString("InfiltrationModel", selneNor.selviRen.SWMM._ListofInfiltration[0]);
            }
            set
            {
                setVar("InfiltrationModel", value);
            }
        }

        /// <summary>
        /// Written to the Options object by save but not read back by fill.
        /// </summary>
        [DisplayName("Allow Ponding"), Description("Allow Ponding"), Category(catGeneral)]
        public bool AllowPonding
        {
            get
            {
                return getVarB("AllowPonding");
            }
            set
            {
                setVar("AllowPonding", value);
            }
        }
        [DisplayName("Report Control Actions"), Description("Report Control Actions"), Category(catGeneral)]
        public bool ReportControlActions
        {
            get
            {
                return getVarB("ReportControlActions");
            }
            set
            {
                setVar("ReportControlActions", value);
            }
        }
        [DisplayName("Report Input Summary"), Description("Report Input Summary"), Category(catGeneral)]
        public bool ReportInputSummary
        {
            get
            {
                return getVarB("ReportInputSummary");
            }
            set
            {
                setVar("ReportInputSummary", value);
            }
        }
        [DisplayName("Skip Steady Periods"), Description("Skip Steady Periods"), Category(catGeneral)]
        public bool SkipSteadyPeriods
        {
            get
            {
                return getVarB("SkipSteadyPeriods");
            }
            set
            {
                setVar("SkipSteadyPeriods", value);
            }
        }
        [DisplayName("Minimum Conduit Slope"), Description("Minimum Conduit Slope"), Category(catGeneral)]
        public double MinimumConduitSlope
        {
            get
            {
                return getVarD("MinimumConduitSlope");
            }
            set
            {
                setVar("MinimumConduitSlope", value);
            }
        }

        /// <summary>
        /// DateTimeEditor gives the property grid a calendar picker for this date.
        /// </summary>
        [Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Start Analysis"), Description("Start Analysis"), Category(catDates)]
        public System.DateTime StartAnalysis
        {
            get
            {
                return getVarDateTime("StartAnalysis");
            }
            set
            {
                // The value is stored before onChangeDates runs, because onChangeDates reads it
                // back through the property getter.
                setVar("StartAnalysis", value);
                onChangeDates();
            }
        }
        [DisplayName("Start Analysis Time"), Description("Start Analysis Time"), Category(catDates)]
        public string StartAnalysisTime
        {
            get
            {
                return getVarS("StartAnalysisTime");
            }
            set
            {
                // The time is kept as free text and is only parsed in save. A bad entry is not
                // rejected here.
                setVar("StartAnalysisTime", value);
                onChangeDates();
            }
        }
        [Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("End Analysis"), Description("End Analysis"), Category(catDates)]
        public System.DateTime EndAnalysis
        {
            get
            {
                return getVarDateTime("EndAnalysis");
            }
            set
            {
                setVar("EndAnalysis", value);
                onChangeDates();
            }
        }
        [DisplayName("End Analysis Time"), Description("End Analysis Time"), Category(catDates)]
        public string EndAnalysisTime
        {
            get
            {
                return getVarS("EndAnalysisTime");
            }
            set
            {
                setVar("EndAnalysisTime", value);
                onChangeDates();
            }
        }
        /// <summary>
        /// Unlike the analysis values, the reporting start date and time are not copied to the
        /// simulation.
        /// </summary>
        [Editor(typeof(System.ComponentModel.Design.DateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Start Reporting"), Description("Start Reporting"), Category(catDates)]
        public System.DateTime StartReporting
        {
            get
            {
                return getVarDateTime("StartReporting");
            }
            set
            {
                setVar("StartReporting", value);
            }
        }
        [DisplayName("Start Reporting Time"), Description("Start Reporting Time"), Category(catDates)]
        public string StartReportingTime
        {
            get
            {
                return getVarS("StartReportingTime");
            }
            set
            {
                setVar("StartReportingTime", value);
            }
        }
        /// <summary>
        /// Month/day text passed to SWEEP_START as it is. init replaces an empty value or "0" with
        /// 01/01.
        /// </summary>
        [DisplayName("Start Sweeping"), Description("Start Sweeping Month/Day"), Category(catDates)]
        public string StartSweeping
        {
            get
            {
                return getVarS("StartSweeping");
            }
            set
            {
                setVar("StartSweeping", value);
            }
        }
        [DisplayName("End Sweeping"), Description("End Sweeping Month/Day"), Category(catDates)]
        public string EndSweeping
        {
            get
            {
                return getVarS("EndSweeping");
            }
            set
            {
                setVar("EndSweeping", value);
            }
        }

        [DisplayName("Antecedent Dry Day"), Description("Antecedent Dry Day"), Category(catDates)]
        public int AntecedentDryDay
        {
            get
            {
                return getVarI("AntecedentDryDay");
            }
            set
            {
                setVar("AntecedentDryDay", value);
            }
        }
        /// <summary>
        /// save adds this day count to the time parsed from ReportingStepHours to form REPORT_STEP.
        /// </summary>
        [DisplayName("Reporting Step Days"), Description("Reporting Step Days"), Category(catTimes)]
        public int ReportingStepDays
        {
            get
            {
                return getVarI("ReportingStepDays");
            }
            set
            {
                setVar("ReportingStepDays", value);
            }
        }
        /// <summary>
        /// Parsed with DateTime.TryParse in save, so it must be a time of day that the current
        /// culture can read. Otherwise the report step starts from the current time.
        /// </summary>
        [DisplayName("Reporting Step Hours"), Description("Reporting Step Hours  Hr:Min:Sec"), Category(catTimes)]
        public string ReportingStepHours
        {
            get
            {
                return getVarS("ReportingStepHours");
            }
            set
            {
                setVar("ReportingStepHours", value);
            }
        }
        /// <summary>
        /// Stored in seconds and turned into ROUTING_STEP by adding it to midnight.
        /// </summary>
        [SdM(selneNor.core.uSdM.sec, selneNor.core.uSdM.sec)]
        [DisplayName("RoutingStep"), Description("Routing Step"), Category(catTimes)]
        public double RoutingStep
        {
            get
            {
                return getVarD("RoutingStep");
            }
            set
            {
                setVar("RoutingStep", value);
            }
        }
        /// <summary>
        /// Nested converter that turns the four list-backed string properties into fixed drop-down
        /// lists in the property grid.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values stop the user from typing a value that is not in the list.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {

                // The list is chosen by property name. Any other property gets null, which means
                // no standard values.
                if (context.PropertyDescriptor.Name.Equals("FlowUnits"))
                    return new TypeConverter.StandardValuesCollection(selneNor.selviRen.SWMM._ListofFlowUnits);
                else if (context.PropertyDescriptor.Name.Equals("LinkOffset"))
                    return new TypeConverter.StandardValuesCollection(selneNor.selviRen.SWMM._ListofLinkOffset);
                else if (context.PropertyDescriptor.Name.Equals("InfiltrationModel"))
                    return new TypeConverter.StandardValuesCollection(selneNor.selviRen.SWMM._ListofInfiltration);
                else if (context.PropertyDescriptor.Name.Equals("RoutingModel"))
                    return new TypeConverter.StandardValuesCollection(selneNor.selviRen.SWMM._ListofRouting);
                else return null;
            }
        }
        #endregion

    }
}
