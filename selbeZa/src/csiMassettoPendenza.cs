/*
 * Represents a sloped screed as an area building element with slope, thickness and surface,
 * draining to a chosen outlet (Recapito). The outlet choices are a static list shared by all
 * instances. That list is rebuilt from the objects of four element types whenever an instance is
 * initialised, and both the Recapito getter and the property drop-down read it. In plan mode the
 * screed is drawn as an area, with dashed lines and markers running from its centroid to the
 * outlet; in other modes it is drawn as a point. The surface is stored from the polygon, and
 * action 99 rotates the element towards its outlet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiMassettoPendenza : csiBuildingElement
    {
        /// <summary>
        /// Shared by every instance and replaced by each checkRecapiti call. Its first entry is
        /// always "(non assegnato)".
        /// </summary>
        internal static string[] _ListofRecapiti;

        /// <summary>
        /// This constructor skips init, so it sets up neither the thickness default nor the outlet
        /// list.
        /// </summary>
        public csiMassettoPendenza(csiComponent component) : base(component)
        {
        }

        public csiMassettoPendenza(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiMassettoPendenza(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Base defaults are applied first, then values copied from the object the component
            // returns for type 431. A new name is assigned last, so the copied Nome is replaced.
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        } 

        public override void init()
        {
            base.init();
            // A zero thickness becomes 0.1, so a fresh screed has a nonzero extrusion height and
            // volume.
            if (spessore == 0) spessore = 0.1;
            // The shared outlet list is rebuilt only here. An outlet created after the last init
            // therefore appears only once some screed is initialised again.
            checkRecapiti();
        }

        public override string objectName() { return "MassettoPendenza"; }
        public override string objectListName() { return "Massetti"; }
        public override int csiType() { return 431; }
        public override int getIcon(int mode) { return 1025; }

        public override bool HasEtichette() { return true; }
        public override double getAltezzaEstrusione() { return spessore; }

        /// <summary>
        /// The element is a point in the schema view and an area in the plan view. Any other view
        /// name yields an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("schema"))
                return "puntuale";
            else if (viewtype.Equals("pianta"))
                return "areale";
            else
                return "";
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string s = "";
            // With Nome M1, a slope of 1.456 and a surface of 12.3, the text reads "Massetto
            // M1(1.46%)", then "->" and the outlet, then "S=12.3 mq".
            s += "Massetto " + this.Nome + "(" + this.pendenza.ToString("0.##") + "%)";
            s += "\n->" + this.Recapito;
            s += "\nS=" + this.getSuperficie().ToString("0.##") + " mq";
            return s;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // The cast throws when the source is a different type. Slope, thickness, stored
            // surface and outlet are copied after the base fields.
            csiMassettoPendenza obj = (csiMassettoPendenza)csiObj;
            this.pendenza = obj.pendenza;
            this.spessore = obj.spessore;
            this.superficie = obj.superficie;
            this.Recapito = obj.Recapito;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // Base checks run first, and any base failure is returned unchanged.
            csiCheck chk = base.getCheck(mode);
            if (!chk.bResult) return chk;

            // An insert fails with fewer than three vertices. When coords is null this test is
            // skipped and the surface test below decides.
            if (mode == checkMode.insert && coords != null && coords.Length < 3) return csiCheck.getFalse("Coordinate non valide");
            // Every mode except delete rejects a zero stored surface.
            if (mode != checkMode.delete && this.getSuperficie() == 0) return csiCheck.getFalse("La superficie dell'elemento è nulla"); 
            // Only verify mode requires an outlet, and it treats both an empty value and the
            // placeholder as missing.
            if (mode == checkMode.verify && (this.Recapito.Equals("") || this.Recapito.Equals("(non assegnato)"))) return csiCheck.getFalse("Recapito mancante"); 

            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            list.AddRange(new string[] { "Tipologia", "X", "Y", "Z", "rotZ" });
            // Removing XLog and YLog makes them visible even if the base hides them; Remove does
            // nothing when they are absent.
            list.Remove("XLog");
            list.Remove("YLog");
            return list.ToArray();
        }
        /// <summary>
        /// Returns the stored value, not a fresh area from the vertices. It changes only when
        /// superficie is set, for example in setLocation.
        /// </summary>
        public override double getSuperficie() { return this.superficie; }

        public override double calc(Object sender, string varname, double value)
        {
            if (varname.Equals("superficie"))
            {
                // This replaces the coords field with the plan vertices, which getShape2D later
                // uses as its origin.
                coords = loadCoords(0);
                if (coords != null && coords.Length >= 3)
                    return csiRappresentazioneArea.getSuperficie(coords);
                
            }
            // With fewer than three vertices, or any other variable name, the caller's value is
            // returned unchanged.
            return value;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Only command 1 in mode 0 gets these columns.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    ac.columns = "Nome;Pendenza;Spessore;Piano;Recapito";
                }
            }
            return ac;
         
        }

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 treats param3 as the name of the property to recompute; any other action
            // goes to the base.
            if (action == 99)
            {
                this.recalc(param3);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// The outlet candidates are objects of these four types. getRecapito and checkRecapiti
        /// both use this list, so changing it changes the choices and the lookup together.
        /// </summary>
        public List<int>  getTipiRecapito()
        {
            List<int> l = new List<int>();
            l.Add(429);
            l.Add(546);
            l.Add(547);
            l.Add(116);
            return l;
        }
        public ICsiElementoImpianto getRecapito()
        {
            // The cast assumes the object found by link name implements ICsiElementoImpianto.
            return (ICsiElementoImpianto)this.component.getElementoByLinkName(this.getTipiRecapito().ToArray(), this.Recapito);
        }


        public void checkRecapiti()
        {

            csiObject[] l = null;
            List<string> _list = new List<string>();
            // The placeholder comes first so the getter can fall back to index 0 for an unknown
            // value.
            _list.Add("(non assegnato)");

            foreach (int type in this.getTipiRecapito())
            {
                l = component.getObjects(type);
                if (l != null)
                {
                    // Each object of the candidate types is cast to csiProduct to obtain its link
                    // name.
                    foreach (csiProduct el in l)
                    _list.Add(el.getLinkName());
                }

            }
            _ListofRecapiti = _list.ToArray();
        }

        [Description("Recapito di scarico")]
        [Category("B) Posizione")]
        [Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                string v = getVarS("Recapito");
                // A stored value missing from the list reads as the first entry, the placeholder,
                // without changing the stored value. Before any init the list is null and the raw
                // value is returned.
                if (_ListofRecapiti != null && !ExtStrings.existsString(v, _ListofRecapiti))
                {
                    return _ListofRecapiti[0];
                }
                return v;
            }
            set
            {
                setVar("Recapito", value);
            }
        }


        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Spessore")]
        [Description("Spessore")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double spessore
        {
            get
            {
                return getVarD("spessore");
            }
            set
            {
                setVar("spessore", value);
            }
        }

        [DisplayName("Pendenza")]
        [Description("Pendenza [%]")]
        [Category("C) Geometria")]
        public double pendenza
        {
            get
            {
                return getVarD("pendenza");
            }
            set
            {
                setVar("pendenza", value);
            }
        }

        [SdM(uSdM.mq, uSdM.ftsq)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Superficie")]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double superficie
        {
            get
            {
                return getVarD("superficie");
            }
            set
            {
                setVar("superficie", value);
            }
        }

        /// <summary>
        /// Offers a fixed drop-down from which only listed values can be picked. Piano takes the
        /// floors from csiEdificio, and Recapito takes the shared outlet list.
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
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new StandardValuesCollection(csiMassettoPendenza._ListofRecapiti);
                // Any other property gets no standard values.
                return null;
            }
        }

        public bool viewCheckMode()
        {
            return true;
        }
        /// <summary>
        /// For example, a surface of 20 and a thickness of 0.1 give a volume of 2.
        /// </summary>
        public override double getVolume() { return this.getSuperficie() * this.spessore; }


        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                // In plan draw mode the surface is recomputed from the new vertices, giving 0 when
                // fewer than three exist.
                if (mode.drawmode == 0) this.superficie = this.calc(this, "superficie", 0);
                return true;
            }
            return false;
        }

        public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
        {
            // Sets the style to the object name before the graphic is created.
            setVar("Stile", this.objectName());
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode == 0)
            {
                // The area shape is built first, and the outlet lines are then added to it.
                csiShape2D shape = csiRappresentazioneArea.getShape2D(this, mode, rif);
                //Check riferimento al ricapito
                if (!this.Recapito.Equals("") && !this.Recapito.Equals("(non assegnato)"))
                {

                    // The centroid of the plan polygon is the start point of every line to the
                    // outlet.
                    point3D p0 = csiRappresentazioneArea.getBaricentro(this.loadCoords(0));
                    ICsiElementoImpianto rIFic = getRecapito();
                    if (p0 != null && rIFic != null)
                    {

                        // The outlet is fetched again by type and ID so its geometry can be read
                        // as a csiElement.
                        csiElement el = (csiElement)component.getObject(rIFic.csiType(), "ID", rIFic.getObjID().ToString());
                        if (el != null)
                        {
                            // Points are shifted by the first vertex of the coords field, which
                            // places the lines relative to that vertex inside the shape.
                            p0 = p0.toTranslate(-coords[0].x, -coords[0].y, 0);
                            if (el.getGeometryType("pianta").Equals("puntuale"))
                            {

                                point3D p = new point3D(el.getX(mode.drawmode), el.getY(mode.drawmode));
                                if (p != null)
                                {
                                    p = p.toTranslate(-coords[0].x, -coords[0].y, 0);


                                    // The dashed line is labelled "->>" plus the outlet name and
                                    // goes on the INFO layer with the component prefix, coloured
                                    // by layer.
                                    csiShape2D.line2D line = shape.addLine(p0.x, p0.y, p.x, p.y, PenStyle.dash, "->>" + this.Recapito, this.component.getPrefixLayer() + "INFO");
                                    if (line != null)
                                    {
                                        line.color = csiColor.byLayer;
                                        line.ps = PenStyle.dash;
                                    }
                                    // The angle is converted from radians to degrees to rotate the
                                    // marker along the line. The marker sits at the midpoint, for
                                    // example (1,1) between (0,0) and (2,2).
                                    double alpha = geometry.calcAngle(p0.x, p0.y, p.x, p.y) * 180 / Math.PI;
                                    point3D pd = new point3D((p0.x + p.x) / 2, (p0.y + p.y) / 2);
                                    csiShape2D dim = shape.addAuxiliaryBlock(pd.x, pd.y, "VDDIM_DEFAULT", 0.3, 0.3, alpha, this.component.getPrefixLayer() + "INFO");
                                    if (dim != null)
                                        dim.color = csiColor.byLayer;

                                }
                            }
                            else if (el.getGeometryType("pianta").Equals("lineare"))
                            {
                                // For a linear outlet its vertices go into a local array that
                                // shadows the field, so this.coords still supplies the offset.
                                point3D[] coords = el.loadCoords(mode.drawmode);
                                if (coords != null && coords.Length >= 2)
                                {
                                    csiShape2D.line2D line = null;
                                    csiShape2D dim = null;
                                    point3D pr = null;
                                    double alpha = 0;

                                    // Lines and markers are drawn to both ends of the outlet, its
                                    // first and last vertex.
                                    point3D p2 = coords[0].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);
                                    point3D p3 = coords[coords.Length - 1].toTranslate(-this.coords[0].x, -this.coords[0].y, 0);

                                    line = shape.addLine(p0.x, p0.y, p2.x, p2.y, PenStyle.dash, "->>" + this.Recapito, this.component.getPrefixLayer() + "INFO");
                                    if (line != null)
                                    {
                                        line.color = csiColor.byLayer;
                                        line.ps = PenStyle.dash;
                                    }

                                    alpha = geometry.calcAngle(p0.x, p0.y, p2.x, p2.y) * 180 / Math.PI;
                                    pr = new point3D((p0.x + p2.x) / 2, (p0.y + p2.y) / 2);
                                    dim = shape.addAuxiliaryBlock(pr.x, pr.y, "VDDIM_DEFAULT", 0.3, 0.3, alpha, this.component.getPrefixLayer() + "INFO");
                                    if (dim != null)
                                        dim.color = csiColor.byLayer;

                                    line = shape.addLine(p0.x, p0.y, p3.x, p3.y, PenStyle.dash, "->>" + this.Recapito, this.component.getPrefixLayer() + "INFO");
                                    if (line != null)
                                    {
                                        line.color = csiColor.byLayer;
                                        line.ps = PenStyle.dash;
                                    }

                                    alpha = geometry.calcAngle(p0.x, p0.y, p3.x, p3.y) * 180 / Math.PI;
                                    pr = new point3D((p0.x + p3.x) / 2, (p0.y + p3.y) / 2);
                                    dim = shape.addAuxiliaryBlock(pr.x, pr.y, "VDDIM_DEFAULT", 0.3, 0.3, alpha, this.component.getPrefixLayer() + "INFO");
                                    if (dim != null)
                                        dim.color = csiColor.byLayer;

                                }

                            }
                        }
                    }
                }

                return shape;

            }
            else
            {
                // A point still at the origin gets a random X between 0 and 5. When a floor is set
                // and found, Y is placed one above that floor's quota_pc; otherwise Y stays 0.
                if (getX(mode.drawmode) == 0 && getY(mode.drawmode) == 0)
                {
                    Random r = new Random();
                    setX(mode.drawmode, r.NextDouble() * 5);
                    if (!Piano.Equals(""))
                    {
                        csiObject oPiano = getObjPiano();
                        if (oPiano != null)
                            setY(mode.drawmode, oPiano.getVarD("quota_pc") + 1);
                    }
                }

                // Outside plan mode the element is drawn as a point.
                return csiRappresentazionePunto.getShape2D(this, mode, rif);
            }

        }

        public override bool recalc(string name)
        {
            if (name.Equals("Recapito"))
            {
                // rotZ gets the angle, in degrees, from the centroid to the outlet's first plant
                // point. It stays unchanged when the outlet or either point is missing.
                point3D p = csiRappresentazioneArea.getBaricentro(this.loadCoords(0));
                ICsiElementoImpianto rIFic = getRecapito();
                if (!Object.Equals(rIFic, null))
                {
                    point3D p1 = rIFic.getImpiantoPoint(0);
                    if (!Object.Equals(p, null) && !Object.Equals(p1, null))
                        this.setRotZ(geometry.calcAngle(p.x, p.y, p1.x, p1.y) * 180 / Math.PI);
                }

                // True is returned for Recapito even when no rotation was set; any other name
                // returns false.
                return true;
            }
            return false;
        }
    }
}
