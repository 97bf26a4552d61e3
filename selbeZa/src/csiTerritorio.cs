/*
 * The territory of a model (type 113, "Territorio"): the area (outline in draw mode 0, origin X,Y) on
 * which networks and buildings lie, and its ground elevations. The elevation at a point comes from the
 * survey points (points, filled by createPoints from the topographic points, type 523): the nearest
 * point (bFast) or an inverse-distance mean of the three nearest; without points it is quotaDefault.
 * raster/dem and their world files are the GIS images of the territory; dtm is the surface model in use.
 * Soil strata come from the nearest borehole (type 175) and its strata (type 134).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiTerritorio : csiProduct
    {
        public const int CSI_TYPE = 113;

        /// <summary>
        /// punti quotati del territorio (m)
        /// </summary>
        public static List<point3D> points = new List<point3D>();
        /// <summary>
        /// immagine raster, modello digitale di elevazione e loro dati di georeferenziazione
        /// </summary>
        public static string raster = "";
        public static worldData rasterWorld = null;
        public static string dem = "";
        public static worldData demWorld = null;
        /// <summary>
        /// opzioni di disegno
        /// </summary>
        public static bool bDisegna = false;
        public static bool bDisegna3D = false;
        public static bool bUsaTriangolazione = false;

        /// <summary>
        /// modello digitale del terreno in uso
        /// </summary>
        public csiDTM dtm = null;

        public csiTerritorio(csiComponent component) : base(component, 0)
        {
        }

        public csiTerritorio(csiComponent component, int index) : base(component, index)
        {
        }

        public override string objectName()
        {
            return "Territorio";
        }

        public override string objectListName()
        {
            return "Territori";
        }

        public override int csiType()
        {
            return CSI_TYPE;
        }

        #region proprietà
        [Category("B) Posizione")]
        [Description("Quota del terreno in assenza di punti quotati (m)")]
        public double quotaDefault
        {
            get { return getVarD("quotaDefault"); }
            set { setVar("quotaDefault", value); }
        }

        [Category("A) Generale")]
        [Description("Densità abitativa (abitanti/ha)")]
        public double DensitaAbitativa
        {
            get { return getVarD("DensitaAbitativa"); }
            set { setVar("DensitaAbitativa", value); }
        }

        [Category("D) Geometria")]
        [Description("Estensione in X (m)")]
        public double Lunghezza
        {
            get { double[] b = getBounds(); return b[2] - b[0]; }
        }

        [Category("D) Geometria")]
        [Description("Estensione in Y (m)")]
        public double Larghezza
        {
            get { double[] b = getBounds(); return b[3] - b[1]; }
        }
        #endregion

        /// <summary>
        /// estremi del territorio: xmin, ymin, xmax, ymax (m, coordinate assolute)
        /// </summary>
        public double[] getBounds()
        {
            point3D[] pts = loadCoords(0);
            double x0 = getX(), y0 = getY();
            if (pts == null || pts.Length == 0) return new double[] { x0, y0, x0, y0 };
            double[] b = new double[] { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
            foreach (point3D p in pts)
            {
                b[0] = Math.Min(b[0], x0 + p.x);
                b[1] = Math.Min(b[1], y0 + p.y);
                b[2] = Math.Max(b[2], x0 + p.x);
                b[3] = Math.Max(b[3], y0 + p.y);
            }
            return b;
        }

        /// <summary>
        /// raccoglie i punti quotati del territorio dai punti topografici
        /// </summary>
        public void createPoints()
        {
            points = new List<point3D>();
            csiObject[] objs = component.getObjects(csiPuntoTopografico.CSI_TYPE);
            if (objs == null) return;
            foreach (csiObject o in objs)
                points.Add(new point3D(o.getVarD("X"), o.getVarD("Y"), o.getVarD("Z")));
        }

        #region quote
        private static double factor(uSdM u)
        {
            if (u == uSdM.cm) return 100.0;
            if (u == uSdM.mm) return 1000.0;
            if (u == uSdM.km) return 0.001;
            return 1.0;
        }

        public double getZ(double x, double y, uSdM u)
        {
            return getZ(x, y, u, false);
        }

        /// <summary>
        /// quota del terreno nel punto x,y; coordinate e quota nell'unità u
        /// </summary>
        public override double getZ(double x, double y, uSdM u, bool bFast)
        {
            double f = factor(u);
            double xm = x / f, ym = y / f;
            if (points == null || points.Count == 0) return quotaDefault * f;
            List<point3D> near = new List<point3D>(points);
            near.Sort(delegate (point3D a, point3D b)
            {
                return (Math.Pow(a.x - xm, 2) + Math.Pow(a.y - ym, 2)).CompareTo(Math.Pow(b.x - xm, 2) + Math.Pow(b.y - ym, 2));
            });
            int n = bFast ? 1 : Math.Min(3, near.Count);
            double sw = 0, sz = 0;
            for (int i = 0; i < n; i++)
            {
                double d = Math.Sqrt(Math.Pow(near[i].x - xm, 2) + Math.Pow(near[i].y - ym, 2));
                if (d < 1e-9) return near[i].z * f;
                sw += 1.0 / d;
                sz += near[i].z / d;
            }
            return sz / sw * f;
        }
        #endregion

        /// <summary>
        /// abitanti nell'area indicata (densità abitativa per superficie)
        /// </summary>
        public int getNumAbitanti(point3D[] area)
        {
            if (area == null || area.Length < 3) return 0;
            double s = 0;
            for (int i = 0; i < area.Length; i++)
            {
                point3D a = area[i], b = area[(i + 1) % area.Length];
                s += a.x * b.y - b.x * a.y;
            }
            double ha = Math.Abs(s) / 2.0 / 10000.0;
            return (int)Math.Round(ha * DensitaAbitativa);
        }

        /// <summary>
        /// strato di terreno alla quota z nel punto x,y, dal sondaggio più vicino (null senza sondaggi)
        /// </summary>
        public StratoTerreno getStratoTerreno(double x, double y, double z)
        {
            csiObject[] sondaggi = component.getObjects(175);
            if (sondaggi == null || sondaggi.Length == 0) return null;
            csiObject best = null;
            double dmin = double.MaxValue;
            foreach (csiObject o in sondaggi)
            {
                double d = Math.Pow(o.getVarD("X") - x, 2) + Math.Pow(o.getVarD("Y") - y, 2);
                if (d < dmin) { dmin = d; best = o; }
            }
            double depth = getZ(x, y, uSdM.m) - z;
            csiObject[] strati = component.getObjects(134, "Sondaggio", best.getVarS("Nome"));
            if (strati == null) return null;
            foreach (csiObject o in strati)
            {
                double s = o.getVarD("s"), hf = o.getVarD("hf");
                if (depth >= hf && depth <= hf + s)
                {
                    StratoTerreno st = new StratoTerreno(o.getVarS("Terreno"), s, hf, o.getVarD("gamma"), o.getVarD("fi") * Math.PI / 180.0,
                        o.getVarD("delta") * Math.PI / 180.0, o.getVarD("c"), 0, 0);
                    st.nome = o.getVarS("Terreno");
                    st.Et = o.getVarD("Et");
                    return st;
                }
            }
            return null;
        }

        #region triangolazione
        private const string layerTriangolazione = "Triangolazione";

        /// <summary>
        /// toglie dalla vista la triangolazione disegnata
        /// </summary>
        public void eliminaTriangolazione2D(csiDrawMode mode)
        {
            mode.cadView.eraseLayers(new string[] { layerTriangolazione });
        }

        /// <summary>
        /// disegna in pianta i punti quotati del territorio
        /// </summary>
        public void drawTriangolazione2D(csiDrawMode mode)
        {
            if (points == null || points.Count == 0) return;
            mode.cadView.addLayer(layerTriangolazione, csiColor.foreground, 0, true);
            string old = mode.cadView.changeLayer(layerTriangolazione);
            csiRifInfo rif = getRif();
            foreach (point3D p in points)
                mode.cadView.addPoint(p.x - rif.x, p.y - rif.y);
            mode.cadView.changeLayer(old);
        }
        #endregion
    }
}
