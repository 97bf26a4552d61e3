using System;
using System.IO;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core: SWMM time patterns and time series, soakaway wells, catchment area units,
    // rainwater channels
    public class SwmmPatternsDrywellAndChannelTests
    {
        [Fact]
        public void SwmmTimePatternsAreSavedIntoTheModel()
        {
            // time patterns DWF (24 hourly multipliers) and MESI (12 monthly) saved into a SWMM model: each becomes one
            // pattern with all its multipliers, written in [PATTERNS] (the list was cleared and nothing was added)
            csiComponent c = Start.Library(Start.Host);
            Start.Register(c, new csiSwmmTimePattern(c));
            string[] hours = new string[24], months = new string[12];
            for (int i = 0; i < 24; i++) hours[i] = (i + 1).ToString();
            for (int i = 0; i < 12; i++) months[i] = "2";
            csiSwmmTimePattern.add(c, "DWF", string.Join(";", hours));
            csiSwmmTimePattern.add(c, "MESI", string.Join(";", months));
            SWMM swmm = new SWMM();
            csiSwmmTimePattern.save(c, swmm);
            Assert.Equal(2, swmm.patterns.Count);
            Assert.Equal("DWF", swmm.patterns[0].Name);
            Assert.Equal("HOURLY", swmm.patterns[0].Type);
            Assert.Equal(24, swmm.patterns[0].Multiplier.Count);
            Assert.Equal(24, swmm.patterns[0].Multiplier[23]);
            Assert.Equal("MONTHLY", swmm.patterns[1].Type);
            Assert.Equal(12, swmm.patterns[1].Multiplier.Count);
            Assert.Contains("MESI MONTHLY 2 2 2 2 2 2 2 2 2 2 2 2", swmm.getAsInpFile());
        }

        [Fact]
        public void SwmmExportWritesTheModelTimeSeries()
        {
            // a SWMM model holding the time series "Pioggia" (5 on 1 March 2024): its export carries the value in [TIMESERIES]
            // (the series rows were built and dropped, so the section stayed empty)
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.swmm"));
            Assert.True(c != null, string.Join("|", Start.Messages()));
            csiTaskManager.test = false;
            csiTimeSerie.add(c, "Pioggia", new DateTime(2024, 3, 1), 5);
            csiSwmmProject p = (csiSwmmProject)c.getObject(csiCodeOT.OT_SWMM_PROJECT, 1);
            SWMM swmm = p.makeModelSWMM();
            Assert.Single(swmm.timeseries);
            Assert.Equal("Pioggia", swmm.timeseries[0].Name);
            Assert.Equal(5, swmm.timeseries[0].Value);
        }

        [Fact]
        public void SoakawayWellTakesTheLargestStoredVolume()
        {
            // 4 wells D 2 m, 2 m deep (25.13 m3), water table 1 m below, K 100: constant inflow 0.01 m3/s for 10 min of a
            // 20 min run; infiltration 100/3.6e6 x 1.5 x 3 pi x 4 m3/s; the stored volume peaks at 10 min, 600 x (0.01 - Qinf),
            // about 5.06 m3, and the wells suffice (the running volumes were summed at each minute: about 78 m3, insufficient)
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiAfflussoDeflusso(c));
            csiLaminazionePozzoPerdente o = Start.Add(c, new csiLaminazionePozzoPerdente(c));
            o.NumPozzi = 4; o.DiamPozzo = 2; o.zPozzo = 2; o.falda = 1; o.K = 100;
            o.passo = 5; o.Ts = 20;
            o.TipoQe = "Portata costante"; o.Qe = 0.01; o.Te = 10;
            Assert.True(o.recalc("@calc"));
            Assert.Equal(600 * (0.01 - 100 / 3.6e6 * 1.5 * 3 * Math.PI * 4), o.Vmax_inv, 6);
            Assert.Equal("Campo pozzi sufficiente", o.Verifica);
        }

        [Fact]
        public void CatchmentAreaShownInSquareKilometresWithImperialUnits()
        {
            // a catchment of 10 km2 with the imperial unit system: the area is shown as 10 (km2), not divided by the
            // mile-per-kilometre factor as if it were a length (6.213882)
            csiComponent c = Start.Default("hydrocalc");
            csiCalcPortataBacino o = Start.Add(c, new csiCalcPortataBacino(c));
            o.Area = 10;
            c.units.udm = "US";
            Assert.Equal("10", selneNorDoubleConverter.ConvertTo(o, "Area"));
            Assert.Equal(uSdM.kmq, c.getPropertyFormat(o, "Area"));
        }

        [Fact]
        public void RainwaterChannelWithoutSectionTypeHasNoCapacity()
        {
            // a rainwater channel with no section type assigned: its capacity is 0 and the check, the tooltip and Qmax answer
            // (each threw a null reference exception)
            csiComponent c = Start.Library(Start.Host);
            csiCanalePluviale ch = Start.AddObject(c, new csiCanalePluviale(c));
            Assert.Equal(0, ch.calcQmax());
            Assert.Equal(0, ch.Qmax);
            Assert.NotNull(ch.getVerifica(0));
            Assert.Contains("Qo=0/0", ch.getTooltip(null));
        }
    }
}
