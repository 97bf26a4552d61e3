using System;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: room coefficients, palette colours, wall split, site records
    public class ColoursWallSplitStationsAndSiteLogTests
    {
        [Fact]
        public void RoomCoefficientOfAnotherTypeIsNotADuplicate()
        {
            // after seeding (Camera has its Utilizzazione factor) a new row Camera / Luminosità passes the insert check;
            // a second Camera / Utilizzazione is still rejected (the first was rejected too, only the description was counted)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiCoefficienteVanoStiImm(c));
            csiCoefficienteVanoStiImm.checkCoeff(c);
            csiCoefficienteVanoStiImm k = new csiCoefficienteVanoStiImm(c);
            k.createDataRow(); k.setDefault();
            k.Descrizione = "Camera"; k.Tipo = "Luminosità"; k.Valore = 1.1;
            Assert.True(k.getCheck(csiObject.checkMode.insert).bResult);
            k.Tipo = "Utilizzazione";
            Assert.False(k.getCheck(csiObject.checkMode.insert).bResult);
        }

        [Fact]
        public void NextAndPreviousColourWalkThePalette()
        {
            // from light grey (palette 8) two steps on give 9 (255 0 0) and 10 (255 127 127), and back two steps 8 again
            // (9 holds the same red as 0, so the index fell back to 0 and the walk looped over the first nine colours)
            csiColor col = new csiColor(192, 192, 192);
            Assert.Equal(8, col.ColorIndex);
            col.NextColor();
            col.NextColor();
            Assert.Equal(10, col.ColorIndex);
            Assert.Equal("255 127 127", col.ToString());
            col.PreviousColor();
            col.PreviousColor();
            Assert.Equal(8, col.ColorIndex);
            Assert.Equal("192 192 192", col.ToString());
        }

        [Fact]
        public void WallSplitsAtAPoint()
        {
            // wall M1 from (0, 0) to (5, 0) on floor P1, split at (2, 0): M1 ends at (2, 0) and a new wall runs from (2, 0)
            // to (5, 0) (the ends were null and the split threw a null reference exception); at its own end it is not split
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = Path.Combine(Path.GetTempPath(), "muri.apevani");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiMuro(c));
            c.createDataSet();
            csiTipologia t = Start.AddRegistered(c, new csiTipologia(c));
            t.Nome = "Muratura"; t.setVar("Forma3D", "Cubo;1;0.3;3");
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiMuro m = Start.AddRegistered(c, new csiMuro(c));
            m.setVar("Nome", "M1"); m.Tipologia = "Muratura"; m.setVar("Piano", "P1");
            m.setVar("X", 0); m.setVar("Y", 0); m.setVar("X2", 5); m.setVar("Y2", 0);
            Assert.False(m.dividi(new point3D(5, 0, 0), 0.01));
            Assert.True(m.dividi(new point3D(2, 0, 0), 0.01));
            Assert.Equal(2, c.getDataCount(401));
            Assert.Equal(new[] { 0.0, 0, 2, 0 }, new[] { m.getX(0), m.getY(0), m.getX2(0), m.getY2(0) });
            csiMuro n = (csiMuro)c.getObject(401, 2);
            Assert.Equal(new[] { 2.0, 0, 5, 0 }, new[] { n.getX(0), n.getY(0), n.getX2(0), n.getY2(0) });
            Assert.Equal("P1", n.Piano);
        }

        [Fact]
        public void SiteRecordTakesTheHourlyCostOfTheWorkerChosenByCode()
        {
            // worker A1 (Mario Rossi, 25 an hour) chosen from the list, which stores the code A1: the hourly cost is 25
            // (the code was looked up among the names, nothing was found and the cost stayed 0)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiAddetto(c), new csiRegistrazioniCantiere(c));
            csiAddetto a = Start.AddRegistered(c, new csiAddetto(c));
            a.Codice = "A1"; a.Nominativo = "Mario Rossi"; a.CostoOrd = 25;
            csiRegistrazioniCantiere r = Start.AddRegistered(c, new csiRegistrazioniCantiere(c));
            r.Tipo = "Addetti"; r.Addetto = "A1";
            Assert.Equal(25, r.calc(null, "cOrd", 0), 6);
        }
    }
}
