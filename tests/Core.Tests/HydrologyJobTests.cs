using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // hydrology and hydraulics calculators, on the hydraulic calculator file (.hydrocalc, a library file that
    // appWeltetiaStudio's own config opens) as the host opens it; the calculator objects are registered on the component
    // and added through it as the program adds a new object, then run through their commands (ExecuteAction).
    public class HydrologyJobTests
    {
        [Fact]
        public void InvarianceStorageVolumeAndOrifice()
        {
            // "Aggiorna": phiAnte = 0.9*2000 + 0.2*8000 = 3400, phiPost = 0.9*6000 + 0.2*4000 = 6200
            // Ws = 50*(6200/3400)^(1/0.52) - 15*0.6 - 50*0.4 = 50*3.1751 - 9 - 20 = 129.75 m3/ha; W = 129.75 on 1 ha, Wo = 130
            // Qmax = 10 l/s/ha * 1 ha = 10 l/s; Amax = 1000*10/(0.6*sqrt(19.62*1)) = 3762.7 mm2; Dmax = sqrt(4*3762.7/pi) = 69.22 mm
            csiComponent c = Start.Default("hydrocalc");
            csiCalcInvarianza o = Start.Add(c, new csiCalcInvarianza(c));
            o.St = 10000; o.AreeImp = 2000; o.SupAgr = 8000; o.SupImp = 6000; o.SupPerm = 4000; o.SupT = 6000; o.SupNT = 4000;
            o.Qamm = 10; o.hmax = 1;
            Assert.True(Start.Run(o, "Aggiorna"));
            Assert.Equal(129.75, o.Ws, 2);
            Assert.Equal(130, o.Wo, 6);
            Assert.Equal(69.22, o.Dmax, 2);
        }

        [Fact]
        public void RoofPitchesScreedsAndDownpipes()
        {
            // on a 10 x 8 m building (cm) whose roof floor has the same outline
            csiComponent c = Start.Default("hydrocalc");
            point3D[] outline = { new point3D(0, 0, 0), new point3D(1000, 0, 0), new point3D(1000, 800, 0), new point3D(0, 800, 0) };
            Start.Add(c, new csiEdificio(c)).saveCoords(0, outline);
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiFaldaTetto(c));
            c.registerObject(new csiMassettoPendenza(c));
            c.createDataSet();
            csiPiano.add(c, "Copertura", outline, 0, 0, 0);
            csiImpiantoScaricoAcqueMeteoriche impianto = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            impianto.hp = 180; impianto.GradoRiempPluviali = "0.33";
            csiCalcPluviali pluviali = Start.Add(c, new csiCalcPluviali(c));
            Start.Add(c, new csiProgettoCopertura(c));
            csiProgettoCopertura tetto = (csiProgettoCopertura)c.getObject(6231, 1);
            tetto.Piano = "Copertura"; tetto.GeometriaFalde = "a 2 falde"; tetto.hColmo = 200; tetto.lCornicione = 50; tetto.hGronda = 0;

            // "Genera falde": lY = 800 + 2*50 = 900 from y = -50; eaves at y = -50 and 850, ridge at y = -50 + 450 = 400, z = 200
            Assert.True(Start.Run(tetto, "Genera falde"));
            Assert.Equal(2, c.getDataCount(432));
            point3D[] f1 = c.getObject(432, 1).loadCoords(0), f2 = c.getObject(432, 2).loadCoords(0);
            Assert.Equal(new[] { -50.0, -50, 400, 400 }, System.Array.ConvertAll(f1, p => p.y));
            Assert.Equal(new[] { 0.0, 0, 200, 200 }, System.Array.ConvertAll(f1, p => p.z));
            Assert.Equal(new[] { 400.0, 400, 850, 850 }, System.Array.ConvertAll(f2, p => p.y));

            // "Genera massetti" 2 x 2: the pitches go, 4 screeds of 1000/2 x 800/2 = 500 x 400 cm
            tetto.nMassettiX = 2; tetto.nMassettiY = 2;
            Assert.True(Start.Run(tetto, "Genera massetti"));
            Assert.Equal(0, c.getDataCount(432));
            Assert.Equal(4, c.getDataCount(431));
            for (int i = 1; i <= 4; i++)
            {
                point3D[] m = c.getObject(431, i).loadCoords(0);
                Assert.Equal(500, m[1].x - m[0].x, 6);
                Assert.Equal(400, m[2].y - m[1].y, 6);
            }

            // "Calcolo pluviali": Superficie = 1000*800 cm2 / 10000 = 80 m2, r = 180/3600 = 0.05 l/s m2, filling 0.33,
            // diameter 100 (none set); Qtot = 80 * 0.05 = 4 l/s
            Assert.True(Start.Run(tetto, "Calcolo pluviali"));
            Assert.Equal(80, pluviali.Superficie, 6);
            Assert.Equal(0.05, pluviali.r, 6);
            Assert.Equal(0.33, pluviali.Riempimento, 6);
            Assert.Equal(100, pluviali.Diametro, 6);
            Assert.Equal(4, pluviali.Qtot, 6);
        }
    }
}
