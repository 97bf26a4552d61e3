/*
 * Models a pool element whose outline is stored as coordinate set 0, placed relative to a
 * territory object and drawn as a closed polyline on its own layer. draw sets bDrawAsSame by
 * comparing the view's draw object type with this type, then reaches getShape2D through
 * drawContainer; getShape2D reads that flag to pick the "SOLIDO" or "VUOTO" style, so draw must
 * run first for the flag to be current. getRif supplies the territory-relative origin that
 * getShape2D adds to the element's own X and Y. New pools are created by sending an action command
 * through the component.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public class csiPiscina : csiElement
    {
        /// <summary>
        /// Source of the reference origin; only init fills it, so the one-argument constructor
        /// leaves it null until getRif(x, y) fetches one.
        /// </summary>
        public csiTerritorio territorio = null;

        // mode draw
        private bool bDrawAsSame = false;

        /// <summary>
        /// Skips init, so territorio is not looked up here.
        /// </summary>
        public csiPiscina(csiComponent component) : base(component)
        {
        }

        public csiPiscina(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiPiscina(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // Callers pass false to build the object without the territory lookup that init
            // performs.
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Starts from the component's template object of this type, then gives the copy the
            // next free name for the type.
            this.copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            // The base initialisation runs before the territory lookup.
            base.init();
            // at this moment, first and it's ok for us
            this.territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
        }

        public override string objectName()
        {
            return "Piscina";
        }

        public override int csiType()
        {
            return 3179;
        }

        public override int getIcon(int mode)
        {
            return 1187;
        }

        // ZONE OPERATIONS
        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override core.csiRifInfo getRif()
        {
            // Uses territorio as set by init; only the overload with coordinates fetches it from
            // the component when it is null.
            return territorio.getChildRif();
        }

        public override core.csiRifInfo getRif(double x, double y)
        {
            if (Equals(territorio, null))
                territorio = component.getTerritorio();

            return territorio.getChildRif(x, y);
        }

        // GRAPH OPERATIONS
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            //create new
            csiObjectLink link = new csiObjectLink(req.cadview.getCsiObject());
            csiActionCommand obj = new csiActionCommand();
            obj.cmd = 24;
            obj.filter = "pr";  // only zone
            obj.target = req.cadview;
            obj.csiObj = component.getObject(csiType(), 0);
            obj.csiObj.createDataRow();
            obj.csiObj.setDefault();
            obj.ot_type = csiType();
            obj.component = component;
            // A non-null reply from handleCommand is reported as failure, and a null reply as
            // success.
            if (!Equals(component.handleCommand(obj), null))
                return false;

            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, core.csiRifInfo rif)
        {
            // Coordinates are reloaded from storage on each call, so no shape is made when none
            // are saved or no typology is assigned.
            coords = loadCoords(0);
            if (Equals(coords, null))
                return null;

            csiTipologia tip = getTipologia();
            if (Equals(tip, null))
                return null;

            csiShape2D result = new csiShape2D(this);
            result.setTooltip(getTooltip(mode));
            result.setLink(csiType(), ID);
            result.color = core.csiColor.black;

            // Works on copies so shifting the points below leaves the coords field unchanged.
            core.point3D[] coord1 = new core.point3D[coords.Length];
            for (int ii = 1; ii <= coord1.Length; ++ii)
                coord1[ii - 1] = new core.point3D(coords[ii - 1].x, coords[ii - 1].y, coords[ii - 1].z);

            // Visiting the points in reverse leaves the first point for last, so every other point
            // is shifted by its original value; for example (10,5),(14,5),(14,9) become
            // (0,0),(4,0),(4,4).
            foreach (core.point3D obj in coord1.Reverse())
            {
                obj.x -= coord1[0].x;
                obj.y -= coord1[0].y;
            }

            // determine draw type
            if (mode.qualitymode == 0 && !bDrawAsSame)
                result.setPolyline("SOLIDO", core.csiColor.black, coord1, true, 0.0, "");
            else
                result.setPolyline("VUOTO", core.csiColor.black, coord1, true, 0.0, "");

            // Without a reference the shape stays in the shifted local coordinates.
            if (!Equals(rif, null))
                result.translate(rif.x + X, rif.y + Y);

            return result;
        }

        // GRAPH OPERATIONS
        public override void draw(csiDrawMode mode)
        {
            // Disabled pools return before any layer is added or switched.
            if (Disabilitato)
                return;

            // check if draw
            bDrawAsSame = (component.getDrawObject(mode.cadView).csiType() == csiType());

            // add new layer
            mode.cadView.addLayer(objectName(), core.csiColor.foreground, 0, true);

            // perform
            string oldLayer = mode.cadView.changeLayer(objectName());
            // References and container are drawn only in view modes 0 and 1, but the layer is
            // still switched and restored in other modes.
            if (mode.viewmode == 0 || mode.viewmode == 1)
            {
                // draw references
                if (bDrawAsSame)
                    component.drawReferences(mode, getLink());

                // show container
                if (mode.bShowContainer)
                {
                    if (!mode.bOnlyModified)
                        drawContainer(mode);
                    else if (mode.bOnlyModified && UpdateDraw)
                    {
                        // In modified-only mode, items linked to this type and ID are removed from
                        // the view before the shape is drawn again.
                        mode.cadView.removeLink(csiType(), ID);
                        drawContainer(mode);
                    }
                }
            }

            // changeLayer returned the previous layer, which is restored here.
            mode.cadView.changeLayer(oldLayer);
        }

        public void drawContainer(csiDrawMode mode)
        {
            csiObject drawObject = component.getDrawObject(mode.cadView);

            // container
            if (mode.drawmode == 0)
            {
                // area
                csiShape2D shape = getShape2D(mode, getRif(drawObject));
                // getShape2D returns null when coordinates or typology are missing, so nothing is
                // drawn then.
                if (!Equals(shape, null))
                    shape.draw(mode.cadView);
            }
        }
    }
}
