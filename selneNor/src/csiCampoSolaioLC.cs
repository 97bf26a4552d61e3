/*
 * Represents a floor-slab field whose section comes from its tipologia: ribs at a set spacing,
 * topped by a slab. The tipologia parameters It, Lt, Ht and Hc feed the read-only geometry
 * properties, the self-weight in getPesoProprio and the cross-section drawing. init fills the
 * shared list of truss types. find opens a filtered selection when the Traliccio field is edited.
 * add creates a new instance, gives it defaults and registers it with the component.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using selneNor.Forms.Controls;  // SelectionList, TexBoxListView
using selneNor.Forms.Controls.DynamicForm;

using selneNor.core;

namespace selneNor
{
    [Serializable()]
    [iconAttribute(icon.campoSolaio)]
    [IOCAttribute(TipoOggetto.csiCampoSolaioLC, 556, Nome = "CampoSolaioLC", ListName = "CampiSolaioLC", Icon = icon.CampoSolaio)]
    public class csiCampoSolaioLC : csiCampoSolaio
    {
        #region Constructors
        /// <summary>
        /// Unlike the other two constructors, this one does not call init, so the shared truss list
        /// is not refreshed when it is used.
        /// </summary>
        public csiCampoSolaioLC(csiComponent component) : base(component) { }
        public csiCampoSolaioLC(csiComponent component, int index) : base(component, index) { init(); }
        public csiCampoSolaioLC(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();

            // The list is static, so it is shared by every instance and rebuilt whenever any
            // instance initialises.
            _ListofTralicci = component.fillStringList(_ListofTralicci, 208, "Nome", "Categoria", "Tralicci", true);
        }

        public override string objectName()
        {
            return "CampoSolaioLC";
        }
        public override string objectListName()
        {
            return "CampiSolaioLC";
        }

        public override string getName()
        {
            return Nome;
        }

        public override int csiType()
        {
            return (int)TipoOggetto.csiCampoSolaioLC;
        }

        /// <summary>
        /// Only the Traliccio field opens a selection list, restricted to the
        /// 'Materiali.solai.tralicci' category. A null selection gives an empty string, and any
        /// other field returns the value it was given unchanged.
        /// </summary>
        public override string find(Object sender, string varname, string value)
        {
            if (varname.Equals("Traliccio"))
            {
                csiTipologia tipologia = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona tipologia", 208, "Categoria='Materiali.solai.tralicci'", true, component.getCmpArchivio("tipologie"), false);
                if (!ReferenceEquals(tipologia, null)) return tipologia.Nome;
                else return "";
            }
            else
                return value;
        }


        #endregion

        /// <summary>
        /// Tipologia parameters are in cm (B exposes It with a cm unit) and are divided by 100 to
        /// get metres. Example: It=50, Lt=12, Ht=16, Hc=4 give 0.5, 0.12, 0.16 and 0.04. Then
        /// tGetto=0.38, alfa=2, beta=2, ambo1=2*0.38*0.16*8=0.9728, blocco=0.04*25=1.0 and
        /// ambo2=2*0.12*0.16*25=0.96, for a total of 2.9328. Without a tipologia the method returns
        /// 0.
        /// </summary>
        public override double getPesoProprio()
        {
            double ris = 0;
            double Kh = 8;
            double gamma_c = 25;

            csiTipologia tipologia = getTipologia();
            if (ReferenceEquals(tipologia, null)) return ris;

            double It = tipologia.getParameter("It") / 100.0;// interasse tra i tralicci
            double Lt = tipologia.getParameter("Lt") / 100.0;// larghezza della base dei tralicci
            double Ht = tipologia.getParameter("Ht") / 100.0;// altezza dei tralicci
            double Hc = tipologia.getParameter("Hc") / 100.0;// altezza del campo di solaio

            // The fallback spacing keeps alfa finite. tGetto still becomes zero if Lt equals It,
            // which makes beta 0/0, that is NaN.
            if (It == 0) It = 0.5;// evitomi errori di divisione per 0

            double tGetto = (It - Lt);
            double alfa = 1 / It;
            // Algebraically, beta equals (1-Lt/It)/(It-Lt) = 1/It, the same as alfa whenever It
            // differs from Lt.
            double beta = (1 - alfa * Lt) / tGetto;

            double ambo1 = beta * (1 * tGetto * Ht) * Kh;
            double blocco = 1 * Hc * gamma_c;
            double ambo2 = alfa * (1 * Lt * Ht) * gamma_c;

            ris = ambo1 + blocco + ambo2;
            return ris;
        }

        /// <summary>
        /// Returns the raw tipologia values in the order Ht, It, Lt, Hc, without the /100 scaling
        /// used in getPesoProprio.
        /// </summary>
        public override double[] getDimCalcSezione()
        {
            csiTipologia t = getTipologia();
            return new double[] { t.getParameter("Ht"), t.getParameter("It"), t.getParameter("Lt"), t.getParameter("Hc") };
        }

        /// <summary>
        /// The object gets its data row and defaults before addNewObject registers it, so the
        /// component receives a fully initialised instance.
        /// </summary>
        public static csiCampoSolaioLC add(csiComponent component)
        {
            csiCampoSolaioLC csiObj = new csiCampoSolaioLC(component);
            csiObj.createDataRow();
            csiObj.setDefault();
            component.addNewObject(csiObj);
            return csiObj;
        }

        #region Proprietà
        /// <summary>
        /// Geometria del blocco
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Interasse travetto"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double B { get { csiTipologia t = getTipologia(); return ReferenceEquals(t, null) ? 0 : t.getParameter("It"); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Larghezza travetto"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double bo { get { csiTipologia t = getTipologia(); return ReferenceEquals(t, null) ? 0 : t.getParameter("Lt"); } }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [Description("Altezza soletta/cappa"), Category("C) Geometria"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Hs { get { csiTipologia t = getTipologia(); return ReferenceEquals(t, null) ? 0 : t.getParameter("Hc"); } }

        /// <summary>
        /// Armatura principale del traliccio
        /// </summary>		
        [Description("Traliccio"), Category("F) Armature"), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Traliccio { get { return getVarS("Traliccio"); } set { setVar("Traliccio", value); } }
        /// <summary>
        /// Holds the truss names filled by init. It is static and is therefore replaced for all
        /// instances on every init.
        /// </summary>
        public static string[] _ListofTralicci = null;

        #endregion

        public override void drawSezioneTrasversale(csiDrawMode mode)
        {
            // The drawing is offset along x by the reference of the object's floor level plus X.
            // All y values run from 0 to H.
            csiRifInfo rifLocale = getRif(getPiano());

            // dimensioni geometriche del campo di solaio
            double[] rifCampo = selneNor.core.geometry.calcDim(loadCoords());
            double L = rifCampo[0];
            
            mode.cadView.setTooltip(objectName() + Nome);
            mode.cadView.setLink(csiType(), ID);

            // The current pen width is saved here and restored after the outline, so the polyline
            // does not leave a changed pen width behind.
            double currPenWidth = mode.cadView.getPenWidth();
            // traccio il contorno del campo di solaio
            mode.cadView.polyline3DStart(csiColor.byLayer, "VUOTO", 4);
            mode.cadView.polyline3DAdd(rifLocale.x + X + 0, 0, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + L, 0, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + L, H, 0);
            mode.cadView.polyline3DAdd(rifLocale.x + X + 0, H, 0);
            mode.cadView.polyline3DEnd(true);
            mode.cadView.setPenWidth(currPenWidth);

            // Tracciamento singolo travetto
            double deltaLargTravetto = B - bo;
            // Each rib rectangle is B-bo wide and H-Hs tall, so it fills the gap between ribs
            // below the slab.
            double deltaAltTravetto = H - Hs;    // differenza di spessore tra il travetto e la soletta 
            // calcolo il numero dei travetti di cui è composto il campo
            double nTravetti = B > 0 ? L / B : 0;
            for (int i = 1; i <= nTravetti; i++)
            {
                //disegno travetto
                mode.cadView.addRectangle(csiColor.byLayer, "//", rifLocale.x + X + (i - 1) * B, 0, deltaLargTravetto, deltaAltTravetto);
            }
        }
    }
}
