/*
 * Places a point element relative to a room object, which is looked up by the name in Vano among
 * objects of type code 407. X is a distance along the room's outline and Z a height, while Xe/Ye
 * are the plan coordinates that getShape2D and getShape3D compute from X and write back.
 * setLocation and moveLocation turn clicks and drags into these values, either directly in a room
 * view or after removing the room's offset in a view of a type-400 object. getCommands and
 * ExecuteAction provide steps along the outline and in Z, 90-degree rotations and a Y alignment
 * cycle, each followed by a redraw. A change-property listener keeps Vano in step when a room is
 * renamed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection.Emit;

using selbeZa;
using selbeZa.core;

namespace selbeZa
{
    public class csiElementoPuntoVano : csiBuildingElement
    {
        /// <summary>
        /// The component-and-index constructor always calls init, the three-argument one only when
        /// bInit is true, and the component-only one never does.
        /// </summary>
        public csiElementoPuntoVano(csiComponent component) : base(component) { }
		public csiElementoPuntoVano(csiComponent component, int index) : base(component, index) 
        {
        	init();
        }
        public csiElementoPuntoVano(csiComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit) init();
        }
        /// <summary>
        /// Name of the owning room. When csiEdificio._ListofVani is loaded, the value is read
        /// through getCheckString with the list's first entry as its second argument; otherwise the
        /// stored text is returned as is. The property grid offers the same list through
        /// objStringConverter.
        /// </summary>
        [Category("B) Posizione"), TypeConverterAttribute(typeof(objStringConverter))]
        [Description("Vano"), RefKey(2, "Vano." + "Nome")]
        public string Vano
        {
            get
            {
                if (csiEdificio._ListofVani != null) return getCheckString("Vano", csiEdificio._ListofVani[0]); else return getVarS("Vano");
            }
            set { setVar("Vano", value); }
        }
        /// <summary>
        /// Gives the property grid a fixed drop-down: standard values are supported and exclusive,
        /// so only listed entries can be picked. For the Vano property they come from
        /// csiEdificio._ListofVani; any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("Vano"))
                {
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofVani);
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// Recomputed on every read from the room: "(non assegnato)" when there is no room,
        /// otherwise Unita and Tipo joined by a dot, written through setVarS.
        /// </summary>
        [Category("B) Posizione"), Description("Ambiente")]
        public string Ambiente
        {
            get
            {
                csiVano vano = getVano();
                if (vano == null)
                {
                    return setVarS("Ambiente", "(non assegnato)");
                }
                else
                {
                    return setVarS("Ambiente", vano.Unita + "." + vano.Tipo);
                }
            }
        }

        /// <summary>
        /// Plan coordinates cached by getShape2D/getShape3D from X. They are only as current as the
        /// last shape build, and getBasePoint, moveLocation and the move commands read them.
        /// </summary>
        [Browsable(false)]
        public double Xe
        {
            get
            {
                return getVarD("Xe");
            }
        }
        [Browsable(false)]
        public double Ye
        {
            get
            {
                return getVarD("Ye");
            }
        }
		public override void init()
		{
			base.init();
            csiEdificio.checkVani(component);
		}
        public override void setDefault()
        {
            base.setDefault();
        }
        public override int csiParent()
        {
            return 407;
        }
        /// <summary>
        /// The parent link matches the Vano property against the parent's Nome, the same pair
        /// getVano uses for its lookup.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Vano", "Nome" };
        }
        public override int getIcon(int mode)
        {
            return 1024;
        }
        public override point3D getAbsPoint()
        {
            // The absolute position is the base point (Xe, Ye, Z) plus the room's absolute point,
            // or plus the origin when no room is found. getBasePoint builds a new point3D on each
            // call, so adding to it leaves Xe/Ye untouched.
            point3D pto = getBasePoint();
            csiVano vano = getVano();
            point3D ptoVano = object.Equals(vano, null) ? new point3D(0, 0, 0) : vano.getAbsPoint();
            pto.x += ptoVano.x;
            pto.y += ptoVano.y;
            pto.z += ptoVano.z;
            return pto;
        }
        public override void copyFrom(csiObject csiObj)
        {
                base.copyFrom(csiObj);

                // The copy keeps the source's room, and its X is set to its value after
                // base.copyFrom minus 50, so 120 becomes 70.
                csiElementoPuntoVano oi = (csiElementoPuntoVano)csiObj;
                Vano = oi.Vano;
                setVar("X", getX() - 50);
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // In verify mode the base check decides. Otherwise insert fails on a Nome already used
            // by this type, and any mode fails on an empty Nome; the duplicate test runs first, so
            // an empty name that is already in use reports the duplicate.
            if (mode == checkMode.verify)
            {
                return base.getCheck(mode);
            }
            else
            {
                if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                else
                if (Nome.Equals("")) 
                        return csiCheck.getFalse("Nome non assegnato");
                    else
                        return csiCheck.getTrue();
            }
        }
        public override void redraw(csiDrawMode mode)
        {
            // The element does not draw itself here: redrawing goes to its parent object, and
            // nothing happens when there is no parent.
            csiObject parentobj = getParent();
            if (!object.Equals(parentobj, null)) parentobj.redraw(mode);
        }
       
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // When the drawing object has type code 407 it is the room itself, and getCoordVano
            // converts the click directly. drawmode 2 stores X, Y and Z, drawmode 0 only X and Y,
            // and other modes change nothing.
            csiObject drawobject = component.getDrawObject(mode.cadView);
            if (drawobject.csiType() == 407)
            {
                csiVano vano = (csiVano)drawobject;
                if (mode.drawmode == 2)
                {
                    point3D pp = vano.getCoordVano(mode, X, Y);
                    setVar("X", pp.x);
                    setVar("Y", pp.y);
                    setVar("Z", pp.z);
                }
                else
                if (mode.drawmode == 0)
                {
                    point3D pp = vano.getCoordVano(mode, X, Y);
                    setVar("X", pp.x);
                    setVar("Y", pp.y);
                }
            }
            else
            if (drawobject.csiType() == 400)
            {
                // When drawing a type-400 object (used as csiPiano), the click is first moved into
                // the room's frame by subtracting the room's reference offset, so a click at X 15
                // with rif.x 10 reaches getCoordVano as 5. Without a room the call returns false;
                // every other path returns true.
                csiPiano piano = (csiPiano)drawobject;
                csiVano vano = getVano();
                if (object.Equals(vano, null)) return false;
                if (mode.drawmode == 2)
                {
                    csiRifInfo rif = vano.getRif(piano);
                    X -= rif.x;
                    Y -= rif.y;
                    point3D pp = vano.getCoordVano(mode, X, Y);
                    setVar("X", pp.x);
                    setVar("Y", pp.y);
                    setVar("Z", pp.z);
                }
                else
                if (mode.drawmode == 0)
                {
                    csiRifInfo rif = vano.getRif(piano);
                    X -= rif.x;
                    Y -= rif.y;
                    point3D pp = vano.getCoordVano(mode, X, Y);
                    setVar("X", pp.x);
                    setVar("Y", pp.y);
                }

            }
            return true;
        }
        /// <summary>
        /// Shared by all instances: the step sizes used by the outline and height move commands.
        /// </summary>
        public static double stepH = 10;
        public static double stepV = 10;
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            csiObject drawobject = component.getDrawObject(mode.cadView);
            // In the room's own drawmode 2 view a horizontal drag changes the outline distance X
            // and a vertical drag changes Z. In plan, the cached Xe/Ye are shifted by the drag,
            // put back into the room's frame by adding its X/Y, and converted to new X/Y by
            // getCoordVano.
            if (drawobject.csiType() == 407)
            {
                csiVano vano = (csiVano)drawobject;
                if (mode.drawmode == 2)
                {
                    setVar("X", getX() + dx);
                    setVar("Z", getZ() + dy);
                }
                else
                if (mode.drawmode == 0)
                {
                    point3D basepoint = new point3D(getVarD("Xe"), getVarD("Ye"), 0);
                    point3D newpoint = new point3D(basepoint.x + dx, basepoint.y + dy, 0);
                    point3D pp = vano.getCoordVano(mode, vano.getX()+newpoint.x, vano.getY() + newpoint.y);
                    setVar("X", pp.x);
                    setVar("Y", pp.y);
                }
            }
            // For a type-400 drawing only plan drags act: instead of setting X/Y here, they pass
            // the old and shifted base points to OnChangeBasePoint.
            if (drawobject.csiType() == 400)
            {
                if (mode.drawmode == 0)
                {
                    point3D basepoint = new point3D(getVarD("Xe"), getVarD("Ye"), 0);
                    point3D newpoint = new point3D(basepoint.x + dx, basepoint.y + dy, 0);
                    OnChangeBasePoint(mode, basepoint, newpoint);
                }
            }
            
        }
        /// <summary>
        /// Without an explicit parent the object being drawn becomes the parent, and its Nome
        /// becomes the new element's Vano. The request is attached to the new object before the
        /// command with code 8 is handled, and a non-null result from handleCommand means failure.
        /// </summary>
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            csiObject drawobject = component.getDrawObject(req.cadview);
            if (object.Equals(req.objParent, null)) req.objParent = drawobject;
            csiActionCommand cmd;

            cmd = new csiActionCommand();
            cmd.cmd = 8;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.csiObj.setVar("Vano", req.objParent.getVarS("Nome"));

            cmd.ot_type = csiType();
            cmd.component = component;
            cmd.csiObj.setNewGraphRequest(req);

            if (!object.Equals(component.handleCommand(cmd), null))
                return false;
            else
                return true;
        }
        public override point3D getBasePoint()
        {
            return new point3D(Xe, Ye, getZ());
        }
        /// <summary>
        /// Hooks for subclasses: here the point is returned unchanged, and the rotation argument is
        /// ignored in favour of the stored rotation.
        /// </summary>
        public virtual point3D getApplicationXY(point3D pto)
        {
            return pto;
        }
        public virtual double getApplicationRotZ(double gRotZ)
        {
            return getRotZ();
        }
		// metodi grafici
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Returns null when there is no tipologia.
            csiTipologia tipologia = getTipologia();
            if (object.Equals(tipologia, null)) return null;
            csiShape2D shape2D = new csiShape2D(this);
            string block = "";
            string blockExtra = "";
            bool disepla = false;
            double zoomBlock = 0;
            
            point3D pto;
            // With block empty, the element is drawn as a solid rectangle of the shape's length by
            // width in metres.
            if (block.Equals("") || block.Equals("(non assegnato)"))
            {
                shape2D.setRectangle("SOLIDO", csiColor.foreground,
                    tipologia.Forma2D.getLunghezza(uSdM_L.m), tipologia.Forma2D.getLarghezza(uSdM_L.m), blockExtra);
            }
            else
            {
                double Sx = 1;
                double Sy = 1;
                if (mode.drawmode == 0)
                {
                    if (!disepla)
                    {
                        if (tipologia.Forma2D.Tipo.StartsWith("Rettangolare"))
                        {
                            Sx = tipologia.Forma2D.getLunghezza(uSdM_L.m);
                            Sy = tipologia.Forma2D.getLarghezza(uSdM_L.m);
                        }
                        else
                        if (tipologia.Forma2D.Tipo.StartsWith("Circolare"))
                            Sx = Sx = tipologia.Forma2D.getDiametro(uSdM_L.m);
                    }
                    else
                    {
                        if (zoomBlock > 0)
                        {
                            Sx = Sx / zoomBlock;
                            Sy = Sy / zoomBlock;
                        }
                    }
                }
                string BlockPath = component.getBlocksPath() + block;
                shape2D.setBlock(BlockPath, Sx, Sy, 0, blockExtra);
            }
            // X is taken as a progressive along the room outline: the room goes to getPointByProg
            // as a multi-line, and the resulting plan point is cached in Xe/Ye and used to place
            // the shape. Without a room the raw X/Y are used.
            pto = new point3D(getX(), getY(), getZ());
            csiVano vano = getVano();
            if (!object.Equals(vano, null))
            {                
                pto = getApplicationXY(pto);
                pto = csiRappresentazioneMultiLinea.getPointByProg(vano, pto.x, false);
                setVar("Xe", pto.x);
                setVar("Ye", pto.y);
            }
            shape2D.setTooltip(getTooltip(mode));
            shape2D.setLink(csiType(), ID);

            if (!(getRotZ() == 0)) shape2D.rotate(getRotZ());
            // The shape is only translated when rif is given; with a null rif it stays at its
            // local origin after rotation.
            if (!object.Equals(rif, null)) shape2D.translate(rif.x + pto.x, rif.y + pto.y);
            return shape2D;
        }
        /// <summary>
        /// Stores the tipologia in _tipologia, which getB/getH/getD/getL then reuse; a missing or
        /// unnamed tipologia gives no shape.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
			_tipologia=getTipologia();
            if (object.Equals(_tipologia, null) || _tipologia.Nome.Equals("")) return null;
            csiShape3D shape3D = new csiShape3D();

            // The shape depends on Forma2D.Tipo. Rettangolare is a B by H box of height L and
            // Circolare a circle of radius D/2, while Polilinea and Poligono extrude the
            // tipologia's own outline and Ovoidale extrudes an outline computed from D. A type
            // that matches none of these builds no geometry but is still tooltipped and
            // positioned.
            if (_tipologia.Forma2D.Tipo.Equals("Rettangolare"))
                shape3D.makeBoxXY(getB(), getH(), getL());
            else
            if (_tipologia.Forma2D.Tipo.StartsWith("Circolare"))
                shape3D.makeCircleXY(getD() / 2, getL());
            else
            if (_tipologia.Forma2D.Tipo.Equals("Polilinea"))
            {
                point3D[] points = _tipologia.loadCoords(0);
                if (object.Equals(points, null))
                    return null;
                shape3D.makePolylineXY(points, getL(), false, false, false);
            }
            else
            if (_tipologia.Forma2D.Tipo.Equals("Poligono"))
            {
                point3D[] points = _tipologia.loadCoords(0);
                if (object.Equals(points, null))
                    return null;
                shape3D.makePolylineXY(points, getL(), false, false, false);
            }
            else
            if (_tipologia.Forma2D.Tipo.Equals("Ovoidale"))
            {
                point3D[] points = core.shapes.calcCoordsOvoidale(getD());
                shape3D.makePolylineXY(points, getL(), true, false, false);                
            }
            shape3D.setTooltip(getTooltip(mode));
            shape3D.setLink(csiType(), ID);
            point3D pto = new point3D(getX(), getY(), getZ());
            csiVano vano = getVano();
            if (!object.Equals(vano, null))
            {
                pto = getApplicationXY(pto);
                pto = csiRappresentazioneMultiLinea.getPointByProg(vano, pto.x, false);
                setVar("Xe", pto.x);
                setVar("Ye", pto.y);

                // When the view draws an object of another type, the element's own Z replaces the
                // z of the outline point; only a view of this same type keeps that z.
                if (!(component.getDrawObject(mode.cadView).csiType().Equals(csiType())))
                    pto.z = getZ();
            }
            if (!(getRotZ() == 0)) shape3D.rotateZ(getRotZ());
            // rif is used without a null check, so callers must supply one; draw passes the getRif
            // of the drawing object.
            shape3D.translate(rif.x + pto.x, rif.y + pto.y, rif.z + pto.z);           
            return shape3D;

        }
        public override void draw(csiDrawMode mode)
        {
            // Disabled elements draw nothing. Drawing happens on a layer named after objectName,
            // and the previous layer is restored afterwards; drawmodes other than 0 and 1 draw
            // nothing.
            if (Disabilitato) return;
            csiObject drawobject = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string curlayer = mode.cadView.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(drawobject);
                csiShape2D shape = getShape2D(mode, rif);
                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else
            {
                if (mode.drawmode == 1)
                {
                    
                        csiShape3D shape;
                        csiRifInfo rif = getRif(drawobject);
                        // When the view is not of a room (type 407) and a room exists, rif.z is
                        // replaced by the z of the room's child reference.
                        if (!(drawobject.csiType() == 407))
                        {
                            csiVano vano = getVano();
                            if (vano != null)
                                rif.z = vano.getChildRif().z;
                        }
                        shape = getShape3D(mode, rif);
                        if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView);
                    
                }
            }
            mode.cadView.changeLayer(curlayer);
        }
        public csiVano getVano()
        {
            // Looks the room up among objects of type csiParent() whose Nome equals Vano; the
            // result is null when no room has that name.
            return (csiVano)component.getObject(csiParent(), "Nome", Vano);
        }
        /// <summary>
        /// Each size getter loads the tipologia on first use and reads a Forma2D size in metres;
        /// getL reads the same length as getB.
        /// </summary>
        public virtual double getB()
        {
            if (object.Equals(_tipologia, null)) _tipologia=getTipologia();
            return _tipologia.Forma2D.getLunghezza(uSdM_L.m);
        }
        public virtual double getH()
        {
            if (object.Equals(_tipologia, null)) _tipologia = getTipologia();
            return _tipologia.Forma2D.getLarghezza(uSdM_L.m);
        }
        public virtual double getD()
        {
            if (object.Equals(_tipologia, null)) _tipologia = getTipologia();
            return _tipologia.Forma2D.getDiametro(uSdM_L.m);
        }
        public virtual double getL()
        {
            if (object.Equals(_tipologia, null)) _tipologia = getTipologia();
            return _tipologia.Forma2D.getLunghezza(uSdM_L.m);
        }
        
		#region commands
        public double getXRel()
        {
            double dist = 0;
            csiVano vano = (csiVano)csiObjectLink.getCsiObject(component, parent);
            if (object.Equals(vano, null))
                return dist;
            return Math.Round(dist, 2);
        }
        public string getNomePiano()
        {
            csiVano vano = getVano();
            // Without a room the floor name is an empty string.
            if (vano != null)  return vano.Piano;
            return "";           
        }
		/// <summary>
		/// Appends eight commands after the base ones, numbered in this order from the current
		/// count plus one. ExecuteAction finds them by title, so the titles here and the tests
		/// there must stay in step. The rotation and flip entries carry no ot_type or objID.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null)) commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;

            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 138;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta avanti sul perimetro (senso orario)";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;

            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 137;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta indietro sul perimetro (senso orario)";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;

            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 443;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Allinea";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;

            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 169;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta in alto (lungo Z)";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;

            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = 170;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta in basso (lungo Z)";
            commands.Add(cmd.title, cmd);

          

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1079;
            cmd.bCADView = true;
            cmd.title = "Ruota antiorario";
            cmd.bRefreshView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1215;
            cmd.bCADView = true;
            cmd.title = "Ruota orario";
            cmd.bRefreshView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1216;
            cmd.bCADView = true;
            cmd.title = "Ribalta";
            cmd.bRefreshView = false;
            commands.Add(cmd.title, cmd);

            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Move titles are matched with Contains, the rest with Equals.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("Sposta avanti"))
            {
                csiVano vano = getVano();
                // X grows by stepH and wraps to 0 once it passes the room perimeter: with a
                // perimeter of 35 and stepH 10, X 30 becomes 40 and then 0.
                setVar("X", getX() + stepH);
                if (!object.Equals(vano, null) && getX() > vano.getPerimetro()) setVar("X", 0);
                // Xe/Ye are read before and after the redraw, so OnChangeBasePoint sees any base
                // point rewritten while the shapes were rebuilt. In the "Pareti" view mode the
                // drawing object is redrawn; otherwise redraw goes to the parent.
                point3D baseo = new point3D(Xe, Ye);
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    IEdsCADView cadview = (IEdsCADView)sender;
                    csiObject drawobject = component.getDrawObject(cadview);
                    csiDrawMode mode = cadview.getCsiDrawMode();
                    if (!mode.viewmodeName.Equals("Pareti"))
                        redraw(mode);
                    else
                        drawobject.redraw(mode);

                    point3D baseoN = new point3D(Xe, Ye);
                    OnChangeBasePoint(mode, baseo, baseoN);
                }
                return true;
            }
            else
                if (key.Contains("Sposta indietro"))
                {
                    // Moving back clamps at 0: X 7 with stepH 10 becomes 0, not -3.
                    if (getX() >= stepH)
                        setVar("X", getX() - stepH);
                    else
                        setVar("X", 0);
                    point3D baseo = new point3D(Xe, Ye);
                    if (sender.GetType().Name.Equals("edsCADView"))
                    {
                        IEdsCADView cadview = (IEdsCADView)sender;
                        csiObject drawobject = component.getDrawObject(cadview);
                        csiDrawMode mode = cadview.getCsiDrawMode();
                        if (!mode.viewmodeName.Equals("Pareti"))
                            redraw(mode);
                        else
                            drawobject.redraw(mode);

                        point3D baseoN = new point3D(Xe, Ye);
                        OnChangeBasePoint(mode, baseo, baseoN);
                    }
                    return true;
                }
                else
                if (key.Contains("Sposta in alto"))
                {
                    // Raising adds stepV with no upper limit.
                    setVar("Z", getZ() + stepV);
                    if (sender.GetType().Name.Equals("edsCADView"))
                    {
                        csiObject drawobject = component.getDrawObject((IEdsCADView)sender);
                        drawobject.redraw(((IEdsCADView)sender).getCsiDrawMode());
                    }
                    return true;
                }
                else
                    if (key.Contains("Sposta in basso"))
                    {
                        // Lowering only happens when Z is at least stepV, so Z 5 stays 5 rather
                        // than becoming 0; the command still reports true.
                        if (getZ() >= stepV)
                        {
                            setVar("Z", getZ() - stepV);
                            if (sender.GetType().Name.Equals("edsCADView"))
                            {
                                csiObject drawobject = component.getDrawObject((IEdsCADView)sender);
                                drawobject.redraw(((IEdsCADView)sender).getCsiDrawMode());
                            }
                        }
                        return true;
                    }
                    else
                        if (key.Equals("Ruota antiorario"))
                    {
                        // Each rotation changes RotZ by 90 degrees and redraws the drawing object.
                        // Unlike the moves, these branches, "Ribalta" and "Allinea" go on to the
                        // base ExecuteAction after acting.
                        setVar("RotZ", getRotZ() + 90);
                        if (sender.GetType().Name.Equals("edsCADView"))
                        {
                            csiObject drawobject = component.getDrawObject((IEdsCADView)sender);
                            drawobject.redraw(((IEdsCADView)sender).getCsiDrawMode());
                        }
                    }
                    else
                        if (key.Equals("Ruota orario"))
                    {
                        setVar("RotZ", getRotZ() - 90);
                        if (sender.GetType().Name.Equals("edsCADView"))
                        {
                            csiObject drawobject = component.getDrawObject((IEdsCADView)sender);
                            drawobject.redraw(((IEdsCADView)sender).getCsiDrawMode());
                        }
                    }
                    else
                        if (key.Equals("Ribalta"))
                    {
                        // Ribalta only redraws; no stored value changes in this branch.
                        if (sender.GetType().Name.Equals("edsCADView"))
                        {
                           
                            redraw(((IEdsCADView)sender).getCsiDrawMode());
                        }
                    }
                    else
                        if (key.Equals("Allinea")) {
                                // Allinea cycles Y through 0, B and -B, where B is the shape
                                // length in metres. Any other Y is first reset to 0 and then
                                // advanced, so with B 2 a Y of 5 becomes 2, 2 becomes -2 and -2
                                // becomes 0.
                                csiTipologia t = getTipologia();
                                if (!object.Equals(t, null))
                                {
                                    double B = t.Forma2D.getLunghezza(uSdM_L.m);
                                    if (!(getY() == 0) && !(getY() == B) && !(getY() == -B))
                                        setVar("Y", 0);
                                    if (getY() == 0)
                                        setVar("Y", B);
                                    else
                                        if (getY() == B)
                                            setVar("Y", -B);
                                        else
                                            if (getY() == -B)
                                                setVar("Y", 0);

                                    if (sender.GetType().Name.Equals("edsCADView"))
                                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                                }
                        }
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
		#endregion commands
		
		#region events
        public override List<csiObjectEvent> getListener()
        {
            List<csiObjectEvent> ret = base.getListener();
            // Subscribes to changes of the Nome property on objects of type 407, the kind of
            // object Vano refers to.
            ret.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 407, "Nome"));

            return ret;
        }
        public override void onEvent(csiObjectEvent objEvent)
        {
            if (objEvent.type == event_type.changeProperty)
            {
                if (objEvent.ot_type_event == 407)
                {
                    // When a room is renamed from the name held in Vano, Vano takes the new name
                    // so getVano keeps finding it; changeProperty events from other types go to
                    // the base handler.
                    if (objEvent.name.Equals("Nome"))
                        if (objEvent.oldValue.Equals(Vano))
                            Vano = objEvent.newValue;
                }
                else
                    base.onEvent(objEvent);
            }
        }
        #endregion events
    }
}
