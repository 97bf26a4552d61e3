using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest faults that a run shows, each on plain input
    public class ControlPointsRainwaterAndRadiatorTests
    {
        static point3D[] Rect(double x, double y) { return new[] { new point3D(0, 0, 0), new point3D(x, 0, 0), new point3D(x, y, 0), new point3D(0, y, 0) }; }

        [Fact]
        public void ExportedControlPointsImportAgainWithTheirDegrees()
        {
            // control points: export (header E,N,Lat,Lon, then E;N;Lat;Lon) and import the same file again: the header is
            // skipped, not parsed as numbers, and latitude/longitude keep their decimals (not rounded to 0.01 degrees)
            csiComponent c = Start.Default("hydrocalc");
            csiGeoreferenziazione g = (csiGeoreferenziazione)c.checkSingleObj(257);
            Assert.True(Start.Run(g, "Crea punti standard"));
            csiObject[] gcps = c.getObjects(569);
            gcps[0].setVar("Latitudine", 45.123456);
            gcps[0].setVar("Longitudine", 9.654321);
            string f = Path.ChangeExtension(c.getActiveFileName(0), "csv");
            Assert.True(c.getObject(569).saveExternalData(f, ""));
            Assert.True(c.getObject(569).loadExternalData(f));
            gcps = c.getObjects(569);
            Assert.Equal(8, gcps.Length);
            Assert.Equal(45.123456, gcps[4].getVarD("Latitudine"), 6);
            Assert.Equal(9.654321, gcps[4].getVarD("Longitudine"), 6);
        }

        [Fact]
        public void RainwaterPlantWithWarningsOnlyReportsThem()
        {
            // "Verifica": downpipe P1 (100 m2) into manhole PZ1 and no collector: the calculation warns "Non sono presenti
            // collettori" and finds no error, so its outcome counts the warnings instead of saying "Verifica OK"
            csiComponent c = Start.Library(Start.Host);
            c.FileName = Path.Combine(Path.GetTempPath(), "casa.meteor");
            csiImpiantoScaricoAcqueMeteoriche imp = Start.Add(c, new csiImpiantoScaricoAcqueMeteoriche(c));
            imp.hp = 72; imp.C = 1; imp.Cr = 1; imp.GradoRiempPluviali = "0.33"; imp.GradoRiempCollettori = "0.70";
            csiPozzettoFogna pz1 = Start.Add(c, new csiPozzettoFogna(c));
            pz1.Nome = "PZ1";
            csiPluviale p1 = Start.Add(c, new csiPluviale(c));
            p1.SupAccessoria = 100; p1.Recapito = pz1.getLinkName();
            Assert.True(Start.Run(imp, "Verifica"));
            Assert.Equal(0, c.getCountMessages(csiObjectMsgLink.Tipo.error));
            int warnings = c.getCountMessages(csiObjectMsgLink.Tipo.warning);
            Assert.True(warnings > 0);
            Assert.Equal(warnings + " avvertenze riscontrate", imp.verifica);
        }

        [Fact]
        public void RadiatorStopsAtTheMaximumElementCount()
        {
            // room V1 4 x 5 x 3 m = 60 m3, QwSpec 100 W/m3 -> 6000 W on one radiator of 120 W per element: 50 elements
            // would be needed, the plant allows at most 24 (its default), so the radiator gets 24, not 25
            csiComponent c = Start.Library(Start.Host);
            csiTipologia rad = new csiTipologia(c);
            rad.createDataRow();
            rad.setDefault();
            rad.Nome = "RAD";
            rad.setVar("Categoria", "Materiali.caloriferi");
            rad.setVar("Parametri", "Q50=120;n=1.3");
            rad.setVar("Forma3D", "Cubo;0.08;0.1;0.6");
            c.addNewObject(rad);
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiVano(c));
            c.createDataSet();
            csiPiano.add(c, "P1", Rect(4, 5), 0, 3, 0);
            csiVano.add(c, "V1", "P1", Rect(4, 5), "", "", "");
            Start.Add(c, new csiImpiantoTermico(c)).QwSpec = 100;
            csiObject it = c.getObject(csiFactory.TIPO_IMPIANTOTERMICO, 1);
            csiCalorifero r1 = Start.Add(c, new csiCalorifero(c));
            r1.Vano = "V1"; r1.Tipologia = "RAD";
            Assert.True(Start.Run(it, "Assegna carichi"));
            Assert.True(Start.Run(it, "Dimensiona caloriferi"));
            Assert.Equal(6000, r1.Qfab, 6);
            Assert.Equal(24, r1.Elementi);
        }
    }
}
