/*
 * Models one piece of an alignment that belongs to a parent transport element, with all geometry
 * kept as named variables in the object's data row: tangent points, centre, frame angle alfaC,
 * radius, spiral parameter A, start chainage and length. Every geometric method branches on the
 * Tipo string to pick the straight, circular or spiral formula. Pieces of one parent are ordered
 * by the Pos variable; add assigns it, and getPrevious and getNext query by it. Profile drawing
 * asks getPointByProg for a point at each chainage taken from positions linked to the piece, and
 * scales it with the parent's reference info.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DocumentFormat.OpenXml.Drawing;

namespace selbeZa
{
    //*******************************
    public class csiElementoTracciato : csiObject
    //*******************************
    {
        public csiElementoTracciato(csiComponent component)
            : base(component)
        { }
        public csiElementoTracciato(csiComponent component, int index)
            : base(component, index)
        { }
        /// <summary>
        /// Only when bInit is true does init run, and it runs after the base constructor has bound
        /// the component and index.
        /// </summary>
        public csiElementoTracciato(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "ElementoTracciato";
        }
        public override string objectListName()
        {
            return "ElementiTracciato";
        }
        public override int csiType()
        {
            return csiObjectType.ElementoTracciato;
        }
        public override int getIcon(int mode)
        {
            return csiIcons.ElementoTracciato;
        }
        /// <summary>
        /// The piece never reports a validation problem; every mode gets the true check.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// Chooses the parent element type from the runtime class name of the component. Any other
        /// component class yields 0, which getElemento and find then pass on as the type filter.
        /// </summary>
        public static int getElementoType(csiComponent component)
        {
            if (component.GetType().Name.Equals("csiRoadNet")) return csiObjectType.ElementoTrasporto;
            else if (component.GetType().Name.Equals("csiDefNet")) return csiObjectType.ElementoRete;
            else return 0;
        }
        /// <summary>
        /// Tipo is matched case-insensitively against _ListofElementiTracciato by index, so the
        /// order of that array decides the label. An unmatched Tipo gives an empty tooltip. Only
        /// the spiral label also shows A.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string sTip = "";
            if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                sTip += "Rettifilo L=" + ExtConvert.ToString(this.Lunghezza);
            else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                sTip += "Curva R=" + ExtConvert.ToString(this.Raggio) + " L=" + ExtConvert.ToString(this.Lunghezza);
            else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                sTip += "Clotoide R=" + ExtConvert.ToString(this.Raggio) + " L=" + ExtConvert.ToString(this.Lunghezza) + " A=" + ExtConvert.ToString(this.A);
            return sTip;
        }
        //---------------
        public override string find(object sender, string varname, string value)
        //---------------
        {
            // Only the Elemento field opens the list selector, filtered by the parent type. A null
            // selection returns an empty string, which clears the field. Every other field keeps
            // the typed value unchanged.
            if (varname.Equals("Elemento"))
            {
                csiEMTrasporto o = (csiEMTrasporto)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", getElementoType(component), "", true);
                if (!object.Equals(o, null)) return o.getLinkName();
                else return "";
            }
            return value;
        }
        //------------
        public string getInfo(int row)
        //------------
        {
            // Only row 1 has text; any other row number returns an empty string. Numbers are
            // passed to ExtConvert with 2 as the second argument. Unlike the tooltip, the spiral
            // text omits A.
            string sRes = "";
            if (row == 1)
            {
                if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[0].ToLower()))
                    sRes += "Rettifilo L=" + ExtConvert.ToString(this.Lunghezza, 2);
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[1].ToLower()))
                    sRes += "Curva R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
                else if (this.Tipo.ToLower().Equals(_ListofElementiTracciato[2].ToLower()))
                    sRes += "Clotoide R=" + ExtConvert.ToString(this.Raggio, 2) + " L=" + ExtConvert.ToString(this.Lunghezza, 2);
            }
            return sRes;
        }
        public csiEMTrasporto getElemento()
        {
            // Resolves the parent by the link name stored in Elemento, restricted to the type that
            // getElementoType picks for this component.
            return (csiEMTrasporto)component.getElementoByLinkName(new int[] { getElementoType(component) }, Elemento);
        }
        public csiElementoTracciato getPrevious()
        {
            // The filter keeps pieces of the same parent with a lower Pos, sorted by Pos, so the
            // last match is the nearest preceding piece. A null Elemento becomes an empty name.
            // Single quotes are doubled so the name stays one literal inside the expression, e.g.
            // A'B becomes A''B.
            csiObject[] objs = component.getObjectsFS(this.csiType(), "Elemento='" + (Elemento ?? "").Replace("'", "''") + "' AND Pos<" + Pos.ToString(), "Pos");
            if (objs != null && objs.Length > 0) return (csiElementoTracciato)objs[objs.Length - 1];
            return null;
        }
        public csiElementoTracciato getNext()
        {
            // Mirror of getPrevious: same parent, higher Pos, sorted ascending, so the first match
            // is the nearest following piece.
            csiObject[] objs = component.getObjectsFS(this.csiType(), "Elemento='" + (Elemento ?? "").Replace("'", "''") + "' AND Pos>" + Pos.ToString(), "Pos");
            if (objs != null && objs.Length > 0) return (csiElementoTracciato)objs[0];
            return null;
        }
        public point3D getPointByProg(double prog, bool b3D)
        {
            double Larg = 0;
            // The offset from this piece's start, e.g. prog 120 with ProgIni 100 gives 20.
            double DeltaProg = (prog - this.ProgIni);
            csiEMTrasporto o_elem = getElemento();
            if (this.Tipo.ToLower().Equals("rettifilo"))
            {
                // Walks DeltaProg along the angle that calcAngle returns for T1 to T2, so the
                // point lies at that distance from T1.
                double a = geometry.calcAngle(this.xT1, yT1, this.xT2, this.yT2);
                return new point3D(this.xT1 + DeltaProg * Math.Cos(a), this.yT1 + DeltaProg * Math.Sin(a));
            }
            else if (this.Tipo.ToLower().Equals("curva circolare"))
            {
                // Converts arc length to a swept angle, e.g. 50 m on a radius of 200 m gives 0.25
                // rad.
                double delta_ang = DeltaProg / this.Raggio;
                cerchio c = new cerchio(this.xC, this.yC, this.Raggio);
                double a1 = c.getAngle(new point2D(this.xT1, this.yT1));
                double a2 = c.getAngle(new point2D(this.xT2, this.yT2));
                double d = a2 - a1;
                if (d > Math.PI) d -= 2 * Math.PI;
                else if (d < -Math.PI) d += 2 * Math.PI;
                double ang = a1 + (d >= 0 ? delta_ang : -delta_ang);
                return new point3D(this.xC + this.Raggio * Math.Cos(ang), this.yC + this.Raggio * Math.Sin(ang));
            }
            else if (this.Tipo.ToLower().Equals("clotoide"))
            {
                double s = DeltaProg;
                // The spiral is built from A and the radius and pre-computed with 10 intervals
                // before any single point is asked for.
                Clotoide h = new Clotoide(this.A, this.Raggio);
                int ni = 10;
                h.calc(ni);
                bool bFlip = true;
                csiElementoTracciato pre = this.getPrevious();
                // The flip flag stays true unless the preceding piece's Tipo is "curva
                // circolare", ignoring case, so the spiral's orientation depends on its neighbour.
                if (pre != null && pre.Tipo.ToLower() == "curva circolare") bFlip = false;

                // The local frame has its origin at T1 and is turned by alfaC. Points from the
                // spiral are local and must go through Local2Global.
                SistemaRiferimento2D sr = new SistemaRiferimento2D(xT1, yT1, alfaC, false);
                double Lc = h.getL();
                double tau = h.getTau() / ni;
                point2D P = new point2D(0, 0);
                // The local parameter is chainage over radius, e.g. s = 30 on R = 150 gives 0.2.
                double angloc = s / Raggio;
                h.calc(angloc, ni, bFlip);
                P.set(h.P);
                sr.Local2Global(P);
                return new point3D(P.x, P.y, 0);
            }
            return null;
        }
        public void updateLunghezza()
        {
            // Straight length is the T1 to T2 distance, e.g. (0,0) to (3,4) gives 5. For a spiral
            // no branch matches, so Lunghezza keeps its stored value.
            if (this.Tipo.ToLower().Equals("rettifilo")) this.setVar("Lunghezza", geometry.calcDist(this.xT1, this.yT1, this.xT2, yT2));
            else if (this.Tipo.ToLower().Equals("curva circolare"))
            {
                cerchio c = new cerchio(this.xC, this.yC, this.Raggio);
                // Both tangent points are turned into angles about the centre xC,yC, and their
                // difference is the swept angle.
                double a1 = c.getAngle(new point2D(this.xT1, this.yT1));
                double a2 = c.getAngle(new point2D(this.xT2, this.yT2));
                double a_min = Math.Min(a1, a2);
                double a_max = Math.Max(a1, a2);
                double Dang = a_max - a_min;
                if (Dang > Math.PI)
                {
                    double a = a_min;
                    a_min = a_max;
                    a_max = a;
                    Dang = 2 * Math.PI - Dang;
                }
                // Arc length is radius times swept angle, e.g. R = 100 with angles 0.5 and 1.3 rad
                // gives Dang 0.8 and length 80.
                this.setVar("Lunghezza", this.Raggio * Dang);
            }
        }
        public override int onRemoving()
        {
            // Positions linked to this piece are cleared before removal, so none is left pointing
            // at it.
            component.clearData(csiObjectType.Posizione, "Link", this.getLink());
            return 0;
        }
        /// <summary>
        /// Holds the link name of the parent element, not an ID. The editor routes through find,
        /// which fills it from the list selector.
        /// </summary>
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Elemento principale a cui si riferisce l'elemento tracciato")]
        [Category(catGenerale)]
        public string Elemento
        {
            get { return this.getVarS("Elemento"); }
            set { setVar("Elemento", value); }
        }
        [DisplayName("Tipo di elemento")]
        [Description("Tipo di elemento del tracciato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            // The first list entry, "Rettifilo", is passed to getCheckString as the fallback
            // value.
            get { return this.getCheckString("Tipo", _ListofElementiTracciato[0]); }
            set { setVar("Tipo", value); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Progressiva iniziale")]
        [Description("Progressiva iniziale dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double ProgIni
        {
            // There is no setter; add writes it through setVar.
            get { return getVarD("ProgIni"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'elemento rettifilo o curva")]
        [Category(catProgetto)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            // There is no setter; add and updateLunghezza write it through setVar.
            get { return getVarD("Lunghezza"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Raggio di curvatura")]
        [Description("Raggio di curvatura dell'elemento curva")]
        [Category(catProgetto)]
        public double Raggio
        {
            get { return getVarD("Raggio"); }
            set { setVar("Raggio", value); }
        }
        [DisplayName("Parametro A")]
        [Description("Parametro A della clotoide")]
        [Category(catProgetto)]
        public double A
        {
            get { return getVarD("A"); }
            set { setVar("A", value); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double xC
        {
            get { return getVarD("xC"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double yC
        {
            get { return getVarD("yC"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double alfaC
        {
            get { return getVarD("alfaC"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double xT1
        {
            get { return getVarD("xT1"); }
           
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double yT1
        {
            get { return getVarD("yT1"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double xT2
        {
            get { return getVarD("xT2"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public double yT2
        {
            get { return getVarD("yT2"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        public int Rettifilo
        {
            get { return getVarI("Rettifilo"); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertX
        {
            get { return this.getVarB("InvertX"); }
            set { this.setVar("InvertX", value); }
        }
        [Browsable(false)]
        [Category(catProgetto)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool InvertY
        {
            get { return this.getVarB("InvertY"); }
            set { this.setVar("InvertY", value); }
        }
        //-------------------
        public override void draw(csiDrawMode mode)
        //-------------------
        {
            // The draw object supplies the profile reference through getChildRif in drawmode 2.
            csiObject o = component.getDrawObject(mode.cadView);
            IEdsCADView cv = mode.cadView;
            csiEMTrasporto o_elem = getElemento();
            point3D[] Coords = null;
            if (o_elem != null) Coords = o_elem.loadCoords(mode.drawmode);
            // The piece draws on its own layer. The previous layer is saved here and restored
            // before returning, so later objects do not land on this one.
            string mylayer = getLayerName(mode);
            mode.cadView.addLayer(mylayer, csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(mylayer);
            // In drawmode 0 the view named "Planimetria" gets wide multilines, and any other view
            // gets thin lines in plain colours.
            if (mode.drawmode == 0)
            {
                if (this.Tipo.ToLower().Equals("rettifilo"))
                {
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        // The wide pen is reset to 0 right after the shape, so following objects
                        // do not inherit it.
                        cv.setPenWidth(20);
                        // Link and tooltip are set before the primitive starts, so the shape is
                        // tied to this object's type and ID.
                        cv.setLink(this.csiType(), this.ID);
                        cv.setTooltip(this.getTooltip(mode));
                        cv.multiline3DStart(csiColor.blue, "", 2);
                        cv.multiline3DAdd(this.xT1, this.yT1, 0);
                        cv.multiline3DAdd(this.xT2, this.yT2, 0);
                        cv.multiline3DEnd(false);
                        cv.setPenWidth(0);
                    }
                    else
                    {
                        cv.setColor(csiColor.blue);
                        cv.setLink(this.csiType(), this.ID);
                        cv.setTooltip(this.getTooltip(mode));
                        cv.addLine(this.xT1, this.yT1, this.xT2, this.yT2);
                        cv.setColor(csiColor.foreground);
                    }
                }
                else if (this.Tipo.ToLower().Equals("curva circolare"))
                {
                    double R = this.Raggio;
                    cerchio c = new cerchio(this.xC, this.yC, R);
                    double a1 = c.getAngle(new point2D(this.xT1, this.yT1));
                    double a2 = c.getAngle(new point2D(this.xT2, this.yT2));

                    // Uses the same arc bounds and swept angle as updateLunghezza, so drawing and
                    // length agree.
                    double a_min = Math.Min(a1, a2);
                    double a_max = Math.Max(a1, a2);
                    double Dang = a_max - a_min;
                    if (Dang > Math.PI)
                    {
                        double a = a_min;
                        a_min = a_max;
                        a_max = a;
                        Dang = 2 * Math.PI - Dang;
                    }
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        cv.setPenWidth(20);
                        cv.setLink(this.csiType(), this.ID);
                        cv.setTooltip(this.getTooltip(mode));
                        cv.multiline3DStart(csiColor.blue, "", 11);
                        // Eleven vertices over ten equal steps from a_min, e.g. Dang 0.8 gives
                        // steps of 0.08 rad, with the last vertex at a_min + 0.8.
                        for (int i = 1; i <= 11; i++)
                        {
                            double aa = a_min + (i - 1) * (Dang / 10);
                            double x1 = this.xC + R * Math.Cos(aa);
                            double y1 = this.yC + R * Math.Sin(aa);
                            cv.multiline3DAdd(x1, y1, 0);
                        }
                        cv.multiline3DEnd(false);
                        cv.setPenWidth(0);
                    }
                    else
                    {
                        cv.setColor(csiColor.red);
                        cv.setLink(this.csiType(), this.ID);
                        cv.setTooltip(this.getTooltip(mode));
                        cv.polyline3DStart(csiColor.blue, "", 11);
                        for (int i = 1; i <= 11; i++)
                        {
                            double aa = a_min + (i - 1) * (Dang / 10);
                            double x1 = this.xC + R * Math.Cos(aa);
                            double y1 = this.yC + R * Math.Sin(aa);
                            cv.polyline3DAdd(x1, y1, 0);
                        }
                        cv.polyline3DEnd(false);
                        cv.setColor(csiColor.foreground);
                    }
                }
                else if (this.Tipo.ToLower().Equals("clotoide"))
                {
                    Clotoide h = new Clotoide(this.A, this.Raggio);
                    int ni = 10;
                    // Ten intervals give eleven vertices. The angle step tau is the spiral's total
                    // tau over ten, so the vertices run from 0 to the full tau, e.g. 0.3 total
                    // gives steps of 0.03.
                    h.calc(ni);

                    cv.setColor(csiColor.fucsia);
                    SistemaRiferimento2D sr = new SistemaRiferimento2D(xT1, yT1, alfaC, false);
                    double Lc = h.getL();
                    double tau = h.getTau() / ni;
                    point2D P = new point2D(0, 0);
                    point2D Pb = new point2D(0, 0);
                    sr.Local2Global(P);
                    cv.setLink(this.csiType(), this.ID);
                    cv.setTooltip(this.getTooltip(mode));
                    if (mode.viewmodeName.Equals("Planimetria"))
                    {
                        cv.setPenWidth(20);
                        cv.multiline3DStart(csiColor.red, "", ni+1);
                        for (int jj = 1; jj <= ni+1; jj++)
                        {
                            double angloc = (jj - 1) * tau;
                            // The flip comes from InvertY here, whereas getPointByProg derives it
                            // from the preceding piece's type.
                            h.calc(angloc, ni, InvertY);
                            Pb.set(h.P);
                            sr.Local2Global(Pb);
                            cv.multiline3DAdd(Pb.x, Pb.y, 0);
                            P.set(Pb);
                        }
                        cv.multiline3DEnd(false);
                        cv.setPenWidth(0);
                    }
                    else
                    {
                        cv.polylineStart(csiColor.red, "", ni+1);
                        for (int jj = 1; jj <= ni+1; jj++)
                        {
                            double angloc = (jj - 1) * tau;
                            h.calc(angloc, ni, InvertY);
                            Pb.set(h.P);
                            sr.Local2Global(Pb);
                            cv.polylineAdd(Pb.x, Pb.y);
                            P.set(Pb);
                        }
                        cv.polylineEnd(false);
                    }
                    cv.setColor(csiColor.foreground);
                }

                // Linked positions are drawn while this piece's layer is still current, so they
                // share it.
                csiObject[] PosObjs = component.getObjects(csiObjectType.Posizione, "Link", this.getLink());
                //Draw posizioni
                if (!object.Equals(PosObjs, null))
                {
                    foreach (csiObject oo in PosObjs) oo.draw(mode);
                }
            }
            else if (mode.drawmode == 2)
            {
                // rif0 maps profile coordinates to the drawing: x = rif0.x + chainage × sc and y =
                // rif0.y + elevation × sc2. For example, rif0.x 0, sc 0.1 and chainage 250 give x
                // 25.
                csiRifInfo rif0 = o.getChildRif(o_elem);
                csiProfilo.ViewOption vo = (csiProfilo.ViewOption)mode.viewObjectOptions;
                point3D[] Coords2 = null;
                double prog, z, zzz;
                point3D p;
                List<point3D> ptlist = new List<point3D>();
                prog = this.ProgIni;
                csiObject[] objs = component.getObjects(csiObjectType.Posizione, "Link", this.getLink());
                if (objs != null && objs.Length > 0)
                {
                    // objs[0] is taken as the first linked position. When its chainage, rounded to
                    // two decimals, lies past ProgIni, a position at ProgIni is looked up on the
                    // parent so the line starts at the piece's start. Rounding makes 100.004 and
                    // 100.001 count as equal.
                    if (Math.Round((objs[0] as csiSezioneTracciato).Progressiva, 2) > Math.Round(this.ProgIni, 2))
                    {
                        csiSezioneTracciato pos = csiSezioneTracciato.find(component, this.getElemento().getLink(), this.ProgIni);
                        if (pos != null)
                        {
                            p = getPointByProg(pos.Progressiva, true);
                            z = this.getRif(p.x, p.y).z;
                            zzz = p.z;
                            ptlist.Add(new point3D(rif0.x + pos.Progressiva * rif0.sc, rif0.y + zzz * rif0.sc2));
                        }
                    }
                    // Each linked position adds one vertex at its own chainage, in the order
                    // getObjects returns them.
                    for (int jj = 1; jj <= objs.Length; jj++)
                    {
                        csiSezioneTracciato pos = (csiSezioneTracciato)objs[jj - 1];
                        p = getPointByProg(pos.Progressiva, true);
                        z = this.getRif(p.x, p.y).z;
                        zzz = p.z;
                        ptlist.Add(new point3D(rif0.x + pos.Progressiva * rif0.sc, rif0.y + zzz * rif0.sc2));
                    }
                }
                else
                {
                    // Without linked positions, the length is split into 5 steps and the loop adds
                    // 5 vertices. The end vertex is added after the loop, e.g. ProgIni 200 and
                    // length 100 give 200, 220, 240, 260, 280, 300.
                    int DD = 5;
                    double step = this.Lunghezza / DD;
                    for (int jj = 1; jj <= DD; jj++)
                    {
                        p = getPointByProg(prog, true);
                        z = this.getRif(p.x, p.y).z;
                        zzz = p.z;
                        ptlist.Add(new point3D(rif0.x + prog * rif0.sc, rif0.y + zzz * rif0.sc2));
                        prog += step;
                    }
                    p = getPointByProg(prog, true);
                    z = this.getRif(p.x, p.y).z;
                    zzz = p.z;
                    ptlist.Add(new point3D(rif0.x + prog * rif0.sc, rif0.y + zzz * rif0.sc2));
                }
               // The line is drawn only when the view option bFondoProgetto is set. Its colour and
               // pen style come from the options, and both are restored afterwards.
               if (vo.bFondoProgetto)
                {
                    csiColor oldcol = cv.getColor();
                    cv.setTooltip(this.getTooltip(mode));
                    cv.setLink(this.csiType(), this.ID);
                    if (!Object.Equals(vo, null))
                    {
                        cv.setColor(vo.colFP);
                        cv.setPenStyle(vo.psFP);
                    }
                    cv.polyline3DStart(csiColor.foreground, "VUOTO", ptlist.Count);
                    foreach (point3D pp in ptlist) cv.polyline3DAdd(pp.x, pp.y, pp.z);
                    cv.polyline3DEnd(false);
                    cv.setColor(oldcol);
                    cv.setPenStyle(PenStyle.solid);
                }

            }
            mode.cadView.changeLayer(oldLayer);
            return;

        }
        /// <summary>
        /// Titles are dictionary keys, so a base command with the same title would make Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> mc = base.getCommands();
            if (Object.Equals(mc, null)) mc = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommands.EDIT;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Proprietà";
            cmd.icon = csiIcons.EDIT;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            mc.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommands.UPDATE;
            cmd.cmd_cad = (int)csiCommands.EDIT;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Aggiorna";
            cmd.icon = 1087;
            cmd.bCADView = true;
            cmd.bDataEditView = true;
            mc.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // The command number is the count at this moment plus one, so it depends on how many
            // base commands exist, e.g. 3 base commands plus the two above give 6.
            cmd.cmd = mc.Count + 1;
            cmd.bRefreshView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1055;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.title = "Calcolo clotoide";
            mc.Add(cmd.title, cmd);
            return mc;
        }
        //---------------
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        //---------------
        {
            // The action number is mapped back to a title by rebuilding the same list, and this
            // works only because getCommands numbers commands the same way each time.
            string key = component.getCommandKey(this.getCommands(), action);
            if (key.Equals("Calcolo clotoide"))
            {
                // The values of A and Raggio are copied into the calculator object before its
                // editor opens. When no calculator exists, nothing opens, but the action still
                // counts as handled.
                csiCalcClotoide o_calc = (csiCalcClotoide)component.getObject(3296, 1);
                if (o_calc != null)
                {
                    o_calc.A = this.A;
                    o_calc.R = this.Raggio;
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.cmd = (int)csiCommands.EDIT;
                    cmd.ot_type = o_calc.csiType();
                    component.handleCommand(cmd);
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Fills a new data row with defaults and the given values, then places it. ProgIni and
        /// Lunghezza are set through setVar because their properties have no setter.
        /// </summary>
        public static csiElementoTracciato add(csiComponent component, string Elemento, string Tipo, double ProgIni, double Lunghezza, double Raggio, csiObject beforeOfObj)
        {
            csiElementoTracciato elem = new csiElementoTracciato(component);
            elem.createDataRow();
            elem.setDefault();
            elem.Elemento = Elemento;
            elem.Tipo = Tipo;
            elem.setVar("ProgIni", ProgIni);
            elem.setVar("Lunghezza", Lunghezza);
            elem.Raggio = Raggio;
            if (beforeOfObj == null)
            {
                // Pos is first set to 100000 so that getPrevious, which filters on a lower Pos,
                // finds the last existing piece of the same parent. The new piece gets its Pos
                // plus 5, or 1 when none exists, e.g. last Pos 11 gives 16.
                elem.setVar("Pos", 100000);
                csiElementoTracciato e_pre = elem.getPrevious();
                if (e_pre != null) elem.setVar("Pos", e_pre.Pos + 5);
                else elem.setVar("Pos", 1);
                component.addNewObject(elem);
            }
            else component.insertNewObjectBefore(elem, beforeOfObj);
            return elem;
        }
        //---------------
        private class objStringConverter : StringConverter
        //---------------
        {
            //---------------
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            //---------------
            {
                return true;
            }
            //---------------
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            //---------------
            {
                return true;
            }
            //---------------
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            //---------------
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new StandardValuesCollection(_ListofElementiTracciato);
                else return null;
            }
        }
        /// <summary>
        /// Index order matters: 0 is the straight and the Tipo fallback, 1 is the curve, and 2 is
        /// the spiral, as getTooltip and getInfo read them.
        /// </summary>
        public static string[] _ListofElementiTracciato = { "Rettifilo", "Curva circolare", "Clotoide" };

        /// <summary>
        /// The letter prefixes order the categories, because the property grid sorts category names
        /// alphabetically.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catGeometria = "G) Geometria";
        const string catProgetto = "P) Progetto";
        //---------------
    }
    //---------------
}
