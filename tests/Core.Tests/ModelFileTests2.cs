using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // second part: settings, views, lists, standard files, parameters, clipboard; LandXML
    public class ModelFileTests2
    {
        static csiComponent Calc()
        {
            Start.Program(new appWeltetiaStudio());
            return Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.hydrocalc"));
        }

        // a host's list window: it tells the component what it shows (IEdsView.getData)
        class ListView : IEdsView
        {
            public int ot;
            public void getData(csiOpenViewInfo obj) { obj.editor = "DataList"; obj.objType = ot; }
            public void deleteCsiRef(csiComponent component) { }
            public int getTypeView() { return 0; }
            public void RefreshView() { }
            public void RefreshView(csiObject obj) { }
            public void ActivateView() { }
            public void OnSaveAsProject() { }
            public int getObjType() { return ot; }
            public void CloseView() { }
            public void getData(csiObject csiObj) { }
            public void setData(csiObject csiObj) { }
            public IEdsView getAssociateView() { return null; }
        }

        [Fact]
        public void UserSettingsSavedToTheAppsUserFile()
        {
            // LoadShared reads bin\<app>.user.xml into the user dataset, Save writes it back there (SaveShared)
            csiComponent c = Calc();
            string f = Path.Combine(Start.Root, "bin", "WeltetiaStudio.user.xml");
            File.WriteAllText(f, "<NewDataSet><Finestra><Nome>Lista</Nome></Finestra></NewDataSet>");
            c.LoadShared();
            File.Delete(f);
            c.Save();
            Assert.Contains("<Nome>Lista</Nome>", File.ReadAllText(f));
            File.WriteAllText(f, "<NewDataSet />");
        }

        [Fact]
        public void OpenViewsRememberedWithTheModel()
        {
            // Save records the open list window (createOpenViews -> OpenViewInfo 228, with the file name);
            // on the next open loadOpenViews asks the host for the same list (CSI_LIST_EDIT of its type)
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            int t = c.getCsiTypeByName("Canale");
            c.addRefView(new ListView { ot = t });
            c.Save();
            csiComponent d = Start.Open(c.getActiveFileName(0));
            Assert.Equal(1, d.getDataCount(228));
            Start.Requests.Clear();
            d.loadOpenViews();
            Assert.Equal(csiActionCommand.CSI_LIST_EDIT, Start.Requests.Single().cmd);
            Assert.Equal(t, Start.Requests.Single().ot_type);
        }

        [Fact]
        public void CostCategoriesImportedAndExported()
        {
            // (CategoriaComputo): only one-field lines become categories (comments and "Scavi;x" skipped);
            // the export writes the "#" header and one description per line
            csiComponent c = Calc();
            csiObject cat = c.getObject(121, 0);
            string txt = Path.Combine(Start.Dir(c), "categorie.txt");
            File.WriteAllLines(txt, new[] { "#categorie", "Scavi", "Scavi;x", "", "Tubazioni" });
            Assert.True(cat.loadExternalData(txt));
            Assert.Equal(new[] { "Scavi", "Tubazioni" }, c.getObjects(121).Select(o => o.getVarS("Descrizione")).ToArray());
            Assert.True(cat.saveExternalData(txt, ""));
            Assert.Equal(new[] { "#EDS-CATEGORIE COMPUTO: Descrizione", "Scavi", "Tubazioni" }, File.ReadAllLines(txt));
        }

        [Fact]
        public void StandardFilesImportedIntoTheDrainageNetwork()
        {
            // act 168 -> csiDefNet.importStandardFiles(folder): punti.txt read through [Import.PuntoTopografico.txt]
            // (Nome;X;Y;Z) replaces the points -> 2 points, "Importazione eseguita con successo"
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(28, true, "");      // .def behind BON.1: after the gate
            c.handleCommand = Start.Record;
            c.subComponents.Add(csiTaskManager.app.appClass = new edsApp(c));
            c.registerObjects();
            c.Load(Start.Copy("modules/WeltetiaStudio/models/default.def"), true);
            File.WriteAllLines(Path.Combine(Start.Dir(c), "punti.txt"), new[] { "#Nome;X;Y;Z", "A;0;0;12", "B;30;40;11.5" });
            c.ExecuteAction(null, 168, 0, 0, Start.Dir(c));
            Assert.Equal("Importazione eseguita con successo", Start.Messages().Last());
            Assert.Equal(new[] { "A", "B" }, c.getObjects(csiPuntoTopografico.CSI_TYPE).Select(o => o.getVarS("Nome")).ToArray());
            Assert.Equal(11.5, c.getObjects(csiPuntoTopografico.CSI_TYPE)[1].getVarD("Z"));
        }

        [Fact]
        public void ParametersImportedFromAnEdsDataSet()
        {
            // each EdsDataSet/Parametro with a Nome becomes a parameter (225); one without Nome is skipped;
            // a name not ending in ".xml" is refused
            csiComponent c = Calc();
            csiObject par = c.getObject(225, 0);
            string xml = Path.Combine(Start.Dir(c), "parametri.xml");
            File.WriteAllText(xml, "<EdsDataSet><Parametro><Nome>P</Nome><Descrizione>Pressione</Descrizione><Udm>bar</Udm>" +
                "<Tipo>int</Tipo></Parametro><Parametro><Descrizione>senza nome</Descrizione></Parametro></EdsDataSet>");
            Assert.False(par.loadExternalData(Path.ChangeExtension(xml, "XML")));
            Assert.True(par.loadExternalData(xml));
            csiParametro p = (csiParametro)c.getObjects(225).Single();
            Assert.Equal("Pressione [bar] ", p.ToString());
            Assert.Equal("int", p.Tipo);
        }

        [Fact]
        public void ClipboardActionsAskTheHost()
        {
            // 192 copy (type, ID of the object), 191 paste, 170 paste format (mode 1, target ID), 181 clear:
            // each is a CSI_LINK_* request to the host (the headless handler keeps no clipboard)
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            int t = c.getCsiTypeByName("Canale");
            int id = c.getObjects(t)[1].ID;
            Start.Requests.Clear();
            c.ExecuteAction(null, 192, t, id, "");
            c.ExecuteAction(null, 191, t, 0, "");
            c.ExecuteAction(null, 170, t, id, "");
            c.ExecuteAction(null, 181, 0, 0, "");
            Assert.Equal(new[] { csiActionCommand.CSI_LINK_COPY, csiActionCommand.CSI_LINK_PASTE, csiActionCommand.CSI_LINK_PASTE,
                csiActionCommand.CSI_LINK_REMOVE }, Start.Requests.Select(r => r.cmd).ToArray());
            Assert.Equal(id, Start.Requests[0].objID);
            Assert.Equal(t, Start.Requests[1].ot_type);
            Assert.Equal(1, Start.Requests[2].mode);
            Assert.Equal(0, Start.Requests[1].mode);
        }

        [Fact]
        public void LandXmlPointsImported()
        {
            // the importer's file change counts what the file holds (2 points, 1 network); the component's
            // importFromLandXML adds the CgPoints as PuntoTopografico (name, x y z)
            csiComponent c = Start.Fgn("examples/rete.fgn");
            int n = c.getObjects(csiPuntoTopografico.CSI_TYPE).Length;
            string xml = Path.Combine(Start.Dir(c), "rilievo.xml");
            File.WriteAllText(xml, "<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\"><CgPoints>" +
                "<CgPoint name=\"S1\">100.5 200 12.25</CgPoint><CgPoint name=\"S2\">110 205 12</CgPoint></CgPoints>" +
                "<PipeNetworks><PipeNetwork name=\"Rete\"><Pipes><Pipe name=\"T1\" refStart=\"S1\" refEnd=\"S2\"/></Pipes></PipeNetwork></PipeNetworks></LandXML>");
            csiImportLandXML imp = new csiImportLandXML(c);
            c.registerObject(imp);
            c.createDataSet();
            imp.createDataRow();
            imp.Filename = xml;
            imp.ExecuteAction(null, 99, 0, 0, "Filename");
            Assert.Equal(2, imp.numPunti);
            Assert.Equal(1, imp.numReti);
            Assert.True(c.importFromLandXML(xml));
            csiObject[] punti = c.getObjects(csiPuntoTopografico.CSI_TYPE);
            Assert.Equal(n + 2, punti.Length);
            Assert.Equal("S1", punti[n].getVarS("Nome"));
            Assert.Equal(100.5, punti[n].getVarD("X"));
            Assert.Equal(12.25, punti[n].getVarD("Z"));
        }
    }
}
