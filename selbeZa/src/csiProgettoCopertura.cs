/*
 * Holds the settings for a single roof-design object (type 6231) and runs four commands that build
 * roof geometry on the outline of a chosen floor. init must run first: it fetches the building
 * (type 408, index 1) that Superficie relies on, refreshes the floor list and copies the static
 * _Piano into Piano. ExecuteAction maps the command index back to its title and disables
 * synchronisation. The two generate commands clear existing objects of types 431 and 432, then
 * call a static generator; synchronisation is turned back on afterwards. The generators read only
 * the first three vertices of the floor outline and add new csiMassettoPendenza or csiFaldaTetto
 * objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using DocumentFormat.OpenXml.Packaging;
using System.Xml.Serialization;
using DocumentFormat.OpenXml;
using System.Data.Common;

namespace selbeZa {
    public class csiProgettoCopertura : csiObject {
        // floor of the roof whose "Progetta copertura" command was built last (set by csiCopertura)
        public static string _Piano = "";

        // Piano 
        [Category("A) Posizione"), Description("Piano"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Piano.Nome"), Json(true)]
        public string Piano
        {
            get
            {
                // When the floor list is null or empty, the getter returns "" without reading the
                // stored value.
                if (!Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length != 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                else
                    return "";
            }
            set { setVar("Piano", value); }
        }


        /// <summary>
        /// Set only in init. Through getSuperficie, Superficie needs it, so reading Superficie on
        /// an instance that has not been initialised throws NullReferenceException.
        /// </summary>
        csiEdificio edificio = null;


        [Category("D.1) Generazione massetti"), Description("Numero di massetti lungo X"), Position(0, 1)]
        public int nMassettiX
        {
            // These parameters are backed by static fields, not by setVar. Every instance reads
            // and writes the same values, which start from the defaults declared below.
            get { return _nMassettiX; }
            set { _nMassettiX = value; }
        }
        [Category("D.1) Generazione massetti"), Description("Numero di massetti lungo Y"), Position(0, 1)]
        public int nMassettiY
        {
            get { return _nMassettiY; }
            set { _nMassettiY = value; }
        }

        // Dati generali


        [Category("B) Geometria"), Description("Superficie totale della copertura"), Position(0, 1), SdM(uSdM.mq, uSdM.ftsq)]
        public double Superficie
        {
            // The building surface is divided by 10000, so 2,500,000 becomes 250, matching the mq
            // unit in SdM.
            get { return getSuperficie() / 10000.0; }
        }

        // Default
        private static int _nMassettiX = 2;
        private static int _nMassettiY = 2;
        private static double _hColmo = 200.0;
        private static double _hGronda = 0.0;
        private static double _lCornicione = 50.0;
        //----------------------------------------------------------
        public csiProgettoCopertura(csiComponent component) : base(component) { }
        public csiProgettoCopertura(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiProgettoCopertura(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        //----------------------------------------------------------
        public override void init()
        {
            base.init();

            // Takes the first object of type 408 and casts it; if that object is not a
            // csiEdificio, the cast throws.
            edificio = (csiEdificio)component.getObject(408, 1);

            csiEdificio.checkPiani(component);
            component.loadEntitiesList(objectName());
            // A non-empty _Piano replaces the stored floor on every init.
            if (!_Piano.Equals(""))
                Piano = _Piano;
        }

        public override string objectName()
        {
            return "ProgettoCopertura";
        }

        public override int csiType()
        {
            return 6231;
        }

        public override int getIcon(int mode)
        {
            return 1022;
        }

        public override bool isSingle()
        {
            return true;
        }



        //----------------------------------------------------------
        public double getSuperficie()
        {
            return edificio.getSuperficie();
        }


        //-------------actions---------------------------------
        #region Actions
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> acs = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // cmd numbers follow insertion order, 1 to 4. ExecuteAction relies on getCommandKey to
            // turn an action number back into one of these titles.
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Genera massetti";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = 1025;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Genera falde";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = 1029;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Inclina falde";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = 1029;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.title = "Calcolo pluviali";
            ac.icon = 1023;
            ac.bDataEditView = true;
            ac.bDataTreeView = false;
            acs.Add(ac.title, ac);

            return acs;
        }

        public override csiCheck CheckAction(csiActionCommand ac)
        {
            // The three generating commands return a csiCheck built with false and a confirmation
            // question. "Calcolo pluviali" and any other title are left to the base class.
            csiCheck check = new csiCheck("", false);
            if (ac.title.Equals("Genera massetti"))
            {
                check.setQuery("Vuoi generare i massetti sulla copertura ed eliminare eventuali massetti e/o falde esistenti?");
                return check;
            }
            else
                if (ac.title.Equals("Genera falde"))
            {
                check.setQuery("Vuoi generare le falde sulla copertura ed eliminare le eventuali massetti e/o falde esistenti?");
                return check;
            }
            else
                if (ac.title.Equals("Inclina falde"))
            {
                check.setQuery("Vuoi inclinare le falde della copertura con le linee di gronda e di colmo assegnate?");
                return check;
            }
                else
                return base.CheckAction(ac);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string strKey = component.getCommandKey(getCommands(), action);
            if (strKey.Equals("Calcolo pluviali"))
            {

                // Works on the first object of type 3282. When there is none, nothing happens, but
                // the method still returns true.
                csiObject iPluviali = component.getObject(3282, 1);

                if (!Object.Equals(iPluviali, null))
                {
                    double hp = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");
                    // hp is divided by 3600; for example, hp = 180 gives r = 0.05.
                    iPluviali.setVar("r", hp / 3600.0);
                    iPluviali.setVar("Superficie", Superficie);
                    iPluviali.setVar("Riempimento", csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.GradoRiempPluviali"));
                    // A diameter of 0 is replaced with 100 before the edit view opens; a non-zero
                    // value is kept.
                    if (iPluviali.getVarD("Diametro") == 0) iPluviali.setVar("Diametro", 100);
                    csiActionCommand.ShowDataEdit(component, this, 3282, iPluviali.ID);
                }
                return true;
            }
            else if (strKey.Equals("Genera massetti"))
            {
                // Synchronisation is switched off for the whole batch. The empty catch makes sure
                // it is switched on again even if generation fails.
                component.setSyncronize(false);
                // cancello eventuali falde presenti
                component.clearData(431);
                component.clearData(432);
                try
                {
                    // If no floor matches Piano, piano is null and generaMassetti returns at once,
                    // leaving types 431 and 432 already cleared.
                    csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);
                    generaMassetti(component, piano, Object.Equals(piano, null) ? null : piano.loadCoords(0), nMassettiX, nMassettiY);
                    ((IEdsCADView)((IEdsView)sender).getAssociateView()).regen();
                }
                catch { }
                component.setSyncronize(true);
                return true;
            }
            else if (strKey.Equals("Genera falde"))
            {
                component.setSyncronize(false);
                // cancello eventuali massetti presenti
                component.clearData(431);
                component.clearData(432);
                try
                {
                    csiPiano piano = (csiPiano)component.getObject(400, "Nome", Piano);
                    point3D[] coords = Object.Equals(piano, null) ? null : piano.loadCoords(0);
                    // Only the two listed geometries build anything. Any other value leaves the
                    // roof empty after the clear above.
                    if (GeometriaFalde.Equals("a 2 falde"))
                        generaTetto2Falde(component, piano, coords, hColmo, lCornicione, hGronda);
                    else
                    if (GeometriaFalde.Equals("a 4 falde"))
                        generaTetto4Falde(component, piano, coords, hColmo, lCornicione, hGronda);
                }
                catch { }
                component.setSyncronize(true);
                return true;
            }
            else if (strKey.Equals("Inclina falde"))
            {
                component.setSyncronize(false);
                try
                {
                    inclinaFalde();
                }
                catch { }
                component.setSyncronize(true);
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion


        /// <summary>
        /// Supplies exclusive drop-down lists for four properties: GeometriaFalde, LineaGronda,
        /// LineaColmo and Piano. Any other property gets null.
        /// </summary>
        class objStringConverter : System.ComponentModel.StringConverter
        {
            // Methods
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("GeometriaFalde"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCopFalda);
                else
                if (context.PropertyDescriptor.Name.Equals("LineaGronda"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofPolylines);
                else
                if (context.PropertyDescriptor.Name.Equals("LineaColmo"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiComponent._ListofPolylines);
                else
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                else
                    return null;
            }
        }

        [Category("D.2) Generazione falde"), Description("Geometria della copertura a falde"), TypeConverter(typeof(objStringConverter))]
        public string GeometriaFalde
        {
            get
            {
                // Reading has a side effect: an empty or "0" value is replaced by "a 2 falde" and
                // written back through setVar.
                string v = getVarS("GeometriaFalde");
                if (v.Equals("") || v.Equals("0"))
                {
                    v = _ListofTipoCopFalda[0];
                    setVar("GeometriaFalde", v);
                }
                return v;
            }
            set { setVar("GeometriaFalde", value); }
        }
        public static string[] _ListofTipoCopFalda = new string[] { "a 2 falde", "a 4 falde" };
        [Category("D.2) Generazione falde"), Description("Altezza al colmo"), Position(0, 1), SdM(uSdM.cm, uSdM.cm)]
        public double hColmo
        {
            // Static like the massetti counts, so the ridge height is shared by all instances
            // (default 200, in cm per SdM).
            get { return _hColmo; }
            set { _hColmo = value; }
        }

        [Category("D.2) Generazione falde"), Description("Larghezza cornicione"), Position(0, 1), SdM(uSdM.cm, uSdM.cm)]
        public double lCornicione
        {
            get { return _lCornicione; }
            set { _lCornicione = value; }
        }

        [Category("D.2) Generazione falde"), Description("Altezza in gronda"), Position(0, 1), SdM(uSdM.cm, uSdM.cm)]
        public double hGronda
        {
            get { return _hGronda; }
            set { _hGronda = value; }
        }

        [Category("D.3) Inclinazione falde"), Description("Linea di gronda (polilinea)"), TypeConverter(typeof(objStringConverter))]
        public string LineaGronda
        {
            get
            {
                // "(non assegnato)" is written back as a placeholder; inclinaFalde compares
                // against this exact text.
                string v = getVarS("LineaGronda");
                if (v.Equals("") || v.Equals("0"))
                {
                    v = "(non assegnato)";
                    setVar("LineaGronda", v);
                }
                return v;
            }
            set { setVar("LineaGronda", value); }
        }

        [Category("D.3) Inclinazione falde"), Description("Linea di colmo (polilinea)"), TypeConverter(typeof(objStringConverter))]
        public string LineaColmo
        {
            get
            {
                string v = getVarS("LineaColmo");
                if (v.Equals("") || v.Equals("0"))
                {
                    v = "(non assegnato)";
                    setVar("LineaColmo", v);
                }
                return v;
            }
            set { setVar("LineaColmo", value); }
        }
        //---------------------------------------------------------------
        public void inclinaFalde()
        {
            // ciclo sulle falde
            int num = 0;
            double inc = 0.01;
            csiActionCommand ac = new csiActionCommand(this.component, this);
            // Stops only when both lines are unassigned; one assigned line is enough to continue.
            if (LineaGronda.Equals("(non assegnato)") && LineaColmo.Equals("(non assegnato)"))
            {
                ac.ShowMessage("Linea di gronda e di colmo non assegnate");
                return;
            }
            else
            {
                // per ogni falda
                int nFald = component.getDataCount(432);
                for (int j = 1; j <= nFald; j++)
                {
                    csiFaldaTetto falda = (csiFaldaTetto)component.getObject(432, j);
                    point3D[] pos = falda.loadCoords(0);
                    csiRifInfo ri = falda.getRif();
                    falda.saveCoords(0, pos);
                }

                if (num > 0) ac.ShowMessage("Modificate " + num.ToString() + " quote");
                else ac.ShowMessage("Nessuna quota modificata");
            }
        }

        /// <summary>
        /// Splits the outline into numX by numY equal rectangles, all at z 0 with pendenza 1. The x
        /// span comes from vertices 0 and 1, the y span from vertices 1 and 2, and the grid starts
        /// at vertex 0. Example: (0,0), (1000,0), (1000,600) with numX = 2 and numY = 3 gives six
        /// slabs of 500 by 200, built row by row. If numX or numY is 0, its loop never runs and no
        /// slab is added.
        /// </summary>
        public static void generaMassetti(csiComponent component, csiPiano piano, point3D[] coords, int numX, int numY) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x);
            double lY = System.Math.Abs(coords[2].y-coords[1].y);
            double spX = lX/numX;
            double spY = lY/numY;
            double xS, yS;
            csiMassettoPendenza massetto;
            for(int i = 1; i <= numY; i++) {
                for(int j = 1; j <= numX; j++) {
                    massetto = new csiMassettoPendenza(component);
                    massetto.createDataRow();
                    massetto.setDefault();
                    massetto.Piano = piano.Nome;
                    massetto.pendenza = 1;
                    newCoords.Clear();
                    xS = coords[0].x+(j-1)*spX;
                    yS = coords[0].y+(i-1)*spY;
                    newCoords.Add(new point3D(xS,yS,0));
                    newCoords.Add(new point3D(xS+spX,yS,0));
                    newCoords.Add(new point3D(xS+spX,yS+spY,0));
                    newCoords.Add(new point3D(xS,yS+spY,0));
                    // The coordinates are saved before addNewObject, so each slab enters the
                    // component with its geometry already set.
                    massetto.saveCoords(0, newCoords.ToArray());
                    component.addNewObject(massetto);
                }
            }
        }

        /// <summary>
        /// Builds two pitches meeting at a ridge along x, halfway across y. The overhang
        /// lCornicione is added on both y sides only. Example: (0,0), (1000,0), (1000,600) with
        /// lCornicione 50 gives lY = 700 and yS = -50. The eaves are at z = hGronda on y = -50 and
        /// y = 650, and the ridge is at y = 300 with z = hGronda + hColmo.
        /// </summary>
        public static void generaTetto2Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x);
            double lY = System.Math.Abs(coords[2].y-coords[1].y)+2*lCornicione;
            double xS = coords[0].x+0;
            double yS = coords[0].y-lCornicione;
            double zG = hGronda;
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            newCoords.Add(new point3D(xS,yS,zG));
            newCoords.Add(new point3D(xS+lX,yS,zG));
            newCoords.Add(new point3D(xS+lX,yS+lY/2,zG+hColmo));
            // First pitch: eave edge, then the ridge traversed backwards, so the four vertices
            // form a closed quadrilateral in order.
            newCoords.Add(new point3D(xS,yS+lY/2,zG+hColmo));
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            // Second pitch: starts on the ridge and descends to the far eave at yS + lY.
            newCoords.Add(new point3D(xS,yS+lY/2,zG+hColmo));
            newCoords.Add(new point3D(xS+lX,yS+lY/2,zG+hColmo));
            newCoords.Add(new point3D(xS+lX,yS+lY,zG));
            newCoords.Add(new point3D(xS,yS+lY,zG));
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
        }

        /// <summary>
        /// Builds a hip roof with an overhang on all four sides. xC, a quarter of the shorter side,
        /// sets how far the ridge ends stand back from the short edges. Example: (0,0), (1000,0),
        /// (1000,600) with lCornicione 50 gives lX = 1100, lY = 700, xS = yS = -50 and xC = 175.
        /// The ridge then runs along x at y = 300, from x = 125 to x = 875.
        /// </summary>
        public static void generaTetto4Falde(csiComponent component, csiPiano piano, point3D[] coords, double hColmo, double lCornicione, double hGronda) {
            if(piano == null) return;
            List<point3D> newCoords = new List<point3D>();
            double lX = System.Math.Abs(coords[1].x-coords[0].x)+2*lCornicione;
            double lY = System.Math.Abs(coords[2].y-coords[1].y)+2*lCornicione;
            double xS = coords[0].x-lCornicione;
            double yS = coords[0].y-lCornicione;
            double zG = hGronda;
            double xC = lY/4;
            if(lX < lY) xC = lX/4;
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            // When lX >= lY, the ridge runs along x: this pitch is a trapezoid on the lower y
            // edge. Otherwise it is a triangle rising to the ridge start at yS + xC.
            if(lX >= lY) {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
            } else {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            // Right-hand pitch: a triangle on the short side when the ridge runs along x,
            // otherwise a trapezoid reaching both ends of a ridge that runs along y.
            if(lX >= lY) {
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS+lX,yS,zG));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            // Far-side pitch: mirrors the first one about the y midline.
            if(lX >= lY) {
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX-xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS+lX,yS+lY,zG));
                newCoords.Add(new point3D(xS,yS+lY,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = piano.Nome;
            newCoords.Clear();
            // Left-hand pitch: mirrors the right-hand one about the x midline, closing the roof
            // with four pitches in both cases.
            if(lX >= lY) {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+xC,yS+lY/2,zG+hColmo));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            } else {
                newCoords.Add(new point3D(xS,yS,zG));
                newCoords.Add(new point3D(xS+lX/2,yS+xC,zG+hColmo));
                newCoords.Add(new point3D(xS+lX/2,yS+lY-xC,zG+hColmo));
                newCoords.Add(new point3D(xS,yS+lY,zG));
            }
            falda.saveCoords(0, newCoords.ToArray());
            component.addNewObject(falda);
        }
        
    }
}
