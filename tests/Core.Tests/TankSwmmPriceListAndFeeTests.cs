using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class TankSwmmPriceListAndFeeTests
    {
        [Fact]
        public void StorageTankOutletFlowFollowsTorricelli()
        {
            // csiVascaAccumulo.calc("Qu"), as the rain plant's "Verifica" calls it: rectangular opening 0.5 x 0.2, mu 0.6,
            // head 2 m: Qu = 0.6*0.1*sqrt(2*9.81*2) = 0.376 -> 0.38 (sqrt(g*h) gave 0.27)
            csiComponent c = Start.Library(Start.Host);
            c.FileName = Path.Combine(Path.GetTempPath(), "vasca.meteor");
            csiVascaAccumulo v = Start.Add(c, new csiVascaAccumulo(c));
            v.FormaLuce = "Rettangolare"; v.mu = 0.6; v.BLuce = 0.5; v.HLuce = 0.2; v.yLuce = 2;
            Assert.Equal(0.38, v.calc(null, "Qu", v.Qu), 6);
        }

        [Fact]
        public void SwmmExportWritesTheOptionsTheUserChose()
        {
            // drainage network (.def) SaveAsSWMMInp: makeModelSWMM saves the SwmmOptions object into the .inp;
            // routing DYNWAVE, ponding on and a minimum slope set by the user reach [OPTIONS] (were KINWAVE, NO, 0)
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(28, true, "");
            c.handleCommand = Start.Record;
            c.subComponents.Add(csiTaskManager.app.appClass = new edsApp(c));
            c.registerObjects();
            c.Load(Start.Copy("modules/WeltetiaStudio/models/default.def"), true);
            csiSwmmOptions o = (csiSwmmOptions)c.getObject(csiObjectType.SwmmOptions, 1);
            o.RoutingModel = "DYNWAVE"; o.AllowPonding = true; o.MinimumConduitSlope = 0.001;
            string back = Path.Combine(Start.Dir(c), "opzioni.inp");
            Assert.True(((csiDefNet)c).SaveAsSWMMInp(back));
            string[] lines = File.ReadAllLines(back).Select(l => string.Join(" ", l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))).ToArray();
            Assert.Contains("FLOW_ROUTING DYNWAVE", lines);
            Assert.Contains("ALLOW_PONDING YES", lines);
            Assert.Contains(lines, l => l.StartsWith("MIN_SLOPE 0.001"));
        }

        [Fact]
        public void PriceListImportedFromAnUppercaseCsvFile()
        {
            // price list loadExternalData("PREZZI.CSV"), a name the file filter offers: the 5-field lines are read as for .csv
            csiComponent c = Start.Fgn("examples/rete.fgn");
            csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)c.getObject(csiConst.ot_VoceElencoPrezzi, 1);
            string csv = Path.Combine(Start.Dir(c), "PREZZI.CSV");
            File.WriteAllLines(csv, new[] { "A.02;Scavi;Scavo a sezione;m3;12.5" });
            ep.loadExternalData(csv);
            Assert.Equal(2, c.getDataCount(csiConst.ot_VoceElencoPrezzi));
        }

        [Fact]
        public void FeeComplexityGradeOfAnUrbanPlanningWork()
        {
            // fee calculator, territory and urbanism: U.03 (planning instruments) has grade 1.00 in table Z-1
            // (the table had one grade too many, so U.03 read the 0.95 of U.02)
            csiComponent c = Start.Calculator(Start.Record);
            csiCalcCompensoDM17 f = Start.AddObjectOnce(c, new csiCalcCompensoDM17(c));
            f.Categoria = "TERRITORIO E URBANISTICA";
            f.Destinazione = CompensiDM17._Destinazioni[34];
            f.Opera = "Strumenti di pianificazione generale ed attuativa e di pianificazione di settore";
            f.ExecuteAction(null, 99, 0, 0, "Opera");
            Assert.Equal(1.00, f.GradoComplessità, 6);
        }
    }
}
