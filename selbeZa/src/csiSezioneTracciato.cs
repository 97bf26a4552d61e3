/*
 * Places a cross-section on a linked alignment or transport element at a chainage (Progressiva).
 * It samples terrain heights at 2N+1 points on a line perpendicular to the axis, across the band
 * Larghezza, and stores them as the object's coordinates. In drawmode 0 it draws that line in
 * plan. In drawmode 3 it draws a sheet-scaled section: terrain profile, title block, the design
 * section drawn by the linked element, the areas from the template csiSezioneStradale outline and,
 * except for type 192, an excavation trench. SezX/SezY and their inverses convert model heights
 * and offsets to sheet units with Scala and Fondamentale. The fields elem, r, s, t and pTerreno
 * are shared between methods, so getModelPoint depends on the last getModelloTerreno call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace selbeZa
{
    public class csiSezioneTracciato : csiAnnotation
    {
        #region class data
        /// <summary>
        /// pto is the axis point at Progressiva with the design height as z; qto is the same plan
        /// point with the terrain height; draw fills both.
        /// </summary>
        public point3D qto;
        public point3D pto;
        /// <summary>
        /// Static, so shared by every instance: _data holds the table last shown by the data-sheet
        /// command, and profilo, when set, drives getNext, getPrevious, getFirst and getLast.
        /// </summary>
        public static DataTable _data;
        public static csiProfilo profilo;
        #endregion

        #region variabili
        /// <summary>
        /// Found once by drawSezioneScavo and reused on later draws of this object.
        /// </summary>
        private csiSezioneScavo _sezScavo;
        /// <summary>
        /// Cache of the linked object; getElemento fills it on demand, while draw and
        /// getModelloTerreno overwrite it.
        /// </summary>
        private csiObject elem = null;
        /// <summary>
        /// 1-based vertex index, taken from LinkPos in draw or picked near the chainage in
        /// drawSezioneScavo.
        /// </summary>
        private int v = 0;
        /// <summary>
        /// Samples on each side of the axis: 2 gives five terrain points.
        /// </summary>
        private int N = 2;
        private point3D[] mTerreno = null;
        private point2D[] pTerreno = null;
        /// <summary>
        /// Lines shared by getModelloTerreno and getModelPoint: r runs along the axis or a radius,
        /// s and t across or along the cross line.
        /// </summary>
        private retta r = null;
        private retta s = null;
        private retta t = null;
        /// <summary>
        /// Title-block layout in sheet units: LIniCrt is the margin beside the section, hCrt the
        /// row height, HCrt the block height (reset in drawCartiglio) and hCar the text height.
        /// </summary>
        private double LIniCrt = 5;
        private double hCrt = 1.5;
        private double HCrt = 6;
        private double hCar = 0.25;
        /// <summary>
        /// Terrain model used for every height lookup; checkTerritorio, getModelloTerreno and draw
        /// fill it.
        /// </summary>
        private csiTerritorio territorio = null;
        #endregion

        #region constructor
        public csiSezioneTracciato(csiComponent component)
            : base(component)
        {

        }

        public csiSezioneTracciato(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiSezioneTracciato(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

       #endregion

        #region methods
        /// <summary>
        /// New sections default to scale 200, datum 0 and band width 20.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Scala = 200;
            Fondamentale = 0;
            Larghezza = 20;
        }
        public override void init()
        {
            base.init();
        }
        /// <summary>
        /// Fetches the first territory object once; later calls return at once.
        /// </summary>
        public void checkTerritorio()
        {
            if (territorio != null)
                return;
            territorio = (csiTerritorio)(component.getObject(csiTerritorio.CSI_TYPE, 1));
        }
        #region implementazione csiObject
        public override string objectName()
        {
            return "SezioneTracciato";
        }

        public override string objectListName()
        {
            //evita il prefisso
            return "SezioniTracciato";

        }
        /// <summary>
        /// Type 484 is the value add, find and the navigation methods pass to the component when
        /// they look for sections.
        /// </summary>
        public override int csiType()
        {
            return 484;
        }

        public override int getIcon(int mode)
        {
            return 287;
        }

        public override string getGeometryType(string viewtype)
        {
            return "lineare";
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// The tooltip shows the name followed by the chainage in brackets.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            return "Sezione " + Nome + "(" + ExtConvert.ToString(Progressiva) + ")";
        }
        /// <summary>
        /// Inherited placement and styling properties are hidden, leaving chainage, heights, scale
        /// and areas in the grid.
        /// </summary>
        public override string[] getHideProperties()
        {
            var properties = new List<string>(base.getHideProperties());
            properties.AddRange(new string[] { "Tipologia", 
			    "Lunghezza", 
			    "Stile", 
			    "SezioneTipo", 
			    "Disabilitato", 
			    "X", "Y", "Z", "XLog", "YLog", "ZLog", "Piano", "rotZ", "CoordinateLog"});
            return properties.ToArray();
        }
        //Redefine Etichetta
        public override bool HasEtichette()
        {
            return true;
        }
        /// <summary>
        /// Only the section view (drawmode 3) shows coordinates: sheet units are turned back into
        /// model values, so at scale 200 and datum 100 a sheet point (5, 2) is labelled [10,104].
        /// </summary>
        public override string getLabelCoords(csiDrawMode mode, double x, double y)
        {
            if (mode.drawmode == 3)
            {
                // coordinate riferite all'asse sezione (+ a sinistra, - a destra)
                // la progressiva aumenta da sinistra a destra in entrambi i casi
                double cx = invSezX(x);
                double cy = invSezY(y);
                return " [" + cx.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "," + cy.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]";

            }
            else
                return "";
        }
        public override bool includiInTavola()
        {
            return true;
        }
        /// <summary>
        /// Builds the reference passed to the linked element's drawSezione: x origin SezX(0) = 0,
        /// scale 100/Scala (0.5 at 200), and y at the sheet position of the design height.
        /// </summary>
        public override csiRifInfo getChildRif()
        {
            if (Scala == 0)
                Scala = 200;
            //		3/3/10 in realtà l'origine é sull'asse tangente alla progressiva
            //		xm=0, ym=quota progetto asse
            //		offset + xm across direction
            //		offset + ym along direction
            // l'offset qui viene dato dll'offset del cartiglio
            //		e spostato a sx zero progressiva, ma solo in lunghezza
            //		xm/100->cm*scala
            //		ym/100=(y*m*scala-fondamentale)/scala->cm
            //		zoom=1/scala*100
            csiRifInfo rifInfo = new csiRifInfo(SezX(0), 0, 0, 1.0 / Scala * 100, 0);
            //dipende dal tipo di progressiva
            checkTerritorio();
            elem = (this.getElemento());
            // For these types the design height comes from the element itself; type 192 is then
            // overridden by the altimetric element found by its Nome, and alignment elements use
            // 0, which SezY maps to -Fondamentale/Scala·100, e.g. -50 with datum 100 at scale 200.
            if (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 124 || elem.csiType() == 115)
            {
                csiEMTrasporto emt = (csiEMTrasporto)elem;
                double q = emt.getQuotaProgetto(Progressiva);
                rifInfo.y = SezY(q);
            }

            if (elem.csiType() == 192)
            {
                csiEMTrasporto els = (csiEMTrasporto)elem;
                els.coords = elem.loadCoords(0);
                point3D p = new point3D(els.coords[0].x, els.coords[0].y, 0);
                point3D pZ = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                double q = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, els.Nome, Progressiva);
                rifInfo.y = SezY(q);
            }
            else if (elem.csiType() == csiObjectType.ElementoTracciato)
            {
                rifInfo.y = SezY(0);
            }
            return rifInfo;
        }
        #endregion
        #region commands
        /// <summary>
        /// Creates a section at a vertex of a transport element, given by LinkPos, and adds it to
        /// the component with its terrain samples stored in coordinate slot 0.
        /// </summary>
        public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, string LinkPos, double Larghezza, int N, string SezioneTipo)
        {
            csiSezioneTracciato sez = new csiSezioneTracciato(component);
            sez.createDataRow();
            sez.setDefault();
            // The name is generated from Nome followed by "."; LinkET gets the same value as Link.
            sez.Nome = component.getNextName(484, Nome + ".");
            sez.Link = Link;
            sez.LinkPos = LinkPos;
            sez.LinkET = Link;
            sez.Larghezza = Larghezza;
            sez.SezioneTipo = SezioneTipo;
            csiEMTrasporto em = (csiEMTrasporto)csiObjectLink.getCsiObject(component, Link);
            // The vertex chainage from getProg is divided by 100 before being stored; when the
            // link does not resolve, Progressiva keeps its default.
            if (em != null)
                sez.Progressiva = csiRappresentazioneMultiLinea.getProg(em, Convert.ToInt16(LinkPos), true) / 100;
            // LinkPos is parsed as the 1-based vertex index, and half of Larghezza is sampled on
            // each side.
            sez.coords = sez.getModelloTerreno(Convert.ToInt32(LinkPos), N, Larghezza / 2);
            sez.saveCoords(0, sez.coords);
            component.addNewObject(sez);
            return sez;
        }
        /// <summary>
        /// Creates a section at chainage prog on the element at Link; when getModelloTerreno
        /// returns null, nothing is added and null is returned.
        /// </summary>
        public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, double prog, double Larghezza, int N, string SezioneTipo, string LinkET)
        {
            csiSezioneTracciato sez = new csiSezioneTracciato(component);
            sez.createDataRow();
            sez.setDefault();
            sez.Nome = component.getNextName(484, Nome + ".");
            sez.Link = Link;
            sez.LinkPos = "";
            sez.LinkET = LinkET;
            sez.Larghezza = Larghezza;
            sez.Progressiva = prog;
            sez.SezioneTipo = SezioneTipo;
            sez.coords = sez.getModelloTerreno(prog, N, Larghezza / 2);
            if (sez.coords != null)
            {
                sez.saveCoords(0, sez.coords);
                component.addNewObject(sez);
                return sez;
            }
            return null;
        }
        /// <summary>
        /// Il checkActionCommand è la funzione generica di preparazione comandi
        /// </summary>
        /// <param name="ac">ActionCommmand da controllare e modificare</param>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For list command 1 in mode 0, the visible columns are set to the name, the chainage,
            // both heights, the width and the two areas.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Progressiva;QuotaTer;QuotaPrg;Larghezza;AreaScavo;AreaRiporto";
            }
            return ac;
        }
        /// <summary>
        /// Built fresh on every call and used by ExecuteAction to turn action codes back into
        /// titles, so the order and conditions here decide each command's code.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
	        Dictionary<string, csiActionCommand> res = base.getCommands();
	        if (Object.Equals(res, null))
		        res = new Dictionary<string, csiActionCommand>();
	        csiActionCommand ac = null;
	        ac = new csiActionCommand(component, this);
	        ac.cmd = 5;
	        ac.ot_type = csiType();
	        ac.objID = ID;
	        ac.title = "Disegna Sezione";
	        ac.icon = 287;
	        ac.drawmode = 3;
	        ac.bMultipleAction = false;
	        ac.bCADView = true;
	        ac.bDataEditView = true;
	        ac.bDataListView = true;
	        res.Add(ac.title, ac);


	        ac = new csiActionCommand(component, this);
	        // Codes are res.Count + 1 at insertion time and depend on how many commands the base
	        // class returned; with an empty base, "Tabella dati" gets 2 and "Aggiorna altimetria"
	        // 3.
	        ac.cmd = res.Count + 1;
	        ac.bDataEditView = true;
	        ac.bSend2obj = true;
	        ac.ot_type = csiType();
	        ac.objID = ID;
	        ac.icon = 345;
	        ac.title = "Tabella dati";
	        res.Add(ac.title, ac);

	        ac = new csiActionCommand(component, this);
	        ac.cmd = res.Count + 1;
	        ac.bDataEditView = true;
	        ac.bSend2obj = true;
	        ac.ot_type = csiType();
	        ac.objID = ID;
	        ac.icon = 1078;
	        ac.title = "Aggiorna altimetria";
	        ac.bDataListView = true;
	        res.Add(ac.title, ac);

	        elem = this.getElemento();
	        // The excavation-parameters command appears only for type 192 elements that have an
	        // excavation type; it opens that object (type 208) by its ID.
	        if (elem != null && elem.csiType() == 192)
	        {
		        csiEMTrasporto emt = (csiEMTrasporto)elem;
		        if (!Object.Equals(emt, null) && !Object.Equals(emt.getTipologiaScavo(), null))
		        {
                    ac = new csiActionCommand(component, this);
                    ac.cmd = 30;
			        ac.ot_type = 208;
			        ac.objID = emt.getTipologiaScavo().ID;
			        ac.icon = 1110;
			        ac.bDataEditView = true;
			        ac.bCADView = true;
			        ac.title = "Parametri sezione tipo scavo";
			        ac.bMultipleAction = false;
			        res.Add(ac.title, ac);
		        }
	        }
	        ac = new csiActionCommand(component, this);
	        ac.cmd = res.Count + 1;
	        ac.bSend2obj = true;
	        ac.ot_type = csiType();
	        ac.objID = ID;
	        ac.title = "Ricalcola aree";
	        res.Add(ac.title, ac);
	
	        return res;
        }
        /// <summary>
        /// L'isEnabledCommand è la funzione generica di esame comandi
        /// </summary>
        /// <param name="title">Comando da controllare</param>
        /// <param name="mode">Modo di disegno correntemente attivo</param>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // In the section view (drawmode 3) these titles are disabled, including "Disegna
            // Sezione"; in every other mode all commands are enabled.
            if (mode.drawmode == 3)
            {
                if (title.Equals("Dividi"))
                    return false;
                if (title.Equals("Tipologia"))
                    return false;
                if (title.Equals("Disegna Sezione"))
                    return false;
                if (title.Equals("Etichette"))
                    return false;
                if (title.Equals("Aggiorna"))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Esecuzione dei comandi
        /// </summary>
        /// <param name="action">codice di comando generico: BASE/MAX_ACTION</param>
        /// <param name="param1">significato definito dal chiamante</param>
        /// <param name="param2">significato definito dal chiamante</param>
        /// <param name="param3">significato definito dal chiamante</param>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Dispatch is by title: any title starting with "Tabella" opens the data sheet, and
            // any title containing "altimetria" updates heights; other titles go to the base
            // class.
            string cmdName = component.getCommandKey(getCommands(), action);
	        if (cmdName.StartsWith("Tabella"))
	        {
		        // The sheet edits a new table held in the static _data; heights are written back
		        // only when ShowDataSheet returns true.
		        _data = createData();
                loadData(_data);
		        if (csiActionCommand.ShowDataSheet(component, this, "Dati sezione", _data, null))
			        saveData(_data);
		        return true;	
	        }
	        else if (cmdName.Equals("Ricalcola aree"))
	        {
		        calcolaAree();
		        return true;
	        }
	        else if (cmdName.Contains("altimetria"))
	        {
		        updateAltimetria();
		        return true;
	        }
	        else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region metodi particolari
        /// <summary>
        /// Returns the first section in component order at the given chainage for the element
        /// linkElemento, or null.
        /// </summary>
        public static csiSezioneTracciato find(csiComponent component, string linkElemento, double prog)
        {
	        csiObject[] sectList = component.getObjects(484);
	        foreach (csiObject obj in sectList)
	        {
		        // Chainages are compared after rounding to two decimals, so 100.004 matches 100.0;
		        // sections with an empty Link are skipped.
		        if (Math.Round(obj.getVarD("Progressiva"), 2) == Math.Round(prog, 2) && !obj.Link.Equals(""))
		        {
			        csiObject objS = csiObjectLink.getCsiObject(component, linkElemento);
			        csiObject l = csiObjectLink.getCsiObject(component, obj.Link);
			        // A section matches when it links to the element directly, or when it links to
			        // an alignment element whose Elemento equals the target's getName.
			        if (linkElemento.Equals(obj.Link))
				        return (csiSezioneTracciato)obj;
			        else if (l.csiType() == csiObjectType.ElementoTracciato && ((csiElementoTracciato)l).Elemento.Equals(objS.getName()))
				        return (csiSezioneTracciato)obj;
		        }
	        }
	        return null;
        }
        /// <summary>
        /// Same matching over the inclusive chainage range progIni to progEnd, except that the
        /// alignment element is compared with getLinkName; all matches are returned in component
        /// order.
        /// </summary>
        public static csiObject[] find(csiComponent component, string linkElemento, double progIni, double progEnd)
        {
	        List<csiObject> res = new List<csiObject>();
	        csiObject[] sectList = component.getObjects(484);
	        foreach (csiObject obj in sectList)
	        {
		        double prog = Math.Round(obj.getVarD("Progressiva"), 2);
		        if (prog >= Math.Round(progIni, 2) && prog <= Math.Round(progEnd, 2) && !obj.Link.Equals(""))
		        {
			        csiObject objS = csiObjectLink.getCsiObject(component, linkElemento);
			        csiObject l = csiObjectLink.getCsiObject(component, obj.Link);
			        if (linkElemento.Equals(obj.Link))
				        res.Add(obj);
			        else if (l.csiType() == csiObjectType.ElementoTracciato && ((csiElementoTracciato)l).Elemento.Equals(objS.getLinkName()))
				        res.Add(obj);
		        }
	        }
	        return res.ToArray();
        }
        /// <summary>
        /// For SezioneTipo the user picks a template section from a list and its Nome is returned,
        /// or "" if nothing is picked; any other variable keeps its value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
	        if (varname.Equals("SezioneTipo"))
	        {
		        csiSezioneStradale ss = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiDB.DB.ot_SezioneEMT, "", true);
		        if (!Object.Equals(ss, null))
			        return ss.Nome;
		        else
			        return "";
	        }
	        else
		        return value;
        }

        // conversione da m/cm real a cm
        public double SezX(double xm)
        {
            double res;
            // At scale 200, 10 m becomes 10·100/200 = 5 sheet units; the Scala getter turns 0 into
            // 200, so this division does not see zero.
            res = ((xm * 100.0) / Scala);
            // viene traslata lungo la direzione del foglio
            // in quanto la scala è un valore valido per tutti gli assi
            res += 0;
            return res;
        }
        // conversione da cm a m/cm rispetto all'asse del modello
        public double invSezX(double xcm)
        {
            double res = xcm;
            // Inverse of SezX: 5 / (100/200) = 10.
            res /= (100 / Scala);
            return res;
        }
        // conversione da m/cm a cm del foglio
        public double SezY(double ym)
        {
            double res;
            // The datum is subtracted first: height 104 with Fondamentale 100 at scale 200 gives
            // (4/200)·100 = 2.
            res = ((ym - Fondamentale) / Scala) * 100;
            res += 0;
            return res;
        }
        // conversione da cm foglio a m/cm del modello
        public double invSezY(double ycm)
        {
            double res = ycm;
            // Inverse of SezY: 2·200/100 + 100 = 104.
            res *= (Scala / 100);
            res += Fondamentale;
            return res;
        }
	/// <summary>
	/// Point at offset x on the cross line: a parallel to r at distance x is intersected with s, so
	/// r and s must already be set by the vertex overload of getModelloTerreno.
	/// </summary>
	public point3D getModelPoint(double x)
	{
		retta L = new retta(false);
		L.rettaParall(r, x);
		return L.interseca2(s);
	}
        public static DataTable createData()
        {
            // Columns created without a type hold strings, which is why saveData casts each cell
            // to string.
            DataTable res = new DataTable();
            res.TableName = "Sezione";
            res.Columns.Clear();
            res.Columns.Add(new DataColumn("Prog"));
            res.Columns.Add(new DataColumn("Qt"));
            return res;
        }
        /// <summary>
        /// Fills the table with one row per stored point: the signed offset from the axis point and
        /// the stored height.
        /// </summary>
        public void loadData(DataTable dt)
        {
	        int cut = 0;
	        string[] line = new string[2];
	        List<point2D> l = new List<point2D>();
	        point3D pm = getPuntoAsse();
            coords=loadCoords(0);
	        if (coords !=null)
	        {
		        for (int i = 1; i <= coords.Length; i++)
		        {
			        // Offsets are plan distances from the axis point, rounded to two decimals; the
			        // last point at distance 0 sets cut, and points before it get a minus sign, so
			        // 10, 5, 0, 5, 10 become -10, -5, 0, 5, 10; with no zero all stay positive.
			        double x = Math.Round( geometry.calcDist(coords[i - 1], pm), 2);
			        if (x == 0)
				        cut = i;
			        l.Add(new point2D(x, coords[i - 1].z));
		        }
	        }
	        for (int i = 1; i <= l.Count; i++)
	        {
		        if (i < cut)
			        line[0] = ExtConvert.ToString(-l[i-1].x);
		        else
			        line[0] = ExtConvert.ToString(l[i - 1].x);
		        line[1] = ExtConvert.ToString(l[i - 1].y);
		        dt.Rows.Add(line);
	        }
        }
        /// <summary>
        /// Only the Qt column is applied, as new z values in row order; the Prog column is parsed
        /// but plan positions stay as stored.
        /// </summary>
        public void saveData(DataTable dt)
        {
	        point3D asse = getPuntoAsse();
	        List<point2D> l = new List<point2D>();
            coords=loadCoords(0);
	
	        for (int i = 1; i <= dt.Rows.Count; i++)
	        {
		        string str1 = (string)dt.Rows[i - 1][0];
		        string str2 = (string)dt.Rows[i - 1][1];
		        point2D p = new point2D(ExtConvert.ToDouble(str1), ExtConvert.ToDouble(str2));
		        l.Add( p);
	        }
	        // When the row count differs from the point count, no height changes, yet the points
	        // are still saved.
	        if (coords.Length == l.Count)
	        {
		        for (int i = 1; i <= l.Count; i++)
			        coords[i - 1].z = l[i - 1].y;
	        }
            saveCoords(0,coords);
        }

        /// <summary>
        /// Resolves Link only while the cache is empty; later calls return the cached object.
        /// </summary>
        public csiObject getElemento()
        {
            if(elem==null)
                elem = csiObjectLink.getCsiObject(component, Link);
	        return elem;
        }
        public void setLink(string Link, string LinkPos)
        {
	        this.Link = Link;
	        this.LinkPos = LinkPos;
        }

        /// <summary>
        /// Runs over every section of this type in the component, not only this one; those linked
        /// to an alignment element get QuotaPrg from the owning transport element's design height
        /// at their own chainage, and the others keep their value.
        /// </summary>
        public void updateAltimetria()
        {
	        csiObject[] ol = component.getObjects(this.csiType());
	        if (ol != null)
	        {
		        foreach (csiObject obj in ol)
		        {
			        csiSezioneTracciato s = obj as csiSezioneTracciato;
			        csiObject et = s.getElemento();
			        if (et != null)
			        {
				        if (et.csiType() == csiObjectType.ElementoTracciato)
				        {
					        csiElementoTracciato ets = (csiElementoTracciato)et;
					        csiEMTrasporto emt = ets.getElemento();
					        if (emt != null)
						        obj.setVar("QuotaPrg", emt.getQuotaProgetto(s.Progressiva));
				        }
			        }
		        }
	        }
	
        }
        /// <summary>
        /// Axis point at Progressiva: types 192, 127 and 115 use the multiline chainage lookup,
        /// alignment elements their own; an unresolved link or any other type gives null.
        /// </summary>
        public point3D getPuntoAsse()
        {
	        csiObject obj = this.getElemento();
	        if (obj == null)
		        return null;
	        else if (obj.csiType() == 192 || obj.csiType() == 127 || obj.csiType() == 115)
	        {
		        csiEMTrasporto emt = (csiEMTrasporto)obj;
                return csiRappresentazioneMultiLinea.getPointByProg(emt, Progressiva, true);
	        }
	        else if (obj.csiType() == csiObjectType.ElementoTracciato)
	        {
		        csiElementoTracciato et = (csiElementoTracciato)obj;
		        return et.getPointByProg(Progressiva, true);
	        }
	        else
		        return null;
        }
        /// <summary>
        /// Samples terrain across vertex v of the linked element, half-width Lm and N steps per
        /// side, and returns points in sampling order.
        /// </summary>
        public point3D[] getModelloTerreno(int v, int N, double Lm)
        {
            if (territorio == null)
                territorio = component.getTerritorio();
            point3D[] res = new point3D[2 * N + 1];
            double passo = Lm / N;
            elem = getElemento();
            point3D[] pts = elem.loadCoords(0);
            if (pts == null)
                return null;
            // v is 1-based: while a next vertex exists, the axis runs from vertex v to v+1 and the
            // cross line is perpendicular at vertex v; at the last vertex the final segment is
            // used and the cross line passes through its end.
            if (v < pts.Length)
            {
                r = new retta(pts[v - 1], pts[v], true);
                s = new retta(false);
                s.rettaPerp(r.x1, r.y1, r);
            }
            else
            {
                r = new retta(pts[v - 2], pts[v - 1], true);
                s = new retta(false);
                s.rettaPerp(r.x2, r.y2, r);
            }
            // Sample i lies at offset -passo·(N-i+1) for i ≤ N, 0 at i = N+1 and passo·(i-N-1)
            // beyond; Lm 10 and N 2 give passo 5 and offsets -10, -5, 0, 5, 10.
            for (int i = 1; i <= 2 * N + 1; i++)
            {
                double dist = 0;
                if (i <= N)
                    dist = -passo * (N - (i - 1));
                else if (i > N + 1)
                    dist = passo * (i - (N + 1));
                point3D p = getModelPoint(dist);
                // Where the lines do not meet, the slot stays null; each z is read from the
                // territory model at the sample's plan position.
                if (p != null)
                    res[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
            }
            return res;
        }
        /// <summary>
        /// Samples terrain across the linked object at chainage prog, with the geometry chosen by
        /// the object's kind; the result comes back in reverse order.
        /// </summary>
        public point3D[] getModelloTerreno(double prog, int N, double Lm)
        {
            if (territorio == null)
                territorio = component.getTerritorio();
            point3D[] res = null;
            double passo = Lm / N;
            elem = getElemento();
            // The branch is chosen by runtime class name; any other class leaves res null and the
            // method returns null.
            if (elem.GetType().Name.Equals("csiStrada") || elem.GetType().Name.Equals("csiCanale") || elem.GetType().Name.Equals("csiCollettoreScarico") || elem.GetType().Name.Equals("csiCondotta"))
            {
                csiEMTrasporto emt = (csiEMTrasporto)elem;
                emt.coords = emt.loadCoords(0);
                // The cross line s is perpendicular to the tangent at the axis point, and each
                // sample is where a parallel of the tangent at its offset crosses s; with no
                // tangent the result is null.
                retta tangente = csiRappresentazioneMultiLinea.getTangenteByProg(emt, prog, true);
                if (tangente != null)
                {
                    res = new point3D[2 * N + 1];
                    point3D pAsse = csiRappresentazioneMultiLinea.getPointByProg(emt, prog, true);
                    s = new retta(false);
                    s.rettaPerp(pAsse.x, pAsse.y, tangente);
                    for (int i = 1; i <= 2 * N + 1; i++)
                    {
                        double dist = 0;
                        if (i <= N)
                            dist = -passo * (N - (i - 1));
                        else if (i > N + 1)
                            dist = passo * (i - (N + 1));
                        retta parallela = new retta(false);
                        parallela.rettaParall(tangente, dist);
                        point3D p = parallela.interseca2(s);
                        if (p != null)
                            res[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                    }
                }
            }
            else if (elem.GetType().Name.Equals("csiElementoTracciato"))
            {
                csiElementoTracciato et = (csiElementoTracciato)elem;
                // For a Tipo other than the three handled below, the array comes back with every
                // slot null.
                res = new point3D[2 * N + 1];
                if (et.Tipo.ToLower().Equals("rettifilo"))
                {
                    r = new retta(et.xT1, et.yT1, et.xT2, et.yT2, true);
                    // The cross line passes through T1 moved (prog - ProgIni) along the T1→T2
                    // direction, so a chainage 30 past the element's start puts it 30 from T1.
                    double angolo = geometry.calcAngle(et.xT1, et.yT1, et.xT2, et.yT2);
                    s = new retta(false);
                    s.rettaPerp(r.x1 + (prog - et.ProgIni) * Math.Cos(angolo), r.y1 + (prog - et.ProgIni) * Math.Sin(angolo), r);
                    for (int i = 1; i <= 2 * N + 1; i++)
                    {
                        double dist = 0;
                        if (i <= N)
                            dist = -passo * (N - (i - 1));
                        else if (i > N + 1)
                            dist = passo * (i - (N + 1));
                        retta parallela = new retta(false);
                        parallela.rettaParall(r, dist);
                        point3D p = parallela.interseca2(s);
                        res[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                    }
                }
                else if (et.Tipo.ToLower().Equals("curva circolare"))
                {
                    r = new retta(et.xC, et.yC, et.xT1, et.yT1, true);
                    double raggio = et.Raggio;
                    // r.incl is in degrees and is converted; the axis point lies on the circle at
                    // angle alfa - sviluppo/raggio, so raggio 100 and sviluppo 50 turn 0.5 rad
                    // from the T1 radius.
                    double alfa = r.incl * Math.PI / 180;
                    double sviluppo = prog - et.ProgIni;
                    double teta = sviluppo / raggio;
                    double xp = et.xC + raggio * Math.Cos(alfa - teta);
                    double yp = et.yC + raggio * Math.Sin(alfa - teta);
                    // r is rebuilt as the radius through that point and t as the tangent there;
                    // parallels of t meet the radius, so the samples lie along the radius.
                    r = new retta(et.xC, et.yC, xp, yp, false);
                    t = new retta(false);
                    t.rettaPerp(xp, yp, r);
                    for (int i = 1; i <= 2 * N + 1; i++)
                    {
                        double dist = 0;
                        if (i <= N)
                            dist = -passo * (N - (i - 1));
                        else if (i > N + 1)
                            dist = passo * (i - (N + 1));
                        retta parallela = new retta(false);
                        parallela.rettaParall(t, dist);
                        point3D p = parallela.interseca2(r);
                        res[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                    }
                }
                else if (et.Tipo.ToLower().Equals("clotoide"))
                {
                    double sviluppo = prog - et.ProgIni;
                    // With InvertX the length is measured back from the element's end: ProgIni
                    // 200, Lunghezza 80 and prog 250 give 30.
                    if (et.InvertX)
                        sviluppo = et.ProgIni + et.Lunghezza - prog;
                    Clotoide clotoide = new Clotoide(et.A, et.Raggio);
                    SistemaRiferimento2D sistema = new SistemaRiferimento2D(et.xT1, et.yT1, et.alfaC, false);
                    point2D pc = new point2D(0, 0);
                    // tau = s²/(2A²), so s 50 and A 100 give 0.125; a second point a tenth of
                    // getTau further on forms a short chord that stands in for the tangent.
                    double tau = sviluppo * sviluppo / (2 * et.A * et.A);
                    clotoide.calc(tau, 10, et.InvertY);
                    pc.set(clotoide.P);
                    sistema.Local2Global(pc);
                    double x1 = pc.x;
                    double y1 = pc.y;
                    clotoide.calc(tau + clotoide.getTau() / 10, 10, et.InvertY);
                    pc.set(clotoide.P);
                    sistema.Local2Global(pc);
                    double x2 = pc.x;
                    double y2 = pc.y;
                    t = new retta(x1, y1, x2, y2, false);
                    // The cross line is perpendicular to that chord at the first point, which is
                    // also where the zero-offset sample lands.
                    retta perpendicolare = retta.createPerp(new point3D(x1, y1, 0), t);
                    for (int i = 1; i <= 2 * N + 1; i++)
                    {
                        double dist = 0;
                        if (i <= N)
                            dist = -passo * (N - (i - 1));
                        else if (i > N + 1)
                            dist = passo * (i - (N + 1));
                        retta parallela = new retta(false);
                        parallela.rettaParall(t, dist);
                        point3D p = parallela.interseca2(perpendicolare);
                        res[i - 1] = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
                    }
                }
            }
            if (res == null)
                return null;
            // The reversal puts the +offset end at index 0 and the -offset end last.
            List<point3D> lista = new List<point3D>(res);
            lista.Reverse();
            return lista.ToArray();
        }
        /// <summary>
        /// Returns the terrain profile as (signed offset, height) pairs, each axis in metres or
        /// centimetres, and keeps it in pTerreno for drawing.
        /// </summary>
        public point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
        {
            double fx = 1;
            double fz = 1;
            if (ux == uSdM_L.cm)
                fx = 100;
            if (uz == uSdM_L.cm)
                fz = 100;
            coords = loadCoords(0);
            // With no stored points, or a single one, the terrain is resampled at Progressiva: x
            // is the offset built as in getModelloTerreno with passo = Larghezza/(2N), and z the
            // sampled height, each multiplied by 100 for centimetres.
            if (coords == null || coords.Length == 1)
            {
                mTerreno = getModelloTerreno(Progressiva, N, Larghezza / 2);
                if (Object.Equals(mTerreno, null))
                    return null;
                pTerreno = new point2D[mTerreno.Length];
                double passo = Larghezza / (2 * N);
                for (int i = 1; i <= pTerreno.Length; i++)
                {
                    double dist = 0;
                    if (i <= N)
                        dist = -passo * (N - (i - 1));
                    else if (i > N + 1)
                        dist = passo * (i - (N + 1));
                    pTerreno[i - 1] = new point2D(dist * fx, mTerreno[i - 1].z * fz);
                }
            }
            else
            {
                checkTerritorio();
                int cut = 0;
                // For centimetres the loaded points are scaled by 100 in place before distances
                // are measured.
                if (ux == uSdM_L.cm)
                {
                    foreach (point3D p in coords)
                    {
                        p.x *= 100;
                        p.y *= 100;
                    }
                }
                // The middle stored point is the axis reference, index 2 of five; distances are
                // rounded to two decimals.
                point3D centro = coords[coords.Length / 2];
                pTerreno = new point2D[coords.Length];
                uSdM unita = uSdM.m;
                if (ux == uSdM_L.cm)
                    unita = uSdM.cm;
                for (int i = 1; i <= coords.Length; i++)
                {
                    double dist = Math.Round(geometry.calcDist(centro, coords[i - 1]), 2);
                    if (dist == 0)
                        cut = i;
                    // Heights are read again from the territory model at each point rather than
                    // taken from the stored z.
                    double z = territorio.getZ(coords[i - 1].x, coords[i - 1].y, unita, false);
                    if (uz == uSdM_L.cm)
                        z *= 100;
                    pTerreno[i - 1] = new point2D(dist, z);
                }
                // Points before the last zero-distance point are negated, so the profile runs from
                // negative to positive offsets.
                if (cut > 0)
                {
                    for (int i = 1; i < cut; i++)
                        pTerreno[i - 1].x *= -1;
                }
            }
            return pTerreno;
        }
        public override csiObject getNext()
        {
            // When profilo is set and at most one section exists, navigation moves that single
            // section (object 1 of type 484) to the chainage of the next pick and returns it;
            // otherwise the base class navigates.
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getNextPic(Progressiva);
                if (pic != null)
                {
                    csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!Object.Equals(sez, null))
                    {
                        sez.Progressiva = pic.Progressiva;
                        return sez;
                    }
                }
            }
            return base.getNext();
        }
        public override csiObject getPrevious()
        {
            // Same single-section reuse as getNext, moving to the previous pick.
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getPreviousPic(Progressiva);
                if (pic != null)
                {
                    csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!Object.Equals(sez, null))
                    {
                        sez.Progressiva = pic.Progressiva;
                        return sez;
                    }
                }
            }
            return base.getPrevious();
        }
        public override csiObject getFirst()
        {
            // Same single-section reuse as getNext, moving to the first pick.
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getFirstPic(Progressiva);
                if (pic != null)
                {
                    csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!Object.Equals(sez, null))
                    {
                        sez.Progressiva = pic.Progressiva;
                        return sez;
                    }
                }
            }
            return base.getFirst();
        }
        public override csiObject getLast()
        {
            // Same single-section reuse as getNext, moving to the last pick.
            if (profilo != null && component.getDataCount(csiType()) <= 1)
            {
                csiProfilo.dataPic pic = profilo.getLastPic(Progressiva);
                if (pic != null)
                {
                    csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(484, 1);
                    if (!Object.Equals(sez, null))
                    {
                        sez.Progressiva = pic.Progressiva;
                        return sez;
                    }
                }
            }
            return base.getLast();
        }
        public void calcolaAree()
        {
            csiEMTrasporto emt = (csiEMTrasporto)csiObjectLink.getCsiObject(component, Link);
            if (emt != null)
            {
                // The template is the csiSezioneStradale whose Nome equals the transport element's
                // section type; nothing is written when the link, the template or the outline is
                // missing.
                csiSezioneStradale ss = (csiSezioneStradale)component.getObject(csiDB.DB.ot_SezioneEMT, "Nome", emt.getSezioneTipo());
                if (ss != null)
                {
                    double quota = emt.getQuotaProgettoTracciato(Progressiva);
                    // The template outline at the design height is compared with the terrain
                    // profile in metres.
                    pTerreno = getProfiloTerreno(uSdM_L.m, uSdM_L.m);
                    point2D[] sagoma = ss.calcSagoma(quota, pTerreno);
                    if (sagoma != null && sagoma.Length != 0)
                    {
                        double[] aree = csiTrattoProfilo.calcAree(sagoma, pTerreno);
                        // aree[0] is stored as AreaScavo and aree[1] as AreaRiporto.
                        setVar("AreaScavo", aree[0]);
                        setVar("AreaRiporto", aree[1]);
                    }
                }
            }
        }

        [Browsable(false)]
        public string LinkProfilo
        {
            get { return getVarS("LinkProfilo"); }
        }
        [Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        [Browsable(false)]
        public string LinkET
        {
            // Alignment link set by both add overloads; the vertex overload copies Link into it.
            get { return getVarS("LinkET"); }
            set { setVar("LinkET", value); }
        }

        [Description("Progressiva rispetto al tracciato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Progressiva
        {
            get { return getVarD("Progressiva"); }
            set { setVar("Progressiva", value); }
        }
        [DisplayName("Quota terreno")]
        [Description("Quota del terreno in asse")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QuotaTer
        {
            // Read-only here; the stored value is not set by this class.
            get { return getVarD("QuotaTer"); }
        }
        [DisplayName("Quota progetto")]
        [Description("Quota del progetto in asse")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double QuotaPrg
        {
            // Read-only here; updateAltimetria writes it through setVar.
            get { return getVarD("QuotaPrg"); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Sezione tipo")]
        [Description("Sezione tipo")]
        [Category("A) Generale")]
        public string SezioneTipo
        {
            get { return getVarS("SezioneTipo"); }
            set { setVar("SezioneTipo", value); }
        }
        [Description("Scala distanze")]
        [Category("A) Generale")]
        public double Scala
        {
            get
            {
                // A zero scale is replaced by 200 and written back before the value is returned,
                // so SezX and invSezX never divide by a zero read from this getter.
                double res = getVarD("Scala");
                if (res == 0)
                    setVar("Scala", 200);
                return getVarD("Scala");
            }
            set { setVar("Scala", value); }
        }
        [Description("Fondamentale")]
        [Category("A) Generale")]
        public double Fondamentale
        {
            get { return getVarD("Fondamentale"); }
            set { setVar("Fondamentale", value); }
        }
        [Description("Larghezza della fascia trasversale")]
        [Category("A) Generale")]
        public double Larghezza
        {
            get { return getVarD("Larghezza"); }
            set { setVar("Larghezza", value); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Scavo")]
        [Description("Area di scavo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AreaScavo
        {
            get { return getVarD("AreaScavo"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Riporto")]
        [Description("Area di riporto")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double AreaRiporto
        {
            get { return getVarD("AreaRiporto"); }
        }
        #endregion
        #region draw
        public override void draw(csiDrawMode mode)
        {
            csiObject g = component.getDrawObject(mode.cadView);
            string layerName = getLayerName(mode);
            mode.cadView.addLayer(layerName, csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(layerName);

            // The territory and the linked object are looked up again on each draw, replacing the
            // cached elem; an unresolved link draws nothing and restores the layer.
            territorio = (csiTerritorio)(component.getObject(csiTerritorio.CSI_TYPE, 1));
            elem = csiObjectLink.getCsiObject(component, Link);
            if (elem == null)
            {
                mode.cadView.changeLayer(oldLayer);
                return;
            }
            // disegno in pianta
            if ((Progressiva >= 0) && (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 124 || elem.csiType() == 115))
            {
                if (!LinkPos.Equals(""))
                    // la posizione è il vertice ed è 1-useed
                    v = Convert.ToInt16(LinkPos);
                csiEMTrasporto ets = (csiEMTrasporto)elem;
                // Coordinates are loaded for the current draw mode before the chainage lookup.
                ets.coords = elem.loadCoords(mode.drawmode);
                pto = csiRappresentazioneMultiLinea.getPointByProg(ets, Progressiva, false);
                qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
                // The design height replaces z, so pto and qto differ only in height.
                pto.z = ets.getQuotaProgettoTracciato(Progressiva);
                if (mode.drawmode == 0)
                    drawPianta(mode);
                else if (mode.drawmode == 3)
                    drawSezione(mode);
            }
            // disegno sezioni elementi tracciato
            else if (elem.csiType() == csiObjectType.ElementoTracciato)
            {
                // Only alignment elements reach this branch; a transport element at a negative
                // chainage matches neither branch and draws nothing.
                csiElementoTracciato et = (csiElementoTracciato)elem;
                // dovrebbe disegnare una sezione
                pto = new point3D(getX(0), getY(0));
                qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
                pto.z = qto.z;
                if (mode.drawmode == 0)
                {
                    coords = loadCoords(0);
                    if (!Object.Equals(coords, null))
                    {
                        mode.cadView.setTooltip(getTooltip(mode));
                        mode.cadView.setLink(getLink());
                        mode.cadView.polyline3DStart(csiColor.foreground, "", coords.Length);
                        foreach (point3D p in coords)
                            mode.cadView.polyline3DAdd(p.x, p.y, p.z);
                        mode.cadView.polyline3DEnd(false);
                    }
                }
                else if (mode.drawmode == 3)
                {
                    // This section view draws terrain, title block and design only, without the
                    // area calculation and trench that drawSezione adds.
                    drawTerreno(mode);
                    // SezL, the terrain span in model units, sizes the title block; a profile from
                    // -10 to 10 gives 20, the same value used when there is no profile.
                    double SezL = 20.0;
                    if (pTerreno != null)
                        SezL = (pTerreno[pTerreno.Length - 1].x - pTerreno[0].x);
                    drawCartiglio(mode, SezL);
                    drawProgetto(mode);
                }
            }
            mode.cadView.changeLayer(oldLayer);
        }
        private void drawPianta(csiDrawMode mode)
        {
            csiColor ink = csiColor.foreground;
            // The line colour comes from the object's style when one exists; the name is written
            // at the first point with text height 1.
            csiStile s = component.getStile(Stile);
            double h = 1.0;
            if (s != null)
            {
                ink = s.ColoreLineaPianta;
            }

            coords = loadCoords(mode.drawmode);
            if (!Object.Equals(coords, null))
            {
                mode.cadView.setColor(ink);
                mode.cadView.setTooltip(getTooltip(mode));
                mode.cadView.setLink(getLink());
                mode.cadView.polyline3DStart(ink, "", coords.Length);

                foreach (point3D p in coords)
                    mode.cadView.polyline3DAdd(p.x, p.y, p.z);
                mode.cadView.polyline3DEnd(false);
                mode.cadView.addText(coords[0].x, coords[0].y, Nome, h);
                mode.cadView.setColor(csiColor.foreground);
            }
        }

        /// <summary>
        /// Section view for transport elements; the order of steps matters because later steps read
        /// what earlier ones compute.
        /// </summary>
        private void drawSezione(csiDrawMode mode)
        {
            // drawTerreno che calcola anche larghezza
            if (Larghezza == 0)
                Larghezza = 20;
            // drawTerreno fills pTerreno, from which SezL is measured.
            drawTerreno(mode);
            double SezL = 20.0;
            if (pTerreno != null)
                SezL = (pTerreno[pTerreno.Length - 1].x - pTerreno[0].x);
	        // Areas are recomputed before the title block, so the printed values come from this
	        // draw.
	        calcolaAree();
	        drawCartiglio(mode, SezL);
	        drawProgetto(mode);
	        // The excavation trench is drawn for every element type except 192.
	        if (!(elem.csiType() == 192))
		        drawSezioneScavo(mode);
        }
        public void drawTerreno(csiDrawMode mode)
        {
            // Drawing stops here when no profile can be built.
            pTerreno = getProfiloTerreno(uSdM_L.m, uSdM_L.m);
            // se la polilinea è degenere restituisce null 
            // perchè non è stato settato l'esatto valore di progressiva
            if (pTerreno == null)
                return;
            IEdsCADView cv = mode.cadView;
            cv.setColor(csiColor.green);
            cv.setLink(csiType(), 1);
            cv.polyline3DStart(csiColor.green, "VUOTO", pTerreno.Length);
            // The terrain is plotted through SezX/SezY as a green polyline, and each sample gets a
            // vertical line from sheet y 0 up to its height.
            for (int i = 1; i <= pTerreno.Length; i++)
                cv.polyline3DAdd(SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y), 0);
            cv.polyline3DEnd(false);

            // disegno delle quote fisse
            cv.setColor(csiColor.foreground);
            for (int i = 1; i <= pTerreno.Length; i++)
                cv.addLine(SezX(pTerreno[i - 1].x), 0, SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y));

            // disegno dimensioni
            cv.setRotation(90);
            // Rotated 90°, row 1 holds each offset and row 3 each height; with hCrt 1.5 and hCar
            // 0.25 they sit at -1.25 and -4.25, and tick marks span row 2 from -3 to -1.5.
            for (int i = 1; i <= pTerreno.Length; i++)
            {
                cv.addText(SezX(pTerreno[i - 1].x), -hCrt + hCar * 1, pTerreno[i - 1].x.ToString("0.00"), hCar);
                cv.addText(SezX(pTerreno[i - 1].x), -hCrt * 3 + hCar, pTerreno[i - 1].y.ToString("0.00"), hCar);
                // linee distanza intermedie
                if (i < pTerreno.Length)
                {
                    cv.addLine(SezX(pTerreno[i - 1].x), -hCrt * 2, SezX(pTerreno[i - 1].x), -hCrt);
                    cv.addLine(SezX(pTerreno[i].x), -hCrt * 2, SezX(pTerreno[i].x), -hCrt);
                }
            }
            cv.setRotation(0);
            // Row 2 then gets the gap between each pair of neighbouring samples, unrotated,
            // centred at their midpoint at y -2.5, e.g. 5.00 between offsets 0 and 5.
            for (int i = 1; i <= pTerreno.Length; i++)
                if (i < pTerreno.Length)
                    cv.addText(SezX((pTerreno[i - 1].x + pTerreno[i].x) / 2), -hCrt * 1.5 - hCar, (pTerreno[i].x - pTerreno[i - 1].x).ToString("0.00"), hCar);
        }

        public void drawCartiglio(csiDrawMode mode, double SezL)
        {
            // Four rows of height hCrt give 6; "road" projects get a fifth row, for design bottom
            // heights, giving 7.5.
            HCrt = 6;
            if (getExt().Equals("road"))
                HCrt = 7.5;
            IEdsCADView cv = mode.cadView;
            // base del cartiglio con traslazione oriz/vert
	        cv.setLink(csiType(),1);
            // The block spans the scaled section plus LIniCrt on each side: SezL 20 at scale 200
            // gives SezX(10) = 5, so x runs from -10 to 10 with width 20.
            cv.addRectangle(csiColor.foreground, "VUOTO", -SezX(SezL / 2) - LIniCrt, -HCrt, 2 * LIniCrt + SezX(SezL), HCrt, 0);
            // prima fila orizzontale
            cv.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 1, SezX(SezL / 2) + LIniCrt, -hCrt * 1);
            // seconda fila orizzontale
            cv.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 2, SezX(SezL / 2) + LIniCrt, -hCrt * 2);
            // terza fila orizzontale
            cv.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 3, SezX(SezL / 2) + LIniCrt, -hCrt * 3);
            // quarta fila orizzontale
            if (getExt().Equals("road"))
            {
                cv.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 4, SezX(SezL / 2) + LIniCrt, -hCrt * 4);
                cv.addLine(-SezX(SezL / 2) - LIniCrt, -hCrt * 5, SezX(SezL / 2) + LIniCrt, -hCrt * 5);
            }
            // testi riga 
            cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 1 + hCar, "PROGRESSIVE", hCar);
            cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 2 + hCar, "DISTANZE", hCar);
            cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 3 + hCar, "QUOTE TERRENO", hCar);
            if (!(getExt().Equals("road")))
                cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
            else
            {
                cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
                cv.addText(-SezX(SezL / 2) - LIniCrt, -hCrt * 5 + hCar, "QUOTE FONDO PROGETTO", hCar);
            }
            // info sulla sezione
            string str = "";
            // Header lines are stacked at odd multiples of hCar on the left; the areas are
            // right-justified at the block's right edge, and justification is reset at the end for
            // later text.
            cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
            str = "FONDAMENTALE " + Fondamentale.ToString("0.00");
            cv.addText(-SezX(SezL / 2) - LIniCrt, hCar * 1, str, hCar);
            str = "SCALA 1/" + Scala.ToString("#.##");
            cv.addText(-SezX(SezL / 2) - LIniCrt, hCar * 3, str, hCar);
            cv.addText(-SezX(SezL / 2) - LIniCrt, hCar * 5, "PROGRESSIVA: " + ExtConvert.ToString(Progressiva), hCar);
            cv.addText(-SezX(SezL / 2) - LIniCrt, hCar * 7, "SEZIONE: " + Nome, hCar);
            cv.setTextJustify(HTextJustifyStyle.right, VTextJustifyStyle.def);
            cv.addText(SezX(SezL / 2) + LIniCrt, hCar * 3 + hCar, "AREA SCAVO: " + ExtConvert.ToString(AreaScavo), hCar);
            cv.addText(SezX(SezL / 2) + LIniCrt, hCar * 1 + hCar, "AREA RIPORTO: " + ExtConvert.ToString(AreaRiporto), hCar);
            cv.setTextJustify(HTextJustifyStyle.def, VTextJustifyStyle.def);
        }
        /// <summary>
        /// Has the linked element draw its design section with this section's reference and
        /// terrain, then writes the returned design heights in the title block.
        /// </summary>
        public void drawProgetto(csiDrawMode mode)
        {
            point3D[] res = null;
            double quota = 0;
            if (elem.csiType() == 192 || elem.csiType() == 127 || elem.csiType() == 124 || elem.csiType() == 115)
            {
		        csiEMTrasporto ets = (csiEMTrasporto) elem;
                csiRifInfo rifInfo = getChildRif();
		        // The transport element is told which section is drawing it before its drawSezione
		        // runs.
		        ets.sezioneTracciato = this;
                res = ets.drawSezione(mode, rifInfo, Progressiva, ets.getQuotaProgettoTracciato(Progressiva), pTerreno);
            }
            else if (elem.csiType() == csiObjectType.ElementoTracciato)
            {
                // For alignment elements the owning transport element is found by type and link
                // name, and its altimetric design height at Progressiva is used.
                int i = csiElementoTracciato.getElementoType(component);
                csiEMTrasporto j = (csiEMTrasporto)component.getElementoByLinkName(new int[] { i }, ((csiElementoTracciato)elem).Elemento);
                if (j != null)
                {
                    quota = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, ((csiElementoTracciato)elem).Elemento, Progressiva);
                    res = j.drawSezione(mode, getChildRif(), Progressiva, quota, pTerreno);
                }
            }
            // disegno delle quote fisse
            if (res != null)
            {
                IEdsCADView cv = mode.cadView;
                // Design heights go in row 4, or row 5 for "road"; for "road", row 4 then gets
                // quota at the x of the fifth returned point, so that case needs at least five
                // points.
                int y = 4;
                if (getExt().Equals("road"))
                    y = 5;
                cv.setRotation(90);
                for (int i = 1; i <= res.Length; i++)
                    cv.addText(SezX(res[i - 1].x), -hCrt * y + hCar, res[i - 1].y.ToString("0.00"), hCar);
                if (getExt().Equals("road"))
                    cv.addText(SezX(res[4].x), -hCrt * 4 + hCar, quota.ToString("0.00"), hCar);
                cv.setRotation(0);
            }
        }
        /// <summary>
        /// Draws the excavation trench of a csiEMTIInterrato element below the design height, layer
        /// by layer, from the parameters of its excavation type.
        /// </summary>
        public void drawSezioneScavo(csiDrawMode mode)
        {
            csiEMTIInterrato emt = (csiEMTIInterrato)elem;
            if (_sezScavo == null && emt != null)
            {
                // The trench is taken from the vertex nearest the chainage: with vertices at 100
                // and 150 and Progressiva 120, vertex 100 wins since 20 < 30.
                int it = csiRappresentazioneMultiLinea.getPreviousVertexByProg(emt, Progressiva, false);
                if (it > 0 && it < csiRappresentazioneMultiLinea.getNumVertex(emt))
                {
                    int it2 = it + 1;
                    double prog1 = csiRappresentazioneMultiLinea.getProg(emt, it, false);
                    double prog2 = csiRappresentazioneMultiLinea.getProg(emt, it2, false);
                    if (Math.Abs(Progressiva - prog1) < Math.Abs(Progressiva - prog2))
                        v = it;
                    else
                        v = it2;
                    _sezScavo = emt.getSezioneScavo(v);
                }
            }
            // se non ho un valore di scavo esco anticipatamente
            if (_sezScavo != null)
            {
                // Without an excavation type the method stops before drawing.
                if (Object.Equals(emt.TipologiaScavo, null))
                    return;
                csiTipologia T = emt.getTipologia();
                // in metri
                double qt = emt.getQuotaTerreno(Progressiva);
                double qp = emt.getQuotaProgetto(Progressiva);
                // in m
                double H = T.Forma2D.getAltezza(uSdM_L.m);
                // in m
                double E = T.Forma2D.getSpessore(uSdM_L.m);
                // tiene conto anche dello spessore
                double d = 0;
                // d is the outside height: H for circular and ovoid shapes, H + 2E for box shapes,
                // H + E for rectangular and trapezoidal ones, 0 otherwise.
                if (T.Forma2D.Tipo.StartsWith("Circolare") || T.Forma2D.Tipo.StartsWith("Ovoidale"))
                    d = H;
                else if (T.Forma2D.Tipo.StartsWith("Scatolare"))
                    d = H + 2 * E;
                else if (T.Forma2D.Tipo.StartsWith("Rettangolare"))
                    d = H + E;
                else if (emt.getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
                    d = H + E;

                // ft, the bottom of the section, is fM - d only for "fgn" projects; otherwise it
                // stays 0.
                double ft = 0, fM = qp;
                if (getExt().Equals("fgn"))
                {
                    // se devo tenere conto dello spessore allora in pratica devo calcolarmi la quota
                    // di estradosso tubo più spessore cls
                    fM = qp;
                    ft = fM - d;
                }
                IEdsCADView cv = mode.cadView;

                // profondità di scavo in cm
                double P = ((qt - fM) * 100);
                // P is the depth of terrain over design in cm; the trench is skipped when the
                // design lies more than 0.5 cm above the terrain.
                if (P < -0.5)
                    return;
                csiTipo t = component.getTipo("Sezioni scavo", emt.TipologiaScavo);
                if (t == null)
                    return;
                double Bo = t.getParameter("Bo");
                double beta = t.getParameter("beta");
                double SPu = t.getParameter("sp_usura");
                double SPb = t.getParameter("sp_binder");
                double SPm = t.getParameter("sp_base");
                double SPf = t.getParameter("sp_misto");
                double SPs = t.getParameter("sp_fondazione");
                double SPr = t.getParameter("sp_ricoprimento");
                double SPp = t.getParameter("sp_posa");

                // With qt 100, fM 98, layer sum STS 50, SPp 10 and d 0.5: R = 200 - 50 = 150 and
                // Sc = 10 + 50 + 150 + 50 = 260 cm; beta 0 makes l 0 and the walls vertical.
                double STS = SPr + SPs + SPm + SPf + SPb + SPu;
                // rinterro tra la quota di progetto (fondo scavo) e il fondo modellato della sezione tipo
                double R = (qt - fM) * 100 - STS;
                // profondità di scavo
                double Sc = SPp + (d * 100) + R + STS;
                double l = Sc * Math.Tan(beta * Math.PI / 180);
                double x0 = 0, y0 = 0;
                // Parameters are in cm and converted to m: x1 = -Bo/200 is the left edge of the
                // bottom, -0.4 for Bo 80, and ybb is the level below the bedding layer.
                double x1 = ((-Bo / 200) - x0);
                double yb = ft - (SPp / 100);
                double ybb = yb;
                y0 = ybb;
                Bo = Bo / 100;
                l = l / 100;
                // posa, riporto,ricoprimento
                if (SPp > 0)
                {
                    // Each layer line is drawn at its top level y0 and widened by x0 = (y0 -
                    // ybb)·tan(beta) on each side, so it meets the sloped walls.
                    y0 = y0 + (SPp / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di posa " + SPp.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                // The design top line is always drawn, d above the bedding; the other layers are
                // stacked upward only when their thickness is positive.
                y0 = y0 + (d);
                x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                cv.setTooltip("Filo superiore progetto");
                cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                if (SPr > 0)
                {
                    y0 = y0 + ((SPr / 100));
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di ricoprimento " + SPr.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (R > 0)
                {
                    y0 = y0 + ((R / 100));
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di rinterro " + R.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (SPs > 0)
                {
                    y0 = y0 + (SPs / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di fondazione " + SPs.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (SPf > 0)
                {
                    y0 = y0 + (SPf / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di misto " + SPf.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (SPm > 0)
                {
                    y0 = y0 + (SPm / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di base " + SPm.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (SPb > 0)
                {
                    y0 = y0 + (SPb / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di binder " + SPb.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                if (SPu > 0)
                {
                    y0 = y0 + (SPu / 100);
                    x0 = ((y0 - ybb) * Math.Tan(beta * Math.PI / 180));
                    cv.setTooltip("Strato di usura " + SPu.ToString("#") + "cm");
                    cv.addLine(SezX(x1 - x0), SezY(y0), SezX(x1 - x0 + Bo + 2 * x0), SezY(y0));
                }
                // Last, the bottom of width Bo is drawn at ybb, and the two walls rise Sc/100
                // while moving l outward.
                x0 = (-Bo / 2);
                y0 = ybb;
                // fondo scavo z progetto al colmo
                cv.setLink(emt.csiType(), emt.ID);
                cv.setTooltip("Fondo scavo a quota: " + y0.ToString("#.00"));
                cv.addLine(SezX(x0), SezY(y0), SezX(x0 + Bo), SezY(y0));
                // scarpata esterna
                cv.setLink(emt.csiType(), emt.ID);
                cv.setTooltip("Tipo scavo: " + emt.TipologiaScavo);
                cv.addLine(SezX(x0), SezY(y0), SezX(x0 - l), SezY(y0 + (Sc / 100)));
                // scarpata interna
                cv.setLink(emt.csiType(), emt.ID);
                cv.setTooltip("Tipo scavo: " + emt.TipologiaScavo);
                cv.addLine(SezX(x0 + Bo), SezY(y0), SezX(x0 + Bo + l), SezY(y0 + (Sc / 100)));
            }
        }
        #endregion
        #endregion
    }
}
