using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: loads of a steel floor, reinforcing bars drawn in 3D, the timber floor check
    public class FloorLoadsBarsAndTimberFloorTests
    {
        [Fact]
        public void SteelFloorLoadsCountTheConcreteOverTheTiles()
        {
            // steel floor field of typology SA, 20 cm high with 6 cm tiles (8 kN/m3) under lightweight concrete (14 kN/m3): the
            // load analysis lists the tiles, 0.06 x 8 = 0.48 kN/m2, and the 20 - 6 = 14 cm of concrete, 0.14 x 14 = 1.96 kN/m2
            // (it took 0.2 m - 6 cm, below zero, and left the concrete out)
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"), "solaio.solacc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<?xml version=\"1.0\" standalone=\"yes\"?>\n<LibraryDataSet>\n</LibraryDataSet>\n");
            csiComponent c = Start.Open(file);
            csiTipologia t = Start.AddOnce(c, new csiTipologia(c));
            t.Nome = "SA"; t.setVar("Forma2D", "Rettangolare piena;0.2;0.2"); t.Parametri = "tav_h=6;tav_ps=800;cls_ps=1400";
            Start.AddOnce(c, new csiProgettoSolaioAcciaio(c));
            Start.Register(c, new csiCaricoElementare(c), new csiCampoSolaioAcciaio(c));
            csiCampoSolaioAcciaio f = (csiCampoSolaioAcciaio)c.getObject(559).clone();
            f.createDataRow(); f.setDefault();
            f.Tipologia = "SA";
            Assert.True(c.addNewObject(f));
            f.createAnalisiCarichi("");
            csiObject[] loads = c.getObjects(new csiCaricoElementare(c).csiType());
            Assert.Equal(new[] { 0.4, 0.38, 0.48, 1.96, 0.285 }, loads.Select(o => Math.Round(o.getVarD("Valore"), 6)));
            Assert.StartsWith("cls alleggerito 14cm", loads[3].getVarS("Descrizione"));
        }

        [Fact]
        public void BarSegmentsDrawnIn3DFromTheirOwnStart()
        {
            // bar of typology F16 (a cylinder) through (10,20), (110,20), (110,70) drawn in 3D in its own view: each segment is
            // the typology's solid turned along it and moved to its start, (10,20,0) then (110,20,0) (both stayed at the origin,
            // and the copy of the typology they were drawn from had no 3D shape, so nothing was drawn)
            csiComponent c = Start.Library(Start.Host);
            StructuralJobTests6.Tipologia(c, "F16", "Forma3D", "Cilindro;0.8;1");
            csiFerroCA f = Start.AddObject(c, new csiFerroCA(c));
            f.Tipologia = "F16";
            f.saveCoords(1, new[] { new point3D(10, 20, 0), new point3D(110, 20, 0), new point3D(110, 70, 0) });
            ReportJobTests2.RecordingView view = new ReportJobTests2.RecordingView(f.getLink());
            f.draw(new csiDrawMode((IEdsCADView)view.GetTransparentProxy(), 1, false, false));
            Assert.Equal(new[] { "TRANSLATE=10;20;0", "TRANSLATE=110;20;0" },
                view.Calls.Where(m => m.MethodName == "add3DPolyface").Select(m => ((string[])m.InArgs[2]).Last()));
        }

        [Fact]
        public void TimberFloorTakesItsMaterialAndServiceClass()
        {
            // the floor of StructuralJobTests4.TimberFloorMainBeamActions (span 4 m, beams 12x16 cm at 60 cm, simply supported):
            // M = 5.97917 kNm on W = 512 cm3 is 1.16781 kN/cm2 = 11.68 MPa, over fm,k 18 MPa x 0.6 (service class 1) = 10.8 MPa
            // (it took the limit in MPa as kN/cm2 and passed); in service class 2 (0.8: 14.4 MPa) it passes (the class never
            // reached the check); main beams of C24 (rom 420 kg/m3: 4.2 kN/m3) weigh 4.2*0.12*0.16/0.6 = 0.1344 kN/m2 (the
            // material never reached it: 3.2 kN/m3 whatever the material)
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.strucalc"));
            csiCalcSolaioLegno s = (csiCalcSolaioLegno)c.getObject(3305, 1);
            s.Luce = 4; s.Base_TP = 12; s.Altezza_TP = 16; s.iTP = 60; s.G2 = 1.7; s.Q1k = 2; s.Vincolo = "Appoggio";
            s.ClasseServizio = SolaioLegno._ListofClasseServizio[0];
            s.ExecuteAction(null, 99, 0, 0, "Luce");
            Assert.Contains("sigma mezzeria", s.VerificaSLU_TP);
            s.ClasseServizio = SolaioLegno._ListofClasseServizio[1];
            s.ExecuteAction(null, 99, 0, 0, "ClasseServizio");
            Assert.Equal("Verifica soddisfatta", s.VerificaSLU_TP);
            csiTipo.add(c, "C24", "C24", "Legnami", "Fmk=24;Fvk=4;E0mean=11000;rom=420");
            s.Materiale_TP = "C24";
            s.ExecuteAction(null, 99, 0, 0, "Materiale_TP");
            Assert.Equal(0.1344, s.G1, 6);
        }
    }
}
