/*
 * Models a straight wall between two end points on a Piano. Its thickness and height come from its
 * typology, and it owns openings (csiAperturaVerticale) and csiSettoMurario/csiSettoApertura
 * records, linked by link name or by Muro = Nome. The static add cuts a new segment and the walls
 * already on that Piano at their crossings, snapping ends within 30 units, and dividi performs one
 * such cut. The setVertice* methods and calcAllineamentoAsse store the axis and edge corners that
 * getShape2D, getShape3D and draw read back. makeSetti turns the solid stretches between openings
 * into csiSettoMurario records, and calc with getVdPoints combines the records into stiffness,
 * ultimate shear and displacement.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;

using selneNor;
using selneNor.core;
using selneNor.calc3d;
using selneNor.Charts;

namespace selneNor
{
    /// <summary>
    /// Classe che gestisce i muri.
    /// Via via che si aggiungono muri in un piano,
    /// vengono controllate le intersezioni per suddividere un muro in corrispondenza
    /// dell'intersezione con altri due muri.
    /// Un muro possiede oggetti ausiliari che indicano l'altezza della fascia di piano,
    /// l'altezza del muro e l'altezza del muro di ogni fascia con l'estradosso del solaio.
    /// </summary>
    public class csiMuro : csiBuildingElement
    {
        /// <summary>
        /// Category labels. Their letter prefixes set the order of the groups in the alphabetically
        /// sorted property grid.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catPosizione = "B) Posizione";
        public const string catGeometria = "C) Geometria";
        public const string catCarichi = "Q) Carichi";
        public const string catRigidezza = "K) Rigidezza";
        public const string catResistenza = "R) Resistenza";

        /// <summary>
        /// rotZr caches the rotation in radians set by getShape2D. aperture holds the openings last
        /// fetched by getShape3D, and draw iterates that array afterwards, so draw sees the state
        /// of that earlier call.
        /// </summary>
        double Li = 0,rotZr = 0;
        csiObject[] aperture = null;

        [System.ComponentModel.Description("Coordinata relativa X del secondo estremo"),
        System.ComponentModel.Category(catPosizione),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        DecimalAttribute(2), SdM(uSdM.m, uSdM.ft)]
        public double X2 { get { return getVarD("X2"); } set { setVar("X2", value); } }
        [System.ComponentModel.Description("Coordinata relativa Y del secondo estremo"),
        System.ComponentModel.Category(catPosizione),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        DecimalAttribute(2), SdM(uSdM.m, uSdM.ft)]
        public double Y2 { get { return getVarD("Y2"); } set { setVar("Y2", value); } }
        /// <summary>
        /// Name of the parent record, matched through csiParentRelation (this Piano value against
        /// the parent's Nome). With no Piano list available the getter returns "" rather than a
        /// default, and copyFrom treats "" like "(non assegnato)".
        /// </summary>
        [System.ComponentModel.Description("Piano"),
        RefKey(2, "Piano.Nome"),System.ComponentModel.Category(catPosizione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Piano
        {
            get
            {
                if (!object.Equals(csiEdificio._ListofPiani,null) && csiEdificio._ListofPiani.Length>0)
                    return getCheckString("Piano", csiEdificio._ListofPiani[0]);
                else return "";
            }
            set { setVar("Piano", value); }
        }

        /// <summary>
        /// Only the first character is read. In loadCoords 'c' centres the footprint on the line,
        /// 'd' puts it on the negative side and 's' on the positive side. Any other first letter
        /// acts like 's' in loadCoords and like 'c' in calcAllineamentoAsse. Setting the value
        /// flags UpdateDraw.
        /// </summary>
        [System.ComponentModel.Description("Allineamento asse"),
        RefKey(1, "centro;destra/inferiore;sinistra/superiore"), 
        System.ComponentModel.Category(catPosizione),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string AllineamentoAsse
        {
            get
            {
                return getCheckString("AllineamentoAsse",
                    lists._ListofTipoAllineamentoLinea[0]);
            }
            set { setVar("AllineamentoAsse", value); UpdateDraw = true; }
        }

        [System.ComponentModel.Description("Tipo"),
        System.ComponentModel.Category(catGenerale),
        System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get
            {
                return getCheckString("Tipo",
                    selviRen.Edifici._ListofTipoMuro[0]);
            }
            set { setVar("Tipo", value); }
        }
        /// <summary>
        /// Read-only thickness in cm from the typology's Forma2D, or 0 when there is no typology.
        /// Every read stores the value through setVarD.
        /// </summary>
        [System.ComponentModel.Description("Spessore"),
        System.ComponentModel.Category(catGeometria),
        SdM(uSdM.cm, uSdM.inch)]
        public double Spessore
        {
            get
            {
                double dValue = 0;
                csiTipologia tip = getTipologia();
                if (!object.Equals(tip, null))
                    dValue = tip.Forma2D.getSpessore(uSdM_L.cm);
                return setVarD("Spessore", dValue);
            }
        }
        /// <summary>
        /// getLunghezza() divided by 100 and stored through setVarD; e.g. a length of 450 gives
        /// 4.5.
        /// </summary>
        [System.ComponentModel.Description("Superficie"),
        System.ComponentModel.Category(catGeometria),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.mq, uSdM.ftsq)]
        public double Superficie
        {
            get
            {
                return setVarD("Superficie", getLunghezza() / 100);
            }
        }
        /// <summary>
        /// Superficie times the typology height in m, or 0 without a typology. Example: Superficie
        /// 4.5 and height 3 give 13.5.
        /// </summary>
        [System.ComponentModel.Description("Volume"),
        System.ComponentModel.Category(catGeometria),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.mc, uSdM.mc)]
        public double Volume
        {
            get
            {
                double dValue = 0;
                csiTipologia tip = getTipologia();
                if (!object.Equals(tip, null))
                    dValue = Superficie * tip.Forma2D.getAltezza(uSdM_L.m);
                return setVarD("Volume", dValue);
            }
        }

        /// <summary>
        /// A stored 0 counts as unset: the getter replaces it with the Piano height from getH and
        /// saves that. So H cannot stay 0 while the Piano has a height. Example: stored 0 with
        /// Piano h = 300 returns and stores 300.
        /// </summary>
        [System.ComponentModel.Description("Altezza del muro nel punto iniziale"),
        System.ComponentModel.Category(catGeometria),
        SdM(uSdM.cm, uSdM.inch)]
        public double H
        {
            get
            {
                double dValue = getVarD("H");
                if (dValue == 0) setVar("H", dValue = getH());
                return dValue;
            }
            set { setVar("H", value); }
        }
        /// <summary>
        /// Same lazy default as H, from the same Piano height. H and H2 differ only when set
        /// explicitly, which gives the sloped top drawn by drawSezione.
        /// </summary>
        [System.ComponentModel.Description("Altezza del muro nel punto finale"),
        System.ComponentModel.Category(catGeometria),
        SdM(uSdM.cm, uSdM.inch)]
        public double H2
        {
            get
            {
                double dValue = getVarD("H2");
                if (dValue == 0) setVar("H2", dValue = getH());
                return dValue;
            }
            set { setVar("H2", value); }
        }
        /// <summary>
        /// Height of the band at the top of the wall. makeSetti subtracts it from H for the pier
        /// height when openings exist, and drawSezione draws a dashed line at H − hf.
        /// </summary>
        [System.ComponentModel.DisplayName("Altezza fascia di piano"),
        System.ComponentModel.Description("Altezza della fascia di piano"),
        System.ComponentModel.Category(catGeometria),
        SdM(uSdM.cm, uSdM.inch)]
        public double hf
        {
            get
            {
                return getVarD("hf");
            }
            set { setVar("hf", value); }
        }

        /// <summary>
        /// K, Vu and Du are outputs that only calc writes.
        /// </summary>
        [System.ComponentModel.Description("Rigidezza"),
        System.ComponentModel.Category(catRigidezza),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.kN_m, uSdM.kN_m)]
        public double K { get { return getVarD("K"); } }

        [System.ComponentModel.Description("Taglio ultimo"),
        System.ComponentModel.Category(catResistenza),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.kN, uSdM.kN)]
        public double Vu { get { return getVarD("Vu"); } }
        [System.ComponentModel.Description("Spostamento ultimo"),
        System.ComponentModel.Category(catResistenza),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.mm, uSdM.mm)]
        public double Du { get { return getVarD("Du"); } }

        [System.ComponentModel.Description("Carico uniformemente distribuito sul muro"),
        System.ComponentModel.Category(catCarichi),
        System.ComponentModel.TypeConverter(typeof(selneNor.selneNorDoubleConverter)),
        SdM(uSdM.kN_m, uSdM.kN_m)]
        public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }

        /// <summary>
        /// Coordinates kept by code, not the user. Xc/Yc and X2c/Y2c are the axis ends, written by
        /// calcAllineamentoAsse and by getShape2D. Xs/Ys and Xi/Yi are the corners at the first
        /// end, at +half and −half thickness in the wall frame as setVerticeClosed places them.
        /// X2s/Y2s and X2i/Y2i are the corners at the second end. bClosed1/bClosed2 record whether
        /// that end was closed by setVerticeClosed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double Xc { get { return getVarD("Xc"); } }
        [System.ComponentModel.Browsable(false)]
        public double Xs { get { return getVarD("Xs"); } }
        [System.ComponentModel.Browsable(false)]
        public double Xi { get { return getVarD("Xi"); } }
        [System.ComponentModel.Browsable(false)]
        public double Yc { get { return getVarD("Yc"); } }
        [System.ComponentModel.Browsable(false)]
        public double Ys { get { return getVarD("Ys"); } }
        [System.ComponentModel.Browsable(false)]
        public double Yi { get { return getVarD("Yi"); } }
        [System.ComponentModel.Browsable(false)]
        public double X2c { get { return getVarD("X2c"); } }
        [System.ComponentModel.Browsable(false)]
        public double X2s { get { return getVarD("X2s"); } }
        [System.ComponentModel.Browsable(false)]
        public double X2i { get { return getVarD("X2i"); } }
        [System.ComponentModel.Browsable(false)]
        public double Y2c { get { return getVarD("Y2c"); } }
        [System.ComponentModel.Browsable(false)]
        public double Y2s { get { return getVarD("Y2s"); } }
        [System.ComponentModel.Browsable(false)]
        public double Y2i { get { return getVarD("Y2i"); } }
        [System.ComponentModel.Browsable(false)]
        public bool bClosed1 { get { return getVarB("bClosed1"); } }
        [System.ComponentModel.Browsable(false)]
        public bool bClosed2 { get { return getVarB("bClosed2"); } }

        #region INIT
        /// <summary>
        /// Does not call init. The indexed overload calls it, and the three-argument one calls it
        /// only when bInit is true.
        /// </summary>
        public csiMuro(csiComponent component)
            : base(component, 0)
        { }
        public csiMuro(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiMuro(csiComponent component, int index,bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Copies the values of the object returned by component.getObject(csiType()) through
        /// copyFrom, which can also duplicate its openings. It then assigns the next free name, so
        /// the record does not keep the source's name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }
        public override void init()
        {
            base.init();
            csiEdificio.checkPiani(component);
        }

        public override string objectName()
        {
            return "Muro";
        }
        public override string objectListName()
        {
            return "Muri";
        }
        public override int csiType()
        {
            return 401;
        }
        public override int csiParent()
        {
            return 400;
        }
        /// <summary>
        /// Parent link: this record's Piano field matches the parent's Nome.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new string[] { "Piano","Nome" };
        }
        #endregion

        public override string getBlockRef(int drawmode)
        {
            return component.getBlocksPath()+ "muro.dwg";
        }
        public override int getIcon(int mode)
        {
            if (mode == 1) return 121;
            else
                return 128;
        }
        /// <summary>
        /// Block insert parameters: 1, then the default typology length in cm (30 when there is no
        /// default typology), then 0.
        /// </summary>
        public override double[] getBlockInsert(int drawmode)
        {
            double dLunghezza = 30;
            csiTipologia tip = component.getDefaultTipologia(csiType());
            if (!object.Equals(tip, null))
                dLunghezza = tip.Forma2D.getLunghezza(uSdM_L.cm);
            return new double[] { 1, dLunghezza, 0 };
        }
        public override string getInfo()
        {
            return this.Nome + " (s=" + Spessore.ToString() + " L=" + getLunghezza().ToString("#.##")+")";
        }
        /// <summary>
        /// Looks up the parent by Nome = Piano. getRif and getShape3D check the result for null
        /// before using it.
        /// </summary>
        public csiPiano getPiano()
        {
            return (csiPiano)component.getObject(csiParent(),
                "Nome", Piano);
        }

        /// <summary>
        /// csiObj must be a csiMuro, or the cast throws. Piano and Q are always copied. Heights, hf
        /// and openings are copied only when the copied Piano is assigned, i.e. neither "(non
        /// assegnato)" nor "". Each opening linked to the source by its link name is re-created on
        /// this wall with its Tipo, X, Z and Tipologia, then relinked to this wall's link name.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiMuro muro = (csiMuro)csiObj;
            this.Piano = muro.Piano;
            this.Q = muro.Q;
            if (!Piano.Equals("(non assegnato)") 
                && !Piano.Equals(""))
            {
                // Reads the source through its getters, so a source with a stored 0 passes on its
                // Piano height.
                this.H = muro.H;
                this.H2 = muro.H2;
                this.hf = muro.hf;
                csiObject[] obj = component.getObjects(405,
                    "Link", muro.getLinkName());
                if (!object.Equals(obj, null))
                {
                    if (obj.Length > 0)
                    {
                        foreach (csiObject ob in obj)
                        {
                            csiAperturaVerticale app = 
                                csiAperturaVerticale.add(component, this, ob.getVarS("Tipo"),
                                ob.getVarD("X"), ob.getVarD("Z"), ob.getVarS("Tipologia"));
                            if(!object.Equals(app,null))
                                app.Link = this.getLinkName();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// getTipologia() is dereferenced without a check, so the wall must have a typology. L is
        /// shown in m (getLunghezza()/100, e.g. 450 → 4.5) and B in cm from Forma2D.getLunghezza.
        /// </summary>
        public override string getTooltip(csiDrawMode drawmode)
        {
            csiTipologia tip = getTipologia();
            string s = this.objectName() + "." + Nome;
            s = s + "\n" + this.Tipo;
            s = s + "\n" + tip.Nome + "(" + tip.Descrizione + ")";
            s = s + "\nL=" + (getLunghezza() / 100).ToString("0.##") + " m " +
                "B=" + tip.Forma2D.getLunghezza(uSdM_L.cm) + " cm";
            return s;
        }

        /// <summary>
        /// Restituisce il riferimento per la visualizzazione,
        /// allineando l'origine con l'asse inferiore del solaio.
        /// </summary>
        public override csiRifInfo getRif()
        {
            csiPiano piano = getPiano();
            //Restituisce il sistema di riferimento del piano (alla quota di intradosso)
            //riferito all'asse inferiore del solaio
            if (!object.Equals(piano,null))
                return piano.getChildRif();
            else return new csiRifInfo(0,0,0,1,0);
        }
        /// <summary>
        /// Limits the printed child lists: openings by Posizione = link name, and types 3084 and
        /// 566 by Muro = Nome.
        /// </summary>
        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            print.addFilter(405,
                "Posizione='" + this.getLinkName() + "'");
            print.addFilter(3084,
                "Muro='" + this.Nome + "'");
            print.addFilter(566,
                "Muro='" + this.Nome + "'");
        }
        /// <summary>
        /// Footprint rectangle built in the wall frame, then rotated by getRotZ about the first end
        /// point. Its length is the end-point distance, its width K is Forma3D.getLarghezza in cm,
        /// and it is shifted across the line by the alignment. Example: K = 30 spans y from −15 to
        /// 15 for 'c', −30 to 0 for 'd', and 0 to 30 for 's'. Corners run start, end, end at far
        /// edge, start at far edge.
        /// </summary>
        public override point3D[] loadCoords()
        {
            double L = Math.Sqrt(Math.Pow(this.getX2() - this.getX(), 2) +
                Math.Pow(this.getY2() - this.getY(), 2));
            // This local K is the footprint width, not the stiffness property K.
            double K = getTipologia().Forma3D.getLarghezza(uSdM_L.cm);

            double ang = getRotZ() * Math.PI / 180;
            double x = 0, y = 0;
            if (AllineamentoAsse[0] == 'c')
            {
                y = -K / 2;
            }
            else if (AllineamentoAsse[0] == 'd')
            {
                y = -K;
            }
            else if (AllineamentoAsse[0] == 's')
            {
                y = 0;
            }
            point3D P = new point3D(getX(), getY(), getZ());
            point3D[] pts = new point3D[4];
            pts[0] = geometry.trasformCoords(P, ang, new point3D(x, y, 0));
            pts[1] = geometry.trasformCoords(P, ang, new point3D(x + L, y, 0));
            pts[2] = geometry.trasformCoords(P, ang, new point3D(x + L, y + K, 0));
            pts[3] = geometry.trasformCoords(P, ang, new point3D(x, y + K, 0));

            return pts;
        }
        /// <summary>
        /// On insert, a Nome already used by a record of this type fails. An empty Nome fails in
        /// every mode.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode==checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già utilizzato");
            if (Nome.Equals(""))
                return csiCheck.getFalse("Nome non assegnato");
            return csiCheck.getTrue();
        }
        public override double getX()
        {
            return X;
        }
        public override double getY()
        {
            return Y;
        }
        /// <summary>
        /// The wall's own height is always 0. Vertical placement comes from the reference frame:
        /// getRif, or the Piano quota in getShape3D.
        /// </summary>
        public override double getZ()
        {
            return 0;
        }
        public override void setX(double x)
        {
            X = x;
        }
        public override void setY(double y)
        {
            Y = y;
        }
        public override double getX2()
        {
            return X2;
        }
        public override double getY2()
        {
            return Y2;
        }
        public override void setX2(double x)
        {
            X2 = x;
        }
        public override void setY2(double y)
        {
            Y2 = y;
        }
        /// <summary>
        /// Direction from the first to the second end, in degrees from −180 to 180 via Atan2.
        /// Example: (0,0)→(0,5) gives 90, and (0,0)→(−5,0) gives 180.
        /// </summary>
        public override double getRotZ()
        {
            return Math.Atan2(Y2 - Y, X2 - X) * 180 / Math.PI;
        }
        public override int onRemoving()
        {
            int nCount = 0;
            nCount += component.removeObjects(405,
                "Posizione", getLinkName());
            return nCount;
        }
        #region EXTERNAL_DATA

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "Muri|*.csv;*.dat;*.txt";
        }
        /// <summary>
        /// Writes every record of type 401 in the component, not just this one: one line per
        /// record, ';'-separated, after a '#'-prefixed header. Numbers use the "0.##" format of the
        /// current culture, and each record needs a typology for getTipologia().Nome. Returns true
        /// once the file is written.
        /// </summary>
        public override bool saveExternalData(string filename,string filter)
        {
            string sep = ";";
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
            sw.WriteLine("#Nome" + sep + "Tipo"+sep+ "Piano" + sep + "Tipologia" + sep + "Xc" + sep + "Yc" +
                sep + "X2c" + sep + "Y2c" + sep + "H" + sep + "H2");
            csiObject[] mur = component.getObjects(401);
            if (!object.Equals(mur, null))
            {
                for (int i = 1; i <= mur.Length; i++)
                {
                    csiMuro m = (csiMuro)mur[i - 1];
                    sw.WriteLine(m.Nome + sep + m.Tipo + sep + m.Piano + sep + m.getTipologia().Nome + sep + m.Xc.ToString("0.##") + sep + m.Yc.ToString("0.##")+ sep +
                        m.X2c.ToString("0.##") + sep + m.Y2c.ToString("0.##")+ sep+m.H.ToString("0.##") + sep + m.H2.ToString("0.##"));
                }
            }
            sw.Close();
            return true;
        }
        #endregion

        /// <summary>
        /// Height "h" of the record of type 400 whose Nome equals Piano, or 0 when there is none. H
        /// and H2 fall back to this value.
        /// </summary>
        public double getH()
        {
            csiObject piano = component.getObject(400, "Nome", Piano);
            double dH = 0;
            if (!object.Equals(piano, null))
                dH=piano.getVarD("h");
            return dH;
        }
        /// <summary>
        /// Sums the "h" of the records of type 400 that come before the matching Piano in data
        /// order (1-based access). Example: heights 300 and 280 before the match give 580. A Piano
        /// in first position and a Piano that is not found both return 0.
        /// </summary>
        public double getQuota()
        {
            double dH = 0;
            for(int nr=1;nr<=component.getDataCount(400);nr++)
            {
                csiObject piano=component.getObject(400,nr);
                if (piano.getVar("Nome").Equals(Piano))
                    return dH;
                dH += piano.getVarD("h");
            }
            return 0;
        }
        /// <summary>
        /// Restituisce l'angolo relativo tra il punto di riferimento e il muro.
        /// Se è 90°, il punto di rif è interno al muro, se è 270 è all'esterno
        /// </summary>
        /// <param name="xo">Coordinata X del punto</param>
        /// <param name="yo">Coordinata Y del punto</param>
        /// <param name="prec">Precisione sul punto</param>
        public double getRotZRif(double xo, double yo,double prec)
        {
            double dAngolo = 0;
            if (geometry.getDist(Xc, Yc, xo, yo) < prec)
                dAngolo = Math.Atan2(Y2c - Yc,
                    X2c - Xc) * 180 / Math.PI;
            else if (geometry.getDist(X2c, Y2c, xo, yo) < prec)
                dAngolo = Math.Atan2(Yc - Y2c,
                    Xc - X2c) * 180 / Math.PI;
            else return -1;
            if (dAngolo < 0) dAngolo += 360;
            return dAngolo;
        }
        /// <summary>
        /// Openings are matched by Posizione = link name, whereas copyFrom finds the source's
        /// openings by Link.
        /// </summary>
        public csiObject[] getAperture()
        {
            csiObject[] a = component.getObjects(405,
                "Posizione", getLinkName());
            return a;
        }
        public int getNumSettiMurari()
        {
            return component.getDataCount(3084,
                "Muro", Nome);
        }
        public int getNumSettiApertura()
        {
            return component.getDataCount(566, "Muro", Nome);
        }

        /// <summary>
        /// Calcola la rigidezza del muro, ricalcola i setti murari e i setti di
        /// apertura per aggiornare le rigidezza, calcola il taglio ultimo e lo
        /// spostamento ultimo dall'ultimo punto della curva V-d.
        /// </summary>
        public void calc()
        {
            // This local K accumulates the total, and setVar then stores it in the stiffness
            // property of the same name.
            double K = 0;
            List<point2D> r;

            csiObject[] sm;
            sm = component.getObjects(3084,
                "Muro", Nome);
            if(!object.Equals(sm,null))
                if (sm.Length > 0)
                {
                    // Total stiffness is the plain sum of each csiSettoMurario's calcK, and each
                    // term is also logged.
                    foreach (csiObject s in sm)
                    {
                        csiSettoMurario m = (csiSettoMurario)s;
                        double dK=m.calcK();
                        component.addCommentMessage("Ks=" + dK.ToString("0.##"));
                        K += dK;
                    }
                }

            csiObject[] sa;
            sa = component.getObjects(566,
                "Muro", Nome);
            if (!object.Equals(sa, null))
                if (sa.Length > 0)
                {
                    // csiSettoApertura records add no stiffness here; only their ape field is
                    // refreshed from getApertura, which getVdPoints repeats.
                    foreach (csiObject s in sa)
                    {
                        csiSettoApertura a = (csiSettoApertura)s;
                        a.ape = a.getApertura();
                    }
                }

            setVar("K", K);
            component.addCommentMessage("Kt=" + K.ToString("0.##"));

            r = getVdPoints();
            // Vu and Du come from the last point of the curve, at the smallest ultimate
            // displacement. With no csiSettoMurario record the curve is empty and both are set to
            // 0.
            if (r.Count > 0)
            {
                setVar("Vu", r[r.Count - 1].y);
                setVar("Du", r[r.Count - 1].x);
            }
            else
            {
                setVar("Vu", 0);
                setVar("Du", 0);
            }
        }
        /// <summary>
        /// Builds the whole-wall shear–displacement curve. Abscissas are 0; D, the smallest De of
        /// the csiSettoMurario records; each csiSettoMurario De and then each csiSettoApertura De
        /// lying strictly between D and Du, in data order; then Du, the smallest csiSettoMurario
        /// Du. Each ordinate sums getV(x) over all records of both kinds. Example: De 2 and 3 with
        /// Du 8 and 6 give x = 0, 2, 3, 6. With no csiSettoMurario record the list is empty even if
        /// csiSettoApertura records exist.
        /// </summary>
        public List<point2D> getVdPoints()
        {
            csiSettoMurario min = null;
            csiSettoApertura ape = null;

            List<point2D> r = new List<point2D>();

            csiObject[] sm;
            sm = component.getObjects(3084,
                "Muro", Nome);
            csiObject[] sa;
            sa = component.getObjects(566,
                "Muro", Nome);
            if (!object.Equals(sm, null))
                if (sm.Length > 0)
                {
                    // The minimums are seeded from the first record, and the loop then starts at
                    // the second.
                    min = (csiSettoMurario)sm[0];
                    double Vu = min.Vu;
                    double Du = min.Du;
                    double D = min.De;

                    for (int ns = 2; ns <= sm.Length; ns++)
                    {
                        min = (csiSettoMurario)sm[ns - 1];
                        if (min.De < D) D = min.De;
                        if (min.Du < Du)
                        {
                            Du = min.Du;
                            Vu = min.getVu();
                        }
                    }
                    if (!object.Equals(sa, null))
                        if (sa.Length > 0)
                        {
                            for (int nr = 1; nr <= sa.Length; nr++)
                            {
                                ape = (csiSettoApertura)sa[nr - 1];
                                ape.ape = ape.getApertura();
                            }
                        }
                    // Points start at (0,0) and (D,0); their ordinates are filled in afterwards.
                    r.Add(new point2D(0, 0));
                    r.Add(new point2D(D, 0));

                    for (int ns = 1; ns <= sm.Length; ns++)
                    {
                        min = (csiSettoMurario)sm[ns - 1];
                        if (min.De > D && min.De < Du)
                            r.Add(new point2D(min.De, 0));
                    }
                    if (!object.Equals(sa, null))
                        if (sa.Length > 0)
                        {
                            for (int nr = 1; nr <= sa.Length; nr++)
                            {
                                ape = (csiSettoApertura)sa[nr - 1];
                                if (ape.De > D && ape.De < Du)
                                    r.Add(new point2D(ape.De, 0));
                            }
                        }
                    r.Add(new point2D(Du, 0));
                    for (int ns = 1; ns <= sm.Length; ns++)
                    {
                        min = (csiSettoMurario)sm[ns - 1];
                        // point2D is updated in place, so y at each x accumulates the contribution
                        // of every record.
                        foreach (point2D p in r)
                            p.y += min.getV(p.x);
                    }
                    if (!object.Equals(sa, null))
                        if (sa.Length > 0)
                        {
                            for (int nr = 1; nr <= sa.Length; nr++)
                            {
                                ape = (csiSettoApertura)sa[nr - 1];
                                foreach (point2D p in r)
                                    p.y += ape.getV(p.x);
                            }
                        }
                }
            return r;
        }
        /// <summary>
        /// After the base move, re-runs add on the new end points with splitting enabled. That
        /// creates wall records for the segment and cuts walls it crosses on the same Piano.
        /// Returns false.
        /// </summary>
        public override bool setLocation(csiDrawMode mode, double X1, double Y1, double Z1,
            double X2, double Y2, double Z2)
        {
            base.setLocation(mode, X1, Y1, Z1, X2, Y2, Z2);
            add(component, Piano, new point3D(getX(), getY()),
                new point3D(getX2(), getY2()), true);
            return false;
        }

        /// <summary>
        /// Aggiunge un elemento muro a un piano alla posizione del mouse. Parallelamente
        /// tutti i muri che siantersecano al nuovo muro vengono suddivisi in corrispondenza
        /// dell'intersezione
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            if (object.Equals(req.objParent, null))
                //Si cerca il piano correntemente visualizzato
                req.objParent=component.getDrawObject(req.cadview);
            // Prepares command 92 around a new record of this type, initialised by createDataRow
            // and setDefault; the insert itself happens in component.handleCommand.
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 92;
            cmd.target = req.cadview;
            cmd.csiObj = component.getObject(this.csiType(), 0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            // A Tipologia of "(non assegnato)" or "0" counts as unset and is replaced by the
            // default typology of this type, when one exists.
            if (cmd.csiObj.getVarS("Tipologia").Equals("(non assegnato)")
                || (cmd.csiObj.getVarS("Tipologia").Equals("0")))
            {
                //Verifica delle tipologie al primo inserimento
                csiTipologia tip = component.getDefaultTipologia(csiType());
                string sDefaultTipologia = "";
                if (!object.Equals(tip, null))
                {
                    sDefaultTipologia = tip.Nome;
                    cmd.csiObj.setVar("Tipologia",sDefaultTipologia);
                }                    
            }
            // req.objParent must be the Piano being drawn: its Nome becomes the Piano field, and
            // it is cast to csiPiano for drawWalls below.
            cmd.csiObj.setVar("Piano", req.objParent.getVarS("Nome"));
            cmd.ot_type = csiType();
            cmd.component = component;
            // A non-null result from handleCommand means the command did not complete, so there is
            // no redraw and false is returned.
            if (!object.Equals(component.handleCommand(cmd), null))
                return false;
            else
            {
                ((csiPiano)req.objParent).drawWalls(req.cadview.getCsiDrawMode());
                req.cadview.redraw();
                return true;
            }
        }
        /// <summary>
        /// Cuts this wall at pt. This record is shortened to end at pt, and a new record with the
        /// same typology and Piano runs from pt to the old second end. The end test uses the end
        /// points minus the getRif offset, and nothing happens when pt is within prec of either
        /// end. Example with a zero offset: (0,0)–(600,0), pt (250,0), prec 30 gives (0,0)–(250,0)
        /// plus a new (250,0)–(600,0), while pt (590,0) returns false.
        /// </summary>
        public bool dividi(point3D pt, double prec)
        {
            csiRifInfo rif = getRif();
            point3D estremo1 = new point3D(getX(), getY());
            point3D estremo2 = new point3D(getX2(), getY2());
            estremo1.x -= rif.x;
            estremo1.y -= rif.y;
            estremo2.x -= rif.x;
            estremo2.y -= rif.y;
            double dd1 = geometry.calcDist(pt, estremo1);
            double dd2 = geometry.calcDist(pt, estremo2);
            if (dd1 < prec || dd2 < prec)
                return false;
            csiMuro nuovo = (csiMuro)component.getObject(401, 0);
            nuovo.createDataRow();
            nuovo.setDefault();
            nuovo.setVar("Tipologia", getVarS("Tipologia"));
            nuovo.Nome = component.getNextName(401, "");
            nuovo.Piano = this.Piano;
            nuovo.setVar("X", pt.x); nuovo.setVar("Y", pt.y);
            nuovo.setVar("X2", getX2()); nuovo.setVar("Y2", getY2());
            component.addNewObject(nuovo);
            // Must come after the new record has copied getX2/getY2, which still return the
            // original second end at that point.
            setVar("X2", pt.x);
            setVar("Y2", pt.y);
            return true;
        }
        /// <summary>
        /// Line parallel to the wall at +half thickness, running from 0 to getLunghezza() in the
        /// direction getRotZRif gives for (xo,yo) and anchored at the first end point. The
        /// thickness is 0 when Tipologia is null.
        /// </summary>
        public retta getBordoSup(double xo, double yo)
        {
            double dSpessore = 0;
            if (!object.Equals(Tipologia, null))
                dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double angolo = getRotZRif(xo, yo, 1);
            point3D p = new point3D(getX(), getY());
            point3D p1 = new point3D(0, dSpessore / 2);
            point3D p2 = new point3D(getLunghezza(), dSpessore / 2);
            point3D p1a = geometry.trasformCoords(p, angolo * Math.PI / 180, p1);
            point3D p2a = geometry.trasformCoords(p, angolo * Math.PI / 180, p2);
            retta r = new retta(p1a, p2a, false);
            return r;
        }
        /// <summary>
        /// Mirror of getBordoSup at −half thickness.
        /// </summary>
        public retta getBordoInf(double xo, double yo)
        {
            double dSpessore = 0;
            if (!object.Equals(Tipologia, null))
                dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double angolo = getRotZRif(xo, yo, 1);
            point3D p = new point3D(getX(), getY());
            point3D p1 = new point3D(0, -dSpessore / 2);
            point3D p2 = new point3D(getLunghezza(), -dSpessore / 2);
            point3D p1a = geometry.trasformCoords(p, angolo * Math.PI / 180, p1);
            point3D p2a = geometry.trasformCoords(p, angolo * Math.PI / 180, p2);
            retta r = new retta(p1a, p2a, false);
            return r;
        }

        /// <summary>
        /// Modifica le coordinate di un estremo (superiore) del muro o calcola 
        /// le coordinate del vertice relativo al punto di raccordo con un 
        /// muro contiguo.
        /// </summary>
        /// <param name="xo">Punto di riferimento sul muro per individuare l'estremo</param>
        /// <param name="pt">Punto finale</param>
        public void setVerticeSup(double xo, double yo, point3D pt)
        {
            // At the first end pt becomes the s corner. At the second end it becomes the i corner,
            // matching the reversed direction that getRotZRif gives there. Either way that end is
            // marked open, and a point more than 0.1 from both ends changes nothing.
            if(geometry.getDist(getX(),getY(),xo,yo)<0.1)
            {
	            setVar("Xs",pt.x);
	            setVar("Ys",pt.y);
	            setVar("bClosed1",false);
            }
            else if(geometry.getDist(getX2(),getY2(),xo,yo)<0.1)
            {
	            setVar("X2i",pt.x);
	            setVar("Y2i",pt.y);
	            setVar("bClosed2",false);
            }
        }
        /// <summary>
        /// Mirror of setVerticeSup: at the first end pt becomes the i corner, at the second end the
        /// s corner.
        /// </summary>
        public void setVerticeInf(double xo, double yo, point3D pt)
        {
            if (geometry.getDist(getX(), getY(), xo, yo) < 0.1)
            {
                setVar("Xi", pt.x);
                setVar("Yi", pt.y);
                setVar("bClosed1", false);
            }
            else if (geometry.getDist(getX2(), getY2(), xo, yo) < 0.1)
            {
                setVar("X2s", pt.x);
                setVar("Y2s", pt.y);
                setVar("bClosed2", false);
            }
        }


        /// <summary>
        /// Modifica le coordinate di un estremo del muro calcolando 
        /// le coordinate del bordo di chiusura relativo al punto di riferimento.
        /// </summary>
        /// <param name="xo">Punto di riferimento sul muro per individuare l'estremo</param>
        public void setVerticeClosed(double xo,double yo)
        {
            double dSpessore = 0;
            if (!object.Equals(Tipologia, null))
                dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double angolo = getRotZRif(xo, yo, 1);
            // Corners are placed about the axis start (Xc,Yc) using getRotZ, at x = 0 for the
            // first end or x = getLunghezza() for the second, with y = ±half thickness. The end is
            // then marked closed so the cap line can be drawn. Example: axis from (0,0) along x
            // with thickness 30 gives first-end corners (0,15) and (0,−15).
            point3D p = new point3D(Xc, Yc);
            if (geometry.getDist(Xc, Yc, xo, yo) < 0.1)
            {
                point3D p1 = new point3D(0, dSpessore / 2);
                point3D p1a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p1);
                setVar("Xs", p1a.x);
                setVar("Ys", p1a.y);

                p1 = new point3D(0, - dSpessore / 2);
                p1a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p1);
                setVar("Xi", p1a.x);
                setVar("Yi", p1a.y);
                setVar("bClosed1", true);
            }
            else
                if (geometry.getDist(X2c, Y2c, xo, yo) < 0.1)
                {
                    point3D p2 = new point3D(getLunghezza(), dSpessore / 2);
                    point3D p2a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p2);
                    setVar("X2s", p2a.x);
                    setVar("Y2s", p2a.y);

                    p2 = new point3D(getLunghezza(), -dSpessore / 2);
                    p2a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p2);
                    setVar("X2i", p2a.x);
                    setVar("Y2i", p2a.y);
                    setVar("bClosed2", true);
                }
        }
        /// <summary>
        /// Modifica la coordinata di un estremo del bordo superiore del muro corrispondente
        /// a un punto di riferimento.
        /// </summary>
        public void setVerticeVSup(double xo,double yo)
        {
            double dSpessore = 0;
            if (!object.Equals(Tipologia, null))
                dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double angolo = getRotZRif(xo, yo, 1);
            point3D p = new point3D(Xc, Yc);
            // Same placement as setVerticeClosed, but only for the s corner, and the bClosed flag
            // is left unchanged.
            if (geometry.getDist(Xc, Yc, xo, yo) < 0.1)
            {
                point3D p1 = new point3D(0, dSpessore / 2);
                point3D p1a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p1);
                setVar("Xs", p1a.x);
                setVar("Ys", p1a.y);
            }
            else
                if (geometry.getDist(X2c, Y2c, xo, yo) < 0.1)
                {
                    point3D p2 = new point3D(getLunghezza(),dSpessore / 2);
                    point3D p2a = geometry.trasformCoords(p, getRotZ()*Math.PI/180, p2);
                    setVar("X2s", p2a.x);
                    setVar("Y2s", p2a.y);
                }
        }
        /// <summary>
        /// Counterpart of setVerticeVSup for the i corner at −half thickness.
        /// </summary>
        public void setVerticeVInf(double xo, double yo)
        {
            double dSpessore = 0;
            if (!object.Equals(Tipologia, null))
                dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double angolo = getRotZRif(xo, yo, 1);
            point3D p = new point3D(Xc, Yc);
            if (geometry.getDist(Xc, Yc, xo, yo) < 0.1)
            {
                point3D p1 = new point3D(0, -dSpessore / 2);
                point3D p1a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p1);
                setVar("Xi", p1a.x);
                setVar("Yi", p1a.y);
            }
            else
                if (geometry.getDist(X2c, Y2c, xo, yo) < 0.1)
                {
                    point3D p2 = new point3D(getLunghezza(), -dSpessore / 2);
                    point3D p2a = geometry.trasformCoords(p, getRotZ() * Math.PI / 180, p2);
                    setVar("X2i", p2a.x);
                    setVar("Y2i", p2a.y);
                }
        }

        /// <summary>
        /// Derives the axis ends Xc.. from X/Y and X2/Y2 by adding the same offset to both ends.
        /// 'c' adds nothing; 'd' and 's' add plus or minus half the thickness times (sin, cos) of
        /// the rotation. Example: rotation 0°, thickness 30 gives (0, 15) for 'd' and (0, −15) for
        /// 's'. Without a typology it returns before writing and leaves the old values. It also
        /// caches the typology in _tipologia. getShape2D later replaces these values with the raw
        /// end points.
        /// </summary>
        public void calcAllineamentoAsse()
        {
            _tipologia = getTipologia();
            if (object.Equals(_tipologia, null))
                return;
            double dXoffset = 0, dYoffset = 0;
            double ang=getRotZ() * Math.PI / 180;
            double dMetaBase = _tipologia.Forma2D.getLunghezza(uSdM_L.cm) / 2;
            if (AllineamentoAsse[0] == 'c')
            {
                dXoffset = 0;
                dYoffset = 0;
            }
            else if (AllineamentoAsse[0] == 'd')
            {
                dXoffset = dMetaBase * Math.Sin(ang);
                dYoffset = dMetaBase * Math.Cos(ang);
            }
            else if (AllineamentoAsse[0] == 's')
            {
                dXoffset = -dMetaBase * Math.Sin(ang);
                dYoffset = -dMetaBase * Math.Cos(ang);
            }
            double dX = getX(), dY = getY(),
                dX2 = getX2(), dY2 = getY2();

            dX = getX() + dXoffset; dY = getY() + dYoffset;
            dX2 = getX2() + dXoffset; dY2 = getY2() + dYoffset;
            setVar("Xc", dX);setVar("Yc", dY);
            setVar("X2c", dX2);setVar("Y2c", dY2);
        }
        /// <summary>
        /// Rebuilds this wall's csiSettoMurario records. First it clears records of types 566 and
        /// 3084 with Muro = Nome. It then adds one record for the stretch before the first opening
        /// and one after each opening up to the next opening, taking the next array element as the
        /// next one, or up to the stored Lunghezza. Stretches of length 0 or less are skipped. When
        /// getAperture returns null, one record covers getLunghezza() at height H/100; an empty
        /// array adds none.
        /// </summary>
        public void makeSetti()
        {
            double dLs = 0;
            csiSettoMurario s = null;
            component.clearData(566,"Muro",Nome);
            component.clearData(3084, "Muro", Nome);
            csiObject[] oape = getAperture();
            if (!object.Equals(oape, null))
            {
                for(int napo=1;napo<=oape.Length;napo++)
                {
                    csiAperturaVerticale ap = (csiAperturaVerticale)oape[napo-1];
                    csiAperturaVerticale apo = null;
                    // The opening's length and height are read in m.
                    double apertura_Ls = ap.getTipologia().Forma2D.getLunghezza(uSdM_L.m);
                    double apertura_La = 0;
                    double apertura_H = ap.getTipologia().Forma2D.getLarghezza(uSdM_L.m);
                    double dXs = ap.getX() - apertura_Ls / 2;
                    double dXs2 = 0;
                    if (!(napo == oape.Length))
                    {
                        apo = (csiAperturaVerticale)oape[napo];
                        dXs2 = apo.getX() - apo.getTipologia().Forma2D.getLunghezza(uSdM_L.m)/2;
                    }
                    else
                        dXs2 = getVarD("Lunghezza");
                    // apertura_La, the distance from this opening's X to the next one's (or to the
                    // wall end), is passed as the last argument of the stretch after this opening.
                    if (!object.Equals(apo, null))
                        apertura_La = apo.getX() - ap.getX();
                    else
                        apertura_La = getLunghezza() - ap.getX();
                    if (napo == 1)
                    {
                        dLs = dXs;
                        if (dLs > 0)
                        {
                            s = csiSettoMurario.add(component, this, 0, dLs, (H - hf) / 100, ap.getX());
                            s.checkMateriali(); s.checkCarichi();
                            component.addMessage("Generato setto murario: L=" + dLs.ToString("0.##"));
                        }
                    }
                    // Gap from this opening's far edge to the next opening's near edge, divided by
                    // 100. With openings the height passed is (H − hf)/100.
                    dLs = (dXs2 - (dXs + apertura_Ls)) / 100;
                    if (dLs > 0)
                    {
                        s = csiSettoMurario.add(component, this, dXs + apertura_Ls, dLs, (H - hf) / 100, apertura_La / 100);
                        s.checkMateriali(); s.checkCarichi();
                        component.addMessage("Generato setto murario: L=" + dLs.ToString("0.##"));
                    }
                }
            }
            else
            {
                dLs = getLunghezza();
                if (dLs > 0)
                {
                    s = csiSettoMurario.add(component, this, 0, dLs, H / 100, getLunghezza());
                    s.checkMateriali(); s.checkCarichi();
                    component.addMessage("Generato setto murario: L=" + dLs.ToString("0.##"));
                }
            }
        }
        #region CHARTS
        public override string[] getChartList()
        {
            return new string[] { "V-d" };
        }
        /// <summary>
        /// Series order: the whole-wall curve from getVdPoints, then one series per csiSettoMurario
        /// named "mV-d_" + Nome, then one per csiSettoApertura named "aV-d_" + Nome. Every
        /// coordinate is rounded to 2 decimals.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData c = new csiChartData();
            csiSeriesDataChart sdc=null;
            c.Title = "Grafico V-d";
            //Percorso X-Y per la generazione della curva
            List<point2D> r = getVdPoints();
            sdc = new csiSeriesDataChart("V-d", "delta[mm]", "V[kN]",csiChartType.Line);
            foreach (point2D p in r)
                sdc.addPoint(Math.Round(p.x,2),Math.Round(p.y,2));
            c.addSeries(sdc);

            //Curva relativa ai setti murari
            csiObject[] sm;
            sm = component.getObjects(3084,
                "Muro", Nome);
            csiSettoMurario min;
            if (!object.Equals(sm, null))
                if (sm.Length > 0)
                {
                    foreach (csiObject s in sm)
                    {
                        min = (csiSettoMurario)s;
                        r = min.getVdPoints();
                        sdc = new csiSeriesDataChart("mV-d_" + min.Nome, 
                            "delta[mm]", "V[kN]",csiChartType.Line);
                        foreach (point2D p in r)
                            sdc.addPoint(Math.Round(p.x,2), Math.Round(p.y,2));
                        c.addSeries(sdc);
                    }
                }

            //Curva relativa alle aperture
            csiObject[] sa;
            sa = component.getObjects(566,
                "Muro", Nome);
            csiSettoApertura a;
            if (!object.Equals(sa, null))
                if (sa.Length > 0)
                {
                    foreach (csiObject s in sa)
                    {
                        a = (csiSettoApertura)s;
                        r = a.getVdPoints();
                        sdc = new csiSeriesDataChart("aV-d_" + a.Nome, 
                            "delta[mm]", "V[kN]",csiChartType.Line);
                        foreach (point2D p in r)
                            sdc.addPoint(Math.Round(p.x,2), Math.Round(p.y,2));
                        c.addSeries(sdc);
                    }
                }
            return c;
        }

        #endregion
        /// <summary>
        /// Creates wall records for the segment start→end on Piano. With bInterseca it first
        /// resolves crossings against the walls already on that Piano, read once here. Pieces of
        /// the new segment are kept in lista and crossings are found with interseca2. Crossings
        /// within ds = 30 of ends are snapped; other crossings cut the existing wall through dividi
        /// and cut the segment too. Returns the last record created; lista always holds at least
        /// one segment.
        /// </summary>
        public static csiMuro add(csiComponent component,
            string Piano, point3D start, point3D end, bool bInterseca)
        {
            List<retta> lista = new List<retta>();
            lista.Add(new retta(start,end,true));
            csiObject[] mur = null; 
            if(bInterseca)
                    mur=component.getObjects(401, "Piano",
                    Piano);

            if (!object.Equals(mur, null) && mur.Length>0)
            {
                List<point3D> p = new List<point3D>();
                //Si scorrono tuttie le rette (inizialmente) che corrispondono ai muri
                //Si controllano le intersezioni delle rette, se esiste un'intersezione
                //si divide il muro
                bool bRicomincia = true;
                while (bRicomincia)
                {
                    bRicomincia = false;
                    foreach (retta r in lista)
                    {
                        foreach (csiObject o in mur)
                        {
                            csiMuro m = (csiMuro)o;
                            retta ret = new retta(m.getX(), m.getY(),
                                m.getX2(), m.getY2(), true);
                            point3D pt = r.interseca2(ret);
                            // p collects the crossings at which the segment was cut. The nested
                            // test compares pt with them, using tolerance 0.1, before acting on
                            // it.
                            if (!object.Equals(pt, null))
                                if (object.Equals(ExtList.indexOf(pt, p.ToArray(),0.1),0))
                                {
                                    double ds = 30;
                                    double d1 = geometry.calcDist(pt.x, pt.y, m.getX(), m.getY());
                                    double d2 = geometry.calcDist(pt.x, pt.y, m.getX2(), m.getY2());
                                    // Snap case: the crossing lies within 30 of the existing
                                    // wall's first end but not on it. If it is also within 30 of
                                    // either end of the segment, that wall end and that segment
                                    // end both move onto the crossing and the scan restarts.
                                    // Example: 12 from the wall start and 8 from the segment start
                                    // moves both. Otherwise control falls through to the cut
                                    // below.
                                    if (d1 > 0.0 && d1 < ds)
                                    {
                                        d1 = geometry.calcDist(pt.x, pt.y, r.x1, r.y1);
                                        d2 = geometry.calcDist(pt.x, pt.y, r.x2, r.y2);
                                        if (d1 < ds)
                                        {
                                            m.setVar("X", pt.x);
                                            m.setVar("Y", pt.y);
                                            r.x1 = pt.x; r.y1 = pt.y;
                                            bRicomincia = true;
                                            break;
                                        }
                                        if (d2 < ds)
                                        {
                                            m.setVar("X", pt.x);
                                            m.setVar("Y", pt.y);
                                            r.x2 = pt.x; r.y2 = pt.y;
                                            bRicomincia = true;
                                            break;
                                        }
                                    }
                                    else if (d2 > 0.0 && d2 < ds)
                                    {
                                        // Same snapping, for the existing wall's second end.
                                        d1 = geometry.calcDist(pt.x, pt.y, r.x1, r.y1);
                                        d2 = geometry.calcDist(pt.x, pt.y, r.x2, r.y2);
                                        if (d1 < ds)
                                        {
                                            m.setVar("X2", pt.x);
                                            m.setVar("Y2", pt.y);
                                            r.x1 = pt.x; r.y1 = pt.y;
                                            bRicomincia = true;
                                            break;
                                        }
                                        if (d2 < ds)
                                        {
                                            m.setVar("X2", pt.x);
                                            m.setVar("Y2", pt.y);
                                            r.x2 = pt.x; r.y2 = pt.y;
                                            bRicomincia = true;
                                            break;
                                        }
                                    }
                                    // Cut case: dividi refuses crossings within 30 of the wall's
                                    // ends. After a cut, the segment is split at pt and the
                                    // remainder queued only when pt is more than 30 from both of
                                    // its ends. Either way the scan restarts.
                                    if (m.dividi(pt, ds))
                                    {
                                        //Memorizza il punto di interesezione e il nuovo muro
                                        double dp1 = geometry.calcDist(pt, r.getFirstPoint());
                                        double dp2 = geometry.calcDist(pt, r.getEndPoint());
                                        // Example with a zero getRif offset: segment
                                        // (0,0)–(1000,0) crossing wall (500,−300)–(500,300).
                                        // dividi leaves that wall as (500,−300)–(500,0) plus a new
                                        // (500,0)–(500,300), and the segment becomes (0,0)–(500,0)
                                        // with (500,0)–(1000,0) appended.
                                        if (dp1 > ds && dp2 > ds)
                                        {
                                            p.Add(pt);
                                            lista.Add(new retta(pt, r.getEndPoint(), true));
                                            r.x2 = pt.x; r.y2 = pt.y;
                                        }
                                        bRicomincia = true;
                                        break;
                                    }
                                }
                        }
                        if (bRicomincia)
                            break;
                    }
                }
            }
            //Creazione muri
            csiMuro ml = null;
            // One new record per entry in lista, each with the next free name and this Piano.
            foreach (retta r in lista)
            {
                ml = (csiMuro)component.getObject(401, 0);
                ml.createDataRow();
                ml.setDefault();
                ml.Nome = component.getNextName(401, "");
                ml.Piano = Piano;
                ml.setX(r.x1); ml.setY(r.y1);
                ml.setX2(r.x2); ml.setY2(r.y2);
                component.addNewObject(ml);
            }
            return ml;
        }

        /// <summary>
        /// After the base removal, drops the CAD links of every record whose Muro equals Nome, in
        /// each type that getAccessObject lists for this type. Then it drops the links of the
        /// openings linked to this wall.
        /// </summary>
        public override void removeFromDraw(IEdsCADView cadview)
        {
            base.removeFromDraw(cadview);
            List<int> lot = new List<int>();
            List<csiObjectAccess> lao = component.getAccessObject(csiType());
            if (!object.Equals(lao, null))
            {
                for (int nr = 1; nr <= lao.Count; nr++)
                    lot.Add(lao[nr - 1].ot_type);
            }
            int[] nr_ot = lot.ToArray();
            //Rimozione elementi aggiunti
            for (int ra = 1; ra <= nr_ot.Length; ra++)
            {
                csiDataRow[] dr = component.getCsiDataRowsFS(nr_ot[ra - 1],
                    "Muro='" + Nome + "'", "");
                if (!object.Equals(dr, null))
                {
                    foreach (csiDataRow d in dr)
                        cadview.removeLink(nr_ot[ra - 1], d.getI("ID"));
                }
            }
            //Rimuovo le aperture
            List<csiProduct> lp = component.getLinkElements(
                405, getLink());
            foreach (csiProduct p in lp) 
                cadview.removeLink(p.csiType(), p.ID);
        }
        /// <summary>
        /// Extends the base commands. Keys are the titles, which ExecuteAction maps back from the
        /// action number through getCommandKey. The two opening commands take action = list.Count +
        /// 1 when they are added. A title already present in the base list would make
        /// Dictionary.Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = base.getCommands();
            csiActionCommand cmd = null;
            // Also enables the base "Disegna 3D" command in the CAD and data-list views, and
            // "Disegna" in the data-list view.
            if (list.TryGetValue("Disegna 3D", out cmd))
            {
                cmd.bCADView = true;
                cmd.bDataListView = true;
            }
            if (list.TryGetValue("Disegna", out cmd))
            {
                cmd.bDataListView = true;
            }
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 5;
            cmd.icon = 1198;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Crea finestra";
            cmd.bCADView = true;
            cmd.action = list.Count + 1;
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 17;
            cmd.cmd_cad = 5;
            cmd.icon = 125;
            cmd.title = "Crea porta";
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.action = list.Count + 1;
            cmd.bCADView = true;
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 5;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna sezione";
            cmd.drawmode = (int)csiDrawMode.DrawModeType.Section;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            cmd.icon = 1232;
            list.Add(cmd.title, cmd);
            // Lists the records of type 3084 filtered by Muro = Nome; the next entry does the same
            // for type 566.
            cmd = new csiActionCommand(component,this);
            cmd.cmd = 1;
            cmd.ot_type = 3084;
            cmd.filter = "Muro='" + Nome + "'";
            cmd.title = "Setti murari";
            cmd.icon = 128;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 566;
            cmd.filter = "Muro='" + Nome + "'";
            cmd.title = "Setti apertura";
            cmd.icon = 1199;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 12;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Diagramma resistenza";
            cmd.icon = 250;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDataListView = true;
            list.Add(cmd.title, cmd);
            return list;
        }
        public override bool ExecuteAction(object sender, int action, 
            int param1, int param2, string param3)
        {
            if (action == 99)
            {
                return true;
            }

            string sCmd = component.getCommandKey(getCommands(), action);
            if(sCmd.Equals("Crea finestra"))
            {
                string[] s = param3.Split(';');
                if (!object.Equals(s,null) && s.Length==2)
                {
                    double dDistFinestra = 0;
                    IEdsCADView cadview = (IEdsCADView)sender;
                    double x_sc = Convert.ToDouble(s[0]),
                        y_sc = Convert.ToDouble(s[1]);
                    // The position is the distance from the axis start (Xc,Yc) to the click; a
                    // distance of 0 or one beyond getLunghezza() adds nothing. Half the default
                    // typology length is then added, so the click marks the near edge and X the
                    // centre, as makeSetti and getShape3D read X. Example: a click 200 from the
                    // start with typology length 120 gives X = 260 and Z = 100 for "Finestra".
                    dDistFinestra = geometry.getDist(x_sc, y_sc, Xc, Yc);
                    if (dDistFinestra < 0 || dDistFinestra > getLunghezza())
                        dDistFinestra = 0;
                    if (dDistFinestra > 0)
                    {
                        string sTipologia = "";
                        csiTipologia tipfin = component.getDefaultTipologia(424);
                        if (!object.Equals(tipfin,null))
                        {
                            sTipologia = tipfin.Nome;
                            dDistFinestra = dDistFinestra + tipfin.Forma2D.getLunghezza(uSdM_L.cm) / 2;
                        }

                        csiAperturaVerticale.add(component, this, "Finestra", dDistFinestra, 100, sTipologia);
                        redraw(cadview.getCsiDrawMode());
                    }
                }
                return true;
            }
            else
            if(sCmd.Equals("Crea porta"))
            {
                string[] s = param3.Split(';');
                if (!object.Equals(s, null) && s.Length == 2)
                {
                    double dDistFinestra = 0;
                    IEdsCADView cadview = (IEdsCADView)sender;
                    double x_sc = Convert.ToDouble(s[0]),
                        y_sc = Convert.ToDouble(s[1]);
                    dDistFinestra = geometry.getDist(x_sc, y_sc, Xc, Yc);
                    if (dDistFinestra < 0 || dDistFinestra > getLunghezza())
                        dDistFinestra = 0;
                    if (dDistFinestra > 0)
                    {
                        string sTipologia = "";
                        // Doors take the default typology of type 423 and Z = 0; windows above
                        // take type 424 and Z = 100.
                        csiTipologia tippor = component.getDefaultTipologia(423);
                        if (!object.Equals(tippor,null))
                        {
                            sTipologia = tippor.Nome;
                            dDistFinestra = dDistFinestra + tippor.Forma2D.getLunghezza(uSdM_L.cm) / 2;
                        }

                        csiAperturaVerticale.add(component, this, "Porta", dDistFinestra, 0, sTipologia);
                        redraw(cadview.getCsiDrawMode());
                    }
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Visualizzazione 2D
        /// </summary>
        public override csiShape2D getShape2D(csiDrawMode mode,csiRifInfo rif)
        {
            // Builds the 2D shape with tooltip, link and foreground colour. Before any drawing it
            // resets Xc/Yc and X2c/Y2c to the raw end points and caches the rotation in rotZr, so
            // any axis offset stored by calcAllineamentoAsse is replaced here.
            string sTooltip = getTooltip(mode);
            string sBlock = "";
            double Lx = getLunghezza();
            rotZr = getRotZ() * Math.PI / 180;

            double sinrotZ = Math.Sin(rotZr), cosrotZr = Math.Cos(rotZr);

            csiShape2D b = new csiShape2D(this);
            b.setTooltip(sTooltip);
            b.setLink(csiType(), ID);
            b.color=csiColor.foreground;
            {
                setVar("Xc", getX());
                setVar("Yc", getY());
                setVar("X2c", getX2());
                setVar("Y2c", getY2());
                _curLayer = getSubLayer("");
            }
            if (sBlock.Equals("(non assegnato)"))
            {
                b.setPenStyle(PenStyle.dashdot);
                b.setAuxiliaryRif(rif.x, rif.y, 0);

                aperture = getAperture();

                if (object.Equals(aperture, null))
                {
                    b.addLine(Xc, Yc, X2c, Y2c, PenStyle.dashdot, sTooltip,_curLayer);
                    b.addLine(Xs, Ys, X2s, Y2s, PenStyle.solid, "",_curLayer);
                    b.addLine(Xi, Yi, X2i, Y2i, PenStyle.solid, "",_curLayer);
                    if (bClosed1) b.addLine(Xs, Ys, Xi, Yi, PenStyle.solid, "",_curLayer);
                    if (bClosed2) b.addLine(X2s, Y2s, X2i, Y2i, PenStyle.solid, "",_curLayer);
                }
                else
                {
                    //Disegna la linea di centrata del muro (asse)
                    for (int na = 1; na <= aperture.Length + 1; na++)
                    {
                        if (na == 1)
                        {
                            csiAperturaVerticale apos =
                                    (csiAperturaVerticale)aperture[0];
                            point3D i = new point3D(Xc +
                                ((apos.getX() - ((double)apos.getB()) / 2)) * cosrotZr,
                                Yc + ((apos.getX() - ((double)apos.getB()) / 2)) * sinrotZ);
                            retta retb = new retta(Xc, Yc, i.x, i.y, true);
                            point3D p1 = geometry.calcPuntoPerp(retb, i, Spessore / 2);
                            point3D p2 = geometry.calcPuntoPerp(retb, i, -Spessore / 2);

                            csiShape2D.line2D l = b.addLine(Xc, Yc, i.x, i.y, PenStyle.dashdot, sTooltip,_curLayer);
                            if (!object.Equals(p2, null) && !object.Equals(p1, null))
                            {
                                double dtst = retb.getDistPunto(new point3D(Xs, Ys));
                                double dp1 = retb.getDistPunto(p1);
                                if ((dtst * dp1) > 0)
                                {
                                    b.addLine(Xs, Ys, p1.x, p1.y, PenStyle.solid,"",_curLayer);
                                    b.addLine(Xi, Yi, p2.x, p2.y, PenStyle.solid, "", _curLayer);
                                }
                                else
                                {
                                    b.addLine(Xi, Yi, p1.x, p1.y, PenStyle.solid, "", _curLayer);
                                    b.addLine(Xs, Ys, p2.x, p2.y, PenStyle.solid, "", _curLayer);
                                }
                            }
                            if (bClosed1) b.addLine(Xs, Ys, Xi, Yi, PenStyle.solid, "",_curLayer);
                            if (!object.Equals(p1, null) && (!object.Equals(p2, null)))
                                b.addLine(p1.x, p1.y, p2.x, p2.y, PenStyle.solid, "", _curLayer);
                            apos.setCoord1(i.x, i.y);
                        }
                        else if (na == aperture.Length + 1)
                        {
                            csiAperturaVerticale apof =
                                    (csiAperturaVerticale)aperture[aperture.Length - 1];
                            point3D f = new point3D(Xc +
                                ((apof.getX() + ((double)apof.getB()) / 2)) * cosrotZr,
                                Yc + ((apof.getX() + ((double)apof.getB()) / 2)) * sinrotZ);
                            retta retf = new retta(f.x, f.y, X2c, Y2c, true);
                            point3D p1 = geometry.calcPuntoPerp(retf, f, Spessore / 2);
                            point3D p2 = geometry.calcPuntoPerp(retf, f, -Spessore / 2);
                            csiShape2D.line2D l=b.addLine(f.x, f.y, X2c, Y2c, PenStyle.dashdot, sTooltip,_curLayer);
                            //Calcolo del punto di spessore del muro.
                            //Confrontando l'allineamento asse del muro e le coordinate della retta
                            //è possibile individuare i punti della retta di spessore.
                            if (!object.Equals(p1, null) && (!object.Equals(p2, null)))
                            {
                                //Controlla le due fasce di spessore una a due piani e le assegna ai
                                //due id disponibili in base alla distanza dall'origine x,y del muro
                                double dtst = retf.getDistPunto(new point3D(X2s, Y2s));
                                double dp1 = retf.getDistPunto(p1);
                                if ((dtst * dp1) > 0)
                                {
                                    b.addLine(p1.x, p1.y, X2s, Y2s, PenStyle.solid, "", _curLayer);
                                    b.addLine(p2.x, p2.y, X2i, Y2i, PenStyle.solid, "", _curLayer);
                                }
                                else
                                {
                                    b.addLine(p2.x, p2.y, X2s, Y2s, PenStyle.solid, "", _curLayer);
                                    b.addLine(p1.x, p1.y, X2i, Y2i, PenStyle.solid, "", _curLayer);
                                }
                            }
                            if (!object.Equals(p1, null) && (!object.Equals(p2, null)))
                                b.addLine(p1.x, p1.y, p2.x, p2.y, PenStyle.solid, "", _curLayer);
                            if (bClosed2) b.addLine(X2s, Y2s, X2i, Y2i, PenStyle.solid, "", _curLayer);
                            apof.setCoord2(f.x, f.y);
                        }
                        else
                        {
                            csiAperturaVerticale apob =
                                    (csiAperturaVerticale)aperture[na - 2];
                            csiAperturaVerticale apoa =
                                    (csiAperturaVerticale)aperture[na - 1];
                            point3D f = new point3D(Xc +
                                ((apob.getX() + ((double)apob.getB()) / 2)) * cosrotZr,
                                Yc + ((apob.getX() + ((double)apob.getB()) / 2)) * sinrotZ);
                            point3D i = new point3D(Xc +
                                ((apoa.getX() - ((double)apoa.getB()) / 2)) * cosrotZr,
                                Yc + ((apoa.getX() - ((double)apoa.getB()) / 2)) * sinrotZ);

                            csiShape2D.line2D l=b.addLine(f.x, f.y, i.x, i.y, PenStyle.dashdot, sTooltip,_curLayer);
                            retta retb = new retta(f.x, f.y, i.x, i.y,true);
                            point3D p1 = geometry.calcPuntoPerp(retb,f, Spessore / 2);
                            point3D p2 = geometry.calcPuntoPerp(retb,f, -Spessore / 2);
                            point3D p1a = geometry.calcPuntoPerp(retb, i, Spessore / 2);
                            point3D p2a = geometry.calcPuntoPerp(retb, i, -Spessore / 2);

                            if(!object.Equals(p1,null) && (!object.Equals(p1a,null)))
                                b.addLine(p1.x, p1.y, p1a.x, p1a.y, PenStyle.solid,"",_curLayer);
                            if (!object.Equals(p2, null) && (!object.Equals(p2a, null)))
                                b.addLine(p2.x, p2.y, p2a.x, p2a.y, PenStyle.solid, "", _curLayer);
                            if(!object.Equals(p1,null) && (!object.Equals(p2,null)))
                                b.addLine(p1.x, p1.y, p2.x, p2.y, PenStyle.solid, "", _curLayer);
                            if(!object.Equals(p1a,null) && (!object.Equals(p2a,null)))
                                b.addLine(p1a.x, p1a.y, p2a.x, p2a.y, PenStyle.solid,"",_curLayer);

                            apob.setCoord2(f.x, f.y);
                            apoa.setCoord1(i.x, i.y);
                        }
                    }
                }
                b.setAuxiliaryRif(0, 0, 0);
            }
            else
            b.setBlock(component.getBlocksPath()+sBlock, Lx,
                _tipologia.Forma2D.getLunghezza(uSdM_L.cm),0,_curLayer);
            return b;
        }
        /// <summary>
        /// Visualizzazione 3D
        /// </summary>
        /// <param name="drawmode"></param>
        /// <param name="rif"></param>
        public override csiShape3D getShape3D(csiDrawMode drawmode, csiRifInfo rif)
        {
            point3D p = null;
            point3D[] b = new point3D[4];
            csiShape3D s=null;
            csiPiano piano = getPiano();
            csiTipologia tip= getTipologia();
            // Without a typology no shape is produced and null is returned.
            if(object.Equals(tip,null))
                return null;
            csiRifInfo rpiano = getRif();
            double dAltezza = tip.Forma2D.getAltezza(uSdM_L.cm);
            //Se non si trova all'interno di un disegno di un piano si considera
            //l'altezza in quota relativa
            if (!(component.getDrawObject(drawmode.cadView).csiType()
                == csiType()))
            {
                // When the view's drawn object is not of this type, a missing Piano returns null.
                if (object.Equals(piano, null))
                    return null;
                rif.z = rif.z + piano.quota_pc;
                dAltezza = piano.h;
            }
            string sTooltip = getTooltip(drawmode);
            aperture = getAperture();
            double dSpessore = getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
            double dMetaBase = dSpessore / 2;
            double allFascia = 2;
            csiShape3D sf= new csiShape3D();
            // Only a "Rettangolare" typology produces solids; any other shape returns the empty
            // container.
            if (tip.Forma2D.Tipo.Equals("Rettangolare"))
            {
                // Without openings the wall is one prism over the four corners (s, end s, end i,
                // i), shifted by the getRif origin and extruded by H.
                if (object.Equals(aperture, null) || aperture.Length == 0)
                {
                    //La base del muro 
                    b[0] = new point3D(rpiano.x + Xs,
                        rpiano.y + Ys, rpiano.z + getZ());
                    b[1] = new point3D(rpiano.x + X2s,
                        rpiano.y + Y2s, rpiano.z + getZ());
                    b[2] = new point3D(rpiano.x + X2i,
                        rpiano.y + Y2i, rpiano.z + getZ());
                    b[3] = new point3D(rpiano.x + Xi,
                        rpiano.y + Yi, rpiano.z + getZ());
                    s = getShapeBlock3D(b, H, csiColor.foreground);
                    s.setTooltip(sTooltip);
                    sf.setLink(csiType(), ID);
                    sf.addShape(s);
                }
                else
                {
                    // With openings the corners are converted into the wall frame about the axis
                    // start (Xc,Yc) with angle −rotZ. Every piece is built there along x, then
                    // rotated by getRotZ() degrees and moved back to (Xc,Yc); rotZ in radians is
                    // only tested against 0.
                    point3D c=new point3D(Xc,Yc);
                    double rotZ = getRotZ() * Math.PI / 180;
                    point3D iAux = geometry.OXYglobal2local(c.x, c.y, -rotZ, Xs, Ys);
                    point3D iAux2 = geometry.OXYglobal2local(c.x, c.y, -rotZ, Xi, Yi);
                    point3D iAux3 = geometry.OXYglobal2local(c.x, c.y, -rotZ, X2s, Y2s);
                    point3D iAux4 = geometry.OXYglobal2local(c.x, c.y, -rotZ, X2i, Y2i);
                    for (int na = 1; na <= aperture.Length; na++)
                    {
                        csiAperturaVerticale ap =
                                (csiAperturaVerticale)aperture[na - 1];
                        double dApertura_Ls = ap.getTipologia().Forma2D.getLunghezza(uSdM_L.cm);
                        double dApertura_H = ap.getTipologia().Forma2D.getLarghezza(uSdM_L.cm);
                        //Prima sezione - sino alla prima apertura
                        if (na == 1)
                        {
                            // First solid stretch, from the start corners to the near edge of the
                            // first opening (X − length/2), at full height H.
                            b[0] = new point3D(iAux.x ,
                                iAux.y, getZ());
                            b[1] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux.y  , getZ());
                            b[2] = new point3D(ap.getX() - dApertura_Ls / 2, 
                                iAux2.y , getZ());
                            b[3] = new point3D(iAux2.x,
                                iAux2.y, getZ());
                            s = getShapeBlock3D(b, H, csiColor.foreground);
                            s.setTooltip(sTooltip);
                            s.setLink(csiType(), ID);
                            if (!(rotZ == 0)) s.rotateZ(getRotZ());
                            s.translate(c.x, c.y, 0);
                            sf.addShape(s);
                        }
                        else
                        {
                            //Sezioni intermedie tra le aperture
                            csiAperturaVerticale ap2 =
                                (csiAperturaVerticale)aperture[na - 2];
                            // Solid stretch from the previous opening's far edge to this opening's
                            // near edge.
                            b[0] = new point3D(ap2.getX() + ap2.getTipologia().Forma2D.getLunghezza(uSdM_L.cm) / 2, 
                                iAux.y , getZ());
                            b[1] = new point3D(ap.getX() - dApertura_Ls / 2,
                                     iAux.y, getZ());
                            b[2] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux2.y , getZ());
                            b[3] = new point3D(ap2.getX() + ap2.getTipologia().Forma2D.getLunghezza(uSdM_L.cm) / 2,
                                iAux2.y, getZ());
                            s = getShapeBlock3D(b, H, csiColor.foreground);
                            s.setTooltip(sTooltip);
                            s.setLink(csiType(), ID);
                            if (!(rotZ == 0)) s.rotateZ(getRotZ());
                            s.translate(c.x, c.y, 0);
                            sf.addShape(s);
                        }
                        //Volume dell'apertura
                        b[0] = new point3D(ap.getX() - dApertura_Ls / 2,
                             iAux.y - dMetaBase + allFascia / 2, getZ() + ap.getZ());
                        // Opening volume, starting at height Z and as tall as the typology height.
                        // Its y range runs from iAux.y − half + 1 to iAux2.y + half − 1. With
                        // corners at ±15 on a 30-thick wall that is 1 to −1, a 2-unit slab on the
                        // axis (allFascia = 2).
                        b[1] = new point3D(ap.getX() + dApertura_Ls / 2,
                            iAux.y - dMetaBase + allFascia / 2, getZ() + ap.getZ());
                        b[2] = new point3D(ap.getX() + dApertura_Ls / 2,
                            iAux2.y + dMetaBase - allFascia / 2, getZ() + ap.getZ());
                        b[3] = new point3D(ap.getX() - dApertura_Ls / 2,
                            iAux2.y + dMetaBase - allFascia / 2, getZ() + ap.getZ());
                        s = getShapeBlock3D(b, dApertura_H, csiColor.foreground);
                        s.setTooltip(ap.getTooltip(drawmode));
                        s.setLink(ap.csiType(), ap.ID);
                        if (!(rotZ == 0)) s.rotateZ(getRotZ());
                        s.translate(c.x, c.y, 0);
                        sf.addShape(s);

                        // Solid under the opening, Z tall, added only when Z > 0.
                        if(ap.getZ()>0)
                        {
                            b[0] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux.y, getZ());
                            b[1] = new point3D(ap.getX() + dApertura_Ls / 2,
                                iAux.y, getZ());
                            b[2] = new point3D(ap.getX() + dApertura_Ls / 2,
                                iAux2.y, getZ());
                            b[3] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux2.y, getZ());
                            s = getShapeBlock3D(b, ap.getZ(), csiColor.foreground);
                            s.setTooltip(sTooltip);
                            s.setLink(csiType(), ID);
                            if (!(rotZ == 0)) s.rotateZ(getRotZ());
                            s.translate(c.x, c.y, 0);
                            sf.addShape(s);

                        }
                        // Solid over the opening, added when H − height − Z > 0. Example: H 300,
                        // height 210, Z 0 gives a 90-tall block starting at 210.
                        if (H- dApertura_H - ap.getZ()>0)
                        {
                            //Architravi intermedi
                            b[0] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux.y, getZ() + ap.getZ() + dApertura_H);
                            b[1] = new point3D(ap.getX() + dApertura_Ls / 2,
                                iAux.y, getZ() + ap.getZ() + dApertura_H);
                            b[2] = new point3D(ap.getX() + dApertura_Ls / 2,
                                 iAux2.y, getZ() + ap.getZ() + dApertura_H);
                            b[3] = new point3D(ap.getX() - dApertura_Ls / 2,
                                iAux2.y, getZ() + ap.getZ() + dApertura_H);
                            s = getShapeBlock3D(b, H - dApertura_H - ap.getZ(), csiColor.foreground);
                            s.setTooltip(sTooltip);
                            s.setLink(csiType(), ID);
                            if (!(rotZ == 0)) s.rotateZ(getRotZ());
                            s.translate(c.x, c.y, 0);
                            sf.addShape(s);
                        }

                        //Sezione a sx dell'ultima apertura
                        if (na == aperture.Length)
                        {
                            // After the last opening, the stretch from its far edge to the end
                            // corners.
                            b[0] = new point3D(ap.getX() + dApertura_Ls / 2,
                                iAux3.y  , getZ());
                            b[1] = new point3D(iAux3.x  ,
                                iAux3.y  , getZ());
                            b[2] = new point3D(iAux4.x  ,
                                iAux4.y  , getZ());
                            b[3] = new point3D(ap.getX() + dApertura_Ls / 2, 
                                iAux4.y  , getZ());
                            s = getShapeBlock3D(b, H, csiColor.foreground);
                            s.setTooltip(sTooltip);
                            s.setLink(csiType(), ID);
                            if (!(rotZ == 0)) s.rotateZ(getRotZ());
                            s.translate(c.x, c.y, 0);
                            sf.addShape(s);
                        }
                    }
                }
            }
            return sf;
        }

        /// <summary>
        /// Draws on a layer named after objectName and switches back to layer "0" at the end.
        /// drawmode 0 draws the 2D shape, 1 the 3D solid and 2 the section; other values draw only
        /// openings. Openings come from the aperture field, which getShape3D refreshes. Other modes
        /// draw the array left by its last call, and nothing while that array is null.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiRifInfo rif = getRif();
            _tipologia = getTipologia();
            csiObject cur = component.getDrawObject(mode.cadView);
            IEdsCADView disegno = mode.cadView;
            disegno.addLayer(objectName(), csiColor.foreground, 0, true);
            disegno.changeLayer(objectName());
            if (mode.drawmode == 0)
            {
                rif = getRif(cur);
                csiShape2D shape2D = getShape2D(mode, rif);
                if (!object.Equals(shape2D, null))
                    shape2D.draw(mode.cadView);
            }
            else if (mode.drawmode == 1)
            {
                rif = getRif(cur);
                csiShape3D shape3D = getShape3D(mode, rif);
                if (!object.Equals(shape3D, null))
                    shape3D.drawSolid(mode.cadView);
            }
            else if (mode.drawmode == 2)
            {
                drawSezione(mode);
            }
            if (!object.Equals(aperture, null))
            {
                foreach (csiObject ape in aperture)
                    ape.draw(mode);
            }
            mode.cadView.changeLayer("0");
        }

        /// <summary>
        /// Box of Lx × Ly × Lz, rotated about the origin before being moved to pto. A zero angle
        /// skips the rotation and an origin pto skips the move.
        /// </summary>
        public csiShape3D getShapeBlock3D(point3D pto, double Lx, double Ly, double Lz, double angleXY,csiColor color)
        {
            csiShape3D s = new csiShape3D();
            s.makeBoxXY(Lx, Ly, Lz);
            s.color = color;
            if (!(angleXY == 0)) s.rotateZ(angleXY);
            if (!(pto.x == 0 && pto.y == 0 && pto.z == 0)) s.translate(pto.x, pto.y, pto.z);
            return s;
        }

        /// <summary>
        /// Extrudes the closed outline by Lz; callers pass four corners.
        /// </summary>
        public csiShape3D getShapeBlock3D(point3D[] points, double Lz, csiColor color)
        {
            csiShape3D s = new csiShape3D();
            s.makePolyline3DXY(points, Lz, true, true, true);
            s.color = color;
            return s;
        }
        /// <summary>
        /// Closed four-point polyline in the foreground colour with this wall's tooltip and link;
        /// the view colour is restored afterwards. block must hold at least four points.
        /// </summary>
        public void drawBlock2D(csiDrawMode mode, point3D[] block, csiColor color)
        {
            IEdsCADView disegno =
                    mode.cadView;
            csiColor oldColor = disegno.getColor();
            disegno.setColor(csiColor.foreground);
            csiColor savedColor = disegno.getColor();

            disegno.setTooltip(getTooltip(mode));
            disegno.setLink(csiType(), ID);
            disegno.polylineStart(savedColor,"//",4);
            for (int nl = 1; nl <= 4; nl++)
                disegno.polylineAdd(block[nl-1].x, block[nl-1].y);
            disegno.polylineEnd(true);
            disegno.setColor(oldColor);
        }
        /// <summary>
        /// Same as drawBlock2D, but for an opening: its tooltip and link, and style "-" instead of
        /// "//".
        /// </summary>
        public void drawApe2D(csiDrawMode mode, point3D[] block, csiAperturaVerticale ape)
        {
            csiColor color = csiColor.foreground;
            IEdsCADView disegno =
                    mode.cadView;
            csiColor oldColor = disegno.getColor();
            disegno.setColor(color);
            csiColor savedColor = disegno.getColor();

            disegno.setTooltip(ape.getTooltip(mode));
            disegno.setLink(ape.csiType(), ape.ID);
            disegno.polylineStart(savedColor, "-", 4);
            for (int nl = 1; nl <= 4; nl++)
                disegno.polylineAdd(block[nl - 1].x, block[nl - 1].y);
            disegno.polylineEnd(true);
            disegno.setColor(oldColor);
        }
        /// <summary>
        /// Elevation with its origin at (0,0): base getLunghezza(), right side H2, top from (L, H2)
        /// back to (0, H), left side H. Length and H are dimensioned on the left, and H2 on the
        /// right only when it differs from H. Example: L 500, H 300, H2 280, hf 30 draw the dashed
        /// band line at 270 across the full length, level even though the top slopes.
        /// </summary>
        public void drawSezione(csiDrawMode mode)
        {
	        csiColor colore=csiColor.foreground;
	        IEdsCADView disegno=mode.cadView;
            double xo = 0, yo = 0;

            double dLarMurVis = 0;
            dLarMurVis = getLunghezza();

            disegno.setMisure(1, 0);
            disegno.setTextHeight(10);
            disegno.setTooltip(getTooltip(mode));
            disegno.setLink(getLink());
            disegno.setColor(colore);
            disegno.addLine(xo, yo, xo + dLarMurVis, yo);
            disegno.addLine(xo + dLarMurVis, yo, xo + dLarMurVis,
                yo + H2);
            disegno.addLine(xo + dLarMurVis,
                yo + H2, xo, yo + H);
            disegno.addLine(xo, yo + H, xo, yo);
            //quote
            disegno.misureH(0, yo, -50, new double[] { dLarMurVis });
            disegno.misureV(0, yo, -50, new double[] { H });
            if(!(H2==H))
                disegno.misureV(dLarMurVis, yo, 50, new double[] { H2 });
            //fascia piano
            disegno.setPenStyle(PenStyle.dash);
            disegno.setTooltip("Fascia di piano: "+hf.ToString("0.##")+" cm");
            disegno.addLine(xo, yo + H - hf,
                xo + dLarMurVis, yo + H - hf);
            //Apertura
            disegno.setPenStyle(PenStyle.solid);
            // Openings linked to this wall are drawn as "VUOTO" rectangles at (X, Z), sized by
            // typology length and width, and the pen width is restored after each one.
            List<csiProduct> lp = component.getLinkElements(405,getLink());
            for (int nap = 1; nap <= lp.Count; nap++)
            {
                csiAperturaVerticale aperVer = (csiAperturaVerticale)lp[nap-1];
                csiColor col = csiColor.foreground;
                disegno.setTooltip(aperVer.getTooltip(mode));
                disegno.setLink(aperVer.getLink()); 
                disegno.setColor(csiColor.foreground);
                double pw = disegno.getPenWidth();
                //Disegno apertura
                disegno.addRectangle(col,"VUOTO",aperVer.getX(), 
                    aperVer.getZ(),
                    aperVer.getTipologia().Forma2D.getLunghezza(uSdM_L.cm),
                    aperVer.getTipologia().Forma2D.getLarghezza(uSdM_L.cm));
                disegno.setPenWidth(pw);
            }
        }
        #region PROPERTIES
        /// <summary>
        /// Drop-down sources: Piano from csiEdificio._ListofPiani, Tipo from
        /// Edifici._ListofTipoMuro and AllineamentoAsse from lists._ListofTipoAllineamentoLinea.
        /// Any other property gets null, and all three lists are exclusive.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(
                    ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Piano"))
                    return new TypeConverter.StandardValuesCollection(csiEdificio._ListofPiani);
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                    return new TypeConverter.StandardValuesCollection(selviRen.Edifici._ListofTipoMuro);
                if (context.PropertyDescriptor.Name.Equals("AllineamentoAsse"))
                    return new TypeConverter.StandardValuesCollection(lists._ListofTipoAllineamentoLinea);
                return null;
            }
        }

        #endregion

    }
}
