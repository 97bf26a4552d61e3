using System;
using System.Collections.Generic;
using System.IO;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class BranchesLayersWizardDocumentsAndServicesTests
    {
        [Fact]
        public void SupplyBranchEndLinksToTheNearestFixtureByItsLinkName()
        {
            // a water plant file (casa.idrosan) with washbasins L1 at (10, 5) and L2 at (20, 5) and a supply branch:
            // a branch end at (20, 5) links to L2 by its link name "Lavabo.L2" (not L2's tooltip with its UCf, nor L1
            // as if every fixture stood at 0, 0); an end at (50, 5), 30 away, is beyond the tolerance 1 and links to nothing
            csiComponent c = Start.Library(Start.Host);
            c.FileName = Path.Combine(Path.GetTempPath(), "casa.idrosan");
            csiIdrosanitario l1 = Start.Add(c, new csiIdrosanitario(c)), l2 = Start.AddRegistered(c, new csiIdrosanitario(c));
            l1.Tipo = l2.Tipo = "Lavabo";
            l1.Nome = "L1"; l1.setVar("X", 10); l1.setVar("Y", 5);
            l2.Nome = "L2"; l2.setVar("X", 20); l2.setVar("Y", 5);
            csiDiramazioneCarico d = Start.Add(c, new csiDiramazioneCarico(c));
            Assert.Equal(l2.getLinkName(), d.getNearestElemento(0, 1, 20, 5, 1));
            Assert.Null(d.getNearestElemento(0, 1, 50, 5, 1));
            // in a water plant, a water supply branch end at (30, 5) links to the heat generator G1 standing there, not to nothing
            csiComponent w = Start.Library(Start.Host);
            csiGeneratoreCalore g = Start.Add(w, new csiGeneratoreCalore(w));
            g.Nome = "G1"; g.setVar("X", 30); g.setVar("Y", 5);
            Assert.Equal(g.getLinkName(), Start.Add(w, new csiDiramazioneIdrico(w)).getNearestElemento(0, 1, 30, 5, 1));
        }

        [Fact]
        public void LayerPrefixComesFromTheFileTypeWhenTheHostGivesNone()
        {
            // a host whose application info has no "layer_prefix": the layer prefix of casa.idrosan is the file type,
            // "IDROSAN_" (not a null reference exception), and the second call gives the same cached prefix
            csiComponent c = Start.Library(a => a.cmd == csiActionCommand.CSI_MODEL_GET_INFO_APP ? new Dictionary<string, string>() : Start.Record(a),
                Path.Combine(Path.GetTempPath(), "casa.idrosan"));
            Assert.Equal("IDROSAN_", c.getPrefixLayer());
            Assert.Equal("IDROSAN_", c.getPrefixLayer());
        }

        [Fact]
        public void NewWordDocumentKeepsTheParagraphsAdded()
        {
            // a new document with the paragraph "Relazione tecnica", saved and opened again: its body holds that text
            // (the body was never put in the new document, so Document.Body was null and the text was lost)
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N") + ".docx");
            csiOpenXml doc = new csiOpenXml();
            doc.create(file);
            doc.addParagraphInBody("Relazione tecnica");
            Assert.Same(doc.body, doc.mainPart.Document.Body);
            doc.save();
            doc.close();
            csiOpenXml back = new csiOpenXml();
            back.open(file);
            Assert.Equal("Relazione tecnica", back.body.InnerText);
            back.close();
            File.Delete(file);
        }
    }
}
