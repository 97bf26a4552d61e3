using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // networks, analysis and simulation, through the components and their objects as the program joins them
    public class NetworkJobTests
    {
        // water model: ACQ.1 is a licence feature the default config does not enable (the gate stays);
        // the test begins behind it, with the steps OpenCsiComponent takes once the domain is enabled
        static csiComponent Acq()
        {
            csiComponent c = Start.New("examples/rete.acq");
            try { c.Load(c.FileName, false); } catch (Exception) { } // as OpenCsiComponent: the data stays read
            return c;
        }

        static void Command(csiObject o, string title)
        {
            int action = o.getCommands()[title].cmd;
            o.ExecuteAction(null, action, 0, 0, "");
        }

        [Fact]
        public void SewerCheckFindsTheCollectorWithoutOutlet()
        {
            // Fognatura "Check rete" -> csiFgnNet action 2001 -> check(): C1 has no Recapito
            csiComponent c = Start.Rete();
            Command(c.getMainObject(), "Check rete");
            string[] m = Start.Texts(c);
            Assert.Contains("CollettoreScarico.C1: recapito non assegnato", m);
            Assert.Contains("ATTENZIONE CI SONO PROBLEMI DI MODELLO", m);
        }

        [Fact]
        public void SewerStatistics()
        {
            // calcStatisticheRete on rete.fgn: 2 manholes, 1 drop manhole of 0.5 m, 1 collector, Ac 5000, phi 0.6, Qmax 0.12
            double[] a = Start.Rete().calcStatisticheRete(false);
            Assert.Equal(2, a[4]);
            Assert.Equal(1, a[5]);
            Assert.Equal(0.5, a[10]);
            Assert.Equal(1, a[6]);
            Assert.Equal(5000, a[1]);
            Assert.Equal(0.6, a[9], 6);
            Assert.Equal(0.12, a[13], 6);
        }

        [Fact]
        public void WaterCheckAndCalculationNeedAnIntakeManhole()
        {
            // Acquedotto "Check" -> action 2001; "Calcolo" -> 2002 hands calculate to the host's process runner,
            // which a headless host runs itself: rete.acq has no intake (presa) manhole
            csiComponent c = Acq();
            c.ExecuteAction(c.getMainObject(), 2001, 0, 0, "Check rete");   // what Acquedotto's "Check" does (the command itself is not published)
            Assert.Contains("Non sono presenti pozzetti di presa", Start.Texts(c));
            ((csiAcqNet)c).calculate(0);
            Assert.Contains("Non sono presenti pozzetti di presa!", Start.Texts(c));
        }

        [Fact]
        public void SwmmProjectImportsRunsAndStoresTheSimulation()
        {
            // .swmm (test mode): importINP(examples/rete.inp) fills the model (fill carries only units and infiltration of
            // the options: the analysis period is set as a user does), run(0) writes the .inp, runs SWMM\swmm5.exe (a stand-in:
            // results all zero), reads the .out back and writes the .simul: 00:00-01:00 by 00:15 = 4 periods, period 4 at 00:45
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.swmm"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiTaskManager.test = false;
            csiSwmmProject p = (csiSwmmProject)c.getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
            p.importINP(Path.Combine(Start.Root, "examples", "rete.inp"));
            Assert.Equal(2, p.Conduits);
            csiSwmmOptions o = (csiSwmmOptions)c.getObject(csiDataStore.ObjTypes.csiSwmmOptions, 1);
            o.StartAnalysisTime = "00:00:00";
            o.EndAnalysisTime = "01:00:00";
            p.run(0);
            Assert.Contains("Execute SWMM successfull", Start.Texts(c));
            Assert.DoesNotContain(Start.Texts(c), m => m.StartsWith("Error"));   // the .simul loaded into the records (178)
            string simul = File.ReadAllText(Path.ChangeExtension(c.getActiveFileName(0), "simul"));
            Assert.Contains("#Numero links: 2", simul);
            Assert.Contains("#Numero di periodi di simulazione: 4", simul);
            Assert.Contains("-00:45:00;SwmmConduit.C2;Qo=0", simul);
        }
    }
}
