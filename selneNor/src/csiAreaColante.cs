/*
 * Models a drainage area as a polygon annotation whose values are read and written by name through
 * getVar/setVar accessors. The property grid groups these values by category attributes. Geometry
 * work (area, perimeter, drawing, placement) is handed to csiRappresentazioneArea with the
 * coordinates returned by loadCoords. Two static string arrays, the receiving elements and the
 * rain stations, are shared by all instances: init and the Recapito getter refill them, and the
 * drop-down converter reads them. getSimulData sums simulation records into the *_tot values
 * before the balance list opens, and getRecapito picks the transport element whose midpoint lies
 * nearest the polygon centroid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Design;
using System.ComponentModel;
using selneNor.core;

namespace selneNor{
    public partial class csiAreaColante : csiAnnotation, ICsiPolyline,ICsiObject{

        #region "Membri"
        /// <summary>
        /// Only tested for null, in ExecuteAction: while it is null, action 99 never recalculates
        /// the receiving object.
        /// </summary>
        public static getListS getRecapiti;
        /// <summary>
        /// Static, so one list serves every area. _ListofRecapiti is replaced on each checkRecapiti
        /// call, and _ListofStazioniPioggia is rebuilt in init.
        /// </summary>
        public static string[] _ListofRecapiti = null, _ListofStazioniPioggia = null;
        /// <summary>
        /// Static switch, true by default, that lets action 99 push a recalculation to the
        /// receiving object.
        /// </summary>
        public static Boolean bUpdateAut = true;
        
        /// <summary>
        /// The letter prefixes make the categorized property grid, which orders categories by name,
        /// list these groups after the A) and C) groups.
        /// </summary>
        const string catMaxQRete = "P) Stima massime portate rete";
        const string catDatiSimul = "S.1) Dati Simulazione";
        const string catRisultatiSimul = "S.2) Risultati Simulazione";
        const string catBilancioSimul = "S.3) Bilancio Simulazione";
        /// <summary>
        /// Filled lazily by checkTerritorio and then kept. getRif uses it, and loadExternalData
        /// uses it to shift imported coordinates.
        /// </summary>
        private csiTerritorio territorio = null;
        #endregion
        #region "Properties"
        #region "Categoria Generale"
        [Category("A) Generale")]
        [Description("Recapito"),Position(-1,1,0),TypeConverter(typeof(objStringConverter))]
        public string Recapito { 
            // Each read refreshes the static receiver list. The first entry is passed to
            // getCheckString as its second argument. With a null or empty list, the text "(non
            // assegnato)" is returned instead of the stored value.
            get
            {
                checkRecapiti();
                if(_ListofRecapiti != null && _ListofRecapiti.Length>0)
                    return getCheckString("Recapito", _ListofRecapiti[0]);
                else
                    return "(non assegnato)";
            }
            // Stores the text as given; choices in the grid are limited by objStringConverter,
            // whose standard values are exclusive.
            set { setVar("Recapito",value); } 
        }
        /// <summary>
        /// For the name "Tipo", find asks the user to pick a base type of category
        /// 'Zone.Territorio' and returns its Nome, or "" when nothing is picked.
        /// </summary>
        [Category("A) Generale"), Description("Tipo di area"), Position(-1, 1, 0), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }
        #endregion
        #region "Categoria Geometria"
        /// <summary>
        /// Except under extension "inv", every read recomputes the area from the coordinates and
        /// stores it before returning it. Under "inv" the stored value, set through the setter, is
        /// returned unchanged.
        /// </summary>
        [Category("C) Geometria"), SdMAttribute(uSdM.mq, uSdM.ftsq),Position(-1,1),Description("Superficie"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie { get { if (!getExt().Equals("inv")) setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords())); return getVarD("Superficie"); } set { setVar("Superficie", value); } }
        /// <summary>
        /// Read-only: each read recomputes the perimeter from the coordinates, stores it and
        /// returns whatever setVarD gives back.
        /// </summary>
        [Category("C) Geometria"), SdMAttribute(uSdM.m, uSdM.ft), Position(0, 1), Description("Perimetro"), Extended(true), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perimetro { get { return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords())); }}
        #endregion
        #region "Categoria Bilancio idrologico"
        /// <summary>
        /// Copied by copyFrom along with Wp, and filled from the fourth column of imported text
        /// files.
        /// </summary>
        [Category(catMaxQRete), Description("Coeff. di afflusso/% di area impermeabile") ,FilterColor(true)]
        public double Phi { get { return getVarD("Phi"); } set { setVar("Phi", value); } }
        /// <summary>
        /// Uses setVarRange, unlike the plain setters, together with the [0;100] RangeAttribute.
        /// </summary>
        [Category(catMaxQRete), SdMAttribute(uSdM.mc_ha, uSdM.mc_ha),Description("Volume piccoli invasi"),Position(-1,-1,0),RangeAttribute("[0;100]") ,FilterColor(true)]
        public double Wp { get { return getVarD("Wp"); } set { setVarRange("Wp", value); } }
        /// <summary>
        /// calc answers 0 for any variable name containing "Abitanti".
        /// </summary>
        [Category(catMaxQRete), Description("Abitanti"), Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor)), FilterColor(true)]
        public int Abitanti { get { return getVarI("Abitanti"); } set { setVar("Abitanti", value); } }
        /// <summary>
        /// Also stored through setVarRange, but declares no RangeAttribute.
        /// </summary>
        [Category(catMaxQRete), SdMAttribute(uSdM.min,uSdM.min), Description("Tempo di corrivazione")]
        public double Tc { get { return getVarD("Tc"); } set { setVarRange("Tc", value); } }
        #endregion
        #region "Dati Simulazione"
        /// <summary>
        /// Reading this requires _ListofStazioniPioggia to be non-null and non-empty, because its
        /// first entry is indexed directly. init is the only place shown that fills it.
        /// </summary>
        [DisplayName("Dati di pioggia"),Category(catDatiSimul), Description("Stazione di pioggia"),TypeConverter(typeof(objStringConverter))]
        public string StazionePioggia { get { return getCheckString("StazionePioggia",_ListofStazioniPioggia[0]); } set { setVar("StazionePioggia",value); } }
        /// <summary>
        /// This and the following inputs are hidden by getHideProperties outside the simulation
        /// environment. The tooltip prints this value with no decimals.
        /// </summary>
        [DisplayName("Area"), Category(catDatiSimul), Description("Area"), SdMAttribute(uSdM.ha, uSdM.ha)]
        public double area { get { return getVarD("area"); } set { setVar("area", value); } }
        [DisplayName("Area impermeabile(%)"), Category(catDatiSimul), Description("% di area impermeabile")]
        public double imperv { get { return getVarD("imperv"); } set { setVar("imperv", value); } }
        [DisplayName("Pendenza(%)"), Category(catDatiSimul), Description("Pendenza in %")]
        public double slope { get { return getVarD("slope"); } set { setVar("slope", value); }  }
        [DisplayName("Larghezza"),Category(catDatiSimul), Description("Larghezza equivalente"), SdMAttribute(uSdM.m, uSdM.m)]
        public double width { get { return getVarD("width"); } set { setVar("width", value); } }
        /// <summary>
        /// Five '#'-separated values in the order of the description. init sets
        /// "0.001#0.2#0.06#0.03#25" when the field is empty and flag FGN.9 is on.
        /// </summary>
        [DisplayName("Parametri subarea"), Category(catDatiSimul), Description("Parametri subarea:\nN-Imperv#N-Perv#nS-Imperv#nS-Perv#nPctZero")]
        public string subareas { get { return getVarS("subareas"); } set { setVar("subareas", value); } }
        /// <summary>
        /// With the Horton order in the description, the default set by init, "10#1#6.5#7#0", gives
        /// MaxRate 10, MinRate 1, Decay 6.5, DryTime 7 and MaxInfil 0.
        /// </summary>
        [DisplayName("Parametri di infiltrazione"), Category(catDatiSimul), Description("Parametri di infiltrazione in base al metodo utilizzato:\nHorton=>MaxRate#MinRate#Decay#DryTime#MaxInfil")]
        public string infiltration { get { return getVarS("infiltration"); } set { setVar("infiltration", value); } }
        #endregion
        #region "Risultati Simulazione"
        /// <summary>
        /// The four result values have no setter here. They are hidden when flag FGN.9 is on or
        /// outside the simulation environment, and appear in the tooltip of the "Simulazione" view.
        /// </summary>
        [DisplayName("Pioggia caduta"), Category(catRisultatiSimul), Description("Pioggia caduta sull'area"), SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        public double rainfall { get { return getVarD("rainfall"); } }
        [DisplayName("Evaporazione"), Category(catRisultatiSimul), Description("Rainfall")]
        public double evap { get { return getVarD("evap"); } }
        [DisplayName("Infiltrazione"), Category(catRisultatiSimul), Description("Infiltrazione")]
        public double infil { get { return getVarD("infil"); } }
        [DisplayName("Deflusso superficiale"), Category(catRisultatiSimul), Description("Deflusso superficiale sull'area"), SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        public double runoff { get { return getVarD("runoff"); } }
        #endregion
        #region "Bilancio Simulazione"
        /// <summary>
        /// The four *_tot values are written only by getSimulData, which sums every simulation
        /// record of this area for the matching variable.
        /// </summary>
        [DisplayName("Pioggia caduta"), Category(catBilancioSimul), Description("Pioggia caduta sull'area"), SdMAttribute(uSdM.mm_h, uSdM.mm_h)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double rainfall_tot { get { return getVarD("rainfall_tot"); } }
        [DisplayName("Evaporazione"), Category(catBilancioSimul), Description("Rainfall")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double evap_tot { get { return getVarD("evap_tot"); } }
        [DisplayName("Infiltrazione"), Category(catBilancioSimul), Description("Infiltrazione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double infil_tot { get { return getVarD("infil_tot"); } }
        [DisplayName("Deflusso superficiale"), Category(catBilancioSimul), Description("Deflusso superficiale sull'area"), SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [TypeConverter (typeof(selneNorDoubleConverter))]
        public double runoff_tot { get { return getVarD("runoff_tot"); } }
        #endregion
        #endregion
        //Constructor
        public csiAreaColante(csiComponent component):base(component,0){
        }
        /// <summary>
        /// Builds the object without calling init. The three-argument form runs init only when
        /// bInit is true.
        /// </summary>
        public csiAreaColante(csiComponent component, int index) : base(component, index) {
        }
        public csiAreaColante(csiComponent component, int index,Boolean bInit)
            : base(component, index) {
            if (bInit) init();
        }
        /// <summary>
        /// Copies Wp, Phi and the base values from the object that component.getObject returns for
        /// type 530. The unique name is assigned afterwards, so it is the name that remains.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            //Define Unique Name
            Nome = component.getNextName(csiType(), "A");
        }
        /// <summary>
        /// Refreshes the territory and receiver list first. Only with a true isEI and extension
        /// "inv" is the rain station list rebuilt, with "LeggePioggia" inserted at index 0 ahead of
        /// the names of type 5012 objects.
        /// </summary>
        public override void init() {
            base.init();
            checkTerritorio();
            checkRecapiti();
            if(csiTaskManager.isEI() && getExt().Equals("inv")){
                List<string> si = new List<string>(component.fillStringList(_ListofStazioniPioggia, 5012, "Nome", false));
                si.Insert(0, "LeggePioggia");
                _ListofStazioniPioggia = si.ToArray();
                // Default subarea and infiltration strings are written only when the fields are
                // empty, so user values survive repeated init calls.
                if (csiTaskManager.app.getFlag("FGN.9")) {
                    if (infiltration.Equals("")) infiltration = "10#1#6.5#7#0";
                    if (subareas.Equals("")) subareas = "0.001#0.2#0.06#0.03#25";
                }
            }
        }

        public override string objectName() {
            return "AreaColante";
        }
        public override string objectListName() {
            return "AreaColante";
        }
        /// <summary>
        /// Type code 530 is also hard-coded in getSimulData and loadExternalData to fetch areas.
        /// </summary>
        public override int csiType() {
            return 530;
        }
        public override int csiParent() {
            return 113;
        }
        public override string[] csiParentRelation() {
            return new string[] { "$ID", "1" };
        }
        public override int getIcon(int mode) {
            return 1207;
        }
        
        /// <summary>
        /// Both getRif overloads delegate to the cached territory, so component.getTerritorio must
        /// return an object.
        /// </summary>
        public override csiRifInfo getRif() {
            checkTerritorio();
            return territorio.getChildRif();
       }
        public override csiRifInfo getRif(double x, double y) {
            checkTerritorio();
            return territorio.getChildRif(x, y);
        }
        /// <summary>
        /// The single creation option offered is building areas from polylines.
        /// </summary>
        public override String[] getNewObjectList() {
            return new string[] { "Crea da polilinee" };
        }
        public override bool HasEtichette() {
            return true;
        }
        public override csiCheck getCheck(csiObject.checkMode mode) {
            return csiCheck.getTrue();
        }
        public override string getGeometryType() {
            return "areale";
        }
        /// <summary>
        /// Hidden names accumulate through independent tests. For example, extension "fgn" outside
        /// the simulation environment hides the six base names, the seven simulation inputs, the
        /// eight results and "Tipo", which leaves Phi, Wp and Abitanti visible.
        /// </summary>
        public override string[] getHideProperties() {
            List<string> h = new List<string>();
            h.AddRange(new string[] {"Tipologia","Costo","Tags","TipoElemento","Disabilitato","rotZ"});
            if (!csiComponent.bAmbienteSimulazione) h.AddRange(new string[] { "StazionePioggia", "imperv", "slope", "width", "subareas","infiltration","area" });
            if (getApp().getFlag("FGN.9") || !csiComponent.bAmbienteSimulazione) h.AddRange(new string[] { "rainfall", "evap", "infil", "runoff", "rainfall_tot", "evap_tot", "infil_tot", "runoff_tot" });
            if (csiComponent.bAmbienteSimulazione) h.AddRange(new string[] { "Phi", "Wp", "Abitanti" });
            if (getExt().Equals("inv")) h.AddRange(new string[] { "Stile", "X", "Y", "Z","Wp","Abitanti","Recapito"});
            else h.AddRange(new string[] { "Tipo"});
            return h.ToArray();
        }
        /// <summary>
        /// Three texts: simulation results in draw mode 0 of the "Simulazione" view, simulation
        /// inputs while the simulation environment is active, and otherwise surface, Phi, Wp and
        /// receiver.
        /// </summary>
        public override string getTooltip(csiDrawMode mode) {
            string s = "";
            if (mode.drawmode == 0 && mode.viewmodeName.Equals("Simulazione"))
            {
                s = Nome;
                s = s + "\nrainfall=" + ExtConvert.ToString(rainfall) + " mm";
                s += "\nevap=" + ExtConvert.ToString(evap);
                s += "\ninfil=" + ExtConvert.ToString(infil);
                s = s + "\nrunoff=" + ExtConvert.ToString(runoff) + " l/s";
                return s;
            }
            else {
                if (component.IsActiveAmbienteSimulazione()) {
                    s = Nome;
                    s = s + "\nArea=" + area.ToString("0") + " ha (imp " + imperv.ToString("0.##") + "%)";
                    s = s + "\nWidth=" + width.ToString("0.##") + " m";
                    s = s + "\nSlope=" + slope.ToString("0.##") + " %";
                } else {
                    // The surface is recomputed from the coordinates here, whatever the extension,
                    // rather than read through Superficie.
                    double sup = getSuperficie();
                    s = Nome + " (S=" + sup.ToString("0") + " mq";
                    s = s + " Phi=" + Phi.ToString("0.##");
                    s = s + " Wp=" + Wp.ToString("0.##")+")";
                    // Reading Recapito refreshes the static receiver list as a side effect.
                    if (!Recapito.Equals("")) s = s + "\r\n->" + Recapito;
                }
                return s;
            }
        }
        /// <summary>
        /// The cast requires csiObj to be a csiAreaColante, otherwise it throws. Only Wp and Phi
        /// are copied beyond what the base copies.
        /// </summary>
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiAreaColante o = (csiAreaColante)csiObj;
            Wp = o.Wp;
            Phi = o.Phi;
        }
        public override string find(object sender,string varname,string value) {
            if (varname.Equals("Tipo")) {
                // 262 and the filter string are passed through as they stand. Cancelling gives
                // null, which is turned into an empty string.
                csiTipo t = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona", 262, "Categoria='Zone.Territorio'", true);
                if (t == null) return "";
                return t.getVarS("Nome");
            }
            return value;
        }
        /// <summary>
        /// Any other variable keeps the value passed in.
        /// </summary>
        public override double calc(object sender,string varname, double value) {
            if (varname.Contains("Abitanti")) {
                double v = 0;
                return v;
            }
            return value;
        }
        /// <summary>
        /// Exclusive standard values make the grid show a fixed drop-down list. The list comes from
        /// the static array matching the property name, and any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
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
                if (context.PropertyDescriptor.Name.Equals("Recapito")) return new StandardValuesCollection(csiAreaColante._ListofRecapiti);
                else if (context.PropertyDescriptor.Name.Equals("StazionePioggia")) return new StandardValuesCollection(csiAreaColante._ListofStazioniPioggia);
                else return null;
            }
        }

        private void checkTerritorio() {
            if (territorio == null) {
                territorio = component.getTerritorio();
            }
        }
        /// <summary>
        /// Each call replaces the shared static list for all areas with the one the component
        /// returns for this object.
        /// </summary>
        private void checkRecapiti() {
            _ListofRecapiti = component.getList(this.csiType(), "recapiti", this);
        }
        /// <summary>
        /// The order matters: createDataRow gives the object storage, and setDefault assigns a
        /// generated name. The requested name replaces it only when no type 530 object already has
        /// that Nome, so a duplicate keeps the generated name.
        /// </summary>
        public static new csiAreaColante add(csiComponent component, string Name, point3D[] coords)
        {
            csiAreaColante areaColante = new csiAreaColante(component);
            areaColante.createDataRow();
            areaColante.setDefault();
            if (component.getObject(areaColante.csiType(), "Nome", Name) == null) areaColante.Nome = Name;
            areaColante.saveCoords(coords);
            component.addNewObject(areaColante);
            return areaColante;
        }
        public override Boolean setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index) {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        public override Boolean newGraphObject(csiNewObjectRequest req) {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }
        
        public override double getSuperficie() {
            return csiRappresentazioneArea.getSuperficie(loadCoords());
        }

        /// <summary>
        /// Totals are reset for each area before its records are summed. For example, records
        /// rainfall 2, rainfall 3 and runoff 1 store rainfall_tot 5, runoff_tot 1, evap_tot 0 and
        /// infil_tot 0. Areas with no records get zeros, and records with other Var names are
        /// ignored.
        /// </summary>
        public static void getSimulData(csiComponent component) {
            double runoff_tot = 0, rainfall_tot = 0, evap_tot = 0, infil_tot = 0;
            csiObject[] list = component.getObjects(530);
            if (list != null) {
                foreach (csiObject c in list) {
                    runoff_tot = 0;
                    rainfall_tot = 0;
                    evap_tot = 0;
                    infil_tot = 0;
                    csiObject[] rec = component.getSimulRec(c.getLinkName(), "");
                    if (rec != null) {
                        foreach (csiObject r in rec) {
                            string set = r.getVarS("Var");
                            double val = r.getVarD("Value");
                            if (set.Equals("rainfall")) rainfall_tot += val;
                            else if (set.Equals("runoff")) runoff_tot += val;
                            else if (set.Equals("evap")) evap_tot += val;
                            else if (set.Equals("infil")) infil_tot += val;
                        }
                    }
                    c.setVar("rainfall_tot", rainfall_tot);
                    c.setVar("runoff_tot", runoff_tot);
                    c.setVar("evap_tot", evap_tot);
                    c.setVar("infil_tot", infil_tot);
                }
            }
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode) {
            csiRappresentazioneArea.draw(this, mode, false);
        }
        public void setFirstPointVertex(csiDrawMode mode, int index) {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }

        #region"CanLodExternalData"
        public override Boolean canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode) {
            return "File di testo|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Text format: one header line, then rows "Nome;Coordinate;Livello;Phi". Blank rows and
        /// rows starting with '#' are skipped. Livello is not read, and rows with fewer than four
        /// fields are ignored.
        /// </summary>
        public override Boolean loadExternalData(string filename)
        {
            int i = 0;
            StreamReader f = new StreamReader(filename);
            try {
            // The first line is read and discarded as a header.
            string line = f.ReadLine();

            line = f.ReadLine();
            while (line != null)
            {
                i++;
                // i counts lines read and is not used afterwards.
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#') line = f.ReadLine();
                else
                {
                    string[] s = line.Split(';');
                    //Nome;Coordinate;Livello;Phi
                    if (s.Length >=4 )
                    {
                        // The object from getObject(530, 0) is reset with createDataRow and
                        // setDefault before the row's values are written into it.
                        csiAreaColante o = (csiAreaColante)component.getObject(530, 0);
                        o.createDataRow();
                        o.setDefault();
                        o.Nome = s[0];
                        string[] crd = s[1].Split(',');
                        // Coordinates are comma-separated x,y pairs. Fewer than two pairs or an
                        // odd count skips the row, and the object is not added.
                        if (crd.Length<4 || crd.Length % 2 != 0) { line = f.ReadLine(); continue; }
                        point3D[] coords = new point3D[crd.Length / 2];
                        int j = 0;
                        for (int i2 = 1; i2 <= crd.Length; i2 += 2) {
                            // Each value is multiplied by 100. For "12.5,3,14,3,14,5" the points
                            // are (1250,300), (1400,300) and (1400,500), before the territory
                            // origin is subtracted.
                            coords[j] = new point3D(Convert.ToDouble(crd[i2 - 1]) * 100, Convert.ToDouble(crd[i2]) * 100);
                            // The territory field is used as it stands; this method never calls
                            // checkTerritorio, so the shift happens only if init or getRif has run
                            // on this instance.
                            if (territorio != null)
                            {
                                coords[j].x -= territorio.getX();
                                coords[j].y -= territorio.getY();
                            }
                            j++;
                        }
                        o.saveCoords(coords);

                        o.Phi = Convert.ToDouble(s[3]);
                        component.addNewObject(o);
                    }
                    line = f.ReadLine();
                }
            }
            } finally { f.Close(); }
            return true;
        }
        #endregion

        #region"Comandi"
        /// <summary>
        /// For list command 1, the displayed columns are picked by extension and mode. Mode 3 under
        /// "fgn" shows the totals that getSimulData fills.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            if (ac.cmd == 1)
            {
                if (getExt().Equals("inv"))
                {
                    if (ac.mode == 0) ac.columns = "Nome;Tipo;Phi;Superficie;Tc";
                }
                else if (getExt().Equals("fgn"))
                {
                    if (ac.mode == 0) ac.columns = "Nome;Recapito;Superficie;Phi;Wp;Abitanti";
                    else if (ac.mode == 1) ac.columns = "Nome;StazionePioggia;Area;slope;width;Recapito";
                    else if (ac.mode == 2) ac.columns = "Nome;rainfall;evap;infil;runoff";
                    else if (ac.mode == 3) ac.columns = "Nome;rainfall_tot;evap_tot;infil_tot;runoff_tot";
                }
            }
            return ac;
        }
        /// <summary>
        /// The four simulation commands are added only when isEI, flag FLAG.9 and an active
        /// simulation environment all hold. Dictionary.Add throws if the base already holds one of
        /// these titles.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> acs = base.getCommands();
            if (acs == null)
                acs = new Dictionary<string, csiActionCommand>();

            if (getExt().Equals("inv"))
            {
                acs.Remove("Localizza");
            }
            if (csiTaskManager.isEI()  && getApp().getFlag("FLAG.9") && component.IsActiveAmbienteSimulazione()) {
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 12;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.title = "Grafici";
                ac.icon = 250;
                ac.bDataEditView = true;
                ac.bCADView = true;
                ac.bDataListView = true;
                acs.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.mode = 1;
                ac.title = "Dati simulazione";
                ac.menu_group = "Simulazione";
                ac.icon = 264;
                ac.bDataListView = true;
                acs.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.mode = 2;
                ac.title = "Risultati simulazione";
                ac.menu_group = "Simulazione";
                ac.icon = 1285;
                ac.bDataListView = true;
                acs.Add(ac.title, ac);

                ac = new csiActionCommand(component, this);
                // The command code depends on the dictionary size: if the base returned 2 entries,
                // Count is 5 here and cmd becomes 6. ExecuteAction recognises this command by its
                // title, not by its code.
                ac.cmd = acs.Count + 1;
                ac.bRO = true;
                ac.bSend2obj = true;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.mode = 3;
                ac.title = "Bilancio simulazione";
                ac.menu_group = "Simulazione";
                ac.icon = 1286;
                ac.bDataListView = true;
                acs.Add(ac.title, ac);
            }

            return acs;
        }
        /// <summary>
        /// The action number is mapped back to a title through a freshly built command dictionary.
        /// </summary>
        public override Boolean ExecuteAction(object sender,int action, int param1, int param2, string param3) {
            string command = component.getCommandKey(getCommands(), action);
            if (command.Equals("Bilancio simulazione"))
            {
                // Totals are recomputed for every area before the read-only mode 3 list opens, so
                // the list shows current sums.
                getSimulData(component);
                csiActionCommand ac = new csiActionCommand(component, this);
                ac.cmd = 1;
                ac.bRO = true;
                ac.ot_type = this.csiType();
                ac.objID = this.ID;
                ac.mode = 3;
                ac.title = command;
                component.handleCommand(ac);
                return true;
            }
            // Action 99 asks the object named by Recapito to recalculate "@Ac", passing this area
            // as sender. It reports success even when nothing was done.
            if(action == 99)
            {
                if (bUpdateAut && getRecapiti!=null)
                {
                    csiObject o = csiObjectLink.getCsiObjectByKeyName(component, Recapito);
                    if (o != null) { o.calc(this,"@Ac",0); }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2,param3);

        }
        #endregion

        #region"Chart"
        
        /// <summary>
        /// The entries follow the order of modes 1 to 4 in getChartData.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "Simul.rainfall", "Simul.evap", "Simul.infil","Simul.runoff"};
        }
        /// <summary>
        /// Modes outside 1 to 4 return null.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode )
        {
            csiChartData data = null;

            if (mode.mode == 1) data = component.getSimulChartData(mode, this, "rainfall");
            else if (mode.mode == 2) data = component.getSimulChartData(mode, this, "evap");
            else if (mode.mode == 3) data = component.getSimulChartData(mode, this, "infil");
            else if (mode.mode == 4) data = component.getSimulChartData(mode, this, "runoff");
    
            return data;
        }
        #endregion

        #region "getRecapito"
        /// <summary>
        /// Requires a non-empty _ListofRecapiti. Without coordinates, the first receiver is
        /// returned.
        /// </summary>
        public string getRecapito() {
            double dist = -1;
            string recap = _ListofRecapiti[0];
            point3D[] coords = loadCoords();
            if (coords == null) return recap;

            point3D xp = csiRappresentazioneArea.getBaricentro(coords);
            for (int i = 1; i <= _ListofRecapiti.Length; i++) {
                csiObject o = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (o != null) {
                    if (o.csiType() == 115) {
                        csiEMTrasporto t = (csiEMTrasporto)o;
                        // The reference point is the midpoint of the element, at half its
                        // Lunghezza times 100, the same factor of 100 used when importing
                        // coordinates.
                        point3D pr = csiRappresentazioneMultiLinea.getPointByProg(t, t.Lunghezza * 100 / 2, false);
                        double d = geometry.calcDist(xp, pr);
                        // Only a strictly smaller distance replaces the choice, so on ties the
                        // earlier receiver in the list wins. Names that do not resolve to type 115
                        // are skipped.
                        if (dist == -1 || d < dist) {
                            dist = d;
                            recap = _ListofRecapiti[i - 1];
                        }
                    }
                }
            }
            return recap;
        }
        #endregion
    }
}
