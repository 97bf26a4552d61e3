/*
 * Models a wall panel formed at a vertical opening, with section data E, fyk, J and W and a force
 * F read as stored values. It links to its csiAperturaVerticale by the Link name, resolved in init
 * and again on demand by checkMateriali. The response is elastic-perfectly-plastic: getVu returns
 * F, and the base class turns it into De and Du. getV then evaluates the curve at a displacement,
 * and getVdPoints gives its three corner points. calcMe and calcVt derive an elastic moment and a
 * force from the section data and the GammaFe factor read from ProgettoAperturaVani. The static
 * add builds, names and registers a new panel under a given wall.
 */
using System.Collections.Generic;
using selneNor.core;
using System.ComponentModel;

namespace selneNor
{
    public class csiSettoApertura:csiSetto
    {
        public csiAperturaVerticale ape = null;

        public csiSettoApertura(csiComponent component) : base(component, 0)
        {
        }

        public csiSettoApertura(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiSettoApertura(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Resolves the linked opening once at init; checkMateriali below retries only while
            // ape is still null.
            ape = getApertura();
            checkMateriali();
        }

        #region standadard csiObject commands
        public override string objectName()
        {
            return "SettoApertura";
        }

        public override string objectListName()
        {
            return "SettiApertura";
        }

        public override int csiType()
        {
            return 566;
        }

        public override int getIcon(int mode)
        {
            return 1199;
        }

        public override string getTooltip(csiDrawMode drawmode)
        {
            string s = objectName() + "." + Nome;
            return s;
        }

        #endregion
        #region standadard property widgets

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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return null;
            }
        }
        #endregion

        #region Proprietà
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L
        {
            get { return getVarD("L"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Altezza del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double H
        {
            get { return getVarD("H"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Spessore del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double t
        {
            get { 
                // Thickness is the parent wall's Spessore divided by 100, so 30 becomes 0.3. If no
                // parent wall matches, getMuro returns null and this getter throws.
                return setVarD("t", getMuro().Spessore/100); 
            }
        }

        [SdMAttribute(uSdM.mq, uSdM.mq)]
        [Description("Area in pianta del setto")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double A
        {
            get
            {
                // Plan area is length times thickness: L 1.2 and t 0.3 give 0.36.
                return setVarD("A", L * t);
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Carico sul muro")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { 
                return getVarD("Q");
            }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Peso della fascia di piano")]
        [Category(catCarichi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double P
        {
            get { 
                return getVarD("P");
            }
        }

        [SdMAttribute(uSdM.MPa, uSdM.MPa)]
        [Description("Modulo di elasticità normale")]
        [Category(catProfilati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E
        {
            get { return getVarD("E"); }
        }

        [SdMAttribute(uSdM.N_mmq, uSdM.N_mmq)]
        [Description("Tensione di snervamento dell'acciaio")]
        [Category(catProfilati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double fyk
        {
            get { return getVarD("fyk"); }
        }

        [SdMAttribute(uSdM.cm4, uSdM.cm4)]
        [Description("Momento di interzia")]
        [Category(catProfilati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double J
        {
            get { return getVarD("J"); }
        }

        [SdMAttribute(uSdM.cm3, uSdM.cm3)]
        [Description("Modulo elastico")]
        [Category(catProfilati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double W
        {
            get { return getVarD("W"); }
        }

        [SdMAttribute(uSdM.kN, uSdM.kN)]
        [Description("Forza resistente")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double F
        {
            get { return getVarD("F"); }
        }

        [SdMAttribute(uSdM.kNm, uSdM.kNm)]
        [Description("Momento elastico")]
        [Category(catResistenza)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Me
        {
            get { return getVarD("Me"); }
        }
        #endregion

        #region Inner Function
        public csiAperturaVerticale getApertura()
        {
            return (csiAperturaVerticale)csiObjectLink.getCsiObjectByName(component, Link);
        }

        public void checkMateriali()
        {
            if (ape == null)
                ape = getApertura();
        }

        public override double calcK()
        {
            double res = 0;
            checkMateriali();
            // A zero height or inertia returns 0 straight away.
            if (H == 0 || J == 0)
                return res;
            double E1 = E / 10;
            if (ape == null)
                ape = getApertura();
            return res;
        }

        public override double calcVt()
        {
            double res = 0;
            // The local Me hides the Me property; it is calcMe scaled by 1000, while E and H are
            // each scaled by 100 before de = Me * H1² / (6 * E1 * J).
            double Me = this.calcMe()*1000;
            double E1 = E * 100;
            double H1 = H * 100;
            double de =  Me * H1 * H1 / (6 * E1* J);

            // The result is de times K scaled by 10, divided by 1000. Because K reads calcK, a
            // zero stiffness gives 0.
            double K1 = K * 10;
            res = de * K1 / 1000;

            return res;
        }

        /// <summary>
        /// Feeds the base class's De, and through it Du: the ultimate shear is the stored resisting
        /// force F.
        /// </summary>
        public override double getVu()
        {
            return F;
        }

        /// <summary>
        /// Piecewise curve, traced with F 20, De 2 and Du 3. Delta 1 takes the linear branch: 20 /
        /// 2 * 1 = 10. Delta 2.5 falls on the plateau and gives 20. Delta 4 is beyond Du and gives
        /// 0. De and Du are recomputed on each read.
        /// </summary>
        public override double getV(double delta)
        {
            if (delta > Du)
                return 0;
            else
                if(delta >= De && delta <= Du)
                return F;
            else
            {
                double k = F / De;
                return k * delta ;
            }
        }

        public double calcMe()
        {
            double res = 0;
            // GammaFe is resolved from the project expression on every call. With fyk 235, W 100
            // and GammaFe 1.05 the result is 235 * 100 * 100 / 1.05 / 1000 ≈ 2238.1.
            double Gammafe = csiParser.resolveD(component, "ProgettoAperturaVani.GammaFe");
            double fyk1 = fyk * 100;
            res = fyk1 * W / Gammafe / 1000;

            return res;
        }

        /// <summary>
        /// These are the corners of the curve that getV follows from 0 up to Du.
        /// </summary>
        public override List<point2D> getVdPoints()
        {
            List<point2D> lstPts = new List<point2D>();
            lstPts.Add(new point2D(0, 0));
            lstPts.Add(new point2D(De, F));
            lstPts.Add(new point2D(Du, F));
            return lstPts;
        }
        #endregion

        #region static function
        /// <summary>
        /// Order matters. The component's type-566 object at index 0 first gets a new data row, and
        /// setDefault then copies template values and a default name into it. Only afterwards are
        /// the wall-prefixed name, parent wall, L, H and opening link set, so the defaults cannot
        /// overwrite them. Both muro and ape are dereferenced, so neither may be null.
        /// </summary>
        public static csiSettoApertura add(csiComponent component, csiMuro muro, double x, double L, double H, csiAperturaVerticale ape)
        {
            csiSettoApertura newapt = (csiSettoApertura)component.getObject(566, 0);
            newapt.createDataRow();
            newapt.setDefault();
            newapt.Nome = component.getNextName(566, muro.Nome + "-");
            newapt.Muro = muro.Nome;
            newapt.setVar("L", L);
            newapt.setVar("H", H);
            newapt.Link = ape.getLinkName();
            component.addNewObject(newapt);
            return newapt;
        }
        #endregion
    }
}
