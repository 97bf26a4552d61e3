using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class DesignCalculatorsTests
    {
        static csiComponent Building()
        {
            // a building model (.costr) behind its licence gate, loaded as BuildingJobTests loads it
            string file = Start.Copy("modules/WeltetiaStudio/models/default.costr");
            csiComponent c = Start.Gated(Start.Program(new appWeltetiaStudio()), 92, file, Start.Host);
            c.Load(file, true);
            return c;
        }

        [Fact]
        public void UnitMainSurfaceAndFloorsFromItsRooms()
        {
            // unit U1: Camera 16 and WC 4 m2 on P1, Soggiorno 20 m2 on P2. The WC is a secondary room only:
            // main 16 + 20 = 36 (not 40), secondary 4; the unit lies on two floors (not three, its number of rooms)
            csiComponent c = Building();
            Start.Register(c, new csiPiano(c), new csiUnitaImmobiliare(c), new csiVano(c));
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiPiano.add(c, "P2", null, 3, 2.7, 0);
            csiUnitaImmobiliare u = Start.AddRegistered(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1";
            foreach (var x in new[] { ("Camera", "P1", 16.0), ("WC", "P1", 4.0), ("Soggiorno", "P2", 20.0) })
            {
                csiVano v = csiVano.add(c, x.Item1, x.Item2, null, x.Item1, "", "U1");
                v.SupVano = x.Item3;
                v.ExecuteAction(null, 99, 0, 0, "SupVano");
            }
            Assert.True(Start.Run(u, "Aggiorna vani e superfici"));
            Assert.Equal(new[] { 36, 4.0 }, new[] { u.SupPrincipale, u.SupSecondaria }.Select(d => Math.Round(d, 6)));
            Assert.Equal(2, u.getNPiani());
        }

        [Fact]
        public void InvarianceMinimumVolumeFollowsCoefficientP()
        {
            // a .invarianza file: one draining area of 10000 mq, Phi 0.5, area A: Vmin = 1 ha * 0.5 * 800 mc/ha * P;
            // P set to 1 gives 400 mc, then P 2 gives 800 mc (the stored Vmin kept the value of the P before)
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"), "lotto.invarianza");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            csiComponent c = Start.Library(Start.Host, file);
            csiAreaColante area = Start.Add(c, new csiAreaColante(c));
            area.setVar("Superficie", 10000); area.setVar("Phi", 0.5);
            csiVerificaInvarianzaLombardia inv = Start.Add(c, new csiVerificaInvarianzaLombardia(c));
            inv.Livello = csiVerificaInvarianzaLombardia._ListofLivelloCriticità[0];
            inv.Cp = 1;
            Assert.Equal(400, inv.getVarD("Vmin"), 6);
            inv.Cp = 2;
            Assert.Equal(800, inv.getVarD("Vmin"), 6);
        }

        [Fact]
        public void RigidPipeFrenchMethodReportsItsVerdict()
        {
            // a rigid pipe (De 500 mm, wall 50 mm, cover 2 m in a 1 m trench) checked with the French method: the free-surface
            // pipe reports its verdict (it showed an empty text), the pressure pipe (3 bar) both verdicts (it showed "Non disponibile")
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc"));
            csiVerificaStaticaTubo v = Start.AddRegistered(c, new csiVerificaStaticaTubo(c));
            v.ComportamentoStatico = "Condotta rigida";
            v.MetodoCalcolo = "Normativa francese";
            v.diametro = 500; v.spessore = 50; v.ModuloE = 30000; v.psTubazione = 25;
            v.Et = 5; v.phi = 30; v.ps = 18; v.Hr = 2; v.Bo = 1; v.beta = 0; v.Hw = 0; v.AmpiezzaAppoggio = "120°";
            v.TipoCondotta = "Condotta a pelo libero";
            Assert.True(v.recalc("Hr"));
            Assert.Contains(v.Verifica, new[] { "soddisfatta", "non soddisfatta" });
            v.TipoCondotta = "Condotta in pressione";
            v.Pe = 30;
            Assert.True(v.recalc("Pe"));
            Assert.StartsWith("Verifica " + v.VerificaSL + "-Pressione " + v.VerificaPress, v.Verifica);
            Assert.NotEqual("", v.VerificaSL);
        }

        [Fact]
        public void ClothoidShiftAndShortTangentAtAGivenTau()
        {
            // clothoid A 100, R 200 at tau = L^2 / 2A^2 = 0.125 (L 50): the shift is y - R(1 - cos tau) = 0.52054 and the short
            // tangent y / sin tau = 16.69 (it was 599.7); A back from R and that shift is 100 (it was 105.0)
            Clotoide k = new Clotoide(100, 200);
            k.calc(0.125, 10, false);
            Assert.Equal(k.P.y - 200 * (1 - Math.Cos(0.125)), k.DR, 9);
            Assert.Equal(0.52054, k.DR, 5);
            Assert.Equal(k.P.y / Math.Sin(0.125), k.Tk, 1);
            Assert.Equal(100, Clotoide.getA_DR(200, k.DR), 3);
        }

        [Fact]
        public void ResidentialEnergyLimitInterpolatedByDegreeDaysAndShapeRatio()
        {
            // 700 degree-days lie between 601 (8.5 | 36 kWh/m2) and 900 (12.8 | 48): 8.5 + 4.3 * 99/299 = 9.92375 at S/V 0.2,
            // 36 + 12 * 99/299 = 39.97324 at S/V 0.9; S/V 0.55 lies halfway: 24.94849 (it gave 12.8 and the fixed midpoint)
            Assert.Equal(9.92375, Dlg311.getEpi_limiteResid(700, 0.2), 5);
            Assert.Equal(39.97324, Dlg311.getEpi_limiteResid(700, 0.9), 5);
            Assert.Equal(24.94849, Dlg311.getEpi_limiteResid(700, 0.55), 5);
        }

        [Fact]
        public void ThrustBlocksAndSoilStressUnderAGravityBlock()
        {
            // blocks from 0.1 to 0.3 m every 0.1 m are three (the last one fell out); a block of 50 kN on 2 x 1 m with no
            // reaction loads the soil with 50 / 2 = 25 kPa at both edges (its weight was multiplied by 25)
            Assert.Equal(3, BloccoAncoraggio.getBlocks(0.1, 0.3, 0.1).Length);
            Assert.Equal(new[] { 25, 25.0 }, BloccoAncoraggio.calcSigmaTerrenoBloccoGravità(0, 2, 1, 50));
        }

        [Fact]
        public void BroadCrestedWeirUsesTheGivenCoefficient()
        {
            // mu 0.35, b 2 m, h 0.5 m: Q = 0.35 * 2 * sqrt(2g) * 0.5^1.5 (it used 0.385 whatever the coefficient)
            Assert.Equal(0.35 * 2 * Math.Sqrt(2 * 9.81) * Math.Pow(0.5, 1.5), Foronomia.calcQStramazzoLargaSoglia(0.35, 2, 0.5), 3);
        }

        [Fact]
        public void MultilineTextConverterShowsAnEmptyValue()
        {
            // a multiline property holding null is shown as an empty string (it threw)
            Assert.Equal("", new edsMultilineStringConverter().ConvertTo(null, null, null, typeof(string)));
        }
    }
}
