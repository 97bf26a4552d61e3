/*
 * Runs the calculation for the current load combination, copies its results into a
 * CombinazioneMuro, sets the wall's input data and reads results back for the caller.
 * EseguiCalcolo first clears per-run state with InitCalcolo, then computes thrusts and the wall,
 * then runs the checks chosen by bPali and by combMuro.verifica, then the cantilever analyses, and
 * runs global stability last. The Salva methods copy the live fields into a combination after a
 * run. The get methods read only from combMuro, so SelectCombinazione must pick a combination
 * before they are used. The bar geometry methods place each Ferro from intersections of lines
 * offset by the cover from the wall vertices.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

using selbeZa;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Tries 36 trial slip-circle centres on a 6 by 6 grid and keeps the lowest safety factor
        /// in Kstab. The grid starts at vertex 4 and steps left in x and up in y by ds. Example:
        /// with Zs = 5, ds = 0.5, so i = 2, j = 3 fills slot 8 with x = xb - 0.5 and y = yb + 1.0.
        /// </summary>
        private void StabilitaGlobale()
        {
            double ys = 0;
            double xb = Vertici[4, 0];
            double yb = Vertici[4, 1];
            // Straight-line distance between vertex 3 and vertex 7; one tenth of it becomes the
            // grid spacing.
            double Zs = Math.Sqrt(Math.Pow(Math.Abs(Vertici[3, 0] - Vertici[7, 0]), 2) +
                                  Math.Pow(Math.Abs(Vertici[3, 1] - Vertici[7, 1]), 2));
            double ds = Zs / 10;

            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    xc[6 * (i - 1) + j - 1] = xb - (i - 1) * ds;
                    yc[6 * (i - 1) + j - 1] = yb + (j - 1) * ds;
                }
            }

            // CalcolaCerchio appends strips to Strisce and reads them back by index from zero, so
            // it relies on ResetCerchio running before each circle.
            for (int i = 1; i <= 36; i++)
            {
                ResetCerchio();
                CalcolaCerchio(i - 1);
            }

            // 1000 is the starting value for the minimum search; a circle is taken only when its
            // eta is strictly lower, so on ties the first one wins, and if every eta is 1000 or
            // more indexCMin keeps its earlier value.
            ys = 1000;
            for (int i = 1; i <= 36; i++)
            {
                if (eta[i - 1] < ys)
                {
                    ys = eta[i - 1];
                    indexCMin = i - 1;
                }
            }

            // Runs the critical circle again so that Strisce, SumNum, SumDen and the circle arrays
            // describe that circle when SalvaStabilitaGlobale copies them.
            ResetCerchio();
            CalcolaCerchio(indexCMin);
            Kstab = ys;
        }

        private void CalcolaMarciapiede()
        {
        }

        /// <summary>
        /// Sets all per-run results and accumulated values back to their starting values so that
        /// nothing carries over from the previous combination; EseguiCalcolo calls it before
        /// anything else.
        /// </summary>
        void InitCalcolo()
        {
            Pali.Clear();
            ParamentoResZ.Clear();
            FondazioneMonteResX.Clear();
            FondazioneValleResX.Clear();
            MarciapiedeResX.Clear();
            Strisce.Clear();
            HPiede = Hintv;
            Hmax = 0;
            Qsisma = 0;
            ksisma = 0;
            Hmuro = FH;
            FlagFeps = true;

            // strato and Strati[0] both refer to the first soil layer, so the resets below act on
            // that layer through either name.
            strato = Strati[0];
            Strati[0].pqlin = Strati[0].pqconc;
            Strati[0].ks = Strati[0].ksw = 0.0;
            strato.SpicSisma = strato.SpiqUnifSisma = strato.SpitSisma = 0.0;
            strato.ptpar = strato.pw = strato.pq = strato.pc= strato.pt= 0.0;
            strato.pqunif = strato.pqconc;
            FPress = 0;
            
            FlagHwCoes = false;
            FlagCoes = false;

            // Each thrust component is zeroed here because later steps add to these objects during
            // the run.
            SpintaC.set(0, 0, 0, 0);
            SpintaA.set(0, 0, 0, 0);
            SpintaT.set(0, 0, 0, 0);
            SpintaG.set(0, 0, 0, 0);
            SpintaN.set(0, 0, 0, 0);
            SpintaP.set(0, 0, 0, 0);
            SpintaQ.set(0, 0, 0, 0);
            SpintaDelta.set(0, 0, 0, 0);
            SpintaS.set(0, 0, 0, 0);
            SpintaDelta.set(0, 0, 0, 0);
            SpintaDeltas.set(0, 0, 0, 0);
            SpintaW.set(0, 0, 0, 0);
        }

        /// <summary>
        /// Order matters: thrusts and the wall come first, then the foundation checks or piles,
        /// then the crack limit and the cantilever sections, and global stability last.
        /// </summary>
        void EseguiCalcolo()
        {
            AddLog("EseguiCalcolo()");

            InitCalcolo();

            // Water table (hw) is above zero but below the full height and the fill has cohesion:
            // the negative-pressure diagram is built and FlagHwCoes is set before the wall is
            // calculated.
            if (hw != 0 && hw < FH && strato._cR() != 0)
            {
                CalcolaDiagrammaNeg();
                FlagHwCoes = true;
                CalcolaMuro(FH);
            }
            else if (hw != 0 && hw >= FH && strato._cR() != 0)
            {
                // Water table at or above the full height with cohesion: FlagCoes stays false and
                // no negative-pressure diagram is built.
                FlagCoes = false;
                CalcolaMuro(FH);
            }
            else
            {
                // No water table, or no cohesion: the diagram is built only when cohesion is not
                // zero. Example: hw = 0 and c > 0 sets FlagCoes and builds it.
                if (strato._cR() != 0)
                {
                    FlagCoes = true;
                    CalcolaDiagrammaNeg();
                }

                CalcolaMuro(FH);
            }

            // A wall without piles checks bearing capacity, and then at most one of sliding or
            // overturning, picked by combMuro.verifica, each with Gm - Gmarc; a wall on piles
            // builds the pile list and computes pile forces instead.
            if (!bPali)
            {
                VerificaPortanza(Gm - Gmarc);

                if (combMuro.verifica == TipoVerifica.scorrimento) VerificaScorrimento(Gm - Gmarc);
                else if (combMuro.verifica == TipoVerifica.ribaltamento) VerificaRibaltamento(Gm - Gmarc);
            }
            else
            {
                CreaListaPali();
                CalcolaSforziNPali();
                AssegnaForzeConcentrate();
            }


            // Crack width limits are computed only when Tipo is 0 and the combination asks for the
            // cracking check.
            if (Tipo == 0 && combMuro.IsVerificaFessurazione()) calcWlimFessurazione();

            if (combMuro.IsVerificaStrutturale())
            {
                AddLog("************* CALCOLA PARAMENTO");
                // The three cantilever analyses use ids 1, 2 and 3 for the stem, the uphill
                // footing and the downhill footing, as the log messages show.
                CalcolaStrutturaAMensola(21, HParamInt, 1);

                // Runs the wall calculation again at Hmuro after the stem and before the two
                // footings, so the footing analyses use the state this call leaves.
                CalcolaMuro(Hmuro);

                AddLog("************* CALCOLA FONDAZIONE DI MONTE");
                CalcolaStrutturaAMensola(9, Lm, 2);

                AddLog("************* CALCOLA FONDAZIONE DI VALLE");
                CalcolaStrutturaAMensola(9, Lv, 3);

                if (bMarc) CalcolaMarciapiede();
            }

            if (combMuro.verifica == TipoVerifica.stabilità_globale) StabilitaGlobale();
        }

        /// <summary>
        /// Copies soil parameters, resultants, inertia terms and thrusts from the live fields into
        /// the given combination; it must run after EseguiCalcolo.
        /// </summary>
        void SalvaDatiCombinazioni(CombinazioneMuro combMuro)
        {
            Muro.StratoTerreno strato_local = Strati[0];
            combMuro.c = strato_local._c();
            combMuro.fi = strato_local._fi();
            combMuro.delta = strato_local._delta();
            combMuro.cFond = StratoFond._c();
            combMuro.FadFond = FFad;
            combMuro.fiFond = StratoFond._fi();
            combMuro.deltaFond = StratoFond._delta();

            combMuro.Fo = FForizz;
            combMuro.Fv = FFverticale;
            combMuro.FMo = FMomento;
            
            combMuro.Ed = Ed;
            combMuro.Rd = Rd;
           
            // New Spinta objects are stored rather than the live ones, which InitCalcolo zeroes
            // with set before the next run.
            combMuro.SpintaT = new Spinta(SpintaT);
            combMuro.SpintaQ = new Spinta(SpintaQ);
            combMuro.SpintaC = new Spinta(SpintaC);
            combMuro.SpintaW = new Spinta(SpintaW);
            combMuro.SpintaS = new Spinta(SpintaS);
            combMuro.SpintaA = new Spinta(SpintaA);
            
            combMuro.SpintaP = new Spinta(SpintaP);
            combMuro.SpintaG = new Spinta(SpintaG);
            combMuro.SpintaN = new Spinta(SpintaN);

            // Each load is copied field by field into a new Carico appended to combMuro.Carichi;
            // nothing is cleared first, so each call adds Carichi.Count entries, and caricoMuro
            // ends up as the last copy.
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Carico c = Carichi[i - 1];
                combMuro.caricoMuro = new Carico();
                combMuro.caricoMuro.azione = c.azione;
                combMuro.caricoMuro.forma = c.forma;
                combMuro.caricoMuro.condizione = c.condizione;
                combMuro.caricoMuro.q = c.q;
                combMuro.caricoMuro.d = c.d;
                combMuro.caricoMuro.est = c.est;
                combMuro.Carichi.Add(combMuro.caricoMuro);
            }

            combMuro.krr = Fkrr;
            combMuro.ktt = Fktt;
            combMuro.kqq = Fkqq;
            combMuro.Gm = Gm;
            combMuro.Xb = Xb;
            combMuro.Yb = Yb;
            combMuro.Ppt = FPpt;
            combMuro.Txb = FTxb;
            combMuro.Tyb = FTyb;
            combMuro.Ppq = FPpq;
            combMuro.ka = ka;
            combMuro.ksisma = ksisma;
            // Example: ksisma = 0.1 and Kv = 0.05 give 0.1 / 1.05 = about 0.0952.
            combMuro.CoeffKsisma = ksisma/(1+Kv);
            combMuro.InerziaVM = InerVPm;
            combMuro.InerziaVTer = InerVPt;
            combMuro.InerziaHM = FSIner;
            combMuro.InerziaHTer = FSInerT;
            combMuro.Snv = FSnv;
            
            
            combMuro.Taglio = FTaglio;
            combMuro.Theta = FTheta;
            combMuro.Ecc = FEcc;
            combMuro.QQ1 = FQQ1;
            combMuro.QQ2 = FQQ2;
            combMuro.AltezzaC = AltezzaC;
        }

        /// <summary>
        /// Appends to cres a copy of each section result in res. Values for checks that this
        /// combination does not run are not copied; their factors are set to 1e9 instead.
        /// </summary>
        void SalvaStrutturaAMensola(CombinazioneMuro combMuro, List<MensolaRes> cres, List<MensolaRes> res)
        {
            for (int i = 1; i <= res.Count; i++)
            {
                MensolaRes r = new MensolaRes();
                r.z = res[i - 1].z;
                r.p = res[i - 1].p;
                r.T = res[i - 1].T;
                r.B = res[i - 1].B;
                r.H = res[i - 1].H;
                r.Afinf = res[i - 1].Afinf;
                r.Afsup = res[i - 1].Afsup;
                r.AfStPar=res[i - 1].AfStPar;
                r.SigmaStPar=res[i - 1].SigmaStPar;
                // Ultimate-limit-state values are copied only for an SLU_str combination;
                // otherwise Kpf and Kt are set to 1e9.
                if (combMuro.verifica == TipoVerifica.SLU_str)
                {
                    r.Mslu = res[i - 1].Mslu;
                    r.Nslu = res[i - 1].Nslu;
                    r.Mu = res[i - 1].Mu;
                    r.Nu = res[i - 1].Nu;
                    r.Tu = res[i - 1].Tu;
                    r.Kpf = res[i - 1].Kpf;
                    r.Kt = res[i - 1].Kt;
                }
                else
                {
                    r.Kpf = 1e9;
                    r.Kt = 1e9;
                }

                if (combMuro.IsVerificaTensionale())
                {
                    r.Mtens = res[i - 1].Mtens;
                    r.Ntens = res[i - 1].Ntens;
                    r.Ktens = res[i - 1].Ktens;
                    r.xc = res[i - 1].xc;
                    r.sigmac = res[i - 1].sigmac;
                    r.sigmaf = res[i - 1].sigmaf;
                }
                else
                {
                    r.Ktens = 1e9;
                }

                if (combMuro.IsVerificaFessurazione())
                {
                    r.Wk = res[i - 1].Wk;
                    r.M1fess = res[i - 1].M1fess;
                    r.Kfess = res[i - 1].Kfess;
                    r.wlim = res[i - 1].wlim;
                }
                else
                {
                    r.Kfess = 1e9;
                }

                cres.Add(r);
            }
        }

        /// <summary>
        /// Copies the strips of the last computed circle, all 36 centres with their eta, and the
        /// minimum data into the combination; after StabilitaGlobale those strips belong to the
        /// critical circle.
        /// </summary>
        void SalvaStabilitaGlobale(CombinazioneMuro combMuro)
        {
            for (int i = 1; i <= Strisce.Count; i++)
            {
                Striscia s = Strisce[i - 1];
                combMuro.strisciaMuro = new Striscia();
                combMuro.strisciaMuro.W = s.W;
                combMuro.strisciaMuro.alpha = s.alpha;
                combMuro.strisciaMuro.c = s.c;
                combMuro.strisciaMuro.phi = s.phi;
                combMuro.strisciaMuro.Num = s.Num;
                combMuro.strisciaMuro.Den = s.Den;
                combMuro.strisciaMuro.x1 = s.x1;
                combMuro.strisciaMuro.y1 = s.y1;
                combMuro.strisciaMuro.x2 = s.x2;
                combMuro.strisciaMuro.y2 = s.y2;
                combMuro.strisciaMuro.x3 = s.x3;
                combMuro.strisciaMuro.y3 = s.y3;
                combMuro.strisciaMuro.x4 = s.x4;
                combMuro.strisciaMuro.y4 = s.y4;
                combMuro.Strisce.Add(combMuro.strisciaMuro);
            }

            for (int i = 1; i <= 36; i++)
            {
                combMuro.eta[i - 1] = eta[i - 1];
                combMuro.xc[i - 1] = xc[i - 1];
                combMuro.yc[i - 1] = yc[i - 1];
            }

            combMuro.indexCMin = indexCMin;
            combMuro.SumNum = SumNum;
            combMuro.SumDen = SumDen;
            combMuro.Kstab = Kstab;
        }

        void SalvaMarciapiedeRes(CombinazioneMuro combMuro)
        {
        }

        void SalvaSforziNPali(CombinazioneMuro combMuro)
        {
        }

        void CercaMinimiSLU(CombinazioneMuro combMuro)
        {
        }

        /// <summary>
        /// Replaces every soil layer with a single new one. The constructor receives c before fi,
        /// in the reverse of this method's parameter order.
        /// </summary>
        public void setTerrenoMonte(double gamma, double fi, double c, double delta, double eps)
        {
            Strati.Clear();
            Strati.Add(new StratoTerreno(100, gamma, c, fi, delta));
            eps_terreno = eps;
        }

        public void setTerrenoFondazione(double gamma, double fi, double c)
        {
        }

        public void setTipoMuro(TipoMuro tipo)
        {
            this.tipo = tipo;
        }

        public void setGeometriaParamento(double H, double Lsommità, double InclV, double InclM)
        {
            Hpar = H;
            Lsommita = Lsommità;
            Inclv = InclV;
            Inclm = InclM;
        }

        public void setGeometriaFondazione(double Hev, double Hiv, double Lv, double Hem, double Him, double Lm,
                                           double Incl)
        {
            Hestv = Hev;
            Hintv = Hiv;
            this.Lv = Lv;
            Hestm = Hem;
            Hintm = Him;
            this.Lm = Lm;
            Alfa = Incl;
        }

        /// <summary>
        /// Also sets PosSper to 1, so any call marks the wall as having a spur.
        /// </summary>
        public void setGeometriaSperone(double H, double B)
        {
            PosSper = 1;
            Hsper = H;
            Bsper = B;
        }

        public void setGeometriaMensolaValle()
        {
        }

        public void setGeometriaPali(double D, double L, int file, double Lx, double Ly, double delta)
        {
        }

        public void setOpzioniArmature(int copr, int Lancor, int Drip, int PassoRip, int Dleg, int Nleg)
        {
            FCopr = copr;
            FLancor = Lancor;
            FDrip = Drip;
            FPassorip = PassoRip;
            FDleg = Dleg;
            FNleg = Nleg;
        }

        public void setOpzioniSLUMateriali(double FRcSLU_c, double FRcSLU_f)
        {
            this.FRcSLU_c = FRcSLU_c;
            this.FRcSLU_f = FRcSLU_f;
        }

        public void setArmatureTaglioParamento(bool bArmTaglioPar, double StaffePar, double passoStaffePar)
        {
            this.bArmTaglioPar = bArmTaglioPar;
            this.StaffePar = StaffePar;
            this.passoStaffePar = passoStaffePar;
        }

        public void setArmatureTaglioFondazione(bool bArmTaglioFond, double StaffeFond, double passoStaffeFond)
        {
            this.bArmTaglioFond = bArmTaglioFond;
            this.StaffeFond = StaffeFond;
            this.passoStaffeFond = passoStaffeFond;
        }

        public void setOpzioniFessurazione(string ambiente, string armatura)
        {
            // Stores the positions of the given texts in the NTC08 lists, as returned by indexOf.
            AmbFess = ambiente.indexOf(NTC08._ListofTipoAmbiente);
            ArmFess = armatura.indexOf(NTC08._ListofTipoArmatura);
        }

        public int getResParamentoCount()
        {
            return combMuro.ParamentoResZ.Count;
        }

        /// <summary>
        /// i counts from 1: i = 1 returns the first section result of the selected combination.
        /// </summary>
        public MensolaRes getDatiParamento(int i)
        {
            return combMuro.ParamentoResZ[i - 1];
        }

        public MensolaRes getDatiFondazioneMonte(int i)
        {
            return combMuro.FondazioneMonteResX[i - 1];
        }

        public MensolaRes getDatiFondazioneValle(int i)
        {
            return combMuro.FondazioneValleResX[i - 1];
        }

        public int getCombinazioneCount()
        {
            return CombinazioniMuro.Count;
        }

        /// <summary>
        /// c counts from 1; 0 or a negative value selects the envelope (Inviluppo).
        /// </summary>
        public void SelectCombinazione(int c)
        {
            if (c > 0) combMuro = CombinazioniMuro[c - 1];
            else combMuro = Inviluppo;
        }

        /// <summary>
        /// The name "Inviluppo" selects the envelope; any other name is matched exactly against the
        /// combination names, and an unknown name leaves combMuro unchanged.
        /// </summary>
        public void SelectCombinazione(string Nome)
        {
            CombinazioneMuro c=null;

            if (Nome.Equals("Inviluppo")) c = Inviluppo;
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                    if (CombinazioniMuro[i - 1].Nome.Equals(Nome))
                    {
                        c = CombinazioniMuro[i - 1];
                        break;
                    }
            }

            if (c == null) return;

            combMuro = c;
        }

        public int getResFondazioneMonteCount()
        {
            return combMuro.FondazioneMonteResX.Count;
        }

        public int getResFondazioneValleCount()
        {
            return combMuro.FondazioneValleResX.Count;
        }

        public int getStrisceCount()
        {
            return combMuro.Strisce.Count;
        }

        /// <summary>
        /// Returns the strip's four corners as x1, y1, x2, y2, x3, y3, x4, y4; it also points
        /// combMuro.strisciaMuro at that strip.
        /// </summary>
        public double[] getStrisciaCoords(int i)
        {
            combMuro.strisciaMuro = combMuro.Strisce[i - 1];
            double[] r = new double[8];
            r[0] = combMuro.strisciaMuro.x1;
            r[1] = combMuro.strisciaMuro.y1;
            r[2] = combMuro.strisciaMuro.x2;
            r[3] = combMuro.strisciaMuro.y2;
            r[4] = combMuro.strisciaMuro.x3;
            r[5] = combMuro.strisciaMuro.y3;
            r[6] = combMuro.strisciaMuro.x4;
            r[7] = combMuro.strisciaMuro.y4;

            return r;
        }

        public point2D getStabilitàPoint(int i)
        {
            return new point2D(combMuro.xc[i - 1], combMuro.yc[i - 1]);
        }

        /// <summary>
        /// Centre of the critical circle, picked by the indexCMin that was saved with the
        /// combination.
        /// </summary>
        public point2D getStabilitàCenterPoint()
        {
            return new point2D(combMuro.xc[combMuro.indexCMin], combMuro.yc[combMuro.indexCMin]);
        }

        public double getStabilitàEtaMin()
        {
            return combMuro.eta[combMuro.indexCMin];
        }

        /// <summary>
        /// Returns the same two end points that CalcolaCerchio uses to set the circle radius: c = 1
        /// gives p1 and any other value gives p2.
        /// </summary>
        public point2D getStabilitàExtremityPoint(int c)
        {
            point2D p1 = new point2D();
            point2D p2 = new point2D();

            if (!bPali)
            {
                if (FPosSper == 0)
                {
                    p1.x = Vertici[7, 0];
                    p1.y = Vertici[7, 1];
                    p2.x = Vertici[0, 0];
                    p2.y = Vertici[0, 1];
                }
                else
                {
                    p1.x = Vertici[0, 0] + Lfond;
                    p1.y = Vertici[0, 1] - FHsper;
                    p2.x = Vertici[0, 0];
                    p2.y = Vertici[0, 1];
                }
            }
            else
            {
                // Example: Lfond = 4, deltaXPali = 0.5, two rows 2 apart, diameter 0.6 give
                // deltaXmPali = 4 - 3.1 = 0.9, so p1 sits 3.1 and p2 0.5 to the right of vertex 0,
                // both LPali below it.
                deltaXmPali = Lfond - (deltaXPali + (nFilePali - 1) * iPaliX + DiamPali);
                p1.x = Vertici[0, 0] + Lfond - deltaXmPali;
                p1.y = Vertici[0, 1] - LPali;
                p2.x = Vertici[0, 0] + deltaXPali;
                p2.y = Vertici[0, 1] - LPali;
            }

            if (c == 1) return p1;
            else return p2;
        }

        public void clearCombinazioni()
        {
            CombinazioniMuro.Clear();
        }

        public void addCombinazione(string Nome, string verifica, string analisi,
                                    csiParameter.ParametersList condizioni, csiParameter.ParametersList opzioniSismiche)
        {
            CombinazioneMuro comb = new CombinazioneMuro();
            comb.Nome = Nome;
            comb.condizioni = condizioni;
            comb.opzioniSismiche = opzioniSismiche;
            // The position of each text in its list, minus one, is cast to the enum, so the list
            // order must match the enum order.
            comb.verifica = (TipoVerifica) (verifica.indexOf(_ListofVerifica) - 1);
            comb.analisi = (TipoAnalisi) (analisi.indexOf(_ListofAnalisi) - 1);

            CombinazioniMuro.Add(comb);
        }

        /// <summary>
        /// Finds the combination the same way SelectCombinazione(string) does, returns null when
        /// the name is unknown, and otherwise returns its stored results under fixed parameter
        /// names.
        /// </summary>
        public csiParameter.ParametersList getParametersCombinazione(string Nome)
        {
            CombinazioneMuro c=null;

            if (Nome.Equals("Inviluppo")) c = Inviluppo;
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                    if (CombinazioniMuro[i - 1].Nome.Equals(Nome))
                    {
                        c = CombinazioniMuro[i - 1];
                        break;
                    }
            }

            if (c == null) return null;

            csiParameter.ParametersList pmtr = new csiParameter.ParametersList(Nome);


            pmtr.set("Xb", c.Xb);
            pmtr.set("Yb", c.Yb);
            pmtr.set("Txb", c.Txb);
            pmtr.set("Tyb", c.Tyb);
            pmtr.set("ka", c.ka);

            pmtr.set("Spa", c.SpintaA.R);
            pmtr.set("Spaoriz", c.SpintaA.H);
            pmtr.set("Spve", c.SpintaA.V);

            pmtr.set("Lstat", c.SpintaA.y);

            pmtr.set("Spiw", c.SpintaW.R);
            pmtr.set("Orw", c.SpintaW.H);
            pmtr.set("Lanw", c.SpintaW.y);

            pmtr.set("ksisma", c.ksisma);

            pmtr.set("Delta", c.Delta);

            pmtr.set("Lan1", c.Lan1);
            pmtr.set("SpintaSismica", c.SpintaS.R);
            pmtr.set("Lsism", c.SpintaS.y);

            pmtr.set("Spip", c.Spip);
            pmtr.set("Piph", c.Piph);
            pmtr.set("Pipv", c.Pipv);
            pmtr.set("Lap", c.Lap);

            pmtr.set("Snv", c.Snv);
            pmtr.set("Taglio", c.Taglio);
            pmtr.set("Theta", c.Theta);
            pmtr.set("Ecc", c.Ecc);
            pmtr.set("QQ1", c.QQ1);
            pmtr.set("QQ2", c.QQ2);

            pmtr.set("krr", c.krr);
            pmtr.set("ktt", c.ktt);
            pmtr.set("kqq", c.kqq);
            pmtr.set("kStab", c.Kstab);

            pmtr.set("Gm", c.Gm);
            pmtr.set("Ppt", c.Ppt);
            pmtr.set("Ppq", c.Ppq);

            pmtr.set("InerziaGmV", c.InerziaVM);
            pmtr.set("InerziaPptV", c.InerziaVTer);
            pmtr.set("InerziaGmH", c.InerziaHM);
            pmtr.set("InerziaPptH", c.InerziaHTer);

            pmtr.set("SpintaT_H", c.SpintaT._H());
            pmtr.set("SpintaQ_H", c.SpintaQ._H());
            pmtr.set("SpintaC_H", c.SpintaC._H());
            pmtr.set("SpintaA_H", c.SpintaA._H());
            pmtr.set("SpintaW_H", c.SpintaW._H());
            pmtr.set("SpintaS_H", c.SpintaS._H());
            pmtr.set("SpintaG_H", c.SpintaG._H());

            pmtr.set("SpintaT_V", c.SpintaT._V());
            pmtr.set("SpintaQ_V", c.SpintaQ._V());
            pmtr.set("SpintaC_V", c.SpintaC._V());
            pmtr.set("SpintaA_V", c.SpintaA._V());
            pmtr.set("SpintaS_V", c.SpintaS._V());
            pmtr.set("SpintaG_V", c.SpintaG._V());
            
            pmtr.set("AltezzaC",c.AltezzaC);

            pmtr.set("SpintaN_V", c.SpintaN._V());
            pmtr.set("SpintaN_H", c.SpintaN._H());
            pmtr.set("Rd", c.Rd);
            pmtr.set("Ed", c.Ed);

            // For global stability, Rd and Ed are set a second time with 0.0.
            if (c.verifica == TipoVerifica.stabilità_globale)
            {
                pmtr.set("Rd", 0.0);
                pmtr.set("Ed", 0.0);
            }

            return pmtr;
        }

        /// <summary>
        /// Places every bar according to its position. The anchorage length passed on is FLancor
        /// times the bar diameter divided by 1000, and the cover is FCopr divided by 100.
        /// </summary>
        void CalcolaGeometriaFerri()
        {
            AddLog("->CalcolaGeometriaFerri()");

            foreach (Ferro f in Ferri)
            {
                if (f.pos == PosFerro.paramentoMonte) CalcolaGeometriaFerriParamentoMonte(f, FLancor*f.d/1000, FCopr/100);
                if (f.pos == PosFerro.paramentoValle) CalcolaGeometriaFerriParamentoValle(f, FLancor*f.d/1000, FCopr/100);
                else if (f.pos == PosFerro.FondazioneInf)
                    CalcolaGeometriaFerriFondazioneInferiore(f, FLancor*f.d/1000, FCopr/100);
                else if (f.pos == PosFerro.FondazioneSup)
                    CalcolaGeometriaFerriFondazioneSuperiore(f, FLancor*f.d/1000, FCopr/100);
            }

            AddLog("<-CalcolaGeometriaFerri()");
        }

        /// <summary>
        /// Solves a1·x + b1·y + c1 = 0 and a2·x + b2·y + c2 = 0 with Cramer's rule. Parallel lines
        /// (det = 0) leave x and y unchanged. Example: (1, 1, -2) and (1, -1, 0) give det = -2 and
        /// x = y = 1.
        /// </summary>
        void IntersecaRette(double coeff_a1, double coeff_b1, double coeff_c1, double coeff_a2, double coeff_b2,
                            double coeff_c2, ref double x, ref double y)
        {
            double det = coeff_a1*coeff_b2 - coeff_a2*coeff_b1;

            if (det == 0)
                return;

            x = (-coeff_c1*coeff_b2 - coeff_b1*(-coeff_c2))/det;
            y = (-coeff_c2*coeff_a1 - (-coeff_c1)*coeff_a2)/det;
        }

        /// <summary>
        /// Builds the stem and footing lines offset inward by the cover c. Py1 is where the offset
        /// line through vertices 4 and 5 meets the footing top, and Py2 is where it meets the
        /// offset top. Any null intersection returns without changing the bar.
        /// </summary>
        void CalcolaGeometriaFerriParamentoMonte(Ferro ferro, double La, double c)
        {
            double HeffPM = FH;
            if (FPosSper == 1) HeffPM = FH - FHsper;

            // retta tangente al paramento di monte passante per Py2-Py3
            retta r1 = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1]);

            /* calcolo la retta superiore della fondazione */
            retta r2 = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);

            /* calcolo la retta inclinata del paramento di monte */
            retta r3 = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c);

            /* calcolo la retta inclinata del paramento di valle */
            retta r4 = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1]);

            /* calcolo il punto di intersezione */
            point3D Py1 = r4.interseca2(r2);
            // Py1-Py2 è la retta inclinata del paramento di valle

            if (Py1 == null) return;

            /* proiezione di ferro */
            point3D Py4 = new point3D(Py1.x - La*Math.Cos(FAlfa*Math.PI/180),
                                      Py1.y + La*Math.Tan(FAlfa*Math.PI/180));

            /* punto di intersezione fra l'inclinata del paramento di valle e quella
             * del paramento di monte. Py2-Py3 
            */
            point3D Py2 = r4.interseca2(r3);

            if (Py2 == null) return;

            // When La is longer than the top width less two covers, the bar is bent down the other
            // face. Example: Lsommita = 0.4, c = 0.04, La = 0.64 give AA = 0.32, so r5 is the top
            // line lowered by 0.32, and a five-point shape is stored.
            if (La > Lsommita - 2*c)
            {
                /*intersezione fra la tangente al paramento di monte e la verticale */
                point3D Py5 = r1.interseca2(r3);


                if (Py5 == null) return;

                /*"proiezione di ferro inclinato verso monte" */
                double AA = La - (Lsommita - 2*c);
                retta r5 = new retta(Vertici[3, 0], Vertici[3, 1] - AA, Vertici[4, 0], Vertici[4, 1] - AA);

                point3D Py6 = r1.interseca2(r5);

                if (Py6 == null) return;

                ferro.setGeometria(5, 2, 3, Py4.x, Py4.y, Py1.x, Py1.y, Py2.x, Py2.y, Py5.x, Py5.y, Py6.x, Py6.y, 0, 0);
            }
            else
            {
                /*Punto di proiezione sulla tangente al paramento di monte il ferro proietatto nella
                di attacco "tangente al paramento di monte" arrivo in "Py6" a distanza La da "Py2"
                */
                point3D Py6 = new point3D(Py2.x - La*Math.Cos(FAlfa*Math.PI/180),
                                          Py2.y + La*Math.Tan(FAlfa*Math.PI/180));

                ferro.setGeometria(4, 2, 3, Py4.x, Py4.y, Py1.x, Py1.y, Py2.x, Py2.y, Py6.x, Py6.y);
            }
        }

        /// <summary>
        /// Same construction for the other face: Py1 and Py2 come from the offset line through
        /// vertices 2 and 3, the anchorage leg runs in the opposite direction, and the bend uses
        /// the line through vertices 4 and 5.
        /// </summary>
        void CalcolaGeometriaFerriParamentoValle(Ferro ferro, double La, double c)
        {
            /* retta tangente al paramento di valle passante per Py2-Py3 */
            retta r1 = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1]);

            /* calcolo la retta superiore della fondazione */
            retta r2 = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);

            /* calcolo la retta inclinata del paramento di monte */
            retta r3 = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c);

            /* calcolo la retta inclinata del paramento di valle */
            retta r4 = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1]);

            /* calcolo il punto di intersezione */
            point3D Py1 = r1.interseca2(r2);
            // Py1-Py2 è la retta inclinata del paramento di valle

            if (Py1 == null) return;

            /* proiezione di ferro */
            point3D Py4 = new point3D(Py1.x + La*Math.Cos(FAlfa*Math.PI/180),
                                      Py1.y - La*Math.Tan(FAlfa*Math.PI/180));

            /* punto di intersezione fra l'inclinata del paramento di valle e quella
             * del paramento di monte. Py2-Py3 
            */
            point3D Py2 = r1.interseca2(r3);

            if (Py2 == null) return;

            if (La > Lsommita - 2*c)
            {
                /* intersezione fra la tangente al paramento e la retta inclinata del paramento di monte */
                point3D Py5 = r4.interseca2(r3);

                if (Py5 == null) return;

                /*"proiezione di ferro inclinato verso monte" */
                double AA = La - (Lsommita - 2*c);
                retta r5 = new retta(Vertici[3, 0], Vertici[3, 1] - AA, Vertici[4, 0], Vertici[4, 1] - AA);

                point3D Py6 = r4.interseca2(r5);

                if (Py6 == null) return;

                ferro.setGeometria(5, 2, 3, Py4.x, Py4.y, Py1.x, Py1.y, Py2.x, Py2.y, Py5.x, Py5.y, Py6.x, Py6.y, 0, 0);
            }
            else
            {
                /*Punto di proiezione sulla tangente al paramento il ferro proietatto nella
                di attacco "tangente al paramento di valle" arrivo in "Py6" a distanza La da "Py2"
                */
                point3D Py6 = new point3D(Py2.x + La*Math.Cos(FAlfa*Math.PI/180),
                                          Py2.y - La*Math.Tan(FAlfa*Math.PI/180));

                ferro.setGeometria(4, 2, 3, Py4.x, Py4.y, Py1.x, Py1.y, Py2.x, Py2.y, Py6.x, Py6.y);
            }
        }

        /// <summary>
        /// Places a bottom footing bar as a four-point shape only when La fits within both outer
        /// footing heights less two covers (with 1e-3 tolerance); otherwise the bar is left
        /// unchanged. Example: Hestv = 0.5, c = 0.04, La = 0.4 gives 0.4 - 0.42 = -0.02, which
        /// passes.
        /// </summary>
        void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro, double La, double c)
        {
            double HPiedeMonte = 0, HPiedeValle = 0;

            HPiedeMonte = Hestm;
            HPiedeValle = Hestv;

            // Largest of the four footing heights.
            double hmax = System.Math.Max(System.Math.Max(Hestm, Hintm),
                                          System.Math.Max(Hestv, Hintv));

            /*spessore minimo di calcestruzzo del cordolo*/
            double HH = 0;
            if (FPosSper > 0) HH =
                (double) Math.Min(Vertici[0, 1], Vertici[7, 1]) - (FHsper + 1.0) - hmax; /*calcolata rispetto allo sperone*/
            else HH = (double) Math.Min(Vertici[0, 1], Vertici[7, 1]) - 1.5 - hmax;

            /*retta orizzontale della fondazione */
            retta r1 = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);

            /*retta verticale di piede di monte */
            retta r2 = new retta(Vertici[0, 0] + c, Vertici[0, 1], Vertici[1, 0] + c, Vertici[1, 1]);

            /*retta inclinata di piede di valle */
            retta r3 = new retta(Vertici[6, 0] - c, Vertici[6, 1], Vertici[7, 0] - c, Vertici[7, 1]);

            retta r4 = new retta(Vertici[1, 0], Vertici[1, 1] - c, Vertici[2, 0], Vertici[2, 1] - c);
            retta r5 = new retta(Vertici[5, 0], Vertici[5, 1] - c, Vertici[6, 0], Vertici[6, 1] - c);

            /*retta orizzontale di lancio ferro */
            retta r6 = new retta(Vertici[0, 0], Vertici[0, 1] + La, Vertici[7, 0], Vertici[7, 1] + La);

            // Py1 is where the offset uphill-end vertical meets the line raised by La; Py2 and Py3
            // are the two inner bottom corners at cover depth.
            if (La - (HPiedeValle - 2*c) <= 1e-3)
            {
                /*intersezione fra la verticale di piede di monte e la retta di lancio */
                point3D Py1 = r2.interseca2(r6);
                if (Py1 == null) return;

                /*Angolo Piede di Monte */
                point3D Py2 = r2.interseca2(r1);
                if (Py2 == null) return;

                /*Angolo Piede di Valle */
                point3D Py3 = r3.interseca2(r1);
                if (Py3 == null) return;

                if (La - (HPiedeMonte - 2*c) <= 1e-3)
                {
                    /*intersezione fra l'inclinata di piede di valle e la retta di lancio */
                    point3D Py4 = r3.interseca2(r6);
                    if (Py4 == null) return;

                    ferro.setGeometria(4, 2, 3, Py1.x, Py1.y, Py2.x, Py2.y, Py3.x, Py3.y, Py4.x, Py4.y);
                }
            }
        }

    }
}
