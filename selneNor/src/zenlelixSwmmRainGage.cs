/*
 * Represents one rain gage as a point record in the component's data store. Its name, coordinates,
 * description, tag and rain format are held as named variables, read through getVarS/getVarD and
 * written through setVar. The indexed constructor runs init, which fetches the territory map
 * object; both getRif overloads delegate to that map for reference offsets. The add factory
 * instead creates a data row, applies defaults, sets the name and registers the object. draw
 * switches to the object's layer, draws linked references and, in draw mode 0, a circle at the
 * stored coordinates, then restores the previous layer; getCheck validates the name and
 * getCommands supplies the context actions.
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
    public class zenlelixSwmmRainGage : zenlelixObject
    {
        /// <summary>
        /// Property grid category shared by every property below.
        /// </summary>
        const string catGenerale = "A) General";

        #region Runtime Handler

        /// <summary>
        /// Territory map fetched in init; both getRif overloads delegate to it, so init must run
        /// before either is called.
        /// </summary>
        zenlelixTerritorio map = null;

        #endregion

        #region Methods

        /// <summary>
        /// Does not call init, so map stays null; add uses this constructor because it builds a
        /// fresh row rather than loading one.
        /// </summary>
        public zenlelixSwmmRainGage(zenlelixComponent component) : base(component)
        {
        }

        /// <summary>
        /// Binds to an existing record by index, then runs init so the map reference is ready for
        /// drawing and getRif.
        /// </summary>
        public zenlelixSwmmRainGage(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Takes the next free name the component generates for this type's Name column, so a
            // new gage does not start with the empty name that getCheck rejects.
            Name = component.getNextName(zenlelixType(), "Name", "");
        }

        public override void init()
        {
            base.init();
            // The cast throws InvalidCastException if the object returned is not a
            // zenlelixTerritorio.
            map = (zenlelixTerritorio)component.getObject(113, 1);
        }

        #endregion

        #region Overrides

        #region Static data

        public override string objectName() { return "SwmmRainGage"; }
        public override string objectListName() { return "SwmmRainGages"; }
        public override int zenlelixType() { return 1003; }
        public override int zenlelixParent() { return 113; }
        public override string[] zenlelixParentRelation() { return new string[2] { "$ID", "1" }; }

        #endregion

        #region Treeview

        public override int getIcon(int mode) { return 1180; }
        public override string getName() { return Name; }
        public override string getPropKeyName() { return "Name"; }

        #endregion

        #region Create new object from code

        /// <summary>
        /// Order matters: the data row must exist before setDefault and the Name setter write into
        /// it, and the object is registered with the component only after it is filled.
        /// </summary>
        public static zenlelixSwmmRainGage add(zenlelixComponent component, string Name)
        {
            zenlelixSwmmRainGage obj = new zenlelixSwmmRainGage(component);
            obj.createDataRow();
            obj.setDefault();
            obj.Name = Name;
            component.addNewObject(obj);
            return obj;
        }

        #endregion

        #region Graphics

        public override string getTooltip(zenlelixDrawMode mode)
        {
            // For a gage named RG1 this yields SwmmRainGage.RG1.
            string t = objectName() + "." + Name;
            return t;
        }

        public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            zenlelixShape2D p = new zenlelixShape2D(this);
            p.setLink(zenlelixType(), ID);
            p.setTooltip(getTooltip(mode));
            // Stored coordinates are multiplied by 100 for drawing, so X = 12.5 puts the circle
            // centre at 1250; setLocation divides by 100 going the other way.
            p.addCircle(X * 100, Y * 100, 10, PenStyle.solid, "RainGage", zenlelixColor.fucsia);
            return p;
        }

        /// <summary>
        /// Asks the component to start placing a new object of this type, handing it a prototype
        /// with a fresh row and defaults. Returns true only when handleCommand returns null; any
        /// non-null result gives false.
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
            // On insert, any existing row of this type with the same Name fails the check. In
            // other modes the duplicate test is skipped, so a stored object is not counted against
            // its own row.
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Name", Name) > 0))
                return zenlelixCheck.getFalse("Name already present");

            // An empty name fails in every mode.
            if (Name.Equals("")) return zenlelixCheck.getFalse("Name missing");

            return zenlelixCheck.getTrue();
        }

        #endregion

        #region Commands

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Base commands come first. The three added here are keyed by title, and
            // Dictionary.Add throws if the base already holds one of those titles.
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
            // A new instance is needed for each entry because the dictionary stores references;
            // reusing cmd would leave every entry with the last settings.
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
        /// Converts a drawing position into stored coordinates by subtracting the reference origin
        /// and dividing by 100: X = 1500 with m.x = 500 stores 10. Z is ignored, draw mode 2 leaves
        /// the coordinates untouched, and the method returns true in every case.
        /// </summary>
        public bool setLocation(zenlelixDrawMode mode, double X, double Y, double Z)
        {
            zenlelixObject cXref = component.getDrawObject(mode.cadView);
            zenlelixRifInfo m = null;
            if (mode.drawmode != 2)
            {
                m = getRif(cXref);
                // With no reference found, the coordinates keep their previous values.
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
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Name
        {
            get { return getVarS("Name"); }
            // The value is written only when checkPrimaryKey accepts it; otherwise showPrimaryKey
            // is called and the stored name stays as it was.
            set { if (checkPrimaryKey("Name", value)) setVar("Name", value); else showPrimaryKey("Name"); }
        }

        /// <summary>
        /// Default east or x coordinate of a rain gage object.
        /// The real values are obtained by adding a reference system to the CAD objects
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X-Coordinate")]
        [Description("X-Coordinate")]
        [Category(catGenerale)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        /// <summary>
        /// Default north or y coordinate of a rain gage object.
        /// The real values are obtained by adding a reference system to the CAD objects
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y-Coordinate")]
        [Description("Y - Coordinate")]
        [Category(catGenerale)]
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
        [Category(catGenerale)]
        public string Description
        {
            get { return getVarS("Description"); }
            set { setVar("Description", value); }
        }

        /// <summary>
        /// Tag
        /// </summary>
        [Description("Tag")]
        [Category(catGenerale)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        /// <summary>
        /// Type of rainfall data recorder at rain gage
        /// </summary>
        [DisplayName("Rain Format")]
        [Description("Type of rainfall data recorder at rain gage")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string RainFormat
        {
            // The first entry of the rain format list is handed to getCheckString as its default.
            get { return getCheckString("RainFormat", selviRen.SWMM._ListofRainFormat[0]); }
            set { setVar("RainFormat", value); }
        }

        #endregion

        #region converters

        /// <summary>
        /// Both standard-value methods return true, so the property grid shows a drop-down limited
        /// to the listed values.
        /// </summary>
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
                // Only RainFormat has a list; any other property using this converter gets null.
                if (context.PropertyDescriptor.Name.Equals("RainFormat"))
                    return new StandardValuesCollection(selviRen.SWMM._ListofRainFormat);
                return null;
            }
        }

        #endregion

        #region Interface

        public override void draw(zenlelixDrawMode mode)
        {
            #region preparar actioncommands (deve stare in draw per passare oggetto XREF parent)
            // Fetched on each draw because the drawing object depends on the CAD view carried by
            // the draw mode.
            zenlelixObject cXref = component.getDrawObject(mode.cadView);
            #endregion
            #region verifica layer del disegno ed eventualmente aggiungi
            mode.cadView.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
            // changeLayer returns the name that is restored at the end, so drawing this object
            // does not change the current layer for objects drawn after it.
            string layerName = mode.cadView.changeLayer(getLayerName(mode));
            #endregion
            #region disegna gli oggetti legati al disegno acquisito
            component.drawReferences(mode, getLink());
            #endregion
            #region disegna corpo dell'oggetto
            // The body is drawn only in draw mode 0; in other modes only the linked references
            // above are drawn.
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
