using System.IO;
using System.Linq;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core, on the models of the repository
    public class ComputoItemsAndTextImportTests
    {
        [Fact]
        public void GenerateItemsFromProfileStretchesByFillVolume()
        {
            // "Genera voci" with a criterion TrattoProfilo -> F.01 on Qtà "Vriporto" (not Vscavo): each stretch's row takes
            // its fill volume, 30 + 20 = 50 m3 (the row was written with quantity 0)
            csiComponent c = Start.Fgn("examples/rete.fgn");
            foreach (double v in new[] { 30.0, 20.0 })
            {
                csiTrattoProfilo t = Start.AddObjectOnce(c, new csiTrattoProfilo(c));
                t.Lunghezza = 10; t.Vriporto = v;
            }
            csiCriterioComputo.add(c, "TrattoProfilo", "F.01", "", "Vriporto", "");
            csiPannelloComputo p = Start.AddObjectOnce(c, new csiComputoReteFognatura(c));
            Start.Run(p, "Genera voci");
            csiVoceComputo voce = (csiVoceComputo)c.getObjects(csiConst.ot_VoceComputo).Single(o => ((csiVoceComputo)o).Automatica);
            Assert.Equal(50, voce.Quantita, 6);
        }

        [Fact]
        public void ObjectsFoundByANameWithAnApostrophe()
        {
            // getObject/getObjects by a value holding an apostrophe (a name such as Dell'Orto) find the object
            csiComponent c = Start.Fgn("examples/rete.fgn");
            int ot = c.getCsiTypeByName("PuntoTopografico");
            csiObject punto = c.getObjects(ot)[0];
            punto.setVar("Nome", "Dell'Orto");
            Assert.Equal(punto.ID, c.getObject(ot, "Nome", "Dell'Orto").ID);
            Assert.Single(c.getObjects(ot, "Nome", "Dell'Orto"));
        }

        [Fact]
        public void TextListImportKeepsTheFieldsAfterAnEmptyOne()
        {
            // loadExternalData(.txt): a ';' line with an empty field (X) keeps Y and Z in their own columns
            csiComponent c = Start.Fgn("examples/rete.fgn");
            int ot = c.getCsiTypeByName("PuntoTopografico");
            string txt = Path.Combine(Start.Dir(c), "punti.txt");
            File.WriteAllLines(txt, new[] { "#Nome;X;Y;Z", "P3;;20;8.5" });
            Assert.True(c.getObjects(ot)[0].loadExternalData(txt));
            csiObject p3 = c.getObject(ot, "Nome", "P3");
            Assert.Equal(20, p3.getVarD("Y"));
            Assert.Equal(8.5, p3.getVarD("Z"));
        }
    }
}
