/*
 * Models an outdoor fire hydrant as a point element placed on the terrain object that init looks
 * up, which also supplies its reference frames and ground height. setLocation stores the insertion
 * point relative to the view and picks the floor name. It then either snaps to a vertex of the
 * linked element or rebuilds Link from pipe ends touching the point through findElements. draw
 * renders a 2D block with a coverage circle or a 3D solid raised to ground level. getVerifica
 * compares rounded flow and pressure with Qmin and Pmin, and setting Tipo resets Qmin and Stile
 * through onChangeTipo.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiIdranteAntincendioEsterno : csiBuildingElement
    {
        #region Data
        /// <summary>
        /// Filled only by init; getRif and getShape3D call into it, so they need init to have run
        /// first.
        /// </summary>
        private csiTerritorio territorio = null;
        #endregion

        /// <summary>
        /// This constructor skips init, so territorio stays null until init is called.
        /// </summary>
        public csiIdranteAntincendioEsterno(csiComponent component):base(component)
        {
        }

        public csiIdranteAntincendioEsterno(csiComponent component, int index):base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets the caller create the object and defer init, and with it the terrain lookup.
        /// </summary>
        public csiIdranteAntincendioEsterno(csiComponent component, int index, bool bInit):base(component,index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The name is the component's next free name for this object type, so each new hydrant
            // gets a distinct default Nome.
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // Takes the terrain object with index 1 of its type; updateLink follows once that
            // reference is in place.
            territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE,1);
            updateLink();
        }

        public override string objectName()
        {
            //definito il nome dell'oggetto
            return "IdranteAntincendioEsterno";
        }

        public override string objectListName()
        {
            //definito il nome dell'oggetto
            return "IdranteAntincendioEsterno";
        }

        public override int csiType()
        {
            return 571;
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
            return 1230;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string sTip = "Idrante " + Nome;
            if (Disabilitato) sTip += "(disabilitato)";
            // Example: Nome "I1", Pt 3.456 and Q 120 give "Idrante I1" then a new line with
            // "P=3.46 mH2O Q=120 l/min". A disabled hydrant gets "(disabilitato)" appended with no
            // space before it.
            sTip += "\r\nP=" + Pt.ToString("0.##") + " mH2O Q=" + Q.ToString("0.##") + " l/min";
            return sTip;
        }

        #region overload behaviors
        //----------------------------------------------------------------
        public override string[] getHideProperties()
        {
            // Coordinate is always hidden. Piano is added when ExtStrings.existsString finds "acq"
            // in the extension string, and Posizione only when the extension equals "firestop"
            // exactly.
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Coordinate" });
            if (ExtStrings.existsString(getExt(), "acq"))
                list.Add("Piano");
            if (getExt().Equals("firestop"))
                list.Add("Posizione");
            return list.ToArray();
        }

        public override bool hasDisableMode()
        {
            return true;
        }

        public override double getRotZ()
        {
            return 0;
        }

        public override csiRifInfo getRif()
        {
            // Both reference frames come from the terrain, so the stored X and Y are relative to
            // the terrain's child frame.
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override bool isInPiano(csiPiano piano)
        {
            // A floor holds the hydrant only when its Nome equals Piano and its quota_pc is 0.
            return piano.getVarS("Nome").Equals(Piano) && piano.quota_pc == 0;
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the "pianta" view sees a point geometry; every other view gets an empty string.
            if (viewtype.Equals("pianta"))
                return "puntuale";
            else
                return "";
        }
        #endregion

        public override string getNewObjectName() { return "Crea idrante soprasuolo"; }
        public override string[] getNewObjectList() { return new string[] { "Crea idrante sottosuolo", "Crea idrante a muro", "Crea attacco mandata VV.F" }; }
        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)//set parametri
            {
                // Queries are tested in order, so an empty query, or one containing both
                // "soprasuolo" and "muro", gets the aboveground setup. Example: "Crea idrante a
                // muro" skips the first two tests and sets IdranteMuro with UNI45-25i.
                if (req.query.Equals("") || req.query.Contains("soprasuolo"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteSoprasuolo");
                    req.ac.csiObj.setVar("Tipologia", "Idrante soprasuolo-DN50-2x45");
                }
                else
                if (req.query.Equals("") || req.query.Contains("sottosuolo"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteSottosuolo");
                    req.ac.csiObj.setVar("Tipologia", "Idrante sottosuolo-DN50-2x45");
                }
                else
                if (req.query.Equals("") || req.query.Contains("muro"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteMuro");
                    req.ac.csiObj.setVar("Tipologia", "UNI45-25i");
                }
                else
                if (req.query.Equals("") || req.query.Contains("VV.F"))
                {
                    req.ac.csiObj.setVar("Stile", "IdranteAttaccoVVF");
                    req.ac.csiObj.setVar("Tipologia", "AttaccoVVF-2p-1idr");
                }
                //Disabilitato di default
                if (Qmin == 0) Qmin = 120;
                // On this instance, Qmin becomes 120 and Pmin 20 only while still zero. The flag
                // then starts it disabled, so getVerifica passes it until it is enabled.
                if (Pmin == 0) Pmin = 20;
                Disabilitato = true;
            }
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req,int index)
        {
            //prendo il punto dl disegno
            csiElement objParent = null;
            //il punto è relativo
            csiObject cView = component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            // Except in drawmode 2, the point is stored relative to the view's reference. Example:
            // a click at X=105 with rif.x=100 stores 5.
            if (mode.drawmode != 2)
            {
                rif = getRif(cView);
                setX(mode.drawmode, X - rif.x);
                setY(mode.drawmode, Y - rif.y);
            }
            //rimappo il punto di inserimento
            if (mode.drawmode == 4)//inizio ora seleziono la DOMUS!
            {
                if (cView.isSubClassOf("selbeZa.csiImpianto"))
                {
                    //scelgo l'oggetto che mi interessa
                    csiObject piani = component.getObject(400);
                    if (piani != null)
                    {
                        // Y is passed as the value to match against the floors' Z, and a found
                        // floor supplies the Piano name.
                        csiObject piano = piani.selectObject("Z", Y);
                        if (piano != null)
                            Piano = piano.getVarS("Nome");
                    }
                }
            }
            else if (mode.drawmode == 0)
            {
                if (cView.csiType() == 400)//se standard, guardiamo il piano
                {
                    // In a type 400 view, the floor is the view itself, so its Nome is copied.
                    Piano = cView.getVarS("Nome");
                }
            }

            //prendo entità geometriche vicino
            if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
            {
                csiObject obj = csiObjectLink.getCsiObject(component, Link);
                objParent = (csiElement)obj;
                if (objParent != null)
                {
                    // First looks for a vertex within 10 of the stored relative point, where "0"
                    // means no hit. It then falls back to the vertex nearest the raw X and Y.
                    LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(objParent, getX(mode.drawmode), getY(mode.drawmode), 10).ToString(); 
                    if (LinkPos.Equals("0"))
                        LinkPos = csiRappresentazioneMultiLinea.getNearestVertex(objParent, X, Y).ToString();
                }
            }
            else //cerco i collegamenti
            {
                // Without a pending vertex link, Link is rebuilt from scratch from pipe ends
                // touching the point.
                findElements();
            }

            return true;
        }

        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            //modifico direttamente i valori delle coordinate
            csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        //--------------------------------------------------------------------------
        //generatore della shape2D
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiTipologia tip = getTipologia();
            // Without a tipologia nothing is drawn. Otherwise the block defaults to nodo.dwg at
            // scale 1, and a style with VistaPianta "Blocco" replaces both.
            if (tip == null) return null;
            double scale = 1;
            string block = "nodo.dwg";
            csiStile stile = component.getStile(Stile);
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    block = stile.BloccoPianta;
                    scale = stile.ScalaBloccoPianta;
                }
            }
            csiShape2D shape = new csiShape2D(this);
            //creo elementi grafici dalla tipologia
            string tool = getTooltip(mode);
            // When tied to a vertex, the position comes from the parent's coordinates, with
            // LinkPos counted from 1. Example: "3" reads coords[2]. An index beyond the vertex
            // count draws nothing. X and Y are assigned here, so the stored point follows the
            // vertex.
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
            {
                csiElement eParent = (csiElement)mode.parent;
                point3D[] coords = eParent.loadCoords(mode.drawmode);
                int index = Convert.ToInt16(LinkPos);
                if (index <= csiRappresentazioneMultiLinea.getNumVertex(eParent)) 
                {
                    X = coords[index - 1].x;
                    Y = coords[index - 1].y;
                    tool += "\r\n su vertice " + eParent.Nome + "." + LinkPos;
                }
                else//non disegno nulla
                    return null;
            }

            shape.setLink(csiType(), ID);
            shape.setTooltip(tool);
            shape.setBlock(component.getBlocksPath() + block, scale, scale, 0, "");
            // getRotZ returns 0 in this class, so no rotation is applied unless a subclass
            // overrides it.
            if (getRotZ() != 0) shape.rotate(component.getAlfaTXT(getRotZ()));
            shape.translate(getX(mode.drawmode), getY(mode.drawmode));
            //nel caso -- disegnare raggio di copertura
            if (Q > 0)
            {
                // Any positive flow adds a half-transparent filled circle of radius 20 at the
                // block origin, labelled with the link name and "(20m)".
                shape.fillmode = "SOLIDO";
                shape.fillcolor = csiColor.acqua;
                shape.fillTrasparency = 50;
                shape.addCircle(0, 0, 20, PenStyle.solid, getLinkName() + "(20m)", csiColor.acqua);
            }

            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // The solid comes from the tipologia, stored in _tipologia. It is raised by the
            // terrain height at (X, Y) plus Z. Example: ground 12.5 and Z 1 place it at 13.5.
            _tipologia = getTipologia();
            if (_tipologia == null) return null;
            csiShape3D solid = _tipologia.getShape3D(mode,null);
            solid.setTooltip(getTooltip(mode));
            solid.setLink(csiType(), ID);
            //il punto di inserimento è xyz
            //xyz= punto + quota terreno (form territorio)
            double qt = territorio.getZ(X, Y, uSdM.m, false);
            solid.translate(X, Y, qt + Z);
            
            return solid;
        }

        public override void draw(csiDrawMode mode)
        {
            // A hydrant tied to a vertex is skipped until it is drawn with a parent, because
            // getShape2D reads its position from mode.parent.
            if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && mode.parent == null)
                return;//aspetto a disegnarlo
            //--------------------------
            // per domus imposto xc,yc di riferimento
            csiObject cView = component.getDrawObject(mode.cadView);
            //imposto layer names-------------------------------------------------------------
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground,0,true);
            // The name returned here is passed back to changeLayer at the end, after the drawing.
            string newLayerName = mode.cadView.changeLayer(getLayerName(mode));
            //creo il disegno---------------------------------
            component.drawReferences(mode,getLink());
            //------------------------------------------------
            //disegno mapping 2D/3D
            if (mode.drawmode == 0)//disegno in 2D
            {
                csiRifInfo rif2D = getRif(cView);
                csiShape2D definition2D = getShape2D(mode, rif2D);
                if (definition2D != null) definition2D.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
                csiRifInfo rif3D = getRif(cView);
                csiShape3D definition3D = getShape3D(mode, rif3D);
                if (definition3D != null) definition3D.drawSolid(mode.cadView);
            }
            //-------------------------
            mode.cadView.changeLayer(newLayerName);
            return;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiActionCommand.evCommand.cmReportList)
            {
                // In the data list view, the report shows only these columns.
                if (ac.mode == (int)csiActionCommand.evMode.cmDataListView)
                {
                    //nascondo colonne inutili
                    ac.columns = "Nome;Tipologia;Lunghezza;Disabilitato;Stile";
                }
            }
            return ac;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds a property command that opens the tipologia object, keyed by its title.
            // Dictionary.Add throws if the base list already holds that title.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (list == null)
                list = new Dictionary<string, csiActionCommand>();
            csiActionCommand ac;
            csiTipologia tip = getTipologia();
            if (tip != null)
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = (int)csiActionCommand.evCommand.cmProperty;
                ac.ot_type = tip.csiType();
                ac.objID = tip.ID;
                ac.title = "Parametri apparecchiatura";
                ac.icon = 1057;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.bCADView = true;
                list.Add(ac.title, ac);
            }
            return list;
        }

        public override bool isEnabledInView(csiObject view)
        {
            // In type 400 views, the hydrant is enabled only at quota_pc 0; every other view
            // allows it.
            if (view.csiType() == 400)//standard
                return ((csiPiano)view).quota_pc == 0;
            else//admin (domus)
                return true;
        }

        public bool checkParentEMTrasporto(csiObject objParent)
        {
            if (objParent == null)
                return false;
            // IsSubclassOf is false for the type itself, so only derived types pass, and only when
            // they list this type among their inner element types.
            if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
            {
                csiEMTrasporto ptrasporto = (csiEMTrasporto)objParent;
                if (ptrasporto.getTipoElementiInterni().Contains(csiType()))
                    return true;
            }
            return false;
        }

        #region gestione assiomatica
        /// <summary>
        /// Link is rebuilt from objects of types 573 and 124. Each one's coordinates are loaded in
        /// mode 0 and stored on it. Its first vertex is compared with this point within tolerance 1
        /// and gives ".I"; otherwise its last vertex gives ".E". Matches are joined with ";".
        /// Example: "A.I;B.E".
        /// </summary>
        public void findElements()
        {
            Link = "";
            int tolleranza = 1;
            point3D point = getPoint(0);
            int[] types = new int[] { 573, 124 };
            for (int j = 1; j <= types.Length; j++)
            {
                csiObject[] elements = component.getObjects(types[j - 1]);
                if (elements != null)
                {
                    for (int i = 1; i <= elements.Length; i++)
                    {
                        csiElement ePipe = (csiElement)elements[i - 1];
                        ePipe.coords = ePipe.loadCoords(0);
                        if (ePipe.coords[0].Equal2D(point, tolleranza))
                        {
                            if (Link.Equals(""))
                                Link += ePipe.getLink() + ".I";
                            else
                                Link += ";" + ePipe.getLink() + ".I";
                        }
                        else if (ePipe.coords[ePipe.coords.Length - 1].Equal2D(point, tolleranza))
                        {
                            if (Link.Equals(""))
                                Link += ePipe.getLink() + ".E";
                            else
                                Link += ";" + ePipe.getLink() + ".E";
                        }
                    }
                }
            }
        }

        public static string getLabelPosizione(csiIdranteAntincendioEsterno e)
        {
            // Without a link the label stays "isolato". Several links give "confluenza di: "
            // followed by each resolved object's type and Nome, with a comma unless it is the last
            // entry.
            string sLabel = "isolato";
            if (e.Link.Contains(";"))
            {
                sLabel = "confluenza di: ";
                string[] gLink = e.Link.Split(';');
                for (int i = 1; i <= gLink.Length; i++)
                {
                    csiObject o = csiObjectLink.getCsiObject(e.component, gLink[i - 1]);
                    if (o != null)
                    {
                        sLabel += o.objectName() + " " + o.getVarS("Nome");
                        if (i < gLink.Length) sLabel += ",";
                    }
                }
            }
            else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
            {
                csiObject o = csiObjectLink.getCsiObject(e.component, e.Link);
                if (o != null)
                {
                    // A single link with a vertex gives "name su vertice n". Without a vertex, the
                    // link's endpoint adds the "Estremo iniziale"/"Estremo finale" prefix.
                    sLabel = o.objectName() + " " + o.getVarS("Nome") + " su vertice " + e.LinkPos;
                }
            }
            else if (!e.Link.Equals(""))
            {
                csiObject o = csiObjectLink.getCsiObject(e.component, e.Link);
                if (o != null)
                {
                    sLabel = o.objectName() + " " + o.getVarS("Nome");
                    string sPos = csiObjectLink.getPos(e.component, e.Link);
                    if (sPos.Equals("I")) sLabel = "Estremo iniziale di " + sLabel;
                    else if (sPos.Equals("E")) sLabel = "Estremo finale di " + sLabel;
                }
            }
            return sLabel;
        }
        #endregion

        #region verifica

        public override csiVerifica getVerifica(int mode)
        {
            string status = "";
            csiVerifica verifica = new csiVerifica("Verifica soddisfatta", true);
            // A disabled hydrant always passes. Values are compared after rounding to 2 decimals,
            // so Q 119.996 against Qmin 120 passes. A pressure-only failure reads " P<Pmin" with a
            // leading space; both failures read "Q<Qmin P<Pmin".
            if (!Disabilitato)
            {
                if (Math.Round(Q,2) < Math.Round(Qmin, 2)) status += "Q<Qmin";
                if (Math.Round(Pt, 2) < Math.Round(Pmin, 2)) status += " P<Pmin";
                if (!status.Equals(""))
                {
                    verifica.status = status;
                    verifica.bResult = false;//non passa
                }
            }
            return verifica;
        }
        #endregion
        /// <summary>
        /// The order matters: onChangeTipo reads entries by index, and the grid offers this list
        /// for Tipo.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "soprasuolo", "sottosuolo", "attacco mandata VV.F", "idrante a muro" };

        public void onChangeTipo()
        {
            // Each type sets its Qmin and Stile; a Tipo matching no entry leaves both unchanged.
            if (Tipo.Equals(_ListofTipo[0]))
            {
                Qmin = 120;
                Stile = "IdranteSoprasuolo";
            }
            else if (Tipo.Equals(_ListofTipo[1]))
            {
                Qmin = 120;
                Stile = "IdranteSottosuolo";
            }
            else if (Tipo.Equals(_ListofTipo[2]))
            {
                Qmin = 0;
                Stile = "IdranteAttacco1VVF";
            }
            else if (Tipo.Equals(_ListofTipo[3]))
            {
                Qmin = 60;
                Stile = "IdranteMuro";
            }
        }

        #region Property
        [Description("Posizione nell'elemento proprietario"), Category("B) Posizione")][Browsable(false)]
        public string LinkPos { get{ return getVarS("LinkPos"); } set{ setVar("LinkPos", value);} }
        [Description("Posizione"), Category("B) Posizione")]
        //----
        public string Posizione { 
            // Each read rebuilds the label, stores it through setVarS, and returns that call's
            // result.
            get{ return setVarS("Posizione", getLabelPosizione(this)); } }

        [Description("Tipo di idrante"), Category("A) Generale")]
        //----
        [TypeConverter(typeof(objStringConverter))]
        //----
        public string Tipo
        {
            // The first list entry is passed as the fallback for the stored value.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { 
                setVar("Tipo", value); 
                // Runs after the value is written, so choosing a Tipo overwrites Qmin and Stile.
                onChangeTipo(); 
            }
        }

        private class objStringConverter : StringConverter
        {
            public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }
            public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the property named Tipo gets the list. Exclusive values let the grid accept
                // only those entries.
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofTipo);
                else
                    return null;
            }
        }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa X del punto base"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X { get { return getVarD("X"); } set { setVar("X", value); redraw(); } }
        
        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa Y del punto base"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y { get { return getVarD("Y"); } set { setVar("Y", value); redraw(); } }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Coordinata relativa Z del punto base"), Category("B) Posizione"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Z { get { return getVarD("Z"); } set { setVar("Z", value); redraw(); } }

        [SdM(uSdM.m, uSdM.m)]//unità di misura
        [Description("Quota del terreno"), Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
       public double qt { get { return getVarD("qt"); } }

        [SdM(uSdM.mca, uSdM.mca)]//unità di misura
        [Description("Pressione sul terreno"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pt { get { return setVarD("Pt", H - qt); } }

        [SdM(uSdM.m, uSdM.ft)]//unità di misura
        [Description("Altezza piezometrica di carico"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H { get { return getVarD("H"); } }

        [SdM(uSdM.litri_min, uSdM.litri_min)]//unità di misura
        [Description("Portata di erogazione"), Category("D) Calcolo"), FilterColorAttribute(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }

        [SdM(uSdM.litri_min, uSdM.litri_min)]//unità di misura
        [Description("Portata di erogazione minima richiesta"), Category("D) Calcolo")]
        public double Qmin { get { return getVarD("Qmin"); }  set { setVar("Qmin", value); } }

        [SdM(uSdM.mca, uSdM.mca)]//unità di misura
        [Description("Pressione minima richiesta"), Category("D) Calcolo")]
        public double Pmin { get { return getVarD("Pmin"); } set { setVar("Pmin", value); } }

        [Description("Valore di K"), Category("D) Calcolo")]
        //----
        public double K { get { return setVarD("K", getTipologia().getParameter("Kidr")); } }
        #endregion
    }
}
