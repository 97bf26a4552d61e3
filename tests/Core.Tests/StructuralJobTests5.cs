using selbeZa;
using Xunit;

namespace Core.Tests
{
    // lightning-risk files (.fulm) stay behind their licence flag: the tests start after the gate, on a
    // component created as the task manager creates it, the objects registered and added through the component
    public class StructuralJobTests5
    {
        static csiComponent Component()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.handleCommand = Start.Calculate;
            c.subComponents.Add(new edsApp(c));   // builds the types the component has no case for
            c.registerObjects();
            return c;
        }

        [Fact]
        public void LightningRiskR1OfAnOutdoorZone()
        {
            // "Calcola": NG = 4 /km2 year, isolated structure (CD = 1) 20 x 10 x 10 m, no LPS (Pb = 1), 10 people;
            // Ad = 20*10 + 6*10*(20+10) + 9*pi*10^2 = 4827.43 m2, Nd = 4*4827.43e-6 = 0.0193097 /year;
            // outdoor zone: 10 people all year (8760 h) on grass (rt = 0.01), no measures (PTA = 1): Pa = 1,
            // LA = 0.01*0.01*10/10*8760/8760 = 1e-4: R1 = Nd*Pa*LA = 1.93097e-6 <= 1e-5 tolerable; R2, R3 none; R4 0 (no animals)
            csiComponent c = Component();
            Start.Add(c, new csiRischiRF(c));
            csiStrutturaRF s = Start.Add(c, new csiStrutturaRF(c));
            s.NG = 4; s.CD = csiStrutturaRF._ListofPosizione[2]; s.L = 20; s.W = 10; s.H = 10; s.Pb = csiStrutturaRF._ListofPb[0];
            s.R1nt = 10; s.R1t = 1e-5;
            csiZonaEsternaRF z = Start.Add(c, new csiZonaEsternaRF(c));
            z.Descrizione = "Giardino"; z.R1nz = 10; z.R1tz = 8760; z.rt = csiZonaEsternaRF._ListofTipoPavimento[0];
            Assert.True(s.ExecuteAction(null, s.getCommands()["Calcola"].cmd, 0, 0, ""));
            Assert.Equal(0.0193097, s.Nd, 7);
            Assert.Equal(1.93097e-6, s.R1, 11);
            Assert.Equal("SI", s.verR1);
            Assert.Equal("-", s.verR2);
            Assert.Equal(4, c.getDataCount(589));   // one risk record per R1..R4
        }

        [Fact]
        public void LightningRiskR2OfAnInternalZone()
        {
            // "Calcola": the structure above (Nd = 0.0193097 /year, Pb = 1) serving 400 users, tolerable R2 1e-3; an internal
            // zone serving 100 of them, no protection measures (rp = 1), ordinary fire risk (rf = 0.01), gas/water/power service
            // lost (LF = 0.1), no installations: RB = Nd*Pb*rp*rf*LF*100/400 = 0.0193097*0.01*0.1*0.25 = 4.82743e-6 = R2 <= 1e-3
            csiComponent c = Component();
            Start.Add(c, new csiRischiRF(c));
            csiStrutturaRF s = Start.Add(c, new csiStrutturaRF(c));
            s.NG = 4; s.CD = csiStrutturaRF._ListofPosizione[2]; s.L = 20; s.W = 10; s.H = 10; s.Pb = csiStrutturaRF._ListofPb[0];
            s.R1nt = 10; s.R2nt = 400; s.R2t = 1e-3;
            csiZonaInternaRF z = Start.Add(c, new csiZonaInternaRF(c));
            z.Descrizione = "Uffici"; z.R2nz = 100; z.rp = csiZonaInternaRF._ListofRidMP[1]; z.rf = csiZonaInternaRF._ListofRidRI[4];
            z.R2Lf = csiZonaInternaRF._ListofRisDanni[0];
            Assert.True(s.ExecuteAction(null, s.getCommands()["Calcola"].cmd, 0, 0, ""));
            Assert.Equal(4.82743e-6, s.R2, 11);
            Assert.Equal("SI", s.verR2);
        }
    }
}
