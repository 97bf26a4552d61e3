/*
 * Holds a named ground control point: projected E/N/Z coordinates plus latitude and longitude, all
 * read and written by name through the base class's getVar/setVar storage. In plan-map drawing it
 * places a fixed cross block on its own layer. Static helpers find points of type 569 by name: P1
 * to P4 for bounds, and all of them to fit a GIS.ConversioneWGS84 transform that needs at least
 * three points. Import and export use a delimited text file of E, N, latitude and longitude, one
 * point per line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Globalization;

namespace selbeZa
{
    public class csiGeoControlPoint : csiObject
    {
        #region COSTRUTTORI
        /// <summary>
        /// Unlike the index constructor, this one uses index 0 and never calls init.
        /// </summary>
        public csiGeoControlPoint(csiComponent component)
            : base(component, 0)
        {
        }

        public csiGeoControlPoint(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init.
        /// </summary>
        public csiGeoControlPoint(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion

        #region SCRIPT
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "GeoControlPoint";
        }
        public override string objectListName()
        {
            return "GeoControlPoint";
        }
        /// <summary>
        /// The static helpers below hard-code 569 in getObject/getObjects, so this code and those
        /// calls must stay equal.
        /// </summary>
        public override int csiType()
        {
            return 569;
        }
        public override int getIcon(int mode)
        {
            return 460;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            // Shows E and N with at most two decimals, in the current culture, for example
            // E=1234.5 and N=987.654 give "1234.5-987.65".
            string tooltip = E.ToString("0.##") + "-" + N.ToString("0.##");
            return tooltip;
        }
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws if csiObj is not a csiGeoControlPoint; Nome is copied through its
            // setter, so the primary-key check applies to the copied name.
            csiGeoControlPoint sez = (csiGeoControlPoint)csiObj;
            Nome = sez.Nome;
            E = sez.E;
            N = sez.N;
            Z = sez.Z;
            Latitudine = sez.Latitudine;
            Longitudine = sez.Longitudine;
        }
        #endregion

        #region DIS
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            string file = "puntoCroce.dwg";
            if (file.Equals("") || file.Equals("(non assegnato)"))
                return null;
            double factor = 1.0;
            csiShape2D shape = new csiShape2D(this);
            // With no extension the block is looked up as blocksPath\name\name.xy.dwg;
            // "puntoCroce.dwg" has one, so the path is simply blocksPath + "puntoCroce.dwg".
            string filename = component.getBlocksPath() + file;
            if (System.IO.Path.GetExtension(file).Equals(""))
                filename = component.getBlocksPath() + file + "\\" + file + ".xy.dwg";
            // A missing block file yields no shape, and draw then draws nothing.
            if (!System.IO.File.Exists(filename))
                return null;
            // The block is placed at scale 1.0 on both axes with rotation 0.
            shape.setBlock(filename, factor, factor, 0.0, "");
            shape.setTooltip(getTooltip(mode));
            // The link carries the type code and ID so the drawn block can be traced back to this
            // record.
            shape.setLink(csiType(), ID);
            return shape;
        }
        public override void draw(csiDrawMode mode)
        {
            // The layer named after objectName is made current before drawing, and the previous
            // layer is restored at the end so later drawing is not placed on it.
            csiObject opera = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(objectName());
            // Points are drawn only in MAPPA_PIANTA mode; in any other mode only the layer switch
            // happens.
            if (mode.drawmode == FD_Mode.MAPPA_PIANTA)
            {
                csiRifInfo rif = getRif(opera);
                csiShape2D shape2D = getShape2D(mode, rif);
                if (!Object.Equals(shape2D, null))
                    shape2D.draw(mode.cadView);
            }
            mode.cadView.changeLayer(oldLayer);
        }
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            // Sends command 8 to the CAD view with a fresh, defaulted object of this type; the
            // result is false when handleCommand returns something and true when it returns null.
            csiActionCommand act = new csiActionCommand();
            act.cmd = 8;
            act.target = req.cadview;
            act.csiObj = component.getObject(csiType(), 0);
            act.csiObj.createDataRow();
            act.csiObj.setDefault();
            act.ot_type = csiType();
            act.component = component;
            if (!Object.Equals(component.handleCommand(act), null))
                return false;
            return true;
        }
        public override bool setLocation(csiDrawMode mode, Double X, Double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // The base result passes through: false stays false, otherwise true.
            bool res = base.setLocation(mode, X, Y, Z, ref req, index);
            if (!res)
                return res;
            return true;
        }
        #endregion

        #region DATA
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A rejected name is not stored; the key message is shown and the old value stays.
            set
            {
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }
        [SdM(uSdM.m, uSdM.m)]
        [Description("Coordinata E")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(6)]
        public double E
        {
            get { return getVarD("E"); }
            set { setVar("E", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [Description("Coordinata N")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(6)]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }
        /// <summary>
        /// Z is set by add and copyFrom only: import leaves it at its default, export does not
        /// write it, and getPoint ignores it.
        /// </summary>
        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota Z")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }
        [SdM(uSdM.g, uSdM.g)]
        [Description("Latitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(6)]
        public double Latitudine
        {
            get { return getVarD("Latitudine"); }
            set { setVar("Latitudine", value); }
        }
        [SdM(uSdM.g, uSdM.g)]
        [Description("Longitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(6)]
        public double Longitudine
        {
            get { return getVarD("Longitudine"); }
            set { setVar("Longitudine", value); }
        }
        #endregion

        #region GENERIC
        /// <summary>
        /// Looks the point up by name; a new one gets E/N/Z from pt and latitude/longitude 0 before
        /// it is registered, while an existing one gets new E/N/Z and keeps its latitude and
        /// longitude.
        /// </summary>
        public static csiGeoControlPoint add(csiComponent component, string Nome, point3D pt)
        {
            csiGeoControlPoint gcp = (csiGeoControlPoint)
                component.getObject(569, "Nome", Nome);
            if (gcp == null)
            {
                gcp = new csiGeoControlPoint(component);
                gcp.createDataRow();
                gcp.setDefault();
                gcp.Nome = Nome;
                gcp.E = pt.x;
                gcp.N = pt.y;
                gcp.Z = pt.z;
                gcp.Latitudine = 0.0;
                gcp.Longitudine = 0.0;
                component.addNewObject(gcp);
            }
            else
            {
                // Writing the same name back still goes through the Nome setter's key check.
                gcp.Nome = Nome;
                gcp.E = pt.x;
                gcp.N = pt.y;
                gcp.Z = pt.z;
            }
            return gcp;
        }
        /// <summary>
        /// getP1 to getP4 return only E and N as a 2D point, or null when no point has that name.
        /// </summary>
        public static point3D getP1(csiComponent component)
        {
            csiGeoControlPoint gcp = (csiGeoControlPoint)
                component.getObject(569, "Nome", "P1");
            if (gcp != null)
                return new point3D(gcp.E, gcp.N);
            else
                return null;
        }
        public static point3D getP2(csiComponent component)
        {
            csiGeoControlPoint gcp = (csiGeoControlPoint)
                component.getObject(569, "Nome", "P2");
            if (gcp != null)
                return new point3D(gcp.E, gcp.N);
            else
                return null;
        }
        public static point3D getP3(csiComponent component)
        {
            csiGeoControlPoint gcp = (csiGeoControlPoint)
                component.getObject(569, "Nome", "P3");
            if (gcp != null)
                return new point3D(gcp.E, gcp.N);
            else
                return null;
        }
        public static point3D getP4(csiComponent component)
        {
            csiGeoControlPoint gcp = (csiGeoControlPoint)
                component.getObject(569, "Nome", "P4");
            if (gcp != null)
                return new point3D(gcp.E, gcp.N);
            else
                return null;
        }
        /// <summary>
        /// Missing names are skipped, so the array holds 0 to 4 points and indexes shift: with P2
        /// absent, element 1 is P3.
        /// </summary>
        public static point3D[] getBounds(csiComponent component)
        {
            List<point3D> ppp = new List<point3D>();
            csiGeoControlPoint gcp = null;
            for (int i = 1; i <= 4; i++)
            {
                gcp = (csiGeoControlPoint)
                    component.getObject(569, "Nome", "P" + i.ToString());
                if (gcp != null)
                    ppp.Add(new point3D(gcp.E, gcp.N));
            }
            return ppp.ToArray();
        }
        public static GIS.ConversioneWGS84 getConversione(csiComponent component)
        {
            csiObject[] gcps = component.getObjects(569);
            // Fewer than three points, or none, gives null without trying a fit.
            if (gcps == null || gcps.Length < 3)
                return null;
            GIS.ConversioneWGS84 con = new GIS.ConversioneWGS84();
            for (int i = 1; i <= gcps.Length; i++)
            {
                csiGeoControlPoint gcp = (csiGeoControlPoint)gcps[i - 1];
                // The geoPoint3D arguments are given as latitude, longitude, N, E, with N before
                // E.
                GIS.geoPoint3D pt = new GIS.geoPoint3D(gcp.Latitudine, gcp.Longitudine, gcp.N, gcp.E);
                con.addPoint(pt);
            }
            // A failed fit is reported as null, the same as too few points.
            if (!con.calc())
            {
                con = null;
                return null;
            }
            return con;
        }
        public point3D getPoint()
        {
            return new point3D(E, N, 0.0);
        }
        #endregion

        #region INPUT
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Punti (E,N,Lat,Lon)|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Returns false only when the file is missing; a file with no usable lines still returns
        /// true.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;
            StreamReader reader = new StreamReader(filename);
            try
            {
            string line = reader.ReadLine();
            int n = 0;
            while (!Object.Equals(line, null))
            {
                // Empty lines and lines starting with '#' are skipped.
                if (line.Equals("") || line[0] == '#')
                {
                    line = reader.ReadLine();
                    continue;
                }
                // A line containing ';' is read as semicolon-separated with decimal commas, so
                // "1234,5;987,6;45,1;9,2" gives 1234.5, 987.6, 45.1 and 9.2; otherwise it is split
                // on ','.
                string[] lines = line.Contains(";") ? line.Replace(',', '.').Split(';') : line.Split(',');
                double dE, dN, dLat, dLon;
                // Lines with fewer than four fields, or a non-numeric field among the first four,
                // are skipped; this also drops the "E,N,Lat,Lon" header that saveExternalData
                // writes. Fields after the fourth are ignored.
                if (lines.Length < 4
                    || !double.TryParse(lines[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dE)
                    || !double.TryParse(lines[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dN)
                    || !double.TryParse(lines[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dLat)
                    || !double.TryParse(lines[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dLon))
                {
                    line = reader.ReadLine();
                    continue;
                }
                // Each accepted line becomes a new record of this type, with defaults but no name
                // set here.
                csiGeoControlPoint gcp = (csiGeoControlPoint)component.getObject(csiType(), 0);
                gcp.createDataRow();
                gcp.setDefault();
                if (lines.Length >= 4)
                {
                    gcp.E = dE;
                    gcp.N = dN;
                    gcp.Latitudine = dLat;
                    gcp.Longitudine = dLon;
                }
                component.addNewObject(gcp);
                // The progress label shows the running count of imported points: 1, 2, 3 and so
                // on.
                component.executeProcessLabel = (n + 1).ToString();
                n++;
                line = reader.ReadLine();
            }
            }
            finally
            {
            // The reader is closed even when a parse or add throws.
            reader.Close();
            }
            return true;
        }
        #endregion

        #region OUTPUT
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Punti (E,N,Lat,Lon)|*.csv;*.dat;*.txt";
        }
        public override bool saveExternalData(string filename, string filter)
        {
            string sep = ";";
            StreamWriter writer = new StreamWriter(filename);
            // The header uses commas, but each record is joined with ';'; on reload the header
            // fails to parse and is skipped.
            writer.WriteLine("E,N,Lat,Lon");
            csiObject[] gcps = component.getObjects(569);
            if (!Object.Equals(gcps, null))
            {
                for (int i = 1; i <= gcps.Length; i++)
                {
                    csiGeoControlPoint gcp = (csiGeoControlPoint)gcps[i - 1];
                    // E and N are rounded to two decimals, for example 1234.567 becomes "1234.57",
                    // while latitude and longitude use "R" so they read back exactly; a save and
                    // load cycle therefore keeps only centimetre E/N.
                    writer.WriteLine(gcp.E.ToString("0.##", CultureInfo.InvariantCulture) + sep + gcp.N.ToString("0.##", CultureInfo.InvariantCulture) +
                        sep + gcp.Latitudine.ToString("R", CultureInfo.InvariantCulture) + sep + gcp.Longitudine.ToString("R", CultureInfo.InvariantCulture));
                }
            }
            writer.Close();
            return true;
        }
        #endregion
    }
}
