/*
 * Models a lifting station placed at one point and tied to the ends of linear elements through a
 * Link string whose entries are separated by ';' and end in .I or .E, written by findElements for
 * a matching first or last point. findElements rebuilds that string from the station's X and Y,
 * setLocation runs it after every move, and updateLink, called from init, drops entries that no
 * longer resolve to an object. getLabelPosizione, getTooltip and drawProfilo read the same string
 * to label the station and, when LinkPos is empty, to set its profile box at the highest linked
 * end. Plan drawing and picking go through csiRappresentazionePunto, and the pump and delivery
 * pipe are stored as tipology names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
   /// <summary>
   /// Sollevamento
    /// </summary>  
   public class csiSollevamento : csiFacilityPart
   {
        const string catImpianto = "I) Impianto";

        /// <summary>
        /// Static, so one territory is shared by every instance in the process: the first init that
        /// finds it null fills it from its own component, and later instances keep that value.
        /// </summary>
        public static csiTerritorio territorio;

        #region "Costructor"

        /// <summary>
        /// Builds without calling init, so the shared territory is not set and Link is not pruned
        /// here; the other two constructors can run init.
        /// </summary>
        public csiSollevamento(csiComponent component) :
            base(component)
        {
        }
        /// <summary>
        /// Always runs init; add uses this constructor, so every station made by add is
        /// initialised.
        /// </summary>
        public csiSollevamento(csiComponent component, int index) :
            base(component)
        {
            init();
        }

        /// <summary>
        /// With bInit false the caller must call init itself before relying on territorio or a
        /// pruned Link.
        /// </summary>
        public csiSollevamento(csiComponent component, int index, bool bInit) :
            base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Order matters: base defaults first, then the values of the object the component returns
        /// for type 173, then a new name with prefix S, set last so it replaces any name copyFrom
        /// wrote.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "S");
        }

        public override void init()
        {
            base.init();
            csiComponent c = component;
            if (territorio == null) territorio = c.getTerritorio();
            // Removes Link entries that no longer resolve, so a reloaded station does not keep
            // references to deleted elements.
            updateLink();
        }


        #endregion
        #region "Get Properties info"

        public override string objectName()
        {
            return "Sollevamento";
        }

        public override string objectListName()
        {
            return "Sollevamento";
        }

        public override int csiType()
        {
            return 173;
        }

       public override int csiParent()
        {
            return 113;
        }

       public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }


        public override int getIcon(int mode)
        {
            return 300;
        }

        /// <summary>
        /// Pompa maps to the class Pompe and Mandata to Tubazioni; any other tipo goes to the base.
        /// A null tipo throws at the first Equals.
        /// </summary>
        public override object getDefaultClass(string tipo)
        {
            if (tipo.Equals("Pompa")) return "Pompe";
            else
                if (tipo.Equals("Mandata")) return "Tubazioni";
            return base.getDefaultClass(tipo);
        }

       #endregion
        #region "Funzioni statiche"

        /// <summary>
        /// Builds the Posizione label from e.Link. Empty or unresolved single link gives isolato;
        /// several parts give "confluenza di: " followed by objectName and Nome of each resolved
        /// part; one resolved part gives its objectName and Nome, prefixed by its end position.
        /// Example: Link "a;b" with both resolving gives "confluenza di: " then the first label, a
        /// comma, then the second.
        /// </summary>
        static public string getLabelPosizione(csiProduct e)
        {
            string l = "isolato";
            if (e.Link.Contains(";"))
            {
                string[] parent = e.Link.Split(';');
                l = "confluenza di: ";
                for (int i = 1; i <= parent.Length; i++)
                {
                    // Parts that do not resolve are skipped and add no text.
                    csiObject obj = csiObjectLink.getCsiObject(e.component, parent[i - 1]);
                    if (!Object.Equals(obj, null))
                    {
                        l = l + obj.objectName() + " " + obj.getVarS("Nome");
                        if (i < parent.Length) l = l + ",";
                    }
                }
            }
            else
                if (!e.Link.Equals(""))
                {
                    csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
                    if (!Object.Equals(obj, null))
                    {
                        l = obj.objectName() + " " + obj.getVarS("Nome");
                        string p = csiObjectLink.getPos(e.component, e.Link);
                        if (p.Equals("I")) l = "Estremo iniziale di " + l;
                        else
                            if (p.Equals("E")) l = "Estremo finale di " + l + "(?)";
                    }
                }
            return l;
        }

        /// <summary>
        /// Object properties to not show in Property Grid
        /// </summary>
        public override string[] getHideProperties()
        {
            // The base list is copied first, so the five names are added on top of whatever the
            // base already hides.
            List<string> x = new List<string>(base.getHideProperties());
            x.AddRange(new string[] {
              "Tipologia","Zw","rotX","rotY","ribalta" });
            return x.ToArray();
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tip = "Sollevamento " + Nome;
            // A disabled station shows DISABILITATO in place of the pump line, so Pompa is not
            // read then.
            if (!Disabilitato) tip = tip + "\r\nPompa: " + Pompa.Descrizione;
            else tip += "\r\nDISABILITATO";
            // Only an empty Link counts as isolated here; an unresolved Link still gives no
            // (isolato) line.
            if (Link.Equals("")) tip = tip + "\r\n(isolato)";
            return tip;
        }
        #endregion
        #region "Functions"
        /// <summary>
        /// Order is needed: the data row exists before setDefault and the property setters write to
        /// it, and the object is registered only once fully set. Each of X, Y and Z calls redraw,
        /// so three redraws happen.
        /// </summary>
        static public csiSollevamento add(csiComponent component, string Nome,
          double x, double y, double z)
        {
            csiSollevamento p = new csiSollevamento(component, 0);
            p.createDataRow();
            p.setDefault();
            // An empty Nome keeps the name from setDefault; a null Nome throws.
            if (!Nome.Equals("")) p.Nome = Nome;
            p.X = x; p.Y = y; p.Z = z;
            component.addNewObject(p);
            return p;
        }
        #endregion
        #region "Graph"
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        /// <summary>
        /// Moves the point through csiRappresentazionePunto and then rebuilds Link from the new
        /// position; req and index are not read. Always returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode,
          double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);

            findElements();

            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            // A station whose Link and LinkPos are both set, neither empty nor "0", is drawn only
            // when mode.parent is set; drawn on its own it returns at once.
            if (!Link.Equals("") && !Link.Equals("0") &&
                !LinkPos.Equals("") && !LinkPos.Equals("0") &&
                Object.Equals(mode.parent, null)) return;
            csiObject rif = component.getDrawObject(mode.cadView);
            string layerName = getLayerName(mode);
            mode.cadView.addLayer(layerName, csiColor.foreground, 0, true);
            // The previous layer is saved and restored at the end, so callers keep drawing on
            // their own layer.
            string oldLayer = mode.cadView.changeLayer(layerName);
            component.drawReferences(mode, getLink());
            // drawmode 0 draws the 2D shape, 1 the 3D point, 2 the profile; any other value draws
            // only the references.
            if (mode.drawmode == 0/*2D*/)
            {
                csiShape2D s2d = getShape2D(mode, null);
                if (!Object.Equals(s2d, null))
                    s2d.draw(mode.cadView);
            }
            else
                if (mode.drawmode == 1 /*3D*/) csiRappresentazionePunto.draw3D(this, mode);
            else
                if (mode.drawmode == 2/*PROFILO*/)
            {
                // The profile needs the child reference from the draw object that getDrawObject
                // returns for this view.
                drawProfilo(mode, rif.getChildRif(this));
            }
            mode.cadView.changeLayer(oldLayer);
        }

        /// <summary>
        /// Draws the station as a closed grey rectangle in a profile view. Its width is the
        /// tipology's 2D length times rif.sc and it spans from the station height up to the
        /// reference height zz, both scaled by rif.sc2 around rif.y; x stays 0, so it is centred on
        /// rif.x.
        /// </summary>
        public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            double x = 0;
            point3D pto = new point3D(this.X, this.Y, this.Z);
            string tip = getTooltip(mode);
            csiEMTrasporto par = null;

            // With no LinkPos the height comes from the linked elements; with an empty Link
            // nothing is drawn. With LinkPos set the station's own Z is used.
            if (LinkPos.Equals(""))
            {
                if (Link.Equals("")) return;
                string[] parent = Link.Split(';');
                double zmin = +1E9, zmax = -1E9;
                foreach (string s in parent)
                {
                    csiProduct element = (csiProduct)csiObjectLink.getCsiObject(component, s);
                    if (Object.Equals(element, null))
                    {
                        continue;
                    }
                    // par ends as the last resolved element; the cast throws if that object is not
                    // a csiEMTrasporto.
                    par = (csiEMTrasporto)element;
                    // Coordinates are reloaded for the current drawmode before the end point is
                    // read.
                    element.coords = element.loadCoords(mode.drawmode);
                    string pos = csiObjectLink.getPos(component, s);
                    if (pos.Equals("I"))
                    {
                        if (par != null &&
                            element.coords[0].z < zmin) zmin = element.coords[0].z;
                        if (par != null &&
                            element.coords[0].z > zmax) zmax = element.coords[0].z;
                    }
                    else
                        if (pos.Equals("E"))
                    {
                        if (par != null &&
                            element.coords[element.coords.Length - 1].z < zmin) zmin = element.coords[element.coords.Length - 1].z;
                        if (par != null &&
                            element.coords[element.coords.Length - 1].z > zmax) zmax = element.coords[element.coords.Length - 1].z;
                    }
                }
                if (zmin == +1E9) zmin = 0;
                if (zmax == -1E9) zmax = 0;
                // Only the highest linked end is used as the station height.
                pto = new point3D(this.X, this.Y, zmax);
            }

            csiEMTrasporto parx = null;
            var coordinate = new point3D[4];
            for (int k = 0; k < coordinate.Length; k++)
            { coordinate[k] = new point3D(0, 0, 0); }

            parx = par;



            // Example: length 2 m and rif.sc 1 give dx 2, so the box runs from X-1 to X+1.
            double dx = this.getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
            double dy = 1;
            // dy is the diameter of the last linked element's tipology, or 1 when none was found.
            if (parx != null) dy = parx.getTipologia().
                  Forma2D.getDiametro(uSdM_L.m);
            double zz = getRif(pto.x, pto.y).z;
            double X = rif.x + x * rif.sc; // centro asse della condotta
            // Example: rif.y 0, rif.sc2 1, zz 5, pto.z 3 give Y 2 and Y1 5.
            double Y = rif.y + (zz - pto.z) * rif.sc2;
            double YD = rif.y + (zz - pto.z + dy) * rif.sc2;
            double Y1 = rif.y + zz * rif.sc2;

            // With rif.x 10 and the numbers above the corners are (9,2), (11,2), (11,5), (9,5);
            // the z values stay 0.
            coordinate[0].x = X - dx / 2;
            coordinate[0].y = Y;
            coordinate[1].x = X + dx / 2;
            coordinate[1].y = Y;
            coordinate[2].x = X + dx / 2;
            coordinate[2].y = Y1;
            coordinate[3].x = X - dx / 2;
            coordinate[3].y = Y1;
            // Tooltip and link are set on the view before the polyline is started.
            mode.cadView.setTooltip(tip);
            mode.cadView.setLink(this.csiType(), ID);
            mode.cadView.polyline3DStart(csiColor.grey, "/", coordinate.Length);
            foreach (point3D p in coordinate)
                mode.cadView.polyline3DAdd(p.x, p.y, p.z);
            mode.cadView.polyline3DEnd(true);
        }

        /// <summary>
        /// Linear scan of the objects of ot_type, returning the first whose plan distance to pt is
        /// strictly below prec, or null. Every object in the list is cast to csiSollevamento, so a
        /// list of another type throws.
        /// </summary>
        public static csiSollevamento find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] list = component.getObjects(ot_type);
            if (!Object.Equals(list, null))
                for (int i = 1; i <= list.Length; i++)
                {
                    csiSollevamento Sollevamento = (csiSollevamento)list[i - 1];
                    // Example: station at (0,0), pt at (3,4): d is 5, so prec 5 gives no match and
                    // 5.01 matches; Z is ignored.
                    double d = Math.Sqrt(Math.Pow(Sollevamento.X - pt.x, 2) + Math.Pow(Sollevamento.Y - pt.y, 2));
                    if (d < prec) return Sollevamento;
                }
            return null;
        }

        #endregion

        #region action command
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1 /*visualizza dettaglio*/)
            {
                // Only cmd 1 with mode 1 or lower gets the fixed column list; other commands pass
                // through unchanged.
                if (!(ac.mode >1))
                    ac.columns = "Nome;Tipologia;Posizione;Pompa";
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base list, or a new one when it is null, is extended in place.
            Dictionary<string, csiActionCommand> l = base.getCommands();
            if (Object.Equals(l, null)) l = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            ac = new csiActionCommand(this.component, this);
            ac.bSend2obj = true;
            // The command number is the count of base commands plus one, so it follows them.
            ac.cmd = l.Count + 1;
            ac.bCADView = true;
            ac.bDataEditView = true;
            ac.icon = 461; //mago
            ac.ot_type = this.csiType();
            ac.objID = this.ID;
            ac.title = "Aggiorna elementi collegati";
            ac.bRefreshView = false;
            // The title is the key; a base command with the same title would make Add throw.
            l.Add(ac.title, ac);
            return l;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The base handles the action first; only actions it leaves return here.
            if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
            // getCommands is rebuilt to map the number back to a title, and any key starting with
            // Aggiorna triggers findElements.
            string k = component.getCommandKey(this.getCommands(), action);
            if (k.StartsWith("Aggiorna"))
            {
                findElements();
                return true;
            }
            return false;
        }

        public override void updateLink()
        {
            // Keeps only the parts of a multi-part Link that resolve, joined again with ';'.
            // Example: "a;b;c" with b missing becomes "a;c"; all missing gives an empty Link.
            // LinkPos is left unchanged here.
            if (Link.Contains(";"))
            {
                string Links = "";
                string[] parent = Link.Split(';');
                for (int i = 1; i <= parent.Length; i++)
                {
                    csiObject obj = csiObjectLink.getCsiObject(component, parent[i - 1]);
                    if (!Object.Equals(obj, null))
                    {
                        if (!Links.Equals("")) Links += ";";
                        Links += parent[i - 1];
                    }
                }
                Link = Links;
            }
            //solo quando c'è un parent specifico
            else if (!Link.Equals("") && Object.Equals(csiObjectLink.getCsiObject(component, Link), null))
            {
                // A single link that no longer resolves clears both Link and LinkPos.
                Link=LinkPos="";
            }
        }

        /// <summary>
        /// Rebuilds Link from scratch by checking every object of type 115 against the station
        /// point with tolerance argument 1. Example: one element starting at the point and one
        /// ending there give "L1.I;L2.E", where L1 and L2 are their getLink values. LinkPos is not
        /// changed.
        /// </summary>
        public void findElements()
        {
            Link = "";
            int prec = 1;
            point3D inizio = new point3D(this.X, this.Y, this.Z);
            csiObject[] list = component.getObjects(115);
            if (!Object.Equals(list, null))
                for (int i = 1; i <= list.Length; i++)
                {
                    csiProduct Pluviale = (csiProduct)list[i - 1];
                    Pluviale.coords = Pluviale.loadCoords(0);
                    // The first point is tested first, so an element with both ends on the station
                    // gets only an .I entry.
                    if (Pluviale.coords[0].Equal2D(inizio, prec))
                    {
                        if (Link.Equals("")) Link = Link + Pluviale.getLink() + ".I";
                        else Link = Link + ";" + Pluviale.getLink() + ".I";
                    }
                    else
                        if (Pluviale.coords[Pluviale.coords.Length - 1].Equal2D(inizio, prec))
                    {
                        if (Link.Equals("")) Link = Link + Pluviale.getLink() + ".E";
                        else Link = Link + ";" + Pluviale.getLink() + ".E";
                    }
                }
        }
        #endregion
        #region "Properties"

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double X
        {
            get { return getVarD("X"); }
            // Each coordinate setter stores the value and then calls redraw.
            set { setVar("X", value); redraw(); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); redraw(); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public Double Z
        {
            get { return getVarD("Z"); }
            // Z also appears in getTooltip and drawProfilo only through pto when LinkPos is set.
            set { setVar("Z", value); redraw(); }
        }

        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos
        {
            // Hidden from the property grid; draw and drawProfilo read it to choose between parent
            // drawing and linked heights.
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }

        [Description("Posizione")]
        [Category("B) Posizione")]
        public string Posizione
        {
            get
            {
                // Recomputed from Link on every read and written back through setVarS; there is no
                // setter, so it cannot be edited.
                string p = getLabelPosizione(this);
                return setVarS("Posizione", p);
            }
        }

        [DisplayName("Gruppo di pompaggio")]
        [Description("Tipologia del gruppo di pompaggio")]
        [Category(catImpianto)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public csiTipologia Pompa
        {
            get
            {
                csiTipologia l;
                string n = getVarS("Pompa");
                // An empty, "0" or "(non assegnato)" name falls back to the object the component
                // returns for type 208; any other name is looked up as a tipology.
                if ((n.Equals("") || n.Equals("0")) ||
                  n.Equals("(non assegnato)"))
                    l = (csiTipologia)component.getObject(208);
                else
                    l = component.getTipologia(n, true);
                //imposta la categoria di default per le tipologie
                csiTypeObject to = component.getTypeObject(208);
                // Every read also copies this type's default tipology category onto the type 208
                // type object.
                to.defaultCategoriaTipologia = component.getTypeObject(this.csiType()).defaultCategoriaTipologia;
                return l;
            }
            set
            {
                // A null value is ignored and the old name stays; otherwise only the name from
                // getName is stored.
                if (!Object.Equals(value, null))
                {
                    setVar("Pompa", value.getName());
                };
            }
        }

        [DisplayName("Condotta di mandata")]
        [Description("Tipologia della condotta di mandata")]
        [Category(catImpianto)]
        [Editor(typeof(edsSelectObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public csiTipologia Mandata
        {
            get
            {
                csiTipologia l;
                string n = getVarS("Mandata");
                // Same fallback and category side effect as Pompa, for the stored Mandata name.
                if ((n.Equals("") || n.Equals("0")) ||
                  n.Equals("(non assegnato)"))
                    l = (csiTipologia)component.getObject(208);
                else
                    l = component.getTipologia(n, true);
                //imposta la categoria di default per le tipologie
                csiTypeObject to = component.getTypeObject(208);
                to.defaultCategoriaTipologia = component.getTypeObject(this.csiType()).defaultCategoriaTipologia;
                return l;
            }
            set
            {
                if (!Object.Equals(value, null))
                {
                    setVar("Mandata", value.getName());
                };
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza mandata")]
        [Description("Lunghezza della condotta di mandata")]
        [Category(catImpianto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double LMandata
        {
            get
            {
                return getVarD("LMandata");
            }
            set { setVar("LMandata", value); }
        }


        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("DY mandata")]
        [Description("Perdita di carico della condotta di mandata")]
        [Category(catImpianto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DYMandata
        {
            get
            {
                return getVarD("DYMandata");
            }
            set { setVar("DYMandata", value); }
        }

        #endregion
   }
}
