using System;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // second part: networks, analysis and simulation, through the components and their objects
    public class NetworkJobTests2
    {
        // the model's pipe typology PE110: section 110 x 10 mm, Gauckler-Strickler Ks = 90
        static void Pe110(csiComponent c)
        {
            csiTipologia tip = new csiTipologia(c);
            tip.createDataRow();
            tip.setDefault();
            tip.Nome = "PE110";
            tip.setVar("Categoria", "Materiali.Tubazioni");
            tip.setVar("Forma2D", "Circolare cava;0.11;10");
            tip.setVar("Parametri", "Kgs=90");
            c.addNewObject(tip);
        }

        static csiCondotta Pipe(csiComponent c, string nome, string da, string a, point3D p1, point3D p2)
        {
            // as the pipe generator adds a pipe (csiGeneraAcquedotto.makeTratto)
            csiCondotta t = new csiCondotta(c);
            t.createDataRow();
            t.setDefault();
            t.setVar("Tipologia", "PE110");
            t.saveCoords(0, new[] { p1, p2 });
            t.Nome = nome;
            t.setVar("Origine", "PozzettoAcquedotto." + da);
            t.setVar("Recapito", "PozzettoAcquedotto." + a);
            c.addNewObject(t);
            return t;
        }

        [Fact]
        public void WaterNetworkCalculationWithPipeLengthsFromCoordinates()
        {
            // csiAcqNet.calculate: intake P0 (H = 100 m) -> T1 (100 m) -> P1 (draws 2 l/s) -> T2 (50 m) -> P2 (draws 1 l/s)
            // pipe PE110: D = 110 - 2*10 = 90 mm, Gauckler-Strickler Ks = 90: r = 10.294/Ks^2/D^5.33 = 476.42 s2/m6 per m
            // tree network: Q1 = 3 l/s, Q2 = 1 l/s; DH1 = 476.42 * 0.003^2 * 100 = 0.4288 m, DH2 = 476.42 * 0.001^2 * 50 = 0.0238 m
            // H1 = 99.5712, H2 = 99.5474; V1 = 0.003/(pi 0.09^2/4) = 0.4716 m/s
            csiComponent c = Start.New("examples/rete.acq");
            Pe110(c);
            csiCalcoloReteAcquedotto opz = (csiCalcoloReteAcquedotto)c.getObject(3132, 0);   // the network's calculation settings
            opz.createDataRow();
            opz.setDefault();
            opz.Formula = "Gauckler-Strickler";
            c.addNewObject(opz);
            csiPozzettoAcquedotto.add(c, "P0", 0, 0, 90, "presa", 100, 0);
            csiPozzettoAcquedotto.add(c, "P1", 100, 0, 90, "erogazione", 0, 2);
            csiPozzettoAcquedotto.add(c, "P2", 100, 50, 90, "erogazione", 0, 1);
            csiCondotta t1 = Pipe(c, "T1", "P0", "P1", new point3D(0, 0, 0), new point3D(100, 0, 0));
            csiCondotta t2 = Pipe(c, "T2", "P1", "P2", new point3D(100, 0, 0), new point3D(100, 50, 0));

            ((csiAcqNet)c).calculate(0);
            Assert.Contains("Calcolo effettuato con successo", Start.Texts(c));
            Assert.Equal(100, t1.Lunghezza, 6);
            Assert.Equal(3, t1.Qo, 6);
            Assert.Equal(1, t2.Qo, 6);
            Assert.Equal(0.4716, t1.V, 4);
            Assert.Equal(0.4288, t1.getVarD("DH"), 4);
            Assert.Equal(0.0238, t2.getVarD("DH"), 4);
            Assert.Equal(99.5474, c.getObject(143, 3).getVarD("H"), 4);
        }

        [Fact]
        public void WaterSchemeGeneratorChainsThePipes()
        {
            // "Genera" (csiGeneraAcquedotto.generaSchema) from the origin along x: A 50 m then B 30 m,
            // in drawing units of 100 per m: A from (0,0) to (5000,0), B from (5000,0) to (8000,0)
            csiComponent c = Start.New("examples/rete.acq");
            Pe110(c);   // the pipe types offered (Materiali.Tubazioni)
            csiGeneraAcquedotto g = (csiGeneraAcquedotto)c.getObject(3123, 0);
            g.createDataRow();
            g.setDefault();
            c.addNewObject(g);
            g.Nome1 = "A"; g.Lunghezza1 = 50; g.Condotta1 = "PE110";
            g.Nome2 = "B"; g.Lunghezza2 = 30; g.Condotta2 = "PE110";
            Assert.True(g.ExecuteAction(null, g.getCommands()["Genera"].cmd, 0, 0, ""));
            Assert.Equal(2, c.getDataCount(124));
            point3D[] a = c.getObject(124, 1).loadCoords(0), b = c.getObject(124, 2).loadCoords(0);
            Assert.Equal("A", c.getObject(124, 1).getName());
            Assert.Equal(new[] { 0.0, 5000 }, Array.ConvertAll(a, p => p.x));
            Assert.Equal(new[] { 5000.0, 8000 }, Array.ConvertAll(b, p => p.x));
            Assert.Equal("PE110", c.getObject(124, 2).getVarS("Tipologia"));
        }
    }
}
