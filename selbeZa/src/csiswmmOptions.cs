/*
 * Holds the SWMM run options of a component as one stored object, edited in a property grid, and
 * converts them to and from a SWMM.Options instance. fill copies a subset of values in from an
 * Options object. save writes most editable values out, adds fixed settings no property controls,
 * and fills in defaults for empty times. Setting any of the four analysis date or time properties
 * pushes all four to the simulation object reached through getSimulation. init supplies defaults
 * for the sweeping dates, reporting step and routing step when they are empty or zero.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiSwmmOptions : csiObject
    {
        /// <summary>
        /// Letter prefixes order the categories in the grid, which sorts them alphabetically.
        /// </summary>
        private const string catGeneral = "A) General";
        private const string catDates = "B) Dates";
        private const string catTimes = "C) Time Steps";
        private const string catDynamic = "K) Dynamic Wave";
        private const string catFile = "L) Interface files";
        private const string catReporting = "R) Reporting";
        /// <summary>
        /// This overload does not run init, so the defaults set there are not applied. The indexed
        /// overloads run it, or leave it to bInit.
        /// </summary>
        public csiSwmmOptions(csiComponent component) : base(component)
        {
        }
        public csiSwmmOptions(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiSwmmOptions(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // Each default applies only when the stored text is empty or "0", or the routing step
            // is 0, so values already set by the user survive repeated calls.
            if (StartSweeping.Equals("") || StartSweeping.Equals("0")) StartSweeping = "01/01";
            if (EndSweeping.Equals("") || EndSweeping.Equals("0")) EndSweeping = "12/31";
            if (ReportingStepHours.Equals("") || ReportingStepHours.Equals("0")) ReportingStepHours = "00:01:00";
            if (RoutingStep == 0) RoutingStep = 60;
        }
        public override string objectName()
        {
            return "SwmmOptions";
        }
        public override int csiType()
        {
            return 1005;
        }
        public override int getIcon(int mode)
        {
            return 35;
        }
        public override bool isSingle()
        {
            return true;
        }
        public csiSimulazione getSimulation()
        {
            // The cast throws if the object found has another type. A null result passes through,
            // and onChangeDates checks for it.
            return (csiSimulazione)component.getObject(184, 1);
        }
        public void onChangeDates()
        {
            // Copies all four analysis values each time, whichever one changed. Because fill sets
            // the four properties one after another, this runs four times there, and the earlier
            // pushes mix new and old values until the last one.
            csiSimulazione simulation = getSimulation();
            if (simulation != null)
            {
                simulation.setVar("DataInizio", StartAnalysis);
                simulation.setVar("OraInizio", StartAnalysisTime);
                simulation.setVar("DataFine", EndAnalysis);
                simulation.setVar("OraFine", EndAnalysisTime);
            }
        }
        public void fill(SWMM.Options options)
        {
            // Copies eleven values. Sweeping dates, reporting and routing steps, ponding,
            // steady-state skipping and minimum slope are not read, so they keep their stored
            // values.
            FlowUnits = options.FLOW_UNITS;
            InfiltrationModel = options.INFILTRATION;
            LinkOffset = options.LINK_OFFSETS;
            // Only the date part of START_DATE and END_DATE is kept; the time of day comes
            // separately from START_TIME and END_TIME.
            StartAnalysis = options.START_DATE.Date;
            StartAnalysisTime = options.START_TIME;
            EndAnalysis = options.END_DATE.Date;
            EndAnalysisTime = options.END_TIME;
            StartReporting = options.REPORT_START_DATE;
            StartReportingTime = options.REPORT_START_TIME;
            RoutingModel = options.FLOW_ROUTING;
            AntecedentDryDay = options.DRY_DAYS;

        }

        public void save(SWMM.Options options)
        {
            // Writes stored values alongside fixed settings that no property exposes, for example
            // the "H-W" force main equation, the IGNORE flags forced to false, wet and dry steps
            // of "1:00", a variable step of 0.75 and an empty TEMPDIR.
            options.FLOW_UNITS = FlowUnits;
            options.INFILTRATION = InfiltrationModel;
            options.FLOW_ROUTING = RoutingModel;
            options.LINK_OFFSETS = LinkOffset;

            // Fixed Options
            //--------------
            options.FORCE_MAIN_EQUATION = "H-W";
            options.IGNORE_RAINFALL = false;
            options.IGNORE_SNOWMELT = false;
            options.IGNORE_GROUNDWATER = false;
            options.IGNORE_ROUTING = false;
            options.IGNORE_QUALITY = false;

            options.ALLOW_PONDING = AllowPonding;
            options.SKIP_STEADY_STATE = SkipSteadyPeriods;

            options.START_DATE = StartAnalysis;
            // Empty start and report-start times become "0:00" and an empty end time becomes
            // "24:00"; any other text is passed on as typed.
            options.START_TIME = StartAnalysisTime.Equals("") ? "0:00" : StartAnalysisTime;
            options.END_DATE = EndAnalysis;
            options.END_TIME = EndAnalysisTime.Equals("") ? "24:00" : EndAnalysisTime;
            options.REPORT_START_DATE = StartReporting;
            options.REPORT_START_TIME = StartReportingTime.Equals("") ? "0:00" : StartReportingTime;
            options.SWEEP_START = StartSweeping;
            options.SWEEP_END = EndSweeping;
            options.DRY_DAYS = AntecedentDryDay;

            TimeSpan step;
            // Parses ReportingStepHours with the invariant culture, and unparsable text falls back
            // to one hour. TimeSpan reads a bare integer such as "2" as 2 days, not hours. Days
            // are added, then the result is written as whole hours plus ":mm:ss", so hours can
            // exceed 23. Example: "00:15:00" with 1 day gives "24:15:00", and the init default
            // "00:01:00" with 0 days gives "0:01:00".
            if (!TimeSpan.TryParse(ReportingStepHours, System.Globalization.CultureInfo.InvariantCulture, out step)) step = TimeSpan.FromHours(1);
            step = step.Add(TimeSpan.FromDays(ReportingStepDays));
            options.REPORT_STEP = (int)step.TotalHours + step.ToString(@"\:mm\:ss");

            options.WET_STEP = "1:00";
            options.DRY_STEP = "1:00";
            // The invariant culture keeps a decimal point whatever the machine locale, so 0.5 is
            // written "0.5" rather than "0,5".
            options.ROUTING_STEP = RoutingStep.ToString(System.Globalization.CultureInfo.InvariantCulture);
            options.LENGTHENING_STEP = 0;
            options.VARIABLE_STEP = 0.75;
            options.INERTIAL_DAMPING = "NONE";
            options.NORMAL_FLOW_LIMITED = "BOTH";

            options.MIN_SURFAREA = 0;
            options.MIN_SLOPE = MinimumConduitSlope;

            options.TEMPDIR = "";
        }
        // --- A) Category General

        //--------------------
        // FlowUnits
        //--------------------
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Returning true here and in GetStandardValuesExclusive makes the grid show a
            /// drop-down limited to the listed values, so free text cannot be entered.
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
                // Picks the SWMM list by the name of the property being edited, which lets the
                // four string properties share one converter. Any other property gets null and so
                // no list.
                if (context.PropertyDescriptor.Name.Equals("FlowUnits"))
                    return new StandardValuesCollection(SWMM._ListofFlowUnits);
                else if (context.PropertyDescriptor.Name.Equals("LinkOffset"))
                    return new StandardValuesCollection(SWMM._ListofLinkOffset);
                else if (context.PropertyDescriptor.Name.Equals("InfiltrationModel"))
                    return new StandardValuesCollection(SWMM._ListofInfiltration);
                else if (context.PropertyDescriptor.Name.Equals("RoutingModel"))
                    return new StandardValuesCollection(SWMM._ListofRouting);
                else
                    return null;
            }
        }
        [DisplayName("Flow Units")]
        [Description("Flow Units")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string FlowUnits
        {
            get
            {
                // The fallback given to getCheckString is the first entry of the same list the
                // drop-down offers; LinkOffset, RoutingModel and InfiltrationModel follow the same
                // pattern.
                return getCheckString("FlowUnits", SWMM._ListofFlowUnits[0]);
            }
            set
            {
                setVar("FlowUnits", value);
            }
        }
        //--------------------
        // LinkOffset
        //--------------------
        [DisplayName("Link Offset")]
        [Description("Link Offset")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string LinkOffset
        {
            get
            {
                return getCheckString("LinkOffset", SWMM._ListofLinkOffset[0]);
            }
            set
            {
                setVar("LinkOffset", value);
            }
        }
        //--------------------
        // RoutingModel
        //--------------------
        [DisplayName("Routing Model")]
        [Description("RoutingModel Model")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string RoutingModel
        {
            get
            {
                return getCheckString("RoutingModel", SWMM._ListofRouting[0]);
            }
            set
            {
                setVar("RoutingModel", value);
            }
        }
        //--------------------
        // InfiltrationModel
        //--------------------
        [DisplayName("Infiltration Model")]
        [Description("Infiltration Model")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string InfiltrationModel
        {
            get
            {
                return getCheckString("InfiltrationModel", SWMM._ListofInfiltration[0]);
            }
            set
            {
                setVar("InfiltrationModel", value);
            }
        }
        //--------------------
        // AllowPonding
        //--------------------
        [DisplayName("Allow Ponding")]
        [Description("Allow Ponding")]
        [Category(catGeneral)]
        public bool AllowPonding
        {
            get
            {
                // Written to ALLOW_PONDING by save but not read back by fill.
                return getVarB("AllowPonding");
            }
            set
            {
                setVar("AllowPonding", value);
            }
        }
        //--------------------------
        // ReportControlActions
        //--------------------------
        [DisplayName("Report Control Actions")]
        [Description("Report Control Actions")]
        [Category(catGeneral)]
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
        //--------------------------
        // ReportInputSummary
        //--------------------------
        [DisplayName("Report Input Summary")]
        [Description("Report Input Summary")]
        [Category(catGeneral)]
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

        //-----------------------------
        // SkipSteadyPeriods
        //-----------------------------
        [DisplayName("Skip Steady Periods")]
        [Description("Skip Steady Periods")]
        [Category(catGeneral)]
        public bool SkipSteadyPeriods
        {
            get
            {
                // Written to SKIP_STEADY_STATE by save; fill does not read it, so it keeps its
                // stored value after a fill.
                return getVarB("SkipSteadyPeriods");
            }
            set
            {
                setVar("SkipSteadyPeriods", value);
            }
        }

        [DisplayName("Minimum Conduit Slope")]
        [Description("Minimum Conduit Slope")]
        [Category(catGeneral)]
        public double MinimumConduitSlope
        {
            get
            {
                // Passed unchanged to MIN_SLOPE by save and not read by fill.
                return getVarD("MinimumConduitSlope");
            }
            set
            {
                setVar("MinimumConduitSlope", (double)value);
            }
        }

        // --- B) Category Dates

        //--------------------
        // Start Process
        //--------------------
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Start Analysis")]
        [Description("Start Analysis")]
        [Category(catDates)]
        public DateTime StartAnalysis
        {
            get
            {
                return getVarDateTime("StartAnalysis");
            }
            set
            {
                // Stores first and then syncs, so onChangeDates reads the new value back through
                // this getter. The other three analysis setters keep the same order.
                setVar("StartAnalysis", value);
                onChangeDates();
            }
        }
        [DisplayName("Start Analysis Time")]
        [Description("Start Analysis Time")]
        [Category(catDates)]
        public string StartAnalysisTime
        {
            get
            {
                return getVarS("StartAnalysisTime");
            }
            set
            {
                setVar("StartAnalysisTime", value);
                onChangeDates();
            }
        }
        //--------------------
        // End Process
        //--------------------
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("End Analysis")]
        [Description("End Analysis")]
        [Category(catDates)]
        public DateTime EndAnalysis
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
        [DisplayName("End Analysis Time")]
        [Description("End Analysis Time")]
        [Category(catDates)]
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
        //--------------------
        // Start Reporting
        //--------------------
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Start Reporting")]
        [Description("Start Reporting")]
        [Category(catDates)]
        public DateTime StartReporting
        {
            get
            {
                // Unlike the analysis dates, changes here are not pushed to the simulation object.
                return getVarDateTime("StartReporting");
            }
            set
            {
                setVar("StartReporting", value);
            }
        }
        [DisplayName("Start Reporting Time")]
        [Description("Start Reporting Time")]
        [Category(catDates)]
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
        [DisplayName("Start Sweeping")]
        [Description("Start Sweeping Month/Day")]
        [Category(catDates)]
        public string StartSweeping
        {
            get
            {
                // Kept as month/day text, "01/01" by default from init, and passed to SWEEP_START
                // unchanged; EndSweeping works the same with "12/31".
                return getVarS("StartSweeping");
            }
            set
            {
                setVar("StartSweeping", value);
            }
        }
        [DisplayName("End Sweeping")]
        [Description("End Sweeping Month/Day")]
        [Category(catDates)]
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
        //--------------------
        // Antecedent Dry Day
        //--------------------
        [DisplayName("Antecedent Dry Day")]
        [Description("Antecedent Dry Day")]
        [Category(catDates)]
        public int AntecedentDryDay
        {
            get
            {
                // Round-trips through fill and save as DRY_DAYS.
                return getVarI("AntecedentDryDay");
            }
            set
            {
                setVar("AntecedentDryDay", value);
            }
        }
        // --- C) Category Time Steps

        //--------------------
        // ReportStepDays
        //--------------------
        [DisplayName("Reporting Step Days")]
        [Description("Reporting Step Days")]
        [Category(catTimes)]
        public int ReportingStepDays
        {
            get
            {
                // Added to the parsed hours in save. Example: 2 days with "01:00:00" yields
                // "49:00:00".
                return getVarI("ReportingStepDays");
            }
            set
            {
                setVar("ReportingStepDays", value);
            }
        }
        //--------------------
        // ReportingStepHours
        //--------------------
        [DisplayName("Reporting Step Hours")]
        [Description("Reporting Step Hours  Hr:Min:Sec")]
        [Category(catTimes)]
        public string ReportingStepHours
        {
            get
            {
                // Expected as Hr:Min:Sec text and only parsed in save. init fills "00:01:00" when
                // it is empty or "0".
                return getVarS("ReportingStepHours");
            }
            set
            {
                setVar("ReportingStepHours", value);
            }
        }

        //------------------------
        // RoutingStep
        //------------------------
        [SdMAttribute(uSdM.sec, uSdM.sec)]
        [DisplayName("RoutingStep")]
        [Description("Routing Step")]
        [Category(catTimes)]
        public double RoutingStep
        {
            get
            {
                // Kept as a number here and turned into invariant text only in save. init replaces
                // 0 with 60, which save writes as "60".
                return getVarD("RoutingStep");
            }
            set
            {
                setVar("RoutingStep", (double)value);
            }
        }
    }
}
