/*
 * Reads LandXML files into in-memory lists of points, surfaces and pipe networks, and writes pipe
 * networks back out as a LandXML 1.1 document. read and readInfo load the file into an
 * XmlDocument, bind the prefix s to the root element's namespace, then call readPoints,
 * readSurfaces and readNetworks, which walk the tree and append to the lists on the LandXML
 * object. The nested classes hold the parsed values, and PipeNetwork, Pipe and Struct fill given
 * XmlNodes when write builds its output. The readers depend on the namespace manager set by a
 * prior load, so they run after read or readInfo.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Root object for one LandXML dataset; its lists grow with each add call or read and nothing
    /// in this class clears them, so reading two files into one instance combines their contents.
    /// </summary>
    public class LandXML
    {

        /// <summary>
        /// Document from the most recent read or readInfo; write builds its own separate document
        /// instead of using this one.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Maps the prefix s to the root namespace of the loaded file so the XPath queries in the
        /// readers can match namespaced elements; it stays null until a file is loaded.
        /// </summary>
        private XmlNamespaceManager mgr;
        public Units units;
        public Project project;
        public Application application;
        public List<CgPoint> points;
        public List<Alignments> alignments;
        public List<PipeNetwork> networks;
        public List<Surface> surfaces;
        /// <summary>
        /// Count of CgPoint elements found by readPoints when called with bLoad false; loading
        /// points into the list leaves it unchanged.
        /// </summary>
        public int numPoints;

        /// <summary>
        /// Creates every list up front so the add methods and the readers can append without null
        /// checks.
        /// </summary>
        public LandXML()
            : base()
        {
            units = new Units();
            project = new Project();
            application = new Application();
            points = new List<CgPoint>();
            alignments = new List<Alignments>();
            networks = new List<PipeNetwork>();
            surfaces = new List<Surface>();
        }

        public void setProject()
        {
        }

        public void setUnits()
        {
        }

        public void setApplication()
        {
        }

        /// <summary>
        /// Returns the same instance that was stored, so the caller can keep editing the point
        /// after adding it.
        /// </summary>
        public CgPoint addPoint(string name, double x, double y, double z)
        {
            CgPoint point = new CgPoint(name, x, y, z);
            points.Add(point);
            return point;
        }

        /// <summary>
        /// write emits an Alignments element without any of the entries added here.
        /// </summary>
        public Alignments addAlignments()
        {
            Alignments alignment = new Alignments();
            alignments.Add(alignment);
            return alignment;
        }

        /// <summary>
        /// The argument order is name, pipeNetType, desc, which differs from addSurface's name,
        /// desc, surfType.
        /// </summary>
        public PipeNetwork addPipeNetwork(string name, string pipeNetType, string desc)
        {
            PipeNetwork network = new PipeNetwork(name, pipeNetType, desc);
            networks.Add(network);
            return network;
        }

        public Surface addSurface(string name, string desc, string surfType)
        {
            Surface surface = new Surface(name, desc, surfType);
            surfaces.Add(surface);
            return surface;
        }

        /// <summary>
        /// Loads a file for a summary: points are only counted into numPoints, while surfaces and
        /// networks are read fully into their lists.
        /// </summary>
        public void readInfo(string filename)
        {
            List<string> list = new List<string>();
            doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities the file refers to.
            doc.XmlResolver = null;
            try
            {
                // Load errors, and a missing document element at the namespace step, propagate to
                // the caller through the rethrow, and no reader runs.
                doc.Load(filename);
                mgr = new XmlNamespaceManager(doc.NameTable);
                // When the root declares a default namespace, unprefixed XPath names would not
                // match its elements, so the readers query with the s prefix bound here to
                // whatever namespace the root uses.
                mgr.AddNamespace("s", doc.DocumentElement.NamespaceURI);

            }
            catch
            {
                throw;
            }
            // Each call reads a separate part of the tree and appends to its own list, so their
            // order does not change the result.
            readPoints(doc, false);
            readSurfaces(doc, false);
            readNetworks(doc);
        }

        /// <summary>
        /// Loads a file and reads only the sections whose flag is true; points here are loaded as
        /// CgPoint objects rather than just counted.
        /// </summary>
        public void read(string filename, bool bPoints, bool bSurfaces, bool bNetworks)
        {
            List<string> list = new List<string>();
            doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(filename);
                mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("s", doc.DocumentElement.NamespaceURI);
            }
            catch
            {
                throw;
            }
            if (bPoints) readPoints(doc, true);
            if (bSurfaces) readSurfaces(doc, true);
            if(bNetworks) readNetworks(doc);
        }

        /// <summary>
        /// Selects CgPoint elements directly under CgPoints under a LandXML element at any depth.
        /// With bLoad false it records only the count; with bLoad true it adds each usable point
        /// via addPoint.
        /// </summary>
        public void readPoints(XmlDocument doc, bool bLoad)
        {
            XmlNodeList nodeplist = doc.SelectNodes("//s:LandXML/s:CgPoints/s:CgPoint", mgr);
            if (nodeplist != null)
            {
                if (bLoad)
                {
                    foreach (XmlNode node in nodeplist)
                    {
                        // A point needs a name attribute and non-empty text; one missing either is
                        // skipped.
                        string name = "";
                        foreach (XmlAttribute node2 in node.Attributes)
                        {
                            if (node2.Name.Equals("name")) name = node2.Value;
                        }

                        if (!name.Equals("") && !node.InnerText.Equals(""))
                        {
                            // Splitting on single spaces must give exactly three parts, taken in
                            // text order as x, y and z. Example: "100.5 200.25 10" yields three
                            // values, but "100.5  200.25 10" with a double space yields four
                            // parts, one of them empty, and the point is dropped.
                            string[] xyz = node.InnerText.Split(' ');
                            if (xyz != null && xyz.Length == 3)
                                addPoint(name, ExtConvert.ToDouble(xyz[0]),
                                    ExtConvert.ToDouble(xyz[1]),
                                    ExtConvert.ToDouble(xyz[2]));
                        }
                    }
                }
                else
                {
                    // Counts every matched element, including those the load branch would skip for
                    // a missing name or bad coordinates.
                    numPoints = nodeplist.Count;
                }
            }
        }

        public void readSurfaces(XmlDocument doc, bool bLoad)
        {
            // Child elements below are matched by Name, which includes any prefix, while this
            // query is namespace-aware through mgr.
            XmlNode node0 = doc.SelectSingleNode("//s:LandXML/s:Surfaces", mgr);
            if (node0 != null)
            {
                // Each child of Surfaces becomes one Surface, which is added at the end only when
                // it got a non-empty name.
                foreach (XmlNode node1 in node0)
                {
                    Surface s = new Surface();
                    foreach (XmlAttribute node2 in node1.Attributes)
                    {
                        if (node2.Name.Equals("name")) s.name = node2.Value;
                        else if (node2.Name.Equals("desc")) s.desc = node2.Value;
                    }
                    foreach (XmlNode node3 in node1.ChildNodes)
                    {
                        // Only the Definition child is read; its attributes give the type, areas
                        // and elevation range, and its Pnts and Faces children give the geometry.
                        if (node3.Name.Equals("Definition"))
                        {
                            foreach (XmlAttribute node4 in node3.Attributes)
                            {
                                if (node4.Name.Equals("surfType")) s.surfType = node4.Value;
                                if (node4.Name.Equals("area2DSurf")) s.area2DSurf = ExtConvert.ToDouble(node4.Value);
                                if (node4.Name.Equals("area3DSurf")) s.area3DSurf = ExtConvert.ToDouble(node4.Value);
                                if (node4.Name.Equals("elevMax")) s.elevMax = ExtConvert.ToDouble(node4.Value);
                                if (node4.Name.Equals("elevMin")) s.elevMin = ExtConvert.ToDouble(node4.Value);
                            }
                            foreach (XmlNode node5 in node3.ChildNodes)
                            {
                                if (node5.Name.Equals("Pnts"))
                                {
                                    // numPoints records every child of Pnts, so it can exceed
                                    // points.Count when some entries lack exactly three
                                    // coordinates.
                                    s.numPoints = node5.ChildNodes.Count;
                                    foreach (XmlNode node6 in node5)
                                    {
                                        CgPoint p = new CgPoint();
                                        // The id attribute becomes the point name; a point without
                                        // one keeps a null name.
                                        if (node6.Attributes["id"] != null) p.name = node6.Attributes["id"].Value.ToString();
                                        string[] xyz = node6.InnerText.Split(' ');
                                        if (xyz != null && xyz.Length == 3)
                                        {
                                            p.x = ExtConvert.ToDouble(xyz[0]);
                                            p.y = ExtConvert.ToDouble(xyz[1]);
                                            p.z = ExtConvert.ToDouble(xyz[2]);
                                            s.points.Add(p);
                                        }
                                    }
                                }
                                else if (node5.Name.Equals("Faces"))
                                {
                                    // numSurfaces likewise counts every Faces child, not just the
                                    // faces that are added.
                                    s.numSurfaces = node5.ChildNodes.Count;
                                    foreach (XmlNode node6 in node5)
                                    {
                                        string[] rgb;
                                        Face face = new Face();
                                        // The optional n attribute fills rgb with three integers;
                                        // when it is missing or not three parts, the rgb entries
                                        // stay 0 from the Face constructor. Convert.ToInt32 throws
                                        // FormatException on non-integer text, which ends the
                                        // whole read.
                                        if (node6.Attributes["n"] != null)
                                        {
                                            rgb = node6.Attributes["n"].Value.ToString().Split(' ');
                                            if (rgb != null && rgb.Length == 3)
                                            {
                                                face.rgb[0] = Convert.ToInt32(rgb[0]);
                                                face.rgb[1] = Convert.ToInt32(rgb[1]);
                                                face.rgb[2] = Convert.ToInt32(rgb[2]);
                                            }
                                        }
                                        // The text holds three integers stored in face.points; the
                                        // face is added only when exactly three parts are present,
                                        // so "1 2 3" adds a face and "1 2" is skipped.
                                        rgb = node6.InnerText.Split(' ');
                                        if (rgb != null && rgb.Length == 3)
                                        {
                                            face.points[0] = Convert.ToInt32(rgb[0]);
                                            face.points[1] = Convert.ToInt32(rgb[1]);
                                            face.points[2] = Convert.ToInt32(rgb[2]);
                                            s.faces.Add(face);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Surfaces with an empty name are dropped here even if their points and faces
                    // were parsed.
                    if (s != null && !s.name.Equals("")) surfaces.Add(s);
                }
            }
        }

        /// <summary>
        /// Builds one PipeNetwork per child of PipeNetworks, with its Structs and Pipes sections
        /// read into the network's lists; networks with an empty name are not kept.
        /// </summary>
        public void readNetworks(XmlDocument doc)
        {
            XmlNode node0 = doc.SelectSingleNode("//s:LandXML/s:PipeNetworks", mgr);
            if (node0 != null)
            {
                foreach (XmlNode node1 in node0)
                {
                    PipeNetwork n = new PipeNetwork();
                    foreach (XmlAttribute node2 in node1.Attributes)
                    {
                        if (node2.Name.Equals("name")) n.name = node2.Value;
                        else if (node2.Name.Equals("pipeNetType")) n.pipeNetType = node2.Value;
                        else if (node2.Name.Equals("alignmentRef")) n.alignmentRef = node2.Value;
                        else if (node2.Name.Equals("desc")) n.desc = node2.Value;
                    }
                    foreach (XmlNode node3 in node1.ChildNodes)
                    {
                        if (node3.Name.Equals("Structs"))
                        {
                            foreach (XmlNode node4 in node3.ChildNodes)
                            {
                                // Each Struct child becomes a Struct and is added to the network
                                // whether or not it has a name.
                                Struct s = new Struct();
                                foreach (XmlAttribute node5 in node4.Attributes)
                                {
                                    if (node5.Name.Equals("name")) s.name = node5.Value;
                                    if (node5.Name.Equals("desc")) s.desc = node5.Value;
                                    if (node5.Name.Equals("elevRim")) s.elevRim = ExtConvert.ToDouble(node5.Value);
                                    if (node5.Name.Equals("elevSump")) s.elevSump = ExtConvert.ToDouble(node5.Value);
                                }
                                foreach (XmlNode node6 in node4.ChildNodes)
                                {
                                    if (node6.Name.Equals("Center"))
                                    {
                                        // Center must hold exactly two space-separated values,
                                        // read as xc then yc; anything else leaves both at 0.
                                        string[] xyz = node6.InnerText.Split(' ');
                                        if (xyz != null && xyz.Length == 2)
                                        {
                                            s.xc = ExtConvert.ToDouble(xyz[0]);
                                            s.yc = ExtConvert.ToDouble(xyz[1]);
                                        }
                                    }
                                    else if (node6.Name.Equals("CircStruct"))
                                    {
                                        // A CircStruct child replaces shape, so when several
                                        // appear the last one wins.
                                        CircStruct shape = new CircStruct();
                                        foreach (XmlAttribute node7 in node6.Attributes)
                                        {
                                            if (node7.Name.Equals("diameter")) shape.diameter = ExtConvert.ToDouble(node7.Value);
                                            if (node7.Name.Equals("material")) shape.material = node7.Value;
                                            if (node7.Name.Equals("thickness")) shape.thickness = ExtConvert.ToDouble(node7.Value);
                                        }
                                        s.shape = shape;
                                    }
                                    else if (node6.Name.Equals("Invert"))
                                    {
                                        // The Invert attributes go into the struct's own elev,
                                        // flowDir and refPipe fields, which persist between Invert
                                        // elements: a second Invert without flowDir reuses the
                                        // previous one's value. After the loop these fields
                                        // describe the last Invert read.
                                        foreach (XmlAttribute node7 in node6.Attributes)
                                        {
                                            if (node7.Name.Equals("elev")) s.elev = ExtConvert.ToDouble(node7.Value);
                                            if (node7.Name.Equals("flowDir")) s.flowDir = node7.Value;
                                            if (node7.Name.Equals("refPipe")) s.refPipe = node7.Value;
                                        }
                                        // Each Invert element adds one Invert record, so a
                                        // structure with three connecting pipes ends up with three
                                        // entries in inverts.
                                        s.associatePipe(s.refPipe, s.flowDir, s.elev);
                                    }
                                }
                                n.structs.Add(s);
                            }
                        }
                        if (node3.Name.Equals("Pipes"))
                        {
                            foreach (XmlNode node4 in node3.ChildNodes)
                            {
                                // Each Pipe child becomes a Pipe added to the network; attributes
                                // other than the six listed are ignored.
                                Pipe pipe = new Pipe();
                                foreach (XmlAttribute node5 in node4.Attributes)
                                {
                                    if (node5.Name.Equals("name")) pipe.name = node5.Value;
                                    else if (node5.Name.Equals("desc")) pipe.desc = node5.Value;
                                    else if (node5.Name.Equals("refStart")) pipe.refStart = node5.Value;
                                    else if (node5.Name.Equals("refEnd")) pipe.refEnd = node5.Value;
                                    else if (node5.Name.Equals("length")) pipe.length = ExtConvert.ToDouble(node5.Value);
                                    else if (node5.Name.Equals("slope")) pipe.slope = ExtConvert.ToDouble(node5.Value);
                                }
                                foreach (XmlNode node6 in node4.ChildNodes)
                                {
                                    // PipeFlow supplies hydraulic values; missing attributes leave
                                    // their fields at 0.
                                    if (node6.Name.Equals("PipeFlow"))
                                    {
                                        foreach (XmlAttribute node7 in node6.Attributes)
                                        {
                                            if (node7.Name.Equals("flowIn")) pipe.flowIn = ExtConvert.ToDouble(node7.Value);
                                            else if (node7.Name.Equals("areaCatchment")) pipe.areaCatchment = ExtConvert.ToDouble(node7.Value);
                                            else if (node7.Name.Equals("hglDown")) pipe.hglDown = ExtConvert.ToDouble(node7.Value);
                                            else if (node7.Name.Equals("hglUp")) pipe.hglUp = ExtConvert.ToDouble(node7.Value);
                                            else if (node7.Name.Equals("runoffCoeff")) pipe.runoffCoeff = ExtConvert.ToDouble(node7.Value);
                                            else if (node7.Name.Equals("timeInlet")) pipe.timeInlet = ExtConvert.ToDouble(node7.Value);
                                        }
                                    }
                                    else if (node6.Name.Equals("CircPipe"))
                                    {
                                        // A CircPipe child sets shape to a new CircPipe; without
                                        // one, shape stays null.
                                        CircPipe c = new CircPipe();
                                        foreach (XmlAttribute node7 in node6.Attributes)
                                        {
                                            if (node7.Name.Equals("diameter")) c.diameter = ExtConvert.ToDouble(node7.Value);
                                            if (node7.Name.Equals("material")) c.material = node7.Value;
                                            if (node7.Name.Equals("thickness")) c.thickness = ExtConvert.ToDouble(node7.Value);
                                        }
                                        pipe.shape = c;
                                    }
                                }
                                n.pipes.Add(pipe);
                            }
                        }
                    }
                    // As with surfaces, only networks with a non-empty name reach the list.
                    if (n != null && !n.name.Equals("")) networks.Add(n);
                }
            }
        }

        /// <summary>
        /// Builds a fresh LandXML 1.1 document and saves it to filename, replacing any existing
        /// file. Only pipe networks carry content; Units, Project, Application, Alignments and
        /// Surfaces are written as empty elements, with PipeNetworks placed before Surfaces.
        /// </summary>
        public void write(string filename)
        {
            XmlDocument doc = new XmlDocument();

            // Empty encoding and standalone arguments leave those parts out of the declaration.
            XmlDeclaration x = doc.CreateXmlDeclaration("1.0", "", "");
            doc.AppendChild(x);

            XmlAttribute att;
            // Child elements are created with this same namespace URI so they serialize without a
            // prefix under the root's default namespace.
            XmlNode node0 = doc.CreateElement("LandXML", "http://www.landxml.org/schema/LandXML-1.1");
            // say xmlns="http://www.landxml.org/schema/LandXML-1.1"
            att = doc.CreateAttribute("xmlns");
            att.Value = "http://www.landxml.org/schema/LandXML-1.1";
            node0.Attributes.Append(att);
            // say xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
            att = doc.CreateAttribute("xmlns:xsi");
            att.Value = "http://www.w3.org/2001/XMLSchema-instance";
            node0.Attributes.Append(att);
            att = doc.CreateAttribute("xsi:schemaLocation");
            att.Value = "http://www.w3.org/2001/XMLSchema-instance";
            node0.Attributes.Append(att);

            doc.AppendChild(node0);

            XmlNode unit = doc.CreateElement("Units", node0.NamespaceURI);
            node0.AppendChild(unit);

            XmlNode project = doc.CreateElement("Project", node0.NamespaceURI);
            node0.AppendChild(project);

            XmlNode application = doc.CreateElement("Application", node0.NamespaceURI);
            node0.AppendChild(application);

            XmlNode alignment = doc.CreateElement("Alignments", node0.NamespaceURI);
            node0.AppendChild(alignment);

            XmlNode network = doc.CreateElement("PipeNetworks", node0.NamespaceURI);
            // Each network fills its own PipeNetwork element through PipeNetwork.write before
            // being appended.
            foreach (PipeNetwork n in networks)
            {
                XmlNode pipeNetwork = doc.CreateElement("PipeNetwork", node0.NamespaceURI);
                n.write(pipeNetwork);
                network.AppendChild(pipeNetwork);
            }
            node0.AppendChild(network);


            XmlNode surface = doc.CreateElement("Surfaces", node0.NamespaceURI);
            node0.AppendChild(surface);

            doc.Save(filename);

        }

        /// <summary>
        /// Returns surface names in list order, or null rather than an empty array when there are
        /// none. The loop runs i from 1 to Count and writes slot i-1, so three surfaces fill slots
        /// 0, 1 and 2.
        /// </summary>
        public string[] getSurfaces()
        {
            if (surfaces.Count > 0)
            {
                string[] list = new string[surfaces.Count];
                for (int i = 1; i <= surfaces.Count; i++) list[i - 1] = surfaces[i - 1].name;
                return list;
            }
            else return null;
        }

        /// <summary>
        /// Same scheme as getSurfaces for networks: names in list order, null when the list is
        /// empty.
        /// </summary>
        public string[] getNetworks()
        {
            if (networks.Count > 0)
            {
                string[] list = new string[networks.Count];
                for (int i = 1; i <= networks.Count; i++) list[i - 1] = networks[i - 1].name;
                return list;
            }
            else return null;
        }

        /// <summary>
        /// Unit settings are private with no accessors, so they cannot be set from outside; write
        /// emits an empty Units element.
        /// </summary>
        public class Units
        {
            private string areaUnit;
            private string linearUnit;
            private string volumeUnit;
            private string temperatureUnit;
            private string pressureUnit;
            private string diameterUnit;
            private string angularUnit;
            private string directionUnit;
            private string unitType;
            public Units()
                : base()
            {
            }
        }

        public class Project
        {
            public Project()
                : base()
            {
            }
        }

        public class Author
        {
            private string createdBy;
            private string createdByEmail;
            private string company;
            private string companyURL;
            private string timeStamp;
            public Author()
                : base()
            {
            }
        }

        public class Application
        {
            private string name;
            private string desc;
            private string manufacturer;
            private string manufacturerURL;
            private string timeStamp;
            private Author author;
            public Application()
                : base()
            {
            }
        }

        public class Line
        {
            public Line()
                : base()
            {
            }
        }

        public class Profile
        {
            public Profile()
                : base()
            {
            }
        }

        public class Alignment
        {
            private string name;
            private double length;
            private double staStart;
            private string desc;
            private List<Line> coordgeom;
            private Profile profile;
            public Alignment()
                : base()
            {
            }
        }

        public class Alignments
        {
            string name;
            public Alignments()
                : base()
            {
            }
        }

        /// <summary>
        /// One pipe connection at a structure: the pipe name, the flow direction text and the
        /// invert elevation.
        /// </summary>
        public class Invert
        {
            public string refPipe;
            public string flowDir;
            public double elev;

            public Invert(string refPipe, string flowDir, double elev)
                : base()
            {
                this.refPipe = refPipe;
                this.flowDir = flowDir;
                this.elev = elev;
            }
        }

        /// <summary>
        /// A structure in a pipe network; readNetworks fills it from attributes and Center,
        /// CircStruct and Invert children, and write turns it back into attributes plus Invert and
        /// Center children.
        /// </summary>
        public class Struct
        {
            public string name;
            public string desc;
            public double elevRim;
            public double elevSump;
            public double xc;
            public double yc;
            public ShapeStruct shape;
            /// <summary>
            /// elev, flowDir and refPipe hold the values of the last Invert read; the full set
            /// lives in inverts.
            /// </summary>
            public double elev;
            public string flowDir;
            public string refPipe;

            public List<Invert> inverts;

            /// <summary>
            /// Both constructors create inverts so associatePipe can always append.
            /// </summary>
            public Struct()
                : base()
            {
                inverts = new List<Invert>();
            }

            public Struct(string name, string desc, double elevRim, double elevSump)
                : base()
            {
                this.name = name;
                this.desc = desc;
                this.elevRim = elevRim;
                this.elevSump = elevSump;
                inverts = new List<Invert>();
            }

            /// <summary>
            /// Appends without checking for an existing entry, so two calls with the same pipe name
            /// give two Inverts.
            /// </summary>
            public void associatePipe(string name, string flowDir, double elev)
            {
                inverts.Add(new Invert(name, flowDir, elev));
            }

            /// <summary>
            /// Writes name, desc, elevRim and elevSump as attributes, then one Invert child per
            /// entry, and finally Center as the two-value form readNetworks parses back.
            /// </summary>
            public virtual void write(XmlNode node)
            {
                XmlAttribute att;
                att = node.OwnerDocument.CreateAttribute("name");
                att.Value = name;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("desc");
                att.Value = desc;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("elevRim");
                att.Value = ExtConvert.ToString(elevRim);
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("elevSump");
                att.Value = ExtConvert.ToString(elevSump);
                node.Attributes.Append(att);

                foreach (Invert invert in inverts)
                {
                    // Children use the parent's namespace URI so they stay in the LandXML
                    // namespace when saved.
                    XmlNode invertNode = node.OwnerDocument.CreateElement("Invert", node.NamespaceURI);

                    att = node.OwnerDocument.CreateAttribute("elev");
                    att.Value = ExtConvert.ToString(invert.elev);
                    invertNode.Attributes.Append(att);
                    att = node.OwnerDocument.CreateAttribute("flowDir");
                    att.Value = invert.flowDir.ToString();
                    invertNode.Attributes.Append(att);
                    att = node.OwnerDocument.CreateAttribute("refPipe");
                    att.Value = invert.refPipe;
                    invertNode.Attributes.Append(att);

                    node.AppendChild(invertNode);
                }
                XmlNode node2 = node.OwnerDocument.CreateElement("Center", node.NamespaceURI);
                // A single space separates the two values so the reader's split yields exactly two
                // parts.
                node2.InnerText = ExtConvert.ToString(xc) + " " + ExtConvert.ToString(yc);
                node.AppendChild(node2);
            }
        }

        /// <summary>
        /// Base type for structure shapes with no members; Struct.shape is typed as this, so code
        /// reading diameter must cast to CircStruct.
        /// </summary>
        public class ShapeStruct
        {
            public ShapeStruct()
                : base()
            {
            }
        }

        public class CircStruct : ShapeStruct
        {
            public double diameter;
            public double thickness;
            public string material;

            public CircStruct()
                : base()
            {
            }

            /// <summary>
            /// Appends a CircStruct child to node carrying diameter and thickness attributes.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlNode node0 = node.OwnerDocument.CreateElement("CircStruct", node.NamespaceURI);
                XmlAttribute att;
                att = node0.OwnerDocument.CreateAttribute("diameter");
                att.Value = ExtConvert.ToString(diameter);
                node0.Attributes.Append(att);
                att = node0.OwnerDocument.CreateAttribute("thickness");
                att.Value = ExtConvert.ToString(thickness);
                node0.Attributes.Append(att);
                node.AppendChild(node0);
            }
        }

        /// <summary>
        /// A named pipe network holding its pipes and structures; readNetworks fills it and
        /// LandXML.write serializes it through write.
        /// </summary>
        public class PipeNetwork
        {
            public string name;
            public string desc;
            public string pipeNetType;
            public string alignmentRef;

            public List<Pipe> pipes;
            public List<Struct> structs;

            public PipeNetwork()
                : base()
            {
                pipes = new List<Pipe>();
                structs = new List<Struct>();
            }

            public PipeNetwork(string name, string pipeNetType, string desc)
                : base()
            {
                pipes = new List<Pipe>();
                structs = new List<Struct>();
                this.name = name;
                this.pipeNetType = pipeNetType;
                this.desc = desc;
            }

            /// <summary>
            /// Writes name, pipeNetType and desc as attributes, then a Pipes element and a Structs
            /// element, each holding one child per list entry; both containers are written even
            /// when their lists are empty.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlAttribute att;
                att = node.OwnerDocument.CreateAttribute("name");
                att.Value = name;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("pipeNetType");
                att.Value = pipeNetType;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("desc");
                att.Value = desc;
                node.Attributes.Append(att);

                XmlNode pipes = node.OwnerDocument.CreateElement("Pipes", node.NamespaceURI);
                foreach (Pipe pipe in this.pipes)
                {
                    XmlNode pipeType = node.OwnerDocument.CreateElement("Pipe", node.NamespaceURI);
                    pipe.write(pipeType);
                    pipes.AppendChild(pipeType);
                }
                node.AppendChild(pipes);

                XmlNode structs = node.OwnerDocument.CreateElement("Structs", node.NamespaceURI);
                foreach (Struct str in this.structs)
                {
                    XmlNode strType = node.OwnerDocument.CreateElement("Struct", node.NamespaceURI);
                    str.write(strType);
                    structs.AppendChild(strType);
                }
                node.AppendChild(structs);
            }
        }

        /// <summary>
        /// A pipe between two structures named by refStart and refEnd; the flow fields come from
        /// PipeFlow on read.
        /// </summary>
        public class Pipe
        {
            public string name;
            public string refEnd;
            public string refStart;
            public string desc;
            public double length;
            public double slope;
            public ShapePipe shape;

            public double flowIn;
            public double areaCatchment;
            public double hglDown;
            public double hglUp;
            public double runoffCoeff;
            public double timeInlet;

            public Pipe()
                : base()
            {
            }

            public Pipe(string name, string desc, string refStart, string refEnd, double length, double slope)
                : base()
            {
                this.name = name;
                this.desc = desc;
                this.refStart = refStart;
                this.refEnd = refEnd;
                this.length = length;
                this.slope = slope;
            }

            /// <summary>
            /// Writes the six descriptive attributes in fixed order, with numeric values formatted
            /// through ExtConvert.ToString.
            /// </summary>
            public virtual void write(XmlNode node)
            {
                XmlAttribute att;
                att = node.OwnerDocument.CreateAttribute("name");
                att.Value = name;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("desc");
                att.Value = desc;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("refStart");
                att.Value = refStart;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("refEnd");
                att.Value = refEnd;
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("length");
                att.Value = ExtConvert.ToString(length);
                node.Attributes.Append(att);

                att = node.OwnerDocument.CreateAttribute("slope");
                att.Value = ExtConvert.ToString(slope);
                node.Attributes.Append(att);       
           }
        }

        /// <summary>
        /// Base type for pipe shapes; after reading, Pipe.shape holds a CircPipe that callers reach
        /// by casting.
        /// </summary>
        public class ShapePipe
        {
            public ShapePipe()
                : base()
            {
            }
        }

        public class CircPipe : ShapePipe
        {
            public double diameter;
            public double thickness;
            public string material;

            public CircPipe()
                : base()
            {
            }

            public CircPipe(string name, string desc, string refStart, string refEnd, double length, double slope, double diameter, double thickness, string material)
                : base()
            {
                this.diameter = diameter;
                this.thickness = thickness;
                this.material = material;
            }

            /// <summary>
            /// Appends a CircPipe child with diameter and thickness, in the same form as
            /// CircStruct.write.
            /// </summary>
            public void write(XmlNode node)
            {
                XmlNode node0 = node.OwnerDocument.CreateElement("CircPipe", node.NamespaceURI);
                XmlAttribute att;
                att = node0.OwnerDocument.CreateAttribute("diameter");
                att.Value = ExtConvert.ToString(diameter);
                node0.Attributes.Append(att);
                att = node0.OwnerDocument.CreateAttribute("thickness");
                att.Value = ExtConvert.ToString(thickness);
                node0.Attributes.Append(att);
                node.AppendChild(node0);
            }
        }

        /// <summary>
        /// A named 3D point, used both for file-level points and for surface vertices.
        /// </summary>
        public class CgPoint
        {
            public string name;
            public double x;
            public double y;
            public double z;

            public CgPoint()
                : base()
            {
            }

            public CgPoint(string name, double x, double y, double z)
                : base()
            {
                this.name = name;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }

        /// <summary>
        /// Holds three integers in points, taken from the face element's text, and three in rgb,
        /// taken from its n attribute.
        /// </summary>
        public class Face
        {
            public int[] points;
            public int[] rgb;

            public Face()
                : base()
            {
                points = new int[3];
                rgb = new int[3];
            }

            /// <summary>
            /// The arrays are kept by reference, not copied, so later changes by the caller show in
            /// the face.
            /// </summary>
            public Face(int[] points, int[] rgb)
                : base()
            {
                this.points = points;
                this.rgb = rgb;
            }
        }

        /// <summary>
        /// A surface with its Definition data; numPoints and numSurfaces are child counts from the
        /// file and can differ from points.Count and faces.Count.
        /// </summary>
        public class Surface
        {
            public string name;
            public string desc;
            public string surfType;
            public string sourcedata;
            public double area2DSurf;
            public double area3DSurf;
            public double elevMax;
            public double elevMin;
            public int numPoints;
            public int numSurfaces;
            public List<CgPoint> points;
            public List<Face> faces;

            public Surface()
                : base()
            {
                points = new List<CgPoint>();
                faces = new List<Face>();
            }

            public Surface(string name, string desc, string surfType)
                : base()
            {
                this.name = name;
                this.desc = desc;
                this.surfType = surfType;
                points = new List<CgPoint>();
                faces = new List<Face>();
            }

            /// <summary>
            /// Vertices added here get an empty name, unlike points read from a file, which take
            /// their id attribute.
            /// </summary>
            public CgPoint addPoint(double x, double y, double z)
            {
                CgPoint point = new CgPoint("", x, y, z);
                points.Add(point);
                return point;
            }

            /// <summary>
            /// Stores the arrays as given, so the Face shares them with the caller.
            /// </summary>
            public Face addFace(int[] points, int[] rgb)
            {
                Face face = new Face(points, rgb);
                faces.Add(face);
                return face;
            }

            public void write(XmlNode node)
            {


            }
        }


    }
}
