using System;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // third part: networks, analysis and simulation, through the components and their objects
    public class NetworkJobTests3
    {
        [Fact]
        public void EpanetProjectImportsRunsAndLoadsTheResults()
        {
            // .epanet (test mode): importINP(examples/acquedotto.inp), run(0) writes the .inp, runs EPANET\epanet2d.exe
            // (a stand-in: demand = base demand, head = elevation), reads the .out and loads the .simul into the records (178):
            // 0:00-2:00 by 1:00 = 3 periods, J1 draws 2 l/s
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.epanet"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiTaskManager.test = false;
            csiEpanetProject p = (csiEpanetProject)c.getObject(comp.csiEpanet, 1);
            p.importINP(Path.Combine(Start.Root, "examples", "acquedotto.inp"));
            System.Globalization.CultureInfo host = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("it-IT");   // the host's locale: the .simul dates are dd/MM
            try { p.run(0); } finally { System.Threading.Thread.CurrentThread.CurrentCulture = host; }
            Assert.Contains("Esecuzione di Epanet con successo", Start.Texts(c));
            string simul = File.ReadAllText(Path.ChangeExtension(c.getActiveFileName(0), "simul"));
            Assert.Contains("#Numero di periodi di simulazione: 3", simul);
            Assert.Contains(";ActualDemand=2", simul);
            Assert.Equal(3 * (4 * 3 + 7 * 2), c.getDataCount(178));   // 3 periods x (4 values of 3 nodes + 7 of 2 pipes)
        }

        [Fact]
        public void TreatmentPlantSizesThePrimarySettling()
        {
            // .depura (test mode only): the plant type set (data changed: recalc("Tipo")) switches the units on and sizes them,
            // csiDepMod.calculate reports them. 1000 ab x 200 l/(ab d) x phi 0.8 / 24 = Qn 6.667 mc/h; primary settling in 2 tanks at
            // 0.4 m/h: S = 6.667 / (2 x 0.4) = 8.333 mq each, L = B = 2.887 m, H = (6.667 / 2) / 8.333 = 0.4 m, V = 3.333 mc
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(5037, 1);
            imp.recalc("Tipo");
            ((csiDepMod)c).calculate(0);
            Assert.Equal(6.6667, imp.Qn, 4);
            Assert.Equal(8.3333, imp.oSedimentazione1.Sup, 4);
            Assert.Equal(2.8868, imp.oSedimentazione1.Lung, 4);
            Assert.Equal(0.4, imp.oSedimentazione1.Alt, 6);
            Assert.Contains("#### SEDIMENTAZIONE PRIMARIA", Start.Texts(c));
            Assert.Contains("Volume di sedimentazione [mc]: 3.33333333333333", Start.Texts(c));
            // chlorination (k 3, dose 3 mg/l, 12 % solution, 15 days): Q = 3 x 6.667 = 20 mc/h x 3 g/mc = 60 g/h / 0.12 = 0.5 l/h;
            // 0.5 x 24 x 15 = 180 l x 1.2 = 216 l = 0.216 mc of storage
            Assert.Equal(0.216, imp.oClorazione.VStoc, 9);
            Assert.Contains("Volume di stoccaggio ipoclorito [mc]: 0.216", Start.Texts(c));
        }

        [Fact]
        public void MultiModelDomainIsCreatedFromItsFile()
        {
            // .condo ("Millesimi 3D", not in the default config: the gate stays, the test begins behind it):
            // createDomain(91 MultiModel, the driver name) must give the multi-model component (class csiMultiComponent)
            Start.Program(new appEvnoVoIdraulica());
            string file = Start.Copy("modules/WeltetiaStudio/models/default.condo");
            Assert.IsType<csiMultiComponent>(csiTaskManager.createDomainByFile(csiComponent.getTypeCsiFile(file), true, ""));
        }
    }
}
