/*
 * Models a consumption area as a polygon whose vertices are kept in coordinate slot 0
 * (loadCoords/saveCoords), and hands area, perimeter, drawing and vertex editing to
 * csiRappresentazioneArea. init must run before geometry references or recipient lookups are used:
 * it fetches the territory and fills the two static lists behind the Recapito and ProfiloConsumo
 * drop-downs, lists that every instance shares and that each init rebuilds. loadExternalData
 * creates new areas from a semicolon-separated text file. Where a recipient or user count is given
 * as "?", it derives the recipient with getRecapito and gets the user count through action 99 in
 * ExecuteAction.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class csiAreaConsumo : csiAnnotation, ICsiPolyline, ICsiObject
    {
        /// <summary>
        /// Static, so it is shared by every instance and overwritten by each init. Index 0 always
        /// holds "(non assegnato)", which getRecapito and the Recapito getter use as the fallback
        /// value.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        public static string[] _ListofProfiloConsumi = null;
        /// <summary>
        /// When false, action 99 in ExecuteAction skips asking the recipient to recalculate its
        /// users.
        /// </summary>
        public static bool bUpdateAut = true;
        /// <summary>
        /// Stays null until init runs, so the one-argument constructor leaves getRif and calc
        /// without a territory until init is called.
        /// </summary>
        private csiTerritorio territorio = null;
        /// <summary>
        /// Unlike the other constructors, this one does not call init, so the static lists and
        /// territorio are left as they are.
        /// </summary>
        public csiAreaConsumo(csiComponent component)
               : base(component, 0)
        {
        }
        public csiAreaConsumo(csiComponent component, int index)
           : base(component, index)
        {
            init();
        }
        public csiAreaConsumo(csiComponent component, int index, bool bInit)
          : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // Copies the values of the type's template object first, then gives the object a fresh
            // name with prefix "A", so the copied name does not survive.
            copyFrom(component.getObject(this.csiType()));
            Nome = component.getNextName(this.csiType(), "A");
        }
        public override void init()
        {
            base.init();
            territorio = component.getTerritorio();
            // Recapiti
            _ListofRecapiti = getRecapitiAreeConsumo(Nome);
            // Refills the profile list from column "Nome" of the given table. The current array is
            // passed in, so the component may reuse or replace it.
            _ListofProfiloConsumi = component.fillStringList(_ListofProfiloConsumi, 5074, "Nome", true);
        }
        public override string objectName()
        {
            return "AreaConsumo";
        }
        public override string objectListName()
        {
            return "AreaConsumo";
        }
        public override int csiType()
        {
            return 538;
        }
        public override int csiParent()
        {
            return 113;
        } // territorio
        public override string[] csiParentRelation()
        {
            string[] rel = { "$ID", "1" };
            return rel;
        }
        public override int getIcon(int mode)
        {
            return 1101 + 105;
        }
        public override csiRifInfo getRif()
        {
            // Both overloads need territorio to be set by init before they are called.
            return territorio.getChildRif();
        }
        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getGeometryType(string viewtype)
        {
            // Only the plan view has a geometry (an area). Any other view type gets an empty
            // string.
            if (viewtype.Equals("pianta"))
                return "areale";
            return "";
        }

        public override bool HasEtichette()
        {
            return true;
        }

        public override string[] getNewObjectList()
        {
            string[] s = {
                    "Crea da polilinee"
             };
            return s;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list so the parent's hidden properties stay hidden, then adds
            // the ones this type hides.
            List<string> str = new List<string>(base.getHideProperties());
            str.AddRange(new string[] {
                    "Tipologia",
                    "Costo",
                    "Tags",
                    "TipoElemento",
                    "Disabilitato",
                    "X",
                    "Y",
                    "Z",
                    "Piano",
                    "rotZ"

                    });

            return str.ToArray();
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            double S = getSuperficie();
            // The "0" format drops decimals: an area of 1234.6 prints as "S=1235 mq".
            string ss = Nome + " (S=" + S.ToString("0") + " mq Utenza=" + Utenza + ")";
            // The recipient line is added only when Recapito is not empty.
            if (!Recapito.Equals("")) ss += "\r\n->" + Recapito;
            return ss;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws InvalidCastException if csiObj is not a csiAreaConsumo, even though
            // no specific fields are copied.
            csiAreaConsumo csiObjFrom = (csiAreaConsumo)csiObj;
        }

        public override double calc(object sender, string varname, double value)
        {
            // Any variable whose name contains "Abitanti" is answered with the territory's
            // inhabitant count inside this polygon. Every other variable gets the incoming value
            // back unchanged.
            if (varname.Contains("Abitanti"))
            {
                double x = 0.0;
                x = territorio.getNumAbitanti(loadCoords(0));
                return x;
            }
            return value;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override string getFilterImportData(int mode)
        {
            return "File di testo|*.csv;*.dat;*.txt";
        }

        public override bool loadExternalData(string filename)
        {
            // Offsets subtracted from every imported vertex, so that file coordinates become
            // relative to the territory origin.
            double dx = territorio.getX();
            double dy = territorio.getY();

            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            try
            {
            // Intestazione
            string line = file.ReadLine();
            line = file.ReadLine();
            while (!Equals(line, null))
            {
                // Blank lines, whitespace-only lines and lines starting with '#' are skipped.
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = file.ReadLine();
                    continue;
                }
                // Expected fields are name;x1,y1,x2,y2,...;recipient;users. Lines with fewer than
                // four fields are ignored.
                string[] values = line.Split(';');
                if (values.Length >= 4)
                {
                    string[] xy = values[1].Split(',');
                    // At least two x,y pairs and an even count are needed. "1,2,3" or "1,2" skips
                    // the line.
                    if (xy.Length < 4 || xy.Length % 2 != 0)
                    {
                        line = file.ReadLine();
                        continue;
                    }
                    // Takes a new object of this same type (538, as in csiType), gives it a data
                    // row and its defaults, then overwrites the name.
                    csiAreaConsumo co = (csiAreaConsumo)component.getObject(538, 0);
                    co.createDataRow();
                    co.setDefault();
                    co.Nome = values[0];
                    point3D[] coords = new point3D[xy.Length / 2];
                    int nn = 0;
                    // Pairs are read with the invariant culture (dot as decimal separator) and
                    // multiplied by 100. For example, "10,20,30,40" with territory origin (50,0)
                    // gives vertices (950,2000) and (2950,4000).
                    for (int i = 1; i <= xy.Length; i += 2)
                    {
                        coords[nn] = new point3D(Convert.ToDouble(xy[i - 1], System.Globalization.CultureInfo.InvariantCulture) * 100, Convert.ToDouble(xy[i], System.Globalization.CultureInfo.InvariantCulture) * 100);
                        if (territorio != null)
                        {
                            coords[nn].x -= dx;
                            coords[nn].y -= dy;
                        }
                        nn++;
                    }
                    // Coordinates must be saved before getRecapito runs, because it reads them
                    // back through loadCoords to find the centroid.
                    co.saveCoords(0, coords);
                    // "?" means derive the recipient: the nearest collector chosen by getRecapito.
                    if (!values[2].Equals("?")) co.Recapito = values[2];
                    else
                    {
                        co.Recapito = co.getRecapito();
                    }
                    // Convert.ToInt16 throws on text that is not a number or on values above
                    // 32767. The exception leaves the loop, and the finally block still closes the
                    // reader.
                    if (!values[3].Equals("?")) co.Utenza = Convert.ToInt16(values[3]);
                    else
                        // Utenza
                        co.ExecuteAction(this, 99, 0, 0, "");
                    component.addNewObject(co);
                }
                line = file.ReadLine();
            }
            }
            finally
            {
                file.Close();
            }
            return true;
        }
        // ICsiPolyline
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return csiRappresentazioneArea.newGraphObject(this, req);
        }
        public override double getSuperficie()
        {
            return csiRappresentazioneArea.getSuperficie(loadCoords(0));
        }

        /// <summary>
        /// The Nome parameter is not used. The result always starts with "(non assegnato)",
        /// followed by the link name of each csiPozzettoAcquedotto object, if any exist.
        /// </summary>
        public string[] getRecapitiAreeConsumo(string Nome)
        {
            List<string> l = new List<string>();
            l.Add("(non assegnato)");
            csiObject[] arc = component.getObjects(csiEntities.csiPozzettoAcquedotto);

            if (!Equals(arc, null))
            {
                foreach (csiObject co in arc)
                    l.Add(co.getLinkName());
            }

            return l.ToArray();
        }

        /// <summary>
        /// Returns the entry of _ListofRecapiti whose collector midpoint is nearest to the area's
        /// centroid. It uses the current static list, so init must have filled it.
        /// </summary>
        public string getRecapito()
        {
            // -1 marks "no candidate yet", so the first collector found is always accepted.
            double minDist = -1;
            string minNome = _ListofRecapiti[0];
            point3D[] coords = loadCoords(0);
            // ritornare "(non assegnato)" se non vi sono recapiti
            if (Equals(coords, null))
                return minNome;
            point3D baric = csiRappresentazioneArea.getBaricentro(coords);
            // Entries that do not resolve to a type 115 element are skipped, including "(non
            // assegnato)". If none resolve, the first entry is returned.
            for (int i = 1; i <= _ListofRecapiti.Length; i++)
            {
                csiObject csiobj = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (!Equals(csiobj, null))
                {
                    if (csiobj.csiType() == 115)/// collettori
                    {
                        csiEMTrasporto cc = (csiEMTrasporto)csiobj;
                        // The midpoint is found by progressive distance: half the length, scaled
                        // by 100 like the imported coordinates. For example, a Lunghezza of 40
                        // gives progressive 2000.
                        point3D md = csiRappresentazioneMultiLinea.getPointByProg(cc, cc.Lunghezza * 100 / 2, false);
                        double dd = geometry.calcDist(baric, md);
                        if (minDist == -1 || dd < minDist)
                        {
                            minDist = dd;
                            minNome = _ListofRecapiti[i - 1];
                        }
                    }
                }
            }
            return minNome;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneArea.getShape2D(this, mode, rif);
        }
        public override void draw(csiDrawMode mode)
        {
            csiRappresentazioneArea.draw(this, mode, false);
        }

        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Description("Superficie")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(0, 1)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Superficie
        {
            // The value is recomputed from the vertices on every read and written back to the row
            // with setVarD, so a stored value never goes stale.
            get { return setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords(0))); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Perimetro")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(0, 1)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Perimetro
        {
            get { return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0))); }
        }
        // QTIE
        private class objStringConverter : System.ComponentModel.StringConverter
        {
            public override Boolean GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                // The list is picked by property name. Any other property gets null, meaning no
                // standard values.
                if (context.PropertyDescriptor.Name.Equals("Recapito"))

                    return new StandardValuesCollection(_ListofRecapiti);

                else
                    if (context.PropertyDescriptor.Name.Equals("ProfiloConsumo"))
                    return new StandardValuesCollection(_ListofProfiloConsumi);

                return null;
            }
        }

        [System.ComponentModel.Description("Recapito")]
        [System.ComponentModel.Category("A) Generale")]
        [Position(-1, 1, 0)]
        [System.ComponentModel.TypeConverterAttribute(typeof(csiAreaConsumo.objStringConverter))]
        public string Recapito
        {
            // Before init has filled the list, the fallback is an empty string instead of "(non
            // assegnato)".
            get { if (_ListofRecapiti != null) return getCheckString("Recapito", _ListofRecapiti[0]); return getCheckString("Recapito", ""); }
            set { setVar("Recapito", value); }
        }

        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [FilterColor(true)]
        [System.ComponentModel.Description("Utenza: abitanti,addetti,allievi")]
        [System.ComponentModel.Category("A) Generale")]
        public int Utenza
        {
            get { return getVarI("Utenza"); }
            set { setVar("Utenza", value); }
        }


        [System.ComponentModel.Description("ProfiloConsumo")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverterAttribute(typeof(csiAreaConsumo.objStringConverter))]
        public string ProfiloConsumo
        {
            // Same fallback rule as Recapito, based on the profile list.
            get { if (_ListofProfiloConsumi != null) return getCheckString("ProfiloConsumo", _ListofProfiloConsumi[0]); return getCheckString("ProfiloConsumo", ""); }
            set { setVar("ProfiloConsumo", value); }
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 looks up the object named in Recapito and asks it to recompute "@Utenze".
            // The base handler then runs for every action, including 99.
            if (action == 99)
            {
                if (bUpdateAut)
                {
                    csiObject csiobj = csiObjectLink.getCsiObjectByKeyName(component, this.Recapito);
                    if (!Equals(csiobj, null))
                        csiobj.calc(this, "@Utenze", 0);
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void setFirstPointVertex(csiDrawMode mode, int index)
        {
            csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
        public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
        {
            csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
        }
        public void removeVertex(int index)
        {
            csiRappresentazioneArea.removeVertex(this, index);
        }
        public point3D getVertex(int index)
        {
            return csiRappresentazioneArea.getVertex(this, index);
        }
        public void insertVertex(csiDrawMode mode, int index, double x, double y)
        {
            // These two build a new helper bound to this object. The ones below use
            // getRappresentazione, which also preloads the coordinates.
            new csiRappresentazioneArea(this).insertVertex(mode, index, x, y);
        }
        public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
        {
            new csiRappresentazioneArea(this).insertVertexRelative(mode, index, dx, dy);
        }
        public void invertVertex()
        {
            getRappresentazione().invertVertex(null);
        }
        public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
        {
            return getRappresentazione().getNearestVertex(mode, coords, x, y, bLocal);
        }
        public double getProg(int v, bool b3D)
        {
            return getRappresentazione().getProg(v, b3D);
        }
        public double getLunghezza(bool b3D)
        {
            return getRappresentazione().getLunghezza(null, b3D);
        }
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
        {
            return getRappresentazione().checkOperation(mode, op);
        }
        /// <summary>
        /// A new helper is built on each call, so vertex edits made elsewhere are seen through a
        /// fresh loadCoords.
        /// </summary>
        csiRappresentazioneArea getRappresentazione()
        {
            csiRappresentazioneArea area = new csiRappresentazioneArea(this);
            area.coords = loadCoords(0);
            return area;
        }
    }
}
