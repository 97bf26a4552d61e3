using System;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: the primary settling tank's weir check, radiators fed by collectors at different
    // temperatures, detention result times, anaerobic digester heat losses
    public class SettlingThermalDrywellAndDigesterTests
    {
        [Fact]
        public void PrimarySettlingWeirCheckWeighsTheFlowPerMetreOfWeir()
        {
            // primary settling: 1 tank 60 x 1 x 3 m, Qn 100 mc/h, surface load 2: 100/60 = 1.67 passes (Verifica1);
            // Qmax 500 mc/h over the two weirs across the 1 m width: 500/2 = 250 mc/m h, over the 200 of ImpDep's
            // primary settling check (the fifth check repeated the surface load result: "Verificato")
            csiComponent c = Start.Calculator(Start.Record);
            csiDepSedimentazionePrimaria p = Start.AddObject(c, new csiDepSedimentazionePrimaria(c));
            p.setVar("Qn", 100.0); p.setVar("Qmax", 500.0);
            p.Cis = 2; p.nVasche = 1; p.Lung = 60; p.Larg = 1; p.Alt = 3;
            Assert.True(p.recalc("Larg"));
            Assert.Equal("Verificato", p.Verifica1);
            Assert.Equal("Non verificato", p.Verifica5);
        }

        [Fact]
        public void RadiatorsTakeTheSupplyTemperatureOfTheirOwnCollector()
        {
            // generator 1 feeding collector C1 (supply 80 °C, return 70) and collector C2 (50 °C, 40), each with one branch
            // (4 m of 20 x 2 mm pipe) to a radiator of 10 elements of Q50 120 W, n 1.3, load 1000 W: "Verifica" gives each
            // radiator the power at its own collector's supply temperature, 1200 x ((Tm - DT/2 - 20)/50)^1.3 with
            // DT = 1000/1.163/G at its flow G (both took the last collector's temperature; before that, the collector,
            // being no plant element, stopped the scheme with an invalid cast)
            csiComponent c = Start.Library(Start.Host);
            StructuralJobTests6.Tipologia(c, "RAD", "Parametri", "Q50=120;n=1.3").setVar("Categoria", "Materiali.caloriferi");
            StructuralJobTests6.Tipologia(c, "TUB", "Forma2D", "Circolare cava;0.02;2");
            Start.Register(c, new csiImpiantoTermico(c), new csiGeneratoreCalore(c), new csiCollettoreTermico(c), new csiCalorifero(c), new csiDiramazioneTermico(c));
            csiImpiantoTermico it = Start.AddRegistered(c, new csiImpiantoTermico(c));
            Start.AddRegistered(c, new csiGeneratoreCalore(c));
            foreach (double tm in new[] { 80.0, 50 })
            {
                csiCollettoreTermico k = Start.AddRegistered(c, new csiCollettoreTermico(c));
                k.Nome = "C" + tm; k.Tm = tm; k.Tr = tm - 10;
                csiCalorifero r = Start.AddRegistered(c, new csiCalorifero(c));
                r.Tipologia = "RAD"; r.Qfab = 1000; r.Elementi = 10;
                csiDiramazioneTermico d = Start.AddRegistered(c, new csiDiramazioneTermico(c));
                d.Tipologia = "TUB"; d.lunghezza_calc = 4; d.Tipo = "mandata/ritorno"; d.Origine = k.getLinkName(); d.Recapito = r.getLinkName();
            }
            it.calculate(0);
            csiObject[] radiators = c.getObjects(csiFactory.TIPO_CALORIFERO);
            for (int i = 0; i < 2; i++)
            {
                double dt = 1000 / 1.163 / radiators[i].getVarD("Gcalc");
                Assert.Equal(1200 * Math.Pow((new[] { 80.0, 50 }[i] - dt / 2 - 20) / 50, 1.3), radiators[i].getVarD("Qcalc"), 6);
            }
        }

        [Fact]
        public void DetentionResultsUnderConstantInflowAreTimedInSeconds()
        {
            // the wells of SwmmPatternsDrywellAndChannelTests.SoakawayWellTakesTheLargestStoredVolume under constant inflow,
            // results every 5 min of a 20 min run: the rows are at 300, 600, 900 and 1200 s, that is 5 ... 20 min (the minutes
            // were written as seconds: 5 s, 0.083 min); so are the rows of a basin, an infiltration trench and a permeable
            // green area, whose constant inflow branches wrote them the same way
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazionePozzoPerdente o = Start.Add(c, new csiLaminazionePozzoPerdente(c));
            o.NumPozzi = 4; o.DiamPozzo = 2; o.zPozzo = 2; o.falda = 1; o.K = 100;
            csiLaminazioneInvaso b = Start.Add(c, new csiLaminazioneInvaso(c));
            b.FormaInvaso = "rettangolare"; b.LungInvaso = 5; b.LargInvaso = 2; b.HmaxInvaso = 2;
            b.Svuotamento = "stramazzo di tipo Bazin"; b.zSoglia = 10;
            csiLaminazioneTrinceaInfiltrante tr = Start.Add(c, new csiLaminazioneTrinceaInfiltrante(c));
            csiLaminazioneAreaVerdePermeabile a = Start.Add(c, new csiLaminazioneAreaVerdePermeabile(c));
            a.AreaPerm = 100;
            foreach (csiLaminazione l in new csiLaminazione[] { o, b, tr, a })
            {
                l.passo = 5; l.Ts = 20;
                l.TipoQe = "Portata costante"; l.Qe = 0.01; l.Te = 10;
                Assert.True(l.recalc("@calc"));
                Assert.Equal(new[] { 300.0, 600, 900, 1200 }, c.getObjects(612).Select(r => r.getVarD("t")).ToArray());
                Assert.Equal(new[] { 5.0, 10, 15, 20 }, c.getObjects(612).Select(r => r.getVarD("tm")).ToArray());
            }
        }

        [Fact]
        public void DigesterKeepsTheHeatLossTheUserSets()
        {
            // the digester of FluesDuctsDigesterAndDrainTests.DigesterEditedSizesGiveTheirSurfacesVolumesAndHeights set to
            // its defaults (heat loss 0.5), then the user sets the heat loss to 2: the recalculation keeps 2 (it was set back
            // to 0.5 on every recalculation)
            csiComponent c = Start.Calculator(Start.Record);
            csiDepDigestioneAnaerobica a = Start.AddObject(c, new csiDepDigestioneAnaerobica(c));
            a.setVar("Qfs", 400.0); a.setVar("Cfs", 2.0);
            a.Te = 35; a.tdet = 20;
            a.Dprim = 10; a.VminR = 800; a.Dsec = 8; a.VminRSec = 300;
            Assert.True(a.recalc("Dprim"));
            Assert.Equal(0.5, a.PerditeCalore);
            a.PerditeCalore = 2;
            Assert.True(a.ExecuteAction(null, 99, 0, 0, "PerditeCalore"));
            Assert.Equal(2, a.PerditeCalore);
        }
    }
}
