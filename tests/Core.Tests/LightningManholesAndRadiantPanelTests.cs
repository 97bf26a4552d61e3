using System;
using System.IO;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class LightningManholesAndRadiantPanelTests
    {
        [Fact]
        public void LightningInternalSystemUsesTheWithstandVoltageValueAndItsRow()
        {
            // a .fulm component behind its gate (as StructuralJobTests5); internal system with UW 1,5 kV:
            // KS4 = 1/1.5 = 0.6667 (not 1/1); UW 6 kV: PLI of a TLC line (no line: type 0) = row 5 = 0.04 (not index 6, out of range)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.handleCommand = Start.Calculate;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            csiImpiantoInternoRF imp = Start.Add(c, new csiImpiantoInternoRF(c));
            imp.UW = csiImpiantoInternoRF._ListofUw[1];
            Assert.Equal(1 / 1.5, imp.cKS4, 9);
            imp.UW = csiImpiantoInternoRF._ListofUw[4];
            Assert.Equal(0.04, imp.calcPLI(), 9);
            Assert.Equal(1d / 6, imp.cKS4, 9);
            // its line 1, shielded and bonded with a 3 ohm/km shield: PLD of UW 6 kV, 1 < Rs <= 5 = 0.1 (not 1: line not found)
            csiLineaRF line = Start.Add(c, new csiLineaRF(c));
            line.Numero = 1;
            line.Lb = line.Ls = true;
            line.Lrs = 3;
            imp.Linea = 1;
            Assert.Equal(0.1, imp.calcPLD(), 9);
        }

        [Fact]
        public void WaterManholesExportedAreImportedBack()
        {
            // a water network's manholes saved to a file (export) and loaded again (import): the same manholes come back,
            // with their function, position (drawing units of 100 per m) and head or flow
            csiComponent c = Start.New("examples/rete.acq");
            csiPozzettoAcquedotto.add(c, "P0", 1250, 300, 90.5, "presa", 100, 0);
            csiPozzettoAcquedotto.add(c, "P1", 10000, 0, 88, "erogazione", 0, 2.5);
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N") + ".csv");
            csiObject proto = c.getObject(csiEntities.csiPozzettoAcquedotto, 0);
            Assert.True(proto.saveExternalData(file, ""));
            Assert.True(proto.loadExternalData(file));
            Assert.Equal(2, c.getDataCount(csiEntities.csiPozzettoAcquedotto));
            csiPozzettoAcquedotto p0 = (csiPozzettoAcquedotto)c.getObject(csiEntities.csiPozzettoAcquedotto, 1);
            csiPozzettoAcquedotto p1 = (csiPozzettoAcquedotto)c.getObject(csiEntities.csiPozzettoAcquedotto, 2);
            Assert.Equal(new object[] { "P0", "presa", 1250.0, 300.0, 90.5, 100.0 }, new object[] { p0.Nome, p0.Funzione, p0.X, p0.Y, p0.Z, p0.H });
            Assert.Equal(new object[] { "P1", "erogazione", 10000.0, 0.0, 88.0, 2.5 }, new object[] { p1.Nome, p1.Funzione, p1.X, p1.Y, p1.Z, p1.Q });
            File.Delete(file);
        }

        [Fact]
        public void RadiantPanelWithoutResistanceOrPipeSpacingIsNotCalculated()
        {
            // radiant panel calculation (as PlantJobTests5) on a typology with pipe spacing 0: Rs still 0 and then
            // spacing 0 are errors (recalc false), and no pressure loss is computed from an infinite length L = La + S/0
            csiComponent c = Start.Library(Start.Calculate);
            csiTipologia rp = new csiTipologia(c);
            rp.createDataRow();
            rp.setDefault();
            rp.Nome = "RP0";
            rp.setVar("Categoria", "Materiali.pannelli_radianti");
            rp.setVar("Parametri", "Rt=0.1;De=17;Di=13;Interasse=0;Qmin=60#70#80#90#100;Qmax=10#10#10#10#10");
            c.addNewObject(rp);
            csiCalcPannelloRadiante cal = Start.Add(c, new csiCalcPannelloRadiante(c));
            cal.setVar("Tipologia", "RP0");
            cal.Tm = 40; cal.dT = 7.5; cal.Superficie = 20; cal.La = 5; cal.Ta = 20; cal.Ts = 20;
            Assert.False(cal.recalc("Rs"));
            cal.Rs = 1;
            Assert.False(cal.recalc("Rs"));
            Assert.Equal(0, cal.DY);
        }
    }
}
