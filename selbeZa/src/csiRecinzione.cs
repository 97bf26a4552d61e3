/*
 * Models a fence element drawn as a block repeated along a stored path of points. setLocation
 * turns absolute input points into offsets from getRif and saves them as coordinate set 0; draw
 * reloads that set into the coords field and then builds the shape through getShape2D, which
 * relies on coords already being loaded. The fence width comes from the assigned typology, and a
 * new fence whose typology is unset gets the component's default one.
 */
using System.Linq;

namespace selbeZa
{
    public class csiRecinzione : csiElement
    {
        /// <summary>
        /// Unlike the other two constructors, this one never calls init.
        /// </summary>
        public csiRecinzione(csiComponent component) : base(component)
        {
        }

        public csiRecinzione(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiRecinzione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies the component's template object of this type, then assigns the next free name
            // for the type.
            this.copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "Recinzione";
        }

        public override int csiType()
        {
            return 3183;
        }

        public override int getIcon(int mode)
        {
            return 1185;
        }

        // GRAPH OPERATIONS
        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            //create new
            csiActionCommand obj = new csiActionCommand();
            obj.cmd = 16;
            obj.target = req.cadview;
            obj.csiObj = component.getObject(csiType(), 0);
            obj.csiObj.createDataRow();
            obj.csiObj.setDefault();

            // set default on (non assegnato)
            if (obj.csiObj.getVarS("Tipologia").Equals("(non assegnato)") || obj.csiObj.getVarS("Tipologia").Equals("0"))
            {
                // The typology name is written only when a default exists; otherwise the unset
                // value stays.
                csiTipologia tipologia = component.getDefaultTipologia(csiType());
                string tipologiaName = "";
                if (!Equals(tipologia, null))
                {
                    tipologiaName = tipologia.Nome;
                    obj.csiObj.setVar("Tipologia", tipologiaName);
                }
            }

            obj.ot_type = csiType();
            obj.component = component;
            // A non-null reply from handleCommand makes this return false, and a null reply true.
            if (!Equals(component.handleCommand(obj), null))
                return false;

            return true;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            // Stored points are offsets from this origin; for example X = 100 with rif.x = 20 is
            // saved as 80.
            core.csiRifInfo rif = getRif();

            // can't use array.copy
            if (!Equals(Z, null))
            {
                // Y and Z are indexed with X's positions, so they need at least as many entries as
                // X.
                coords = new core.point3D[X.Length];
                for (int ii = 1; ii <= X.Length; ++ii)
                    coords[ii - 1] = new core.point3D(X[ii - 1] - rif.x, Y[ii - 1] - rif.y, Z[ii - 1] - rif.z);
                saveCoords(0, coords);
            }
            else
            {
                // With no Z values every point is saved at height 0.
                coords = new core.point3D[X.Length];
                for (int ii = 1; ii <= X.Length; ++ii)
                    coords[ii - 1] = new core.point3D(X[ii - 1] - rif.x, Y[ii - 1] - rif.y, 0.00);
                saveCoords(0, coords);
            }
            // Reports success whatever the input.
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode drawmode, core.csiRifInfo rif)
        {
            csiTipologia tipologia = getTipologia();
            if (Equals(tipologia, null))
                return null;

            // get width from type element
            double dim = tipologia.Forma2D.getLarghezza(core.uSdM_L.cm);
            // The path combines this file name with the component's blocks folder.
            string block = "recinzione.dwg";

            csiShape2D result = new csiShape2D(this);
            result.setTooltip(getTooltip(drawmode));
            result.setLink(csiType(), ID);
            result.color = core.csiColor.black;

            // Copies coords, which draw must have loaded beforehand, so the shift below leaves the
            // field unchanged.
            core.point3D[] coords1 = new core.point3D[coords.Length];
            for (int ii = 1; ii <= coords1.Length; ++ii)
                coords1[ii - 1] = new core.point3D(coords[ii - 1].x, coords[ii - 1].y, coords[ii - 1].z);

            //fix fake coordinates, bug: absolute coordinates are lost
            foreach (core.point3D obj in coords1.Reverse<core.point3D>())
            {
                // The first point is shifted last, so all points move by its original position and
                // the path starts at (0,0).
                obj.x -= coords1[0].x;
                obj.y -= coords1[0].y;
            }


            if (block.Equals("(non assegnato)"))
                result.setPolyline("SOLIDO", core.csiColor.black, coords1, false, dim, "");
            else
                result.setPolyBlock(component.getBlocksPath() + block, coords1, dim, false);

            // Without a reference the shape stays in local coordinates starting at the first
            // point.
            if (!Equals(rif, null))
                result.translate(rif.x + X, rif.y + Y);

            return result;
        }

        public override void draw(csiDrawMode mode)
        {
            // Loading the coordinates here feeds getShape2D; with none saved nothing is drawn and
            // no layer is switched.
            coords = loadCoords(0);
            if (Equals(coords, null))
                return;

            // container object
            csiObject drawObject = component.getDrawObject(mode.cadView);

            // add new layer
            mode.cadView.addLayer(objectName(), core.csiColor.foreground, 0, true);

            // perform
            string oldLayer = mode.cadView.changeLayer(objectName());

            // container
            if (mode.drawmode == 0)
            {
                // area
                csiShape2D shape = getShape2D(mode, getRif(drawObject));
                if (!Equals(shape, null))
                    shape.draw(mode.cadView);
            }

            // Restores the layer that was active before this fence was drawn.
            mode.cadView.changeLayer(oldLayer);
        }
    }
}
