/*
 * Models an internal fire hydrant placed either on a floor or on a numbered vertex of an element
 * reached through Link. Its position is kept as three strings: TipoPos for the kind of owner,
 * NomePos for its name, and LinkPos for the 1-based vertex, where "(non assegnato)" marks no
 * vertex. setLocation fills these strings when the hydrant is placed. getRif and getParent resolve
 * the owner from "TipoPos.NomePos" to find the drawing offset, and getShape2D, getShape3D and draw
 * use that offset to place the symbol. The vertex-move commands from getCommands come back through
 * ExecuteAction to prevPos and nextPos. Property-grid edits of TipoPos and NomePos reset or
 * resolve the position fields, and the branch records in the component supply the incoming count
 * and flow.
 */
using selneNor.core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace selneNor
{
    # region "csiIdranteAntincendioInterno"
    /// <summary>
    /// Idrante antincendio
    /// </summary>
    public class csiIdranteAntincendioInterno : csiFlowTerminal, ICsiNodoImpianto
    {
        #region "Constructors"
        /// <summary>
        /// Does not call init, unlike the indexed constructors.
        /// </summary>
        public csiIdranteAntincendioInterno(csiComponent component)
            : base(component)
        {
        }
        public csiIdranteAntincendioInterno(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiIdranteAntincendioInterno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        #endregion
        #region "default value"
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Position fields start at the "(non assegnato)" marker, which setLocation and
            // getShape2D treat as not placed on a vertex. Qmin 45 l/min and Pmin 15 mca are the
            // defaults until onChangeTipo sets Qmin from the hydrant type.
            Nome = component.getNextName(csiType(), "");
            NomePos = "(non assegnato)";
            LinkPos = "(non assegnato)";
            Qmin= 45;
            Pmin = 15;
        }
        /// <summary>
        /// The first entry, "Piano", is what TipoPos returns when no valid value is stored.
        /// </summary>
        public static string[] _ListofTipoPosizione = new string[] { "Piano", "DiramazioneAntincendio" };

        /// <summary>
        /// lista dei tipi di idrante disponibili
        /// </summary>
        public static string[] _ListofTipo = new string[] { "idrante a muro", "naspo" };
        #endregion
        #region "overrider"
        public override string objectName() { return "IdranteAntincendioInterno"; }
        public override string objectListName() { return "IdranteAntincendioInterno"; }
        public override int csiType() { return 568; }
        public override int getIcon(int mode)
        {
            return 1234;
        }
        public override string getLinkName()
        {
            return "Idrante." + Nome;
        }
        public override string getTooltip(csiDrawMode mode)
        {
            // Each line is formatted to at most two decimals: an H of 12.345 shows as "H=12.35
            // mca". The P line shows Pt, the pressure above ground.
            string ret = "Idrante "+ Nome;
            if (Disabilitato) ret += "(disabilitato)";
            ret += "\r\nH=" + H.ToString("0.##") + " mca";
            ret += "\r\nQ=" + Q.ToString("0.##") + " l/min";
            ret += "\r\nP=" + Pt.ToString("0.##") + " mca";
            ret += "\r\nK=" + K.ToString("0.##") ;
            return ret;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiIdranteAntincendioInterno tmp = (csiIdranteAntincendioInterno)csiObj;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Non-verify modes check only the name, as insert and edit require. Verify mode passes
            // only if at least one fire branch has Recapito equal to this hydrant's link name
            // "Idrante.<Nome>".
            if (mode != checkMode.verify)
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                return csiCheck.getTrue();
            }
            if (getNumDiramazioniEntranti() == 0) return csiCheck.getFalse("Non ci sono diramazioni entranti");

            return csiCheck.getTrue();
        }
        public override csiRifInfo getRif(csiObject objView)
        {
            // The owner is looked up by "TipoPos.NomePos". The offset depends on the kind of view
            // and the kind of owner. Any pair not handled below, or a missing owner, falls back to
            // base.getRif.
            csiObject parent = csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
            if (!object.Equals(parent, null))
            {
                // In a room view only an owning room counts: the offset is that room's base point
                // in x and y.
                if (objView.csiType() == edscsiClasseImpianto.Vano)
                {
                    if (parent.csiType() == edscsiClasseImpianto.Vano)
                    {
                        csiRifInfo tmp = new csiRifInfo(0, 0, 0, 1, 0);
                        point3D pt1 = parent.getBasePoint();
                        tmp.x += pt1.x;
                        tmp.y += pt1.y;
                        return tmp;
                    }
                } else if (objView.csiType() == edscsiClasseImpianto.Piano || objView.csiType() == edscsiClasseImpianto.Edificio)
                {
                    if (parent.csiType() == edscsiClasseImpianto.Vano)
                    {
                        csiRifInfo tmp = parent.getChildRif();
                        point3D pt1 = parent.getBasePoint();
                        tmp.x += pt1.x;
                        tmp.y += pt1.y;
                        return tmp;
                    } else if (parent.csiType() == edscsiClasseImpianto.Piano)
                    {
                        csiRifInfo tmp = new csiRifInfo(0, 0, 0, 1, 0);
                        point3D pt1 = parent.getBasePoint();
                        tmp.x += pt1.x;
                        tmp.y += pt1.y;
                        // "quota_pc" replaces the base point's z. A floor based at (10, 5) with
                        // quota_pc 3 gives an offset of (10, 5, 3).
                        pt1.z = parent.getVarD("quota_pc");
                        tmp.z = pt1.z;
                        return tmp;
                    }
                } else if (objView.csiType() == edscsiClasseImpianto.Vista3D || objView.objectName().StartsWith("Imp"))
                {
                    if (parent.csiType() == edscsiClasseImpianto.Vano)
                    {
                        csiRifInfo tmp = parent.getChildRif();
                        point3D pt1 = parent.getBasePoint();
                        tmp.x += pt1.x;
                        tmp.y += pt1.y;
                        tmp.z += pt1.z;
                        return tmp;
                    } else if (parent.csiType() == edscsiClasseImpianto.Piano)
                    {
                        csiRifInfo tmp = objView.getChildRif();
                        point3D pt1 = parent.getBasePoint();
                        pt1.z = parent.getVarD("quota_pc");
                        tmp.x += pt1.x;
                        tmp.y += pt1.y;
                        tmp.z += pt1.z;
                        return tmp;
                    }


                }
            }
            return base.getRif(objView);
        }
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // After the base handling, opens the new-branch dialog on the requesting CAD view. It
            // passes the object at index 0 of this type, given a new data row and defaults, and
            // linked to the request's parent when there is one. Returns false when handleCommand
            // returns anything non-null and true when it returns null.
            base.newGraphObject(req);
            csiActionCommand act = new csiActionCommand();
            act.cmd = (int)csiCommands.win_command.dlg_nuovaRamificazione;
            act.target = req.cadview;
            act.csiObj = component.getObject(csiType(), 0);
            act.csiObj.createDataRow();
            act.csiObj.setDefault();
            act.ot_type = csiType();
            if (!object.Equals(req.objParent, null)) act.csiObj.setVar("Link", req.objParent.getLink());
            act.component = component;
            if (!object.Equals(component.handleCommand(act), null)) return false;
            return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> ret = base.getCommands();
            if (object.Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
            csiActionCommand act; ;
            // When the hydrant is not on a floor, an existing "Aggiorna" command is flagged as
            // acting on an internal element.
            if (!TipoPos.Equals("Piano"))
                if (ret.TryGetValue("Aggiorna", out act)) act.bIsElementoInterno = true;
            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            // Command numbers follow the current count. If the base list holds 3 commands, the
            // previous-vertex command gets 4 and the next-vertex command 5. ExecuteAction finds
            // them again by title, not by number.
            act.cmd = ret.Count + 1;
            act.bCADView = true;
            act.icon = 137;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "sposta al precedente vertice";
            act.bRefreshView = false;
            ret.Add(act.title, act);
            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            act.cmd = ret.Count + 1;
            act.bCADView = true;
            act.icon = 138;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "sposta al prossimo vertice";
            act.bRefreshView = false;
            ret.Add(act.title, act);
            return ret;
        }
        public override csiObject getParent()
        {
            // Resolves the same "TipoPos.NomePos" name as getRif.
            return csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos); ;
        }
        /// <summary>
        /// Posizionamento dell'elemento
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="X">Quota X del riferimento grafico del padre</param>
        /// <param name="Y"></param>
        /// <param name="Z"></param>
        /// <param name="req"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // parent_app is set only when a linked element is found, and then X and Y are left
            // unchanged here because getShape2D takes them from the vertex.
            csiElement parent_app = null;
            csiObject drawobj = component.getDrawObject(mode.cadView);
            csiRifInfo rif = null;
            // A Link with no vertex yet attaches the hydrant to that element. It copies the
            // element's type name and Nome, then takes the vertex within 10 units of the click.
            // When that search returns 0, the nearest vertex is used instead.
            if (!Link.Equals("") && (LinkPos.Equals("") || LinkPos.Equals("0") || LinkPos.Equals("(non assegnato)")))
            {
                parent_app = (csiElement)csiObjectLink.getCsiObject(component, Link);
                if (!object.Equals(parent_app, null))
                {
                    TipoPos = parent_app.objectName();
                    NomePos = parent_app.Nome;
                    LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(parent_app, X, Y, 10).ToString();
                    if (LinkPos.Equals("0")) LinkPos = csiRappresentazioneMultiLinea.getNearestVertex ((csiProduct )parent_app, X, Y).ToString();
                }
            } else
                if (drawobj.csiType() == edscsiClasseImpianto.Piano)
                {
                    TipoPos = "Piano";
                    NomePos = drawobj.getVarS("Nome");
                    LinkPos = "(non assegnato)";
                }
                else
                    throw new Exception("Errore di posizionamento");
            // This also runs when the Link lookup failed. X and Y are stored relative to the
            // view's reference: a click at (12, 8) with an offset of (10, 5) stores X=2 and Y=3.
            if (parent_app == null)
            {
                rif = getRif(drawobj);
                this.X = X - rif.x;
                this.Y = Y - rif.y;
            }
            return true;
        }
        /// <summary>
        /// disegna i simboli tecnici relativi all'elemento
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"> riferimento al 2D dell'oggetto attualmente in visualizzazione</param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null without a typology. The symbol comes from the typology's own 2D shape.
            csiTipologia tipo = getTipologia();
            if (object.Equals(tipo, null)) return null;
            csiShape2D ret = tipo.getShape2D(mode, null);
            string tooltip = this.getTooltip(mode);
            // Vertex placement applies only when Link and LinkPos both hold real values. In that
            // case mode.parent must be the owning element, since it is cast to csiElement.
            if (!Link.Equals("") && !Link.Equals("0") && 
                !LinkPos.Equals("") && !LinkPos.Equals("0") && !LinkPos.Equals("(non assegnato)"))
            {
                csiElement cond = (csiElement)mode.parent;
                point3D[] coords = cond.loadCoords();
                // LinkPos is a 1-based vertex index, so "3" reads coords[2]. Rotation follows the
                // element at that vertex, and the reference becomes the element's own offset in
                // the current view.
                int vertex = System.Convert.ToInt16(LinkPos);
                setRotZ(csiRappresentazioneMultiLinea.getRotZVertex(cond, vertex));
                X = coords[vertex - 1].x;
                Y = coords[vertex - 1].y;
                tooltip += "\r\n su vertice " + cond.Nome + "." + LinkPos;
                rif = cond.getRif (component.getDrawObject (mode.cadView));
            }
            ret.setLink(csiType(), ID);
            ret.setTooltip(tooltip);
            ret.rotate(component.getAlfaTXT(this.getRotZ()));
            ret.translate(rif.x + X, rif.y + Y);
            // A circle of radius 1500 labelled with the link name and "(15m)" is drawn only when
            // the computed flow Q is positive.
            if (Q > 0) ret.addCircle(0, 0, 1500, PenStyle.solid, getLinkName() + "(15m)", core.csiColor.fucsia);
            return ret;
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            // Caches the typology in _tipologia and returns null if there is none.
            _tipologia = getTipologia();
            if (object.Equals(_tipologia, null)) return null;
            //riferimento maggiore se non sò sul padre
            csiObject parent = getParent();
            // When the view is not of the owner's kind, the height offset becomes the owner's
            // child-reference z.
            if (!object.Equals(parent, null) && component.getDrawObject(mode.cadView).csiType() != parent.csiType()) rif.z = parent.getChildRif().z;
            csiShape3D ret = new csiShape3D();
            ret.setColor(255, 0, 0);
            // A red box sized from the typology's 2D shape length and width in metres and its
            // extrusion length. It is rotated about Z only when a rotation is set, then moved by
            // offset plus position.
            ret.makeBoxXY(_tipologia.Forma2D.getLunghezza(uSdM_L.m),
                _tipologia.Forma2D.getLarghezza(uSdM_L.m),
                _tipologia.Lunghezza_estrusione);
            ret.setTooltip(getTooltip(mode));
            ret.setLink(csiType(), ID);
            point3D inspt = new point3D(X, Y, Z);
            if (getRotZ() != 0) ret.rotateZ(getRotZ());
            ret.translate(rif.x + inspt.x, rif.y + inspt.y, rif.z + inspt.z);
            return ret;
        }
        #endregion
        #region "ICsiNodoImpianto"
        public point3D getImpiantoPoint()
        {
            // Returns the stored X, Y, Z without any owner offset.
            return new point3D(X, Y, Z);
        }
        public double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            return 0;
        }
        public string getNomePiano()
        {
            // A floor owner is the floor itself, and a room owner gives its room's Piano. Any
            // other owner, such as a branch, gives "".
            if (TipoPos.Equals("Piano"))
                return NomePos;
            else if (TipoPos.Equals("Vano"))
            {
                csiVano vano = (csiVano)component.getObject(edscsiClasseImpianto.Vano, "Nome", NomePos);
                return vano.Piano;
            }
            return "";
        }
        public ICsiElementoImpianto getImpiantoNext()
        {
            return null;
        }
        public ICsiElementoImpianto getImpiantoPrevious()
        {
            return null;
        }
        #endregion
        #region "supporter"
        /// <summary>
        /// Counts fire branches whose Recapito or Origine field equals this hydrant's link name.
        /// </summary>
        private int getNumDiramazioniEntranti()
        {
            return component.getDataCount(selneNor.edscsiClasseImpianto.DiramazioneAntincendio, "Recapito", getLinkName());
        }
        private int getNumDiramazioniUscenti()
        {
            return component.getDataCount(selneNor.edscsiClasseImpianto.DiramazioneAntincendio, "Origine", getLinkName());
        }
        /// <summary>
        /// restituisce la portata totale erogata
        /// </summary>
        /// <returns></returns>
        private double getQe()
        {
            // Sums the "Q" field of all incoming fire branches; returns 0 when the lookup gives
            // null.
            csiDataRow[] ldiram = component.getCsiDataRows(selneNor.edscsiClasseImpianto.DiramazioneAntincendio, "Recapito", getLinkName());
            if (object.Equals(ldiram, null)) return 0;
            double ret = 0;
            foreach (csiDataRow diram in ldiram) ret += diram.getD("Q");
            return ret;
        }
        #endregion
        /// <summary>
        /// evento innescato qunado l'oggetto cambia la base-point (X,Y,Z)
        /// </summary>
        public override void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
        {
            // Moves the ends of connected fire branches to the new point. Views are refreshed only
            // when updateEstremi reports that something changed.
            if (csiDiramazioneImpianto.updateEstremi(component, mode, selneNor.edscsiClasseImpianto.DiramazioneAntincendio, this, fromPt, toPt))
                component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }
        /// <summary>
        /// Steps LinkPos back by one vertex, stopping at vertex 1. The drawing is refreshed only
        /// when a draw mode is given, by removing the hydrant and redrawing its owner.
        /// </summary>
        public void prevPos(csiDrawMode mode)
        {
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiElement parent = (csiElement)csiObjectLink.getCsiObject(component, Link);
                if (!object.Equals(parent, null))
                {
                    point3D[] coords = parent.loadCoords();
                    int vertex = System.Convert.ToInt16(LinkPos);
                    if (vertex > 1)
                    {
                        LinkPos = (vertex - 1).ToString();
                        if (!object.Equals(mode, null))
                        {
                            removeFromDraw(mode.cadView);
                            parent.redraw(mode);
                        }
                    }
                }
            }
        }
        public void nextPos(csiDrawMode mode)
        {
            if (!Link.Equals("") && !LinkPos.Equals(""))
            {
                csiElement parent = (csiElement)csiObjectLink.getCsiObject(component, Link);
                if (!object.Equals(parent, null))
                {
                    point3D[] coords = parent.loadCoords();
                    int vertex = System.Convert.ToInt16(LinkPos);
                    // Stops at the last vertex: with 5 vertices and LinkPos "5" nothing changes.
                    if (vertex < coords.Length)
                    {
                        LinkPos = (vertex + 1).ToString();
                        if (!object.Equals(mode, null))
                        {
                            removeFromDraw(mode.cadView);
                            parent.redraw(mode);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// sul aggiornamento di TipoPosizione
        /// </summary>
        public void onChangeTipoPosizione()
        {
            // A new position type makes the old owner and vertex meaningless, so all three are
            // cleared to the markers.
            NomePos = "(non assegnato)";
            Link = "";
            LinkPos = "(non assegnato)";
        }
        /// <summary>
        /// sull'aggiornamento di Nome posizione
        /// </summary>
        public void onChangeNomePosizione()
        {
            // Link is updated only if the named owner is found. LinkPos is reset to the first
            // vertex in either case.
            csiObject obj = csiObjectLink.getCsiObjectByName(component, TipoPos + "." + NomePos);
            if (!object.Equals(obj, null)) Link = obj.getLink();
            LinkPos = "1";
        }
        /// <summary>
        /// restituisce o imposta il tipo di idrante
        /// </summary>
        [Category("A) Generale"),
            Description("Tipo di idrante"),TypeConverter(typeof(csiIdranteAntincendioInterno .objStringConverter))]
        public string Tipo
        {
            // Falls back to the first type, "idrante a muro". Setting a type also resets Qmin
            // through onChangeTipo.
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            set { setVar("Tipo", value);onChangeTipo(); }
        }
        /// <summary>
        /// restituisce o imposta il tipo di elemento su cui è posizionato
        /// </summary>
        [Category("B) Posizione"), TypeConverter(typeof(csiIdranteAntincendioInterno.objStringConverter)),
            Description("Tipo di elemento su cui è ubicata"),DisplayName("Tipo posizione")]
        public string TipoPos
        {
            // Falls back to "Piano" when no valid value is stored.
            get { return getCheckString("TipoPos", _ListofTipoPosizione[0]); }
            set { setVar("TipoPos", value); }
        }
        /// <summary>
        /// restituisce o imposta il  Nome dell'oggetto su cui è posizionato
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("B) Posizione")]
        [Description("Elemento su cui è posizionata")]
        [DisplayName("Nome posizione")]
        public string NomePos
        {
            get { return getVarS("NomePos"); }
            set { setVar("NomePos", value); }
        }
        /// <summary>
        /// restituisce o imposta la posizione nell'oggetto su cui è posizionato
        /// </summary>
        [Category("B) Posizione")]
        [Description("Posizione nell'elemento proprietario")]
        [DisplayName("Link posizione")]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }
        /// <summary>
        /// restituisce la quota del terreno/pavimento
        ///<para></para>
        ///<para></para>
        ///<para> quota pavimento </para>
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota del terreno")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double qt
        {
            get { return getVarD("qt"); }
        }
        /// <summary>
        /// restituisce il valore della pressione
        /// <para></para>
        /// ritorna il valore della pressione
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [Description("Pressione sul terreno"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pt
        {
            // Pressure above ground is H minus the ground level qt: H 25 with qt 3 gives 22 mca.
            // The value is passed through setVarD.
            get { return setVarD("Pt",(H- qt)); }
        }
        /// <summary>
        /// restituisce il valore dell'altezza piezometrica di carico
        /// <para></para>
        /// ritorna il valore dell'altezza piezometrica
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [Description("Altezza piezometrica di carico"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H //H
        {
            get { return getVarD("H"); }
        }
        /// <summary>
        /// restituisce il valore della portata
        /// <para></para>
        /// ritorna il valore della portata
        /// </summary>
        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [FilterColor(true)]
        [Description("Portata di erogazione"), Category("D) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q //Q
        {
            get { return getVarD("Q"); }
        }
        /// <summary>
        /// restituisce o imposta il valore della portata minima richiesta
        /// <para></para>
        /// ritorna il valore della portata
        /// </summary>
        [SdM(uSdM.litri_min, uSdM.litri_min)]
        [Description("Portata di erogazione minima richiesta"), Category("D) Calcolo")]
        public double Qmin
        {
            get { return getVarD("Qmin"); }
            set { setVar("Qmin", value); }
        }
        /// <summary>
        /// restituisce o imposta il valore della pressione minima richiesta
        /// <para></para>
        /// ritorna il valore della pressione
        /// </summary>
        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Pressione minima richiesta"), Category("D) Calcolo")]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }
        /// <summary>
        /// restituisce il valore del coefficiente K
        /// </summary>
        [Description("Coefficiente dell'idrante\r\nQ=K*Sqrt(H)"), Category("D) Calcolo"),TypeConverter(typeof(selneNorDoubleConverter))]
        public double K
        {
            // Comes from the typology parameter "Kidr" and fails if no typology is assigned.
            get { return setVarD("K", getTipologia().getParameter("Kidr")); }
        }
        #region "Converternutped"
        /// <summary>
        /// converter per le stringhe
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

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Tipo and TipoPos get closed drop-down lists; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(_ListofTipo);
                else if (context.PropertyDescriptor.Name.Equals("TipoPos")) return new TypeConverter.StandardValuesCollection(_ListofTipoPosizione);
                return null;
            }
        }
        #endregion
        #region "Eventelist"
        /// <summary>
        /// gestisce l aggiornamento del tipo idrante
        /// </summary>
        public void onChangeTipo()
        {
            // An "idrante a muro" sets Qmin to 60 and a "naspo" to 30. Any other value leaves Qmin
            // unchanged.
            if (Tipo.Equals(_ListofTipo[0]))
                Qmin = 60;
            else if (Tipo.Equals(_ListofTipo[1]))
                Qmin = 30;
        }
        #endregion
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // When a grid edit starts, param3 holds the property name. Position edits reset or
            // resolve the related fields, and true is returned for every property.
            if (action == (int)csiCommands.grid_begin_property)
            {
                if (param3.Equals("TipoPos")) onChangeTipoPosizione();
                else if (param3.Equals("NomePos")) onChangeNomePosizione();
                return true;
            }
            // Commands are matched by text within their titles. A sender whose type name is
            // "edsCADView" supplies its draw mode; any other sender gets a new csiDrawMode.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("precedente vertice"))
            {
                if (sender.GetType().Name.Equals("edsCADView"))
                    prevPos(((IEdsCADView)sender).getCsiDrawMode());
                else
                    prevPos(new csiDrawMode());
                return true;
            }
            else if (key.Contains("prossimo vertice"))
            {
                if (sender.GetType().Name.Equals("edsCADView")) nextPos(((IEdsCADView)sender).getCsiDrawMode());
                else nextPos(new csiDrawMode());
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override string find(object sender, string varname, string value)
        {
            // Only NomePos is looked up. The current room object is reset to index 0, and a
            // selection list of the type encoded in Link opens only when that type is positive.
            // Returns the chosen name or "", and any other variable returns its value unchanged.
            if (varname.Equals("NomePos"))
            {
                csiElement parent = null;
                component.setCurrentObject(edscsiClasseImpianto.Vano, 0);
                int link_type = csiObjectLink.getType(Link);        
                if (link_type > 0)
                    parent = (csiElement)csiActionCommand.SelectByListEditor(component, this, "Seleziona elemento", link_type, "", true);
                if (!object.Equals(parent, null))
                {
                    return parent.Nome;
                }
                else
                    return "";
            }
            return value;
        }
        /// <summary>
        /// disegna/ridisegna l'idrante
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            // A hydrant on an element's vertex is drawn only when mode.parent is set, because
            // getShape2D needs that parent. It is drawn on a layer named after objectName, and the
            // previous layer is restored at the end.
            if (!Link.Equals("") && !LinkPos.Equals("") && object.Equals(mode.parent, null)) return;
            csiObject drawobj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), core.csiColor.foreground, 0, true);
            string defLayer = mode.cadView.changeLayer(objectName());
            //disegna pezzi
            if (mode.drawmode == edscsiDrawType.E2D)
            {
                core.csiRifInfo rif = getRif(drawobj);
                csiShape2D container = getShape2D(mode, rif);
                if (!object.Equals(container, null)) container.draw(mode.cadView);
            }
            else if (mode.drawmode == edscsiDrawType.E3D)
            {
                core.csiRifInfo rif = getRif(drawobj);
                csiShape3D container = getShape3D(mode, rif);
                if (!object.Equals(container, null)) container.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(defLayer);
        }
    }
    #endregion
}
