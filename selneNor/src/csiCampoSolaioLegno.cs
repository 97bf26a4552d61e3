/*
 * Defines a csiCampoSolaio subclass whose geometry comes from its tipologia. The read-only
 * geometry properties and the two section-dimension arrays read named tipologia parameters.
 * getPesoProprio returns a fixed value once any tipologia exists. add builds, defaults and
 * registers a new instance. drawSezioneTrasversale outlines the field as a rectangle in the CAD
 * view.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.core;          // csiColor
using selneNor.Forms.Controls;  // SelectionList, TexBoxListView

namespace selneNor
{
    [Serializable()]
    [iconAttribute(icon.campoSolaio)]
    [IOCAttribute(TipoOggetto.csiCampoSolaioLegno, 558, Nome = "CampoSolaioLegno", ListName = "CampiSolaioLegno", Icon = icon.CampoSolaio)]
    public class csiCampoSolaioLegno : csiCampoSolaio
    {
        #region Constructors
        public csiCampoSolaioLegno(csiComponent component) : base(component) { }
        public csiCampoSolaioLegno(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// When bInit is false, the object is built without init, as in the component-only form
        /// that add uses.
        /// </summary>
        public csiCampoSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "CampoSolaioLegno";
        }
        public override string objectListName()
        {
            return "CampiSolaioLegno";
        }

        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return (int)TipoOggetto.csiCampoSolaioLegno;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Appends six names to the base list. H is among them, although drawSezioneTrasversale
        /// still reads H for the drawn height.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> ret = new List<string>(base.getHideProperties());
            ret.AddRange(new string[] { "InclX", "InclY", "rotZ", "H", "Piano", "E" });
            return ret.ToArray();
        }

        #endregion

        public override double getPesoProprio()
        {
            // Without a tipologia the result is 0. With any tipologia it is 0.2, because none of
            // its parameters are read.
            double ris = 0;
            csiTipologia tipologia = getTipologia();
            if (ReferenceEquals(tipologia, null)) return ris;

            ris = 0.2;// kN/m^2
            return ris;
        }

        public override double[] getDimCalcSezione()
        {
            // getParameter is called on the tipologia without a null check, so unlike
            // getPesoProprio this method needs a tipologia to be present. The fourth slot is a
            // fixed 0.0.
            csiTipologia t = getTipologia();
            return new double[] { t.getParameter("trave_h"), t.getParameter("trave_It"), t.getParameter("trave_b"), 0.0 };
        }

        public override double[] getDimDrawSezione()
        {
            csiTipologia t = getTipologia();
            // The first three values match getDimCalcSezione. They are followed by assito_h and
            // then the travesec values in h, It, b order.
            return new double[] { t.getParameter("trave_h"), t.getParameter("trave_It"), t.getParameter("trave_b"), t.getParameter("assito_h"), t.getParameter("travesec_h"), t.getParameter("travesec_It"), t.getParameter("travesec_b") };
        }

        public static csiCampoSolaioLegno add(csiComponent component)
        {
            // createDataRow runs before setDefault, and the object reaches addNewObject only after
            // both.
            csiCampoSolaioLegno csiObj = new csiCampoSolaioLegno(component);
            csiObj.createDataRow();
            csiObj.setDefault();
            component.addNewObject(csiObj);
            return csiObj;
        }

        #region Proprietà
        /// <summary>
        /// Each getter reads the tipologia parameter and passes it to setVarD under the property's
        /// own key, returning setVarD's result. Keys map by pattern, e.g. AssitoB to assito_b and
        /// TraveSecIt to travesec_It.
        /// </summary>
        [DisplayName("Larghezza assito"), Description("Larghezza assito"), Category("C) Geometria")]
        public Double AssitoB { get { return setVarD("AssitoB", getParamDTipologia("assito_b")); } }
        [DisplayName("Spessore assito"), Description("Spessore assito"), Category("C) Geometria")]
        public Double AssitoH { get { return setVarD("AssitoH", getParamDTipologia("assito_h")); } }
        [DisplayName("Interasse travi principali"), Description("Interasse travi principali"), Category("C) Geometria")]
        public Double TraveIt { get { return setVarD("TraveIt", getParamDTipologia("trave_It")); } }
        [DisplayName("Larghezza travi principali"), Description("Larghezza travi principali"), Category("C) Geometria")]
        public Double TraveB { get { return setVarD("TraveB", getParamDTipologia("trave_b")); } }
        [DisplayName("Altezza travi principali"), Description("Altezza travi principali"), Category("C) Geometria")]
        public Double TraveH { get { return setVarD("TraveH", getParamDTipologia("trave_h")); } }
        [DisplayName("Interasse travi secondarie"), Description("Interasse travi secondarie"), Category("C) Geometria")]
        public Double TraveSecIt { get { return setVarD("TraveSecIt", getParamDTipologia("travesec_It")); } }
        [DisplayName("Larghezza travi secondarie"), Description("Larghezza travi secondarie"), Category("C) Geometria")]
        public Double TraveSecB { get { return setVarD("TraveSecB", getParamDTipologia("travesec_b")); } }
        [DisplayName("Altezza travi secondarie"), Description("Altezza travi secondarie"), Category("C) Geometria")]
        public Double TraveSecH { get { return setVarD("TraveSecH", getParamDTipologia("travesec_h")); } }
        #endregion

        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo rifLocale = getRif();

            // dimensioni geometriche del campo di solaio
            double[] rifCampo = selneNor.core.geometry.calcDim(loadCoords());
            // L, the first entry of calcDim over the loaded coordinates, becomes the rectangle's
            // width; rifLocale shifts only x.
            double L = rifCampo[0];

            // The tooltip is the object name followed directly by Nome, e.g. CampoSolaioLegno and
            // S1 give CampoSolaioLegnoS1.
            mode.cadView.setTooltip(objectName() + Nome);
            mode.cadView.setLink(csiType(), ID);

            // The pen width is saved here and restored after the polyline.
            double currPenWidth = mode.cadView.getPenWidth();
            // traccio il contorno del campo di solaio
            mode.cadView.polyline3DStart(csiColor.foreground, "VUOTO", 4);
            // The corners lie at z 0 with y from 0 to H. With rifLocale.x 0, X 2, L 5 and H 0.3,
            // they are (2,0), (7,0), (7,0.3) and (2,0.3).
            mode.cadView.polyline3DAdd(rifLocale.x + X + 0, 0, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + L, 0, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + L, H, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + 0, H, 0);
            mode.cadView.polyline3DEnd(true);
            mode.cadView.setPenWidth(currPenWidth);
        }
    }
}
