using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // fifth part: the radiant panel on a component created behind the modules' licence gate, as PlantJobTests3 sets it up
    // (edsApp builds the types the component has no case for; the test is the host and runs the processes it is handed).
    public class PlantJobTests5
    {
        [Fact]
        public void RadiantPanelSizedFromItsTypology()
        {
            // panel P1 (load 1400 W, typology RP20) "Dimensiona" hands load and typology to the calculator; the user enters
            // Rs = 1 m2K/W, Tm = 40 C, dT = 7.5 C, S = 20 m2, La = 5 m, Ta = Ts = 20 C; the data change recalculates:
            // typology: Rt = 0.1, Interasse 20 cm; q = Qmin - Qmax*(dT-5)/5 at Tm = 40: 80 - 10*0.5 = 75 W/m2; Q = 75*20 = 1500 W >= 1400
            // Tu: (40-Tu)/ln(20/(Tu-20)) = 7.5 -> Tu = 21.756 (bisection to 0.2 %); Tp = 20 + (75/8.92)^(1/1.1) = 26.9284 C
            // Qt = (Tm-Tu)*G*1.16 = Q*(1 + 1/10.8 + Rt/Rs) (Ta = Ts) = 1500*1.192593 = 1788.889 W; L = 5 + 20/0.20 = 105 m
            csiComponent c = Start.Library(Start.Calculate);
            csiTipologia rp = new csiTipologia(c);
            rp.createDataRow();
            rp.setDefault();
            rp.Nome = "RP20";
            rp.setVar("Categoria", "Materiali.pannelli_radianti");
            rp.setVar("Parametri", "Rt=0.1;De=17;Di=13;Interasse=20;Qmin=60#70#80#90#100;Qmax=10#10#10#10#10");
            c.addNewObject(rp);
            csiPannelloRadiante p = Start.Add(c, new csiPannelloRadiante(c));
            p.Qfab = 1400; p.Tipologia = "RP20";
            csiCalcPannelloRadiante cal = Start.Add(c, new csiCalcPannelloRadiante(c));
            Assert.True(p.ExecuteAction(null, p.getCommands()["Dimensiona"].cmd, 0, 0, ""));
            Assert.Equal(1400, cal.Qamb, 6);
            cal.Rs = 1; cal.Tm = 40; cal.dT = 7.5; cal.Superficie = 20; cal.La = 5; cal.Ta = 20; cal.Ts = 20;
            cal.ExecuteAction(null, 99, 0, 0, "Rs");
            Assert.Equal(0.1, cal.Rt, 9);
            Assert.Equal(75, cal.q, 9);
            Assert.Equal(1500, cal.Q, 6);
            Assert.InRange(cal.Tu, 21.72, 21.79);
            Assert.Equal(26.9284, cal.Tp, 4);
            Assert.Equal(1788.889, cal.Qt, 3);
            Assert.Equal(105, cal.L, 9);
            Assert.Equal("Soddisfatta", cal.Verifica);
        }
    }
}
