/*
 * Builds the project, geometry, steady-flow and plan text files of a river model in memory. The
 * outer object holds a project header and lists of geometries, flows and plans. Each of these
 * renders itself as an array of "Key=value" lines through getAsStrings, and savePrj lists the file
 * names of all of them. Geometry is stored as rivers, reaches, cross-section stations and
 * junctions; stations are linked to reaches by name string rather than by reference, and each
 * station is written right after the reach whose name it carries. Geom.import and
 * importProjectFile read key sections one at a time through IniFile.loadKeySection, and
 * importProjectFile writes into the first geometry, flow and plan, so those must already exist.
 */
using selneNor.core;
using System.Collections.Generic;
using System.IO;
using System;
using System.Globalization;

namespace selviRen
{
    /// <summary>
    /// Root model: one Project header plus parallel lists; the getCur* accessors always return
    /// element 0 of their list, so callers must add at least one entry first or the List indexer
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public class HECRAS
    {
        /// <summary>
        /// Header values written by savePrj and overwritten by importProjectFile when the matching
        /// key is present; current_plan and units default to "p01" and "SI Units".
        /// </summary>
        public class Project
        {
            public string title = "";
            public string current_plan = "p01";
            public string units = "SI Units";
            public string description = "";
        }
        /// <summary>
        /// Based on HEC-RAS version 5.03 on 08/21/2022
        /// </summary>
        public class Geom
        {
            /// <summary>
            /// Written as the "Program Version=" line of every geometry file produced by
            /// getAsStrings.
            /// </summary>
            public const string version = "5.03";
            public string file;
            /// <summary>
            /// Unique by name: addRiver only appends when findRiver finds no river with the same
            /// Name.
            /// </summary>
            public List<River> rivers;
            /// <summary>
            /// Not checked for duplicates; getAsStrings writes reaches in insertion order.
            /// </summary>
            public List<Reach> reachs;
            /// <summary>
            /// Each station points to a reach only through its Reach name string, which
            /// getReachStations compares against Reach.Name.
            /// </summary>
            public List<Station> stations;
            public List<Junction> junctions;
            public Geom(string file)
            {
                this.file = file;
                rivers = new List<River>();
                reachs = new List<Reach>();
                stations = new List<Station>();
                junctions = new List<Junction>();
            }
            /// <summary>
            /// Linear, case-sensitive search by string.Equals; returns null when no river has that
            /// name, which addRiver uses as its "create" signal.
            /// </summary>
            public River findRiver(string Name)
            {
                foreach (var river in rivers)
                    if (river.Name.Equals(Name)) return river;
                return null;
            }
            /// <summary>
            /// Find-or-create: calling it twice with "A" yields the same River instance and leaves
            /// one entry in rivers.
            /// </summary>
            public River addRiver(string Name)
            {
                var r = findRiver(Name);
                if (object.Equals(r, null))
                {
                    r = new River(Name);
                    rivers.Add(r);
                }
                return r;
            }
            public class River
            {
                public string Name;
                public string Description;
                public string Tag;

                public River(string Name)
                {
                    this.Name = Name;
                }
            }
            /// <summary>
            /// Registers the river name first so every reach's River string has a matching River
            /// entry, then always appends a new reach even if one with the same name exists.
            /// </summary>
            public Reach addReach(string Name, string River, point2D[] points, string Tag)
            {
                addRiver(River);
                var r = new Reach(Name, River, points);
                r.Tag = Tag;
                reachs.Add(r);
                return r;
            }
            public class Reach
            {
                public string Name;
                public string River;
                public point2D[] points;
                public string Description;
                public string Tag;

                public Reach(string Name, string River, point2D[] points)
                {
                    this.Name = Name;
                    this.River = River;
                    this.points = points;
                }
                /// <summary>
                /// Axis-aligned box as {xmin, ymin, xmax, ymax}, seeded with ±1E9 so the first
                /// point replaces the seeds; with null or no points the inverted box {1E9, 1E9,
                /// -1E9, -1E9} comes back unchanged.
                /// </summary>
                public double[] getBounds()
                {
                    double xmin = 1E9;
                    double ymin = 1E9;
                    double xmax = -1E9;
                    double ymax = -1E9;

                    foreach (var p in points ?? new point2D[0])
                    {
                        if (p.x < xmin) xmin = p.x;
                        if (p.y < ymin) ymin = p.y;
                        if (p.x > xmax) xmax = p.x;
                        if (p.y > ymax) ymax = p.y;
                    }
                    return new double[] { xmin, ymin, xmax, ymax };
                }
                /// <summary>
                /// Appends the reach block: a "River Reach=river,name" header, then only when
                /// points is not null, the point count, the coordinates, the label position and a
                /// trailing blank line.
                /// </summary>
                public void save(List<string> lines)
                {
                    int  w = 15;
                    string sep = "";
                    string fmt = "0.####";

                    lines.Add("River Reach=" + River + "," + Name);

                    if (points != null)
                    {
                        lines.Add("Reach XY=" + points.Length);
                        // Writes two points per line, each coordinate right-aligned in 15
                        // characters with up to four decimals; for 3 points, i=1 writes p0 and p1,
                        // and i=3 fails the i <= 2 test and writes p2 alone.
                        for (int i = 1; i <= points.Length; i += 2)
                        {
                            if (i <= points.Length - 1)
                                lines.Add(points[i - 1].x.ToString(fmt).PadLeft(w) + sep + points[i - 1].y.ToString(fmt).PadLeft(w) + sep + points[i].x.ToString(fmt).PadLeft(w) + sep + points[i].y.ToString(fmt).PadLeft(w));
                            else
                                lines.Add(points[i - 1].x.ToString(fmt).PadLeft(w) + sep + points[i - 1].y.ToString(fmt).PadLeft(w));
                        }
                        // Picks the label point: for more than two points the 1-based middle
                        // Length/2 is used, so 5 points give index 1 and 2 points give index 0.
                        int mid = 1;
                        if (points.Length > 2) mid = points.Length / 2;
                        // Label coordinates use the invariant culture, so the decimal mark is
                        // always a dot here, unlike the ToString(fmt) columns above, which follow
                        // the current culture.
                        lines.Add("Rch Text X Y=" + points[mid - 1].x.ToString(CultureInfo.InvariantCulture) + "," + points[mid - 1].y.ToString(CultureInfo.InvariantCulture));
                        lines.Add("Reverse River Text=-1");
                        lines.Add("");
                    }
                }
            }
            /// <summary>
            /// Appends without checking the name or whether Reach matches an existing reach; a
            /// station whose Reach matches no reach name is never written by getAsStrings.
            /// </summary>
            public Station addStation(string Name, string Reach)
            {
                var s = new Station(Name, Reach);
                stations.Add(s);
                return s;
            }
            public Junction addJunction(string Name, string Description)
            {
                var j = new Junction(Name, Description);
                junctions.Add(j);
                return j;
            }
            /// <summary>
            /// Returns stations in insertion order whose Reach equals reach.Name; if two reaches
            /// share a name, both receive the same stations.
            /// </summary>
            public List<Station> getReachStations(Reach reach)
            {
                var list = new List<Station>();
                foreach (var s in stations)
                    if (string.Equals(s.Reach, reach.Name)) list.Add(s);
                return list;
            }
            /// <summary>
            /// Merges the boxes of all reaches; with no reaches, or only reaches without points,
            /// the ±1E9 seeds are returned unchanged.
            /// </summary>
            public double[] getBounds()
            {
                double xmin = 1E9;
                double ymin = 1E9;
                double xmax = -1E9;
                double ymax = -1E9;

                foreach (var reach in reachs)
                {
                    double[] rb = reach.getBounds();
                    if (rb[0] < xmin) xmin = rb[0];
                    if (rb[1] < ymin) ymin = rb[1];
                    if (rb[2] > xmax) xmax = rb[2];
                    if (rb[3] > ymax) ymax = rb[3];
                }
                return new double[] { xmin, ymin, xmax, ymax };
            }
            /// <summary>
            /// Produces the whole geometry file: header lines, then every junction block, then each
            /// reach immediately followed by its own stations.
            /// </summary>
            public string[] getAsStrings()
            {
                List<string> lines = new List<string>();

                lines.Add("Geom Title=Base Geometry Data");
                lines.Add("Program Version=" + version);
                double[] bounds = getBounds();
                // Written in the order xmin, xmax, ymax, ymin, and concatenated with the current
                // culture's number format.
                lines.Add("Viewing Rectangle= " + bounds[0] + "," + bounds[2] + "," + bounds[3] + "," + bounds[1]);
                lines.Add("");

                foreach (var junction in junctions)
                    junction.save(lines);
                foreach (var reach in reachs)
                {
                    reach.save(lines);
                    var reachStations = getReachStations(reach);
                    foreach (var station in reachStations)
                        station.save(lines);
                }
                return lines.ToArray();
            }
            /// <summary>
            /// Rebuilds reaches, junctions and stations from a stream of key sections; each loop
            /// pass inspects one section and decides its kind by the first matching key: junction,
            /// then reach, then cross-section.
            /// </summary>
            public void import(StreamReader sr)
            {
                // Holds the name of the most recently read reach; each following cross-section is
                // attached to it, so stations only land on the right reach when they follow it in
                // the stream.
                string river = "";
                ExtDictionary<string, string> dict = null;

                dict = IniFile.loadKeySection(sr);
                // The second call replaces the result of the first, so the first section's keys
                // are never handled and processing starts with the second section.
                dict = IniFile.loadKeySection(sr);

                // The loop ends when loadKeySection returns an empty section.
                while (dict.Count() > 0)
                {
                    if (dict.ContainsKey("Junct Name"))
                    {
                        string name = dict["Junct Name"][0];
                        string descr = "";
                        if(dict.ContainsKey("Junct Desc"))
                        {
                            descr = dict["Junct Desc"][0];
                            // A description of exactly four comma-separated parts keeps only the
                            // first, e.g. "Main confluence, 0 , 0 ,-1" becomes "Main confluence";
                            // any other shape is kept whole, commas included.
                            var pars = descr.Split(',');
                            if(pars != null && pars.Length == 4)
                                descr = pars[0];
                        }
                        addJunction(name, descr);

                    }else if (dict.ContainsKey("River Reach"))
                    {
                        point2D[] points = null;
                        string[] pars;
                        if (dict.ContainsKey("Reach XY"))
                        {
                            string txt = dict["Reach XY"][0];
                            // Coordinates come as one space-separated value; fewer than 4 tokens
                            // leave points null, so the reach is saved later without any XY block.
                            pars = txt.Split(' ');
                            if(pars != null && pars.Length >= 4)
                            {
                                // Tokens are taken in x,y pairs; an odd count drops the last
                                // token, e.g. 5 tokens give 2 points.
                                int n = pars.Length / 2;
                                points = new point2D[n];
                                for (int i = 1; i <= n; i++)
                                {
                                    double x = ExtConvert.ToDouble(pars[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(pars[(i - 1) * 2 + 1]);
                                    points[i - 1] = new point2D(x, y);
                                }
                            }
                        }
                        // Only a value with exactly two comma-separated parts creates a reach; the
                        // first part is the river and the second the reach name, both trimmed.
                        pars = dict["River Reach"][0].Split(',');
                        if (pars != null && pars.Length == 2)
                        {
                            string river_ = pars[0].Trim();
                            string reach_ = pars[1].Trim();
                            addReach(reach_, river_, points, "");
                            // A malformed "River Reach" value leaves this name unchanged, so later
                            // stations stay on the previous reach.
                            river = reach_;
                        }

                    }
                    else if (dict.ContainsKey("Type RM Length L Ch R"))
                    {
                        string[] pars = null;
                        point2D[] ls = null; // cutline
                        point2D[] xs = null; // crosssection
                        // Cut-line and station/elevation pairs are parsed the same way as reach
                        // XY; fewer than 4 tokens leave the array null.
                        if (dict.ContainsKey("XS GIS Cut Line"))
                        {
                            string txt = dict["XS GIS Cut Line"][0];
                            pars = txt.Split(' ');
                            if (pars != null && pars.Length >= 4)
                            {
                                int n = pars.Length / 2;
                                ls = new point2D[n];
                                for (int i = 1; i <= n; i++)
                                {
                                    double x = ExtConvert.ToDouble(pars[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(pars[(i - 1) * 2 + 1]);
                                    ls[i - 1] = new point2D(x, y);
                                }
                            }
                        }
                        if (dict.ContainsKey("#Sta/Elev"))
                        {
                            string txt = dict["#Sta/Elev"][0];
                            pars = txt.Split(' ');
                            if (pars != null && pars.Length >= 4)
                            {
                                int n = pars.Length / 2;
                                xs = new point2D[n];
                                for (int i = 1; i <= n; i++)
                                {
                                    double x = ExtConvert.ToDouble(pars[(i - 1) * 2]);
                                    double y = ExtConvert.ToDouble(pars[(i - 1) * 2 + 1]);
                                    xs[i - 1] = new point2D(x, y);
                                }
                            }
                        }

                        // Needs exactly five comma-separated fields, matching what Station.save
                        // writes (reach, name, three lengths); the name is the second field, taken
                        // untrimmed, and the three lengths in the value are not read back.
                        pars = dict["Type RM Length L Ch R"][0].Split(',');
                        if (pars.Length == 5)
                        {
                            string name = pars[1];
                            var ss = addStation(name, river);
                            ss.setCrossSection(xs);
                            // The 2D cut line is passed through point3D.getList3D before being
                            // stored, since Station keeps its cut line as point3D.
                            ss.setCutLine(point3D.getList3D(ls));
                        }
                    }
                    // Fetches the next section; the loop condition then checks whether it is
                    // empty.
                    dict = IniFile.loadKeySection(sr);
                }
            }
            /// <summary>
            /// One cross-section, with reach lengths, bank stations, Manning values and
            /// coefficients that keep their defaults unless set through the setters or by direct
            /// field access.
            /// </summary>
            public class Station
            {
                public string Name;
                public string Reach;
                public string Description;
                public string Tag;
                /// <summary>
                /// Downstream reach lengths for left overbank, channel and right overbank, written
                /// as the last three fields of the "Type RM Length L Ch R" line.
                /// </summary>
                public double dsRLenLOB = 500.0;
                public double dsRLenCHN = 500.0;
                public double dsRLenROB = 500.0;
                /// <summary>
                /// Left and right bank stations, used both as the breakpoints of the Manning line
                /// and in "Bank Sta".
                /// </summary>
                public double CHN_LB = 260;
                public double CHN_RB = 260;
                /// <summary>
                /// Manning roughness for left overbank, channel and right overbank, written by save
                /// only when cross-section coordinates exist.
                /// </summary>
                public double mannLOB = 0.07;
                public double mannCHN = 0.04;
                public double mannROB = 0.07;
                /// <summary>
                /// Defaults 0.1 and 0.3 match the project-wide "Default Exp/Contr=0.3,0.1" line;
                /// save writes expansion first.
                /// </summary>
                public double contraction = 0.1;
                public double expansion = 0.3;
                /// <summary>
                /// Only x and y of each point are written by save.
                /// </summary>
                public point3D[] cut_line = null;
                public point2D[] cross_section_coords = null;
                public Station(string Name, string Reach)
                {
                    this.Name = Name;
                    this.Reach = Reach;
                }
                /// <summary>
                /// Stores the array as given; null makes save skip the cut-line block.
                /// </summary>
                public void setCutLine(point3D[] cut_line)
                {
                    this.cut_line = cut_line;
                }
                /// <summary>
                /// Null or empty makes save skip both the station/elevation block and the Manning
                /// lines.
                /// </summary>
                public void setCrossSection(point2D[] cross_section_coords)
                {
                    this.cross_section_coords = cross_section_coords;
                }
                public void setMainChannel(double CHN_LB, double CHN_RB)
                {
                    this.CHN_LB = CHN_LB;
                    this.CHN_RB = CHN_RB;
                }
                public void setManning(double mannLOB, double mannCHN, double mannROB)
                {
                    this.mannLOB = mannLOB;
                    this.mannCHN = mannCHN;
                    this.mannROB = mannROB;
                }
                /// <summary>
                /// Appends one cross-section block; column width is 16 here against 15 in
                /// Reach.save, and the same two-points-per-line layout is used.
                /// </summary>
                public void save(List<string> lines)
                {
                    int w = 16;
                    string sep = "";
                    string fmt = "0.####";

                    // The reach name comes first, then the station name, so import reads the name
                    // back from field index 1.
                    lines.Add("Type RM Length L Ch R = " + Reach + "," + Name + "," + dsRLenLOB + "," + dsRLenCHN + "," + dsRLenROB);
                    lines.Add("BEGIN DESCRIPTION:");
                    // Appended as-is between the description markers; a null Description is added
                    // as a null list entry.
                    lines.Add(Description);
                    lines.Add("END DESCRIPTION:");

                    if (cut_line != null)
                    {
                        lines.Add("XS GIS Cut Line = " + cut_line.Length);
                        for (int i = 1; i <= cut_line.Length; i += 2)
                        {
                            if (i <= cut_line.Length - 1)
                                lines.Add(cut_line[i - 1].x.ToString(fmt).PadLeft(w) + sep + cut_line[i - 1].y.ToString(fmt).PadLeft(w) + sep + cut_line[i].x.ToString(fmt).PadLeft(w) + sep + cut_line[i].y.ToString(fmt).PadLeft(w));
                            else
                                lines.Add(cut_line[i - 1].x.ToString(fmt).PadLeft(w) + sep + cut_line[i - 1].y.ToString(fmt).PadLeft(w));
                        }
                    }

                    // Stamps the current local time on every save, so two saves of the same model
                    // give different text.
                    lines.Add("Node Last Edited Time = " + DateTime.Now.ToString("MM / dd / yyyy HH:mm:ss"));
                    if (cross_section_coords != null && cross_section_coords.Length > 0)
                    {
                        lines.Add("#Sta/Elev= " + cross_section_coords.Length);
                        fmt = "0.####";
                        for (int i = 1; i <= cross_section_coords.Length; i += 2)
                        {
                            if (i <= cross_section_coords.Length - 1)
                                lines.Add(cross_section_coords[i - 1].x.ToString(fmt).PadLeft(w) + sep + cross_section_coords[i - 1].y.ToString(fmt).PadLeft(w) + sep + cross_section_coords[i].x.ToString(fmt).PadLeft(w) + sep + cross_section_coords[i].y.ToString(fmt).PadLeft(w));
                            else
                                lines.Add(cross_section_coords[i - 1].x.ToString(fmt).PadLeft(w) + sep + cross_section_coords[i - 1].y.ToString(fmt).PadLeft(w));
                        }
                        // Describes three roughness segments; the next line lists, for each
                        // segment, its start station, its n value and a 0, with segments starting
                        // at the first cross-section x, CHN_LB and CHN_RB.
                        lines.Add("#Mann= 3 , 0 , 0");
                        lines.Add("\t" + cross_section_coords[0].x + "\t" + mannLOB + "\t0\t" + CHN_LB + "\t" + mannCHN + "\t0\t" + CHN_RB + "\t" + mannROB + "\t0");
                    }
                    lines.Add("Bank Sta = " + CHN_LB + "," + CHN_RB);
                    lines.Add("XS Rating Curve = 0 ,0");
                    lines.Add("Exp / Cntr = " + expansion + ","+ contraction);

                    lines.Add("");
                }
            }
            /// <summary>
            /// Geometry junction holding the name and description read from "Junct Name" and "Junct
            /// Desc" by import.
            /// </summary>
            public class Junction
            {
                public string Name;
                public string Description;
                public string Tag;

                public Junction(string Name, string Description)
                {
                    this.Name = Name;
                    this.Description = Description;
                }

                public void save(List<string> lines)
                {
                    lines.Add("Junct Name= Sutter");
                    lines.Add("Junct Desc= Flow Confluence of Fall and Butte Creek, 0 , 0 ,-1");
                    lines.Add("Junct X Y & Text X Y= 0.4452555,0.4921348,0.3589316,0.4741573");
                    lines.Add("Up River, Reach= Butte Cr.       ,Tributary");
                    lines.Add("Up River,Reach= Fall River      ,Upper Reach");
                    lines.Add("Dn River, Reach= Fall River      ,Lower Reach");
                    lines.Add("Junc L&A= 60,0");
                    lines.Add("Junc L&A= 50,0");
                    lines.Add("");
                }
            }    
        }
        /// <summary>
        /// Based on HEC-RAS version 5.03 on 08/21/2022
        /// </summary>
        public class SteadyFlow
        {
            public string file;
            public string title = "Steady flow";
            /// <summary>
            /// Profile names in insertion order; kept private, so they can only be added through
            /// addProfile.
            /// </summary>
            private List<string> profiles;

            public SteadyFlow(string file, string title)
            {
                this.file = file;
                this.title = title;
                profiles = new List<string>();
            }

            public void addProfile(string title)
            {
                profiles.Add(title);
            }

            /// <summary>
            /// Joins names with commas and no spaces; two profiles "PF1" and "PF2" give "PF1,PF2",
            /// and no profiles give an empty string.
            /// </summary>
            public string getProfiles()
            {
                //PF1,PF2,PF3
                string txt = "";
                for (int i = 1; i <= profiles.Count; i++)
                {
                    if (i > 1) txt += ",";
                    txt += profiles[i-1];
                }
                return txt;
            }
            /// <summary>
            /// Writes the title, profile count and names only; profile count and name list always
            /// agree because both come from the same list.
            /// </summary>
            public string[] getAsStrings()
            {
                List<string> txt = new List<string>();

                txt.Add("Flow Title=" + title);
                txt.Add("Number of Profiles="+profiles.Count);
                txt.Add("Profile Names=" + getProfiles());

                return txt.ToArray();
            }
        }
        /// <summary>
        /// Plan file that links one geometry file and one flow file by name, plus solver settings
        /// written by getAsStrings.
        /// </summary>
        public class Plan
        {
            public string file;
            public string title;
            public string shortIdentifier;
            public string geom;
            public string flow;
            /// <summary>
            /// Written as "Max Error Tol" and "Num of Std Step Trials"; logLevel feeds "Log Output
            /// Level".
            /// </summary>
            public double maxErrTol = 0.3;
            public int trials = 20;
            public int logLevel = 0;
            /// <summary>
            /// Written as a bare line under "Interactive Comp Mode"; the default matches the first
            /// entry of _ListofTypeFlow.
            /// </summary>
            public string typeFlow = "Subcritical Flow";


            public Plan(string file, string title, string shortIdentifier, string typeFlow, string geom, string flow)
            {
                this.file = file;
                this.title = title;
                this.shortIdentifier = shortIdentifier;
                this.typeFlow = typeFlow;
                this.geom = geom;
                this.flow = flow;
            }

            /// <summary>
            /// Every setting other than those held in fields is written as a fixed line, so only
            /// title, identifier, file names, flow type, trials, tolerance and log level vary.
            /// </summary>
            public string[] getAsStrings()
            {
                List<string> txt = new List<string>();

                txt.Add("Plan Title= " + title);
                txt.Add("Short Identifier= " + shortIdentifier);
                txt.Add("Geom File= "+geom);
                txt.Add("Flow File= " + flow);
                txt.Add("Interactive Comp Mode");
                txt.Add(typeFlow);
                txt.Add("K Sum by GR= 0");
                txt.Add("Std Step Tol= 0.01");
                txt.Add("Critical Tol= 0.01");
                txt.Add("Num of Std Step Trials= " + trials);
                txt.Add("Max Error Tol= " + maxErrTol);
                txt.Add("Flow Tol Ratio= 0.001");
                txt.Add("Log Output Level= " + logLevel);
                txt.Add("Friction Slope Method= 1"); //1-"Average Conveyance", 2-Geometric Mean
                txt.Add("Parabolic Critical Depth");
                txt.Add("Global Vel Dist= 0, 0 , 0");
                txt.Add("Global Log Level= 0");
                txt.Add("Encroach Param= -1,0,0, 0");
                txt.Add("");

                return txt.ToArray();
            }
        }
        /// <summary>
        /// Project-level junction record, separate from Geom.Junction and kept in the root
        /// junctions list.
        /// </summary>
        public class Junction
        {
            public string title;
            public string description;

            public Junction(string title, string description)
            {
                this.title = title;
                this.description = description;
            }
        }

        /// <summary>
        /// The two flow-regime strings accepted as Plan.typeFlow.
        /// </summary>
        public static string[] _ListofTypeFlow = new string[]
        {
            "Subcritical Flow","Supercritical Flow"
        };

        public Project project;
        public List<Geom> geoms;
        public List<SteadyFlow> steadyflows;
        public List<Plan> plans;
        public List<Junction> junctions;


        public Geom getCurGeom()
        {
            return geoms[0];
        } 
        public SteadyFlow getCurFlow()
        {
            return steadyflows[0];
        }
        public Plan getCurPlan()
        {
            return plans[0];
        }
        /// <summary>
        /// Starts with empty lists; addGeometry, addSteadyFlow and addPlan must each run once
        /// before the getCur* accessors or importProjectFile can use them.
        /// </summary>
        public HECRAS()
        {
            project = new Project();
            geoms = new List<Geom>();
            steadyflows = new List<SteadyFlow>();
            plans = new List<Plan>();
            junctions = new List<Junction>();
        }
        public void setTitle(string title)
        {
            project.title = title;
        }
        public void addGeometry(string file)
        {
            geoms.Add(new Geom(file));
        }

        public void addSteadyFlow(string file, string title)
        {
            steadyflows.Add(new SteadyFlow(file, title));
        }
        public void addPlan(string file,  string title, string shortIdentifier, string typeFlow, string geometry, string flow)
        {
            plans.Add(new Plan(file, title, shortIdentifier, typeFlow, geometry, flow));
        }
        public void addJunction(string title, string description)
        {
            junctions.Add(new Junction(title,description));
        }
        /// <summary>
        /// Appends the project file: header, one file line per geometry, flow and plan in list
        /// order, description and fixed default settings.
        /// </summary>
        public void savePrj(List<string> lines)
        {
            lines.Add("Proj Title=" + project.title);
            lines.Add("Current Plan=" + project.current_plan);
            lines.Add("Default Exp/Contr=0.3,0.1");
            // Written as a bare line; importProjectFile fills it from the "English Units" key.
            lines.Add(project.units);

            foreach (var g in geoms)
                lines.Add("Geom File=" + g.file);
            foreach (var q in steadyflows)
                lines.Add("Flow File=" + q.file);
            foreach (var p in plans)
                lines.Add("Plan File=" + p.file);

            lines.Add("Y Axis Title=Elevation");
            lines.Add("X Axis Title(PF)=Main Channel Distance");
            lines.Add("X Axis Title(XS)=Station");
            lines.Add("BEGIN DESCRIPTION:");
            lines.Add(project.description);
            lines.Add("END DESCRIPTION:");
            lines.Add("DSS Start Date=");
            lines.Add("DSS Start Time=");
            lines.Add("DSS End Date=");
            lines.Add("DSS End Time=");
            lines.Add("DSS Export Filename=");
            lines.Add("DSS Export Rating Curves= 0");
            lines.Add("DSS Export Rating Curve Sorted= 0");
            lines.Add("DSS Export Volume Flow Curves= 0");
            lines.Add("DXF Filename=");
            lines.Add("DXF OffsetX= 0");
            lines.Add("DXF OffsetY= 0");
            lines.Add("DXF ScaleX= 1");
            lines.Add("DXF ScaleY= 10");
        }
        /// <summary>
        /// Convenience wrapper that collects savePrj output into a fresh array.
        /// </summary>
        public string[] getAsPrjFile()
        {
            List<string> lines = new List<string>();
            savePrj(lines);
            return lines.ToArray();
        }

        /// <summary>
        /// Reads only the first key section of the stream and uses the first value of each key
        /// present; keys that are absent leave the current values untouched.
        /// </summary>
        public void importProjectFile(StreamReader sr)
        {
            ExtDictionary<string, string> dict = null;

            dict = IniFile.loadKeySection(sr);

            if (dict.ContainsKey("Proj Title")) project.title          = dict["Proj Title"][0];
            if (dict.ContainsKey("Current Plan")) project.current_plan = dict["Current Plan"][0];
            if (dict.ContainsKey("English Units")) project.units       = dict["English Units"][0];
            if (dict.ContainsKey("Description")) project.description   = dict["Description"][0];
            // These three lines write into element 0 of each list, so they throw if the matching
            // list is still empty when the key is present.
            if (dict.ContainsKey("Geom File")) getCurGeom().file       = dict["Geom File"][0];
            if (dict.ContainsKey("Flow File")) getCurFlow().file       = dict["Flow File"][0];
            if (dict.ContainsKey("Plan File")) getCurPlan().file       = dict["Plan File"][0];
        }
    }
}
