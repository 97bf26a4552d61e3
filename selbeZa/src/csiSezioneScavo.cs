/*
 * Computes and draws the cross-section of a sloped-wall trench for a buried pipe, split into nine
 * stacked layers: bedding, pipe, cover, backfill and five pavement layers. The layer thicknesses,
 * levels, bottom width and wall angle are kept as named variables through getVarD/setVar, and
 * setDefault seeds the thicknesses. calcolaAree reads those stored values and fills Aree with one
 * trapezoid area per layer, then writes the total section area into Ascavo. draw does not use the
 * stored geometry: it reads width, slope and thicknesses from the catalogue type of the linked
 * buried object and plots the section in the CAD view. draw switches to its own layer first and
 * switches back to the previous layer on every exit path.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Each wall leans outward by tan(beta) per unit of height on each side, so every layer is a
    /// trapezoid whose two widths depend on its height within the trench.
    /// </summary>
    public class csiSezioneScavo : csiObject
    {
        /// <summary>
        /// Slot order is 0 bedding (posa), 1 pipe (progetto), 2 cover (ricoprimento), 3 backfill
        /// (secco), 4 foundation (fondazione), 5 cement-bound mix (misto), 6 base, 7 binder, 8 wear
        /// course (usura); it stays null until init runs.
        /// </summary>
        public Double[] Aree = null;

        /// <summary>
        /// This overload never calls init, so Aree stays null and calcolaAree would throw
        /// NullReferenceException until init is called.
        /// </summary>
        public csiSezioneScavo(csiComponent component) : base(component) { }
        public csiSezioneScavo(csiComponent component, int index) : base(component, index) { init(); }
        public csiSezioneScavo(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            
            // The seven defaults add up to 0.75, which is the full layer stack above the pipe and
            // below it in calcolaAree when H is zero.
            sUsura = 0.03;
            sBinder = 0.07;
            sBase = 0.10;
            sMisto = 0.15;
            sFondazione = 0.20;
            sRicoprimento = 0.10;
            sPosa = 0.10;
        }
        public override void init()
        {
            base.init();
            Aree = new Double[9];
        }

        public override string objectName() { return "SezioneScavo"; }
        public override string objectListName() { return "SezioniScavo"; }
        public override int csiType() { return csiDB.DB.ot_SezioneScavo; }
        public override int getIcon(int mode) { return (int)csiIMG.islibrary; }

        /// <summary>
        /// Stored as text; draw converts it to a 1-based index into the linked object's
        /// coordinates.
        /// </summary>
        [Browsable(false)]
        public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }

        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota del terreno")]
        [Category("C) Geometria")]
        public Double Qt { get { return getVarD("Qt"); } set { setVar("Qt", value); } }
        [SdM(uSdM.m, uSdM.m)]
        [Description("Quota di fondo scavo")]
        [Category("C) Geometria")]
        public Double Qfs { get { return getVarD("Qfs"); } set { setVar("Qfs", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza fondo scavo")]
        [Category("C) Geometria")]
        public Double Bo { get { return getVarD("Bo"); } set { setVar("Bo", value); } }
        [SdM(uSdM.grado_c, uSdM.grado_c)]
        [Description("Inclinazione delle pareti di scavo")]
        [Category("C) Geometria")]
        public Double beta { get { return getVarD("beta"); } set { setVar("beta", value); } }
        [Description("Progetto")]
        [Category("C) Geometria")]
        public string Progetto { get { return getVarS("Progetto"); } set { setVar("Progetto", value); } }
        [Description("Tipo di manutatto")]
        [Category("C) Geometria")]
        public string Manufatto { get { return getVarS("Manufatto"); } set { setVar("Manufatto", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Larghezza della tubazione")]
        [Category("C) Geometria")]
        public Double B { get { return getVarD("B"); } set { setVar("B", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Altezza della tubazione")]
        [Category("C) Geometria")]
        public Double H { get { return getVarD("H"); } set { setVar("H", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore strato di usura")]
        [Category("C) Geometria")]
        public Double sUsura { get { return getVarD("sUsura"); } set { setVar("sUsura", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore strato di binder")]
        [Category("C) Geometria")]
        public Double sBinder { get { return getVarD("sBinder"); } set { setVar("sBinder", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore strato di base")]
        [Category("C) Geometria")]
        public Double sBase { get { return getVarD("sBase"); } set { setVar("sBase", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore strato di misto cementato")]
        [Category("C) Geometria")]
        public Double sMisto { get { return getVarD("sMisto"); } set { setVar("sMisto", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore strato di fondazione")]
        [Category("C) Geometria")]
        public Double sFondazione { get { return getVarD("sFondazione"); } set { setVar("sFondazione", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore del ricoprimento tubazione")]
        [Category("C) Geometria")]
        public Double sRicoprimento { get { return getVarD("sRicoprimento"); } set { setVar("sRicoprimento", value); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Spessore del letto di posa")]
        [Category("C) Geometria")]
        public Double sPosa { get { return getVarD("sPosa"); } set { setVar("sPosa", value); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Area di scavo")]
        [Category("C) Geometria")]
        public Double Ascavo { get { return getVarD("Ascavo"); } set { setVar("Ascavo", value); } }

        /// <summary>
        /// calcolaAree calls this for every use of the pipe height, so an override changes the pipe
        /// layer and every layer above it.
        /// </summary>
        public virtual Double gethProg() { return H; }
        /// <summary>
        /// The Progetto type's surface is divided by 10000 and then subtracted from the pipe layer
        /// area; when no type is found nothing is subtracted.
        /// </summary>
        public virtual Double getAProg() {
            csiTipologia tip=component.getTipologia(Progetto, true);
            if (!object.Equals(tip, null))
                return tip.getSuperficie() / 10000.0;
            else return 0.0;
        }
        /// <summary>
        /// Fills Aree and sets Ascavo from the current stored values, and needs Aree to hold at
        /// least nine slots.
        /// </summary>
        public void calcolaAree() {

            bool bType2 = true;
            Double x,b,b2;
            Double Qd = Qfs;
            Double dy = 0.0;
            // val is the sideways spread per unit of height on one side; at beta = 45 it is about
            // 1, so each metre of height adds about 2 m of width.
            Double val = Math.Tan(csiMath.graToRad(beta));
            // Clears the slots so that any layer a branch does not write reads as zero rather than
            // as a value from an earlier call.
            for(int i = 1; i <= 9; i++) Aree[i-1] = 0.0;
            // With the ground below the trench bottom, dy is set to the full layer stack plus the
            // pipe height plus the gap; it is negated and used for Ascavo at the end.
            if (Qt < Qd) {
                Double dd=Qd-Qt;
                if (bType2)
                    dy = sUsura + sBinder + sBase + sMisto + sFondazione + sRicoprimento + sPosa + H + dd;
                else
                    dy = H + dd;
            }
            // Ground above the bottom: the layers are stacked from the bottom up, and each width
            // is Bo plus 2·tan(beta)·(height above Qfs).
            if (Qt> Qd) {
                // conglomerato e secco
                if (bType2)
                {
                    // 1. posa
                    x = sPosa;
                    b = Bo;
                    b2 = Bo + 2.0 * (x * val);
                    // Example: Bo = 1, beta = 45, sPosa = 0.10 gives b = 1, b2 = 1.2 and an area
                    // of (1 + 1.2)·0.1/2 = 0.11.
                    Aree[0] = (b + b2) * x / 2.0;
                    // 2. progetto
                    x = gethProg();
                    b = Bo + 2.0 * (sPosa * val);
                    b2 = Bo + 2.0 * ((sPosa + gethProg()) * val);
                    Aree[1] = (b + b2) * x / 2.0;
                    // The pipe's own cross-section is removed so that Aree[1] holds only the fill
                    // around the pipe.
                    Aree[1] -= getAProg();
                    // 3. ricoprimento
                    x = sRicoprimento;
                    b = Bo + 2.0 * ((sPosa + gethProg()) * val);
                    b2 = Bo + 2.0 * ((sPosa + gethProg() + sRicoprimento) * val);
                    Aree[2] = (b + b2) * x / 2.0;
                    // 4. secco
                    Double rf = Qt - Qfs - (sUsura + sBinder + sBase + sMisto + sFondazione);
                    // The backfill fills whatever depth the other eight layers leave; it is
                    // negative when they are thicker than the trench is deep, and Aree[3] then
                    // goes negative too.
                    x = Qt - Qfs-gethProg() - (sUsura + sBinder + sBase + sMisto + sFondazione + sRicoprimento + sPosa);
                    b = Bo + 2.0 * ((sPosa + gethProg() + sRicoprimento) * val);
                    b2 = Bo + 2.0 * (rf * val);
                    Aree[3] = (b + b2) * x / 2.0;
                    // 5. fondazione
                    x = sFondazione;
                    // The five pavement layers carry on from rf, each one starting where the one
                    // below it ends, so the last b2 is the width at ground level, Qt.
                    b = Bo + 2.0 * (rf * val);
                    b2 = Bo + 2.0 * ((rf + sFondazione) * val);
                    Aree[4] = (b + b2) * x / 2.0;
                    // 6. misto
                    x = sMisto;
                    b = Bo + 2.0 * ((rf + sFondazione) * val);
                    b2 = Bo + 2.0 * ((rf + sFondazione + sMisto) * val);
                    Aree[5] = (b + b2) * x / 2.0;
                    // 7. base
                    x = sBase;
                    b = Bo + 2.0 * ((rf + sFondazione + sMisto) * val);
                    b2 = Bo + 2.0 * ((rf + sFondazione + sMisto + sBase) * val);
                    Aree[6] = (b + b2) * x / 2.0;
                    // 8. binder
                    x = sBinder;
                    b = Bo + 2.0 * ((rf + sFondazione + sMisto + sBase) * val);
                    b2 = Bo + 2.0 * ((rf + sFondazione + sMisto + sBase + sBinder) * val);
                    Aree[7] = (b + b2) * x / 2.0;
                    // 9. usura
                    x = sUsura;
                    b = Bo + 2.0 * ((rf + sFondazione + sMisto + sBase + sBinder) * val);
                    b2 = Bo + 2.0 * ((rf + sFondazione + sMisto + sBase + sBinder + sUsura) * val);
                    Aree[8] = (b + b2) * x / 2.0;
                }
                else {
                    x = gethProg();
                    b = Bo;
                    b2 = b + 2.0 * x * val;
                    Aree[1] = (b + b2) * x / 2.0;
                    Aree[1] -= getAProg();
                    // 4. secco
                    Double rf = Qt - Qfs - gethProg();
                    b = Bo + 2.0 * gethProg() * val;
                    b2 = Bo + 2.0 * ((rf + gethProg()) * val);
                    Aree[3] = (b + b2) * rf / 2.0;
                }
            }
            else
            {
                // solo pulito
                Double A, a, a2, s, s2, k, m, y;
                // This local H hides the H property for the rest of the block, but gethProg still
                // returns the property.
                Double H = 0.0;
                if (bType2) {
                    // 9. usura
                    k = sUsura;
                    m = Bo;
                    a = m + 2.0 * k * val;
                    Aree[8] = (a + m) * k / 2.0;
                    // 8. binder
                    y = sBinder;
                    a2 = a;
                    s = a2 + 2.0 * y * val;
                    Aree[7] = (s + a2) * y / 2.0;
                    // 7. base
                    x = sBase;
                    s2 = s;
                    A = s2 + 2.0 * x * val;
                    Aree[6] = (A + s2) * x / 2.0;
                    // 6. misto
                    x = sMisto;
                    b2 = A;
                    b = b2 + 2.0 * x * val;
                    Aree[5] = (b + b2) * x / 2.0;
                    // 5. fondazione
                    x = sFondazione;
                    k = b;
                    m = k + 2.0 * x * val;
                    Aree[4] = (m + k) * x / 2.0;

                    // 3. ricoprimento
                    x = sRicoprimento;
                    b2 = m;
                    b = b2 + 2.0 * x * val;
                    Aree[2] = (b + b2) * x / 2.0;
                    // 2. progetto
                    x = gethProg();
                    A = b;
                    s = A + 2.0 * x * val;
                    Aree[1] = (s + A) * x / 2.0;
                    Aree[1] -= getAProg();
                    // 1. posa
                    x = sPosa;
                    a = s;
                    a2 = a + 2.0 * (x * val);
                    Aree[0] = (a2 + a) * x / 2.0;
                    // 4. secco
                    H = Qd - Qt;
                    y = a2;
                    s = y + 2.0 * H * val;
                    Aree[3] = (s + y) * H / 2.0;
                }
                else { // B1,B4
                    // 2. progetto
                    x = gethProg();
                    A = Bo;
                    s = A;
                    s = s+2.0 * x * val;
                    Aree[1] = (s + A) * x / 2.0;
                    Aree[1] -= getAProg();
                }
            }
            // For ground above the bottom the total depth is the level difference; otherwise the
            // earlier layer-stack depth is negated, and when Qt equals Qfs it stays zero.
            if (Qt > Qd)
                dy = Qt - Qd;
            else
                dy = dy*-1;
            // d2 is the width at the far end of the depth, widened on both sides; Abs keeps it
            // from narrowing when dy is negative.
            Double d2 = Bo + 2.0 * (Math.Abs(dy) * val);
            // Example: Qt = 2, Qfs = 0, Bo = 1, beta = 45 gives dy = 2, d2 = 5 and Ascavo = (1 +
            // 5)·2/2 = 6; a negative dy gives a negative Ascavo.
            Ascavo = (Bo + d2) * dy / 2.0;
        }

        /// <summary>
        /// Plots the section in trench-local coordinates where x = 0 is the left wall foot, x =
        /// largscavo is the right wall foot and y grows away from the bottom.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
			csiEMTIInterrato int1=null;
            IEdsCADView cad = mode.cadView;
            csiObject dobj = component.getDrawObject(mode.cadView);
			// A layer named after the object is created or reused, and the old active layer is
			// kept so it can be restored afterwards.
			mode.cadView.addLayer(objectName(), csiColor.foreground, 0, true);
			string prevLayer = mode.cadView.changeLayer(objectName());
			// Only mode 0 draws anything; every other mode just restores the layer.
			if(mode.drawmode==0) {
                Double lafascia1Scavo = 0;
                Double lafascia2Scavo = 0; 
                Double dialayer = 0;
                string tipoForma="(non assegnato)";
                csiTipologia tipoLinkScavo =component.getTipologia("scavo.tipo",true);
                csiTipologia tipologiaLink = null;
            // Casting to csiEMTIInterrato throws InvalidCastException if the linked object is of
            // another type.
            int1=(csiEMTIInterrato)csiObjectLink.getCsiObject(component,Link);
			int1.coords= int1.loadCoords(mode.drawmode);

            // Convert.ToInt16 throws FormatException on non-numeric text; the value is used
            // 1-based, so 1 selects coords[0].
            int linkPos = Convert.ToInt16(LinkPos);    
            point3D puntodraw = int1.coords[linkPos-1];
            tipologiaLink = int1.getTipologia();
            // Each early return restores the previous layer first, so a missing type does not
            // leave the CAD view on this object's layer.
            if (object.Equals(tipologiaLink, null)) { mode.cadView.changeLayer(prevLayer); return; }
            csiForma2D csiForma2D=tipologiaLink.Forma2D;
            lafascia1Scavo = csiForma2D.Larghezza;
            lafascia2Scavo = csiForma2D.Lunghezza;
            dialayer = csiForma2D.Diametro;
            tipoForma = csiForma2D.Tipo;
            
            // The point's z is multiplied by 100 and then used as the backfill-plus-pavement
            // height of the drawing.
            Double puntodraw2 = puntodraw.z * 100.0;
            // The slope, width and thicknesses come from the catalogue entry chosen by the linked
            // object, not from this object's Bo, beta and thickness properties.
            csiTipo tipologiaScavo=component.getTipo("Sezioni scavo", int1.TipologiaScavo);
            if (object.Equals(tipologiaScavo, null)) { mode.cadView.changeLayer(prevLayer); return; }
            Double largscavo = tipologiaScavo.getParameter("Bo");
            Double pendscavo = tipologiaScavo.getParameter("beta");
            Double spess_usura = tipologiaScavo.getParameter("sp_usura");
            Double spess_binder = tipologiaScavo.getParameter("sp_binder");
            Double spess_base = tipologiaScavo.getParameter("sp_base");
            Double spess_misto = tipologiaScavo.getParameter("sp_misto");
            Double spess_fondaz = tipologiaScavo.getParameter("sp_fondazione");
            Double spess_ricoprim = tipologiaScavo.getParameter("sp_ricoprimento");
            Double spess_posa = tipologiaScavo.getParameter("sp_posa");
            Double somma_spess_strato = spess_ricoprim + spess_fondaz + spess_misto + spess_base + spess_binder + spess_usura;
            // The pipe's height in the section is its diameter, or its Larghezza for rectangular
            // and box shapes.
            double dimLink = dialayer;
            if (tipoForma.Equals("Rettangolare") || tipoForma.Equals("Scatolare"))
                dimLink = lafascia1Scavo;
            
            // dy is the backfill thickness; because the layer sum is added back below,
            // scavo_prof_act works out to spess_posa + dimLink + puntodraw2.
            Double dy = puntodraw2 - somma_spess_strato;
            Double scavo_prof_act = spess_posa + dimLink + dy + somma_spess_strato;
            // dyscavo is each wall's sideways lean over the full height; example: height 200 at 45
            // degrees gives about 200.
            Double dyscavo = scavo_prof_act * Math.Tan(csiMath.graToRad(pendscavo));
            Double idyscavo = 0.0;
            Double liney = 0.0;
            Double largscavo2 = largscavo + (2.0 * dyscavo);
            // The section is drawn only when there is no "scavo.tipo" type or its shape is
            // unassigned.
            if (object.Equals(tipoLinkScavo, null) || tipoLinkScavo.Forma2D.Tipo.Equals("(non assegnato)"))
            {
                // The far edge is drawn from −largscavo2 to largscavo + largscavo2, so it reaches
                // past the wall ends at −dyscavo and largscavo + dyscavo.
                cad.addLine(-largscavo2, scavo_prof_act, largscavo + largscavo2, scavo_prof_act);//fine scavo inferiore
                cad.addLine(0.0, 0.0, largscavo, 0.0);//fine scavo superiore
                cad.addLine(0.0, 0.0, -dyscavo, scavo_prof_act);//pendenza sx
                cad.addLine(largscavo, 0.0, largscavo + dyscavo, scavo_prof_act);//pendenza dx
                cad.setTooltip(tipologiaLink.Nome + " " + tipologiaLink.Descrizione);
                // The round pipe is centred across the trench and rests on top of the bedding.
                if (tipoForma.Equals("Circolare") || tipoForma.Equals("Ovoidale"))
                    cad.addCircle(largscavo / 2, spess_posa + (dialayer / 2), dialayer / 2);
                else if (tipoForma.Equals("Rettangolare") || tipoForma.Equals("Scatolare"))
                {
                    // The rectangle is lafascia2Scavo wide and dimLink tall, centred across the
                    // trench, with its base on the bedding.
                    cad.polyline3DStart(csiColor.green, "VUOTO", 4);
                    cad.polyline3DAdd((largscavo/2)-(lafascia2Scavo / 2), spess_posa, 0.0);
                    cad.polyline3DAdd((largscavo / 2)+(lafascia2Scavo / 2), spess_posa, 0.0);
                    cad.polyline3DAdd((largscavo / 2)+(lafascia2Scavo / 2), spess_posa + dimLink, 0.0);
                    cad.polyline3DAdd((largscavo / 2)-(lafascia2Scavo / 2), spess_posa + dimLink, 0.0);
                    cad.polylineEnd(true);
                }
                // One line per layer boundary, at the running height liney and reaching both walls
                // at liney·tan(beta); the last line lands on scavo_prof_act.
                liney = spess_posa;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + dimLink;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_ricoprim;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + dy;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_fondaz;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_misto;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_base;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_binder;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);
                liney = liney + spess_usura;
                idyscavo = liney * Math.Tan(csiMath.graToRad(pendscavo));
                cad.addLine(-idyscavo, liney, largscavo + idyscavo, liney);

                cad.setMisure(1, 0);
                cad.setTextHeight(5.0);
                // The chain of vertical dimensions follows the same order as the boundary lines,
                // so the segments add up to scavo_prof_act.
                Double[] misureV=new Double[] {spess_posa, dimLink, spess_ricoprim, dy, spess_fondaz, spess_misto, spess_base, spess_binder, spess_usura};
                // The vertical chain is placed 20 units past the widest point of the left wall, so
                // it stays clear of the section.
                cad.misureV(0.0, 0.0, -20.0 - dyscavo, misureV);
                Double[] misureH=new Double[] {largscavo};
                cad.misureH(0.0, 0.0, - 20.0, misureH);
            }
            }
            // Also reached when drawmode is not 0, so the layer is always restored on the normal
            // path.
            mode.cadView.changeLayer(prevLayer);
        }        
    }
}
