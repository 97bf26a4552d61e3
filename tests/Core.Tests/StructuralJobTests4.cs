using System.Collections.Generic;
using System.IO;
using System.Linq;
using selbeZa;
using selbeZa.core;
using Xunit;

namespace Core.Tests
{
    // materials, floors, walls and pipes, on the files the host opens (.strucalc, .geocalc:
    // library domains registering their calculators; the strucalc reads the shared types archive, seeded from etc\ at start)
    public class StructuralJobTests4
    {
        static csiComponent Open(string ext)
        {
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            csiComponent c = Start.Open(Start.Copy("modules/WeltetiaStudio/models/default." + ext));
            Assert.NotNull(c);
            return c;
        }

        [Fact]
        public void ConcreteClassStrengthFromTheTypesArchive()
        {
            // the picker of the concrete record lists the concrete classes of the shared types archive; the user picks
            // the first (C25/30, ID 1): the class name comes back and Rck is the class's Rck
            csiComponent c = Open("strucalc");
            csiCalcestruzzo k = (csiCalcestruzzo)c.getObject(911, 1);
            csiComponent a = c.getCmpArchivio("tipologie");
            string filter = null;
            a.handleCommand = delegate (csiActionCommand ac)
            {
                filter = ac.filter;
                return new System.Collections.Generic.Dictionary<string, string> { { "ID", "1" } };
            };
            try
            {
                Assert.Equal("C25/30", k.find(k, "Calcestruzzo", ""));
            }
            finally
            {
                a.handleCommand = Start.Record;
            }
            Assert.Equal("Categoria='Calcestruzzi'", filter);
            Assert.Equal("30", k.Rck);
        }

        [Fact]
        public void TimberFloorMainBeamActions()
        {
            // span 4 m, main beams 12x16 cm at 60 cm, simply supported; self weight G1 = 3.2*0.12*0.16/0.6 = 0.1024 kN/m2
            // Q = 1.1*0.1024 + 1.1*1.7 + 1.5*2 = 4.98264 kN/m2, q = 0.6*Q = 2.98958 kN/m; M = qL^2/8 = 5.97917 kNm, T = qL/2 = 5.97917 kN
            csiCalcSolaioLegno s = (csiCalcSolaioLegno)Open("strucalc").getObject(3305, 1);
            s.Luce = 4; s.Base_TP = 12; s.Altezza_TP = 16; s.iTP = 60; s.G2 = 1.7; s.Q1k = 2; s.Vincolo = "Appoggio";
            s.ExecuteAction(null, 99, 0, 0, "Luce");
            Assert.Equal(0.1024, s.G1, 6);
            Assert.Equal(2.98958, s.qp, 5);
            Assert.Equal(5.97917, s.Mpm, 5);
            Assert.Equal(5.97917, s.Tp, 5);
        }

        [Fact]
        public void SteelFloorBeamFromTheProfileAndSteelArchive()
        {
            // IPE 200 (Wpl 220.6 cm3, Avz 14 cm2, 22.4 kg/m) in S275 from the shared archive, span 5 m, beams at 1 m, simply supported
            // Q = 1.3*0.2 + 1.5*1.7 + 1.5*2 = 5.81 kN/m: Msd = 5.81*25/8 = 18.156 kNm, Mrd = 220.6*275/1.05/1000 = 57.776 kNm
            // Vsd = 5.81*5/2 = 14.525 kN, Vrd = 1400*275/(1.05*sqrt3)/1000 = 211.695 kN
            csiCalcSolaioAcciaio s = (csiCalcSolaioAcciaio)Open("strucalc").getObject(3314, 1);
            s.Profilato = "IPE 200"; s.Acciaio = "S275";
            s.Luce = 5; s.Interasse = 1; s.G1 = 0.2; s.G2 = 1.7; s.Q1k = 2; s.Vincolo = "Appoggio";
            s.ExecuteAction(null, 99, 0, 0, "Luce");
            Assert.Equal(22.4, s.Massa, 6);
            Assert.Equal(275, s.fyk, 6);
            Assert.Equal(18.156, s.getVarD("Msd"), 3);
            Assert.Equal(57.776, s.getVarD("Mrd"), 3);
            Assert.Equal(211.695, s.getVarD("Vrd"), 3);
            Assert.Equal("Verifica soddisfatta", s.getVarS("VerificaSLU"));
        }

        [Fact]
        public void SteelFloorSectionWithTheSteelPickedFromTheBaseTypes()
        {
            // a new .solacc opened by the host; the beams' steel picked from the base types archive (S275, Es 210000);
            // wall | field (IPE 200 every 100 cm, span 6 m, G1 1.5, Qk 2) | wall: q = 1.3*1.5 + 1.5*2 = 4.95 kN/m,
            // M = 4.95*36/8 = 22.28 kNm, T = 4.95*6/2 = 14.85 kN; Mrd = 220.6e3*275/1.05/1e6 = 57.78 kNm,
            // Vrd = 1400*275/(1.05*sqrt3)/1000 = 211.70 kN; deflection under G1 5*1.5*6000^4/(384*210000*1943e4) = 6.20 mm
            Start.Program(new appWeltetiaStudio());
            csiTaskManager.UpdateSharedLibraries();
            string file = Path.Combine(Path.GetTempPath(), "coretests-" + System.Guid.NewGuid().ToString("N"), "solaio.solacc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<?xml version=\"1.0\" standalone=\"yes\"?>\n<LibraryDataSet>\n</LibraryDataSet>\n");
            csiComponent c = Start.Open(file);
            Assert.NotNull(c);
            Start.Register(c, new csiCarico(c), new csiTrattoSezioneSolaio(c), new csiSezioneVerificaSolaioAcciaioSLU(c), new csiSezioneVerificaSolaioAcciaioSLE(c));
            foreach (var t in new[] { ("M30", "Forma3D", "Cubo;1;0.3;3", ""), ("SA", "Forma2D", "Rettangolare piena;0.2;0.2", "trave_It=100;profilato=IPE 200"),
                ("IPE 200", "Forma2D", "Rettangolare piena;0.1;0.2", "A=28.5;Iy=1943;Wely=194.3;Wply=220.6;Avz=14") })
            {
                csiTipologia k = Start.AddOnce(c, new csiTipologia(c));
                k.Nome = t.Item1; k.setVar(t.Item2, t.Item3); k.setVar("Parametri", t.Item4);
            }
            Start.AddOnce(c, new csiProgettoSolaioAcciaio(c));
            Start.Register(c, new csiMuro(c), new csiCampoSolaioAcciaio(c));
            System.Func<csiObject, string, csiObject> draw = (proto, tipologia) =>
            {
                csiObject o = c.getObject(proto.csiType()).clone();
                o.createDataRow();
                o.setDefault();
                o.setVar("Tipologia", tipologia);   // the typology the user draws the element with
                Assert.True(c.addNewObject(o));
                return o;
            };
            csiObject[] e = { draw(new csiMuro(c), "M30"), draw(new csiCampoSolaioAcciaio(c), "SA"), draw(new csiMuro(c), "M30") };
            csiCampoSolaioAcciaio f = (csiCampoSolaioAcciaio)e[1];
            f.Nome = "F1"; f.G1 = 1.5; f.Qk = 2;
            f.saveCoords(0, new[] { new point3D(0, 0, 0), new point3D(600, 0, 0), new point3D(600, 400, 0), new point3D(0, 400, 0) });
            csiSezioneSolaioAcciaio s = Start.AddOnce(c, new csiSezioneSolaioAcciaio(c));
            s.Nome = "S1";
            s.setElements(string.Join(";", e.Select(o => o.getLink())));
            string[] listed = null;
            c.cmpTipiBase.handleCommand = delegate (csiActionCommand ac)
            {
                csiObject[] steels = c.cmpTipiBase.getObjects(ac.ot_type, ac.filter);
                listed = steels.Select(o => o.getVarS("Nome")).ToArray();
                return new Dictionary<string, string> { { "ID", steels[0].ID.ToString() } };
            };
            try
            {
                s.Materiale = s.find(s, "Materiale", s.Materiale);
            }
            finally
            {
                c.cmpTipiBase.handleCommand = Start.Record;
            }
            Assert.Equal(new[] { "S275" }, listed);
            Assert.Equal(210000, s.E);
            Assert.True(s.calculate(), string.Join("|", Start.Messages()));
            csiObject[] slu = c.getObjects(630);
            Assert.Equal(3, slu.Length);
            Assert.Equal(22.28, slu[1].getVarD("M"), 2);
            Assert.Equal(14.85, slu[0].getVarD("T"), 2);
            foreach (csiObject r in slu)
            {
                Assert.Equal(57.78, r.getVarD("Mrd"), 2);
                Assert.Equal(211.70, r.getVarD("Vrd"), 2);
                Assert.Equal("sezione verificata", r.getVarS("Verifica"));
            }
            Assert.Equal(6.20, c.getObject(631, 1).getVarD("f_perm"), 2);
        }

        [Fact]
        public void PileInTwoLayersTakesTheSoilDownToTheTip()
        {
            // (layer depths): borehole S1, clay 18 kN/m3 from 0 to 4 m (adhesion 20 kPa), clay 19 kN/m3 c 50 kPa from 4 to 14 m
            // (adhesion 40 kPa); D = 600 mm, L = 10 m: at the tip sigma_v = 18*4 + 19*6 = 186, Qb = pi*0.6^2/4*(186 + 9*50) = 179.82 kN
            // shaft (adhesion only) Ql = pi*0.6*(20*4 + 40*6) = 603.19 kN
            csiComponent c = Open("geocalc");
            Start.AddRegistered(c, new csiSondaggio(c)).Nome = "S1";
            double[,] layers = { { 0, 4, 18, 30, 20 }, { 4, 10, 19, 50, 40 } };   // hf (top), s, gamma, c, ca
            for (int i = 0; i < 2; i++)
            {
                csiStratoTerreno st = Start.AddRegistered(c, new csiStratoTerreno(c));
                st.Sondaggio = "S1"; st.hf = layers[i, 0]; st.s = layers[i, 1]; st.gamma = layers[i, 2]; st.fi = 0; st.c = layers[i, 3]; st.ca = layers[i, 4];
            }
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.Descrizione = "A1+M1+R3"; k.QbPaliTriv = 1.35; k.QlcPaliTriv = 1.15;
            csiCalcPortanzaPalo p = (csiCalcPortanzaPalo)c.getObject(3279, 1);
            p.D = 600; p.L = 10; p.Terreno = "S1"; p.Combinazione = "A1+M1+R3";
            p.ExecuteAction(null, 99, 0, 0, "L");
            Assert.Equal(179.82, p.getVarD("Qblim"), 2);
            Assert.Equal(603.19, p.getVarD("Qllim"), 2);
        }

        [Fact]
        public void BuriedFlexiblePipeSpangler()
        {
            // a flexible pipe check added to a calculator file: De 500 mm, wall 20 mm, 25 kN/m3; trench 1 m with vertical
            // walls, cover 2 m, soil 18 kN/m3 phi 30 (Ka = tan^2 30 = 1/3), no water. b = 1 <= 2De and Hr >= 1.5b: narrow trench,
            // Cd = (1-e^(-2Ka(Hr/b)tan30))/(2Ka tan30) = 1.39489: Qst = Cd*18*1*0.5 = 12.554 kN/m
            // d = 0.48, s = 0.02: Gc = 25*pi*0.48*0.02 = 0.75398, Gw = 9.8*pi*0.46^2/4 = 1.62866; H0 = 18*2*0.5*Ka = 6, Ht = 18*0.5^2*Ka/2 = 0.75
            csiComponent c = Open("hydrocalc");
            csiVerificaStaticaTubo v = Start.AddRegistered(c, new csiVerificaStaticaTubo(c));
            v.TipoCondotta = "Condotta a pelo libero";
            v.ComportamentoStatico = "Condotta flessibile";
            v.MetodoCalcolo = "Metodo di Spangler";
            v.diametro = 500; v.spessore = 20; v.ModuloE = 3000; v.psTubazione = 25;
            v.Et = 5; v.phi = 30; v.ps = 18; v.Hr = 2; v.Bo = 1; v.beta = 0; v.Hw = 0; v.AmpiezzaAppoggio = "120°";
            Assert.True(v.recalc("Hr"));
            Assert.Equal(12.554, v.Qst, 3);
            Assert.Equal(0.75398, v.Gc, 5);
            Assert.Equal(1.62866, v.Gw, 5);
            Assert.Equal(6, v.H0, 6);
            Assert.Equal(0.75, v.Ht, 6);
            Assert.Equal("assente", v.Falda);
        }

        static csiProgettoMuroSostegno Wall(out csiComponent c)
        {
            // a .muro project stays behind its licence flag ("Muri di sostegno", off in the default config, no test mode):
            // the objects of the muro domain are registered as OpenCsiComponent registers them, on a library component named .muro
            Start.Program(new appWeltetiaStudio());
            Assert.Null(Start.Open(Start.Copy("modules/WeltetiaStudio/models/default.strucalc").Replace(".strucalc", ".muro")));
            c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "progetto.muro");
            c.handleCommand = Start.Record;
            c.subComponents.Add(new edsApp(c));
            foreach (csiConfigObject cfg in csiTaskManager.getDomainApplicationConfigObjs(0, "muro", 1))
                c.registerObject(cfg.typename, false);
            c.registerObjects();
            c.createDataSet();
            foreach (csiConfigObject cfg in csiTaskManager.getDomainApplicationConfigObjs(0, "muro", 1))
                if (cfg.bCheckSingle)
                    c.checkSingleObj(c.getCsiTypeByName(cfg.typename));
            // the wall of StructuralJobTests2.CantileverWallThrustAndSliding (stem 3 x 0.3 m, footing 0.5 m, heel 1.5, toe 0.5; sand phi 30, delta 20, 18 kN/m3), default combinations,
            // reinforcement generated: "Statica2" (sliding, SLU_A1_M1_R3: G1 1.3 unfavourable, 1.0 favourable, gamma_R 1.1)
            // ka = 0.29731, H = 1.3*30.802 = 40.043, N = 51.25 + 81 + 11.211 = 143.461: k = 143.461*tan20/1.1/40.043 = 1.1855
            csiCombinazioneCaricoGEO g = (csiCombinazioneCaricoGEO)c.getObject(140);
            g.ExecuteAction(null, g.getCommands()["Genera combinazioni di default"].cmd, 0, 0, "");
            csiTipo.add(c, "C25/30", "C25/30", "Calcestruzzi", "Rck=30;fck=25;fctk=1.8;Ecm=31476;ps=25;fctm=2.56");
            csiTipo.add(c, "B450C", "B450C", "Acciai.ca", "fyk=450;Es=210000");
            csiOpzioniMateriali op = (csiOpzioniMateriali)c.getObject(3147, 1);
            op.Calcestruzzo = "C25/30"; op.Acciaio = "B450C";
            Start.AddRegistered(c, new csiSondaggio(c)).Nome = "S1";
            csiStratoTerreno st = Start.AddRegistered(c, new csiStratoTerreno(c));
            st.Sondaggio = "S1"; st.hf = 0; st.s = 20; st.gamma = 18; st.fi = 30; st.c = 0; st.delta = 20;
            csiMuroSostegno m = (csiMuroSostegno)c.getObject(458, 1);
            m.TerrenoMonte = "S1";
            m.HParam = 3; m.LsParam = 0.3; m.HeValle = 0.5; m.HiValle = 0.5; m.LValle = 0.5; m.HeMonte = 0.5; m.HiMonte = 0.5; m.LMonte = 1.5;
            return (csiProgettoMuroSostegno)c.getObject(3077, 1);
        }

        [Fact]
        public void RetainingWallProjectSlidingCheck()
        {
            csiComponent c;
            csiProgettoMuroSostegno p = Wall(out c);
            p.ExecuteAction(null, p.getCommands()["Genera combinazioni risultanti"].cmd, 0, 0, "");
            p.ExecuteAction(null, p.getCommands()["Genera armature"].cmd, 0, 0, "");
            Assert.True(p.calculate());   // "Calcola" hands calculate to the host's process runner
            csiCombinazioneMuroSostegno k = (csiCombinazioneMuroSostegno)c.getObject(501, "Nome", "Statica2");
            Assert.Equal(0.29731, k.getVarD("ka"), 5);
            Assert.Equal(40.043, k.getVarD("SpintaT_H"), 3);
            Assert.Equal(143.461, k.getVarD("Snv"), 3);
            Assert.Equal(1.1855, k.getVarD("k"), 4);
            // "Statica5" (global stability, SLU_A2_M2_R2: phi_d = atan(tan30/1.25) = 0.43269 rad = 24.79 deg, c = 0, gamma_R 1.1):
            // Fellenius on the critical circle's 25 strips (weights W, base angles alpha as saved):
            // sum W cos(alpha) tan(phi_d) = 102.767 kN, sum W sin(alpha) = 90.785 kN: k = 102.767/1.1/90.785 = 1.0291
            Assert.Equal(1.0291, c.getObject(501, "Nome", "Statica5").getVarD("k"), 4);
        }

        [Fact]
        public void RetainingWallWithAFoundationToothIsCalculated()
        {
            // the same wall with a tooth 0.5 m high, 0.3 m wide under its footing: the stem's reinforcement is read at heights
            // where some bars do not pass, and the calculation runs to its checks
            csiComponent c;
            csiProgettoMuroSostegno p = Wall(out c);
            csiMuroSostegno m = (csiMuroSostegno)c.getObject(458, 1);
            m.DenteFondazione = true; m.HDente = 0.5; m.BDente = 0.3;
            p.ExecuteAction(null, p.getCommands()["Genera combinazioni risultanti"].cmd, 0, 0, "");
            p.ExecuteAction(null, p.getCommands()["Genera armature"].cmd, 0, 0, "");
            Assert.True(p.calculate());
            Assert.True(c.getObject(501, "Nome", "Statica2").getVarD("k") > 1.1855);
        }

        [Fact]
        public void ThrustBlockWeightAndPassiveThrust()
        {
            // thrust-block files (.blanc) stay behind their licence flag ("Blocchi di ancoraggio"): a block check and its GEO
            // combination on a library component named .blanc, registered as a project registers them;
            // end cap on a 300 mm pipe, block 2 x 2 m in plan (hi 1, hs 0.5), 0.5 m below and 0.5 m above the pipe, 2 m deep;
            // no concrete chosen: 22 kN/m3. Volume = 2*1*0.5 + 2*0.5*(0.5+0.3) = 1.8 m3, G = 39.6 kN; r = 2 - 1.3 = 0.7 m,
            // passive thrust 0.5*18*(2^2-0.7^2)*2*3 = 189.54 kN; on the ground Wtot = 39.6 + (1 + 10*pi*0.3^2/4)*2 = 43.0137 kN
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "blocchi.blanc");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.registerObject(new csiCombinazioneCaricoGEO(c));
            c.registerObject(new csiVerificaBloccoAncoraggio(c));
            c.createDataSet();
            csiCombinazioneCaricoGEO k = Start.AddRegistered(c, new csiCombinazioneCaricoGEO(c));
            k.G1_fav = 1; k.G1_sfav = 1.3; k.TauBlk = 1.1; k.RibBlk = 1.15; k.QlimBlk = 1.4;
            csiVerificaBloccoAncoraggio b = Start.AddRegistered(c, new csiVerificaBloccoAncoraggio(c));
            b.TipoPosizione = "estremità"; b.diametro = 300; b.Pc = 10; b.Pt = 1;
            b.Lmax = 2; b.Lmin = 2; b.hs = 0.5; b.hi = 1; b.Ss = 0.5; b.Si = 0.5; b.H = 2;
            b.gamma_t = 18; b.phi = 30; b.coesione = 0; b.Kp = 3; b.fa = 0.5;
            b.ExecuteAction(null, 99, 0, 0, "H");
            Assert.Equal(1.8, b.Volume, 6);
            Assert.Equal(39.6, b.G, 6);
            Assert.Equal(189.54, b.Sp, 6);
            Assert.Equal(43.0137, b.Wtot, 4);
            // moments: R = 10 bar*100*pi*0.3^2/4 = 70.6858 kN, Mr = R*(0.5 + 0.3 + 0.5)/2 = 45.945793; Mstab = Sp*H/3 + G1*b1 + G2*b2 =
            // 189.54*2/3 + (0.8 m3 above the pipe *22)*(0.5/3*6/4) + (1 m3 below *22)*(1/3*6/4) = 126.36 + 4.4 + 11 = 141.76;
            // Pc 10 -> 14, recalculated: R = 98.9602, Mr = 64.324110
            Assert.Equal(45.945793, b.Mr, 6);
            Assert.Equal(141.76, b.Mstab, 6);
            b.Pc = 14;
            b.ExecuteAction(null, 99, 0, 0, "Pc");
            Assert.Equal(64.324110, b.Mr, 6);
        }

        [Fact]
        public void SteelRoofTrussMemberForces()
        {
            // roof-truss files (.capriata) stay behind their licence flag ("Capriate in acciaio"): the truss objects on a library
            // component named .capriata, registered as the plane-structure family registers them. Nodes 1 (0,0) pinned, 2 (4,0) roller,
            // 3 (2,2) loaded with Fy = -10 kN; bars IPE 200 1-2, 1-3, 2-3: reactions 5 kN, diagonals N = -5/sin45 = -7.071 kN
            // (compression), tie N = 7.071*cos45 = 5 kN
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "capriata.capriata");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            csiStruttura2D.registerObjects(c);
            c.registerObject(new csiCapriataAcciaio2D(c));
            c.createDataSet();
            csiTipologia ipe = Start.AddRegistered(c, new csiTipologia(c));
            ipe.Nome = "IPE 200"; ipe.Parametri = "A=28.5;Iy=1943;riy=8.26"; ipe.setVar("Forma2D", "Rettangolare piena;0.2;0.1");
            csiCaricoNodoStruttura f = Start.AddRegistered(c, new csiCaricoNodoStruttura(c));
            f.Nome = "F1"; f.Fx = 0; f.Fy = -10;
            double[,] xy = { { 0, 0 }, { 4, 0 }, { 2, 2 } };
            string[] vincolo = { "Appoggio", "Carrello blocca Y", "" };
            for (int i = 0; i < 3; i++)
            {
                csiNodoStruttura n = Start.AddRegistered(c, new csiNodoStruttura(c));
                n.setVar("Nome", (i + 1).ToString()); n.setVar("X", xy[i, 0]); n.setVar("Y", xy[i, 1]);
                n.TipoVincolo = vincolo[i]; n.TipoCarico = i == 2 ? "F1" : "";
            }
            string[,] aste = { { "1", "2" }, { "1", "3" }, { "2", "3" } };
            for (int i = 0; i < 3; i++)
            {
                csiAstaStruttura a = Start.AddRegistered(c, new csiAstaStruttura(c));
                a.setVar("Nome", (i + 1).ToString()); a.Nodo1 = aste[i, 0]; a.Nodo2 = aste[i, 1]; a.Tipologia = "IPE 200";
            }
            csiCapriataAcciaio2D t = (csiCapriataAcciaio2D)c.checkSingleObj(3240);
            t.calculate(0);
            Assert.Equal(5, c.getObject(3235, "Nome", "1").getVarD("N1"), 6);
            Assert.Equal(-7.07107, c.getObject(3235, "Nome", "2").getVarD("N1"), 5);
            Assert.Equal(-7.07107, c.getObject(3235, "Nome", "3").getVarD("N2"), 5);
            Assert.Equal(3, c.getDataCount(3248));   // a member check for each bar
        }

        [Fact]
        public void OpeningInABearingWallStiffness()
        {
            // openings projects (.apevani) stay behind their licence flag ("Apertura vani"): the project, walls and openings
            // on a library component named .apevani, registered as the project registers them. Masonry E 1500, G 500, 30 cm thick,
            // CM = FC = 1: existing wall 5 m x 3 m, one pier: K = G A E L^2/(H^3 G + 1.2 H E L^2) (cm, E/10, G/10)*100
            // = 50*15000*150*500^2/(300^3*50 + 1.2*300*150*500^2)*100 = 189393.9; project wall with a 1 m opening at 2 m
            // (spandrel 1 m): two piers 2 m x 2 m, each 50*6000*150*200^2/(200^3*50 + 1.2*200*150*200^2)*100 = 97826.1
            // Kp = 195652.2, stiffness change (Kp - Ke)/Ke = +3.30 %
            Start.Program(new appWeltetiaStudio());
            csiComponent c = csiTaskManager.createDomainByFile(0, true, "");
            c.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vani.apevani");
            c.subComponents.Add(new edsApp(c));
            c.registerObjects();
            c.registerObject(new csiProgettoAperturaVani(c));
            c.registerObject(new csiMuro(c));
            c.registerObject(new csiAperturaMuro(c));
            c.registerObject(new csiSettoMurario(c));
            c.registerObject(new csiSettoApertura(c));
            c.createDataSet();
            csiTipologia t = Start.AddRegistered(c, new csiTipologia(c));
            t.Nome = "Muratura"; t.Parametri = "tau0=0.1;fm=3;E=1500;G=500;ps=18"; t.setVar("Forma3D", "Cubo;1;0.3;3");
            t = Start.AddRegistered(c, new csiTipologia(c));
            t.Nome = "Vano"; t.setVar("Forma3D", "Cubo;0.3;1;2");
            string[] muri = { "ESISTENTE", "PROGETTO" };
            foreach (string nome in muri)
            {
                csiMuro m = Start.AddRegistered(c, new csiMuro(c));
                m.setVar("Nome", nome); m.Tipologia = "Muratura"; m.H = 3; m.hf = 1;
                m.saveCoords(0, new selbeZa.core.point3D[] { new selbeZa.core.point3D(0, 0, 0), new selbeZa.core.point3D(5, 0, 0) });
                if (nome.Equals("PROGETTO"))
                {
                    csiAperturaMuro a = Start.AddRegistered(c, new csiAperturaMuro(c));
                    a.Tipologia = "Vano"; a.setVar("Posizione", m.getLinkName()); a.setVar("X", 2d);
                }
            }
            c.checkSingleObj(3219);
            csiProgettoAperturaVani p = (csiProgettoAperturaVani)c.getObject(3219, 1);
            p.MuroEsistente = "ESISTENTE"; p.MuroProgetto = "PROGETTO"; p.FC = 1; p.CM1 = 1; p.CM2 = 1;
            p.calculate(0);
            Assert.Equal(1, p.getVarI("nSettiMurariEsistente"));
            Assert.Equal(2, p.getVarI("nSettiMurariProgetto"));
            Assert.Equal(189393.94, p.Ke, 2);
            Assert.Equal(195652.17, p.Kp, 2);
            Assert.Equal(3.304, p.percK, 3);
        }
    }
}
