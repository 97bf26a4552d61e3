/*
 * Stores and draws views that place another design element on the drawing. Each view names its
 * element by Elemento and Nome and keeps an offset X, Y, a scale and a rotation. When drawn, it
 * puts a marker block at that spot, switches the drawing's global transform to the view's
 * placement, draws the named element through it and then resets the transform. Views are made
 * through add, either one at a time or as a batch laid along X by the road-only command "Sezioni
 * tracciato", which getCommands offers and ExecuteAction recognises by its title. The other
 * classes hold window position and size for open views, list screens and edit screens; the list
 * screen also keeps a filter, a sort order and columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace selbeZa
{
    public class csiVista : csiObject
    {
        /// <summary>
        /// Link given to every view that insertSezioniTracciato creates; it is static, so all views
        /// share it, and it must be set before that command runs.
        /// </summary>
        static public string parentLink = "";
        
        public const string extView = ".dwg";
        /// <summary>
        /// Clears ViewMode so a new view starts with no display mode; add then overwrites it with
        /// its argument.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ViewMode = "";
        }
        [DisplayName("Elemento"), Description("Elemento"), Category("A) Generale")]
        public string Elemento
        {
            get { return getVarS("Elemento"); }
            set { setVar("Elemento", value); }
        }
        [DisplayName("Nome"), Description("Nome elemento"), Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// <summary>
        /// Kept as text and turned into a draw mode number by draw, so it must hold an integer or
        /// stay empty.
        /// </summary>
        [DisplayName("Tipo di vista"), Description("Tipo di vista 0=2D 1=3D 2=Profilo"), Category("A) Generale")]
        public string ViewType
        {
            get { return getVarS("ViewType"); }
            set { setVar("ViewType", value); }
        }
        [DisplayName("Modalità"), Description("Modalità di visualizzazione che dipende dalla vista"), Category("A) Generale")]
        public string ViewMode
        {
            get { return getVarS("ViewMode"); }
            set { setVar("ViewMode", value); }
        }
        [Description("X"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }
        [Description("Y"), Category("C) Geometria"),  TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        /// <summary>
        /// draw passes scala_x as the scale of the global transform.
        /// </summary>
        [DisplayName("Scala X"), Description("ScalaX"), Category("C) Geometria")]
        public double scala_x
        {
            get { return getVarD("scala_x"); }
            set { setVar("scala_x", value); }
        }
        [DisplayName("Scala Y"), Description("ScalaY"), Category("C) Geometria")]
        public double scala_y
        {
            get { return getVarD("scala_y"); }
            set { setVar("scala_y", value); }
        }
        /// <summary>
        /// In degrees; draw converts it to radians, so 90 becomes π/2, about 1.5708.
        /// </summary>
        [DisplayName("Rotazione"), Description("rotZ"), Category("C) Geometria")]
        public double rotZ
        {
            get { return getVarD("rotZ"); }
            set { setVar("rotZ", value); }
        }
        public csiVista(csiComponent component) : base(component)
        {
        }
        
        public csiVista(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiVista(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            
        }

        public override string objectName()
        {
            return "Vista";
        }
        public override string objectListName()
        {
            return "Viste";
        }
        public override int csiType()
        {
            return 909;
        }
        /// <summary>
        /// Casts the source to csiVista, so passing another kind of object throws
        /// InvalidCastException after base.copyFrom has already run.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            
            base.copyFrom(csiObj);
            csiVista csiVista = (csiVista)csiObj;
            this.Elemento = csiVista.Elemento;
            this.Nome = csiVista.Nome;
            this.scala_x = csiVista.scala_x;
            this.scala_y = csiVista.scala_y;
            this.rotZ = csiVista.rotZ;
            this.ViewType = csiVista.ViewType;
            this.ViewMode = csiVista.ViewMode;
        }
        /// <summary>
        /// Views are never reported as invalid; the check always succeeds.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Creates a fresh data row and applies setDefault before the arguments, so every given
        /// value, ViewMode included, replaces the defaults. The object is registered with
        /// component.addNewObject only after it is fully filled.
        /// </summary>
        static public csiVista add(csiComponent component, string Link, string Elemento, string Nome, string ViewType, string ViewMode, double X, double Y, double scalaX,
            double scalaY, double rotZ)
        {
            csiVista csiObj = new csiVista(component);
            //insert row
            csiObj.createDataRow();
            csiObj.setDefault();
            
            csiObj.Link = Link;
            csiObj.Elemento = Elemento;
            csiObj.Nome = Nome;
            csiObj.ViewType = ViewType;
            csiObj.ViewMode = ViewMode;
            csiObj.X = (double) X;
            csiObj.Y = (double) Y;
            csiObj.scala_x = (double) scalaX;
            csiObj.scala_y = (double) scalaY;
            csiObj.rotZ = (double) rotZ;
            //insert list data 
            component.addNewObject(csiObj);
            return csiObj;
        }
        /// <summary>
        /// Creates one view per object of type 484, with that object's objectName as Elemento and
        /// getName as Nome, ViewType "3", unit scale and no rotation. Views are laid in a row 50
        /// units apart because dY is 0: the first at (0,0), the second at (50,0), the third at
        /// (100,0). Nothing is created when getObjects returns null.
        /// </summary>
        private void insertSezioniTracciato()
        {
            double x = 0, y = 0, dX = 50, dY = 0;
            csiObject[] CSis = component.getObjects(484);
            if (CSis != null)
                foreach (csiObject o in CSis)
                {
                    csiVista.add(component, parentLink, o.objectName(), o.getName(), "3", "", x, y, 1, 1, 0);
                    x += dX;
                    y += dY;
                }
        }
        /// <summary>
        /// Command keys are the titles. ExecuteAction maps an action number back to a title through
        /// component.getCommandKey, so titles must stay unique and must match the strings compared
        /// there.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dictionary = new Dictionary<string, csiActionCommand>();
            csiActionCommand a = new csiActionCommand(component, this);
            a.cmd = 6;
            a.ot_type = csiType();
            a.objID = ID;
            a.title = "Proprietà";
            a.icon = 14;
            a.bCADView = true;
            a.bDataListView = true;
            dictionary.Add(a.title, a);

            csiActionCommand u = new csiActionCommand(component, this);
            u.cmd = 17;
            u.cmd_cad = 6;
            u.ot_type = csiType();
            u.objID = this.ID;
            u.title = "Aggiorna";
            u.icon = 1087;
            u.bCADView = true;
            u.bDataEditView = true;
            u.drawmode = 1;
            dictionary.Add(u.title, u);
            // The section command exists only when the extension is "road". Its cmd is the count
            // before it is added plus one, which is 3 because two commands are already in.
            if (getExt().Equals("road"))
            {
                a = new csiActionCommand(component, this);
                a.bSend2obj = true;
                a.cmd = dictionary.Count + 1;
                a.title = "Sezioni tracciato";
                a.bDataListView = true;
                a.icon = 287;
                a.bListAction = true;
                a.bNoObjAction = true;
                dictionary.Add(a.title, a);
            }
            return dictionary;
        }
        /// <summary>
        /// Handles only "Sezioni tracciato" itself; every other title, Proprietà and Aggiorna
        /// included, goes to the base implementation.
        /// </summary>
        public override bool ExecuteAction(object sender,int action, int param1, int param2, string param3)
        {
            string cmd_string = component.getCommandKey(getCommands(), action);
            if (cmd_string.Equals("Sezioni tracciato"))
            {
                insertSezioniTracciato();
                return true;                
            }
            return base.ExecuteAction(sender, action, param1,  param2,  param3);
        }
        /// <summary>
        /// Stores the picked point relative to the current global origin: a click at x=120 with a
        /// global x of 100 gives X=20. It always reports success.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiRifInfo global=mode.cadView.getGlobal();
            this.X = X - global.x;
            this.Y = Y - global.y;
            return true;
        }
        /// <summary>
        /// Shifts the view. When its element can be found, it removes that element's current
        /// drawing and redraws, so the element follows the new position; otherwise only X and Y
        /// change.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            this.X += dx;
            this.Y += dy;
            //refresh
            csiObject obj = csiObjectLink.getCsiObjectByName(component, this.Elemento + "." + this.Nome);
            if (obj != null)
            {
                obj.removeFromDraw(mode.cadView);
                redraw(mode);
            }
        }
        /// <summary>
        /// Finds the referenced element by the name Elemento.Nome, so Elemento "A" and Nome "B"
        /// look up "A.B". If nothing is found, nothing is drawn, not even the marker.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = csiObjectLink.getCsiObjectByName(component, this.Elemento + "." + this.Nome);
            if (obj != null)
            {
                string lastlayer;
                string new_layer = getLayerName(mode);
                // The marker goes on the view's own layer, created if needed. The previous layer
                // is saved and restored right after the block, before the element is drawn.
                mode.cadView.addLayer(new_layer, csiColor.fucsia, 0, true);
                lastlayer = mode.cadView.changeLayer(new_layer);
                mode.cadView.setTooltip("Vista " + this.Nome);
                mode.cadView.setLink(getLink());
                mode.cadView.setColor(csiColor.byLayer);
                mode.cadView.addBlock3d(this.X, this.Y, 0, component.getBlocksPath() + "vista.dwg", 10, 10, this.rotZ, getLink(), false);
                mode.cadView.changeLayer(lastlayer);
                // From here until the reset below, everything drawn is placed at X, Y with scale
                // scala_x and rotation rotZ converted from degrees to radians.
                mode.cadView.setGlobal(this.X , this.Y , this.scala_x, (this.rotZ*Math.PI)/180);
                // When set, ViewType and ViewMode become mode.drawmode and mode.viewmode for the
                // element's draw, and Convert.ToInt16 throws FormatException on non-numeric text.
                // ViewMode is ignored while ViewType is empty.
                if (ViewType != "")
                {
                    mode.drawmode = System.Convert.ToInt16(ViewType);
                    if (this.ViewMode != "")
                        mode.viewmode = System.Convert.ToInt16(this.ViewMode);
                }
                    obj.draw(mode);
                // Resetting to origin 0,0, scale 1 and rotation 0 stops later drawing from
                // inheriting this view's placement.
                mode.cadView.setGlobal(0, 0, 1, 0);
            }
        }
    }
    /// <summary>
    /// Record of an open view window: the object it shows by type and ID, the editor, the file name
    /// and the screen rectangle, each kept as a stored field.
    /// </summary>
    public class csiOpenViewInfo : csiObject
    {
        public int objType { get { return getVarI("objType"); } set { setVar("objType", value); } }
        public int objID { get { return getVarI("objID"); } set { setVar("objID", value); } }
        public string editor { get { return getVarS("editor"); } set { setVar("editor", value); } }
        public int X { get { return getVarI("X"); } set { setVar("X", value); } }
        public int Y { get { return getVarI("Y"); } set { setVar("Y", value); } }
        public int Height { get { return getVarI("Height"); } set { setVar("Height", value); } }
        public int Width { get { return getVarI("Width"); } set { setVar("Width", value); } }
        public string filename { get { return getVarS("filename"); } set { setVar("filename", value); } }

        public csiOpenViewInfo(csiComponent component) : base(component){}
        public csiOpenViewInfo(csiComponent component, int index) : base(component, index){}
        public override string objectName()
        {
            return "OpenViewInfo";
        }
        public override int csiType()
        {
            return 228;
        }
    }
    public class csiDataListInfo : csiObject
    {
        [Description("Oggetto a cui la vista DATALIST è associata"), Category("A) Generale")]
        [Browsable(false)]
        public int objType { get { return getVarI("objType"); } set { setVar("objType", value); } }


        /// <summary>
        /// Derived, not stored: the objectName of the object that component.getObject returns for
        /// objType, with no setter.
        /// </summary>
        [Description("Vista dell'oggetto"), Category("A) Generale")]
        public string Vista { get { return component.getObject(objType).objectName(); } }

        [Description("Filtro della lista"), Category("A) Generale")]
        public string filtro { get { return getVarS("filtro"); } set { setVar("filtro", value); } }

        [Description("Ordinamento della lista"), Category("A) Generale")]
        public string ordinamento { get { return getVarS("ordinamento"); } set { setVar("ordinamento", value); } }


        [Description("Campi colonna da visualizzare"), Category("W) Visualizzazione")]
        public string campi { get { return getVarS("campi"); } set { setVar("campi", value); } }

        [Description("Posizione X della finestra"), Category("W) Visualizzazione")]
        public int X { get { return getVarI("X"); } set { setVar("X", value); } }
        [Description("Posizione Y della finestra"), Category("W) Visualizzazione")]
        public int Y { get { return getVarI("Y"); } set { setVar("Y", value); } }

        [Description("Altezza della finestra"), Category("W) Visualizzazione")]
        public int Height { get { return getVarI("Height"); } set { setVar("Height", value); } }
        [Description("Larghezza della finestra"), Category("W) Visualizzazione")]
        public int Width { get { return getVarI("Width"); } set { setVar("Width", value); } }
        public csiDataListInfo(csiComponent component) : base(component)
        {
        }

        public csiDataListInfo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override string objectName()
        {
            return "DataListInfo";
        }
        public override string objectListName()
        {
            return "DataListInfo";
        }
        public override int csiType()
        {
            return 302;
        }
        /// <summary>
        /// Sets the whole rectangle in one call, with arguments in the order X, Y, Width, Height.
        /// </summary>
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;

        }
    }
    public class csiDataEditInfo : csiObject
    {
        /// <summary>
        /// New records start with ProprietàEstese set to false.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            ProprietàEstese = false;

        }
        [Description("Oggetto a cui la vista DATAEDIT è associata"), Category("A) Generale")]
        [Browsable(false)]
        public int objType { get { return getVarI("objType"); } set { setVar("objType", value); } }


        /// <summary>
        /// Derived from objType, the same way as in csiDataListInfo, with no setter.
        /// </summary>
        [Description("Vista dell'oggetto"), Category("A) Generale")]
        public string Vista { get { return component.getObject(objType).objectName(); } }



        [Description("Posizione X della finestra"), Category("W) Visualizzazione")]
        public int X { get { return getVarI("X"); } set { setVar("X", value); } }
        [Description("Posizione Y della finestra"), Category("W) Visualizzazione")]
        public int Y { get { return getVarI("Y"); } set { setVar("Y", value); } }

        [Description("Altezza della finestra"), Category("W) Visualizzazione")]
        public int Height { get { return getVarI("Height"); } set { setVar("Height", value); } }
        [Description("Larghezza della finestra"), Category("W) Visualizzazione")]
        public int Width { get { return getVarI("Width"); } set { setVar("Width", value); } }

        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Visualizza prorpietà estese"), Category("W) Visualizzazione")]
        public bool ProprietàEstese { get { return getVarB("ProprietàEstese"); } set { setVar("ProprietàEstese", value); } }
        public csiDataEditInfo(csiComponent component) : base(component)
        {
        }

        public csiDataEditInfo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override string objectName()
        {
            return "DataEditInfo";
        }
        public override string objectListName()
        {
            return "DataEditInfo";
        }
        public override int csiType()
        {
            return 303;
        }
        /// <summary>
        /// Same rectangle setter as csiDataListInfo.setBound, with arguments in the order X, Y,
        /// Width, Height.
        /// </summary>
        public void setBound(int X, int Y, int Width, int Height)
        {
            this.X = X;
            this.Y = Y;
            this.Width = Width;
            this.Height = Height;

        }
    }
}
