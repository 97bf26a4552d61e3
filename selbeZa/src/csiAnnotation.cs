/*
 * Handles an annotation tied to a floor, which Piano names and which is found as a type 400 object
 * by its Nome. Placing it takes the floor from the object under the cursor. On a schematic (draw
 * mode 4) over a csiImpianto, it takes the floor whose Z matches the picked Y instead. Drawing
 * depends on the mode: on the plan (0) a 2D area at the floor's roof height, in 3D (1) a flat
 * solid raised by the floor's level, and on the schematic a point. The geometry type read for
 * "pianta" or "schema" decides whether a new graphic is made as a point, a multiline or an area.
 */
using System;

using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiAnnotation : csiProduct
    {

        public csiAnnotation(csiComponent component) : base(component, 0)
        {
        }

        public csiAnnotation(csiComponent component, int index)
            : base(component, index)
        {
        }
        /// <summary>
        /// Only this constructor runs init, and only when bInit is true.
        /// </summary>
        public csiAnnotation(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if(bInit)
                init();
        }
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Piano su cui è posizionato l'elemento"), Category("B) Posizione")]
        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        public override void init()
        {
            
            base.init();
        }
        public override void setDefault()
        {
            
            base.setDefault();
        }
        /// <summary>
        /// Returns the type 400 object whose Nome equals Piano, as component.getObject finds it.
        /// </summary>
        public csiObject getObjPiano()
        {
            return component.getObject(400, "Nome", Piano);
        }
        /// <summary>
        /// For Piano, opens a list of type 400 objects and returns the chosen one's Nome, or an
        /// empty string when nothing is chosen; other fields go to the base find.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Piano"))
            {
                csiObject plan = csiActionCommand.SelectByListEditor(this.component, this, "Seleziona elemento", 400, "", true);
                if (!Object.Equals(plan, null))
                {
                    return plan.getVarS("Nome");
                }
                else return "";
            }
            else
                return base.find(sender, varname, value);
        }
        /// <summary>
        /// On the schematic the annotation moves as a point; in other modes the base move applies.
        /// </summary>
        public override void moveLocation(csiDrawMode mode, double dx, double dy)
        {
            if (mode.drawmode != 4)
                base.moveLocation(mode, dx, dy);
            else
                csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
        }
        /// <summary>
        /// The geometry type is read from the "schema" descriptor on a schematic and from "pianta"
        /// otherwise. Any type other than puntuale, lineare or areale creates nothing and returns
        /// false.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            string descriptor_geometry = "pianta";
            if (req.cadview.getDrawMode() == 4)
                descriptor_geometry = "schema";
            if (getGeometryType(descriptor_geometry).Equals("puntuale"))
                return csiRappresentazionePunto.newGraphObject(this, req);
            else if (getGeometryType(descriptor_geometry).Equals("lineare"))
                return csiRappresentazioneMultiLinea.newGraphObject(this, req);
            else if (getGeometryType(descriptor_geometry).Equals("areale"))
                return csiRappresentazioneArea.newGraphObject(this, req);
            else
                return false;
            
        }
        /// <summary>
        /// Makes the picked outline relative to the base point of the object being drawn, changing
        /// the caller's arrays in place: a vertex at x=105 over a base point at x=100 is stored as
        /// 5. With no current object, nothing is stored and false is returned.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            csiObjectLink link = new csiObjectLink(mode.cadView.getCsiObject());
            csiObject curObj =link.getCsiObject(component);
            if (curObj == null)
                return false;

            point3D rif= curObj.getBasePoint();
          
            for (int i = 1; i <= X.Length; i++)
            {
                
                    X[i - 1] -= rif.x;
                    Y[i - 1] -= rif.y;
                                      
            }
            bool b=csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
            if (b)
            {
                csiObject obj =component.getDrawObject(mode.cadView);

                // Piano is set only after the area has been stored; on the plan, the drawn object
                // must itself be a floor.
                if (mode.drawmode == 0)
                {
                    if (obj.csiType() == 400)
                        this.Piano = obj.getVarS("Nome");
                }
                else if (mode.drawmode == 4)
                {
                    if (obj.isSubClassOf("selbeZa.csiImpianto"))
                    {
                        csiObject objSchema = this.component.getObject(400);
                        if (objSchema != null)
                        {
                            // The floor is chosen by matching its Z to the first vertex's picked Y,
                            // with the base point shift above added back.
                            csiObject piano = objSchema.selectObject("Z", Y[0] + rif.y);  // vai al piano
                            if (piano != null)
                                this.Piano = piano.getVarS("Nome");
                        }
                    }
                    else if (obj.csiType() == 400)
                    {
                        this.Piano = obj.getVarS("Nome");

                    }
                }
               
               
            }
            return b;
        }
        /// <summary>
        /// Single-point placement: stores X and Y under the current draw mode, then sets Piano by
        /// the same rules as the outline version, using the picked Y on a schematic. It always
        /// returns true.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            csiObject curObj = component.getDrawObject(mode.cadView);
            // legge il rif 
            csiRifInfo rif = getRif(curObj);
            setX(mode.drawmode, X);
            setY(mode.drawmode, Y);

            //setta il piano di inserimento
            if (mode.drawmode == 0)
            {
                if (curObj.csiType() == 400)
                {
                    this.Piano = curObj.getVarS("Nome");
                   
                }
            }
            else if (mode.drawmode == 4)
            {
                if (curObj.isSubClassOf("selbeZa.csiImpianto"))
                {
                    csiObject objSchema = this.component.getObject(400);
                    if (objSchema != null)
                    {
                        csiObject piano = objSchema.selectObject("Z", Y);  // vai al piano
                        if (piano != null)
                            this.Piano = piano.getVarS("Nome");
                    }
                }
                else if (curObj.csiType() == 400)
                {
                    this.Piano = curObj.getVarS("Nome");
                   
                }
            }
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {

            // The schematic shows the annotation as a point, every other mode as an area.
            if (mode.drawmode != 4)
                return csiRappresentazioneArea.getShape2D(this, mode, rif);
            else
                return csiRappresentazionePunto.getShape2D(this, mode, rif);

        }
        /// <summary>
        /// Returns null when there is no tipologia; otherwise builds a flat closed outline of
        /// height 0 from coords.
        /// </summary>
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {

            csiTipologia tp = getTipologia();
            if (Object.Equals(tp, null))
                return null;

            csiShape3D shape3d = new csiShape3D();
            point3D[] location = new point3D[coords.Length];
            for (int i = 1; i <= location.Length; i++)
                location[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
            // Walking in reverse moves location[0] last, so every other point is still measured
            // against the original first point: with (10,5) and (14,5), the second becomes (4,0)
            // before the first becomes (0,0).
            foreach (point3D p in location.Reverse())
            {
                p.x -= location[0].x;
                p.y -= location[0].y;
            }
             double height = 0;
            shape3d.makePolylineXY(location, height, true, true, true);

            // The outline is moved to the reference point plus the stored position for the mode
            // only when rif is given; otherwise it stays around the origin.
            if (!Object.Equals(rif, null))
                shape3d.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));

            shape3d.setTooltip(this.getTooltip(mode));
            shape3d.setLink(csiType(), ID);
            return shape3d;

        }

        /**
         * draw
         * funzione di default disegno dell' oggetto
         */
        public override void draw(csiDrawMode mode)
        {
            csiObject obj = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(getLayerName(mode));
            csiRifInfo rif = null;
            // Plan: coords are loaded once and kept. The reference comes from the last floor
            // record, and its height is replaced by the RifZCopertura value for this annotation's
            // Piano. If no type 400 object exists, rif stays null.
            if (mode.drawmode == 0)// piano?
            {
                if (coords == null) coords = loadCoords(mode.drawmode);
                if (coords == null)
                {
                    mode.cadView.changeLayer(oldlayer);
                    return;
                }
                csiObject objSchema = component.getObject(400);
                if (objSchema != null)
                {
                    csiObject plan = objSchema.selectLastObject();
                    rif = getRif(plan);
                    rif.z = objSchema.selectValueObjectByName("RifZCopertura", Piano);
                }
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {//Disegna 3D
                if (coords == null) coords = loadCoords(mode.drawmode);
                if (coords == null)
                {
                    mode.cadView.changeLayer(oldlayer);
                    return;
                }
                // 3D: the reference comes from the object being drawn. When that object is a
                // floor, the height rises by quota_pc plus h of this annotation's own floor.
                rif = getRif(obj);
                if (obj.GetType().Name.Equals("csiPiano"))
                {
                    csiObject objppp = getObjPiano();
                    if (!Object.Equals(objppp, null))
                        rif.z += objppp.getVarD("quota_pc") + objppp.getVarD("h");
                }
                  csiShape3D shape3d = getShape3D(mode, rif);
                if (!Object.Equals(shape3d, null))
                {
                    shape3d.drawSolid(mode.cadView);
                }
            }
            else if (mode.drawmode == 4)// schema?
            {
                // Schematic: takes the reference from getRif without an object and draws the point
                // shape.
                rif = getRif();
                csiShape2D shape = getShape2D(mode, rif);
                if (!Object.Equals(shape, null))
                    shape.draw(mode.cadView);
            }
            // Restores the layer that was current before this draw.
            mode.cadView.changeLayer(oldlayer);
        }

    }
}
