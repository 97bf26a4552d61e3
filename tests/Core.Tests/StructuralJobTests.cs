using selbeZa;
using Xunit;

namespace Core.Tests
{
    // structural calculators through their objects, as a calculator model (a library component) holds them
    public class StructuralJobTests
    {
        // a calculator model: the library component, the calculator registered (as the projects do) and created once (checkSingleObj)
        static csiObject Calculator(csiObject calc)
        {
            csiComponent c = calc.component;
            c.registerObject(calc);
            c.createDataSet();
            c.checkSingleObj(calc.csiType());
            return c.getObjectAutomatic(calc.csiType(), 1);   // the stored object, read back as the component builds it
        }

        static csiComponent Library()
        {
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calcolo.geocalc");   // as OpenCsiComponent names it
            c.registerObjects();
            return c;
        }

        [Fact]
        public void SnowLoadForZoneAndAltitude()
        {
            // altitude from the site node; Zona I - Alpina, a_s=1000 m: qsk = 1.39*(1+(1000/728)^2) = 4.0127 kN/m2,
            // normal topography Ce=1, Ct=1, flat roof mu=0.8: qs = 3.2102
            csiComponent c = Library();
            c.checkSingleObj(255).setVar("Altitudine", 1000d);
            csiCalcAzioniNeve n = (csiCalcAzioniNeve)Calculator(new csiCalcAzioniNeve(c));
            n.Zona = "Zona I - Alpina";
            n.Esposizione = "Topografia normale";
            n.ExecuteAction(null, 99, 0, 0, "Zona");
            Assert.Equal(4.0127, n.qsk, 3);
            Assert.Equal(3.2102, n.qs, 3);
            // Zona II below 200 m: qsk = 1.00 kN/m2 (NTC 2018 3.4.2)
            c.getSito().setVar("Altitudine", 100d);
            n.Zona = "Zona II";
            n.ExecuteAction(null, 99, 0, 0, "Zona");
            Assert.Equal(1.00, n.qsk, 3);
        }

        [Fact]
        public void RectangularRCSectionBendingThroughItsObject()
        {
            // 30x60, c=3 (defaults), As=10 cm2; C25: fcd=25/1.5*0.85=14.167 MPa, B450: fyd=450/1.15=391.30 MPa
            // 0.8*x*b*fcd = As*fyd: x = 39130/(0.8*30*141.67) = 11.51 cm; Mu = 39130*(57-0.4*11.51) = 2,050,270 daNcm = 205.03 kNm
            csiCalcSLURettCAFS s = (csiCalcSLURettCAFS)Calculator(new csiCalcSLURettCAFS(Library()));
            s.fck = 25; s.fyk = 450; s.Es = 210000;
            s.Aft.area = 10;
            s.M = 150;
            s.ExecuteAction(null, 99, 0, 0, "M");
            Assert.Equal(11.51, s.xc, 2);
            Assert.Equal(205.03, s.Mu, 1);
        }
    }
}
