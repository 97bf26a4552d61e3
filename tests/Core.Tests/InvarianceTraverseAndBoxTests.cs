using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    public class InvarianceTraverseAndBoxTests
    {
        [Fact]
        public void InvarianceCheckFailsWhenTheRunoffExceedsTheTank()
        {
            // "Aggiorna" with the rainfall check: as InvarianceStorageVolumeAndOrifice, Wo = 130 m3;
            // phi = (0.9*6000 + 0.2*4000)/(6000 + 4000) = 0.62; hp = 50*1^0.5 = 50 mm, Vp = 0.05*10000 = 500 m3,
            // Ve = 500*0.62 = 310 m3, no outlet (Qo 0): Vlam = 310 m3 > Wo, so the tank is not verified
            csiComponent c = Start.Default("hydrocalc");
            csiCalcInvarianza o = Start.Add(c, new csiCalcInvarianza(c));
            o.St = 10000; o.AreeImp = 2000; o.SupAgr = 8000; o.SupImp = 6000; o.SupPerm = 4000; o.SupT = 6000; o.SupNT = 4000;
            o.VerificaSign = true; o.a = 50; o.n = 0.5; o.tp = 1;
            Assert.True(Start.Run(o, "Aggiorna"));
            Assert.Equal(0.62, o.phi, 9);
            Assert.Equal(310, o.Ve, 6);
            Assert.Equal(310, o.Vlam, 6);
            Assert.False(o.Verificato);
        }

        [Fact]
        public void TraverseWithoutInteriorVertices()
        {
            // csiCalcPoligonale.recalc (action 99) with no interior vertex: A(0,-100) P1(0,0) Pn(0,100) B(0,200),
            // one side P1-Pn of 100 and the two straight angles at P1 and Pn (200 gon) are the whole measurement set
            csiComponent c = Start.Calculator();
            csiCalcPoligonale p = Start.AddObject(c, new csiCalcPoligonale(c));
            p.EstA = 0; p.NordA = -100; p.EstP1 = 0; p.NordP1 = 0;
            p.EstPn = 0; p.NordPn = 100; p.EstB = 0; p.NordB = 200;
            p.Vertici = ""; p.Lati = "100"; p.Angoli = "200 200";
            p.ExecuteAction(null, 99, 0, 0, "");
            Assert.Equal(1, p.nLati);
            Assert.Equal(2, p.nAngoli);
            Assert.Equal("Calcolo eseguito con successo", p.Stato);
        }

        [Fact]
        public void BoxWithBottomChannelKeepsItsDiameterThroughTheTypology()
        {
            // the typology stores its 2D form as text: "Scatolare con fondello centrale;L;W;D;slope;thickness" (the default form
            // string holds the diameter, 0.5 in a 1 m box); reading the form and storing it back must keep D = 0.5
            csiComponent c = Start.GasPlant();
            csiTipologia t = Start.Add(c, new csiTipologia(c));
            t.Nome = "S1";
            t.setVar("Forma2D", csiForma2D.get("Scatolare con fondello centrale"));
            Assert.Equal(0.5, t.Forma2D.Diametro, 9);
            t.Forma2D = t.Forma2D;
            Assert.Equal(0.5, t.Forma2D.Diametro, 9);
        }
    }
}
