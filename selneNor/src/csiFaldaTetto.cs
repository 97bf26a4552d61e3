/*
 * A roof element drawn as an area: it sits on a floor found by name among type 400 objects and
 * drains to one outlet or splits its flow between two outlets. init calls checkRecapiti, which
 * rebuilds the static _ListofRecapiti that the Recapito getters fall back to and that
 * objStringConverter offers as choices, so that list must be filled before those getters run.
 * Drawing first picks a reference position from the active view object. It then hands 2D work to
 * csiRappresentazioneArea and builds 3D work in getShape3D. New elements come through
 * newGraphObject, and their points are then placed by setLocation.
 */
namespace selneNor {
    public class csiFaldaTetto : csiBuildingElement {
        /// <summary>
        /// Shared by every instance and replaced on each checkRecapiti call; entry 0 is always the
        /// placeholder "(non assegnato)", followed by the link names of all candidate outlets.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        /// <summary>
        /// This constructor does not call init, so it neither refreshes the outlet list nor clears
        /// a stored "0" in Recapito2.
        /// </summary>
        public csiFaldaTetto(csiComponent component) : base(component) {
        }
        public csiFaldaTetto(csiComponent component, int index) : base(component, index) {
            init();
        }
        /// <summary>
        /// bInit lets the caller skip init and its scan of the component for outlet objects.
        /// </summary>
        public csiFaldaTetto(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        /// <summary>
        /// Copies fields from the component's object of this same type, then sets Nome afterwards,
        /// so the element gets the next free name whatever the copy brought.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        /// <summary>
        /// The list is refreshed before Recapito2 is read, because the getter falls back to its
        /// entry 0; a stored "0" is turned into an empty string, which the rest of the class reads
        /// as no second outlet.
        /// </summary>
        public override void init() {
            base.init();
            checkRecapiti();
            if (Recapito2.Equals("0"))
                Recapito2 = "";
        }
        public override string objectName() {
            return "FaldaTetto";
        }
        public override string objectListName() {
            return "Falde";
        }
        public override int csiType() {
            return 432;
        }
        public override int csiParent() {
            return 400;
        }
        public override string[] csiParentRelation() {
            return new string[] { "Piano", "Nome" };
        }
        /// <summary>
        /// If no floor has the stored Piano name, a fixed default reference is returned instead of
        /// the floor's child reference.
        /// </summary>
        public override selneNor.core.csiRifInfo getRif() {
            csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);
            if (!object.Equals(piano, null))
                return piano.getChildRif();
            return new selneNor.core.csiRifInfo(0, 0, 0, 1, 0);
        }
        public override int getIcon(int mode) {
            return 1029;
        }
        public override string getGeometryType() {
            return "areale";
        }
        /// <summary>
        /// Example: Nome F1, Recapito R1, Recapito2 R2, PercRecapito2 30 gives "Falda F1", "-&gt;R1
        /// (70%)", "-&gt;R2 (30%)" on three lines; with Recapito2 empty only "-&gt;R1" is added.
        /// The second block runs even when Recapito is empty.
        /// </summary>
        public override string getTooltip(csiDrawMode mode) {
            System.String tooltip = "Falda " + Nome;
            if (!Recapito.Equals("")) {
                if (Recapito2.Equals(""))
                    tooltip += "\r\n->" + Recapito;
                else {
                    double perc1 = 100.0 - PercRecapito2;
                    tooltip += "\r\n->" + Recapito + " (" + perc1 + "%)";
                }
            }
            if (!Recapito2.Equals("")) {
                tooltip += "\r\n->" + Recapito2 + " (" + PercRecapito2 + "%)";
            }
            return tooltip;
        }
        /// <summary>
        /// Tests run in order and the first failure is returned: base checks, then at least 3
        /// points on insert, then non-zero area in every mode but delete, then, on verify only, an
        /// assigned outlet and two distinct outlets.
        /// </summary>
        public override csiCheck getCheck(checkMode mode) {
            csiCheck ck = base.getCheck(mode);
            if (!ck.bResult)
                return ck;
            if ((mode == checkMode.insert) && (coords.Length < 3))
                return csiCheck.getFalse("Coordinate non valide");
            if ((mode != checkMode.delete) && (getSuperficie() == 0.0))
                return csiCheck.getFalse("La superficie dell'elemento è nulla");
            if ((mode == checkMode.verify) && (Recapito.Equals("") || Recapito.Equals("(non assegnato)")))
                return csiCheck.getFalse("Recapito mancante");
            if ((mode == checkMode.verify) && Recapito.Equals(Recapito2))
                return csiCheck.getFalse("Recapiti uguali");
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Only pendenza, Recapito and Piano are copied here beyond the base fields; Recapito2 and
        /// PercRecapito2 are left as they are. The cast throws if csiObj is not a csiFaldaTetto.
        /// </summary>
        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            csiFaldaTetto o = (csiFaldaTetto)csiObj;
            pendenza = o.pendenza;
            Recapito = o.Recapito;
            Piano = o.Piano;
        }
        public override string[] getHideProperties() {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            list.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato" });
            return list.ToArray();
        }
        /// <summary>
        /// The floor's reference is used only when the view object's type name is csiCopertura or
        /// csiPiano and the named floor exists; every other case gets the fixed default reference.
        /// </summary>
        public override selneNor.core.csiRifInfo getRif(csiObject objView, csiDrawMode mode) {
            selneNor.core.csiRifInfo rifFalda = new selneNor.core.csiRifInfo(0, 0, 0, 1, 0);
            if (objView.GetType().Name.Equals("csiCopertura") || objView.GetType().Name.Equals("csiPiano")) {
                csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);
                if (piano != null) {
                    return piano.getChildRif(mode);
                }
            }
            return rifFalda;
        }
        /// <summary>
        /// Only command 1 in mode 0 is changed, by setting its column list; every other command
        /// passes through untouched.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac) {
            if (ac.cmd == 1) {
                if (ac.mode == 0)
                    ac.columns = "Nome;Pendenza;Recapito";
            }
            return ac;
        }
        /// <summary>
        /// Object types whose instances may be chosen as outlets, scanned in this order by
        /// checkRecapiti.
        /// </summary>
        public System.Collections.Generic.List<int> getTipiRecapito() {
            System.Collections.Generic.List<int> tipi = new System.Collections.Generic.List<int>();
            tipi.Add(546);
            tipi.Add(429);
            return tipi;
        }
        /// <summary>
        /// Each found object is cast to csiProduct, so an object of a listed type that is not a
        /// csiProduct makes the cast throw. Types with no objects just add nothing.
        /// </summary>
        public void checkRecapiti() {
            csiObject[] objs = null;
            System.Collections.Generic.List<string> temp = new System.Collections.Generic.List<string>();
            temp.Add("(non assegnato)");
            foreach (int tipo in getTipiRecapito()) {
                objs = component.getObjects(tipo);
                if (objs != null) {
                    foreach (csiObject obj in objs) temp.Add(((csiProduct)obj).getLinkName());
                }
            }
            _ListofRecapiti = temp.ToArray();
        }
        public bool viewCheckMode() {
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, selneNor.core.csiRifInfo rif) {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        /// <summary>
        /// Returns null when there is no tipologia. Points are shifted so the first point becomes
        /// the origin. The loop runs in reverse because pts[0] is changed too, and doing it last
        /// lets every other point subtract its original value. Example: (10,5,0),(12,5,0),(12,8,0)
        /// become (0,0,0),(2,0,0),(2,3,0).
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, selneNor.core.csiRifInfo rif) {
            csiTipologia tipologia = getTipologia();
            if (object.Equals(tipologia, null))
                return null;
            csiShape3D shape = new csiShape3D();
            selneNor.core.point3D[] pts = new selneNor.core.point3D[coords.Length];
            for (int k = 1; k <= pts.Length; k += 1)
                pts[k - 1] = new selneNor.core.point3D(coords[k - 1].x, coords[k - 1].y, coords[k - 1].z);
            foreach (selneNor.core.point3D pt in System.Linq.Enumerable.Reverse(pts)) {
                pt.x -= pts[0].x;
                pt.y -= pts[0].y;
                pt.z -= pts[0].z;
            }
            shape.makePolyline3DXY(pts, 5.0, true, true, true);
            if (!object.Equals(rif, null)) {
                // This adds to the rif object passed in, so the caller's reference is changed as
                // well.
                csiEdificio edificio = (csiEdificio)component.getObject(408, 1);
                if (edificio != null)
                    rif.z += edificio.QuotaPC * 100.0;
                shape.translate(rif.x + getX(), rif.y + getY(), rif.z + getZ());
            }
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            return shape;
        }
        /// <summary>
        /// Coordinates are loaded lazily; if they still can't be loaded nothing is drawn. The layer
        /// active on entry is restored at the end, also for drawmode values other than 0 and 1,
        /// which draw nothing.
        /// </summary>
        public override void draw(csiDrawMode mode) {
            if (coords == null)
                coords = loadCoords();
            if (coords == null)
                return;
            csiObject refDrawObject = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), selneNor.core.csiColor.foreground, 0, true);
            System.String currLayer = mode.cadView.changeLayer(getLayerName(mode));
            selneNor.core.csiRifInfo rif = null;
            // For a building or territory view the element is placed on the last floor, with its
            // height taken from getRifZCopertura for the element's own floor.
            if (refDrawObject.GetType().Name.Equals("csiEdificio") || refDrawObject.GetType().Name.Equals("csiTerritorio")) {
                csiPiano piano = csiPiano.getLastPiano(component);
                rif = getRif(piano);
                rif.z = csiPiano.getRifZCopertura(component, Piano);
            }
            else if (refDrawObject.GetType().Name.Equals("csiCopertura")) {
                rif = getRif(refDrawObject, mode);
            }
            else {
                rif = getRif(refDrawObject, mode);
                // In a floor view the height is raised by that floor's quota_pc plus h, placing
                // the element on top of the named floor.
                if (refDrawObject.GetType().Name.Equals("csiPiano")) {
                    csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);
                    if (!object.Equals(piano, null))
                        rif.z += piano.quota_pc + piano.h;
                }
            }

            if (mode.drawmode == 0) {
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1) {
                csiShape3D shape = getShape3D(mode, rif);
                if (!object.Equals(shape, null))
                    shape.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(currLayer);
        }
        /// <summary>
        /// Sends command 24 with a fresh object of this type that has its row and defaults, with
        /// Piano set to the Nome of the view's root object when there is one. It returns false when
        /// handleCommand gives back a non-null result.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req) {
            csiObjectLink source = new csiObjectLink(req.cadview.getCsiObject());
            csiObject rootobj = source.getCsiObject(component);

            csiActionCommand ac = new csiActionCommand();
            ac.cmd = 24;
            ac.filter = "";
            ac.target = req.cadview;
            ac.csiObj = component.getObject(csiType(), 0);
            ac.csiObj.createDataRow();
            ac.csiObj.setDefault();
            if (rootobj != null)
                ac.csiObj.setVar("Piano", rootobj.getVarS("Nome"));
            ac.ot_type = csiType();
            ac.component = component;
            if (!object.Equals(component.handleCommand(ac), null))
                return false;
            return true;
        }
        /// <summary>
        /// Returns false without a root object. Clicked points are global, so the root's base point
        /// is subtracted from X and Y only, with Z left as given: base (100,50) and click (103,52)
        /// become (3,2).
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index) {
            csiObjectLink source = new csiObjectLink(mode.cadView.getCsiObject());
            csiObject rootobj = source.getCsiObject(component);
            if (rootobj == null)
                return false;
            selneNor.core.point3D pt = rootobj.getBasePoint();
            for (int k = 1; k <= X.Length; k += 1) {
                X[k - 1] = X[k - 1] - pt.x;    // request points returns x,y global coordinates, quindi rispetto alla 
                Y[k - 1] = Y[k - 1] - pt.y;    // root bisogna scalare        
            }
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        [System.ComponentModel.Description("Piano")]
        [System.ComponentModel.Category("B) Posizione")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "Piano.Nome")]
        [Json(true)]
        public string Piano {
            // When the floor list is null or empty this returns "" without reading the stored
            // value.
            get {
                if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                return "";
            }
            set {
                setVar("Piano", value);
            }
        }
        [System.ComponentModel.Description("Recapito di scarico")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(-1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Recapito {
            get {
                // Depends on checkRecapiti having filled _ListofRecapiti, whose entry 0 is the
                // placeholder passed to getCheckString.
                return getCheckString("Recapito", _ListofRecapiti[0]);
            }
            set {
                setVar("Recapito", value);
            }
        }
        [System.ComponentModel.DisplayName("Secondo recapito")]
        [System.ComponentModel.Description("Recapito di scarico alternativo")]
        [System.ComponentModel.Category("B) Posizione")]
        [Position(-1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Recapito2 {
            get {
                return getCheckString("Recapito2", _ListofRecapiti[0]);
            }
            set {
                setVar("Recapito2", value);
            }
        }
        [Range("[0;100]")]
        [System.ComponentModel.DisplayName("% afflusso al secondo recapito")]
        [System.ComponentModel.Description("% di afflusso allo scarico alternativo")]
        [System.ComponentModel.Category("B) Posizione")]
        public double PercRecapito2 {
            get {
                return getVarD("PercRecapito2");
            }
            // A value outside [0;100] is not stored; showRange is called and the previous value
            // stays.
            set {
                if (checkRange("PercRecapito2", value))
                    setVar("PercRecapito2", value);
                else
                    showRange("PercRecapito2");
            }
        }
        [System.ComponentModel.Description("Pendenza [%]")]
        [System.ComponentModel.Category("C) Geometria")]
        public double pendenza {
            get {
                return getVarD("pendenza");
            }
            set {
                setVar("pendenza", value);
            }
        }
        /// <summary>
        /// Marks the values as exclusive, limiting these properties to fixed lists: floor names for
        /// Piano and the shared outlet list for both outlets; any other property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) {
                if ((context.PropertyDescriptor.Name.Equals("Piano")))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRecapiti);
                else if (context.PropertyDescriptor.Name.Equals("Recapito2"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofRecapiti);
                return null;
            }
        }
    }
}
