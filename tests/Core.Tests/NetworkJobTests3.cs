using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // family D (third part): networks, analysis and simulation, through the components and their objects
    public class NetworkJobTests3
    {
        static string[] Texts(csiComponent c)
        {
            return c.messages.Select(m => m.msg).ToArray();
        }

        [Fact]
        public void EpanetProjectImportsRunsAndLoadsTheResults()
        {
            // D7: .epanet (test mode): importINP(examples/acquedotto.inp), run(0) writes the .inp, runs EPANET\epanet2d.exe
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
            Assert.Contains("Esecuzione di Epanet con successo", Texts(c));
            string simul = File.ReadAllText(Path.ChangeExtension(c.getActiveFileName(0), "simul"));
            Assert.Contains("#Numero di periodi di simulazione: 3", simul);
            Assert.Contains(";ActualDemand=2", simul);
            Assert.Equal(3 * (4 * 3 + 7 * 2), c.getDataCount(178));   // 3 periods x (4 values of 3 nodes + 7 of 2 pipes)
        }
    }
}
