using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the RC floor (.solai stays behind its licence flag): the test starts after the gate, on a component created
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

        internal static csiTipologia Tipologia(csiComponent c, string nome, string key, string value)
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
            // csiSezioneSolaioLC.calculate: section across beam T1 | field F1 | beam T2 (two supports, one span).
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

        [Fact]
        public void TwoSpanLCFloorResistsWithTheFieldsAndSupportsBars()
        {
            // csiSezioneSolaioLC.calculate hands SolaioLC the bars (FerroCA) linked to each field (bottom) and support (top):
            // T1 | F1 (5 m) | T2 | F2 (4 m) | T3, LC20 (H 24 cm, It 50 cm), G1 3, Qk 2; 2f12 along F1 and F2, 2f14 over T2 (-100..+100 cm).
            // Med: span 1 loaded (3.45 kN/m), span 2 1.0 x 1.5: MB = (3.45 x 125 + 1.5 x 64)/72 = 7.32, RA = 8.625 - 7.32/5 = 7.16,
            // M = 7.16^2/(2 x 3.45) = 7.43 kNm at 2.08 m; both loaded: MB = 3.45 x (125 + 64)/72 = 9.06 kNm.
            // Mrd by the section's own formula (fyd 391.3, fcd 14.17 MPa, b 50, D 24, h 21, c 3 cm): 0.625 x b sc = As fyd with
            // sc = 10 fcd (x h - 3.5 x^2)/(h - x)^2, Mu = 0.8 x b sc (D/2 - 0.4 x) + As fyd (D/2 - c):
            // 2f12 As 2.26 cm2: x = 2.33 cm, sc = 12.16 MPa, Mu = 20.51 kNm; 2f14 As 3.08 cm2: x = 2.85 cm, sc = 13.52 MPa, Mu = 27.59 kNm
            csiComponent c = Component();
            c.registerObject(new csiTipo(c));
            c.registerObject(new csiCarico(c));
            c.registerObject(new csiTrattoSezioneSolaio(c));
            c.registerObject(new csiSezioneVerificaSolaioLCSLU(c));
            c.createDataSet();
            Tipo(c, "Calcestruzzi", "C25_30", "fck=25;fcd=14.17;fctm=2.56");
            Tipo(c, "Acciai", "B450C", "fyk=450;fyd=391.3");
            csiOpzioniMateriali mat = Add(c, new csiOpzioniMateriali(c));
            mat.Calcestruzzo = "C25_30"; mat.Acciaio = "B450C";
            Tipologia(c, "TR30", "Forma2D", "Rettangolare piena;0.3;0.5");
            Tipologia(c, "LC20", "Parametri", "Ht=20;Hc=4;It=50;Lt=10");
            csiObject[] e = new csiObject[5];
            for (int i = 0; i < 5; i += 2)
                (e[i] = Add(c, new csiTrave(c), "TR30")).setVar("Nome", "T" + (i / 2 + 1));
            foreach (var f in new[] { (1, 500.0), (3, 400.0) })
            {
                csiCampoSolaioLC campo = Add(c, new csiCampoSolaioLC(c), "LC20");
                campo.G1 = 3; campo.Qk = 2;
                campo.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(f.Item2, 0, 0), new point3D(f.Item2, 400, 0), new point3D(0, 400, 0) });
                e[f.Item1] = campo;
            }
            foreach (var b in new[] { (1, 12, 0.0, "500;0"), (3, 12, 0.0, "400;0"), (2, 14, -100.0, "200;0") })
            {
                csiFerroCA fc = Add(c, new csiFerroCA(c));
                fc.Link = e[b.Item1].getLink(); fc.Qta = 2; fc.Diametro = b.Item2; fc.Xo = b.Item3; fc.Len0 = b.Item4;
            }
            csiSezioneSolaioLC s = Add(c, new csiSezioneSolaioLC(c));
            s.Nome = "S1";
            s.setElements(string.Join(";", e.Select(o => o.getLink())));
            Assert.True(s.calculate());
            s.getRisultatiSLU();
            csiObject[] rows = c.getObjects(531, "Tratto", 1);
            foreach (var k in new[] { (2.08, 2.26, 7.43, 20.51), (5.0, 3.08, -9.06, 27.59) })   // x, Aft, Med, Mrd
            {
                csiObject r = rows.Single(o => o.getVarD("x") == k.Item1);
                Assert.Equal(new[] { k.Item2, k.Item3, k.Item4 }, new[] { r.getVarD("Aft"), r.getVarD("Med"), r.getVarD("Mrd") });
            }
        }
    }
}
