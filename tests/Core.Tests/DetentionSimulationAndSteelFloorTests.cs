/*
 * Four independent tests, each building a component through the Start helpers, adding objects with
 * their fields set, then running an action or calculation and checking the values it stores. A
 * detention basin run checks its stored maximum volume. A type is exported to a csv file and read
 * back line by line. A simulation built from hour-only strings checks its start and end. A steel
 * floor, its walls and its section are assembled, calculated and checked through the shear
 * verification rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // the gravest of the mended faults that a run shows, on plain input
    public class DetentionSimulationAndSteelFloorTests
    {
        [Fact]
        public void DetentionBasinInflowStopsAtItsDuration()
        {
            // "Calcolo volumi" as DetentionBasinVolumesUnderConstantInflow, but the inflow (0.01 m3/s) lasts 10 of the
            // 30 simulated minutes: volume 0.01*60*10 = 6 m3 (not 18 m3, the inflow of all 30 minutes)
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazioneInvaso o = Start.Add(c, new csiLaminazioneInvaso(c));
            o.TipoQe = "Portata costante"; o.Qe = 0.01; o.Te = 10; o.Ts = 30;
            o.FormaInvaso = "rettangolare"; o.LungInvaso = 5; o.LargInvaso = 2; o.HmaxInvaso = 2;
            o.Svuotamento = "stramazzo di tipo Bazin"; o.zSoglia = 10;
            Assert.True(Start.Run(o, "Calcolo volumi"));
            Assert.Equal(6, o.Vmax_inv, 6);
        }

        [Fact]
        public void TypesExportToCsv()
        {
            // types archive (type 262) exported to a csv file: a header and one "Nome;Categoria" row per type
            csiComponent c = Start.Library(Start.Host);
            csiTipo t = Start.Add(c, new csiTipo(c));
            t.Nome = "S275"; t.Categoria = "Acciai";
            // The Guid gives each run its own file name; the file is deleted only when the asserts
            // before it pass.
            string file = Path.Combine(Path.GetTempPath(), "detentionsimulation-" + Guid.NewGuid().ToString("N") + ".csv");
            Assert.True(t.saveExternalData(file, ""));
            Assert.Equal(new[] { "EDS-Tipi: Nome;Categoria", "S275;Acciai" }, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void SimulationWindowFromHoursOnly()
        {
            // simulation from "8" to "10" (hours only): it runs from 08:00 to 10:00 of its days, not from midnight
            csiComponent c = Start.Rete();
            // The arguments are start and end as hour-only strings, then a 15-minute step.
            csiSimulazione sim = csiSimulazione.add(c, "8", "10", "00:15");
            // Eight hours after DataInizio, so the hour-only start counts from midnight of that
            // day.
            Assert.Equal(sim.DataInizio.AddHours(8), sim.getDataInizioSimul());
            Assert.Equal(sim.DataFine.AddHours(10), sim.getDataFineSimul());
        }

        [Fact]
        public void SteelFloorOverloadedInShearAtTheFarSupport()
        {
            // the floor of SteelFloorSectionWithTheSteelPickedFromTheBaseTypes with Qk 50: q = 1.3*1.5 + 1.5*50 = 76.95 kN/m,
            // T = 76.95*6/2 = 230.85 kN > Vrd 211.70 kN at both supports (negative at the far one): neither is verified
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"), "solaio.solacc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // An empty LibraryDataSet document is written so that Start.Open has a file to load.
            File.WriteAllText(file, "<?xml version=\"1.0\" standalone=\"yes\"?>\n<LibraryDataSet>\n</LibraryDataSet>\n");
            csiComponent c = Start.Open(file);
            Start.Register(c, new csiCarico(c), new csiTrattoSezioneSolaio(c), new csiSezioneVerificaSolaioAcciaioSLU(c), new csiSezioneVerificaSolaioAcciaioSLE(c));
            // Each tuple holds a name, a shape field, its shape text and the Parametri text: the
            // wall M30, the floor SA with its profile IPE 200, and IPE 200 with its section
            // values.
            foreach (var t in new[] { ("M30", "Forma3D", "Cubo;1;0.3;3", ""), ("SA", "Forma2D", "Rettangolare piena;0.2;0.2", "trave_It=100;profilato=IPE 200"),
                ("IPE 200", "Forma2D", "Rettangolare piena;0.1;0.2", "A=28.5;Iy=1943;Wely=194.3;Wply=220.6;Avz=14") })
            {
                csiTipologia k = Start.AddOnce(c, new csiTipologia(c));
                k.Nome = t.Item1; k.setVar(t.Item2, t.Item3); k.setVar("Parametri", t.Item4);
            }
            Start.AddOnce(c, new csiProgettoSolaioAcciaio(c));
            Start.Register(c, new csiMuro(c), new csiCampoSolaioAcciaio(c));
            // Clones the component's own object of the prototype's type, then gives it a data row
            // and defaults before its Tipologia is set; adding it must succeed.
            Func<csiObject, string, csiObject> draw = (proto, tipologia) =>
            {
                csiObject o = c.getObject(proto.csiType()).clone();
                o.createDataRow();
                o.setDefault();
                o.setVar("Tipologia", tipologia);
                Assert.True(c.addNewObject(o));
                return o;
            };
            // The wall, floor and wall order is kept in the section's element list, so rows 0 and
            // 2 of the verification are the two supports.
            csiObject[] e = { draw(new csiMuro(c), "M30"), draw(new csiCampoSolaioAcciaio(c), "SA"), draw(new csiMuro(c), "M30") };
            csiCampoSolaioAcciaio f = (csiCampoSolaioAcciaio)e[1];
            f.Nome = "F1"; f.G1 = 1.5; f.Qk = 50;
            // The corners span 600 by 400 drawing units, so the 6 m span in the test's comment
            // runs along x.
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(600, 0, 0), new point3D(600, 400, 0), new point3D(0, 400, 0) });
            csiSezioneSolaioAcciaio s = Start.AddOnce(c, new csiSezioneSolaioAcciaio(c));
            s.Nome = "S1";
            // The section's elements are given as their links joined by ';'.
            s.setElements(string.Join(";", e.Select(o => o.getLink())));
            s.Materiale = "S275";
            s.calculate();
            // Type 630 holds the verification rows: one for each of the three elements.
            csiObject[] slu = c.getObjects(630);
            Assert.Equal(3, slu.Length);
            Assert.Equal(-230.85, slu[2].getVarD("T"), 2);
            Assert.Contains("T>Trd", slu[0].getVarS("Verifica"));
            Assert.Contains("T>Trd", slu[2].getVarS("Verifica"));
        }
    }
}
