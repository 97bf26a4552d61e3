/*
 * Represents a subcatchment as a polygon whose vertices are stored in one semicolon-separated text
 * variable, together with a name, the rain gage feeding it, an outlet and descriptive fields. init
 * links the territory map and refreshes a static list of rain gage names shared by every instance;
 * both the RainGage getter and the drop-down converter read that list. Drawing runs through draw,
 * which in mode 0 calls getShape2D; getShape2D reloads the vertices from storage on each call and
 * builds a polyline from them. The add factory creates a row, applies defaults, sets the fields
 * and saves the vertices before registering the object.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using selneNor.core;

namespace selneNor
{
    // SWMM

    /// <summary>
    /// A) Generale
    /// </summary>
    public class zenlelixSwmmSubcatchment : zenlelixObject
    {
        const string catGeneral = "A) General";

        #region Runtime handler

        /// <summary>
        /// Holds the last vertex array loaded or saved. getShape2D and saveCoords overwrite it, so
        /// it mirrors the stored text and is not a separate source of truth.
        /// </summary>
        public point3D[] coords;
        /// <summary>
        /// Static, so every subcatchment shares one list, and each init refreshes it for all of
        /// them.
        /// </summary>
        public static string[] _ListofRainGage = null;

        /// <summary>
        /// Set only in init; both getRif overloads need it.
        /// </summary>
        zenlelixTerritorio map = null;

        #endregion

        #region Methods

        /// <summary>
        /// Skips init, so map and the rain gage list are not set by this constructor.
        /// </summary>
        public zenlelixSwmmSubcatchment(zenlelixComponent component) : base(component)
        {
        }

        public zenlelixSwmmSubcatchment(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            Name = component.getNextName(zenlelixType(), "Name", "");
        }

        public override void init()
        {
            base.init();
            map = (zenlelixTerritorio)component.getObject(113, 1);
            // 1003 is the type returned by zenlelixSwmmRainGage.zenlelixType, so the list holds
            // the Name values of the rain gages; the current array is passed in to fillStringList.
            _ListofRainGage = component.fillStringList(_ListofRainGage, 1003, "Name", true);
        }

        #endregion

        #region Overrides

        #region Static data

        public override string objectName() { return "SwmmSubcatchment"; }
        public override string objectListName() { return "SwmmSubcatchments"; }
        public override int zenlelixType() { return 1004; }
        public override int zenlelixParent() { return 113; }
        public override string[] zenlelixParentRelation() { return new string[] { "$ID", "1" }; }

        #endregion

        #region Treeview

        public override int getIcon(int mode) { return 1207; }
        public override string getName() { return Name; }
        public override string getPropKeyName() { return "Name"; }

        #endregion

        #region Get/save coordinate array from/to database

        /// <summary>
        /// Load the polyline coordinates from database
        /// </summary>
        public override point3D[] loadCoords()
        {
            List<point3D> ptlist = new List<point3D>();
            // The text is a flat run of numbers, three per vertex in x;y;z order.
            string bazz = getVarS("Coordinate");
            if (!Equals(bazz, null) && !bazz.Equals(""))
            {
                string[] coords = bazz.Split(';');
                // With fewer than three fields there is no complete vertex, and an empty array is
                // returned.
                if (coords.Length >= 3)
                {
                    // i points at the y field of each triple and advances by 3. For "1;2;3;4;5;6",
                    // the first pass reads fields 0 to 2 and the second fields 3 to 5, giving
                    // (100,200,300) and (400,500,600); c counts vertices.
                    for (int i = 1, c = 1; i <= coords.Length; i += 3, c++)
                    {
                        double x = ExtConvert.ToDouble(coords[i - 1]) * 100;
                        double y = ExtConvert.ToDouble(coords[i]) * 100;
                        double z = ExtConvert.ToDouble(coords[i + 1]) * 100;
                        // Rounding to 6 decimals trims floating-point noise that the scaling by
                        // 100 can add.
                        ptlist.Add(new point3D(Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6)));
                    }
                }
            }
            return ptlist.ToArray();
        }

        /// <summary>
        /// Save the polyline coordinates to the database
        /// </summary>
        public override void saveCoords(point3D[] coords)
        {
            // Without a data row nothing is written, and the cached coords are not replaced.
            if (Equals(row, null)) return;
            string txt = "";
            for (int i = 1; i <= coords.Length; i++)
            {
                if (i > 1) txt = txt + ";";
                // Values are written as given, joined with semicolons: points (1,2,3) and (4,5,6)
                // become 1;2;3;4;5;6.
                txt = txt + coords[i - 1].x + ";" + coords[i - 1].y + ";" + coords[i - 1].z;
            }
            setVar("Coordinate", txt);
            this.coords = coords;
        }

        #endregion

        #region Create new object from code

        /// <summary>
        /// The data row is created before saveCoords, which writes nothing without one; vertices
        /// must not be null because ToArray is called on it.
        /// </summary>
        public static zenlelixSwmmSubcatchment add(zenlelixComponent component, string Name, string RainGage, string Outlet, List<point3D> vertices)
        {
            zenlelixSwmmSubcatchment obj = new zenlelixSwmmSubcatchment(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            obj.RainGage = RainGage;
            obj.Outlet = Outlet;
            obj.saveCoords(vertices.ToArray());
            component.addNewObject(obj);
            return obj;
        }

        #endregion

        #region Graphics

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // For Name S1, gage RG1, outlet J1 and an empty description this gives
            // "Subcatchment.S1 (RG1)" followed by a line "->J1"; a non-empty description adds its
            // own line between them.
            string t = "Subcatchment." + Name + " (" + RainGage + ")";
            if (!Description.Equals("")) t = t + "\n" + Description;
            t = t + "\n->" + Outlet;
            return t;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D pline = new zenlelixShape2D(this);
            pline.setLink(zenlelixType(), ID);
            pline.setTooltip(getTooltip(mode));
            // Vertices are reparsed from storage on each call, so a change to the Coordinate
            // variable shows up at the next draw.
            coords = loadCoords();
            if (!Equals(coords, null))
            {
                pline.setPolyline("//", zenlelixColor.fucsia, coords, true, 0, "");
            }
            else return null;
            return pline;
        }

        /// <summary>
        /// Starts placement of a new subcatchment with a prototype that has a fresh row and
        /// defaults. The result is true only when handleCommand returns null.
        /// </summary>
        public override bool newGraphObject(zenlelixNewObjectRequest req)
        {
            zenlelixActionCommand cmd = new zenlelixActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;
            cmd.zenlelixObj = component.getObject(zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            cmd.ot_type = zenlelixType();
            cmd.component = component;
            if (!Equals(component.handleCommand(cmd), null)) return false;
            return true;
        }

        public override zenlelixRifInfo getRif()
        {
            return map.getChildRif();
        }

        public override zenlelixRifInfo getRif(double x, double y)
        {
            return map.getChildRif(x, y);
        }

        #endregion

        #region Checks

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The duplicate-name test applies only on insert, where any existing row with this
            // Name fails; an existing object is not checked against itself.
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Name", Name) > 0))
                return zenlelixCheck.getFalse("Name already present");

            // An empty name fails regardless of mode.
            if (Name.Equals("")) return zenlelixCheck.getFalse("Name missing");

            return zenlelixCheck.getTrue();
        }

        #endregion

        #region Commands

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // The titles below are dictionary keys, so Add throws if the base commands already use
            // one of them.
            Dictionary<string, zenlelixActionCommand> c = base.getCommands();
            if (Equals(c, null)) c = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            #region * propietà
            cmd.cmd = 6;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            c.Add(cmd.title, cmd);
            #endregion
            #region * aggiorna
            // Each entry gets its own command object; reusing one instance would make all entries
            // share the last field values.
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 6;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            cmd.drawmode = 1;
            c.Add(cmd.title, cmd);
            #endregion
            #region * ZOOM OGGETTO
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 15;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Localizza";
            cmd.icon = 10;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            c.Add(cmd.title, cmd);
            #endregion
            return c;
        }

        /// <summary>
        /// Stores one reference point in X and Y, the same way the rain gage does: drawing X 1500
        /// with origin 500 stores 10. The polygon vertices in Coordinate are not moved, Z is
        /// ignored, draw mode 2 leaves X and Y unchanged, and the result is true in every case.
        /// </summary>
        public bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z)
        {
            zenlelixObject cXref = component.getDrawObject(mode.cadView);
            zenlelixRifInfo m = null;
            if (mode.drawmode != 2)
            {
                m = getRif(cXref);
                if (m != null)
                {
                    this.X = (X - m.x) / 100;
                    this.Y = (Y - m.y) / 100;
                }
            }
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name
        /// </summary>
        [Description("Name")]
        [Category(catGeneral)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            // Writes only when checkPrimaryKey accepts the value; otherwise showPrimaryKey is
            // called and the name stays unchanged.
            set { if (checkPrimaryKey("Name", value)) setVar("Name", value); else showPrimaryKey("Name"); }
        }

        /// <summary>
        /// Default east or x coordinate of a subcatchment object.
        /// The real values are obtained by adding a reference system to the CAD objects
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// Default north or y coordinate of a subcatchment object.
        /// The real values are obtained by adding a reference system to the CAD objects
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGeneral)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        /// <summary>
        /// Description
        /// </summary>
        [Editor(typeof(pellelixTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(pellelixMultilineStringConverter))]
        [Description("Description")]
        [Category(catGeneral)]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }

        /// <summary>
        /// Tag
        /// </summary>
        [Description("Tag")]
        [Category(catGeneral)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        /// <summary>
        /// The name of the rain gage object that supplies precipitation data to this subcatchment 
        /// </summary>
        [DisplayName("Rain Gage")]
        [Description("Rain Gage")]
        [Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string RainGage
        {
            // The first entry of the shared rain gage list is the default given to getCheckString,
            // so init must have filled the list with at least one name.
            get { return getCheckString("RainGage", _ListofRainGage[0]); }
            set { setVar("RainGage", value); }
        }

        /// <summary>
        /// Outlet of the subcatchment
        /// </summary>
        [DisplayName("Outlet")]
        [Description("Outlet")]
        [Category(catGeneral)]
        public string Outlet
        {
            get { return getVarS("Outlet"); }
            set { setVar("Outlet", value); }
        }

        /// <summary>
        /// Shape of the Swmm Subcatchment
        /// </summary>
        [SdM(uSdM.cm, uSdM.inch)]
        [Description("Coordinate")]
        [Category("C) Geometria")]
        [Position(0, 1, 0)]
        [Extended(true)]
        [Json(true)]
        public point3D[] Coordinate { get { return loadCoords(); } }

        #endregion

        #region converters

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
                // Offers the names from the shared static list, so the choices reflect the most
                // recent init of any subcatchment.
                if (context.PropertyDescriptor.Name.Equals("RainGage"))
                    return new StandardValuesCollection(_ListofRainGage);
                return null;
            }
        }

        #endregion

        #region Interface

        public override void draw(zenlelixDrawMode mode)
        {
            #region preparar actioncommands (deve stare in draw per passare oggetto XREF parent)
            zenlelixObject cXref = component.getDrawObject(mode.cadView);
            #endregion
            #region verifica layer del disegno ed eventualmente aggiungi
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            // The previous layer name returned here is passed back to changeLayer at the end, so
            // the current layer is unchanged after drawing.
            string layerName = mode.cadView.changeLayer(getLayerName(mode));
            #endregion
            #region disegna gli oggetti legati al disegno acquisito
            component.drawReferences(mode, getLink());
            #endregion
            #region disegna corpo dell'oggetto
            // Only draw mode 0 draws the polygon; other modes draw just the linked references.
            if (mode.drawmode == 0)
            {
                zenlelixRifInfo m = getRif(cXref);
                zenlelixShape2D q = getShape2D(mode, m);
                if (!Equals(q, null)) q.draw(mode.cadView);
            }
            #endregion
            #region ripristina layer corrente per la prossima stampa
            mode.cadView.changeLayer(layerName);
            #endregion
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #endregion
    }
}
