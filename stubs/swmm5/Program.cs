// STAND-IN for the SWMM 5 command-line engine (swmm5.exe), which is not in the repo and cannot be had here.
// It performs NO hydrologic or hydraulic simulation. It lets the core's run path (csiSwmmProject.run:
// swmm5 "<inp>" "<rpt>" "<out>") go through: it reads the element names from the .inp, writes a plain
// .rpt that says it is a stand-in, and writes a .out in the SWMM 5 binary results layout with those
// elements, the reporting periods of [OPTIONS] and every result at zero (node head = invert elevation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace swmm5
{
    /// <summary>
    /// Main parses the .inp once through read, which fills the static element lists, pollutant
    /// units and option map that every later step shares. It then derives the report start, step
    /// and period count from those options and passes them to writeReport and then writeOutput.
    /// writeOutput notes the stream offsets of the ID, input and result sections as it writes them,
    /// and puts those offsets, with the period count, in the closing block.
    /// </summary>
    class Program
    {
        const int MAGIC = 516114522;
        const int VERSION = 51015;
        static CultureInfo ci = CultureInfo.InvariantCulture;

        class Elem
        {
            public string ID;
            public int type;
            public float[] props;
        }

        static List<Elem> subcatch = new List<Elem>();
        static List<Elem> nodes = new List<Elem>();
        static List<Elem> links = new List<Elem>();
        static List<string> pollutants = new List<string>();
        static List<int> pollutUnits = new List<int>();
        static Dictionary<string, string> options = new Dictionary<string, string>();
        static Dictionary<string, float> linkDepth = new Dictionary<string, float>();

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("swmm5 (stand-in) usage: swmm5 <input.inp> <report.rpt> <output.out>");
                return 1;
            }
            Console.WriteLine("swmm5 stand-in: no simulation is performed, results are zero");
            try
            {
                read(File.ReadAllLines(args[0]));
            }
            catch (Exception e)
            {
                File.WriteAllText(args[1], "swmm5 stand-in: cannot read " + args[0] + ": " + e.Message + Environment.NewLine);
                Console.WriteLine("ERROR: " + e.Message);
                return 1;
            }
            DateTime start = date("START_DATE", "START_TIME");
            DateTime end = date("END_DATE", "END_TIME");
            DateTime repStart = options.ContainsKey("REPORT_START_DATE") ? date("REPORT_START_DATE", "REPORT_START_TIME") : start;
            int step = (int)seconds(get("REPORT_STEP", "00:15:00"));
            if (step <= 0) step = 900;
            int nPeriods = (int)Math.Floor((end - repStart).TotalSeconds / step);
            if (nPeriods < 1) nPeriods = 1;
            writeReport(args[1], args[0], repStart, step, nPeriods);
            writeOutput(args[2], repStart, step, nPeriods);
            Console.WriteLine("swmm5 stand-in: " + subcatch.Count + " subcatchments, " + nodes.Count + " nodes, " + links.Count + " links, " + nPeriods + " periods");
            return 0;
        }

        static string get(string key, string def)
        {
            string v;
            return options.TryGetValue(key, out v) ? v : def;
        }
        static float f(string[] t, int i)
        {
            double v = 0;
            // A missing or unparsable field gives 0 here, whereas the SWMM engine stops on an
            // invalid number with an input error.
            if (i < t.Length) double.TryParse(t[i], NumberStyles.Float, ci, out v);
            return (float)v;
        }
        static double seconds(string s)
        {
            string[] p = s.Split(':');
            double sec = 0;
            foreach (string x in p)
            {
                double v;
                double.TryParse(x, NumberStyles.Float, ci, out v);
                sec = sec * 60 + v;
            }
            if (p.Length == 1) sec *= 3600;
            else if (p.Length == 2) sec *= 60;
            return sec;
        }
        static DateTime date(string kd, string kt)
        {
            DateTime d;
            if (!DateTime.TryParse(get(kd, ""), CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out d)) d = DateTime.Today;
            return d.Date.AddSeconds(seconds(get(kt, "00:00:00")));
        }
        static void addNode(string[] t, int type, int iDepth)
        {
            nodes.Add(new Elem { ID = t[0], type = type, props = new float[] { type, f(t, 1), iDepth > 0 ? f(t, iDepth) : 0 } });
        }
        static void addLink(string[] t, int type, float length)
        {
            links.Add(new Elem { ID = t[0], type = type, props = new float[] { type, 0, 0, 0, length } });
        }

        static void read(string[] lines)
        {
            string section = "";
            foreach (string l0 in lines)
            {
                string line = l0;
                int ic = line.IndexOf(';');
                if (ic >= 0) line = line.Substring(0, ic);
                line = line.Trim();
                if (line.Length == 0) continue;
                if (line.StartsWith("["))
                {
                    section = line.ToUpperInvariant();
                    continue;
                }
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                switch (section)
                {
                    case "[OPTIONS]":
                        options[t[0].ToUpperInvariant()] = t.Length > 1 ? t[1] : "";
                        break;
                    case "[SUBCATCHMENTS]":
                        subcatch.Add(new Elem { ID = t[0], props = new float[] { f(t, 3) } });
                        break;
                    case "[JUNCTIONS]": addNode(t, 0, 2); break;
                    case "[OUTFALLS]": addNode(t, 1, 0); break;
                    case "[DIVIDERS]": addNode(t, 3, 0); break;
                    case "[STORAGE]": addNode(t, 2, 2); break;
                    case "[CONDUITS]":
                        addLink(t, 1, f(t, 3));
                        links[links.Count - 1].props[1] = f(t, 5);
                        links[links.Count - 1].props[2] = f(t, 6);
                        break;
                    case "[PUMPS]": addLink(t, 2, 0); break;
                    case "[ORIFICES]": addLink(t, 3, 0); break;
                    case "[WEIRS]": addLink(t, 4, 0); break;
                    case "[OUTLETS]": addLink(t, 5, 0); break;
                    case "[XSECTIONS]":
                        linkDepth[t[0]] = f(t, 2);
                        break;
                    case "[POLLUTANTS]":
                        pollutants.Add(t[0]);
                        string u = t.Length > 1 ? t[1].ToUpperInvariant() : "MG/L";
                        pollutUnits.Add(u.Equals("UG/L") ? 1 : u.Equals("#/L") ? 2 : 0);
                        break;
                }
            }
            foreach (Elem l in links)
            {
                float dpt;
                if (linkDepth.TryGetValue(l.ID, out dpt)) l.props[3] = dpt;
            }
        }

        static int flowUnitsCode()
        {
            string[] codes = { "CFS", "GPM", "MGD", "CMS", "LPS", "MLD" };
            int i = Array.IndexOf(codes, get("FLOW_UNITS", "CFS").ToUpperInvariant());
            return i < 0 ? 0 : i;
        }

        static void writeReport(string rpt, string inp, DateTime repStart, int step, int nPeriods)
        {
            List<string> s = new List<string>();
            s.Add("  SWMM 5 STAND-IN - NO SIMULATION PERFORMED");
            s.Add("  ------------------------------------------");
            s.Add("  This program stands in for the SWMM 5 engine, which is not installed.");
            s.Add("  It lists the elements of the input file; every result in the .out file is zero.");
            s.Add("");
            s.Add("  Input file ........ " + inp);
            s.Add("  Flow units ........ " + get("FLOW_UNITS", "CFS"));
            s.Add("  Report start ...... " + repStart.ToString("MM/dd/yyyy HH:mm:ss", ci));
            s.Add("  Report step [s] ... " + step.ToString(ci));
            s.Add("  Periods ........... " + nPeriods.ToString(ci));
            s.Add("");
            s.Add("  Number of subcatchments ... " + subcatch.Count);
            s.Add("  Number of nodes ........... " + nodes.Count);
            s.Add("  Number of links ........... " + links.Count);
            s.Add("  Number of pollutants ...... " + pollutants.Count);
            s.Add("");
            foreach (Elem e in subcatch) s.Add("  Subcatchment " + e.ID);
            foreach (Elem e in nodes) s.Add("  Node " + e.ID);
            foreach (Elem e in links) s.Add("  Link " + e.ID);
            s.Add("");
            s.Add("  Analysis not run (stand-in).");
            File.WriteAllLines(rpt, s.ToArray());
        }

        static void writeOutput(string outFile, DateTime repStart, int step, int nPeriods)
        {
            int np = pollutants.Count;
            using (BinaryWriter bw = new BinaryWriter(File.Create(outFile)))
            {
                bw.Write(MAGIC);
                bw.Write(VERSION);
                bw.Write(flowUnitsCode());
                bw.Write(subcatch.Count);
                bw.Write(nodes.Count);
                bw.Write(links.Count);
                bw.Write(np);
                int idPos = (int)bw.BaseStream.Position;
                foreach (Elem e in subcatch) writeID(bw, e.ID);
                foreach (Elem e in nodes) writeID(bw, e.ID);
                foreach (Elem e in links) writeID(bw, e.ID);
                foreach (string p in pollutants) writeID(bw, p);
                foreach (int u in pollutUnits) bw.Write(u);
                int inputPos = (int)bw.BaseStream.Position;
                // input properties: area; type, invert, max depth; type, offsets, max depth, length
                bw.Write(1); bw.Write(1);
                foreach (Elem e in subcatch) bw.Write(e.props[0]);
                bw.Write(3); bw.Write(0); bw.Write(2); bw.Write(3);
                foreach (Elem e in nodes) foreach (float v in e.props) bw.Write(v);
                bw.Write(5); bw.Write(0); bw.Write(4); bw.Write(4); bw.Write(3); bw.Write(5);
                foreach (Elem e in links) foreach (float v in e.props) bw.Write(v);
                // result variables
                int nSubcVars = 8 + np, nNodeVars = 6 + np, nLinkVars = 5 + np, nSysVars = 15;
                bw.Write(nSubcVars); for (int i = 0; i < nSubcVars; i++) bw.Write(i);
                bw.Write(nNodeVars); for (int i = 0; i < nNodeVars; i++) bw.Write(i);
                bw.Write(nLinkVars); for (int i = 0; i < nLinkVars; i++) bw.Write(i);
                bw.Write(nSysVars); for (int i = 0; i < nSysVars; i++) bw.Write(i);
                bw.Write(repStart.ToOADate());
                bw.Write(step);
                int outputPos = (int)bw.BaseStream.Position;
                for (int p = 1; p <= nPeriods; p++)
                {
                    bw.Write(repStart.AddSeconds((double)p * step).ToOADate());
                    for (int i = 0; i < subcatch.Count * nSubcVars; i++) bw.Write(0f);
                    foreach (Elem e in nodes)
                        for (int v = 0; v < nNodeVars; v++) bw.Write(v == 1 ? e.props[1] : 0f);   // head = invert elevation
                    for (int i = 0; i < links.Count * nLinkVars; i++) bw.Write(0f);
                    for (int i = 0; i < nSysVars; i++) bw.Write(0f);
                }
                bw.Write(idPos);
                bw.Write(inputPos);
                bw.Write(outputPos);
                bw.Write(nPeriods);
                // The error-code slot is always 0 here, whereas the engine writes its run's error
                // code in this place.
                bw.Write(0);
                bw.Write(MAGIC);
            }
        }
        static void writeID(BinaryWriter bw, string id)
        {
            byte[] b = Encoding.ASCII.GetBytes(id);
            bw.Write(b.Length);
            bw.Write(b);
        }
    }
}
