using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest faults that a run shows, each on plain input
    public class RainfallLandXmlAndHecRasTests
    {
        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "rainfalllandxml");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void LandXmlWrittenNetworkReadsBackWithItsInverts()
        {
            // LandXML.write (on an Italian machine) and read of the same file: the network comes back with its pipe and the
            // manhole's two inverts; numbers are written with a decimal point
            LandXML data = new LandXML();
            LandXML.PipeNetwork rete = data.addPipeNetwork("Rete", "sanitary", "");
            LandXML.Struct f1 = new LandXML.Struct("F1", "PozzettoFogna.F1", 10, 8.8);
            f1.associatePipe("C0", "in", 9);
            f1.associatePipe("C1", "out", 8.8);
            rete.structs.Add(f1);
            rete.pipes.Add(new LandXML.Pipe("C1", "PVC", "F1", "F2", 50.5, 0.016));
            string file = TempFile("rete.xml");
            CultureInfo host = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try { data.write(file); } finally { Thread.CurrentThread.CurrentCulture = host; }
            Assert.Contains("length=\"50.5\"", File.ReadAllText(file));
            LandXML back = new LandXML();
            back.read(file, false, false, true);
            LandXML.PipeNetwork n = back.networks.Single();
            Assert.Equal("Rete", n.name);
            Assert.Equal(50.5, n.pipes.Single().length, 9);
            Assert.Equal(new[] { "C0 in 9", "C1 out 8.8" }, n.structs.Single().inverts.Select(i => i.refPipe + " " + i.flowDir + " " +
                i.elev.ToString(CultureInfo.InvariantCulture)).ToArray());
        }

        [Fact]
        public void LandXmlSurfaceKeepsFacesWithoutColour()
        {
            // a surface whose faces carry no attributes, or only the invisible flag, keeps all its faces
            string file = TempFile("terreno.xml");
            File.WriteAllText(file, "<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\"><Surfaces><Surface name=\"T\"><Definition surfType=\"TIN\">" +
                "<Pnts><P id=\"1\">0 0 1</P><P id=\"2\">10 0 2</P><P id=\"3\">0 10 3</P><P id=\"4\">10 10 4</P></Pnts>" +
                "<Faces><F>1 2 3</F><F i=\"1\">2 4 3</F></Faces></Definition></Surface></Surfaces></LandXML>");
            LandXML data = new LandXML();
            data.read(file, false, true, false);
            LandXML.Surface s = data.surfaces.Single();
            Assert.Equal(new[] { "1 2 3", "2 4 3" }, s.faces.Select(f => string.Join(" ", f.points)).ToArray());
        }

        [Fact]
        public void RainStationFitsTenReturnPeriods()
        {
            // LegPio.Stazione.Calculate / Calculate_min with ten return periods: no crash and the first period's a in slot 0.
            // Two years at 0.9 and 1.1 of h = 30 d^0.4 (d in hours): mean h is that law, so T = 1 (Kt 1) gives a 30, n 0.4
            LegPio.Stazione s = new LegPio.Stazione("S", 100);
            foreach (double f in new[] { 0.9, 1.1 })
            {
                Func<double, double> h = d => f * 30 * Math.Pow(d, 0.4);
                s.addAnno(2000, h(1), h(3), h(6), h(12), h(24), h(0.25), h(0.5), h(0.75), h(1));
            }
            double[] T = { 1, 2, 5, 10, 20, 25, 50, 100, 200, 500 };
            s.Calculate(T);
            s.Calculate_min(T);
            Assert.Equal(30, s.coeff_a[0], 6);
            Assert.Equal(0.4, s.coeff_n, 6);
            Assert.Equal(30, s.coeff_a_min[0], 6);
            Assert.True(s.coeff_a[9] > s.coeff_a[8] && s.coeff_a_min[9] > s.coeff_a_min[8]);
        }

        [Fact]
        public void RainLawPalermoDefaultsThenOneTract()
        {
            // VAPI Palermo with its documented defaults a1;n1;a2;n2;a3;n3 sets the three tracts; a single-tract law set afterwards
            // holds for every duration
            try
            {
                LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, 62, 0.65);
                LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.tVAPI.palermo, LegPio.getVAPIDefaultValues("Palermo"));
                Assert.Equal(new[] { 0.05, 0.35, 0.0416, 0.386, 0.03, 0.4 }, new[] { LegPio.a1, LegPio.n1, LegPio.a2, LegPio.n2, LegPio.a, LegPio.n });
                LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, 40, 0.5);
                Assert.Equal(40, LegPio.getCoeffA(3));
                Assert.Equal(0.5, LegPio.getCoeffN(3));
            }
            finally
            {
                LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, 62, 0.65);
                LegPio.a1 = 0.1; LegPio.n1 = 0.55; LegPio.a2 = 0.55; LegPio.n2 = 0.55; LegPio.tV = LegPio.tVAPI.napoli;
            }
        }

        [Fact]
        public void OpeningDischargeAndDetentionVolume()
        {
            // rectangular opening 1 x 0.5 m, mu 0.6, head 2 m: Q = 0.5 x 0.6 x sqrt(2 x 9.81 x 2) = 1.8792 m3/s;
            // Alfonsi-Orsi, tp 3600 s, tc 1800 s, Qp 2, Qu 1 m3/s: 7200 - 3600 - 1800 + 1800 x 1 / 2 = 2700 m3
            Assert.Equal(0.3 * Math.Sqrt(39.24), new LuceRett(1, 0.5, 0, 0.6).getQ(2), 9);
            Assert.Equal(2700, Laminazione.getVs_AlfonsiOrsi(3600, 1800, 2, 1), 9);
        }

        [Fact]
        public void HecRasGeometrySectionsAndScale()
        {
            // import of a section with its XS GIS Cut Line: the cut line is the station's cut line (not its cross section);
            // a rectangular reach of 100 m puts its three stations' cut lines at x 0, 50, 100; scale of bounds x 0-100, y 0-40 is 100
            string g01 = TempFile("fiume.g01");
            File.WriteAllLines(g01, new[] { "Geom Title=Geo", "Program Version=5.03", "",
                "River Reach=Serchio,Alto", "Reach XY= 2 ", "0 0 100 0", "",
                "Type RM Length L Ch R = 1 ,100 ,50,50,50", "XS GIS Cut Line=2", "50 -10 50 10", "" });
            HECRAS.Geom geom = new HECRAS.Geom("g01");
            using (StreamReader sr = new StreamReader(g01)) geom.import(sr);
            HECRAS.Geom.Station st = geom.stations.Single();
            Assert.Null(st.cross_section_coords);
            Assert.Equal(new[] { 50.0, -10, 50, 10 }, new[] { st.cut_line[0].x, st.cut_line[0].y, st.cut_line[1].x, st.cut_line[1].y });

            HECRAS.Geom rect = new HECRAS.Geom("g02");
            rect.addReachWithRectangularShape("R", "F", new[] { new point2D(0, 0), new point2D(100, 0) }, "", 5, 2, 0.01, 100, 0.03, 10);
            Assert.Equal(new[] { 0.0, 50, 100 }, rect.stations.Select(s => s.cut_line[1].x).ToArray());
            rect.setBounds(0, 100, 0, 40);
            Assert.Equal(100, rect.getScale());
        }

        [Fact]
        public void ChlorinationContactTankUsesItsOwnHeight()
        {
            // treatment plant (as NetworkJobTests3): chlorination contact tank 1.8 m high by default, mixing tank 1.5 m: Q 20 mc/h,
            // 20 min -> Vc 6.667 mc, Sc = 6.667 / 1.8 = 3.7037 mq (not / 1.5); the mixing height stays 1.5
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(5037, 1);
            imp.recalc("Tipo");
            ((csiDepMod)c).calculate(0);
            csiDepClorazione cl = imp.oClorazione;
            Assert.Equal(1.8, cl.Hcont, 9);
            Assert.Equal(1.5, cl.Hmisc, 9);
            Assert.Equal(20.0 / 60 * 20 / 1.8, cl.Scont_min, 6);
        }
    }
}
