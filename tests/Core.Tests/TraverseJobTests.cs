using selbeZa;
using Xunit;

namespace Core.Tests
{
    public class TraverseJobTests
    {
        [Fact]
        public void TraverseClosedOnKnownPoints()
        {
            // csiCalcPoligonale.recalc (action 99) -> Topo.calcPoligonaleApertaVincolata, gon, bearings from north clockwise
            // A(0,-100) P1(0,0) V1(100,0) V2(100,100) Pn(200,100) B(150,50); true bearings 0, 100, 0, 100, 250
            // readings (clockwise back->fore = next - prev + 200): 300 100 300 350, the first read 0.004 too much; sides 100 100 100, the first read 100.06
            // bearings 0+α-200: 100.004 0.004 100.004 250.004; known Pn->B = atan2(-50,-50) = -150 -> ea = 400.004 mod 400 = 0.004
            // i-th bearing minus i*0.004/4: 100.003 0.002 100.001 250
            // sides: (100.06*cos(0.003 gon), -100.06*sin(0.003 gon)) = (100.0599999, -0.0047152); (100*sin(0.002 gon), 100) = (0.0031416, 100); (100, -0.0015708)
            // end at (200.0631415, 99.9937140): ex = 0.0631415, ey = -0.0062860, a third of them off each side:
            // V1 = (100.0599999 - 0.0210472, -0.0047152 + 0.0020953) = (100.0389527, -0.0026199)
            // V2 = V1 + (0.0031416 - 0.0210472, 100 + 0.0020953) = (100.0210472, 99.9994754)
            csiComponent c = Start.Calculator();
            csiCalcPoligonale p = Start.AddObject(c, new csiCalcPoligonale(c));
            p.EstA = 0; p.NordA = -100; p.EstP1 = 0; p.NordP1 = 0;
            p.EstPn = 200; p.NordPn = 100; p.EstB = 150; p.NordB = 50;
            p.Vertici = "V1 V2"; p.Lati = "100.06 100 100"; p.Angoli = "300.004 100 300 350";
            p.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal("Calcolo eseguito con successo", p.Stato);
            Assert.Equal(0.004, p.ea, 9);
            Assert.Equal(0.0631415, p.ex, 5);
            Assert.Equal(-0.0062860, p.ey, 6);
            tPoint[] t = p.tCoordinate;
            Assert.Equal(6, t.Length);
            Assert.Equal(100.0389527, t[2].x, 6);
            Assert.Equal(-0.0026199, t[2].y, 6);
            Assert.Equal(100.0210472, t[3].x, 6);
            Assert.Equal(99.9994754, t[3].y, 6);
            Assert.Equal(200, t[4].x, 9);
        }

        [Fact]
        public void ForwardIntersectionPastTwoHundredGonAfterATraverse()
        {
            // the traverse leaves tAngle's wrap as it found it: A(0,0) B(100,-100): AB 150 gon, +100 at A -> AP 250 gon,
            // 50 at B -> right angle at P, AP = 141.42*sin(50)/sin(50) = 141.42 -> P = (-100,-100) (wrapped at 200 gon it fell at (100,100))
            csiComponent c = Start.Calculator();
            csiCalcPoligonale p = Start.AddObject(c, new csiCalcPoligonale(c));
            p.EstB = 100; p.Vertici = "V1"; p.Lati = "50 50"; p.Angoli = "200 200 200";
            p.ExecuteAction(null, 99, 0, 0, "");
            csiCalcIntersezioneInAvanti i = Start.AddObject(c, new csiCalcIntersezioneInAvanti(c));
            i.EstA = 0; i.NordA = 0; i.EstB = 100; i.NordB = -100; i.BAP = 100; i.ABP = 50;
            Assert.True(i.recalc(""));
            Assert.Equal(-100, i.EstP, 6);
            Assert.Equal(-100, i.NordP, 6);
        }
    

        [Fact]
        public void LateralIntersectionAndTrilaterationOffTheAxis()
        {
            // lateral: A(1000,2000) B(1300,2100), 40 gon at A, 90 at P: AB 316.228 at 79.517 gon, angle at B 70 gon,
            // AP = 316.228*sin(70)/sin(90) = 285.273 at 119.517 gon -> P(1271.97, 1913.91)
            csiComponent c = Start.Calculator();
            csiCalcIntersezioneLaterale l = Start.AddObject(c, new csiCalcIntersezioneLaterale(c));
            l.EstA = 1000; l.NordA = 2000; l.EstB = 1300; l.NordB = 2100; l.BAP = 40; l.ABP = 90;
            Assert.True(l.recalc(""));
            Assert.Equal(1271.97, l.EstP, 2);
            Assert.Equal(1913.91, l.NordP, 2);
            // trilateration: A(10,20) B(70,100), AB = 100 along 53.13 deg, AP 60, BP 80: angle at A 53.13 deg to the right -> P(70,20)
            csiCalcTrilaterazione t = Start.AddObject(c, new csiCalcTrilaterazione(c));
            t.EstA = 10; t.NordA = 20; t.EstB = 70; t.NordB = 100; t.AP = 60; t.BP = 80;
            Assert.True(t.recalc(""));
            Assert.Equal(70, t.EstP, 6);
            Assert.Equal(20, t.NordP, 6);
        }
}
}
