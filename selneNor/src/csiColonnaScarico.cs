/*
 * Models a wastewater drain stack: it keeps its own fields (destination, diameter taken from its
 * Tipologia, required flow) and checks capacity against a maximum flow from an external library.
 * That maximum depends on the diameter and on two plant-level settings, the fitting type and the
 * ventilation type. The list of destinations is a static array shared by every instance, rebuilt
 * on each init() and served to the property grid by the nested converter. Fixtures are linked to
 * the stack by the string "ColonnaScarico.<Nome>", which they store in their own Recapito field.
 * When drawmode is 3, draw() hands over to drawSchemaReflue, which draws the stack, its outlet and
 * one row of fixture symbols per floor.
 */
namespace selneNor
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using selneNor.core;

    /// <summary>
    /// csiColonnaScarico è la classe che implementa un elemento colonna di scarico
    /// </summary>
    public class csiColonnaScarico : csiElementoColonna, ICsiTrattoImpianto
    {
        /// <summary>
        /// _ListofRecapiti
        /// </summary>
        public static string[] _ListofRecapiti = null;

        #region [ constructors ]
        /// <summary>
        /// inizializza un nuovo oggetto con i default impostati
        /// </summary>
        public csiColonnaScarico(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// inizializza un nuovo oggetto con index per init e default impostati
        /// </summary>
        public csiColonnaScarico(csiComponent component, int index)
            : base(component, index)
        {
            // Only this constructor and the bInit==true variant run init(). The single-argument
            // constructor leaves the shared list and the defaults untouched.
            init();
        }
        /// <summary>
        /// inizializza un nuovo oggetto con index per init e possibilità di non completare 
        /// l'init (con oggetto gia completo)
        /// usato per OpenExcel
        /// </summary>
        public csiColonnaScarico(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            // Pass false when the data row is already complete, so init() does not overwrite
            // loaded values.
            if (bInit)
                init();
        }
        /// <summary>
        /// Inizializza una colonna di scarico
        /// </summary>
        public override void init()
        {
            // The current array is passed back into fillStringList before being replaced. Init
            // also rebuilds the static list, so a later init on any column refreshes the choices
            // for all of them.
            base.init();
            // Recapito 
            _ListofRecapiti = component.fillStringList(_ListofRecapiti, fields.ot_PozzettoFogna, "Nome", true);

            // Starting at i = 2 and writing to i - 1 prefixes every entry except index 0. For
            // example, with three entries only indices 1 and 2 get "PozzettoFogna.". When no list
            // comes back, a one-item list is used, so the array is never null after init.
            if (_ListofRecapiti != null)
            {
                for (int i = 2; i <= _ListofRecapiti.Length; i++)
                    _ListofRecapiti[i - 1] = "PozzettoFogna." + _ListofRecapiti[i - 1];
            }
            else
                _ListofRecapiti = new string[] { "(non assegnato)" };
        }

        #endregion

        #region [ object methods ]

        /// <summary>
        /// Get the DefaultValues
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // Set before Nome. The Recapito getter may replace this default with entry 0 of the
            // shared list if it is not in that list.
            Recapito = "(non assegnato)";
            // Nome
            Nome = component.getNextName(csiType());
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "ColonnaScarico";
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto lista
        /// </summary>
        public override string objectListName()
        {
            return "ColonnaScarico";
        }
        /// <summary>
        /// Returns the object type
        /// </summary>
        public override int csiType()
        {
            // The type code is also passed to getNextName and getDataCount, so names and counts
            // are scoped to column objects.
            return fields.ot_ColonnaScarico;
        }
        /// <summary>
        /// Returns the object icona
        /// </summary>
        public override int getIcon(int mode)
        {
            return 1024;
        }
        /// <summary>
        /// Restituisce il LinkName 
        /// </summary>
        public override string getLinkName()
        {
            // Fixtures point at the column with this exact string, and getNumScarichi and
            // drawSchemaReflue search for it. Renaming the column breaks those links unless the
            // fixtures' Recapito values change too.
            return "ColonnaScarico." + Nome;
        }

        /// <summary>
        /// Get the ToolTip
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            // Reading Qmax here recomputes it and writes it back through setVarD, so showing a
            // tooltip also updates the stored value.
            string txt = objectName() + " " + Nome + "\r\n" + Tipologia + "\r\n->" + Recapito + "\r\nQo=" + Qo.ToString("0.##") + "/Qmax=" + Qmax.ToString("0.##") + " l/s";
            return txt;
        }

        /// <summary>
        /// Copy the objectfrom
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            // Adds no fields of its own to the copy; everything comes from the base class.
            base.copyFrom(csiObj);
        }

        /// <summary>
        /// Get the Check
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {

            // check name duplicate...
            if (mode == checkMode.insert && component.getDataCount(csiType(),
            "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");

            else if (mode == checkMode.verify)
            {
                // Verify mode checks in this order: at least one fixture linked, then DN within
                // 60..200 inclusive. A missing Tipologia makes DN 0, which fails the first bound.
                // For example, DN 50 gives "Diametro inferiore al minimo: 50<60", and DN 200
                // passes. Insert mode with an unused name, and every other mode, falls through to
                // the empty-name check.
                if (getNumScarichi() == 0)
                    return csiCheck.getFalse("Non ci sono scarichi");
                else if (DN < 60)
                    return csiCheck.getFalse("Diametro inferiore al minimo: " + DN + "<60");
                else if (DN > 200)
                    return csiCheck.getFalse("Diametro superiore al massimo: " + DN + ">200");
                else
                    return csiCheck.getTrue();
            }

            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        #endregion

        #region [ properties ]

        /// <summary>
        /// Recapito
        /// </summary>
        [Description("Recapito"),
        CategoryAttribute("B) Posizione"),
        Position(-1, 1, 0),
        TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                // This getter has a side effect. If the stored value is not in the shared list,
                // the value is overwritten with entry 0 and entry 0 is returned. Before any init
                // has run the list is null and the raw value is returned.
                string val = getVarS("Recapito");
                if (Object.Equals(_ListofRecapiti, null))
                    return val;
                else if (!ExtStrings.existsString(val, _ListofRecapiti))
                {
                    // default to first
                    setVar("Recapito", _ListofRecapiti[0]);
                    return _ListofRecapiti[0];
                }
                else
                    return val;
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        /// <summary>
        /// DN
        /// </summary>
        [Description("Diametro nominale"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.mm, uSdM.inch),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN
        {
            get
            {
                // Read-only. DN is always re-derived from the "DN" parameter of the Tipologia, or
                // 0 when there is none, and stored each time it is read.
                csiTipologia tipo = getTipologia();
                if (!Object.Equals(tipo, null))
                    return setVarD("DN", tipo.getParameter("DN"));
                else
                    return setVarD("DN", 0);
            }
        }

        /// <summary>
        /// Qo
        /// </summary>
        [Description("Capacità idraulica richiesta"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.litri_sec, uSdM.litri_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }

        /// <summary>
        /// Qmax
        /// </summary>
        [Description("Capacità idraulica massima"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.litri_sec, uSdM.litri_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get
            {
                // Each read recomputes the value through calcQmax, which depends on DN and on two
                // plant settings, and stores it.
                return setVarD("Qmax", calcQmax());
            }
        }

        /// <summary>
        /// Verifica
        /// </summary>
        [Description("Verifica"),
        CategoryAttribute("D) Calcolo")]
        public string Verifica
        {
            get
            {
                // Holds whatever status getVerifica last wrote; it is empty until a verification
                // runs.
                return getVarS("Verifica");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Restituisce il nome del piano. Per le colonne è sempre a vuoto
        /// </summary>
        public string getNomePiano()
        {
            return "";
        }

        /// <summary>
        /// Counts wastewater appliances whose Recapito equals "ColonnaScarico.&lt;Nome&gt;", the
        /// same string getLinkName builds. Zero fails the verify check.
        /// </summary>
        private int getNumScarichi()
        {
            return component.getDataCount(fields.ot_ApparecchioAcquaUsata, "Recapito", objectName() + "." + Nome);
        }

        /// <summary>
        /// Restituisce 1 se il raccordo delle colonne è a braga ad angolo
        /// </summary>
        private int getBraga()
        {
            int res = 0;
            // The text must match exactly. Any other value, including a differently cased one,
            // gives 0. The flag is passed to the Qmax calculation.
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.RaccordoColonne").Equals("braga ad angolo"))
                res = 1;

            return res;
        }

        /// <summary>
        /// Restituisce 1 se la ventilazione delle colonne è secondaria
        /// </summary>
        private int getVentilazione()
        {
            int res = 0;
            // Exact text match. 1 selects secondary ventilation both in calcQmax and in the extra
            // vent line drawn by drawSchemaReflue.
            if (csiParser.resolve(component, "ImpiantoScaricoAcqueReflue.VentilazioneColonne").Equals("secondaria"))
                res = 1;

            return res;
        }

        /// <summary>
        /// Returns the csiImpiantoProperty
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            // Returns 0 whatever the name, direction or end element.
            return 0;
        }

        /// <summary>
        /// Returns the csiImpiantoProperty
        /// </summary>
        public virtual double getImpiantoProperty(string Name)
        {
            double res = 0;
            return res;
        }

        /// <summary>
        /// Restituisce i ICsiElementoImpianto successivi a getImpiantoPoint()
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // Returns null, so the column exposes no next element through this interface.
            return null;
        }

        /// <summary>
        /// Restituisce il recapito
        /// (pozzetto fogna o diramazione di scarico)
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }

        /// <summary>
        /// Returns the Point
        /// </summary>
        public point3D getImpiantoPoint()
        {
            // The column's connection point is its base point, which OnChangeBasePoint uses to
            // keep linked appliances in step.
            return getBasePoint();
        }

        /// <summary>
        /// Evento per effettuare operazioni da svolgere dopo il cambio del punto base
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Aggiorna gli scarichi
            if (csiDiramazioneImpianto.updateEstremi(component, mode, fields.ot_ApparecchioAcquaUsata, this, fromPt, toPt))
                UpdateDraw = true;
        }

        /// <summary>
        /// Restituisce il csiActionCommand passato per argomento opportunamente configurato
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == fields.cm_Cell)
            {
                // For the cell command in mode 0, the editable columns are limited to these four
                // fields.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Recapito;Stile";
            }
            return ac;
        }

        /// <summary>
        /// Restituisce i comandi associati all'oggetto
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The new entry is keyed by its title. Dictionary.Add throws if the base class already
            // has a command with that title.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            // aggiunge comando per disegnare lo schema delle reflue
            csiActionCommand ac = null;
            ac = new csiActionCommand(component, this);
            ac.cmd = fields.cm_BitMap;
            ac.ot_type = csiType();
            ac.objID = ID;
            // Drawmode 3 is the value draw() checks to choose drawSchemaReflue.
            ac.drawmode = 3;
            ac.title = "Disegna schema reflue";
            ac.icon = 1071;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);

            return cmds;
        }

        /// <summary>
        /// Restituisce la verifica
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verImp = new csiVerificaIdraulica();

            verImp.Qp = Qo;
            // Qmax is recomputed and stored so the property and the verification agree. Equal
            // flows pass. For example, Qo 2.5 with Qmax 2.0 gives "Portata di progetto maggiore
            // della portata Max: 2.50>2.00".
            verImp.Qmax = calcQmax();
            setVar("Qmax", verImp.Qmax);
            verImp.bResult = (verImp.Qp <= verImp.Qmax) ? true : false;

            if (verImp.bResult)
                verImp.status = "Verifica soddisfatta";
            else
                verImp.status = "Portata di progetto maggiore della portata Max: " + verImp.Qp.ToString("0.00") + ">" + verImp.Qmax.ToString("0.00");
            // Stored so the read-only Verifica property shows the latest result.
            setVar("Verifica", verImp.status);

            return verImp;
        }

        /// <summary>
        /// Restituisce la portata di scarico della colonna
        /// </summary>
        public double calcQmax()
        {
            // DN is read through its getter, which also stores the derived diameter.
            double Qmax = selviRen.libf_QNere.calcQmaxColonnaScarico(DN, getBraga(), getVentilazione());
            return Qmax;
        }
        #endregion

        /// <summary>
        /// Disegna lo schema delle acque reflue della colonna
        /// </summary>
        /// <param name="mode">Drawmode</param>
        public void drawSchemaReflue(csiDrawMode mode)
        {
            // Needs the wastewater plant object at index 1. Without it nothing is drawn, and the
            // same silent return happens when floors, linked appliances or sanitary fixtures are
            // missing.
            csiImpiantoScaricoAcqueReflue impRef = (csiImpiantoScaricoAcqueReflue)component.getObject(fields.ot_ImpiantoReflue, 1);
            if (Object.Equals(impRef, null))
                return;

            double locScale = 4;

            String strRecapito = getLinkName();
            // attributi blocchi
            csiDataRow[] piani = component.getCsiDataRows(fields.ot_Piano);
            if (Object.Equals(piani, null))
                return;
            csiObject[] scarichi = component.getObjects(fields.ot_ApparecchioAcquaUsata, "Recapito", strRecapito);
            if (Object.Equals(scarichi, null))
                return;
            csiObject[] idrosanitari = component.getObjects(fields.ot_ApparecchioIdrosanitario);
            if (Object.Equals(idrosanitari, null))
                return;

            double yTop = 0;
            double yDwn = 0;

            // The vertical extent comes from the stored coordinates: first point z is the bottom,
            // last point z is the top. With no coordinates both stay 0 and the stack collapses to
            // its outlet.
            coords = loadCoords();
            if (!Object.Equals(coords, null))
            {
                yTop = coords[coords.Length - 1].z;
                yDwn = coords[0].z;
            }

            mode.cadView.setLink(csiType(), ID);
            mode.cadView.setTooltip(strRecapito);
            // The outlet goes down 150 below the bottom, bends 20 left and 20 down, then runs
            // horizontally to x = -300, where the destination label sits.
            mode.cadView.addLine(0, yTop, 0, yDwn);
            mode.cadView.addLine(0, yDwn, 0, yDwn - 150);
            mode.cadView.addLine(0, yDwn - 150, -20, yDwn - 170);
            mode.cadView.addLine(-20, yDwn - 170, -300, yDwn - 170);
            mode.cadView.addText(-300, yDwn - 180, "Al recapito: " + Recapito, 2 * locScale);
            // Rotation applies to the texts added after it, so it is set to 90 for the vertical
            // labels and reset to 0 before anything else is added.
            mode.cadView.setRotation(90);
            mode.cadView.addText(-5, yTop - 150, "Colonna di scarico " + Nome, 2 * locScale);
            if (getVentilazione() == 0)
                mode.cadView.addText(10, yTop - 150, "Sistema di ventilazione primaria", 2 * locScale);
            else
                mode.cadView.addText(10, yTop - 150, "Sistema di ventilazione secondaria", 2 * locScale);
            mode.cadView.setRotation(0);

            if (getVentilazione() > 0)
            {
                // Secondary ventilation adds a parallel pipe at x = 50. It branches off at yTop -
                // 150 and rejoins the stack 100 below the bottom.
                mode.cadView.addLine(0, yTop - 150, 50, yTop - 200);
                mode.cadView.addLine(50, yTop - 200, 50, yDwn);
                mode.cadView.addLine(50, yDwn, 0, yDwn - 100);


                mode.cadView.setRotation(90);
                mode.cadView.addText(45, yTop - 350, "Colonna di ventilazione ", 2 * locScale);
                mode.cadView.setRotation(0);
            }

            // piani
            foreach (csiDataRow cPiano in piani)
            {
                int t_nWc = 0;
                int t_nLavabo = 0;
                int t_nDoccia = 0;
                int t_nBidet = 0;
                int t_nVasca = 0;
                int t_nLavello = 0;
                int t_nLavatrici = 0;
                int t_nLavastoviglie = 0;

                // Floors are matched by exact equality of quota_pc doubles. A fixture counts only
                // if its room's floor has the same stored height.
                double pQuota = cPiano.getD("quota_pc");
                int level = component.getLevel(pQuota);
                strRecapito = objectName() + "." + Nome + "_T" +
               level;

                foreach (csiObject oi in idrosanitari)
                {
                    csiIdrosanitario id = (csiIdrosanitario)oi;
                    csiTipologia tpId = id.getTipologia();
                    if (Object.Equals(tpId, null))
                        continue;
                    // verifica vano
                    string oName = id.getLinkName();
                    // A fixture's parent is cast to a room. A parent of another type throws
                    // InvalidCastException, and a null parent skips the fixture.
                    csiVano vs = (csiVano)id.getParent();
                    if (Object.Equals(vs, null))
                        continue;
                    // verifica piano
                    csiPiano po = vs.getPiano();
                    if (Object.Equals(po, null))
                        continue;
                    if (po.quota_pc != pQuota)
                        continue;
                    // verifica inserimento
                    bool found = impRef.isMonte((ICsiElementoImpianto)oi, this);
                    if (!found)
                        continue;

                    // count
                    string strTipo = oi.getVarS("Tipo");
                    // "WC" and "Lavatrice" match as prefixes, so variants are counted together.
                    // The other types must match exactly, and unknown types are ignored.
                    if (strTipo.Length >= 2 && strTipo.Substring(0, 2).Equals("WC"))
                        t_nWc++;
                    else if (strTipo.Equals("Lavabo"))
                        t_nLavabo++;
                    else if (strTipo.Equals("Doccia"))
                        t_nDoccia++;
                    else if (strTipo.Equals("Bidet"))
                        t_nBidet++;
                    else if (strTipo.Equals("Vasca"))
                        t_nVasca++;
                    else if (strTipo.Equals("Lavello"))
                        t_nLavello++;
                    else if (strTipo.Length >= 9 && strTipo.Substring(0, 9).Equals("Lavatrice"))
                        t_nLavatrici++;
                    else if (strTipo.Equals("Lavastoviglie"))
                        t_nLavastoviglie++;
                }

                // Symbols are laid out right to left: each type present takes the next slot at x =
                // -25 - 50·nBlock, with the symbol 5 above the floor line and its label 5 below.
                double xBlock = -25;
                double dxBlock = -50;
                double yBlock = 5;
                double yText = 5;
                double xText = -10;
                double iBlock = 20;
                int nBlock = 0;
                double y = cPiano.getD("quota_pc");

                // The fixed order is WC, bidet, lavabo, vasca, doccia, lavello, lavatrice,
                // lavastoviglie. Absent types take no slot.
                mode.cadView.setTooltip(cPiano.getS("Nome"));
                if (t_nWc > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"wc\wc.symbol.dwg", iBlock, iBlock, 0, "", false);
                    mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nWc.ToString() + " Wc", locScale);
                    nBlock++;
                }
                if (t_nBidet > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"bidet\bidet.symbol.dwg", iBlock, iBlock, 0, "", false);
                    mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nBidet.ToString() + " Bidet", locScale);
                    nBlock++;

                }
                if (t_nLavabo > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"lavabo\lavabo.symbol.dwg", iBlock, iBlock, 0, "", false);
                    if (t_nLavabo == 1)
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, "1 Lavabo", locScale);
                    else
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nLavabo.ToString() + " Lavabi", locScale);
                    nBlock++;
                }
                if (t_nVasca > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"vasca\vasca.symbol.dwg", iBlock, iBlock, 0, "", false);
                    if (t_nVasca == 1)
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, "1 vasca", locScale);
                    else
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nVasca.ToString() + " vasche", locScale);
                    nBlock++;
                }
                if (t_nDoccia > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"doccia\doccia.symbol.dwg", iBlock, iBlock, 0, "", false);
                    if (t_nDoccia == 1)
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, "1 doccia", locScale);
                    else
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nDoccia.ToString() + " docce", locScale);
                    nBlock++;
                }
                if (t_nLavello > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"lavello\lavello.symbol.dwg", iBlock, iBlock, 0, "", false);
                    if (t_nLavello == 1)
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, "1 lavello", locScale);
                    else
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nLavello.ToString() + " lavelli", locScale);
                    nBlock++;
                }
                if (t_nLavatrici > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"lavatrice\lavatrice.symbol.dwg", iBlock, iBlock, 0, "", false);
                    if (t_nLavatrici == 1)
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, "1 lavatrice", locScale);
                    else
                        mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nLavatrici.ToString() + " lavatrici", locScale);
                    nBlock++;
                }
                if (t_nLavastoviglie > 0)
                {
                    mode.cadView.addBlock3d(xBlock + dxBlock * nBlock, y + yBlock, 0, component.getBlocksPath() + @"lavastoviglie\lavastoviglie.symbol.dwg", 20, 20, 0, "", false);
                    mode.cadView.addText(xBlock + dxBlock * nBlock + xText, y - yText, t_nLavastoviglie.ToString() + " lavastoviglie", locScale);
                    nBlock++;
                }

                // The floor line runs from the stack to one slot past the last symbol. For
                // example, with WC and lavabo present it ends at -25 - 50·2 = -125. With no
                // fixtures it ends at -25.
                mode.cadView.addLine(0, y, xBlock + dxBlock * nBlock, y);
            }
        }


        public override void draw(csiDrawMode mode)
        {
            // Mode 3 draws the schematic in place of the normal geometry, so the two outputs are
            // never combined.
            if (mode.drawmode == 3) //Bitmap
                drawSchemaReflue(mode);
            else
                base.draw(mode);
        }

        /// <summary>
        /// Classe per le combobox
        /// </summary>
        class objStringConverter : StringConverter
        {
            /// <summary>
            /// Exclusive standard values limit the property grid to a drop-down of the shared list.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Matches by type-name text and property name. Every other property gets null,
                // meaning no list.
                if (context.PropertyDescriptor.ComponentType.Name.Equals("csiColonnaScarico"))
                {
                    if (context.PropertyDescriptor.Name.Equals("Recapito"))
                        return new StandardValuesCollection(csiColonnaScarico._ListofRecapiti);
                }
                return null;
            }
        }
    }

}
