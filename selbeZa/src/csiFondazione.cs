/*
 * Models a foundation element whose geometry, permanent and variable loads and check status are
 * stored as named variables through the base element's getVar/setVar accessors. A new foundation
 * copies its values from the object the component returns for this type, is placed by setLocation
 * from picked points, and is drawn in plan by getShape2D as a rectangle or a circle. getCommands
 * and ExecuteAction add commands that move it in z, change its inclination and run
 * bearing-capacity checks. The checks copy dimensions into the component's csiCalcQlim object at
 * index 1, converting metres to centimetres. The static territorio reference is loaded lazily in
 * init, cleared by initStatic, and supplies the reference frames returned by getRif.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace selbeZa
{
    public class csiFondazione : csiElement
    {
        #region Private Const

        /// <summary>
        /// Property-grid category labels that group the permanent (G) and variable (Q) actions.
        /// </summary>
        private const string catAzioniG = "C.1) Azioni permanenti";
        private const string catAzioniQ = "C.2) Azioni accidentali";

        #endregion

        #region Pulbic Const
        /// <summary>
        /// Public, so other classes can place geotechnical check output in the same grid category
        /// as Verifica.
        /// </summary>
        public const string catGeotecniche = "G) Caratteristiche geotecniche";
        #endregion

        #region Public Static

        /// <summary>
        /// Shared by every foundation. init fills it only while it is null, and initStatic resets
        /// it so the next init reloads it. getRif dereferences it without a check, so init must
        /// have run first.
        /// </summary>
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Step added to or subtracted from every vertex z by the "Sposta su" and "Sposta giù"
        /// commands.
        /// </summary>
        public static double _deltaZ = 10;
        /// <summary>
        /// Step in degrees applied to Inclinazione by the increase and decrease commands.
        /// </summary>
        public static double _deltaAlfa = 1;

        /// <summary>
        /// Values offered by objStringConverter for Forma. The first entry is also the fallback
        /// that Forma returns, so the array must not be empty.
        /// </summary>
        public static string[] _ListofForme = { "Rettangolare" };

        #endregion

        #region Public Varable

        public csiRifInfo rif = null;
        #endregion

        /// <summary>
        /// Unlike the other constructors, this one never calls init, so territorio and the default
        /// thickness are not set up here.
        /// </summary>
        public csiFondazione(csiComponent component) : base(component, 0) { }
        public csiFondazione(csiComponent component, int index) : base(component, index) { init(); }
        public csiFondazione(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();

            // Copies geometry and loads from the object the component returns for this type, then
            // overwrites the name with the next free one so the copy does not duplicate it.
            copyFrom(component.getObject(csiType()));
            setVar("Nome", component.getNextName(csiType(), ""));
        }

        public override void init()
        {
            base.init();

            // Loaded once from the component and kept for all instances until initStatic clears
            // it.
            if (territorio == null)
                territorio = (csiTerritorio)component.getObject(csiTerritorio.CSI_TYPE, 1);

            // A zero thickness is treated as unset and replaced by 20, so a thickness of exactly
            // zero never survives init.
            if (Spessore == 0)
                Spessore = 20;
        }

        #region csiObject Componets override

        public override string objectName()
        {
            return "Fondazione";
        }

        public override string objectListName()
        {
            return "Fondazioni";
        }

        public override int csiType()
        {
            return 594;
        }

        public override int csiParent()
        {
            return 113;
        }

        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }

        public override void initStatic()
        {
            // Clears both the shared territorio and this instance's rif, so the next init fetches
            // territorio from the current component.
            territorio = null;
            rif = null;
        }

        #endregion

        public override int getIcon(int mode)
        {
            return 540;
        }

        /// <summary>
        /// Always shows the name, the thickness and z. Inclination and each summed G+Q force are
        /// added only when non-zero: Ng=100 and Nq=50 add "N=150kN", while Ng=Nq=0 omits the N
        /// line. A non-empty Verifica is appended last.
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string var = objectName() + "." + Nome + " s=" + Spessore.ToString("0.##") + "m";
            var = var + "\nz=" + getZ(mode.drawmode).ToString("0.##") + "m";
            if (Inclinazione != 0)
                var = var + "\nAlfa=" + Inclinazione.ToString("0.##") + "°";
            if (Ng != 0 || Nq != 0)
                var = var + "\nN=" + (Ng + Nq).ToString("0.##") + "kN";
            if (Tbg != 0 || Tbq != 0)
                var = var + "\nTb=" + (Tbg + Tbq).ToString("0.##") + "kN";
            if (Tlg != 0 || Tlq != 0)
                var = var + "\nTl=" + (Tlg + Tlq).ToString("0.##") + "kN";
            if (!Verifica.Equals(""))
                var = var + "\n" + Verifica;
            return var;
        }

        /// <summary>
        /// Assumes csiObj is a csiFondazione, since the cast throws InvalidCastException otherwise.
        /// Verifica is not copied, so the copy starts without the source's check result.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiFondazione source = (csiFondazione)csiObj;
            Forma = source.Forma;
            Lunghezza = source.Lunghezza;
            Larghezza = source.Larghezza;
            Rotazione = source.Rotazione;
            Raggio = source.Raggio;
            Spessore = source.Spessore;
            Inclinazione = source.Inclinazione;
            Ng = source.Ng;
            Tbg = source.Tbg;
            Tlg = source.Tlg;
            Nq = source.Nq;
            Tbq = source.Tbq;
            Tlq = source.Tlq;
        }

        public override string getInputMode()
        {
            return "rcp";
        }

        public override string getShapes()
        {
            return "Circolare;Rettangolare";
        }

        /// <summary>
        /// Extends the base list with properties never shown for foundations. It then hides either
        /// the rectangular dimensions or the radius, depending on Forma.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hidden = new List<string>(base.getHideProperties());
            hidden.AddRange(new string[] { "Costo", "Disabilitato", "Layer", "TipoElemento", "Tipologia", "Tags", "rotZ" });
            if (Forma.Contains("circolare"))
                hidden.AddRange(new string[] { "Lunghezza", "Larghezza", "Rotazione" });
            else
                hidden.AddRange(new string[] { "Raggio" });
            return hidden.ToArray();
        }

        [Description("Forma della fondazione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Forma
        {
            // Returns the first entry of _ListofForme when no value is stored.
            get => getCheckString("Forma", _ListofForme[0]);
            set => setVar("Forma", value);
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza della fondazione")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Lunghezza
        {
            get => getVarD("Lunghezza");
            set => setVar("Lunghezza", value);
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza della fondazione")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Larghezza
        {
            get => getVarD("Larghezza");
            set => setVar("Larghezza", value);
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Range("[-180;180]")]
        [Description("Rotazione")]
        [Category("C) Geometria")]
        public double Rotazione
        {
            get => getVarD("Rotazione");
            set => setVar("Rotazione", value);
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio della fondazione")]
        [Category("C) Geometria")]
        public double Raggio
        {
            get => getVarD("Raggio");
            set => setVar("Raggio", value);
        }

        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore della fondazione")]
        [Category("C) Geometria")]
        public double Spessore
        {
            get => getVarD("Spessore");
            set => setVar("Spessore", value);
        }

        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Range("[0;45]")]
        [Description("Inclinazione della fondazione relativa al lato corto")]
        [Category("C) Geometria")]
        public double Inclinazione
        {
            get => getVarD("Inclinazione");
            set => setVar("Inclinazione", value);
        }

        // AZIONI PERMANENTI
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Forza assiale")]
        [Description("Forza assiale permanente")]
        [Category(catAzioniG)]
        public double Ng
        {
            get => getVarD("Ng");
            set => setVar("Ng", value);
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo B")]
        [Description("Taglio lungo B permanente")]
        [Category(catAzioniG)]
        public double Tbg
        {
            get => getVarD("Tbg");
            set => setVar("Tbg", value);
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo L")]
        [Description("Taglio lungo L permanente")]
        [Category(catAzioniG)]
        public double Tlg
        {
            get => getVarD("Tlg");
            set => setVar("Tlg", value);
        }

        // AZIONI ACCIDENTALI
        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Forzia assiale")]
        [Description("Forza assiale accidentale")]
        [Category(catAzioniQ)]
        public double Nq
        {
            get => getVarD("Nq");
            set => setVar("Nq", value);
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo B")]
        [Description("Taglio lungo B accidentale")]
        [Category(catAzioniQ)]
        public double Tbq
        {
            get => getVarD("Tbq");
            set => setVar("Tbq", value);
        }

        [SdM(uSdM.kN, uSdM.kN)]
        [DisplayName("Taglio lungo L")]
        [Description("Taglio lungo L accidentale")]
        [Category(catAzioniQ)]
        public double Tlq
        {
            get => getVarD("Tlq");
            set => setVar("Tlq", value);
        }

        // CAT VERIFICHE

        [DisplayName("Stato della verifica")]
        [Description("Stato della verifica")]
        [Category(catGeotecniche)]
        public string Verifica
        {
            get => getVarS("Verifica");
        }

        /// <summary>
        /// Both overloads delegate to the shared territorio, which must already have been loaded by
        /// init.
        /// </summary>
        public override csiRifInfo getRif()
        {
            return territorio.getChildRif();
        }

        public override csiRifInfo getRif(double x, double y)
        {
            return territorio.getChildRif(x, y);
        }

        /// <summary>
        /// Only "Carlim" is handled. Any other variable name, or a missing calculator, returns
        /// value unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Carlim"))
            {
                // Fills the shared calculator with this foundation's data. Lengths are metres
                // times 100, rounded to two decimals, so a Lunghezza of 1.2345 gives B 123.45. H
                // is Spessore times 100 without rounding, and D is the absolute z of coordinate
                // set 0. The method then opens the calculator's data editor and returns its
                // Carlim.
                csiCalcQlim c = (csiCalcQlim)component.getObject(matCsi.csiCalcQlim, 1);
                if (!object.Equals(c, null))
                {
                    c.Formula = "Terzaghi";
                    c.B = Math.Round(Lunghezza * 100.0, 2);
                    c.L = Math.Round(Larghezza * 100.0, 2);
                    c.D = Math.Abs(getZ(0));
                    c.H = Spessore * 100.0;
                    c.setInclinazioneFond(Inclinazione);
                    csiActionCommand.ShowDataEdit(component, this, c.csiType(), c.ID, true);
                    return c.Carlim;
                }
            }

            return value;
        }

        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta"))
                return "areale";
            else
                return "";
        }

        public override string getNewObjectName()
        {
            return "Crea fondazione rettangolare";
        }

        /// <summary>
        /// Supplies a closed drop-down list: FormulaQlim gets Qlim._ListFormule and Forma gets
        /// _ListofForme. Any other property gets null, so no list is shown.
        /// </summary>
        public class objStringConverter : StringConverter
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
                if (context.PropertyDescriptor.Name.Equals("FormulaQlim"))
                    return new StandardValuesCollection(Qlim._ListFormule);
                else if (context.PropertyDescriptor.Name.Equals("Forma"))
                    return new StandardValuesCollection(_ListofForme);
                else
                    return null;
            }
        }

        /// <summary>
        /// Repeats the calculator setup used by calc, adds the axial loads and recalculates. It
        /// stores the calculator's status followed by the ratio Rd_fond/Ed; for example, Rd_fond
        /// 300 and Ed 150 append " C=2". Nothing changes when no calculator exists.
        /// </summary>
        public void verificaQlim()
        {
            csiCalcQlim c = (csiCalcQlim)component.getObject(matCsi.csiCalcQlim, 1);
            if (c != null)
            {
                c.Formula = "Terzaghi";
                c.B = Math.Round(Lunghezza * 100.0, 2);
                c.L = Math.Round(Larghezza * 100.0, 2);
                c.D = Math.Abs(getZ(0));
                c.H = Spessore * 100.0;
                c.setInclinazioneFond(Inclinazione);
                c.Ng = Ng;
                c.Nq = Nq;
                c.recalc("@calc");
                setVarS("Verifica", c.Verifica+ " C="+(c.Rd_fond / c.Ed).ToString("0.##"));
            }
        }

        /// <summary>
        /// Only for command 1 in mode 0 does it set the list-view columns, including Z and
        /// Verifica. All other commands pass through unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Lunghezza;Larghezza;Spessore;Inclinazione;Z;Verifica";
            }
            return ac;
        }

        /// <summary>
        /// Appends six commands after the base ones. Each cmd is the dictionary count plus one at
        /// the moment it is added, so numbering continues after the base commands. Titles are the
        /// dictionary keys, and Dictionary.Add throws if the base already uses one of them.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> c = base.getCommands();
            if (object.Equals(c, null))
                c = new Dictionary<String, csiActionCommand>();

            csiActionCommand s = new csiActionCommand(component, this);
            s.bSend2obj = true;
            s.cmd = c.Count + 1;
            s.bRefreshView = false;
            s.bCADView = true;
            s.icon = 169;
            s.ot_type = csiType();
            s.objID = ID;
            s.title = "Sposta su";
            c.Add(s.title, s);

            s = new csiActionCommand(component, this);
            s.bSend2obj = true;
            s.cmd = c.Count + 1;
            s.bRefreshView = false;
            s.bCADView = true;
            s.icon = 170;
            s.ot_type = csiType();
            s.objID = ID;
            s.title = "Sposta giù";
            c.Add(s.title, s);

            s = new csiActionCommand(component, this);
            s.cmd = c.Count + 1;
            s.bSend2obj = true;
            s.icon = 1215;
            s.bCADView = true;
            s.title = "Aumenta inclinazione";
            s.bRefreshView = false;
            c.Add(s.title, s);

            s = new csiActionCommand(component, this);
            s.cmd = c.Count + 1;
            s.bSend2obj = true;
            s.icon = 1079;
            s.bCADView = true;
            s.title = "Diminuisci inclinazione";
            s.bRefreshView = false;
            c.Add(s.title, s);

            s = new csiActionCommand(component, this);
            s.cmd = c.Count + 1;
            s.bSend2obj = true;
            s.icon = 1055;
            // Marked as a list action that needs no selected object, because ExecuteAction checks
            // every foundation at once.
            s.bListAction = true;
            s.title = "Verifica";
            s.bDataListView = true;
            s.bNoObjAction = true;
            c.Add(s.title, s);

            
            s = new csiActionCommand(component, this);
            s.cmd = c.Count + 1;
            s.bSend2obj = true;
            s.icon = 1267;
            s.bDataEditView = true;
            s.title = "Carico limite";
            s.bCADView = true;
            c.Add(s.title, s);

            return c;
        }

        /// <summary>
        /// Maps the action number back to a title using a freshly built command dictionary, so the
        /// titles tested here must match those in getCommands. Unmatched keys go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Sposta su"))
            {
                // Shifts every vertex of coordinate set 0 by _deltaZ, saves the set and redraws.
                // sender must be an IEdsCADView, or the cast throws.
                coords = loadCoords(0);
                foreach (point3D x in coords)
                    x.z += _deltaZ;
                saveCoords(0, coords);
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Sposta giù"))
            {
                coords = loadCoords(0);
                foreach (point3D x in coords)
                    x.z -= _deltaZ;

                saveCoords(0, coords);
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Aumenta inclinazione"))
            {
                // Changes Inclinazione by one _deltaAlfa step and redraws using the sender's draw
                // mode.
                Inclinazione += _deltaAlfa;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Diminuisci inclinazione"))
            {
                Inclinazione -= _deltaAlfa;
                redraw(((IEdsCADView)sender).getCsiDrawMode());
                return true;
            }
            else if (key.Equals("Verifica"))
            {
                // Recomputes Verifica for every foundation in the component, each using its own
                // dimensions and loads.
                csiObject[] vl = component.getObjects(csiType());
                if (vl != null)
                {
                    foreach (csiObject v in vl)
                    {
                        csiFondazione o = v as csiFondazione;
                        o.verificaQlim();
                    }

                }
                return true;
            }
            else if (key.Equals("Carico limite"))
            {
                // Same setup as calc, but opens the editor without returning a value. If no
                // calculator exists, execution falls through to the base class.
                csiCalcQlim c = (csiCalcQlim)component.getObject(matCsi.csiCalcQlim, 1);
                if (!object.Equals(c, null))
                {
                    c.Formula = "Terzaghi";
                    c.B = Math.Round(Lunghezza * 100.0, 2);
                    c.L = Math.Round(Larghezza * 100.0, 2);
                    c.D = Math.Abs(getZ(0));
                    c.H = Spessore * 100.0;
                    c.setInclinazioneFond(Inclinazione);
                    csiActionCommand.ShowDataEdit(component, this, c.csiType(), c.ID, true);
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Picks the drawing command from the query text: "rettangolare" gives 23 and "circolare"
        /// gives 143. Any other text leaves cmd at its default value.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            req.ac = new csiActionCommand();
            if (req.query.Contains("rettangolare"))
                req.ac.cmd = 23;
            else if (req.query.Contains("circolare"))
                req.ac.cmd = 143;
            req.ac.target = req.cadview;
            // The component's index-0 object gets a data row and its defaults before the drawing
            // command runs.
            req.ac.csiObj = component.getObject(csiType(), 0);
            req.ac.csiObj.createDataRow();
            req.ac.csiObj.setDefault();
            req.ac.ot_type = csiType();
            req.ac.req = req;
            req.ac.component = component;
            if (req.ac != null && req.ac.csiObj != null)
                req.ac.csiObj.onBeforeGraphCreate(req);
            // A null result from component.handleCommand counts as success. Only then is
            // onAfterGraphCreate called.
            bool bOk = object.Equals(component.handleCommand(req.ac), null);
            if (bOk)
            {
                req.ac.csiObj.onAfterGraphCreate(req);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses the first picked point as the origin and derives the sizes from differences:
        /// Lunghezza is X[1]-X[0] and Larghezza is Y[2]-Y[0], so at least three points are needed.
        /// Picking (2,1), (5,1) and (5,4) gives a 3 by 3 foundation.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            setX(mode.drawmode, X[0]);
            setY(mode.drawmode, Y[0]);

            Lunghezza = Math.Abs(X[1] - X[0]);
            Larghezza = Math.Abs(Y[2] - Y[0]);
            return true;
        }
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = component.getStile(Stile);
            csiShape2D shape = new csiShape2D();
            shape.setTooltip(getTooltip(mode));
            shape.setLink(csiType(), ID);
            shape.color = csiColor.byLayer;

            // A circle takes the style's line colour and hatch. A rectangle takes the fill colour,
            // which turns red when Verifica contains "non", so the check result shows in plan.
            // Colours are applied only when the style is found.
            if (Forma.Contains("circolare"))
            {
                csiShape2D.circle2D circle = shape.addCircle(getX(0), getY(0), Raggio, PenStyle.solid, getTooltip(mode), shape.color);
                if (stile != null)
                {
                    circle.color = stile.ColoreLineaPianta;
                    circle.Hatch = stile.RiempimentoPianta;
                }
            }
            else
            {
                csiShape2D.rect2D rect = shape.addRect(getX(0), getY(0), getTooltip(mode), Lunghezza, Larghezza, Rotazione, "");
                if (stile != null)
                {
                    rect.color = stile.ColoreRiempimentoPianta;
                    if (Verifica.Contains("non"))
                        rect.color = csiColor.red;
                    rect.hatchBlock = stile.RiempimentoPianta;
                }
            }
            return shape;
        }
    }
}
