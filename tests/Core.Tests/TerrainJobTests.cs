using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // topography, terrain and roads, through the calculator and territory objects as the program joins them:
    // a calculator file's component (createDomainByFile + registerObjects), objects added through it, data changed = action 99.
    // TopographyTests already covers the clothoid engine and the forward intersection.
    public class TerrainJobTests
    {
        [Fact]
        public void ResectionPothenot()
        {
            // csiCalcPothenot.recalc: A=(-100,100), B=(0,100), C=(100,100) seen from P=(0,0):
            // APB = BPC = 45 deg = 50 gon -> P=(0,0)
            csiComponent c = Start.Calculator();
            csiCalcPothenot p = Start.AddObject(c, new csiCalcPothenot(c));
            p.EstA = -100; p.NordA = 100; p.EstB = 0; p.NordB = 100; p.EstC = 100; p.NordC = 100;
            p.BAP = 50; p.ABP = 50;
            p.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(0, p.EstP, 6);
            Assert.Equal(0, p.NordP, 6);
        }

        [Fact]
        public void TriangleFromThreeSides()
        {
            // csiCalcTriangolo.recalc, input "AB,BC,AC" = 3, 4, 5: B = 100 gon (right angle),
            // cosA = (25+9-16)/30 = 0.6 -> A = 53.130 deg = 59.0334 gon; area = 3*4/2 = 6, perimeter 12
            csiComponent c = Start.Calculator();
            csiCalcTriangolo t = Start.AddObject(c, new csiCalcTriangolo(c));
            t.Input = "AB,BC,AC";
            t.AB = 3; t.BC = 4; t.AC = 5;
            t.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(100, t.AngoloB, 6);
            Assert.Equal(59.0334, t.AngoloA, 4);
            Assert.Equal(6, t.Area, 6);
            Assert.Equal(12, t.Perimetro, 6);
        }

        [Fact]
        public void RoadParametersByCategory()
        {
            // csiCalcParametriStradali setters: category C -> first setting "Extraurbano C1": speeds 60..100 km/h,
            // design speed (60+100)/2 = 80, max gradient 7 %
            csiComponent c = Start.Calculator();
            csiCalcParametriStradali p = Start.AddObject(c, new csiCalcParametriStradali(c));
            p.Tipo = Strade._ListofTipoStrada[2];
            Assert.Equal("Extraurbano C1", p.Ambito);
            Assert.Equal(80, p.Vp);
            Assert.Equal(7, p.Imax);
        }

        [Fact]
        public void LatLonToUtm()
        {
            // csiCalcConversioniGeo.recalc("@calc"): 45 N, 9 E lies on zone 32's central meridian (band T):
            // E = 500000, N = k0 * meridian arc(45 deg) = 0.9996 * 4984944.38 = 4982950.40
            csiComponent c = Start.Calculator();
            csiCalcConversioniGeo g = Start.AddObject(c, new csiCalcConversioniGeo(c));
            g.Trasformazione = "WGS84.LatLon->UTM";
            g.WGS84_Lat = 45; g.WGS84_Lon = 9;
            g.ExecuteAction(null, 99, 0, 0, "@calc");
            Assert.Equal(500000, g.WGS84_E, 2);
            Assert.Equal(4982950.40, g.WGS84_N, 1);
            Assert.Equal("32T", g.WGS84_Zone);
        }

        [Fact]
        public void SexagesimalAngleConverted()
        {
            // csiCalcConversioniAngoli.recalc: 30°30'45" = 30 + (45/60 + 30)/60 = 30.5125 deg = 33.90278 gon
            csiComponent c = Start.Calculator();
            csiCalcConversioniAngoli a = Start.AddObject(c, new csiCalcConversioniAngoli(c));
            a.Tipo = "Sessagesimali";
            a.Valore = "30°30'45\"";
            a.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(30.5125, a.Sessadecimali, 6);
            Assert.Equal(33.902778, a.Centesimali, 5);
        }

        [Fact]
        public void TopographicPolygonOnSurveyedPoints()
        {
            // csiPoligonaleTopografica.add on surveyed points (csiPuntoTopografico) of a 10 m square:
            // the polygon takes the points' names; (5,5) lies inside, (15,5) outside
            csiComponent c = Start.Calculator();
            point3D[] pts = { new point3D(0, 0, 0), new point3D(10, 0, 0), new point3D(10, 10, 0), new point3D(0, 10, 0) };
            for (int i = 0; i < pts.Length; i++)
                csiPuntoTopografico.add(c, "V" + (i + 1), pts[i]);
            csiPoligonaleTopografica p = csiPoligonaleTopografica.add(c, pts);
            Assert.Equal("V1 V2 V3 V4", p.Punti);
            Assert.True(p.isPointInternal(new point3D(5, 5, 0)));
            Assert.False(p.isPointInternal(new point3D(15, 5, 0)));
        }
    }
}
