/*
 * Models a thermal riser column: a plant node whose geometry comes from its typology, whose flow,
 * temperature, velocity and unit loss are read from its own variable store, and whose head loss is
 * computed from those values. The hydraulic methods chain together: calc_zenlelixLoc turns a loss
 * coefficient into a loss at the current velocity and temperature, calc_DHa adds up the devices
 * placed on the column, and calc_DH shares the column's total loss out over a given length.
 * getImpiantoProperty and calcQpPiano walk the branches and building floors and call calc_DH for
 * each stretch. Tipo picks the colour and pen style of the drawn shapes and filters which branches
 * count as next or previous node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.zenlelixElm;
using selneNor.Common;
using selneNor.Calc;
using selneNor.Edit;
using selneNor.Esporta;
using selneNor.core;

namespace selneNor
{
    public class zenlelixColonnaMontanteTermico : zenlelixElementoColonna, IZenlelixNodoImpianto, IZenlelixElementoImpianto
    {
        /// <summary>
        /// This constructor skips init(), unlike the indexed one below, so the base part is built
        /// without the init step.
        /// </summary>
        public zenlelixColonnaMontanteTermico(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixColonnaMontanteTermico(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixColonnaMontanteTermico(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// The order matters: index 0 is the default Tipo, indexes 0 and 1 pick the grey and red
        /// shapes, and any other value is drawn blue; objStringConverter offers this same array as
        /// the only choices.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "mandata/ritorno", "mandata", "ritorno" };
        // TIPO
        [Description("Tipo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "A/R;andata;ritorno")]
        [Refresh(true, true, true)]
        public string Tipo
        {
            // When no valid value is stored, the first list entry is returned as the default.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value); }
        }
        // DIAMETRO NOMINALE (zenlelixTipologia)
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Description("Diametro nominale")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DN
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                // The value comes from the typology parameter and is also written back to the
                // variable store; with no typology, 0 is stored and returned.
                if (!object.Equals(t, null)) return setVarD("DN", t.getParameter("DN"));
                else return setVarD("DN", 0);
            }
        }
        // DIAMETRO ESTERNO (zenlelixTipologia)
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro esterno")]
        [Description("Diametro")]
        [Category("C) Geometria")]
        public double diametro
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                if (!object.Equals(t, null))
                {
                    // Only sections whose shape type starts with "Circolare" have a diameter; any
                    // other shape, or no typology, gives 0 and leaves the stored variable as it
                    // was.
                    if (t.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        double v = t.Forma2D.getDiametro(uSdM_L.mm);
                        // The store holds the value as text; the getter returns the double itself.
                        setVar("diametro", v.ToString());
                        return v;
                    }
                    else return 0;
                }
                else return 0;
            }
        }
        // DIAMETRO INTERNO (zenlelixTipologia)
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro interno")]
        [Description("Diametro")]
        [Category("C) Geometria")]
        public double diametro_interno
        {
            get
            {
                zenlelixTipologia t = getTipologia();
                if (!object.Equals(t, null))
                {
                    if (t.Forma2D.Tipo.StartsWith("Circolare"))
                    {
                        double v = t.Forma2D.getDiametroInterno(uSdM_L.mm);
                        // As for the outer diameter, the value is stored only in the circular
                        // case.
                        setVar("diametro_interno", v.ToString());
                        return v;
                    }
                    else return 0;
                }
                else return 0;
            }
        }
        // PORTATA (zenlelixVariabili)
        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata")]
        [Description("Portata circolante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double G
        {
            get { return getVarD("G"); }
        }
        // TEMPERATURA MEDIA PERCORSO (zenlelixVariabili)
        [SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
        [DisplayName("Temperatura media")]
        [Description("Temperatura")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T
        {
            get { return getVarD("T"); }
        }
        // LUNGHEZZA AGGIUNTIVA (zenlelixVariabili)
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza aggiuntiva")]
        [Description("Lunghezza aggiuntiva per il calcolo delle perdite di carico")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double La
        {
            get { return getVarD("La"); }
            set { setVar("La", value); }
        }
        // COEFFICIENTE DI PERDITA LOCALIZZATA (zenlelixVariabili)
        [DisplayName("Coeff. perdita localizzata")]
        [Description("Coefficiente di perdita localizzata\r\n" +
            "L'effettiva perdita verrà calcolata con la formula H=zenlelixLoc*V^2/2g")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double zenlelixLoc
        {
            get { return getVarD("zenlelixLoc"); }
            set { setVar("zenlelixLoc", value); }
        }
        // PERDITA LOCALIZZATA (zenlelixVariabili)
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita localizzata")]
        [Description("Perdite di carico localizzate assoluta")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DHLoc
        {
            get { return getVarD("DHLoc"); }
            set { setVar("DHLoc", value); }
        }
        // VELOCITA
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }
        // PERDITA DISTRIBUITA A METRO
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico a metro")]
        [Description("Perdita di carico totale a metro nella montante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            get { return getVarD("DH_m"); }
        }
        // PERDITA TOTALE NEL PERCORSO
        [SdMAttribute(uSdM.kPa, uSdM.kPa)]
        [DisplayName("Perdita di carico")]
        [Description("Perdita di carico totale nella montante")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            // This reads the variable "H", not "DH"; initResult sets both to 0.
            get { return getVarD("H"); }
        }
        // VERIFICA
        [Description("Verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
        }
        #region metodi di zenlelixComponent
        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Runs after the base defaults, so the generated name for this object type replaces
            // any name set there.
            Nome = component.getNextName(zenlelixType(), "");
        }
        /// <summary>
        /// Nome dell'oggetto
        /// </summary>
        public override string objectName()
        {
            return "ColonnaMontanteTermico";
        }
        /// <summary>
        /// Nome della lista degli oggetti
        /// </summary>
        ///<returns>Stringa: nome.</returns>
        public override string objectListName()
        {
            return "ColonneMontantiTermico";
        }
        /// <summary>
        /// Tipo dell'oggetto 
        /// </summary>
        public override int zenlelixType()
        {
            return (int)uOT.ColonnaMontanteTermico;
        }
        /// <summary>
        /// Icona rappresentativa
        /// </summary>
        /// <param name="mode">Modalità di disegno</param>
        /// <remarks>0-default/1-componente/2-obj_property/3-albero</remarks>
        public override int getIcon(int mode)
        {
            return (int)enumBmp.ColonnaTermico;
        }
        /// <summary>
        /// Nome completo per i link
        /// </summary>
        public override string getLinkName()
        {
            return "MontanteT." + Nome;
        }
        /// <summary>
        /// Tooltip
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            string s = "Montante " + Nome;
            s += "\r\n" + Tipologia;
            // Lunghezza is shown in centimetres; the hydraulic methods divide it by 100 to get
            // metres.
            s += "\r\nL=" + Lunghezza.ToString("0.##") + " cm";
            return s;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // The roughness check runs only in verify mode; every other mode, and a column with no
            // typology, goes to the base check.
            if (mode == checkMode.verify)
            {
                zenlelixTipologia t = getTipologia();
                if (object.Equals(t, null)) return base.getCheck(mode);
                double e = t.getParameter("Kcw");
                // Kcw must lie in ]0;1]; within that range, a value above 0.2 also fails, with a
                // high-roughness warning, so 0.3 gives the second message and 0.1 goes on to the
                // base check.
                if (e <= 0 || e > 1) return zenlelixCheck.getFalse("Valore della scabrezza non corretto ]0;1]: " + e.ToString("0.##"));
                else if (e > 0.2) return zenlelixCheck.getFalse("Attenzione tubazione ad alta rugosità eps > 0.2 mm: " + e.ToString("0.##"));
                else return base.getCheck(mode);
            }
            else return base.getCheck(mode);
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
        }

        public override void initResult()
        {
            // Resets every computed result, including both "DH" and "H", before a new calculation;
            // the inputs La, zenlelixLoc and DHLoc are not touched.
            setVar("G", 0);
            setVar("T", 0);
            setVar("V", 0);
            setVar("DH_m", 0);
            setVar("DH", 0);
            setVar("H", 0);
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            // The base may return no dictionary, so an empty one is created and the typology
            // command can still be added.
            if (object.Equals(commands, null)) commands = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd;
            // cambia tipologia
            zenlelixTipologia t = getTipologia();
            if (!object.Equals(t, null))
            {
                cmd = new zenlelixActionCommand(t.component, this);
                cmd.cmd = (int)zenlelixDoc.eActionCommand.openObjForm;
                cmd.ot_type = (int)uOT.Tipologia;
                cmd.objID = t.ID;
                cmd.icon = (int)enumBmp.gear_link_ico;
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataListView = true;
                cmd.title = "Parametri tipologia";
                cmd.bMultipleAction = false;
                // Commands are keyed by title; Dictionary.Add throws if a command with this title
                // is already present.
                commands.Add(cmd.title, cmd);
            }
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);

            // Every action, whatever its command key, is passed on to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region metodi di IZenlelixNodoImpianto
        /// <summary>
        /// zenlelixImpianto di appartenenza
        /// </summary>
        public zenlelixImpianto getImpianto()
        {
            // The plant is taken as the first object of type Impianto in the component.
            return (zenlelixImpianto)component.getObject((int)uOT.Impianto, 1);
        }
        /// <summary>
        /// Proprietà di rete. Utilizzato dalla funzione zenlelixImpianto.getRetePath(). Gestisce i metodi zenlelixMonotorreDiramazione
        /// </summary>
        /// <param name="Name">Nome della proprietà\r\nG: Portata in l/h\r\nQ: Carico unitario dell'utenza collegata</param>
        /// <param name="dir">Direzione della rete\r\n0 non direzionale\r\n-1 risalita verso il collettore di zona\r\n1 discesa verso l'utenza terminale</param>
        /// <param name="end">Utlimo nodo della rete</param>
        /// <returns>Misura corrispondente</returns>
        public double getImpiantoProperty(string Name, int dir, IZenlelixElementoImpianto end)
        {
            double value = 0;
            // Flow is returned as stored; "Q" always gives 0 for this node.
            if (Name.Equals("G"))
            {
                return G;
            }
            else if (Name.Equals("Q"))
            {
                return 0;
            }
            else
            {
                // Head loss is computed only for "Hct" with a non-zero direction; the positive and
                // negative branches do the same work, and any other name or dir 0 returns 0.
                if (Name.Equals("Hct") && dir > 0)
                {
                    // risalita
                    zenlelixObject[] d = component.getObjects((int)uOT.DiramazioneTermico, "Origine", getLinkName());
                    if (!object.Equals(d, null))
                    {
                        foreach (zenlelixDiramazioneTermico dd in d)
                        {
                            if (dd.getNomePiano().Equals(end.getNomePiano()))
                            {
                                // The length is the full column unless the end node's floor is
                                // found, in which case getLunghezza gives the stretch up to that
                                // floor.
                                double L = Lunghezza;
                                zenlelixPiano p = (zenlelixPiano)component.getObject((int)uOT.Piano, "Nome", end.getNomePiano());
                                if (!object.Equals(p, null))
                                    L = getLunghezza(p, 0);
                                // Plain assignment: when several branches from this column match
                                // the floor, only the last one's result is kept, made up of this
                                // column's share (cm converted to m) plus that branch's own loss
                                // toward the end node.
                                value = calc_DH(L / 100);
                                value += dd.getImpiantoProperty(Name, dir, end);
                            }
                        }
                    }
                }
                else if (Name.Equals("Hct") && dir < 0)
                {
                    // discesa
                    zenlelixObject[] d = component.getObjects((int)uOT.DiramazioneTermico, "Origine", getLinkName());
                    // The same lookup as the branch above: branches whose Origine is this column's
                    // link name, filtered by the end node's floor.
                    if (!object.Equals(d, null))
                    {
                        foreach (zenlelixDiramazioneTermico dd in d)
                        {
                            if (dd.getNomePiano().Equals(end.getNomePiano()))
                            {
                                double L = Lunghezza;
                                zenlelixPiano p = (zenlelixPiano)component.getObject((int)uOT.Piano, "Nome", end.getNomePiano());
                                if (!object.Equals(p, null))
                                    L = getLunghezza(p, 0);
                                value = calc_DH(L / 100);
                                value += dd.getImpiantoProperty(Name, dir, end);
                            }
                        }
                    }
                }
                // Only positive results are logged, at debug level.
                if ((value > 0))
                    component.addLog(getLinkName()+": "+value.ToString("0.##"),(int)zenlelixLogger.type.debug);
                return value;
            }
        }
        /// <summary>
        /// Punto di collegamento per il zenlelixImpianto
        /// </summary>
        /// <remarks>
        /// Normalmente questo è coincidente con il punto base.
        /// </remarks>
        public point3D getImpiantoPoint()
        {
            // The plant connection point is the base point itself.
            return getBasePoint();
        }
        /// <summary>
        /// Nodo valle dell’impianto 
        /// </summary>
        public virtual IZenlelixElementoImpianto getImpiantoNext()
        {
            //utenza
            return (IZenlelixElementoImpianto)component.getObject((int)uOT.DiramazioneTermico, "Origine", getLinkName(), "Tipo", Tipo);
        }
        /// <summary>
        /// Nodo monte dell’impianto 
        /// </summary>
        public virtual IZenlelixElementoImpianto getImpiantoPrevious()
        {
            // The upstream node is the branch whose Recapito is this column, again matched by
            // Tipo.
            return (IZenlelixElementoImpianto)component.getObject((int)uOT.DiramazioneTermico, "Recapito", getLinkName(), "Tipo", Tipo);
        }
        /// <summary>
        /// Ritorna lo stringa rappresentativa del piano di appartenenza
        /// </summary>
        /// <returns>
        /// Stringa: rappresentativa del piano di appartenenza
        /// </returns>
        public string getNomePiano()
        {
            return "";
        }
        /// <summary>
        /// Ritorna il riferimento all'edificio di appartenenza dell'oggetto
        /// </summary>
        /// <returns>
        /// Restituisce un zenlelixEdificio
        /// </returns>
        public zenlelixEdificio getEdificio()
        {
            // As with the plant, the building is the first Edificio object.
            return (zenlelixEdificio)component.getObject((int)uOT.Edificio, 1);
        }
        /// <summary>
        /// Verifica che esistano diramazioni dipendenti e nel caso le aggiorna
        /// </summary>
        public bool updateDiramazioni(zenlelixDrawMode mode)
        {
            point3D dfrom = null;
            point3D dto = null;
            int ot_type = (int)uOT.DiramazioneTermico;
            bool retval = false;
            // Objects of a type are read by 1-based index, up to and including getDataCount.
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                bool bFound = false;
                zenlelixDiramazioneImpianto dd = (zenlelixDiramazioneImpianto)component.getObject(ot_type, i, false);
                dd.loadCoords();
                // Only branches that start at this column and already have coordinates are
                // rebuilt.
                if (dd.Origine.Equals(getLinkName()))
                    if (!object.Equals(dd.coords, null))
                    {
                        zenlelixRifInfo rifinfo = dd.getRif(this);
                        // The new start point is this column's position moved back by the
                        // reference offset the branch keeps for it.
                        dfrom = new point3D(getX() - rifinfo.x, getY() - rifinfo.y);
                        // The far end is kept as the branch's last existing vertex.
                        dto = new point3D(dd.coords[dd.coords.Length - 1].x, dd.coords[dd.coords.Length - 1].y);
                        bFound = true;
                    }
                if (bFound)
                {
                    // Any intermediate vertices are dropped: the branch becomes a two-point line,
                    // is saved, then expanded again by the multi-line representation before
                    // redrawing.
                    dd.coords = new point3D[2];
                    dd.coords[0] = dfrom;
                    dd.coords[1] = dto;
                    dd.saveCoords(dd.coords);
                    zenlelixRappresentazioneMultiLinea.expandVertex(dd);
                    dd.redraw(mode);
                    // The result is true if at least one branch was rebuilt.
                    retval = true;
                }
            }
            return retval;
        }
        /// <summary>
        /// Aggiornamento grafico oggetto al cambio del punto base
        /// </summary>
        public override void OnChangeBasePoint(zenlelixDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moving the base point drags the ends of the linked thermal branches; a redraw is
            // flagged only when that update reports a change.
            if (zenlelixDiramazioneImpianto.updateEstremi(component, mode, (int)uOT.DiramazioneTermico, this, fromPt, toPt)) UpdateDraw = true;
        }
        #endregion
        #region metodi grafici
        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D shp = base.getShape2D(mode, rif);
            // Combined supply/return is grey, supply is red, and anything else (return) is blue
            // and dashed.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Grigio");
                shp.color = color;
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Rosso");
                shp.color = color;
            }
            else
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Blu");
                shp.color = color;
                shp.setPenStyle(PenStyle.dash);
            }
            return shp;
        }

        public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape3D shp = base.getShape3D(mode, rif);
            // The same colours as in 2D, but the 3D return shape keeps the default pen style.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Grigio");
                shp.color = color;
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Rosso");
                shp.color = color;
            }
            else
            {
                zenlelixColor color = new zenlelixColor();
                color.setByName("Blu");
                shp.color = color;
            }
            return shp;
        }
        #endregion
        #region metodi di verifica
        public override zenlelixVerifica getVerifica(int mode)
        {
            zenlelixVerificaIdraulica vrf = new zenlelixVerificaIdraulica();
            // Both limits are read from the thermal plant settings; a limit of 0 or less turns
            // that check off.
            double v = zenlelixParser.resolveD(component, "ImpiantoTermico.Vmax_dir");
            double r = zenlelixParser.resolveD(component, "ImpiantoTermico.rmax_dir");
            // The checks run in a fixed order, and only the first failure is reported: zero flow,
            // then velocity, then the unit distributed loss.
            if (G == 0)
            {
                vrf.bResult = false;
                vrf.status = "Portata nulla";
            }
            else if (v > 0 && V > v)
            {
                vrf.bResult = false;
                vrf.status = "Velocità fuori limite "+V.ToString("0.##")+">"+ v.ToString("0.##");
            }
            else if (r > 0 && DH_m > r)
            {
                vrf.bResult = false;
                vrf.status = "Perdita distribuita unitaria fuori limite "+ DH_m.ToString("0.##")+">"+r.ToString("0.##");
            }
            else
            {
                vrf.bResult = true;
                vrf.status = "Verifica soddisfatta";
            }            
            // The status text is stored so that the read-only Verifica property shows the last
            // result.
            setVar("Verifica", vrf.status);
            return vrf;
        }
        #endregion
        #region metodi specifici
        /// <summary>
        /// Calcola la portata di una colonna alla quota pari a quota_pc.
        /// </summary>
        /// <param name="quota_pc"></param>
        /// <returns></returns>
        public double calcQi(double quota_pc)
        {
            double retval = 0;
            zenlelixObject[] ds = component.getObjects( (int)uOT.DiramazioneTermico, "Origine", getLinkName());
            // With no branches from this column, the flow is 0.
            if (object.Equals(ds, null) || ds.Length == 0) return 0;
            else
            {
                foreach(zenlelixDiramazioneTermico d in ds)
                {
                    zenlelixPiano p = (zenlelixPiano)component.getObject((int)uOT.Piano, "Nome", d.getNomePiano());
                    // Branches whose floor name matches no Piano object are left out of the sum.
                    if (object.Equals(p, null))
                    {
                        continue;
                    }
                    // Adds the flow of every branch on a floor at or above the given height, that
                    // is, the flow the column still carries at that level.
                    if (p.quota_pc >= quota_pc)
                        retval += d.G;
                }
                return retval;
            }
        }
        /// <summary>
        /// Perdita totale alla quota terminale di scarico di tutta la colonna
        /// </summary>
        /// <param name="L">Lunghezza in metri</param>
        /// <returns></returns>
        public double calc_DH(double L)
        {
            // Total column length in metres: the drawn length in cm divided by 100, plus the extra
            // length La that is already in metres.
            double Lt = ((Lunghezza / 100) + La);
            // a is the share of the total length that L makes up; Lt must not be 0 for a to be
            // finite.
            double a = L / Lt;
            // The distributed part comes to DH_m·L, and the concentrated losses are scaled by the
            // same share. Example: Lunghezza 1000 cm and La 2 give Lt 12; L 6 gives a 0.5; with
            // DH_m 0.1 and concentrated losses of 4 the result is 0.6 + 2 = 2.6.
            return DH_m * Lt * a + (calc_DHa() + DHLoc + calc_zenlelixLoc(zenlelixLoc)) * a;
        }

        /// <summary>
        /// Perdita totale delle apparecchiature al netto delle perdite dei tratti
        /// </summary>
        /// <returns></returns>
        public double calc_DHa()
        {
            double _zenlelixLoc = 0; double _DHLoc = 0;
            // Collects the placement objects attached to this column by type name and Nome, and
            // sums both their loss coefficients and their absolute losses.
            zenlelixObject[] ds = component.getObjects((int)uOT.Posizionamento, "TipoPos", "ColonnaMontanteTermico", "NomePos", Nome, false);
            if (!object.Equals(ds, null))
            {
                foreach(zenlelixObject d in ds)
                {
                    _zenlelixLoc += d.getVarD("zenlelixLoc");
                    _DHLoc += d.getVarD("DHLoc");
                }
            }
            // The summed coefficient is turned into a loss in a single step, using this column's
            // velocity and temperature.
            return _DHLoc + calc_zenlelixLoc(_zenlelixLoc);
        }

        public double calcQpPiano(double quota_pc)
        {
            double retval = 0;
            double Qi, J, Hg, Hi;
            zenlelixTipologia t = getTipologia();
            zenlelixEdificio ed = getEdificio();
            // Without a typology or a building there is nothing to walk, so the result is 0.
            if (object.Equals(t, null) || object.Equals(ed, null)) return retval;
            double k = t.getParameter("Kcw");
            // A roughness of 0 is replaced by 1.
            if (k == 0) k = 1;
            double[] quote= ed.getQuotePiani();
            if (object.Equals(quote, null)) return retval;
            // Starts at the second floor so that each step covers the gap from the floor below;
            // the floor heights are taken in array order.
            for (int i=1; i<quote.Length;i++)
            {
                if (quote[i]<=quota_pc)
                {
                    Qi = calcQi(quote[i]);
                    J = selviRen.libf_QBianche.calcJ(diametro / 1000, k / 1000, Qi / 1000);
                    // Floor heights are in cm, like Lunghezza, so the gap is divided by 100 before
                    // calc_DH.
                    Hg = Math.Abs(quote[i] - quote[i - 1]);
                    Hi = calc_DH(Hg/100);
                    retval += Hi;
                }
                else
                {
                    // The walk stops at the first floor above quota_pc. Example: heights [0, 300,
                    // 600] with quota_pc 450 add only calc_DH(3), for the 0–300 step.
                    break;
                }
            }
            // The column's own DHLoc is subtracted once from the summed loss.
            return retval-DHLoc;
        }
        #endregion
        /// <summary>
        /// Calcola la perdita di carico del carico localizzato
        /// H=zenlelixLoc*V^2/2g
        /// </summary>
        /// <param name="zenlelix"></param>
        /// <returns></returns>
        public double calc_zenlelixLoc(double zenlelix)
        {
            //dipende dalla temperatura
            double ro = H2O.ro(T);
            // 19.62 is 2g, and the density from the mean temperature T scales the result. Example:
            // coefficient 2, density 1000 and V 1 give 2·1000·1/19.62 ≈ 101.9.
            return zenlelix * ro * V * V / 19.62;
        }

        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the Tipo property gets the fixed list; because the values are exclusive,
                // the property grid allows no free text.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                else return null;
            }
        }
    }
}
