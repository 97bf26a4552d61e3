using System;
using System.Globalization;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows (event import, draining-area import, SWMM links to a divider)
    public class DrainageImportTests
    {
        [Fact]
        public void EventImportWarnsOnBadRowsAndGoesOn()
        {
            // contact A1; rows: 30 February, a non-numeric month, an unknown contact Z9, then a good row of 5 March 2021:
            // the import goes on to the good row (it stopped at 30 February), each bad row has its own warning
            csiComponent c = Start.Calculator();
            Start.Register(c, new csiCategoriaAnagrafica(c), new csiAnagrafica(c), new csiCategoriaEvento(c), new csiEvento(c));
            string dir = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string ana = Path.Combine(dir, "ana.xml");
            File.WriteAllText(ana, "<ArchivioAnagrafica><Anagrafica Codice=\"A1\" Cognome=\"Rossi\"/></ArchivioAnagrafica>");
            Assert.True(new csiAnagrafica(c).loadExternalData(ana));
            string csv = Path.Combine(dir, "eventi.csv");
            File.WriteAllText(csv, "A1;2021-02-30;Telefonata;prima\nA1;2021-xx-05;Telefonata;seconda\nZ9;2021-03-05;Telefonata;terza\n" +
                "A1;2021-03-05;Telefonata;quarta\n");
            c.clearMessages();
            Assert.True(new csiEvento(c).loadExternalData(csv));
            System.Data.DataTable ev = c.getDataTable(new csiEvento(c).csiType());
            Assert.Equal(new[] { "quarta" }, ev.Rows.Cast<System.Data.DataRow>().Select(r => r["Descrizione"].ToString()));
            string[] texts = Start.Texts(c);
            Assert.Contains(texts, t => t.StartsWith("(1) Data non valida"));
            Assert.Contains(texts, t => t.StartsWith("(2) Data non valida"));
            Assert.Contains(texts, t => t.StartsWith("(3) Contatto sconosciuto"));
        }

        [Fact]
        public void DrainingAreaImportReadsDecimalPointsOnACommaLocale()
        {
            // an area S9 with corners (10.5, 0), (20.5, 0), (20.5, 10.25) read on an Italian machine (decimal comma): the
            // corners stay 10.5 m etc. (1050 drawing units less the territory's origin); the dot was read as a group separator (105)
            csiComponent c = Start.Rete();
            string f = Path.Combine(Start.Dir(c), "aree.csv");
            File.WriteAllText(f, "Nome;Coordinate;Recapito;Phi;Wp\nS9;10.5,0,20.5,0,20.5,10.25;?;0;0\n");
            CultureInfo before = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("it-IT");
                Assert.True(c.getObject(eiEntityName.core_RcAreaColante).loadExternalData(f));
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
            csiAreaColante a = (csiAreaColante)c.getObject(eiEntityName.core_RcAreaColante, "Nome", "S9");
            point3D[] p = a.loadCoords(0);
            csiTerritorio t = c.getTerritorio();
            double x0 = t == null ? 0 : t.getX(), y0 = t == null ? 0 : t.getY();
            Assert.Equal(1050 - x0, p[0].x, 6);
            Assert.Equal(2050 - x0, p[1].x, 6);
            Assert.Equal(1025 - y0, p[2].y, 6);
        }

        [Fact]
        public void SwmmLinkToADividerIsFoundAndMissingNodeLeavesNoVertices()
        {
            // divider D9 at (5, 7) chosen as C1's inlet: the link starts there (it had no coordinates); with its outlet
            // renamed to a node that does not exist the viewer's coordinates action (makeVertex) makes no vertices (it threw)
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.swmm"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiTaskManager.test = false;
            csiSwmmProject pr = (csiSwmmProject)c.getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
            pr.importINP(Path.Combine(Start.Root, "examples", "rete.inp"));
            csiObject d = Start.AddRegistered(c, new csiSwmmDivider(c));
            d.setVar("Name", "D9"); d.setVar("X", 5.0); d.setVar("Y", 7.0);
            csiSwmmLink l = (csiSwmmLink)c.getObject(csiDataStore.ObjTypes.csiSwmmConduit, "Name", "C1");
            l.setVar("Inlet", "D9");
            point3D[] pts = l.loadCoords(0);
            Assert.NotNull(pts);
            Assert.Equal(500, pts[0].x, 6);
            Assert.Equal(700, pts[0].y, 6);
            l.setVar("Outlet", "NESSUNO");
            l.makeVertex();
            Assert.Empty(c.getObjects(l.getTypeVertex()) ?? new csiObject[0]);
        }
    }
}
