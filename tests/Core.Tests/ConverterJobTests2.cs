using System;
using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // second part: import/export converters, through the components and their objects as the program joins them
    public class ConverterJobTests2
    {
        // a component as OpenCsiComponent builds it, for a domain the default licence does not enable
        // (the test starts after the gate): component by module, edsApp, objects, Load of the shipped default model
        internal static csiComponent Model(int code, string model)
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(code, true, "");
            c.handleCommand = Start.Record;
            c.subComponents.Add(csiTaskManager.app.appClass = new edsApp(c));
            c.registerObjects();
            c.Load(Start.Copy(model), true);
            return c;
        }

        [Fact]
        public void DrainageNetworkFromSwmmInpAndBack()
        {
            // ImportFromSwmmInp fills rain gauges and subcatchments (polygon scaled by toScale(.., 100));
            // SaveAsSWMMInp writes the gauges back through makeModelSWMM, titled after the network's simulation
            csiDefNet c = (csiDefNet)Model(28, "modules/WeltetiaStudio/models/default.def");
            string inp = Path.Combine(Start.Dir(c), "bacino.inp");
            File.WriteAllLines(inp, new[] {
                "[TITLE]", "bacino", "[OPTIONS]", "FLOW_UNITS LPS",
                "[RAINGAGES]", "R1 INTENSITY 0:10 1.0 TIMESERIES TS1",
                "[SUBCATCHMENTS]", "S1 R1 J1 2.5 40 100 0.5 0",
                "[POLYGONS]", "S1 0 0", "S1 100 0", "S1 100 100", "S1 0 100" });
            Assert.True(c.ImportFromSwmmInp(inp));
            Assert.Equal("R1", c.getObjects(csiObjectType.StazionePioggia).Single().getName());
            Assert.Equal("S1", c.getObjects(csiObjectType.AreaColante).Single().getName());
            ((csiSimulazioneReteDeflusso)c.getObject(csiObjectType.SimulazioneReteDeflusso, 1)).Titolo = "prova";
            string back = Path.Combine(Start.Dir(c), "back.inp");
            Assert.True(c.SaveAsSWMMInp(back));
            string[] lines = File.ReadAllLines(back);
            Assert.EndsWith(" - prova", lines[1]);
            Assert.Contains(lines, l => l.StartsWith("R1 "));
            Assert.DoesNotContain(lines, l => l.StartsWith("S1 "));   // an area is written only with its receiving channel
        }

        [Fact]
        public void BuildingTablesExportedAsOneDocument()
        {
            // exportEdificio: the building, floor and unit tables written one after the other, then joined
            // under one EdiModDataSet root (the per-table roots dropped): the file reads back as one XML document
            csiComponent c = Model(92, "modules/WeltetiaStudio/models/default.costr");
            csiEdificio e = Start.AddObjectOnce(c, new csiEdificio(c));
            e.Nome = "Ed1"; e.Indirizzo = "Via Roma 1";
            string xml = Path.Combine(Start.Dir(c), "edificio.xml");
            Assert.True(e.exportEdificio(xml, ""));
            var doc = new System.Xml.XmlDocument();
            doc.Load(xml);
            Assert.Equal("EdiModDataSet", doc.DocumentElement.Name);
            Assert.Equal("Via Roma 1", doc.SelectSingleNode("EdiModDataSet/Edificio/Indirizzo").InnerText);
        }

        [Fact]
        public void MunicipalitiesImportedAndExported()
        {
            // loadExternalData keeps only 18-field rows and takes the name from field 15;
            // saveExternalData writes the header and one ';' line per municipality
            csiComponent c = Model(0, "modules/WeltetiaStudio/models/default.hydrocalc");
            csiComune first = Start.AddObjectOnce(c, new csiComune(c));
            first.Nome = "Roma"; first.Provincia = "RM"; first.CAP = "00100";
            string csv = Path.Combine(Start.Dir(c), "comuni.csv");
            string row = string.Join(";", Enumerable.Range(0, 18).Select(i => i == 14 ? "Latina" : "x" + i));
            File.WriteAllLines(csv, new[] { "#Nome;Prov", row, "Frosinone;FR;M" });
            Assert.True(first.loadExternalData(csv));
            Assert.Equal(new[] { "Roma", "Latina" }, c.getObjects(108).Select(o => ((csiComune)o).Nome).ToArray());
            string back = Path.Combine(Start.Dir(c), "back.dat");
            Assert.True(first.saveExternalData(back, ""));
            string[] lines = File.ReadAllLines(back);
            Assert.Equal("#Nome;Prov;Reg;CAP;Prefisso;CodCat;CodNaz;Ute", lines[0]);
            Assert.StartsWith("Roma;RM;", lines[1]);
            Assert.Contains(";00100;", lines[1]);
            Assert.Equal(3, lines.Length);
        }
    }
}
