/*
 * Static drawing helpers for a two-point product, plus overrides used when its location is picked.
 * init seeds the product's two stored coordinates. getShape2D and getShape3D build a plan block or
 * a box solid, and draw2D and draw3D draw them on a temporary layer of the CAD view.
 * newGraphObject hands the component a command holding a new default object of the product's type
 * and treats a null reply as success.
 */
using System;
using selneNor.core;

namespace selneNor
{
    public class csiRappresentazioneLinea : csiRappresentazione
    {
        public csiRappresentazioneLinea(csiObject elem)
            : base(elem)
        {
        }

        /// <summary>
        /// No display offset is applied in X or Y, whatever the draw mode.
        /// </summary>
        public override double getDx(csiDrawMode mode)
        {
            return 0;
        }

        public override double getDy(csiDrawMode mode)
        {
            return 0;
        }

        public static void init(csiProduct elem)
        {
            init(elem, null,null);
        }
        /// <summary>
        /// Rebuilds the coordinates only when the stored array is missing or does not hold exactly
        /// two points. pt1 and pt2 are copied into new instances, and a null argument becomes the
        /// origin, before saving. A valid stored pair is kept and the arguments are ignored.
        /// </summary>
        public static void init(csiProduct elem, point3D pt1, point3D pt2)
        {
            elem.coords = elem.loadCoords();
            if (elem.coords == null || elem.coords.Length != 2)
            {
                elem.coords = new point3D[2];
                if (pt1 != null)
                    elem.coords[0] = new point3D(pt1.x, pt1.y, pt1.z);
                else
                    elem.coords[0] = new point3D(0, 0, 0);
                if (pt2 != null)
                    elem.coords[1] = new point3D(pt2.x, pt2.y, pt2.z);
                else
                    elem.coords[1] = new point3D(0, 0, 0);
                elem.saveCoords(elem.coords);
            }
        }

        /// <summary>
        /// The command carries a freshly created data row with defaults for this product's type. A
        /// non-null reply from handleCommand is read as failure and returns false, and a null reply
        /// returns true.
        /// </summary>
        public static bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            csiObjectLink link = new csiObjectLink(req.cadview.getCsiObject());
            csiObject csiObj = link.getCsiObject(elem.component);
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 9;
            cmd.target = req.cadview;
            cmd.csiObj = elem.component.getObject(elem.csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = elem.csiType();
            cmd.component = elem.component;

            if (elem.component.handleCommand(cmd) != null)
                return false;

            return true;
        }

        public static bool setLocation(csiDrawMode mode,
                             double X1, double Y1, double Z1,
                             double X2, double Y2, double Z2)
        {
            return true;
        }


        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {

            csiStile stile = elem.component.getStile(elem.getVarS("Stile"));

            // Uses the cross block at scale 1 by default. A style whose plan view is "Blocco"
            // replaces both with its own block name and scale.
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

            csiShape2D shp = new csiShape2D(elem);
            // An empty name or the "(non assegnato)" placeholder returns null, and so does a
            // missing file below.
            if (filename.Equals("") || filename.Equals("(non assegnato)"))
                return null;

            string strPath = elem.component.getBlocksPath() + filename;
            // A name without an extension is read as a folder, so for name A the path becomes
            // blocks path + A\A.xy.dwg.
            if (System.IO.Path.GetExtension(filename).Equals(""))
                    strPath = elem.component.getBlocksPath() + filename + "\\" + filename + ".xy.dwg";
            if (!System.IO.File.Exists(strPath))
                return null;

            shp.setBlock(strPath, scala, scala, 0, "");
            shp.setTooltip(elem.getTooltip(mode));
            shp.setLink((int)elem.csiType(), elem.ID);

            // Without a reference the block sits at the product's X/Y. With one, the reference
            // origin is added, so rif (10,5) and point (2,3) place it at (12,8).
            if (rif == null)
                shp.translate(elem.getX(), elem.getY());
            else
                shp.translate(rif.x + elem.getX(), rif.y + elem.getY());
            return shp;

        }

        /// <summary>
        /// Returns null unless both typology and style resolve. The box is added only for a "Cubo"
        /// 3D form, and the shape is moved to the absolute point rather than by rif.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D abs = elem.getAbsPoint();
            csiTipologia tipo = elem.getTipologia();
            csiStile stile = elem.component.getStile(elem.Stile);
            if (tipo == null || stile == null)
                return null;
            csiShape3D s2D = new csiShape3D();
            s2D.setTooltip(elem.getTooltip(mode));
            s2D.setLink((int)elem.csiType(), elem.ID);
            if (tipo.Forma3D != null && tipo.Forma3D.Tipo.Equals("Cubo"))
                s2D.makeBoxXY(tipo.Forma3D.Lunghezza, tipo.Forma3D.Larghezza, tipo.Forma3D.Altezza);
            s2D.translate(abs.x, abs.y, abs.z);

            return s2D;
        }

        /// <summary>
        /// Stores the first picked point relative to the draw reference, so X[0]=15 with rif.x=10
        /// saves x=5. The z value and any other points are saved as loaded.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject draw = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(draw);
            coords = loadCoords(mode);
            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
        }

        /// <summary>
        /// Both the old and new points carry Z 0, and they are passed to OnChangeBasePoint after
        /// the product's point is set.
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D pt = new point3D(elem.getX(), elem.getY(), 0);
            point3D pt2 = new point3D(pt.x + dx, pt.y + dy, 0);
            elem.setPoint(pt2);
            elem.OnChangeBasePoint(mode, pt, pt2);
        }

        /// <summary>
        /// Creates the product's layer if needed and makes it current while drawing. The previous
        /// layer returned by changeLayer is restored afterwards, and a null shape draws nothing.
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject draw = elem.component.getDrawObject(mode.cadView);

            string sLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(sLayer, csiColor.foreground, 0, true);
            string old_layer = mode.cadView.changeLayer(sLayer);

            csiRifInfo rif = elem.getRif(draw);
            csiShape2D lin = elem.getShape2D(mode, rif);
            if (!object.Equals(lin, null))
                lin.draw(mode.cadView);

            mode.cadView.changeLayer(old_layer);
        }

        /// <summary>
        /// Uses the same layer handling as draw2D and draws the 3D shape as a solid when one is
        /// built.
        /// </summary>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {

            csiObject draw = elem.component.getDrawObject(mode.cadView);

            string sLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(sLayer, csiColor.foreground, 0, true);
            string old_layer = mode.cadView.changeLayer(sLayer);

            csiRifInfo rif = elem.getRif(draw);
            csiShape3D obj = getShape3D(elem, mode, elem.getRif(draw));
            if (!object.Equals(obj, null))
                obj.drawSolid(mode.cadView);
            mode.cadView.changeLayer(old_layer);
        }
    }
}
