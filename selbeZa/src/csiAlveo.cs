/*
 * Holds a network element stored as a polyline, with a slope (pendenza as a percentage) and a
 * section type (Tipologia), and computes its hydraulic values from the design discharge Qo.
 * createSez turns the tipologia's 2D shape and the CalcoloReteDeflusso.Formula setting into a
 * sezIdr section. Almost every hydraulic getter rebuilds that section, computes through it and
 * stores the result with setVarD. veridr fills all derived values at once, and
 * getVerificaIdraulica compares the freeboard with the configured minimum. recalcQuote sets point
 * elevations from the shared static csiEMTrasporto.territorio. Objects can also be created by add,
 * imported by loadExternalData, or edited with the quote-assignment command in ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using selbeZa;

namespace selbeZa
{
    [Json(true)]
    public class csiAlveo : csiEMTFluido
    {
        private const string catDatiQPioggia = "D) Dati portata di pioggia";
        private const string catVerIdr = "V) Verifica Idraulica";


        /// <summary>
        /// Static list shared by all instances. objStringConverter offers it as the only allowed
        /// values of a property named Categoria, so it must be filled before such a list is shown.
        /// </summary>
        public static string[] _ListofCategorie;

        /// <summary>
        /// Section built by createSez. When no tipologia is found, createSez leaves it as it was,
        /// so it may be null or come from an earlier build.
        /// </summary>
        public sezIdr sez = null;

        /// <summary>
        /// Exclusive standard values restrict Categoria to the list; for any other property no
        /// standard values are returned.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new StandardValuesCollection(_ListofCategorie);
                else
                    return null;
            }
        }

        //costruttore
        public csiAlveo(csiComponent component) :
            base(component)
        {
        }

        public csiAlveo(csiComponent component, int index) :
            base(component, index)
        {
            this.init();
        }

        public csiAlveo(csiComponent component, int index, Boolean bInit) :
            base(component, index)
        {
            //inizializzazione
            if (bInit == true)
                this.init();
        }

        //inizializza l'oggetto
        public override void init()
        {
            base.init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the fields that copyFrom handles from the component's object of this type,
            // then replaces Nome with the next generated name.
            this.copyFrom(this.component.getObject(this.csiType()));
            this.Nome = this.component.getNextName(this.csiType(), "");
        }

        public override string objectName()
        {
            return "Alveo";
        }

        public override string objectListName()
        {
            return "Alvei";
        }

        public override int csiType()
        {
            return 254;
        }

        /// <summary>
        /// Modes 1 to 5 select different icons, and any other mode falls back to the mode 1 icon.
        /// </summary>
        public override int getIcon(int mode)
        {
            switch (mode)
            {
                case 1:
                    return 1220;
                case 2:
                    return 1106;
                case 3:
                    return 1107;
                case 4:
                    return 1105;
                case 5:
                    return 1108;
            }

            return 1220;
        }

        /// <summary>
        /// Subtracts the territory origin from each point in place, so the caller's array is
        /// changed. For example, origin (1000,2000) turns (1050,2030) into (50,30).
        /// csiEMTrasporto.territorio must already be set. Name is applied only if no existing
        /// object of this type has it; otherwise the name from setDefault stays.
        /// </summary>
        public static csiAlveo add(csiComponent component, string Name, point3D[] coords)
        {
            double dx = csiEMTrasporto.territorio.getX();
            double dy = csiEMTrasporto.territorio.getY();

            csiAlveo alveo = new csiAlveo(component);
            alveo.createDataRow();
            alveo.setDefault();
            if (component.getObject(alveo.csiType(), "Nome", Name) == null)
                alveo.Nome = Name;
            for (int i = 0; i < coords.Length; i++)
            {
                coords[i].x = coords[i].x - dx;
                coords[i].y = coords[i].y - dy;
            }
            alveo.saveCoords(0, coords);
            // Takes the name of the first type 254 tipologia found for Sagoma.trapezia.
            alveo.Tipologia = component.getFirstTipologia(254, "Sagoma.trapezia").Nome;
            component.addNewObject(alveo);

            return alveo;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string ToolTip = objectName() + " " + Nome + "\n";
            ToolTip = objectName() + " " + Nome + " \n";

            // Draw modes 0 and 1 show type, length and slope, unless the view mode is Verifica
            // idraulica, in which case they show Qo, V and Franco. Mode 2 shows type, length and
            // slope, and mode 3 adds the section size for Polilinea shapes. Higher modes show only
            // the name line.
            if (mode.drawmode <= 1)
            {
                if (!mode.viewmodeName.Equals("Verifica idraulica"))
                {
                    csiTipologia tipologia = getTipologia();
                    // Reading Lunghezza and pendenza here does not build the section; only the
                    // hydraulic branch triggers createSez through V and Franco.
                    ToolTip = ToolTip + Tipologia + "\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                    if (tipologia != null)
                    {
                        if (tipologia.Forma2D.Equals("Poligonale"))
                            ToolTip = ToolTip + "\nSagoma " + tipologia.Forma2D.getLunghezza(uSdM_L.m).ToString() + "x" + tipologia.Forma2D.getLarghezza(uSdM_L.m).ToString();
                    }
                }
                else if (mode.viewmodeName.Equals("Verifica idraulica"))
                {
                    ToolTip = ToolTip + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + " m\r\nQ=" + Qo.ToString("0.##") +
                        "mc/s V=" + V.ToString("0.##") + "m/s Franco=" + Franco.ToString("0.##") + " m\r\n";
                }
            }
            else if (mode.drawmode == 2)
            {
                ToolTip = ToolTip + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
            }
            else if (mode.drawmode == 3)
            {
                csiTipologia tipologia = getTipologia();
                ToolTip = ToolTip + Tipologia + "\r\nL=" + Lunghezza.ToString("0.##") + "m P=" + pendenza.ToString() + "%";
                if (tipologia != null)
                {
                    if (tipologia.Forma2D.Equals("Polilinea"))
                        ToolTip = ToolTip + "\r\nSagoma " + tipologia.Forma2D.Lunghezza.ToString() + "x" + tipologia.Forma2D.Larghezza.ToString();
                }
            }

            return ToolTip;
        }

        /// <summary>
        /// Formats Qo, V and h with at most two decimals. Reading V and h rebuilds the section each
        /// time.
        /// </summary>
        public override string getIdroInfo()
        {
            double q = getVarD("Qo");
            double v = getVarD("V");
            double h = getVarD("h");
            string info = "Qo=" + Qo.ToString("0.##") + "mc/s V=" + V.ToString("0.##") + "m/s h=" + h.ToString("0.##") + "m";
            return info;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // The base check is applied first. In verify mode a zero slope fails. In chart mode a
            // zero K fails before the slope is tested. All other modes pass.
            csiCheck ck = base.getCheck(mode);
            if (ck.bResult == false)
                return ck;

            if (mode == csiObject.checkMode.verify)
            {
                if (pendenza == 0)
                    return csiCheck.getFalse("Pendenza nulla");
            }
            else if (mode == csiObject.checkMode.chart)
            {
                if (K == 0)
                    return csiCheck.getFalse("Scabrezza non assegnata");
                else if (pendenza == 0)
                    return csiCheck.getFalse("Pendenza nulla");
            }

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Copies only Tipologia, pendenza, Ac, Phi and Wp beyond what the base copies; Qo and tr
        /// keep their current values.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiAlveo alveo = (csiAlveo)csiObj;
            this.Tipologia = alveo.Tipologia;
            this.pendenza = alveo.pendenza;
            this.Ac = alveo.Ac;
            this.Phi = alveo.Phi;
            this.Wp = alveo.Wp;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds two commands to whatever the base returns: the flow-scale chart with cmd 12,
            // and the quote assignment sent to the object. The assignment's cmd is one more than
            // the count at that moment; for example, with 3 base commands it becomes 5. Keys are
            // titles, so a base command with either title makes Add throw ArgumentException.
            // ExecuteAction recognises the second command by the Assegna prefix of its title.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();

            if (cmds == null)
                cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand ac = new csiActionCommand(this.component, this);
            ac.cmd = 12;
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Scala di Deflusso";
            ac.icon = 250;
            ac.bDataEditView = true;
            ac.bCADView = true;
            ac.bDataListView = true;
            cmds.Add(ac.title, ac);

            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            ac.cmd = cmds.Count + 1;
            ac.bRefreshView = false;
            ac.ot_type = this.csiType();
            ac.title = "Assegna quota iniziale e finale";
            ac.icon = 1078;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bDataEditView = true;
            cmds.Add(ac.title, ac);

            return cmds;
        }

        #region L_Action_comand
        //Esegue le azioni del command manager
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For list command 1, the mode selects the columns: 1 for geometry, 2 for rain data,
            // and 3 for hydraulic results. Other modes and commands pass through unchanged.
            if (ac.cmd == 1)
            {
                if (ac.mode == 1)
                    ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
                else if (ac.mode == 2)
                    ac.columns = "Nome;Tipologia;Ac;Phi;Wp";
                else if (ac.mode == 3)
                    ac.columns = "Nome;Tipologia;Lunghezza;pendenza;Qo;V;Qmax;Gr;Verifica";
            }

            return ac;
        }
        #endregion L_Action_comand

        public override double getZini()
        {
            double zini;
            try
            {
                // Reads Zini of the main object through the parser. Any exception falls back to
                // the base value.
                zini = csiParser.resolveD(component, component.getMainObject().objectName() + ".Zini");
            }
            catch
            {
                zini = base.getZini();
            }

            return zini;
        }

        public override void recalcQuote(double ZIni)
        {
            // Coordinates are loaded only when none are held yet. With fewer than two points
            // nothing is computed or saved.
            if (coords == null)
                this.coords = loadCoords(0);

            if (this.coords.Length < 2)
                return;

            // Refreshes the static territorio shared with other transport objects before its
            // origin is used.
            csiEMTrasporto.territorio = component.getTerritorio();
            double dx = csiEMTrasporto.territorio.getX();
            double dy = csiEMTrasporto.territorio.getY();

            double x = dx + coords[0].x;
            double y = dy + coords[0].y;
            this.coords[0].z = ZIni;
            // zUS is the terrain height at the first point, requested in cm, minus ZIni. Each
            // later point stores the terrain there minus (zUS - prog·pendenza), with prog in
            // metres. For example, terrain 10000 and ZIni 150 give zUS 9850. At prog 200 with
            // pendenza 0.5, zmin is 9750, so a point where the terrain is 9900 stores 150.
            double z = csiEMTrasporto.territorio.getZ(x, y, uSdM.cm, false);
            double zUS = z - ZIni;

            for (int i = 2; i <= this.coords.Length; i++)
            {
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false) / 100; //in metri
                x = dx + coords[i - 1].x;
                y = dy + coords[i - 1].y;
                z = csiEMTrasporto.territorio.getZ( x,y, uSdM.cm, false);
                double zmin = zUS - prog * pendenza;
                this.coords[i - 1].z = z - zmin;
            }
            for (int i = 2; i <= this.coords.Length; i++)
            {
                double z1 = csiEMTrasporto.territorio.getZ(dx + coords[i - 2].x, dy + coords[i - 2].y, uSdM.cm, false);
                double z2 = csiEMTrasporto.territorio.getZ(dx + coords[i - 1].x, dy + coords[i - 1].y, uSdM.cm, false);
                double dz1 = z1 - coords[i - 2].z;
                double dz2 = z2 - coords[i - 1].z;
                double deltaL = csiRappresentazioneMultiLinea.getProg(this, i, false) / 100 - csiRappresentazioneMultiLinea.getProg(this, i - 1, false) / 100;
                double sigma = (dz2-dz1) / deltaL;
            }

            this.saveCoords(0, this.coords);
        }

        public override bool collegaAlPrecedente(csiEMTrasporto precElem, Boolean bInverted)
        {
            // Sets this element's first z to the last z of the previous element and saves it.
            // Returns false with nothing changed when the previous element is null or either
            // coordinate list fails to load.
            if (precElem == null)
                return false;

            precElem.coords = precElem.loadCoords(0);
            if (precElem.coords == null)
                return false;
            this.coords = this.loadCoords(0);
            if (this.coords == null)
                return false;
            this.coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
            this.saveCoords(0, this.coords);
            return true;
        }

        public override csiVerifica getVerifica(int mode)
        {
            csiVerificaIdraulica v = null;

            // The hydraulic check is tried first; the base check is used only when it returns
            // null.
            v = getVerificaIdraulica(mode);
            if (v != null)
            {
                return v;
            }

            return base.getVerifica(mode);
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override String getFilterImportData(int mode)
        {
            return "File di testo con alvei|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            csiAlveo alv = null;
            double zIni = 0;

            csiEMTrasporto.territorio = component.getTerritorio();

            if (csiEMTrasporto.territorio == null)
                return false;

            double dx = csiEMTrasporto.territorio.getX();
            double dy = csiEMTrasporto.territorio.getY();

            // Unlike getZini, this read has no fallback, so a parser failure ends the import
            // before the file is opened.
            zIni = csiParser.resolveD(component, component.getMainObject().objectName() + ".Zini");

            StreamReader sr = new StreamReader(filename);
            try
            {
            // The first ReadLine discards the header row. Blank rows, whitespace-only rows and
            // rows starting with # are skipped, as are rows with fewer than 3 fields.
            string line = sr.ReadLine();
            line = sr.ReadLine(); //salta la prima riga
            while (line != null)
            {
                if (!line.Equals("") && !line.Trim().Equals("") && line[0] != '#')
                {
                    // Fields are separated by semicolons: name; coordinate list; tipologia (a
                    // leading ? means search by findTipologia); then, optionally, pendenza, Ac,
                    // Phi, Wp and tr. Numbers are parsed with the current culture, and a malformed
                    // number throws out of the method after finally closes the reader.
                    string[] campi = line.Split(';');
                    if (campi.Length >= 3)
                    {
                        alv = (csiAlveo)component.getObject(254, 0);
                        alv.createDataRow();
                        alv.setDefault();
                        alv.Nome = campi[0];

                        string[] str_coords = campi[1].Split(',');
                        // Coordinates are comma-separated x,y pairs: at least two points and an
                        // even count, or the row is skipped. Each value is multiplied by 100 and
                        // then made relative to the territory origin; for example, 10.5 with
                        // origin 0 becomes 1050.
                        if (str_coords.Length < 4 || str_coords.Length % 2 != 0)
                        {
                            line = sr.ReadLine();
                            continue;
                        }

                        point3D[] pts = new point3D[str_coords.Length / 2];
                        int index = 0;
                        for (int i = 1; i <= str_coords.Length; i = i + 2)
                        {
                            pts[index] = new point3D(Convert.ToDouble(str_coords[i - 1]) * 100, Convert.ToDouble(str_coords[i]) * 100);
                            pts[index].x -= dx;
                            pts[index].y -= dy;
                            index++;
                        }
                        alv.saveCoords(0, pts);

                        if (campi[2].StartsWith("?"))
                        {
                            csiTipologia tipologia = findTipologia(campi[2].Substring(1));
                            if (tipologia != null)
                                alv.setVar("Tipologia", tipologia.Nome);
                        }
                        else
                            alv.setVar("Tipologia", campi[2]);

                        // When neither the name nor the search sets a tipologia, the component's
                        // default for type 254 is used.
                        if (alv.Tipologia == null)
                            alv.setVar("Tipologia", component.getDefaultTipologia(alv.csiType()));

                        if (campi.Length >= 4)
                            alv.pendenza = Convert.ToDouble(campi[3]);

                        if (campi.Length >= 5)
                            alv.Ac = Convert.ToDouble(campi[4]);

                        if (campi.Length >= 6)
                            alv.Phi = Convert.ToDouble(campi[5]);

                        if (campi.Length >= 7)
                            alv.Wp = Convert.ToDouble(campi[6]);

                        if (campi.Length >= 8)
                            alv.tr = Convert.ToInt32(campi[7]);

                        // Quotes are computed from the imported slope and the shared zIni before
                        // the object is added to the component.
                        alv.recalcQuote(zIni);
                        component.addNewObject(alv);
                    }
                }

                line = sr.ReadLine();
            }
            }
            finally
            {
                sr.Close();
            }
            return true;
        }

        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            // The minimum freeboard stays 0 unless CalcoloReteDeflusso.Verifiche is true, in which
            // case Fmin is used. The check passes when Franco ≥ fMin and Qo is non-zero. For
            // example, fMin 0.2, a section height of 1.0 and h 0.85 give Franco 0.15 and the
            // status Franco insufficiente: 0.15<0.2. mode is not read.
            double fMin = 0;
            if (csiParser.resolveB(component, "CalcoloReteDeflusso.Verifiche"))
                fMin = csiParser.resolveD(component, "CalcoloReteDeflusso.Fmin");

            v.Qp = this.Qo;
            v.Qmax = this.calcQmax();
            v.bResult = Franco >= fMin && v.Qp != 0;
            if (v.Qp == 0)
                v.status = "Portata di progetto nulla";
            else if (v.bResult)
                v.status = "Verifica soddisfatta";
            else
                v.status = "Franco insufficiente: " + Franco.ToString("0.##") + "<" + fMin.ToString("0.##");
            // Status and Qmax are stored so that list columns show the latest result.
            this.setVarS("VerificaIdraulica", v.status);
            this.setVarD("Qmax", v.Qmax);
            return v;
        }

        public override string[] getChartList()
        {
            return new string[] { "h-Q" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // No section means no chart (null). Only mode 1 adds a series; any other mode returns
            // an empty chart.
            createSez();
            if (sez == null)
                return null;

            double hMax = sez.getHTot();
            csiChartData chart = new csiChartData();

            csiSeriesDataChart series = null;
            if (mode.mode == 1)
            {
                chart.Title = "Scala Deflusso h-Q";
                series = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);
                // Steps h by 0.01 up to the section's total height and gets Q from getQu with the
                // slope as a fraction (percent / 100). For example, hMax 1.0 gives about 100
                // points.
                for (double h = 0.01; h <= hMax; h += 0.01)
                {
                    double q = sez.getQu(h, pendenza / 100);
                    series.addPoint(Math.Round(q, 2), h);
                }
                chart.addSeries(series);
            }

            return chart;
        }

        public override Boolean isCalcObj()
        {
            return true;
        }

        /// <summary>
        /// Recomputes every derived value regardless of name and always reports success.
        /// </summary>
        public override bool recalc(string name)
        {
            veridr();
            return true;
        }

        public void createSez()
        {
            // The same formula setting selects both K, through getK, and the section's formula
            // type.
            String tipoSez = csiParser.resolve(component, "CalcoloReteDeflusso.Formula");
            sezIdr.TipoFormulaPL tipoFormula = sezIdr.getFormulaPL(tipoSez);

            csiTipologia tip = getTipologia();
            if (tip != null)
            {
                setVarD("K", getK(tipoSez));
                // A Tipo starting with Rettangolare gives a rectangular section. Trapezia gives a
                // trapezoid whose side term is tan of the shape's angle in degrees; for example,
                // 45° gives 1. Polilinea gives a general section built from the tipologia's Punti
                // with factor 100.0. Any other shape leaves sez unchanged. Lengths are in metres.
                if (tip.Forma2D.Tipo.StartsWith("Rettangolare"))
                    sez = new sezRett("S", tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getLarghezza(uSdM_L.m), 0, tipoFormula, this.K);
                else if (tip.Forma2D.Equals("Trapezia"))
                    sez = new sezTrap("S", tip.Forma2D.getLunghezza(uSdM_L.m), tip.Forma2D.getLarghezza(uSdM_L.m), Math.Tan(tip.Forma2D.getPendenza() * Math.PI / 180.0), tipoFormula, this.K);
                else if (tip.Forma2D.Equals("Polilinea"))
                {
                    this.sez = new sezGen("S", tipoFormula, this.K);
                    ((sezGen)this.sez).setCoords(tip.loadCoords("Punti", 100.0), 1.0);
                }
            }
        }

        public double calcQmax()
        {
            this.createSez();
            // Any exception, including one caused by a null section, yields 0.
            try
            {
                double q = this.sez.getQuMax(this.pendenza / 100);
                return q;
            }
            catch
            {
                return 0;
            }
        }

        public void veridr()
        {
            // Writes h first, then the values derived from it. Each this.h and this.hc read
            // recomputes through its getter rather than reading the stored value. An exception
            // stops the sequence silently, keeping only the values already written.
            this.createSez();
            try
            {
                this.setVarD("h", sez.gethu(Qo, pendenza / 100));
                this.setVarD("V", sez.getVu(this.h, this.pendenza / 100));
                this.setVarD("H", sez.getH(this.h, Qo));
                this.setVarD("Zita", sez.getZita(this.h));
                this.setVarD("Corda", sez.getCorda(this.h));
                this.setVarD("Chi", sez.getChi(this.h));
                this.setVarD("Sigma", sez.getSigma(this.h));
                this.setVarD("Ri", sez.getRi(this.h));
                this.setVarD("hc", sez.gethc(this.Qo));
                this.setVarD("Vc", sez.getVc(this.hc));
                this.setVarD("Qc", sez.getQc(this.h));
                this.setVarD("Froude", sez.getFr(this.h, this.pendenza / 100));
                this.setVarD("Franco", sez.getHTot() - this.h);
                this.setVarD("Qmax", calcQmax());
            }
            catch
            { }
        }


        //***************************************************************************
        //Properties dell'oggetto
        [FilterColor(true)]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Altezza della sezione")]
        [Category("C) Geometria")]
        public double Altezza
        {
            // Height is taken from the tipologia's Larghezza in metres, and is 0 when there is no
            // tipologia.
            get
            {
                csiTipologia tip = getTipologia();
                if (tip != null)
                    return this.setVarD("Altezza", tip.Forma2D.getLarghezza(uSdM_L.m));
                else
                    return this.setVarD("Altezza", 0);
            }
        }

        //portata per la verifica
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [FilterColor(true)]
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di progetto")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get
            {
                return this.getVarD("Qo");
            }
            set
            {
                this.setVar("Qo", value);
            }
        }

        //velocità in condizioni di moto Uniforme
        [FilterColor(true)]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Velocità")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Range("[0;20]")]
        public double V
        {
            // Recomputed on every read, so a value stored through the setter is replaced at the
            // next get. It is 0 when no section can be built.
            get
            {
                this.createSez();
                if (this.sez == null)
                    return this.setVarD("V", 0);
                return this.setVarD("V", sez.getVu(h, this.pendenza / 100));
            }
            set
            {
                // setVarRange is given the [0;20] range declared on this property.
                this.setVarRange("V", value);
            }
        }

        [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        public double K
        {
            get
            {
                // Recomputed from the current formula setting on every read and stored; getCheck
                // treats 0 as roughness not assigned.
                return setVarD("K", getK(csiParser.resolve(component, "CalcoloReteDeflusso.Formula")));
            }
        }

        //Capacità idr massima
        [FilterColor(true)]
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Capacità idraulica massima")]
        [Category("D) Caratteristiche idrauliche")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Qmax
        {
            // Calls calcQmax on each read, so it is 0 when the section cannot be built or
            // computed.
            get
            {
                return this.setVarD("Qmax", calcQmax());
            }
        }

        //Tirante idr
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Tirante idrico")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double h
        {
            // Depth is computed for Qo at the slope as a fraction, or is 0 without a section. Most
            // other hydraulic getters read this property, so each of them also recomputes h.
            get
            {
                this.createSez();
                if (this.sez != null)
                    return this.setVarD("h", this.sez.gethu(this.Qo, this.pendenza / 100));
                else
                    return this.setVarD("h", 0);
            }
        }

        //Carico totale specifico
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Carico totale")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double H
        {
            // H, Corda, Chi, Sigma, Ri, hc, Vc, Froude, Zita and Qc use sez without a null test,
            // so they rely on a section having been built.
            get
            {
                this.createSez();
                return this.setVarD("H", this.sez.getH(this.h, this.Qo));
            }
        }

        //Corda
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Corda")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Corda
        {
            get
            {
                this.createSez();
                return this.setVarD("Corda", this.sez.getCorda(this.h));
            }
        }

        //Perimetro Bagnato
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Perimetro bagnato")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Chi
        {
            get
            {
                this.createSez();
                return this.setVarD("Chi", this.sez.getChi(this.h));
            }
        }

        //Superficie Bagnata
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Superficie bagnata")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Sigma
        {
            get
            {
                this.createSez();
                return this.setVarD("Sigma", this.sez.getSigma(this.h));
            }
        }

        //Raggio Idraulico
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Ri
        {
            get
            {
                this.createSez();
                return this.setVarD("Ri", this.sez.getRi(this.h));
            }
        }

        //tirante critico
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Tirante critico")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double hc
        {
            get
            {
                this.createSez();
                // Critical depth depends only on Qo and the section, and Vc is derived from it.
                return this.setVarD("hc", this.sez.gethc(this.Qo));
            }
        }

        //Velocità critica
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Velocità critica")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Vc
        {
            get
            {
                this.createSez();
                return this.setVarD("Vc", this.sez.getVc(this.hc));
            }
        }

        //Numero di Froude
        [Description("Numero di Froude")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Froude
        {
            get
            {
                this.createSez();
                return this.setVarD("Froude", this.sez.getFr(this.h, this.pendenza / 100));
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Zita")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Zita
        {
            get
            {
                this.createSez();
                return this.setVarD("Zita", this.sez.getZita(this.h));
            }
        }

        //portata di stato critico
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Browsable(false)]
        public double Qc
        {
            get
            {
                this.createSez();
                return this.setVarD("Qc", this.sez.getQc(this.h));
            }
        }

        //franco
        [FilterColor(true)]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Franco")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double Franco
        {
            get
            {
                // Freeboard is the section's total height minus h; for example, 1.2 − 0.9 = 0.3.
                // It is 0 without a section.
                this.createSez();
                if (this.sez != null)
                    return this.setVarD("Franco", this.sez.getHTot() - this.h);
                else
                    return this.setVarD("Franco", 0);
            }
        }

        [Description("Verifica idraulica")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        public string VerificaIdraulica
        {
            get
            {
                // Every read runs the full check, which also stores Qmax.
                return setVarS("VerificaIdraulica", getVerificaIdraulica(0).status);
            }
        }

        [DisplayName("Coeff.udometrico")]
        [Description("Coefficiente udometrico [l/s/ha]")]
        [Category(csiAlveo.catVerIdr)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double u
        {
            // u, tc, intensità, SumAc, AvgPhi and Wo are read-only here and are not written
            // anywhere in this class.
            get
            {
                return this.getVarD("u");
            }
        }

        [DisplayName("Tempo di corrivazione")]
        [SdMAttribute(uSdM.min, uSdM.min)]
        [Description("Tempo di corrivazione")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double tc
        {
            get
            {
                return this.getVarD("tc");
            }
        }

        [Description("Intensità di pioggia")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double intensità
        {
            get
            {
                return this.getVarD("intensità");
            }
        }

        [Description("Area colante totale")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double SumAc
        {
            get
            {
                return this.getVarD("SumAc");
            }
        }

        [Description("Phi medio")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double AvgPhi
        {
            get
            {
                return this.getVarD("AvgPhi");
            }
        }

        [Description("Volume proprio della rete")]
        [Category(csiAlveo.catVerIdr)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Browsable(false)]
        public double Wo
        {
            get
            {
                return this.getVarD("Wo");
            }
        }

        [FilterColor(true)]
        [DisplayName("Area colante")]
        [SdMAttribute(uSdM.ha, uSdM.ha)]
        [Description("Area colante")]
        [Category(csiAlveo.catDatiQPioggia)]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Range("[0;100]")]
        [Decimal(2)]
        public double Ac
        {
            // Ac, Phi, Wp and tr go through setVarRange with the ranges declared on each property,
            // for example [0;1] for Phi.
            get
            {
                return this.getVarD("Ac");
            }
            set
            {
                this.setVarRange("Ac", value);
            }
        }

        [FilterColor(true)]
        [DisplayName("Coeff.di afflusso")]
        [Description("Coefficiente di afflusso medio")]
        [Category(csiAlveo.catDatiQPioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Range("[0;1]")]
        public double Phi
        {
            get
            {
                return this.getVarD("Phi");
            }
            set
            {
                this.setVarRange("Phi", value);
            }
        }

        [DisplayName("Volume piccoli invasi")]
        [Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
        [Category(csiAlveo.catDatiQPioggia)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        [Range("[0;100]")]
        public double Wp
        {
            get
            {
                return this.getVarD("Wp");
            }
            set
            {
                this.setVarRange("Wp", value);
            }
        }

        [DisplayName("Tempo di ruscellamento")]
        [Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
        [Category(csiAlveo.catDatiQPioggia)]
        [Position(-1, -1, 0)]
        [Range("[0;60]")]
        public int tr
        {
            get
            {
                return this.getVarI("tr");
            }
            set
            {
                this.setVarRange("tr", value);
            }
        }

        public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
        {
            // Uses the base section drawing unchanged.
            return base.drawSezione(mode, rif, Prog, Qp_asse, terreno);
        }

        public override double calc(object sender, string varname, double value)
        {
            // Only Qo opens a calculator, and with calcolo set to Giandotti the type 3030 object
            // is used. It receives a and n from the rain-law object when one exists, and L as
            // Lunghezza / 1000 rounded to two decimals (2500 gives 2.5). The edited value is
            // always returned unchanged.
            if (varname.Equals("Qo"))
            {
                csiObject calc = null;
                String calcolo = "Giandotti";
                if (calcolo.Equals("Giandotti"))
                    calc = component.getObject(3030, 1);
                else if (calcolo.Equals("Ventura"))
                    calc = component.getObject(3031, 1);
                else if (calcolo.Equals("Pasini"))
                    calc = component.getObject(3032, 1);
                else if (calcolo.Equals("Kirpich"))
                    calc = component.getObject(3033, 1);
                else if (calcolo.Equals("Viparelli"))
                    calc = component.getObject(3034, 1);
                else if (calcolo.Equals("Metodo Razionale"))
                    calc = component.getObject(3035, 1);

                if (calc != null)
                {
                    csiObject tempTcCalc = component.getObject(ListCsi.csiLeggePioggia, 1);
                    if (tempTcCalc != null)
                    {
                        calc.setVar("a", tempTcCalc.getVarD("a"));
                        calc.setVar("n", tempTcCalc.getVarD("n"));
                    }
                    if (calcolo.Equals("Ventura") == false)
                        calc.setVar("L", Math.Round(Lunghezza / 1000, 2));
                    csiActionCommand.ShowCalc(component, this, calc.csiType());
                }
                return value;
            }

            return value;
        }

        //gestione eventi vista CAD
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command is found by action number among getCommands, and the quote assignment is
            // recognised by its title prefix.
            string cmd = component.getCommandKey(this.getCommands(), action);
            if (cmd.StartsWith("Assegna"))
            {
                if (coords == null)
                    coords = loadCoords(0);

                // Falls back to the parent as territory only when the shared static field has not
                // been set.
                if (csiEMTrasporto.territorio == null)
                    csiEMTrasporto.territorio = (csiTerritorio)getParent();

                double tx = csiEMTrasporto.territorio.getX();
                double ty = csiEMTrasporto.territorio.getY();
                double zini = csiEMTrasporto.territorio.getZ(tx + coords[0].x, ty + coords[0].y, uSdM.cm, false);
                double zfin = csiEMTrasporto.territorio.getZ(tx + coords[coords.Length - 1].x, ty + coords[coords.Length - 1].y, uSdM.cm, false);
                // Suggested starting values are the terrain height minus the stored z at each end.
                // An empty or cancelled entry ends the action with true and nothing changed.
                double qZIni = zini - coords[0].z;
                double qZFin = zfin - coords[coords.Length - 1].z;
                String sQIni = qZIni.ToString("0.##");
                String sQFin = qZFin.ToString("0.##");

                sQIni = csiActionCommand.getInputNumber(this.component, this, "Q iniziale", "", sQIni, 0);
                if (sQIni == null || sQIni.Equals(""))
                    return true;

                sQFin = csiActionCommand.getInputNumber(this.component, this, "Q finale", "", sQFin, 0);
                if (sQFin == null || sQFin.Equals(""))
                    return true;

                if (!sQIni.Equals("") && !sQFin.Equals(""))
                {
                    qZIni = Convert.ToDouble(sQIni);
                    qZFin = Convert.ToDouble(sQFin);
                    zini = csiEMTrasporto.territorio.getZ(tx + coords[0].x, ty + coords[0].y, uSdM.cm, false);
                    double zIni = zini - qZIni;
                    // Slope is (Q iniziale − Q finale) / Lunghezza × 100; for example, 150 and 100
                    // over 10000 give 0.5. The first point then gets the terrain height minus Q
                    // iniziale, and recalcQuote spreads the elevations along the line.
                    this.pendenza = (qZIni - qZFin) / Lunghezza * 100;
                    this.coords[0].z = zIni;
                    this.saveCoords(0, this.coords);
                    this.recalcQuote(zIni);
                    // A redraw happens only when the sender's type is named edsCADView.
                    if (sender.GetType().Name.Equals("edsCADView"))
                        this.redraw(((IEdsCADView)sender).getCsiDrawMode());

                }
                return true;
            }

            switch (action)
            {
                case 99:
                    // Action 99 for pendenza recomputes the quotes from the current first z; any
                    // other action goes to the base.
                    if (param3.Equals("pendenza"))
                    {
                        this.coords = loadCoords(0);
                        if (coords != null)
                            this.recalcQuote(coords[0].z);
                        return true;
                    }
                    break;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }
}
