/*
 * Models a pressurized pipe run: vertex coordinates plus hydraulic values held as named variables
 * (Qo, V, HIni, HEnd, DH, K). recalcQuote sets vertex elevations from the terrain and a slope.
 * makeVertex then turns those coordinates into csiVerticeCondotta objects whose head and pressures
 * are interpolated linearly between HIni and HEnd along the progressive distance. getPterr,
 * getProgInfo and drawProfilo reuse that straight head line, with the sign of Qo choosing the
 * direction of descent. The static display flags are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using selbeZa.core;

namespace selbeZa
{
    public class csiCondottaPressione : csiEMTIInterrato
    {
        /// <summary>
        /// These flags are static, so switching one changes the display for every pipe of this
        /// class at once.
        /// </summary>
        public static bool bVisualizzaBlocchiAncoraggio = true;
        public static bool bVisualizzaPezziSpeciali = true;
        public static bool bVisualizzaSfiati = true;
        public static bool bVisualizzaScarichi = true;
        public static bool bVisualizzaValvole = true;
        public static bool bVisualizzaIdranti = true;
        public static bool bVisualizzaVenturimetri = true;

        /// <summary>
        /// Unlike the indexed constructor below, this one does not call init().
        /// </summary>
        public csiCondottaPressione(csiComponent component) : base(component) { }

        public csiCondottaPressione(csiComponent component, int index) : base(component, index) { init(); }

        public override void init()
        {
            base.init();
        }

        /// <summary>
        /// Base defaults are applied first so that the object copied from the component can
        /// override them. The name is assigned last, so any name carried over by copyFrom is
        /// replaced with the next free one for this type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CondottaPressione";
        }

        public override int getIcon(int mode)
        {
            return 1020;
        }

        /// <summary>
        /// The base class gets the first chance: "Formula" is handled here only when base.recalc
        /// returns false. Any other unhandled name returns false, and name must not be null.
        /// </summary>
        public override bool recalc(string name)
        {   
            if (base.recalc(name))
                return true;
            else
            {
                if (name.Equals("Formula"))
                {
                    // Formula entries 0, 1 and 2 of AcqNet._ListofFormulaEx select the tipologia
                    // parameters Kcw, Kgs and Khw for K. Any other formula falls back to Kcw. With
                    // no tipologia, K is left as it was, but the call still reports true.
                    csiTipologia tipologia = getTipologia();
                    string NomeFormula = getNomeFormula();
                    if (!object.Equals(tipologia, null))
                    {
                        if (NomeFormula.Equals(selbeZa.AcqNet._ListofFormulaEx[0]))
                            setVarD("K", tipologia.getParameter("Kcw"));
                        else
                        if (NomeFormula.Equals(selbeZa.AcqNet._ListofFormulaEx[1]))
                            setVarD("K", tipologia.getParameter("Kgs"));
                        else
                        if (NomeFormula.Equals(selbeZa.AcqNet._ListofFormulaEx[2]))
                            setVarD("K", tipologia.getParameter("Khw"));
                        else
                            setVarD("K", tipologia.getParameter("Kcw"));
                    }
                    return true;
                }
                return false;
            }
        }

        #region Commands
        /// <summary>
        /// Callers always get a dictionary, empty rather than null when the base has no commands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> v = base.getCommands();
            if (object.Equals(v, null)) v = new Dictionary<string, csiActionCommand>();
            return v;
        }
        
        /// <summary>
        /// Only the list command in mode 1 is altered, by fixing its column set. Every other
        /// command is returned unchanged and is not passed to the base.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1) { //List
                if (ac.mode == 1) ac.columns = "Nome;Lunghezza;Tipologia;Qd;Qo;V;DH;HIni;HEnd;Verifica"; //Tabella delle sezioni
            }
            return ac;
        }
        
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

        /// <summary>
        /// Every vertex is first flattened to ZIni. The ground-to-pipe depth found at the first
        /// vertex is then reduced by the slope along the run, and each later vertex is hung that
        /// far below its own ground level. The first vertex therefore keeps ZIni.
        /// </summary>
        public override void recalcQuote(double ZIni)
        {
            if (Object.Equals(coords, null))
                coords = loadCoords();

            for (int i = 1; i <= coords.Length; i++)
                coords[i - 1].z = ZIni;

            // The static territory assigned here is the one makeVertex and getPterr later read for
            // ground elevations.
            csiEMTrasporto.territorio = component.getTerritorio();
            double xPt = coords[0].x;
            double yPt = coords[0].y;
            double zPt = csiEMTrasporto.territorio.getZ(xPt, yPt, uSdM.m); //quota terreno estremo iniziale

            double Db = zPt - ZIni; // differenza tra quota bocca cond. e quota terreno

            for (int i = 2; i <= coords.Length; i++)
            {
                double ProgPt = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double xPte = coords[i - 1].x;
                double yPte = coords[i - 1].y;
                double zPte = csiEMTrasporto.territorio.getZ(xPte, yPte, uSdM.m); //quota terreno estremo attuale

                // pendenza is used as a percentage. Example: ground 100 and ZIni 98 give Db 2. At
                // prog 50 with pendenza 1, Dpt = 2 - 0.5 = 1.5, so a vertex with ground at 101
                // gets z = 99.5.
                double Dpt = Db - ProgPt * pendenza / 100;
                coords[i - 1].z = zPte - Dpt;
            }
            for (int i = 2; i <= coords.Length; i++)
            {
                double t1 = csiEMTrasporto.territorio.getZ(coords[i - 2].x, coords[i - 2].y, uSdM.m); // quota terreno prec
                double t2 = csiEMTrasporto.territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m); // quota terreno attuale
                double g1 = t1 - coords[i - 2].z;// quota idraulica primo terreno prec
                double g2 = t2 - coords[i - 1].z;// quota idraulica terreno attuale
                double LL = csiRappresentazioneMultiLinea.getProg(this, i, false) / -csiRappresentazioneMultiLinea.getProg(this, i- 1, false) ;
                double dh = (g2 - g1) / LL;
            }

            // The adjusted elevations are written back, so a later loadCoords (as in makeVertex)
            // sees them.
            saveCoords(coords);
        }

        /// <summary>
        /// Each of these type-list methods builds a fresh list on every call, so a caller may
        /// modify the result without affecting later calls.
        /// </summary>
        public override List<int> getTipoElementiInterni()
        {
            List<int> v = new List<int>();
            v.Add(143);
            v.Add(151);
            v.Add(152);
            v.Add(153);
            v.Add(148);
            return v;
        }

        public override List<int> getTipoElementiEsterni()
        {
            List<int> v = new List<int>();
            v.Add(143);
            return v;
        }

        public override int getTipoRecapito()
        {
            return 143;
        }

        public override List<int> getTipiOrigine()
        {
            List<int> v = new List<int>();
            v.Add(143);
            return v;
        }

        public override List<int> getTipiRecapito()
        {
            List<int> v = new List<int>();
            v.Add(143);
            return v;
        }

        //Zini: Quota di estremo superiore dei vertici
        public override double getZini()
        {
            // If resolving "Acquedotto.Zini" throws, the exception is discarded and this default
            // of 1 is returned.
            double ZiB = 1;
            try
            {
                ZiB = csiParser.resolveD(this.component, "Acquedotto.Zini");
            }
            catch { }
            return ZiB;
        }

        /// <summary>
        /// One vertex object is created per coordinate, in order. Positions are absolute (rif
        /// offset plus the relative coordinate), while zf takes the stored z as is. If no
        /// coordinates load, nothing is created.
        /// </summary>
        public override void makeVertex()
        {
            core.csiRifInfo rif = getRif();
            coords = loadCoords();

            if (Object.Equals(coords, null))
                return;

            for (int i = 1; i <= coords.Length; i++)
            {
                string tipo = "";

                csiVerticeCondotta vc = new csiVerticeCondotta(component);
                vc.createDataRow();
                vc.setDefault();

                vc.Pozzetto = "";

                csiTipologia tipologiaBase = component.getDefaultTipologia(vc.csiType());
                if (tipologiaBase != null) vc.Tipologia = tipologiaBase.Nome;
                
                vc.Link = getLink();
                // LinkPos and the name suffix are 1-based, so the third vertex of pipe "A" is
                // named "A.3".
                vc.LinkPos = i.ToString();
                vc.Nome = Nome + "." + i.ToString();

                vc.setVar("X", rif.x + coords[i - 1].x);
                vc.setVar("Y", rif.y + coords[i - 1].y);
                vc.setVar("zf", coords[i - 1].z);
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);

                vc.qt = csiEMTrasporto.territorio.getZ(rif.x + coords[i - 1].x, rif.y + coords[i - 1].y, uSdM.m);

                // direction is the sign of Qo, +1 or -1, and stays +1 when there is no flow.
                double direction = 1.0;
                if (Qo != 0d)
                    direction = Qo / Math.Abs(Qo);
                // Head falls linearly along the run. Example: HIni 120, DH 6, Lunghezza 300, prog
                // 100 give H = 118 with positive flow, or 122 with negative flow. Pt is then head
                // above ground, and Pc subtracts the vertex elevation zf.
                vc.H = HIni - prog / Lunghezza * DH * direction;
                vc.Pt = vc.H - vc.qt;
                vc.Pc = vc.Pt - vc.zf;

                // The end test uses the vertex count from csiRappresentazioneMultiLinea rather
                // than coords.Length.
                if (i == 1 || i == csiRappresentazioneMultiLinea.getNumVertex(this))
                    tipo += "E";
                else
                    tipo += "I";
                vc.Codice = tipo;
                vc.Info = "";

                component.addNewObject(vc);
            }
        }

        /// <summary>
        /// Only the "piezo" key yields text; any other name returns an empty string. prog
        /// multiplies DeltaH directly without division by Lunghezza. For example, prog 0.5, HIni
        /// 120 and DeltaH 6 give 117 with positive flow.
        /// </summary>
        public override string getProgInfo(double prog, string name)
        {
            string Info = "";
            if (name.Equals("piezo"))
            {
                double direction = 1.0;
                if (Qo != 0d)
                    direction = Qo / Math.Abs(Qo);
                double DeltaH = DH;
                if(DeltaH == 0.0)
                    DeltaH = HIni-HEnd ;

                Info = ExtConvert.ToString(HIni - DeltaH * prog* direction);
            }

            return Info;
        }

        /// <summary>
        /// Reads the raw stored variables; the local Qo shadows the property of the same name.
        /// Values are shown with at most two decimals.
        /// </summary>
        public override string getIdroInfo()
        {
            double Qo = getVarD("Qo");
            double V = getVarD("V");

            string info = "Qo=" + Qo.ToString("0.##") + "l/s V=" + V.ToString("0.##") + "m/s";
            return info;
        }

        /// <summary>
        /// v is a 1-based vertex index. The result is the interpolated head at that vertex minus
        /// the ground elevation there, using the same straight line as makeVertex.
        /// </summary>
        public double getPterr(int v)
        {
            double pterr = 0;

            double direction = 1.0;
            if (coords == null) coords = loadCoords();
            if (Qo != 0d)
                direction = Qo / Math.Abs(Qo);

            double prog = csiRappresentazioneMultiLinea.getProg(this, v, false);
            double zPt = csiEMTrasporto.territorio.getZ(coords[v - 1].x, coords[v - 1].y, uSdM.m);
            double tPIno = HIni - prog / Lunghezza * DH * direction;

            double science = tPIno - zPt;
            pterr = science;
            return pterr;
        }

        public double getPtubo(int v)
        {
            double ptubo = 0;
            double pterr = getPterr(v);
            // getPterr runs first and loads coords if they are missing, so the array read here is
            // populated.
            ptubo = pterr - coords[v - 1].z;
            return ptubo;
        }

        /// <summary>
        /// Virtual so a subclass can resolve the formula from elsewhere. recalc compares the result
        /// against the AcqNet formula list.
        /// </summary>
        public virtual string getNomeFormula()
        {
            return csiParser.resolve(this.component, "CalcoloReteAcquedotto.Formula");
        }

        public override double resolveCriterioComputo(csiCriterioComputo criterio)
        {
            // Two quantity keys get fixed constants and "$lunghezza" gets the length rounded to
            // two decimals. Every other key is left to the base class.
            if (criterio.Qtà.Equals("$volume_scavo"))
                return 0.4;
            else
            if (criterio.Qtà.Equals("$volume_reinterro"))
                return 0.2;
            else
            if (criterio.Qtà.Equals("$lunghezza"))
                return Math.Round(Lunghezza, 2);
            else
                return base.resolveCriterioComputo(criterio);
        }


        #region Attributes
        [FilterColor(true)]
        [System.ComponentModel.Description("Diametro esterno")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(0)]
        public double diametro
        {
            // Taken from the height of the tipologia's 2D shape in millimetres, or 0 when either
            // the tipologia or its shape is missing. Each read passes the value through setVarD,
            // so the variable follows the current tipologia.
            get
            {
                csiTipologia s = getTipologia();
                if (s != null)
                if (s.Forma2D != null)
                    return setVarD("diametro", s.Forma2D.getAltezza(uSdM_L.mm));

                return setVarD("diametro", 0d);
            }
        }
        
        [System.ComponentModel.Description("Spessore")]
        [System.ComponentModel.Category("C) Geometria")]
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(1, 1, 0)]
        public double spessore
        {
            get
            {
                // Same pattern as diametro: the shape's thickness in millimetres, or 0 without a
                // tipologia or shape.
                csiTipologia s = getTipologia();
                if (s != null)
                {
                csiForma2D d = s.Forma2D;
                if (d != null)
                    return setVarD("spessore", d.getSpessore(uSdM_L.mm));
                }
                return setVarD("spessore", 0d);
            }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DecimalAttribute(0)]
        [DisplayName("Diametro interno")]
        [System.ComponentModel.Description("Diametro interno equivalente")]
        [System.ComponentModel.Category("C) Geometria")]
        [Position(1, 1, 0)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double diametroInterno
        {
            get
            {
                // Outer diameter less two wall thicknesses. Example: 110 and 10 give 90. Each read
                // re-derives both from the tipologia.
                return setVarD("diametroInterno", (diametro - 2 * spessore));
            }
        }

        [System.ComponentModel.Description("Portata circolante")]
        [System.ComponentModel.Category("D) Caratteristiche idrauliche")]
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [FilterColor(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(1, 1, 0)]
        public double Qo
        {
            get
            {
                return getVarD("Qo");
            }
            set
            {
                setVar("Qo", value);
            }
        }

        [System.ComponentModel.Description("Coeff. di scabrezza. E' possibile modificare il valore dai parametri della tipologia")]
        [System.ComponentModel.Category("D.1) Verifica Idraulica")]
        [FilterColor(true)]
        [Position(-1, -1, 0)]
        public double K
        {
            get
            {
                // Because recalc tries the base class first, this branch sets K only when the base
                // does not claim "Formula".
                recalc("Formula");// Necessario per verifica idraulica
                return getVarD("K");
            }
        }

        [System.ComponentModel.Description("Velocità")]
        [System.ComponentModel.Category("D) Caratteristiche idrauliche")]
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Range("[0;20]")]
        [FilterColor(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get
            {
                return getVarD("V");
            }
            set
            {
                setVarRange("V", value);
            }
        }

        [System.ComponentModel.Description("Perdita di carico")]
        [System.ComponentModel.Category("D.1) Verifica Idraulica")]
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [FilterColor(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [Position(-1, -1, 0)]
        public double DH
        {
            get
            {
                // Each read recomputes DH as HIni - HEnd and passes it through setVarD. A value
                // given to the setter is therefore replaced on the next read; HIni 120 and HEnd
                // 114 always read back as 6.
                return setVarD("DH", HIni - HEnd);
            }
            set
            {
                setVar("DH", value);
            }
        }
        
        [System.ComponentModel.Description("Quota piezometrica nell'estremo iniziale")]
        [System.ComponentModel.Category("D.1) Verifica Idraulica")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HIni
        {
            get
            {
                return getVarD("HIni");
            }
            set
            {
                setVar("HIni", value);
            }
        }

        [System.ComponentModel.Description("Quota piezometrica nell'estremo finale")]
        [System.ComponentModel.Category("D.1) Verifica Idraulica")]
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [FilterColor(true)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double HEnd
        {
            get
            {
                return getVarD("HEnd");
            }
            set
            {
                setVar("HEnd", value);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// The base profile is drawn first. The head line is then added only when piezometric lines
        /// are enabled and the length is non-zero, which also keeps prog / L finite.
        /// </summary>
        public override void drawProfilo(csiDrawMode mode, core.csiRifInfo rif)
        {
            base.drawProfilo(mode, rif);
            csiProfilo.ViewOption pvo = (csiProfilo.ViewOption)mode.viewObjectOptions;
            if (!pvo.bPiezometriche) return;
            IEdsCADView cadView = mode.cadView;
            double L = Lunghezza;
            if (L == 0) return;

            // The current colour is saved so it can be restored after the head line; the pen is
            // reset to solid at the end.
            csiColor oldColor = cadView.getColor();

            cadView.setTooltip("Piezometrica " + this.getTooltip(mode));
            cadView.setLink(this.csiType(), this.ID);

            if (!object.Equals(pvo, null))
            {
                cadView.setColor(pvo.colPz);
                cadView.setPenStyle(pvo.psPz);
            }

            cadView.polyline3DStart(csiColor.foreground, "VUOTO", coords.Length);
            for (int i = 1; i <= coords.Length; i++)
            {
                double prog = csiRappresentazioneMultiLinea.getProg(this, i, false);
                double Dz = HEnd- HIni;
                double hp = HIni + Dz * prog / L;
                // With the profile reversed, distance is mirrored and head is recomputed from
                // HEnd. Example: L 200, HIni 120, HEnd 110, prog 50 give hp 117.5. Mirrored, prog
                // becomes 150 and hp = 110 + 10·150/200 = 117.5 with positive flow, so the same
                // head is placed at the opposite end.
                if (rif.alfa == 180d)
                {
                    prog = L - prog;
                    double direction = 1.0;
                    if (Qo != 0d)
                        direction = Qo / Math.Abs(Qo);
                        hp = HEnd - Dz * prog / L * direction;

                }
                // Heights are drawn relative to pvo.FondPressioni and scaled by sc2, while
                // distance uses sc.
                cadView.polyline3DAdd(rif.x + prog * rif.sc, rif.y + (hp - pvo.FondPressioni) * rif.sc2, 0d);
            }
            cadView.polyline3DEnd(false);
            cadView.setColor(oldColor);
            cadView.setPenStyle(PenStyle.solid);

        }

        /// <summary>
        /// Sections are drawn exactly as the base class draws them.
        /// </summary>
        public override selbeZa.core.point3D[] drawSezione(csiDrawMode mode, selbeZa.core.csiRifInfo rif, double Prog, double Qp_asse, core.point2D[] terreno)
        {
            return base.drawSezione(mode, rif, Prog, Qp_asse, terreno);
        }

        #endregion
    }
}
