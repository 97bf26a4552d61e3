/*
 * Models an external area, such as a green space, courtyard or car park, whose stored surface
 * SupArea can be typed in by hand or recalculated from the drawn polygon when the shape is placed.
 * init looks up the territory, caches the vertices and rebuilds the static list of sewer manholes
 * offered as drain recipients; a listener then keeps Recapito pointing at a manhole when that
 * manhole is renamed. Which properties, and which list columns, appear depends on the component
 * extension returned by getExt ("meteor", "stima", "condo"). Drop-down values for Recapito and
 * Utilizzazione come from static arrays shared by every instance.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiAreaEsterna : csiAnnotation
    {
        public static string[] _ListofTipoArea = { "Area verde", "Cortile", "Parcheggio", "Strada", "Porticato", "Marciapiedi" };
        /// <summary>
        /// Starts with a single entry so the Recapito getter can index [0] before any init has run.
        /// </summary>
        internal static string[] _ListofRecapiti = { "(non assegnato)" };

        public static string[] _ListofUtilizzazione = null;
        private const string catDeflusso = "D) Caratteristiche di deflusso";
        private const string catUrbanistica = "U) Caratteristiche urbanistiche";
        private const string catPrezzi = "P) Prezzi";
        private const string catSuperfici = "S) Superfici";
        private const string catCatastale = "T) Dati catastali";
        private csiTerritorio territorio = null;
        /// <summary>
        /// Optional hook. When set, its result replaces the manhole list built by init.
        /// </summary>
        public static getListS getRecapiti;

        public csiAreaEsterna(csiComponent component) : base(component)
        {
        }
        public csiAreaEsterna(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiAreaEsterna(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            // bInit is not consulted, so init runs just as in the two-argument constructor.
            init();
        }
        public override string ToString()
        {
            if (Nome.Equals("")) return "";
            // A name equal to the ID gets the "Area " prefix. The surface uses "#.##": 12.5 prints
            // as "12.5" and 3 prints as "3".
            if (Nome.Equals(this.ID)) return "Area " + Nome + "(" + getSuperficie().ToString("#.##") + ")";
            return Nome + "(" + getSuperficie().ToString("#.##") + ")";
        }
        public override void init()
        {
            base.init();
            // Fetched by type constant and index 1. getRif falls back to a default reference while
            // this is null.
            territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            coords = loadCoords(0);
            System.Data.DataTable dtab = component.getDataTable(csiPozzettoFogna.__OT_POZZETTO_FOGNA);
            if (dtab != null)
            {
                // Slot 0 is "(non assegnato)", followed by one "PozzettoFogna.<Nome>" entry per
                // row. For example, rows P1 and P2 give ["(non assegnato)", "PozzettoFogna.P1",
                // "PozzettoFogna.P2"].
                _ListofRecapiti = new string[dtab.Rows.Count + 1];
                _ListofRecapiti[0] = "(non assegnato)";
                for (int i = 1; i <= dtab.Rows.Count; i++)
                {
                    _ListofRecapiti[i] = "PozzettoFogna." + (string)dtab.Rows[i - 1]["Nome"];
                }
                // The hook is consulted only when the manhole table exists. Without the table, the
                // list is reset to just "(non assegnato)".
                if (!Equals(getRecapiti, null))
                    _ListofRecapiti = getRecapiti(Nome);
            }
            else
                _ListofRecapiti = new string[] { "(non assegnato)" };
            // Defaults are applied by the component at the end of init, after the lists and
            // coordinates are in place.
            component.setDefault(this);
        }
        public override void setDefault()
        {
            base.setDefault();
            this.copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "");
        }

        public override string objectName()
        {
            return "AreaEsterna";
        }
        public override string objectListName()
        {
            return "Aree Esterne";
        }
        public override int csiType()
        {
            return 114;
        }
        public override int csiParent()
        {
            return 113;
        }
        public override string getBlockRef(int mode)
        {
            // -1 asks for a user block, 0 for the area_esterna.dwg block in the component's block
            // folder, and any other mode for none.
            if (mode == -1) return "USER";
            else if (mode == 0) return component.getBlocksPath() + "area_esterna.dwg";
            else return "";
        }

        public override int getIcon(int mode)
        {
            return 377;
        }
        public override string getName()
        {
            return "Area " + this.Nome;
        }
        public override double getSuperficie()
        {
            // Returns the stored value, not the polygon's area, so a hand-typed surface is
            // respected.
            return SupArea;
        }
        public override string getGeometryType(string viewtype)
        {
            // The plan view draws the area as a surface, the schematic view as a point, and any
            // other view draws nothing.
            if (viewtype.Equals("pianta"))
                return "areale";
            else if (viewtype.Equals("schema"))
                return "puntuale";
            return "";
        }

        public override bool isInPiano(csiPiano piano)
        {
            return piano.getVarS("Nome").Equals(Piano);
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string s = "";
            s += objectName() + " " + Nome;
            s += "\n->" + Recapito;
            s += "\nS=" + getSuperficie().ToString("0.##") + " mq";
            return s;
        }
        public override csiRifInfo getRif()
        {
            if (territorio != null)
                return territorio.getChildRif();
            return new csiRifInfo(0, 0, 0, 1, 0);
        }
        public override csiRifInfo getRif(double x, double y)
        {
            if (territorio != null)
                return territorio.getChildRif(x, y);
            return new csiRifInfo(0, 0, 0, 1, 0);
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            csiCheck ck = base.getCheck(mode);
            // A failed base check is returned as it is. Otherwise the area adds no checks of its
            // own.
            if (!ck.bResult) return ck;
            return csiCheck.getTrue();
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if the source is a different type. Recapito and
            // Phi are copied after the base values.
            csiAreaEsterna csiObjFrom = (csiAreaEsterna)csiObj;
            /// copiare variabili specifiche
            Recapito = csiObjFrom.Recapito;
            Phi = csiObjFrom.Phi;
        }
        public override string[] getNewObjectList()
        {
            string[] s = { "Crea da polilinee" };
            return s;
        }
        public override bool recalc(string name)
        {
            // Returns false regardless of name. The surface is refreshed only through calc and
            // setLocation.
            return false;
        }
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                coords = loadCoords(0);
                // Fewer than three vertices cannot enclose an area, so the caller's value is
                // returned unchanged.
                if (Equals(coords, null) || coords.Length < 3) return value;
                return csiRappresentazioneArea.getSuperficie(coords);
            }
            return value;
        }

        // QTIE
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Recapito and Utilizzazione get closed lists. Any other property gets null. Until
                // something assigns _ListofUtilizzazione, that list is null.
                if (context.PropertyDescriptor.Name == "Recapito")

                    return new StandardValuesCollection(_ListofRecapiti);

                else
                if (context.PropertyDescriptor.Name == "Utilizzazione")

                    return new StandardValuesCollection(_ListofUtilizzazione);


                return null;
            }
        }

        public override string[] getHideProperties()
        {
            List<string> l = new List<string>(base.getHideProperties());
            l.AddRange(new string[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "XLog", "YLog", "ZLog", "X", "Y", "Z", "CoordinateLog", "rotZ" });
            // Net effect: XLog and YLog are not hidden by this method. List.Remove drops only the
            // first occurrence it finds.
            l.Remove("XLog");
            l.Remove("YLog");
            // Deflusso fields appear only for "meteor". Price and cadastral data appear only for
            // "stima".
            if (!getExt().Equals("meteor")) l.AddRange(new string[] { "Recapito", "Phi" });
            if (!getExt().Equals("stima") && !getExt().Contains("condo")) l.AddRange(new string[] { "Utilizzazione", "CoeffUtilizzazione" });
            if (!getExt().Equals("stima")) l.AddRange(new string[] { "DatiCatastali", "Prezzo" });
            if (!getExt().Equals("condo")) l.AddRange(new string[] { "CoeffGlobale", "SupVirtuale", "Tabelle", "Utilizzazione", "CoeffUtilizzazione" });

            return l.ToArray();
        }
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("DatiCatastali"))
            {
                // Opens a selection list. The chosen cadastral record becomes
                // "Comune.Foglio.Particella", and a cancelled selection gives an empty string.
                csiDatiCatastali dc = (csiDatiCatastali)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 222, "", true);
                if (dc != null) return dc.Comune + "." + dc.Foglio + "." + dc.Particella;
                return "";
            }
            return base.find(sender, varname, value);
        }

        [System.ComponentModel.Description("Recapito")]
        [System.ComponentModel.Category(catDeflusso)]
        [Position(-1, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(csiAreaEsterna.objStringConverter))]
        public string Recapito
        {
            // Falls back to "(non assegnato)", or to whatever slot 0 holds after init or the
            // getRecapiti hook.
            get { return getCheckString("Recapito", _ListofRecapiti[0]); }
            set { setVar("Recapito", value); }
        }

        [System.ComponentModel.DisplayName("Coefficiente di deflusso")]
        [System.ComponentModel.Description("Coeff. di afflusso [0;1]\n1=aree assolutamente impermeabili/pavimentate\n0.1 aree verdi")]
        [System.ComponentModel.Category(catDeflusso)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }

        [System.ComponentModel.Description("Caratteristica di utilizzazione")]
        [System.ComponentModel.Category("K) Caratteristiche")]
        [Position(0, 1, 0)]
        [System.ComponentModel.TypeConverter(typeof(csiAreaEsterna.objStringConverter))]
        public string Utilizzazione
        {
            get { return getCheckString("Utilizzazione", "(non assegnato)"); }
            set { setVar("Utilizzazione", value); }
        }

        [Range("]0;2]")]
        [FilterColor(true)]
        [System.ComponentModel.Description("Coefficiente di utilizzazione")]
        [System.ComponentModel.Category("K) Caratteristiche")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffUtilizzazione
        {
            get { return getVarD("CoeffUtilizzazione"); }
            set { setVar("CoeffUtilizzazione", value); }
        }

        [Range("]0;2]")]
        [FilterColor(true)]
        [System.ComponentModel.Description("Coeff.globale")]
        [System.ComponentModel.Category("M) Tabelle millesimali")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffGlobale
        {
            get { return getVarD("CoeffGlobale"); }
            set { setVar("CoeffGlobale", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Description("Superficie virtuale dell'area")]
        [System.ComponentModel.Category("M) Tabelle millesimali")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupVirtuale
        {
            // The virtual surface is recomputed on every read and written back to the row. For
            // example, SupArea 100 with CoeffGlobale 0.8 gives 80.
            get { double sv = SupArea * CoeffGlobale; setVar("SupVirtuale", sv); return sv; }
        }

        [System.ComponentModel.Description("Tabelle")]
        [System.ComponentModel.Category("M) Tabelle millesimali")]
        public string Tabelle
        {
            get { return getVarS("Tabelle"); }
            set { setVar("Tabelle", value); }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Superficie")]
        [System.ComponentModel.Description("Superficie  dell'area. Può essere impostata a piacere, "
          + "ma se si usa il pulsante a destra si calcola la superficie immessa graficamente")]
        [System.ComponentModel.Category("S) Superfici")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupArea
        {
            get { double sup = getVarD("SupArea"); return sup; }
            set { setVar("SupArea", value); }
        }

        [System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description("Dati Catastali")]
        [System.ComponentModel.Category("T) Dati catastali")]
        [Extended(true)]
        public string DatiCatastali
        {
            get { return getVarS("DatiCatastali"); }
            set { setVar("DatiCatastali", value); }
        }
        [System.ComponentModel.Description("Prezzo di vendita [euro]")]
        [System.ComponentModel.Category("P) Prezzi")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
        public override System.Collections.Generic.List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> l = base.getListener();
            // Subscribes this type to changes of the "Nome" property on sewer manholes. onEvent
            // relies on this to keep Recapito in step.
            l.Add(new csiObjectEvent(event_type.changeProperty, this.csiType(), csiPozzettoFogna.__OT_POZZETTO_FOGNA, "Nome"));
            return l;
        }
        public override void onEvent(csiObjectEvent objEvent)
        {
            switch (objEvent.ot_type_event)
            {
                case csiPozzettoFogna.__OT_POZZETTO_FOGNA:
                    // When a manhole is renamed from P1 to P7, a Recapito of "PozzettoFogna.P1"
                    // becomes "PozzettoFogna.P7". References to other manholes are left alone.
                    if (objEvent.type == event_type.changeProperty && objEvent.name.Equals("Nome"))
                        if (Recapito.Equals("PozzettoFogna." + objEvent.oldValue))
                            Recapito = "PozzettoFogna." + objEvent.newValue;
                    // Manhole events stop here and are not passed on to base.onEvent.
                    return;
            }
            base.onEvent(objEvent);
        }

        public override bool setLocation(csiDrawMode mode
            , double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                // The surface is recalculated from the new polygon only in draw mode 0. In other
                // modes the stored SupArea is kept.
                if (mode.drawmode == 0)
                    SupArea = calc(this, "superficie", 0);
                return true;
            }
            return false;
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Uses "AreaEsterna" as the drawing style name before the graphic is created.
            setVar("Stile", objectName());
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // For command 1 in mode 0, the column list depends on the extension: "meteor" adds
            // recipient and runoff coefficient, "stima" adds price, and any other extension shows
            // only name and surface.
            if (ac.cmd == 1)
            {
                if (getExt().Equals("meteor"))
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;SupArea;Recapito;Phi";
                }
                else
                if (getExt().Equals("stima"))
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;SupArea;Prezzo";
                }
                else
                {
                    if (ac.mode == 0)
                        ac.columns = "Nome;SupArea";
                }
            }
            return ac;
        }
    }
}
