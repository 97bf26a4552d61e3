using System;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: quadrilateral drawing, concrete checks built with init, the vertical
    // curve between two grades, region codes
    public class SurveyCalculatorsAndProfileCurveTests
    {
        // the host's thematic window (type 2) on one object type, with the CAD view attached to it
        class ThemeView : IEdsView
        {
            public int ot;
            public IEdsView cad;
            public void getData(csiOpenViewInfo obj) { }
            public void deleteCsiRef(csiComponent component) { }
            public int getTypeView() { return 2; }
            public void RefreshView() { }
            public void RefreshView(csiObject obj) { }
            public void ActivateView() { }
            public void OnSaveAsProject() { }
            public int getObjType() { return ot; }
            public void CloseView() { }
            public void getData(csiObject csiObj) { }
            public void setData(csiObject csiObj) { }
            public IEdsView getAssociateView() { return cad; }
        }

        [Fact]
        public void QuadrilateralDrawPlacesAllFourVertices()
        {
            // "Disegna" on the quadrilateral A(0,0) B(10,0) C(10,5) D(0,5) with a CAD view attached: four survey points
            // A..D, D at (0, 5), each redrawn in the view (D was never placed nor drawn)
            csiComponent c = Start.Calculator();
            Start.Register(c, new csiPuntoTopografico(c));
            csiCalcQuadrilatero q = Start.AddObject(c, new csiCalcQuadrilatero(c));
            string[] names = { "A", "B", "C", "D" };
            double[,] xy = { { 0, 0 }, { 10, 0 }, { 10, 5 }, { 0, 5 } };
            for (int i = 0; i < 4; i++)
            {
                q.setVar("Nome" + names[i], names[i]);
                q.setVar("Est" + names[i], xy[i, 0]);
                q.setVar("Nord" + names[i], xy[i, 1]);
            }
            DrawingJobTests.PlanView view = new DrawingJobTests.PlanView(q.getLink());
            c.ActivateView(new ThemeView { ot = q.csiType(), cad = (IEdsView)view.GetTransparentProxy() });
            Assert.True(Start.Run(q, "Disegna"));
            Assert.Equal(4, c.getObjects(TypeOfObject.PuntoTopografico).Length);
            csiPuntoTopografico d = (csiPuntoTopografico)c.getObject(TypeOfObject.PuntoTopografico, "Nome", "D");
            Assert.NotNull(d);
            Assert.Equal(new[] { 0.0, 5 }, new[] { d.X, d.Y });
            Assert.Equal(4, view.Calls.Count(m => m.MethodName == "redraw"));
        }

        // a concrete check and a T-section check with their own table, as a calculator file registers them
        class Check : csiCalcVerCA
        {
            public Check(csiComponent component) : base(component) { }
            public Check(csiComponent component, int index, bool bInit) : base(component, index, bInit) { }
            public override int csiType() { return 9052; }
            public override string objectName() { return "VerificaCAProva"; }
            public string Aft { get { return getVarS("Aft"); } set { setVar("Aft", value); } }
            public string Afc { get { return getVarS("Afc"); } set { setVar("Afc", value); } }
        }

        class TSection : csiCalcSezTCA
        {
            public TSection(csiComponent component) : base(component) { }
            public TSection(csiComponent component, int index, bool bInit) : base(component, index, bInit) { }
            public override int csiType() { return 9053; }
            public override string objectName() { return "SezioneTProva"; }
        }

        [Fact]
        public void ConcreteChecksBuiltWithInitReadTheirStoredBars()
        {
            // a check stored with tension bars 3f16 and compression bars 2f12, opened again with the init flag:
            // tension bars 3*pi*16^2/4/100 = 6.03 cm2, compression 2.26 cm2 (init never ran, the bars stayed null)
            csiComponent c = Start.Calculator();
            Check v = Start.AddObject(c, new Check(c));
            v.Aft = "3f16"; v.Afc = "2f12";
            Check v1 = new Check(c, 1, true);
            Assert.Equal(6.03, v1.iAft.area, 2);
            Assert.Equal(2.26, v1.iAfc.area, 2);
            TSection t = Start.AddObject(c, new TSection(c));
            t.setVar("Aft", "3f16");
            Assert.Equal(6.03, new TSection(c, 1, true).Aft.area, 2);
        }

        [Fact]
        public void VerticalCurveStartsOnTheTrimmedGrade()
        {
            // on a road model, axis S1: grade 0-200 m from 100 m at +2 %, grade 200-400 m at -1 %; "Inserisci raccordo"
            // (crest at 80 km/h: 2800*0.03 = 84 m) trims the first grade to 0-158, so the curve 158-242 starts at
            // 100 + 158*2/100 = 103.16, the grade's height there (it started at 100 + 84*2/100 = 101.68, a step of 1.48 m)
            Start.Program(new appWeltetiaStudio(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.road"));
            csiTaskManager.test = false;
            c.handleCommand = Start.Record;
            csiElementoTracciatoAltimetrico g1 = csiElementoTracciatoAltimetrico.add(c, "S1", "Livelletta", 0, 200, 100, 2, 0);
            csiElementoTracciatoAltimetrico.add(c, "S1", "Livelletta", 200, 400, 104, -1, 0);
            Assert.True(Start.Run(g1, "Inserisci raccordo"));
            csiObject[] el = c.getObjects(247, "Elemento", "S1");
            csiElementoTracciatoAltimetrico r = (csiElementoTracciatoAltimetrico)el.Single(o => o.getVarS("Tipo") == "Raccordo");
            Assert.Equal(158, g1.ProgEnd, 6);
            Assert.Equal(new[] { 158.0, 242 }, new[] { r.ProgIni, r.ProgEnd });
            Assert.Equal(g1.QuotaIni + g1.Lunghezza * g1.Pendenza / 100, r.QuotaIni, 6);
            Assert.Equal(103.16, r.QuotaIni, 6);
        }

        [Fact]
        public void MarcheHasItsOwnRegionCode()
        {
            // region code K is Marche, as the municipalities' codes give it, and H stays Emilia-Romagna
            // (Marche sat under H again, so K gave "Sconosciuta")
            Assert.Equal("Marche", GeoData.getITRegionByCode("K"));
            Assert.Equal("Emilia-Romagna", GeoData.getITRegionByCode("H"));
        }
    }
}
