using System;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: radiant panel spacing, gas branch fittings, collective flue
    public class BasinPanelsFluesAndGasLossTests
    {
        [Fact]
        public void RadiantPanelSpacingOverTheLastOneReducesTheFactor()
        {
            // a spacing of 0.5 m is over the last one of the table (0.375 m): the factor is the one at 0.375 times
            // 0.375/0.5 = 0.75 (the spacing was clamped first, so the ratio was always 1)
            Assert.Equal(PannelloRadiante.calcFi(0.375, 0.1) * 0.75, PannelloRadiante.calcFi(0.5, 0.1), 9);
        }

        [Fact]
        public void GasBranchFittingsAddTheirEquivalentLengthToThePipe()
        {
            // a G20 branch 10 m long carrying 2 m3/h, with fittings of equivalent length 2 m: its loss is the unit loss J
            // times 10 + 2 = 12 m (the 2 m were added to the loss itself, and the length taken as if in cm)
            csiComponent c = Start.GasPlant();
            csiDiramazioneGas d = Start.Add(c, new csiDiramazioneGas(c));
            d.Tipologia = "G20";
            d.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(10, 0, 0) });
            d.Qv = 2;
            double J = libf_QBianche.calcJ(d.diametro / 1000, 0.001, 2.0 / 1000);
            Assert.True(J > 0);
            Assert.Equal(J * 10, d.getImpiantoProperty("DH", 0, null), 9);
            d.Leq = 2;
            Assert.Equal(J * 12, d.getImpiantoProperty("DH", 0, null), 9);
        }

        // a flue of the project type given (file name in the temp folder): boiler G1 (typology CaldaiaMurale), its channel K1
        // (1 m) to the duct D1, both of typology inoxMono-100 (circular 0.1 m)
        internal static csiImpiantoSmaltimentoFumi Flue(string file, int tipoProgetto, out csiCanaleImpiantoFumi k, out csiCondottoImpiantoFumi d)
        {
            csiComponent c = Start.Library(Start.Host);
            c.FileName = Path.Combine(Path.GetTempPath(), file);
            csiImpiantoSmaltimentoFumi.registerObjects(c);
            Start.Register(c, new csiPiano(c), new csiConditionRec(c));
            csiTipologia boiler = new csiTipologia(c);
            boiler.createDataRow();
            boiler.setDefault();
            boiler.Nome = "CaldaiaMurale";
            boiler.setVar("Parametri", "Qf=24#12;Tw=160#120;CO2=9;Pw=0");
            c.addNewObject(boiler);
            csiTipologia pipe = new csiTipologia(c);
            pipe.createDataRow();
            pipe.setDefault();
            pipe.Nome = "inoxMono-100";
            pipe.setVar("Forma2D", "Circolare piena;0.1");
            pipe.setVar("Parametri", "iso-spess=0;Kcw=1");
            c.addNewObject(pipe);
            csiImpiantoSmaltimentoFumi imp = Start.AddRegistered(c, new csiImpiantoSmaltimentoFumi(c));
            imp.TipoProgetto = ImpiantoSmaltimentoFumi._ListofTipoProgetto[tipoProgetto];
            imp.TeMax = 15; imp.TeMin = -5;
            csiGeneratoreCalore g = Start.AddRegistered(c, new csiGeneratoreCalore(c));
            g.Nome = "G1"; g.setVar("Tipologia", "CaldaiaMurale");
            d = Start.AddRegistered(c, new csiCondottoImpiantoFumi(c));
            d.Nome = "D1"; d.setVar("Tipologia", "inoxMono-100");
            k = Start.AddRegistered(c, new csiCanaleImpiantoFumi(c));
            k.Nome = "K1"; k.setVar("Tipologia", "inoxMono-100"); k.Origine = g.getLinkName(); k.Recapito = d.getLinkName(); k.Lc = 100;
            return imp;
        }

        [Fact]
        public void CollectiveFlueWritesItsFourConditionsOnFloorsInMetres()
        {
            // a collective flue (a boiler, its channel, a shared duct) in a building of two floors 3 m high: the calculation
            // lists the conditions A, B, C, D and stores the results of each, D too (none were created in this branch, so no
            // result was stored, or an earlier single-flue run's were reused) and each floor's stretch of duct is 3 m long
            // (3 cm before); the boiler's floor is the one named as the boiler reports it ("")
            csiCanaleImpiantoFumi k;
            csiCondottoImpiantoFumi d;
            csiImpiantoSmaltimentoFumi imp = Flue("casa.fumi", 1, out k, out d);
            csiComponent c = imp.component;
            csiPiano p1 = Start.AddRegistered(c, new csiPiano(c)), p2 = Start.AddRegistered(c, new csiPiano(c));
            p1.Nome = ""; p1.h = p2.h = 3;
            imp.calculate(0);
            string[] texts = Start.Texts(c);
            Assert.Equal(new[] { "A", "B", "C", "D" }, c.getObjects(245).Select(o => o.getVarS("Nome")).ToArray());
            Assert.NotNull(c.getObjects(csiObjectType.csiMD_ConditionRec, "Condizione", "D"));
            Assert.Equal(4, texts.Count(t => t == "Lunghezza [m]: 3"));
        }
    }
}
