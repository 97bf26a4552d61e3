using System;
using System.IO;


namespace selbeZa
{
    public class zenlelixRappresentazioneLinea : zenlelixRappresentazione
    {
        public zenlelixRappresentazioneLinea(zenlelixObject elem) : base(elem) {}
        public static void init(zenlelixProduct elem)
        {
            init(elem, null, null);
        }
        public static void init(zenlelixProduct elem, point3D pt1, point3D pt2)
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
        public static bool newGraphObject(zenlelixProduct elem, zenlelixObject.zenlelixNewObjectRequest req)
        {
            zenlelixObjectLink pointer = new zenlelixObjectLink(req.cadview.getZenlelixObject());
            zenlelixObject insObj = pointer.getZenlelixObject(elem.component);

            zenlelixActionCommand cmd = new zenlelixActionCommand();
            cmd.cmd = 9;
            cmd.target = req.cadview;
            cmd.zenlelixObj = elem.component.getObject(elem.zenlelixType(), 0);
            cmd.zenlelixObj.createDataRow();
            cmd.zenlelixObj.setDefault();
            cmd.ot_type = elem.zenlelixType();
            cmd.component = elem.component;
            if ((cmd != null) && (cmd.zenlelixObj != null)) cmd.zenlelixObj.onBeforeGraphCreate(req);

            object rc = elem.component.handleCommand(cmd);
            if (!object.Equals(rc, null)) return false;

            return true;
        }
        public static bool setLocation(zenlelixProduct elem, zenlelixDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
        {
            zenlelixRifInfo rif = elem.getRif();
            elem.setX(mode.drawmode, X1 - rif.x);
            elem.setY(mode.drawmode, Y1 - rif.y);
            elem.setX2(mode.drawmode, X2 - rif.x);
            elem.setY2(mode.drawmode, Y2 - rif.y);
            return true;
        }
        public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z)
        {
            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);
            zenlelixRifInfo rif = elem.getRif(obj);
            coords = loadCoords(mode);

            coords[0].x = X[0] - rif.x;
            coords[0].y = Y[0] - rif.y;
            saveCoords(mode, coords);
            return true;
            
        }
        public static void moveLocation(zenlelixProduct elem, zenlelixDrawMode mode, double dx, double dy)
        {

            point3D oldpt = new point3D(elem.getX(mode.drawmode), elem.getY(mode.drawmode), 0);
            point3D newpt = new point3D(oldpt.x+dx, oldpt.y+dy, 0);
            
            elem.setPoint(mode.drawmode, newpt);
            elem.OnChangeBasePoint(mode, oldpt, newpt);
        }

        public static zenlelixShape2D getShape2D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {

            zenlelixStile stile = elem.component.getStile(elem.getVarS("Stile"));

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

            zenlelixShape2D shape2d = new zenlelixShape2D(elem);

            if (filename.Equals("") || filename.Equals("(non assegnato)")) return null;
            string blockFile = elem.component.getBlocksPath() + filename;
            if (Path.GetExtension(filename).Equals(""))
                blockFile = elem.component.getBlocksPath() + filename + "\\" + filename + ".xy.dwg";

            if (!File.Exists(blockFile)) return null;

            shape2d.setBlock(blockFile,scala,scala,0,"");
            shape2d.setTooltip(elem.getTooltip(mode));
            shape2d.setLink(elem.zenlelixType(), elem.ID);

            if (rif == null) shape2d.translate(elem.getX(mode.drawmode), elem.getY(mode.drawmode));
            else shape2d.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));

            if (rif != null) shape2d.translate(rif.x + elem.getX(mode.drawmode), rif.y + elem.getY(mode.drawmode));

            return shape2d;
        }
        public static zenlelixShape3D getShape3D(zenlelixProduct elem, zenlelixDrawMode mode, zenlelixRifInfo rif)
        {
            point3D abspt = elem.getAbsPoint();
            zenlelixTipologia tipo = elem.getTipologia();
            zenlelixStile stile = elem.component.getStile(elem.Stile);

            if ((tipo == null) || (stile == null)) return null;

            zenlelixShape3D shape3d = new zenlelixShape3D();
            shape3d.setTooltip(elem.getTooltip(mode));
            shape3d.setLink(elem.zenlelixType(), elem.ID);

            if ((tipo.Forma3D!=null) && (tipo.Forma3D.Tipo.Equals("Cubo")))
                shape3d.makeBoxXY(tipo.Forma3D.Lunghezza, tipo.Forma3D.Larghezza, tipo.Forma3D.Altezza);

            shape3d.translate(abspt.x, abspt.y, abspt.z);

            return shape3d;

        }
        public static void draw2D(zenlelixProduct elem, zenlelixDrawMode mode)
        {
            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);

            string layer = elem.getLayerName(mode);
            mode.cadView.addLayer(layer, zenlelixColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(layer);

            zenlelixRifInfo rif = elem.getRif(obj);
            zenlelixShape2D shp = elem.getShape2D(mode, rif);
            if (!object.Equals(shp, null))
            {
                shp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);

        }
        public static void draw3D(zenlelixProduct elem, zenlelixDrawMode mode)
        {
            zenlelixObject obj = elem.component.getDrawObject(mode.cadView);

            string layer = elem.getLayerName(mode);
            mode.cadView.addLayer(layer, zenlelixColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(layer);

            zenlelixRifInfo rif = elem.getRif(obj);
            zenlelixShape3D shp = getShape3D(elem, mode, elem.getRif(obj));
            if (!object.Equals(shp, null))
            {
                shp.drawSolid(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);

        }


    }
}
