/*
 * Models a roof project tied to one building floor and turns its settings into model objects:
 * either a grid of csiMassettoPendenza slabs over the floor, or two or four csiFaldaTetto planes
 * built from ridge height, eave height and overhang. It also fills inputs on the
 * csiImpiantoPluviale object. getCommands publishes four actions under fixed titles, CheckAction
 * attaches a confirmation question to three of them, and ExecuteAction maps the numeric action
 * back to a title and dispatches it. init must run before the surface-area members, since only
 * init fetches the building. Slab counts and roof sizes sit in static fields, while Piano,
 * GeometriaFalde and the line names go through setVar.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Drawing.Design;
using selneNor.Common;
using selneNor.core;
using static selneNor.csiBase;

namespace selneNor
{
    public class csiProgettoCopertura : csiObject
    {
        /// <summary>
        /// Category names for the property grid. The attributes below repeat the same text as
        /// literals, so editing a constant alone does not regroup any property.
        /// </summary>
        public const string catPosizione = "A) Posizione";
        public const string catGeometria = "B) Geometria";
        public const string catGenMassetti = "D.1) Generazione massetti";
        public const string catGenFalde = "D.2) Generazione falde";
        public const string catInclFalde = "D.3) Inclinazione falde";

        // Piano 
        [Category("A) Posizione"), Description("Piano"), TypeConverter(typeof(objStringConverter)), RefKey(2, "Piano.Nome"), Json(true)]
        public string Piano
        {
            get
            {
                // When the building's floor list exists and is non-empty, the first floor name is
                // passed to getCheckString as the fallback. With no floors, the property reads as
                // an empty string whatever was stored.
                if (!Object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length != 0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                else
                    return "";
            }
            set { setVar("Piano", value); }
        }

        /// <summary>
        /// Static and shared by all instances. When it is non-empty, every init writes it into
        /// Piano, replacing the floor stored for the object.
        /// </summary>
        public static string _Piano = "";

        /// <summary>
        /// Assigned only in init. getSuperficie, and therefore Superficie and calcQo, dereference
        /// it.
        /// </summary>
        csiEdificio edificio = null;


        /// <summary>
        /// Reads and writes the static _nMassettiX, so the count is shared by all instances and
        /// bypasses setVar. ExecuteAction passes it to generaMassetti as the number of columns
        /// along X.
        /// </summary>
        [Category("D.1) Generazione massetti"), Description("Numero di massetti lungo X"), Position(0, 1)]
        public int nMassettiX
        {
            get { return _nMassettiX; }
            set { _nMassettiX = value; }
        }
        /// <summary>
        /// Same static pattern as nMassettiX, giving the number of rows along Y.
        /// </summary>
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
            // Divides the building surface by 10000, so 1,500,000 becomes 150. The SdM attribute
            // tags the result as square metres.
            get { return getSuperficie() / 10000.0; }
        }

        // Default
        private static int _nMassettiX = 2;
        /// <summary>
        /// Starting values of the static backing fields: a 2 by 2 slab grid, ridge 200, eave 0 and
        /// overhang 50, in the centimetre units tagged on hColmo, hGronda and lCornicione. A change
        /// made through any instance's property holds for every instance for the rest of the
        /// process.
        /// </summary>
        private static int _nMassettiY = 2;
        private static double _hColmo = 200.0;
        private static double _hGronda = 0.0;
        private static double _lCornicione = 50.0;
        //----------------------------------------------------------
        public csiProgettoCopertura(csiComponent component) : base(component) { }
        /// <summary>
        /// Only the overloads that call init assign edificio. The component-only constructor, or
        /// bInit set to false, leaves it null until init runs.
        /// </summary>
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

            // Takes the csiEdificio object at index 1 of the component. getSuperficie depends on
            // this reference.
            edificio = (csiEdificio)component.getObject(eOT.csiEdificio, 1);

            csiEdificio.checkPiani(component);
            component.loadEntitiesList(objectName());
            if (!_Piano.Equals(""))
                Piano = _Piano;
        }

        public override string objectName()
        {
            return "ProgettoCopertura";
        }

        public override int csiType()
        {
            return eOT.csiProgettoCopertura;
        }

        public override int getIcon(int mode)
        {
            return eIcon.csiProgettoCopertura;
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
            // Builds the four actions keyed by title. The titles must match the strings tested in
            // CheckAction and ExecuteAction, which route by title rather than by number.
            Dictionary<string, csiActionCommand> acs = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            // Numbers each command by insertion order, 1 for the first through 4 for the last.
            // ExecuteAction resolves the action number against this same dictionary through
            // getCommandKey.
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Genera massetti";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = eIcon.csiMassettoPendenza;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Genera falde";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = eIcon.csiFaldaTetto;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Inclina falde";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            ac.icon = eIcon.csiFaldaTetto;
            acs.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = acs.Count + 1;
            ac.title = "Calcolo pluviali";
            ac.icon = eIcon.csiPluviale;
            ac.bDataEditView = true;
            ac.bDataTreeView = false;
            acs.Add(ac.title, ac);

            return acs;
        }

        public override csiCheck CheckAction(csiActionCommand ac)
        {
            // Starts from an empty check. Each of the three generation actions gets a confirmation
            // question, while Calcolo pluviali and any other title fall through to the base class.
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
            // Rebuilds the command table and looks up the title for the action number, so the
            // order in getCommands decides which branch runs.
            string strKey = component.getCommandKey(getCommands(), action);
            if (strKey.Equals("Calcolo pluviali"))
            {

                // Works only on the csiImpiantoPluviale object at index 1. If there is none,
                // nothing is set or shown, and the action still returns true.
                csiObject iPluviali = component.getObject(eOT.csiImpiantoPluviale, 1);

                if (!Object.Equals(iPluviali, null))
                {
                    double hp = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");
                    // hp is divided by 3600 before it becomes r, so hp 180 gives r 0.05. calcQo
                    // applies the same division.
                    iPluviali.setVar("r", hp / 3600.0);
                    iPluviali.setVar("Superficie", Superficie);
                    iPluviali.setVar("Riempimento", csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.GradoRiempPluviali"));
                    // Sets a diameter of 100 only when none is stored, so a value entered by the
                    // user survives repeated runs.
                    if (iPluviali.getVarD("Diametro") == 0) iPluviali.setVar("Diametro", 100);
                    csiActionCommand.ShowDataEdit(component, this, eOT.csiImpiantoPluviale);
                }
                return true;
            }
            else if (strKey.Equals("Genera massetti"))
            {
                // Synchronisation is switched off while objects are removed and added, and
                // switched back on after the try block.
                component.setSyncronize(false);
                // cancello eventuali falde presenti
                component.clearData(eOT.csiMassettoPendenza);
                // Both slabs and roof planes are removed, so generating slabs also replaces any
                // roof planes made earlier, as the confirmation question warns.
                component.clearData(eOT.csiFaldaTetto);
                // The empty catch swallows any failure in generation or in the view cast, so
                // setSyncronize(true) below still runs. Objects already added before the failure
                // stay in the model.
                try
                {
                    // Slabs are generated before the redraw. If sender is not an IEdsView whose
                    // associated view is an IEdsCADView, the cast throws into the catch after the
                    // slabs already exist.
                    generaMassetti(nMassettiX, nMassettiY);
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
                component.clearData(eOT.csiMassettoPendenza);
                component.clearData(eOT.csiFaldaTetto);
                try
                {
                    // Compares against the exact entries of _ListofTipoCopFalda. Any other value
                    // leaves the model with neither slabs nor roof planes after the clear above.
                    if (GeometriaFalde.Equals("a 2 falde"))
                        generaTetto2Falde(hColmo, lCornicione, hGronda);
                    else
                    if (GeometriaFalde.Equals("a 4 falde"))
                        generaTetto4Falde(hColmo, lCornicione, hGronda);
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
                    // Runs with synchronisation off, and any exception is swallowed as in the
                    // other branches.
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
        //--
        public double calcQo()
        {
            // Multiplies hp/3600 by Superficie: hp 180 and a surface of 150 give 0.05 × 150 = 7.5.
            double Qo = 0.0;
            double Qu = csiParser.resolveD(component, "ImpiantoScaricoAcqueMeteoriche.hp");
            Qo = Qu / 3600.0 * Superficie;
            return Qo;
        }


        /// <summary>
        /// Supplies a fixed drop-down list to the property grid, chosen by property name. The list
        /// is marked exclusive, and properties not named below get null.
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
                // LineaGronda and LineaColmo share the component's polyline names, and Piano uses
                // the building's floor names.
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
                // An empty or "0" stored value is replaced by the first list entry and written
                // back, so reading the property can change the object's data.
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
        /// <summary>
        /// Order matters: index 0 is the default. ExecuteAction compares against these exact
        /// strings.
        /// </summary>
        public static string[] _ListofTipoCopFalda = new string[] { "a 2 falde", "a 4 falde" };
        [Category("D.2) Generazione falde"), Description("Altezza al colmo"), Position(0, 1), SdM(uSdM.cm, uSdM.cm)]
        public double hColmo
        {
            // Static backing, like the slab counts. ExecuteAction passes this value to both roof
            // generators as the ridge rise above the eave.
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
                // An unset value becomes the placeholder "(non assegnato)" and is saved back.
                // inclinaFalde tests for this exact text.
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
        public void generaMassetti(int numX, int numY)
        {
            // trovo il piano
            csiPiano piano = (csiPiano)component.getObject(eOT.csiPiano, "Nome", Piano);
            // Returns without creating anything when no floor has the name in Piano. By then,
            // ExecuteAction has already cleared existing slabs and roof planes.
            if (Object.Equals(piano, null)) return;

            List<point3D> vs = new List<point3D>();

            // dimensioni superficie dei massetti
            double X = piano.getLunghezza();
            double Y = piano.getLarghezza();
            // Splits the floor's length and width into equal cells: a 10 by 6 floor with 2 by 2
            // slabs gives sx 5 and sy 3. If numX or numY is zero or negative, the loops below
            // never run.
            double sx = X / numX;
            double sy = Y / numY;

            double x, y;
            csiMassettoPendenza massetto;
            // Rows along Y run in the outer loop and columns along X in the inner loop, both
            // counted from 1. Cell (i, j) therefore starts at ((i-1)·sx, (j-1)·sy).
            for (int j = 1; j <= numY; j++)
            {
                for (int i = 1; i <= numX; i++)
                {
                    massetto = new csiMassettoPendenza(component);
                    // Each slab gets a data row and its defaults before its fields and coordinates
                    // are set, and it is added to the component last.
                    massetto.createDataRow();
                    massetto.setDefault();
                    massetto.Piano = Piano;
                    massetto.pendenza = 1;

                    vs.Clear();
                    // Four corners at z = 0, in order around the cell. For i = 2, j = 1 in the
                    // example above, they are (5,0), (10,0), (10,3) and (5,3).
                    x = (i - 1) * sx;
                    y = (j - 1) * sy;
                    vs.Add(new point3D(x, y, 0));
                    vs.Add(new point3D(x + sx, y, 0));
                    vs.Add(new point3D(x + sx, y + sy, 0));
                    vs.Add(new point3D(x, y + sy, 0));

                    massetto.saveCoords(vs.ToArray());

                    component.addNewObject(massetto);

                }
            }
        }

        public void generaTetto2Falde(double hColmo, double lCornicione, double hGronda)
        {
            // trovo il piano
            csiPiano piano = (csiPiano)component.getObject(eOT.csiPiano, "Nome", Piano);
            if (Object.Equals(piano, null)) return;

            List<point3D> vs = new List<point3D>();

            // dimensioni superficie dei massetti
            double X = piano.getLunghezza() * 100;
            // Floor length and width are multiplied by 100 here. Only Y gets the overhang on both
            // sides, so the planes project past the two y-edges but not past the x-ends. A 10 by 8
            // floor with overhang 50 gives X 1000 and Y 900.
            double Y = piano.getLarghezza() * 100 + 2 * lCornicione;

            // coordinate origine
            double x = 0;
            // Moving the origin to -lCornicione centres the overhang: with overhang 50, the planes
            // span y from -50 to 850 over a width of 800.
            double y = -lCornicione;
            double z = hGronda;

            // creo la prima falda
            csiFaldaTetto falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            vs.Add(new point3D(x, y, z));
            vs.Add(new point3D(x + X, y, z));
            // The first plane rises from the eave line at y to the ridge at mid-span, hColmo above
            // hGronda. In the example, the ridge sits at y 400 and height 200 when hGronda is 0.
            vs.Add(new point3D(x + X, y + Y / 2, z + hColmo));
            vs.Add(new point3D(x, y + Y / 2, z + hColmo));

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);

            // creo la seconda falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            // The second plane mirrors the first: it starts on the shared ridge edge and falls to
            // the far eave at y + Y.
            vs.Add(new point3D(x, y + Y / 2, z + hColmo));
            vs.Add(new point3D(x + X, y + Y / 2, z + hColmo));
            vs.Add(new point3D(x + X, y + Y, z));
            vs.Add(new point3D(x, y + Y, z));

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);
        }

        public void generaTetto4Falde(double hColmo, double lCornicione, double hGronda)
        {
            // trovo il piano
            csiPiano piano = (csiPiano)component.getObject(eOT.csiPiano, "Nome", Piano);
            if (Object.Equals(piano, null)) return;

            List<point3D> vs = new List<point3D>();

            // dimensioni superficie dei massetti
            double X = piano.getLunghezza() * 100 + 2 * lCornicione;
            // The overhang is added on all four sides, and the origin moves to (-lCornicione,
            // -lCornicione). A 12 by 8 floor with overhang 50 gives X 1300, Y 900 and origin (-50,
            // -50).
            double Y = piano.getLarghezza() * 100 + 2 * lCornicione;

            // coordinate origine
            double x = -lCornicione;
            double y = -lCornicione;
            double z = hGronda;

            // creo la prima falda
            csiFaldaTetto falda;

            // b is a quarter of the shorter side and sets how far each ridge end stands in from
            // the edges. The example gives b 225.
            double b = Y / 4;
            if (X < Y) b = X / 4;

            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            // When X ≥ Y, the ridge runs along X at mid-width from x + b to x + X - b (in the
            // example, from 175 to 1025 at y 400); planes 1 and 3 are then trapezoids and planes 2
            // and 4 triangles. Otherwise the ridge runs along Y and the shapes swap. A square
            // floor takes this first branch, with a ridge half the side long.
            if (X >= Y)
            {
                vs.Add(new point3D(x, y, z));
                vs.Add(new point3D(x + X, y, z));
                vs.Add(new point3D(x + X - b, y + Y / 2, z + hColmo));
                vs.Add(new point3D(x + b, y + Y / 2, z + hColmo));
            }
            else
            {
                vs.Add(new point3D(x, y, z));
                vs.Add(new point3D(x + X, y, z));
                vs.Add(new point3D(x + X / 2, y + b, z + hColmo));
            }

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);

            // creo la seconda falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            // Plane 2 covers the x + X end.
            if (X >= Y)
            {
                vs.Add(new point3D(x + X, y, z));
                vs.Add(new point3D(x + X - b, y + Y / 2, z + hColmo));
                vs.Add(new point3D(x + X, y + Y, z));
            }
            else
            {
                vs.Add(new point3D(x + X, y, z));
                vs.Add(new point3D(x + X, y + Y, z));
                vs.Add(new point3D(x + X / 2, y + Y - b, z + hColmo));
                vs.Add(new point3D(x + X / 2, y + b, z + hColmo));
            }

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);

            // creo la terza falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            // Plane 3 covers the far side at y + Y.
            if (X >= Y)
            {
                vs.Add(new point3D(x + b, y + Y / 2, z + hColmo));
                vs.Add(new point3D(x + X - b, y + Y / 2, z + hColmo));
                vs.Add(new point3D(x + X, y + Y, z));
                vs.Add(new point3D(x, y + Y, z));
            }
            else
            {
                vs.Add(new point3D(x + X, y + Y, z));
                vs.Add(new point3D(x, y + Y, z));
                vs.Add(new point3D(x + X / 2, y + Y - b, z + hColmo));
            }

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);

            // creo la quarta falda
            falda = new csiFaldaTetto(component);
            falda.createDataRow();
            falda.Nome = falda.ID.ToString();
            falda.setDefault();
            falda.pendenza = 1;
            falda.Piano = Piano;

            vs.Clear();
            // Plane 4 covers the end at x and closes the four-plane roof.
            if (X >= Y)
            {
                vs.Add(new point3D(x, y, z));
                vs.Add(new point3D(x + b, y + Y / 2, z + hColmo));
                vs.Add(new point3D(x, y + Y, z));
            }
            else
            {
                vs.Add(new point3D(x, y, z));
                vs.Add(new point3D(x + X / 2, y + b, z + hColmo));
                vs.Add(new point3D(x + X / 2, y + Y - b, z + hColmo));
                vs.Add(new point3D(x, y + Y, z));
            }

            falda.saveCoords(vs.ToArray());

            component.addNewObject(falda);
        }

        public void inclinaFalde()
        {
            // ciclo sulle falde
            int num = 0;
            double inc = 0.01;
            csiActionCommand ac = new csiActionCommand(this.component, this);
            // Stops with a message only when both lines are still the placeholder. One assigned
            // line is enough to continue.
            if (LineaGronda.Equals("(non assegnato)") && LineaColmo.Equals("(non assegnato)"))
            {
                ac.ShowMessage("Linea di gronda e di colmo non assegnate");
                return;
            }
            else
            {
                // per ogni falda
                int nFald = component.getDataCount(eOT.csiFaldaTetto);
                for (int j = 1; j <= nFald; j++)
                {
                    csiFaldaTetto falda = (csiFaldaTetto)component.getObject(eOT.csiFaldaTetto, j);
                    point3D[] pos = falda.loadCoords();
                    csiRifInfo ri = falda.getRif();
                    falda.saveCoords(pos);
                }

                if (num > 0) ac.ShowMessage("Modificate " + num.ToString() + " quote");
                else ac.ShowMessage("Nessuna quota modificata");
            }
        }
    }
}
