using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // family F (F17): the RC floor (.solai stays behind its licence flag): the test starts after the gate, on a component created
    // as the task manager creates it (edsApp builds the types the component has no case for), the model added through the component
    public class StructuralJobTests6
    {
        static csiComponent Component()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            return c;
        }

        static T Add<T>(csiComponent c, T proto, string tipologia = "") where T : csiObject
        {
            c.registerObject(proto);
            c.createDataSet();
            csiObject o = c.getObject(proto.csiType()).clone();
            o.createDataRow();
            o.setDefault();
            if (tipologia != "") o.setVar("Tipologia", tipologia);   // the typology the user draws the element with
            Assert.True(c.addNewObject(o));
            return (T)o;
        }

        static void Tipo(csiComponent c, string categoria, string nome, string parametri)
        {
            csiTipo t = Add(c, new csiTipo(c));
            t.setVar("Categoria", categoria);
            t.setVar("Nome", nome);
            t.setVar("Parametri", parametri);
        }

        static csiTipologia Tipologia(csiComponent c, string nome, string key, string value)
        {
            csiTipologia t = new csiTipologia(c);
            t.createDataRow();
            t.setDefault();
            t.Nome = nome;
            t.setVar(key, value);
            c.addNewObject(t);
            return t;
        }

        [Fact]
        public void OneSpanLCFloorUltimateMoment()
        {
            // F17 csiSezioneSolaioLC.calculate: section across beam T1 | field F1 | beam T2 (two supports, one span).
            // field typology LC20: joists Ht 20 + slab Hc 4 cm, spacing It 50 cm; field outline 500 long (its span is read as cm): L = 5 m, one joist carries
            // 50 cm: G1 = 3 kN/m2 -> 1.5 kN/m, Qk = 2 kN/m2 (cat. A, psi0 0.7) -> 1.0 kN/m, G2 none.
            // ULS: q = 1.3*1.5 + 1.5*(0.7*1.0 + 0.3*1.0) = 3.45 kN/m; simply supported: M = q L^2/8 = 3.45*25/8 = 10.78125 kNm,
            // T = q L/2 = 8.625 kN
            csiComponent c = Component();
            c.registerObject(new csiTipo(c));
            c.registerObject(new csiCarico(c));   // the types the floor domain registers for the section's loads and spans
            c.registerObject(new csiTrattoSezioneSolaio(c));
            c.createDataSet();
            Tipo(c, "Calcestruzzi", "C25_30", "fck=25;fcd=14.17;fctm=2.56");
            Tipo(c, "Acciai", "B450C", "fyk=450;fyd=391.3");
            csiOpzioniMateriali mat = Add(c, new csiOpzioniMateriali(c));
            mat.Calcestruzzo = "C25_30"; mat.Acciaio = "B450C";
            Tipologia(c, "TR30", "Forma2D", "Rettangolare piena;0.3;0.5");
            Tipologia(c, "LC20", "Parametri", "Ht=20;Hc=4;It=50;Lt=10");
            csiTrave t1 = Add(c, new csiTrave(c), "TR30"), t2 = Add(c, new csiTrave(c), "TR30");
            t1.Nome = "T1"; t2.Nome = "T2";
            csiCampoSolaioLC f1 = Add(c, new csiCampoSolaioLC(c), "LC20");
            f1.Nome = "F1"; f1.G1 = 3; f1.Qk = 2;
            f1.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(500, 0, 0), new point3D(500, 400, 0), new point3D(0, 400, 0) });
            csiSezioneSolaioLC s = Add(c, new csiSezioneSolaioLC(c));
            s.Nome = "S1";
            s.setElements("403." + t1.ID + ";6059." + f1.ID + ";403." + t2.ID);
            Assert.True(s.calculate());
            SolaioLC sl = (SolaioLC)csiSezioneSolaio.solaio;   // results in m, kN, kNm
            Assert.Equal(5, s.Ltot, 9);
            Assert.Equal(10.78125, sl.getMaxInvInfM(), 6);
            Assert.Equal(8.625, sl.getMaxInvSupT(), 6);
            Assert.Equal("T1", c.getObject((int)csiTypes.ot_TrattoSezioneSolaio, 1).getVarS("Appoggio1"));
        }
    }
}
