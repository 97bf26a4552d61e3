/*
 * Holds an SWMM model in memory as public lists, one per .inp section, and moves it to and from
 * the text input file and the binary results file. A model is built either with the add methods or
 * by import, which sends each parsed row to the same add helpers or straight into the lists;
 * getAsInpFile walks the lists back into text lines. Coordinates, vertices, polygon points and
 * tags attach to elements looked up by name at that moment, so they must come after the elements
 * exist. The subcNames, nodeNames and linkNames dictionaries map element IDs to tags and are
 * filled by the add methods, by tag rows and by loadOutput, which also sets the result arrays and
 * the flow units code used by the conversion methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Modello SWMM5: lettura e scrittura del file di testo .inp (sezioni [TITLE], [OPTIONS], [RAINGAGES],
    /// [SUBCATCHMENTS], [SUBAREAS], [INFILTRATION], [JUNCTIONS], [OUTFALLS], [STORAGE], [CONDUITS], [PUMPS],
    /// [XSECTIONS], [CURVES], [TIMESERIES], [PATTERNS], [MAP], [COORDINATES], [VERTICES], [Polygons], [TAGS])
    /// e lettura del file binario dei risultati .out.
    /// </summary>
    public class SWMM
    {
        /// <summary>
        /// Choices offered for FLOW_UNITS; the flow units code read by loadOutput is interpreted by
        /// the conversion methods, not by an index into this list.
        /// </summary>
        public static string[] _ListofFlowUnits = new string[] { "CMS", "LPS", "MLD", "CFS", "GPM", "MGD" };
        public static string[] _ListofInfiltration = new string[] { "HORTON", "MODIFIED_HORTON", "GREEN_AMPT", "MODIFIED_GREEN_AMPT", "CURVE_NUMBER" };
        public static string[] _ListofLinkOffset = new string[] { "DEPTH", "ELEVATION" };
        public static string[] _ListofMainEquation = new string[] { "H-W", "D-W" };
        public static string[] _ListofRouting = new string[] { "KINWAVE", "DYNWAVE", "STEADY" };
        /// <summary>
        /// Its first entry is the format addRainGageTimeSeries uses when none is given.
        /// </summary>
        public static string[] _ListofRainFormat = new string[] { "INTENSITY", "VOLUME", "CUMULATIVE" };
        public static string[] _ListofShapes = new string[] { "CIRCULAR", "FORCE_MAIN", "FILLED_CIRCULAR", "RECT_CLOSED", "RECT_OPEN",
            "TRAPEZOIDAL", "TRIANGULAR", "HORIZ_ELLIPSE", "VERT_ELLIPSE", "ARCH", "PARABOLIC", "POWER", "RECT_TRIANGULAR",
            "RECT_ROUND", "MODBASKETHANDLE", "EGG", "HORSESHOE", "GOTHIC", "CATENARY", "SEMIELLIPTICAL", "BASKETHANDLE",
            "SEMICIRCULAR", "IRREGULAR", "CUSTOM", "DUMMY" };

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator in both writing and parsing,
        /// whatever the machine settings.
        /// </summary>
        private static CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Checked at both the start and the end of the results file; if either copy differs,
        /// loadOutput returns -1.
        /// </summary>
        private const int MAGIC = 516114522;

        #region elementi del modello
        public class Options
        {
            public string FLOW_UNITS = "CMS";
            public string INFILTRATION = "HORTON";
            public string FLOW_ROUTING = "KINWAVE";
            public string LINK_OFFSETS = "DEPTH";
            public string FORCE_MAIN_EQUATION = "H-W";
            public bool IGNORE_RAINFALL = false;
            public bool IGNORE_SNOWMELT = false;
            public bool IGNORE_GROUNDWATER = false;
            public bool IGNORE_ROUTING = false;
            public bool IGNORE_QUALITY = false;
            public bool ALLOW_PONDING = false;
            public bool SKIP_STEADY_STATE = false;
            /// <summary>
            /// Dates are stored as DateTime and written month/day/year; the matching times stay
            /// strings and are written back unchanged.
            /// </summary>
            public DateTime START_DATE = DateTime.Today;
            public string START_TIME = "00:00:00";
            public DateTime END_DATE = DateTime.Today;
            public string END_TIME = "24:00:00";
            public DateTime REPORT_START_DATE = DateTime.Today;
            public string REPORT_START_TIME = "00:00:00";
            public string SWEEP_START = "01/01";
            public string SWEEP_END = "12/31";
            public int DRY_DAYS = 0;
            public string REPORT_STEP = "00:15:00";
            public string WET_STEP = "00:05:00";
            public string DRY_STEP = "01:00:00";
            public string ROUTING_STEP = "0:00:30";
            public double LENGTHENING_STEP = 0;
            public double VARIABLE_STEP = 0.75;
            public string INERTIAL_DAMPING = "PARTIAL";
            public string NORMAL_FLOW_LIMITED = "BOTH";
            public double MIN_SURFAREA = 0;
            public double MIN_SLOPE = 0;
            public string TEMPDIR = "";
        }
        public class RainGage
        {
            public string name;
            public string format;
            public string interval;
            public double SCF;
            public string source;
        }
        public class Subcatchment
        {
            public string Name;
            public string Rgage;
            public string OutID;
            public double Area;
            public double Imperv;
            public double Width;
            public double Slope;
            public double CurbLen;
            /// <summary>
            /// Empty by default; getAsInpFile writes a [TAGS] row only for a non-empty tag.
            /// </summary>
            public string Tag = "";
            /// <summary>
            /// Outline filled from [POLYGONS] rows during import; getAsInpFile writes the polygons
            /// list of the model instead.
            /// </summary>
            public List<point3D> vertices = new List<point3D>();
        }
        public class Subarea
        {
            public string Name;
            public double N_Imperv, N_Perv, S_Imperv, S_Perv, PctZero;
            public string RouteTo;
        }
        public class Infiltration
        {
            public string Name;
            /// <summary>
            /// Raw parameter tokens, written back joined by spaces, so the number of parameters of
            /// any infiltration method is preserved.
            /// </summary>
            public string[] values;
        }
        public class Node
        {
            public string Name;
            public double Elev;
            public double x;
            public double y;
            /// <summary>
            /// Set only by addCoord; x and y mean something only when this is true, which
            /// findJunction and getLinkPolyline check.
            /// </summary>
            public bool hasCoord = false;
            public string Tag = "";
        }
        public class Junction : Node
        {
            public double Ymax;
            public double Y0;
            public double Ysur;
            public double Apond;
        }
        public class Outfall : Node
        {
            public string Type = "FREE";
            public string Stage = "";
            public bool Gated = false;
        }
        public class Storage : Node
        {
            public double Ymax;
            public double Y0;
            public string Shape = "TABULAR";
            /// <summary>
            /// Tokens after the shape: addStorageTabular puts the node name here as curve name,
            /// while import keeps whatever follows the shape.
            /// </summary>
            public string[] Params = new string[0];
        }
        public class Link
        {
            public string Name;
            public string Node1;
            public string Node2;
            public string Tag = "";
            /// <summary>
            /// Intermediate points added by addVertex in call order; getLinkPolyline places them
            /// between the two end nodes.
            /// </summary>
            public List<point3D> vertices = new List<point3D>();
        }
        public class Conduit : Link
        {
            public double Length;
            public double Roughness;
            public double InOffset;
            public double OutOffset;
            public double InitFlow;
        }
        public class Pump : Link
        {
            /// <summary>
            /// "*" is written when the pump has no curve.
            /// </summary>
            public string Curve = "*";
            public bool Status = true;
            public double Startup;
            public double Shutoff;
        }
        public class XSection
        {
            public string Link;
            public string Shape;
            public double Geom1, Geom2, Geom3, Geom4;
            public int Barrels = 1;
        }
        public class Curve
        {
            public string Name;
            public string Type;
            /// <summary>
            /// X and Y grow together through addPoint, and getAsInpFile pairs them by index.
            /// </summary>
            public List<double> X = new List<double>();
            public List<double> Y = new List<double>();
            public Curve(string Name, string Type)
            {
                this.Name = Name;
                this.Type = Type;
            }
            public void addPoint(double x, double y)
            {
                X.Add(x);
                Y.Add(y);
            }
        }
        public class TimeSerie
        {
            public string Name;
            public string Date;
            public string Time;
            public double Value;
            /// <summary>
            /// riga di serie temporale: se Time è vuoto si usa Hours
            /// </summary>
            public TimeSerie(string Name, string Date, string Time, string Hours, double Value)
            {
                this.Name = Name;
                this.Date = Date;
                this.Time = Time.Equals("") ? Hours : Time;
                this.Value = Value;
            }
        }
        public class Pattern
        {
            public string Name;
            public string Type;
            public List<double> Multiplier = new List<double>();
            public Pattern(string Name, string Type)
            {
                this.Name = Name;
                this.Type = Type;
            }
        }
        /// <summary>
        /// Named point used for node coordinates, link vertices and polygon points; several entries
        /// may share a Name, e.g. all points of one polygon.
        /// </summary>
        public class linkPoint
        {
            public string Name;
            public double x;
            public double y;
            public linkPoint(string Name, double x, double y)
            {
                this.Name = Name;
                this.x = x;
                this.y = y;
            }
        }
        #endregion

        public string title = "";
        public Options options = new Options();
        public List<RainGage> raingages = new List<RainGage>();
        public List<Subcatchment> subcatchments = new List<Subcatchment>();
        public List<Subarea> subareas = new List<Subarea>();
        public List<Infiltration> infiltrations = new List<Infiltration>();
        public List<Junction> junctions = new List<Junction>();
        public List<Outfall> outfalls = new List<Outfall>();
        public List<Storage> storages = new List<Storage>();
        public List<Conduit> conduits = new List<Conduit>();
        public List<Pump> pumps = new List<Pump>();
        public List<XSection> xsections = new List<XSection>();
        public List<Curve> curves = new List<Curve>();
        public List<TimeSerie> timeseries = new List<TimeSerie>();
        public List<Pattern> patterns = new List<Pattern>();
        /// <summary>
        /// These three lists keep the raw rows for writing back in insertion order, whether or not
        /// the named element was found.
        /// </summary>
        public List<linkPoint> coordinates = new List<linkPoint>();
        public List<linkPoint> vertices = new List<linkPoint>();
        public List<linkPoint> polygons = new List<linkPoint>();
        /// <summary>
        /// Null until setMap; layout x1, y1, x2, y2, and only when set does getAsInpFile write a
        /// [MAP] section.
        /// </summary>
        private double[] map = null;

        // risultati (file .out)
        public int NsubcatchResults = 0;
        public int NnodeResults = 0;
        public int NlinkResults = 0;
        public int Nperiods = 0;
        public int reportStep = 0;
        /// <summary>
        /// Element IDs in the order of the second index of the matching result array.
        /// </summary>
        public string[] subcIDs = new string[0];
        public string[] nodeIDs = new string[0];
        public string[] linksIDs = new string[0];
        /// <summary>
        /// Element ID to tag; the add methods and tag rows write entries, and loadOutput adds with
        /// an empty tag any ID not yet present.
        /// </summary>
        public Dictionary<string, string> subcNames = new Dictionary<string, string>();
        public Dictionary<string, string> nodeNames = new Dictionary<string, string>();
        public Dictionary<string, string> linkNames = new Dictionary<string, string>();
        /// <summary>
        /// Indexed [period, element, variable]; null until loadOutput succeeds.
        /// </summary>
        public float[,,] subcResultData = null;
        public float[,,] nodesResultData = null;
        public float[,,] linksResultData = null;
        /// <summary>
        /// Stays 3 until loadOutput reads the file, so before that the conversion methods return
        /// flows unchanged and isUS is false.
        /// </summary>
        private int flowUnitsCode = 3;

        public SWMM()
        {
        }

        #region costruzione del modello
        public void setMap(double x1, double y1, double x2, double y2)
        {
            map = new double[] { x1, y1, x2, y2 };
        }
        public void addRainGageTimeSeries(string name, string format, string interval, double SCF, string timeserie)
        {
            RainGage rg = new RainGage();
            rg.name = name;
            rg.format = format.Equals("") ? _ListofRainFormat[0] : format;
            // Empty format becomes the first rain format, empty interval becomes "1:00".
            rg.interval = interval.Equals("") ? "1:00" : interval;
            rg.SCF = SCF;
            // Without a series name the gage points at a series named like itself: gage "R1" with
            // "" gives "TIMESERIES R1".
            rg.source = "TIMESERIES " + (timeserie.Equals("") ? name : timeserie);
            raingages.Add(rg);
        }
        public void addTimeSerieTIME(string name, string time, double value)
        {
            timeseries.Add(new TimeSerie(name, "", time, "", value));
        }
        public void addSubcatchment(string Name, string RainGage, string Outlet, double Area, double Imperv, double Width, double Slope, double CurbLen, string Tag)
        {
            Subcatchment s = new Subcatchment();
            s.Name = Name;
            s.Rgage = RainGage;
            s.OutID = Outlet;
            s.Area = Area;
            s.Imperv = Imperv;
            s.Width = Width;
            s.Slope = Slope;
            s.CurbLen = CurbLen;
            s.Tag = Tag;
            subcatchments.Add(s);
            // Overwrites any earlier tag recorded for the same name, as the other add methods do
            // in their dictionaries.
            subcNames[Name] = Tag;
        }
        public void addSubarea(string Name, double N_Imperv, double N_Perv, double S_Imperv, double S_Perv, double PctZero, string RouteTo)
        {
            Subarea s = new Subarea();
            s.Name = Name;
            s.N_Imperv = N_Imperv;
            s.N_Perv = N_Perv;
            s.S_Imperv = S_Imperv;
            s.S_Perv = S_Perv;
            s.PctZero = PctZero;
            s.RouteTo = RouteTo;
            subareas.Add(s);
        }
        public void addInfiltrationHorton(string Name, double MaxRate, double MinRate, double Decay, double DryTime, double MaxInfil)
        {
            Infiltration inf = new Infiltration();
            inf.Name = Name;
            // Stored already formatted, in the order max rate, min rate, decay, dry time, max
            // infiltration, matching the raw tokens import keeps for any method.
            inf.values = new string[] { f(MaxRate), f(MinRate), f(Decay), f(DryTime), f(MaxInfil) };
            infiltrations.Add(inf);
        }
        public void addJunction(string Name, double Elev, double Ymax, double Y0, double Ysur, double Apond, string Tag)
        {
            Junction j = new Junction();
            j.Name = Name;
            j.Elev = Elev;
            j.Ymax = Ymax;
            j.Y0 = Y0;
            j.Ysur = Ysur;
            j.Apond = Apond;
            j.Tag = Tag;
            junctions.Add(j);
            nodeNames[Name] = Tag;
        }
        public void addOutfallFree(string Name, double Elev, bool Gated, string Tag)
        {
            Outfall o = new Outfall();
            o.Name = Name;
            o.Elev = Elev;
            o.Gated = Gated;
            o.Tag = Tag;
            outfalls.Add(o);
            nodeNames[Name] = Tag;
        }
        /// <summary>
        /// nodo di accumulo con curva area-altezza di nome uguale al nodo
        /// </summary>
        public void addStorageTabular(string Name, double Elev, double Ymax, double Y0, string Tag)
        {
            Storage s = new Storage();
            s.Name = Name;
            s.Elev = Elev;
            s.Ymax = Ymax;
            s.Y0 = Y0;
            s.Params = new string[] { Name };
            s.Tag = Tag;
            storages.Add(s);
            nodeNames[Name] = Tag;
        }
        public void addCoord(string Name, double x, double y)
        {
            coordinates.Add(new linkPoint(Name, x, y));
            // The coordinate row is always kept for output, but the node gets x and y only if it
            // was added before this call.
            Node n = findNode(Name);
            if (!Object.Equals(n, null))
            {
                n.x = x;
                n.y = y;
                n.hasCoord = true;
            }
        }
        public void addConduit(string Name, string Node1, string Node2, double Length, double Roughness, double InOffset, double OutOffset, double InitFlow, string Tag)
        {
            Conduit c = new Conduit();
            c.Name = Name;
            c.Node1 = Node1;
            c.Node2 = Node2;
            c.Length = Length;
            c.Roughness = Roughness;
            c.InOffset = InOffset;
            c.OutOffset = OutOffset;
            c.InitFlow = InitFlow;
            c.Tag = Tag;
            conduits.Add(c);
            linkNames[Name] = Tag;
        }
        public void addPump(string Name, string Node1, string Node2, string Curve, bool Status, double Startup, double Shutoff, string Tag)
        {
            Pump p = new Pump();
            p.Name = Name;
            p.Node1 = Node1;
            p.Node2 = Node2;
            // An empty curve name is stored as "*".
            p.Curve = Curve.Equals("") ? "*" : Curve;
            p.Status = Status;
            p.Startup = Startup;
            p.Shutoff = Shutoff;
            p.Tag = Tag;
            pumps.Add(p);
            linkNames[Name] = Tag;
        }
        public void addVertex(string Link, double x, double y)
        {
            vertices.Add(new linkPoint(Link, x, y));
            Link l = findLink(Link);
            // The vertex is always kept for output, but it joins the link geometry only if the
            // link already exists.
            if (!Object.Equals(l, null)) l.vertices.Add(new point3D(x, y, 0));
        }
        public void addXSection(string Link, string Shape, double Geom1, double Geom2)
        {
            XSection x = new XSection();
            x.Link = Link;
            x.Shape = Shape;
            x.Geom1 = Geom1;
            x.Geom2 = Geom2;
            xsections.Add(x);
        }
        public Node findNode(string Name)
        {
            // Junctions are searched first, then outfalls, then storages, so a name used in two
            // lists resolves to the first match.
            foreach (Junction n in junctions) if (n.Name.Equals(Name)) return n;
            foreach (Outfall n in outfalls) if (n.Name.Equals(Name)) return n;
            foreach (Storage n in storages) if (n.Name.Equals(Name)) return n;
            return null;
        }
        public Link findLink(string Name)
        {
            foreach (Conduit l in conduits) if (l.Name.Equals(Name)) return l;
            foreach (Pump l in pumps) if (l.Name.Equals(Name)) return l;
            return null;
        }
        public Junction findJunction(double x, double y, double tol)
        {
            // Returns the first junction with coordinates in the square of half side tol around
            // (x, y); with tol 0.5, (10.3, 9.8) matches (10, 10).
            foreach (Junction j in junctions)
                if (j.hasCoord && Math.Abs(j.x - x) <= tol && Math.Abs(j.y - y) <= tol) return j;
            return null;
        }
        /// <summary>
        /// polilinea del collegamento: nodo iniziale, vertici, nodo finale (null se mancano le coordinate dei nodi)
        /// </summary>
        public point3D[] getLinkPolyline(Link link)
        {
            Node n1 = findNode(link.Node1);
            Node n2 = findNode(link.Node2);
            // Either end node missing or without coordinates gives null instead of a partial
            // polyline.
            if (Object.Equals(n1, null) || Object.Equals(n2, null) || !n1.hasCoord || !n2.hasCoord) return null;
            List<point3D> pts = new List<point3D>();
            pts.Add(new point3D(n1.x, n1.y, 0));
            pts.AddRange(link.vertices);
            pts.Add(new point3D(n2.x, n2.y, 0));
            return pts.ToArray();
        }
        #endregion

        #region file .inp
        private static string f(double v)
        {
            // At most six decimals with trailing zeros dropped: 0.1234567 → "0.123457", 2.50 →
            // "2.5", 3.0 → "3".
            return v.ToString("0.######", ci);
        }
        private static double d(string s)
        {
            double v;
            // A token that does not parse yields 0, since TryParse sets the out value to 0 on
            // failure.
            double.TryParse(s, NumberStyles.Float, ci, out v);
            return v;
        }
        private static string yn(bool b)
        {
            return b ? "YES" : "NO";
        }
        private static DateTime date(string s)
        {
            DateTime dt;
            // Parsed month first, as the en-US culture reads it; text that does not parse becomes
            // today, the same as the Options defaults.
            if (DateTime.TryParse(s, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out dt)) return dt;
            return DateTime.Today;
        }

        public string[] getAsInpFile()
        {
            // Sections are emitted in a fixed order, each closed by a blank line; the ";;" header
            // rows are dropped on import because everything after ';' is cut.
            List<string> s = new List<string>();
            s.Add("[TITLE]");
            s.Add(title);
            s.Add("");
            s.Add("[OPTIONS]");
            s.Add("FLOW_UNITS           " + options.FLOW_UNITS);
            s.Add("INFILTRATION         " + options.INFILTRATION);
            s.Add("FLOW_ROUTING         " + options.FLOW_ROUTING);
            s.Add("LINK_OFFSETS         " + options.LINK_OFFSETS);
            s.Add("FORCE_MAIN_EQUATION  " + options.FORCE_MAIN_EQUATION);
            s.Add("IGNORE_RAINFALL      " + yn(options.IGNORE_RAINFALL));
            s.Add("IGNORE_SNOWMELT      " + yn(options.IGNORE_SNOWMELT));
            s.Add("IGNORE_GROUNDWATER   " + yn(options.IGNORE_GROUNDWATER));
            s.Add("IGNORE_ROUTING       " + yn(options.IGNORE_ROUTING));
            s.Add("IGNORE_QUALITY       " + yn(options.IGNORE_QUALITY));
            s.Add("ALLOW_PONDING        " + yn(options.ALLOW_PONDING));
            s.Add("SKIP_STEADY_STATE    " + yn(options.SKIP_STEADY_STATE));
            s.Add("START_DATE           " + options.START_DATE.ToString("MM/dd/yyyy", ci));
            s.Add("START_TIME           " + options.START_TIME);
            s.Add("REPORT_START_DATE    " + options.REPORT_START_DATE.ToString("MM/dd/yyyy", ci));
            s.Add("REPORT_START_TIME    " + options.REPORT_START_TIME);
            s.Add("END_DATE             " + options.END_DATE.ToString("MM/dd/yyyy", ci));
            s.Add("END_TIME             " + options.END_TIME);
            s.Add("SWEEP_START          " + options.SWEEP_START);
            s.Add("SWEEP_END            " + options.SWEEP_END);
            s.Add("DRY_DAYS             " + options.DRY_DAYS.ToString(ci));
            s.Add("REPORT_STEP          " + options.REPORT_STEP);
            s.Add("WET_STEP             " + options.WET_STEP);
            s.Add("DRY_STEP             " + options.DRY_STEP);
            s.Add("ROUTING_STEP         " + options.ROUTING_STEP);
            s.Add("LENGTHENING_STEP     " + f(options.LENGTHENING_STEP));
            s.Add("VARIABLE_STEP        " + f(options.VARIABLE_STEP));
            s.Add("INERTIAL_DAMPING     " + options.INERTIAL_DAMPING);
            s.Add("NORMAL_FLOW_LIMITED  " + options.NORMAL_FLOW_LIMITED);
            s.Add("MIN_SURFAREA         " + f(options.MIN_SURFAREA));
            s.Add("MIN_SLOPE            " + f(options.MIN_SLOPE));
            // TEMPDIR is written, quoted, only when not empty; setOption strips the quotes again
            // on import.
            if (!options.TEMPDIR.Equals("")) s.Add("TEMPDIR              \"" + options.TEMPDIR + "\"");
            s.Add("");
            s.Add("[RAINGAGES]");
            s.Add(";;Name Format Interval SCF Source");
            foreach (RainGage r in raingages)
                s.Add(r.name + " " + r.format + " " + r.interval + " " + f(r.SCF) + " " + r.source);
            s.Add("");
            s.Add("[SUBCATCHMENTS]");
            s.Add(";;Name Raingage Outlet Area %Imperv Width %Slope CurbLen");
            foreach (Subcatchment c in subcatchments)
                s.Add(c.Name + " " + c.Rgage + " " + c.OutID + " " + f(c.Area) + " " + f(c.Imperv) + " " + f(c.Width) + " " + f(c.Slope) + " " + f(c.CurbLen));
            s.Add("");
            s.Add("[SUBAREAS]");
            s.Add(";;Subcatchment N-Imperv N-Perv S-Imperv S-Perv PctZero RouteTo");
            foreach (Subarea a in subareas)
                s.Add(a.Name + " " + f(a.N_Imperv) + " " + f(a.N_Perv) + " " + f(a.S_Imperv) + " " + f(a.S_Perv) + " " + f(a.PctZero) + " " + a.RouteTo);
            s.Add("");
            s.Add("[INFILTRATION]");
            foreach (Infiltration i in infiltrations)
                s.Add(i.Name + " " + string.Join(" ", i.values));
            s.Add("");
            s.Add("[JUNCTIONS]");
            s.Add(";;Name Elevation MaxDepth InitDepth SurDepth Aponded");
            foreach (Junction j in junctions)
                s.Add(j.Name + " " + f(j.Elev) + " " + f(j.Ymax) + " " + f(j.Y0) + " " + f(j.Ysur) + " " + f(j.Apond));
            s.Add("");
            s.Add("[OUTFALLS]");
            s.Add(";;Name Elevation Type StageData Gated");
            foreach (Outfall o in outfalls)
                s.Add(o.Name + " " + f(o.Elev) + " " + o.Type + (o.Stage.Equals("") ? "" : " " + o.Stage) + " " + yn(o.Gated));
            s.Add("");
            s.Add("[STORAGE]");
            s.Add(";;Name Elev MaxDepth InitDepth Shape CurveName/Params");
            foreach (Storage st in storages)
                s.Add(st.Name + " " + f(st.Elev) + " " + f(st.Ymax) + " " + f(st.Y0) + " " + st.Shape + " " + string.Join(" ", st.Params));
            s.Add("");
            s.Add("[CONDUITS]");
            s.Add(";;Name FromNode ToNode Length Roughness InOffset OutOffset InitFlow");
            foreach (Conduit c in conduits)
                s.Add(c.Name + " " + c.Node1 + " " + c.Node2 + " " + f(c.Length) + " " + f(c.Roughness) + " " + f(c.InOffset) + " " + f(c.OutOffset) + " " + f(c.InitFlow));
            s.Add("");
            s.Add("[PUMPS]");
            s.Add(";;Name FromNode ToNode PumpCurve Status Startup Shutoff");
            foreach (Pump p in pumps)
                s.Add(p.Name + " " + p.Node1 + " " + p.Node2 + " " + p.Curve + " " + (p.Status ? "ON" : "OFF") + " " + f(p.Startup) + " " + f(p.Shutoff));
            s.Add("");
            s.Add("[XSECTIONS]");
            s.Add(";;Link Shape Geom1 Geom2 Geom3 Geom4 Barrels");
            foreach (XSection x in xsections)
                s.Add(x.Link + " " + x.Shape + " " + f(x.Geom1) + " " + f(x.Geom2) + " " + f(x.Geom3) + " " + f(x.Geom4) + " " + x.Barrels.ToString(ci));
            s.Add("");
            s.Add("[CURVES]");
            s.Add(";;Name Type X-Value Y-Value");
            // The type goes only on the first row of each curve; import treats following rows with
            // the same name as points of that curve.
            foreach (Curve c in curves)
                for (int i = 1; i <= c.X.Count; i++)
                    s.Add(c.Name + " " + (i == 1 ? c.Type + " " : "") + f(c.X[i - 1]) + " " + f(c.Y[i - 1]));
            s.Add("");
            s.Add("[TIMESERIES]");
            s.Add(";;Name Date Time Value");
            foreach (TimeSerie t in timeseries)
                s.Add(t.Name + " " + (t.Date.Equals("") ? "" : t.Date + " ") + t.Time + " " + f(t.Value));
            s.Add("");
            s.Add("[PATTERNS]");
            s.Add(";;Name Type Multipliers");
            foreach (Pattern p in patterns)
            {
                List<string> m = new List<string>();
                foreach (double v in p.Multiplier) m.Add(f(v));
                s.Add(p.Name + " " + p.Type + " " + string.Join(" ", m));
            }
            s.Add("");
            // Without setMap no [MAP] section is written.
            if (!Object.Equals(map, null))
            {
                s.Add("[MAP]");
                s.Add("DIMENSIONS " + f(map[0]) + " " + f(map[1]) + " " + f(map[2]) + " " + f(map[3]));
                s.Add("Units None");
                s.Add("");
            }
            s.Add("[COORDINATES]");
            s.Add(";;Node X-Coord Y-Coord");
            foreach (linkPoint p in coordinates) s.Add(p.Name + " " + f(p.x) + " " + f(p.y));
            s.Add("");
            s.Add("[VERTICES]");
            s.Add(";;Link X-Coord Y-Coord");
            foreach (linkPoint p in vertices) s.Add(p.Name + " " + f(p.x) + " " + f(p.y));
            s.Add("");
            // Written in mixed case; import uppercases section headers, so it reads back as
            // [POLYGONS].
            s.Add("[Polygons]");
            s.Add(";;Subcatchment X-Coord Y-Coord");
            foreach (linkPoint p in polygons) s.Add(p.Name + " " + f(p.x) + " " + f(p.y));
            s.Add("");
            s.Add("[TAGS]");
            // Tags come from the element Tag fields, not from the name dictionaries, so a
            // dictionary entry with no matching element is not written.
            foreach (Node n in allNodes()) if (!n.Tag.Equals("")) s.Add("Node " + n.Name + " " + n.Tag);
            foreach (Conduit l in conduits) if (!l.Tag.Equals("")) s.Add("Link " + l.Name + " " + l.Tag);
            foreach (Pump l in pumps) if (!l.Tag.Equals("")) s.Add("Link " + l.Name + " " + l.Tag);
            foreach (Subcatchment c in subcatchments) if (!c.Tag.Equals("")) s.Add("Subcatch " + c.Name + " " + c.Tag);
            s.Add("");
            return s.ToArray();
        }
        private List<Node> allNodes()
        {
            List<Node> l = new List<Node>();
            l.AddRange(junctions);
            l.AddRange(outfalls);
            l.AddRange(storages);
            return l;
        }

        public void import(string[] lines)
        {
            // Rows are appended to the current lists without clearing them, so importing twice
            // duplicates elements; rows before the first header fall in no section and are
            // ignored.
            string section = "";
            foreach (string line0 in lines)
            {
                string line = line0;
                int ic = line.IndexOf(';');
                // Everything after ';' is cut, so comment lines become empty and are skipped, and
                // inline comments are dropped.
                if (ic >= 0) line = line.Substring(0, ic);
                line = line.Trim();
                if (line.Equals("")) continue;
                if (line.StartsWith("["))
                {
                    // Headers are uppercased for matching; rows of a section not handled by the
                    // switch are ignored.
                    section = line.ToUpperInvariant();
                    continue;
                }
                if (section.Equals("[TITLE]"))
                {
                    // Title rows are joined with the platform newline.
                    title = title.Equals("") ? line : title + Environment.NewLine + line;
                    continue;
                }
                // Splitting on spaces and tabs with empty entries removed, so runs of whitespace
                // count as one separator.
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (section)
                {
                    case "[OPTIONS]":
                        if (t.Length >= 2) setOption(t[0].ToUpperInvariant(), t[1]);
                        break;
                    case "[RAINGAGES]":
                        if (t.Length >= 5)
                        {
                            RainGage r = new RainGage();
                            r.name = t[0];
                            r.format = t[1];
                            r.interval = t[2];
                            r.SCF = d(t[3]);
                            // The source keeps all remaining tokens, e.g. "TIMESERIES TS1".
                            r.source = string.Join(" ", t, 4, t.Length - 4);
                            raingages.Add(r);
                        }
                        break;
                    case "[SUBCATCHMENTS]":
                        if (t.Length >= 7)
                        {
                            // CurbLen is optional and defaults to 0; the tag starts empty and a
                            // later [TAGS] row may set it.
                            addSubcatchment(t[0], t[1], t[2], d(t[3]), d(t[4]), d(t[5]), d(t[6]), t.Length > 7 ? d(t[7]) : 0, "");
                        }
                        break;
                    case "[SUBAREAS]":
                        if (t.Length >= 7) addSubarea(t[0], d(t[1]), d(t[2]), d(t[3]), d(t[4]), d(t[5]), t[6]);
                        break;
                    case "[INFILTRATION]":
                        if (t.Length >= 2)
                        {
                            Infiltration inf = new Infiltration();
                            inf.Name = t[0];
                            inf.values = new string[t.Length - 1];
                            // All tokens after the name are kept as strings, whatever the
                            // infiltration method.
                            Array.Copy(t, 1, inf.values, 0, t.Length - 1);
                            infiltrations.Add(inf);
                        }
                        break;
                    case "[JUNCTIONS]":
                        if (t.Length >= 2)
                            addJunction(t[0], d(t[1]), t.Length > 2 ? d(t[2]) : 0, t.Length > 3 ? d(t[3]) : 0, t.Length > 4 ? d(t[4]) : 0, t.Length > 5 ? d(t[5]) : 0, "");
                        break;
                    case "[OUTFALLS]":
                        if (t.Length >= 3)
                        {
                            Outfall o = new Outfall();
                            o.Name = t[0];
                            o.Elev = d(t[1]);
                            o.Type = t[2].ToUpperInvariant();
                            int k = 3;
                            // A stage token is taken only for types other than FREE and NORMAL:
                            // "O1 10 FIXED 9.5 NO" gives Stage "9.5" and Gated false, while "O2 5
                            // FREE YES" gives Gated true.
                            if (!o.Type.Equals("FREE") && !o.Type.Equals("NORMAL") && t.Length > 3) o.Stage = t[k++];
                            if (t.Length > k) o.Gated = t[k].ToUpperInvariant().Equals("YES");
                            outfalls.Add(o);
                            // Outfalls and storages are added directly, so their name entry is set
                            // here with an empty tag.
                            nodeNames[o.Name] = "";
                        }
                        break;
                    case "[STORAGE]":
                        if (t.Length >= 5)
                        {
                            Storage st = new Storage();
                            st.Name = t[0];
                            st.Elev = d(t[1]);
                            st.Ymax = d(t[2]);
                            st.Y0 = d(t[3]);
                            st.Shape = t[4].ToUpperInvariant();
                            st.Params = new string[t.Length - 5];
                            // Everything after the shape is kept as parameters, e.g. the curve
                            // name of a tabular storage.
                            Array.Copy(t, 5, st.Params, 0, t.Length - 5);
                            storages.Add(st);
                            nodeNames[st.Name] = "";
                        }
                        break;
                    case "[CONDUITS]":
                        if (t.Length >= 5)
                            addConduit(t[0], t[1], t[2], d(t[3]), d(t[4]), t.Length > 5 ? d(t[5]) : 0, t.Length > 6 ? d(t[6]) : 0, t.Length > 7 ? d(t[7]) : 0, "");
                        break;
                    case "[PUMPS]":
                        if (t.Length >= 4)
                            addPump(t[0], t[1], t[2], t[3], t.Length > 4 ? !t[4].ToUpperInvariant().Equals("OFF") : true, t.Length > 5 ? d(t[5]) : 0, t.Length > 6 ? d(t[6]) : 0, "");
                        break;
                    case "[XSECTIONS]":
                        if (t.Length >= 3)
                        {
                            XSection x = new XSection();
                            x.Link = t[0];
                            x.Shape = t[1];
                            x.Geom1 = d(t[2]);
                            if (t.Length > 3) x.Geom2 = d(t[3]);
                            if (t.Length > 4) x.Geom3 = d(t[4]);
                            if (t.Length > 5) x.Geom4 = d(t[5]);
                            // The barrel count is truncated toward zero: "2.7" gives 2.
                            if (t.Length > 6) x.Barrels = (int)d(t[6]);
                            xsections.Add(x);
                        }
                        break;
                    case "[CURVES]":
                        if (t.Length >= 3)
                        {
                            // A row continues a curve only when the last curve has the same name,
                            // so rows of one curve split by another curve produce two curves.
                            Curve c = curves.Count > 0 && curves[curves.Count - 1].Name.Equals(t[0]) ? curves[curves.Count - 1] : null;
                            int k = 1;
                            // With four tokens t[1] is the type and the point is t[2], t[3]; with
                            // three the point is t[1], t[2] and a new curve gets an empty type.
                            if (t.Length >= 4) k = 2;
                            if (Object.Equals(c, null))
                            {
                                c = new Curve(t[0], k == 2 ? t[1] : "");
                                curves.Add(c);
                            }
                            c.addPoint(d(t[k]), d(t[k + 1]));
                        }
                        break;
                    case "[TIMESERIES]":
                        if (t.Length >= 3)
                        {
                            // Rows pointing to an external file are skipped; the break leaves the
                            // switch.
                            if (t[1].ToUpperInvariant().Equals("FILE")) break;
                            if (t.Length >= 4) timeseries.Add(new TimeSerie(t[0], t[1], t[2], "", d(t[3])));
                            else timeseries.Add(new TimeSerie(t[0], "", t[1], "", d(t[2])));
                        }
                        break;
                    case "[PATTERNS]":
                        if (t.Length >= 2)
                        {
                            Pattern p = patterns.Count > 0 && patterns[patterns.Count - 1].Name.Equals(t[0]) ? patterns[patterns.Count - 1] : null;
                            int k = 1;
                            if (Object.Equals(p, null))
                            {
                                p = new Pattern(t[0], t[1]);
                                patterns.Add(p);
                                // Only the first row of a pattern carries the type, so its
                                // multipliers start at t[2]; continuation rows start at t[1].
                                k = 2;
                            }
                            for (; k < t.Length; k++) p.Multiplier.Add(d(t[k]));
                        }
                        break;
                    case "[MAP]":
                        // Only the DIMENSIONS row with four values is used; other [MAP] rows are
                        // ignored.
                        if (t.Length >= 5 && t[0].ToUpperInvariant().Equals("DIMENSIONS")) setMap(d(t[1]), d(t[2]), d(t[3]), d(t[4]));
                        break;
                    case "[COORDINATES]":
                        // Goes through addCoord, so nodes must already be imported for their x and
                        // y to be set.
                        if (t.Length >= 3) addCoord(t[0], d(t[1]), d(t[2]));
                        break;
                    case "[VERTICES]":
                        if (t.Length >= 3) addVertex(t[0], d(t[1]), d(t[2]));
                        break;
                    case "[POLYGONS]":
                        if (t.Length >= 3)
                        {
                            polygons.Add(new linkPoint(t[0], d(t[1]), d(t[2])));
                            // Every subcatchment with this name receives the point, and only those
                            // already imported.
                            foreach (Subcatchment c in subcatchments)
                                if (c.Name.Equals(t[0])) c.vertices.Add(new point3D(d(t[1]), d(t[2]), 0));
                        }
                        break;
                    case "[TAGS]":
                        if (t.Length >= 3)
                        {
                            // The tag keeps every token after the element name, joined by single
                            // spaces.
                            string tag = string.Join(" ", t, 2, t.Length - 2);
                            string type = t[0].ToUpperInvariant();
                            if (type.Equals("NODE"))
                            {
                                Node n = findNode(t[1]);
                                if (!Object.Equals(n, null)) n.Tag = tag;
                                // The dictionary is updated even when no element with that name
                                // exists.
                                nodeNames[t[1]] = tag;
                            }
                            else if (type.Equals("LINK"))
                            {
                                Link l = findLink(t[1]);
                                if (!Object.Equals(l, null)) l.Tag = tag;
                                linkNames[t[1]] = tag;
                            }
                            else if (type.Equals("SUBCATCH"))
                            {
                                foreach (Subcatchment c in subcatchments) if (c.Name.Equals(t[1])) c.Tag = tag;
                                subcNames[t[1]] = tag;
                            }
                        }
                        break;
                }
            }
        }
        private void setOption(string key, string value)
        {
            // Computed for every key, but only the boolean options use it; any value other than
            // YES counts as false.
            bool b = value.ToUpperInvariant().Equals("YES");
            switch (key)
            {
                case "FLOW_UNITS": options.FLOW_UNITS = value.ToUpperInvariant(); break;
                case "INFILTRATION": options.INFILTRATION = value.ToUpperInvariant(); break;
                case "FLOW_ROUTING": options.FLOW_ROUTING = value.ToUpperInvariant(); break;
                case "LINK_OFFSETS": options.LINK_OFFSETS = value.ToUpperInvariant(); break;
                // Kept with its original case, unlike the other keyword options.
                case "FORCE_MAIN_EQUATION": options.FORCE_MAIN_EQUATION = value; break;
                case "IGNORE_RAINFALL": options.IGNORE_RAINFALL = b; break;
                case "IGNORE_SNOWMELT": options.IGNORE_SNOWMELT = b; break;
                case "IGNORE_GROUNDWATER": options.IGNORE_GROUNDWATER = b; break;
                case "IGNORE_ROUTING": options.IGNORE_ROUTING = b; break;
                case "IGNORE_QUALITY": options.IGNORE_QUALITY = b; break;
                case "ALLOW_PONDING": options.ALLOW_PONDING = b; break;
                case "SKIP_STEADY_STATE": options.SKIP_STEADY_STATE = b; break;
                case "START_DATE": options.START_DATE = date(value); break;
                case "START_TIME": options.START_TIME = value; break;
                case "END_DATE": options.END_DATE = date(value); break;
                case "END_TIME": options.END_TIME = value; break;
                case "REPORT_START_DATE": options.REPORT_START_DATE = date(value); break;
                case "REPORT_START_TIME": options.REPORT_START_TIME = value; break;
                case "SWEEP_START": options.SWEEP_START = value; break;
                case "SWEEP_END": options.SWEEP_END = value; break;
                // Truncated to an integer: "2.5" gives 2.
                case "DRY_DAYS": options.DRY_DAYS = (int)d(value); break;
                case "REPORT_STEP": options.REPORT_STEP = value; break;
                case "WET_STEP": options.WET_STEP = value; break;
                case "DRY_STEP": options.DRY_STEP = value; break;
                case "ROUTING_STEP": options.ROUTING_STEP = value; break;
                case "LENGTHENING_STEP": options.LENGTHENING_STEP = d(value); break;
                case "VARIABLE_STEP": options.VARIABLE_STEP = d(value); break;
                case "INERTIAL_DAMPING": options.INERTIAL_DAMPING = value; break;
                case "NORMAL_FLOW_LIMITED": options.NORMAL_FLOW_LIMITED = value; break;
                case "MIN_SURFAREA": options.MIN_SURFAREA = d(value); break;
                case "MIN_SLOPE": options.MIN_SLOPE = d(value); break;
                // Surrounding quotes are removed; getAsInpFile adds them back.
                case "TEMPDIR": options.TEMPDIR = value.Trim('"'); break;
            }
        }
        #endregion

        #region file .out
        /// <summary>
        /// legge il file binario dei risultati; restituisce 0 oppure il codice d'errore (-1 file non valido)
        /// </summary>
        public int loadOutput(Stream stream)
        {
            // Disposing the reader also closes the caller's stream, including on the early
            // returns.
            using (BinaryReader br = new BinaryReader(stream))
            {
                long len = stream.Length;
                // Files shorter than 14 four-byte integers are rejected before any seek.
                if (len < 14 * 4) return -1;
                // The trailer holds six integers: positions of the ID, input and output sections,
                // the number of periods, an error code and the closing check value.
                stream.Seek(len - 6 * 4, SeekOrigin.Begin);
                int idPos = br.ReadInt32();
                int inputPos = br.ReadInt32();
                int outputPos = br.ReadInt32();
                // Assigned before the checks, so after a -1 or error return Nperiods keeps
                // whatever the trailer held.
                Nperiods = br.ReadInt32();
                int errCode = br.ReadInt32();
                int magic2 = br.ReadInt32();
                stream.Seek(0, SeekOrigin.Begin);
                int magic1 = br.ReadInt32();
                if (magic1 != MAGIC || magic2 != MAGIC) return -1;
                // A nonzero error code stored in the file is returned as is, and the result arrays
                // are left unchanged.
                if (errCode != 0) return errCode;
                br.ReadInt32();                         // versione
                flowUnitsCode = br.ReadInt32();
                NsubcatchResults = br.ReadInt32();
                NnodeResults = br.ReadInt32();
                NlinkResults = br.ReadInt32();
                int nPollut = br.ReadInt32();

                // Subcatchment, node and link IDs follow one another from the ID section position.
                stream.Seek(idPos, SeekOrigin.Begin);
                subcIDs = readIDs(br, NsubcatchResults);
                nodeIDs = readIDs(br, NnodeResults);
                linksIDs = readIDs(br, NlinkResults);
                foreach (string id in subcIDs) if (!subcNames.ContainsKey(id)) subcNames[id] = "";
                foreach (string id in nodeIDs) if (!nodeNames.ContainsKey(id)) nodeNames[id] = "";
                foreach (string id in linksIDs) if (!linkNames.ContainsKey(id)) linkNames[id] = "";

                // proprietà: si saltano fino al numero di variabili
                stream.Seek(inputPos, SeekOrigin.Begin);
                // Each block is a count n followed by n codes and n values per element, all
                // skipped: n = 1 with 10 subcatchments skips (1 + 10)·4 = 44 bytes.
                int n = br.ReadInt32();
                stream.Seek((n + NsubcatchResults * n) * 4, SeekOrigin.Current);
                n = br.ReadInt32();
                stream.Seek((n + NnodeResults * n) * 4, SeekOrigin.Current);
                n = br.ReadInt32();
                stream.Seek((n + NlinkResults * n) * 4, SeekOrigin.Current);
                // The variable counts are kept to size the arrays; the codes after each count are
                // skipped.
                int nSubcVars = br.ReadInt32();
                stream.Seek(nSubcVars * 4, SeekOrigin.Current);
                int nNodeVars = br.ReadInt32();
                stream.Seek(nNodeVars * 4, SeekOrigin.Current);
                int nLinkVars = br.ReadInt32();
                stream.Seek(nLinkVars * 4, SeekOrigin.Current);
                int nSysVars = br.ReadInt32();
                stream.Seek(nSysVars * 4, SeekOrigin.Current);
                br.ReadDouble();                        // data di inizio
                reportStep = br.ReadInt32();

                // Each period record read below is an 8-byte date followed by four-byte values for
                // subcatchments, nodes, links and system variables, in that order.
                subcResultData = new float[Nperiods, NsubcatchResults, nSubcVars];
                nodesResultData = new float[Nperiods, NnodeResults, nNodeVars];
                linksResultData = new float[Nperiods, NlinkResults, nLinkVars];
                stream.Seek(outputPos, SeekOrigin.Begin);
                for (int p = 0; p < Nperiods; p++)
                {
                    br.ReadDouble();                    // data del periodo
                    for (int i = 0; i < NsubcatchResults; i++)
                        for (int v = 0; v < nSubcVars; v++) subcResultData[p, i, v] = br.ReadSingle();
                    for (int i = 0; i < NnodeResults; i++)
                        for (int v = 0; v < nNodeVars; v++) nodesResultData[p, i, v] = br.ReadSingle();
                    for (int i = 0; i < NlinkResults; i++)
                        for (int v = 0; v < nLinkVars; v++) linksResultData[p, i, v] = br.ReadSingle();
                    // System variables are read only to advance to the next period.
                    for (int v = 0; v < nSysVars; v++) br.ReadSingle();
                }
            }
            return 0;
        }
        private string[] readIDs(BinaryReader br, int n)
        {
            string[] ids = new string[n];
            for (int i = 0; i < n; i++)
            {
                // Each ID is an integer length followed by that many characters.
                int l = br.ReadInt32();
                ids[i] = new string(br.ReadChars(l));
            }
            return ids;
        }
        private bool isUS()
        {
            // Codes 0 to 2 are the US units in the conversion methods below.
            return flowUnitsCode <= 2;
        }
        /// <summary>
        /// portata del file dei risultati in mc/s
        /// </summary>
        public double getConvSimulMC_SEC(double q)
        {
            // Codes follow the labels beside each case; code 3 and any unknown code leave the
            // value unchanged.
            switch (flowUnitsCode)
            {
                case 0: return q * 0.028316847;     // CFS
                case 1: return q * 6.30902e-5;      // GPM
                case 2: return q * 0.043812636;     // MGD
                case 4: return q / 1000.0;          // LPS
                case 5: return q / 86.4;            // MLD
                default: return q;                  // CMS
            }
        }
        /// <summary>
        /// altezza del file dei risultati in cm
        /// </summary>
        public double getConvSimulCM(double h)
        {
            // US depths are feet, metric ones metres: 2 ft gives 60.96 cm, 0.5 m gives 50 cm.
            return isUS() ? h * 30.48 : h * 100.0;
        }
        /// <summary>
        /// velocità del file dei risultati in m/s
        /// </summary>
        public double getConvSimulM_SEC(double v)
        {
            // US velocities are ft/s and are converted with 0.3048; metric values are already m/s.
            return isUS() ? v * 0.3048 : v;
        }
        #endregion
    }
}
