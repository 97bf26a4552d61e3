/*
 * Runs the retaining-wall calculation and exposes the setters and getters around it. EseguiCalcolo
 * first clears the previous results through InitCalcolo. It then picks a cohesion path from the
 * water height hw, the height FH and the soil cohesion, and runs either the soil-bearing checks or
 * the pile forces. Cracking, the cantilever structural checks and global stability follow, each
 * depending on the selected combination. The Salva methods copy the calculated fields into a
 * CombinazioneMuro. The public getters read only from the combination stored in combMuro, which
 * SelectCombinazione sets. The rebar-geometry methods build lines offset from the Vertici outline
 * and place bar points at their intersections.
 */
using System;
using System.Collections.Generic;
using selneNor.core.obbeLiaeter;
using selneNor.core;
namespace selviRen
{
    public partial class Muro
    {
        /// <summary>
        /// Searches a 6 by 6 grid of trial circle centres, computes each circle, and keeps the
        /// smallest eta as the stability factor Kstab.
        /// </summary>
        private void StabilitaGlobale()
        {
            //  imposto le coord. x ed y dei centri
            //********** begin iniz.centri  
            double Yc;
            double Y = Convert.ToDouble(0);
            // The grid is anchored at vertex 4 of the wall outline and grows toward smaller x and
            // larger y from there.
            double Xc = Vertici[4, 0];
            Yc = Vertici[4, 1];
            // The grid spacing is one tenth of the straight distance between vertices 3 and 7. For
            // example, a distance of 5 gives step_xy = 0.5, so the grid covers 2.5 in each
            // direction.
            double L = Math.Sqrt(Math.Pow(Math.Abs(Vertici[3, 0] - Vertici[7, 0]), 2) + Math.Pow(Math.Abs(Vertici[3, 1] - Vertici[7, 1]), 2));
            double step_xy = L / 10;

            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    // Centres are stored row by row in a flat array. For i = 2 and j = 3 the index
                    // is 6*1+3-1 = 8, with xc = Xc - step_xy and yc = Yc + 2*step_xy.
                    xc[(6 * (i - 1) + j) - 1] = Xc - (i - 1) * step_xy;
                    yc[(6 * (i - 1) + j) - 1] = Yc + (j - 1) * step_xy;
                }
            }
            //********** end iniz.centri
            for (int i = 1; i <= 36; i++)
            {
                // Resetting before each circle keeps values left over from the previous trial
                // circle out of the next one.
                ResetCerchio();
                CalcolaCerchio(i - 1);
            }
            //  ricerca minima eta tra i 36 cerchi
            Y = Convert.ToDouble(1000);
            // The search starts from 1000 and uses a strict comparison, so on ties the lowest
            // index wins. If every eta is 1000 or more, indexCMin keeps whatever value it had
            // before.
            for (int i = 1; i <= 36; i++)
            {
                if (eta[i - 1] < Y)
                {
                    Y = eta[i - 1];
                    indexCMin = i - 1;
                }
            }
            // The critical circle is recomputed so that the state CalcolaCerchio leaves behind
            // belongs to the minimum circle, not to the 36th one; SalvaStabilitaGlobale later
            // reads that state.
            ResetCerchio();
            CalcolaCerchio(indexCMin);
            Kstab = Y;
        }
        private void CalcolaMarciapiede()
        {

        }
        /// <summary>
        /// Clears the result lists and zeroes the accumulated thrusts and the first soil layer's
        /// pressure terms, so a new run of EseguiCalcolo starts without the previous run's values.
        /// </summary>
        private void InitCalcolo()
        {
            Pali.Clear();
            ParamentoResZ.Clear();
            FondazioneMonteResX.Clear();
            FondazioneValleResX.Clear();
            MarciapiedeResX.Clear();
            Strisce.Clear();
            
            // The foot height starts from the inner valley foundation height Hintv.
            HPiede = Hintv;
            Hmax = 0;
            Qsisma = 0;
            ksisma = 0;
            //inizializzazione variabili
            Hmuro = FH;
            FlagFeps = true;
            strato = Strati[0];
            strato.ptpar = 0;
            strato.pw = 0;
            strato.pq = 0;
            strato.pc = 0;
            strato.pt = 0;
            // The chained assignment gives pqunif and pqlin the same value, pqconc.
            strato.pqunif = strato.pqlin = strato.pqconc;
            strato.ksw = 0;
            strato.ks = 0;
            strato.SpicSisma = 0;
            strato.SpiqUnifSisma = 0;
            strato.SpitSisma = 0;
            FPress = 0;
            FlagHwCoes = false;
            FlagCoes = false;


            // Every thrust is reset through set rather than replaced, so the same objects stay in
            // the fields for the whole run.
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
        /// Runs one full calculation for the combination in combMuro. InitCalcolo must come first
        /// because the later steps fill the lists it clears.
        /// </summary>
        private void EseguiCalcolo()
        {
            AddLog( "EseguiCalcolo()");
            InitCalcolo();
            // Water above the base but below FH, with cohesion, needs the negative pressure
            // diagram and FlagHwCoes. For example, FH = 5, hw = 2 and a nonzero cohesion take this
            // branch.
            if (hw != 0 && hw < FH && strato._cR() != 0)
            {
                //in questo caso dovo calcolare il diagramma negativo sulla mensola di valle
                //coesione su parte posteriore del paramento
                CalcolaDiagrammaNeg();
                FlagHwCoes = true;
                CalcolaMuro(FH);
            }
            else if (hw != 0 && hw >= FH && strato._cR() != 0)
            {
                FlagCoes = false;
                CalcolaMuro(FH);
            }
            else
            {
                // This branch covers hw = 0, or zero cohesion. With cohesion it sets FlagCoes and
                // builds the negative diagram; with no cohesion only CalcolaMuro runs.
                if (strato._cR() != 0)
                {
                    FlagCoes = true;
                    CalcolaDiagrammaNeg();
                }
                CalcolaMuro(FH);
            }

            // Without piles, the checks receive the wall weight Gm minus Gmarc. Sliding or
            // overturning is checked only when the combination's verifica type asks for it, while
            // bearing capacity is always checked.
            if (!bPali)
            {
                VerificaPortanza(Gm - Gmarc);
                if (combMuro.verifica == TipoVerifica.scorrimento) VerificaScorrimento(Gm - Gmarc);
                else if (combMuro.verifica == TipoVerifica.ribaltamento) VerificaRibaltamento(Gm - Gmarc);
            }
            else 
            {
                // With piles, the pile list is built first, then the axial forces are computed and
                // the resulting concentrated forces are assigned.
                CreaListaPali();
                CalcolaSforziNPali();
                AssegnaForzeConcentrate();
            }
            //-------------------CALCOLO FESSURAZIONE--------------------------
            if (Tipo == 0 && combMuro.IsVerificaFessurazione())
                calcWlimFessurazione();
            //---------------END CALCOLO FESSURAZIONE--------------------------
            if (combMuro.IsVerificaStrutturale())
            {
                AddLog("************* CALCOLA PARAMENTO");
                // The third argument selects the part, as the log lines show: 1 for the stem, 2
                // for the uphill foundation and 3 for the valley foundation. After the stem,
                // CalcolaMuro runs again with Hmuro.
                CalcolaStrutturaAMensola(21, HParamInt, 1);
                CalcolaMuro(Hmuro);
                AddLog("************* CALCOLA FONDAZIONE DI MONTE");
                CalcolaStrutturaAMensola(9, Lm, 2);
                AddLog("************* CALCOLA FONDAZIONE DI VALLE");
                CalcolaStrutturaAMensola(9, Lv, 3);
                if (bMarc) CalcolaMarciapiede();
            }
            //--------------------CALCOLO STABILITA GLOBALE--------------------------
            if (combMuro.verifica == TipoVerifica.stabilità_globale)
                StabilitaGlobale();
            //------------------CALCOLO STABILITA GLOBALE--------------------------
        }
        #region save calculate result
        /// <summary>
        /// Copies the soil parameters, the resultant forces, the thrusts, the loads and the inertia
        /// terms from the working fields into combMuro, so they can still be read after the next
        /// calculation overwrites the fields.
        /// </summary>
        private void SalvaDatiCombinazioni(CombinazioneMuro combMuro)
        {
            // This local variable hides the strato field and always reads the first layer.
            StratoTerreno strato = Strati[0];
            combMuro.c = strato._c();
            combMuro.fi = strato._fi();
            combMuro.delta = strato._delta();
            combMuro.cFond = StratoFond._c();
            combMuro.FadFond = FFad;
            combMuro.fiFond = StratoFond._fi();
            combMuro.deltaFond = StratoFond._delta();
            
            combMuro.Fo = FForizz;
            combMuro.Fv = FFverticale;
            combMuro.FMo = FMomento;
            
            combMuro.Ed = Ed;
            combMuro.Rd = Rd;
            // Each Spinta is passed to a new Spinta rather than assigned. The stored object is
            // therefore not the instance that InitCalcolo resets with set(0, 0, 0, 0) on the next
            // run.
            combMuro.SpintaT = new Spinta(SpintaT);
            combMuro.SpintaQ = new Spinta(SpintaQ);
            combMuro.SpintaC = new Spinta(SpintaC);
            combMuro.SpintaW = new Spinta(SpintaW);
            combMuro.SpintaS = new Spinta(SpintaS);
            combMuro.SpintaA = new Spinta(SpintaA);
            combMuro.SpintaP = new Spinta(SpintaP);
            combMuro.SpintaG = new Spinta(SpintaG);
            combMuro.SpintaN = new Spinta(SpintaN);
            // Each load is copied field by field into a new Carico and appended; the list is not
            // cleared, so calling this twice for one combination stores the loads twice.
            // caricoMuro is left holding the last copy.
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
            // Divides the seismic coefficient by 1 + Kv. For example, ksisma = 0.12 with Kv = 0.06
            // gives about 0.113.
            combMuro.CoeffKsisma = ksisma / (1 + Kv);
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
        /// Appends a copy of each section result in res to cres, keeping only the values that the
        /// combination's check types use.
        /// </summary>
        private void SalvaStrutturaAMensola(CombinazioneMuro combMuro,
             List<MensolaRes> cres, List<MensolaRes> res)
        {
            for (int i = 1; i <= res.Count; i++)
            {
                MensolaRes m = new MensolaRes();
                m.z = res[i - 1].z;
                m.p = res[i - 1].p;
                m.T = res[i - 1].T;   
                m.B = res[i - 1].B;    
                m.H = res[i - 1].H;
                m.Afinf = res[i - 1].Afinf;
                m.Afsup = res[i - 1].Afsup;
                m.AfStPar = res[i - 1].AfStPar;
                m.SigmaStPar = res[i - 1].SigmaStPar;
                // The ultimate-state moments and the strength factors are copied only for SLU_str.
                // Every other check type gets 1e9 for Kpf and Kt.
                if (combMuro.verifica == TipoVerifica.SLU_str)
                {
                    m.Mslu = res[i - 1].Mslu;
                    m.Nslu = res[i - 1].Nslu;
                    m.Mu = res[i - 1].Mu;
                    m.Nu = res[i - 1].Nu;
                    m.Tu = res[i - 1].Tu;
                    m.Kpf = res[i - 1].Kpf;
                    m.Kt = res[i - 1].Kt;
                }
                else
                {
                    m.Kpf = 1e9;
                    m.Kt = 1e9;
                }
                // Stress-check values are copied only when the combination asks for the stress
                // check; otherwise Ktens is set to 1e9.
                if (combMuro.IsVerificaTensionale())
                {
                    m.Mtens = res[i - 1].Mtens;
                    m.Ntens = res[i - 1].Ntens;
                    m.Ktens = res[i - 1].Ktens;
                    m.xc = res[i - 1].xc;
                    m.sigmac = res[i - 1].sigmac;
                    m.sigmaf = res[i - 1].sigmaf;
                }
                else
                {
                    m.Ktens = 1e9;
                }
                // Crack-width values follow the same rule, with Kfess set to 1e9 when cracking is
                // not checked.
                if (combMuro.IsVerificaFessurazione())
                {
                    m.Wk = res[i - 1].Wk;
                    m.M1fess = res[i - 1].M1fess;
                    m.Kfess = res[i - 1].Kfess;
                    m.wlim = res[i - 1].wlim;
                }
                else
                {
                    m.Kfess = 1e9;
                }
                cres.Add(m);
            }
        }
        /// <summary>
        /// Stores the slices of the current circle and all 36 trial centres with their eta values,
        /// together with the index of the minimum, so the stability getters can read them per
        /// combination.
        /// </summary>
        private void SalvaStabilitaGlobale(CombinazioneMuro combMuro)
        {
            // Slices are appended as new Striscia copies, and strisciaMuro ends holding the last
            // one.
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
            // Assumes the combination's eta, xc and yc arrays hold at least 36 entries, matching
            // the grid from StabilitaGlobale.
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
        private void SalvaMarciapiedeRes(CombinazioneMuro combMuro)
        {

        }
        private void SalvaSforziNPali(CombinazioneMuro combMuro)
        {

        }

        private void CercaMinimiSLU(CombinazioneMuro combMuro)
        {

        }
        #endregion

        #region interface

        /// <summary>
        /// Replaces every soil layer with a single layer. The constructor takes c before fi, which
        /// is the reverse of this method's parameter order.
        /// </summary>
        public void setTerrenoMonte(double gamma, double fi, double c, double delta,double eps)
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
        public void setGeometriaFondazione(double Hev, double Hiv, double Lv, double Hem, double Him, double Lm, double Incl)
        {
            Hestv = Hev;
            Hintv = Hiv;
            this.Lv = Lv;
            Hestm = Hem;
            Hintm = Him;
            this.Lm = Lm;
            this.Alfa = Incl;
        }
        /// <summary>
        /// Any call here turns the spur on by setting PosSper to 1.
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
        /// <summary>
        /// The environment and reinforcement descriptions are stored as their positions in the
        /// NTC08 lists, not as the strings themselves.
        /// </summary>
        public void setOpzioniFessurazione(string ambiente, string armatura)
        {
            AmbFess = ExtStrings.indexOf(ambiente, NTC08._ListofTipoAmbiente);
            ArmFess = ExtStrings.indexOf(armatura, NTC08._ListofTipoArmatura);
        }
        public int getResParamentoCount()
        {
            return combMuro.ParamentoResZ.Count;
        }
        /// <summary>
        /// The index is 1-based, so getDatiParamento(1) returns the first section; the same holds
        /// for both foundation getters.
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
        /// A positive c selects the combination at 1-based position c. Zero or a negative value
        /// selects the envelope, Inviluppo. A c above the count throws from the List indexer.
        /// </summary>
        public void SelectCombinazione(int c)
        {
            if (c > 0)
                combMuro = CombinazioniMuro[c - 1];
            else
                combMuro = Inviluppo;
        }
        /// <summary>
        /// "Inviluppo" selects the envelope; otherwise the first combination whose Nome matches is
        /// used. An unknown name leaves combMuro unchanged.
        /// </summary>
        public void SelectCombinazione(string Nome)
        {
            CombinazioneMuro comb = null;
            if (Nome.Equals("Inviluppo"))
                comb = Inviluppo;
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                    if (CombinazioniMuro[i-1].Nome.Equals(Nome))
                    {
                        comb = CombinazioniMuro[i-1];
                        break;
                    }
            }
            if (Object.Equals(comb, null)) return;
            combMuro = comb;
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
        /// Returns the slice's four corners as x1, y1, x2, y2, x3, y3, x4, y4, with a 1-based
        /// index. It also makes that slice the combination's strisciaMuro.
        /// </summary>
        public double[] getStrisciaCoords(int i)
        {
            combMuro.strisciaMuro = combMuro.Strisce[i - 1];
            double[] Coords = new double[8];
            Coords[0] = combMuro.strisciaMuro.x1;
            Coords[1] = combMuro.strisciaMuro.y1;
            Coords[2] = combMuro.strisciaMuro.x2;
            Coords[3] = combMuro.strisciaMuro.y2;
            Coords[4] = combMuro.strisciaMuro.x3;
            Coords[5] = combMuro.strisciaMuro.y3;
            Coords[6] = combMuro.strisciaMuro.x4;
            Coords[7] = combMuro.strisciaMuro.y4;
            return Coords;
        }
        public point2D getStabilitàPoint(int i)
        {
            point2D p = new point2D(combMuro.xc[i - 1], combMuro.yc[i - 1]);
            return p;
        }
        /// <summary>
        /// Uses the indexCMin saved with the combination, so the point and the eta from
        /// getStabilitàEtaMin always refer to the same circle.
        /// </summary>
        public point2D getStabilitàCenterPoint()
        {
            point2D p = new point2D(combMuro.xc[combMuro.indexCMin], combMuro.yc[combMuro.indexCMin]);
            return p;
        }
        public double getStabilitàEtaMin()
        {
            return combMuro.eta[combMuro.indexCMin];
        }
        /// <summary>
        /// Returns one end of the base used for stability: c == 1 gives the downhill end p, and any
        /// other value gives p2.
        /// </summary>
        public point2D getStabilitàExtremityPoint(int c)
        {
            point2D p = new point2D();
            point2D p2 = new point2D();
            if (!bPali)
            {
                // Without a spur the ends are vertices 7 and 0. With a spur, the first end sits
                // Lfond to the right of vertex 0 and FHsper below it.
                if (FPosSper == 0)
                {
                    p.x = Vertici[7, 0];
                    p.y = Vertici[7, 1];
                    p2.x = Vertici[0, 0];
                    p2.y = Vertici[0, 1];
                }
                else
                {
                    p.x = Vertici[0, 0] + Lfond;
                    p.y = Vertici[0, 1] - FHsper;
                    p2.x = Vertici[0, 0];
                    p2.y = Vertici[0, 1];
                }
            }
            else
            {
                // With piles, both ends drop to the pile tip depth LPali, and the right margin is
                // whatever remains of Lfond. For example, Lfond = 4, deltaXPali = 0.5, three rows
                // at iPaliX = 1.2 and DiamPali = 0.6 give 4 - (0.5 + 2.4 + 0.6) = 0.5, so p.x is
                // vertex 0's x plus 3.5. This also overwrites the field deltaXmPali.
                deltaXmPali = Lfond - (deltaXPali + ((nFilePali - 1) * iPaliX) + DiamPali);
                p.x = Vertici[0, 0] + Lfond - deltaXmPali;
                p.y = Vertici[0, 1] - LPali;
                p2.x = Vertici[0, 0] + deltaXPali;
                p2.y = Vertici[0, 1] - LPali;
            }
            if (c == 1)
                return p;
            else
                return p2;
        }
        public void clearCombinazioni()
        {
            CombinazioniMuro.Clear();
        }
        /// <summary>
        /// Builds a combination and appends it. Duplicate names are accepted, but the name lookups
        /// return only the first match.
        /// </summary>
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            CombinazioneMuro comb = new CombinazioneMuro();
            comb.Nome = Nome;
            comb.condizioni = condizioni;
            comb.opzioniSismiche = opzioniSismiche;
            // The position from ExtStrings.indexOf is shifted down by one before the cast, so
            // position 1 maps to the enum value 0.
            comb.verifica = (TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
            comb.analisi = (TipoAnalisi)(ExtStrings.indexOf(analisi, _ListofAnalisi) - 1);
            CombinazioniMuro.Add(comb);
        }
        /// <summary>
        /// Looks up a combination the same way SelectCombinazione(string) does, but returns null
        /// when nothing matches and leaves combMuro unchanged.
        /// </summary>
        public ParametersList getParametersCombinazione(string Nome)
        {
            CombinazioneMuro comb = null;
            if (Nome.Equals("Inviluppo"))
                comb = Inviluppo;
            else
            {
                for (int i = 1; i <= CombinazioniMuro.Count; i++)
                    if (CombinazioniMuro[i-1].Nome.Equals(Nome))
                    {
                        comb = CombinazioniMuro[i-1];
                        break;
                    }
            }
            if (Object.Equals(comb, null)) return null;
            ParametersList lst = new ParametersList(Nome);
            lst.set("Xb", comb.Xb);
            lst.set("Yb", comb.Yb);
            lst.set("Txb", comb.Txb);
            lst.set("Tyb", comb.Tyb);
            lst.set("ka", comb.ka);
            lst.set("Spa", comb.SpintaA.R);
            lst.set("Spaoriz", comb.SpintaA.H);
            lst.set("Spve", comb.SpintaA.V);
            lst.set("Lstat", comb.SpintaA.y);
            lst.set("Spiw", comb.SpintaW.R);
            lst.set("Orw", comb.SpintaW.H);
            lst.set("Lanw", comb.SpintaW.y);
            lst.set("ksisma", comb.ksisma);
            lst.set("Delta", comb.Delta);
            lst.set("Lan1", comb.Lan1);
            lst.set("SpintaSismica", comb.SpintaS.R);
            lst.set("Lsism", comb.SpintaS.y);
            lst.set("Spip", comb.Spip);
            lst.set("Piph", comb.Piph);
            lst.set("Pipv", comb.Pipv);
            lst.set("Lap", comb.Lap);
            lst.set("Snv", comb.Snv);
            lst.set("Taglio", comb.Taglio);
            lst.set("Theta", comb.Theta);
            lst.set("Ecc", comb.Ecc);
            lst.set("QQ1", comb.QQ1);
            lst.set("QQ2", comb.QQ2);
            lst.set("krr", comb.krr);
            lst.set("ktt", comb.ktt);
            lst.set("kqq", comb.kqq);
            lst.set("kStab", comb.Kstab);
            //-------------nuova aggiunta 10/3/2016-------------
            //aggiungo il peso totale finale del muro
            lst.set("Gm", comb.Gm);
            lst.set("Ppt", comb.Ppt);
            lst.set("Ppq", comb.Ppq);
            lst.set("InerziaGmV", comb.InerziaVM);
            lst.set("InerziaPptV", comb.InerziaVTer);
            lst.set("InerziaGmH", comb.InerziaHM);
            lst.set("InerziaPptH", comb.InerziaHTer);
            lst.set("SpintaT_H", comb.SpintaT._H());
            lst.set("SpintaQ_H", comb.SpintaQ._H());
            lst.set("SpintaC_H", comb.SpintaC._H());
            lst.set("SpintaA_H", comb.SpintaA._H());
            lst.set("SpintaW_H", comb.SpintaW._H());
            lst.set("SpintaS_H", comb.SpintaS._H());
            lst.set("SpintaG_H", comb.SpintaG._H()); 
            lst.set("SpintaT_V", comb.SpintaT._V());
            lst.set("SpintaQ_V", comb.SpintaQ._V());
            lst.set("SpintaC_V", comb.SpintaC._V());
            lst.set("SpintaA_V", comb.SpintaA._V());
            lst.set("SpintaS_V", comb.SpintaS._V());
            lst.set("SpintaG_V", comb.SpintaG._V());
            lst.set("AltezzaC", comb.AltezzaC);
            lst.set("SpintaN_V", comb.SpintaN._V());
            lst.set("SpintaN_H", comb.SpintaN._H());
            //-----------end nuova aggiunta 10/3/2016--------

            //-------------nuova aggiunta 15/3/2016-------------
            lst.set("Rd", comb.Rd);
            lst.set("Ed", comb.Ed);
            // For global stability, Rd and Ed are set again with 0.0 after their stored values.
            if(comb.verifica == TipoVerifica.stabilità_globale)
            {
                lst.set("Rd", 0.0);
                lst.set("Ed", 0.0);
            }
            //-----------end nuova aggiunta 15/3/2016--------
            return lst;
        }
        #endregion

        #region backup methods
        /// <summary>
        /// Derives the anchorage length and the cover for each bar and passes them to the geometry
        /// method for its position. For example, FLancor = 40 and d = 16 give La = 0.64, and FCopr
        /// = 4 gives c = 0.04.
        /// </summary>
        private void CalcolaGeometriaFerri()
        {
            AddLog( "->CalcolaGeometriaFerri()");
            foreach (Ferro f in Ferri)
            {
                //calcolo la geometria
                if (f.pos == PosFerro.paramentoMonte)
                    CalcolaGeometriaFerriParamentoMonte(f, FLancor * f.d / 1000.0, FCopr / 100.0);

                if (f.pos == PosFerro.paramentoValle)
                    CalcolaGeometriaFerriParamentoValle(f, FLancor * f.d / 1000.0, FCopr / 100.0);
                else if (f.pos == PosFerro.FondazioneInf)
                    CalcolaGeometriaFerriFondazioneInferiore(f, FLancor * f.d / 1000.0, FCopr / 100.0);
                else if (f.pos == PosFerro.FondazioneSup)
                    CalcolaGeometriaFerriFondazioneSuperiore(f, FLancor * f.d / 1000.0, FCopr / 100.0);
            }
            AddLog( "<-CalcolaGeometriaFerri()");
        }
        /// <summary>
        /// Solves a1 x + b1 y + c1 = 0 and a2 x + b2 y + c2 = 0 by Cramer's rule. For example, x +
        /// y - 2 = 0 and x - y = 0 give det = -2 and x = y = 1. When det is 0, x and y keep their
        /// incoming values.
        /// </summary>
        private void IntersecaRette(double coeff_a1, double coeff_b1, double coeff_c1,
                                      double coeff_a2, double coeff_b2, double coeff_c2,
                                        ref double x, ref double y)
        {
            double det;
            det = coeff_a1 * coeff_b2 - coeff_a2 * coeff_b1;
            if (det == 0) // rette parallele
                return;
            x = (-coeff_c1 * coeff_b2 - coeff_b1 * (-coeff_c2)) / det;
            y = (-coeff_c2 * coeff_a1 - (-coeff_c1) * coeff_a2) / det;
        }
        /// <summary>
        /// Places an uphill stem bar on lines offset inward by the cover c from the outline edges.
        /// If any intersection is missing, it returns without setting the geometry.
        /// </summary>
        private void CalcolaGeometriaFerriParamentoMonte(Ferro ferro, double La, double c)
        {
            double Hpar = FH;
            if (FPosSper == 1) Hpar = FH - FHsper;
            //******************************************************************************
            retta r_ext_h = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1]);
            retta r_ext_a = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);
            retta r_ext_v = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c);
            retta r_ext_i = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1]);

            // The start of the bar is the foundation-side corner moved back along the slope FAlfa
            // by La, giving the anchorage into the foundation.
            point3D int1 = r_ext_i.interseca2(r_ext_a); 
            if (Object.Equals(int1, null)) return;
            //trovo il punto reale sul paramento
            point3D p = new point3D(int1.x - La * Math.Cos(FAlfa * Math.PI / 180.0), int1.y + La * Math.Tan(FAlfa * Math.PI / 180.0));
            
            point3D int2 = r_ext_i.interseca2(r_ext_v); 
            if (Object.Equals(int2, null)) return;
            // When La exceeds the usable top width Lsommita - 2c, the bar wraps over the top and
            // down a line shifted by the excess p1. For example, Lsommita = 0.3, c = 0.04 and La =
            // 0.64 give p1 = 0.42. The bar then gets five points followed by 0, 0; otherwise it
            // gets four points.
            if (La > (Lsommita - 2 * c))//critico
            {
                point3D int3 = r_ext_h.interseca2(r_ext_v); 
                if (Object.Equals(int3, null)) return;
                
                double p1 = La - (Lsommita - 2 * c);
                retta r1 = new retta(Vertici[3, 0], Vertici[3, 1] - p1, Vertici[4, 0], Vertici[4, 1] - p1);

                point3D int4 = r_ext_h.interseca2(r1); 
                if (Object.Equals(int4, null)) return;
                ferro.setGeometria(5, 2, 3,
                      p.x, p.y,
                      int1.x, int1.y,
                      int2.x, int2.y,
                      int3.x, int3.y,
                      int4.x, int4.y, 0, 0);
            }
            else
            {
                point3D p2 = new point3D(int2.x - La * Math.Cos(FAlfa * Math.PI / 180.0), int2.y + La * Math.Tan(FAlfa * Math.PI / 180.0));
                ferro.setGeometria(4, 2, 3, p.x, p.y, int1.x, int1.y, int2.x, int2.y, p2.x, p2.y);
            }
            if (ferro.L < HParamInt)
            {
            }
        }
        /// <summary>
        /// Mirrors the uphill stem method for the valley face. It starts from the top corner and,
        /// when La does not fit in the top width, wraps down the inner face line.
        /// </summary>
        private void CalcolaGeometriaFerriParamentoValle(Ferro ferro, double La, double c)
        {
            retta r_ext_h = new retta(Vertici[2, 0] + c, Vertici[2, 1], Vertici[3, 0] + c, Vertici[3, 1]);
            retta r_ext_a = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);
            retta r_ext_v = new retta(Vertici[3, 0], Vertici[3, 1] - c, Vertici[4, 0], Vertici[4, 1] - c);
            retta r_ext_i = new retta(Vertici[4, 0] - c, Vertici[4, 1], Vertici[5, 0] - c, Vertici[5, 1]);

            //trovo il punto reale sul paramento
            point3D int1 = r_ext_h.interseca2(r_ext_a); 
            if (Object.Equals(int1, null)) return;
            // Here the anchorage point moves forward along the slope, which is the opposite sign
            // from the uphill stem bar.
            point3D p = new point3D(int1.x + La * Math.Cos(FAlfa * Math.PI / 180.0), int1.y - La * Math.Tan(FAlfa * Math.PI / 180.0));
            
            point3D int2 = r_ext_h.interseca2(r_ext_v); 
            if (Object.Equals(int2, null)) return;
            if (La > (Lsommita - 2 * c)) //critico
            {
                point3D int3 = r_ext_i.interseca2(r_ext_v); 
                if (Object.Equals(int3, null)) return;
                double p1 = La - (Lsommita - 2 * c);
                retta r1 = new retta(Vertici[3, 0], Vertici[3, 1] - p1, Vertici[4, 0], Vertici[4, 1] - p1);
                point3D int4 = r_ext_i.interseca2(r1); 
                if (Object.Equals(int4, null)) return;
                ferro.setGeometria(5, 2, 3,
                      p.x, p.y,
                      int1.x, int1.y,
                      int2.x, int2.y,
                      int3.x, int3.y,
                      int4.x, int4.y, 0, 0);
            }
            else
            {
                point3D p2 = new point3D(int2.x + La * Math.Cos(FAlfa * Math.PI / 180.0), int2.y - La * Math.Tan(FAlfa * Math.PI / 180.0));
                ferro.setGeometria(4, 2, 3, p.x, p.y, int1.x, int1.y, int2.x, int2.y, p2.x, p2.y);
            }
            if (ferro.L < HParamInt)
            {
            }
        }
        /// <summary>
        /// Places the lower foundation bar between the side lines offset by c, with the line
        /// r_ext_t raised La above the base as its vertical limit.
        /// </summary>
        private void CalcolaGeometriaFerriFondazioneInferiore(Ferro ferro, double La, double c)
        {
            double yt = 0;
            // yt lies below the lower of vertices 0 and 7, by the tallest foundation height plus
            // FHsper + 1 when there is a spur, or plus 1.5 when there is none.
            double maxH = Math.Max(Math.Max(Hestm, Hintm), Math.Max(Hestv, Hintv));
            if (FPosSper > 0)
                yt = Math.Min(Vertici[0, 1], Vertici[7, 1]) - (FHsper + 1) - maxH;
            else
                yt = Math.Min(Vertici[0, 1], Vertici[7, 1]) - 1.5 - maxH;
            retta r_ext_h = new retta(Vertici[0, 0], Vertici[0, 1] + c, Vertici[7, 0], Vertici[7, 1] + c);
            retta r_ext_ha = new retta(Vertici[0, 0] + c, Vertici[0, 1], Vertici[1, 0] + c, Vertici[1, 1]);
            retta r_ext_a = new retta(Vertici[6, 0] - c, Vertici[6, 1], Vertici[7, 0] - c, Vertici[7, 1]);
            retta r_ext_av = new retta(Vertici[1, 0], Vertici[1, 1] - c, Vertici[2, 0], Vertici[2, 1] - c);
            retta r_ext_v = new retta(Vertici[5, 0], Vertici[5, 1] - c, Vertici[6, 0], Vertici[6, 1] - c);
            retta r_ext_t = new retta(Vertici[0, 0], Vertici[0, 1] + La, Vertici[7, 0], Vertici[7, 1] + La);

            // The 0.001 tolerance compares La with the clear end heights Hestv - 2c and Hestm -
            // 2c. The geometry is set only when La fits within both ends, using four points.
            if ((La - (Hestv - 2 * c)) > 0.001)
            {
                if ((La - (Hestm - 2 * c)) > 0.001)
                {
                    /* A-H */
                }
                else
                {
                    /* A-G */
                }
            }
            else
            {
                // The four points run from the raised line down the valley side, across the base
                // and up the uphill side to the raised line.
                point3D int1 = r_ext_ha.interseca2(r_ext_t); 
                if (Object.Equals(int1, null)) return;

                point3D int2 = r_ext_ha.interseca2(r_ext_h); 
                if (Object.Equals(int2, null)) return;

                point3D int3 = r_ext_a.interseca2(r_ext_h); 
                if (Object.Equals(int3, null)) return;
                if ((La - (Hestm - 2 * c)) > 0.001)
                {
                    /* AV-H */
                }
                else
                {
                    /* 2B-1C */
                    point3D int4 = r_ext_a.interseca2(r_ext_t); 
                    if (Object.Equals(int4, null)) return;
                    ferro.setGeometria(4, 2, 3,
                          int1.x, int1.y,
                          int2.x, int2.y,
                          int3.x, int3.y,
                          int4.x, int4.y);
                }
            }
        }
        #endregion
    }
}
