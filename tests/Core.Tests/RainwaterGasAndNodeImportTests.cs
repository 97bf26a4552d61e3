using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class RainwaterGasAndNodeImportTests
    {
        [Fact]
        public void RainwaterManholeTakesCollectorAndDownpipeFlowsInLitres()
        {
            // "Verifica" as RainwaterPlantFlowsToTheFinalManhole: hp 72 mm/h, 0.02 l/s per m2; P1 (100 m2) -> PZ1 -> K1 -> PZ2,
            // P2 (50 m2) straight into PZ2, PZ2 -> K2 -> PZ3 (the outlet): K1 carries 2 l/s (0.002 m3/s), so PZ2 takes 2 + 1 = 3 l/s
            csiComponent c = Start.Library(Start.Host);
            c.FileName = Path.Combine(Path.GetTempPath(), "rainwatergas.meteor");
            csiImpiantoScaricoAcqueMeteoriche imp = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            imp.hp = 72; imp.C = 1; imp.Cr = 1; imp.GradoRiempPluviali = "0.33"; imp.GradoRiempCollettori = "0.70";
            csiPozzettoFogna pz1 = Start.Add(c, new csiPozzettoFogna(c)), pz2 = Start.Add(c, new csiPozzettoFogna(c)), pz3 = Start.Add(c, new csiPozzettoFogna(c));
            pz1.Nome = "PZ1"; pz2.Nome = "PZ2"; pz3.Nome = "PZ3";
            csiPluviale p1 = Start.Add(c, new csiPluviale(c)), p2 = Start.Add(c, new csiPluviale(c));
            p1.SupAccessoria = 100; p1.Recapito = pz1.getLinkName();
            p2.SupAccessoria = 50; p2.Recapito = pz2.getLinkName();
            csiCollettoreScarico k1 = Start.Add(c, new csiCollettoreScarico(c)), k2 = Start.Add(c, new csiCollettoreScarico(c));
            k1.Nome = "K1"; k2.Nome = "K2";
            k1.Origine = pz1.getLinkName(); k1.Recapito = pz2.getLinkName();
            k2.Origine = pz2.getLinkName(); k2.Recapito = pz3.getLinkName();
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(0.002, k1.Qo, 9);
            Assert.Equal(3, pz2.Qe, 6);
        }

        [Fact]
        public void NodeImportReadsDotDecimalsOnAnItalianMachine()
        {
            // node import (Nome;X;Y;TipoVincolo) of a file with dot decimals, on a machine with the Italian culture:
            // N2 lies at 4.5, 1.25 (not 45, 125)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "rainwatergas.capriata"));
            Start.Register(c, new csiNodoStruttura(c), new csiCaricoNodoStruttura(c));
            string file = Path.Combine(Path.GetTempPath(), "rainwatergas_nodi.csv");
            File.WriteAllText(file, "Nome;X;Y;TipoVincolo\nN1;0;0;11\nN2;4.5;1.25;01\n");
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                Assert.True(csiComponent.loadExternalData(c, 3234, file));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
            csiObject n2 = c.getObject(3234, "Nome", "N2");
            Assert.Equal(4.5, n2.getVarD("X"), 6);
            Assert.Equal(1.25, n2.getVarD("Y"), 6);
            File.Delete(file);
        }

        [Fact]
        public void GasPlantWithCalculationErrorsIsNotCalculated()
        {
            // "Verifica" on the plant of GasBranchPressureDropThroughThePlant whose branch D1 leads to no user:
            // the calculation records the error, so the plant is not flagged as calculated (the report asks before printing)
            csiComponent c = Start.GasPlant();
            csiImpiantoGas imp = Start.Add(c, new csiImpiantoGas(c));
            imp.Gas = "Metano";
            imp.setVar("Modalita", "Modello");
            csiConsegnaGas c1 = Start.Add(c, new csiConsegnaGas(c));
            c1.Nome = "C1"; c1.H = 20; c1.setPoint(0, new point3D(0, 0, 0));
            csiPozzettoGas j1 = Start.Add(c, new csiPozzettoGas(c));
            j1.Nome = "J1"; j1.setPoint(0, new point3D(10, 0, 0));
            csiRaccordoGas r1 = Start.Add(c, new csiRaccordoGas(c));
            r1.Nome = "R1"; r1.setPoint(0, new point3D(10, 0, 0));
            csiCondottaGas t1 = Start.Add(c, new csiCondottaGas(c));
            t1.Nome = "T1"; t1.Origine = c1.getLinkName(); t1.Recapito = j1.getLinkName(); t1.Tipologia = "G20"; t1.lunghezza_calc = 10;
            csiDiramazioneGas d1 = Start.Add(c, new csiDiramazioneGas(c));
            d1.Nome = "D1"; d1.Origine = r1.getLinkName(); d1.Tipologia = "G20"; d1.lunghezza_calc = 2;
            Start.Run(imp, "Verifica");
            Assert.Contains(c.messages, m => m.tipo == csiObjectMsgLink.Tipo.error && m.msg.Contains("nella diramazione: D1"));
            Assert.False(imp.Calcolato);
        }

        [Fact]
        public void ConditionWithDoubleEquals()
        {
            // report condition "{IF Document.Author==Rossi THEN ...}": the double equals sign compares like the single one
            csiComponent c = Start.Library(Start.Host);
            c.DocumentAuthor = "Rossi";
            csiParser p = new csiParser(c);
            Assert.True(p.parse_condition("Document.Author==Rossi"));
            Assert.True(p.parse_condition("Document.Author=Rossi"));
            Assert.False(p.parse_condition("Document.Author==Bianchi"));
        }
    }
}
