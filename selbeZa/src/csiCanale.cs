/*
 * Represents an open drainage channel as a polyline axis whose cross-section shape comes from its
 * typology. createSez combines that shape with the resistance formula chosen in the component
 * parameters to build the hydraulic section held in sez, and the hydraulic properties rebuild it
 * before reading. veridr stores a full set of results, and getVerificaIdraulica compares the
 * freeboard with the minimum set in the parameters. calc drives the catchment-flow calculator to
 * obtain the design discharge. Bottom elevations follow terrain and slope through the shared
 * csiEMTrasporto.territorio, and channels can also be imported from text files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
public class csiCanale : csiEMTFluido
{
	public csiCanale(csiComponent component)
    : base(component)
    {
    }
    public csiCanale(csiComponent component, int index)
    : base(component, index)
    {
    	// Unlike the one-argument constructor, this one runs init, which refills the shared
    	// category list.
    	init();
    }
    public csiCanale(csiComponent component, int index, bool bInit)
    : base(component, index)
    {
    	if (bInit) init();
    }



    public override void init()
    {
        base.init();
        // Categories come from objects of type 3244, field "Descrizione"; the static array is
        // shared by every channel and supplies the Categoria drop-down.
        _ListofCategorie = component.fillStringList(_ListofCategorie, 3244, "Descrizione", true);
    }

    public override void setDefault()
    {
        base.setDefault();
        // Copies values from the same-type object the component returns and only then takes the
        // next free name, so the generated name is the one that stands.
        copyFrom(component.getObject(this.csiType()));
        this.Nome = component.getNextName(this.csiType(), "");
    }

	public override string objectName() { return "Canale"; }
	public override string objectListName() { return "Canali"; }
    public override int csiType() { return 127; }

    public override int getIcon(int mode)
    {
        // Modes 1 to 5 each map to their own icon; any other mode gets the same icon as mode 1.
        if (mode == 1) return 1220;
        else
        if (mode == 2) return 1106;
        else
        if (mode == 3) return 1107;
        else
        if (mode == 4) return 1105;
        else
        if (mode == 5) return 1108;
        else
        return 1220;
    }

    public override string getTooltip(csiDrawMode mode)
    {
        string sRes = "Canale " + this.Nome + "\n";
        // The category is shown only when it differs from "(non assegnato)", the default the
        // Categoria getter returns.
        if (!Categoria.Equals("(non assegnato)")) sRes = "Canale " + this.Nome + " (" + Categoria + ")\n";
        if (mode.drawmode <= 1)
        {
            // In the hydraulic-check view the tooltip uses the computed slope and adds discharge,
            // velocity and freeboard, each read through properties that rebuild the section. Other
            // views at draw mode 0 or 1 show type, length and the entered slope.
            if (!mode.viewmodeName.Equals("Verifica idraulica"))
            {
                sRes += this.Tipologia +
                       "\nL=" + this.Lunghezza.ToString("0.##") + "m" +
                       " P=" + this.pendenza.ToString()+ "%";
            }
            else
            if (mode.viewmodeName.Equals("Verifica idraulica"))
            {
                sRes += this.Tipologia + 
                        "\r\nL=" + this.Lunghezza.ToString("0.##") + " m" +
                        " pendenza=" + this.pendenza_calc.ToString() + "%" +
                        "\r\nQ=" + this.Qo.ToString("0.##") + "mc/s" +
                        " V=" + this.V.ToString("0.##") + "m/s" +
                        " Franco=" + this.Franco.ToString("0.##") + " m" + "\r\n";
            }
        } else
        if (mode.drawmode == 2)
        {
            // Draw modes 2 and 3 produce the same text; any higher mode leaves only the header
            // line.
            sRes += this.Tipologia +
                       "\r\nL=" + this.Lunghezza.ToString("0.##") + "m" +
                           " P=" + this.pendenza.ToString() + "%";
        } else
        if (mode.drawmode == 3)
        {
            sRes += this.Tipologia +
                    "\r\nL=" + this.Lunghezza.ToString("0.##") + "m" +
                           " P=" + this.pendenza.ToString() + "%";
        }

        return sRes;
    }

    public override string getIdroInfo()
    {
        double Qu = getVarD("Qo");
        double V = getVarD("V");
        double h = getVarD("h");
        // Values are read through the properties and formatted with at most two decimals, so a Qo
        // of 0.123456 appears as "Qo=0.12mc/s".
        return "Qo=" + this.Qo.ToString("0.##") + "mc/s" +
                           " V=" + this.V.ToString("0.##") + "m/s" +
                           " h=" + this.h.ToString("0.##") + "m";
    }

	public override csiCheck getCheck(csiObject.checkMode mode)
    {
        // The base check runs first, and a failing base result is returned unchanged.
        csiCheck ck = base.getCheck(mode);
        if (!ck.bResult) return ck;

        if (mode == csiObject.checkMode.verify)
        {
            // Verify mode needs a nonzero entered slope; chart mode needs a roughness and a
            // nonzero computed slope. Any other mode passes once the base check does.
            if (this.pendenza == 0.000) return csiCheck.getFalse("Pendenza nulla");
        }
        else
        if (mode == csiObject.checkMode.chart)
        {
            if (this.K == 0.000) return csiCheck.getFalse("Scabrezza non assegnata");
            if (this.pendenza_calc == 0.000) return csiCheck.getFalse("Pendenza nulla");
        }

        return csiCheck.getTrue();
    }

    public override bool HasEtichette()
    {
        return true;
    }

    public override void copyFrom(csiObject csiObj)
    {
        // csiObj must be a csiCanale, because the cast throws otherwise. Besides the base fields,
        // only the category and the three rain-flow inputs are copied.
        base.copyFrom(csiObj);

        csiCanale tmp = (csiCanale)csiObj;
        this.Categoria = tmp.Categoria;
        this.Ac = tmp.Ac;
        this.Phi = tmp.Phi;
        this.Wp = tmp.Wp;
    }

    public override List<int> getTipoElementiInterni()
    {
        List<int> intTypes = new List<int>();
        // A channel declares no internal element types.
        return intTypes;
    }

    public override object getDefaultClass(string tipo)
    {
        // New channels look up their typologies under "Manufatti.canali".
        if (tipo.Equals("Tipologia")) return "Manufatti.canali";
        return base.getDefaultClass(tipo);
    }

	// restituisce la lista delle proprietà da nascondere
	public override string[] getHideProperties()
    {
        // Builds its own list, so nothing the base class hides is carried over. Coordinates, level
        // and rotation are hidden along with the network endpoints, Wp and tr.
        List<string> hp = new List<string>();
        hp.AddRange(new string[] { "X", "Y", "Z", "XLog", "YLog", "ZLog", "CoordinateLog", "Piano", "rotZ", "X2", "Y2" });
        hp.AddRange(new string[] { "Origine", "Recapito", "Wp", "tr" });
        return hp.ToArray();
    }

    public override string[] getNewObjectList()
    {
        List<string> lst = new List<string>();
        lst.AddRange(new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale" });
        // The three extra creation modes are offered only when csiTaskManager.isEI() is true.
        if (csiTaskManager.isEI()) lst.AddRange(new string[] { "Crea parallela al terreno","Crea da polilinee","Crea da polilinee 3D" });
        return lst.ToArray();
    }

    public static csiCanale add(csiComponent component, string Name, point3D[] coords)
    {
        csiCanale cnl = new csiCanale(component);

        // creazione riga
        cnl.createDataRow();

        // set default
        cnl.setDefault();

        // The requested name is applied only when no channel already uses it; otherwise the name
        // given by setDefault stays.
        if (Object.Equals(component.getObject(cnl.csiType(), "Nome", Name), null)) cnl.Nome = Name;

        foreach (point3D p in coords)
        {
        }
        // Coordinates are saved exactly as given, z values included, before the default typology
        // is set and the channel is registered.
        cnl.saveCoords(0,coords);

        // imposto la tipologia di default
        cnl.Tipologia = component.getFirstTipologia(127, "Manufatti.canali").Nome;

        // salva in elenco
        component.addNewObject(cnl);

        return cnl;
    }

    public override System.Collections.Generic.Dictionary<string,csiActionCommand> getCommands()
    {
        // Commands are keyed by title, so a title already present in the base dictionary would
        // make Add throw.
        System.Collections.Generic.Dictionary<string,csiActionCommand> acs = base.getCommands();
        if (Object.Equals(acs, null)) acs = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
        csiActionCommand ac   = null;

        ac = new csiActionCommand(component, this);
        // The first three commands are read-only list views of channels in modes 1 to 3, and
        // checkActionCommand fills in their columns. The fourth opens the discharge-rating chart
        // in the data-edit and CAD views.
        ac.cmd = 1;
        ac.bRO = true;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.mode = 1;
        ac.title = "Geometria";
        ac.icon = 1020;
        ac.bDataListView = true;
        ac.bNoObjAction = true;
        ac.bListAction = true;
        acs.Add(ac.title, ac);

        ac = new csiActionCommand(component, this);
        ac.cmd = 1;
        ac.bRO = true;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.mode = 2;
        ac.title = "Dati Pioggia";
        ac.icon = 1029;
        ac.bDataListView = true;
        ac.bNoObjAction = true;
        ac.bListAction = true;
        acs.Add(ac.title, ac);

        ac = new csiActionCommand(component, this);
        ac.cmd = 1;
        ac.bRO = true;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.mode = 3;
        ac.title = "Verifiche";
        ac.icon = 1209;
        ac.bDataListView = true;
        ac.bNoObjAction = true;
        ac.bListAction = true;
        acs.Add(ac.title, ac);

        ac = new csiActionCommand(component, this);
        ac.cmd = 12;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "Scala di Deflusso";
        ac.icon = 250;
        ac.bDataEditView = true;
        ac.bCADView = true;
        acs.Add(ac.title, ac);
        return acs;
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
        if (ac.cmd == 1)
        {
            // Column sets for each list mode; mode 3 lists the computed results that veridr and
            // getVerificaIdraulica write.
            if (ac.mode == 0) ac.columns = "Nome;Tipologia";
            else if (ac.mode == 1) ac.columns = "Nome;Tipologia;spessore;Lunghezza;pendenza";
            else if (ac.mode == 2) ac.columns = "Nome;Tipologia;Ac;Phi;Wp;Tr";
            else if (ac.mode == 3) ac.columns = "Nome;Tipologia;lunghezza_calc;pendenza_calc;Qo;V;Qmax;tc;Gr;Verifica";
        }
        return ac;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
        // The command title is looked up in this object's command dictionary by action index. Only
        // titles beginning with "Assegna" take the elevation-input path.
        string sCommand = component.getCommandKey(getCommands(),action);
        if (sCommand.StartsWith("Assegna"))
        {
            if (Object.Equals(coords, null)) coords = loadCoords();
            if (Object.Equals(csiEMTrasporto.territorio, null)) csiEMTrasporto.territorio = (csiTerritorio)getParent();

            double Zin = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m);   // ingresso
            double Zou = csiEMTrasporto.territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m); //uscita
            // The proposed inputs are depths below ground at the two ends: terrain height minus
            // the stored z of the first and of the last vertex.
            double zini = Zin - coords[0].z;
            double zfin = Zou - coords[coords.Length - 1].z;
            string sZIni = zini.ToString("0.##");
            string sZFin = zfin.ToString("0.##");
            
            sZIni = csiActionCommand.getInputNumber(component, this, "Q iniziale", "", sZIni);
            // A cancelled or empty answer ends the command, returning true and changing nothing.
            if (Object.Equals(sZIni, null) || sZIni.Equals("")) return true;

            sZFin = csiActionCommand.getInputNumber(component, this, "Q finale", "", sZFin);
            if (Object.Equals(sZFin, null) || sZFin.Equals("")) return true;
            
            if (!sZIni.Equals("") && !sZFin.Equals(""))
            {                
                zini = Convert.ToDouble(sZIni);
                zfin = Convert.ToDouble(sZFin);

                Zin = csiEMTrasporto.territorio.getZ(coords[0].x, coords[0].y, uSdM.m);   // ingresso
                double Zinic = Zin - zini;
                // Slope in percent is the difference of the two depths over the length. Depths of
                // 1.0 and 1.5 over 50 m give (1.0−1.5)/50·100 = −1.
                pendenza = (zini-zfin) / this.Lunghezza * 100;

                // The start bottom becomes terrain minus the start depth and is saved; recalcQuote
                // then derives the other vertices from it and the new slope. Afterwards only a
                // CAD-view sender is redrawn, using its current draw mode.
                coords[0].z = Zinic;
                saveCoords(0, coords);

                recalcQuote(Zinic);

                // ridisegno il controllo che ha inviato il comando (per la scrolling)                
                if (sender.GetType().Name.Equals("edsCADView")) redraw(((IEdsCADView)sender).getCsiDrawMode());
            }

            return true;
        }
        else
        {
            // Action 99 with "pendenza" means the slope was edited, so elevations are rebuilt from
            // the stored first vertex.
            if (action == 99)
            {
                if (param3.Equals("pendenza"))
                {
                    // ricalcolo le quote degli altri nodi della polilinea
                    this.coords = loadCoords();
                    if (!Object.Equals(coords, null)) recalcQuote(coords[0].z);
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
    }

    public override double getZini()
    {
        double Zini;
        try
        {
            // If the parser throws while resolving the parameter, the base value is used instead.
            Zini = csiParser.resolveD(component, "ReteDeflusso.Zini");
        } catch { Zini = base.getZini(); }

        return Zini;
    }

    public override void recalcQuote(double ZIni)
    {
        if (Object.Equals(coords, null)) coords = loadCoords();
        // Fewer than two vertices leave the elevations untouched.
        if (coords.Length < 2) return;

        // Refreshes the shared territory from the component before any terrain heights are read.
        csiEMTrasporto.territorio = component.getTerritorio();

        // ricalcolo le quote di tutti gli altri vertici in base al cambiamento e alla pendenza
        // dalla seconda in poi
        double x = coords[0].x;
        double y = coords[0].y;

        // primo punto
        coords[0].z = ZIni;

        double Zc = csiEMTrasporto.territorio.getZ(x, y, uSdM.m);   // canale
        // Depth of the start below ground; every later vertex is computed from it.
        double diff = Zc - ZIni;

        // nuova quota = quota canale - progressiva * pendenza
        for (int i = 2; i <= coords.Length; i++)
        {
            double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
            double xT = coords[i - 1].x;
            double yT = coords[i - 1].y;
            double Zt = csiEMTrasporto.territorio.getZ(xT, yT, uSdM.m);   // terreno

            // Depth at a vertex is the start depth minus progressive distance times slope/100, and
            // its z is terrain minus that depth. Example: start terrain 100 and ZIni 98 give diff
            // 2; a vertex at progressive 50 with slope 1 and terrain 99 gets depth 2 − 0.5 = 1.5,
            // so z = 97.5.
            double QCanI = diff - prog * pendenza / 100;
            coords[i - 1].z = Zt - QCanI;
        }

        // quote asse
        for (int i = 2; i <= coords.Length; i++)
        {
            //i-1, i
            double Zt1 = csiEMTrasporto.territorio.getZ(coords[i - 2].x, coords[i - 2].y, uSdM.m);   // canale
            double Zt2 = csiEMTrasporto.territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m);   // canale
            double diff1 = Zt1 - coords[i - 2].z;
            double diff2 = Zt2 - coords[i - 1].z;

            double dist = csiRappresentazioneMultiLinea.getProg(this, i, false) - csiRappresentazioneMultiLinea.getProg(this, i - 1, false);
            double incl = (diff2 - diff1) / dist;
        }

        // Coordinates are saved once, after every vertex has been updated.
        saveCoords(0, coords);
    }

    public override bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
    {
        // Returns false when the previous element or either coordinate list is missing. Otherwise
        // the first vertex takes the elevation of the previous element's last vertex, and nothing
        // else is recomputed.
        if (Object.Equals(precElem, null)) return false;

        precElem.coords = precElem.loadCoords();
        if (Object.Equals(precElem.coords, null)) return false;

        this.coords = loadCoords();
        if (Object.Equals(this.coords, null)) return false;

        this.coords[0].z = precElem.coords[precElem.coords.Length-1].z;
        
        saveCoords(0, coords);

        return true;
    }

    public override csiVerifica getVerifica(int mode)
    {
        // calcolo la verifica idraulica
        csiVerificaIdraulica vi = null;
        csiVerificaStatica   vs = null;
        try
        {
            // Any exception while building the hydraulic check is swallowed, which leaves vi null.
            vi = getVerificaIdraulica(mode);
        }
        catch (Exception) { };

        if (!Object.Equals(vi, null) && !Object.Equals(vs, null))
        {
            vi.status += "-" + vs.status;
            return vi;
        }
        else
        if (!Object.Equals(vi, null)) return vi;
        else
        if (!Object.Equals(vs, null)) return vs;

        // When no hydraulic result exists, the base check is returned.
        return base.getVerifica(mode);
    }

    public override bool canLoadExternalData(int mode)
    {
        return true;
    }

    public override string getFilterImportData(int mode)
    {
        // Filter string for the import file dialog.
        return "File di testo con canali|*.csv;*.dat;*.txt";
    }

    // lettura dati dei canali da file
    public override bool loadExternalData(string filename)
    {
        double Zini = 0.000;
        csiEMTrasporto.territorio = component.getTerritorio();
        // Import needs a territory and the network start elevation, which recalcQuote applies to
        // every imported channel.
        if (Object.Equals(csiEMTrasporto.territorio, null)) return false;

        Zini = csiParser.resolveD(component, "ReteDeflusso.Zini");

        System.IO.StreamReader sfile = new System.IO.StreamReader(filename);
        try
        {
        // The first line is a header and is skipped, as are blank, whitespace-only and '#' lines.
        string line = sfile.ReadLine();   //intestazione
        line = sfile.ReadLine();
        while (!Object.Equals(line, null))
        {
            if (line.Equals("") || line.Trim().Equals("") || line[0]=='#')
            {
            	line = sfile.ReadLine();
            	continue;
            }

            string[] vals = line.Split(new char[] { ';' });
            if (vals.Length >= 3)
            {
                //1-Nome; 2-coords(x1,y1,x2,y2...); 3-Tipologia; 4-pendenza
                csiCanale cnl = (csiCanale)component.getObject(127, 0);
                // The type-127, index-0 object the component returns is cast to csiCanale and
                // given a new row and defaults. Fields are split on ';': name, coordinates,
                // typology, then optional slope, area, runoff coefficient, small-storage volume
                // and runoff time. Lines with fewer than three fields are ignored.
                cnl.createDataRow();
                cnl.setDefault();
                cnl.Nome = vals[0];

                string st_coords = vals[1];
                string[] xy = st_coords.Split(new char[] { ',' });
                // Coordinates are comma-separated x,y pairs with at least two points, so
                // "0,0,10,5" gives (0,0) and (10,5). A shorter or odd-length list ends the loop,
                // the rest of the file is not read, and the method still returns true.
                if (xy.Length<4 || xy.Length % 2 != 0) break;
                point3D[] coords = new point3D[xy.Length/2];
                int c = 0;
                for (int i = 1; i <= xy.Length; i+=2)
                {
                	// Coordinates parse with the invariant culture, so '.' is the decimal
                	// separator.
                	coords[c]= new point3D(Convert.ToDouble(xy[i-1], System.Globalization.CultureInfo.InvariantCulture), Convert.ToDouble(xy[i], System.Globalization.CultureInfo.InvariantCulture));
                	c++;
                }

                cnl.saveCoords(0, coords);

                // Tipologia
                if (vals[2].StartsWith("?"))
                {
                    // associazione a "campi E" (se esiste la tipologia associata ai campi altrimenti lascio il valore di default)
                    csiTipologia tip = findTipologia(vals[2].Substring(1));
                    // A name after a leading "?" is looked up with findTipologia; when none is
                    // found, the typology from setDefault stays.
                    if (!Object.Equals(tip, null)) cnl.setVar("Tipologia", tip.Nome);
                }
                else cnl.setVar("Tipologia", vals[2]);

                // se tipologia è ancora nulla sostituisco quella di default
                if (Object.Equals(cnl.Tipologia, null)) cnl.setVar("Tipologia", component.getDefaultTipologia(cnl.csiType()));

                // Pendenza
                if (vals.Length>=4) cnl.pendenza = Convert.ToDouble(vals[3]);

                // Each optional field is read only when the line is long enough, using Convert's
                // current-culture parsing. Elevations are then rebuilt from the start elevation
                // before the channel is registered.
                if(vals.Length >= 5) cnl.Ac = Convert.ToDouble(vals[4]);
                if(vals.Length >= 6) cnl.Phi = Convert.ToDouble(vals[5]);
                if(vals.Length >= 7) cnl.Wp = Convert.ToDouble(vals[6]);
                if(vals.Length >= 8) cnl.tr = Convert.ToInt32(vals[7]);

                // Ricalcolo quote lungo l'asse scelto                    
                cnl.recalcQuote(Zini);

                // salvo e aggiungo all'elenco
                component.addNewObject(cnl);
            }
            line = sfile.ReadLine();
        }
        }
        finally
        {
            // The reader is closed in finally, including when parsing throws.
            sfile.Close();
        }

        return true;
    }

    public override string[] getChartList()
    {
        return new string[] { "h-Q" };
    }

    public override csiChartData getChartData(csiChartMode mode)
    {
        createSez();

        // Without a section, which happens for a shape type createSez does not handle, no chart
        // data is returned.
        if (Object.Equals(this.sez, null)) return null;

        double h0 = sez.getHTot();  // altezza totale

        csiChartData chdt = new csiChartData();


        csiSeriesDataChart csc = null;

        if (mode.mode == 1)
        {
            chdt.Title = "Scala Deflusso h-Q";

            csc = new csiSeriesDataChart("Scala Deflusso", "Q[mc/s]", "h", csiChartType.Line);

            // In mode 1 the depth steps by 0.01 from 0.01 up to the section's total height,
            // plotting discharge (rounded to two decimals) against depth; a total height of 0.5
            // gives about 50 points. Other modes return a chart with no series.
            for (double i = 0.01; i <= h0; i += 0.01)
            {
                // calcolo la portata della sezione e la aggiungo al grafico
                double Q = this.sez.getQu(i, this.pendenza_calc / 100.0);

                csc.addPoint(Math.Round(Q,2), i);
            }

            chdt.addSeries(csc);
        }

        return chdt;
    }

    [Description("Volume proprio della rete")]
    [Category(catVerIdr)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Browsable(false)]
    [Position(-1, -1, 0)]
    public double Wo
    {
        get
        {
            // Read-only stored value, hidden from the grid.
            return getVarD("Wo");
        }
    }


    public override double calc(object sender, string varname, double value)
    {
        // calcolo del Qo
        if (varname.Equals("Qo"))
        {
            // recupero i coefficienti da parametri
            csiCalcPortataBacino pcb = (csiCalcPortataBacino)component.getObject(3269, 1);

            // Only "Qo" is computed; every other name keeps the value passed in. The calculator is
            // the type-3269, index-1 object, and without it Qo stays as it was.
            if (!Object.Equals(pcb, null))
            {
                pcb.Descrizione = "Canale: "+this.Nome;
                // setto il metodo per il calcolo della portata del bacino tra Giandotti, Kirpich, Pasini, Ventura
                string sMetodo = csiParser.resolve(component, "CalcoloReteDeflusso.FormulaQ");
                // The method name comes from the "CalcoloReteDeflusso.FormulaQ" parameter. The
                // rain law's a and n are copied only when that object exists.
                pcb.Metodo = sMetodo;

                csiObject par = component.getObject(ListCsi.csiLeggePioggia, 1);
                if (!Object.Equals(par, null))
                {
                	pcb.setVar("a", par.getVarD("a"));
	                pcb.setVar("n", par.getVarD("n"));
                }

                // The calculator's Area is Ac divided by 100, so an Ac of 250 becomes 2.5.
                pcb.setVar("Area", Ac / 100.0);
                pcb.setVar("Phi", Phi);

                if (sMetodo.Equals("Giandotti"))
                {
                    // Giandotti gets the drop H as length times slope (1200 m at 2 % gives 24) and
                    // the length in kilometres to three decimals (1200 becomes 1.2). Ventura gets
                    // only the slope as a fraction, Pasini gets slope and length, and Kirpich gets
                    // the same drop as Zmax with Zo 0.
                    pcb.setVar("H", this.lunghezza_calc * this.pendenza_calc / 100.0);
                    pcb.setVar("L", Math.Round(this.lunghezza_calc / 1000.0, 3));
                }
                else if (sMetodo.Equals("Ventura"))
                {
                    pcb.setVar("Im", this.pendenza_calc / 100.0);

                }
                else if (sMetodo.Equals("Pasini"))
                {
                    pcb.setVar("Im", this.pendenza_calc / 100.0);
                    pcb.setVar("L", Math.Round(this.lunghezza_calc / 1000.0, 3));
                }
                else if (sMetodo.Equals("Kirpich"))
                {
                    pcb.setVar("Zmax", this.lunghezza_calc * this.pendenza_calc / 100.0);
                    pcb.setVar("Zo", 0);
                    pcb.setVar("L", Math.Round(this.lunghezza_calc / 1000.0, 3));
                }

                // Shows the calculator for editing before Q is read. tc and u are reset to 0
                // afterwards, and Q becomes the new design discharge.
                csiActionCommand.ShowDataEdit(component, this, pcb.csiType(), pcb.ID,true);

                setVar("tc", 0);
                setVar("u", 0);
                return pcb.Q;
            }
            else
            {
                return value;
            }
        }
        else return value;
    }

    [FilterColor(true)]
    [SdM(uSdM.m, uSdM.ft)]
    [Description("Altezza della sezione")]
    [Category("C) Geometria")]
    public double Altezza
    {
        get
        {
            csiForma2D forma = this.getTipologia().Forma2D;
            // Height of the typology's shape in metres, or 0 when there is no shape.
            if (forma != null)
                return setVarD("Altezza", forma.getAltezza(uSdM_L.m));
            else
                return setVarD("Altezza", 0.000);
        }
    }

    /// <summary>
    /// Stored design discharge; its editor attribute lets the grid call calc to compute it.
    /// </summary>
    [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
    [SdM(uSdM.mc_sec, uSdM.mc_sec)]
    [FilterColor(true)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(1, 1, 0)]
    [Category("D) Caratteristiche idrauliche")]
    [Description("Portata di progetto")]
	[Decimal(4)]
    public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }

    [SdM(uSdM.m_sec, uSdM.m_sec)]
    [FilterColor(true)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category("D) Caratteristiche idrauliche")]
    [Description("Velocità")]
    [Range("[0;20]")]
    public double V
    {
        get
        {
            createSez();
            if (Object.Equals(sez, null)) return setVarD("V", 0);
            // Velocity at the normal depth h for the computed slope. The setter goes through
            // setVarRange with the [0;20] range attribute.
            return setVarD("V", sez.getVu(this.h, this.pendenza_calc/100.0));
        }
        set { setVarRange("V", value); }
    }

    /// <summary>
    /// Category names that group the properties in the grid.
    /// </summary>
    const string catVerIdr = "V) Verifica Idraulica";

    const string catDatiQPioggia = "D) Dati portata di pioggia";
    
    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catVerIdr)]
    [Description("Tirante idrico")]
    public double h { get
                      {
                          createSez();
                          // Normal depth for the design discharge at the computed slope, or 0
                          // without a section.
                          if (!Object.Equals(this.sez, null))
                            return setVarD("h", sez.gethu(Qo, this.pendenza_calc / 100.0));
                          else
                            return setVarD("h", 0.000);
                      } }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Carico totale")] 
    public double H
    {
        get
        {
            createSez();
            // The getter stores the section's total height, whereas veridr stores sez.getH(h, Qo)
            // under the same name.
            return setVarD("H", sez.getHTot());
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Corda")] 
    public double Corda
    {
        get
        {
            createSez();
            // Corda, Chi, Sigma, Ri and Zita are all evaluated at the normal depth h. Because
            // reading h also rebuilds the section, each of these reads builds it twice.
            return setVarD("Corda", sez.getCorda(h));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Perimetro bagnato")] 
    public double Chi
    {
        get
        {
            createSez();
            return setVarD("Chi", sez.getChi(h));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Superficie bagnata")] 
    public double Sigma
    {
        get
        {
            createSez();
            return setVarD("Sigma", sez.getSigma(h));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Raggio idraulico")] 
    public double Ri
    {
        get
        {
            createSez();
            return setVarD("Ri", sez.getRi(h));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Tirante critico")] 
    public double hc
    {
        get
        {
            createSez();
            // Critical depth comes from the design discharge, and Vc is then taken at that depth.
            return setVarD("hc", sez.gethc(this.Qo));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Velocità critica")] 
    public double Vc
    {
        get
        {
            createSez();
            return setVarD("Vc", sez.getVc(hc));
        }
    }

    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Numero di Froude")] 
    public double Froude
    {
        get
        {
            createSez();
            // Froude number at normal depth and computed slope; Qc below is also taken at the
            // normal depth.
            return setVarD("Froude", sez.getFr(h, this.pendenza_calc / 100.0));
        }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Zita")] 
    public double Zita
    {
        get
        {
            createSez();
            return setVarD("Zita", sez.getZita(h));
        }
    }

    [SdM(uSdM.mc_sec, uSdM.mc_sec)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0), Browsable(false)]
    [Category(catVerIdr)]
    [Description("Portata di stato critico")] 
    public double Qc
    {
        get
        {
            createSez();
            return setVarD("Qc", sez.getQc(h));
        }
    }


    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catVerIdr)]
    [Description("Franco")]
	[FilterColor(true)]
    public double Franco {
        get
        {
            createSez();
            // Freeboard is total height minus normal depth, so a 1.0 m section carrying 0.7 m
            // leaves 0.3. Without a section it is 0.
            if (!Object.Equals(this.sez, null))
                return setVarD("Franco", sez.getHTot() - h);
            else
                return setVarD("Franco", 0.000);
        }
    }

    [DisplayName("Coeff.udometrico")]
    [Description("Coefficiente udometrico [l/s/ha]")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catVerIdr)]
    public double u
    {
        get
        {
            // u and tc are stored values that calc resets to 0 after each discharge calculation.
            return getVarD("u");
        }
    }

    [SdM(uSdM.min, uSdM.min)]
    [DisplayName("Tempo di corrivazione")]
    [Description("Tempo di corrivazione")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catVerIdr)]
    public double tc
    {
        get { return getVarD("tc"); }
    }
    [Description("Intensità di pioggia")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Browsable(false)]
    [Category(catVerIdr)]
    public double intensità
    {
        get { return getVarD("intensità"); }
    }

    [Description("Area colante totale")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Browsable(false)]
    [Category(catVerIdr)]
    public double SumAc
    {
        get { return getVarD("SumAc"); }
    }

    [Description("Phi medio")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Browsable(false)]
    [Category(catVerIdr)]
    public double AvgPhi
    {
        get { return getVarD("AvgPhi"); }
    }

    [Description("Categoria")]
    [TypeConverter(typeof(objStringConverter))]
    [Category("A) Generale")]
	[RefKey(2, "CategoriaCanale.Descrizione")]
    public string Categoria
    {
        get
        {
            // An unset category reads "(non assegnato)", the value getTooltip tests for. Choices
            // come from _ListofCategorie through objStringConverter.
            return getCheckString("Categoria", "(non assegnato)");
        }
        set { setVar("Categoria", value); }
    }

    // aree colanti
    [SdM(uSdM.ha, uSdM.ha)]
    [DisplayName("Area colante")]
    [Description("Area colante")]
    [FilterColor(true)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catDatiQPioggia)]
    [Range("[0;100]")]
	[Decimal(2)]
    public double Ac
    {
        get { return getVarD("Ac"); }
        // Ac, Phi, Wp and tr are stored through setVarRange with their Range attributes: [0;100],
        // [0;1], [0;100] and [0;60].
        set { setVarRange("Ac", value); }
    }

	// phi
    [DisplayName("Coeff.di afflusso")]
    [Description("Coefficiente di afflusso medio")]
    [FilterColor(true)]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catDatiQPioggia)]
    [Range("[0;1]")]
    public double Phi
    {
        get { return getVarD("Phi"); }
        set { setVarRange("Phi", value); }
    }

    // Wp
    [DisplayName("Volume piccoli invasi")]
    [Description("Volume piccoli invasi [mc/ha]\r\n" +
                 "Parametro utilizzato con i metodi di invaso/Iannelli")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category(catDatiQPioggia)]
    [Range("[0;100]")]
    public double Wp
    {
        get
        {
            return getVarD("Wp");
        }
        set { setVarRange("Wp", value); }
    }

    // tr
    [DisplayName("Tempo di ruscellamento")]
    [Description("Tempo di ruscellamento [min]\r\n" +
                 "Parametro utilizzato con i " +
                 "metodi cinematici/corrivazione")]
    [Position(-1, -1, 0)]
    [Category(catDatiQPioggia)]
    [Range("[0;60]")]
    public int tr
    {
        get
        {
            return getVarI("tr");
        }
        set { setVarRange("tr", value); }
    }

    [Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
    [Category(catVerIdr)]
    [Position(-1, -1, 0)]
    public double K
    {
        get
        {
            // Roughness for the resistance formula named in the "CalcoloReteDeflusso.Formula"
            // parameter, stored under "K".
            return setVarD("K", getK(csiParser.resolve(component, "CalcoloReteDeflusso.Formula")));
        }
    }

    [SdM(uSdM.mc_sec, uSdM.mc_sec)]
    [Description("Capacità idraulica massima")]
    [TypeConverter(typeof(selneNorDoubleConverter))]
    [Position(-1, -1, 0)]
    [Category("D) Caratteristiche idrauliche")]
	[FilterColor(true)]
    public double Qmax
    {
        get
        {
            // Maximum capacity from calcQmax, which returns 0 on any failure.
            return setVarD("Qmax", calcQmax());
        }
    }

    public override point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno)
    {
        return base.drawSezione(mode, rif, Prog, Qp_asse, terreno);
    }

    /// <summary>
    /// Rebuilt by each createSez call, and null when the shape type is not one of the three handled
    /// there.
    /// </summary>
    public sezIdr sez = null; 

    public void createSez()
    {
    	csiForma2D forma = this.getTipologia().Forma2D;

        //creazione sezione per calcoli idraulici

        // tipoformula
        string FormulaPL = csiParser.resolve(component, "CalcoloReteDeflusso.Formula");
        // The formula name selects the section's resistance-formula type. K is stored before the
        // section is built because the constructors read this.K.
        sezIdr.TipoFormulaPL tPL = sezIdr.getFormulaPL(FormulaPL);

        //ks derivante dal tipo di formulaPL
        this.setVarD("K", getK(FormulaPL));

        // sez is cleared first, so an unhandled shape type leaves it null.
        sez = null;
        // The rectangular case matches any type starting with "Rettangolare", while the
        // trapezoidal and open-polygon types must match exactly. The open polygon becomes a
        // generic section built from the shape's points.
        if (forma.Tipo.StartsWith("Rettangolare"))
		{
			sez = new sezRett("S", forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), 0.0, tPL, this.K);
		}
		else
		if (forma.Tipo.Equals("Trapezia"))
		{
			// Side inclination is in degrees and is passed as its tangent, so 45° gives 1.0.
			sez = new sezTrap("S", forma.getLunghezza(uSdM_L.m), forma.getAltezza(uSdM_L.m), Math.Tan(forma.getInclinazione() * Math.PI / 180), tPL, this.K);
		}
		else
		if (forma.Tipo.Equals("Poligonale aperta"))
		{
			//aperta o chiusa la sua istanza è generica.
			sez = new sezGen("S", tPL, this.K);

			((sezGen)sez).setCoords(forma.Punti, 1.0);
		}
    }

    // calcolo della QMax
    public double calcQmax()
    {
        createSez();
        try
        {
            double Q = this.sez.getQuMax(this.pendenza_calc / 100.0);
            return Q;
        }
        catch
        {
            // Any failure, a null section included, gives 0.
            return 0.000;
        }
    }

    /// <summary>
    /// Verifica idraulica
    /// </summary>
    public void veridr()
    {
        createSez();
        try
        {
            // Results are stored only for a nonzero computed slope. Any exception is swallowed, so
            // values stored before it stay in place.
            if (this.pendenza_calc != 0.00)
            {
                // h is stored first because the values that follow are evaluated at this.h.
                setVarD("h", sez.gethu(this.Qo, this.pendenza_calc / 100.0));
                setVarD("V", sez.getVu(this.h, this.pendenza_calc / 100.0));

                setVarD("H", sez.getH(this.h, this.Qo)); // a carico totale
                setVarD("Zita", sez.getZita(this.h));
                setVarD("Corda", sez.getCorda(this.h));
                setVarD("Chi", sez.getChi(this.h));
                setVarD("Sigma", sez.getSigma(this.h));
                setVarD("Ri", sez.getRi(this.h));
                setVarD("hc", sez.gethc(this.Qo));
                setVarD("Vc", sez.getVc(this.hc));
                setVarD("Qc", sez.getQc(this.h));
                setVarD("Froude", sez.getFr(this.h, this.pendenza_calc / 100.0));

                setVarD("Franco", sez.getHTot() - h);
                setVarD("Qmax", this.calcQmax());
            }
        } catch { }
    }

    public override csiVerificaIdraulica getVerificaIdraulica(int mode)
    {
        csiVerificaIdraulica vi = new csiVerificaIdraulica();

        double Fmin = 0;
        double Vmax = 0;

        // Fmin is the minimum freeboard, read from the component parameters.
        Fmin = csiParser.resolveD(component, "CalcoloReteDeflusso.Fmin");
        Vmax = csiParser.resolveD(component, "CalcoloReteDeflusso.Vmax");

        vi.Qp = this.Qo;
        vi.Qmax = this.calcQmax();

        // Passes when freeboard reaches Fmin and the discharge is nonzero. A freeboard of 0.12
        // with Fmin 0.2 gives "Franco insufficiente: 0.12<0.2". A zero discharge reports that
        // instead, whatever the freeboard.
        vi.bResult = (this.Franco >= Fmin && vi.Qp != 0);

        if (vi.Qp == 0) vi.status = "Portata di progetto nulla";
        else
        if (vi.bResult) vi.status = "Verifica soddisfatta";
        else vi.status = "Franco insufficiente: " + this.Franco.ToString("0.##") + "<" + Fmin.ToString("0.##");


        // Status and capacity are stored so the list view can show them.
        setVarS("VerificaIdraulica", vi.status);
        setVarD("Qmax", vi.Qmax);
        return vi;
    }

    /// <summary>
    /// Only names that ExtStrings.existsString matches against "Tipologia" invalidate the whole
    /// calculation.
    /// </summary>
    public override bool invalidateCalc(string name)
    {
        // questa proprietà invalida tutto il calcolo idraulico
        if(ExtStrings.existsString(name,"Tipologia")) return true;

        return false;
    }

    public override bool recalc(string name)
    {
        // "@activate" rebuilds elevations through the parameterless recalcQuote, and every other
        // name reruns veridr. When the name invalidates the calculation, the component's
        // calculated flag is cleared. The method always returns true.
        if (name.Equals("@activate"))
            recalcQuote();
        else
            veridr();

        // invalida intero calc in base all'id della proprietà
        if (component.bCalculate && invalidateCalc(name)) component.bCalculate = false;
        return true;
    }

    // vertice i-esimo (base 1) dell'asse del canale
    public point3D getVertex(int i)
    {
        // i is 1-based, as in the other axis helpers.
        return csiRappresentazioneMultiLinea.getVertex(this, i);
    }

    // linea di sezione ortogonale al tratto i (vertici i, i+1 di coords) nel punto a frazione t del tratto:
    // n punti da -semilarghezza a +semilarghezza rispetto all'asse
    public point3D[] getSection(int i, double t, double semilarghezza, int n)
    {
        // Uses the coords field as currently loaded. i is a 1-based segment index from 1 to
        // coords.Length − 1, and the segment joins vertices i and i+1.
        point3D A = coords[i - 1], B = coords[i];
        double dx = B.x - A.x, dy = B.y - A.y;
        double L = Math.Sqrt(dx * dx + dy * dy);
        if (L <= 0 || n < 2) return null;
        // (nx, ny) is the unit normal turned 90° left of the segment direction. A zero-length
        // segment, or fewer than two points, gives null.
        double nx = -dy / L, ny = dx / L;
        double x0 = A.x + t * dx, y0 = A.y + t * dy, z0 = A.z + t * (B.z - A.z);
        point3D[] pts = new point3D[n];
        for (int k = 0; k < n; k++)
        {
            // Points are spaced evenly across the full width at the segment's interpolated
            // elevation. Segment (0,0)–(10,0) with t 0.5, semilarghezza 2 and n 3 gives (5,−2),
            // (5,0) and (5,2).
            double s = -semilarghezza + 2.0 * semilarghezza * k / (n - 1);
            pts[k] = new point3D(x0 + s * nx, y0 + s * ny, z0);
        }
        return pts;
    }

    private class objStringConverter : StringConverter
    {
        /// <summary>
        /// The values are standard and exclusive, so the grid offers only the listed categories;
        /// properties other than Categoria get null.
        /// </summary>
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
            if (context.PropertyDescriptor.Name.Equals("Categoria"))
            {
                return new StandardValuesCollection(_ListofCategorie);
            }
            else return null;
        }
    }
    /// <summary>
    /// Shared by all channels and refilled by each init.
    /// </summary>
    public static string[] _ListofCategorie;
}


}
