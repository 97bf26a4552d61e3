using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class IncomeEstimateAndNodeImportTests
    {
        static csiComponent Component(string ext)
        {
            return Start.Library(Host, Path.Combine(Path.GetTempPath(), "incomeestimate" + ext));
        }

        static Dictionary<string, string> Host(csiActionCommand a)
        {
            Start.Requests.Add(a);
            if (a.cmd == csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS) { a.ep(); return new Dictionary<string, string>(); }
            if (a.cmd == csiActionCommand.CSI_POPUP_QUERY) return new Dictionary<string, string> { { "Query", "1" } };
            return csiConsoleCommandManager.handleCommand(a);
        }

        [Fact]
        public void SuccessfulIncomeEstimateReportsNoErrors()
        {
            // "Calcola stima", capitalisation of income over 2 years at r = 0.05 (value 110,000): the discount rate and the
            // total net income are information, not errors
            csiComponent c = Component(".stima");
            Start.Register(c, new csiFlussoAnnuale(c), new csiUnitaImmobiliare(c), new csiTerritorio(c), new csiEdificio(c), new csiCoefficienteUnitaStiImm(c),
                new csiCoefficienteTerritorioStiImm(c), new csiCoefficienteEdificioStiImm(c), new csiCoefficienteVanoStiImm(c));
            Start.AddOnce(c, new csiUnitaImmobiliare(c)).Nome = "U1";
            csiProgettoStiImm p = Start.AddOnce(c, new csiProgettoStiImm(c));
            p.Metodo = csiProgettoStiImm._ListofMetodo[2];
            p.UnitàImmobiliare = "U1"; p.Durata = 2; p.saggio_r = 0.05;
            Start.Run(p, "Flussi finanziari");
            ((csiFlussoAnnuale)c.getObject(3055, 1)).Flusso = 10500;
            ((csiFlussoAnnuale)c.getObject(3055, 2)).Flusso = 110250;
            Start.Run(p, "Calcola stima");
            Assert.Equal(110000, p.Valore, 6);
            Assert.Equal(0, c.getCountMessages(csiObjectMsgLink.Tipo.error));
            Assert.Contains(c.messages, m => m.msg.Equals("Reddito netto totale 110000 euro"));
        }

        [Fact]
        public void NodeImportSkipsALineWithoutNumericCoordinates()
        {
            // node import (Nome;X;Y;TipoVincolo): the heading line has no numbers; it made a node "Nome" at 0,0 on top of
            // the real nodes; only N1 (0,0) and N2 (4,0) come in, and the file is closed afterwards
            csiComponent c = Component(".capriata");
            Start.Register(c, new csiNodoStruttura(c), new csiCaricoNodoStruttura(c));
            string file = Path.Combine(Path.GetTempPath(), "incomeestimate_nodi.csv");
            File.WriteAllText(file, "Nome;X;Y;TipoVincolo\nN1;0;0;11\nN2;4;0;01\n");
            Assert.True(csiComponent.loadExternalData(c, 3234, file));
            csiObject[] nodi = c.getObjects(3234);
            Assert.Equal(new[] { "N1", "N2" }, nodi.Select(n => n.getVarS("Nome")).ToArray());
            Assert.Equal(4, nodi[1].getVarD("X"), 6);
            File.Delete(file);
        }
    }
}
