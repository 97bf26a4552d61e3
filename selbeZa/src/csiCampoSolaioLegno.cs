/*
 * Represents one timber floor bay as a csiCampoSolaio that names itself with fixed strings and a
 * fixed type code, and reads its section sizes from the parameters of the typology returned by
 * getTipologia. getLuce and drawSezioneTrasversale both get the span from the first value of
 * geometry.calcDim on the bay's coordinates. createAnalisiCarichi replaces the component's
 * default-linked elementary loads with two fixed entries. The static add sets up a new bay in a
 * fixed order: data row first, then defaults, then registration with the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCampoSolaioLegno : csiCampoSolaio
    {
        /// <summary>
        /// Unlike the indexed constructors, this one runs no init; add relies on createDataRow and
        /// setDefault to prepare the object instead.
        /// </summary>
        public csiCampoSolaioLegno(csiComponent component) : base(component)
        {
        }
        public csiCampoSolaioLegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// init runs only when bInit is true, so a caller can build the object on an existing index
        /// without re-initialising it.
        /// </summary>
        public csiCampoSolaioLegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        // --------------SOLOOGGETTO ---------------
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
            return 558;
        }
        public override bool isSingle()
        {
            return true;
        }
        // --------------SOLOOGGETTO ---------------

        public override string[] getHideProperties()
        {
            // The base list is copied before the six names are appended, so the base class's
            // hidden names stay hidden; a name already in the base list is not removed and can
            // appear twice.
            var re = new List<string>(base.getHideProperties());
            re.AddRange(new string[] {
            "InclX", "InclY", "rotZ", "H", "Piano", "E"});
            return re.ToArray();
        }
        public override double getLuce(uSdM_L u)
        {
            // Coordinates are always loaded with mode 0 here, whatever the draw mode; the first
            // value of the computed dimensions is taken as the span, and a null result gives 0.
            double[] dim = geometry.calcDim(loadCoords(0));
            if (!Object.Equals(dim, null)) return dim[0];
            return 0;
        }


        public override double getPesoProprio()
        {
            // si considera il peso della tipologia
            double pp = 0;
            // With no typology the weight is 0; with any typology it is the fixed 0.2, whatever
            // that typology's parameters are.
            csiTipologia tip = getTipologia();
            if (Object.Equals(tip, null)) return pp;
            else pp = 0.2;
            return pp;
        }

        public override void createAnalisiCarichi(string tipo)
        {
            // Every elementary load whose Link equals LinkDefault is removed first, so calling
            // this again leaves the same two loads instead of adding a second pair.
            component.clearData(csiCaricoElementare.ot_Type, "Link", csiCaricoElementare.LinkDefault);
            csiTipologia tip = getTipologia();
            csiCaricoElementare.add(component, "pavimentazione", 0.4, csiCaricoElementare.LinkDefault);
            // 0.285 is 0.015 m of plaster times 19 kN per cubic metre.
            csiCaricoElementare.add(component, "intonaco 1.5cm a 19kN/mc", 0.285, csiCaricoElementare.LinkDefault);
        }

        public override double[] getDimCalcSezione()
        {
            // getTipologia must return a typology here, since no null check comes before the
            // parameter reads.
            csiTipologia tip = getTipologia();
            // Order is main beam height, spacing, width, then a zero placeholder;
            // getDimDrawSezione repeats the first three in the same positions.
            double[] arg = new double[]{ tip.getParameter("trave_h"),
                                         tip.getParameter("trave_It"),
                                         tip.getParameter("trave_b"),
                                         0 // non usato nel calcolo
            };
            return arg;
        }
        public override double[] getDimDrawSezione()

        {
            csiTipologia tip = getTipologia();
            // Seven values: main beam height, spacing and width, board thickness, then secondary
            // beam height, spacing and width.
            return new double[]{ tip.getParameter("trave_h"),
                                         tip.getParameter("trave_It"),
                                         tip.getParameter("trave_b"),
                                         tip.getParameter("assito_h"),
                                         tip.getParameter("travesec_h"),
                                         tip.getParameter("travesec_It"),
                                         tip.getParameter("travesec_b")
            };
        }
        public static csiCampoSolaioLegno add(csiComponent component)
        {
            // The data row must exist before setDefault writes into it, and defaults must be set
            // before addNewObject hands the bay to the component.
            csiCampoSolaioLegno campo = new csiCampoSolaioLegno(component);
            campo.createDataRow();
            campo.setDefault();  // necessario anche per l'automaticAddress
            component.addNewObject(campo);
            return campo;
        }

        //--------------- OGGETTO -------------

        [System.ComponentModel.DisplayName("Larghezza assito")]
        [System.ComponentModel.Description("Larghezza assito")]
        [System.ComponentModel.Category("C) Geometria")]
        public double AssitoB { get { return setVarD("AssitoB", getParamDTipologia("assito_b")); } }

        /// <summary>
        /// Like AssitoB above, each of these read-only properties pairs its stored name with one
        /// typology parameter key, e.g. TraveSecIt with travesec_It, and passes that parameter's
        /// value to setVarD; with no setter, the property grid cannot write them directly.
        /// </summary>
        [System.ComponentModel.DisplayName("Spessore assito")]
        [System.ComponentModel.Description("Spessore assito")]
        [System.ComponentModel.Category("C) Geometria")]
        public double AssitoH { get { return setVarD("AssitoH", getParamDTipologia("assito_h")); } }

        [System.ComponentModel.DisplayName("Interasse travi principali")]
        [System.ComponentModel.Description("Interasse travi principali")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveIt { get { return setVarD("TraveIt", getParamDTipologia("trave_It")); } }

        [System.ComponentModel.DisplayName("Larghezza travi principali")]
        [System.ComponentModel.Description("Larghezza travi principali")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveB { get { return setVarD("TraveB", getParamDTipologia("trave_b")); } }

        [System.ComponentModel.DisplayName("Altezza travi principali")]
        [System.ComponentModel.Description("Altezza travi principali")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveH { get { return setVarD("TraveH", getParamDTipologia("trave_h")); } }

        [System.ComponentModel.DisplayName("Interasse travi secondarie")]
        [System.ComponentModel.Description("Interasse travi secondarie")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveSecIt { get { return setVarD("TraveSecIt", getParamDTipologia("travesec_It")); } }

        [System.ComponentModel.DisplayName("Larghezza travi secondarie")]
        [System.ComponentModel.Description("Larghezza travi secondarie")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveSecB { get { return setVarD("TraveSecB", getParamDTipologia("travesec_b")); } }

        [System.ComponentModel.DisplayName("Altezza travi secondarie")]
        [System.ComponentModel.Description("Altezza travi secondarie")]
        [System.ComponentModel.Category("C) Geometria")]
        public double TraveSecH { get { return setVarD("TraveSecH", getParamDTipologia("travesec_h")); } }

        //------------ DRAW ------------
        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            csiRifInfo rif;
            rif = getRif();
            // The span comes from the coordinates of the current draw mode, so the section length
            // follows what is being drawn.
            double[] dim = geometry.calcDim(loadCoords(mode.drawmode));
            double l = dim[0];

            mode.cadView.setTooltip(objectName() + Nome);
            mode.cadView.setLink(csiType(), ID);
            // The pen width is saved here and restored once the outline is finished, so later
            // drawing is not affected by the polyline call.
            double it = mode.cadView.getPenWidth();
            mode.cadView.polyline3DStart(csiColor.foreground, "VUOTO", 4);
            // The four points form a rectangle from X to X plus the span along x and from 0 to H
            // along y, shifted by the reference x; polyline3DEnd(true) closes it back to the first
            // point.
            mode.cadView.polyline3DAdd(rif.x + X + 0, 0, 0);
            mode.cadView.polyline3DAdd(rif.x + X + l, 0, 0);
            mode.cadView.polyline3DAdd(rif.x + X + l, H, 0);
            mode.cadView.polyline3DAdd(rif.x + X + 0, H, 0);
            mode.cadView.polyline3DEnd(true);

            mode.cadView.setPenWidth(it);

        }

    }
}
