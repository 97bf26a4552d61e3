using System;
using System.Collections.Generic;
using System.IO;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // self-test, script import and the licence checks, as a host joins them
    public class StartTests2
    {
        [Fact]
        public void SelfTestWritesTheOutcomeOfTheChecksToTheLog()
        {
            // execTest opens modules\<app>\models\default.<ext> of each enabled domain with a test\<ext>.test and runs
            // testStandard; test\strucalc.test holds 2 snow-load tests (CalcAzioniNeve), 4 checks each, at 0 m of altitude:
            // zone III, normal exposure, flat roof: qsk = 0.60, Ce = 1, qs = 0.8*0.60 = 0.48, half load 0.24;
            // zone II, windswept (Ce 0.9), 45 deg: mu = 0.8*(60-45)/30 = 0.4, qs = 0.4*1.00*0.9 = 0.36; 60 deg: qs2 = 0
            Start.Program(new appWeltetiaStudio());
            string log = Path.Combine(Start.Root, "test", "log.txt");
            File.Delete(log);
            csiTaskManager.execTest();
            string s = File.ReadAllText(log);
            Assert.Equal("----- STRUCALC\r\nCalcAzioniNeve: 2 test, 8 verifiche, 0 errori\r\n", s);
        }

        [Fact]
        public void ScriptAddsTheObjectsItsLinesDescribe()
        {
            // "#ADD Type;v1;v2..." -> setData of a new object; a worker's timesheet line takes the worker's hourly cost;
            // a line naming an unknown worker, an unknown type or not starting with # adds nothing -> "Add(1)"
            Start.Program(new appWeltetiaStudio());
            string f = Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc");
            csiComponent c = Start.Open(f);
            c.registerObject(new csiAddetto(c));
            c.registerObject(new csiRegistrazioneAddettoCantiere(c));
            c.createDataSet();
            csiAddetto a = new csiAddetto(c);
            a.createDataRow();
            a.setDefault();
            a.Codice = "A1";
            a.CostoOrd = 20;
            Assert.True(c.addNewObject(a));
            f = Path.ChangeExtension(f, "txt");
            File.WriteAllLines(f, new[] { "#ADD RegistrazioneAddettoCantiere;2022-03-01;A1;6", "#ADD RegistrazioneAddettoCantiere;2022-03-02;XX;8",
                "#ADD Sconosciuto;1;2", "ADD RegistrazioneAddettoCantiere;2022-03-03;A1;4" });
            c.loadScript(f);
            csiObject[] r = c.getObjects(365);
            Assert.Single(r);
            Assert.Equal(6, r[0].getVarD("hOrd"));
            Assert.Equal(20, r[0].getVarD("cOrd"));
            Assert.Equal(new DateTime(2022, 3, 1), ((csiRegistrazioneAddettoCantiere)r[0]).Data);
            Assert.Equal("Add(1)", Start.Messages()[Start.Messages().Count - 1]);
        }

        [Fact]
        public void DefaultConfigEnablesOnlyItsOwnModules()
        {
            // WelteTia Studio's own config (1 = StruCalc) enables the calculators, not the licensed modules
            // (sewers, DTM, timber floors); the road project only in the program's test mode
            csiApp app = Start.Program(new appWeltetiaStudio());
            Assert.True(app.getDomainEnabled("strucalc"));
            Assert.False(app.getDomainEnabled("fgn"));
            Assert.False(app.getDomainEnabled("dtm"));
            Assert.False(app.getDomainEnabled("sollgn"));
            Assert.False(app.getDomainEnabled("road"));
            Assert.True(app.getDomainTest("road"));
            Assert.False(app.getDomainTest("fgn"));
        }

        [Fact]
        public void ObjectCountLimitRefusesANewObject()
        {
            // the access schema's nMax for channels = 2, the example has 2: insert (act 187) is refused with the limit message;
            // nMax = 3 lets one more in
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = Start.Open(Start.Copy("examples/esempio.fgn"));
            int t = c.getCsiTypeByName("Canale");
            c.setAccessObject(new csiObjectAccess(t, true, true, true, 2));
            Assert.False(c.canInsertNewObject(t));
            c.ExecuteAction(null, 187, t, 0, "");
            Assert.Equal("Impossibile inserire un nuovo elemento: Canale", Start.Messages()[Start.Messages().Count - 1]);
            c.setAccessObject(new csiObjectAccess(t, true, true, true, 3));
            Assert.True(c.canInsertNewObject(t));
        }
    }
}
