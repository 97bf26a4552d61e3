using System;

namespace selbeZa {

    public class zenlelixDiramazioneIdrico : zenlelixFlowSegment {
        public zenlelixDiramazioneIdrico(zenlelixComponent component) : base(component) {
        }
        public zenlelixDiramazioneIdrico(zenlelixComponent component, int index) : base(component, index) {
            init();
        }
        public zenlelixDiramazioneIdrico(zenlelixComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        //----------------------------------------------------------------------------------
        // Proprietà pubbliche
        //----------------------------------------------------------------------------------
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec,uSdM.litri_sec)]
        [System.ComponentModel.Description("Portata di progetto")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo {
            get {
                return getVarD("Qo");
            }
            set {
                setVar("Qo", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico totali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double UC {
            get {
                return getVarD("UC");
            }
            set {
                setVar("UC", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("DH localizzate")]
        [System.ComponentModel.Description("Perdite di carico localizzate")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc {
            get {
                return getVarD("DHLoc");
            }
            set {
                setVar("DHLoc", value);
            }
        }
        //----------------------------------------------------------------------------------
        // Copia delle proprietà
        //----------------------------------------------------------------------------------
        public override void init() {
            base.init();
            zenlelixDistributionFlowElement._ListofTipo = new string[] { "acqua fredda", "acqua calda" };
        }
        //----------------------------------------------------------------------------------
        // Metodi 
        //----------------------------------------------------------------------------------
        public override void setDefault() {
            // Inizializza tutti i campi interni all'oggetto
            base.setDefault();
        }

        public override string objectName() {
            return "DiramazioneIdrico";
        }
        public override string objectListName() {
            return "DiramazioniIdriche";
        }

        public override int zenlelixType() {
            return (int)e_ot_type.zenlelixDiramazioneIdrico;
        }
        public override string getTooltip(zenlelixDrawMode mode) {

            string rv = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;

            if (mode.drawmode == (int)e_draw_mode.zenlelix3DMesh) {
                rv += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            } else if (mode.drawmode == (int)e_draw_mode.zenlelixCad2DVertical) {
                rv += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            }
            if (Tipo.Equals(_ListofTipo[0]))
                rv += "\r\nUCf=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            else if (Tipo.Equals(_ListofTipo[1]))
                rv += "\r\nUCc=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            double DH=Math.Abs(getImpiantoProperty("DH",0,null));
            double DH1 = Math.Round(DH * 1000 / getLunghezza(mode.drawmode),0);
            rv += "\r\nV=" + V.ToString("0.##") + " m/s DH="+DH.ToString("0.##") + " mmca/m="+DH1.ToString("0");
            return rv;
        }
        public override void copyFrom(zenlelixObject zenlelixObj) {
            // Effettua la copia di ogni campo di base
            base.copyFrom(zenlelixObj);
            // Ottiene il riferimento all'oggetto in input
            zenlelixDiramazioneIdrico _obj = (zenlelixDiramazioneIdrico)zenlelixObj;
            Tipo = _obj.Tipo;
        }

        public override string getNewObjectName() {
            return "Crea diramazione fredda";
        }
        public override string[] getNewObjectList() {
            return new string[] { "Crea diramazione calda" };
        }
        // Restituisce la lista delle classi ammesse come origine
        public override System.Collections.Generic.List<int> getTipiOrigine() {
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();

            tot.Add((int)e_ot_type.zenlelixGeneratoreCalore);
            tot.Add((int)e_ot_type.zenlelixColonnaMontante);
            tot.Add((int)e_ot_type.zenlelixCollettoreIdrico);
            tot.Add((int)e_ot_type.zenlelixRaccordoIdrico);
            tot.Add((int)e_ot_type.zenlelixPozzettoAcquedotto);

            return tot;
        }

        // Restituisce la lista delle classi ammesse come recapito
        public override System.Collections.Generic.List<int> getTipiRecapito() {
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();

            tot.Add((int)e_ot_type.zenlelixGeneratoreCalore);
            tot.Add((int)e_ot_type.zenlelixCollettoreIdrico);
            tot.Add((int)e_ot_type.zenlelixIdrosanitario);
            tot.Add((int)e_ot_type.zenlelixRaccordoIdrico);

            return tot;
        }
        // Restituisce la lista delle classi ammesse come elementi interni
        public override System.Collections.Generic.List<int> getTipoElementiInterni() {
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();
            tot.Add((int)e_ot_type.zenlelixRaccordoIdrico);
            // Valvola
            tot.Add((int)e_ot_type.zenlelixValvolaIdrico);

            return tot;
        }

        public override string getNearestElemento(int drawmode,int dir,double x, double y, double prec) {
            double dist, dmin = 1e+9;
            string rv = null;
            zenlelixPiano piano=(zenlelixPiano)getObjPiano();

            // Elementi sanitari
            zenlelixObject[] sanis = component.getObjects((int)e_ot_type.zenlelixIdrosanitario);
            if (!Equals(sanis,null) && sanis.Length != 0) {
                for (int i = 1; i <= sanis.Length; i++) {
                    zenlelixIdrosanitario san = (zenlelixIdrosanitario)sanis[i - 1];
                    // Calcola la distanza dall'oggetto
                    dist = geometry.calcDist(x, y, san.getX(drawmode), san.getY(drawmode));
                    // Se è inferiore al minimo finora trovato lo aggiorna
                    if (dist < dmin) {
                        dmin = dist;
                        rv = san.getLinkName();
                    }
                }
            }
            //
            // Collettori
            //
            for (int i = 1; i <= component.getDataCount((int)e_ot_type.zenlelixCollettoreIdrico); i++) {
                zenlelixCollettoreIdrico col  = (zenlelixCollettoreIdrico)component.getObject((int)e_ot_type.zenlelixCollettoreIdrico, i, false);
                // Calcola la distanza dall'oggetto
                dist = geometry.calcDist(x, y,col.getX(drawmode), col.getY(drawmode));
                // Se è inferiore al minimo finora trovato lo aggiorna
                if (dist < dmin) {
                    dmin = dist;
                    rv = col.getLinkName();
                }
            }

            // Raccordi
            //
            for (int i = 1; i <= component.getDataCount((int)e_ot_type.zenlelixRaccordoIdrico); i++) {
                zenlelixRaccordoIdrico col = (zenlelixRaccordoIdrico)component.getObject((int)e_ot_type.zenlelixRaccordoIdrico, i, false);
                // Calcola la distanza dall'oggetto
                dist = geometry.calcDist(x, y, col.getX(drawmode), col.getY(drawmode));
                // Se è inferiore al minimo finora trovato lo aggiorna
                if (dist < dmin) {
                    dmin = dist;
                    rv = col.getLinkName();
                }
            }
            //
            // Generatore
            //
            for (int i = 1; i <= component.getDataCount((int)e_ot_type.zenlelixGeneratoreCalore); i++) {
                zenlelixGeneratoreCalore gen = (zenlelixGeneratoreCalore)component.getObject((int)e_ot_type.zenlelixGeneratoreCalore, i, false);
                // Calcola la distanza dall'oggetto
                dist = geometry.calcDist(x, y, gen.getXe(), gen.getYe());
                // Se è inferiore al minimo finora trovato lo aggiorna
                if (dist < dmin) {
                    dmin = dist;
                    rv = gen.getLinkName();
                }
            }
            //
            // Colonne
            //
            for (int i = 1; i <= component.getDataCount((int)e_ot_type.zenlelixColonnaMontante); i++) {
                zenlelixColonnaMontante col = (zenlelixColonnaMontante)component.getObject((int)e_ot_type.zenlelixColonnaMontante, i, false);
                // Calcola la distanza dall'oggetto
                if (drawmode != (int)e_draw_mode.zenlelixCad2DVertical) 
                    dist = geometry.calcDist(getX(drawmode) + x, getY(drawmode) + y, col.getX(drawmode), col.getY(drawmode));
                else {
                    dist = 1000;
                    col.coords = col.loadCoords(drawmode);
                    if (col.coords.Length >= 2) {
                        retta rc = new retta(col.coords[0], col.coords[col.coords.Length - 1], false);
                        dist = Math.Abs(rc.getDistPunto(getX(drawmode) + x, getY(drawmode) + y));
                    }
                }
                // Se è inferiore al minimo finora trovato lo aggiorna
                if (dist < dmin) {
                    dmin = dist;
                    rv = col.getLinkName();
                }
            }

            if (dmin <= prec)
                return rv;
            else
                return null;
        }

        public override void checkOrigini() {
            string nomepiano = "";
            zenlelixPiano piano=(zenlelixPiano)getObjPiano();
            if (!Equals(piano, null))
                nomepiano = piano.Nome;
            zenlelixObject[] objs = null;
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
            lst.Add("(non assegnato)");
            //
            // Colonne montanti
            //
            objs = component.getObjects((int)e_ot_type.zenlelixColonnaMontante);
            if (!Equals(objs, null)) {
                foreach (zenlelixColonnaMontante obj in objs)
                    lst.Add(obj.getLinkName());
            }
            //
            // Collettori
            //
            objs = component.getObjects((int)e_ot_type.zenlelixCollettoreIdrico);
            if (!Equals(objs, null)) {
                foreach (zenlelixCollettoreIdrico obj in objs)
                    lst.Add(obj.getLinkName());
            }
            //
            // Generatori di calore
            //
            objs = component.getObjects((int)e_ot_type.zenlelixGeneratoreCalore);
            if (!Equals(objs, null)) {
                foreach (zenlelixGeneratoreCalore obj in objs)
                    lst.Add(obj.getLinkName());
            }

            //
            // Raccordi
            //
            objs = component.getObjects((int)e_ot_type.zenlelixRaccordoIdrico);
            if (!Equals(objs, null)) {
                foreach (zenlelixObject obj in objs)
                    if (((IZenlelixElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Pozzetti acquedotto
            //
            objs = component.getObjects((int)e_ot_type.zenlelixPozzettoAcquedotto);
            if (!Equals(objs, null)) {
                foreach (zenlelixObject obj in objs)
                        lst.Add(obj.getLinkName());
            }
            _ListofOrigini = lst.ToArray();
        }
        // Restituisce la lista delle classi ammesse come recapito
        public override void checkRecapiti() {
            string nomepiano = "";
            zenlelixPiano piano=(zenlelixPiano)getObjPiano();
            if (!Equals(piano, null))
                nomepiano = piano.Nome;
            zenlelixObject[] objs = null;
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
            lst.Add("(non assegnato)");
            //
            // Stacchi
            //
            objs = component.getObjects((int)e_ot_type.zenlelixIdrosanitario);
            if (!Equals(objs,null)) {
                foreach (zenlelixIdrosanitario obj in objs)
                    if (((IZenlelixElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Collettori
            //
            objs = component.getObjects((int)e_ot_type.zenlelixCollettoreIdrico);
            if (!Equals(objs,null)) {
                foreach (zenlelixCollettoreIdrico obj in objs) {
                    if (((IZenlelixElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
                }
            }
            //
            // Generatori di calore
            //
            objs = component.getObjects((int)e_ot_type.zenlelixGeneratoreCalore);
            if (!Equals(objs,null)) {
                foreach (zenlelixGeneratoreCalore obj in objs)
                    if (((IZenlelixElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Raccordi
            //
            objs = component.getObjects((int)e_ot_type.zenlelixRaccordoIdrico);
            if (!Equals(objs, null)) {
                foreach (zenlelixObject obj in objs)
                    if (((IZenlelixElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            _ListofRecapiti = lst.ToArray();
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
            switch (ac.cmd) {
                case 1:
                    if (ac.mode == 0) {
                        ac.columns = "Nome;Tipo;Tipologia;Origine;Recapito;lunghezza_calc;Stile";
                    }
                    break;
            }
            return ac;
        }

        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands() {
            System.Collections.Generic.Dictionary<string, zenlelixActionCommand> rv = base.getCommands();
            if (Equals(rv, null)) rv = new System.Collections.Generic.Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand lv;

            lv = new zenlelixActionCommand(component, this);
            lv.bSend2obj = true;
            lv.cmd = rv.Count + 1;
            lv.bCADView = true;
            lv.icon = (int)e_ci_icon.i_toggle;
            lv.ot_type = zenlelixType();
            lv.title = "Fredda/Calda";
            lv.bRefreshView = false;
            rv.Add(lv.title, lv);

            return rv;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Fredda/Calda")) {
                if (Tipo.Equals(_ListofTipo[0]))
                    Tipo = _ListofTipo[1];
                else
                    Tipo = _ListofTipo[0];
                redraw();
                return true;
            } else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override void onBeforeGraphCreate(zenlelixObject.zenlelixNewObjectRequest req) {
            if (!Equals(req.ac.zenlelixObj, null)) {
                // "Diramazione"
                req.ac.zenlelixObj.setVar("Stile", "DiramazioneIdrico");
                if (req.query.Equals("") || req.query.Contains("calda")) {
                    // Imposta il tipo=calda
                    req.ac.zenlelixObj.setVar("Tipo", "acqua calda");
                    req.cadview.setColor(zenlelixColor.red);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                } else if (req.query.Equals("") || req.query.Contains("fredda")) {
                    req.ac.zenlelixObj.setVar("Tipo", "acqua fredda");
                    req.cadview.setColor(zenlelixColor.blue);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                }
            }
        }
        // Restituisce la geometria 2d dell'oggetto riferita al sistema di coordinate mode e al riferimento assoluto rif
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            zenlelixShape2D rv = base.getShape2D(mode, rif);
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)")) {
                if (Tipo.Equals(_ListofTipo[0])) {
                    zenlelixColor lv = new zenlelixColor();

                    lv.setByName("Blu");
                    rv.color = lv;
                    // Se il tratto ha il segmento con cambio direzione
                    if (rv.AuxiliaryBlocks.Count > 0) rv.AuxiliaryBlocks[0].color = lv;

                } else {
                    zenlelixColor lv = new zenlelixColor();

                    lv.setByName("Rosso");
                    rv.color = lv;
                    // Se il tratto ha il segmento con cambio direzione
                    if (rv.AuxiliaryBlocks.Count > 0) rv.AuxiliaryBlocks[0].color = lv;
                }
            }
            return rv;
        }
        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
            zenlelixShape3D rv = base.getShape3D(mode, rif);
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)")) {
                if (Tipo.Equals(_ListofTipo[0])) {
                    zenlelixColor lv = new zenlelixColor();

                    lv.setByName("Blu");
                    rv.color = lv;
                } else {
                    zenlelixColor lv = new zenlelixColor();

                    lv.setByName("Rosso");
                    rv.color = lv;
                }
            }
            return rv;
        }
        public override double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end) {
            double rv = 0;
            if (Name.Equals("UCf")&&Tipo.Equals(_ListofTipo[0])) {
                // Se acqua fredda
                IZenlelixElementoImpianto ec = getRecapito();
                if (!Equals(ec, null)) {
                    UC = ec.getImpiantoProperty(Name, dir, end);
                    return UC;
                }
            } else  if (Name.Equals("UCc") && Tipo.Equals(_ListofTipo[1])) {
                IZenlelixElementoImpianto ec = getRecapito();
                if (!Equals(ec, null)) {
                    UC = ec.getImpiantoProperty(Name, dir, end);
                    return UC;
                }
            } else if (Name.Equals("DH")) {
                // Perdita di carico in m fra ini ed fin
                double Kcw = getTipologia().getParameter("Kcw");

                if(Kcw==0)Kcw=1;
                double DH1 = libf_QBianche.calcJ(this.diametro / 1000, Kcw / 1000, this.Qo / 1000);
                double DHLoc = DH1 * lunghezza_calc + this.DHLoc;
                return DHLoc;
            }    
            return rv;
        }
        public override zenlelixObject getImpianto() {
                return component.getObject((int)e_ot_type.zenlelixImpiantoIdrico, 1);
            }
        public override zenlelixVerifica getVerifica(int mode) {
            zenlelixVerificaIdraulica rv = new zenlelixVerificaIdraulica();
            double VMaxDir = zenlelixParser.resolveD(component, "ImpiantoIdrico.VmaxDir");

            if (Qo==0) {
                rv.bResult = false;
                rv.status = "Portata nulla";
            } else if (VMaxDir > 0 && V > VMaxDir) {
                rv.bResult = false;
                rv.status = "Velocità fuori limite";
            } else {
                rv.bResult = true;
                rv.status = "Verifica soddisfatta";
            }
            setVar("Verifica", rv.status);
            return rv;
        }
    }
}
