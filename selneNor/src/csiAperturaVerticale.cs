/*
 * Models a vertical opening attached to a room (type 407) or a wall (type 401), placed by X, a
 * distance along the parent's outline, and by Z, a height. Its width and height come from the
 * linked tipologia's 2D shape. The parent supplies the reference point for drawing and the outline
 * used to convert between X and plan points. Openings are created interactively by newGraphObject
 * or, one per line of a semicolon text file, by add; both copy this type's template object and
 * link the parent. Move commands shift X and Z by fixed steps and then redraw through the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor;
using selneNor.core;

namespace selneNor {
    /// <summary>
    /// csiAperturaVerticale è l'oggetto che definisce la struttura di un'apertura verticale.
    /// </summary>
    public class csiAperturaVerticale : csiElement {

        #region Variabli interne
        /// <summary>
        /// Step sizes used by the move commands, in the same units as X and Z; because they are
        /// static, changing one affects every opening.
        /// </summary>
        public static double stepH = 20;
        public static double stepV = 20;
        public static double hDav = 100;
        #endregion

        #region Categorie
        public const string catProfilati = "P) Profilati";
        #endregion

        public csiAperturaVerticale(csiComponent component) : base(component) {
        }

        public csiAperturaVerticale(csiComponent component, int index) : base(component, index) {
        }

        public csiAperturaVerticale(csiComponent component, int index, bool bInit) : base(component, index) {
        }

        #region ICsiObject Memebers

        /// <summary>
        /// The template object of this type is copied over the base defaults, and the name is set
        /// last, so each new opening ends with the next free name whatever the copy brought.
        /// </summary>
        public override void setDefault() {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType());
        }

        public override string objectName() {
            return "AperturaVerticale";
        }

        public override string objectListName() {
            return "ApertureVerticali";
        }

        public override int csiType() {
            return 405;
        }

        public override string[] getHideProperties() {
            return new string[] { "rotX", "rotY", "rotZ", "ribalta" };
        }

        /// <summary>
        /// The tooltip starts from the tipologia description, or from the name when there is no
        /// tipologia, and adds further lines only when they carry data.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode) {
            string st = "";
            csiObject parent = getParent();
            csiObject drawobj = component.getDrawObject(drawmode.cadView);

            csiTipologia obj = getTipologia();
            if (!Equals(obj, null))
                st = obj.Descrizione;
            else
                st = Nome;
            // Z is shown only when it is above zero, with up to two decimals, so 120.5 shows as
            // "Z=120.5cm" and 100 as "Z=100cm".
            if (getZ() > 0)
                st += "\r\nZ=" + getZ().ToString("0.##") + "cm";

            // The X line appears only when the parent is a room and that same room is the view's
            // current draw object; it shows absolute and relative X, so X=250 with the previous
            // vertex at 200 gives "X=250/50cm".
            if (parent.csiType() == 407 &&
                drawobj.csiType() == parent.csiType() &&
                drawobj.ID == parent.ID) {
                st += "\r\nX=" + getX().ToString("0.##") + "/" + getXRel().ToString("0.##") + "cm";
            }
            
            // The profile line needs a positive count and both types set; for example 2, IPE80 and
            // S235 give "2xIPE80(S235)".
            if (numProfilati > 0 && !TipologiaProfilato.Equals("") && !TipologiaAcciaio.Equals(""))
            {
                st += "\r\n" + numProfilati.ToString() + "x" + TipologiaProfilato + "(" + TipologiaAcciaio + ")";
            }
            return st;
        }

        public override int getIcon(int mode) { return 1199; }

        public override void copyFrom(csiObject csiObj) {
            base.copyFrom(csiObj);
            // The source must also be an opening; reading its Posizione recomputes the link name
            // from the source's own parent before it is stored here.
            csiAperturaVerticale aper = (csiAperturaVerticale)csiObj;
            setVar("Posizione", aper.Posizione);
        }

        public override selneNor.core.csiRifInfo getRif() {
            return getParent().getChildRif();
        }

        /// <summary>
        /// Ridisegna l'oggetto sulla vista indicata
        /// </summary>
        public override void redraw(csiDrawMode mode) {
            // Nothing is redrawn without an active draw object or a parent. Otherwise the parent
            // redraws when it is itself the active object, or when the active object is of another
            // type. So the view is left untouched only when the active object is a different
            // object of the parent's type, such as another room.
            csiObject dobj = component.getDrawObject(mode.cadView);
            csiObject parent = getParent();
            if (Equals(dobj, null) || Equals(parent, null)) return;

            //Se sono lo stesso oggetto attivo ridisegno il parent
            if (dobj.csiType() == parent.csiType() && dobj.ID == parent.ID)
                parent.redraw(mode);
            else
                //Se non è un mio parent ridisegno il parent
                if (dobj.csiType() != parent.csiType())
                    parent.redraw(mode);
        }

        public override void draw(csiDrawMode mode) {
            csiObject dobj = component.getDrawObject(mode.cadView);

            // Drawing goes to a layer named after the object type, created here if needed; the
            // previous layer returned by changeLayer is restored at the end.
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string lay = mode.cadView.changeLayer(objectName());

            csiRifInfo rif = getRif(dobj);
            // Mode 0 is the plan view: the stored end points x1,y1 and x2,y2 are offsets from the
            // parent's reference, so with the reference at (100,200) and x1=10, y1=0 the line
            // starts at (110,200).
            if (mode.drawmode == 0) {
                csiObject parent = getParent();
                rif = parent.getRif(dobj);
                mode.cadView.setTooltip(getTooltip(mode));                
                mode.cadView.setLink(csiType(), this.ID);
                mode.cadView.addLine(rif.x + x1 , rif.y + y1 , rif.x + x2, rif.y + y2);
            }
            else
                if(mode.drawmode == 1) {
                    csiShape3D shape = getShape3D(mode, rif);
                    if (!Equals(shape, null))
                        shape.drawSolid(mode.cadView);
                }

            mode.cadView.changeLayer(lay);
        }

        #endregion

        /// <summary>
        /// Only room parents are handled; for any other parent X is left as it is. The current X is
        /// turned into a point on the room outline, relative to the room, and moved by dx and dy.
        /// The room's position is then added, and the point is projected back to a progressive
        /// value that becomes the new X.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy) {
            csiObject obj = getParent();
            if (!Equals(obj, null) && obj.csiType() == 407) {                
                csiVano vano = (csiVano)obj;
                point3D p = csiRappresentazioneMultiLinea.getPointByProg(vano, getX());
                p.x = p.x + dx;
                p.y = p.y + dy;
                setVar("X", csiRappresentazioneMultiLinea.getProgByPoint(vano, mode, vano.getX() + p.x, vano.getY() + p.y, true));
            }
        }

        /// <summary>
        /// Aggiunge un'apertura di tipo csiTipologiaTipo
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static csiAperturaVerticale add(csiComponent component, csiObject sender, string tipo, double X, double Z, string Tipologia)
        {
            // The component's object of type 405 serves as the template: a new data row is created
            // and defaults are applied. The parent link and Posizione are then taken from the
            // sender, which must be a csiProduct. When no template exists, the method returns null
            // and adds nothing.
            csiAperturaVerticale aper = (csiAperturaVerticale)component.getObject(405);
            if (!Equals(aper, null))
            {
                aper.createDataRow();
                aper.setDefault();
                aper.setVar("parent", sender.getLink());
                aper.setVar("Posizione", ((csiProduct)sender).getLinkName());
                // An empty Tipologia keeps the one copied from the template by setDefault.
                if (!Tipologia.Equals(""))
                    aper.setVar("Tipologia", Tipologia);
                aper.Tipo = tipo;
                aper.setVar("X", X);
                aper.setVar("Z", Z);
                component.addNewObject(aper);
            }
            return aper;
        }

        /// <summary>
        /// Uses the view's current draw object as the parent when the request has none. It prepares
        /// a new opening the way add does, but without type or position, and hands it to the
        /// component as command 8 for the request's view.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req) {

            //Aggiorna eventuale padre
            if (Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.cadview);

            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;

            cmd.csiObj = component.getObject(csiType());
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("parent", req.objParent.getLink());
            cmd.csiObj.setVar("Posizione", ((csiProduct)req.objParent).getLinkName());

            cmd.ot_type = csiType();
            cmd.component = component;
            // The result is false whenever handleCommand returns an object and true when it
            // returns null.
            if (!Equals(component.handleCommand(cmd), null)) 
                return false;
            else
                return true;            
        
        }

        #region Importazione da file csv

        public override bool canLoadExternalData(int mode) {
            return true;
        }

        public override string getFilterImportData(int mode) {
            return "Aperture verticali(file aperture)|*.txt";
        }

        /// <summary>
        /// 0-tipo;1-tipologia;2-padre;3-x;4-z
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public override bool loadExternalData(string filename) {
            // Only names ending in lower-case ".txt" are read; EndsWith is case-sensitive, so
            // "A.TXT" returns false.
            if (!filename.EndsWith(".txt"))
                return false;

            //Inserisce le aperture verticali su tutti vani identificati
            csiTerritorio terr = component.getTerritorio();

            int row = 0;
            // Progress is reset, and the label then shows the current line number, which also
            // counts blank and comment lines.
            component.executeProcess = 0;
            component.executeProcessLabel = "Caricamento dati";

            string s;
            // Open the simple semicolon-delimited file.
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            try {
            while ((s = file.ReadLine()) != null) {
                row++;
                component.executeProcessLabel = "Caricamento dati " + row.ToString();

                if (s.Equals("") || s.StartsWith("#"))
                    //continua
                    continue;

                //Tipo;tipologia;Muro.nome;x;z;larghezza;altezza
                //Esempio: Porta;porta80;Muro.muro_5;100;0;100;150
                //Esempio: Porta;porta80;Vano.vano_5;0;0;80;150
                string[] t = s.Split(';');                
                string padre;
                string Tipo = "Porta";
                string Tipologia = "porta80";
                double x = 0;
                double z = 0;
                // Lines with fewer than four fields are ignored. Z defaults to 0 when the fifth
                // field is missing, and any further fields, such as the width and height in the
                // examples, are not read.
                if (t.Length >= 4) {
                    Tipo = t[0];
                    Tipologia = t[1];
                    padre = t[2];
                    x = Convert.ToDouble(t[3]);
                    if (t.Length > 4)
                        z = Convert.ToDouble(t[4]);
                    else
                        z = 0;

                    //Ricerco se padre è sulla lista vani
                    csiObject pObj = null;
                    // Both prefixes are five characters long, so Substring(5) leaves the name:
                    // "Vano.vano_5" looks up the room named vano_5 and "Muro.muro_5" the wall
                    // named muro_5. Any other prefix, or a name that is not found, skips the line.
                    if (padre.StartsWith("Vano."))
                        pObj = component.getObject(407, "Nome", padre.Substring(5));
                    else if (padre.StartsWith("Muro."))
                        pObj = component.getObject(401, "Nome", padre.Substring(5));

                    if (!Equals(pObj, null)) {
                        csiAperturaVerticale.add(component, pObj, Tipo, x, z, Tipologia);                        
                    }
                }
            }
            } finally {
                file.Close();
            }
            // Returns true once the file has been read, even if no line produced an opening.
            return true;
        }

        #endregion

        #region Comandi

        /// <summary>
        /// Comandi per lo spostamento dell'apertura
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands() {
            // Four move commands are appended after the inherited ones, each numbered from the
            // current count and carrying this opening's ID; a null base list is replaced by an
            // empty one.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Equals(cmds, null))
                cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 138;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta avanti";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 137;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta indietro";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 169;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta in alto";
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 170;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta in basso";
            cmds.Add(cmd.title, cmd);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // The action number is turned back into a command title, and titles are tested with
            // Contains rather than exact equality.
            string title = component.getCommandKey(getCommands(), action);

            //Avanti
            if (title.Contains("Sposta avanti")) {
                // Moving forward has no upper bound: X grows by stepH each time, from 0 to 20 to
                // 40.
                setVar("X", getX() + stepH);
                // A redraw follows only when the sender's runtime type is named edsCADView, and it
                // uses that view's draw mode.
                if (sender.GetType().Name.Equals("edsCADView"))
                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else
                //Indietro
                if (title.Contains("Sposta indietro")) {
                    // Moving backward subtracts stepH while X is at least stepH. Below that, X
                    // wraps: it becomes 0, and for a room parent it is then set to the perimeter
                    // times 100 minus the opening width, so a perimeter of 12 and a width of 80
                    // give 1120. With a wall parent X stays 0.
                    if (getX() >= stepH) {
                        setVar("X", getX() - stepH);
                    }
                    else {
                        setVar("X", 0);
                        csiObject a = getParent();
                        if (a != null && a.csiType() == 407) {
                            csiVano s = a as csiVano;
                            double d = s.getPerimetro() * 100;
                            setVar("X",d-getB());
                        }
                    }
                    if (sender.GetType().Name.Equals("edsCADView"))
                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                    return true;
                }
                else
                    if (title.Contains("Sposta in alto")) {
                        setVar("Z", getZ() + stepV);
                        if (sender.GetType().Name.Equals("edsCADView"))
                            redraw(((IEdsCADView)sender).getCsiDrawMode());
                        return true;
                    }
                    else
                        if (title.Contains("Sposta in basso")) {
                            // Moving down happens only when Z is at least stepV, so Z=15 stays 15
                            // with no redraw, yet the action still returns true.
                            if (getZ() >= stepV) {
                                setVar("Z", getZ() - stepV);
                                if (sender.GetType().Name.Equals("edsCADView"))
                                    redraw(((IEdsCADView)sender).getCsiDrawMode());
                            }
                            return true;
                        }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Converter per manipolare le stringhe
        /// </summary>
        private class objStringConverter : StringConverter {

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            /// <summary>
            /// Offers the opening types as a closed drop-down list, and only for the property named
            /// Tipo; any other property gets null.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                //Tipo,menu,link alla categoria,link al filtro
                if (context.PropertyDescriptor.Name.Equals("Tipo")) {
                    return new StandardValuesCollection(selviRen.Edifici._ListofTipoAperturaVerticale);
                }
                else
                    return null;

            }
        }

        [DescriptionAttribute("Tipo")]
        [CategoryAttribute(selviRenObject.catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo {
            set { setVar("Tipo", value); }
            get {
                // Passes the first entry of the same list the drop-down offers as the fallback.
                return getCheckString("Tipo", selviRen.Edifici._ListofTipoAperturaVerticale[0]);                
            }
        }

        [DescriptionAttribute("Posizione")]
        [CategoryAttribute("B) Posizione")]
        public string Posizione {
            // Read-only: each read rebuilds the value from the parent's link name, or "(non
            // assegnato)" when there is no parent, stores it with setVarS and returns what setVarS
            // returns.
            get {
                csiObject parent = getParent();
                if (!Equals(parent, null))
                    return setVarS("Posizione", ((csiObject)parent).getLinkName());
                else
                    return setVarS("Posizione", "(non assegnato)");
            }
        }


        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [DescriptionAttribute("Superficie radiante")]
        [CategoryAttribute("D) Calcolo")]
        [TypeConverterAttribute(typeof(selneNorDoubleConverter))]
        public double Superficie {
            // Width times height from the tipologia, stored each time it is read; for example, 80
            // by 210 gives 16800.
            get {
                return setVarD("Superficie", getB() * getH());;
            }
        }

        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Profilato")]
        [DescriptionAttribute("Tipologia del profilato")]
        [CategoryAttribute(catProfilati)]
        public string TipologiaProfilato {
            // find answers for this name and for TipologiaAcciaio by listing tipologie filtered by
            // category.
            set { setVar("TipologiaProfilato", value); }
            get { return getVarS("TipologiaProfilato"); }
        }

        [EditorAttribute(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Acciaio")]
        [DescriptionAttribute("Tipologia del profilato")]
        [CategoryAttribute(catProfilati)]
        public string TipologiaAcciaio {
            set { setVar("TipologiaAcciaio", value); }
            get { return getVarS("TipologiaAcciaio"); }
        }

        [DisplayName("Numero di profilati")]
        [DescriptionAttribute("Numero di profilati totali nell'apertura: 2,4,6")]
        [CategoryAttribute(catProfilati)]
        public int numProfilati
        {
            // The setter stores any integer; the tooltip shows the profile line only when the
            // count is above zero.
            set { setVarI("numProfilati", value); }
            get { return getVarI("numProfilati"); }
        }

        /// <summary>
        /// Plan end points stored by setCoord1 and setCoord2 and used by draw as offsets from the
        /// parent's reference; hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public double x1 {
            get {
                return getVarD("x1");
            }
        }

        [Browsable(false)]
        public double y1 {
            get {
                return getVarD("y1");
            }
        }

        [Browsable(false)]
        public double x2 {
            get {
                return getVarD("x2");
            }
        }

        [Browsable(false)]
        public double y2 {
            get {
                return getVarD("y2");
            }
        }

        [Browsable(false)]
        public double xc {
            get {
                return getVarD("xc");
            }
        }

        [Browsable(false)]
        public double yc {
            get {
                return getVarD("yc");
            }
        }

        #endregion

        #region Operazioni parametrizzate

        /// <summary>
        /// Width and height are read, in centimetres, from the tipologia's 2D shape: getB uses
        /// getLunghezza and getH uses getLarghezza.
        /// </summary>
        public double getB() {
            return getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
        }

        public double getH() {
            return getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
        }

        public double getProg() {
            return getX();
        }

        public void setCoord1(double x,double y) {
            setVar("x1",x);
            setVar("y1",y);
        }

        public void setCoord2(double x,double y) {
            setVar("x2",x);
            setVar("y2",y);
        }

        public void setCoordCenter(double x, double y) {
            setVar("xc", x);
            setVar("yc", y);
        }
        #endregion

        #region Proprietà esposte

        /// <summary>
        /// L'ascissa relativa rispetto alla apertura precedente.
        /// </summary>
        public double getXRel() {
            // Resolves the parent link as a room and returns 0 when the room is missing or when
            // the previous vertex is vertex 0. Otherwise it returns X minus that vertex's
            // progressive, rounded to two decimals, so X=250 with the vertex at 200 gives 50.
            double aX=0;
            csiVano vano = (csiVano)csiObjectLink.getCsiObject(component, parent);
            if (Equals(vano, null)) return aX;
            int first = csiRappresentazioneMultiLinea.getPreviousVertexByProg(vano, getX());
            if (first == 0) return aX;      //Il primo punto
            double prog0 = vano.getProg(first);
            aX = getX() - prog0;
            return Math.Round(aX, 2);
        }

        #endregion

        /// <summary>
        /// For the two profile properties, opens a list of tipologie (profiles under category
        /// Materiali.Profilati, steels under Materiali.Acciai) and returns the chosen Nome, or an
        /// empty string when nothing is picked; any other name gets its value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value) {
            if (varname.Equals("TipologiaProfilato")) {
                csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208, "Categoria LIKE 'Materiali.Profilati.%'", true, component.getCmpArchivio("tipologie"));
                if (!Equals(obj, null)) {
                    return obj.Nome;
                }
                return "";
            }
            else
                if (varname.Equals("TipologiaAcciaio")) {
                    csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona da lista", 208, "Categoria='Materiali.Acciai'", true, component.getCmpArchivio("tipologie"));
                    if (!Equals(obj, null))
                        return obj.Nome;
                    return "";
                }
                else
                return value;
        }
    }
}
