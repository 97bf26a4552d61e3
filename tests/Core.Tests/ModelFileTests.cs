using System.IO;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // model files, data lists and configuration, on a model opened as the host opens it
    public class ModelFileTests
    {
        static csiObject AddCanale(csiComponent c, string nome)
        {
            // as the component adds a new object (checkSingleObj): clone of the registered object, new row, defaults
            csiObject o = c.getObject(c.getCsiTypeByName("Canale")).clone();
            o.createDataRow();
            o.setDefault();
            o.setVar("Nome", nome);
            Assert.True(c.addNewObject(o));
            return o;
        }

        [Fact]
        public void ObjectsAddedAreSavedAndLoadedBack()
        {
            // add through the component, Save to its XML file, open the file again, the objects are there
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            AddCanale(c, "C3");
            c.Save();
            csiComponent d = Start.Open(c.getActiveFileName(0));
            Assert.Empty(Start.Messages());
            int t = d.getCsiTypeByName("Canale");
            Assert.Equal(3, d.getDataCount(t));
            Assert.NotNull(d.getObject(t, "Nome", "C3"));
        }

        [Fact]
        public void DefaultModelOfTheModuleOpens()
        {
            // CSI_MODEL_OPEN_DEFAULT opens modules\<app>\models\default.<ext>
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            csiActionCommand ac = new csiActionCommand(c, null);
            ac.cmd = csiActionCommand.CSI_MODEL_OPEN_DEFAULT;
            ac.send();
            Assert.IsType<csiFgnNet>(c.newComponent);
            Assert.EndsWith("default.fgn", c.newComponent.getActiveFileName(0));
        }

        [Fact]
        public void ChannelsExportedAsJson()
        {
            // SaveAsJson writes the channel list (type 127), one entry per channel (Canale marks no property [Json])
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            string f = Path.ChangeExtension(c.getActiveFileName(0), "json");
            c.SaveAsJson(f);
            string s = File.ReadAllText(f);
            Assert.StartsWith("{\n\"Canali\": [", s.Replace("\r", ""));
            Assert.Equal(2, s.Split(new[] { "\"ObjectName\":\"Canale\"" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void ModelExportedAsSql()
        {
            // schema and data of the registered types
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            StringWriter sw = new StringWriter();
            c.ExportSQL(sw, true, true);
            string s = sw.ToString();
            Assert.Contains("CREATE TABLE", s);
            Assert.Contains("INSERT INTO", s);
            Assert.Contains("\"Canale di gronda\"", s);
        }

        [Fact]
        public void ListExportedAsHtmlPage()
        {
            // the page of a list, titled with the list's name (the rows are written by the objects that export them)
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            string f = Path.ChangeExtension(c.getActiveFileName(0), "html");
            using (StreamWriter sw = new StreamWriter(f))
                c.exportHTMLDataList(c.getCsiTypeByName("Canale"), "", sw, "");
            string s = File.ReadAllText(f);
            Assert.Contains("<title>Canali</title>", s);
            Assert.Contains("</table>", s);
        }

        [Fact]
        public void LanguageFileListsThePropertyNames()
        {
            // one line <object>.<property>=<display name>;<description> per property of each registered object
            csiComponent c = Start.Fgn("examples/esempio.fgn");
            string f = Path.ChangeExtension(c.getActiveFileName(0), "lang");
            using (StreamWriter fw = new StreamWriter(f))
                c.saveLanguageFile(fw, "en", 0);
            Assert.Contains("\nCanale.Descrizione=", File.ReadAllText(f).Replace("\r", ""));
        }
    }
}
