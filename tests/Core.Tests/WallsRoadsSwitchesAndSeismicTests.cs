using System.Collections.Generic;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: electric switches, seismic actions, excavation sections
    public class WallsRoadsSwitchesAndSeismicTests
    {
        [Fact]
        public void AddBipolarSwitchCreatesABipolarSwitch()
        {
            // "Aggiungi interruttore bipolare" with the quantity 1: one device of the switch category whose tipologia is the
            // bipolar "BIP-10A" (label "B"), not the single-pole "INT-10A"; "Aggiungi interruttore unipolare" still gives "INT-10A"
            csiComponent c = Start.Library(a => a.cmd == csiActionCommand.CSI_ACTION_SHOW_NUMBER_EDITOR
                ? new Dictionary<string, string> { { "numero", "1" } } : Start.Record(a));
            Start.Register(c, new csiCassettaElettrica(c));
            csiDispositivoElettrico d = Start.Add(c, new csiDispositivoElettrico(c));
            Assert.True(Start.Run(d, "Aggiungi interruttore bipolare"));
            csiDispositivoElettrico b = (csiDispositivoElettrico)c.getObjects(534).Last();
            Assert.Equal("BIP-10A", b.Tipologia);
            Assert.Equal(csiDispositivoElettrico._ListofCategoria[0], b.Tipo);
            Assert.True(Start.Run(d, "Aggiungi interruttore unipolare"));
            Assert.Equal("INT-10A", ((csiDispositivoElettrico)c.getObjects(534).Last()).Tipologia);
        }

        [Fact]
        public void SeismicSpectrumUsesTheUsersFo()
        {
            // soil A, T1 topography (S = 1), ag 2 m/s2, Tc* 0.3 s (Tc 0.3, Td = 4 x 2 / 9.81 + 1.6), height 16 m: T1 = 0.075 x 16^0.75 = 0.6 s,
            // q = 2.52; with Fo 2.5: Sd(T1) = ag S Fo / q x Tc / T1 = 2 x 2.5 / 2.52 x 0.5 = 0.992063 m/s2 (with the default 2.2: 0.873016);
            // W 1000 kN: Fh = 0.992063 x 1000 x 0.75 / 9.81 = 75.846 kN
            csiComponent c = Start.Library(Start.Record);
            csiCalcAzioniSisma s = Start.Add(c, new csiCalcAzioniSisma(c));
            s.ag = 2; s.Tc_star = 0.3; s.Fo = 2.5; s.Altezza = 16; s.W = 1000;
            Assert.True(s.ExecuteAction(null, 99, 0, 0, "Fo"));
            Assert.Equal(0.6, s.T1, 6);
            Assert.Equal(2 * 2.5 / 2.52 * 0.5, s.SdT1, 6);
            Assert.Equal(2 * 2.5 / 2.52 * 0.5 * 1000 * 0.75 / 9.81, s.Fh, 6);
        }

        [Fact]
        public void ExcavationSectionDrawnWhenTheTrenchTipologiaHasNoShape()
        {
            // collector C1 of examples/rete.fgn (PVC DN400, cover 1 m at vertex 1) with trench type S1 (Bo 80 cm, walls at 45 deg);
            // the trench tipologia "scavo.tipo" has no shape ("(non assegnato)"): the section at vertex 1 is drawn in the plan view,
            // its bottom from (0, 0) to (80, 0) and its wall from (0, 0) down to the right depth; before, a shape object was compared
            // with the string, so nothing was drawn
            csiComponent c = Start.Rete();
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "PVC DN400";
            tip.setVar("Forma2D", "Circolare piena;0.4");
            c.addNewObject(tip);
            csiTipologia none = new csiTipologia(c);
            none.createDataRow();
            none.setDefault();
            none.Nome = "scavo.tipo";
            none.setVar("Forma2D", "(non assegnato)");
            c.addNewObject(none);
            csiTipo scavo = new csiTipo(c);
            scavo.createDataRow();
            scavo.setDefault();
            scavo.setVar("Nome", "S1");
            scavo.setVar("Categoria", "Sezioni scavo");
            scavo.setVar("Parametri", "Bo=80;beta=45;sp_usura=3;sp_binder=7;sp_base=10;sp_ricoprimento=20;sp_posa=10");
            c.addNewObject(scavo);
            csiCollettoreScarico c1 = (csiCollettoreScarico)c.getObject(115, 1);
            c1.TipologiaScavo = "S1";
            c1.saveCoords(0, new[] { new point3D(0, 0, 1.0), new point3D(10, 0, 1.5) });
            csiSezioneScavo s = Start.AddObjectOnce(c, new csiSezioneScavo(c));
            s.Link = c1.getLink();
            s.LinkPos = "1";
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(s.getLink());
            s.draw(new csiDrawMode { cadView = (IEdsCADView)view.GetTransparentProxy() });
            string[] lines = view.Calls.Where(m => m.MethodName == "addLine")
                .Select(m => string.Join(";", m.InArgs.Take(4).Select(a => ((double)a).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
            Assert.Contains("0;0;80;0", lines);
            Assert.Contains(lines, l => l.StartsWith("0;0;-"));
        }
    }
}
