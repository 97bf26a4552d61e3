using System;
using System.Globalization;
using System.IO;
using System.Threading;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest faults that a run shows, on plain input
    public class ProgressivesScoresAndSiteRecordsTests
    {
        // a library file (code 0) as EstimatingJobTests4 makes it: the site records and tender scores live there
        static csiComponent Library()
        {
            return Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "model.studio"));
        }

        [Fact]
        public void VertexAddedByProgressiveLiesOnTheSlopedSegment()
        {
            // vertices (0,0,0) (300,0,400) (600,0,400): the first segment is 300 long in plan, 500 in 3D; the new vertex at
            // half of it is (150, 0, 200) whichever metric measures the progressive (plan 150 / 3D 250)
            csiComponent c = Start.Calculator(Start.Record);
            csiCondotta p = Start.AddObject(c, new csiCondotta(c));
            p.coords = new[] { new point3D(0, 0, 0), new point3D(300, 0, 400), new point3D(600, 0, 400) };
            Assert.Equal(2, csiRappresentazioneMultiLinea.addVertexByProg(p, new csiDrawMode(), 150, true));
            Assert.Equal(150, p.coords[1].x, 6);
            Assert.Equal(200, p.coords[1].z, 6);

            csiCondotta q = Start.AddObjectOnce(c, new csiCondotta(c));
            q.coords = new[] { new point3D(0, 0, 0), new point3D(300, 0, 400), new point3D(600, 0, 400) };
            Assert.Equal(2, csiRappresentazioneMultiLinea.addVertexByProg(q, new csiDrawMode(), 250, false));
            Assert.Equal(150, q.coords[1].x, 6);
            Assert.Equal(200, q.coords[1].z, 6);

            // the area representation: split by a 3D progressive of 250 puts the vertex at half of the sloped segment too
            csiCondotta e = Start.AddObjectOnce(c, new csiCondotta(c));
            csiRappresentazioneArea a = new csiRappresentazioneArea(e);
            a.coords = new[] { new point3D(0, 0, 0), new point3D(300, 0, 400), new point3D(600, 0, 400) };
            Assert.Equal(2, a.addVertexByProg(new csiDrawMode(), 250, true));
            Assert.Equal(150, a.coords[1].x, 6);
            Assert.Equal(200, a.coords[1].z, 6);
        }

        [Fact]
        public void AreaPointAtTheTotalLengthIsTheEndPoint()
        {
            // plan polyline (0,0) (300,0) (300,400): total length 700; progressive 700 is the end (300, 400)
            csiComponent c = Start.Calculator(Start.Record);
            csiRappresentazioneArea a = new csiRappresentazioneArea(Start.AddObject(c, new csiCondotta(c)));
            a.coords = new[] { new point3D(0, 0, 0), new point3D(300, 0, 0), new point3D(300, 400, 0) };
            point3D end = a.getPointByProg(700, false);
            Assert.Equal(300, end.x, 6);
            Assert.Equal(400, end.y, 6);
        }

        [Fact]
        public void TechnicalScoresExportedAndImportedBackUnderAnotherThreadCulture()
        {
            // export of a 0.75 score then import of the same file, the thread culture not the component's: 0.75 again; a line
            // whose score is no number stops the import and leaves the thread culture as it was
            csiComponent c = Library();
            csiPunteggioOffertaTecnica pt = Start.AddOnce(c, new csiPunteggioOffertaTecnica(c));
            pt.Commissario = "Rossi"; pt.ElementoTecnico = "E1"; pt.Partecipante = "A"; pt.Punteggio = 0.75;
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            CultureInfo other = c.csiCulture.NumberFormat.NumberDecimalSeparator == "," ? CultureInfo.InvariantCulture : new CultureInfo("it-IT");
            string f = Path.Combine(Path.GetTempPath(), "punteggi44h8.csv");
            try
            {
                Thread.CurrentThread.CurrentCulture = other;
                Assert.True(pt.saveExternalData(f, ""));
                Assert.True(pt.loadExternalData(f));
                Assert.Equal(0.75, ((csiPunteggioOffertaTecnica)c.getObject(pt.csiType(), 1)).Punteggio, 6);

                File.WriteAllLines(f, new[] { "File Punteggi", "Rossi;E1;A;abc" });
                Assert.ThrowsAny<FormatException>(() => pt.loadExternalData(f));
                Assert.Same(other, Thread.CurrentThread.CurrentCulture);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void SiteRecordsTakeFractionalHoursAndTheirPaymentFields()
        {
            // "#ADD RegistrazioneAddettoCantiere;date;A1;7.5" (the component's decimal separator): 7.5 ordinary hours;
            // a payment added with type, beneficiary, description and reference keeps all four
            csiComponent c = Library();
            Start.Register(c, new csiAddetto(c), new csiRegistrazioneAddettoCantiere(c), new csiRegistrazionePagamentoCantiere(c));
            Start.AddOnce(c, new csiAddetto(c)).setVar("Codice", "A1");
            csiRegistrazioneAddettoCantiere r = new csiRegistrazioneAddettoCantiere(c, 0);
            r.createDataRow();
            r.setDefault();
            Assert.True(r.setData(new[] { "2022-03-01", "A1", 7.5.ToString(c.csiCulture) }));
            Assert.Equal(7.5, r.hOrd, 6);

            csiRegistrazionePagamentoCantiere p = csiRegistrazionePagamentoCantiere.add(c, new DateTime(2022, 3, 1), "P1", "lavoro", "F01", "Acconto", "Fatt. 12");
            Assert.Equal("lavoro", p.Tipo);
            Assert.Equal("F01", p.Beneficiario);
            Assert.Equal("Acconto", p.Descrizione);
            Assert.Equal("Fatt. 12", p.Riferimento);
        }

        [Fact]
        public void OpeningPanelWithoutProfileOrWall()
        {
            // an opening panel linked to no opening (no profile: J = 0) and to no wall: shear 0, not NaN; thickness and area
            // read without a crash (the stored thickness)
            csiComponent c = Start.Library(Start.Host, Path.Combine(Path.GetTempPath(), "vani.apevani"));
            c.registerObject(new csiProgettoAperturaVani(c));
            c.registerObject(new csiSettoApertura(c));
            c.createDataSet();
            c.checkSingleObj(3219);     // the openings project (its steel safety factor)
            csiSettoApertura s = Start.AddRegistered(c, new csiSettoApertura(c));
            s.setVar("H", 3.0);
            s.setVar("L", 2.0);
            Assert.Equal(0, s.calcVt());
            Assert.Equal(0, s.t);
            Assert.Equal(0, s.A);
        }
    }
}
