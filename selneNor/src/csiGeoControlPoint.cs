/*
 * Stores ground control points that pair local plan coordinates (E, N, Z) with geographic latitude
 * and longitude, each held as a named variable of the base object. Static helpers find the points
 * whose Nome is P1 to P4 to give plan bounds. They also feed every object of type 569 into a WGS84
 * conversion, which is returned only when there are at least three points and its calc succeeds.
 * Points are created one at a time by add, graphically through newGraphObject, or in bulk from a
 * delimited text file, and can be written back out the same way. Drawing places a block file from
 * the component's blocks folder on a layer named after the object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using selneNor.core;

namespace selneNor
{
    using System.ComponentModel;

    public class csiGeoControlPoint : csiObject
    {
        /// <summary>
        /// Passes index 0 and does not call init; add and loadExternalData follow such construction
        /// with createDataRow and setDefault themselves.
        /// </summary>
        public csiGeoControlPoint(csiComponent component) : base(component, 0) { }
        public csiGeoControlPoint(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// bInit lets the caller decide whether init runs after the base constructor.
        /// </summary>
        public csiGeoControlPoint(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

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
        public override int csiType() { return 569; }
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
            // No culture is passed, so the decimal separator follows the current culture; e.g.
            // E=1234.5 and N=678.123 give "1234.5-678.12".
            string strToolTip = this.E.ToString("0.##") + "-" + this.N.ToString("0.##");
            return strToolTip;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            string strBlocco = "puntoCroce.dwg";
            if (!strBlocco.Equals("") && !strBlocco.Equals("(non assegnato)"))
            {
                double fscale = 1;

                csiShape2D obj = new csiShape2D(this);

                // The blocks path and the file name are concatenated directly, with no separator
                // added between them.
                string filename = this.component.getBlocksPath() + strBlocco;
                // A block name without extension is treated as a folder holding a same-named
                // ".xy.dwg" file; e.g. "croce" becomes blocksPath + "croce\croce.xy.dwg".
                if (Path.GetExtension(strBlocco).Equals(""))
                    filename = this.component.getBlocksPath() + strBlocco + "\\" + strBlocco + ".xy.dwg";
                // A missing block file yields no shape, and draw then skips drawing for this
                // point.
                if (!File.Exists(filename))
                    return null;


                // Unit scale is used in both directions.
                obj.setBlock(filename, fscale, fscale, 0, "");
                obj.setTooltip(this.getTooltip(mode));
                // The link carries this object's type and ID so the drawn block can be traced back
                // to this point.
                obj.setLink(csiType(), this.ID);

                return obj;
            }
            return null;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            /*quando l'oggetto viene inserito graficamente segue la funzione attivata*/
            csiActionCommand action = new csiActionCommand();
            // A fresh template object is fetched with index 0, given a data row and defaults, and
            // handed to the component with command 8.
            action.cmd = 8;
            action.target = req.cadview;
            action.csiObj = this.component.getObject(csiType(), 0);
            action.csiObj.createDataRow();
            action.csiObj.setDefault();
            action.ot_type = csiType();
            action.component = component;
            object res = component.handleCommand(action);
            // Any non-null reply from handleCommand is treated as failure of the graphical
            // insertion.
            if (!Object.Equals(res, null))
                return false;

            return true;
        }

        public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiNewObjectRequest req, int index)
        {
            // Only the base placement decides the outcome; this override adds no further checks.
            bool bok = base.setLocation(mode, X, Y, Z, ref req, index);
            if (!bok)
                return bok;

            return true;
        }

        public static csiGeoControlPoint add(csiComponent component, string Nome, point3D pt)
        {
            // Latitude and longitude are zeroed, so a point made here contributes 0,0 geographic
            // values to getConversione until they are set.
            csiGeoControlPoint pGCP = new csiGeoControlPoint(component);
            pGCP.createDataRow();
            pGCP.setDefault();

            pGCP.Nome = Nome;
            pGCP.E = pt.x;
            pGCP.N = pt.y;
            pGCP.Z = pt.z;
            pGCP.Latitudine = 0;
            pGCP.Longitudine = 0;

            // The point becomes part of the component only after all fields are filled.
            component.addNewObject(pGCP);
            return pGCP;
        }

        public static point3D getP1(csiComponent component)
        {
            // Looks up the object of this class's own type whose Nome is "P1" and returns only its
            // E and N, dropping Z; null when no such point exists.
            csiGeoControlPoint pt = (csiGeoControlPoint)component.getObject(569, "Nome", "P1");
            if (pt != null)
                return new point3D(pt.E, pt.N);
            return null;
        }
        public static point3D getP2(csiComponent component)
        {
            csiGeoControlPoint pt = (csiGeoControlPoint)component.getObject(569, "Nome", "P2");
            if (pt != null)
                return new point3D(pt.E, pt.N);
            return null;
        }
        public static point3D getP3(csiComponent component)
        {
            csiGeoControlPoint pt = (csiGeoControlPoint)component.getObject(569, "Nome", "P3");
            if (pt != null)
                return new point3D(pt.E, pt.N);
            return null;
        }
        public static point3D getP4(csiComponent component)
        {
            csiGeoControlPoint pt = (csiGeoControlPoint)component.getObject(569, "Nome", "P4");
            if (pt != null)
                return new point3D(pt.E, pt.N);
            return null;
        }

        /// <summary>
        /// Collects P1 to P4 in that order, skipping any that are missing, so the result holds 0 to
        /// 4 entries and a position in it need not match the number in the name.
        /// </summary>
        public static point3D[] getBounds(csiComponent component)
        {
            List<point3D> bounds = new List<point3D>();
            csiGeoControlPoint pt;
            for (int i = 1; i <= 4; i++)
            {
                pt = (csiGeoControlPoint)component.getObject(569, "Nome", "P" + i.ToString());
                if (pt != null)
                    bounds.Add(new point3D(pt.E, pt.N));
            }
            return bounds.ToArray();
        }

        public static selviRen.GIS.ConversioneWGS84 getConversione(csiComponent component)
        {
            // Every object of type 569 is used, not only P1 to P4; fewer than three points, or a
            // null list, gives null.
            csiObject[] data = component.getObjects(569);
            if (data != null && data.Length >= 3)
            {
                selviRen.GIS.ConversioneWGS84 cc = new selviRen.GIS.ConversioneWGS84();
                for (int i = 1; i <= data.Length; i++)
                {
                    csiGeoControlPoint pGCP = (csiGeoControlPoint)data[i - 1];
                    // Each point is passed as latitude, longitude, then N before E.
                    selviRen.GIS.geoPoint3D pt = new selviRen.GIS.geoPoint3D(pGCP.Latitudine, pGCP.Longitudine, pGCP.N, pGCP.E);
                    cc.addPoint(pt);
                }

                // When calc fails the converter is discarded and null is returned, so callers only
                // ever receive a computed conversion.
                if (!cc.calc())
                {
                    cc = null;
                    return null;
                }

                return cc;
            }

            return null;
        }

        public point3D getPoint()
        {
            // Z is always set to 0 here, regardless of the stored Z.
            return new point3D(this.E, this.N, 0);
        }

        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // When checkPrimaryKey rejects the value nothing is stored and showPrimaryKey is
            // called instead; the P1 to P4 lookups depend on this name.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Coordinata E")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
            set { setVar("E", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Coordinata N")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double N
        {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [Description("Quota Z")]
        [Category("B) Posizione")]
        [Extended(true)]
        public double Z
        {
            get { return getVarD("Z"); }
            set { setVar("Z", value); }
        }

        [SdMAttribute(uSdM.g, uSdM.g)]
        [Description("Latitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Latitudine
        {
            get { return getVarD("Latitudine"); }
            set { setVar("Latitudine", value); }
        }

        [SdMAttribute(uSdM.g, uSdM.g)]
        [Description("Longitudine")]
        [Category("B) Posizione")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Longitudine
        {
            get { return getVarD("Longitudine"); }
            set { setVar("Longitudine", value); }
        }

        // load/save
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            return "Punti (E,N,Lat,Lon)|*.csv;*.dat;*.txt";
        }
        public override bool loadExternalData(string filename)
        {
            // Only a missing file returns false; malformed lines are skipped without failing the
            // import.
            if (!File.Exists(filename))
                return false;

            StreamReader sr = new StreamReader(filename);
            try
            {
            string str = sr.ReadLine();
            int npt = 0;
            while (!Object.Equals(str, null))
            {
                // Blank lines and lines starting with '#' are skipped.
                if (str.Equals("") || str[0] == '#')
                {
                    str = sr.ReadLine();
                    continue;
                }

                // Comma and semicolon are both separators, and numbers are parsed with the
                // invariant culture, so the decimal mark must be '.'. E.g. "1000.5;2000;45.1;9.2"
                // gives E=1000.5, N=2000, Lat=45.1, Lon=9.2, while the header "E,N,Lat,Lon"
                // written by saveExternalData fails to parse and is skipped.
                string[] substr = str.Split(new char[] { ',', ';' });
                double dE, dN, dLat, dLon;
                if (substr.Length < 4
                    || !double.TryParse(substr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dE)
                    || !double.TryParse(substr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dN)
                    || !double.TryParse(substr[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dLat)
                    || !double.TryParse(substr[3], NumberStyles.Float, CultureInfo.InvariantCulture, out dLon))
                { str = sr.ReadLine(); continue; }

                // Each accepted line gets its own new object; Nome and Z are left at their
                // defaults.
                csiGeoControlPoint obj = (csiGeoControlPoint)this.component.getObject(this.csiType(), 0);
                obj.createDataRow();
                obj.setDefault();

                if (substr.Length >= 4)
                {
                    obj.E = dE;
                    obj.N = dN;
                    obj.Latitudine = dLat;
                    obj.Longitudine = dLon;
                }

                this.component.addNewObject(obj);

                // The progress label shows how many points have been read so far.
                this.component.executeProcessLabel = (npt + 1).ToString();
                npt++;

                str = sr.ReadLine();
            }
            }
            finally
            {
            // The reader is closed even when parsing or adding an object throws.
            sr.Close();
            }
            return true;
        }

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
            // Values are separated by semicolons while the header uses commas; loadExternalData
            // accepts both.
            string strsep = ";";
            // An existing file at this path is overwritten.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
            sw.WriteLine("E" + ",N" + ",Lat" + ",Lon");

            csiObject[] data = this.component.getObjects(569);
            if (!Object.Equals(data, null))
            {
                for (int i = 1; i <= data.Length; i++)
                {
                    csiGeoControlPoint pGCP = (csiGeoControlPoint)data[i - 1];
                    // E and N keep at most two decimals, while latitude and longitude use the
                    // round-trip format, so they reload as the same double.
                    sw.WriteLine(pGCP.E.ToString("0.##", CultureInfo.InvariantCulture) + strsep + pGCP.N.ToString("0.##", CultureInfo.InvariantCulture) + strsep + pGCP.Latitudine.ToString("R", CultureInfo.InvariantCulture) + strsep + pGCP.Longitudine.ToString("R", CultureInfo.InvariantCulture));
                }
            }

            sw.Close();

            return true;
        }

        public override void draw(csiDrawMode mode)
        {
            // Ensures a layer named after the object exists, switches to it, and restores the
            // previous layer afterwards so later drawing is not affected.
            csiObject obj = this.component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(this.objectName(), csiColor.foreground, 0, true);
            string oldlayer = mode.cadView.changeLayer(this.objectName());

            // Only the graphic draw mode produces a shape; other modes draw nothing for this
            // object.
            if (mode.drawmode == (int)csiDrawMode.DrawMode.graphic)
            {
                csiRifInfo rif = this.getRif(obj);
                csiShape2D spp = this.getShape2D(mode, rif);
                if (!Object.Equals(spp, null))
                    spp.draw(mode.cadView);
            }

            mode.cadView.changeLayer(oldlayer);
        }
    }
}
