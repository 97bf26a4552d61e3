using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // building models (.costr) and condominiums (.condo): neither domain is enabled by the default licence, so the test starts
    // behind the gate with the steps OpenCsiComponent takes (Start.Gated, then Load); the test is the host: it opens the building
    // files the condominium asks for in the same way and runs the processes it is handed. Rooms, units and thousandths tables are
    // the file's types, registered as the user's objects need them.
    public class BuildingJobTests
    {
        static csiComponent Model(int code, string file)
        {
            csiComponent c = Start.Gated(Start.Program(new appWeltetiaStudio()), code, file, Host);
            c.Load(file, true);
            return c;
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSI_MODEL_OPEN)
            {
                a.component.newComponent = Start.Gated(csiTaskManager.app, 92, a.filename, Host);
                a.component.newComponent.Load(a.filename, true);
                return new Dictionary<string, string>();
            }
            if (a.cmd == csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS) { a.ep(); return new Dictionary<string, string>(); }
            return csiConsoleCommandManager.handleCommand(a);
        }

        [Fact]
        public void UnitCommercialSurfaceFromItsRooms()
        {
            // unit U1 (ornament coefficient 0.3 entered) with Soggiorno 24, Camera 16, Bagno 6, Balcone 10 m2, each surface
            // entered (data changed: the room's SupComm). The unit's "Commerciale", as its editor asks it (calc):
            // main 24 + 16 and secondary 6 at 1, ornament 10 x 0.3, walls 0 -> 49
            csiComponent c = Model(92, Start.Copy("modules/WeltetiaStudio/models/default.costr"));
            Start.Register(c, new csiUnitaImmobiliare(c), new csiVano(c));
            csiUnitaImmobiliare u = Start.AddRegistered(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1"; u.CoeffOrnamento = 0.3;
            foreach (var x in new[] { ("Soggiorno", 24.0), ("Camera", 16.0), ("Bagno", 6.0), ("Balcone", 10.0) })
            {
                csiVano v = csiVano.add(c, x.Item1, "P1", null, x.Item1, "", "U1");
                v.SupVano = x.Item2;
                v.ExecuteAction(null, 99, 0, 0, "SupVano");
            }
            Assert.Equal(49, u.calc(u, "SupComm", 0), 6);
            // "Aggiorna vani e superfici" stores the unit's surfaces from its rooms, then the unit price: 98000 / 49 = 2000
            u.Prezzo = 98000;
            Assert.True(Start.Run(u, "Aggiorna vani e superfici"));
            Assert.Equal(new[] { 40, 6, 10, 49, 2000.0 }, new[] { u.SupPrincipale, u.SupSecondaria, u.SupOrnamento, u.SupComm, u.Pu }.Select(d => System.Math.Round(d, 6)));
        }

        [Fact]
        public void UnitCommercialSurfaceAfterItsCoefficientChanges()
        {
            // unit U2 (240000, ornament 0.35, service 0.25), eight rooms; Terrazzo turned into a Balcone (its SupComm at 0.35),
            // then the ornament coefficient set to 0.5: "Aggiorna vani e superfici" recomputes the rooms at the unit's coefficients:
            // main 28 + 12 + 14 = 54, secondary 7 + 5 = 12, ornament (8 + 6) x 0.5 = 7, service 10 x 0.25 = 2.5 -> 75.5 (not 73.4);
            // 240000 / 75.5 = 3178.81
            csiComponent c = Model(92, Start.Copy("modules/WeltetiaStudio/models/default.costr"));
            Start.Register(c, new csiUnitaImmobiliare(c), new csiVano(c));
            csiUnitaImmobiliare u = Start.AddRegistered(c, new csiUnitaImmobiliare(c));
            u.Nome = "U2"; u.Prezzo = 240000; u.CoeffOrnamento = 0.35; u.CoeffServizio = 0.25;
            foreach (var x in new[] { ("Soggiorno", 28.0), ("Cucina", 12.0), ("Camera", 14.0), ("Bagno", 7.0), ("Corridoio", 5.0), ("Loggia", 8.0), ("Cantina", 10.0), ("Terrazzo", 6.0) })
            {
                csiVano v = csiVano.add(c, x.Item1, "P1", null, x.Item1, "", "U2");
                v.SupVano = x.Item2;
                v.ExecuteAction(null, 99, 0, 0, "SupVano");
            }
            csiVano t = (csiVano)c.getObject(407, "Nome", "Terrazzo");
            t.Tipo = "Balcone";
            t.ExecuteAction(null, 99, 0, 0, "Tipo");
            u.CoeffOrnamento = 0.5;
            Assert.True(Start.Run(u, "Aggiorna vani e superfici"));
            Assert.Equal(new[] { 75.5, 3178.81 }, new[] { System.Math.Round(u.SupComm, 6), System.Math.Round(u.Pu, 2) });
        }

        [Fact]
        public void CondominiumBuildingsAndThousandths()
        {
            // a new condominium adds PalazzinaA and PalazzinaB on a lot of four vertices: each gets its .costr (copy of
            // EdsDIR\models\default.costr) and a Modelli row; with a fence (explored in the Costruzioni domain) and a reference in each
            // building, makeElements and makeReferences give both.
            // "Calcola" (table A, room coefficients): U1 Camera 30 m2 and Balcone 25 m2, U2 Cantina 10 m2, each with the code's
            // use coefficient (Camera 1, Balcone 0.6, Cantina 0.5) as CoeffGlobale (a full condominium skips the check that sets it):
            // virtual areas 30, 15, 5 of 50 -> 600, 300, 100 thousandths
            csiMultiComponent c = (csiMultiComponent)Model(91, Start.Copy("modules/WeltetiaStudio/models/default.condo"));
            // PalazzinaB on its own lot; each saved building keeps its lot in its territory (the template's), relative to
            // its first vertex: A (100,200) (120,200) (120,215) (100,215) -> (0,0) (20,0) (20,15) (0,15);
            // B (130,200) (155,200) (155,218) (130,218) -> (0,0) (25,0) (25,18) (0,18)
            foreach (var (b, x0, y0, w, h) in new[] { ("PalazzinaA", 100.0, 200.0, 20.0, 15.0), ("PalazzinaB", 130.0, 200.0, 25.0, 18.0) })
            {
                point3D[] lot = { new point3D(x0, y0, 0), new point3D(x0 + w, y0, 0), new point3D(x0 + w, y0 + h, 0), new point3D(x0, y0 + h, 0) };
                csiModel m = c.addBuildMod(b, b, lot);
                Assert.True(File.Exists(m.getPath()));
                csiComponent building = m.getComponent();
                Assert.Equal(new[] { 0, 0, w, 0, w, h, 0, h }, building.getTerritorio().loadCoords(0).SelectMany(p => new[] { p.x, p.y }).ToArray());
                Start.AddRegistered(building, new csiReference(building)).setVar("Nome", "Ingresso");
                Start.AddRegistered(building, new csiRecinzione(building)).setVar("Nome", "Muro" + b);
            }
            c.makeElements(c, "", true);
            Assert.Equal(new[] { "Recinzione.MuroPalazzinaA", "Recinzione.MuroPalazzinaB" }, c.getObjects(csiObject.OT_ELEMENT).Select(e => e.getVarS("Nome")).ToArray());
            c.makeReferences(c, "", true);
            Assert.Equal(new[] { "Riferimento.Ingresso", "Riferimento.Ingresso" }, c.getObjects(csiObject.OT_ELEMENT).Select(e => e.getVarS("Nome")).ToArray());

            Start.Register(c, new csiPiano(c), new csiVano(c), new csiUnitaImmobiliare(c), new csiTabellaTabMil(c), new csiVanoTabMil(c), new csiUnitaTabMil(c));
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiTabellaTabMil a = Start.AddOnce(c, new csiTabellaTabMil(c));
            a.Nome = "A"; a.Tipo = "Proprietà"; a.CoeffUnità = false; a.CoeffVano = true; a.Attiva = true;
            foreach (string n in new[] { "U1", "U2" })
            {
                csiUnitaImmobiliare u = Start.AddOnce(c, new csiUnitaImmobiliare(c));
                u.Nome = n; u.Tabelle = "A";
            }
            foreach (var x in new[] { ("U1", "Camera", 30.0, 1.0), ("U1", "Balcone", 25.0, 0.6), ("U2", "Cantina", 10.0, 0.5) })
            {
                csiVano v = csiVano.add(c, x.Item2, "P1", null, x.Item2, "", x.Item1);
                v.SupVano = x.Item3; v.CoeffGlobale = x.Item4;
            }
            Start.Run(Start.AddOnce(c, new csiCalcoloTabMil(c)), "Calcola");
            csiVanoTabMil[] vani = c.getObjects(GEO.tabMillesimiVano).Cast<csiVanoTabMil>().ToArray();
            Assert.Equal(new[] { 600.0, 300.0, 100.0 }, vani.Select(v => System.Math.Round(v.Millesimi, 6)).ToArray());
        }
    }
}
