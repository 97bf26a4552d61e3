/*
 * Models a floor span on steel beams. Its values come from the assigned typology and, through that
 * typology's "profilato" parameter, from a second typology that describes the beam profile. Span
 * length comes from the stored outline coordinates, and self-weight is profile weight divided by
 * beam spacing. The load analysis replaces the default-linked elementary loads with a fixed list,
 * plus hollow-block and lightweight-concrete layers when the typology defines them. Read-only
 * properties show the same typology values in the property grid, and the cross-section is drawn as
 * a rectangle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCampoSolaioAcciaio : csiCampoSolaio
    {
        // costruttori
        public csiCampoSolaioAcciaio(csiComponent component) : base(component) { }
        public csiCampoSolaioAcciaio(csiComponent component, int index) : base(component, index) { init(); }
        public csiCampoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        public override string objectName() { return "CampoSolaioAcciaio"; }
        public override string objectListName() { return "CampoSolaioAcciaio"; }
        public override string getName() { return Nome; }
        public override int csiType() { return 559; }
        public override bool isSingle() { return true; }

        public override string[] getHideProperties()
        {
            List<string> lst = new List<string>(base.getHideProperties());
            // Appends placement and elevation fields to the list the base class already hides, so
            // the base entries stay hidden as well.
            lst.AddRange(new string[] {"InclX", "InclY", "rotZ", "H", "Piano", "E", "X", "Y", "Z", "XLog", "YLog", "ZLog"});
            return (lst.ToArray());
        }

        //################################################################
        // ritorna la luce SdM \ m
        public override double getLuce(uSdM_L u)
        {
            // Takes the first dimension that geometry.calcDim derives from coordinate set 0 and
            // returns it unchanged; the unit argument u plays no part, and a null result from
            // calcDim gives 0.
            point3D[] l = loadCoords(0);
            double[] d = geometry.calcDim(l);
            if (d != null) return d[0];
            else return 0;
        }

        //################################################################
        // peso proprio  -> tt\mq
        public override double getPesoProprio()
        {
            double peso = 200.0 / 1000.0; // impostato a 200kg\mq
            double inter = 0;

            // se non c'è una tipologia associata controllo quello che è impostato
            csiTipologia t = getTipologia();
            if (Object.Equals(t, null)) return peso;

            // The "profilato" parameter names another typology, the steel profile; if either
            // lookup returns nothing the fixed 0.2 default stands.
            csiTipologia t2 = component.getTipologia(t.getParameterS("profilato"), true);
            if (Object.Equals(t2, null)) return peso;

            inter = t.getParameter("trave_It") / 100.0;
            // Profile weight times 9.81, divided by 1000 and by the spacing in metres (trave_It is
            // read in cm and divided by 100). Example: Peso 30 and trave_It 100 give inter 1.0 and
            // peso = 30·9.81/1000/1 ≈ 0.294. A spacing of 0 or less keeps the default.
            if (inter > 0) peso = (t2.Peso * 9.81) / 1000.0 / inter;
            return peso;
        }

        //################################################################
        #region analisi carichi

        public override void createAnalisiCarichi(string tipo)
        {
            // Removes the elementary loads whose Link equals LinkDefault before adding new ones,
            // so running the analysis again replaces the previous list instead of stacking a
            // second copy.
            component.clearData(csiEnums.ot_type.CARICO_ELEMENTARE, "Link", csiCaricoElementare.LinkDefault);
            csiTipologia t = getTipologia();
            csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
            csiCaricoElementare.add(component, "malta di allettamento 2cm a 19kN/mc", 0.38, csiCaricoElementare.LinkDefault);
            if (t != null)
            {
                // presenza dei tavelloni
                double tav_h = t.getParameter("tav_h"); // h in cm
                // The block and concrete layers are added only when the typology gives a positive
                // block height.
                if (tav_h > 0)
                {
                    double tav_wei = t.getParameter("tav_ps") / 100.0; // in kN\dmc
                    double cls_al_wei = t.getParameter("cls_ps") / 100.0; // in kN\dmc
                    // Each layer load is thickness in metres times unit weight: tav_h 4 and tav_ps
                    // 1000 give tav_wei 10 and a load of 0.04·10 = 0.4.
                    csiCaricoElementare.add(component, "tavelloni " + tav_h.ToString() + "cm a " + tav_wei.ToString() + "kN/mc", (tav_h / 100.0) * tav_wei, csiCaricoElementare.LinkDefault);
                    // Concrete thickness is what remains of the shape's getLarghezza in cm above
                    // the blocks; 12 cm less 4 cm leaves 8 cm and a load of 0.08·cls_al_wei. A
                    // remainder of zero or less adds nothing.
                    double cls_h = t.Forma2D.getLarghezza(uSdM_L.cm) - tav_h;
                    if (cls_h > 0) csiCaricoElementare.add(component, "cls alleggerito " + cls_h.ToString() + "cm a " + cls_al_wei.ToString() + "kN/mc", (cls_h / 100.0) * cls_al_wei, csiCaricoElementare.LinkDefault);
                }
            }
            // Plaster is added last, whether or not a typology is assigned.
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }
        #endregion
        //###########################################################################
        // ritorna un array con le dimensioni della sezione di calcolo

        public override double[] getDimCalcSezione()
        {
            csiTipologia t = getTipologia();
            // Returns the span typology's shape getLarghezza in metres, trave_It as the typology
            // stores it, the shape's getLunghezza in metres, and a trailing 0. It reads the span's
            // own typology, not the profile.
            return new double[] { t.Forma2D.getLarghezza(uSdM_L.m), t.getParameter("trave_It"), t.Forma2D.getLunghezza(uSdM_L.m), 0 };
        }

        //###########################################################################
        // ritorna un array con le dimensioni della sezione da disegno, con il seguente ordine
        // l, If, tc, la, h0
        public override double[] getDimDrawSezione()
        {
            csiTipologia t = getTipologia();
            // A missing span or profile typology makes the result null. The shape sizes come from
            // the profile p, while trave_It and tav_h come from the span typology.
            if (Object.Equals(t, null)) return null;
            csiTipologia p = component.getTipologia(t.getParameterS("profilato"), true);
            if (Object.Equals(p, null)) return null;
            return new double[] { p.Forma2D.getLarghezza(uSdM_L.m), t.getParameter("trave_It"), p.Forma2D.getLunghezza(uSdM_L.m), 0, t.getParameter("tav_h") }; 
        }

        public static csiCampoSolaioAcciaio add(csiComponent component)
        {
            // New spans are set up in this order: data row first, then defaults, then registration
            // with the component.
            csiCampoSolaioAcciaio s = new csiCampoSolaioAcciaio(component);
            s.createDataRow();
            s.setDefault();
            component.addNewObject(s);
            return s;
        }

        #region proprietà specifiche del campo solaio

        /// <summary>
        /// Each of these getters reads a typology value and passes it through setVarS or setVarD
        /// under the property's own name.
        /// </summary>
        [DisplayName("Profilato")]
        [Description("Profilato")]
        [Category("C) Geometria")]
        public string Profilato { get { return setVarS("Profilato", getParamSTipologia("profilato")); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Interasse travi")]
        [Description("Interasse travi")]
        [Category("C) Geometria")]
        public double TraveIt { get { return setVarD("TraveIt", getParamDTipologia("trave_It")); } }

        /// <summary>
        /// Beam width uses the span typology shape's getLunghezza in metres; the height below uses
        /// its getLarghezza in centimetres.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Larghezza travi")]
        [Description("Larghezza travi")]
        [Category("C) Geometria")]
        public double TraveB { get { return setVarD("TraveB", getTipologia().Forma2D.getLunghezza(uSdM_L.m)); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza travi")]
        [Description("Altezza travi")]
        [Category("C) Geometria")]
        public double TraveH { get { return setVarD("TraveH", getTipologia().Forma2D.getLarghezza(uSdM_L.cm)); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Altezza tavelloni")]
        [Description("Altezza degli eventuali tavelloni")]
        [Category("C) Geometria")]
        public double tav_h { get { return setVarD("tav_h", getParamDTipologia("tav_h")); } }

        [DisplayName("Peso specifico tavelloni")]
        [Description("Peso specifico eventuali tavelloni")]
        [Category("C) Geometria")]
        public double tav_ps { get { return setVarD("tav_ps", getParamDTipologia("tav_ps")); } }

        [DisplayName("Peso specifico calcestruzzo")]
        [Description("Peso specifico eventuale calcestruzzo")]
        [Category("C) Geometria")]
        public double cls_ps { get { return setVarD("cls_ps", getParamDTipologia("cls_ps")); } }
        #endregion

        //##################################
        // disegno della sezione trasversale del solaio
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo ri = getRif();

            // The rectangle's width is the first calcDim dimension of the coordinates for the
            // current draw mode, and its height is H.
            double[] d = geometry.calcDim(loadCoords(mode.drawmode));
            double l = d[0];

            mode.cadView.setTooltip(this.objectName() + Nome);
            mode.cadView.setLink(csiType(), ID);

            // Pen width is saved here and restored after the polyline, so drawing leaves the
            // view's pen as it was.
            double pw = mode.cadView.getPenWidth();
            mode.cadView.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            // The closed four-point outline starts at the reference x plus the span's own x offset
            // for this draw mode and runs from y 0 to y H.
            mode.cadView.polyline3DAdd(ri.x + getX(mode.drawmode) + 0.0, 0, 0);
            mode.cadView.polyline3DAdd(ri.x + getX(mode.drawmode) + l, 0, 0);
            mode.cadView.polyline3DAdd(ri.x + getX(mode.drawmode) + l, H, 0);
            mode.cadView.polyline3DAdd(ri.x + getX(mode.drawmode) + 0.0, H, 0);
            mode.cadView.polyline3DEnd(true);
            mode.cadView.setPenWidth(pw);
        }

    }
}
