/*
 * Models a trench cross-section with a flat bottom of width Bo, walls inclined by beta degrees,
 * and seven layer thicknesses stored as named variables around a band of height H. calcolaAree
 * splits the section into nine trapezoids, subtracts the area of the Progetto tipologia from the H
 * band, and stores the single-trapezoid total in Ascavo. It writes into Aree, which exists only
 * after init has run. draw does not use these stored values: it rebuilds the profile from the
 * linked zenlelixEMTIInterrato coordinates and the "Sezioni scavo" tipo parameters, then draws
 * lines, the pipe shape and dimension chains in the current CAD view.
 */
using System;
using selneNor.core;
using System.ComponentModel;

namespace selneNor
{
    public class zenlelixSezioneScavo : zenlelixObject
    {
        /// <summary>
        /// One area per band as filled by calcolaAree: 0 sPosa, 1 the H band less getAProg, 2
        /// sRicoprimento, 3 the remaining fill band, 4 sFondazione, 5 sMisto, 6 sBase, 7 sBinder, 8
        /// sUsura. It stays null until init runs, and calcolaAree then throws on its first write.
        /// </summary>
        public double[] Aree = null;
        /// <summary>
        /// This constructor and the bInit false one leave Aree null, so init must be called before
        /// calcolaAree.
        /// </summary>
        public zenlelixSezioneScavo(zenlelixComponent component) : base(component)
        {
        }
        public zenlelixSezioneScavo(zenlelixComponent component, int index)
           : base(component, index)
        {
            init();
        }
        public zenlelixSezioneScavo(zenlelixComponent component, int index, bool bInit)
           : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();

            // sUsura through sFondazione total 0.55; adding sRicoprimento and sPosa gives 0.75,
            // the height calcolaAree stacks around H.
            this.sUsura = 0.03d;
            this.sBinder = 0.07d;
            this.sBase = 0.1d;
            this.sMisto = 0.15d;
            this.sFondazione = 0.2d;
            this.sRicoprimento = 0.1d;
            this.sPosa = 0.1d;
        }
        public override void init()
        {
            base.init();
            // Nine slots, one per band; each init allocates a new array and discards earlier
            // results.
            this.Aree = new double[9];
        }
        public override string objectName() { return "SezioneScavo"; }
        public override string objectListName() { return "SezioniScavo"; }
        public override int zenlelixType() { return (int)CSIOBJ.SEZIONE_SCAVO; }
        public override int getIcon(int mode)
        {
            return (int)zenlelixImgList.SEZIONE_SCAVO;
        }
        [System.ComponentModel.Browsable(false)]
        public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.Description("Quota del terreno")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Qt { get { return getVarD("Qt"); } set { setVar("Qt", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [System.ComponentModel.Description("Quota di fondo scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Qfs { get { return getVarD("Qfs"); } set { setVar("Qfs", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza fondo scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Bo { get { return getVarD("Bo"); } set { setVar("Bo", value); } }
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [System.ComponentModel.Description("Inclinazione delle pareti di scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double beta { get { return getVarD("beta"); } set { setVar("beta", value); } }
        [System.ComponentModel.Description("Progetto")]
        [System.ComponentModel.Category("C) Geometria")]
        public string Progetto { get { return getVarS("Progetto"); } set { setVar("Progetto", value); } }
        [System.ComponentModel.Description("Tipo di manutatto")]
        [System.ComponentModel.Category("C) Geometria")]
        public string Manufatto { get { return getVarS("Manufatto"); } set { setVar("Manufatto", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Larghezza della tubazione")]
        [System.ComponentModel.Category("C) Geometria")]
        public double B { get { return getVarD("B"); } set { setVar("B", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Altezza della tubazione")]
        [System.ComponentModel.Category("C) Geometria")]
        public double H { get { return getVarD("H"); } set { setVar("H", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore strato di usura")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sUsura { get { return getVarD("sUsura"); } set { setVar("sUsura", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore strato di binder")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sBinder { get { return getVarD("sBinder"); } set { setVar("sBinder", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore strato di base")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sBase { get { return getVarD("sBase"); } set { setVar("sBase", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore strato di misto cementato")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sMisto { get { return getVarD("sMisto"); } set { setVar("sMisto", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore strato di fondazione")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sFondazione { get { return getVarD("sFondazione"); } set { setVar("sFondazione", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore del ricoprimento tubazione")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sRicoprimento { get { return getVarD("sRicoprimento"); } set { setVar("sRicoprimento", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [System.ComponentModel.Description("Spessore del letto di posa")]
        [System.ComponentModel.Category("C) Geometria")]
        public double sPosa { get { return getVarD("sPosa"); } set { setVar("sPosa", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.Description("Area di scavo")]
        [System.ComponentModel.Category("C) Geometria")]
        public double Ascavo { get { return getVarD("Ascavo"); } set { setVar("Ascavo", value); } }

        /// <summary>
        /// Height of the pipe band used throughout calcolaAree; being virtual, a subclass may take
        /// it from somewhere other than H.
        /// </summary>
        public virtual double gethProg()
        {
            return this.H;
        }
        public virtual double getAProg()
        {
            // When no tipologia is returned, the H band keeps its full trapezoid area; otherwise
            // getSuperficie is scaled by 1/10000 before being subtracted, so a surface of 2500
            // removes 0.25.
            zenlelixTipologia opT = this.component.getTipologia(this.Progetto, true);
            if (!object.Equals(opT, null))
            {
                return opT.getSuperficie() / 10000;
            }
            else return 0d;
        }
        /// <summary>
        /// Every band uses (lower width + upper width) × height / 2, where the width at a given
        /// height above the bottom is Bo + 2·height·tan(beta). Which layout is used depends on
        /// whether Qt is above Qfs or at or below it.
        /// </summary>
        public void calcolaAree()
        {
            bool bManufatto = true;

            double minorBase, maggiorBase;
            double Qpiano = this.Qfs;
            
            double _h = 0;
            double D = 0;
            double Db = 0;
            // esc is one wall's horizontal offset per unit of height. beta is in degrees, so beta
            // 0 gives vertical walls and beta 45 gives esc 1.
            double esc = Math.Tan(beta * Math.PI / 180);

            // Zeroes every slot so that entries the chosen branch does not write do not keep
            // values from a previous call.
            for (int i = 1; i <= 9; i++) Aree[i - 1] = 0;
            // _h is set only when Qt is below Qfs: all seven layers, plus H, plus the gap Qfs -
            // Qt. When Qt equals Qfs it stays 0.
            if (Qt < Qpiano)
            {
                double Dt = Qpiano - Qt;
                if (bManufatto) _h = this.sUsura + this.sBinder + this.sBase + this.sMisto + this.sFondazione + this.sRicoprimento + this.sPosa + this.H + Dt;
                else _h = this.H + Dt;
            }
            // Qt above Qfs: bands stack upward from Bo. Each band's lower width uses the height of
            // its base and its upper width the height of its top. With Qt 2, Qfs 0, Bo 1, beta 0,
            // H 0.5 and the defaults, Aree becomes 0.1, 0.5, 0.1, 0.75, 0.2, 0.15, 0.1, 0.07,
            // 0.03, which sums to 2 before getAProg is subtracted.
            if (Qt > Qpiano)
            {
                if (bManufatto)
                {
                    D = this.sPosa;
                    minorBase = this.Bo;
                    maggiorBase = this.Bo + 2 * (D * esc);
                    // With Bo 1 and beta 45, the widths are 1 and 1.2, so this area is 0.11.
                    Aree[0] = (minorBase + maggiorBase) * D / 2;

                    D = this.gethProg();
                    minorBase = this.Bo + 2 * (this.sPosa * esc);
                    maggiorBase = this.Bo + 2 * ((this.sPosa + this.gethProg()) * esc);
                    Aree[1] = (minorBase + maggiorBase) * D / 2;
                    Aree[1] -= getAProg(); // sottraggo l'area del progetto (es. tubazione)

                    D = this.sRicoprimento;
                    minorBase = this.Bo + 2 * ((this.sPosa + this.gethProg()) * esc);
                    maggiorBase = this.Bo + 2 * ((this.sPosa + this.gethProg() + this.sRicoprimento) * esc);
                    Aree[2] = (minorBase + maggiorBase) * D / 2;

                    // Db is the height of the underside of sFondazione above the bottom. D is what
                    // remains of Qt - Qfs after removing H and all seven layers. Since Db = sPosa
                    // + H + sRicoprimento + D, Aree[3]'s upper width equals Aree[4]'s lower width.
                    // D turns negative, and with it Aree[3], when H and the layers exceed Qt -
                    // Qfs.
                    Db = Qt - Qpiano - (this.sUsura + this.sBinder + this.sBase + this.sMisto + this.sFondazione);
                    D = Qt - Qpiano - this.gethProg() - (this.sUsura + this.sBinder + this.sBase + this.sMisto + this.sFondazione + this.sRicoprimento + this.sPosa);
                    minorBase = this.Bo + 2 * ((this.sPosa + this.gethProg() + this.sRicoprimento) * esc);
                    maggiorBase = this.Bo + 2 * (Db * esc);
                    Aree[3] = (minorBase + maggiorBase) * D / 2;

                    // The pavement bands continue upward from Db, each lower width equal to the
                    // previous band's upper width.
                    D = this.sFondazione;
                    minorBase = this.Bo + 2 * (Db * esc);
                    maggiorBase = this.Bo + 2 * ((Db + this.sFondazione) * esc);
                    Aree[4] = (minorBase + maggiorBase) * D / 2;

                    D = this.sMisto;
                    minorBase = this.Bo + 2 * ((Db + this.sFondazione) * esc);
                    maggiorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto) * esc);
                    Aree[5] = (minorBase + maggiorBase) * D / 2;

                    D = this.sBase;
                    minorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto) * esc);
                    maggiorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto + this.sBase) * esc);
                    Aree[6] = (minorBase + maggiorBase) * D / 2;

                    D = this.sBinder;
                    minorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto + this.sBase) * esc);
                    maggiorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto + this.sBase + this.sBinder) * esc);
                    Aree[7] = (minorBase + maggiorBase) * D / 2;

                    D = this.sUsura;
                    minorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto + this.sBase + this.sBinder) * esc);
                    maggiorBase = this.Bo + 2 * ((Db + this.sFondazione + this.sMisto + this.sBase + this.sBinder + this.sUsura) * esc);
                    Aree[8] = (minorBase + maggiorBase) * D / 2;
                }
                else
                {
                    D = this.gethProg();
                    minorBase = this.Bo;
                    maggiorBase = minorBase + 2 * D * esc;
                    Aree[1] = (minorBase + maggiorBase) * D / 2;
                    Aree[1] -= getAProg(); // sottraggo l'area del progetto (es. tubazione)

                    Db = Qt - Qpiano - this.gethProg();
                    minorBase = this.Bo + 2 * this.gethProg() * esc;
                    maggiorBase = this.Bo + 2 * ((Db + this.gethProg()) * esc);
                    Aree[3] = (minorBase + maggiorBase) * Db / 2;
                }
            }
            else
            {
                double minorBase1, maggiorBase1;

                if (bManufatto)
                {
                    // Qt at or below Qfs: the width starts at Bo for sUsura, and each band's wider
                    // side becomes the next band's narrower side. The order runs sBinder, sBase,
                    // sMisto, sFondazione, sRicoprimento, H and sPosa, ending with the Qfs - Qt
                    // band in Aree[3]. With Bo 1 and beta 45, Aree[8] is (1 + 1.06)·0.03/2 =
                    // 0.0309, and Aree[7] starts at width 1.06.
                    double D1 = this.sUsura;
                    double minorBase1s = this.Bo;
                    double maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[8] = (maggiorBase1s + minorBase1s) * D1 / 2;
                    
                    D1 = this.sBinder;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[7] = (maggiorBase1s + minorBase1s) * D1 / 2;
                            
                    D1 = this.sBase;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[6] = (maggiorBase1s + minorBase1s) * D1 / 2;

                    D1 = this.sMisto;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[5] = (maggiorBase1s + minorBase1s) * D1 / 2;
                    
                    D1 = this.sFondazione;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[4] = (maggiorBase1s + minorBase1s) * D1 / 2;

                    D1 = this.sRicoprimento;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * D1 * esc;
                    Aree[2] = (maggiorBase1s + minorBase1s) * D1 / 2;

                    D1 = this.gethProg();
                    minorBase1s = maggiorBase1s;
                    // Adding in place matches the other steps, because minorBase1s was just set to
                    // maggiorBase1s.
                    maggiorBase1s += 2 * D1 * esc;
                    Aree[1] = (maggiorBase1s + minorBase1s) * D1 / 2;
                    Aree[1] -= getAProg(); // sottraggo l'area del progetto (es. tubazione)

                    D1 = this.sPosa;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * (D1 * esc);
                    Aree[0] = (maggiorBase1s + minorBase1s) * D1 / 2;
                        
                    // Db is Qfs - Qt here, so Aree[3] is 0 when the two levels are equal.
                    Db = Qpiano - Qt;
                    minorBase1s = maggiorBase1s;
                    maggiorBase1s = minorBase1s + 2 * (Db * esc);
                    Aree[3] = (maggiorBase1s + minorBase1s) * Db / 2;
                }
                else
                {
                    D = this.gethProg();
                    minorBase1 = this.Bo;
                    maggiorBase1 = this.Bo + 2 * D * esc;
                    Aree[1] = (minorBase1 + maggiorBase1) * D / 2;
                    Aree[1] -= getAProg(); // sottraggo l'area del progetto (es. tubazione)
                }
            }
            // The total is one trapezoid over Bo. Above Qfs the depth is Qt - Qfs. Otherwise D is
            // -_h, so Ascavo comes out negative while Math.Abs keeps the top width above Bo. For
            // example, Qt 0, Qfs 1, Bo 1, H 0.5, beta 0 and the defaults give _h 2.25 and Ascavo
            // -2.25. When Qt equals Qfs, Ascavo is 0.
            if (Qt > Qpiano)
                D = Qt - Qpiano;
            else
                D = _h * -1;
            maggiorBase = this.Bo + 2 * (Math.Abs(D) * esc);
            this.Ascavo = (this.Bo + maggiorBase) * D / 2;
        }
        /// <summary>
        /// Draws only in DIRECT mode, on a layer named after objectName. The previous layer is
        /// restored on every exit, including both early returns.
        /// </summary>
        public override void draw(zenlelixDrawMode mode)
        {
            zenlelixEMTIInterrato emt = null;
            IPellelixCADView cv = mode.cadView;
            zenlelixObject drw = component.getDrawObject(mode.cadView);
            mode.cadView.addLayer(objectName(), zenlelixColor.foreground, 0, true);
            string oldLayer = mode.cadView.changeLayer(objectName());

            if (mode.drawmode == (int)zenlelixDrawModes.DIRECT)
            {
                double phi = 0;
                double lmax = 0;
                double hmax = 0;
                string tipo = "(non assegnato)";
                zenlelixTipologia tip = this.component.getTipologia("scavo.tipo", true);
                zenlelixTipologia opTip = null;

                // Link selects the zenlelixEMTIInterrato whose coordinates are reloaded here.
                // LinkPos is a 1-based index into them, so LinkPos 1 reads coords[0]. That point's
                // z times 100 becomes Qpiano.
                emt = (zenlelixEMTIInterrato)zenlelixObjectLink.getZenlelixObject(component, this.Link);
                emt.coords = emt.loadCoords();
                int pos = Convert.ToInt16(this.LinkPos);
                point3D p = emt.coords[pos - 1];

                opTip = emt.getTipologia();
                // Without a tipologia on the element there is no shape to size the pipe from, so
                // nothing is drawn.
                if (object.Equals(opTip, null)) { cv.changeLayer(oldLayer); return; }

                // For Rettangolare and Scatolare shapes, the drawn pipe height htub is phi rather
                // than hmax.
                zenlelixForma2D forma = opTip.Forma2D;
                phi = forma.Larghezza;
                lmax = forma.Lunghezza;
                hmax = forma.Diametro;
                tipo = forma.Tipo;
                double Qpiano = p.z*100;

                // Bo, beta and the layer thicknesses come from the tipo chosen by
                // emt.TipologiaScavo, not from this object's own properties.
                zenlelixTipo tScavo = component.getTipo("Sezioni scavo", emt.TipologiaScavo);
                if (tScavo == null) { cv.changeLayer(oldLayer); return; }
                
                double Bo = tScavo.getParameter("Bo");
                double beta = tScavo.getParameter("beta");
                double Usura = tScavo.getParameter("sp_usura");
                double Binder = tScavo.getParameter("sp_binder");
                double Base = tScavo.getParameter("sp_base");
                double Misto = tScavo.getParameter("sp_misto");
                double Fondazione = tScavo.getParameter("sp_fondazione");
                double Ricoprimento = tScavo.getParameter("sp_ricoprimento");
                double Posa = tScavo.getParameter("sp_posa");

                // hPavimento includes Ricoprimento, and coprimento is what Qpiano leaves above it,
                // so h reduces to Posa + htub + Qpiano. v is the wall offset at that height: h 200
                // with beta 45 gives v 200 and Bo1 = Bo + 400.
                double hPavimento = Ricoprimento + Fondazione + Misto + Base + Binder + Usura;
                double htub = hmax;
                if ((tipo.Equals("Rettangolare")) || (tipo.Equals("Scatolare"))) htub = phi;
                double coprimento = Qpiano - hPavimento;
                double h = Posa + htub + coprimento + hPavimento;
                double v = h * Math.Tan(beta * Math.PI / 180);
                double x = 0;
                double y = 0;
                double Bo1 = Bo + 2 * v;


                // The profile is drawn only when there is no "scavo.tipo" tipologia or its shape
                // type is "(non assegnato)". The origin is the left corner of the trench bottom,
                // with y upward; the walls run from (0,0) and (Bo,0) out to -v and Bo + v at
                // height h.
                if (object.Equals(tip, null) || tip.Forma2D.Tipo.Equals("(non assegnato)"))
                {
                    cv.addLine(-Bo1, h, Bo + Bo1, h);
                    cv.addLine(0, 0, Bo, 0);
                    cv.addLine(0, 0, -v, h);
                    cv.addLine(Bo, 0, Bo + v, h);
                    cv.setTooltip(opTip.Nome + " " + opTip.Descrizione);

                    // A Circolare or Ovoidale shape is drawn as a circle of diameter hmax resting
                    // on the bed. A Rettangolare or Scatolare shape is a closed polyline lmax wide
                    // and htub high, centred on Bo/2.
                    if ((tipo.Equals("Circolare")) || (tipo.Equals("Ovoidale")))
                        cv.addCircle(Bo / 2, Posa + hmax / 2, hmax / 2);
                    else if ((tipo.Equals("Rettangolare")) || (tipo.Equals("Scatolare")))
                    {
                        cv.polyline3DStart(zenlelixColor.green, "VUOTO", 4);
                        cv.polyline3DAdd(Bo / 2 - lmax / 2, Posa, 0);
                        cv.polyline3DAdd(Bo / 2 + lmax / 2, Posa, 0);
                        cv.polyline3DAdd(Bo / 2 + lmax / 2, Posa + htub, 0);
                        cv.polyline3DAdd(Bo / 2 - lmax / 2, Posa + htub, 0);
                        cv.polylineEnd(true);
                    }

                    // Each boundary sits at a cumulative height y and is clipped to the walls by x
                    // = y·tan(beta). The heights add Posa, htub, Ricoprimento, coprimento, then
                    // Fondazione through Usura, so the last boundary lands exactly at h, where the
                    // walls end.
                    y = Posa;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
                   
                    y = y + htub;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
               
                    y = y + Ricoprimento;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
                
                    y = y + coprimento;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);

                    y = y + Fondazione;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
                    
                    y = y + Misto;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);

                    y = y + Base;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
                
                    y = y + Binder;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);
               
                    y = y + Usura;
                    x = y * Math.Tan(beta * Math.PI / 180);
                    cv.addLine(-x, y, Bo + x, y);

                    cv.setMisure(1, 0);
                    cv.setTextHeight(5);
                    // The nine heights follow the same bottom-to-top order as the boundaries,
                    // feeding the vertical dimension chain; the horizontal chain measures Bo
                    // alone.
                    double[] hh = new double[9] { Posa, htub, Ricoprimento, coprimento, Fondazione, Misto, Base, Binder, Usura };
                    cv.misureV(0, 0, -20 - v, hh);
                    double[] b = new double[1] { Bo };
                    cv.misureH(0, 0, -20, b);

                }

            }

            cv.changeLayer(oldLayer);
        }
    }
}
