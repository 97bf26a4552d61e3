using System.Globalization;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class ValvesSwmmSectionsAndSewerGenerationTests
    {
        [Fact]
        public void SwmmJunctionPondedAreaIsShownInSquareFeet()
        {
            // SWMM model (as SwmmEstimationBoreholeAndTimberTests); junction J1 with a ponded area of 10 mq shown with the
            // other unit system: 10 / 0.3048^2 = 107.64 ftsq (not 10 / 0.3048 = 32.81, a length conversion)
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.swmm"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiSwmmJunction j = csiSwmmJunction.add(c, "J1", 0, 0, "", "", 100, 2, 0, 0, 10);
            c.units.udm = "US";
            string shown = selneNorDoubleConverter.ConvertTo(j, "PondedArea");
            Assert.Equal(107.64, double.Parse(shown, CultureInfo.CurrentCulture), 2);
        }

        [Fact]
        public void SectionMeanRoughnessIsTheStricklerCoefficientOfEachFormula()
        {
            // getKm gives the Strickler coefficient as getKs does: Gauckler-Strickler with S = 70 gives 70 (not 1/70);
            // Manning-Strickler with n = 0.0125 gives 1/n = 80 (not 0.0125)
            sezIdr gs = new sezIdr("GS", sezIdr.TipoFormulaPL.GS, 70);
            Assert.Equal(70, gs.getKm(0), 9);
            Assert.Equal(gs.getKs(0, 0), gs.getKm(0), 9);
            sezIdr ms = new sezIdr("MS", sezIdr.TipoFormulaPL.MS, 0.0125);
            Assert.Equal(80, ms.getKm(0), 9);
            Assert.Equal(ms.getKs(0, 0), ms.getKm(0), 9);
        }

        [Fact]
        public void GeneratedSewerSegmentKeepsItsConnectionsAreaAndRunoffCoefficient()
        {
            // sewer network examples/rete.fgn; generate command with segment G1 (30 m, PVC DN400, 1 %), 12 connections,
            // draining area 2000 mq and runoff coefficient 0.5: the new collector G1 has those values (not 0), and the
            // network statistics count its 12 connections
            csiComponent c = Start.Rete();
            csiGeneraFognatura g = Start.AddOnce(c, new csiGeneraFognatura(c));
            g.X = 0; g.Y = 100; g.Direzione = 0;
            g.Nome1 = "G1"; g.Lunghezza1 = 30; g.Collettore1 = "PVC DN400"; g.Pendenza1 = 1;
            g.Utenze1 = 12; g.Ac1 = 2000; g.Phi1 = 0.5;
            Assert.True(Start.Run(g, "Genera"));
            csiCollettoreScarico tr = (csiCollettoreScarico)c.getObject(115, "Nome", "G1");
            Assert.NotNull(tr);
            Assert.Equal(new object[] { 12.0, 2000.0, 0.5 }, new object[] { tr.getVarD("Utenze"), tr.Ac, tr.Phi });
            Assert.Equal(12, c.calcStatisticheRete(false)[11], 9);
        }
    }
}
