/*
 * Holds an EPANET 2 network model in memory as public lists of node, link and auxiliary records,
 * writes it out as .inp text lines and fills it back from such lines, and reads the binary .out
 * results file. The add methods append records and, for nodes and links, keep the nodeNames and
 * linkNames maps from ID to tag in step. getAsInpFile writes [TAGS] from those maps rather than
 * from the Tag fields. import walks the lines once, tracking the current section and collecting
 * multi-line rules until the next RULE header or section. loadOutput fills the result counts, the
 * ID arrays and the per-period value arrays, and adds every result ID to the name maps. All
 * numbers are written and parsed with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Modello EPANET 2: lettura e scrittura del file di testo .inp (sezioni [TITLE], [JUNCTIONS], [RESERVOIRS],
    /// [TANKS], [PIPES], [PUMPS], [VALVES], [TAGS], [DEMANDS], [EMITTERS], [QUALITY], [SOURCES], [REACTIONS],
    /// [MIXING], [PATTERNS], [CURVES], [CONTROLS], [RULES], [TIMES], [OPTIONS], [COORDINATES], [VERTICES],
    /// [BACKDROP]) e lettura del file binario dei risultati .out.
    /// </summary>
    public class EPANET
    {
        public static string[] _ListofControlTypes = new string[] { "Simple", "Rule-Based" };
        public static string[] _ListofReactionType = new string[] { "Bulk", "Wall", "Tank" };
        public static string[] _ListofSourceTypeQuality = new string[] { "CONCEN", "MASS", "FLOWPACED", "SETPOINT" };
        public static string[] _ListofMixingModels = new string[] { "MIXED", "2COMP", "FIFO", "LIFO" };

        /// <summary>
        /// Invariant culture, so numbers in .inp text always use a dot as decimal separator
        /// whatever the machine locale; f, d and Pattern.getParameters all depend on it.
        /// </summary>
        private static CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Value that must be both the first and the last 32-bit integer of a .out file for
        /// loadOutput to accept it.
        /// </summary>
        private const int MAGIC = 516114521;
        /// <summary>
        /// Metres per foot, used by ToSI_L and FromSI_L when the flow units put the model in US
        /// customary lengths.
        /// </summary>
        private const double FT = 0.3048;

        #region elementi del modello
        /// <summary>
        /// Settings of the [OPTIONS] and [TIMES] sections; these defaults are what getAsInpFile
        /// writes for any key that import never sets.
        /// </summary>
        public class Options
        {
            // [OPTIONS]
            public string UNITS = "LPS";
            public string HEADLOSS = "H-W";
            public double SPECIFIC_GRAVITY = 1.0;
            public double VISCOSITY = 1.0;
            public int TRIALS = 40;
            public double ACCURACY = 0.001;
            public string UNBALANCED = "Continue 10";
            public string PATTERN = "1";
            public double DEMAND_MULTIPLIER = 1.0;
            public double EMITTER_EXPONENT = 0.5;
            public string QUALITY = "None";
            public double DIFFUSIVITY = 1.0;
            public double TOLERANCE = 0.01;
            // [TIMES]
            public string DURATION = "24:00";
            public string HYDRAULIC_TIMESTEP = "1:00";
            public string QUALITY_TIMESTEP = "0:05";
            public string PATTERN_TIMESTEP = "1:00";
            public string PATTERN_START = "0:00";
            public string REPORT_TIMESTEP = "1:00";
            public string REPORT_START = "0:00";
            public string START_CLOCKTIME = "12 am";
            public string STATISTIC = "None";
        }
        /// <summary>
        /// Common part of junctions, reservoirs and tanks; x and y count only when hasCoord is
        /// true, which addCoord sets and getAsInpFile checks before writing [COORDINATES].
        /// </summary>
        public class Node
        {
            public string ID;
            public double x;
            public double y;
            public bool hasCoord = false;
            public string Tag = "";
        }
        /// <summary>
        /// Holds the single demand written in [JUNCTIONS]; extra demand categories are kept in the
        /// separate demands list.
        /// </summary>
        public class Junction : Node
        {
            public double Elevation;
            public double BaseDemand;
            public string DemandPattern = "";
        }
        public class Reservoir : Node
        {
            public double Head;
            public string Pattern = "";
        }
        /// <summary>
        /// Fields follow the [TANKS] column order; VolCurve is the optional eighth column.
        /// </summary>
        public class Tank : Node
        {
            public double Elevation, InitLevel, MinLevel, MaxLevel, Diameter, MinVol;
            public string VolCurve = "";
        }
        /// <summary>
        /// Node1 and Node2 are node IDs as plain text; nothing here checks that those nodes exist.
        /// </summary>
        public class Link
        {
            public string ID;
            public string Node1;
            public string Node2;
            public string Tag = "";
        }
        public class Pipe : Link
        {
            public double Length, Diameter, Roughness, MinorLoss;
            /// <summary>
            /// Default Open matters because [PIPES] output always writes a status column.
            /// </summary>
            public string Status = "Open";
        }
        /// <summary>
        /// A pump line carries keyword/value pairs; on output a zero Power or Speed and an empty
        /// Curve or Pattern are left out, so 0 and "" both mean absent.
        /// </summary>
        public class Pump : Link
        {
            public string Curve = "";
            public double Power;
            public double Speed;
            public string Pattern = "";
        }
        public class Valve : Link
        {
            public double Diameter;
            /// <summary>
            /// import upper-cases the type token, so "prv" is stored as "PRV".
            /// </summary>
            public string Type = "PRV";
            public double Setting;
            public double MinorLoss;
        }
        /// <summary>
        /// A named list of multipliers; the six-argument constructor fills exactly six, while the
        /// ID-only one starts empty so import can add however many the line holds.
        /// </summary>
        public class Pattern
        {
            public string ID;
            public List<double> Multipliers = new List<double>();
            public Pattern(string ID, double m1, double m2, double m3, double m4, double m5, double m6)
            {
                this.ID = ID;
                Multipliers.AddRange(new double[] { m1, m2, m3, m4, m5, m6 });
            }
            public Pattern(string ID)
            {
                this.ID = ID;
            }
            /// <summary>
            /// moltiplicatori separati da ';'
            /// </summary>
            public string getParameters()
            {
                List<string> s = new List<string>();
                foreach (double m in Multipliers) s.Add(m.ToString(ci));
                return string.Join(";", s);
            }
        }
        /// <summary>
        /// One X,Y point; a curve with several points is several Curve entries sharing an ID,
        /// written one per line in list order.
        /// </summary>
        public class Curve
        {
            public string ID;
            public double X;
            public double Y;
            public Curve(string ID, double X, double Y)
            {
                this.ID = ID;
                this.X = X;
                this.Y = Y;
            }
        }
        /// <summary>
        /// A simple control stored as its whole text line and written back verbatim.
        /// </summary>
        public class Control
        {
            public string Description;
            public Control(string Description) { this.Description = Description; }
        }
        /// <summary>
        /// Text may span several lines joined with CRLF by import; getAsInpFile splits it back into
        /// lines.
        /// </summary>
        public class Rule
        {
            public string Description;
            public Rule(string Description) { this.Description = Description; }
        }
        public class Quality
        {
            public string ID;
            public double InitialQuality;
        }
        public class Source
        {
            public string ID;
            public string Type;
            public double Quality;
            public string Pattern = "";
        }
        /// <summary>
        /// Category comes from the text after ';' on a [DEMANDS] line and is written back in the
        /// same place.
        /// </summary>
        public class Demand
        {
            public string ID;
            public double BaseDemand;
            public string DemandPattern;
            public string Category;
            public Demand(string ID, double BaseDemand, string DemandPattern, string Category)
            {
                this.ID = ID;
                this.BaseDemand = BaseDemand;
                this.DemandPattern = DemandPattern;
                this.Category = Category;
            }
        }
        public class Emitter
        {
            public string ID;
            public double FlowCoefficient;
        }
        /// <summary>
        /// import stores the model upper-cased, e.g. "fifo" becomes "FIFO".
        /// </summary>
        public class Mixing
        {
            public string tank;
            public string model;
        }
        /// <summary>
        /// reazione: globale (command Order/Global/Limiting/Roughness, parameter Bulk/Wall/Potential/Correlation)
        /// o del singolo elemento (command Bulk/Wall/Tank, parameter nome dell'elemento)
        /// </summary>
        public class Reaction
        {
            /// <summary>
            /// import title-cases command and, for global reactions, also parameter, e.g. ORDER
            /// BULK becomes Order Bulk; for Bulk/Wall/Tank the parameter is an element ID kept as
            /// written.
            /// </summary>
            public string command;
            public string parameter;
            public double value;
        }
        /// <summary>
        /// First token of a [BACKDROP] line in upper case plus the remaining tokens as text,
        /// rejoined with single spaces on output.
        /// </summary>
        public class BackdropEntry
        {
            public string command;
            public string[] parameters;
        }
        /// <summary>
        /// One vertex of a link's drawn path, named by the link ID; only x and y are read by import
        /// and written by getAsInpFile.
        /// </summary>
        public class linkPoint
        {
            public string Name;
            public double x, y, z;
            public linkPoint(string Name, double x, double y)
            {
                this.Name = Name;
                this.x = x;
                this.y = y;
            }
        }
        #endregion

        /// <summary>
        /// Multi-line titles are joined with Environment.NewLine by import.
        /// </summary>
        public string title = "";
        public Options options = new Options();
        /// <summary>
        /// Lists keep insertion order, which is also the order of their lines in getAsInpFile.
        /// </summary>
        public List<Junction> junctions = new List<Junction>();
        public List<Reservoir> reservoirs = new List<Reservoir>();
        public List<Tank> tanks = new List<Tank>();
        public List<Pipe> pipes = new List<Pipe>();
        public List<Pump> pumps = new List<Pump>();
        public List<Valve> valves = new List<Valve>();
        public List<Pattern> patterns = new List<Pattern>();
        public List<Curve> curves = new List<Curve>();
        public List<Control> controls = new List<Control>();
        public List<Rule> rules = new List<Rule>();
        public List<Quality> quality = new List<Quality>();
        public List<Source> sources = new List<Source>();
        public List<Demand> demands = new List<Demand>();
        public List<Emitter> emitters = new List<Emitter>();
        public List<Mixing> mixings = new List<Mixing>();
        public List<Reaction> reactions = new List<Reaction>();
        public List<BackdropEntry> backdrop = new List<BackdropEntry>();
        public List<linkPoint> vertices = new List<linkPoint>();

        // risultati (file .out)
        public int NnodeResults = 0;
        public int NlinkResults = 0;
        /// <summary>
        /// Number of reporting periods read from the .out epilogue; first dimension of both result
        /// arrays.
        /// </summary>
        public int Nperiods = 0;
        /// <summary>
        /// Report start and step copied from the .out prologue without conversion.
        /// </summary>
        public int RepStart = 0;
        public int RepStep = 0;
        /// <summary>
        /// IDs in .out order; index i here matches index i in the second dimension of
        /// nodesResultData, and the same holds for links.
        /// </summary>
        public string[] nodeNamesResults = new string[0];
        public string[] linkNamesResults = new string[0];
        /// <summary>
        /// ID-to-tag map filled by the add methods and by [TAGS] import, searched by
        /// findIDNodeByTag and used as the source of [TAGS] output.
        /// </summary>
        public Dictionary<string, string> nodeNames = new Dictionary<string, string>();
        public Dictionary<string, string> linkNames = new Dictionary<string, string>();
        /// <summary>
        /// Indexed [period, element, variable] with 4 variables per node and 8 per link; stays null
        /// unless loadOutput reads the full file.
        /// </summary>
        public float[,,] nodesResultData = null;
        public float[,,] linksResultData = null;

        public EPANET()
        {
        }

        #region unità
        /// <summary>
        /// True only for the five US customary flow-unit codes, compared case-insensitively; any
        /// other value, including the default LPS, counts as metric.
        /// </summary>
        private bool isUS()
        {
            string u = options.UNITS.ToUpperInvariant();
            return u.Equals("CFS") || u.Equals("GPM") || u.Equals("MGD") || u.Equals("IMGD") || u.Equals("AFD");
        }
        /// <summary>
        /// lunghezza del modello in metri
        /// </summary>
        public double ToSI_L(double v)
        {
            // In a GPM model 100 ft gives 30.48 m; in an LPS model the value comes back unchanged.
            return isUS() ? v * FT : v;
        }
        /// <summary>
        /// lunghezza in metri nell'unità del modello
        /// </summary>
        public double FromSI_L(double v)
        {
            // Inverse of ToSI_L: 30.48 m becomes 100 in a GPM model.
            return isUS() ? v / FT : v;
        }
        #endregion

        #region costruzione del modello
        /// <summary>
        /// A repeated ID adds a second junction to the list while nodeNames keeps one entry holding
        /// the latest tag.
        /// </summary>
        public void addJunction(string ID, double Elevation, double BaseDemand, string DemandPattern, string Tag)
        {
            Junction j = new Junction();
            j.ID = ID;
            j.Elevation = Elevation;
            j.BaseDemand = BaseDemand;
            j.DemandPattern = DemandPattern;
            j.Tag = Tag;
            junctions.Add(j);
            // Indexer assignment rather than Add, so a repeated ID replaces the tag instead of
            // throwing.
            nodeNames[ID] = Tag;
        }
        public void addReservoir(string ID, double Head, string Pattern, string Tag)
        {
            Reservoir r = new Reservoir();
            r.ID = ID;
            r.Head = Head;
            r.Pattern = Pattern;
            r.Tag = Tag;
            reservoirs.Add(r);
            nodeNames[ID] = Tag;
        }
        public void addTank(string ID, double Elevation, double InitLevel, double MinLevel, double MaxLevel, double Diameter, double MinVol, string VolCurve, string Tag)
        {
            Tank t = new Tank();
            t.ID = ID;
            t.Elevation = Elevation;
            t.InitLevel = InitLevel;
            t.MinLevel = MinLevel;
            t.MaxLevel = MaxLevel;
            t.Diameter = Diameter;
            t.MinVol = MinVol;
            t.VolCurve = VolCurve;
            t.Tag = Tag;
            tanks.Add(t);
            nodeNames[ID] = Tag;
        }
        /// <summary>
        /// Sets coordinates on the first node with that ID found by findNode; an unknown ID is
        /// ignored, so during import [COORDINATES] lines only take effect after their node sections
        /// have been read.
        /// </summary>
        public void addCoord(string ID, double x, double y)
        {
            Node n = findNode(ID);
            if (Object.Equals(n, null)) return;
            n.x = x;
            n.y = y;
            n.hasCoord = true;
        }
        public void addEmitter(string ID, double FlowCoefficient)
        {
            Emitter e = new Emitter();
            e.ID = ID;
            e.FlowCoefficient = FlowCoefficient;
            emitters.Add(e);
        }
        public void addMixing(string tank, string model)
        {
            Mixing m = new Mixing();
            m.tank = tank;
            m.model = model;
            mixings.Add(m);
        }
        public void addPipe(string ID, string Node1, string Node2, double Length, double Diameter, double Roughness, double MinorLoss, string Status, string Tag)
        {
            Pipe p = new Pipe();
            p.ID = ID;
            p.Node1 = Node1;
            p.Node2 = Node2;
            p.Length = Length;
            p.Diameter = Diameter;
            p.Roughness = Roughness;
            p.MinorLoss = MinorLoss;
            // Empty status falls back to Open, so the status column is never blank.
            p.Status = Status.Equals("") ? "Open" : Status;
            p.Tag = Tag;
            pipes.Add(p);
            linkNames[ID] = Tag;
        }
        public void addReaction(string command, string parameter, double value)
        {
            Reaction r = new Reaction();
            r.command = command;
            r.parameter = parameter;
            r.value = value;
            reactions.Add(r);
        }
        /// <summary>
        /// Only the head curve is set here; import fills Power, Speed and Pattern on the last-added
        /// pump afterwards.
        /// </summary>
        public void addPump(string ID, string Node1, string Node2, string Curve, string Tag)
        {
            Pump p = new Pump();
            p.ID = ID;
            p.Node1 = Node1;
            p.Node2 = Node2;
            p.Curve = Curve;
            p.Tag = Tag;
            pumps.Add(p);
            linkNames[ID] = Tag;
        }
        public void addValve(string ID, string Node1, string Node2, double Diameter, string Type, double Setting, double MinorLoss, string Tag)
        {
            Valve v = new Valve();
            v.ID = ID;
            v.Node1 = Node1;
            v.Node2 = Node2;
            v.Diameter = Diameter;
            v.Type = Type;
            v.Setting = Setting;
            v.MinorLoss = MinorLoss;
            v.Tag = Tag;
            valves.Add(v);
            linkNames[ID] = Tag;
        }
        public void addControl(string Description)
        {
            controls.Add(new Control(Description));
        }
        public void addRule(string Description)
        {
            rules.Add(new Rule(Description));
        }
        public void addQuality(string ID, double InitialQuality)
        {
            Quality q = new Quality();
            q.ID = ID;
            q.InitialQuality = InitialQuality;
            quality.Add(q);
        }
        public void addSource(string ID, string Type, double Quality, string Pattern)
        {
            Source s = new Source();
            s.ID = ID;
            s.Type = Type;
            s.Quality = Quality;
            s.Pattern = Pattern;
            sources.Add(s);
        }
        public void addDemand(string ID, double BaseDemand, string DemandPattern, string Category)
        {
            demands.Add(new Demand(ID, BaseDemand, DemandPattern, Category));
        }
        public void addPattern(string ID, double m1, double m2, double m3, double m4, double m5, double m6)
        {
            patterns.Add(new Pattern(ID, m1, m2, m3, m4, m5, m6));
        }
        public void addCurve(string ID, double X, double Y)
        {
            curves.Add(new Curve(ID, X, Y));
        }
        public void addBackdropEntry(string command, string[] parameters)
        {
            BackdropEntry b = new BackdropEntry();
            b.command = command;
            b.parameters = parameters;
            backdrop.Add(b);
        }
        /// <summary>
        /// Linear search of junctions, then reservoirs, then tanks; the first match wins and null
        /// means no node has that ID.
        /// </summary>
        public Node findNode(string ID)
        {
            foreach (Junction n in junctions) if (n.ID.Equals(ID)) return n;
            foreach (Reservoir n in reservoirs) if (n.ID.Equals(ID)) return n;
            foreach (Tank n in tanks) if (n.ID.Equals(ID)) return n;
            return null;
        }
        /// <summary>
        /// Same search order idea for pipes, pumps and valves, returning null when no link matches.
        /// </summary>
        public Link findLink(string ID)
        {
            foreach (Pipe l in pipes) if (l.ID.Equals(ID)) return l;
            foreach (Pump l in pumps) if (l.ID.Equals(ID)) return l;
            foreach (Valve l in valves) if (l.ID.Equals(ID)) return l;
            return null;
        }
        public Reservoir findReservoir(string ID)
        {
            foreach (Reservoir r in reservoirs) if (r.ID.Equals(ID)) return r;
            return null;
        }
        /// <summary>
        /// ID del nodo con l'etichetta data, "" se non esiste
        /// </summary>
        public string findIDNodeByTag(string Tag)
        {
            // Returns the first ID in dictionary enumeration order whose tag equals Tag exactly,
            // case included; an empty Tag matches any node without a tag.
            foreach (KeyValuePair<string, string> kv in nodeNames)
                if (kv.Value.Equals(Tag)) return kv.Key;
            return "";
        }
        #endregion

        #region file .inp
        /// <summary>
        /// Up to six decimals, trailing zeros dropped, invariant culture: 12.5 gives "12.5",
        /// 0.1234567 gives "0.123457", 3.0 gives "3".
        /// </summary>
        private static string f(double v)
        {
            return v.ToString("0.######", ci);
        }
        /// <summary>
        /// Invariant parse that accepts exponents; TryParse leaves 0 on failure, so a malformed
        /// number reads as 0 instead of throwing.
        /// </summary>
        private static double d(string s)
        {
            double v;
            double.TryParse(s, NumberStyles.Float, ci, out v);
            return v;
        }
        /// <summary>
        /// ORDER gives Order and bulk gives Bulk; an empty string is returned as is.
        /// </summary>
        private static string titleCase(string s)
        {
            if (s.Length == 0) return s;
            return s.Substring(0, 1).ToUpperInvariant() + s.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// Builds the whole .inp as lines in a fixed section order ending with [END], each section
        /// followed by a blank line; the ';' header lines are dropped again by import.
        /// </summary>
        public string[] getAsInpFile()
        {
            List<string> s = new List<string>();
            s.Add("[TITLE]");
            s.Add(title);
            s.Add("");
            s.Add("[JUNCTIONS]");
            s.Add(";ID Elev Demand Pattern");
            // With an empty pattern the line ends in a space, which import's token split discards.
            foreach (Junction j in junctions) s.Add(j.ID + " " + f(j.Elevation) + " " + f(j.BaseDemand) + " " + j.DemandPattern);
            s.Add("");
            s.Add("[RESERVOIRS]");
            s.Add(";ID Head Pattern");
            foreach (Reservoir r in reservoirs) s.Add(r.ID + " " + f(r.Head) + " " + r.Pattern);
            s.Add("");
            s.Add("[TANKS]");
            s.Add(";ID Elevation InitLevel MinLevel MaxLevel Diameter MinVol VolCurve");
            foreach (Tank t in tanks)
                s.Add(t.ID + " " + f(t.Elevation) + " " + f(t.InitLevel) + " " + f(t.MinLevel) + " " + f(t.MaxLevel) + " " + f(t.Diameter) + " " + f(t.MinVol) + " " + t.VolCurve);
            s.Add("");
            s.Add("[PIPES]");
            s.Add(";ID Node1 Node2 Length Diameter Roughness MinorLoss Status");
            foreach (Pipe p in pipes)
                s.Add(p.ID + " " + p.Node1 + " " + p.Node2 + " " + f(p.Length) + " " + f(p.Diameter) + " " + f(p.Roughness) + " " + f(p.MinorLoss) + " " + p.Status);
            s.Add("");
            s.Add("[PUMPS]");
            s.Add(";ID Node1 Node2 Parameters");
            foreach (Pump p in pumps)
            {
                string par = "";
                // Keywords appear only for set values; e.g. Curve C1 and Speed 1.2 give "P1 N1 N2
                // HEAD C1 SPEED 1.2".
                if (!p.Curve.Equals("")) par += " HEAD " + p.Curve;
                if (p.Power > 0) par += " POWER " + f(p.Power);
                if (p.Speed > 0) par += " SPEED " + f(p.Speed);
                if (!p.Pattern.Equals("")) par += " PATTERN " + p.Pattern;
                s.Add(p.ID + " " + p.Node1 + " " + p.Node2 + par);
            }
            s.Add("");
            s.Add("[VALVES]");
            s.Add(";ID Node1 Node2 Diameter Type Setting MinorLoss");
            foreach (Valve v in valves)
                s.Add(v.ID + " " + v.Node1 + " " + v.Node2 + " " + f(v.Diameter) + " " + v.Type + " " + f(v.Setting) + " " + f(v.MinorLoss));
            s.Add("");
            s.Add("[TAGS]");
            // Written from the name maps, not the Tag fields, skipping empty tags, so IDs added by
            // loadOutput with empty tags do not appear.
            foreach (KeyValuePair<string, string> kv in nodeNames) if (!kv.Value.Equals("")) s.Add("NODE " + kv.Key + " " + kv.Value);
            foreach (KeyValuePair<string, string> kv in linkNames) if (!kv.Value.Equals("")) s.Add("LINK " + kv.Key + " " + kv.Value);
            s.Add("");
            s.Add("[DEMANDS]");
            s.Add(";Junction Demand Pattern Category");
            foreach (Demand dm in demands)
                s.Add(dm.ID + " " + f(dm.BaseDemand) + " " + dm.DemandPattern + (dm.Category.Equals("") ? "" : " ;" + dm.Category));
            s.Add("");
            s.Add("[PATTERNS]");
            s.Add(";ID Multipliers");
            foreach (Pattern p in patterns)
            {
                List<string> m = new List<string>();
                foreach (double v in p.Multipliers) m.Add(f(v));
                s.Add(p.ID + " " + string.Join(" ", m));
            }
            s.Add("");
            s.Add("[CURVES]");
            s.Add(";ID X-Value Y-Value");
            foreach (Curve c in curves) s.Add(c.ID + " " + f(c.X) + " " + f(c.Y));
            s.Add("");
            s.Add("[CONTROLS]");
            foreach (Control c in controls) s.Add(c.Description);
            s.Add("");
            s.Add("[RULES]");
            foreach (Rule r in rules)
            {
                // Each rule's stored text is split back into lines, and a blank line separates
                // consecutive rules.
                s.AddRange(r.Description.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None));
                s.Add("");
            }
            s.Add("");
            s.Add("[EMITTERS]");
            foreach (Emitter e in emitters) s.Add(e.ID + " " + f(e.FlowCoefficient));
            s.Add("");
            s.Add("[QUALITY]");
            foreach (Quality q in quality) s.Add(q.ID + " " + f(q.InitialQuality));
            s.Add("");
            s.Add("[SOURCES]");
            foreach (Source so in sources) s.Add(so.ID + " " + so.Type + " " + f(so.Quality) + " " + so.Pattern);
            s.Add("");
            s.Add("[REACTIONS]");
            foreach (Reaction r in reactions) s.Add(r.command + " " + r.parameter + " " + f(r.value));
            s.Add("");
            s.Add("[MIXING]");
            foreach (Mixing m in mixings) s.Add(m.tank + " " + m.model);
            s.Add("");
            s.Add("[TIMES]");
            s.Add("Duration " + options.DURATION);
            s.Add("Hydraulic Timestep " + options.HYDRAULIC_TIMESTEP);
            s.Add("Quality Timestep " + options.QUALITY_TIMESTEP);
            s.Add("Pattern Timestep " + options.PATTERN_TIMESTEP);
            s.Add("Pattern Start " + options.PATTERN_START);
            s.Add("Report Timestep " + options.REPORT_TIMESTEP);
            s.Add("Report Start " + options.REPORT_START);
            s.Add("Start ClockTime " + options.START_CLOCKTIME);
            s.Add("Statistic " + options.STATISTIC);
            s.Add("");
            s.Add("[OPTIONS]");
            s.Add("Units " + options.UNITS);
            s.Add("Headloss " + options.HEADLOSS);
            s.Add("Specific Gravity " + f(options.SPECIFIC_GRAVITY));
            s.Add("Viscosity " + f(options.VISCOSITY));
            s.Add("Trials " + options.TRIALS.ToString(ci));
            s.Add("Accuracy " + f(options.ACCURACY));
            s.Add("Unbalanced " + options.UNBALANCED);
            s.Add("Pattern " + options.PATTERN);
            s.Add("Demand Multiplier " + f(options.DEMAND_MULTIPLIER));
            s.Add("Emitter Exponent " + f(options.EMITTER_EXPONENT));
            s.Add("Quality " + options.QUALITY);
            s.Add("Diffusivity " + f(options.DIFFUSIVITY));
            s.Add("Tolerance " + f(options.TOLERANCE));
            s.Add("");
            s.Add("[COORDINATES]");
            s.Add(";Node X-Coord Y-Coord");
            // Nodes without coordinates are left out; order is junctions, reservoirs, then tanks,
            // as allNodes builds it.
            foreach (Node n in allNodes()) if (n.hasCoord) s.Add(n.ID + " " + f(n.x) + " " + f(n.y));
            s.Add("");
            s.Add("[VERTICES]");
            s.Add(";Link X-Coord Y-Coord");
            foreach (linkPoint p in vertices) s.Add(p.Name + " " + f(p.x) + " " + f(p.y));
            s.Add("");
            s.Add("[BACKDROP]");
            foreach (BackdropEntry b in backdrop) s.Add(b.command + " " + string.Join(" ", b.parameters));
            s.Add("");
            s.Add("[END]");
            return s.ToArray();
        }
        /// <summary>
        /// Builds a new combined list on every call, so changes to it do not affect the model's own
        /// lists.
        /// </summary>
        private List<Node> allNodes()
        {
            List<Node> l = new List<Node>();
            l.AddRange(junctions);
            l.AddRange(reservoirs);
            l.AddRange(tanks);
            return l;
        }

        /// <summary>
        /// Appends to the existing lists without clearing them, so importing into a non-empty model
        /// adds to what is there; a header is any line starting with '[' and is compared
        /// upper-cased.
        /// </summary>
        public void import(string[] lines)
        {
            string section = "";
            StringBuilder rule = null;
            foreach (string line0 in lines)
            {
                string line = line0;
                string comment = "";
                // Everything after the first ';' is a comment; it is kept only for [DEMANDS],
                // where it becomes the category, and a ';' inside a title or control line also
                // cuts that line.
                int ic = line.IndexOf(';');
                if (ic >= 0)
                {
                    comment = line.Substring(ic + 1).Trim();
                    line = line.Substring(0, ic);
                }
                line = line.Trim();
                if (line.Equals("")) continue;
                if (line.StartsWith("["))
                {
                    // A new section header closes any rule still being collected, so it is stored
                    // before switching.
                    if (!Object.Equals(rule, null)) { addRule(rule.ToString()); rule = null; }
                    section = line.ToUpperInvariant();
                    continue;
                }
                if (section.Equals("[TITLE]"))
                {
                    title = title.Equals("") ? line : title + Environment.NewLine + line;
                    continue;
                }
                if (section.Equals("[CONTROLS]"))
                {
                    addControl(line);
                    continue;
                }
                if (section.Equals("[RULES]"))
                {
                    // A line starting with RULE, in any case, stores the previous rule and starts
                    // a new one; other lines are appended with CRLF, and lines before the first
                    // RULE are dropped.
                    if (line.ToUpperInvariant().StartsWith("RULE "))
                    {
                        if (!Object.Equals(rule, null)) addRule(rule.ToString());
                        rule = new StringBuilder(line);
                    }
                    else if (!Object.Equals(rule, null)) rule.Append("\r\n" + line);
                    continue;
                }
                // Tokens split on spaces and tabs with empties removed; t has at least one token
                // because blank lines were skipped above.
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string k0 = t[0].ToUpperInvariant();
                switch (section)
                {
                    case "[JUNCTIONS]":
                        // Demand and pattern are optional, e.g. "J1 100" gives elevation 100,
                        // demand 0 and pattern "".
                        if (t.Length >= 2) addJunction(t[0], d(t[1]), t.Length > 2 ? d(t[2]) : 0, t.Length > 3 ? t[3] : "", "");
                        break;
                    case "[RESERVOIRS]":
                        if (t.Length >= 2) addReservoir(t[0], d(t[1]), t.Length > 2 ? t[2] : "", "");
                        break;
                    case "[TANKS]":
                        // Needs all seven numeric columns; lines with fewer tokens are skipped
                        // without notice.
                        if (t.Length >= 7) addTank(t[0], d(t[1]), d(t[2]), d(t[3]), d(t[4]), d(t[5]), d(t[6]), t.Length > 7 ? t[7] : "", "");
                        break;
                    case "[PIPES]":
                        // Needs ID, two nodes, length, diameter and roughness; minor loss defaults
                        // to 0 and status to Open.
                        if (t.Length >= 6) addPipe(t[0], t[1], t[2], d(t[3]), d(t[4]), d(t[5]), t.Length > 6 ? d(t[6]) : 0, t.Length > 7 ? t[7] : "Open", "");
                        break;
                    case "[PUMPS]":
                        if (t.Length >= 3)
                        {
                            addPump(t[0], t[1], t[2], "", "");
                            // The pump just added is the last in the list; remaining tokens are
                            // read as keyword/value pairs such as HEAD C1 POWER 5, and an unpaired
                            // last token or unknown keyword is ignored.
                            Pump p = pumps[pumps.Count - 1];
                            for (int k = 3; k + 1 < t.Length; k += 2)
                            {
                                string key = t[k].ToUpperInvariant();
                                if (key.Equals("HEAD")) p.Curve = t[k + 1];
                                else if (key.Equals("POWER")) p.Power = d(t[k + 1]);
                                else if (key.Equals("SPEED")) p.Speed = d(t[k + 1]);
                                else if (key.Equals("PATTERN")) p.Pattern = t[k + 1];
                            }
                        }
                        break;
                    case "[VALVES]":
                        if (t.Length >= 6) addValve(t[0], t[1], t[2], d(t[3]), t[4].ToUpperInvariant(), d(t[5]), t.Length > 6 ? d(t[6]) : 0, "");
                        break;
                    case "[TAGS]":
                        if (t.Length >= 3)
                        {
                            // The tag is every token after the ID, rejoined with single spaces;
                            // the map entry is set even when no element with that ID exists yet,
                            // so tags listed before their elements still reach output.
                            string tag = string.Join(" ", t, 2, t.Length - 2);
                            if (k0.Equals("NODE"))
                            {
                                Node n = findNode(t[1]);
                                if (!Object.Equals(n, null)) n.Tag = tag;
                                nodeNames[t[1]] = tag;
                            }
                            else if (k0.Equals("LINK"))
                            {
                                Link l = findLink(t[1]);
                                if (!Object.Equals(l, null)) l.Tag = tag;
                                linkNames[t[1]] = tag;
                            }
                        }
                        break;
                    case "[DEMANDS]":
                        // comment holds the text after ';' on this line, or "" when there is none.
                        if (t.Length >= 2) addDemand(t[0], d(t[1]), t.Length > 2 ? t[2] : "", comment);
                        break;
                    case "[EMITTERS]":
                        if (t.Length >= 2) addEmitter(t[0], d(t[1]));
                        break;
                    case "[QUALITY]":
                        if (t.Length >= 2) addQuality(t[0], d(t[1]));
                        break;
                    case "[SOURCES]":
                        if (t.Length >= 3) addSource(t[0], t[1].ToUpperInvariant(), d(t[2]), t.Length > 3 ? t[3] : "");
                        break;
                    case "[REACTIONS]":
                        if (t.Length >= 3)
                        {
                            // Element reactions keep the ID's case in the second token; global
                            // ones title-case both tokens, e.g. GLOBAL BULK -0.5 becomes Global,
                            // Bulk, -0.5.
                            if (k0.Equals("BULK") || k0.Equals("WALL") || k0.Equals("TANK"))
                                addReaction(titleCase(t[0]), t[1], d(t[2]));
                            else
                                addReaction(titleCase(t[0]), titleCase(t[1]), d(t[2]));
                        }
                        break;
                    case "[MIXING]":
                        if (t.Length >= 2) addMixing(t[0], t[1].ToUpperInvariant());
                        break;
                    case "[PATTERNS]":
                        if (t.Length >= 2)
                        {
                            // Each line makes a new Pattern, so a pattern spread over several
                            // lines with one ID becomes several entries, each written back on its
                            // own line.
                            Pattern p = new Pattern(t[0]);
                            for (int k = 1; k < t.Length; k++) p.Multipliers.Add(d(t[k]));
                            patterns.Add(p);
                        }
                        break;
                    case "[CURVES]":
                        if (t.Length >= 3) addCurve(t[0], d(t[1]), d(t[2]));
                        break;
                    case "[TIMES]":
                        setTime(t);
                        break;
                    case "[OPTIONS]":
                        setOption(t);
                        break;
                    case "[COORDINATES]":
                        if (t.Length >= 3) addCoord(t[0], d(t[1]), d(t[2]));
                        break;
                    case "[VERTICES]":
                        if (t.Length >= 3) vertices.Add(new linkPoint(t[0], d(t[1]), d(t[2])));
                        break;
                    case "[BACKDROP]":
                        {
                            // Every token after the first becomes a parameter; a lone keyword
                            // gives an empty array.
                            string[] par = new string[t.Length - 1];
                            Array.Copy(t, 1, par, 0, t.Length - 1);
                            addBackdropEntry(k0, par);
                        }
                        break;
                }
            }
            // Stores the last rule when the file ends while still inside [RULES].
            if (!Object.Equals(rule, null)) addRule(rule.ToString());
        }
        /// <summary>
        /// Joins the tokens from index k with single spaces, e.g. ["Hydraulic","Timestep","0:30"]
        /// with k=2 gives "0:30"; empty when k is past the end.
        /// </summary>
        private static string rest(string[] t, int k)
        {
            return t.Length > k ? string.Join(" ", t, k, t.Length - k) : "";
        }
        /// <summary>
        /// Keys match on the first word, plus the second for PATTERN and REPORT; the value is the
        /// text after the key words, so "Start ClockTime 6 am" gives "6 am". Unknown keys are
        /// ignored.
        /// </summary>
        private void setTime(string[] t)
        {
            string k0 = t[0].ToUpperInvariant();
            string k1 = t.Length > 1 ? t[1].ToUpperInvariant() : "";
            if (k0.Equals("DURATION")) options.DURATION = rest(t, 1);
            else if (k0.Equals("HYDRAULIC")) options.HYDRAULIC_TIMESTEP = rest(t, 2);
            else if (k0.Equals("QUALITY")) options.QUALITY_TIMESTEP = rest(t, 2);
            else if (k0.Equals("PATTERN") && k1.Equals("TIMESTEP")) options.PATTERN_TIMESTEP = rest(t, 2);
            else if (k0.Equals("PATTERN") && k1.Equals("START")) options.PATTERN_START = rest(t, 2);
            else if (k0.Equals("REPORT") && k1.Equals("TIMESTEP")) options.REPORT_TIMESTEP = rest(t, 2);
            else if (k0.Equals("REPORT") && k1.Equals("START")) options.REPORT_START = rest(t, 2);
            else if (k0.Equals("START")) options.START_CLOCKTIME = rest(t, 2);
            else if (k0.Equals("STATISTIC")) options.STATISTIC = rest(t, 1);
        }
        /// <summary>
        /// Two-word keys (Specific Gravity, Demand Multiplier, Emitter Exponent) take their value
        /// from the third token on, the rest from the second; numbers go through d, so a bad value
        /// becomes 0 and TRIALS 40.9 truncates to 40.
        /// </summary>
        private void setOption(string[] t)
        {
            string k0 = t[0].ToUpperInvariant();
            string v1 = rest(t, 1);
            string v2 = rest(t, 2);
            if (k0.Equals("UNITS")) options.UNITS = v1.ToUpperInvariant();
            else if (k0.Equals("HEADLOSS")) options.HEADLOSS = v1;
            else if (k0.Equals("SPECIFIC")) options.SPECIFIC_GRAVITY = d(v2);
            else if (k0.Equals("VISCOSITY")) options.VISCOSITY = d(v1);
            else if (k0.Equals("TRIALS")) options.TRIALS = (int)d(v1);
            else if (k0.Equals("ACCURACY")) options.ACCURACY = d(v1);
            else if (k0.Equals("UNBALANCED")) options.UNBALANCED = v1;
            else if (k0.Equals("PATTERN")) options.PATTERN = v1;
            else if (k0.Equals("DEMAND")) options.DEMAND_MULTIPLIER = d(v2);
            else if (k0.Equals("EMITTER")) options.EMITTER_EXPONENT = d(v2);
            else if (k0.Equals("QUALITY")) options.QUALITY = v1;
            else if (k0.Equals("DIFFUSIVITY")) options.DIFFUSIVITY = d(v1);
            else if (k0.Equals("TOLERANCE")) options.TOLERANCE = d(v1);
        }
        #endregion

        #region file .out
        /// <summary>
        /// legge il file binario dei risultati (con bHeaderOnly solo prologo ed epilogo);
        /// restituisce 0 oppure -1 se il file non è un file di risultati valido
        /// </summary>
        public int loadOutput(Stream stream, bool bHeaderOnly)
        {
            // Disposing the reader also closes the passed stream; the stream must support seeking
            // and Length because the epilogue is read before the prologue.
            using (BinaryReader br = new BinaryReader(stream))
            {
                long len = stream.Length;
                // Rejects files shorter than a minimal prologue plus the 28-byte epilogue.
                if (len < 15 * 4 + 28) return -1;
                // The last 12 bytes hold the period count, a warning flag and the closing magic
                // value, read in that order.
                stream.Seek(len - 12, SeekOrigin.Begin);
                Nperiods = br.ReadInt32();
                br.ReadInt32();                         // avvertenze
                int magic2 = br.ReadInt32();
                stream.Seek(0, SeekOrigin.Begin);
                int magic1 = br.ReadInt32();
                if (magic1 != MAGIC || magic2 != MAGIC) return -1;
                br.ReadInt32();                         // versione
                // Prologue integers are read in fixed order; only node count, link count, report
                // start and report step are kept.
                NnodeResults = br.ReadInt32();
                br.ReadInt32();                         // serbatoi
                NlinkResults = br.ReadInt32();
                br.ReadInt32();                         // pompe
                br.ReadInt32();                         // valvole
                br.ReadInt32();                         // qualità
                br.ReadInt32();                         // nodo traccia
                br.ReadInt32();                         // unità di portata
                br.ReadInt32();                         // unità di pressione
                br.ReadInt32();                         // statistica
                RepStart = br.ReadInt32();
                RepStep = br.ReadInt32();
                br.ReadInt32();                         // durata
                // Skips the fixed-width text fields between the integers and the ID lists: 3*80 +
                // 2*260 + 2*32 = 824 bytes.
                stream.Seek(3 * 80 + 2 * 260 + 2 * 32, SeekOrigin.Current);
                nodeNamesResults = readIDs(br, NnodeResults);
                linkNamesResults = readIDs(br, NlinkResults);
                // Result IDs without a tag get an empty entry so lookups by ID succeed, while
                // existing tags are kept.
                foreach (string id in nodeNamesResults) if (!nodeNames.ContainsKey(id)) nodeNames[id] = "";
                foreach (string id in linkNamesResults) if (!linkNames.ContainsKey(id)) linkNames[id] = "";
                if (bHeaderOnly) return 0;

                // Each period holds 4 floats per node and 8 per link, e.g. 10 nodes and 5 links
                // give 4*(40+40) = 320 bytes.
                long periodSize = 4L * (4 * NnodeResults + 8 * NlinkResults);
                // Period data is taken to end right before the 28-byte epilogue, so its start is
                // found from the end and any bytes between the IDs and it are skipped.
                long dynStart = len - 28 - Nperiods * periodSize;
                // Returns -1 when that start would fall before the ID lists just read, meaning the
                // file is too short for the stated period count.
                if (dynStart < stream.Position) return -1;
                stream.Seek(dynStart, SeekOrigin.Begin);
                nodesResultData = new float[Nperiods, NnodeResults, 4];
                linksResultData = new float[Nperiods, NlinkResults, 8];
                for (int p = 0; p < Nperiods; p++)
                {
                    // Within a period values are stored variable by variable: the first variable
                    // for every node, then the second, and so on, then the same for links.
                    for (int v = 0; v < 4; v++)
                        for (int i = 0; i < NnodeResults; i++) nodesResultData[p, i, v] = br.ReadSingle();
                    for (int v = 0; v < 8; v++)
                        for (int i = 0; i < NlinkResults; i++) linksResultData[p, i, v] = br.ReadSingle();
                }
            }
            return 0;
        }
        /// <summary>
        /// Each ID is a fixed 32-byte ASCII field; text stops at the first NUL and is trimmed, e.g.
        /// "J1" followed by NULs gives "J1".
        /// </summary>
        private string[] readIDs(BinaryReader br, int n)
        {
            string[] ids = new string[n];
            for (int i = 0; i < n; i++)
            {
                string s = Encoding.ASCII.GetString(br.ReadBytes(32));
                int k = s.IndexOf('\0');
                ids[i] = (k >= 0 ? s.Substring(0, k) : s).Trim();
            }
            return ids;
        }
        #endregion
    }
}
