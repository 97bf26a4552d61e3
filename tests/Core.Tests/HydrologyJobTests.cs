using selbeZa;
using Xunit;

namespace Core.Tests
{
    // family E: hydrology and hydraulics calculators, on the hydraulic calculator file (.hydrocalc, a library file that
    // appWeltetiaStudio's own config opens) as the host opens it; the calculator objects are registered on the component
    // and added through it as the program adds a new object, then run through their commands (ExecuteAction).
    public class HydrologyJobTests
    {
        static csiComponent Component()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc"));
            Assert.NotNull(c);
            return c;
        }

        static T Add<T>(csiComponent c, T proto) where T : csiObject
        {
            // as the component adds a new object: clone of the registered object, new row, defaults
            c.registerObject(proto);
            c.createDataSet();
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        static bool Run(csiObject o, string command)
        {
            return o.ExecuteAction(null, o.getCommands()[command].cmd, 0, 0, "");
        }

        [Fact]
        public void InvarianceStorageVolumeAndOrifice()
        {
            // E3 "Aggiorna": phiAnte = 0.9*2000 + 0.2*8000 = 3400, phiPost = 0.9*6000 + 0.2*4000 = 6200
            // Ws = 50*(6200/3400)^(1/0.52) - 15*0.6 - 50*0.4 = 50*3.1751 - 9 - 20 = 129.75 m3/ha; W = 129.75 on 1 ha, Wo = 130
            // Qmax = 10 l/s/ha * 1 ha = 10 l/s; Amax = 1000*10/(0.6*sqrt(19.62*1)) = 3762.7 mm2; Dmax = sqrt(4*3762.7/pi) = 69.22 mm
            csiComponent c = Component();
            selviRenInvarianza o = Add(c, new selviRenInvarianza(c));
            o.St = 10000; o.AreeImp = 2000; o.SupAgr = 8000; o.SupImp = 6000; o.SupPerm = 4000; o.SupT = 6000; o.SupNT = 4000;
            o.Qamm = 10; o.hmax = 1;
            Assert.True(Run(o, "Aggiorna"));
            Assert.Equal(129.75, o.Ws, 2);
            Assert.Equal(130, o.Wo, 6);
            Assert.Equal(69.22, o.Dmax, 2);
        }
    }
}
