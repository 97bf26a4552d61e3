using System.Globalization;
using System.Threading;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest faults of the built twins, on plain input
    public class GasThermalWallAndPolylineTests
    {
        [Fact]
        public void GasRiserInAProjectWithNoFloorsLeavesTheUsersPressure()
        {
            // "Verifica" as PlantJobTests4.GasBranchPressureDropThroughThePlant, with a riser M1 from joint J1 and no floors
            // defined: the riser adds no stretch (no floor to climb), U1 keeps 20 - 0.38118 = 19.61883 mbar
            csiComponent c = Start.GasPlant();
            csiImpiantoGas imp = Start.Add(c, new csiImpiantoGas(c));
            imp.Gas = "Metano";
            imp.setVar("Modalita", "Modello");
            csiConsegnaGas c1 = Start.Add(c, new csiConsegnaGas(c));
            c1.Nome = "C1"; c1.H = 20; c1.setPoint(0, new point3D(0, 0, 0));
            csiPozzettoGas j1 = Start.Add(c, new csiPozzettoGas(c));
            j1.Nome = "J1"; j1.setPoint(0, new point3D(10, 0, 0));
            csiRaccordoGas r1 = Start.Add(c, new csiRaccordoGas(c));
            r1.Nome = "R1"; r1.setPoint(0, new point3D(10, 0, 0));
            csiUtenzaGas u1 = Start.Add(c, new csiUtenzaGas(c));
            u1.Nome = "U1"; u1.Qn = 19.081; u1.setPoint(0, new point3D(10, 2, 0));
            csiCondottaGas t1 = Start.Add(c, new csiCondottaGas(c));
            t1.Nome = "T1"; t1.Origine = c1.getLinkName(); t1.Recapito = j1.getLinkName(); t1.Tipologia = "G20"; t1.lunghezza_calc = 10;
            csiDiramazioneGas d1 = Start.Add(c, new csiDiramazioneGas(c));
            d1.Nome = "D1"; d1.Origine = r1.getLinkName(); d1.Recapito = u1.getLinkName(); d1.Tipologia = "G20"; d1.lunghezza_calc = 2;
            csiColonnaMontanteGas m1 = Start.Add(c, new csiColonnaMontanteGas(c));
            m1.Nome = "M1"; m1.Origine = j1.getLinkName(); m1.Tipologia = "G20"; m1.setPoint(0, new point3D(10, 0, 0));
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(19.61883, u1.getVarD("Pr"), 5);
        }

        [Fact]
        public void ThermalZoneSurfaceToVolumeIsTheDispersingSurfaceOverTheVolume()
        {
            // dispersing element of 300 m2, floor area 100 m2, gross volume 1000 m3: S/V = 300/1000 = 0.3
            csiComponent c = Start.Calculator(Start.Record);
            Start.AddObject(c, new csiElementoDisperdente(c)).Superficie = 300;
            csiZonaTermica z = Start.AddObject(c, new csiZonaTermica(c));
            z.GG = 2000; z.Apav = 100; z.Vlordo = 1000;
            Assert.Equal(0.3, z.SV, 6);
        }

        [Fact]
        public void RetainingWallSeismicCoefficientsUnderTheItalianLocale()
        {
            // the program targets the Italian locale (comma decimals): beta 0.38 stays 0.38, so Kh at SLV is the one
            // computed under the invariant culture
            csiComponent c = Start.Calculator(Start.Record);
            csiNTC18SismaMuri s = Start.AddObject(c, new csiNTC18SismaMuri(c));
            s.ag_SLV = 0.2; s.ag_SLD = 0.1;
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            double kh, khIt;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                s.Beta_SLV = "0.38";
                kh = s.getVarD("Kh_SLV");
                Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                s.Beta_SLV = "0.38";
                khIt = s.getVarD("Kh_SLV");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
            Assert.True(kh > 0);
            Assert.Equal(kh, khIt, 6);
        }

        [Fact]
        public void SteelFloorKmodFollowsTheLoadDuration()
        {
            // NTC18 Tab. 4.4.IV, service class 1, medium-term load: kmod = 0.8
            csiComponent c = Start.Calculator(Start.Record);
            csiSezioneSolaioAcciaio s = Start.AddObject(c, new csiSezioneSolaioAcciaio(c));
            s.ClasseServizio = NTC18._ListofClasseServizio[0];
            s.DurataCarico = "Media";
            Assert.Equal(0.8, s.getKmod(), 6);
        }

        [Fact]
        public void PolylinePointByProgressiveOnASlopedLineAndAtItsEnd()
        {
            // vertices (0,0,0) (300,0,400) (600,0,400): the progressives (3D in the 2D flag's call, as getProg counts them)
            // are 0, 500, 800; progressive 650 lies 150 past the second vertex: x = 450; progressive 800 is the end point
            csiComponent c = Start.Calculator(Start.Record);
            csiCondotta p = new csiCondotta(c);
            p.coords = new[] { new point3D(0, 0, 0), new point3D(300, 0, 400), new point3D(600, 0, 400) };
            Assert.Equal(450, csiRappresentazioneMultiLinea.getPointByProg(p, 650, false).x, 6);
            point3D end = csiRappresentazioneMultiLinea.getPointByProg(p, 800, false);
            Assert.Equal(600, end.x, 6);
            Assert.Equal(400, end.z, 6);
        }
    }
}
