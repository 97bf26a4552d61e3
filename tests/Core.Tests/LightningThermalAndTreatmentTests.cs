using System;
using System.Globalization;
using System.IO;
using System.Threading;
using selbeZa;
using Xunit;

namespace Core.Tests
{
    // faults that a run shows in the built core
    public class LightningThermalAndTreatmentTests
    {
        static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "coretests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void ExportThenImportUnderTheItalianLocaleKeepsTheValues()
        {
            // the program runs under the Italian locale (decimal comma): annual rain maxima 12.5 / 20.25 ... exported and
            // imported back give the same numbers (the export wrote "12,5" and the import split it at the comma);
            // a prima nota line "fattura 1, acconto" of 1250.5 exported (';', "1250,5") and imported back keeps its
            // description and amounts (the import split at the commas: 1250 dare, 5 avere)
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                csiComponent c = Start.Default("hydrocalc");
                c.registerObject(new csiStazionePioggia(c));
                c.registerObject(new csiMassimiAnnualiPioggia(c));
                c.createDataSet();
                csiStazionePioggia.add(c, "S");
                csiMassimiAnnualiPioggia m = csiMassimiAnnualiPioggia.add(c, "S", 2001, 12.5, 20.25, 30, 40, 50, 5.5, 6, 7, 8.75);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                string csv = TempFile("massimi.csv");
                Assert.True(m.saveExternalData(csv, ""));
                Assert.True(m.loadExternalData(csv));
                Thread.CurrentThread.CurrentCulture = old;
                csiMassimiAnnualiPioggia b = (csiMassimiAnnualiPioggia)c.getObject(ListCsi.csiMassimiAnnualiPioggia, 2);
                Assert.Equal(new[] { 2001, 12.5, 20.25, 30, 40, 50, 5.5, 6, 7, 8.75 },
                    new[] { b.Anno, b.h1, b.h3, b.h6, b.h12, b.h24, b.h15m, b.h30m, b.h45m, b.h60m });

                csiComponent k = Start.Library(Start.Host, TempFile("model.studio"));
                Start.Register(k, new csiConto(k), new csiVocePrimaNota(k));
                csiVocePrimaNota vp = csiVocePrimaNota.add(k, new DateTime(2024, 3, 15), "fattura 1, acconto", "CLIENTI", "", 1250.5, 0, "F1");
                Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
                string txt = TempFile("primanota.csv");
                Assert.True(vp.saveExternalData(txt, ""));
                Assert.True(vp.loadExternalData(txt));
                Thread.CurrentThread.CurrentCulture = old;
                csiVocePrimaNota back = (csiVocePrimaNota)k.getObject(314, 2);
                Assert.Equal(new DateTime(2024, 3, 15), back.Data);
                Assert.Equal(new[] { "fattura 1, acconto", "CLIENTI", "", "F1" }, new[] { back.Descrizione, back.DARE, back.AVERE, back.Riferimento });
                Assert.Equal(new[] { 1250.5, 0 }, new[] { back.ImportoDARE, back.ImportoAVERE });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void ThermalZoneClassFollowsItsOwnIndex()
        {
            // GG 2000, floor 100 m2, 1000 m3, dispersing surface 100 m2 with SxU 5 W/K: QT = 0.22 x 2000 x 5 = 2200,
            // eta 0.8 -> Q = 2750, Epi_mq = 27.5 kWh/m2 year -> class D (25.2 <= 27.5 < 31.5); the limit 32.18312 would give E
            csiComponent c = Start.Calculator(Start.Record);
            csiElementoDisperdente e = Start.AddObject(c, new csiElementoDisperdente(c));
            e.Superficie = 100;
            e.setVar("SxU", 5.0);
            csiZonaTermica z = Start.AddObject(c, new csiZonaTermica(c));
            z.GG = 2000; z.Apav = 100; z.Vlordo = 1000; z.eta = 0.8;
            Assert.Equal(27.5, z.Epi_mq, 6);
            Assert.Equal("D", z.Classe);
        }

        [Fact]
        public void LightningRiskOfAnInternalZoneWithExternalRiskAndCulturalHeritage()
        {
            // "Calcola": structure as in StructuralJobTests5 (Nd = 0.0193097 /year, Pb = 1), no people count given (R1nt 0),
            // external risk LFE 1 for 876 h a year; internal zone with the external-risk flag, no protection (rp 1),
            // ordinary fire risk (rf 0.01), heritage 100 of 1000, R3Lf left at its default (first of its list, LF 0.1):
            // R1 = Nd Pb (LBV 0 + LBVE 1 x 876/8760) = 1.93097e-3 (it was NaN: 0 people / 0); R3 = Nd Pb rp rf LF 100/1000 = 1.93097e-6
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.handleCommand = Start.Calculate;
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            Start.Add(c, new csiRischiRF(c));
            csiStrutturaRF s = Start.Add(c, new csiStrutturaRF(c));
            s.NG = 4; s.CD = csiStrutturaRF._ListofPosizione[2]; s.L = 20; s.W = 10; s.H = 10; s.Pb = csiStrutturaRF._ListofPb[0];
            s.R1t = 1e-5; s.R1Lfe = 1; s.R1te = 876; s.R3ct = 1000; s.R3t = 1e-3;
            csiZonaInternaRF z = Start.Add(c, new csiZonaInternaRF(c));
            z.Descrizione = "Museo"; z.RFE = true; z.R3cz = 100;
            z.rp = csiZonaInternaRF._ListofRidMP[1]; z.rf = csiZonaInternaRF._ListofRidRI[4];
            Assert.True(s.ExecuteAction(null, s.getCommands()["Calcola"].cmd, 0, 0, ""));
            Assert.Equal(1.93097e-3, s.R1, 8);
            Assert.Equal(1.93097e-6, s.R3, 11);
        }

        [Fact]
        public void TricklingFilterDefaultDiameterGivesTheMinimumSurface()
        {
            // default plant (.depura) with a trickling filter: "@default" sizes 2 circular filters 3 m high from the minimum
            // volume Vm = QBOD5 / 0.4 = 262.5 / 0.4 = 656.25 m3 (328.125 each): minimum surface Vmx = 656.25 / 2 / 3 = 109.375 m2,
            // D = round(sqrt(4 Vmx / pi), 1) + 0.1 = 11.9 m, V = pi 11.9^2 / 4 x 3 = 333.66 m3 >= 328.125: verified
            // (it was D = round(sqrt(Vmx), 1) + 0.1 = 10.6 m, V = 264.7 m3: not verified)
            Start.Program(new appEvnoVoIdraulica(), true);
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.depura"), true);
            csiImpiantoDepurazione imp = (csiImpiantoDepurazione)c.getObject(5037, 1);
            imp.recalc("Tipo");
            csiDepFiltroPercolatore f = Start.AddOnce(c, new csiDepFiltroPercolatore(c));
            Assert.True(f.recalc("@default"));
            Assert.Equal(328.125, f.getVarD("Vmin1"), 6);
            Assert.Equal(11.9, f.Diametro, 9);
            Assert.Equal(333.6607, f.getVarD("Volume"), 4);
            Assert.Equal("Verificato", f.getVarS("Verifica1"));
        }

        [Fact]
        public void ScreedKeepsItsDrainTargetWhenTheListIsOld()
        {
            // the screed's list of drain targets was built before downpipe P1 existed; the user sets P1 as the target:
            // reading the property (the list does not hold P1) keeps the stored assignment (it was overwritten with "(non assegnato)")
            csiComponent c = Start.Default("hydrocalc");
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiMassettoPendenza(c));
            c.registerObject(new csiPluviale(c));
            c.createDataSet();
            csiMassettoPendenza m = Start.AddRegistered(c, new csiMassettoPendenza(c));
            m.checkRecapiti();
            csiPluviale p = Start.AddRegistered(c, new csiPluviale(c));
            p.setVar("Nome", "P1");
            m.Recapito = p.getLinkName();
            string shown = m.Recapito;   // the read the fault names
            Assert.Equal(p.getLinkName(), m.getVarS("Recapito"));
            m.checkRecapiti();
            Assert.Equal(p.getLinkName(), m.Recapito);
        }
    }
}
