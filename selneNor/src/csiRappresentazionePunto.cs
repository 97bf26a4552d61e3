/*
 * Point-shaped counterpart of the line helpers. newGraphObject routes a creation request to one of
 * three component commands. The static setLocation places the product relative to the draw
 * reference and takes its height from the territory. The shape and draw helpers build a plan block
 * or box solid and draw it on the product's own layer, while the instance setLocation override
 * moves the first stored coordinate relative to the same reference.
 */
using System;
using System.Drawing.Design;
using System.IO;
using selneNor.core;

namespace selneNor
{
    public class csiRappresentazionePunto : csiRappresentazione
    {
        public csiRappresentazionePunto(csiObject elem)
            : base(elem)
        {
        }
		public override double getDx(csiDrawMode mode)
		{
			return 0;
		}
		public override double getDy(csiDrawMode mode)
		{
			return 0;
		}
        /// <summary>
        /// The "Crea da entità" and "Crea da layer" queries send commands that carry the request
        /// but no new object. Any other query sends a command holding a fresh default object of
        /// this type. The command is left on req.ac, and in each branch a non-null reply from
        /// handleCommand returns false.
        /// </summary>
        public static new bool newGraphObject(csiProduct elem, csiObject.csiNewObjectRequest req)
        {
            if (req != null && req.query.Equals("Crea da entità"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 123;
                req.ac.target = req.cadview;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (!object.Equals(elem.component.handleCommand(req.ac), null)) return false;
                return true;
            }
            else if (req != null && req.query.Equals("Crea da layer"))
            {
                req.ac = new csiActionCommand();
                req.ac.cmd = 135;
                req.ac.target = req.cadview;
                req.ac.ot_type = elem.csiType();
                req.ac.component = elem.component;
                req.ac.ot_type = elem.csiType();
                req.ac.req = req;
                if (!object.Equals(elem.component.handleCommand(req.ac), null)) return false;
                return true;
            }
            req.ac = new csiActionCommand();
            req.ac.cmd = 8;
            req.ac.target = req.cadview;
            req.ac.csiObj = elem.component.getObject(elem.csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = elem.csiType();
            req.ac.req = req;
            req.ac.component = elem.component;
            if (!object.Equals(elem.component.handleCommand(req.ac), null)) return false;
            return true;
        }
        public static bool setLocation(csiProduct elem, csiDrawMode mode, double X, double Y, double Z)
        {
            csiTerritorio territorio = elem.component.getTerritorio();

            double dx = 0;
            double dy = 0;
            double scX = 1;
            double scY = 1;

            // With both scale factors at 1 and both offsets at 0, the stored point is the picked
            // point minus the reference, so X=12 with rif.x=10 stores X=2.
            X = X / scX;
            Y = Y / scY;
            Z = Z / scY;

            csiObject csiDrawObj = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(csiDrawObj);
            elem.setX(X - rif.x/scX);
            elem.setY(Y - rif.y / scY);

            // The stored height is sampled from the territory at the new X/Y in metres and rounded
            // to two decimals, so 103.456 becomes 103.46.
            elem.setZ(Math.Round(territorio.getZ(dx + elem.getX(), dy + elem.getY(), uSdM.m, false),2));

            return true;
        }
        public static csiShape2D getShape2D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            // Uses the cross block at scale 1 unless the style's plan view is "Blocco", in which
            // case the style supplies its own block name and scale.
            string blockname = "puntoCroce.dwg";
            double sc = 1;

            csiStile stile = elem.component.getStile(elem.getVarS("Stile"));
            if (stile != null)
            {
                if (stile.VistaPianta.Equals("Blocco"))
                {
                    blockname = stile.BloccoPianta;
                    sc = stile.ScalaBloccoPianta;
                }
            }

            csiShape2D shape = new csiShape2D(elem);
            // An empty or "(non assegnato)" block name returns null, as does a missing file below.
            if (blockname.Equals("") || blockname.Equals("(non assegnato)")) return null;

            string fullName = elem.component.getBlocksPath() + blockname;

            // A name without an extension is treated as a folder holding name.xy.dwg, so A
            // resolves to blocks path + A\A.xy.dwg.
            if (System.IO.Path.GetExtension(blockname).Equals("")) fullName = elem.component.getBlocksPath() + blockname + @"\" + blockname + ".xy.dwg";
            if (!System.IO.File.Exists(fullName)) return null;

            shape.setBlock(fullName, sc, sc, 0, "");
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            // A null reference places the block at the product's X/Y, and otherwise the reference
            // origin is added to it.
            if (object.Equals(rif, null)) shape.translate(elem.getX(), elem.getY()); else shape.translate(rif.x + elem.getX(), rif.y + elem.getY());

            return shape;
        }
        /// <summary>
        /// Returns null unless typology and style both resolve. A box is built only for a "Cubo" 3D
        /// form and is placed at the absolute point.
        /// </summary>
        public static csiShape3D getShape3D(csiProduct elem, csiDrawMode mode, csiRifInfo rif)
        {
            point3D pt = elem.getAbsPoint();
            csiTipologia tipologia = elem.getTipologia();
            csiStile stile = elem.component.getStile(elem.Stile);
            if (tipologia == null || stile == null) return null;

            csiShape3D shape = new csiShape3D();
            shape.setTooltip(elem.getTooltip(mode));
            shape.setLink(elem.csiType(), elem.ID);
            if (tipologia.Forma3D != null && tipologia.Forma3D.Tipo.Equals("Cubo")) shape.makeBoxXY(tipologia.Forma3D.Lunghezza, tipologia.Forma3D.Larghezza, tipologia.Forma3D.Altezza);
            shape.translate(pt.x, pt.y, pt.z);
            
            return shape;
        }
        /// <summary>
        /// Rewrites only the x and y of the first stored coordinate, relative to the draw
        /// reference. The mode-specific load and save keep every other value as loaded.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            csiObject csiDrawObj = elem.component.getDrawObject(mode.cadView);
            csiRifInfo rif = elem.getRif(csiDrawObj);
            coords = loadCoords(mode);

            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
        }
        /// <summary>
        /// Unlike the line version, this reads and writes X/Y through the mode's isLogic flag. Both
        /// points carry Z 0 and are reported to OnChangeBasePoint after the move.
        /// </summary>
        public static void moveLocation(csiProduct elem, csiDrawMode mode, double dx, double dy)
        {
            point3D oldPt = new point3D(elem.getX(mode.isLogic()), elem.getY(mode.isLogic()), 0);
            point3D newPt = new point3D(oldPt.x+dx, oldPt.y+dy, 0);

            elem.setPoint(newPt, mode.isLogic());
            
            elem.OnChangeBasePoint(mode, oldPt, newPt);
        }
        /// <summary>
        /// The product's layer is created if needed and made current. changeLayer returns the prior
        /// layer, which is restored after drawing, and a null shape draws nothing.
        /// </summary>
        public static void draw2D(csiProduct elem, csiDrawMode mode)
        {
            csiObject csiDrawObj = elem.component.getDrawObject(mode.cadView);
            string oldLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(oldLayer, csiColor.foreground, 0, true);
            string tmp = mode.cadView.changeLayer(oldLayer);

            csiRifInfo rif = elem.getRif(csiDrawObj);
            csiShape2D shape = elem.getShape2D(mode, rif);
            if (!object.Equals(shape, null)) shape.draw(mode.cadView);

            mode.cadView.changeLayer(tmp);
        }
        /// <summary>
        /// Uses the same layer handling as draw2D and draws any 3D shape that is built as a solid.
        /// </summary>
        public static void draw3D(csiProduct elem, csiDrawMode mode)
        {
            csiObject csiDrawObj = elem.component.getDrawObject(mode.cadView);
            string oldLayer = elem.getLayerName(mode);
            mode.cadView.addLayer(oldLayer, csiColor.foreground, 0, true);
            string tmp = mode.cadView.changeLayer(oldLayer);

            csiRifInfo rif = elem.getRif(csiDrawObj);
            csiShape3D shape = getShape3D(elem, mode, elem.getRif(csiDrawObj));
            if (!object.Equals(shape, null)) shape.drawSolid(mode.cadView);

            mode.cadView.changeLayer(tmp);
        }
        
    }
}
