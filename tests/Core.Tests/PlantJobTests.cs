using selbeZa;
using Xunit;

namespace Core.Tests
{
    // family G: building-services plants. The plant modules (.thermo, .gasflux, .meteor, .elektrico, .idrosan, .reflux, .camini)
    // stay behind their licence flags (appWeltetiaStudio's own config enables none of them, and no test mode opens them):
    // the tests start after the gate, on a component created as the task manager creates it, with the plant objects
    // registered and added through the component as the program does.
    public class PlantJobTests
    {
        static csiComponent Component()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.registerObjects();
            return c;
        }

        static T Add<T>(csiComponent c, T o) where T : csiObject
        {
            // as the component adds a new object: registered type, new row, defaults, addNewObject (which sends 99 "@create").
            // The module components whose getObject builds these types are not in the repo: the object is built by its constructor.
            c.registerObject(o);
            c.createDataSet();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return o;
        }

        [Fact]
        public void RadiatorElementCount()
        {
            // G3, selviRenCalorifero.recalc (action 99): Tm=(70+60)/2=65, DT=65-20=45
            // Qe = Q50*(DT/50)^n = 100*0.9^1.3 = 87.20 W; elements = trunc(1500/87.20)+1 = 18; Q = 87.20*18 = 1570 W; Lt = 80*18 = 1440 mm
            csiComponent c = Component();
            selviRenCalorifero r = Add(c, new selviRenCalorifero(c));
            r.Ta = 20; r.Te = 70; r.Tr = 60; r.Q50 = 100; r.n = 1.3; r.B = 80; r.Qamb = 1500;
            r.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(87, r.Qe);
            Assert.Equal(18, r.Elementi);
            Assert.Equal(1570, r.Q);
            Assert.Equal(1440, r.Lt, 6);
            Assert.Equal("Soddisfatta", r.Verifica);
        }
    }
}
