/*
 * Models a heat emitter placed in a building plant. Element count and required heat load are kept
 * as named variables, and nominal and effective output are derived from a looked-up type (Q50 per
 * element and exponent n). In plan view it draws itself as a rectangle, and in schema view as a
 * block file. It links to heating branches through its link name, and offers list view columns and
 * actions that pass its load and type to the sizing and heat-load calculation objects.
 * Verification compares the calculated output Qcalc against the required load Qfab.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.ComponentModel;
using System.IO;
namespace selbeZa
{
    /// <summary>
    /// Implements the plant element contract through getImpiantoPoint, getImpiantoNext,
    /// getImpiantoPrevious and getImpiantoProperty, so plant traversal can step through it.
    /// </summary>
    public class csiCalorifero : csiFlowTerminal, ICsiElementoImpianto
    {
        /// <summary>
        /// These category labels match the Category strings used on the properties below.
        /// </summary>
        public const string catTipologia = "K) Tipologia";
        public const string catProgetto = "P) Progetto";
        public const string catCalcolo = "T) Calcolo";

        #region INIZIALIZZAZIONI

        /// <summary>
        /// Unlike the other constructors, this one fixes the index at 0 and never calls init.
        /// </summary>
        public csiCalorifero(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalorifero(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Passing bInit false builds the object without init, for callers that fill it in
        /// afterwards.
        /// </summary>
        public csiCalorifero(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Order matters here. Base defaults come first, then values are copied from the
        /// component's template object of the same type. A fresh "T"-prefixed name follows, and 5
        /// elements are set only if the template left Elementi at zero.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "T");
            if (this.Elementi == 0) this.Elementi = 5;
        }
        public override void init()

        {
            base.init();
        }
        #endregion
        #region CSIOBJECT
        public override String objectName()
        {
            return ("Calorifero");
        }
        public override String objectListName()
        {
            return ("Caloriferi");
        }
        /// <summary>
        /// This type id is used to fetch the template in setDefault, to tag commands, and to link
        /// drawn shapes back to this object.
        /// </summary>
        public override int csiType()
        {
            return (int)(csiTypes.ID_Calorifero);
        }
        #endregion
        #region CSIOBJECT
        public override int getIcon(int mode)
        {
            return (csiImages.IMG_Calorifero);
        }
        /// <summary>
        /// The tooltip is built as name, then Z only in section view, then type, then loads. For
        /// example: "Calorifero.T1\r\nQfab/Qcalc=1620/0 W Elementi=5".
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            string sTip = objectName() + "." + Nome;

            if (mode.drawmode == csiDrawView.csiDrawViewType.vSezione)
                sTip += " (Z=" + getZ(mode.drawmode).ToString("0.##") + " cm)";

            csiTipologia tipo = getTipologia();
            if (!ReferenceEquals(tipo, null))
                sTip += "\r\n" + tipo.Nome + " (" + tipo.Descrizione + ")";
            sTip += "\r\nQfab/Qcalc=" + Qfab.ToString("0") + "/" + Qcalc.ToString("0") + " W Elementi=" + Elementi.ToString();
            return sTip;
        }
        /// <summary>
        /// In every mode except verify, a zero Qfab fails the check before base checks run.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode != checkMode.verify)
            {
                if (Qfab == 0) return (csiCheck.getFalse("Fabbisogno termico non impostato"));
            }
            return base.getCheck(mode);
        }

        /// <summary>
        /// The source must be a csiCalorifero or the cast throws. Only Elementi and Qfab are copied
        /// beyond what the base copies.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiCalorifero sorgente = (csiCalorifero)csiObj;
            this.Elementi = sorgente.Elementi;
            Qfab = sorgente.Qfab;
        }
        /// <summary>
        /// Extends the base list of hidden properties with "Tipo".
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> lista = new List<string>(base.getHideProperties());

            lista.Add("Tipo");

            return lista.ToArray();
        }

        /// <summary>
        /// The drawn array is Elementi by 1, so 5 elements give {5, 1}.
        /// </summary>
        public override int[] getArrayDim(int drawmode)
        {
            return new int[2] { Elementi, 1 };
        }
        public override bool isRotation(string viewtype)
        {
            return true;
        }
        public override bool HasEtichette()
        {
            return true;
        }
        /// <summary>
        /// Plan view treats the object as an area and schema or 3D as a point. Any other view gets
        /// an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta")) return "areale";
            if (viewtype.Equals("schema") || viewtype.Equals("3D")) return "puntuale";
            return "";
        }
        #endregion
        #region FUNZIONI DI APPOGGIO MODELLO DWG
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            return (csiRappresentazionePunto.newGraphObject(this, req));
        }
        /// <summary>
        /// Presets style and type on the object in the request before its graphics are created.
        /// </summary>
        public override void onBeforeGraphCreate(csiNewObjectRequest req)
        {
            if (req.ac.csiObj != null)
            {
                req.ac.csiObj.setVar("Stile", "Calorifero");
                req.ac.csiObj.setVar("Tipologia", "TESI2-H900");
            }
        }
        #endregion
        #region FUNZIONI DI CALCOLO
        /// <summary>
        /// Only Qcalc is zeroed before a new calculation. Gcalc and DTcalc keep their previous
        /// values.
        /// </summary>
        public override void initResult()
        {
            setVar("Qcalc", 0);
        }
        /// <summary>
        /// Always uses the coordinates of draw mode 0, whatever drawmode is passed.
        /// </summary>
        public point3D getImpiantoPoint(int drawmode)
        {
            return new point3D(getX(0), getY(0), getZ(0));
        }
        /// <summary>
        /// The next element is the heating branch whose "Origine" equals this object's link name.
        /// The previous one is the branch whose "Recapito" equals it.
        /// </summary>
        public virtual ICsiElementoImpianto getImpiantoNext()
        {
            return (ICsiElementoImpianto)component.getObject((int)csiTypes.ID_DiramazioneRiscaldamento, "Origine", getLinkName());
        }
        public virtual ICsiElementoImpianto getImpiantoPrevious()
        {
            return (ICsiElementoImpianto)component.getObject((int)csiTypes.ID_DiramazioneRiscaldamento, "Recapito", getLinkName());
        }
        /// <summary>
        /// Only "Q" is answered, with the nominal output. Any other name gives 0, and dir and end
        /// are not used.
        /// </summary>
        public double getImpiantoProperty(String Name, int dir, ICsiElementoImpianto end)
        {
            double res = 0;
            if (Name.Equals("Q")) return (this.Qnom);
            return (res);
        }

        /// <summary>
        /// Counts linked branches only when getLinkType returns a positive type. Otherwise it gives
        /// 0.
        /// </summary>
        private int getNumDiramazioniCollegate()
        {
            int type = getLinkType();
            if (type > 0) return (component.getDataCount(type, "Origine", this.getTooltip(null))); else return (0);
        }

        /// <summary>
        /// The plant is fetched as the ID_Impianto object with index 1.
        /// </summary>
        public csiImpianto getImpianto()
        {
            return ((csiImpianto)component.getObject((int)csiTypes.ID_Impianto, 1));
        }
        #endregion
        #region AZIONI NON PREVISTE
        /// <summary>
        /// List mode 0 shows the input columns. Mode 1 adds the calculation results.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmd_listview)
            {
                if (ac.mode == 0)
                    ac.columns = "Nome;Tipologia;Elementi;Qfab";
                if (ac.mode == 1)//calcolo
                    ac.columns = "Nome;Tipologia;Elementi;Qfab;Qcalc;Gcalc;DTcalc";
            }
            return (ac);
        }
        /// <summary>
        /// Commands are keyed by title, and Dictionary.Add throws if the base already holds one of
        /// these titles. The numbers for the two actions come from the count at insertion time.
        /// With an empty base, the list view entry comes first, "Dimensiona" gets 2 and "Carico
        /// termico" gets 3.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> ret = base.getCommands();
            if (ReferenceEquals(ret, null)) ret = new Dictionary<String, csiActionCommand>();

            const int mode_elenco = 1;

            csiActionCommand ac1 = new csiActionCommand(component, this);
            ac1.cmd = csiActionCommand.cmd_listview;
            ac1.bRO = true;
            ac1.ot_type = csiType(); ac1.objID = this.ID;
            ac1.mode = mode_elenco;
            ac1.title = "Risultati calcolo";
            ac1.icon = getIcon(0);
            ac1.bDataListView = true;
            ac1.bListAction = true;
            ac1.bNoObjAction = true;
            ret.Add(ac1.title, ac1);

            ac1 = new csiActionCommand(component, this);
            ac1.cmd = ret.Count + 1;
            ac1.bSend2obj = true; ac1.icon = csiImages.IMG_Calorifero;
            ac1.bCADView = true;
            ac1.title = "Dimensiona";
            ac1.bDataEditView = true;
            ac1.bDataListView = true;
            ret.Add(ac1.title, ac1);

            ac1 = new csiActionCommand(component, this);
            ac1.cmd = ret.Count + 1;
            ac1.bSend2obj = true; ac1.icon = csiImages.IMG_CaricoTermico;
            ac1.bCADView = true;
            ac1.title = "Carico termico";
            ac1.bDataEditView = true;
            ac1.bDataListView = true;
            ret.Add(ac1.title, ac1);

            return ret;
        }
        /// <summary>
        /// The command list is rebuilt so the action number can be mapped back to its title. Either
        /// known title returns true even when the target calculation object is absent. Other titles
        /// go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String res = component.getCommandKey(getCommands(), action);
            if (res.Equals("Dimensiona"))
            {
                // The sizing object receives this emitter's load and type, then loads its type
                // parameters, and only then is its data view opened.
                csiCalcCalorifero rad = (csiCalcCalorifero)component.getObject((int)csiTypes.ID_CalcolaCalorifero, 1);
                if (rad != null)
                {
                    rad.Qamb = Qfab;
                    rad.Tipologia = Tipologia;
                    rad.loadParametriTipologia();

                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = csiActionCommand.cmd_vista_dati;
                    ac.ot_type = rad.csiType();
                    component.handleCommand(ac);
                }
                return true;
            }
            else if (res.Equals("Carico termico"))
            {
                csiCalcCarichiTermici ct = (csiCalcCarichiTermici)component.getObject((int)csiTypes.ID_CarichiTermici, 1);
                if (ct != null)
                {
                    csiActionCommand ac = new csiActionCommand(component, this);
                    ac.cmd = csiActionCommand.cmd_vista_dati;
                    ac.ot_type = ct.csiType();
                    component.handleCommand(ac);
                }
                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion
        #region AZIONI SUGLI OGGETTI
        /// <summary>
        /// In plan view only the first X and Y are stored and Z is ignored. Other views go to the
        /// base.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
        {
            if (mode.drawmode == csiDrawView.csiDrawViewType.vPianta)
            {
                setX(mode.drawmode, X[0]);//in mm
                setY(mode.drawmode, Y[0]);//in mm
                return (true);
            }
            else
                return base.setLocation(mode, X, Y, Z, ref req, index);
        }
        #endregion
        #region FUNZIONI Di VISUALIZZAZIONE GRAFICA
        /// <summary>
        /// The shape is built in metres. Style and type are looked up once and both may be null, in
        /// which case defaults are used.
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiStile stile = component.getStile(getVarS("Stile"));
            csiTipologia tipo = component.getTipologia(this.Tipologia, false);
            csiShape2D shape = new csiShape2D(this);

            if (mode.drawmode == csiDrawView.csiDrawViewType.vPianta)
            {
                // Defaults give a 0.1 by 1 m rectangle. With a type, length is the per-element
                // length times Elementi, so 0.08 m and 5 elements give 0.4 m.
                const double lung_base = 0.1; //larghezza in metri per radiatore/convettore
                double larg = lung_base, lung = 1;
                string fill = "-";
                if (getRotZ() != 0) fill = "|";
                fill = "SOLIDO";
                csiColor color = csiColor.foreground;

                // When a style is found, its fill and colour replace the defaults chosen above.
                if (!ReferenceEquals(stile, null))
                {
                    color = stile.ColoreRiempimentoPianta;
                    fill = stile.RiempimentoPianta;
                }
                if (!ReferenceEquals(tipo, null))
                {
                    larg = tipo.Forma3D.getLarghezza(uSdM_L.m);
                    lung = tipo.Forma3D.getLunghezza(uSdM_L.m) * this.Elementi;
                }
                shape.setRectangle(fill, color, larg, lung, "");
                if (!ReferenceEquals(stile, null))
                    shape.color = stile.ColoreLineaPianta;
            }
            else if (mode.drawmode == csiDrawView.csiDrawViewType.vSchema)
            {
                // The block defaults to "nodo.dwg" at scale 1. A style whose schema view is
                // "Blocco" supplies its own block and scale.
                string blk_ref = "nodo.dwg";
                double dim = 1;

                if (!ReferenceEquals(stile, null) && stile.VistaSchema.Equals("Blocco"))
                {
                    blk_ref = stile.BloccoSchema;
                    dim = stile.ScalaBloccoSchema;
                }

                // No block assigned means no shape is drawn in schema view.
                if (blk_ref.Equals("") || blk_ref.Equals("(non assegnato)")) return null;

                string filename = component.getBlocksPath() + blk_ref;

                // A block name without extension is treated as a folder holding files named after
                // the block, one per view.
                if (Path.GetExtension(blk_ref).Equals(""))
                {
                    if (mode.drawmode == csiDrawView.csiDrawViewType.vPianta)
                    {
                        if (!Disabilitato)
                            filename = component.getBlocksPath() + blk_ref + "\\" + blk_ref + ".xy.dwg";
                        else
                            filename = component.getBlocksPath() + blk_ref + "\\" + blk_ref + ".xy.inactive.dwg";
                    }
                    else//schema
                    {
                        filename = component.getBlocksPath() + blk_ref + "\\" + blk_ref + ".symbol.dwg";
                    }
                }

                // A missing block file also yields no shape rather than an error.
                if (!File.Exists(filename)) return null;

                shape.setBlock(filename, dim, dim, 0, "");
            }
            #region ETICHETTE
            // Tooltip and link are set in every view, including views that drew nothing above.
            shape.setTooltip(getTooltip(mode));
            shape.setLink(this.csiType(), this.ID);

            // Rotation is applied only in plan view and only when the Z rotation is non-zero.
            if (mode.drawmode == csiDrawView.csiDrawViewType.vPianta)
                if (this.isRotation("pianta"))
                    if (getRotZ() != 0.0) shape.rotate(getRotZ());
            #endregion
            // Translation comes after rotation, so the shape turns about its own origin. A
            // reference offset, when given, is added to the object's position.
            if (ReferenceEquals(rif, null))
                shape.translate(getX(mode.drawmode), getY(mode.drawmode));
            else
                shape.translate((double)(rif.x + getX(mode.drawmode)), (double)(rif.y + getY(mode.drawmode)));
            return shape;
        }
        #endregion
        #region EDITOR DELLE PROPRIETA'
        public void OnChangeTipo()
        {
        }
        #endregion
        #region PROPRIETA' NASCOSTE
        public int getLinkType()
        {
            return (0);
        }
        public csiGeneratoreCalore getGeneratore()
        {
            return null;
        }

        #endregion
        #region PROPRIETA' VERIFICABILI
        /// <summary>
        /// Passes when Qcalc is at least Qfab. For example, Qcalc 1500 against Qfab 1620 fails with
        /// status "...1500&lt;1620".
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            csiVerifica ret = new csiVerifica("Non disponibile", false);

            ret.bResult = (Qcalc >= Qfab);
            ret.status = "OK";
            if (Qcalc < Qfab)
            {
                ret.status = "Potenza termica di calcolo < Fabbisogno termico " + Qcalc.ToString("0") + "<" + Qfab.ToString("0");
            }
            return (ret);
        }
        #endregion

        #region GESTIONE PROPRIETA CALCOLATE
        /// <summary>
        /// Gives Q50 times Elementi, or 0 when no type is found. For example, 120 W and 10 elements
        /// give 1200 W. The type is also cached in _tipologia.
        /// </summary>
        public double calcQnom()
        {
            double ret = 0;
            _tipologia = getTipologia();
            if (!ReferenceEquals(_tipologia, null))
                ret = Q50 * Elementi;

            return ret;
        }
        /// <summary>
        /// Uses the mean water temperature Tmax - DT/2 and its excess over the room temperature Ta.
        /// For example, 75, 10 and 20 give an excess of 50, a factor of 1 and the nominal output.
        /// With 55, 10 and 20 the excess is 30 and the factor is 0.6^n, about 0.515 for n = 1.3.
        /// </summary>
        public double calcQeff(double Tmax, double DT, double Ta)
        {
            double ret = 0;

            _tipologia = getTipologia();
            if (!ReferenceEquals(_tipologia, null))
            {
                double T = Tmax - DT / 2;
                double deltaT = T - Ta;
                ret = Q50 * Math.Pow((double)(deltaT / 50), n) * Elementi;
            }
            return ret;
        }
        /// <summary>
        /// For Qfab, the user is asked for a room area between 1 and 100 m² (default 20), and the
        /// result is area × 2.7 × 30, so 20 gives 1620 W. Empty input or any other variable returns
        /// the value unchanged.
        /// </summary>
        public override double calc(object sender, String varname, double value)
        {
            if (varname.Equals("Qfab"))
            {
                string mq = csiActionCommand.getInputNumber(component, this, "Superficie vano mq", "[1,100]", "20", csiActionCommand.IMG_Calc);
                if (!mq.Equals(""))
                {
                    double Qf = Convert.ToDouble(mq) * 2.7 * 30;
                    return (Qf);
                }
                else return (value);
            }

            else
                return value;
        }
        #endregion

        #region PROPRIETA

        [SdMAttribute(uSdM.cm, uSdM.cm)]
        [DisplayName("Larghezza totale")]
        [Description("larghezza totale del radiatore")]
        [Category("C) Geometria")]
        public double Lt
        {
            // With a type, the total length is recomputed from its 2D length times Elementi and
            // stored. Without one, the last stored value is returned.
            get
            {
                _tipologia = getTipologia();
                if (!ReferenceEquals(_tipologia, null))
                    return setVarD("Lt", _tipologia.Forma2D.getLunghezza(uSdM_L.m) * Elementi);
                else
                    return getVarD("Lt");
            }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [RangeAttribute("[0;1000]")]
        [Description("Potenza emessa per elemento con DT=50°C \r\n(da tabelle del costruttore secondo le EN442)")]
        [Category("K) Tipologia")]
        public double Q50
        {
            // A type parameter, when present, overrides the stored value. The result is written
            // back through setVarD and returned, so it remains available when no type is found.
            get
            {
                double res = getVarD("Q50");
                csiTipologia tipo = getTipologia();
                if (!ReferenceEquals(tipo, null)) res = tipo.getParameter("Q50");
                return setVarD("Q50", res);
            }

        }

        [RangeAttribute("[1.2;1.4]")]
        [Description("Valore dell'esponente n\r\n(da tabelle del costruttore mediamente 1.3)")]
        [Category("K) Tipologia")]
        public double n
        {
            // Same override-and-store pattern as Q50, applied to the exponent used in calcQeff.
            get
            {
                double res = getVarD("n");
                csiTipologia tipo = getTipologia();
                if (!ReferenceEquals(tipo, null)) res = tipo.getParameter("n");
                return setVarD("n", res);
            }

        }



        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [DisplayName("Contenuto d'acqua")]
        [Description("Contenuto d'acqua del radiatore")]
        [Category("K) Tipologia")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H2O
        {
            // Same pattern: the type's "H2O" parameter is stored and returned. Without a type, the
            // last stored value is used.
            get
            {
                _tipologia = getTipologia();
                if (!ReferenceEquals(_tipologia, null))
                    return setVarD("H2O", _tipologia.getParameter("H2O"));
                else
                    return getVarD("H2O");
            }
        }

        [Category("B) Posizione")]
        [Description("Vano")]
        [RefKey(2, "Vano.Nome")]
        public string Vano
        {
            // When the static room list exists, the value goes through getCheckString with that
            // list's first entry. Otherwise the raw stored name is returned.
            get
            {
                if (!Equals(csiEdificio._ListofVani, null)) return getCheckString("Vano", csiEdificio._ListofVani[0]);
                else return getVarS("Vano");
            }
            set { setVar("Vano", value); }
        }

        [Description("Numero di elementi")]
        [Category("P) Progetto")]
        [Refresh(true, true, true)]
        public int Elementi
        {
            // The element count drives Qnom, Lt, the drawn length and the array dimensions.
            get { return (getVarI("Elementi")); }
            set { setVar("Elementi", value); }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Fabbisogno termico")]
        [Description("Fabbisogno termico in funzione dell'ambiente da riscaldare pari a:\r\nfabbisogno termico del vano se è presente un solo calorifero\r\nfabbisogno parziale se ne sono presenti più di uno")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public double Qfab
        {
            // Stored as set. calc offers a computed value for it from a room area.
            get { return (getVarD("Qfab")); }
            set { setVar("Qfab", value); }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza termica nominale")]
        [Description("Potenza termica nominale nelle condizioni di prova del costruttore")]
        [Category("P) Progetto")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qnom
        {
            // Recomputed and stored on every read, so it follows changes to type and element
            // count.
            get { return (setVarD("Qnom", calcQnom())); }
        }

        [SdMAttribute(uSdM.W, uSdM.W)]
        [DisplayName("Potenza termica effettiva")]
        [Description("Potenza termica effettiva risultante dal calcolo dell'impianto in funzione della effettiva portata circolante")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qcalc
        {
            // Read-only here. It is written elsewhere as a named variable and zeroed by
            // initResult.
            get { return (getVarD("Qcalc")); }
        }

        [SdMAttribute(uSdM.litri_h, uSdM.litri_h)]
        [DisplayName("Portata")]
        [Description("Portata risultante dal calcolo dell'impianto")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gcalc
        {
            // Read-only here and not reset by initResult, so it keeps the last value written.
            get { return (getVarD("Gcalc")); }
        }

        [SdMAttribute(uSdM.gradoc, uSdM.grado_c)]
        [DisplayName("DT")]
        [Description("DT effettivo risultante dal calcolo dell'impianto")]
        [Category("T) Calcolo")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double DTcalc
        {
            // Read-only here and, like Gcalc, not reset by initResult.
            get { return (getVarD("DTcalc")); }
        }

        #endregion
    }
}
