using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: the works offered for a service type, copied tax codes, the culture after a
    // number conversion, the simulation window's minutes and the heating thousandths of external areas
    public class WorksTaxCodesCultureHoursAndThousandthsTests
    {
        // what a property grid hands a type converter: the object edited and the property
        class Context : ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container { get { return null; } }
            public object GetService(Type serviceType) { return null; }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
        }

        [Fact]
        public void WorksOfferedAreThoseOfTheEditedServiceTypesGroup()
        {
            // A of the group "Infrastrutture" (bridges, roads, ...), then B set to "Pianificazione": editing A's Opera offers
            // A's works, not B's town planning
            csiComponent c = Start.Library(Start.Record);
            csiTipoPrestazione a = Start.Add(c, new csiTipoPrestazione(c));
            a.Gruppo = csiTipoPrestazione._ListofGruppi[3];
            a.ExecuteAction(null, 99, 0, 0, "Gruppo");
            csiTipoPrestazione b = Start.AddRegistered(c, new csiTipoPrestazione(c));
            b.Gruppo = csiTipoPrestazione._ListofGruppi[0];
            b.ExecuteAction(null, 99, 0, 0, "Gruppo");
            PropertyDescriptor opera = TypeDescriptor.GetProperties(a)["Opera"];
            Assert.Equal(csiTipoPrestazione._ListofOpere4,
                opera.Converter.GetStandardValues(new Context { Instance = a, PropertyDescriptor = opera }).Cast<string>());
        }

        [Fact]
        public void CopiedTaxCodeKeepsRateAndReference()
        {
            // a 22 % code with its law reference copied (Tree Copia, clone): the copy has 22 and the reference too
            csiComponent c = Start.Library(Start.Record);
            csiCodiceImposta iva = Start.Add(c, new csiCodiceImposta(c));
            iva.Nome = "IVA22"; iva.Descrizione = "IVA 22%"; iva.Percentuale = 22; iva.Riferimento = "Art. 16 DPR 633/72";
            csiCodiceImposta copy = (csiCodiceImposta)iva.clone();
            Assert.Equal(new object[] { "IVA22", 22.0, "Art. 16 DPR 633/72" }, new object[] { copy.Nome, copy.Percentuale, copy.Riferimento });
        }

        [Fact]
        public void NumberConversionGivesTheThreadItsCultureBack()
        {
            // "1.5" read under the component's culture (decimal point) on a German thread: 1.5, and the thread is German again afterwards
            csiComponent c = Start.Library(Start.Record);
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(1.5, c.convertToDouble("1.5"));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void SimulationRecordsOfTheWindowFromItsHoursAndMinutes()
        {
            // simulation 08:00-10:00 on rete.fgn, C1's Qo recorded at 08:05 (inside) and 10:05 (outside): only 08:05 is read,
            // not the window 08:08-10:10 that adds the hours again as minutes
            csiComponent c = Start.Rete();
            csiSimulazione sim = csiSimulazione.add(c, "08:00", "10:00", "00:15");
            csiSimulRec.add(c, sim.DataInizio, "08:05", "CollettoreScarico.C1", "Qo", "1");
            csiSimulRec.add(c, sim.DataInizio, "10:05", "CollettoreScarico.C1", "Qo", "3");
            Assert.Equal(new[] { "08:05" }, c.getSimulRec("CollettoreScarico.C1", "Qo").Select(r => r.getVarS("ora")));
        }

        [Fact]
        public void ExternalAreaTakesNoHeatingThousandths()
        {
            // U1 with a room (80 m2, 240 m3, 10 m2 radiant) and a garden (20 m2) in ownership A (room 800, garden 200) and heating R
            // (50 % volume, 50 % radiant): the garden has neither, so it takes 0 of R and U1 takes 1000, not 1200
            TabMil ms = new TabMil();
            ms.addTabellaProprietà("A", false, false);
            ms.addTabellaRiscaldamento("R", 50, 50);
            int u1 = ms.addUnità("U1", 1.0, "A R", 0, "P1");
            ms.addVano("Soggiorno", "Soggiorno", "U1", u1, 1.0, 80, 240, 10, "", "P1");
            ms.addAreaEsterna("Giardino", "Giardino", "U1", u1, 1.0, 20, "");
            ms.calc();
            Assert.Equal(0, ms.vaniM.Single(v => v.name == "Giardino" && v.tab == "R").millesimi, 6);
            Assert.Equal(1000, ms.unitaM.Single(u => u.tab == "R").millesimi, 6);
        }
    }
}
