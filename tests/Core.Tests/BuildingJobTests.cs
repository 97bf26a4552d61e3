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

        static void Register(csiComponent c, params csiObject[] protos)
        {
            foreach (csiObject o in protos)
                if (c.getCsiTypeByName(o.objectName()) <= 0)
                    c.registerObject(o);
            c.createDataSet();
        }

        [Fact]
        public void UnitCommercialSurfaceFromItsRooms()
        {
            // issue 26: unit U1 (ornament coefficient 0.3 entered) with Soggiorno 24, Camera 16, Bagno 6, Balcone 10 m2, each surface
            // entered (data changed: the room's SupComm). The unit's "Commerciale", as its editor asks it (calc):
            // main 24 + 16 and secondary 6 at 1, ornament 10 x 0.3, walls 0 -> 49
            csiComponent c = Model(92, Start.Copy("modules/WeltetiaStudio/models/default.costr"));
            Register(c, new csiUnitaImmobiliare(c), new csiVano(c));
            csiUnitaImmobiliare u = Start.AddRegistered(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1"; u.CoeffOrnamento = 0.3;
            foreach (var x in new[] { ("Soggiorno", 24.0), ("Camera", 16.0), ("Bagno", 6.0), ("Balcone", 10.0) })
            {
                csiVano v = csiVano.add(c, x.Item1, "P1", null, x.Item1, "", "U1");
                v.SupVano = x.Item2;
                v.ExecuteAction(null, 99, 0, 0, "SupVano");
            }
            Assert.Equal(49, u.calc(u, "SupComm", 0), 6);
        }
    }
}
