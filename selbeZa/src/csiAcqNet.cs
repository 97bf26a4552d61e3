using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiAcqNet : csiComponent
    {
        private const int ACT_CHECKRETE = 2001;
        private const int ACT_CALCOLORETE = 2002;

        public csiAcqNet(string path) : base(path, "")
        {
        }
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new csiAcquedotto(this));
            registerObject(new csiSistemaAcquedotto(this));
            registerObject(new csiAllacciamentoAcquedotto(this));
            registerObject(new csiVerticeCondotta(this));
            registerObject(new csiBloccoAncoraggio(this));
            registerObject(new csiPezzoSpeciale(this));
            registerObject(new csiSerbatoioPressione(this));
            registerObject(new csiSollevamento(this), "Materiali.apparecchiature.pompe", "Sollevamento");
            registerObject(new csiAnalisiReteAcquedotto(this));
            registerObject(new csiComputoReteAcquedotto(this));
            registerObject(new csiGeneraAcquedotto(this));
            registerObject(new csiCalcoloReteAcquedotto(this));
            registerObject(new csiBIMManagerReteAcquedotto(this));

            if (!Object.Equals(wizardData, null)) wizardData = null;
            if (this.GetType().Name.Equals("csiAcqNet"))
            {
                foreach (ISubComponent scomp in subComponents)
                {
                    if (!Object.Equals(scomp, null))
                    {
                        scomp.setComponent(this);
                        scomp.registerObjects();
                    }
                }
                createDataSet();
            }
            if (Object.Equals(wizardData, null)) wizardData = new csiWizardDataAcqNet(this);
            warnings = new List<csiObjectMsgLink>();
        }
        public override csiObject getObject(int ot_type, int index, bool bInit)
        {
            csiObject o = null;
            switch (ot_type)
            {
                case 5020: o = new csiAcquedotto(this, index); break;
                case 5050: o = new csiSistemaAcquedotto(this, index); break;
                case 515: o = new csiAllacciamentoAcquedotto(this, index, bInit); break;
                case 155: o = new csiVerticeCondotta(this, index, bInit); break;
                case 152: o = new csiBloccoAncoraggio(this, index, bInit); break;
                case 153: o = new csiPezzoSpeciale(this, index, bInit); break;
                case 590: o = new csiSerbatoioPressione(this, index, bInit); break;
                case 173: o = new csiSollevamento(this, index, bInit); break;
                case 3170: o = new csiAnalisiReteAcquedotto(this, index, bInit); break;
                case 3172: o = new csiComputoReteAcquedotto(this, index); break;
                case 3123: o = new csiGeneraAcquedotto(this, index); break;
                case 3132: o = new csiCalcoloReteAcquedotto(this, index); break;
                case 296: o = new csiBIMManagerReteAcquedotto(this, index); break;
                default: o = base.getObject(ot_type, index, bInit); break;
            }
            if (!Object.Equals(o, null)) o.createDataRow();
            return o;
        }
        public override string getVersion()
        {
            return "1.0.1";
        }

        public override string getInfo()
        {
            return "Acquedotto";
        }

        public override int getCodeApp()
        {
            return 4;
        }

        public override string getDriverName()
        {
            return "AcqNet";
        }

        public override void ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            switch (action)
            {
                case (ACT_CHECKRETE):
                    check();
                    return;
                case (ACT_CALCOLORETE):
                    csiActionCommand cAction = new csiActionCommand(this, sender);
                    cAction.CalculateProcess(param3, new executeProcess2DelegateI(calculate), 0);
                    return;
            }
            base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(5020);
            checkSingleObj(3170);
            checkSingleObj(3172);
            checkSingleObj(3132);
            setCurrentObject(5020, 1);
            setModified(false);
        }

        public override csiObject getMainObject()
        {
            return getObject(5020, 1);
        }

        /// <summary>
        /// traslazione della rete ("Traslazione rete" dell'acquedotto): punti, pozzetti e vertici di dx, dy; condotte nelle loro coordinate
        /// </summary>
        public override void traslateElements(double dx, double dy, double rotZ)
        {
            foreach (int ot_type in new int[] { 523, 143, 155, 124 })
                for (int i = 1; i <= getDataCount(ot_type); i++)
                {
                    csiProduct p = (csiProduct)getObject(ot_type, i);
                    if (ot_type == 124) csiRappresentazioneMultiLinea.moveLocation(p, new csiDrawMode(), dx, dy);
                    else { p.setX(p.getX() + dx); p.setY(p.getY() + dy); }
                }
        }

        /// <summary>
        /// statistiche della rete (vedi csiAnalisiReteAcquedotto.update)
        /// 0 lunghezza, 1 portata erogata, 2-3 pendenza min/max, 4 pozzetti, 5 di presa, 6 di alimentazione, 7 di erogazione, 8 condotte,
        /// 9 apparecchiature, 10 pompe, 11 blocchi di ancoraggio, 12 pezzi speciali, 13 condotte eroganti
        /// </summary>
        public override double[] calcStatisticheRete(bool bEsploraDati)
        {
            double[] a = new double[14];
            csiObject[] condotte = getObjects(124);
            if (condotte != null && condotte.Length > 0)
            {
                a[2] = double.MaxValue;
                foreach (csiEMTrasporto c in condotte)
                {
                    if (bEsploraDati && !c.getVarB("selected")) continue;
                    a[0] += c.Lunghezza;
                    if (c.pendenza < a[2]) a[2] = c.pendenza;
                    if (c.pendenza > a[3]) a[3] = c.pendenza;
                    a[8]++;
                    if (c.getVarD("Qd") > 0) a[13]++;
                }
                if (a[8] == 0) a[2] = 0;
            }
            csiObject[] pozzetti = getObjects(csiEntities.csiPozzettoAcquedotto);
            if (pozzetti != null)
            {
                foreach (csiObject p in pozzetti)
                {
                    if (bEsploraDati && !p.getVarB("selected")) continue;
                    a[4]++;
                    string funzione = p.getVarS("Funzione");
                    if (funzione.Equals("presa")) a[5]++;
                    else if (funzione.Equals("alimentazione")) a[6]++;
                    else if (funzione.Equals("erogazione"))
                    {
                        a[7]++;
                        a[1] += p.getVarD("Q");
                    }
                }
            }
            a[9] = count(590, bEsploraDati);
            a[10] = count(173, bEsploraDati);
            a[11] = count(152, bEsploraDati);
            a[12] = count(153, bEsploraDati);
            return a;
        }
        private int count(int ot_type, bool bEsploraDati)
        {
            csiObject[] objs = getObjects(ot_type);
            if (objs == null) return 0;
            int n = 0;
            foreach (csiObject o in objs)
                if (!bEsploraDati || o.getVarB("selected")) n++;
            return n;
        }

        public List<csiObjectMsgLink> check()
        {
            clearMessages();
            if (getDataCount(124) == 0)
                addCheckMessage("Non sono presenti condotte");
            if (getDataCount(csiEntities.csiPozzettoAcquedotto, "Funzione", "presa") == 0)
                addCheckMessage("Non sono presenti pozzetti di presa");
            for (int i = 1; i <= getDataCount(124); i++)
            {
                csiEMTrasporto cobj = (csiEMTrasporto)getObject(124, i);
                csiCheck cc = cobj.getCheck(csiObject.checkMode.input);
                if (!object.Equals(cc, null))
                    if (!cc.bResult)
                        addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: {cc.status}", cobj.csiType(), cobj.ID);
                if (!checkPozzetto(cobj.Origine))
                    addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: origine non assegnata", cobj.csiType(), cobj.ID);
                if (!checkPozzetto(cobj.Recapito))
                    addCheckMessage($"{cobj.objectName()}.{cobj.getName()}: recapito non assegnato", cobj.csiType(), cobj.ID);
            }
            if (getCountMessages(csiObjectMsgLink.Tipo.checkmodel) == 0)
                addCommentMessage("CONTROLLO EFFETTUATO");
            else
                addCommentMessage("ATTENZIONE CI SONO PROBLEMI DI MODELLO");
            return messages;
        }
        public bool checkPozzetto(string link)
        {
            if (object.Equals(link, null) || link.Equals("") || link.Equals("(non assegnato)")) return false;
            string[] a = link.Split('.');
            if (a.Length != 2 || !a[0].Equals("PozzettoAcquedotto")) return false;
            return getDataCount(csiEntities.csiPozzettoAcquedotto, "Nome", a[1]) > 0;
        }

        /// <summary>
        /// calcolo della rete in pressione: quote piezometriche nei pozzetti e portate nelle condotte.
        /// I pozzetti di presa hanno quota piezometrica H assegnata, quelli di erogazione (alimentazione) prelevano (immettono) la portata Q [l/s].
        /// Metodo della teoria lineare: ad ogni passo la perdita di carico di ogni condotta è linearizzata sulla portata corrente,
        /// si risolve il sistema delle equazioni di continuità nei nodi e si media la portata con quella del passo precedente.
        /// </summary>
        public List<csiObjectMsgLink> calculate(int mode)
        {
            clearMessages();
            bCalculate = false;
            executeProcess = 0;
            executeProcessLabel = "Creazione modello di calcolo";
            string formula = csiParser.resolve(this, "CalcoloReteAcquedotto.Formula");
            addMessage("#PARAMETRI DELLA RETE");
            addMessage("Formula di resistenza: " + formula);
            sezIdr.TipoFormulaPR tipoFormula = AcqNet.getTipoFormula(formula);

            csiObject[] pozzetti = getObjects(csiEntities.csiPozzettoAcquedotto);
            csiObject[] condotte = getObjects(124);
            if (pozzetti == null || pozzetti.Length == 0 || condotte == null || condotte.Length == 0)
            {
                addError("Non sono presenti pozzetti e condotte!");
                return messages;
            }
            // nodi
            int nn = pozzetti.Length;
            Dictionary<string, int> nodi = new Dictionary<string, int>();
            double[] H = new double[nn];
            double[] d = new double[nn];
            bool[] fixedH = new bool[nn];
            int nFixed = 0;
            for (int i = 0; i < nn; i++)
            {
                csiObject p = pozzetti[i];
                nodi[p.getLinkName()] = i;
                string funzione = p.getVarS("Funzione");
                if (funzione.Equals("presa"))
                {
                    fixedH[i] = true;
                    H[i] = p.getVarD("H");
                    nFixed++;
                }
                else if (funzione.Equals("erogazione")) d[i] = p.getVarD("Q") / 1000;
                else if (funzione.Equals("alimentazione")) d[i] = -p.getVarD("Q") / 1000;
            }
            if (nFixed == 0)
            {
                addError("Non sono presenti pozzetti di presa!");
                return messages;
            }
            // condotte
            int nc = condotte.Length;
            int[] n1 = new int[nc];
            int[] n2 = new int[nc];
            double[] L = new double[nc];
            double[] A = new double[nc];
            double[] Q = new double[nc];
            sezCirc[] sez = new sezCirc[nc];
            for (int k = 0; k < nc; k++)
            {
                csiCondottaPressione c = condotte[k] as csiCondottaPressione;
                if (c == null)
                {
                    addError("Condotta <" + condotte[k].getName() + "> non in pressione", condotte[k].csiType(), condotte[k].ID);
                    continue;
                }
                if (!nodi.TryGetValue(c.Origine, out n1[k]) || !nodi.TryGetValue(c.Recapito, out n2[k]))
                {
                    addError("Condotta <" + c.Nome + "> non collegata ai pozzetti", c.csiType(), c.ID);
                    continue;
                }
                double D = c.diametroInterno / 1000;
                L[k] = c.Lunghezza;
                if (D <= 0 || L[k] <= 0 || c.K <= 0)
                {
                    addError("Condotta <" + c.Nome + ">: diametro, lunghezza o scabrezza non corretti", c.csiType(), c.ID);
                    continue;
                }
                sez[k] = new sezCirc(c.Nome, D, tipoFormula, c.K);
                A[k] = Math.PI * D * D / 4;
                Q[k] = A[k];    // portata iniziale con V=1 m/s
            }
            addMessage("Numero di pozzetti: " + nn.ToString() + " Numero di condotte: " + nc.ToString());
            if (getCountMessages(csiObjectMsgLink.Tipo.error) > 0)
            {
                executeProcess = 100;
                addCommentMessage("ATTENZIONE CI SONO ERRORI IMPOSSIBILE PROSEGUIRE IL CALCOLO");
                return messages;
            }

            executeProcess = 30;
            executeProcessLabel = "Calcolo rete";
            addMessage("#CALCOLO");
            int[] eq = new int[nn];   // indice dell'equazione del nodo a quota incognita
            int ne = 0;
            for (int i = 0; i < nn; i++) eq[i] = fixedH[i] ? -1 : ne++;
            double[] c_k = new double[nc];
            bool bConverge = false;
            int iter;
            for (iter = 1; iter <= 200 && !bConverge; iter++)
            {
                for (int k = 0; k < nc; k++)
                {
                    double q = Math.Max(Math.Abs(Q[k]), 1e-6);
                    double r = sez[k].getJ(q) * L[k] / (q * q);  // perdita = r Q|Q|
                    c_k[k] = 1 / (r * q);
                }
                double[,] G = new double[ne, ne];
                double[] b = new double[ne];
                for (int i = 0; i < nn; i++) if (eq[i] >= 0) b[eq[i]] = -d[i];
                for (int k = 0; k < nc; k++)
                {
                    int i = n1[k], j = n2[k];
                    if (eq[i] >= 0) { G[eq[i], eq[i]] += c_k[k]; if (eq[j] >= 0) G[eq[i], eq[j]] -= c_k[k]; else b[eq[i]] += c_k[k] * H[j]; }
                    if (eq[j] >= 0) { G[eq[j], eq[j]] += c_k[k]; if (eq[i] >= 0) G[eq[j], eq[i]] -= c_k[k]; else b[eq[j]] += c_k[k] * H[i]; }
                }
                int col;
                double[] x = AcqNet.solve(G, b, 1e-15, out col);
                if (x == null)
                {
                    addError("Rete non risolvibile: ci sono pozzetti non collegati ad un pozzetto di presa");
                    return messages;
                }
                for (int i = 0; i < nn; i++) if (eq[i] >= 0) H[i] = x[eq[i]];
                double dQmax = 0;
                for (int k = 0; k < nc; k++)
                {
                    double qn = c_k[k] * (H[n1[k]] - H[n2[k]]);
                    dQmax = Math.Max(dQmax, Math.Abs(qn - Q[k]));
                    Q[k] = iter == 1 ? qn : (Q[k] + qn) / 2;
                }
                bConverge = dQmax < 1e-7;
            }
            if (!bConverge) addWarning("Il calcolo non converge dopo " + (iter - 1).ToString() + " iterazioni");
            else addMessage("Iterazioni: " + (iter - 1).ToString());

            executeProcess = 60;
            executeProcessLabel = "Aggiornamento risultati";
            addMessage("#RISULTATI CONDOTTE");
            for (int k = 0; k < nc; k++)
            {
                csiObject c = condotte[k];
                c.setVar("Qo", Q[k] * 1000);
                c.setVar("V", Q[k] / A[k]);
                c.setVar("HIni", H[n1[k]]);
                c.setVar("HEnd", H[n2[k]]);
                c.setVar("DH", H[n1[k]] - H[n2[k]]);
                addMessage("Condotta<" + c.getName() + "> Q=" + (Q[k] * 1000).ToString("0.##") + " l/s V=" + (Q[k] / A[k]).ToString("0.##") + " m/s DH=" + (H[n1[k]] - H[n2[k]]).ToString("0.###") + " m", c.csiType(), c.ID);
            }
            addMessage("#RISULTATI POZZETTI");
            for (int i = 0; i < nn; i++)
            {
                csiObject p = pozzetti[i];
                if (!fixedH[i]) p.setVar("H", H[i]);
                addMessage("Pozzetto<" + p.getName() + "> H=" + H[i].ToString("0.##") + " m", p.csiType(), p.ID);
            }
            executeProcess = 100;
            executeProcessLabel = "";
            if (getCountMessages(csiObjectMsgLink.Tipo.warning) == 0) addMessage("Calcolo effettuato con successo");
            bCalculate = true;
            return messages;
        }
    }
}
