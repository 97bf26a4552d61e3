/*
 * Models a vertical water-supply riser fed from a PozzettoAcquedotto that can be switched between
 * the two entries of _ListofTipo (cold and hot). DiramazioneIdrico branches are tied to it by
 * string: their Origine or Recapito must equal getLinkName, "Montante.<Nome>". updateDiramazioni,
 * OnChangeBasePoint, getImpiantoPrevious and calcQi all depend on that match. init fills the type
 * list read by the tooltip, the toggle command and the colours, and builds the list of possible
 * origins. calcQpPiano walks the floor quotas upward, takes each storey's flow from calcQi, and
 * subtracts the friction losses and DHLoc from the base head HIni.
 */
using System;
using static selbeZa.csiFlowSegment;

namespace selbeZa {

    public class csiColonnaMontante : csiFlowSegment, ICsiElementoImpianto {
        /// <summary>
        /// This constructor never calls init; the index constructor below always does.
        /// </summary>
        public csiColonnaMontante(csiComponent component) : base(component) {
        }
        public csiColonnaMontante(csiComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// bInit decides only whether this class's init runs; the base is still built with its
        /// two-argument constructor.
        /// </summary>
        public csiColonnaMontante(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        //----------------------------------------------------------------------------------
        // Proprietà pubbliche
        //----------------------------------------------------------------------------------
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Unità di carico totali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        new public double UC {
            // Declared with new, so it hides the base member: code holding the object as
            // csiFlowSegment reaches the base property, not this one, which reads and writes the
            // key "UC".
            get {
                return getVarD("UC");
            }
            set {
                setVar("UC", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.Description("Capacità idraulica richiesta")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        new public double Qo {
            // Also hides the base member. Its unit is l/s according to the SdM attribute;
            // getVerifica tests only whether it is zero.
            get {
                return getVarD("Qo");
            }
            set {
                setVar("Qo", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.mca, uSdM.mca)]
        [System.ComponentModel.Description("Quota piezometrica alla base della colonna")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni {
            // Starting head from which calcQpPiano subtracts the storey losses and DHLoc.
            get {
                return getVarD("HIni");
            }
            set {
                setVar("HIni", value);
            }
        }
        // ---------------------------------------------------
        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.DisplayName("DH localizzate")]
        [System.ComponentModel.Description("Perdite di carico localizzate supposte alla base della montante")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc {
            // Subtracted once, after the storey losses, at the end of calcQpPiano.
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
            // _ListofTipo is a static field of csiDistributionFlowElement, so each init replaces
            // it for every object that reads it. Index 0 is treated as cold and index 1 as hot by
            // the tooltip, the toggle and the colours.
            csiDistributionFlowElement._ListofTipo = new string[] { "acqua fredda", "acqua calda" };
            // Ricavo la lista degli oggetti di base
            _ListofOrigini = component.fillStringList(_ListofOrigini, e_ot_type.csiPozzettoAcquedotto,"Nome", true);
            // Se non è null allora devo aggiungere il tipo dell'oggetto alla stringa di selezione
            if (!Equals(_ListofOrigini, null)) {
                // Starts at the second entry and leaves index 0 as it is. For example {"a","P1"}
                // becomes {"a","PozzettoAcquedotto.P1"}, which is the form getOrigine resolves
                // through getElementoByLinkName.
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
            }
        }
        //----------------------------------------------------------------------------------
        // Metodi 
        //----------------------------------------------------------------------------------
        public override void setDefault() {
            // Inizializza tutti i campi interni all'oggetto
            base.setDefault();
            // Il default di Nome è una stringa vuota
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName() {
            return "ColonnaMontante";
        }
        public override string objectListName() {
            return "ColonneMontanti";
        }

        public override int csiType() {
            return e_ot_type.csiColonnaMontante;
        }

        public override int getIcon(int mode) {
            return (int)e_ci_icon.i_columnUp;
        }
        // Restituisce il "Tipo.Nome" quando ci si riferisce all'oggetto nelle variabili di progetto
        public override string getLinkName() {
            // Branches store this exact string in Origine or Recapito. Renaming Nome therefore
            // breaks the matches in updateDiramazioni, calcQi and getImpiantoPrevious until the
            // branches are updated too.
            return "Montante." + Nome;
        }

        public override string getTooltip(csiDrawMode mode) {
            string rv = "Montante " + Nome;
            rv += "\r\n" + Tipologia;
            rv += "\r\nOrigine: " + Origine;
            rv += "\r\nL=" + lunghezza_calc.ToString("0.##") + " m";
            // Only the two types in _ListofTipo add the UC/Qo line; any other Tipo yields a
            // tooltip without it.
            if (Tipo.Equals(_ListofTipo[0]))
                rv += "\r\nUCf=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            else if (Tipo.Equals(_ListofTipo[1]))
                rv += "\r\nUCc=" + UC.ToString() + " -> Qo=" + Qo.ToString("0.##") + " l/s";

            return rv;
        }
        public override void copyFrom(csiObject csiObj) {
            // Effettua la copia di ogni campo di base
            base.copyFrom(csiObj);
        }

        public override csiCheck getCheck(csiObject.checkMode mode) {
            // Verify mode checks the origin in order: not assigned, then not found, then not of
            // function "erogazione". The first failure is returned.
            if (mode == checkMode.verify) {
                if (Origine.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Origine non assegnata");
                // controlla se esiste l'origine
                csiPozzettoAcquedotto comp = getOrigine();
                if (comp == null)
                    return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                if (!comp.Funzione.Equals("erogazione"))
                    return csiCheck.getFalse("Il pozzetto di origine '" + Origine + "' deve essere di erogazione!");
                return csiCheck.getTrue();
            } else {
                // The duplicate-name count is tested only in insert mode; every other non-verify
                // mode checks just for an empty Nome.
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
            }
            return csiCheck.getTrue();
        }

        public override bool isInPiano(csiPiano piano) {
            return piano.getVarS("Nome").Equals(Piano);
        }
        public override bool IsVertical() {
            return true;
        }

        public override string[] getHideProperties() {
            // Copies the base list so Recapito and rotZ are added to this object's hidden
            // properties without altering what the base returned.
            System.Collections.Generic.List<string> tot = new System.Collections.Generic.List<string>(base.getHideProperties());
            tot.Add("Recapito");
            tot.Add("rotZ");
            return tot.ToArray();
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            // Only command 1 in mode 0 is adjusted, restricting its columns to Nome, Tipologia and
            // Stile; every other command passes through unchanged.
            switch (ac.cmd) {
                case 1:
                    if (ac.mode == 0) {
                        ac.columns = "Nome;Tipologia;Stile";
                    }
                    break;
            }
            return ac;
        }

        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands() {
            System.Collections.Generic.Dictionary<string, csiActionCommand> rv = base.getCommands();
            if (Equals(rv, null)) rv = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
            csiActionCommand lv;

            lv = new csiActionCommand(component, this);
            lv.bSend2obj = true;
            // The new command is numbered right after the base ones: with 3 base commands it
            // becomes 4. Its title is both the dictionary key and the string ExecuteAction
            // compares against. Dictionary.Add throws if the base already holds that title.
            lv.cmd = rv.Count + 1;
            lv.bCADView = true;
            lv.icon = (int)e_ci_icon.i_toggle;
            lv.ot_type = csiType();
            lv.title = "Fredda/Calda";
            lv.bRefreshView = false;
            rv.Add(lv.title, lv);

            return rv;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // getCommands is rebuilt on each call so that getCommandKey can map the action number
            // back to a title.
            string key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Fredda/Calda")) {
                // Any Tipo other than _ListofTipo[0] switches to [0], and [0] switches to [1]. The
                // toggle returns true without reaching the base handler.
                if (Tipo.Equals(_ListofTipo[0]))
                    Tipo = _ListofTipo[1];
                else
                    Tipo = _ListofTipo[0];
                return true;
            } else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public  csiPozzettoAcquedotto getOrigine() {
            return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { e_ot_type.csiPozzettoAcquedotto }, Origine);
        }
        // Gestisce l'aggiornamento delle tubazioni collegate alla montante
        public bool updateDiramazioni(csiDrawMode mode) {
            point3D pt0 = null, pt1 = null;
            int dtp = e_ot_type.csiDiramazioneIdrico;
            bool bres = false;

            // Scans every DiramazioneIdrico by 1-based index, reloading its coordinates in the
            // current draw mode before comparing its Origine.
            for (int i = 1; i <= component.getDataCount(dtp); i++) {
                bool found = false;
                csiFlowSegment tubo;

                tubo = (csiFlowSegment)component.getObject(dtp, i, false);
                tubo.loadCoords(mode.drawmode);
                if (tubo.Origine.Equals(getLinkName()))
                    if (!Equals(tubo.coords, null)) {
                        csiRifInfo rif = tubo.getRif(this);
                        // The new start is the riser's position minus the branch's reference
                        // offset, and the end is the branch's old last vertex. Intermediate
                        // vertices and z are dropped. For example, a riser at (10,5) with rif
                        // (2,1) and last vertex (30,5) gives [(8,4),(30,5)].
                        pt0 = new point3D(getX(mode.drawmode) - rif.x, getY(mode.drawmode) - rif.y);
                        pt1 = new point3D(tubo.coords[tubo.coords.Length - 1].x, tubo.coords[tubo.coords.Length - 1].y);
                        found = true;
                    }
                if (found) {
                    // Aggiorno il tubo
                    tubo.coords = new point3D[2];
                    tubo.coords[0] = pt0;
                    tubo.coords[1] = pt1;

                    // Each matching branch is saved, has its vertices expanded and is redrawn. The
                    // method returns true if at least one branch was rewritten.
                    tubo.saveCoords(mode.drawmode, tubo.coords);
                    csiRappresentazioneMultiLinea.expandVertex(tubo);
                    tubo.redraw(mode);
                    bres = true;
                }
            }

            return bres;
        }

        static public csiColonnaMontante addToSchema(csiComponent component,string Nome) {
            // Takes the object getObject returns for index 0, then gives it a new data row and
            // defaults before the name is applied.
            csiColonnaMontante col = (csiColonnaMontante)component.getObject(e_ot_type.csiColonnaMontante, 0);
            col.createDataRow();
            col.setDefault();
            if (!Nome.Equals("")) col.Nome = Nome;
            // The count is taken before addNewObject, so the x of the new riser is ncols·10; with
            // 2 existing risers it is drawn at x = 20.
            int ncols = component.getDataCount(e_ot_type.csiColonnaMontante);

            // Recupera gli oggetti piano
            csiObject[] pianis = component.getObjects(e_ot_type.csiPiano);
            // With no floors it returns null after createDataRow and setDefault, and the object is
            // not added.
            if (pianis == null || pianis.Length == 0)
                return null;
            // Crea la sequenza di punti per rappresentare la colonna
            System.Collections.Generic.List<point3D> pts = new System.Collections.Generic.List<point3D>();
            // Aggiunge il primo punto sopra l'ultimo piano
            pts.Add(new point3D(ncols * 10, pianis[pianis.Length - 1].getVarD("quota_pc") + 1));
            // Aggiunge i punti corrispondenti ai piani
            for (int i = 1; i <= pianis.Length; i++) {
                double quota_pc = pianis[i - 1].getVarD("quota_pc");
                pts.Add(new point3D(ncols * 10, quota_pc));
            }
            // Aggiunge l'ultimo punto sotto il primo piano
            pts.Add(new point3D(ncols * 10, pianis[0].getVarD("quota_pc") - 1));
            // Salva le coordinate dell'oggetto sulla pianta
            col.saveCoords((int)e_draw_mode.csiCad2DVertical, pts.ToArray());
            // The typology is fixed to "AZ50" and does not come from a category lookup.
            col.Tipologia = "AZ50";
            // Infine aggiunge l'oggetto al componente
            component.addNewObject(col);
            return col;
        }
        static public csiColonnaMontante addToSchema(csiComponent component, csiColonnaMontante col) {
            // Converts existing 3D mesh coordinates into the vertical 2D view; it needs at least
            // two points or returns null.
            col.coords = col.loadCoords((int)e_draw_mode.csi3DMesh);
            if (Equals(col.coords, null) || col.coords.Length <2)
                return null;
            foreach(point3D pt in col.coords) {
                // The points are changed in place: x becomes the horizontal distance from the
                // origin, y takes the elevation, and z is zeroed. For example (3,4,10) becomes
                // (5,10,0).
                pt.x =Math.Sqrt(pt.x * pt.x + pt.y * pt.y);
                pt.y=pt.z;
                pt.z = 0;
            }
            // Salva le coordinate dell'oggetto sulla pianta
            col.saveCoords((int)e_draw_mode.csiCad2DVertical, col.coords);
            return col;
        }
        //----------------------------------------------------------------------------------
        // Interfaccia ICsiElementoImpianto
        //----------------------------------------------------------------------------------
        public virtual ICsiElementoImpianto getImpiantoPrevious() {

            // The previous element is the DiramazioneIdrico whose Recapito equals this riser's
            // link name.
            return (ICsiElementoImpianto)component.getObject(e_ot_type.csiDiramazioneIdrico,"Recapito",getLinkName());
            
        }

        public  csiImpianto getImpianto() {
            // Index 1 is the first ImpiantoIdrico object of the component.
            return (csiImpianto)component.getObject(e_ot_type.csiImpiantoIdrico, 1);
        }

        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end) {
            double rv = 0;
 
            return rv;
        }
        public point3D getImpiantoPoint(int drawmode) {
  
                return getBasePoint();
        }
        public virtual ICsiElementoImpianto getImpiantoNext() {
            // Returning null ends a walk that follows getImpiantoNext at this riser.
            return null;
        }
        // Aggiorna gli estremi delle diramazioni collegate quando cambia il punto base
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt) {
            // UpdateDraw is set only when updateEstremi reports that it moved some branch
            // endpoint.
            if (updateEstremi(component, mode,
                e_ot_type.csiDiramazioneIdrico,this,fromPt, toPt)) 
                UpdateDraw = true;
        }
        // Restituisce la geometria 2d dell'oggetto riferita al sistema di coordinate mode e al riferimento assoluto rif
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            csiShape2D rv = base.getShape2D(mode, rif);

            if (!Equals(rv, null)) {
                // Blue for _ListofTipo[0] and red for any other Tipo. The colour is applied only
                // when the base returned a shape.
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
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) {
            csiShape3D rv = base.getShape3D(mode, rif);

            if (Tipo.Equals(_ListofTipo[0])) {
                csiColor lv = new csiColor();

                lv.setByName("Blu");
                rv.color = lv;
            } else {
                csiColor lv = new csiColor();

                lv.setByName("Rosso");
                rv.color = lv;
            }
            return rv;
        }

        public override csiVerifica getVerifica(int mode) {
            csiVerificaIdraulica rv = new csiVerificaIdraulica();
            // The limit comes from the expression "ImpiantoIdrico.VmaxCol"; a value of 0 or less
            // disables the velocity test.
            double VMaxCol = csiParser.resolveD(component, "ImpiantoIdrico.VmaxCol");
   
            // Zero flow is tested first and fails whatever V is. Otherwise, for example with
            // VmaxCol 2 and V 2.5, the result is "Velocità fuori limite".
            if (Qo == 0) {
                rv.bResult = false;
                rv.status = "Portata nulla";
            } else if (VMaxCol > 0 && V>VMaxCol) {
                rv.bResult = false;
                rv.status = "Velocità fuori limite";
            } else {
                rv.bResult = true;
                rv.status = "Verifica soddisfatta";
            }
            // The status is stored under "Verifica" so it persists after this call.
            setVar("Verifica", rv.status);
            return rv;
        }
        // Calcola la capacità idraulica dei diramatori idrici attestati su una colonna montante posti a quota minore della quota indicata
        public double calcQi(double quota_pc) {
            double rv = 0;
            // Collects only the DiramazioneIdrico objects whose Origine equals this riser's link
            // name.
            csiObject[] dirs = component.getObjects(e_ot_type.csiDiramazioneIdrico, "Origine", this.getLinkName());
            if (Equals(dirs, null) || dirs.Length == 0) return rv;
            foreach (csiDiramazioneIdrico dir in dirs) {
                csiPiano piano = null;
                piano = (csiPiano)component.getObject(e_ot_type.csiPiano, "Nome", dir.getNomePiano());
                // A branch whose floor name matches no csiPiano is skipped and adds nothing.
                if (Equals(piano, null)) {
                    continue;
                }
                // Counts branches on floors at or above the quota. For example, branches of 0.5
                // each on floors at 0, 3 and 6 with quota_pc 3 give 1.0.
                if (piano.quota_pc >= quota_pc)
                    rv += dir.Qo;
            }
            return rv;
        }
        // Calcola le pcv nel piano considerato
        public double calcQpPiano(double quota_pc) {
            double rv = 0;
            double pci, pcp, lv, pct;
            // Legge il parametro Kcw dalla tipologia
            double Kcw = this.getTipologia().getParameter("Kcw");

            // A typology without Kcw, or with Kcw 0, is treated as having Kcw = 1.
            if (Kcw == 0) Kcw = 1;          
            double[] pianis = component.getQuotePiani();
            if (pianis == null)
                return rv;
            // Per ogni piano
            for (int i = 1; i < pianis.Length; i++) {
                // The storey from pianis[i-1] to pianis[i] counts only while pianis[i] <=
                // quota_pc; the loop stops at the first higher quota and never examines later
                // entries. Its flow is calcQi(pianis[i]), and calcJ receives the diameter, Kcw and
                // that flow, each divided by 1000.
                if(pianis[i]<=quota_pc) {
                    // Ricavo la portata immediatamente a monte
                    pci = calcQi(pianis[i] );
                    // Ricavo la prevalenza per metro lineare
                    pcp = libf_QBianche.calcJ(this.diametro / 1000, Kcw / 1000, pci / 1000);
                    lv = Math.Abs(pianis[i] - pianis[i - 1]);
                    // Loss for the storey is calcJ's value times the storey height, divided by
                    // 100.
                    pct = pcp * lv / 100;
                    rv += pct;
                } else {
                    break; // Interrompe il ciclo
                }
            }
            // Trace with quotas [0,3,6] and quota_pc 3: only i = 1 runs, with flow calcQi(3) and L
            // = 3. The result is HIni − J·3/100 − DHLoc.
            return HIni - rv - DHLoc ;
        }
    }
}
