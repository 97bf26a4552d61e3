/*
 * Models a tank as a building element placed at one point (X, Y, Z) on the territory. Its surface
 * and volume come from its tipologia, scaled to square and cubic metres. init links the tank to
 * the component's territorio, and getRif needs that link for placement and drawing. setDefault
 * copies the values of the component's object for this type and then gives the tank a fresh name.
 * draw switches to the tank's layer, draws the 2D shape or the 3D solid depending on the draw
 * mode, and restores the previous layer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa {
    public class csiVasca : csiBuildingElement {
        /// <summary>
        /// Groups Superficie and Volume under one category in the property list.
        /// </summary>
        public const string catGeometria = "G) Geometria";
       
        /// <summary>
        /// Set by init from component.getTerritorio when still null. Both getRif overloads call
        /// methods on it, so init must have run before they are used.
        /// </summary>
        public csiTerritorio territorio = null;
        
        public csiVasca(csiComponent component) : base(component) {
        }

        public csiVasca(csiComponent component, int index) : base(component, index) {
        }
        
        /// <summary>
        /// Runs init whatever bInit holds, so territorio is linked at construction. The other two
        /// constructors leave that to a later init call.
        /// </summary>
        public csiVasca(csiComponent component, int index, bool bInit) : base(component, index) {
            init();
        }

        public override void setDefault() {
            base.setDefault();
            // The copy comes after base.setDefault, so its values override the base defaults.
            // Naming follows the copy, so the new name is the one that remains even if copyFrom
            // brings a Nome.
            copyFrom(component.getObject(this.csiType()));
            this.Nome = component.getNextName(this.csiType(), "V");
        }

        public override void init() {
            base.init();
            // The null check keeps a territorio already assigned to this public field instead of
            // replacing it.
            if (territorio == null)
                this.territorio = component.getTerritorio();
        }

        public override string objectName() {
            return "Vasca";
        }

        public override string objectListName() {
            return "Vasche";
        }

        public override int csiParent() {
            return 113;
        }

        public override string[] csiParentRelation() {
            return new string [] {
                "$ID",
                "1"
            };
        }

        public override int getIcon(int mode)
        {
            return 292;
        }

        public override string getTooltip(csiDrawMode mode)
        {
            string tt = "Vasca " + Nome;
            tt += "\r\n" + getTipologia().Descrizione;
            // Volume is formatted with at most two decimals, so 3.456 shows as 3.46 and 3 shows as
            // 3.
            tt += "\r\nV= " + Volume.ToString("0.##") + " mc";
            return tt;
        }

        public override csiRifInfo getRif()
        {
            return this.territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return this.territorio.getChildRif(x,y);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Creation and placement go to the shared point-representation helpers, so the tank is
            // handled as a single point.
            return csiRappresentazionePunto.newGraphObject(this, req);
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // req and index are not passed on; only the mode and the coordinates reach the helper.
            return csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);
        }

        public static csiVasca find(csiComponent component, int ot_type, point3D pt, double prec)
        {
            csiObject[] objs = component.getObjects(ot_type);
            if (objs == null)
                return null;
            // Scans the objects of ot_type in order and returns the first one within prec. Each
            // one is cast to csiVasca, so ot_type must name a csiVasca type.
            for (int i = 1; i <= objs.Length; i++)
            {
                csiVasca vasca = (csiVasca)objs[i - 1];
                // Only X and Y count. A tank at (3, 4) tested against (0, 0) is at distance 5:
                // prec 5 misses it because the test is strict, while prec 5.01 finds it.
                double d = Math.Sqrt(Math.Pow(vasca.X - pt.x,2) + Math.Pow(vasca.Y - pt.y,2));
                if (d < prec)
                    return vasca;
            }
            return null;
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa X del punto base"), Category("B) Posizione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double X
        {
            get
            {
                return getVarD("X");
            }
            set
            {
                this.setVar("X", value);
                // Each coordinate setter redraws after storing, so the drawing follows the new
                // position.
                redraw();
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Y del punto base"), Category("B) Posizione"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Y
        {
            get
            {
                return getVarD("Y");
            }
            set
            {
                this.setVar("Y", value);
                redraw();
            }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinata relativa Z del punto base"), Category("B) Posizione"), TypeConverter(typeof(selneNorDoubleConverter)), FilterColorAttribute(true)]
        public double Z
        {
            get
            {
                return getVarD("Z");
            }
            set
            {
                this.setVar("Z", value);
                redraw();
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Superficie della vasca"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            get
            {
                // This property is read-only, yet each read recomputes the area, writes it to the
                // variable store through setVarD and returns what setVarD gives back.
                double S = this.getSuperficie();
                return this.setVarD("Superficie", S);
            }
        }

        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [Description("Volume della vasca"), Category(catGeometria), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get
            {
                double V = this.getVolume();
                return this.setVarD("Volume", V);
            }
        }

        public override double getVolume()
        {
            // Without a tipologia, volume and surface are both 0 and getTipologia is not called.
            if (object.Equals(this.Tipologia, null)) return 0;
            // The tipologia volume is divided by 1,000,000, so 2,500,000 becomes 2.5 mc.
            return getTipologia().getVolume() / (1000000); //mc
        }

        public override double getSuperficie()
        {
            if (object.Equals(this.Tipologia, null)) return 0;
            // The tipologia surface is divided by 10,000, so 35,000 becomes 3.5 mq.
            return getTipologia().getSuperficie() / 10000; //mq
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazionePunto.getShape2D(this, mode, rif);
        }

        public override void draw(csiDrawMode mode)
        {
            csiObject drawObject = this.component.getDrawObject(mode.cadView);
            string sLayerName = getLayerName(mode);
            // The layer is added before it is made current. changeLayer returns the previous
            // layer, which is restored at the end so that later drawing does not stay on the
            // tank's layer.
            mode.cadView.addLayer(sLayerName, csiColor.foreground, 0, true);
            string oldLayerName = mode.cadView.changeLayer(sLayerName);

            // References are drawn in every draw mode, while the shape itself is drawn only in
            // modes 0 and 1.
            this.component.drawReferences(mode, this.getLink());

            if (mode.drawmode == 0)
            {
                // Mode 0 draws the flat shape without reference info; a null shape draws nothing.
                csiShape2D bp = this.getShape2D(mode, null);
                if (!object.Equals(bp, null)) bp.draw(mode.cadView);
            }
            if (mode.drawmode == 1)
            {
                // Mode 1 takes the reference from the component's draw object for this view and
                // draws the 3D shape as a solid.
                csiRifInfo rif = this.getRif(drawObject);
                csiShape3D bp = this.getShape3D(mode, rif);
                // disegna
                if (!object.Equals(bp, null)) bp.drawSolid(mode.cadView);
            }
            mode.cadView.changeLayer(oldLayerName);
        }

    }
}
