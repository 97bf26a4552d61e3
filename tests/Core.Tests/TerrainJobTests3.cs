using System.Collections.Generic;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // earthworks on a road model opened in test mode, as TerrainJobTests2 opens it for the vertical alignment.
    public class TerrainJobTests3
    {
        [Fact]
        public void FillAreasOfTwoSectionsThenVolumeByAverageEndAreas()
        {
            // road S1 (0,0)-(200,0) on flat ground at 100 (no surveyed points), grade line from 101 at +1 %;
            // section type T1: 7 m lane, 45 deg side slopes. "Ricalcola aree" at 0 m: fill 1 m -> (7+9)/2*1 = 8 m2;
            // at 100 m: fill 2 m -> (7+11)/2*2 = 18 m2. The stretch between them (L 100 m): Vriporto = (8+18)/2*100 = 1300 m3, Vscavo 0
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            csiTerritorio t = c.getTerritorio();
            t.quotaDefault = 100;
            t.createPoints();
            csiStrada s = Start.AddOnce(c, new csiStrada(c));
            s.Nome = "S1";
            s.SezioneTipo = "T1";
            s.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(200, 0, 0) });
            csiElementoTracciatoAltimetrico.add(c, s.getLinkName(), "livelletta", 0, 200, 101, 1, 0);
            csiSezioneStradale tipo = Start.AddOnce(c, new csiSezioneStradale(c));
            tipo.Nome = "T1";
            tipo.setLink(s.getLink(), "");
            csiElementoSezioneStradale.add(c, tipo.getLink(), "corsia", "", -3.5, 0, 7, 0, null);
            csiElementoSezioneStradale.add(c, tipo.getLink(), "scarpata", "sinistra", -3.5, 0, 0, 45, null);
            csiElementoSezioneStradale.add(c, tipo.getLink(), "scarpata", "destra", 3.5, 0, 0, 45, null);
            csiSezioneTracciato a = csiSezioneTracciato.add(c, "A", s.getLink(), 0, 20, 10, "T1", s.getLink());
            csiSezioneTracciato b = csiSezioneTracciato.add(c, "B", s.getLink(), 100, 20, 10, "T1", s.getLink());
            Assert.True(Start.Run(a, "Ricalcola aree"));
            Assert.True(Start.Run(b, "Ricalcola aree"));
            Assert.Equal(8, a.AreaRiporto, 6);
            Assert.Equal(18, b.AreaRiporto, 6);
            Assert.Equal(0, a.AreaScavo, 6);
            csiTrattoProfilo tr = Start.AddOnce(c, new csiTrattoProfilo(c, 0, false));
            tr.Link1 = a.getLink();
            tr.Link2 = b.getLink();
            tr.Lunghezza = 100;
            tr.calcolaVolumi();
            Assert.Equal(1300, tr.Vriporto, 6);
            Assert.Equal(0, tr.Vscavo, 6);
        }

        [Fact]
        public void OpenedModelTakesItsGroundLevelsFromItsOwnPoints()
        {
            // rete.fgn with a Territorio, saved and opened again after another terrain was in use: on load the territory
            // collects the model's points P1 (0,0,10), P2 (50,0,9.5), so the nearest level at (49,0) is 9.5
            csiComponent c = Start.Rete();
            Start.AddObjectOnce(c, new csiTerritorio(c));
            string f = System.IO.Path.Combine(Start.Dir(c), "terreno.fgn");
            c.Save(f);
            csiTerritorio.points = new List<point3D> { new point3D(49, 0, 100) };
            csiComponent d = Start.Open(f);
            Assert.Equal(9.5, d.getTerritorio().getZ(49, 0, uSdM.m, true), 6);
        }
    }
}
