/*
 * Defines the enums and the one delegate shared across the namespace. Most enums pin explicit
 * integers, so those numbers matter wherever values are stored or compared as ints. Only
 * csiChartType leaves its values implicit. A default-initialized enum field holds 0, and that
 * selects a different member in each enum.
 */
using selbeZa;
using System;

namespace selbeZa
{
    /// <summary>
    /// Five outcomes numbered 0 to 4, with no as the zero default.
    /// </summary>
    public enum ResInterseca
    {
        no = 0,
        si = 1,
        estremo = 2,
        estremo_comune = 3,
        sovrapposti = 4
    };
    public enum PolyInterseca
    {
        no_estremi = 0,
        si_estremi = 1
    };
    /// <summary>
    /// Both justify enums give def the value 0, so an unset field takes def.
    /// </summary>
    public enum VTextJustifyStyle
    {
        def = 0,
        baseline = 1,
        bottom = 2,
        top = 3
    };
    public enum HTextJustifyStyle
    {
        def = 0,
        left = 1,
        center = 2,
        right = 3
    };
    /// <summary>
    /// solid is 0, so it is the default of an unset PenStyle field.
    /// </summary>
    public enum PenStyle
    {
        solid = 0,
        dash = 1,
        dot = 2,
        dashdot = 3
    };
    public enum ViewMode
    {
        planeXY = 0,
        planeYZ = 1,
        planeXZ = 2,
        view3D = 3
    };
    /// <summary>
    /// A generic factory from a string to a T; for example, int.Parse fits createGElem&lt;int&gt;.
    /// </summary>
    public delegate T createGElem<T>(string s);
    public enum csiModules
    {
        /// <summary>
        /// Null is -1, not 0, so an unset csiModules field holds Library rather than Null.
        /// </summary>
        Null = -1,
        Library = 0,
        Canali = 1,
        FgnNet = 2,
        PrfLon = 3,
        AcqNet = 4,
        ElePrz = 5,
        ComMet = 6,
        Plinti = 7,
        EdiMur = 8,
        LegPio = 9,
        PrfCor = 10,
        MuriSostegno = 11,
        AnaPrz = 12,
        VerCA = 13,
        CalPar = 14,
        Pali = 15,
        CalSol = 16,
        SicPlan = 17,
        TraRet = 18,
        EvnoVo = 19,
        /// <summary>
        /// Code 20 is skipped here and 25 further on, so (csiModules)20 has no name and
        /// Enum.IsDefined returns false for it.
        /// </summary>
        GesStu = 21,
        GesPar = 22,
        EdiCA = 23,
        StaPen = 24,
        GesCan = 26,
        ConLav = 27,
        DefNet = 28,
        AcqNetPrv = 29,
        FgnNetPrv = 30,
        EdiMod = 31,
        CondInt = 32,
        SelneNor = 33,
        NetMod = 34,
        ImpScarBianche = 35,
        ImpScarNere = 36,
        ImpIdr = 37,
        TabMil = 38,
        StiImm = 39,
        KALDO = 40,
        CUPOLEX = 41,
        StruCalc = 42,
        HydroCalc = 43,
        Dicho = 44,
        CalDef = 45,
        EdiTerm = 46,
        ImpAnt = 47,
        MultiDomain = 48,
        StudioTools = 49,
        ImpCalc = 50,
        Gare = 51,
        PrfLonAcq = 52,
        PrfLonFgn = 53,
        PrfLonDef = 54,
        GeoCalc = 55,
        FgnNetPub = 56,
        AcqNetPub = 57,
        Container = 58,
        CivilNet = 59,
        ManPlan = 60,
        ManPlanAcq = 61,
        ManPlanFgn = 62,
        BIM = 63,
        Kondomenia = 64,
        CityModel = 65,
        Reti = 66,
        IrrNet = 67,
        ImpTerm = 68,
        ImpGas = 69,
        ImpElectr = 70,
        TopoCalc = 71,
        GlobalManager = 72,
        GreenTools = 73,
        RileDoc = 74,
        SII = 75,
        DepMod = 76,
        ImpDep = 77,
        ImpresaTools = 78,
        SafetyTools = 79,
        City = 80,
        Catasto = 81,
        DTM = 82,
        Topografia = 83,
        Chrono = 84,
        DefNetPub = 85,
        POS = 86,
        Parking = 87,
        Curricula = 88,
        Lamina = 89,
        SWMM = 90,
        MultiModel = 91,
        BuildMod = 92,
        IdrNet = 93,
        EleNet = 94,
        RoadNet = 95,
        GasNet = 96,
        SolLgn = 97,
        Camini = 98,
        ApeVani = 99,
        RisFulm = 100,
        TerrainMod = 101,
        GasNetPub = 102,
        APManagement = 103,
        PrjManagement = 104,
        TALED = 105,
        BlocchiAncoraggio = 106,
        CapriateAcciaio = 107,
        PrgStr = 108,
        EPANET=109,
        HECRAS = 110,
        HydroTools = 111,
        VerIdr = 112,
        SolAcc = 113,
        GesImp = 114,
        ContLav = 115,
        DL = 116,
        Invarianza = 117,
        Scada = 118,
        DisegnoPozzetti = 119,
        EvnoVoIdraulica = 120,
        WeltetiaStudio = 121,

        /// <summary>
        /// Each Old entry is the negative of FgnNet, AcqNet or DefNet; for example, -(int)OldAcqNet
        /// is 4, which is AcqNet.
        /// </summary>
        OldFgnNet = -2,
        OldAcqNet = -4,
        OldDefNet = -28
    };
    public enum csiCalcAction
    {
        ot_VerificaIdraulica = 1001,
        ot_CheckVerificaIdraulica = 1002,
    };
    /// <summary>
    /// Values start at 1, so a default-initialized csiStandardAction is 0 and matches no named
    /// member.
    /// </summary>
    public enum csiStandardAction
    {
        act_draw = 1,
        act_draw3D = 2,
        act_showtipologie = 3,
        act_showparameters = 4,
        act_calculate = 5,
    };
    public enum csiPolylineOperation
    {
        insert = 0,
        move = 1,
        remove = 2
    };
    /// <summary>
    /// With no explicit values, Point is 0 and each later member is one higher, so Pyramid is 34.
    /// Inserting a member shifts every value after it.
    /// </summary>
    public enum csiChartType
    {
        Point,
        FastPoint,
        Bubble,
        Line,
        Spline,
        StepLine,
        FastLine,
        Bar,
        StackedBar,
        Stackedbar100,
        Column,
        StackedColumn,
        StackedColumn100,
        Area,
        SplineArea,
        StackedArea,
        StackedArea100,
        Pie,
        Doughnut,
        Stock,
        CandleStick,
        Range,
        SplineRange,
        RangeBar,
        RangeColumn,
        Radar,
        Polar,
        ErrorBar,
        BoxPlot,
        Renko,
        ThreeLineBreak,
        kagi,
        PointAndFigure,
        Funnel,
        Pyramid
    };
}
