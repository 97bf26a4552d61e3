/*
 * csiFaldaTetto is a building element drawn as a polygon in plan and as a point in the schema
 * view, draining to one or two Recapito targets chosen by link name among objects of types 546 and
 * 429. init calls checkRecapiti, which rebuilds the static _ListofRecapiti shared by every
 * instance, and objStringConverter feeds that list and csiEdificio._ListofPiani to the property
 * grid as closed drop-downs. Area lives in the superficie variable: calc derives it from the
 * mode-0 coordinates, and setLocation stores it after a design-mode placement. getCheck rejects
 * zero area and, on verify, a missing or repeated Recapito, while getShape2D in design mode adds
 * dashed arrows from the polygon's centroid toward the first Recapito.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiFaldaTetto : csiBuildingElement
    {
        /// <summary>
        /// Shared by every instance and replaced as a whole by checkRecapiti, which puts the "(non
        /// assegnato)" placeholder at index 0 followed by the link names of the type 546 objects
        /// and then the type 429 objects; it stays null until checkRecapiti first runs.
        /// </summary>
        public static string[] _ListofRecapiti = null;

        /// <summary>
        /// Property-grid converter that makes Piano, Recapito and Recapito2 closed drop-downs:
        /// because both flags return true, the grid accepts only the listed values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Chooses the list by property name: Piano reads csiEdificio._ListofPiani, both
                // recipient fields share _ListofRecapiti, and any other property gets null,
                // meaning no list.
                if (context.PropertyDescriptor.Name.Equals("Piano"))                
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                else if (context.PropertyDescriptor.Name.Equals("Recapito"))
                    return new TypeConverter.StandardValuesCollection(csiFaldaTetto._ListofRecapiti);
                else if (context.PropertyDescriptor.Name.Equals("Recapito2"))
                    return new TypeConverter.StandardValuesCollection(csiFaldaTetto._ListofRecapiti);
                else
                    return null;
            }
        }
       #region costruttori

        public csiFaldaTetto(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Unlike the one-argument constructor, this one runs init, which also rebuilds the shared
        /// recipient list.
        /// </summary>
        public csiFaldaTetto(csiComponent component, int index) : base(component, index) 
        { 
            init();
        }

        public csiFaldaTetto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Base defaults come first, then copyFrom overwrites them with the values of the type
            // 432 object returned by getObject, and Nome is replaced by getNextName so the new
            // element does not keep the copied name.
            copyFrom(component.getObject(this.csiType()));
            this.Nome = component.getNextName(csiType(), "");
        }

        public override void init()
        {
            base.init();
            // checkRecapiti must run before Recapito2 is read below, because that getter passes
            // _ListofRecapiti to getCheckString.
            checkRecapiti();
            // A stored "0" in Recapito2 is treated as no second recipient and cleared to "".
            if (this.Recapito2.Equals("0"))
                this.Recapito2 = "";
        }

        #endregion
       #region definizione proprietà
       
        public override string objectName()
        {
            return ("FaldaTetto");
        }

        public override string objectListName()
        {
            return ("Falde");
        }

        public override int csiType()
        {
            return 432;
        }

        public override int csiParent()
        {
            return 400;
        }

        public override string[] csiParentRelation()
        {
            // Links this element to its parent: Piano is matched against the parent's Nome, the
            // same lookup getRif makes on type 400.
            return new string[] { "Piano", "Nome" };
        }
        public override csiRifInfo getRif()
        {
            // The parent is the type 400 object whose Nome equals Piano, cast to csiPiano. When
            // none is found, the zero reference csiRifInfo(0,0,0) is returned instead of the
            // parent's child reference.
            csiPiano piano = (csiPiano)component.getObject(400, "Nome", this.Piano);
            if (!Object.Equals(piano, null))
                return piano.getChildRif();
            else
                return new csiRifInfo(0, 0, 0);
        }

        public override int getIcon(int mode)
        {
            return 1029;
        }

        public override string getGeometryType(string viewtype)
        {
            // The schema view gives "puntuale" and the pianta view gives "areale". Any other view
            // type gives "", and getShape2D follows the same split between point and area drawing.
            if (viewtype.Equals("schema"))
                return "puntuale";
            else if (viewtype.Equals("pianta"))
                return "areale";
            else
                return "";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Example: Nome "F1", Recapito "A", Recapito2 "B", PercRecapito2 30 and area 12.5 give
            // "Falda F1\r\n->A (70%)\r\n->B (30%)\nS=12.5 mq".
            String tooltip="Falda "+Nome;
            if (!this.Recapito.Equals(""))
            {
                if (this.Recapito2.Equals(""))
                    tooltip += "\r\n->" + Recapito;
                else
                {
                    // The first recipient shows the remainder of the split, so PercRecapito2 30
                    // prints it as 70%.
                    Double p = 100 - this.PercRecapito2;
                    tooltip += "\r\n->" + Recapito + " (" + p.ToString() + "%)";
                }
            }
            // This runs even when Recapito is empty, so a lone second recipient still appears with
            // its own percentage.
            if (!this.Recapito2.Equals(""))
                tooltip += "\r\n->" + Recapito2 + " (" + PercRecapito2.ToString() + "%)";
            // The format "0.##" keeps at most two decimals and drops trailing zeros: 12.5 prints
            // "12.5" and 12 prints "12".
            tooltip += "\nS=" + (getSuperficie().ToString("0.##")) + " mq";
            return tooltip;
        }



       #endregion
       #region in/out data

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            // csiObj must be a csiFaldaTetto or the cast throws InvalidCastException. Beyond
            // base.copyFrom, only pendenza, Recapito and Piano are copied.
            csiFaldaTetto falda = (csiFaldaTetto)csiObj;
            this.pendenza = falda.pendenza;
            this.Recapito = falda.Recapito;
            this.Piano = falda.Piano;
        }

        public override string[] getHideProperties()
        {
            // Starts from the base list, hides Tipologia and X, Y, Z, and then shows XLog and YLog
            // again. List.Remove simply does nothing if the base list did not contain them.
            List<string> lst = new List<string>(base.getHideProperties());
            lst.AddRange(new string[] { "Tipologia", "X", "Y", "Z" });
            lst.Remove("XLog");
            lst.Remove("YLog");
            return lst.ToArray();
        }

        #endregion
       #region controllo di consistenza

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // A base failure is returned as is, and the checks below then apply by mode. Insert
            // needs at least 3 vertices, and every mode but delete needs nonzero area. Verify also
            // needs a Recapito that is neither "" nor the placeholder and that differs from
            // Recapito2.
            csiCheck check=base.getCheck(mode);
            if (!check.bResult) return (check);
            if (mode == csiObject.checkMode.insert && coords.Length < 3) return (csiCheck.getFalse("Coordinate non valide"));
            if (mode != csiObject.checkMode.delete && getSuperficie() == 0) return (csiCheck.getFalse("La superficie dell'elemento è nulla"));
            if (mode == csiObject.checkMode.verify && (this.Recapito.Equals("") || this.Recapito.Equals("(non assegnato)"))) return (csiCheck.getFalse("Recapito mancante"));
            if (mode == csiObject.checkMode.verify && this.Recapito.Equals(this.Recapito2)) return (csiCheck.getFalse("Recapiti uguali"));
            return (csiCheck.getTrue());
        }

        #endregion

       #region rappresentazione

        #region properties

        [Category("B) Posizione"), Description("Recapito di scarico")]
        [Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            get
            {
                // Before checkRecapiti has run, the getter reports the placeholder. Afterwards
                // getCheckString receives the first list entry, which checkRecapiti sets to that
                // same placeholder.
                if (_ListofRecapiti != null)
                    return getCheckString("Recapito", _ListofRecapiti[0]);
                else
                    return "(non assegnato)";
            }
            set
            {
                setVar("Recapito", value);
            }
        }

        [DisplayName("Secondo recapito"), Category("B) Posizione"), Description("Recapito di scarico alternativo")]
        [Position(-1, 1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito2
        {
            get
            {
                // Receives the whole shared list rather than a single default entry, unlike the
                // Recapito getter.
                return getCheckString("Recapito2", _ListofRecapiti);
            }
            set
            {
                setVar("Recapito2", value);
            }
        }

        [DisplayName("% afflusso al secondo recapito"), Category("B) Posizione"), Description("% di afflusso allo scarico alternativo")]
        [Range("[0;100]")]
        public double PercRecapito2
        {
            get
            {
                return getVarD("PercRecapito2");
            }
            set
            {
                // checkRange applies the [0;100] Range attribute. A value such as 120 is not
                // stored, and showRange is called instead.
                if (checkRange("PercRecapito2", value)) setVar("PercRecapito2", value);
                else showRange("PercRecapito2");
            }
        }

        [Category("C) Geometria"), Description("Pendenza [%]")]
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

        [DisplayName("Superficie")]
        [Description("Superficie")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdM(uSdM.m, uSdM.ft)]
        public double superficie
        {
            get
            {
                // Stored variable, written by setLocation through calc after a design-mode
                // placement. getSuperficie returns it unchanged, and both getCheck and the tooltip
                // read it.
                return (getVarD("superficie"));
            }
            set
            {
                setVar("superficie", value);
            }
        }

        #endregion

        #region metodi
        public override csiRifInfo getRif(csiObject objView, csiDrawMode mode)
        {
            csiRifInfo rif = new csiRifInfo(0, 0, 0);
            // The view is chosen by runtime type name. Only csiCopertura and csiPiano views get
            // the floor's child reference for this draw mode, and any other view gets the zero
            // reference.
            if ((objView.GetType().Name.Equals("csiCopertura"))||(objView.GetType().Name.Equals("csiPiano")))
            {
                csiPiano piano = (csiPiano)component.getObject(400, "Nome", this.Piano);
                if (piano != null) return piano.getChildRif(mode);
            }
            return rif;
        }

        public override double getSuperficie()
        {
            return superficie;
        }

        public override double calc(Object sender, String varname, double value)
        {
            // For "superficie", coords is reloaded from drawing mode 0 and its polygon area
            // returned. With fewer than 3 vertices, or for any other varname, the incoming value
            // comes back unchanged.
            if (varname.Equals("superficie"))
            {
                this.coords = loadCoords(0);
                if ((coords != null) && (coords.Length >= 3)) return csiRappresentazioneArea.getSuperficie(coords);
            }
            return (value);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Command 1 in mode 0 gets the columns Nome;Pendenza;Piano;Recapito. Any other command
            // or mode passes through untouched.
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Pendenza;Piano;Recapito";            
            }
            return (ac);
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            if (mode.drawmode == csiDrawModeType.drawmode_design)
            {
                // Design mode: the polygon shape is built first, and any recipient arrows are then
                // added to that same shape.
                csiShape2D s2D= csiRappresentazioneArea.getShape2D(this, mode, rif);
                if ((!this.Recapito.Equals(""))&&(!this.Recapito.Equals("(non assegnato)")))
                {
                    // The arrow starts at the centroid of the mode-0 coordinates and is drawn only
                    // when both this point and the resolved recipient exist.
                    point3D p0 = csiRappresentazioneArea.getBaricentro(loadCoords(0));
                    ICsiElementoImpianto rc = this.getRecapito(1);
                    if ((p0 != null) && (rc!=null))
                    {
                        // The recipient is fetched again by its type and ID as a csiElement, so
                        // that its plan geometry type and position can be read.
                        csiElement ele=(csiElement)component.getObject(rc.csiType(), "ID", rc.getObjID().ToString());
                        if (ele!=null)
                        {
                            // Shapes use coordinates relative to the first vertex, so every point
                            // added is shifted by -coords[0]. With coords[0] at (10,5), a centroid
                            // at (12,8) becomes (2,3).
                            p0 =p0.toTranslate(-coords[0].x, -coords[0].y, 0);
                            if (ele.getGeometryType("pianta").Equals("puntuale"))
                            {
                                point3D p1 = new point3D(ele.getX(mode.drawmode), ele.getY(mode.drawmode));
                                if (p1!=null)
                                {
                                    p1 =p1.toTranslate(-coords[0].x, -coords[0].y, 0);
                                    csiShape2D.line2D l = s2D.addLine(p0.x, p0.y, p1.x, p1.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    // calcAngle's radian result is turned into degrees for the
                                    // block rotation, so π/4 becomes 45. From p0 (0,0) to p1
                                    // (4,4), the arrow block goes at the midpoint (2,2).
                                    Double angle=geometry.calcAngle(p0.x, p0.y, p1.x, p1.y)*180/Math.PI;
                                    point3D o = new point3D((p0.x+p1.x)/2, (p0.y+p1.y)/2);
                                    // The block is 0.6*0.5 = 0.3 wide and high and goes on the
                                    // same prefixed INFO layer as the line.
                                    csiShape2D b= s2D.addAuxiliaryBlock(o.x, o.y, "VDDIM_DEFAULT", 0.6 * 0.5, 0.6 * 0.5, angle, component.getPrefixLayer() + "INFO");
                                    if (b!=null) b.color=csiColor.byLayer;
                                }
                            }
                            else if (ele.getGeometryType("pianta").Equals("lineare"))
                            {
                                // A linear recipient needs at least two vertices. Both of its ends
                                // get an arrow: a line and block toward the first vertex, then
                                // another toward the last.
                                point3D[] cz = ele.loadCoords(mode.drawmode);
                                if ((cz!=null)&&(cz.Length>=2))
                                {
                                    csiShape2D.line2D l = null;
                                    csiShape2D b = null;
                                    point3D po = null;
                                    Double angle=0;
                                    point3D p1 =cz[0].toTranslate(-coords[0].x, -coords[0].y, 0);
                                    point3D p2 =cz[cz.Length-1].toTranslate(-coords[0].x, -coords[0].y, 0);

                                    l = s2D.addLine(p0.x, p0.y, p1.x, p1.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    angle=geometry.calcAngle(p0.x, p0.y, p1.x, p1.y)*180/Math.PI;
                                    po = new point3D((p0.x + p1.x) / 2, (p0.y + p1.y) / 2);
                                    b = s2D.addAuxiliaryBlock(po.x, po.y, "VDDIM_DEFAULT", 0.6 * 0.5, 0.6 * 0.5, angle, component.getPrefixLayer() + "INFO");
                                    if (b != null) b.color = csiColor.byLayer;
                                    l = s2D.addLine(p0.x, p0.y, p2.x, p2.y, PenStyle.dash, "->>" + Recapito, component.getPrefixLayer() + "INFO");
                                    if (l != null)
                                    {
                                        l.color = csiColor.byLayer;
                                        l.ps = PenStyle.dash;
                                    }
                                    angle=geometry.calcAngle(p0.x, p0.y, p2.x, p2.y)*180/Math.PI;
                                    po = new point3D((p0.x + p2.x) / 2, (p0.y + p2.y) / 2);
                                    b = s2D.addAuxiliaryBlock(po.x, po.y, "VDDIM_DEFAULT", 0.6 * 0.5, 0.6 * 0.5, angle, component.getPrefixLayer() + "INFO");
                                    if (b != null) b.color = csiColor.byLayer;
                                }
                            }
                        }
                    }
                }
                return (s2D);
            }
            else
            {
                // Other modes draw a point. An element still at (0,0) gets a random X in [0,5),
                // and, when Piano names a floor that is found, Y one above its quota_pc, so
                // quota_pc 3 gives Y 4.
                if ((getX(mode.drawmode) == 0) && (getY(mode.drawmode) == 0))
                {
                    Random r = new Random();
                    setX(mode.drawmode, r.NextDouble() * 5);
                    if (!this.Piano.Equals(""))
                    {
                        csiObject pObj = getObjPiano();
                        if (pObj != null)
                            setY(mode.drawmode, pObj.getVarD("quota_pc") + 1);
                    }
                }
                return (csiRappresentazionePunto.getShape2D(this, mode, rif));
            }
        }

        public ICsiElementoImpianto getRecapito(int num)
        {
            // A num of 1 or less, including 0 and negatives, resolves Recapito, and any larger
            // value resolves Recapito2. Both searches are by link name among the types from
            // getTipiRecapito.
            if (num <= 1)
                return (ICsiElementoImpianto)component.getElementoByLinkName(this.getTipiRecapito().ToArray(), this.Recapito);
            else
                return (ICsiElementoImpianto)component.getElementoByLinkName(this.getTipiRecapito().ToArray(), this.Recapito2);
        }

        public List<int> getTipiRecapito()
        {
            // These type codes are shared by getRecapito and checkRecapiti, so the drop-down
            // offers the same objects that resolution later searches.
            List<int> types = new List<int>();
            types.Add(546);
            types.Add(429);
            return (types);
        }

        public void checkRecapiti()
        {
            csiObject[] obj=null;
            List<String> lstRecapiti = new List<string>();
            lstRecapiti.Add("(non assegnato)");
            foreach (int type in this.getTipiRecapito())
            {
                // A null result for a type is skipped. Each object found is cast to csiProduct to
                // read its link name.
                obj=component.getObjects(type);
                if (!Object.Equals(obj, null))
                {
                    foreach (csiObject item in obj)
                        lstRecapiti.Add(((csiProduct)item).getLinkName());
                }
            }
            // Replaces the static array, so every csiFaldaTetto sees the list built by the most
            // recent init.
            _ListofRecapiti = lstRecapiti.ToArray();
        }

        public bool viewCheckMode()
        {
            return (true);
        }

        /// <summary>
        /// After a successful base placement in design mode, superficie is recomputed through calc
        /// with value 0. Fewer than 3 vertices therefore store 0, which getCheck then rejects.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, Double[] X, Double[] Y, Double[] Z, ref csiNewObjectRequest req, int index)
        {
            if (base.setLocation(mode, X, Y, Z, ref req, index))
            {
                if (mode.drawmode==csiDrawModeType.drawmode_design)
                    this.superficie= calc(this,"superficie",0);
                return (true);
            }
            else return (false);
        }

        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            // Stile is set to objectName, "FaldaTetto", before the graphic is created.
            this.setVar("Stile", objectName());
        }
        #endregion
       #endregion

    }
}
