using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // earthworks, the sewer branch: a profile stretch between two vertices of a collector of examples/rete.fgn
    public class EarthworksJobTests
    {
        [Fact]
        public void TrenchVolumesOfASewerProfileStretch()
        {
            // collector C1 (PVC DN400: D 0.4 m, pipe area pi 0.4^2/4 = 0.125664 m2), vertices (0,0) and (10,0) with cover z 1.0 / 1.5 m;
            // trench type S1: Bo 80 cm, walls at 45 deg (tan = 1), bedding 10, cover 20, base 10, binder 7, wear 3 cm.
            // Ground from the survey points P1 (0,0,10) and P3 (10,0,9.8): Qt 10 / 9.8; bottom Qfs = Qt - z - 0.4 - 0.1 = 8.5 / 7.8,
            // depth 1.5 / 2.0: Ascavo = (0.8 + 0.8 + 2 dy) dy / 2 = 3.45 / 5.6 -> Vscavo = (3.45 + 5.6) / 2 x 10 = 45.25 m3, no fill.
            // bedding (0.8 + 1.0) 0.1 / 2 = 0.09 -> 0.9 m3; pipe zone (1.0 + 1.8) 0.4 / 2 - 0.125664 = 0.434336 -> 4.34336 m3;
            // backfill from 0.7 m (width 2.2) up to rf = dy - 0.2 under the road layers: (2.2 + 0.8 + 2 rf) (rf - 0.7) / 2 = 1.68 / 3.63 -> 26.55 m3;
            // wear course (0.8 + 2 (rf + 0.17) + 0.8 + 2 dy) 0.03 / 2 = 0.1131 / 0.1431 -> 1.281 m3.
            // Before: getSezioneScavo(int) as an override was never chosen (calls went to the prog overload, which recursed),
            // and nothing handed the network its territory (csiEMTrasporto.territorio): no section, volumes 0
            csiComponent c = Start.Rete();
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "PVC DN400";
            tip.setVar("Forma2D", "Circolare piena;0.4");
            c.addNewObject(tip);
            csiTipo scavo = new csiTipo(c);
            scavo.createDataRow();
            scavo.setDefault();
            scavo.setVar("Nome", "S1");
            scavo.setVar("Categoria", "Sezioni scavo");
            scavo.setVar("Parametri", "Bo=80;beta=45;sp_usura=3;sp_binder=7;sp_base=10;sp_ricoprimento=20;sp_posa=10");
            c.addNewObject(scavo);
            csiPuntoTopografico.add(c, "P3", new point3D(10, 0, 9.8));
            csiCollettoreScarico c1 = (csiCollettoreScarico)c.getObject(115, 1);
            c1.TipologiaScavo = "S1";
            c1.saveCoords(0, new[] { new point3D(0, 0, 1.0), new point3D(10, 0, 1.5) });
            csiTrattoProfilo t = Start.AddObjectOnce(c, new csiTrattoProfilo(c));
            t.Link1 = c1.getLink(); t.Link1Pos = "1";
            t.Link2 = c1.getLink(); t.Link2Pos = "2";
            t.Lunghezza = 10;
            t.calcolaVolumi();
            Assert.Equal(3.45, t.AreaIni, 6);
            Assert.Equal(5.6, t.AreaEnd, 6);
            Assert.Equal(45.25, t.Vscavo, 6);
            Assert.Equal(0, t.Vriporto, 6);
            Assert.Equal(0.9, t.Vposa, 6);
            Assert.Equal(4.343363, t.Vrinfianco, 5);
            Assert.Equal(26.55, t.Vrinterro, 6);
            Assert.Equal(1.281, t.Vusura, 6);
        }
    }
}
