/*
 * Checks a concrete anchor block for a pressurised pipe against sliding, overturning and soil
 * bearing capacity, then draws and prints the results. init fetches the project and the GEO load
 * combination, and recalc needs that combination for its partial coefficients, so init must run
 * before recalc does any calculation. recalc works in a fixed order: it stores Lint and r first,
 * then the thrusts R and Sp, and only then the moments and checks, because calcMStab, calcMrib,
 * getVolumeBlocco and the At getter read those values back from the variable store. Input
 * properties read and write named variables through getVarD, getVarS and setVar, while result
 * properties have only getters, which recalc fills with setVarD. draw picks a plan, 3D or section
 * view from mode.drawmode, and printRelazioneCalcolo fills a template and appends every check
 * marked for the report.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using selbeZa;
using System.Drawing.Design;
using System.Drawing.Text;


namespace selbeZa
{
    /// <summary>
    /// Classe della verifica del blocco di ancoraggio
    /// </summary>
    public class csiVerificaBloccoAncoraggio : csiObject
    {
        // stringhe di catgoria
        const string catGenerale = "A) Generali";
        /// <summary>
        /// Category labels for the property grid; the letter and number prefixes are part of the
        /// strings, so sorting categories by name puts them in the order A, C, D, E, G, R, V.1,
        /// V.2, V.3.
        /// </summary>
        const string catTubazione = "C) Tubazione";
        const string catBlocco = "D) Blocco";
        const string catTerreno = "E) Terreno";
        const string catCalcoli = "G) Calcoli";
        const string catRisultanti = "R) Risultanti";
        const string catVerificaScorrimento = "V.1) Verifica scorrimento";
        const string catVerificaRibaltamento = "V.2) Verifica ribaltamento";
        const string catVerificaCaricoLimite = "V.3) Verifica carico limite";

        /// <summary>reference al progetto</summary>
        csiProgettoBlocchiAncoraggio progetto = null;
        /// <summary>combinazione di carico GEO</summary>
        csiCombinazioneCaricoGEO combGEO = null;

        /// <summary>costruttore base</summary>
        /// <param name="component">reference al componente</param>
        public csiVerificaBloccoAncoraggio(csiComponent component)
            : base(component, 0)
        {
            // nothing to do here
        }

        /// <summary>
        /// costruttore 
        /// </summary>
        /// <param name="component">reference al componente</param>
        /// <param name="index">indice dell'archivio</param>
        public csiVerificaBloccoAncoraggio(csiComponent component, int index)
            : base(component, index)
        { init(); }
        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="component">reference del componente</param>
        /// <param name="index">indice di archivio</param>
        /// <param name="bInit">true per eseguire init</param>
        public csiVerificaBloccoAncoraggio(csiComponent component, int index, bool bInit)
            : base(component, index)
        { if (bInit) init(); }

        /// <summary>inizializza l'oggetto della classe</summary>
        public override void init()
        {
            base.init();
            // _ListofTerreni is static, so every instance shares it and each init replaces it with
            // the array that fillStringList returns when given the current one.
            _ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", false);
            // preleva il progetto
            progetto = (csiProgettoBlocchiAncoraggio)component.getObject(5061, 1);
            // recalc reads combGEO when it sets the partial coefficients, so the calculation needs
            // an object built through init; the single-argument constructor and bInit false skip
            // it. The casts throw InvalidCastException if getObject returns an object of another
            // type.
            combGEO = (csiCombinazioneCaricoGEO)component.getObject(140, 1);
        }

        /// <summary>imposta il valore di default</summary>
        public override void setDefault()
        {
            // The inherited defaults are applied first and then overwritten by the fields copied
            // from this type's default object.
            base.setDefault();
            // The copy also brings over the default object's Nome, which is why the name is
            // assigned only afterwards.
            copyFrom(component.getObject(csiType()));
            // The copied name is replaced with the one getNextName returns for this type and the
            // prefix VER, so new checks do not start with the template's name.
            Nome = component.getNextName(csiType(), "VER");
        }
        /// <summary>imposta il valore di default</summary>
        public static new void setDefault(csiComponent component)
        {
            // Prepares the object that instance setDefault later copies from; 3241 is the number
            // csiType returns, so the cast expects an object of this class. When getObject returns
            // null, nothing is registered.
            csiVerificaBloccoAncoraggio obj = (csiVerificaBloccoAncoraggio)component.getObject(3241);
            if (!Object.Equals(obj, null))
            {
                // The data row is created before init and setDefault, both of which write
                // variables.
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                // The diameter is set after setDefault, so the registered default holds 500
                // whatever was copied, in millimetres as the diametro unit attribute states.
                obj.diametro = 500;
                // Registers the prepared object with the component as the default for this type.
                component.setDefaultObject(obj);
            }
        }
        /// <summary>nome dell'oggetto</summary>
        public override string objectName()
        { return "VerificaBloccoAncoraggio"; }
        /// <summary>tipo intero dell'oggetto</summary>
        public override int csiType()
        {
            // The same number appears literally in the static setDefault and in
            // printRelazioneCalcolo's query, so all three must agree if it changes.
            return 3241;
        }
        /// <summary>restituisce l'indice dell'icona associata alla verifica del blocco di ancoraggio</summary>
        /// <param name="mode">mode di visualizzazione</param>
        /// <returns></returns>
        public override int getIcon(int mode)
        {
            // getCommands gives the section drawing command the same icon index.
            return 1128;
        }

        /// <summary>check della verifica</summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, any stored record with the same Nome rejects the object. The empty-name
            // test comes second, so an insert that matches an existing empty name reports the
            // duplicate message. Other modes reject only an empty name.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return csiCheck.getFalse("Verifica già presente. Modificare il nome");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>copia i dati della verifica</summary>
        /// <param name="csiObj"></param>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast requires csiObj to be a csiVerificaBloccoAncoraggio; any other type throws
            // InvalidCastException.
            csiVerificaBloccoAncoraggio obj = (csiVerificaBloccoAncoraggio)csiObj;
            // Only input fields are copied here; results such as R, Sp, Lint, r and the check
            // outcomes are not, and coesione, Pt, TipoPosizione, InRelazione and UsaSpintaTerreno
            // are not in this list either, so recalc has to run on the copy to get consistent
            // results.
            Link = obj.Link;
            Nome = obj.Nome;
            Descrizione = obj.Descrizione;
            // tubazione
            h = obj.h;
            // blocco
            H = obj.H;
            Ss = obj.Ss;
            Si = obj.Si;
            hs = obj.hs;
            hi = obj.hi;
            Lmax = obj.Lmax;
            Lmin = obj.Lmin;
            // tubazione
            Pc = obj.Pc;
            diametro = obj.diametro;
            alfa = obj.alfa;
            diametro2 = obj.diametro2;
            // terreno
            Terreno = obj.Terreno;
            descTerreno = obj.descTerreno;
            phi = obj.phi;
            gamma_t = obj.gamma_t;
            fa = obj.fa;
            // calcoli
            Kp = obj.Kp;
        }
        /// <summary>template. Usa il data template specializzato</summary>
        /// <param name="mode">0 /1 per definire il tipo di dettagli dell'oggetto Terreno da visualizzare</param>
        /// <returns></returns>
        public override string getDataEditTemplate(int mode)
        {
            // Makes the object of this type with index 1 current before the filename lookup,
            // whatever this instance's index is; printRelazioneCalcolo calls this for every
            // appended check, so the current object changes there too.
            component.setCurrentObject(csiType(), 1);
            return component.getDataEditTemplateFilename(this, mode);
        }
        /// <summary>restituisce l'oggetto di default per oggetto nella finestra di selezione dell'oggetto</summary>
        /// <param name="tipo"></param>
        /// <returns></returns>
        public override object getDefaultClass(string tipo)
        {
            // Only an exact, case-sensitive match on Terreno gets the fixed class string, unlike
            // the StartsWith tests in find and getArchivioMode.
            if (tipo.Equals("Terreno"))
                return "Territorio.terreni";
            else
                return base.getDefaultClass(tipo);
        }

        /// <summary>restituisce la modalità di archivio: vista globale o vista oggetti</summary>
        /// <param name="key">nome della variabile</param>
        /// <returns></returns>
        public override int getArchivioMode(string key)
        {
            // Any key beginning with Terreno uses the component's tipologie archive mode; every
            // other key returns 0.
            if (key.StartsWith("Terreno"))
                return component.dbmTipologie;
            else
                return 0;
        }

        /// <summary>ricerca de un oggetto</summary>
        /// <param name="sender">oggetto chiamante</param>
        /// <param name="varname">nome della variabile</param>
        /// <param name="value">valore della variabile</param>
        /// <returns></returns>
        public override string find(object sender, string varname, string value)
        {
            // For a key starting with Tubazione, the list editor offers tipologie whose Categoria
            // starts with Materiali.Tubazioni. through a SQL LIKE pattern, and only the chosen
            // name comes back; no pipe field such as diametro or Pt is filled from it.
            if (varname.StartsWith("Tubazione"))
            {
                // visualizza la finestra di selezione della tubazione nel tipologico
                csiTipologia newTipo = (csiTipologia)csiActionCommand.SelectByListEditor(
                    component.getCmpBase("tipologie"),
                    this,
                    "Seleziona da lista Tipologie",
                    208,
                    "Categoria Like 'Materiali.Tubazioni.%'",
                    true,
                    component.getCmpArchivio("tipologie"),
                    false);
                // With no selection, an empty string is returned in place of the incoming value.
                if (!Object.Equals(newTipo, null))
                    return newTipo.Nome;
                else
                    return "";
            }
            else if (varname.StartsWith("Terreno"))
            {
                // visualizza la finestra di selezione del terreno nei tipi
                csiTipo newTipo = (csiTipo)csiActionCommand.SelectByListEditor(
                    component.cmpTipiBase,
                    this,
                    "Seleziona da lista Tipologie",
                    262,
                    "Categoria='Terreni'",
                    true);
                // On a selection, the soil's description, friction angle, cohesion and unit weight
                // are written before the name is returned. phi is stored as the type gives it, and
                // calcQlim treats it as degrees. Cancelling returns an empty string without
                // touching these fields.
                if (newTipo != null)
                {
                    descTerreno = newTipo.Descrizione;
                    phi = newTipo.getParameter("phi");
                    coesione = newTipo.getParameter("coesione");
                    gamma_t = newTipo.getParameter("ps");
                    return newTipo.Nome;
                }
                else
                    return "";
            }
            else
                return value;
        }

        /// <summary>metodo che definisce la proprietà nome come chiave</summary>
        /// <returns></returns>
        public override string getPropKeyName()
        {
            // Nome is the key property, and getCheck rejects a duplicate Nome on insert.
            return "Nome";
        }
        /// <summary>restituisce l'insieme dei comandi</summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Starts from the inherited commands, or from an empty dictionary when the base
            // returns null. Entries are keyed by title, so a base command with one of the titles
            // below makes Add throw ArgumentException.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac;

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // cmd is the current count plus one, so Aggiorna's number depends on how many commands
            // the base supplied; ExecuteAction maps the action back to a title through
            // getCommandKey and compares titles, not numbers.
            ac.cmd = list.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = csiType();
            ac.title = "Aggiorna";
            ac.icon = 1087;
            ac.bDataEditView = true;
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            // All three drawing commands share cmd 5 and differ only in drawmode, which draw
            // reads: 0 gives the plan schemas, 3 the section and 1 the 3D solid.
            ac.cmd = 5;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna planimetria";
            ac.icon = 1058;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.drawmode = 0;
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 5;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Disegna sezione";
            ac.icon = 1128;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.drawmode = 3;
            list.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = 5;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.drawmode = 1;
            ac.title = "Disegna 3D";
            ac.icon = 413;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            list.Add(ac.title, ac);

            // Salva verifica is offered only when the driver is not Library and this object has
            // index 1. Its cmd is counted after the four entries above, so with no base commands
            // it gets 5, the same number as the drawing commands.
            if (!component.getDriverName().Equals("Library") && (index == 1))
            {
                ac = new csiActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = list.Count + 1;
                ac.bRefreshView = false;
                ac.bDataEditView = true;
                ac.icon = 2;
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.title = "Salva verifica";
                list.Add(ac.title, ac);
            }
            // The returned dictionary is rebuilt on each call, and ExecuteAction calls this on
            // every action.
            return list;
        }

        /// <summary>esecuzione del comando</summary>
        /// <param name="sender">oggetto chiamante</param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The title is looked up before any test, so the command list is rebuilt even for
            // action 99.
            string cmd = component.getCommandKey(getCommands(), action);
            // Action 99 is tested before any title, so recalc receives param3 as the calculation
            // name, for example @create, whatever title the number maps to.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (cmd.Equals("Reset"))
            {
                // Nome is cleared before recalc, so recalc calls reload when Link is set and then
                // skips the calculation block because Nome is empty, leaving the earlier results
                // stored.
                Nome = "";
                recalc("@reset");
                return true;
            }
            else if (cmd.Equals("Aggiorna"))
            {
                // Recalculates, then refreshes the edit views so they show the new results.
                recalc("@refresh");
                component.UpdateDataEditViews(this);
                return true;
            }
            else if (cmd.StartsWith("Salva"))
            {
                return true;
            }
            else if (cmd.StartsWith("Progetta"))
            {
                progettaBlocco();
                return true;
            }
            // Titles not handled above, including the drawing commands, go to the inherited
            // implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Controlla il comando
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only cmd 1 with mode 0 sets the list columns here; other commands and modes keep the
            // columns ac already carries, and the base is not called.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Descrizione;diametro;VerScorrimento;VerRibaltamento;VerPortante";
            }
            return ac;
        }

        #region CORE EVENTS OF THE COMPONENT
        /// <summary>evento chiamato quando viene modificato il tipo di terreno</summary>
        public void onChangeTipoTerreno()
        {
        }
        /// <summary>evento chiamato quando viene modificata la tipologia di tubazione</summary>
        public void onChangeTubazione()
        {
        }
        /// <summary>
        /// cambio del tipo di condotta
        /// </summary>
        public void onChangeTipoCondotta()
        {
        } 
        #endregion

        #region CALCOLI

        /// <summary>
        /// Pressione massima sul suolo
        /// </summary>
        /// <returns></returns>
        public double calcQlim()
        { 
            // calcolo della resistenza del terreno
            double _qu = 0;
            // phi is stored in degrees and converted to radians for the call; for example 30
            // degrees becomes about 0.524. The other arguments pass unchanged, so their units are
            // those held in the store.
            _qu = selbeZa.Qlim.Qlim_BrinchHansen_Vesic_Beer(gamma_t,  H,  (phi * Math.PI / 180),  coesione,  Lmax,  hi);
            return _qu;
        }
        /// <summary>
        /// calcolo del momento stabilizzante
        /// </summary>
        /// <param name="bSL"></param>
        /// <returns></returns>
        public double calcMStab(bool bSL)
        {
            // Each term reads stored values (Sp, Lint), so this gives current results only after
            // recalc has stored them.
            double _mstab = 0;
            // G1 is the weight of the upper part (part 1 in getVolumeBlocco, including the pipe
            // band) and G2 that of the lower slab, both using the same concrete unit weight.
            double G1 = getVolumeBlocco(1) * getPesoCls();
            double G2 = getVolumeBlocco(2) * getPesoCls();
            // Each arm is the centroid distance of a trapezoid measured along the depth from its
            // Lmax side: depth/3·(a+2b)/(a+b) with a = Lmax and b the far width. Example: hi = 1,
            // Lmax = 2, Lmin = 1 gives b2 = 1/3·4/3 ≈ 0.444.
            double b1 = hs / 3 * ((Lmax + (2 * Lint)) / (Lmax + Lint));  // braccio del sup
            double b2 = hi / 3 * ((Lmax + (2 * Lmin)) / (Lmax + Lmin));  // braccio dell'inf

            // The passive thrust Sp acts with arm H/3. With bSL, the whole sum goes to SL.toRd
            // once, as a favourable permanent action with the overturning resistance factor.
            if (!bSL)
                _mstab = (Sp * H / 3) + (G1 * b1) + (G2 * b2);
            else
                _mstab = SL.toRd((Sp * H / 3) + (G1 * b1) + (G2 * b2), SL.tA.favorevole, SL.dA.permanente, SL.tR.ribaltamento);
            return _mstab;
        }

        /// <summary>calcolo del momento ribaltante</summary>
        /// <param name="bSL"></param>
        /// <returns></returns>
        public double calcMrib(bool bSL)
        {
            // R acts at half the block height. Example: R = 100, Ss = 0.3, diametro = 500, Si =
            // 0.2 gives a block height of 1.0 and a moment of 50. With bSL, only R is factored as
            // an unfavourable permanent action before the multiplication.
            if (!bSL)
                return R * getHBlocco() / 2;
            else
                return SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente) * getHBlocco() / 2;
        }
        /// <summary>
        /// calcola la spinta idrostatica
        /// </summary>
        /// <returns></returns>
        public double calcSpintaIdrostatica()
        {
            // The branches test Contains in order, so a value that contains both diramazione and
            // riduzione uses the branch formula. Each of the four list values matches exactly one
            // branch, and a value that matches none leaves the thrust at 0. diametro and Pc pass
            // in their stored units.
            double _spinta = 0;
            if (TipoPosizione.Contains("diramazione") ||
                TipoPosizione.Contains("estremità"))
                _spinta = BloccoAncoraggio.calcSpintaDiramazione(diametro, Pc);
            else if (TipoPosizione.Contains("riduzione"))
                _spinta = BloccoAncoraggio.calcSpintaCambioDiametro(diametro, diametro2, Pc);
            else if (TipoPosizione.Contains("curva"))
                _spinta = BloccoAncoraggio.calcSpintaCurvaPlanimetrica(diametro, Pc, alfa);
            return _spinta;
        }

        /// <summary>
        /// Calcola la spinta passiva (Sp)
        /// </summary>
        /// <returns></returns>
        public double calcSpintaPassiva()
        {
            // This is the passive thrust on the face between cover depth r and H over width Lmax,
            // plus a cohesion term 2·c·(H−r)·Lmax·√Kp; r must already be stored, and recalc stores
            // it just before the call.
            double _spinta = 0;
            // Example: gamma_t = 18, H = 1.5, r = 0.5, Lmax = 2, Kp = 3, c = 0 gives 0.5·18·2·2·3
            // = 108. A negative Kp makes Math.Sqrt return NaN and so the whole result, even with
            // zero cohesion.
            _spinta = 0.5 * gamma_t * (Math.Pow(H, 2) - (Math.Pow(r, 2))) * Lmax * Kp + 2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
            return _spinta;
        }
        /// <summary>
        /// ricalcola la verifica
        /// </summary>
        /// <param name="name">nome del calcolo</param>
        /// <returns></returns>
        public override bool recalc(string name)
        {
            // @create returns at once without calculating. The rest runs only when Nome is set and
            // diametro is positive; otherwise the method returns true with the previous results
            // left in the store.
            if (name.Equals("@create"))
                return true;
            // verifica sia stato selezionato il terreno
            if ((Nome.Equals("")) && (!Link.Equals("")))
                reload();
            // verifica sia stata assegnata la tubazione
            if ((!Nome.Equals("")) && (diametro > 0))
            {
                // predispone i coefficienti parziali
                SL.setGammaA(combGEO.G1_fav, combGEO.G1_sfav, 1, 1, 1, 1);
                // The partial factors are set on SL before any toEd or toRd call below, and they
                // come from combGEO, which only init assigns.
                SL.setGammaR(combGEO.TauBlk, combGEO.RibBlk, combGEO.QlimBlk);
                // This is the trapezoid's width at depth hs, interpolated linearly between Lmax at
                // depth 0 and Lmin at depth hi. Example: Lmax = 2, Lmin = 1, hs = 0.5, hi = 1
                // gives 2 − 1·0.5 = 1.5. hi = 0 divides by zero and yields an infinite or NaN
                // width.
                double Lpiano = Lmax - ((Lmax - Lmin) * hs / hi);
                // Stored as Lint before getVolumeBlocco and calcMStab, which both read Lint back
                // from the store.
                setVarD("Lint", Lpiano);
                // calcola il volume del blocco
                double vBlocco = getVolumeBlocco(0);
                // altezza del blocco
                double h_blk = getHBlocco();
                // r is the cover above the block: H minus the block height. Example: H = 1.5 and a
                // block height of 1.0 give r = 0.5. It is stored before calcSpintaPassiva reads
                // it.
                setVarD("r", H - h_blk);
                // calcola il peso del blocco
                double weight = getPesoCls();
                // calcola la spinta idrostatica
                double _spinta = calcSpintaIdrostatica();
                // R must be stored before the sliding and overturning steps, which read it through
                // the R property.
                setVarD("R", _spinta);
                // peso proprio del blocco G1
                double _g1 = vBlocco * weight;
                // spinta passiva del terreno
                double _spPass = calcSpintaPassiva();
                // Sp is stored before calcMStab and the sliding resistance read it.
                setVarD("Sp", _spPass);
                
                
                
                
                // The pipe term applies this unit weight to the full area of the outside diameter
                // converted to metres: 500 mm gives π·0.25/4 ≈ 0.196, adding about 1.96 to Pt.
                double GammaTubo = 10; // kN/mc
                double area = Math.PI * Math.Pow(diametro / 1000, 2) / 4;
                double Gt = Pt + (GammaTubo * area);

                // The pipe load per metre is multiplied by the mean of Lpiano and Lmin. Example:
                // Gt = 3, Lpiano = 1.5, Lmin = 1 adds 3·1.25 = 3.75 to the block weight.
                double _Wtot = _g1 + ((Gt) * ((Lpiano + Lmin) / 2));
                // These are unfactored values for display; the factored moments are computed again
                // below with bSL true.
                double _mStab = calcMStab(false);
                double _mrib = calcMrib(false);
                double _qlim = calcQlim();
                // verifica della tensione nel calcestruzzo per 1m di blocco
                double _sigma = _spinta / (Lpiano * diametro);
                // This equals the lower trapezoid area Ainf from getVolumeBlocco. Dividing Wtot by
                // it and by 1000 turns kN over m² into N/mm², the unit declared on sigmat_max.
                double _Area = ((Lmax + Lmin) * hi / 2);
                // tensione nel terreno
                double _t_terreno = _Wtot / _Area / 1000;
                // salva i dati nella classe
                setVarD("gamma_cls", weight);
                setVarD("Area", _Area);
                setVarD("Wtot", _Wtot);
                setVarD("Mr", _mrib);
                setVarD("Mstab", _mStab);
                setVarD("Qlim", _qlim);
                setVarD("sigma_cls", _sigma);
                setVarD("Volume", vBlocco);
                // G must be stored before the sliding step, because the At getter used there
                // computes G·fa from the stored value.
                setVarD("G", _g1);
                setVarD("sigmat_max", _t_terreno);
                
                // verifica a scorrimento 

                // Ed: azione di scorrimento
                setVarD("Edscor", SL.toEd(R, SL.tA.sfavorevole, SL.dA.permanente));
                // Rd: azione stabilizzante basata sulla spinta passiva del terreno e l'attrito
                setVarD("Rdscor", SL.toRd(Sp + At, SL.tA.favorevole, SL.dA.permanente, SL.tR.scorrimento));
                // Verifica a scorrimento
                setVarD("fcScorrimento", Rdscor / Edscor);
                // The coefficient reads the two values just stored. When Edscor is 0, for example
                // when no TipoPosizione branch matched, the division gives infinity or NaN; NaN >=
                // 1 is false, so the text becomes Rd<Ed.
                setVar("VerScorrimento", (fcScorrimento >= 1 ? "Soddisfatta" : "Rd<Ed"));

                // verifica a ribaltamento
                setVarD("Edrib", calcMrib(true));
                // With bSL true, the stabilising moment goes through SL.toRd with the overturning
                // factor, while the overturning moment factors R alone.
                setVarD("Rdrib", calcMStab(true));
                setVarD("fcRibaltamento", Rdrib / Edrib);
                // The same rule as the sliding check applies: only a ratio of at least 1 is
                // reported as Soddisfatta.
                setVar("VerRibaltamento", (fcRibaltamento >= 1 ? "Soddisfatta" : "Rd<Ed"));
                // verifica carico limite
                setVarD("Edqlim", SL.toEd(sigmat_max, SL.tA.sfavorevole, SL.dA.permanente));
                // sigmat_max and Qlim are read back from the store, so they must be stored above;
                // only the bearing-capacity resistance factor is applied to Qlim.
                setVarD("Rdqlim", SL.toRd(Qlim, SL.tR.carico_limite));
                setVarD("fsPortante", Rdqlim / Edqlim);
                setVar("VerPortante", (fsPortante >= 1 ? "Soddisfatta" : "Rd<Ed"));
            }
            // Returns true whether or not the calculation block ran.
            return true;
        }
        
        /// <summary>
        /// Calcola per il blocco dipendente la variabile specificata
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="varname">nome della variabile</param>
        /// <param name="value">valore della variabile</param>
        /// <returns></returns>
        public override double calc(object sender, string varname, double value)
        {
            // Gives defaults derived from Lmax for h1, h and L1; any other name returns the
            // incoming value unchanged.
            switch (varname)
            {
                case "h1":
                    return BloccoAncoraggio.getDefaulth1(Lmax);
                case "h":
                    return BloccoAncoraggio.getDefaulth(Lmax);
                case "L1":
                    return BloccoAncoraggio.getDefaultL1(Lmax);
            }
            return value;
        }
        /// <summary>
        /// calcola il blocco di ancoraggio
        /// </summary>
        public void progettaBlocco()
        {
        }

        /// <summary>
        /// restituisce il numero di vertice
        /// </summary>
        /// <returns></returns>
        public int getVertice()
        {
            // Link is split on dots and the third part parsed as a 16-bit integer, so a.b.7 gives
            // 7 and fewer than three parts give 0. A non-numeric third part makes Convert.ToInt16
            // throw FormatException, and values outside −32768…32767 throw OverflowException.
            string[] str = Link.Split('.');
            if (str.Length > 2)
                return Convert.ToInt16(str[2]);
            else
                return 0;
        }
        
        /// <summary>
        /// Restituisce il peso specifico del calcestruzzo nelle opzioini di progetto
        /// </summary>
        /// <returns></returns>
        public double getPesoCls()
        {
            // This default stays when the material options object or the selected concrete type is
            // missing; otherwise the type's ps parameter replaces it.
            double ps=22;
            csiOpzioniMateriali opt = (csiOpzioniMateriali)component.getObject(csiObjType.CSI_OPZIONIMATERIALI, 1);
            if (opt != null)
            {
                csiTipo cls = component.getTipo("Calcestruzzi", opt.Calcestruzzo);
                if (cls != null)
                    ps = cls.getParameter("ps");
            }
            return ps;
        }

        /// <summary>
        /// Restituisce l'altezza del blocco totale
        /// </summary>
        /// <returns></returns>
        public double getHBlocco()
        {
            // diametro is in millimetres, so it is divided by 1000 before adding the two
            // thicknesses; for example 0.3 + 0.5 + 0.2 = 1.0.
            return Ss + diametro / 1000 + Si;
        }
        /// <summary>
        /// Calcola il volume del blocco o di una sua parte
        /// </summary>
        /// <param name="k">0: intero blocco; 1: volume del blocco sopra il tubo; 2: volume del blocco sotto il tubo</param>
        /// <returns>volume del blocco o di una sua parte </returns>
        public double getVolumeBlocco(int k)
        {
            // The lower part is the trapezoid of depth hi between widths Lmax and Lmin, times
            // thickness Si. Example: Lmax = 2, Lmin = 1, hi = 1, Si = 0.2 gives Ainf = 1.5 and V_i
            // = 0.3.
            double Ainf = ((Lmax + Lmin) * hi / 2);
            // The upper trapezoid uses the stored Lint, so it is current only after recalc has
            // stored it for the present sizes.
            double Asup = ((Lmax + Lint) * hs / 2);
            double V_i = Ainf * Si;
            // The upper thickness includes the pipe diameter in metres, so the band around the
            // pipe counts as concrete.
            double V_s = Asup * (Ss + diametro / 1000);

            // 1 and 2 select one part; any other k, not only 0, returns the total.
            if (k == 1)
                return V_s;
            else if (k == 2)
                return V_i;
            else
                return V_s + V_i;
        }

        /// <summary>
        /// Restituisce la tipologia definita nel progetto dei Blocchi di ancoraggio
        /// </summary>
        /// <returns></returns>
        public csiTipologia getTipologia()
        {
            return null;
        }
        /// <summary>
        /// ricarica la tubazione dal path di link; configura le tubazioni associate al blocco (tubi entranti/uscenti)
        /// </summary>
        public void reload()
        {
        }
        #endregion

        #region STAMPE
        /// <summary>funzione principale della stampa del profilo </summary>
        public override string printDocument(int index, string title, int mode)
        {
            // The template path joins the output path, the model extension without its first
            // character and object.Template.<index>.docx.
            string root_path = component.getOutputPath();
            string template = root_path + component.getModelExt().Substring(1) +
                "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand ac = new csiActionCommand(component, this);
            // Only index 1 starts a print; for any other index nothing happens, and every call
            // returns an empty string.
            switch (index)
            {
                case 1:
                    // printRelazioneCalcolo is passed as the callback that PrintProcess invokes
                    // with the template and mode.
                    ac.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
            }
            return "";
        }
        /// <summary>
        /// Stampa la relazione di calcolo
        /// </summary>
        /// <param name="template">file template da modificare</param>
        /// <param name="mode">file di output: un documento o un manuale</param>
        /// <returns>path del documento</returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiPrintDocument doc = new csiPrintDocument(component, "VerificaBloccoAncoraggio", 1);
            // Mode 0 uses the view format (pdf when not configured); any other mode uses the edit
            // format (docx when not configured).
            if (mode == 0)
                doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else
                doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            // The target name is built from the active file names with indexes 3 and 2 followed by
            // .Relazione di calcolo and the chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + doc.formatExt;
            // If the template cannot be opened, the method returns an empty string and no file is
            // produced.
            if (doc.open(template))
            {
                // processo della stampa
                doc.setProcess(30);
                // esegue il test dei blocchi condizionati
                doc.testConditionalBlocks();
                // espande i blocchi
                doc.setProcess(50);
                // The steps run in a fixed order with progress values 30, 50, 60, 80 and 100:
                // conditional blocks, block expansion, tables, text conversion, then trim.
                doc.expandBlocks();
                // espande le tabelle
                doc.setProcess(60);
                doc.expandTables(true); // true per evitare problemi di stampa in pdf
                // converte variabili e funzioni di testo alla versione con la formattazione specificata in input
                doc.setProcess(80);
                doc.convertText();
                doc.trim();
                doc.setProcess(100);

                //appende le verifiche:
                csiObject[] verifiche = component.getObjectsFS(3241, "InRelazione='True'", "");
                // Every object of this type whose InRelazione is stored as the string True is
                // appended after the main document has been processed.
                if (verifiche != null)
                {
                    foreach (csiObject ver in verifiche)
                    {
                        string template_ ;
                        // Each check supplies its own template through getDataEditTemplate(0),
                        // which also changes the current object; checks whose template file is
                        // missing are skipped without any message.
                        template_ = ver.getDataEditTemplate(0);
                        if (!System.IO.File.Exists(template_))
                            continue;
                        // Appended parts always use the edit format and are neither tested for
                        // conditional blocks nor block-expanded, unlike the main document.
                        csiPrintDocument doc1 = new csiPrintDocument(component, ver.objectName(),ver.index);
                        doc1.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
                        doc1.open(template_);
                        doc1.expandTables(true); // true per evitare problemi di stampa in pdf
                        doc1.convertText();
                        doc1.close();
                        // Each part is closed before its output is appended, and the main document
                        // is closed only after all parts.
                        doc.appendDocument(doc1.getOutput());
                    }
                }
                doc.close();
                try
                {
                    // The result is copied over any existing file with the target name and the
                    // temporary output deleted.
                    System.IO.File.Copy(doc.getOutput(), output, true);
                    System.IO.File.Delete(doc.getOutput());
                    return output;
                }
                catch
                {
                    // If the copy or the deletion throws, the temporary output path is returned
                    // instead; if only the deletion failed, both files remain.
                    return doc.getOutput();
                }
            }
            return "";
        }
        #endregion

        #region VARIABILI DELLA VERIFICA BLOCCO
        /// <summary>Nome della verifica</summary>
        [DescriptionAttribute("Nome della verifica")]
        [CategoryAttribute(catGenerale), Position(1, 1)]
        public string Nome
        {
            // Nome is the key property, and getCheck rejects an empty value.
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// <summary>Descrizione della verifica</summary>
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [DescriptionAttribute("Descrizione della verifica")]
        [CategoryAttribute(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>indica se l'oggetto deve essere presente in relazione</summary>
        [DisplayName("Includi in relazione")]
        [DescriptionAttribute("Include la verifica nella relazione")]
        [CategoryAttribute(catGenerale)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InRelazione
        {
            // printRelazioneCalcolo selects checks for the report by this variable.
            get { return getVarB("InRelazione"); }
            set { setVar("InRelazione", value); }
        }
        
        /// <summary>Profondità di posa</summary>
        [DisplayName("Profondità di posa")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Profondità di posa del tubo")]
        [CategoryAttribute(catTubazione)]
        public double h
        {
            // h is the pipe depth, used only in the section drawings, while H is the block depth
            // used for r, Sp and Qlim.
            get { return getVarD("h"); }
            set { setVar("h", value); }
        }

        /// <summary>Profondità di posa</summary>
        [DisplayName("Profondità di posa")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Profondità di posa del blocco")]
        [CategoryAttribute(catBlocco)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
        /// <summary>Spessore superiore blocco</summary>
        [DisplayName("Spessore superiore")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Spessore superiore del blocco")]
        [CategoryAttribute(catBlocco)]
        public double Ss
        {
            get { return getVarD("Ss"); }
            set { setVar("Ss", value); }
        }
        /// <summary> Spessore inferiore blocco </summary>
        [DisplayName("Spessore inferiore")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Spessore inferiore del blocco")]
        [CategoryAttribute(catBlocco)]
        public double Si
        {
            get { return getVarD("Si"); }
            set { setVar("Si", value); }
        }
        /// <summary>Larghezza massima</summary>
        [DisplayName("Larghezza massima")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Larghezza massima del blocco")]
        [CategoryAttribute(catBlocco)]
        public double Lmax
        {
            get { return getVarD("Lmax"); }
            set { setVar("Lmax", value); }
        }
        /// <summary> Larghezza intermedia </summary>
        [DisplayName("Larghezza intermedia")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Larghezza intermedia del blocco")]
        [CategoryAttribute(catBlocco), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lint
        {
            // Lint has no setter; recalc writes it with setVarD from Lmax, Lmin, hs and hi.
            get { return getVarD("Lint"); }
        }
        /// <summary> Larghezza minima </summary>
        [DisplayName("Larghezza minima")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Larghezza minima del blocco")]
        [CategoryAttribute(catBlocco)]
        public double Lmin
        {
            get { return getVarD("Lmin"); }
            set { setVar("Lmin", value); }
        }
        /// <summary> Profondità superiore</summary>
        [DisplayName("Profondità superiore")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Profondità superiore del blocco (min)")]
        [CategoryAttribute(catBlocco)]
        public double hs
        {
            get { return getVarD("hs"); }
            set { setVar("hs", value); }
        }
        /// <summary> Profondità inferiore</summary>
        [DisplayName("Profondità inferiore")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Profondità inferiore del blocco (max)")]
        [CategoryAttribute(catBlocco)]
        public double hi
        {
            get { return getVarD("hi"); }
            set { setVar("hi", value); }
        }

        /// <summary> Coefficiente di attrito </summary>
        [DisplayName("Coefficiente di attrito")]
        [DescriptionAttribute("Coefficiente di attrito blocco/cls")]
        [CategoryAttribute(catBlocco)]
        public double fa
        {
            get { return getVarD("fa"); }
            set { setVar("fa", value); }
        }
        /// gamma del calcestruzzo del blocco
        [DisplayName("Peso specifico")]
        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DescriptionAttribute("Peso specifico")]
        [CategoryAttribute(catBlocco)]
        public double gamma_cls
        { get { return getVarD("gamma_cls"); } }

        /// <summary> Area di base </summary>
        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [DescriptionAttribute("Area di base del blocco")]
        [CategoryAttribute(catCalcoli), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Area
        {
            get { return getVarD("Area"); }
        }
        /// <summary> Volume del blocco</summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [DescriptionAttribute("Volume del blocco")]
        [CategoryAttribute(catCalcoli), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
        }
        /// <summary> Peso del blocco</summary>
        [DisplayName("Peso")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Peso del blocco")]
        [CategoryAttribute(catCalcoli), TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }

        /// <summary> Tipo di posizione</summary>
        [DisplayName("Tipo di posizione")]
        [DescriptionAttribute("Tipo di posizione del blocco sulla condotta")]
        [CategoryAttribute(catTubazione), TypeConverter(typeof(objStringConverter))]
        public string TipoPosizione
        {
            // When the stored value is missing, getCheckString is given curva, the first list
            // entry, as the fallback.
            get { return getCheckString("TipoPosizione", _ListofTipoPosizione[0]); }
            set { setVar("TipoPosizione", value); }
        }
        /// <summary>lista dei terreni</summary>
        static string[] _ListofTerreni = null;
        /// <summary>
        /// restituisce la lista dei valori possibili del comando check assegnato alla variabile
        /// </summary>
        static string[] _ListofTipoPosizione = new string[] { "curva", "riduzione", "estremità", "diramazione" };
        /// <summary>
        /// The converter makes TipoPosizione a closed drop-down: both Supported and Exclusive
        /// return true, so only the four list values can be chosen.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only TipoPosizione gets values; any other property using this converter gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("TipoPosizione")) return new TypeConverter.StandardValuesCollection(_ListofTipoPosizione);
                return null;
            }
        }
        /// <summary> Pressione di collaudo</summary>
        [DisplayName("Pressione")]
        [DescriptionAttribute("Pressione di collaudo")]
        [CategoryAttribute(catTubazione), TypeConverter(typeof(selneNorDoubleConverter))]
        [SdMAttribute(uSdM.bar, uSdM.bar)]
        public double Pc
        {
            get { return getVarD("Pc"); }
            set { setVar("Pc", value); }
        }
        /// <summary> Diametro esterno</summary>
        [DisplayName("Diametro")]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DescriptionAttribute("Diametro esterno")]
        [CategoryAttribute(catTubazione)]
        public double diametro
        {
            // diametro is stored in millimetres, and the block volume, height and drawings divide
            // it by 1000 to get metres.
            get { return getVarD("diametro"); }
            set { setVar("diametro", value); }
        }

        /// <summary> Eventuale angolo di curvatura</summary>
        [DisplayName("Angolo di curvatura")]
        [SdMAttribute(uSdM.grado_c, uSdM.grado_c)]
        [DescriptionAttribute("Eventuale angolo di curvatura")]
        [CategoryAttribute(catTubazione), TypeConverter(typeof(selneNorDoubleConverter))]
        public double alfa
        {
            // alfa is in degrees; calcSpintaIdrostatica passes it unchanged, and
            // drawPlanimetriaTubo converts it to radians.
            get { return getVarD("alfa"); }
            set { setVar("alfa", value); }
        }
        /// <summary> Diametro in caso di riduzione/diramazione</summary>
        [DisplayName("Diametro secondario")]
        [SdMAttribute(uSdM.mm,uSdM.inch)]
        [DescriptionAttribute("Diametro in caso di riduzione/diramazione")]
        [CategoryAttribute(catTubazione)]
        public double diametro2
        {
            get { return getVarD("diametro2"); }
            set { setVar("diametro2", value); }
        }
        /// <summary> Peso della tubazione</summary>
        [DisplayName("Peso tubazione")]
        [SdMAttribute(uSdM.kN_m, uSdM.kN_m)]
        [DescriptionAttribute("Peso della tubazione")]
        [CategoryAttribute(catTubazione)]
        public double Pt
        {
            get { return getVarD("Pt"); }
            set { setVar("Pt", value); }
        }

        /// <summary> Altezza di ricoprimento</summary>
        [DisplayName("Altezza ricoprimento")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DescriptionAttribute("Altezza di ricoprimento")]
        [CategoryAttribute(catCalcoli), TypeConverter(typeof(selneNorDoubleConverter))]
        public double r
        {
            // Written only by recalc as H minus the block height, so it goes negative when the
            // block is taller than H.
            get { return getVarD("r"); }
        }
        /// <summary> Risultante spinta idrostatica</summary>
        [DisplayName("Risultante spinta idrostatica")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Risultante spinta idrostatica")]
        [CategoryAttribute(catRisultanti), TypeConverter(typeof(selneNorDoubleConverter))]
        public double R
        {
            get { return getVarD("R"); }
        }
        /// <summary> Risultante spinta passiva del terreno</summary>
        [DisplayName("Risultante spinta passiva")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Risultante spinta passiva del terreno")]
        [CategoryAttribute(catRisultanti), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sp
        {
            get { return getVarD("Sp"); }
        }
        /// <summary> Risultante forza di attrito sul piano di posa</summary>
        [DisplayName("Risultante forza di attrito")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Risultante forza di attrito sul piano di posa: G x fa")]
        [CategoryAttribute(catRisultanti), TypeConverter(typeof(selneNorDoubleConverter))]
        public double At
        {
            // Reading At computes G·fa, stores it as At and returns what setVarD gives back, so
            // each read refreshes the stored value from the current G and fa.
            get { return setVarD("At", G * fa); }
        }
        /// <summary> carico totale, in fondazione, comprensivo dei peso blocco tubo e acqua</summary>
        [DisplayName("Carico totale in fondazione")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Carico totale in fondazione(Pesi blocco,tubo,acqua)")]
        [CategoryAttribute(catRisultanti), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Wtot
        {
            get { return getVarD("Wtot"); }
        }
        /// <summary> Risultante forze stabilizzanti</summary>
        [DisplayName("Risultante forze stabilizzanti")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Risultante forze stabilizzanti At+Sp")]
        [CategoryAttribute(catVerificaScorrimento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Stab
        {
            // Reading Stab also reads At, which refreshes At, and then stores At + Sp; recalc
            // never writes Stab, so it changes only when read.
            get { return setVarD("Stab", At + Sp); }
        }

        /// <summary> Momento ribaltante</summary>
        [DisplayName("Momento ribaltante")]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DescriptionAttribute("Momento ribaltante pari a R * Hblocco / 2")]
        [CategoryAttribute(catVerificaRibaltamento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mr
        {
            get { return getVarD("Mr"); }
        }
        /// <summary> Ed ribaltamento</summary>
        [DisplayName("Ed")]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DescriptionAttribute("Azione di ribaltamento pari a Mr*G1sfav")]
        [CategoryAttribute(catVerificaRibaltamento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edrib
        {
            get { return getVarD("Edrib"); }
        }
        /// <summary> Momento stabilizzante</summary>
        [DisplayName("Momento stabilizzante")]
        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [DescriptionAttribute("Momento stabilizzante")]
        [CategoryAttribute(catVerificaRibaltamento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Mstab
        {
            get { return getVarD("Mstab"); }
        }
        /// <summary> Rd ribaltamento</summary>
        [DisplayName("Rd")]
        [DescriptionAttribute("Resistenza al ribaltamento pari a Mstab*G1sfav/gammaR")]
        [CategoryAttribute(catVerificaRibaltamento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdrib
        {
            get { return getVarD("Rdrib"); }
        }

        /// <summary>indica se terreno confinato</summary>
        [DisplayName("Considera spinta terreno")]
        [DescriptionAttribute("Considera spinta terreno: blocco portante")]
        [CategoryAttribute(catTerreno), TypeConverter(typeof(edsBooleanConverter))]
        public bool UsaSpintaTerreno
        {
            get { return getVarB("UsaSpintaTerreno"); }
            set { setVar("UsaSpintaTerreno", value); }
        }
        /// <summary>Nome del Terreno</summary>
        [DescriptionAttribute("Terreno")]
        [CategoryAttribute(catTerreno), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Terreno
        {
            get { return getVarS("Terreno"); }
            // Every assignment, including the one in copyFrom, calls onChangeTipoTerreno after the
            // value is stored.
            set { setVar("Terreno", value); onChangeTipoTerreno(); }
        }
        /// <summary>Descrizione del terreno</summary>
        [DisplayName("Descrizione")]
        [DescriptionAttribute("Terreno")]
        [CategoryAttribute(catTerreno)]
        public string descTerreno
        {
            get { return getVarS("descTerreno"); }
            set { setVar("descTerreno", value); }
        }
        /// <summary> angolo di attrito del terreno </summary>
        [DisplayName("Angolo di attrito")]
        [DescriptionAttribute("Angolo di attrito")]
        [CategoryAttribute(catTerreno)]
        public double phi
        {
            // Stored in degrees; calcQlim converts it to radians.
            get { return getVarD("phi"); }
            set { setVar("phi", value); }
        }
        /// <summary> coesione </summary>
        [DisplayName("Coesione")]
        [DescriptionAttribute("Coesione")]
        [CategoryAttribute(catTerreno)]
        public double coesione
        {
            get { return getVarD("coesione"); }
            set { setVar("coesione", value); }
        }
        /// <summary> Coefficiente di spinta passiva</summary>
        [DisplayName("Coefficiente di Spinta passiva")]
        [DescriptionAttribute("Coefficiente di spinta passiva")]
        [CategoryAttribute(catTerreno)]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }
        /// <summary> Gamma terreno</summary>
        [DisplayName("Peso specifico")]
        [SdMAttribute(uSdM.kN_mc, uSdM.kN_mc)]
        [DescriptionAttribute("Peso specifico")]
        [CategoryAttribute(catTerreno)]
        public double gamma_t
        {
            get { return getVarD("gamma_t"); }
            set { setVar("gamma_t", value); }
        }
        /// <summary>tensione massima nel terreno in fondazione</summary>
        [DisplayName("Pressione massima sul terreno")]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DescriptionAttribute("Pressione massima sul terreno")]
        [CategoryAttribute(catVerificaCaricoLimite), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigmat_max
        {
            // recalc stores Wtot divided by the base area and by 1000, and the bearing check
            // factors it as an action.
            get { return getVarD("sigmat_max"); }
        }

        /// <summary> Ed scorrimento</summary>
        [DisplayName("Ed")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Ed scorrimento R*G1sfav")]
        [CategoryAttribute(catVerificaScorrimento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edscor { get { return getVarD("Edscor"); } }
        /// <summary> Rd scorrimento</summary>
        [DisplayName("Rd")]
        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [DescriptionAttribute("Rd scorrimento (Sp*G1fav+At*G1fav)/gammaR")]
        [CategoryAttribute(catVerificaScorrimento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdscor { get { return getVarD("Rdscor"); } }
        /// <summary> coefficiente di scorrimento</summary>
        [DisplayName("Coefficiente")]
        [DescriptionAttribute("Coefficiente di scorrimento Rd/Ed")]
        [CategoryAttribute(catVerificaScorrimento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double fcScorrimento { get { return getVarD("fcScorrimento"); } }
        /// <summary>verifica scorrimento</summary>
        [DisplayName("Verifica")]
        [DescriptionAttribute("Verifica a scorrimento Rd/Ed>=1")]
        [CategoryAttribute(catVerificaScorrimento)]
        public string VerScorrimento { get { return getVarS("VerScorrimento"); } }

        /// <summary> coefficiente di ribaltamento</summary>
        [DisplayName("Coefficiente")]
        [DescriptionAttribute("Coefficiente di ribaltamento Rd/Ed")]
        [CategoryAttribute(catVerificaRibaltamento), TypeConverter(typeof(selneNorDoubleConverter))]
        public double fcRibaltamento { get { return getVarD("fcRibaltamento"); } }
        /// <summary>verifica ribaltamento</summary>
        [DisplayName("Verifica")]
        [DescriptionAttribute("Verifica a ribaltamento Rd/Ed>=1")]
        [CategoryAttribute(catVerificaRibaltamento)]
        public string VerRibaltamento { get { return getVarS("VerRibaltamento"); } }

        /// <summary>pressione nel cls</summary>
        [SdMAttribute(uSdM.kg_cmq, uSdM.kg_cmq)]
        [Browsable(false)]
        [DisplayName("Tensione max nel cls")]
        [DescriptionAttribute("Tensione massima nel calcestruzzo")]
        [CategoryAttribute(catVerificaCaricoLimite), TypeConverter(typeof(selneNorDoubleConverter))]
        public double sigma_cls
        {
            get { return getVarD("sigma_cls"); }
        }

        /// <summary>carico limite della fondazione</summary>
        [DisplayName("Carico limite della fondazione")]
        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [DescriptionAttribute("Carico limite della fondazione valutata con Brinch Hansen")]
        [CategoryAttribute(catVerificaCaricoLimite), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qlim
        {
            get { return getVarD("Qlim"); }
        }

        /// <summary> Ed</summary>
        [DisplayName("Ed")]
        [DescriptionAttribute("Ed carico limite")]
        [CategoryAttribute(catVerificaCaricoLimite), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Edqlim { get { return getVarD("Edqlim"); } }
        /// <summary> Rd carico limite</summary>
        [DisplayName("Rd")]
        [DescriptionAttribute("Rd carico limite")]
        [CategoryAttribute(catVerificaCaricoLimite), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Rdqlim { get { return getVarD("Rdqlim"); } }

        /// <summary> coefficiente di capacita portante</summary>
        [DisplayName("Verifica a capacità portante")]
        [DescriptionAttribute("Verifica a capacità portante del terreno Qlim/sigmat_max")]
        [CategoryAttribute(catVerificaCaricoLimite)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fsPortante { get { return getVarD("fsPortante"); } }
        /// <summary>verifica capacita portante</summary>
        [DisplayName("Verifica")]
        [DescriptionAttribute("Verifica capacita portante Rd/Ed>=1")]
        [CategoryAttribute(catVerificaCaricoLimite)]
        public string VerPortante { get { return getVarS("VerPortante"); } }
         #endregion

        #region DRAWING PROCEDURES
        /// <summary> disegna il blocco</summary>
        /// <param name="mode">modo di disegno</param>
        public override void draw(csiDrawMode mode)
        {
            // predispone il disegno
            csiObject obj = component.getDrawObject(mode.cadView);
            // The layer is created if needed, made current, and the previous layer is restored at
            // the end of draw.
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // switch to the correct layer
            string currLayer = mode.cadView.changeLayer(getLayerName(mode));
            // disegna i riferimenti
            component.drawReferences(mode, getLink());

            // The tests use exact Equals, unlike the Contains tests in calcSpintaIdrostatica, so
            // only the four list values draw a plan.
            if (mode.drawmode == 0)
            {
                if (TipoPosizione.Equals("curva"))
                    drawSchemaCurva(mode);
                else if (TipoPosizione.Equals("estremità"))
                    drawSchemaEstremita(mode);
                else if (TipoPosizione.Equals("riduzione"))
                    drawSchemaRiduzione(mode);
                else if (TipoPosizione.Equals("diramazione"))
                    drawSchemaDiramazione(mode);
            }
            else if (mode.drawmode == 1)
            {
                // This local h is the block height and hides the pipe depth property h inside this
                // branch.
                double h = getHBlocco();
                // Three prisms are stacked along z: the lower slab from 0 to Si over depth hi, the
                // pipe band from Si to Si + d and the top from Si + d to the block height, the
                // upper two using Lint and depth hs.
                csiShape3D block1 = createBlockPart(Lmax, Lmin, hi, 0, Si, csiColor.blue);
                csiShape3D block2 = createBlockPart(Lmax, Lint, hs, Si, Si + diametro / 1000, csiColor.green);
                csiShape3D block3 = createBlockPart(Lmax, Lint, hs, Si + diametro / 1000, h, csiColor.red);
                block1.drawSolid(mode.cadView);
                block2.drawSolid(mode.cadView);
                block3.drawSolid(mode.cadView);
                //disegna il tubo con asse parallelo all'asse y
                csiShape3D pipe = new csiShape3D();
                pipe.setLink(csiType(), ID);
                pipe.setTooltip("Tubo");
                pipe.setColor(0, 255, 0);
                List<point3D> pts = new List<point3D>();
                // The pipe runs along y from −2 to 2 with its centre at x = hs + radius and z = Si
                // + radius, and with a radius equal to half the diameter in metres.
                pts.Add(new point3D(hs + (diametro / 2d) / 1000, -2, Si + (diametro / 2d) / 1000));
                pts.Add(new point3D(hs + (diametro / 2d) / 1000, 2, Si + (diametro / 2d) / 1000));
                pipe.makePipeXY(pts.ToArray(), ((diametro / 2d) / 1000), getLayerName(mode));
                pipe.drawSolid(mode.cadView);
            }
            else if(mode.drawmode == 3)
            {
                // The section view draws something only for curva; every other position leaves it
                // empty apart from the references.
                if (TipoPosizione.Equals("curva"))
                {
                    drawSezioneTerreno(mode, 3.2, 4, 0);
                    drawSezioneBlocco(mode, 3.2, 4, 0);
                    drawSezioneTubo(mode, 3.2, 4, 0);
                    drawVerifica(mode);
                }
            }

            // ripristina il layer corrente
            mode.cadView.changeLayer(currLayer);
        }
        /// <summary> Crea il blocco, parte superiore o inferiore</summary>
        /// <param name="Lmax">larghezza massima</param>
        /// <param name="Lmin">larghezza minima</param>
        /// <param name="Lx">profondità</param>
        /// <param name="zMin">terreno</param>
        /// <param name="zMax">relativa a zMin</param>
        /// <param name="color">colore</param>
        private csiShape3D createBlockPart(double Lmax, double Lmin, double Lx, double zMin, double zMax, csiColor color)
        {
            // Eight vertices give a trapezoidal prism: width Lmax at x = 0 narrowing to Lmin at x
            // = Lx, the bottom four at zMin and the top four at zMax. The parameters hide the
            // properties of the same names.
            csiShape3D obj = new csiShape3D();
            obj.color = color;
            obj.setLink(csiType(), ID);
            obj.setTooltip("Blocco");
            obj.addPoint(0, -Lmax / 2, zMin);
            obj.addPoint(Lx, -Lmin / 2, zMin);
            obj.addPoint(Lx, Lmin / 2, zMin);
            obj.addPoint(0, Lmax / 2, zMin);
            // zMax is used as given, so callers pass the absolute top height, not a thickness
            // added to zMin.
            obj.addPoint(0, -Lmax / 2, zMax);
            obj.addPoint(Lx, -Lmin / 2, zMax);
            obj.addPoint(Lx, Lmin / 2, zMax);
            obj.addPoint(0, Lmax / 2, zMax);
            // Faces use 1-based vertex numbers: first the four sides, then the bottom and the top.
            obj.addFace(1, 2, 6, 5);
            obj.addFace(2, 3, 7, 6);
            obj.addFace(4, 3, 7, 8);
            obj.addFace(4, 1, 5, 8);
            obj.addFace(1, 2, 3, 4);
            obj.addFace(5, 6, 7, 8);
            return obj;
        }

        /// <summary>
        /// Schema in curva
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaCurva(csiDrawMode mode)
        {
            // The curve schema draws the plan and the pipe arcs but no section; the three other
            // schemas draw a section offset by 6 instead of the pipe.
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            this.drawPlanimetriaTubo(mode);
            drawVerifica(mode);
        }
        /// <summary>
        /// Schema in estremita
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaEstremita(csiDrawMode mode)
        {
            // Only the plan label and block are drawn, followed by the terrain and block section
            // shifted right by 6 and the results text; no pipe appears.
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }
        /// <summary>
        /// Schema in riduzione
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaRiduzione(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }
        /// <summary>
        /// Schema in diramazione
        /// </summary>
        /// <param name="mode"></param>
        public void drawSchemaDiramazione(csiDrawMode mode)
        {
            this.drawPlanimetriaTerreno(mode);
            this.drawPlanimetriaBlocco(mode);
            drawSezioneTerreno(mode, 3.2, 4, 6);
            drawSezioneBlocco(mode, 3.2, 4, 6);
            drawVerifica(mode);
        }

        /// <summary>
        /// Disegna la pianta del terreno
        /// </summary>
        /// <param name="mode">modalità di disegno</param>
        public void drawPlanimetriaTerreno(csiDrawMode mode)
        {
            csiShape2D obj = new csiShape2D();
            obj.color = csiColor.foreground;
            // The label sits at fixed drawing coordinates (3, 3.8), the same place
            // drawSezioneTerreno puts its title before its own offset.
            obj.addText(3, 3.8, "PIANTA", 0.1, 0, "");
            obj.draw(mode.cadView);
        }
        /// <summary>
        /// disegna la planimetria del blocco
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        public void drawPlanimetriaBlocco(csiDrawMode mode)
        {
            //disegna blocco
            csiShape2D block1 = new csiShape2D();
            block1.setLink(csiType(), ID);
            block1.setTooltip("Blocco");
            // The lower outline runs from width Lmax at x = 0 to Lmin at depth hi, centred on y =
            // 0, and is then moved by (1, 1.5).
            block1.setPolyline("", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hi, Lmin / 2), new point3D(hi, -Lmin / 2) }, true, 0, "");
            block1.translate(1, 1.5);
            block1.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            block1.addMisureV(0, 0, -0.1, new double[] {Lmax}, "Lunghezza massima [Lmax]", "");
            // The offset (Lmax − Lmin)/2 starts the Lmin dimension at the narrow edge's lower
            // corner before the shape is translated.
            block1.addMisureV(hi, (Lmax - Lmin)/2, 0.2, new double[] { Lmin }, "Lunghezza minima [Lmin]", "");
            block1.draw(mode.cadView);

            csiShape2D block2 = new csiShape2D();
            block2.setLink(csiType(), ID);
            block2.setTooltip("Blocco");
            // The upper outline reaches depth hs and width Lint, gets the same translation, so
            // both share the Lmax edge and overlap in plan.
            block2.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, -Lmax / 2), new point3D(0, Lmax / 2), new point3D(hs, Lint / 2), new point3D(hs, -Lint / 2) }, true, 0, "");
            block2.translate(1, 1.5);
            block2.draw(mode.cadView);
        }
        /// <summary>
        /// Disegna il tubo planimetrico
        /// </summary>
        /// <param name="mode"></param>
        public void drawPlanimetriaTubo(csiDrawMode mode)
        {
            // Every radius is a multiple of the diameter in metres, around a centre 2·d to the
            // right of the shape's origin.
            double dx = (diametro / 1000);
            point2D O = new point2D(2 * dx,0);
            double R1 = 1 * dx;
            double R2 = 1.4 * dx;
            double R3 = 1.6 * dx;
            double R4 = 2 * dx;
            // P1 and P2 lie on the outer radius and P3 and P4 on the inner one at angles ±alfa
            // from the negative x axis, so the dashed lines join the arc ends.
            point2D P1 = new point2D(O.x - (R4 * Math.Cos((alfa * Math.PI / 180))), O.y + (R4 * Math.Sin((alfa * Math.PI / 180))));
            point2D P2 = new point2D(O.x - (R4 * Math.Cos((alfa * Math.PI / 180))), O.y - (R4 * Math.Sin((alfa * Math.PI / 180))));
            point2D P3 = new point2D(O.x - (R1 * Math.Cos((alfa * Math.PI / 180))), O.y + (R1 * Math.Sin((alfa * Math.PI / 180))));
            point2D P4 = new point2D(O.x - (R1 * Math.Cos((alfa * Math.PI / 180))), O.y - (R1 * Math.Sin((alfa * Math.PI / 180))));
            csiShape2D tubo = new csiShape2D();
            tubo.setLink(csiType(), ID);
            tubo.setTooltip("Tubo");
            // The arcs span from 180 − alfa to 180 + alfa degrees, converted to radians; for alfa
            // = 30 they run from 150° to 210°, passing end before start.
            double start = (180 + alfa) * Math.PI / 180;
            double end = (180 - alfa) * Math.PI / 180;
            tubo.addArc(O.x, O.y, R1, end, start, PenStyle.solid, "", csiColor.blue);
            tubo.addArc(O.x, O.y, R4, end, start, PenStyle.solid, "", csiColor.blue);
            tubo.addArc(O.x, O.y, R2, end, start, PenStyle.solid, "", csiColor.blue);
            tubo.addArc(O.x, O.y, R3, end, start, PenStyle.solid, "", csiColor.blue);
            tubo.addLine(P3.x, P3.y, P1.x, P1.y, PenStyle.dash, "", "", csiColor.blue);
            tubo.addLine(P4.x, P4.y, P2.x, P2.y, PenStyle.dash, "", "", csiColor.blue);
            // The pipe is moved by hi in x, while the block outlines are moved by 1, so the two
            // line up only for particular sizes.
            tubo.translate(hi, 1.5);
            tubo.draw(mode.cadView);
        }

        /// <summary>
        /// Disegna la parte superiore del terreno del blocco
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="_quota_terreno"></param>
        /// <param name="_len_terreno"></param>
        /// <param name="_xSezione"></param>
        public void drawSezioneTerreno(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            csiShape2D sezione = new csiShape2D();
            // The frame is added only when the section is offset; the curve section, drawn at
            // offset 0, gets none.
            if(_xSezione != 0)
                sezione.addRect(0, 0, "Sezione", _xSezione, _len_terreno, 0, string.Empty);
            // The ground line runs from x = 1 to 5 at _quota_terreno, before the whole shape is
            // moved by _xSezione.
            sezione.addLine( 1, _quota_terreno,  5, _quota_terreno, PenStyle.solid, "Terreno", string.Empty);
            sezione.addText(3, 3.8, "SEZIONE TRASVERSALE", 0.1, 0, string.Empty);
            sezione.addText(_len_terreno, _quota_terreno,  "Quota terreno", 0.05, 0, string.Empty);
            sezione.translate(_xSezione,0);
            sezione.draw(mode.cadView);
        }
        /// <summary>
        /// Disegna la parte inferiore del terreno del blocco
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="_quota_terreno"></param>
        /// <param name="_len_terreno"></param>
        /// <param name="_xSezione"></param>
        public void drawSezioneBlocco(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            // The block base sits at _quota_terreno − H, so its top lies r below ground after
            // recalc.
            double d = diametro / 1000;
            csiShape2D block = new csiShape2D();
            block.setLink(csiType(), ID);
            block.setTooltip("Blocco");
            // The three rectangles are the lower slab, Si high over depth hi, the pipe band, d
            // high over depth hs, and the top, Ss high over depth hs.
            block.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, 0), new point3D(hi, 0), new point3D(hi, Si), new point3D(0, Si) }, true, 0, "");
            block.translate(_xSezione + 1, _quota_terreno - H);
            block.addMisureH(0, 0, -0.1, new double[] { hi }, "Profondità inferiore blocco [hi]", "");
            block.addMisureH(0, 0, -0.2, new double[] { hs }, "Profondità superiore blocco [hs]", "");
            block.addMisureV(0, 0, -0.5, new double[] { H }, "Profondità di posa del blocco [H]", "");
            block.addMisureV(0, Si, -0.2, new double[] { h }, "Profondità di posa del tubo [h]", "");
            // The chained dimensions Si, d, Ss and r add up to H, because recalc stores r as H
            // minus the block height.
            block.addMisureV(0, 0, -0.1, new double[] { Si, d, Ss, r }, "Spessore inferiore blocco,diametro,spessore superiore blocco,rinterro", "");
            block.draw(mode.cadView);
            csiShape2D block2 = new csiShape2D();
            block2.setLink(csiType(), ID);
            block2.setTooltip("Blocco");
            block2.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si), new point3D(hs, Si), new point3D(hs, Si + d), new point3D(0, Si + d) }, true, 0, "");
            block2.translate(_xSezione + 1, _quota_terreno - H);
            block2.draw(mode.cadView);
            csiShape2D block3 = new csiShape2D();
            block3.setLink(csiType(), ID);
            block3.setTooltip("Blocco");
            block3.setPolyline("//", csiColor.foreground, new point3D[] { new point3D(0, Si + d), new point3D(hs, Si + d), new point3D(hs, Si + d + Ss), new point3D(0, Si + d + Ss) }, true, 0, "");
            block3.translate(_xSezione + 1, _quota_terreno - H);
            block3.draw(mode.cadView);
        }
        /// <summary>
        /// Disegna la sezione del tubo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="_quota_terreno"></param>
        /// <param name="_len_terreno"></param>
        /// <param name="_xSezione"></param>
        public void drawSezioneTubo(csiDrawMode mode, double _quota_terreno, double _len_terreno, double _xSezione)
        {
            double d = diametro / 1000;
            double d2 = d / 2;
            csiShape2D tubo = new csiShape2D();
            tubo.setLink(csiType(), ID);
            tubo.setTooltip("Tubo DN" + diametro);
            tubo.addCircle( 0, 0, d2, PenStyle.solid, "Tubo", csiColor.blue);
            // The circle's centre is placed at x = offset + 1 + hs + radius and y = ground − h +
            // radius, so h is drawn as the depth of the pipe's bottom below ground.
            tubo.translate(_xSezione + 1 + hs + d / 2, _quota_terreno - h + d / 2);
            tubo.draw(mode.cadView);
        }
        /// <summary>
        /// Writes the check name and the three ratios, each with one decimal, as text lines spaced
        /// two text heights apart going down from (0, 5).
        /// </summary>
        public void drawVerifica(csiDrawMode mode)
        {
            double s = 0.1;
            double posx = 0;
            double posy = 5;
            csiShape2D obj = new csiShape2D();
            obj.addText(posx, posy, "Verifica BLOCCO: "+Nome, s, 0, "");
            obj.addText(posx, posy - 2 * s, "Verifica a scorrimento: " + fcScorrimento.ToString("0.0"), s, 0, "");
            obj.addText(posx, posy - 4 * s, "Verifica a ribaltamento: " + fcRibaltamento.ToString("0.0"), s, 0, "");
            obj.addText(posx, posy - 6 * s, "Verifica a portanza: " + fsPortante.ToString("0.0"), s, 0, "");
            obj.draw(mode.cadView);
        }
        #endregion
    }
}
