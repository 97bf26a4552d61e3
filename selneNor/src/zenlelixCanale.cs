/*
 * Models a channel laid along a polyline, with a hydraulic cross-section built on demand from the
 * 2D shape of its assigned type. Almost every hydraulic getter calls createSez and then derives
 * its value from the design flow Qo and the slope pendenza. Each getter writes its result back
 * through setVarD, so reading a property both computes and stores it. recalcQuote sets vertex
 * elevations from ground elevations and the slope. It runs after the user enters start and end
 * depths, after a slope edit, and for each channel read from a text file. getVerificaIdraulica
 * compares the computed freeboard with a configured minimum and stores the resulting status text
 * and Qmax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.core;

namespace selneNor
{
    public class zenlelixCanale : zenlelixEMTFluido
    {
        /// <summary>
        /// Category label shared by the rainfall-flow inputs Ac, Phi, Wp and tr declared at the end
        /// of the class.
        /// </summary>
        const string catDatiQPioggia = "D) Dati portata di pioggia";
        const string catVerIdr = "V) Verifica Idraulica";

        /// <summary>
        /// Replaced on every createSez call. It stays null when the shape type matches none of the
        /// three handled kinds, and V, h and Franco then fall back to zero.
        /// </summary>
        public selviRen.sezIdr sez = null;

        /// <summary>
        /// Skips init, so the category list is not refreshed. add uses this form and relies on
        /// setDefault afterwards.
        /// </summary>
        public zenlelixCanale(zenlelixComponent component) : base(component) { }
        public zenlelixCanale(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller pass an index without running init.
        /// </summary>
        public zenlelixCanale(zenlelixComponent component, int index, Boolean bInit) : base(component, index)
        {
            if (bInit) init();
        }

        #region Inizializzazioni
        public override void init()
        {
            base.init();
            // The result replaces the static list that objStringConverter offers as the only
            // allowed Categoria values, so it affects every channel instance.
            _ListofCategorie = component.fillStringList((string[])_ListofCategorie, (int)ottDBtype.CategorieCanale, "Descrizione", true);
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies values from the object component returns for this type, then assigns the next
            // generated name, so Nome is the last value set.
            this.copyFrom(component.getObject(zenlelixType()));
            Nome = component.getNextName(zenlelixType(), "");
        }
        public override string objectName() { return "Canale"; }
        public override string objectListName() { return "Canali"; }
        public override int zenlelixType() { return (int)ottDBtype.Canali; }
        /// <summary>
        /// Any mode not listed falls back to the design icon.
        /// </summary>
        public override int getIcon(int mode)
        {
            if (mode == (int)ottViewMode.DesignMode) return (int)ottDrawIcons.icoCanaliSel;
            else if (mode == (int)ottViewMode.VerificaIdraulica) return (int)ottDrawIcons.icoHidroCanali;
            else if (mode == (int)ottViewMode.VerificaSismica) return (int)ottDrawIcons.icoCanaliV;
            else if (mode == (int)ottViewMode.VerificaStrutturale) return (int)ottDrawIcons.icoVerificheS;
            else if (mode == (int)ottViewMode.Calcolo) return (int)ottDrawIcons.icoCalcoli;
            else return (int)ottDrawIcons.icoCanaliSel;
        }
        /// <summary>
        /// Builds a multi-line hover text. For example, Nome "C1" with Categoria "(non assegnato)",
        /// Tipologia "T", Lunghezza 12.345 and pendenza 0.5 in design mode gives "Canale
        /// C1\nT\nL=12.35m P=0.5%".
        /// </summary>
        public override string getTooltip(zenlelixDrawMode mode)
        {
            String info = "Canale " + Nome + "\n";
            // The category is added only when it differs from the placeholder returned by the
            // Categoria getter.
            if (!Categoria.Equals("(non assegnato)")) info = "Canale " + Nome + " (" + Categoria + ")\n";
            
            if (mode.drawmode <= (int)ottViewMode.DesignMode)
            {
                // Within design-level draw modes, the view mode name decides between geometry text
                // and hydraulic values. Reading V and Franco rebuilds the section and recomputes
                // h.
                if (!(mode.viewmodeName.Equals("Verifica idraulica")))
                {
                    info = info + Tipologia + "\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza + "%";
                }
                else if (mode.viewmodeName.Equals("Verifica idraulica"))
                {
                    info = info + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + " m\r\n";
                    info = info + "Q=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s Franco=" + Franco.ToString("0.##") + " m\r\n";
                }
            }
            else if (mode.drawmode == (int)ottViewMode.VerificaIdraulica)
            {
                info = info + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza + "%";
            }
            else if (mode.drawmode == (int)ottViewMode.VerificaSismica)
            {
                info = info + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza + "%";
            }
            return info;
        }
        public override string getIdroInfo()
        {
            // Reading V and h each rebuild the section through createSez.
            string info = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";
            return info;
        }
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // The base check runs first, and its failure is returned unchanged.
            zenlelixCheck oOggetto = base.getCheck(mode);
            if (!oOggetto.bResult) return oOggetto;

            // In verify mode only the slope is required; a zero slope would make every
            // flow-from-slope computation meaningless.
            if (mode == zenlelixObject.checkMode.verify && pendenza == 0) return zenlelixCheck.getFalse("Pendenza nulla");
            else if (mode == zenlelixObject.checkMode.chart)
            {
                // The rating chart also needs roughness. Reading K recomputes it from the
                // configured formula and stores it.
                if (K == 0) return zenlelixCheck.getFalse("Scabrezza non assegnata");
                else if (pendenza == 0) return zenlelixCheck.getFalse("Pendenza nulla");
                else return zenlelixCheck.getTrue();
            }
            else return zenlelixCheck.getTrue();
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            // The cast throws InvalidCastException if the source is not a zenlelixCanale. Beyond
            // the base fields, only the rainfall inputs Ac, Phi and Wp are copied.
            zenlelixCanale zenlelixObj2 = (zenlelixCanale)zenlelixObj;
            Ac = zenlelixObj2.Ac;
            Phi = zenlelixObj2.Phi;
            Wp = zenlelixObj2.Wp;
        }
        /// <summary>
        /// A channel declares no internal element types.
        /// </summary>
        public override List<int> getTipoElementiInterni()
        {
            List<int> lTypesInt = new List<int>();
            return lTypesInt;
        }
        public override object getDefaultClass(string tipo)
        {
            // Tells the type lookup which class of types a channel draws its Tipologia from.
            if (tipo.Equals("Tipologia")) return "Manufatti.canali";
            else return base.getDefaultClass(tipo);
        }
        /// <summary>
        /// Hides coordinate fields and the Origine/Recapito links from the property grid.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> sHide = new List<string>();
            sHide.AddRange(new string[] { "X", "Y", "Z", "XLog", "YLog", "ZLog", "CoordinateLog" });
            sHide.AddRange(new string[] { "Origine", "Recapito" });
            return sHide.ToArray();
        }
        public static zenlelixCanale add(zenlelixComponent component, string Name, point3D[] coords)
        {
            // The data row is created before setDefault and before any property is assigned.
            zenlelixCanale objModified = new zenlelixCanale(component);
            objModified.createDataRow();
            objModified.setDefault();
            // The requested name is used only if no other channel already has it; otherwise the
            // generated name from setDefault stays.
            if (null == component.getObject(objModified.zenlelixType(), "Nome", Name)) objModified.Nome = Name;

            objModified.saveCoords(coords);
            // Takes the Nome of the first type in the "Manufatti.canali" class as the starting
            // type.
            objModified.Tipologia = component.getFirstTipologia((int)ottDBtype.Canali, "Manufatti.canali").Nome;

            component.addNewObject(objModified);
            return objModified;
        }
        #endregion Inizializzazioni

        #region Azioni
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Base commands are kept, and a new dictionary is made when the base returns none.
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)ottObjectEvent.ShowCustomForm;
            ac.ot_type = zenlelixType();
            ac.objID = ID;
            ac.title = "Scala di Deflusso";
            ac.icon = (int)ottDrawIcons.icoCurvaIdr;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            // Dictionary.Add throws ArgumentException if the base already registered a command
            // with this title.
            commands.Add(ac.title, ac);

            return commands;
        }
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            // Only ShowColumns requests are changed. The else-if chain belongs to the inner if,
            // and view modes outside the listed ones leave columns as they were.
            if (ac.cmd == (int)ottObjectEvent.ShowColumns)
                if (ac.mode <= (int)ottViewMode.DesignMode)
                    ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                else if (ac.mode == (int)ottViewMode.VerificaIdraulica)
                    ac.columns = "Nome;Tipologia;dm;Utenze;Kp;Qn";
                else if (ac.mode == (int)ottViewMode.VerificaSismica)
                    ac.columns = "Nome;Tipologia;Ac;Phi;Wp";
                else if (ac.mode == (int)ottViewMode.VerificaStrutturale)
                    ac.columns = "Nome;Tipologia;Lunghezza;pendenza;Qo;V;Qmax;Gr;Verifica";
                else if (ac.mode == (int)ottViewMode.Calcolo)
                    ac.columns = "Nome;Tipologia;Lunghezza;pendenza;Qnt;Vmin";

            return ac;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a command title, and any title starting with
            // "Assegna" triggers the depth-assignment dialog.
            string title = component.getCommandKey(getCommands(), action);
            if (title.StartsWith("Assegna"))
            {
                if (null == coords) coords = loadCoords();
                if (null == territorio) territorio = (zenlelixTerritorio)getParent();
                double qSi = territorio.getZ(coords[0].x, coords[0].y, selneNor.core.uSdM.m, false);
                double qSf = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, selneNor.core.uSdM.m, false);
                // Depth below ground at each end is ground elevation minus vertex elevation. These
                // are offered as defaults in the two prompts.
                double QIni = qSi - coords[0].z;
                double QFin = qSf - coords[coords.Length - 1].z;
                string sQIni = QIni.ToString("0.##");
                string sQFin = QFin.ToString("0.##");

                sQIni = zenlelixActionCommand.getInputNumber(component, this, "Q iniziale", "", sQIni, 0);
                // An empty or cancelled input ends the action with true and leaves coordinates and
                // slope untouched.
                if (null == sQIni || sQIni.Equals("")) return true;
                sQFin = zenlelixActionCommand.getInputNumber(component, this, "Q finale", "", sQFin, 0);
                if (null == sQFin || sQFin.Equals("")) return true;
                    
                if (!sQIni.Equals("") && !sQFin.Equals(""))
                {
                    QIni = Convert.ToDouble(sQIni);
                    QFin = Convert.ToDouble(sQFin);
                    qSi = territorio.getZ(coords[0].x, coords[0].y, selneNor.core.uSdM.m, false);
                    double dummy = qSi - QIni;
                    // Slope in percent from the drop in depth over the length. For example, QIni
                    // 1.5 and QFin 1.0 over Lunghezza 50 give (1.5-1.0)/50*100 = 1%. With
                    // Lunghezza zero, the double division yields infinity or NaN.
                    pendenza = (QIni - QFin) / Lunghezza * 100;
                    // The start elevation becomes ground minus the entered depth. recalcQuote then
                    // spreads the slope so the last vertex ends at the entered QFin depth.
                    coords[0].z = dummy;
                    saveCoords(coords);
                    recalcQuote(dummy);
                    // Only a CAD view sender, recognised by its runtime type name, is asked to
                    // redraw.
                    if (sender.GetType().Name.Equals("pellelixCADView"))
                        redraw(((selneNor.IPellelixCADView)sender).getZenlelixDrawMode());
                }
                return true;
            }
            else if (action == (int)ottObjectEvent.UpdatedData)
                if (param3.Equals("pendenza"))
                {
                    coords = loadCoords();
                    if (null != coords) recalcQuote(coords[0].z);
                    return true;
                }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override double getZini()
        {
            // The network start elevation comes from a parser expression. Any exception during
            // resolution falls back to the base value.
            try { return zenlelixParser.resolveD(component, "ReteDeflusso.Zini"); }
            catch { return base.getZini(); }

        }
        public override void recalcQuote(double ZIni)
        {
            // With fewer than two vertices there is nothing to slope, so coordinates are left as
            // they are and not saved.
            if (null == coords) coords = loadCoords();

            if (coords.Length < 2) return;

            // Territory is re-fetched on each call, so ground elevations always come from the
            // component's current terrain.
            territorio = component.getTerritorio();

            double cx = coords[0].x;
            double cy = coords[0].y;

            coords[0].z = ZIni;

            double qSi = territorio.getZ(cx, cy, selneNor.core.uSdM.m, false);
            // Qi is the depth below ground at the start. Each later vertex keeps that depth
            // reduced by its distance times the slope.
            double Qi = qSi - ZIni;
            // i runs from 2 to Length as the one-based index getProg expects, while coords is
            // addressed with i-1.
            for (int i = 2; i <= coords.Length; i++)
            {
                double prog = zenlelixRappresentazioneMultiLinea.getProg(this, i, false);
                double X = coords[i - 1].x;
                double Y = coords[i - 1].y;
                double qSf = territorio.getZ(X, Y, selneNor.core.uSdM.m, false);
                double QNew = Qi - prog * pendenza / 100;
                // Example: start ground 100 and ZIni 98.5 give Qi 1.5. A vertex at prog 20 with
                // ground 99.8 and pendenza 1 gets QNew 1.5-0.2 = 1.3, so z = 99.8-1.3 = 98.5.
                coords[i - 1].z = qSf - QNew;
            }
            saveCoords(coords);
        }
        public override Boolean collegaAlPrecedente(zenlelixEMTrasporto precElem, Boolean bInverted)
        {
            // Returns false without changes when the previous element or either coordinate set is
            // missing.
            if (null == precElem) return false;
            
            precElem.coords = precElem.loadCoords();
            if (null == precElem.coords) return false;

            coords = loadCoords();
            if (null == coords) return false;
            // Only the first vertex takes the previous element's last elevation; later vertices
            // are not recomputed here.
            coords[0].z = precElem.coords[precElem.coords.Length - 1].z;

            saveCoords(coords);
            return true;
        }
        #endregion Azioni

        #region Verifica
        public override zenlelixVerifica getVerifica(int mode)
        {
            zenlelixVerificaIdraulica vIdr = null;   
            zenlelixVerificaStatica vStatica = null;
            
            // Any exception from the hydraulic check is swallowed, and the base result is returned
            // when no check object was produced.
            try
            {
                vIdr = getVerificaIdraulica(mode);
            }
            catch (Exception)
            {
            }
            
            if (null != vIdr && null != vStatica)
            {
                vIdr.status = vIdr.status + "-" + vStatica.status;
                return vIdr;
            }
            else if (null != vIdr) return vIdr;
            else if (null != vStatica) return vStatica;
            else return base.getVerifica(mode);
        }
        #endregion Verifica

        #region Località esterna dati
        public override Boolean canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "File di testo con canali|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Reads one channel per line, with fields separated by ';': name, then comma-separated x,y
        /// pairs, then the type, then optional pendenza, Ac, Phi, Wp and tr. Elevations are set by
        /// recalcQuote from the network start elevation. A line with fewer than three fields is
        /// skipped.
        /// </summary>
        public override Boolean loadExternalData(string filename)
        {
            double Zini = 0;
            territorio = component.getTerritorio();
            if (null == territorio) return false;

            // A failure to resolve the start elevation throws before the file is opened.
            Zini = zenlelixParser.resolveD(component, "ReteDeflusso.Zini");
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            try
            {
            string lineaTesto = file.ReadLine();
            // The first line is discarded as a header.
            lineaTesto = file.ReadLine();

            while (lineaTesto != null)
            {
                if (lineaTesto.StartsWith("#") || lineaTesto.Equals("") || lineaTesto.Trim().Equals(""))
                    lineaTesto = file.ReadLine();
                else
                {
                    string[] ss = lineaTesto.Split(new char[] { ';' });
                    if (ss.Length >= 3)
                    {
                        // Each new channel starts from the object component returns for this type
                        // and then gets a fresh row and defaults.
                        zenlelixCanale oggettoNuovo = (zenlelixCanale)component.getObject(zenlelixType());
                        oggettoNuovo.createDataRow();
                        oggettoNuovo.setDefault();
                        oggettoNuovo.Nome = ss[0];
                        string[] cc = ss[1].Split(new char[] { ',' });
                        // Fewer than two points or an odd count of numbers stops the whole import.
                        // Channels already added stay, and the method still returns true.
                        if (cc.Length < 4 || cc.Length % 2 != 0)
                        {
                            break;
                        }

                        //create collection of points3D
                        point3D[] coords = new point3D[cc.Length / 2];
                        int k = 0;
                        for (int j = 1; j <= cc.Length; j += 2)
                        {
                            // Coordinates use the invariant culture, so decimals need '.', and ','
                            // only separates numbers. For example, "0,0,10,0" gives points (0,0)
                            // and (10,0).
                            coords[k] = new point3D(Convert.ToDouble(cc[j - 1], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(cc[j], System.Globalization.CultureInfo.InvariantCulture));
                            k++;
                        }
                        oggettoNuovo.saveCoords(coords);
                        // A leading '?' means the rest is a search text for findTipologia;
                        // otherwise the text is taken as the exact type name.
                        if (ss[2].StartsWith("?"))
                        {
                            zenlelixTipologia resT = findTipologia(ss[2].Substring(1));
                            if (null != resT)
                                oggettoNuovo.setVar("Tipologia", resT.Nome);
                        }
                        else
                            oggettoNuovo.setVar("Tipologia", ss[2]);

                        if (null == oggettoNuovo.Tipologia) oggettoNuovo.setVar("Tipologia", component.getDefaultTipologia(oggettoNuovo.zenlelixType()));
                        // The optional numeric columns are parsed with the current culture, unlike
                        // the coordinates. A bad value throws, and the finally block still closes
                        // the file.
                        if (ss.Length >= 4) oggettoNuovo.pendenza = Convert.ToDouble(ss[3]);
                        if (ss.Length >= 5) oggettoNuovo.Ac = Convert.ToDouble(ss[4]);
                        if (ss.Length >= 6) oggettoNuovo.Phi = Convert.ToDouble(ss[5]);
                        if (ss.Length >= 7) oggettoNuovo.Wp = Convert.ToDouble(ss[6]);
                        if (ss.Length >= 8) oggettoNuovo.tr = Convert.ToInt32(ss[7]);
                        // The new points have no elevation yet, so recalcQuote assigns every
                        // vertex elevation before the channel is added.
                        oggettoNuovo.recalcQuote(Zini);
                        component.addNewObject(oggettoNuovo);
                    }
                    lineaTesto = file.ReadLine();
                }
            }
            }
            finally
            {
                file.Close();
            }
            return true;
        }
        #endregion Località esterna dati

        #region Grafica
        public override string[] getChartList()
        {
            return new string[] { "h-Q" };
        }
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            createSez();
            if (null == sez) return null;
            // The depth range of the rating curve is bounded by the section's total height.
            double tiranteMaxSez = sez.getHTot();

            zenlelixChartData oChartData = new zenlelixChartData();
            zenlelixSeriesDataChart oSeriesDH = null;
            // Any other chart mode returns chart data with no series.
            if (mode.mode == (int)ottChartType.curvaIdr)
            {
                oChartData.Title = "Scala Deflusso h-Q";
                oSeriesDH = new zenlelixSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", zenlelixChartType.Line);
                // Samples depth every 0.01 m. A 0.5 m section gives about 50 points, with flow
                // rounded to two decimals on the x axis and depth on the y axis.
                for (double h = .01; h <= tiranteMaxSez; h += .01)
                {
                    double dQ = sez.getQu(h, pendenza / 100);
                    oSeriesDH.addPoint(Math.Round(dQ, 2), h);
                }
                oChartData.addSeries(oSeriesDH);
            }
            return oChartData;
        }
        #endregion Grafica

        #region Calcolo
        public override double calc(object sender, string varname, double value)
        {
            // Only "Qo" opens the flow calculation, and the incoming value is returned unchanged,
            // so Qo itself is not set here.
            if (varname.Equals("Qo"))
            {
                selviRenPortataBacino calcQ = (selviRenPortataBacino)component.getObject((int)ottDBtype.CalcolazioneUdometrica);
                if (null != calcQ)
                {
                    calcQ.Descrizione = "Canale: " + Nome;
                    string Formula = zenlelixParser.resolve(component, "CalcoloReteDeflusso.FormulaQ");
                    calcQ.Metodo = Formula;
                    zenlelixObject oLinea = component.getObject((int)ottDBtype.CurveIDFLinee, 1);
                    if (oLinea != null)
                    {
                        // Rainfall curve parameters a and n come from the first curve line object
                        // when one exists.
                        calcQ.setVar("a", oLinea.getVarD("a"));
                        calcQ.setVar("n", oLinea.getVarD("n"));
                    }
                    // Ac is in hectares, and dividing by 100 gives square kilometres; for example,
                    // 250 ha becomes 2.5.
                    calcQ.setVar("Area", Ac / 100);
                    calcQ.setVar("Phi", Phi);
                    if (Formula.Equals("Giandotti"))
                    {
                        // The drop is length times slope. For example, lunghezza_calc 1250 m at
                        // pendenza_calc 2 gives H = 25 and L = 1.25 km.
                        calcQ.setVar("H", lunghezza_calc * pendenza_calc / 100);
                        calcQ.setVar("L", Math.Round(lunghezza_calc / 1000, 2));
                    }
                    else if (Formula.Equals("Ventura"))
                    {
                        calcQ.setVar("Im", pendenza_calc / 100);
                    }
                    else if (Formula.Equals("Pasini"))
                    {
                        calcQ.setVar("Im", pendenza_calc / 100);
                        calcQ.setVar("L", Math.Round(lunghezza_calc / 1000, 2));
                    }
                    else if (Formula.Equals("Kirpich"))
                    {
                        calcQ.setVar("Zmax", lunghezza_calc * pendenza_calc / 100);
                        calcQ.setVar("Zo", 0);
                        calcQ.setVar("L", Math.Round(lunghezza_calc / 1000, 2));
                    }
                    // Opens the edit form of the filled calculation object for the user to run.
                    zenlelixActionCommand.ShowDataEdit(component, this, calcQ.zenlelixType(), calcQ.ID);
                }
                return value;
            }
            else
                return value;
        }
        public override zenlelixVerificaIdraulica getVerificaIdraulica(int mode)
        {
            zenlelixVerificaIdraulica oCheck = new zenlelixVerificaIdraulica();
            double lmin = 0, vmax = 0;
            // Minimum freeboard and maximum velocity are read from the network calculation
            // settings.
            lmin = zenlelixParser.resolveD(component, "CalcoloReteDeflusso.Fmin");
            vmax = zenlelixParser.resolveD(component, "CalcoloReteDeflusso.Vmax");
            oCheck.Qp = Qo;
            oCheck.Qmax = calcQmax();
            // The check passes only with a nonzero design flow and enough freeboard. Reading
            // Franco rebuilds the section and recomputes h.
            oCheck.bResult = Franco >= lmin && oCheck.Qp != 0;
            // A zero flow is reported before the freeboard result. For example, Franco 0.15
            // against lmin 0.20 gives "Franco insufficiente: 0.15<0.2".
            if (oCheck.Qp == 0) oCheck.status = "Portata di progetto nulla"; 
            else if (oCheck.bResult) oCheck.status = "Verifica soddisfatta";
            else oCheck.status = "Franco insufficiente: " + Franco.ToString("0.##") + "<" + lmin.ToString("0.##");
            // Status text and Qmax are stored so the column views and the VerificaIdraulica
            // property can show them.
            setVarS("VerificaIdraulica", oCheck.status);
            setVarD("Qmax", oCheck.Qmax);
            return oCheck;
        }
        public override bool invalidateCalc(string name)
        {
            // A change reported under a name matching "Tipologia" invalidates earlier results,
            // because the section shape depends on the type.
            if (selneNor.core.ExtStrings.existsString(name, "Tipologia")) return true;
            return false;
        }
        public override Boolean recalc(string name)
        {
            // Every recalc except the "@init" pass recomputes the hydraulic values.
            if (!name.Equals("@init")) veridr();

            // Clears the component's calculated flag when the change invalidates results. The
            // method always returns true.
            if (component.bCalculate && invalidateCalc(name)) component.bCalculate = false;

            return true;
        }
        #endregion Calcolo

        #region Sezioni
        public void createSez()
        {
            // Rebuilds the section on every call from the current type shape and formula, so type
            // or setting changes take effect without extra steps.
            zenlelixForma2D F2d = getTipologia().Forma2D;
            string formula = zenlelixParser.resolve(component, "CalcoloReteDeflusso.Formula");
            selviRen.sezIdr.TipoFormulaPL TipoFormula = selviRen.sezIdr.getFormulaPL(formula);
            // K is stored first because the section constructors below read it.
            setVarD("K", getK(formula));
            // Reset before matching, so an unknown shape leaves null rather than the previous
            // section.
            sez = null;
            // Rectangular shapes match by prefix, while the other two shapes need an exact name.
            if (F2d.Tipo.StartsWith("Rettangolare"))
            {
                sez = new selviRen.sezRett("S", F2d.getLunghezza(selneNor.core.uSdM_L.m), F2d.getAltezza(selneNor.core.uSdM_L.m), 0, TipoFormula, K);
            }
            else if (F2d.Tipo.Equals("Trapezia"))
            {
                // The side inclination is passed as the tangent of the angle in degrees; for
                // example, 30° gives tan(0.5236) ≈ 0.577.
                sez = new selviRen.sezTrap("S", F2d.getLunghezza(selneNor.core.uSdM_L.m), F2d.getAltezza(selneNor.core.uSdM_L.m), Math.Tan(F2d.getInclinazione() * Math.PI / 180), TipoFormula, K);
            }
            else if (F2d.Tipo.Equals("Poligonale aperta"))
            {
                sez = new selviRen.sezGen("S", TipoFormula, K);
                ((selviRen.sezGen)sez).setCoords(F2d.Punti, 1);
            }
        }
        public double calcQmax()
        {
            createSez();
            double q = 0;
            try
            {
                // Capacity at the slope fraction. Any exception, including a null section, yields
                // 0.
                q = sez.getQuMax(pendenza / 100);
                return q;
            }
            catch { return 0; }
        }
        public void veridr()
        {
            // Stores all hydraulic results in one pass. An exception stops at the failing line,
            // and values stored before it are kept.
            createSez();
            try
            {
                setVarD("h", sez.gethu(Qo, pendenza_calc / 100));
                // h and hc here are read through their properties, which rebuild the section and
                // recompute them from Qo and pendenza.
                setVarD("V", sez.getVu(h, pendenza_calc / 100));
                setVarD("H", sez.getH(h, Qo));
                setVarD("Zita", sez.getZita(h));
                setVarD("Corda", sez.getCorda(h));
                setVarD("Chi", sez.getChi(h));
                setVarD("Sigma", sez.getSigma(h));
                setVarD("Ri", sez.getRi(h));
                setVarD("hc", sez.gethc(Qo));
                setVarD("Vc", sez.getVc(hc));
                setVarD("Qc", sez.getQc(h));
                setVarD("Froude", sez.getFr(h, pendenza_calc / 100));
                // Freeboard is the section's total height minus the flow depth.
                setVarD("Franco", sez.getHTot() - h);
                setVarD("Qmax", calcQmax());
            }
            catch
            {

            }
        }
        #endregion Sezioni
        #region proprietà

        public static string[] _ListofCategorie = null;
        /// <summary>
        /// Turns Categoria into a closed dropdown limited to the static category list.
        /// </summary>
        class objStringConverter : StringConverter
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
                // Only the Categoria property gets a list; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return (new TypeConverter.StandardValuesCollection(zenlelixCanale._ListofCategorie));
                else
                    return null;
            }
        }
        [Description("Categoria"), Category("A) Generale"), TypeConverter(typeof(objStringConverter)), RefKey((int)ottFileType.Categorie_, "CategoriaCanale.Descrizione")]
        public string Categoria
        {
            // "(non assegnato)" is returned when no category is stored; getTooltip checks for this
            // exact text.
            get { return getCheckString("Categoria", "(non assegnato)"); }
            set { setVar("Categoria", value); }
        }

        [SdM(uSdM.m, uSdM.ft), FilterColor(true), Description("Altezza della sezione"), Category("C) Geometria")]
        public double Altezza
        {
            get
            {
                zenlelixForma2D F2d = getTipologia().Forma2D;
                // Height is taken from the type's shape in metres and stored. Without a shape it
                // is 0.
                if (null != F2d) return setVarD("Altezza", F2d.getAltezza(selneNor.core.uSdM_L.m));
                else return setVarD("Altezza", 0);
            }
        }

        [FilterColor(true), Editor(typeof(pellelixCalcObjectEditor), typeof(UITypeEditor)), TypeConverter(typeof(selneNorDoubleConverter)), Position(1, 1), SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata di progetto")]
        [Category("D) Caratteristiche idrauliche")]
        public double Qo
        {
            // Stored design flow, the single input from which h, V, Franco and the check are
            // derived.
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }
        [FilterColor(true), TypeConverter(typeof(selneNorDoubleConverter)), Position(-1, -1), SdM(uSdM.m_sec, uSdM.m_sec), Range("[0;20]"), Description("Velocità")]
        [Category("D) Caratteristiche idrauliche")]
        public double V
        {
            get
            {
                // The getter recomputes and stores V on every read, so a value assigned through
                // the setter is replaced on the next read.
                createSez();
                if (null != sez)
                    return setVarD("V", sez.getVu(h, pendenza / 100));
                else
                    return setVarD("V", 0);
            }
            set { setVarRange("V", value); }
        }

        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia"), Category("D.1) Verifica Idraulica"), Position(-1, -1)]
        public double K
        {
            // Recomputed and stored on every read from the configured resistance formula.
            get { return setVarD("K", getK(zenlelixParser.resolve(component, "CalcoloReteDeflusso.Formula"))); }
        }

        [FilterColor(true), TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Capacità idraulica massima"), Category("D) Caratteristiche idrauliche"), Position(-1, -1)]
        public double Qmax
        {
            get
            {
                double d = calcQmax();

                return setVarD("Qmax", d);
            }
        }

        #region Verifica idraulica
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Tirante idrico"), Category("D.1) Verifica Idraulica"), Position(-1, -1)]
        public double h
        {
            get
            {
                // Normal depth for Qo at the slope fraction, or 0 when no section can be built.
                createSez();
                if (null != sez)
                    return setVarD("h", sez.gethu(Qo, pendenza / 100));
                else
                    return setVarD("h", 0);
            }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Carico totale"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double H
        {
            // Unlike h, V and Franco, this getter and those below it lack a null guard, so an
            // unsupported shape raises NullReferenceException when they are read.
            get { createSez(); return setVarD("H", sez.getHTot()); }
        }

        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Corda"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Corda
        {
            get { createSez(); return setVarD("Corda", sez.getCorda(h)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Perimetro bagnato"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Chi
        {
            get { createSez(); return setVarD("Chi", sez.getChi(h)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Superficie bagnata"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Sigma
        {
            get { createSez(); return setVarD("Sigma", sez.getSigma(h)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Raggio idraulico"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Ri
        {
            get { createSez(); return setVarD("Ri", sez.getRi(h)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Tirante critico"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double hc
        {
            get
            {
                createSez();
                // Critical depth for the design flow; Vc is derived from it.
                return setVarD("hc", sez.gethc(Qo));
            }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Velocità critica"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Vc
        {
            get { createSez(); return setVarD("Vc", sez.getVc(hc)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Numero di Froude"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Froude
        {
            get { createSez(); return setVarD("Froude", sez.getFr(h, pendenza / 100)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Zita"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Zita
        {
            get { createSez(); return setVarD("Zita", sez.getZita(h)); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.mc_sec, uSdM.mc_sec), Description("Portata di stato critico"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Qc
        {
            get { createSez(); return setVarD("Qc", sez.getQc(h)); }
        }
        [FilterColor(true), TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.m, uSdM.ft), Description("Franco"), Category("D.1) Verifica Idraulica"), Position(-1, -1)]
        public double Franco
        {
            get
            {
                createSez();
                if (null != sez)
                    return setVarD("Franco", sez.getHTot() - h);
                else
                    return setVarD("Franco", 0);
            }
        }
        [Description("Verifica idraulica"), Category("D.1) Verifica Idraulica"), Position(-1, -1)]
        public string VerificaIdraulica
        {
            // Holds the status text last written by getVerificaIdraulica.
            get { return getVarS("VerificaIdraulica"); }
        }
        /// <summary>
        /// This property and the next five only read stored values; nothing in this class writes
        /// them.
        /// </summary>
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Coefficiente udometrico [l/s/ha]"), Category("D.1) Verifica Idraulica"), Position(-1, -1), DisplayName("Coeff.udometrico")]
        public double u
        {
            get { return getVarD("u"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.min, uSdM.min), Description("Tempo di corrivazione"), Category("D.1) Verifica Idraulica"), Position(-1, -1), DisplayName("Tempo di corrivazione")]
        public double tc
        {
            get { return getVarD("tc"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Intensità di pioggia"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double intensità
        {
            get { return getVarD("intensità"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Area colante totale"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double SumAc
        {
            get { return getVarD("SumAc"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Phi medio"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double AvgPhi
        {
            get { return getVarD("AvgPhi"); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Description("Volume proprio della rete"), Category("D.1) Verifica Idraulica"), Position(-1, -1), Browsable(false)]
        public double Wo
        {
            get { return getVarD("Wo"); }
        }
        #endregion Verifica idraulica

        [FilterColor(true), TypeConverter(typeof(selneNorDoubleConverter)), SdM(uSdM.ha, uSdM.ha), Range("[0;100]"), DisplayName("Area colante"), Description("Area colante"), Category(catDatiQPioggia), Position(-1, -1), Decimal(2)]
        public double Ac
        {
            // Area in hectares, limited to 0–100. calc divides it by 100 before passing it on.
            get { return getVarD("Ac"); }
            set { setVarRange("Ac", value); }
        }
        [FilterColor(true), TypeConverter(typeof(selneNorDoubleConverter)), Range("[0;1]"), DisplayName("Coeff.di afflusso"), Description("Coefficiente di afflusso medio"), Category(catDatiQPioggia), Position(-1, -1)]
        public double Phi
        {
            // Runoff coefficient, limited to 0–1 by setVarRange.
            get { return getVarD("Phi"); }
            set { setVarRange("Phi", value); }
        }
        [TypeConverter(typeof(selneNorDoubleConverter)), Range("[0;100]"), DisplayName("Volume piccoli invasi"), Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli"), Category(catDatiQPioggia), Position(-1, -1)]
        public double Wp
        {
            get { return getVarD("Wp"); }
            set { setVarRange("Wp", value); }
        }
        [Range("[0;60]"), DisplayName("Tempo di ruscellamento"), Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione"), Category(catDatiQPioggia), Position(-1, -1)]
        public int tr
        {
            // Whole minutes, limited to 0–60. The import reads it from the eighth field.
            get { return getVarI("tr"); }
            set { setVarRange("tr", value); }
        }
        #endregion proprietà

        public override point3D[] drawSezione(zenlelixDrawMode mode, zenlelixRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
        {
            // Adds nothing to the base section drawing.
            return base.drawSezione(mode, rif, Prog, Qp_asse, terreno);
        }
    }
}
