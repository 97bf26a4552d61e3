/*
 * Represents a beam placed on a floor (Piano). Its two plan endpoints, X,Y and X2,Y2, fix its
 * direction and length, and its section comes from a Tipologia whose Forma2D supplies the cross
 * dimensions. Geometry methods derive the rotation, the four plan corners shifted by the chosen
 * alignment, and the 3D solid raised by the floor height minus the section depth. draw picks the
 * 2D, 3D or Forest rendering and skips unchanged beams when only modified objects are redrawn;
 * setting AllineamentoSezione marks the beam for redraw. A new beam starts as a copy of the
 * component's type-403 object and is created through an add-object command bound to its parent
 * floor.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiTrave : csiBuildingElement 
    {
        #region primitive
        /// <summary>
        /// This constructor skips init; the indexed one always runs it, and the three-argument one
        /// runs it only when bInit is true.
        /// </summary>
        public csiTrave(csiComponent component)
            :base(component,0)
        {
        }

        public csiTrave(csiComponent component, int index)
         : base(component, index)
        {
            init();
        }

        public csiTrave(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        /// <summary>
        /// Copies floor and endpoints from the object the component returns for this type, then
        /// takes the next free name. copyFrom casts that object to csiTrave, so it has to be one.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
      
        public override void init()
        {
            base.init();
            // csiEdificio.checkPiani runs on every initialised beam, after the base init.
            csiEdificio.checkPiani(component);
        }

        #endregion

        #region csiObject method
        public static string[] _ListofTipoPosizione = { "estradossata", "a spessore", "intradossata" };

        public override string objectName()
        { return "Trave"; }
        public override string objectListName()
        { return "Travi"; }
        public override int csiType()
        { return 403; }
        /// <summary>
        /// Parent type 400 is the floor. csiParentRelation pairs this beam's Piano field with the
        /// floor's Nome, which is the same match getPiano uses.
        /// </summary>
        public override int csiParent()
        { return 400; }
        public override string[] csiParentRelation()
        { return new string[] { "Piano", "Nome" }; }
        public override string[] getSubLayers()
        { return new string[] { "Tipologia" }; }
        public override int getIcon(int mode)
        { return 544; }
        /// <summary>
        /// Without a Tipologia the length defaults to 30.0; otherwise it is the section's Forma2D
        /// length in metres. The result is {1, length, 0}.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            double lunghezza = 30.0;
            csiTipologia tipologia = getTipologia();
            if (!object.Equals(tipologia, null))
                lunghezza = tipologia.Forma2D.getLunghezza(uSdM_L.m);
            return new double[] { 1, lunghezza, 0 };
        }
        public override void copyFrom(csiObject csiObj)
        {
            // Only Piano and the four endpoint coordinates are copied here, beyond whatever the
            // base copies.
            base.copyFrom(csiObj);
            csiTrave  p = (csiTrave)csiObj;
            this.Piano = p.Piano;
            this.X=p.X;
            this.Y =p.Y;
            this.X2 =p.X2;
            this.Y2 =p.Y2;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            csiTipologia t = getTipologia();
            // Result is the name, a line break, the section's Forma2D type (empty without a
            // Tipologia), then width x height with up to two decimals, e.g. "0.3x0.5".
            return Nome + "\r\n"+ (object.Equals(t, null) ? "" : t.Forma2D.Tipo) + " " + Larghezza.ToString("0.##") + "x" + H.ToString("0.##");
        }
        public override csiRifInfo getRif()
        {
            // Uses the floor's child reference when the floor exists, so the beam is placed
            // relative to it; otherwise it falls back to the base reference.
            csiPiano piano = getPiano();
            if (piano != null)
                return getPiano().getChildRif();
            return base.getRif();
        }
        public override bool checkSection(csiSection section)
        {
            // True when the beam is perpendicular to the section: the angle difference must have
            // |cos| below 0.001, i.e. lie within about 0.06° of ±90°. Example: beam rotZ 0 and
            // section rotZ π/2 give cos ≈ 0, so true, while parallel directions give |cos| = 1, so
            // false.
            double angle = Math.Abs(this.getRotZ() - section.rotZ);
            return (Math.Abs(Math.Cos(angle)) < 0.001);
        }
        public override point3D[] loadCoords(int drawmode)
        {
            // Builds the beam's plan outline: a rectangle as long as the endpoint distance and as
            // deep as the section, laid along local x, shifted across by the alignment, then
            // rotated by rotZ and moved to getPoint(0). Example: length 5, depth 0.3 and alignment
            // 'c' give local corners (0,−0.15), (5,−0.15), (5,0.15) and (0,0.15).
            double lunghezza = Math.Sqrt(Math.Pow(getX2(drawmode) - getX(drawmode), 2) + Math.Pow(getY2(drawmode) - getY(drawmode), 2));
            csiTipologia t = getTipologia();
            double altezza = object.Equals(t, null) ? 0 : t.Forma2D.getLunghezza(uSdM_L.m);
            // A missing Tipologia, or a zero Forma2D length, falls back to a depth of 0.4.
            if (altezza == 0)
                altezza = 0.4;
            double rotZ = getRotZ();
            // x stays 0. y is the across offset, chosen from the alignment's first letter: 'c'
            // centres the rectangle on the axis, 'd' puts it all on the negative side, 's' on the
            // positive side, and any other letter keeps 0.
            double x = 0;
            double y = 0;

            //Allineamento elemento
            if (AllineamentoSezione[0] == 'c')
            {
                y = -altezza / 2;
            }
            else if (AllineamentoSezione[0] == 'd')
            {
                y = -altezza;
            }
            else if (AllineamentoSezione[0] == 's')
            {
                y = 0;
            }
            point3D pt=getPoint(0);
            point3D[] pts = new point3D[4];
            pts[0] = geometry.trasformCoords(pt, rotZ, new point3D(x, y, 0));
            pts[1] = geometry.trasformCoords(pt, rotZ, new point3D(x + lunghezza, y, 0));
            pts[2] = geometry.trasformCoords(pt, rotZ, new point3D(x + lunghezza, y + altezza, 0));
            pts[3] = geometry.trasformCoords(pt, rotZ, new point3D(x, y + altezza, 0));
    
            return pts;

        }

        public override double getRotZ()
        {
            // Angle of the line from (X,Y) to (X2,Y2), in radians from −π to π; e.g. (0,0) to
            // (3,3) gives π/4. When X2 equals X the result is ±π/2 by the sign of Y2 − Y, and a
            // zero-length beam gives π/2.
            if (X2 - X != 0)
                return Math.Atan2(Y2 - Y, X2 - X);
            else
                return (Y2 - Y < 0) ? -Math.PI / 2 : Math.PI / 2;
        }

        public virtual double getlarghezza(uSdM_L u)
        {
            // Larghezza is in metres: cm multiplies by 100 (0.3 → 30), and every other unit gets
            // the metre value unchanged.
            return (u == uSdM_L.cm) ? Larghezza * 100 : Larghezza;
        }

        public csiPiano getPiano()
        {
            // The floor is looked up by a Nome equal to this beam's Piano, and the cast assumes
            // type-400 objects are csiPiano.
            return(csiPiano)component.getObject(csiParent(), "Nome", Piano);
        }

        /// <summary>
        /// relativo al piano orizzontale
        /// </summary>
        /// <returns>rotx o pendenza y x,  roty o pendenza x  in radianti</returns>
        public double[] calcInclinazioni()
        {
            // Passes only the plan rotation, with both other arguments set to zero.
            double[] angle = geometry.calcInclinazioniPianoInclinato(getRotZ(), 0, 0);
            return angle;
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, csiRifInfo rif)
        {
            // The 2D outline is built entirely by csiRappresentazioneArea from this beam.
            csiShape2D shape=csiRappresentazioneArea.getShape2D(this, drawmode, rif);
            return shape;
        }

        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            csiPiano piano = getPiano();
            csiTipologia tipologia = getTipologia();
            // Returns null without a Tipologia or a floor. The section shape is rotated about its
            // own origin before it is translated, and it is translated only when rif is given.
            if (object.Equals(tipologia, null) || object.Equals(piano, null))
                return null;

            double h = tipologia.Forma2D.getLarghezza(uSdM_L.m);
            double lunghezza = getLunghezza(mode.drawmode);

            // The vertical offset is floor height minus section depth, taken from Forma2D's width:
            // a floor h of 3.0 and a depth of 0.5 place the shape at z + 2.5.
            double h_trave_t = piano.h - h;
            csiShape3D shape = tipologia.getShape3D(mode,null);
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);

            if (getRotZ() != 0)
                shape.rotateZ(getRotZ());
            if (!object.Equals(rif, null))
                shape.translate(rif.x + getX(0), rif.y + getY(0), rif.z + getZ(0) + h_trave_t);


            return shape;
        }

        public override void draw(csiDrawMode mode)
        {
            // A disabled beam draws nothing. Layers are made before the only-modified test, so
            // they exist even when the drawing itself is skipped.
            if (Disabilitato)
                return;

            _tipologia = getTipologia();

            component.makeLayers(mode.cadView, this);

            if (mode.bOnlyModified && !UpdateDraw)
                return;

            // Old graphics linked to this beam are removed before it is redrawn, so a changed beam
            // is not drawn twice.
            if (mode.bOnlyModified && UpdateDraw)
                mode.cadView.removeLink(csiType(), ID);

            csiObject parentObj = component.getDrawObject(mode.cadView);

            if (mode.drawmode == csiDrawMode._2D)
            {
                csiRifInfo rif = getRif(parentObj);
                csiShape2D shape = getShape2D(mode, rif);

                if (!object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else
            if (mode.drawmode == csiDrawMode._3D)
            {
                csiShape3D shape = getShape3D(mode, getRif(parentObj));
                if (!object.Equals(shape, null))
                    shape.drawSolid(mode.cadView);
            }
            else if (mode.drawmode == csiDrawMode._Forest)
            {
                // Forest mode uses the floor reference unless the draw mode carries its own rif.
                csiRifInfo rif = getRif(getPiano());
                if (!object.Equals(mode.rif, null))
                    rif = mode.rif;

                csiTipologia tipologia = getTipologia();
                if (object.Equals(tipologia, null))
                    return;
                mode.cadView.setTooltip(objectName() + Nome);
                mode.cadView.setLink(csiType(), ID);
                // Draws the section outline at z 0: a rectangle starting at rif.x + X that spans
                // the Forma2D length along x and its width along y. The pen width is saved and
                // restored around it.
                double pw = mode.cadView.getPenWidth();
                mode.cadView.polyline3DStart(csiColor.byLayer, "//", 4);
                mode.cadView.polyline3DAdd(rif.x + getX(0) + 0, 0, 0);
                mode.cadView.polyline3DAdd(rif.x + getX(0) + tipologia.Forma2D.getLunghezza(uSdM_L.m), 0, 0);
                mode.cadView.polyline3DAdd(rif.x + getX(0) + tipologia.Forma2D.getLunghezza(uSdM_L.m), tipologia.Forma2D.getLarghezza(uSdM_L.m), 0);
                mode.cadView.polyline3DAdd(rif.x + getX(0) + 0, tipologia.Forma2D.getLarghezza(uSdM_L.m), 0);
                mode.cadView.polyline3DEnd(true);
                mode.cadView.setPenWidth(pw);
            }
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Creates a new beam through the component's add-object command. A fresh object of
            // this type gets its defaults and has Piano set to the parent's Nome, where the parent
            // defaults to the drawing's current object. Returns true when handleCommand gives
            // null, and false for any other result.
            if (object.Equals(req.objParent, null))
                req.objParent = component.getDrawObject(req.cadview);
            csiActionCommand actcmd = new csiActionCommand();
            actcmd.cmd = csiActionCommand.cmd_addObject;
            actcmd.target = req.cadview;
            actcmd.csiObj = this.component.getObject(this.csiType(), 0);
            actcmd.csiObj.createDataRow();
            actcmd.csiObj.setDefault();
            actcmd.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            actcmd.ot_type = csiType();
            actcmd.component = component;
            object ris = component.handleCommand(actcmd);
            if (!object.Equals(ris, null))
                return false;
            return true;
        }
        #endregion

        #region Proprieta
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Larghezza")]
        [Category("C) Geometria")]
        public double Larghezza
        {
            // With a Tipologia, the width is the section's Forma2D length in metres, returned
            // without being stored. Without one, 0 is written to the "Larghezza" field and
            // setVarD's result is returned.
            get {
                double ret = 0;
                csiTipologia t=getTipologia();
                if (!object.Equals(t, null))
                {
                    return ret=t.Forma2D.getLunghezza(uSdM_L.m);
                }
                return setVarD("Larghezza", ret);
            }
            
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Altezza")]
        [Category("C) Geometria")]
        public double H
        {
            // Depth is the section's Forma2D width in metres, or 0 without a Tipologia. It is
            // written to "H" on every read, so reading the property also updates the stored value.
            get { 
                double ret=0;
                csiTipologia t=getTipologia();
                if (!object.Equals(t, null))
                    ret = t.Forma2D.getLarghezza(uSdM_L.m);
                return setVarD("H", ret); 
            }
        }


        /// <summary>
        /// The options centro, destra/inferiore and sinistra/superiore begin with the letters c, d
        /// and s that loadCoords tests.
        /// </summary>
        [Description("Allineamento sezione")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "centro;destra/inferiore;sinistra/superiore")]
        public string AllineamentoSezione
        {
            // Falls back to the first entry of lists._ListofTipoAllineamentoLinea when no value is
            // stored.
            get { return getCheckString("AllineamentoSezione", lists._ListofTipoAllineamentoLinea[0]); }
            set
            {
                setVar("AllineamentoSezione", value);
                // Flags the beam so that a redraw limited to modified objects includes it.
                UpdateDraw = true;
            }
        }
        #endregion

    #region Proprieta private

        /// <summary>
        /// Makes the property an exclusive drop-down. Only a property named Piano gets the floor
        /// names from csiEdificio._ListofPiani; for any other property, including
        /// AllineamentoSezione, GetStandardValues returns null.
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
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                return null;
            }
        }

        #endregion

    }
}
