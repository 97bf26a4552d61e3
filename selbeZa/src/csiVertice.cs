/*
 * Models a vertex that keeps its X, Y and Z coordinates as variables of its object, and each
 * coordinate setter triggers a redraw. Helpers read and write the coordinates as a point3D. A
 * factory builds a vertex and registers it, and a search finds a vertex near a plan position.
 * Drawing moves to the vertex's own layer, places a block symbol only in normal mode and only when
 * the block file exists, then restores the previous layer.
 */
using selbeZa.core;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;


namespace selbeZa
{
    public class csiVertice : csiElement
    {

        //COSTRUTTORI E METODI STANDARD
        //========================================================================================
        public csiVertice(csiComponent component) : base(component) { }
        public csiVertice(csiComponent component, int index) : base(component, index) { }

        public override string objectName()
        {
            return "Vertice";
        }

        public override string objectListName()
        {
            return "Vertici";
        }

        public override int csiType()
        {
            return uCsiType.vertice;
        }

        public override int getIcon(int mode)
        {
            return 460;
        }
        public virtual string getNomeElem()
        {
            // Split always returns at least one item, so this gives the text before the first dot:
            // "P1.3" gives "P1", and a name with no dot comes back whole.
            string[] names = Nome.Split('.');
            if (names.Length > 0)
                return names[0];
            else
                return Nome;
        }
        public override string[] getHideProperties()
        {
            return new string[] { "Tipologia" };
        }
        //========================================================================================

        //FUNZIONI COMODO
        //========================================================================================
        public point3D getPoint()
        {
            return new point3D(X, Y, Z);
        }
        public double getX()
        {
            return X;
        }
        public double getY()
        {
            return Y;
        }
        public double getZ()
        {
            return Z;
        }
        /// <summary>
        /// Each coordinate goes through its property setter, so setting one point causes three
        /// redraws.
        /// </summary>
        public void setPoint(point3D pt)
        {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }
        public void setX(double x)
        {
            X = x;
        }
        public void setY(double y)
        {
            Y = y;
        }
        public void setZ(double z)
        {
            Z = z;
        }

        //STATIC METHODS
        //========================================================================================
        public static csiVertice add(csiComponent component, point3D pt)
        {
            // The order matters: the data row is created first so the variables have somewhere to
            // be stored. Defaults are applied before the coordinates so they cannot replace them.
            // The object is registered with the component only once it is filled.
            csiVertice o = new csiVertice(component);
            o.createDataRow();
            o.setDefault();
            o.X = pt.x;
            o.Y = pt.y;
            o.Z = pt.z;
            component.addNewObject(o);
            return o;
        }

        /// <summary>
        /// Every object returned for ot_type is cast to csiVertice, so the caller must pass a
        /// type that holds only vertices. Distance is measured in plan only and Z is ignored. The
        /// first vertex closer than prec wins, not the nearest one. Example: with pt at (0,0) and a
        /// vertex at (3,4), d is 5; prec 5 misses it and prec 5.1 returns it. The result is null
        /// when nothing matches or the list is null.
        /// </summary>
        public static csiVertice find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] l = component.getObjects(ot_type);
            if (!object.Equals(l, null))
            {
                // The index runs from 1 to Length, so the element is read at i - 1.
                for (int i = 1; i <= l.Length; i++)
                {
                    csiVertice o = (csiVertice)l[i - 1];
                    double d = Math.Sqrt(Math.Pow(o.getX() - pt.x, 2) + Math.Pow(o.getY() - pt.y, 2));
                    if (d < prec) return o;
                }
            }

            return null;
        }
        //========================================================================================

        //PROPRIETA========================================================
        [Description("Posizione nell'elemento proprietario")]
        [Category("B) Posizione")]
        [Browsable(false)]
        public string LinkPos
        {
            get { return getVarS("LinkPos"); }
            set { setVar("LinkPos", value); }
        }


        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa X del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get { return getVarD("X"); }
            set { setVar("X", value); redraw(); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Y del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); redraw(); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Z del punto base")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); redraw(); }
        }


        public override void draw(csiDrawMode mode)
        {

            csiObject o = component.getDrawObject(mode.cadView);

            //CODE==========================================================
            string layerName = getLayerName(mode);
            // The layer is created before it is made current. changeLayer returns the previously
            // current layer, which is restored at the end so later drawing does not land on this
            // vertex's layer.
            mode.cadView.addLayer(layerName, csiColor.foreground, 0, true);
            string saveLayer = mode.cadView.changeLayer(layerName);

            if (mode.drawmode == csiDrawMode.modes.normal)
            {

                csiStile stile = component.getStile(this.Stile);
                string blockPlantName = "puntoCroce.dwg";
                // The defaults are the cross-point block at scale 1. They are replaced only when
                // the vertex's style exists and its plan view is set to "Blocco".
                double scale = 1;
                if (stile != null)
                {
                    if (stile.VistaPianta.Equals("Blocco"))
                    {
                        blockPlantName = stile.BloccoPianta;
                        scale = stile.ScalaBloccoPianta;
                    }
                }

                // No symbol is drawn when the block name is the "(non assegnato)" literal or the
                // file is missing. The blocks path and block name are joined as plain strings, so
                // the path must already end with a separator.
                if (!blockPlantName.Equals("(non assegnato)"))
                    if (System.IO.File.Exists(component.getBlocksPath() + blockPlantName))
                    {

                        mode.cadView.setLink(getLink());
                        // The block is placed at the vertex's X and Y with Z fixed at 0, so the
                        // plan symbol lies on the base plane whatever the vertex's height. The
                        // same link is set on the view and passed with the block.
                        mode.cadView.addBlock3d(getX(), getY(), 0, component.getBlocksPath() + blockPlantName, scale, scale, 0, getLink(), false);
                    }
            }

            mode.cadView.changeLayer(saveLayer);
        }
    }
}
