// STAND-IN for the EPANET 2 command-line engine (epanet2d.exe), which is not in the repo and cannot be had here.
// It performs NO hydraulic or water-quality simulation. It lets the core's run path (csiEpanetProject.run:
// epanet2d "<inp>" "<rpt>" "<out>") go through: it reads the network's elements from the .inp, writes a plain
// .rpt that says it is a stand-in, and writes a .out in the EPANET 2 binary results layout with those elements
// and the reporting periods of [TIMES]. Results: node demand = base demand, head = elevation (reservoir head,
// tank elevation + initial level), link status open, setting = roughness/valve setting; flows, velocities,
// headlosses, quality and reactions are zero.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace epanet2d
{
    class Program
    {
        const int MAGIC = 516114521;
        const int VERSION = 20012;
        static CultureInfo ci = CultureInfo.InvariantCulture;

        class Node
        {
            public string ID;
            public float elev, head, demand, area;
            public bool tank;
        }
        class Link
        {
            public string ID, n1, n2;
            public int type;
            public float length, diameter, setting;
        }

        static List<Node> nodes = new List<Node>();
        static List<Link> links = new List<Link>();
        static Dictionary<string, float> demands = new Dictionary<string, float>();
        static Dictionary<string, string> times = new Dictionary<string, string>();
        static Dictionary<string, string> options = new Dictionary<string, string>();
        static List<string> title = new List<string>();

        static int Main(string[] args)
        {
            // Three arguments are required here, while EPANET's own command-line runner also
            // accepts just the input and report files, with the binary output file optional.
            if (args.Length < 3)
            {
                Console.WriteLine("epanet2d (stand-in) usage: epanet2d <input.inp> <report.rpt> <output.out>");
                return 1;
            }
            Console.WriteLine("epanet2d stand-in: no simulation is performed");
            try
            {
                read(File.ReadAllLines(args[0]));
            }
            catch (Exception e)
            {
                File.WriteAllText(args[1], "epanet2d stand-in: cannot read " + args[0] + ": " + e.Message + Environment.NewLine);
                Console.WriteLine("ERROR: " + e.Message);
                return 1;
            }
            // Each junction that has lines in [DEMANDS] takes their sum in place of its
            // [JUNCTIONS] demand. Demand patterns and the DEMAND MULTIPLIER option are never
            // applied, whereas EPANET scales base demands by both in each period.
            foreach (Node n in nodes)
            {
                float d;
                if (demands.TryGetValue(n.ID, out d)) n.demand = d;
            }
            int duration = seconds(get(times, "DURATION", "0"));
            int repStep = seconds(get(times, "REPORT TIMESTEP", "1:00"));
            int repStart = seconds(get(times, "REPORT START", "0:00"));
            if (repStep <= 0) repStep = 3600;
            int nPeriods = duration >= repStart ? (duration - repStart) / repStep + 1 : 1;
            writeReport(args[1], args[0], duration, repStep, nPeriods);
            writeOutput(args[2], args[0], args[1], duration, repStart, repStep, nPeriods);
            Console.WriteLine("epanet2d stand-in: " + nodes.Count + " nodes, " + links.Count + " links, " + nPeriods + " periods");
            return 0;
        }

        static string get(Dictionary<string, string> d, string key, string def)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : def;
        }
        static float f(string[] t, int i)
        {
            double v = 0;
            if (i < t.Length) double.TryParse(t[i], NumberStyles.Float, ci, out v);
            return (float)v;
        }
        /// <summary>
        /// EPANET time: h:mm[:ss], or a number with an optional unit (SEC, MIN, HOURS, DAYS; hours by default)
        /// </summary>
        static int seconds(string s)
        {
            string[] t = s.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0) return 0;
            double v;
            if (t[0].Contains(":"))
            {
                string[] p = t[0].Split(':');
                double sec = 0;
                for (int i = 0; i < 3; i++)
                {
                    double x = 0;
                    if (i < p.Length) double.TryParse(p[i], NumberStyles.Float, ci, out x);
                    sec = sec * 60 + x;
                }
                return (int)sec;
            }
            double.TryParse(t[0], NumberStyles.Float, ci, out v);
            string u = t.Length > 1 ? t[1].ToUpperInvariant() : "HOURS";
            if (u.StartsWith("SEC")) return (int)v;
            if (u.StartsWith("MIN")) return (int)(v * 60);
            if (u.StartsWith("DAY")) return (int)(v * 86400);
            return (int)(v * 3600);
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
                if (section.Equals("[TITLE]"))
                {
                    title.Add(line);
                    continue;
                }
                string[] t = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string k0 = t[0].ToUpperInvariant();
                switch (section)
                {
                    case "[JUNCTIONS]":
                        nodes.Add(new Node { ID = t[0], elev = f(t, 1), head = f(t, 1), demand = f(t, 2) });
                        break;
                    case "[RESERVOIRS]":
                        nodes.Add(new Node { ID = t[0], elev = f(t, 1), head = f(t, 1), tank = true });
                        break;
                    case "[TANKS]":
                        nodes.Add(new Node { ID = t[0], elev = f(t, 1), head = f(t, 1) + f(t, 2), tank = true, area = (float)(Math.PI * f(t, 5) * f(t, 5) / 4) });
                        break;
                    case "[PIPES]":
                        links.Add(new Link { ID = t[0], n1 = t[1], n2 = t[2], type = t.Length > 7 && t[7].ToUpperInvariant().Equals("CV") ? 0 : 1, length = f(t, 3), diameter = f(t, 4), setting = f(t, 5) });
                        break;
                    case "[PUMPS]":
                        // EPANET reports a pump's relative speed as its setting; this stub always
                        // writes 1, whatever speed the input or a pattern gives.
                        links.Add(new Link { ID = t[0], n1 = t[1], n2 = t[2], type = 2, setting = 1 });
                        break;
                    case "[VALVES]":
                        int vt = Array.IndexOf(new string[] { "PRV", "PSV", "PBV", "FCV", "TCV", "GPV" }, t.Length > 4 ? t[4].ToUpperInvariant() : "");
                        links.Add(new Link { ID = t[0], n1 = t[1], n2 = t[2], type = vt < 0 ? 3 : 3 + vt, diameter = f(t, 3), setting = f(t, 5) });
                        break;
                    case "[DEMANDS]":
                        float d;
                        demands.TryGetValue(t[0], out d);
                        demands[t[0]] = d + f(t, 1);
                        break;
                    case "[TIMES]":
                        {
                            bool two = t.Length > 2 && (k0.Equals("HYDRAULIC") || k0.Equals("QUALITY") || k0.Equals("PATTERN") || k0.Equals("REPORT") || k0.Equals("START"));
                            string key = two ? k0 + " " + t[1].ToUpperInvariant() : k0;
                            times[key] = string.Join(" ", t, two ? 2 : 1, t.Length - (two ? 2 : 1));
                        }
                        break;
                    case "[OPTIONS]":
                        options[k0] = t.Length > 1 ? t[1] : "";
                        break;
                }
            }
        }

        static int nodeIndex(string id)
        {
            for (int i = 0; i < nodes.Count; i++) if (nodes[i].ID.Equals(id)) return i + 1;
            return 0;
        }

        static void writeReport(string rpt, string inp, int duration, int repStep, int nPeriods)
        {
            List<string> s = new List<string>();
            s.Add("  EPANET 2 STAND-IN - NO SIMULATION PERFORMED");
            s.Add("  --------------------------------------------");
            s.Add("  This program stands in for the EPANET 2 engine, which is not installed.");
            s.Add("  It lists the elements of the input file; the .out file holds heads at the node");
            s.Add("  elevations and zero flows: the network has not been solved.");
            s.Add("");
            foreach (string t in title) s.Add("  " + t);
            s.Add("  Input file ........ " + inp);
            s.Add("  Flow units ........ " + get(options, "UNITS", "GPM"));
            s.Add("  Duration [s] ...... " + duration.ToString(ci));
            s.Add("  Report step [s] ... " + repStep.ToString(ci));
            s.Add("  Periods ........... " + nPeriods.ToString(ci));
            s.Add("");
            s.Add("  Number of nodes ... " + nodes.Count);
            s.Add("  Number of links ... " + links.Count);
            s.Add("");
            foreach (Node n in nodes) s.Add("  Node " + n.ID + (n.tank ? " (tank/reservoir)" : ""));
            foreach (Link l in links) s.Add("  Link " + l.ID + " " + l.n1 + " -> " + l.n2);
            s.Add("");
            s.Add("  Analysis not run (stand-in).");
            File.WriteAllLines(rpt, s.ToArray());
        }

        static void writeString(BinaryWriter bw, string s, int size)
        {
            byte[] b = new byte[size];
            byte[] a = Encoding.ASCII.GetBytes(s ?? "");
            Array.Copy(a, b, Math.Min(a.Length, size - 1));
            bw.Write(b);
        }

        static void writeOutput(string outFile, string inp, string rpt, int duration, int repStart, int repStep, int nPeriods)
        {
            string[] units = { "CFS", "GPM", "MGD", "IMGD", "AFD", "LPS", "LPM", "MLD", "CMH", "CMD" };
            int flowUnits = Math.Max(0, Array.IndexOf(units, get(options, "UNITS", "GPM").ToUpperInvariant()));
            int nTanks = 0;
            foreach (Node n in nodes) if (n.tank) nTanks++;
            int nPumps = 0, nValves = 0;
            foreach (Link l in links)
            {
                if (l.type == 2) nPumps++;
                if (l.type >= 3) nValves++;
            }
            using (BinaryWriter bw = new BinaryWriter(File.Create(outFile)))
            {
                // prologue
                bw.Write(MAGIC);
                bw.Write(VERSION);
                bw.Write(nodes.Count);
                bw.Write(nTanks);
                bw.Write(links.Count);
                bw.Write(nPumps);
                bw.Write(nValves);
                bw.Write(0);                    // no water quality
                bw.Write(0);                    // trace node
                bw.Write(flowUnits);
                bw.Write(flowUnits < 5 ? 0 : 2); // pressure units: psi or m
                bw.Write(0);                    // statistic: none
                bw.Write(repStart);
                bw.Write(repStep);
                bw.Write(duration);
                for (int i = 0; i < 3; i++) writeString(bw, i < title.Count ? title[i] : "", 80);
                writeString(bw, inp, 260);
                writeString(bw, rpt, 260);
                writeString(bw, "", 32);
                writeString(bw, "", 32);
                foreach (Node n in nodes) writeString(bw, n.ID, 32);
                foreach (Link l in links) writeString(bw, l.ID, 32);
                foreach (Link l in links) bw.Write(nodeIndex(l.n1));
                foreach (Link l in links) bw.Write(nodeIndex(l.n2));
                foreach (Link l in links) bw.Write(l.type);
                for (int i = 0; i < nodes.Count; i++) if (nodes[i].tank) bw.Write(i + 1);
                foreach (Node n in nodes) if (n.tank) bw.Write(n.area);
                foreach (Node n in nodes) bw.Write(n.elev);
                foreach (Link l in links) bw.Write(l.length);
                foreach (Link l in links) bw.Write(l.diameter);
                // energy use: none computed
                for (int i = 0; i < links.Count; i++)
                {
                    if (links[i].type != 2) continue;
                    bw.Write(i + 1);
                    for (int k = 0; k < 6; k++) bw.Write(0f);
                }
                bw.Write(0f);
                // dynamic results
                for (int p = 0; p < nPeriods; p++)
                {
                    // Tanks and reservoirs get zero demand in every period, where EPANET reports
                    // their net inflow or outflow; a tank's pressure here is its initial level,
                    // the same in every period.
                    foreach (Node n in nodes) bw.Write(n.tank ? 0f : n.demand);
                    foreach (Node n in nodes) bw.Write(n.head);
                    foreach (Node n in nodes) bw.Write(n.head - n.elev);
                    foreach (Node n in nodes) bw.Write(0f);
                    foreach (Link l in links) bw.Write(0f);             // flow
                    foreach (Link l in links) bw.Write(0f);             // velocity
                    foreach (Link l in links) bw.Write(0f);             // headloss
                    foreach (Link l in links) bw.Write(0f);             // quality
                    // Every link is written as open (3) in every period, including pipes given
                    // CLOSED status and check valves, whereas EPANET reports the status it
                    // computes for each link.
                    foreach (Link l in links) bw.Write(3f);             // status: open
                    foreach (Link l in links) bw.Write(l.setting);      // setting
                    foreach (Link l in links) bw.Write(0f);             // reaction rate
                    foreach (Link l in links) bw.Write(0f);             // friction factor
                }
                // epilogue
                for (int i = 0; i < 4; i++) bw.Write(0f);
                bw.Write(nPeriods);
                bw.Write(0);
                bw.Write(MAGIC);
            }
        }
    }
}
