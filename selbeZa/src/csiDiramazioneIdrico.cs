/*
 * Models one hot- or cold-water branch pipe of a plumbing network, derived from a flow segment
 * whose values live in a key-based variable store. The cold/hot choice, kept in Tipo and compared
 * against _ListofTipo, drives the drawing colour, the tooltip label, the toggle command and which
 * load-unit query is answered. getImpiantoProperty pulls load units from the delivery end and
 * computes head loss from the pipe type's Kcw, the diameter and Qo; the tooltip and getVerifica
 * then report on these values. checkOrigini and checkRecapiti rebuild the selectable end lists,
 * and getNearestElemento snaps a point to the closest connectable object.
 */
using System;

namespace selbeZa {

    public class csiDiramazioneIdrico : csiFlowSegment {
        /// <summary>
        /// Hides the base list. Index 0 is cold water and index 1 is hot water; the tooltip,
        /// colouring, toggle and load-unit queries all compare Tipo against these two positions, so
        /// their order must not change.
        /// </summary>
        public static new string[] _ListofTipo = { "acqua fredda", "acqua calda" };
        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so the shared type list is
        /// left as it is.
        /// </summary>
        public csiDiramazioneIdrico(csiComponent component) : base(component) {
        }
        public csiDiramazioneIdrico(csiComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// Lets the caller skip init, for example when the values are about to be overwritten by
        /// copyFrom.
        /// </summary>
        public csiDiramazioneIdrico(csiComponent component, int index, bool bInit) : base(component, index) {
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
                // Reads the design flow in l/s from the variable store under the key "Qo";
                // getImpiantoProperty divides it by 1000, which turns l/s into m³/s.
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
                // Holds the last load-unit total fetched through getImpiantoProperty, which writes
                // this property as a side effect.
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
                // Holds the lumped local head loss in metres, which is added to the distributed
                // loss when "DH" is requested.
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
            // Overwrites a static list on another class, so every object that reads
            // csiDistributionFlowElement._ListofTipo sees the cold/hot list once any branch has
            // been initialised.
            csiDistributionFlowElement._ListofTipo = new string[] { "acqua fredda", "acqua calda" };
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

        public override int csiType() {
            return e_ot_type.csiDiramazioneIdrico;
        }
        public override string getTooltip(csiDrawMode mode) {

            // Builds the tooltip line by line with CRLF separators: name, pipe type, then origin
            // and delivery joined by an arrow.
            string rv = "Diramazione " + Nome + "\r\n" + Tipologia + "\r\n" + Origine + "-->" + Recapito;

            // The length source depends on the view: the 3D mesh view asks getLunghezza, the
            // vertical CAD view uses the stored lunghezza_calc, and any other mode shows no
            // length.
            if (mode.drawmode == (int)e_draw_mode.csi3DMesh) {
                rv += "\r\nL=" + getLunghezza(mode.drawmode).ToString("0.##") + " m";
            } else if (mode.drawmode == (int)e_draw_mode.csiCad2DVertical) {
                rv += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            }
            // The load-unit label is UCf for cold and UCc for hot; a Tipo matching neither entry
            // adds no line.
            if (Tipo.Equals(_ListofTipo[0]))
                rv += "\r\nUCf=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            else if (Tipo.Equals(_ListofTipo[1]))
                rv += "\r\nUCc=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            // Obtains the segment's total head loss in metres through the "DH" branch of
            // getImpiantoProperty, taken as an absolute value.
            double DH=Math.Abs(getImpiantoProperty("DH",0,null));
            // Turns metres into millimetres per metre of pipe: DH 0.7 m over 10 m gives
            // 0.7*1000/10 = 70. With a zero length the double division gives a non-finite value
            // instead of throwing.
            double DH1 = Math.Round(DH * 1000 / getLunghezza(mode.drawmode),0);
            rv += "\r\nV=" + V.ToString("0.##") + " m/s DH="+DH.ToString("0.##") + " mmca/m="+DH1.ToString("0");
            return rv;
        }
        public override void copyFrom(csiObject csiObj) {
            // Effettua la copia di ogni campo di base
            base.copyFrom(csiObj);
            // Ottiene il riferimento all'oggetto in input
            csiDiramazioneIdrico _obj = (csiDiramazioneIdrico)csiObj;
            // Only Tipo is copied here; every other field comes from the base copy. The hard cast
            // throws when the source is not a branch.
            Tipo = _obj.Tipo;
        }

        public override string getNewObjectName() {
            // The default creation entry makes a cold branch, and getNewObjectList adds the hot
            // variant; onBeforeGraphCreate picks one of them by reading the request query text.
            return "Crea diramazione fredda";
        }
        public override string[] getNewObjectList() {
            return new string[] { "Crea diramazione calda" };
        }
        // Restituisce la lista delle classi ammesse come origine
        public override System.Collections.Generic.List<int> getTipiOrigine() {
            // Type codes of objects that may feed this branch. The list is rebuilt on every call,
            // so callers can change it freely.
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();

            tot.Add(e_ot_type.csiGeneratoreCalore);
            tot.Add(e_ot_type.csiColonnaMontante);
            tot.Add(e_ot_type.csiCollettoreIdrico);
            tot.Add(e_ot_type.csiRaccordoIdrico);
            tot.Add(e_ot_type.csiPozzettoAcquedotto);

            return tot;
        }

        // Restituisce la lista delle classi ammesse come recapito
        public override System.Collections.Generic.List<int> getTipiRecapito() {
            // Unlike the origin list, sanitary fixtures may be delivery ends, while risers and
            // supply manholes may not.
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();

            tot.Add(e_ot_type.csiGeneratoreCalore);
            tot.Add(e_ot_type.csiCollettoreIdrico);
            tot.Add(e_ot_type.csiIdrosanitario);
            tot.Add(e_ot_type.csiRaccordoIdrico);

            return tot;
        }
        // Restituisce la lista delle classi ammesse come elementi interni
        public override System.Collections.Generic.List<int> getTipoElementiInterni() {
            // Only fittings and valves may be placed inside the branch.
            System.Collections.Generic.List<int> tot = new System.Collections.Generic.List<int>();
            tot.Add(e_ot_type.csiRaccordoIdrico);
            // Valvola
            tot.Add(e_ot_type.csiValvolaIdrico);

            return tot;
        }

        public override string getNearestElemento(int drawmode,int dir,double x, double y, double prec) {
            // dmin starts very large so that the first candidate always wins. If no candidate
            // exists, rv stays null and the final precision test then fails.
            double dist, dmin = 1e+9;
            string rv = null;
            csiPiano piano=(csiPiano)getObjPiano();

            // Elementi sanitari
            csiObject[] sanis = component.getObjects(e_ot_type.csiIdrosanitario);
            // Fixtures are scanned through the array form and the other kinds through 1-based
            // indexed access, which is why these loops run from 1 up to the count.
            if (!Equals(sanis,null) && sanis.Length != 0) {
                for (int i = 1; i <= sanis.Length; i++) {
                    csiIdrosanitario san = (csiIdrosanitario)sanis[i - 1];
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
            for (int i = 1; i <= component.getDataCount(e_ot_type.csiCollettoreIdrico); i++) {
                // Other kinds use the raw point x,y, compared with each object's position in the
                // requested draw mode.
                csiCollettoreIdrico col  = (csiCollettoreIdrico)component.getObject(e_ot_type.csiCollettoreIdrico, i, false);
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
            for (int i = 1; i <= component.getDataCount(e_ot_type.csiRaccordoIdrico); i++) {
                csiRaccordoIdrico col = (csiRaccordoIdrico)component.getObject(e_ot_type.csiRaccordoIdrico, i, false);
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
            for (int i = 1; i <= component.getDataCount(e_ot_type.csiGeneratoreCalore); i++) {
                csiGeneratoreCalore gen = (csiGeneratoreCalore)component.getObject(e_ot_type.csiGeneratoreCalore, i, false);
                // Calcola la distanza dall'oggetto
                dist = geometry.calcDist(x, y, gen.getX(drawmode), gen.getY(drawmode));
                // Se è inferiore al minimo finora trovato lo aggiorna
                if (dist < dmin) {
                    dmin = dist;
                    rv = gen.getLinkName();
                }
            }
            //
            // Colonne
            //
            for (int i = 1; i <= component.getDataCount(e_ot_type.csiColonnaMontante); i++) {
                // Risers are measured from the point offset by this segment's own position, not
                // from the raw point used for the other kinds.
                csiColonnaMontante col = (csiColonnaMontante)component.getObject(e_ot_type.csiColonnaMontante, i, false);
                // Calcola la distanza dall'oggetto
                if (drawmode != (int)e_draw_mode.csiCad2DVertical) 
                    dist = geometry.calcDist(getX(drawmode) + x, getY(drawmode) + y, col.getX(drawmode), col.getY(drawmode));
                else {
                    // In the vertical view a riser counts as the straight line from its first to
                    // its last stored coordinate. A riser with fewer than two coordinates keeps
                    // the distance 1000, so it can only win if nothing closer is found.
                    dist = 1000;
                    // Reloads and stores the riser's coordinates for the vertical mode before
                    // measuring.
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

            // Only a nearest object within prec counts. For example, with prec 0.5, a nearest
            // distance of 0.3 returns its link name and 0.8 returns null.
            if (dmin <= prec)
                return rv;
            else
                return null;
        }

        public override void checkOrigini() {
            // The floor name stays empty when the branch has no floor, so the floor-filtered kinds
            // below are then matched against an empty name.
            string nomepiano = "";
            csiPiano piano=(csiPiano)getObjPiano();
            if (!Equals(piano, null))
                nomepiano = piano.Nome;
            csiObject[] objs = null;
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
            // The placeholder comes first so that a branch can be left unconnected; getShape2D and
            // getShape3D compare against this same text.
            lst.Add("(non assegnato)");
            //
            // Colonne montanti
            //
            objs = component.getObjects(e_ot_type.csiColonnaMontante);
            if (!Equals(objs, null)) {
                // Risers, collectors, heat generators and aqueduct manholes are listed from every
                // floor, while fittings are limited to the branch's own floor.
                foreach (csiColonnaMontante obj in objs)
                    lst.Add(obj.getLinkName());
            }
            //
            // Collettori
            //
            objs = component.getObjects(e_ot_type.csiCollettoreIdrico);
            if (!Equals(objs, null)) {
                foreach (csiCollettoreIdrico obj in objs)
                    lst.Add(obj.getLinkName());
            }
            //
            // Generatori di calore
            //
            objs = component.getObjects(e_ot_type.csiGeneratoreCalore);
            if (!Equals(objs, null)) {
                foreach (csiGeneratoreCalore obj in objs)
                    lst.Add(obj.getLinkName());
            }

            //
            // Raccordi
            //
            objs = component.getObjects(e_ot_type.csiRaccordoIdrico);
            if (!Equals(objs, null)) {
                foreach (csiObject obj in objs)
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Pozzetti acquedotto
            //
            objs = component.getObjects(e_ot_type.csiPozzettoAcquedotto);
            if (!Equals(objs, null)) {
                foreach (csiObject obj in objs)
                        lst.Add(obj.getLinkName());
            }
            // Replaces the origin choices in a single step, after the whole list has been built.
            _ListofOrigini = lst.ToArray();
        }
        // Restituisce la lista delle classi ammesse come recapito
        public override void checkRecapiti() {
            string nomepiano = "";
            csiPiano piano=(csiPiano)getObjPiano();
            if (!Equals(piano, null))
                nomepiano = piano.Nome;
            csiObject[] objs = null;
            System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>();
            // Unlike the origin list, every kind of delivery end is limited to the branch's floor.
            lst.Add("(non assegnato)");
            //
            // Stacchi
            //
            objs = component.getObjects(e_ot_type.csiIdrosanitario);
            if (!Equals(objs,null)) {
                foreach (csiIdrosanitario obj in objs)
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Collettori
            //
            objs = component.getObjects(e_ot_type.csiCollettoreIdrico);
            if (!Equals(objs,null)) {
                foreach (csiCollettoreIdrico obj in objs) {
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
                }
            }
            //
            // Generatori di calore
            //
            objs = component.getObjects(e_ot_type.csiGeneratoreCalore);
            if (!Equals(objs,null)) {
                foreach (csiGeneratoreCalore obj in objs)
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            //
            // Raccordi
            //
            objs = component.getObjects(e_ot_type.csiRaccordoIdrico);
            if (!Equals(objs, null)) {
                foreach (csiObject obj in objs)
                    if (((ICsiElementoImpianto)obj).getNomePiano().Equals(nomepiano))
                        lst.Add(obj.getLinkName());
            }
            _ListofRecapiti = lst.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            // Only command 1 in mode 0 is handled here; it sets the semicolon-separated columns
            // shown in the list view. Every other command is returned unchanged.
            switch (ac.cmd) {
                case 1:
                    if (ac.mode == 0) {
                        ac.columns = "Nome;Tipo;Tipologia;Origine;Recapito;lunghezza_calc;Stile";
                    }
                    break;
            }
            return ac;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands() {
            // Keeps the inherited commands and appends the toggle after them.
            System.Collections.Generic.Dictionary<string, csiActionCommand> rv = base.getCommands();
            if (Equals(rv, null)) rv = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand lv;

            lv = new csiActionCommand(component, this);
            lv.bSend2obj = true;
            // Numbers the toggle after the inherited entries, so with three base commands it gets
            // cmd 4. ExecuteAction later maps the action number back to a key through getCommands.
            lv.cmd = rv.Count + 1;
            lv.bCADView = true;
            lv.icon = (int)e_ci_icon.i_toggle;
            lv.ot_type = csiType();
            lv.title = "Fredda/Calda";
            // The view is not refreshed through the command itself; ExecuteAction calls redraw
            // instead.
            lv.bRefreshView = false;
            // Keyed by its title, which must stay "Fredda/Calda" to match the check in
            // ExecuteAction.
            rv.Add(lv.title, lv);

            return rv;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // Rebuilds the command dictionary so the action number resolves against the same
            // numbering getCommands produced.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Fredda/Calda")) {
                // Cold switches to hot; any other value, including an unlisted one, becomes cold.
                if (Tipo.Equals(_ListofTipo[0]))
                    Tipo = _ListofTipo[1];
                else
                    Tipo = _ListofTipo[0];
                redraw();
                return true;
            } else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req) {
            if (!Equals(req.ac.csiObj, null)) {
                // "Diramazione"
                req.ac.csiObj.setVar("Stile", "DiramazioneIdrico");
                // An empty query, or one containing "calda", makes the new object hot and red;
                // only a query containing "fredda" without "calda" makes it cold and blue.
                if (req.query.Equals("") || req.query.Contains("calda")) {
                    // Imposta il tipo=calda
                    req.ac.csiObj.setVar("Tipo", "acqua calda");
                    req.cadview.setColor(csiColor.red);
                    // The default pipe type is written on this object when its current Tipologia
                    // is empty or "0".
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                } else if (req.query.Equals("") || req.query.Contains("fredda")) {
                    req.ac.csiObj.setVar("Tipo", "acqua fredda");
                    req.cadview.setColor(csiColor.blue);
                    if (Tipologia.Equals("") || Tipologia.Equals("0")) setVar("Tipologia", "MS20-DN15");
                }
            }
        }
        // Restituisce la geometria 2d dell'oggetto riferita al sistema di coordinate mode e al riferimento assoluto rif
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            csiShape2D rv = base.getShape2D(mode, rif);
            // Colour is applied only when both ends are assigned; otherwise the base shape keeps
            // its own colour.
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)")) {
                // Cold is drawn blue and any other Tipo is drawn red.
                if (Tipo.Equals(_ListofTipo[0])) {
                    csiColor lv = new csiColor();

                    lv.setByName("Blu");
                    rv.color = lv;
                    // Se il tratto ha il segmento con cambio direzione
                    if (rv.AuxiliaryBlocks.Count > 0) rv.AuxiliaryBlocks[0].color = lv;

                } else {
                    csiColor lv = new csiColor();

                    lv.setByName("Rosso");
                    rv.color = lv;
                    // Se il tratto ha il segmento con cambio direzione
                    if (rv.AuxiliaryBlocks.Count > 0) rv.AuxiliaryBlocks[0].color = lv;
                }
            }
            return rv;
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) {
            csiShape3D rv = base.getShape3D(mode, rif);
            // Same colour rule as the 2D shape, without auxiliary blocks.
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)")) {
                if (Tipo.Equals(_ListofTipo[0])) {
                    csiColor lv = new csiColor();

                    lv.setByName("Blu");
                    rv.color = lv;
                } else {
                    csiColor lv = new csiColor();

                    lv.setByName("Rosso");
                    rv.color = lv;
                }
            }
            return rv;
        }
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            double rv = 0;
            // A load-unit query is passed on to the delivery end only when it matches this
            // branch's water type. The result is stored in UC and returned. With a mismatched name
            // or no delivery end, the method returns 0.
            if (Name.Equals("UCf")&&Tipo.Equals(_ListofTipo[0])) {
                // Se acqua fredda
                ICsiElementoImpianto ec = getRecapito();
                if (!Equals(ec, null)) {
                    UC = ec.getImpiantoProperty(Name, dir, end);
                    return UC;
                }
            } else  if (Name.Equals("UCc") && Tipo.Equals(_ListofTipo[1])) {
                ICsiElementoImpianto ec = getRecapito();
                if (!Equals(ec, null)) {
                    UC = ec.getImpiantoProperty(Name, dir, end);
                    return UC;
                }
            } else if (Name.Equals("DH")) {
                // Perdita di carico in m fra ini ed fin
                double Kcw = getTipologia().getParameter("Kcw");

                if(Kcw==0)Kcw=1;
                // Kcw and Qo are divided by 1000 before the call, as is the diameter; Qo in l/s
                // becomes m³/s. A Kcw of zero is first replaced by 1.
                double DH1 = libf_QBianche.calcJ(this.diametro / 1000, Kcw / 1000, this.Qo / 1000);
                // The total equals the per-metre loss times the length plus the local loss: J
                // 0.05, length 10 and DHLoc 0.2 give 0.7 m. The local variable hides the property
                // of the same name.
                double DHLoc = DH1 * lunghezza_calc + this.DHLoc;
                return DHLoc;
            }    
            return rv;
        }
        public override csiObject getImpianto() {
                // Takes the first hydraulic plant object found in the component.
                return component.getObject(e_ot_type.csiImpiantoIdrico, 1);
            }
        public override csiVerifica getVerifica(int mode) {
            csiVerificaIdraulica rv = new csiVerificaIdraulica();
            // Reads the maximum allowed branch velocity from the plant settings; a value of zero
            // or less turns the velocity check off.
            double VMaxDir = csiParser.resolveD(component, "ImpiantoIdrico.VmaxDir");

            // A zero flow fails before the velocity check is reached, so "Portata nulla" takes
            // precedence.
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
            // Stores the status text on the object as well, so it can be shown alongside the other
            // properties.
            setVar("Verifica", rv.status);
            return rv;
        }
    }
}
