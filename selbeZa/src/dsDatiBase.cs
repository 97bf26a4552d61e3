/*
 * Defines two area entities that are drawn as closed polygons in plan view on a territory:
 * drainage basins and territory zones. Both get their reference point from the territory object
 * that init fetches, so getRif, getShape2D and draw need init to have run first. Basins share one
 * static list of candidate outlets, refreshed through the getRecapiti delegate during init; this
 * list feeds the Recapito dropdown and the nearest-outlet search. Basins also import polygons from
 * semicolon-separated text files and expose simulation series for charts. Zones keep inhabitants
 * and density consistent with their area through recalc, which runs on init and on action 99.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Office2010.Drawing;
using selbeZa;
using DocumentFormat.OpenXml.Drawing;
using System.Security.Cryptography;
using System.Globalization;

namespace selbeZa
{
    public class csiBacinoIdrografico : csiElement
    {
        /// <summary>
        /// Delegate supplied from outside; init calls it with the basin name to rebuild
        /// _ListofRecapiti, and skips it when it is null.
        /// </summary>
        public static getListS getRecapiti;
        /// <summary>
        /// Static, so every basin shares the list last produced by getRecapiti. Recapito,
        /// getRecapito and the dropdown converter all read it, and it stays null until a delegate
        /// has run.
        /// </summary>
        public static string[] _ListofRecapiti = null;
        /// <summary>
        /// When false, action 99 does nothing except return true, so neither the outlet
        /// notification nor the reset to "(non assegnato)" happens.
        /// </summary>
        public static bool bUpdateAut = true;
        private const string catMaxQRete = "P) Stima massime portate rete";
        private const string catSimul = "S) Simulazione";
        /// <summary>
        /// Set only in init and dereferenced by getRif, getRif(x, y) and loadExternalData; before
        /// init it is null.
        /// </summary>
        csiTerritorio territorio = null;

        public csiBacinoIdrografico(csiComponent component) : base(component, 0)
        {
        }

        public csiBacinoIdrografico(csiComponent component, int index) : base(component, index)
        {
        }

        public csiBacinoIdrografico(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) { init(); }
        }

        public override void setDefault()
        {
            base.setDefault();
            // Copies Phi and Wp from the object the component returns for this type, then
            // overrides the name with the next free one using prefix "B".
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "B");
        }

        public override void init()
        {
            base.init();
            // Fetches territory index 1; its reference point is the origin for all stored
            // coordinates of this element.
            territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            if (!Equals(getRecapiti, null))
                _ListofRecapiti = getRecapiti(Nome);
        }

        public override string objectName()
        {
            return "BacinoIdrografico";
        }

        public override string objectListName()
        {
            return "BacinoIdrografico";
        }

        public override int csiType()
        {
            return 605;
        }

        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[2] { "$ID", "1" };
        }

        public override int getIcon(int mode)
        {
            return 1207;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "areale";
            return "";
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public static csiBacinoIdrografico add(csiComponent component, String Name, point3D[] coords)
        {
            csiBacinoIdrografico obj = new csiBacinoIdrografico(component);
            obj.createDataRow();
            obj.setDefault();
            // Keeps the requested name only if no basin already has it; otherwise the automatic
            // name from setDefault stays, so duplicate names are never created here.
            if (Equals(component.getObject(obj.csiType(), "Nome", Name), null))
                obj.Nome = Name;
            obj.saveCoords(0, coords);
            component.addNewObject(obj);
            return obj;
        }

        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            // Input points arrive in absolute coordinates and are stored relative to the territory
            // reference point, e.g. X=1500 with rif.x=1000 is stored as 500.
            csiRifInfo rif = getRif();
            coords = new point3D[X.Length];
            // Without a Z array every point gets z=0 instead of reading a missing array.
            if (!Equals(Z, null))
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
                saveCoords(mode.drawmode, coords);
            }
            else
            {
                for (int i = 1; i <= X.Length; i++)
                    coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
                saveCoords(mode.drawmode, coords);
            }
            return true;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            base.newGraphObject(req);

            csiActionCommand a = new csiActionCommand();
            a.cmd = 24;
            a.target = req.cadview;
            a.csiObj = component.getObject(csiType(), 0);
            a.csiObj.createDataRow();
            a.csiObj.setDefault();
            // The new object's name is set to its own ID value, overriding the "B" name that
            // setDefault produced.
            a.csiObj.setVar("Nome", a.csiObj.getVarI("ID"));
            a.ot_type = csiType();
            a.component = component;
            // A non-null result from handleCommand makes this method report false; only a null
            // result counts as success.
            if (!Equals(component.handleCommand(a), null)) return false;
            return true;
        }


        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D t = new csiShape2D(this);
            t.setTooltip(getTooltip(mode));
            t.setLink(csiType(), ID);
            t.color = csiColor.black;
            // Works on copies of coords because point3D is mutated below; editing coords directly
            // would shift the stored geometry.
            point3D[] l = new point3D[coords.Length];

            for (int i = 1; i <= l.Length; i++)
                l[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            // Shifts every point so the first vertex becomes the origin. Iterating in reverse
            // leaves l[0] until last, so its offset is still intact while the others are shifted;
            // e.g. points (10,5),(14,9) become (0,0),(4,4). A forward pass would zero l[0] first
            // and leave the rest unchanged.
            foreach (point3D p in l.Reverse())
            {
                p.x -= l[0].x;
                p.y -= l[0].y;
            }

            t.setPolyline("//", csiColor.black, l, true,0, "");
            if (!Equals(rif, null))
                t.translate(rif.x + X, rif.y + Y);

           point3D b= csiRappresentazioneArea.getBaricentro(l);
            return t;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            // The surface is divided by 10000 and printed with no decimals, so 250000 surface
            // units show as "S=25 mq".
            double S = getSuperficie() / 10000;
            string strTooltipText = Nome + " (S=" + S.ToString("0") + " mq";

            strTooltipText = strTooltipText + " Phi=" + Phi.ToString("0.##") + " Wp=" + Wp.ToString("0.##") + ")";
            // The outlet line is appended only when Recapito is non-empty.
            if (!Recapito.Equals(""))
                strTooltipText = strTooltipText + "\r\n->" + Recapito;

            return strTooltipText;
        }

        public override bool canLoadExternalData(int mode)
        {
            return true;
        }

        public override String getFilterImportData(int mode)
        {
            return "File di testo|*.csv;*.dat;*.txt";
        }

        // il file presenta la seguente struttura:
        // Nome;x_i,y_i(poligono in metri);Recapito;Phi;Wp
        public override bool loadExternalData(string filename)
        {
            // Both origin coordinates are read before the loop, which needs territorio to be set
            // by init.
            double xT = territorio.getX();
            double yT = territorio.getY();

            int k = 0;
            StreamReader r;
            r = new StreamReader(filename);
            try
            {
            // The first line is read and discarded as a header; parsing starts from the second
            // line.
            string line = r.ReadLine();
            line = r.ReadLine();

            while (!Equals(line, null))
            {
                k++;
                // Blank, whitespace-only and '#' comment lines are skipped, and so are rows with
                // fewer than five fields.
                if (line.Equals("") || line.Trim().Equals("") || line[0] == '#')
                {
                    line = r.ReadLine();
                    continue;
                }

                string[] l = line.Split(new char[] { ';' });
                if (l.Length < 5)
                {
                    line = r.ReadLine();
                    continue;
                }

                // Each valid row creates a new csiAreaColante, not a basin, and adds it to the
                // component.
                csiAreaColante c = (csiAreaColante)component.getObject(eiEntityName.core_RcAreaColante, 0);
                c.createDataRow();
                c.setDefault();
                c.Nome = l[0];
                string[] coord = l[1].Split(new char[] { ',' });
                // The coordinate list must hold at least two x,y pairs and an even count;
                // otherwise the row is skipped. That object has already been created with
                // createDataRow and setDefault, but it is not added to the component.
                if (coord.Length < 4 || coord.Length % 2 != 0)
                {
                    line = r.ReadLine();
                    continue;
                }
                point3D[] p = new point3D[coord.Length / 2];
                int j = 0;
                for (int i = 1; i <= coord.Length; i += 2)
                {
                    // Coordinates are parsed with the invariant culture, scaled by 100 and made
                    // relative to the territory origin; e.g. "12.5,3" with origin (1000,200) gives
                    // (250,100).
                    p[j] = new point3D(Convert.ToDouble(coord[i - 1], CultureInfo.InvariantCulture)*100, Convert.ToDouble(coord[i], CultureInfo.InvariantCulture)*100);
                    if (!Equals(territorio, null))
                    {
                        p[j].x -= xT;
                        p[j].y -= yT;
                    }


                    j++;
                }
                c.saveCoords(0, p);
                // A "?" in the outlet field asks getRecapito to pick the nearest outlet from the
                // polygon just saved.
                if (!l[2].Equals("?")) c.Recapito = l[2]; else { c.Recapito = c.getRecapito(); }
                // Phi and Wp use the current culture, unlike the coordinates, so their decimal
                // separator follows the system settings.
                c.Phi = Convert.ToDouble(l[3]);
                c.Wp = Convert.ToDouble(l[4]);
                component.addNewObject(c);
                line = r.ReadLine();
            }
            }
            finally
            {
                // The reader is closed even if a conversion throws mid-file; an exception still
                // propagates to the caller.
                r.Close();
            }
            return true;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiBacinoIdrografico d = (csiBacinoIdrografico)csiObj;

            Phi = d.Phi;
            Wp = d.Wp;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> com = base.getCommands();
            if (Equals(com, null))
                com = new Dictionary<string, csiActionCommand>();

            // The "Grafici" command is offered only when the component has the "Solutore" flag.
            // Dictionary.Add throws if the base already holds a command with that title.
            if (csiActionCommand.CheckFlag(component, this, "Solutore", false))
            {
                csiActionCommand m = new csiActionCommand(component, this);
                m.cmd = 12;
                m.ot_type = csiType();
                m.objID = ID;
                m.title = "Grafici";
                m.icon = 250;
                m.bDataEditView = true;
                m.bCADView = true;
                m.bDataListView = true;
                com.Add(m.title, m);
            }
            return com;
        }

        public override string[] getChartList()
        {
            // The order matches getChartData modes 1 to 4: rainfall, evap, infil, runoff.
            return new string[4]{
                "Simul.rainfall",
                "Simul.evap",
                "Simul.infil",
                "Simul.runoff",
            };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData cd = null;
            if (mode.mode == 1)     // Pioggia distribuita su area
                cd = component.getSimulChartData(mode, this, "rainfall");
            else if (mode.mode == 2)   // Evapotraspirazione
                cd = component.getSimulChartData(mode, this, "evap");
            else if (mode.mode == 3)    // Perdite da infiltrazione
                cd = component.getSimulChartData(mode, this, "infil");
            else if (mode.mode == 4)    // Portate generate da bacino
                cd = component.getSimulChartData(mode, this, "runoff");
            // Any mode outside 1 to 4 returns null.
            return cd;
        }

        public string getRecapito()
        {
            double min = -1;
            // The first list entry is the fallback when the basin has no stored polygon or no
            // entry resolves to a type 115 element; the list must be non-null here.
            string value = _ListofRecapiti[0];
            point3D[] L = this.loadCoords(0);
            if (Equals(L, null)) return value;

            // Distances are measured from the polygon centroid to the point halfway along each
            // transport element. Lunghezza*100/2 gives the progressive distance, so a 40-long
            // element is sampled at 2000.
            point3D b = selbeZa.csiRappresentazioneArea.getBaricentro(L);
            for (int i = 1; i <= _ListofRecapiti.Length; i++)
            {
                csiObject o = component.getElementByLinkName(115, _ListofRecapiti[i - 1]);
                if (!Equals(o, null))
                {
                    if (o.csiType() == 115)
                    {
                        csiEMTrasporto t = (csiEMTrasporto)o;
                        point3D p = selbeZa.csiRappresentazioneMultiLinea.getPointByProg(t, t.Lunghezza * 100 / 2, false);
                        double dist = selbeZa.core.geometry.calcDist(b, p);
                        // Keeps the closest candidate, with -1 marking that none has been measured
                        // yet; on equal distances the earlier entry wins.
                        if (min == -1 || dist < min)
                        {
                            min = dist;
                            value = _ListofRecapiti[i - 1];
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Makes Recapito a closed dropdown: users can only pick names from the shared list.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Returns values only for the Recapito property and null for any other property.
                if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(_ListofRecapiti);
                else
                    return null;
            }
        }

        [Description("Recapito")]
        [Category("A) Generale")]
        [Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                // With no list loaded the default is an empty string; otherwise the stored value
                // falls back to the first candidate outlet.
                if (Equals(_ListofRecapiti, null))
                    return getCheckString("Recapito", "");
                return getCheckString("Recapito", _ListofRecapiti[0]);
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        [Description("Coeff. di afflusso/% di area impermeabile")]
        [Category(catMaxQRete)]
        [FilterColor(true)]
        public double Phi
        {
            get
            {
                return getVarD("Phi");
            }
            set
            {
                setVar("Phi", value);
            }
        }

        [Range("[0;100]")]
        [Description("Volume piccoli invasi [mc/ha]")]
        [Category(catMaxQRete)]
        [Position(-1, -1, 0)]
        [FilterColor(true)]
        public double Wp
        {
            get
            {
                return getVarD("Wp");
            }
            set
            {
                // Writes through setVarRange, the path paired with the declared [0;100] Range,
                // while Phi uses plain setVar.
                setVarRange("Wp", value);
            }
        }

        /// <summary>
        /// The simulation properties are read-only views of stored variables; this class never
        /// writes them.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Description("Rainfall")]
        [Category(catSimul)]
        public double rainfall
        {
            get
            {
                return getVarD("rainfall");
            }
        }

        [Description("Evapotraspirazione")]
        [Category(catSimul)]
        public double evap
        {
            get
            {
                return getVarD("evap");
            }
        }

        [Description("Infiltrazione")]
        [Category(catSimul)]
        public double infil
        {
            get
            {
                return getVarD("infil");
            }
        }

        [Description("Runoff")]
        [Category(catSimul)]
        public double runoff
        {
            get
            {
                return getVarD("runoff");
            }
        }

        public override void draw(csiDrawMode mode)
        {
            // Carico le coordinate dei punti
            coords = loadCoords(mode.drawmode);
            // Drawing stops silently when no coordinates are stored for the current draw mode.
            if (Equals(coords, null)) return;

            csiObject load = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);


            // The previous layer is remembered and restored at the end, so later drawing is not
            // left on this object's layer.
            string current_layer = mode.cadView.changeLayer(objectName());
            // Only draw mode 0 produces a shape; mode 1 draws nothing.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(load);
                csiShape2D shape = getShape2D(mode, rif);
                if (!Equals(shape, null)) shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
            }
            mode.cadView.changeLayer(current_layer);
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                if (bUpdateAut)
                {
                    // Resolves the outlet by its key name. If found, it is asked to recalc with
                    // "@Ac" from this basin; otherwise Recapito is overwritten with "(non
                    // assegnato)".
                    csiObject o = csiObjectLink.getCsiObjectByKeyName(component, Recapito);
                    if (!Equals(o, null))
                        o.calc(this, "@Ac", 0);
                    else
                        Recapito = "(non assegnato)";
                }
                return true;
            }
            // Other actions go to the base implementation.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

    }

    /// <summary>
    /// Territory zone with inhabitants, density and surface. Any two of these stay consistent
    /// through recalc, with density in inhabitants per square kilometre.
    /// </summary>
    public class csiZonaTerritorio : csiAnnotation
    {

        csiTerritorio territorio = null;
        public csiZonaTerritorio(csiComponent component) : base(component, 0)
        {
        }

        public csiZonaTerritorio(csiComponent component, int index) : base(component, index)
        {
            // Unlike the basin, this constructor always runs init.
            init();
        }

        public csiZonaTerritorio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) { init(); }
        }

        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "Z");
        }

        public override void init()
        {
            base.init();
            territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);
            // On every init, inhabitants are recomputed from the stored density and the current
            // area, so density is treated as the master value here.
            recalc("Densità");
        }

        public override string objectName()
        {
            return "ZonaTerritorio";
        }

        public override string objectListName()
        {
            return "ZonaTerritorio";
        }
        
        public override int csiType()
        {
            return 514;
        }

        public override int csiParent()
        {
            return 113;
        }

        public override int getIcon(int mode)
        {
            return 377;
        }

        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "areale";
            return "";
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            return Nome + " S="+Skmq.ToString("0.##")+" kmq \r\n"+Abitanti.ToString("0")+" ab ("+Densità.ToString("0")+" ab/kmq)";
        }


        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiZonaTerritorio r = (csiZonaTerritorio)csiObj;
            Abitanti = r.Abitanti;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("Abitanti"))
            {
                // Editing inhabitants updates density: 5000 inhabitants on 2.5 kmq gives 2000. A
                // zero or negative area forces density to 0.
                double s = getSKmq();
                if (s > 0)   Densità = Abitanti / s;
                else         Densità = 0;
                return true;
            }
            else if (name.Equals("Densità"))
            {
                double s = getSKmq();
                // Editing density updates inhabitants: 2000 ab/kmq on 2.5 kmq gives 5000. A zero
                // or negative area forces inhabitants to 0.
                if (s > 0)  Abitanti = Densità * s;
                else          Abitanti = 0;
                return true;
            }
            // Any other property name leaves both values untouched and returns false.
            return false;
        }

        public double getSKmq()
        {
            // Divides the surface by 1,000,000 in total, so 2,500,000 surface units give 2.5 kmq.
            return getSuperficie() / 10000 / 100;
        }

        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand a = new csiActionCommand();
            a.cmd = 24;
            a.target = req.cadview;
            a.csiObj = component.getObject(csiType(), 0);
            a.csiObj.createDataRow();
            a.csiObj.setDefault();
            a.ot_type = csiType();
            a.component = component;
            // Unlike the basin version, it does not call base.newGraphObject and keeps the
            // automatic name; a non-null handleCommand result still returns false.
            if (!Equals(component.handleCommand(a), null)) return false;
            return true;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (action == 99)
            {
                // param3 carries the name of the edited property, so only "Abitanti" or "Densità"
                // trigger a recalculation.
                recalc(param3);
                return true;
            }
            // Any other action returns false without reaching the base implementation.
            return false;
        }

        [DisplayName("Abitanti")]
        [Description("Numero di abitanti nella zona")]
        [Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(0)]
        [FilterColor(true)]
        public double Abitanti
        {
            get
            {
                return getVarD("Abitanti");
            }
            set
            {
                setVar("Abitanti", value);
            }
        }

        [DisplayName("Densità abitativa")]
        [Description("Densità abitativa [ab/kmq]")]
        [Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(0)]
        [FilterColor(true)]
        public double Densità
        {
            get
            {
                return getVarD("Densità");
            }
            set
            {
                setVar("Densità", value);
            }
        }

        [DisplayName("Superficie")]
        [Description("Superficie in kmq")]
        [Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [FilterColor(true)]
        public double Skmq
        {
            get
            {
                // Recomputes the area on every read and passes it through setVarD, so the stored
                // "Skmq" follows the current geometry.
                return setVarD("Skmq", getSKmq());
            }
        }

        public override void draw(csiDrawMode mode)
        {
            // Unlike the basin, it does not reload coords here; it uses whatever coords already
            // holds.
            csiObject load = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
            string current_layer = mode.cadView.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                csiShape2D shape = getShape2D(mode, getRif(load));
                if (!Equals(shape, null)) shape.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
            }

            mode.cadView.changeLayer(current_layer);
        }
      
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D t = new csiShape2D(this);
            t.setTooltip(getTooltip(mode));
            t.setLink(csiType(), ID);
            t.color = csiColor.black;
            // Same shift as the basin shape: the copies are moved so the first vertex is the
            // origin, then translated to the reference point plus X,Y.
            point3D[] l = new point3D[coords.Length];

            for (int i = 1; i <= l.Length; i++)
                l[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);

            foreach (point3D p in l.Reverse())
            {
                p.x -= l[0].x;
                p.y -= l[0].y;
            }

            t.setPolyline("//", csiColor.black, l, true, 0, "");
            if (!Equals(rif, null))
                t.translate(rif.x + X, rif.y + Y);

            point3D b = csiRappresentazioneArea.getBaricentro(l);
            return t;
        }

       
    }

}
