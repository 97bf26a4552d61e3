using System.IO;
using System.Linq;
using System.Xml;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // LandXML export of the sewer network; BIM manager commands
    public class ModelExchangeJobTests
    {
        [Fact]
        public void SewerNetworkExportedToLandXml()
        {
            // ExportLandXML "Esporta" hands export2LandXML to the host's process window; the sewer network writes
            // one PipeNetwork: collector C1 F1 -> F2 (L 50 m) as a Pipe, the manholes as Structs at the collector's ends.
            // Terrain (a Territorio added) from the topographic points P1 (0,0,10), P2 (50,0,9.5); cover z 1.2 / 1.5 m;
            // its typology "PVC DN400" is not in the model (H 0):
            // F1 rim 10, invert out 10 - 1.2 = 8.8; F2 rim 9.5, invert in 9.5 - 1.5 = 8
            csiComponent c = Start.Rete();
            Start.AddObjectOnce(c, new csiTerritorio(c)).createPoints();
            csiEMTrasporto c1 = (csiEMTrasporto)c.getObjects(115)[0];
            c1.Origine = "PozzettoFogna.F1";
            c1.Recapito = "PozzettoFogna.F2";
            c1.saveCoords(0, new[] { new point3D(0, 0, 1.2), new point3D(50, 0, 1.5) });
            csiExportLandXML exp = (csiExportLandXML)c.getObject(csiNewType.ptExpLandXML, 1);   // the BIM manager's "Esporta modello LandXML"
            exp.Filename = Path.Combine(Start.Dir(c), "rete.xml");
            Start.Run(exp, "Esporta");
            csiActionCommand process = Start.Requests.Last();
            Assert.Equal(csiActionCommand.CSRI_ACTION_EXECUTE_PROCESS_S, process.cmd);
            Assert.True(process.epS(process.param3));
            XmlDocument doc = new XmlDocument();
            doc.Load(exp.Filename);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "http://www.landxml.org/schema/LandXML-1.1");
            XmlNode pipe = doc.SelectSingleNode("//s:PipeNetwork[@name='Rete']/s:Pipes/s:Pipe", ns);
            Assert.Equal("C1 F1 F2 50", string.Join(" ", new[] { "name", "refStart", "refEnd", "length" }.Select(a => pipe.Attributes[a].Value)));
            XmlNodeList structs = doc.SelectNodes("//s:Structs/s:Struct", ns);
            Assert.Equal(new[] { "F1 10 8.8", "F2 9.5 8" }, structs.Cast<XmlNode>().Select(s => s.Attributes["name"].Value + " " +
                s.Attributes["elevRim"].Value + " " + s.Attributes["elevSump"].Value).ToArray());
            Assert.Equal("C1 out 8.8", structs[0]["Invert"].Attributes["refPipe"].Value + " " + structs[0]["Invert"].Attributes["flowDir"].Value +
                " " + structs[0]["Invert"].Attributes["elev"].Value);
            Assert.Equal("in", structs[1]["Invert"].Attributes["flowDir"].Value);
        }

        [Fact]
        public void BimManagerImportAsksForTheIfcImportService()
        {
            // the BIM manager's "Importa modello Ifc" sends the host the IFC service request "import"
            // (LaunchIfcService: /csiIfc:2:<app code>), as "Esplora" sends "explore"
            csiComponent c = Start.Rete();
            csiBIMManager m = Start.AddObjectOnce(c, new csiBIMManagerReteFognatura(c));
            Assert.True(Start.Run(m, "Importa modello Ifc"));
            Assert.Equal(new[] { "import" }, Start.Requests.Where(r => r.cmd == csiActionCommand.CSI_ACTION_EXECUTE_SERVICE).Select(r => r.title).ToArray());
        }
    }
}
