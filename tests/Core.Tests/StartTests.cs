using System;
using System.IO;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // start-up, hosting and dispatch, through csiTaskManager as a host joins it
    public class StartTests
    {
        [Fact]
        public void DomainsArchivesAndToolsFromApplicationXml()
        {
            // etc\application.xml -> DomainsInfo, Archives (default file per kind), ToolsInfo (only tools found in bin\)
            Start.Program(new appWeltetiaStudio());
            Assert.Equal("FgnNet", csiTaskManager.getDomainDriver(2));
            Assert.Equal("road", csiTaskManager.getDomainExtension("RoadNet"));
            Assert.EndsWith("\\shared\\anagrafica.ana", csiTaskManager.getArchivioPath("anagrafica"));
            Assert.EndsWith("\\shared\\materiali.prz", csiTaskManager.getArchivioPath("prezzi"));
            Assert.True(csiTaskManager.isMonoApplication());
        }

        [Fact]
        public void OpensTheSewerExampleWithTheShippedConfiguration()
        {
            // EvnoVo Idraulica's default config (FGN.1, modeller) enables .fgn: the list loads, no error reaches the host
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = Start.Open(Start.Copy("examples/esempio.fgn"));
            Assert.IsType<csiFgnNet>(c);
            Assert.Empty(Start.Messages());
            csiObject[] canali = c.getObjects(c.getCsiTypeByName("Canale"));
            Assert.Equal(new[] { "C1", "C2" }, Array.ConvertAll(canali, o => o.getVarS("Nome")));
            Assert.True(c.getTreeViewsCount() > 0);
        }

        [Fact]
        public void DomainNotInTheLicenceIsRefused()
        {
            // WelteTia Studio's own config (StruCalc only) does not enable the sewer module
            Start.Program(new appWeltetiaStudio());
            Assert.Null(Start.Open(Start.Copy("examples/esempio.fgn")));
        }

        [Fact]
        public void MissingOrWrongFileIsAnsweredWithTheProgramsMessages()
        {
            // refusals: not a model -> "Il file non è valido"; a model of no configured domain -> "Impossibile caricare il file";
            // a missing file is taken as a library (type 0) whose Load fails -> "Impossibile leggere il file: ..."
            Start.Program(new appEvnoVoIdraulica());
            string f = Start.Copy("examples/esempio.fgn");
            File.WriteAllText(f, "testo\n");
            Assert.Null(Start.Open(f));
            File.WriteAllText(f, "<?xml version=\"1.0\"?>\n<GasNetDataSet>\n</GasNetDataSet>\n");
            Assert.Null(Start.Open(f));
            Start.Open(Path.Combine(Path.GetDirectoryName(f), "manca.fgn"));
            Assert.Equal(3, Start.Messages().Count);
            Assert.Equal("Il file non è valido", Start.Messages()[0]);
            Assert.Equal("Impossibile caricare il file", Start.Messages()[1]);
            Assert.StartsWith("Impossibile leggere il file: ", Start.Messages()[2]);
        }

        [Fact]
        public void DomainComponentCreatedByModuleCode()
        {
            // createDomain builds selbeZa.csi<Module> by name; a code without a class gives no component
            Start.Program(new appWeltetiaStudio());
            Assert.IsType<csiDefNet>(csiTaskManager.createDomain((int)csiModules.DefNet, false, ""));
            Assert.Null(csiTaskManager.createDomainByFile((int)csiModules.GasNet, false, ""));
            Assert.Equal(new[] { "impossibile creare il modello!" }, Start.Messages().ToArray());
        }

        [Fact]
        public void TestModeOpensTheRoadModelAndRegistersItsConfiguredObjects()
        {
            // .road is enabled only in the program's test mode; its RegisterObj types (application.xml) are registered by name
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            Assert.NotNull(c);
            Assert.True(c.getCsiTypeByName("Strada") > 0);
            Assert.True(c.getCsiTypeByName("ElementoTracciato") > 0);
            Assert.True(c.getCsiTypeByName("Canale") > 0);     // base registry of every component
            csiTaskManager.test = false;
        }

        [Fact]
        public void SharedArchiveOpensFromTheSharedFolder()
        {
            // UpdateSharedLibraries seeds shared\ from etc\, openArchivio loads the library component
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            csiComponent a = csiTaskManager.openArchivio("anagrafica");
            Assert.NotNull(a);
            Assert.True(a.getCsiTypeByName("Anagrafica") > 0);
            Assert.Contains(a, csiTaskManager.Domains);
        }

        [Fact]
        public void ConsoleDispatcherOpensAModelAndPrintsErrors()
        {
            // CSI_MODEL_OPEN opens the file into newComponent; CSI_ACTION_ERROR is written to the console
            Start.Program(new appEvnoVoIdraulica());
            csiComponent c = Start.Open(Start.Copy("examples/esempio.fgn"));
            csiActionCommand ac = new csiActionCommand(c, null);
            ac.cmd = csiActionCommand.CSI_MODEL_OPEN;
            ac.filename = Start.Copy("examples/esempio.fgn");
            csiConsoleCommandManager.handleCommand(ac);
            Assert.IsType<csiFgnNet>(c.newComponent);

            StringWriter sw = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(sw);
            try { new csiActionCommand(c, null).ShowError("guasto"); }
            finally { Console.SetOut(old); }
            Assert.Equal("guasto Errore", sw.ToString().Trim());
        }

        [Fact]
        public void ComponentActionsSaveAndAskForTheList()
        {
            // act_Save (194) writes the model file; act_ShowListEditor (193) sends the list request to the host
            Start.Program(new appEvnoVoIdraulica());
            string f = Start.Copy("examples/esempio.fgn");
            csiComponent c = Start.Open(f);
            File.WriteAllText(f, "");
            c.ExecuteAction(null, csiComponent.act_Save, 0, 0, "");
            Assert.Contains("<Nome>C2</Nome>", File.ReadAllText(f));
            int t = c.getCsiTypeByName("Canale");
            c.ExecuteAction(null, csiComponent.act_ShowListEditor, t, 0, "Canali");
            csiActionCommand req = Start.Requests[Start.Requests.Count - 1];
            Assert.Equal(csiActionCommand.CSI_LIST_EDIT, req.cmd);
            Assert.Equal(t, req.ot_type);
        }

        [Fact]
        public void LicenceModeIsWrittenAndReadBack()
        {
            // registerLicenseMode writes HKLM\SOFTWARE\SS2022 Mode, checkRegister reads it (Mono's registry, sandboxed)
            string reg = Path.Combine(Path.GetTempPath(), "coretests-reg-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", reg);
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.free = false; csiTaskManager.demo = true; csiTaskManager.subscription = false;
            csiTaskManager.registerLicenseMode();
            csiTaskManager.demo = false;
            csiTaskManager.checkRegister();
            Assert.True(csiTaskManager.demo);
            Assert.False(csiTaskManager.free);
            csiTaskManager.demo = false;
        }

        [Fact]
        public void OpeningAModelCountsItsUse()
        {
            // app.onOpen(ext) at the end of OpenCsiComponent counts the opens of the module
            appWeltetiaStudio app = (appWeltetiaStudio)Start.Program(new appWeltetiaStudio());
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc"));
            Assert.NotNull(c);
            Assert.Equal(1, app.mod_opened[app.getIndex("hydrocalc")]);
        }
    }
}
