/*
 * Models a riser column in a water supply network, kept as a cold or hot water column tied to an
 * origin manhole. Its values live in the base object's variable store through getVar/setVar. Two
 * static lists, shared by all instances, give the Tipo and Origine choices. The nested converter
 * turns them into drop-down lists, and init() refills the origin list. Tipo drives the drawing
 * colours, the tooltip label and the "Fredda/Calda" toggle command. The hydraulic methods build on
 * each other: calcQi sums branch Qo at or above a level, and calcQpPiano turns those sums into
 * head losses between floors, subtracted from HIni and DHLoc.
 */
namespace selneNor
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using selneNor.core;

    /// <summary>
    /// csiColonnaMontante è la classe che implementa un elemento colonna montante
    /// </summary>
    public class csiColonnaMontante : csiElementoColonna, ICsiNodoImpianto
    {

        /// <summary>
        /// Shared by every instance and rebuilt by each init() call, so the last init wins. While
        /// it is null, the Origine getter skips its correction and returns the stored text
        /// unchanged.
        /// </summary>
        public static string[] _ListofOrigini = null;

        /// <summary>
        /// Position matters: index 0 is the Tipo default, is drawn blue and is swapped with index 1
        /// by the toggle command. getShape2D/3D treat any value other than index 0 like index 1.
        /// </summary>
        public static string[] _ListofTipo =
        {
                "acqua fredda",
                "acqua calda"
        };
        #region [ constructors ] 
        /// <summary>
        /// inizializza un nuovo oggetto con i default impostati
        /// </summary>
        public csiColonnaMontante(csiComponent component)
            : base(component)
        {
        }
        /// <summary>
        /// inizializza un nuovo oggetto con index per init e default impostati
        /// </summary>
        public csiColonnaMontante(csiComponent component, int index)
            : base(component, index)
        {
            // Only the constructors that take an index call init(); the single-argument one leaves
            // the origin list as it is.
            init();
        }
        /// <summary>
        /// inizializza un nuovo oggetto con index per init e possibilità di non completare 
        /// l'init (con oggetto gia completo)
        /// usato per OpenExcel
        /// </summary>
        public csiColonnaMontante(csiComponent component, int index, Boolean bInit)
            : base(component, index)
        {
            // Passing false skips init(), so the static origin list is not refilled for this
            // object.
            if (bInit)
                init();
        }

        /// <summary>
        /// Inizializza una colonna montante
        /// </summary>
        public override void init()
        {
            base.init();

            // Pozzetto acquedotto di origine
            _ListofOrigini = component.fillStringList(_ListofOrigini, fields.ot_PozzettoAcquedotto, "Nome", true);

            if (!Object.Equals(_ListofOrigini, null))
            {
                // Starting at i = 2 leaves element 0 unprefixed and prefixes indexes 1 to
                // Length-1. An entry "P1" becomes "PozzettoAcquedotto.P1", the link-name form that
                // getOrigine passes to getElementoByLinkName.
                for (int i = 2; i <= _ListofOrigini.Length; i++)
                    _ListofOrigini[i - 1] = "PozzettoAcquedotto." + _ListofOrigini[i - 1];
            }
        }

        #endregion

        #region [ ojbect methods ]

        /// <summary>
        /// Get the DefaultValues
        /// </summary>
        public override void setDefault()
        {
            // The name is taken from getNextName for this object type, after the base defaults are
            // applied.
            base.setDefault();
            
            // Nome
            Nome = component.getNextName(csiType());
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "ColonnaMontante";
        }

        /// <summary>
        /// Restituisce il nome dell'oggetto lista
        /// </summary>
        public override string objectListName()
        {
            return "ColonneMontanti";
        }

        /// <summary>
        /// Returns the object type
        /// </summary>
        public override int csiType()
        {
            return fields.ot_ColonnaMontante;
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
            // Branches refer to the column by this string in their Origine/Recapito fields.
            // updateDiramazioni, calcQi and getImpiantoPrevious all match on it, so changing the
            // prefix breaks those links.
            return "Montante." + Nome;
        }

        /// <summary>
        /// Get the ToolTip
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string txt = "Montante " + Nome;
            txt += "\r\n" + Tipologia;
            txt += "\r\nOrigine: " + Origine;
            // Lunghezza keeps at most two decimals, so 123.456 shows as "123.46" and 120 as "120".
            txt += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";

            // A Tipo matching neither list entry adds no UC/Qo line; the two branches differ only
            // in the label UCf or UCc.
            if (Tipo.Equals(_ListofTipo[0]))
                txt += "\r\nUCf=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";
            else if (Tipo.Equals(_ListofTipo[1]))
                txt += "\r\nUCc=" + UC + " -> Qo=" + Qo.ToString("0.##") + " l/s";

            return txt;
        }

        /// <summary>
        /// Copy the objectfrom
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
        }

        /// <summary>
        /// Get the Check
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Only verify mode checks the origin, and it reaches the base check only when the
            // origin exists and is an "erogazione" manhole. All other modes check just the name.
            if (mode == checkMode.verify)
            {
                // An origin equal to this literal counts as unassigned, and no lookup is
                // attempted.
                if (Origine.Equals("(non assegnato)"))
                    return csiCheck.getFalse("Origine non assegnata");
                else
                {
                    csiPozzettoAcquedotto po = getOrigine();
                    if (Object.Equals(po, null))
                        return csiCheck.getFalse("Origine '" + Origine + "' inesistente!");
                    // Origine deve essere di erogazione
                    else if (!po.Funzione.Equals("erogazione"))
                        return csiCheck.getFalse("Il pozzetto di origine '" + Origine + "' deve essere di erogazione!");
                    else
                        // standard check
                        return base.getCheck(mode);
                }
            }

            // check name duplicate...
            else if (mode == checkMode.insert && component.getDataCount(csiType(),
            "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Restituisce il csiActionCommand passato per argomento opportunamente configurato
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == fields.cm_Cell)
            {
                // For cell commands in mode 0 only these three columns are shown.
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Stile";
            }
            return ac;
        }

        /// <summary>
        /// Restituisce i comandi associati all'oggetto
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();

            // aggiunge comando per scambiare acqua fredda e calda
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // The number follows the base commands. ExecuteAction finds this command by its title,
            // not its number, so the title must match the literal tested there.
            ac.cmd = cmds.Count + 1;
            ac.bCADView = true;
            ac.icon = 1218;
            ac.ot_type = csiType();
            ac.title = "Fredda/Calda";
            ac.bRefreshView = false;
            cmds.Add(ac.title, ac);

            return cmds;
        }

        /// <summary>
        /// Esegue il comando associato all'oggetto
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt here so that getCommandKey resolves the action number
            // against the same numbering given out by getCommands.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Fredda/Calda"))
            {
                // Any Tipo other than the first entry, including unexpected text, becomes the
                // first entry. Only the first entry becomes the second.
                if (Tipo.Equals(_ListofTipo[0]))
                    Tipo = _ListofTipo[1];
                else
                    Tipo = _ListofTipo[0];
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region [ Object Properties ]
        /// <summary>
        /// Tipo
        /// </summary>
        [Description("Tipo"),
        CategoryAttribute("A) Generale"),
        RefKey(1, "acqua fredda;acqua calda"),
        Refresh(true, true, true),
        TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                // The first list entry is passed as the fallback value for Tipo.
                return getCheckString("Tipo", _ListofTipo[0]);
            }
            set
            {
                setVar("Tipo", value);
            }
        }

        /// <summary>
        /// Origine
        /// </summary>
        [Description("Pozzetto di origine della colonna montante"),
        CategoryAttribute("B) Posizione"),
        Position(-1, 1, 0),
        TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            get
            {
                string val = getVarS("Origine");
                // Reading has a side effect: when the list is loaded and the stored value is not
                // in it, the first entry is written back and returned. A stale origin therefore
                // resets silently to index 0.
                if (!Object.Equals(_ListofOrigini, null) && !ExtStrings.existsString(val, _ListofOrigini))
                {
                    setVar("Origine", _ListofOrigini[0]);
                    return _ListofOrigini[0];
                }
                else
                    return val;
            }
            set
            {
                setVar("Origine", value);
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
                // The getter also stores the value through setVarD and returns what that call
                // gives back. With no tipologia it stores 0.
                csiTipologia tipo = getTipologia();
                if (!Object.Equals(tipo, null))
                    return setVarD("DN", tipo.getParameter("DN"));
                else
                    return setVarD("DN", 0);
            }
        }

        /// <summary>
        /// diametro
        /// </summary>
        [Description("Diametro"),
        CategoryAttribute("C) Geometria"),
        SdMAttribute(uSdM.mm, uSdM.inch)]
        public double diametro
        {
            get
            {
                csiTipologia tipo = getTipologia();
                if (!Object.Equals(tipo, null))
                {
                    // Only shapes whose type starts with "Circolare" give a diameter, in mm, and
                    // only then is it stored. Other shapes and a missing tipologia return 0
                    // without touching the stored value.
                    if (tipo.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        double diametro = tipo.Forma2D.getDiametro(uSdM_L.mm);
                        setVar("diametro", diametro.ToString());
                        return diametro;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// UC
        /// </summary>
        [Description("Unità di carico totali"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.litri_sec, uSdM.litri_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double UC
        {
            get
            {
                return getVarD("UC");
            }
            set
            {
                setVar("UC", value);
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
        /// V
        /// </summary>
        [Description("Velocità"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.m_sec, uSdM.m_sec),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                // Read-only here; the stored "V" must be written elsewhere before getVerifica
                // compares it.
                return getVarD("V");
            }
        }

        /// <summary>
        /// HIni
        /// </summary>
        [Description("Quota piezometrica alla base della colonna"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.mca, uSdM.mca),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get
            {
                return getVarD("HIni");
            }
            set
            {
                setVar("HIni", value);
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
                // Filled by getVerifica, so it is empty or stale until a verification runs.
                return getVarS("Verifica");
            }
        }

        /// <summary>
        /// DHLoc
        /// </summary>
        [DisplayName("DH localizzate"),
        Description("Perdite di carico localizzate supposte alla base della montante"),
        CategoryAttribute("D) Calcolo"),
        SdMAttribute(uSdM.m, uSdM.m),
        TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get
            {
                return getVarD("DHLoc");
            }
            set
            {
                setVar("DHLoc", value);
            }
        }

        #endregion

        /// <summary>
        /// Restituisce il pozzetto di Origine
        /// </summary>
        public csiPozzettoAcquedotto getOrigine()
        {
            // Reading Origine may reset it, as described for its getter. A name that matches
            // nothing gives null, which getCheck reports as "inesistente".
            return (csiPozzettoAcquedotto)component.getElementoByLinkName(new int[] { fields.ot_PozzettoAcquedotto }, Origine);
        }

        /// <summary>
        /// Restituisce il nome del piano. Per le colonne è sempre a vuoto
        /// </summary>
        public string getNomePiano()
        {
            return "";
        }
        /// <summary>
        /// Restituisce l'edificio di appartenenza
        /// </summary>
        public csiEdificio getEdificio()
        {
            // Always the Edificio at index 1, whatever the column's position.
            return (csiEdificio)component.getObject(fields.ot_Edificio, 1);
        }

        /// <summary>
        /// Restituisce se c'è almeno una diramazione aggiornata nel disegno CAD
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool updateDiramazioni(csiDrawMode mode)
        {
            // For each branch whose Origine is this column and which has coordinates, the polyline
            // is replaced by two points. The start is this column's X/Y minus the branch's
            // reference offset, and the end is the branch's last vertex. Returns true if any
            // branch changed.
            point3D ptOri = null;
            point3D ptRec = null;
            int iot = fields.ot_DiramazioneImpianto;
            bool bUpdateCAD = false;

            // Object indexes are 1-based, up to and including the count.
            for (int i = 1; i <= component.getDataCount(iot); i++)
            {
                bool bUpdate = false;

                csiDiramazioneImpianto di = (csiDiramazioneImpianto)component.getObject(iot, i, false);

                // Coordinates are loaded before the Origine test so that coords can be checked and
                // read for matching branches.
                di.loadCoords();

                if (di.Origine.Equals(getLinkName()))
                    if (!Object.Equals(di.coords, null))
                    {
                        csiRifInfo rif = di.getRif(this);
                        ptOri = new point3D(getX() - rif.x, (getY() - rif.y));
                        // Keeping the last vertex leaves the far end where it was; all
                        // intermediate vertices are dropped.
                        ptRec = new point3D(di.coords[di.coords.Length - 1].x, di.coords[di.coords.Length - 1].y);
                        bUpdate = true;
                    }

                if (bUpdate)
                {
                    di.coords = new point3D[] { ptOri, ptRec };

                    di.saveCoords(di.coords);

                    // The vertices are expanded only after the two-point polyline is saved, and
                    // then the branch is redrawn.
                    csiRappresentazioneMultiLinea.expandVertex(di);

                    di.redraw(mode);

                    bUpdateCAD = true;
                }
            }

            return bUpdateCAD;
        }


        /// <summary>
        /// Restituisce il recapito
        /// (pozzetto fogna o diramazione di scarico)
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            // Looks up the branch whose Recapito field equals this column's link name.
            return (ICsiElementoImpianto)component.getObject(fields.ot_DiramazioneImpianto, "Recapito", getLinkName());
        }

        /// <summary>
        /// Get the csiImpienti parent
        /// </summary>
        public csiImpianto getImpianto()
        {
            return (csiImpianto)component.getObject(fields.ot_ImpiantoIdrico, 1);
        }


        /// <summary>
        /// Returns the csiImpiantoProperty
        /// </summary>
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double res = 0;
            // The result does not depend on the arguments; it is 0 for every property name and
            // direction.
            return res;
        }

        /// <summary>
        /// Returns the Point
        /// </summary>
        public point3D getImpiantoPoint()
        {
            // The network point is the element's base point.
            return getBasePoint();
        }

        /// <summary>
        /// Restituisce i ICsiElementoImpianto successivi a getImpiantoPoint()
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            // No following element is returned for this column.
            return null;
        }        

        /// <summary>
        /// Evento per effettuare operazioni da svolgere dopo il cambio del punto base
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="fromPt"></param>
        /// <param name="toPt"></param>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Aggiorna le diramazioni
            if (csiDiramazioneImpianto.updateEstremi(component, mode, fields.ot_DiramazioneImpianto, this, fromPt, toPt))
                UpdateDraw = true;
        }

        /// <summary>
        /// Restituisce la 2d shape dell'oggetto
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = base.getShape2D(mode, rif);

            // The first Tipo draws solid blue. Anything else draws red with a dashed pen, which
            // only the 2D shape sets.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                csiColor color = new csiColor();
                color.setByName("Blu");
                shape.color = color;
            }
            else
            {
                csiColor color = new csiColor();
                color.setByName("Rosso");
                shape.color = color;
                shape.setPenStyle(PenStyle.dash);
            }

            return shape;
        }

        /// <summary>
        /// Restituisce la 3d shape dell'oggetto
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape3D shape = base.getShape3D(mode, rif);

            // Same colour rule as the 2D shape, but without a pen style.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                csiColor color = new csiColor();
                color.setByName("Blu");
                shape.color = color;
            }
            else
            {
                csiColor color = new csiColor();
                color.setByName("Rosso");
                shape.color = color;
            }

            return shape;
        }

        /// <summary>
        /// Restituisce la verifica
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica verImp = new csiVerificaIdraulica();
            // A vMax of 0 or less disables the speed test.
            double vMax = csiParser.resolveD(component, "ImpiantoIdrico.VmaxCol");

            // The order sets priority: zero Qo is reported before speed. With Qo 0.5, V 2.1 and
            // vMax 2 the status is "Velocità fuori limite", and with vMax 0 the same values pass.
            if (Qo == 0)
            {
                verImp.bResult = false;
                verImp.status = "Portata nulla";
            }
            else if (vMax > 0 && V > vMax)
            {
                verImp.bResult = false;
                verImp.status = "Velocità fuori limite";
            }
            else
            {
                verImp.bResult = true;
                verImp.status = "Verifica soddisfatta";
            }
            // The status text is stored so that the Verifica property shows the latest result.
            setVar("Verifica", verImp.status);

            return verImp;
        }

        /// <summary>
        /// Restituisce la portata di calcolo del piano passato per argomento
        /// </summary>
        public double calcQi(double quota_pc)
        {
            double res = 0;

            csiObject[] objsD = component.getObjects(fields.ot_DiramazioneImpianto,
            "Origine", getLinkName());

            // No branches from this column gives 0.
            if (Object.Equals(objsD, null) || objsD.Length == 0)
                return res;

            foreach (csiObject o in objsD)
            {
                csiPiano piano = null;

                // Each matched object is cast to csiDiramazioneCarico to reach getNomePiano and
                // Qo.
                csiDiramazioneCarico d = (csiDiramazioneCarico)o;
                piano = (csiPiano)component.getObject(fields.ot_Piano,
                "Nome", d.getNomePiano());

                // Branches whose floor name matches no Piano are skipped.
                if (Object.Equals(piano, null))
                    continue;

                // Branches on floors at or above the given level are summed. With branches of Qo
                // 0.2 on floors at 0, 3 and 6, calcQi(3) is 0.4 and calcQi(0) is 0.6.
                if (piano.quota_pc >= quota_pc)
                    res += d.Qo;
            }

            return res;
        }


        /// <summary>
        /// Restituisce la quota piezometrica in corrispondnza del piano passato per argomento
        /// </summary>
        public double calcQpPiano(double quota_pc)
        {
            double res = 0;
            double v0, Qi, J, Lfitt, hfitt;

            double Kcw = getTipologia().getParameter("Kcw");
            // A missing or zero Kcw parameter falls back to 1.
            if (Kcw == 0)
                Kcw = 1;
            double[] quotePiani = getEdificio().getQuotePiani();
            if (Object.Equals(quotePiani, null))
                return res;

            // Each pass covers the segment from floor i-1 to floor i. The loop stops at the first
            // elevation above quota_pc, so later entries are never visited even if they are lower.
            for (int i = 1; i < quotePiani.Length; i++)
            {
                if (quotePiani[i] <= quota_pc)
                {
                    Qi = calcQi(quotePiani[i]);
                    // The mm diameter and Kcw are divided by 1000, as is Qi, which is in l/s per
                    // the tooltip's Qo unit.
                    J = selviRen.libf_QBianche.calcJ((diametro) / 1000, Kcw / 1000, Qi / 1000);
                    Lfitt = System.Math.Abs((quotePiani[i] - quotePiani[i - 1]));
                    // The segment loss is J times the floor gap over 100; for example J = 0.02 and
                    // Lfitt = 300 give 0.06.
                    hfitt = J * Lfitt / 100;
                    res += hfitt;
                }
                else
                    break;
            }
            // With HIni 30, losses summed to 0.5 and DHLoc 1, the result is 28.5.
            return HIni - res - DHLoc;
        }

        /// <summary>
        /// Classe per le combobox
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // The combo box offers the list entries.
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Exclusive, so only list entries can be chosen, not free text.
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The choice is made on the property name: Origine gets the static origin list,
                // Tipo the two water types, and any other property gets no list.
                if (context.PropertyDescriptor.Name.Equals("Origine"))
                    return new StandardValuesCollection(csiColonnaMontante._ListofOrigini);
                else if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(csiColonnaMontante._ListofTipo);
                else
                    return null;
            }
        }
    }
}
