/*
 * Manages a two-point line element in a CAD view. It sets up the element's stored pair of
 * coordinates, creates the element by sending a command to its component, moves it, and builds and
 * draws its 2D block symbol and 3D box. Most methods are static helpers that take the csiProduct,
 * while the overridden setLocation works on the instance's own coords. Coordinates are stored
 * relative to the reference point from getRif. Both draw methods switch to the element's layer and
 * then restore the previous layer.
 */
using System;
using System.IO;


namespace selbeZa
{
    public class csiRappresentazioneLinea : csiRappresentazione
    {
        public csiRappresentazioneLinea(csiObject elem) : base(elem) {}
        public static void init(csiProduct elem)
        {
            init(elem, null, null);
        }
        /// <summary>
        /// Keeps the stored points only when exactly two exist; otherwise, for example with three
        /// stored points or none, it replaces them with copies of pt1 and pt2, using the origin for
        /// any null one, and saves them back.
        /// </summary>
        public static void init(csiProduct elem, point3D pt1, point3D pt2)
        {

            elem.coords = elem.loadCoords(0);

            if ((elem.coords == null) || (elem.coords.Length != 2))
            {
                elem.coords = new point3D[2];
                if (pt1 != null) elem.coords[0] = new point3D(pt1.x, pt1.y, pt1.z); else elem.coords[0] = new point3D(0, 0, 0);
                if (pt2 != null) elem.coords[1] = new point3D(pt2.x, pt2.y, pt2.z); else elem.coords[1] = new point3D(0, 0, 0);

                elem.saveCoords(0, elem.coords);
            }

        }
        /// <summary>
        /// Fills a command with code 9, targeting the requesting view, and a new default object of
        /// this element's type. It returns true only when handleCommand returns null; any non-null
        /// result counts as failure.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            csiObjectLink pointer = new csiObjectLink(req.cadview.getCsiObject());
            csiObject insObj = pointer.getCsiObject(elem.component);

            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 9;
            cmd.target = req.cadview;
            cmd.csiObj = elem.component.getObject(elem.csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = elem.csiType();
            cmd.component = elem.component;
            if ((cmd != null) && (cmd.csiObj != null)) cmd.csiObj.onBeforeGraphCreate(req);

            object rc = elem.component.handleCommand(cmd);
            if (!object.Equals(rc, null)) return false;

            return true;
        }
        /// <summary>
        /// Sets only X and Y of both ends, stored relative to the reference; the Z arguments are
        /// ignored. For example, X1 = 150 with rif.x = 100 stores 50.
        /// </summary>
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            csiRifInfo rif = elem.getRif();
            elem.setX(mode.drawmode, X1 - rif.x);
            elem.setY(mode.drawmode, Y1 - rif.y);
            elem.setX2(mode.drawmode, X2 - rif.x);
            elem.setY2(mode.drawmode, Y2 - rif.y);
            return true;
        }
        /// <summary>
        /// Z is ignored, and X and Y must each hold at least one value. The second end is updated
        /// only when both arrays have two or more entries, so a single-value call moves only the
        /// first end.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject obj = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(obj);
            coords = loadCoords(mode);

            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            if (X.Length > 1 && Y.Length > 1)
            {
                coords[1].x = X[1] - rif.x;
                coords[1].y = Y[1] - rif.y;
            }
            saveCoords(mode, coords);
            return true;
            
        }
        /// <summary>
        /// Shifts the base point by dx and dy with Z forced to 0, then passes both the old and new
        /// points to OnChangeBasePoint.
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {

            point3D oldpt = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode), 0);
            point3D newpt = new point3D(oldpt.x+dx, oldpt.y+dy, 0);
            
            elem.setPoint(mode.drawmode, newpt);
            elem.OnChangeBasePoint(mode, oldpt, newpt);
        }

        /// <summary>
        /// Uses the default block at scale 1 unless the element's style has its plan view set to
        /// "Blocco", in which case the style's block and scale are used. Returns null when no block
        /// name is set or the file does not exist.
        /// </summary>
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {

            csiStile stile = elem.component.getStile(elem.getVarS("Stile"));

            string filename = "puntoCroce.dwg";
            double scala = 1;
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    filename = stile.BloccoPianta;
                    scala = stile.ScalaBloccoPianta;
                }
            }

            csiShape2D shape2d = new csiShape2D(elem);

            if (filename.Equals("") || filename.Equals("(non assegnato)")) return null;
            string blockFile = elem.component.getBlocksPath() + filename;
            // A name without an extension is treated as a folder, so "sedia" becomes the blocks
            // path plus "sedia\sedia.xy.dwg".
            if (Path.GetExtension(filename).Equals(""))
                blockFile = elem.component.getBlocksPath() + filename + "\\" + filename + ".xy.dwg";

            if (!File.Exists(blockFile)) return null;

            shape2d.setBlock(blockFile,scala,scala,0,"");
            shape2d.setTooltip(elem.getTooltip(mode));
            shape2d.setLink(elem.csiType(), elem.ID);

            // With no reference, the stored X and Y are used as they are; otherwise the reference
            // offset is added back.
            if (rif == null) shape2d.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            else shape2d.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));

            return shape2d;
        }
        /// <summary>
        /// Returns null unless both the tipologia and the style exist. A box is built only for a
        /// "Cubo" form; otherwise an empty shape is still placed at the absolute point.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D abspt = elem.getAbsPoint();
            csiTipologia tipo = elem.getTipologia();
            csiStile stile = elem.component.getStile(elem.Stile);

            if ((tipo == null) || (stile == null)) return null;

            csiShape3D shape3d = new csiShape3D();
            shape3d.setTooltip(elem.getTooltip(mode));
            shape3d.setLink(elem.csiType(), elem.ID);

            if ((tipo.Forma3D!=null) && (tipo.Forma3D.Tipo.Equals("Cubo")))
                shape3d.makeBoxXY(tipo.Forma3D.Lunghezza, tipo.Forma3D.Larghezza, tipo.Forma3D.Altezza);

            shape3d.translate(abspt.x, abspt.y, abspt.z);

            return shape3d;

        }
        /// <summary>
        /// When no shape is returned, nothing is drawn, but the layer is still created and the
        /// previous layer restored.
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = elem.component.getDrawObject(mode.cadView);

            string layer = elem.getLayerName(mode);
            mode.cadView.addLayer(layer, csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(layer);

            csiRifInfo rif = elem.getRif(obj);
            csiShape2D shp = elem.getShape2D(mode, rif);
            if (!object.Equals(shp, null))
            {
                shp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);

        }
        /// <summary>
        /// Same layer handling as draw2D, drawing the 3D shape as a solid.
        /// </summary>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            csiObject obj = elem.component.getDrawObject(mode.cadView);

            string layer = elem.getLayerName(mode);
            mode.cadView.addLayer(layer, csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(layer);

            csiRifInfo rif = elem.getRif(obj);
            csiShape3D shp = getShape3D(elem, mode, elem.getRif(obj));
            if (!object.Equals(shp, null))
            {
                shp.drawSolid(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);

        }


    }
}
