/*
 * Models a uniform-flow check for an open channel section. Slope, formula, water depth and flow
 * are stored as variables, and a section calculator sez, assigned by createSez, turns them into
 * derived hydraulic values. recalc works in either direction: it computes flow from depth when the
 * depth or type changed, and depth from flow otherwise, then updateUniforme fills the uniform-flow
 * quantities. The same section drives a depth-flow chart, a rating table written to data set 3196,
 * and a CAD drawing of the profile with its water line and a text block. createSez,
 * checkChangeTipologia and the onChange hooks are virtual and do little or nothing here.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using selneNor.core;

namespace selneNor
{
    public class csiVerIdrUniformePeloLibero : csiObject
    {
        //
        // categorie
        public const string catGenerale = "A) Generale";
        public const string catSezione = "B) Sezione";
        public const string catTratto = "C) Tratto";
        public const string catVerifica = "D) Verifica";
        public const string catMotoUniforme = "E) Moto uniforme";
        //
        // istanza calcolatore
        public selviRen.sezIdr sez = null;
        //
        // costruttori
        public csiVerIdrUniformePeloLibero(csiComponent component) : base(component, 0) { }
        public csiVerIdrUniformePeloLibero(csiComponent component, int index) : base(component, index) { }
        public override void setDefault()
        {
            base.setDefault();
            // Values are first taken from the component's object of this type. Then the name, the
            // first formula of the list and a slope of 1 % override them.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
            Formula = selviRen.DefNet._ListofFormula[0];
            Pendenza = 1.0;
        }
        // restituisce true se puo' essere, creato, copiato ecc. solo in un esemplare nel progetto
        public override bool isSingle()
        {
            // Single-instance only when the model extension contains "hydrocalc" or "mapps".
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) return true;
            else return false;
        }
        public override bool extendedProperties()
        {
            return false;
        }
        // restituisce la modalita' di visibilita' per gli archivi della classe
        public override int getArchivioMode(string key)
        {
            // The archive visibility mode is the same for every key and comes from the component's
            // dbmTipologie setting.
            return component.dbmTipologie;
        }
        // verifiche
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                // On insert, the name must not already be used by another object of this type and
                // must not be empty; the uniqueness count is checked first.
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            else if (mode == checkMode.verify) { if (Pendenza == 0) return csiCheck.getFalse("Pendenza nulla"); }
            else if (mode == checkMode.chart)
            {
                // In chart mode, as in verify mode, a zero slope is rejected before any flow is
                // evaluated.
                if (Pendenza == 0) return csiCheck.getFalse("Pendenza nulla");
                return csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        // effettua copia
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // 
            csiVerIdrUniformePeloLibero obj = (csiVerIdrUniformePeloLibero)csiObj;
            Link = obj.Link;
            // utente
            Nome = obj.Nome;
            // Tipologia is assigned through its setter, which stores the value only when
            // checkChangeTipologia accepts it. Formula's setter also calls onChangeScabrezza.
            Tipologia = obj.Tipologia;
            Formula = obj.Formula;
            Pendenza = obj.Pendenza;
            h = obj.h;
            Q = obj.Q;
        }
        /// <summary>
        /// The rating table is rebuilt before printing, so the printed data reflect the current
        /// section and slope.
        /// </summary>
        public override string printObject(int mode) {
            //
            // calcola la scala di deflusso
            calcola_scala_deflusso();
            //
            // printa
            return base.printObject(mode);
        }
        /// <summary>
        /// For Tipologia, a selection list over the component's "tipologie" base is opened. The
        /// chosen type's name is returned, or "(non assegnato)" when nothing is chosen. Any other
        /// variable keeps the value passed in.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Tipologia"))
            {
                csiTipologia tpg = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, "", true);
                if (!object.Equals(tpg, null)) return tpg.Nome;
                else return "(non assegnato)";
            }
            else return value;
        }
        // nasconde proprieta'
        public override string[] getHideProperties()
        {
            List<string> hide = new List<string>();
            // The Tipologia property is hidden for models whose extension contains "hydrocalc" or
            // "mapps".
            if (component.getModelExt().Contains("hydrocalc") || component.getModelExt().Contains("mapps")) hide.Add("Tipologia");
            return hide.ToArray();
        }
        // restituisce un elenco dei dati per le quali e' possibile produrre grafici
        public override string[] getChartList()
        {
            return new string[] { "h-Q" };
        }
        // restiusce i dati di un grafico
        public override csiChartData getChartData(csiChartMode mode)
        {
            // The section is rebuilt before charting, and a null section yields no chart.
            createSez();
            if (object.Equals(sez, null)) return null;
            //
            double hTot = sez.getHTot();
            csiChartData data = new csiChartData();
            csiSeriesDataChart sdata = null;
            // Only mode 1 adds a series; other modes return a data object with no series.
            if (mode.mode == 1)
            {
                data.Title = "Scala Deflusso h-Q";
                sdata = new csiSeriesDataChart("Q-h", "Q[mc/s]", "h/H", csiChartType.Line);
                // Depths are sampled every 0.01 m from 0.01 up to the section height, truncated to
                // a whole number of steps; for hTot = 1.0 the loop yields 100 points. Each point
                // plots the rounded flow against the relative depth h/hTot. The slope in percent
                // is divided by 100 to give a gradient.
                for (int i = (int)(hTot / 0.01), cnt = 1; cnt <= i; cnt++)
                {
                    // Rounding to four decimals keeps each depth at a clean multiple of 0.01.
                    double h = Math.Round(cnt * 0.01, 4);
                    double Q = sez.getQu(h, Pendenza / 100.0);
                    sdata.addPoint(Math.Round(Q, 4), h / hTot);
                }
                data.addSeries(sdata);
            }
            return data;
        }
        // comandi contestuali
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base commands are extended, and a null result from the base starts an empty
            // dictionary. Commands are keyed by title; ExecuteAction later finds the table command
            // by looking for "Tabella" in that key.
            Dictionary<string, csiActionCommand> dctCommands = base.getCommands();
            if (object.Equals(dctCommands, null)) dctCommands = new Dictionary<string, csiActionCommand>();
            // grafico
            csiActionCommand ac = new csiActionCommand(component, this);
            ac.cmd = 12;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Scala di Deflusso - Grafico";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            dctCommands.Add(ac.title, ac);
            //
            // tabelle
            ac = new csiActionCommand(component, this);
            // The table command number is one more than the number of commands already present, so
            // it depends on how many the base class returns plus the chart command.
            ac.cmd = dctCommands.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Scala di Deflusso - Tabella";
            ac.icon = 345;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            dctCommands.Add(ac.title, ac);
            //
            // verifiche
            ac = new csiActionCommand(component, this);
            // Command 1 in mode 2 opens the read-only verification list.
            ac.cmd = 1;
            ac.bRO = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.mode = 2;
            ac.title = "Verifiche";
            ac.menu_group = "Verifiche";
            ac.icon = getIcon(0);
            ac.bDataListView = true;
            ac.bNoObjAction = true;  // visibile se nessun oggetto e' selezionato
            ac.bListAction = true;   // visibile nella lista generale
            dctCommands.Add(ac.title, ac);
            //
            // disegna
            if (!component.getModelExt().Contains("hydrocalc"))
            {
                // The drawing command is added only when the model extension does not contain
                // "hydrocalc".
                ac = new csiActionCommand(component, this);
                ac.cmd = 5; // draw
                ac.ot_type = csiType();
                ac.objID = ID;
                ac.icon = 1058;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.title = "Disegna";
                dctCommands.Add(ac.title, ac);
            }

            return dctCommands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // cerca la chiave
            string key = component.getCommandKey(getCommands(), action);
            // The table command is matched by a substring of its title key.
            if (key.Contains("Tabella"))
            {
                // The rating table is refreshed first. Any exception while computing it is
                // swallowed, so the list editor for data set 3196 still opens and shows whatever
                // rows exist.
                try
                {
                    // aggiorno i dati della scala di deflusso
                    calcola_scala_deflusso();
                }
                catch { };
                csiActionCommand.ShowListEditor(component, this, 3196, "Scala di deflusso", true);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // membri istanza
        public virtual void createSez() { }
        //
        // salva i calcoli in sez
        public void saveSez()
        {
            double val = 0;
            //
            val = Corda;
            val = Chi;
            val = Ri;
            val = Sigma;
            val = Qc;
            val = hc;
            val = Vc;
            val = Zita;
            val = Froude;
            val = Franco;
            val = Gr;
            val = Ht;
        }
        // restituisce il coefficiente di scabrezza di una data formula
        public virtual double getScabrezza(string _formula)
        {
            // The roughness is read from the selected type's parameter matching the formula name
            // exactly. The default roughness for the formula is used instead when no type is
            // found, when the formula is not one of the five listed, or when the parameter is 0.
            double val = 0;
            //
            csiTipologia ts = component.getTipologia(Tipologia, true);
            if (!object.Equals(ts, null))
            {
                if (_formula.Equals("Gauckler-Strickler"))
                    val = ts.getParameter("Kgs");
                else if (_formula.Equals("Manning-Strickler"))
                    val = ts.getParameter("Kms");
                else if (_formula.Equals("Chezy-Bazin"))
                    val = ts.getParameter("Kcb");
                else if (_formula.Equals("Chezy-Kutter"))
                    val = ts.getParameter("Kck");
                else if (_formula.Equals("Colebook-White"))
                    val = ts.getParameter("Kcw");
            }
            if (val == 0)
                val = selviRen.DefNet.getDefaultScabrezza(_formula);
            return val;
        }
        // offre l'opportunita' di controllare la tipologia
        public virtual bool checkChangeTipologia(string newTipologia)
        {
            // Returns false here, so assignments through the Tipologia property are ignored unless
            // a derived class overrides this check.
            return false;
        }
        // offre l'opportunita' di controllare il tirante
        public virtual bool checkChangeTirante(double newTirante)
        {
            // A depth is accepted only between 0 and the stored Htot inclusive; Htot is the value
            // last written by recalc.
            if (newTirante >= 0 && newTirante <= Htot) return true;
            else return false;
        }
        // e' stata cambiata la tipologia
        public virtual void onChangeTipologia()
        {

        }
        // e' cambiata la scabrezza
        public virtual void onChangeScabrezza()
        {

        }
        // e' cambiata la geometria della sezione
        public virtual void onChangeGeometria()
        {
            // The type is cleared by writing "(non assegnato)" straight into the variable,
            // bypassing the Tipologia setter and its check.
            setVar("Tipologia", "(non assegnato)");
        }
        // calcoli
        public void resetCalc()
        {
            // Called after a failed calculation to zero the velocity and the maximum flow.
            setVar("V", 0);
            setVar("Qmax", 0);
        }
        // ricalcola
        public override bool recalc(string name)
        {
            //
            // crea la sezione
            createSez();
            //
            // aggiorna dati di base
            setVar("Htot", sez.getHTot());
            // createSez must have assigned sez before this point. Htot and the maximum uniform
            // flow are refreshed on every call, before the branch, so they stay current even when
            // no depth is computed. The names "h", "Tipologia" and "@test" compute Q from h; any
            // other name computes h from Q. A slope of 1.0 % reaches the section as 0.01.
            setVar("Qmax", sez.getQuMax(Pendenza / 100.0));
            //
            //
            if (name.Equals("h") || name.Equals("Tipologia") || name.Equals("@test"))
            {
                //
                // cambiato tirante -> calcola la portata
                try { setVar("Q", sez.getQu(h, Pendenza / 100.0)); updateUniforme(); }
                catch { Q = 0; resetCalc(); }
            }
            else
            {
                //
                // cambiata la portata -> calcola tiranti
                if (Q <= 0) return true;
                // A zero or negative flow leaves h and the other results as they were; otherwise h
                // is solved from Q. In both branches, an exception sets Q to 0 and clears V and
                // Qmax, leaving the other results unchanged.
                try { setVar("h", sez.gethu(Q, Pendenza / 100.0)); updateUniforme(); }
                catch { Q = 0; resetCalc(); }
            }
            return true;
        }
        //
        // aggiorna la sezione di moto uniforme
        public void updateUniforme()
        {
            //
            setVar("Sigma", sez.getSigma(h));
            setVar("Chi", sez.getChi(h));
            setVar("Corda", sez.getCorda(h));
            setVar("Ri", sez.getRi(h));
            // hc is stored before Vc is computed because Vc reads it back through the hc property.
            // Swapping these two lines would use the previous critical depth.
            setVar("hc", sez.gethc(Q));
            setVar("Vc", sez.getVc(hc));
            setVar("Froude", sez.getFr(h, Pendenza / 100.0));
            setVar("Zita", sez.getZita(h));
            setVar("Qc", sez.getQc(h));
            // Gr is the filling ratio in percent and Franco the height left above the water. For h
            // = 0.3 in a section 0.6 high, Gr = 50 and Franco = 0.3.
            setVar("Gr", h / sez.getHTot() * 100.0);
            setVar("Franco", sez.getHTot() - h);
            // Velocity is computed only for a positive slope; otherwise it is stored as 0.
            if (!object.Equals(sez, null) && Pendenza > 0) setVar("V", sez.getVu(h, Pendenza / 100.0));
            else setVar("V", 0);
            //
            setVar("Ht", sez.getH(h, Q));
        }
        //
        // calcola i dati della scala di deflusso
        public void calcola_scala_deflusso()
        {
            //
            // prende la sezione
            component.clearData(3196);
            // Data set 3196 is cleared first, so repeated runs do not pile up rows. The section is
            // built only if none exists yet, and it is handed to csiVerIdrData through a static
            // field shared by all rows.
            if (object.Equals(sez, null)) createSez(); 
            double cnt = 0.1;
            csiVerIdrData.sez = sez;
            // Depths step by 0.1 from 0.1 while not above the section height, and each depth adds
            // one row with its uniform flow at the current slope. A section lower than 0.1
            // produces no rows.
            for (double h = cnt; h <= sez.getHTot(); h += cnt)
            {
                double Q = sez.getQu(h, Pendenza / 100.0);
                csiVerIdrData data = csiVerIdrData.add(component, h, Q, Pendenza);
            }

        }
        // converter
        #region "converter"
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
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Offers an exclusive dropdown of the open-channel formula list, only for the
                // Formula property.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                    return new StandardValuesCollection(selviRen.DefNet._ListofFormula);
                else return null;
            }
        }
        #endregion
        // proprieta personalizzate
        #region "Custom Properties"
        [Description("Nome della verifica")]
        [Category(catGenerale)]
        [Position(1, 1)]
        public string Nome
        {
            get { return this.getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Tipologia dell'elemento")]
        [Category(catSezione)]
        [Position(-1, 1)]
        public string Tipologia
        {
            get { return this.getVarS("Tipologia"); }
            set {
                // Empty values are ignored. Otherwise the value is stored only when
                // checkChangeTipologia allows it, and onChangeTipologia runs after the store.
                if (!value.Equals("") && checkChangeTipologia(value))
                {
                    setVar("Tipologia", value);
                    // chiamata evento
                    onChangeTipologia();
                }
            }
        }
        [Description("Formula di calcolo")]
        [Category(catTratto)]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter")]
        public string Formula
        {
            // Falls back to the first formula of the list when none is stored.
            get { return this.getCheckString("Formula", selviRen.DefNet._ListofFormula[0]); }
            // Every formula change calls onChangeScabrezza after the new name is stored.
            set { setVar("Formula", value); onChangeScabrezza(); }
        }
        [DisplayName("Altezza totale"), Description("Altezza totale della sezione")]
        [Category(catSezione)]
        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Htot
        {
            // Htot and Qmax are read-only here; recalc writes them.
            get { return this.getVarD("Htot"); }
        }
        [Description("Portata massima")]
        [Category(catTratto)]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qmax
        {
            get { return this.getVarD("Qmax"); }
        }
        [Description("Pendenza [%]")]
        [Category(catTratto)]
        [Range("[0.01;100]")]
        [Position(-1, 1)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set
            {
                // Values outside [0.01;100] percent are not stored; the range is shown and the
                // previous slope is kept.
                if (checkRange("Pendenza", value)) setVar("Pendenza", value);
                else showRange("Pendenza");
            }
        }
        [DisplayName("Tirante idrico"), Description("Tirante idrico")]
        [Category(catVerifica)]
        [SdM(uSdM.m, uSdM.yd)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double h
        {
            get { return this.getVarD("h"); }
            set
            {
                // Depths rejected by checkChangeTirante are dropped without a message.
                if (checkChangeTirante(value)) setVar("h", value);
            }
        }
        [DisplayName("Portata"), Description("Portata")]
        [Category(catVerifica)]
        [Decimal(4)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        public double Q
        {
            get { return this.getVarD("Q"); }
            set { setVar("Q", value); }
        }
        [Description("Corda")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Corda
        {
            // These uniform-flow results are hidden from the property grid and written by
            // updateUniforme.
            get { return this.getVarD("Corda"); }
        }
        [Description("Perimetro bagnato")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Chi
        {
            get { return this.getVarD("Chi"); }
        }
        [Description("Superficie bagnata")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Sigma
        {
            get { return this.getVarD("Sigma"); }
        }
        [Description("Raggio idraulico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Ri
        {
            get { return this.getVarD("Ri"); }
        }
        [Description("Tirante critico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double hc
        {
            get { return this.getVarD("hc"); }
        }
        [Description("Velocità critica")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Vc
        {
            get { return this.getVarD("Vc"); }
        }
        [Description("Numero di Froude")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double Froude
        {
            get { return this.getVarD("Froude"); }
        }
        [Description("Zita")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Zita
        {
            get { return this.getVarD("Zita"); }
        }
        [Description("Portata di stato critico")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Browsable(false)]
        public double Qc
        {
            get { return this.getVarD("Qc"); }
        }
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double Gr
        {
            get { return this.getVarD("Gr"); }
        }
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double Franco
        {
            get { return this.getVarD("Franco"); }
        }
        [DisplayName("Velocità"), Description("Velocità")]
        [Category(catVerifica)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        public double V
        {
            // Unlike the other results, V is shown in the grid; resetCalc zeroes it after a failed
            // calculation.
            get { return this.getVarD("V"); }
        }
        [Description("H totale")]
        [Category(catMotoUniforme)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        [Browsable(false)]
        public double Ht
        {
            get { return this.getVarD("Ht"); }
        }
        #endregion
        // disegno
        public override void draw(csiDrawMode mode)
        {
            // crea sezione
            createSez();

            // Nothing is drawn when createSez leaves no section.
            if (object.Equals(sez, null)) return;
            //
            // disegna
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            // The section is drawn on its own layer. The previous layer name is saved here and
            // restored at the end.
            String _save = mode.cadView.changeLayer(getLayerName(mode));
            //
            // imposta il link
            mode.cadView.setLink(csiType(), ID);
            mode.cadView.setTooltip("Sezione");
            //
            // disegna la sezione
            point2D[] p = sez.getPoints();
            if (!object.Equals(p, null))
            {
                // The outline is an open polyline. The water line is drawn only if the section
                // also returns chord points for the current depth, and the colour is set back to
                // foreground afterwards.
                mode.cadView.addPolyline(csiColor.foreground, "", p, false);
                //
                // disegna la corda
                p = sez.getCordaPoints(h);
                if (!object.Equals(p, null))
                {
                    mode.cadView.setTooltip("Pelo libero h=" + h.ToString("0.##"));
                    mode.cadView.setColor(csiColor.acqua);
                    mode.cadView.addLine(p[0].x, p[0].y, p[1].x, p[1].y);
                    mode.cadView.setColor(csiColor.foreground);
                }
            }
            // 
            // testo dati
            double Wmax = sez.getCordaMax();
            double Htot = sez.getHTot();
            // The text block starts 0.1 above the section top, with a character height of 0.02.
            drawDati(mode.cadView, 0, Htot + 0.1, 0.02);
            mode.cadView.changeLayer(_save);

        }
        /// <summary>
        /// Each line sits two character heights below the previous one, so with hCar = 0.02 the
        /// lines are 0.04 apart. Area and velocity are added only for a positive depth. The slope
        /// is printed as a gradient, so 1.0 % appears as 0.0100.
        /// </summary>
        public void drawDati(csiShape2D shape, double x, double y, double hCar)
        {
            shape.addText(x, y, "Nome: " + Nome, hCar, 0, "");
            shape.addText(x, y - 2 * hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - 4 * hCar, "h[m]= " + h.ToString("0.00"), hCar, 0, "");
            shape.addText(x, y - 6 * hCar, "J[m/m]= " + (Pendenza / 100.0).ToString("0.0000"), hCar, 0, "");
            if (h > 0)
            {
                shape.addText(x, y - 8 * hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar, 0, "");
                shape.addText(x, y - 10 * hCar, "V[m/s]= " + sez.getVu(h, Pendenza / 100.0).ToString("0.00"), hCar, 0, "");
            }
        }
        /// <summary>
        /// Writes the same text block to an IEdsCADView instead of a csiShape2D.
        /// </summary>
        public void drawDati(IEdsCADView cadview, double x, double y, double hCar)
        {
            cadview.addText(x, y, "Nome: " + Nome, hCar);
            cadview.addText(x, y - 2 * hCar, "Q[mc/s]= " + Q.ToString("0.00"), hCar);
            cadview.addText(x, y - 4 * hCar, "h[m]= " + h.ToString("0.00"), hCar);
            cadview.addText(x, y - 6 * hCar, "J[m/m]= " + (Pendenza / 100.0).ToString("0.0000"), hCar);
            if (h > 0)
            {
                cadview.addText(x, y - 8 * hCar, "A[mq]= " + sez.getSigma(h).ToString("0.00"), hCar);
                cadview.addText(x, y - 10 * hCar, "V[m/s]= " + sez.getVu(h, Pendenza / 100.0).ToString("0.00"), hCar);
            }
        }
    }
}
