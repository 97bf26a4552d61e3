using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // third part: the plants on a component created behind the modules' licence gate (.thermo, .idrosan, ... stay
    // behind their flags) with the steps OpenCsiComponent takes once a domain is enabled, edsApp included (it builds the types
    // the component has no case for); the test is the host: it runs the processes the program hands it and answers yes.
    public class PlantJobTests3
    {
        static point3D[] Rect(double x, double y) { return new[] { new point3D(0, 0, 0), new point3D(x, 0, 0), new point3D(x, y, 0), new point3D(0, y, 0) }; }

        [Fact]
        public void HeatingPlantAssignsLoadsAndSizesRadiators()
        {
            // floor P1 h = 3 m, room V1 4 x 5 m: V = 60 m3; QwSpec 30 W/m3 -> "Assegna carichi": Qtermico = 1800 W
            // "Dimensiona caloriferi" (yes: share the room load): 2 radiators -> Qfab = 900 W each;
            // typology RAD Q50 = 120 W per element (80 x 100 x 600 mm): Qnom = 120*E >= 900 -> E = 8 (960 W)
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
            csiVano v = csiVano.add(c, "V1", "P1", Rect(4, 5), "", "", "");
            Start.Add(c, new csiImpiantoTermico(c)).QwSpec = 30;
            csiObject it = c.getObject(csiFactory.TIPO_IMPIANTOTERMICO, 1);   // as the host takes it
            csiCalorifero r1 = Start.Add(c, new csiCalorifero(c)), r2 = Start.Add(c, new csiCalorifero(c));
            foreach (csiCalorifero r in new[] { r1, r2 }) { r.Vano = "V1"; r.Tipologia = "RAD"; }

            Assert.True(Start.Run(it, "Assegna carichi"));
            Assert.Equal(1800, v.Qtermico, 6);
            Assert.True(Start.Run(it, "Dimensiona caloriferi"));
            Assert.Equal(900, r1.Qfab, 6);
            Assert.Equal(8, r1.Elementi);
            Assert.Equal(8, r2.Elementi);
            Assert.Equal(960, r2.Qnom, 6);

            // radiator "Dimensiona": the radiator calculator takes the radiator's load and typology, the user's data change
            // recalculates it: Tm = (70+60)/2 = 65, DT = 45; Qe = 120*(45/50)^1.3 = 104.63 W; E = trunc(900/104.63)+1 = 9;
            // element width B = 0.1 m of the typology's shape = 100 mm: Lt = 100*9 = 900 mm
            csiCalcCalorifero calc = Start.Add(c, new csiCalcCalorifero(c));
            Assert.True(Start.Run(r1, "Dimensiona"));
            Assert.Equal(900, calc.Qamb, 6);
            calc.ExecuteAction(null, 99, 0, 0, "Qamb");
            Assert.Equal(105, calc.Qe, 6);
            Assert.Equal(9, calc.Elementi);
            Assert.Equal(900, calc.Lt, 6);
        }
    
        [Fact]
        public void WaterSupplyPlantBranchDemand()
        {
            // "Verifica" -> calculate: collector C1 feeds a washbasin (UCf 1) and a WC (UCf 3) through cold-water branches;
            // UC of a branch = UC of the fixture it feeds, C1 UCf = 1 + 3 = 4; Q = UC/10 up to the 6 UC peak: 0.1 and 0.3 l/s;
            // branches of 16 mm (MS16), under VmaxDir 1.5 m/s: V = 0.0003/(pi*0.016^2/4) = 1.492 m/s
            csiComponent c = Start.Library(Start.Host);
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "casa.idrosan");
            csiTipologia pipe = new csiTipologia(c);
            pipe.createDataRow();
            pipe.setDefault();
            pipe.Nome = "MS16";
            pipe.setVar("Forma2D", "Circolare piena;0.016");
            c.addNewObject(pipe);
            Start.Add(c, new csiImpiantoIdrico(c));
            csiCollettoreIdrico col = Start.Add(c, new csiCollettoreIdrico(c));
            col.Nome = "C1";
            csiIdrosanitario lav = Start.Add(c, new csiIdrosanitario(c)), wc = Start.Add(c, new csiIdrosanitario(c));
            lav.Tipo = "Lavabo"; lav.UCf = 1; wc.UCf = 3;
            csiDiramazioneIdrico d1 = Start.Add(c, new csiDiramazioneIdrico(c)), d2 = Start.Add(c, new csiDiramazioneIdrico(c));
            foreach (csiDiramazioneIdrico d in new[] { d1, d2 }) { d.Tipo = "acqua fredda"; d.Origine = col.getLinkName(); d.Tipologia = "MS16"; }
            d1.Recapito = lav.getLinkName(); d2.Recapito = wc.getLinkName();
            Assert.True(Start.Run(c.getObject(csiConstants.TIPO_impianto_idrico, 1), "Verifica"));
            // no riser, heater or manhole feeds the collector: with no wells the external network cannot be computed
            Assert.Contains("Error: Non sono presenti pozzetti impossibile calcolare la rete inferiore", c.messages.Select(m => m.msg));
            Assert.Equal(4, c.getObject(col.csiType(), 1).getVarD("UCf"), 6);
            Assert.Equal(0.3, d2.Qo, 6);
            Assert.Equal(1.492, d2.getVarD("V"), 3);
        }

        [Fact]
        public void WaterSupplyPlantRiserAndSupplyPipe()
        {
            // "Verifica": intake manhole PA (head 12 m) -> pipe T1 (25 m, 25 mm) -> delivery manhole PE -> riser M1 -> collector C1
            // on floor P1 (3 m) -> two washbasins (UCf 1), branches of no length. M1 UC = 2, Qo = 2/10 = 0.2 l/s, carried by T1:
            // V = 0.0002/(pi*0.025^2/4) = 0.40744 m/s, Re = 0.40744*0.025/1.14e-6 = 8935, Colebrook (k 2 mm):
            // lambda = 0.092047, DH = 0.092047/0.025*0.40744^2/19.62*25 = 0.7788 m: PE head = 11.2212; one floor, no local loss:
            // fixtures' pressure = 11.2212 - 3 = 8.2212 m (within 5..10)
            csiComponent c = Start.Library(Start.Host);
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "casa.idrosan");
            foreach (string[] t in new[] { new[] { "MS16", "0.016" }, new[] { "PE25", "0.025" }, new[] { "AZ50", "0.05" } })
            {
                csiTipologia pipe = new csiTipologia(c);
                pipe.createDataRow();
                pipe.setDefault();
                pipe.Nome = t[0];
                pipe.setVar("Forma2D", "Circolare piena;" + t[1]);
                c.addNewObject(pipe);
            }
            c.registerObject(new csiPiano(c));
            c.createDataSet();
            csiPiano.add(c, "P1", null, 3, 3, 0);
            Start.Add(c, new csiImpiantoIdrico(c));
            csiPozzettoAcquedotto pa = Start.Add(c, new csiPozzettoAcquedotto(c)), pe = Start.Add(c, new csiPozzettoAcquedotto(c));
            pa.Nome = "PA"; pa.Funzione = "presa"; pa.H = 12;
            pe.Nome = "PE"; pe.Funzione = "erogazione";
            pa.setPoint(4, new point3D(0, 0, 0)); pe.setPoint(4, new point3D(25, 0, 0));
            csiCondotta t1 = Start.Add(c, new csiCondotta(c));
            t1.Nome = "T1"; t1.Origine = pa.getLinkName(); t1.Recapito = pe.getLinkName(); t1.Tipologia = "PE25"; t1.lunghezza_calc = 25;
            csiColonnaMontante m1 = Start.Add(c, new csiColonnaMontante(c));
            m1.Nome = "M1"; m1.Origine = pe.getLinkName(); m1.Tipo = "acqua fredda"; m1.Tipologia = "AZ50";
            csiCollettoreIdrico col = Start.Add(c, new csiCollettoreIdrico(c));
            col.Nome = "C1";
            csiIdrosanitario l1 = Start.Add(c, new csiIdrosanitario(c)), l2 = Start.Add(c, new csiIdrosanitario(c));
            csiDiramazioneIdrico d0 = Start.Add(c, new csiDiramazioneIdrico(c));
            d0.Tipo = "acqua fredda"; d0.Origine = m1.getLinkName(); d0.Recapito = col.getLinkName(); d0.Tipologia = "MS16";
            foreach (csiIdrosanitario l in new[] { l1, l2 })
            {
                l.Tipo = "Lavabo"; l.UCf = 1; l.Piano = "P1";
                csiDiramazioneIdrico d = Start.Add(c, new csiDiramazioneIdrico(c));
                d.Tipo = "acqua fredda"; d.Origine = col.getLinkName(); d.Recapito = l.getLinkName(); d.Tipologia = "MS16";
            }
            Start.Add(c, new csiGeneratoreCalore(c));
            Assert.True(Start.Run(c.getObject(csiConstants.TIPO_impianto_idrico, 1), "Verifica"));
            // the plant's hot water units (ACS) are its heat generators (type 542)
            Assert.Equal(1, ((csiImpiantoIdrico)c.getObject(csiConstants.TIPO_impianto_idrico, 1)).ACS);
            Assert.Equal(2, m1.UC, 6);
            Assert.Equal(0.2, m1.Qo, 6);
            Assert.Equal(0.2, t1.Qo, 6);
            Assert.Equal(11.2212, pe.H, 4);
            Assert.Equal(8.2212, l1.Pf, 4);
            Assert.Equal(8.2212, l2.Pf, 4);
        }

        [Fact]
        public void WaterSupplyPlantBranchFedByTheDeliveryManhole()
        {
            // "Verifica": PA (head 45 m) -> T1 (25 m, 40 mm) -> PE -> branch d0 (10 m, 25 mm) -> collector C1 on P1 (3 m)
            // -> washbasin and bidet (UCf 1). d0 UC = C1 UCf = 2, Qo = 0.2 l/s; PE takes d0's UC as its flow: T1 Q = 2 l/s,
            // V = 1.5915 m/s, Re = 55844, Colebrook (k 2 mm) lambda = 0.071873, DH = 5.7995 m: PE head = 39.2005;
            // d0 (Kcw 1 mm): V = 0.40744 m/s, Re = 8935, lambda = 0.067410, J = 0.022814: DH = 0.22814 m;
            // fixtures' pressure = 39.2005 - 0.2281 - 3 = 35.9724 m
            csiComponent c = Start.Library(Start.Host);
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "casa.idrosan");
            foreach (string[] t in new[] { new[] { "MS16", "0.016" }, new[] { "PE25", "0.025" }, new[] { "PE40", "0.04" } })
            {
                csiTipologia pipe = new csiTipologia(c);
                pipe.createDataRow();
                pipe.setDefault();
                pipe.Nome = t[0];
                pipe.setVar("Forma2D", "Circolare piena;" + t[1]);
                c.addNewObject(pipe);
            }
            c.registerObject(new csiPiano(c));
            c.createDataSet();
            csiPiano.add(c, "P1", null, 3, 3, 0);
            Start.Add(c, new csiImpiantoIdrico(c));
            csiPozzettoAcquedotto pa = Start.Add(c, new csiPozzettoAcquedotto(c)), pe = Start.Add(c, new csiPozzettoAcquedotto(c));
            pa.Nome = "PA"; pa.Funzione = "presa"; pa.H = 45;
            pe.Nome = "PE"; pe.Funzione = "erogazione";
            foreach (int mode in new[] { 0, 4 }) { pa.setPoint(mode, new point3D(0, 0, 0)); pe.setPoint(mode, new point3D(25, 0, 0)); }
            csiCondotta t1 = Start.Add(c, new csiCondotta(c));
            t1.Nome = "T1"; t1.Origine = pa.getLinkName(); t1.Recapito = pe.getLinkName(); t1.Tipologia = "PE40"; t1.lunghezza_calc = 25;
            csiCollettoreIdrico col = Start.Add(c, new csiCollettoreIdrico(c));
            col.Nome = "C1";
            csiDiramazioneIdrico d0 = Start.Add(c, new csiDiramazioneIdrico(c));
            d0.Tipo = "acqua fredda"; d0.Origine = pe.getLinkName(); d0.Recapito = col.getLinkName(); d0.Tipologia = "PE25"; d0.lunghezza_calc = 10;
            csiIdrosanitario l1 = Start.Add(c, new csiIdrosanitario(c)), l2 = Start.Add(c, new csiIdrosanitario(c));
            l1.Tipo = "Lavabo"; l2.Tipo = "Bidet";
            foreach (csiIdrosanitario l in new[] { l1, l2 })
            {
                l.UCf = 1; l.Piano = "P1";
                csiDiramazioneIdrico d = Start.Add(c, new csiDiramazioneIdrico(c));
                d.Tipo = "acqua fredda"; d.Origine = col.getLinkName(); d.Recapito = l.getLinkName(); d.Tipologia = "MS16";
            }
            Assert.True(Start.Run(c.getObject(csiConstants.TIPO_impianto_idrico, 1), "Verifica"));
            Assert.Equal(0.2, d0.Qo, 6);
            Assert.Equal(2, t1.Qo, 6);
            Assert.Equal(39.2005, pe.H, 4);
            Assert.Equal(35.9724, l1.Pf, 4);
            Assert.Equal(35.9724, l2.Pf, 4);
        }
    
        [Fact]
        public void DwellingUnitGivesItsRoomsVolumeToTheThermalZone()
        {
            // unit U1 with a bedroom (16 m2, 43.2 m3) and a bathroom (6 m2, 16.2 m3) on floor P1;
            // "Zona termica" hands the zone the unit's volume 43.2 + 16.2 = 59.4 m3 and the degree days 2190
            csiComponent c = Start.Library(Start.Host);
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "casa.edi");
            c.registerObject(new csiPiano(c));
            c.registerObject(new csiVano(c));
            c.createDataSet();
            csiPiano.add(c, "P1", null, 0, 2.7, 0);
            csiUnitaImmobiliare u = Start.Add(c, new csiUnitaImmobiliare(c));
            u.Nome = "U1";
            csiVano.add(c, "V1", "P1", null, "Camera", "", "U1").VolumeVano = 43.2;
            csiVano.add(c, "V2", "P1", null, "Bagno", "", "U1").VolumeVano = 16.2;
            csiZonaTermica z = Start.Add(c, new csiZonaTermica(c));
            Start.Run(u, "Zona termica");
            Assert.Equal(59.4, z.Vlordo, 6);
            Assert.Equal(2190, z.GG, 6);
        }
    
        [Fact]
        public void GasPlantReportsAPipeThatFeedsNoUser()
        {
            // "Verifica" -> calculate on the model: the gas data come from the plant's gas type (methane), delivery C1 (20 mbar)
            // -> pipe T1 10 m -> joint J1 and no user downstream: the network carries no flow and T1 is reported disconnected
            // (a branch from J1 to a user cannot be joined: the branch's origin list holds boilers, valves and fittings, the
            // calculation takes risers, joints and fittings)
            csiComponent c = Start.GasPlant();
            Start.Add(c, new csiImpiantoGas(c)).Gas = "Metano";
            csiConsegnaGas c1 = Start.Add(c, new csiConsegnaGas(c));
            c1.Nome = "C1"; c1.H = 20; c1.setPoint(0, new point3D(0, 0, 0));
            csiPozzettoGas j1 = Start.Add(c, new csiPozzettoGas(c));
            j1.Nome = "J1"; j1.setPoint(0, new point3D(10, 0, 0));
            csiCondottaGas t1 = Start.Add(c, new csiCondottaGas(c));
            t1.Nome = "T1"; t1.Origine = c1.getLinkName(); t1.Recapito = j1.getLinkName(); t1.Tipologia = "G20"; t1.lunghezza_calc = 10;
            Assert.True(Start.Run(c.getObject(811, 1), "Verifica"));
            string[] m = c.messages.Select(x => x.msg).ToArray();
            Assert.Contains("Densità: 0.6", m);
            Assert.Contains("Potere calorifico superiore: 38162", m);
            Assert.Contains("1 linee di gas", m);
            Assert.Contains("Attenzione CondottaGas.T1 ha una portata nulla => il tratto è scollegato", m);
        }
    }
}
