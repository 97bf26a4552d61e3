/*
 * Builds the text files of a HEC-RAS project in memory as lists of lines. A HECRAS object holds
 * project settings plus lists of geometries, steady flows, plans and junctions; savePrj names each
 * geometry, flow and plan file, while each Geom, SteadyFlow and Plan renders its own content
 * through getAsStrings. A Geom keeps rivers, reaches, stations and junctions in flat lists,
 * linking stations to reaches only by reach name. Geom.import and importProjectFile read sections
 * back through IniFile.loadKeySection, taking the first value stored under each key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

namespace selbeZa
{
    public class HECRAS
    {
        public Project project;
        public List<Geom> geoms;
        public List<SteadyFlow> steadyflows;
        public List<Plan> plans;
        /// <summary>
        /// Top-level junction records with title and description only; a different type from the
        /// Geom.Junction entries a geometry writes out.
        /// </summary>
        public List<Junction> junctions;

        /// <summary>
        /// The current geometry, flow and plan are always the first ones added; with an empty list
        /// the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public Geom getCurGeom() { return geoms[0]; }
        public SteadyFlow getCurFlow() { return steadyflows[0]; }
        public Plan getCurPlan() { return plans[0]; }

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
        
        /// <summary>
        /// Creates an empty geometry that knows only its file name; it is appended, so the first
        /// one added stays the current one.
        /// </summary>
        public Geom addGeometry(string file)
        {
            Geom geom = new Geom(file);
            this.geoms.Add(geom);
            return geom;
        }

        /// <summary>
        /// The title given here is what getAsStrings writes as Flow Title.
        /// </summary>
        public SteadyFlow addSteadyFlow(string file, string title)
        {
            SteadyFlow steady = new SteadyFlow(file, title);
            this.steadyflows.Add(steady);
            return steady;
        }

        /// <summary>
        /// Texts meant for Plan.typeFlow, which the plan file writes as a bare line;
        /// importProjectFile uses the first entry.
        /// </summary>
        public static string[] _ListofTypeFlow = { "Subcritical Flow", "Supercritical Flow" };

        public Plan addPlan(string file, string title, string shortIdentifier, string typeFlow, string geometry, string flow)
        {
            Plan plan = new Plan(file, title, shortIdentifier, typeFlow, geometry, flow);
            this.plans.Add(plan);
            return plan;
        }

        /// <summary>
        /// Adds to the HECRAS-level list, not to any Geom, so these junctions are not written by
        /// Geom.getAsStrings.
        /// </summary>
        public void addJunction(string title, string description)
        {
            this.junctions.Add(new Junction(title, description));
        }

        /// <summary>
        /// Appends the project file to the caller's list: title, current plan, the units line, one
        /// Geom, Flow and Plan File line per entry in the order they were added, fixed axis titles,
        /// the description between BEGIN and END markers, then fixed empty DSS and DXF settings.
        /// </summary>
        public void savePrj(List<string> lines)
        {
            lines.Add("Proj Title=" + this.project.title);
            lines.Add("Current Plan=" + this.project.current_plan);
            lines.Add("Default Exp/Contr=0.3,0.1");
            // units is written with no key, so it must hold the whole line, as the default "SI
            // Units" does.
            lines.Add(this.project.units);
            foreach (Geom geom in this.geoms) lines.Add("Geom File=" + geom.file);
            foreach (SteadyFlow flow in this.steadyflows) lines.Add("Flow File=" + flow.file);
            foreach (Plan plan in this.plans) lines.Add("Plan File=" + plan.file);
            lines.Add("Y Axis Title=Elevation");
            lines.Add("X Axis Title(PF)=Main Channel Distance");
            lines.Add("X Axis Title(XS)=Station");
            lines.Add("BEGIN DESCRIPTION:");
            lines.Add(this.project.description);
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
        /// Renders savePrj into a fresh list and returns it as an array.
        /// </summary>
        public string[] getAsPrjFile()
        {
            List<string> lines = new List<string>();
            this.savePrj(lines);
            return lines.ToArray();
        }

        public class Project
        {
            public string title = "";
            /// <summary>
            /// Default plan identifier written as Current Plan=; it is not checked against the
            /// plans list.
            /// </summary>
            public string current_plan = "p01";
            public string units = "SI Units";
            public string description = "";
        }

        /// <summary>
        /// One geometry file. Stations refer to their reach by name rather than by reference, so a
        /// renamed reach no longer finds its stations in getReachStations.
        /// </summary>
        public class Geom
        {
            public const string version = "5.03";
            public string file;
            /// <summary>
            /// 0 means not yet computed; getScale fills it from the bounds.
            /// </summary>
            public double scale = 0.0;
            public List<River> rivers;
            public List<Reach> reachs;
            public List<Station> stations;
            public List<Junction> junctions;
            /// <summary>
            /// Layout set by setBounds is x1, x2, y1, y2, unlike Reach.getBounds, which returns
            /// min_x, min_y, max_x, max_y.
            /// </summary>
            public double[] bounds = new double[4];

            public Geom(string file)
            {
                this.file = file;
                this.rivers = new List<River>();
                this.reachs = new List<Reach>();
                this.stations = new List<Station>();
                this.junctions = new List<Junction>();
            }

            /// <summary>
            /// Linear search returning the first river whose name equals Name exactly
            /// (case-sensitive), or null when none does.
            /// </summary>
            public River findRiver(string Name)
            {
                foreach (River obj in rivers)
                    if (obj.Name.Equals(Name)) return obj;
                return null;
            }

            /// <summary>
            /// Get-or-create: a name already present returns the existing River, so repeated calls
            /// with one name add it once.
            /// </summary>
            public River addRiver(string Name)
            {
                River river = findRiver(Name);
                if (Object.Equals(river, null))
                {
                    river = new River(Name);
                    rivers.Add(river);
                }
                return river;
            }

            /// <summary>
            /// Registers the river name if new, then always appends a new Reach even when one with
            /// the same name exists; points may be null, in which case Reach.save writes only the
            /// River Reach line.
            /// </summary>
            public Reach addReach(string Name, string River, point2D[] points, string Tag)
            {
                this.addRiver(River);
                Reach reach = new Reach(Name, River, points);
                reach.Tag = Tag;
                this.reachs.Add(reach);
                return reach;
            }

            /// <summary>
            /// Builds a straight reach of three stations sharing a rectangular section B wide and H
            /// high. With L = 100, dx = 50 and the stations named 3, 2, 1 sit at x0, x0+50 and
            /// x0+100, each with downstream lengths of 50; dDist is 0, so dy is 0 and all stations
            /// keep y0, each with a cut line from y0-Lt to y0+Lt.
            /// </summary>
            public Reach addReachWithRectangularShape(string Name, string River, point2D[] gispoints, 
                                                      string Tag,
                                                      double B, double H, 
                                                      double Pend, double L, double Kmann, 
                                                      double Lt)
            {
                // addReach below calls addRiver again; that second call finds the existing river
                // and adds nothing.
                this.addRiver(River);
                Reach reach = this.addReach(Name, River, gispoints, Tag);
                // sezione
                point2D[] csez = new point2D[4];
                // Section traced from the top of the left wall down, across the bed and up the
                // right wall. The same array is handed to every station, so editing one station's
                // points changes all three.
                csez[0] = new point2D(0.0, H);
                csez[1] = new point2D(0.0, 0.0);
                csez[2] = new point2D(B, 0.0);
                csez[3] = new point2D(B, H);
                double dDist = 0.0;
                int nStation = 2;
                // Two intervals over L give the spacing, so with three points the last station
                // lands at x0 + L.
                double dx = L / nStation;
                double dy = dDist / nStation;
                int nPts = 3;
                double x0 = gispoints[0].x;
                double y0 = gispoints[0].y;
                for (int k = 1; k <= nPts; k++)
                {
                    // Names count down, 3 then 2 then 1, so the first station placed gets the
                    // highest name.
                    string SName = (nPts - k + 1).ToString();
                    Station station = this.addStation(SName, Name);
                    station.setRLen(dx, dx, dx);
                    // set cut_line
                    point3D[] cutline = new point3D[3];
                    cutline[0] = new point3D(x0, y0 - Lt, 0.0);
                    cutline[1] = new point3D(x0, y0, 0.0);
                    cutline[2] = new point3D(x0, y0 + Lt, 0.0);
                    station.setCutLine(cutline);
                    station.setCrossSection(csez);
                    station.setManning(Kmann, Kmann, Kmann);
                    // Banks at 0 and B make the whole rectangle the main channel.
                    station.setMainChannel(0.0, B);
                    x0 += dx;
                    y0 += dy;
                }
                return reach;
            }

            public Station addStation(string Name, string Reach)
            {
                Station station = new Station(Name, Reach);
                stations.Add(station);
                return station;
            }

            public Junction addJunction(string Name, string Description)
            {
                Junction junction = new Junction(Name, Description);
                junctions.Add(junction);
                return junction;
            }

            /// <summary>
            /// Matches by reach name and keeps the order stations were added; a station whose Reach
            /// names no reach of this geometry is never selected, so getAsStrings does not write
            /// it.
            /// </summary>
            public List<Station> getReachStations(Reach reach)
            {
                return this.stations.FindAll(st => st.Reach == reach.Name);
            }

            public double[] getBounds()
            {
                return bounds;
            }

            public void setBounds(double x1, double x2, double y1, double y2)
            {
                bounds[0] = x1;
                bounds[1] = x2;
                bounds[2] = y1;
                bounds[3] = y2;
            }

            /// <summary>
            /// Computes the larger of the x and y extents once and caches it: bounds 0..100 in x
            /// and 0..40 in y give 100. A zero result is not cached, so while all bounds are zero
            /// it is recomputed on each call and stays 0.
            /// </summary>
            public double getScale()
            {
                if (scale != 0.0) return scale;
                double[] bb = this.getBounds();
                scale = Math.Max(Math.Abs(bb[1] - bb[0]), Math.Abs(bb[3] - bb[2]));                
                return scale;        
            }

            /// <summary>
            /// Passes the extent from getScale to point3D.toScale.
            /// </summary>
            public point3D NormalizeCoords(point3D pt) { return pt.toScale(this.getScale()); }

            /// <summary>
            /// Renders the geometry file: header and viewing rectangle, every junction, then each
            /// reach followed by its own stations, so stations end up grouped under the reach they
            /// name.
            /// </summary>
            public string[] getAsStrings()
            {
                List<string> lines = new List<string>();
                lines.Add("Geom Title=Base Geometry Data");
                lines.Add("Program Version=" + Geom.version);
                double[] bb = this.getBounds();
                // Written as x1, x2, y2, y1, the two y bounds in reverse of their stored order;
                // InvariantCulture keeps a dot as decimal separator.
                lines.Add("Viewing Rectangle= " + bb[0].ToString(CultureInfo.InvariantCulture) + "," + bb[1].ToString(CultureInfo.InvariantCulture) + "," + bb[3].ToString(CultureInfo.InvariantCulture) + "," + bb[2].ToString(CultureInfo.InvariantCulture));
                lines.Add("");
                foreach (Junction junc in this.junctions) junc.save(lines);
                foreach (Reach reach in this.reachs)
                {
                    reach.save(lines);
                    List<Station> stations = this.getReachStations(reach);
                    foreach (Station station in stations)
                        station.save(lines);
                }
                return lines.ToArray();
            }

            /// <summary>
            /// Reads sections in file order until loadKeySection returns one with no keys. Each
            /// section is treated as a junction, a reach or a cross-section according to which key
            /// it holds; a section with none of the three is passed over.
            /// </summary>
            public void import(StreamReader sr)
            {
                // Name of the last reach read; each cross-section is attached to it, so stations
                // must follow their reach in the file, and stations before any reach get an empty
                // reach name.
                string reach_name = "";
                ExtDictionary<string, string> data = null; 
                // The first two sections are read and discarded before the loop.
                data = selbeZa.IniFile.loadKeySection(sr);    // header
                data = selbeZa.IniFile.loadKeySection(sr);    // second line
                while (data.Count() > 0)
                {
                    // leggo la j/junction name e la desc (che mi permette di identificare le confluenze)
                    if (data.ContainsKey("Junct Name"))
                    {
                        string junction_name = data["Junct Name"][0];
                        string junction_desc = "";
                        if (data.ContainsKey("Junct Desc"))
                        {
                            // A description of four comma fields keeps only the first, so
                            // "JUNCTION, A, B, C" becomes "JUNCTION"; any other field count is
                            // kept whole.
                            junction_desc = data["Junct Desc"][0];
                            // Desc = JUNCTION, A, B, C
                            string[] fld = junction_desc.Split(',');
                            if (fld != null)
                                if (fld.Length == 4) junction_desc = fld[0];
                        }
                        addJunction(junction_name, junction_desc);
                    }
                    else
                    // leggo il tronco fluviale
                    if (data.ContainsKey("River Reach"))
                    {
                        point2D[] points = null;
                        string[] fld = null;
                        if (data.ContainsKey("Reach XY"))
                        { // x1 y1 x2 y2
                            string str_P = data["Reach XY"][0];
                            // Coordinates come as space-separated x y pairs.
                            fld = str_P.Split(' ');
                            if (fld != null)
                                if (fld.Length >= 4)
                                {
                                    // Integer division drops an odd last token: "1 2 3 4 5" gives
                                    // (1,2) and (3,4). Fewer than four tokens leaves points null.
                                    int npt = fld.Length / 2;
                                    points = new point2D[npt];
                                    for (int k = 1; k <= npt; k++)
                                    {
                                        double x = ExtConvert.ToDouble(fld[2 * (k - 1)]);
                                        double y = ExtConvert.ToDouble(fld[2 * (k - 1) + 1]);
                                        points[k - 1] = new point2D(x, y);
                                    }
                                }
                        }
                        // River Reach=BOLASE          ,BUCCO               
                        fld = data["River Reach"][0].Split(',');
                        // The value holds river then reach, both trimmed of the padding the file
                        // carries; any count other than two fields adds no reach and keeps the
                        // previous reach_name.
                        if (fld != null)
                            if (fld.Length == 2)
                            {
                                string river_name = fld[0].Trim();
                                string rname = fld[1].Trim();
                                // Imported reaches get an empty Tag.
                                this.addReach(rname, river_name, points, "");
                                reach_name = rname;
                            }
                    }
                    else
                    // leggo le sezioni
                    if (data.ContainsKey("Type RM Length L Ch R"))
                    {
                        string[] fld = null;
                        point2D[] cutline = null;
                        point2D[] pipi = null;
                        // cut-line della sezione
                        if (data.ContainsKey("XS GIS Cut Line"))
                        {// x1 y1 x2 y2 
                            // Cut line and #Sta/Elev use the same pair rule as Reach XY; a missing
                            // or short entry leaves the array null, and the station stores that
                            // null as is.
                            string str_P = data["XS GIS Cut Line"][0];
                            fld = str_P.Split(' ');
                            if (fld != null)
                                if (fld.Length >= 4)
                                {
                                    int npt = fld.Length / 2;
                                    cutline = new point2D[npt];
                                    for (int k = 1; k <= npt; k++)
                                    {
                                        double x = ExtConvert.ToDouble(fld[2 * (k - 1)]);
                                        double y = ExtConvert.ToDouble(fld[2 * (k - 1) + 1]);
                                        cutline[k - 1] = new point2D(x, y);
                                    }
                                }
                        }
                        // perimetro della sezione
                        if (data.ContainsKey("#Sta/Elev"))
                        { // x1 y1 x2 y2 
                            string str_P = data["#Sta/Elev"][0];
                            fld = str_P.Split(' ');
                            if (fld != null)
                                if (fld.Length >= 4)
                                {
                                    int npt = fld.Length / 2;
                                    pipi = new point2D[npt];
                                    for (int k = 1; k <= npt; k++)
                                    {
                                        double x = ExtConvert.ToDouble(fld[2 * (k - 1)]);
                                        double y = ExtConvert.ToDouble(fld[2 * (k - 1) + 1]);
                                        pipi[k - 1] = new point2D(x, y);
                                    }
                                }
                        }
                        // R Length L Ch R=275,BOLASE          ,BUCCO               
                        fld = data["Type RM Length L Ch R"][0].Split(',');
                        // Station.save writes five fields (1, the name and three downstream
                        // lengths), so the name is the second field; it is not trimmed, and the
                        // lengths are not read back, leaving the defaults of 500.
                        if (fld.Length == 5)
                        {
                            string station_name = fld[1];
                            Station station = this.addStation(station_name, reach_name);
                            station.setCrossSection(pipi);
                            // getList3D turns the 2D cut line into the point3D array the station
                            // holds.
                            station.setCutLine(point3D.getList3D(cutline));
                        }
                    }
                    // Next section; the loop ends when it comes back with no keys.
                    data = selbeZa.IniFile.loadKeySection(sr);
                }
            }


            public class River
            {
                public string Name;
                public string Description;
                public string Tag;
                public River(string Name) { this.Name = Name;  }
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
                /// Extent of the points starting from ±1.0E9 sentinels; with null or no points the
                /// sentinels come back unchanged, so min ends up above max.
                /// </summary>
                public double[] getBounds()
                {
                    double min_x = 1.0E9;
                    double min_y = 1.0E9;
                    double max_x = -1.0E9;
                    double max_y = -1.0E9;
                    foreach (point2D pp in this.points ?? new point2D[0])
                    {
                        if (pp.x < min_x) min_x = pp.x;
                        if (pp.y < min_y) min_y = pp.y;
                        if (pp.x > max_x) max_x = pp.x;
                        if (pp.y > max_y) max_y = pp.y;
                    }
                    return new double[] { min_x, min_y, max_x, max_y };
                }

                /// <summary>
                /// Writes River Reach, then, when points exist, their count and the points two per
                /// line in 15-character right-aligned columns with at most four decimals (12.345678
                /// becomes 12.3457); with 5 points the lines hold points 1-2, 3-4, then 5 alone.
                /// </summary>
                public void save(List<string> lines)
                {
                    int w = 15;
                    string s = "";
                    String dnum = "0.####";
                    lines.Add("River Reach=" + this.River + "," + this.Name);

                    if (this.points != null)
                    {
                        lines.Add("Reach XY=" + this.points.Length.ToString());
                        for (int k = 1; k <= this.points.Length; k += 2)
                        {
                            if (k <= this.points.Length - 1)
                                lines.Add(points[k - 1].x.ToString(dnum).PadLeft(w) + s + points[k - 1].y.ToString(dnum).PadLeft(w) + s +
                                            points[k].x.ToString(dnum).PadLeft(w) + s + points[k].y.ToString(dnum).PadLeft(w));
                            else
                                lines.Add(points[k - 1].x.ToString(dnum).PadLeft(w) + s + points[k - 1].y.ToString(dnum).PadLeft(w));
                        }

                        // Label position: the first point for two or fewer points, otherwise point
                        // number Length/2, e.g. the 2nd of 5 points.
                        int ipos = 1;
                        if (points.Length > 2) ipos = this.points.Length / 2;

                        lines.Add("Rch Text X Y=" + points[ipos - 1].x.ToString(CultureInfo.InvariantCulture) + "," + points[ipos - 1].y.ToString(CultureInfo.InvariantCulture));
                        lines.Add("Reverse River Text=-1");
                        lines.Add("");
                    }
                }
            }

            /// <summary>
            /// A cross-section on a reach, linked by the Reach name. The initial values are what
            /// save writes for anything not set: downstream lengths 500, banks at 260, Manning
            /// 0.07, 0.04 and 0.07 for left overbank, channel and right overbank, expansion 0.3 and
            /// contraction 0.1.
            /// </summary>
            public class Station
            {
                public string Name;
                public string Reach;
                public string Description;
                public string Tag;
                public double dsRLenLOB = 500.0;
                public double dsRLenCHN = 500.0;
                public double dsRLenROB = 500.0;
                public double CHN_LB = 260.0;
                public double CHN_RB = 260.0;
                public double mannLOB = 0.070;
                public double mannCHN = 0.040;
                public double mannROB = 0.070;
                public double contraction = 0.1;
                public double expansion = 0.3;
                public point3D[] cut_line = null;
                public point2D[] cross_section_coords = null;

                public Station(string Name, string Reach)
                {
                    this.Name = Name;
                    this.Reach = Reach;
                }

                /// <summary>
                /// The setters keep the given array reference, so later edits to that array show up
                /// in save.
                /// </summary>
                public void setCutLine(point3D[] cut_line)
                {
                    this.cut_line = cut_line;
                }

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

                public void setRLen(double lenLOB, double lenCHN, double lenROB)
                {
                    this.dsRLenLOB = lenLOB;
                    this.dsRLenCHN = lenCHN;
                    this.dsRLenROB = lenROB;
                }

                /// <summary>
                /// Writes the station block: header with name and downstream lengths, description,
                /// cut-line pairs if present, the station/elevation pairs and Manning line only
                /// when the section has points, then bank stations, a fixed rating-curve line and
                /// expansion/contraction.
                /// </summary>
                public void save(List<string> lines)
                {
                    int w = 16;
                    string s = "";
                    String dnum = "0.####";
                    lines.Add("Type RM Length L Ch R = 1," + this.Name + "," +
                                this.dsRLenLOB.ToString(CultureInfo.InvariantCulture) + "," + this.dsRLenCHN.ToString(CultureInfo.InvariantCulture) + "," + this.dsRLenROB.ToString(CultureInfo.InvariantCulture));
                    lines.Add("BEGIN DESCRIPTION:");
                    lines.Add(this.Description);
                    lines.Add("END DESCRIPTION:");

                    if (this.cut_line != null)
                    {
                        lines.Add("XS GIS Cut Line = " + this.cut_line.Length.ToString());
                        // Only x and y of each cut-line point are written, two points per line in
                        // 16-character columns.
                        for (int k = 1; k <= this.cut_line.Length; k += 2)
                        {
                            if (k <= this.cut_line.Length - 1)
                                lines.Add(cut_line[k - 1].x.ToString(dnum).PadLeft(w) + s + cut_line[k - 1].y.ToString(dnum).PadLeft(w) + s +
                                            cut_line[k].x.ToString(dnum).PadLeft(w) + s + cut_line[k].y.ToString(dnum).PadLeft(w));
                            else
                                lines.Add(cut_line[k - 1].x.ToString(dnum).PadLeft(w) + s + cut_line[k - 1].y.ToString(dnum).PadLeft(w));
                        }
                    }

                    lines.Add("Node Last Edited Time = ");
                    // A null or empty section skips both the #Sta/Elev block and the Manning line,
                    // whose first entry reads the first section point.
                    if (this.cross_section_coords != null && this.cross_section_coords.Length > 0)
                    {
                    lines.Add("#Sta/Elev= " + this.cross_section_coords.Length.ToString());
                    dnum = "0.####";
                    for (int k = 1; k <= this.cross_section_coords.Length; k += 2)
                    {
                        if (k <= this.cross_section_coords.Length - 1)
                            lines.Add(cross_section_coords[k - 1].x.ToString(dnum).PadLeft(w) + s + cross_section_coords[k - 1].y.ToString(dnum).PadLeft(w) + s +
                                        cross_section_coords[k].x.ToString(dnum).PadLeft(w) + s + cross_section_coords[k].y.ToString(dnum).PadLeft(w));
                        else
                            lines.Add(cross_section_coords[k - 1].x.ToString(dnum).PadLeft(w) + s + cross_section_coords[k - 1].y.ToString(dnum).PadLeft(w));
                    }
                    lines.Add("#Mann= 3 , 0 , 0");
                    // Three Manning segments, each followed by 0: from the first section station
                    // with mannLOB, from CHN_LB with mannCHN, and from CHN_RB with mannROB.
                    lines.Add("\t" + cross_section_coords[0].x.ToString() + "\t" + mannLOB.ToString() + "\t0\t" + CHN_LB.ToString() + "\t" + mannCHN.ToString() + "\t0\t" + CHN_RB.ToString() + "\t" + mannROB.ToString() + "\t0");
                    }
                    lines.Add("Bank Sta = " + this.CHN_LB.ToString(CultureInfo.InvariantCulture) + "," + this.CHN_RB.ToString(CultureInfo.InvariantCulture));
                    lines.Add("XS Rating Curve = 0 ,0");
                    // Written expansion first, then contraction.
                    lines.Add("Exp / Cntr = " + this.expansion.ToString(CultureInfo.InvariantCulture) + "," + this.contraction.ToString(CultureInfo.InvariantCulture));
                    lines.Add("");
                }
            }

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
                /// <summary>
                /// Only name and description vary; the position line and the up and down
                /// river/reach lines are the same fixed text for every junction.
                /// </summary>
                public void save(List<string> lines)
                {
                    lines.Add("Junct Name= " + this.Name);
                    lines.Add("Junct Desc= " + this.Description);
                    lines.Add("Junct X Y & Text X Y= 0.4452555,0.4921348,0.3589316,0.4741573");
                    lines.Add("Up River,Reach= Butte Cr.       ,Tributary");
                    lines.Add("Up River,Reach= Fall River      ,Upper Reach");
                    lines.Add("Dn River,Reach= Fall River      ,Lower Reach");
                    lines.Add("Junc L&A= 60,0");
                    lines.Add("Junc L&A= 50,0");
                    lines.Add("");                  
                }
            }
        } // Geom

        /// <summary>
        /// Steady flow file holding only a title and the profile names.
        /// </summary>
        public class SteadyFlow
        {
            public string file;
            public string title = "Steady flow";
            private List<string> profiles;

            public SteadyFlow(string file, string title)
            {
                this.file = file;
                this.title = title;
                this.profiles = new List<string>();
            }

            public void addProfile(string title)
            {
                this.profiles.Add(title);
            }

            /// <summary>
            /// Joins profile names with commas: PF 1 and PF 2 give "PF 1,PF 2", and no profiles
            /// give an empty string.
            /// </summary>
            public string getProfiles()
            {
                string s = "";
                for (int k = 1; k <= this.profiles.Count; k++)
                {
                    if( k > 1) s += ",";
                    s += this.profiles[k - 1];
                }
                return s;
            }

            /// <summary>
            /// Number of Profiles comes from the same list, so it always matches the names line.
            /// </summary>
            public string[] getAsStrings()
            {
                List<string> lines = new List<string>();
                lines.Add("Flow Title=" + this.title);
                lines.Add("Number of Profiles=" + this.profiles.Count.ToString());
                lines.Add("Profile Names=" + this.getProfiles());
                return lines.ToArray();
            }
        }

        
        /// <summary>
        /// Plan file linking a geometry and a flow by the file names in geom and flow; they are
        /// written as given, not checked against the HECRAS lists.
        /// </summary>
        public class Plan
        {
            public string file;
            public string title;
            public string shortIdentifier;
            public string geom;
            public string flow;
            /// <summary>
            /// Values for the solver lines: maximum error tolerance 0.3, 20 standard-step trials,
            /// log level 0.
            /// </summary>
            public double maxErrTol = 0.3;
            public int trials = 20;
            public int logLevel = 0;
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

            public string[] getAsStrings()
            {
                List<string> lines = new List<string>();
                lines.Add("Plan Title= " + this.title);
                lines.Add("Short Identifier= " + this.shortIdentifier);
                lines.Add("Geom File= " + this.geom);
                lines.Add("Flow File= " + this.flow);
                lines.Add("Interactive Comp Mode");
                // typeFlow is written as a bare line, so it must be exactly one of the
                // _ListofTypeFlow texts.
                lines.Add(this.typeFlow);
                lines.Add("K Sum by GR= 0");
                lines.Add("Std Step Tol= 0.01");
                lines.Add("Critical Tol= 0.01");
                lines.Add("Num of Std Step Trials= " + this.trials.ToString());
                lines.Add("Max Error Tol= " + this.maxErrTol.ToString());
                lines.Add("Flow Tol Ratio= 0.001");
                lines.Add("Log Output Level= " + this.logLevel.ToString());
                lines.Add("Friction Slope Method= 1");
                lines.Add("Parabolic Critical Depth");
                lines.Add("Global Vel Dist= 0, 0 , 0");
                lines.Add("Global Log Level= 0");
                lines.Add("Encroach Param= -1,0,0, 0");
                lines.Add("");
                return lines.ToArray();
            }
        }

        /// <summary>
        /// Junction record kept by HECRAS itself; Geom.Junction is a separate type that also writes
        /// itself out.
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
        /// legge da un file di testo l'elenco delle geometrie, dei flussi e dei piani
        /// le ASSOCIA al progetto corrente
        /// </summary>
        public void importProjectFile(StreamReader sr)
        {
            // Reads a single section, so at most one geometry, one flow and one plan are added,
            // each from the first value under its key.
            ExtDictionary<string, string> data = null;

            data = selbeZa.IniFile.loadKeySection(sr);    // header

            if (data.ContainsKey("Proj Title")) project.title = data["Proj Title"][0];
            if (data.ContainsKey("Current Plan")) project.current_plan = data["Current Plan"][0];
            // The value under English Units replaces the units line that savePrj writes.
            if (data.ContainsKey("English Units")) project.units = data["English Units"][0];
            if (data.ContainsKey("Description")) project.description = data["Description"][0];
            if (data.ContainsKey("Geom File")) {
                string geomfile = data["Geom File"][0];
                // Only the file name is recorded; the geometry content is read separately through
                // Geom.import.
                addGeometry(geomfile);
            }
            if (data.ContainsKey("Flow File")) addSteadyFlow(data["Flow File"][0], "Steady flow");
            // The plan gets empty title, identifier, geometry and flow names and the subcritical
            // flow type.
            if (data.ContainsKey("Plan File")) addPlan(data["Plan File"][0], "", "", _ListofTypeFlow[0], "", "");
        }

    }
}
