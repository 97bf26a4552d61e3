/*
 * A duct branch of the flue system that keeps all its data in the base class's named-variable
 * store through getVar/setVar. Tipo picks one of three strings, and that choice decides which
 * result block the tooltip shows. checkOrigini and checkRecapiti rebuild the origin and
 * destination pick lists from the component's objects, using the same numeric types that
 * getTipiOrigine and getTipiRecapito report. init must run after construction so that the
 * calculation length Lc gets a default. The result properties are read-only views of stored
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;

using selneNor.Geometry;
using selneNor.General;
using selneNor.UITypeEditor;
using selneNor.Database;
using selneNor.core;

namespace selneNor
{
    public class csiCanaleImpiantoFumi : csiDiramazioneImpianto
    {
        /// <summary>
        /// Category strings group properties in the property grid, and their prefixes make the
        /// alphabetical category order match the intended sequence.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catGeometria = "C) Geometria";

        private const string catFumi = "R.1) Fumi";
        private const string catAria = "R.2) Aria";

        /// <summary>
        /// The first entry is the default for Tipo. The tooltip matches these values by substring,
        /// so the three entries must stay distinguishable by "fumo" and "aria".
        /// </summary>
        public static string[] _ListofTipo = { "fumo", "aria", "coassiale" };

        #region Private

        /// <summary>
        /// Gives Tipo a closed drop-down: the supported and exclusive flags make the grid accept
        /// only listed values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Any other property gets null, so only Tipo receives a list.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new TypeConverter.StandardValuesCollection(csiCanaleImpiantoFumi._ListofTipo);

                return null;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This overload skips init, so Lc stays at whatever the store holds.
        /// </summary>
        public csiCanaleImpiantoFumi(csiComponent component) : base(component) { }
        public csiCanaleImpiantoFumi(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets the caller create the object without running init, for example before copying
        /// values in.
        /// </summary>
        public csiCanaleImpiantoFumi(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #endregion

        #region Init methods

        /// <summary>
        /// Base init runs first, then checkVani, and only then is Lc filled. Lc is overwritten only
        /// when it is zero, so a length set by the user survives a re-init. For example, a
        /// geometric length of 123.456 becomes 123.46.
        /// </summary>
        public override void init()
        {
            base.init();

            csiEdificio.checkVani(component);

            if (Lc == 0) Lc = Math.Round(getLunghezza(), 2);
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName() { return "CanaleImpiantoFumi"; }
        public override string objectListName() { return "CanaleImpiantoFumi"; }
        public override int csiType() { return 586; }
        public override string getLinkName() { return objectName() + "." + Nome; }
        /// <summary>
        /// With Tipo "fumo", only the flue line is added, because "fumo" does not contain "aria".
        /// With "aria", only the air line is added. "coassiale" contains neither word, so both
        /// lines appear.
        /// </summary>
        public override string getTooltip(csiObject.csiDrawMode mode)
        {
            string strOut = "Canale " + Nome;

            strOut += "\r\n" + Tipologia;
            strOut += "\r\n" + Origine + "-->" + Recapito;

            strOut += "\r\nL=" + getLunghezza().ToString("0.##") + " cm";

            // The line is built from the result properties, so it shows whatever values are
            // currently stored, which can be zero.
            if (!Tipo.Contains("aria"))
                strOut += "\r\nFumi: Ti=" + Ti_fumi.ToString("0.##") + " Tmedia=" + T_fumi.ToString("0.##") + " Tu=" + Tu_fumi.ToString("0.##");
            if (!Tipo.Contains("fumo"))
                strOut += "\r\nAria: Ti=" + Ti_aria.ToString("0.##") + " Tmedia=" + T_aria.ToString("0.##") + " Tu=" + Tu_aria.ToString("0.##");

            return strOut;
        }

        #endregion

        #region Check methods

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == checkMode.verify)
            {
                return base.getCheck(mode);
            }
            else
                return base.getCheck(mode);
        }

        #endregion

        #region copyFrom

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiCanaleImpiantoFumi obj = (csiCanaleImpiantoFumi)csiObj;
        }

        #endregion

        #region Override methods origini and recapiti

        /// <summary>
        /// These numeric types must match those queried in checkOrigini, or the list and the
        /// allowed origins would disagree.
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            List<int> ret = new List<int>();

            ret.Add(542);
            ret.Add(587);

            return ret;
        }
        public override List<int> getTipiRecapito()
        {
            List<int> ret = new List<int>();

            ret.Add(585);

            return ret;
        }
        public override List<int> getTipoElementiInterni()
        {
            List<int> ret = new List<int>();

            return ret;
        }

        /// <summary>
        /// "(non assegnato)" goes first, so the list always has at least one entry, even when the
        /// component holds no matching objects. A null array from getObjects is skipped. Every
        /// returned object is cast to csiProduct, and the cast throws if an object is not one.
        /// </summary>
        public override void checkOrigini()
        {
            string piano = "";

            csiPiano objPiano = getPiano();

            if (objPiano != null)
                piano = objPiano.Nome;

            csiObject[] csiObjs = null;

            List<string> ret = new List<string>();

            ret.Add("(non assegnato)");

            // Objects of the first origin type are listed before those of the second, so the
            // drop-down order follows the getTipiOrigine order.
            csiObjs = component.getObjects(542);
            if (!Object.Equals(csiObjs, null))
            {
                foreach (csiObject obj in csiObjs)
                {
                    ret.Add(((csiProduct)obj).getLinkName());
                }
            }

            csiObjs = component.getObjects(587);
            if (!Object.Equals(csiObjs, null))
            {
                foreach (csiObject obj in csiObjs)
                {
                    ret.Add(((csiProduct)obj).getLinkName());
                }
            }

            _ListofOrigini = ret.ToArray();
        }
        /// <summary>
        /// Same construction as checkOrigini, but with the single destination type from
        /// getTipiRecapito.
        /// </summary>
        public override void checkRecapiti()
        {
            string piano = "";

            csiPiano objPiano = getPiano();

            if (objPiano != null)
                piano = objPiano.Nome;

            csiObject[] csiObjs = null;

            List<string> ret = new List<string>();

            ret.Add("(non assegnato)");

            csiObjs = component.getObjects(585);
            if (!Object.Equals(csiObjs, null))
            {
                foreach (csiObject obj in csiObjs)
                {
                    ret.Add(((csiProduct)obj).getLinkName());
                }
            }

            _ListofRecapiti = ret.ToArray();
        }

        #endregion

        #region Override methods for impianti

        public override void initResult()
        {
        }

        #endregion

        #region calcolo

        /// <summary>
        /// Returns 0 for every property name, direction and end element.
        /// </summary>
        public override double getImpiantoProperty(string Name, int dir, ICsiElementoImpianto end)
        {
            double ret = 0;

            return ret;
        }

        #endregion

        #region Override methods

        public override csiImpianto getImpianto()
        {
            // Looks up the object with index 1 of that type and casts it. A missing object or one
            // of another class would yield null or throw at the cast.
            return (csiImpianto)component.getObject(822, 1); //solo un impianto fumi
        }
        /// <summary>
        /// The check passes with "OK" for every mode.
        /// </summary>
        public override csiVerifica getVerifica(int mode)
        {
            return csiVerifica.getTrue("OK");
        }

        public void OnChangeTipo()
        {
        }

        #endregion

        #region Properties

        [Description("Tipo"), Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true)]
        public string Tipo
        {
            // When nothing is stored, the value falls back to the first entry of _ListofTipo
            // ("fumo").
            get { return getCheckString("Tipo", _ListofTipo[0]); }
            // The value is stored before OnChangeTipo runs, so the handler sees the new type.
            set { setVar("Tipo", value); OnChangeTipo(); }
        }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Rugosità"), Description("Rugosità della tubazione"), Category(catGeometria)]
        public double K { get { return setVarD("K", component.getTipologiaParameter(getTipologia().Nome, "Kcw", 1)); } }

        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Spessore dell'isolante"), Description("Spessore dell'isolante termico"), Category(catGeometria)]
        public double iso_spess { get { return setVarD("iso_spess", component.getTipologiaParameter(getTipologia().Nome, "iso-spess", 0)); } }

        [DisplayName("Accidentalità"), Description("Valore della accidentalità lungo il canale"), Category(catGeometria)]
        public double kconcV { get { return getVarD("kconcV"); } set { setVar("kconcV", value); } }

        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Lunghezza di calcolo"), Description("Lunghezza di calcolo"), Category(catGeometria)]
        public double Lc { get { return getVarD("Lc"); } set { setVar("Lc", value); } }

        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Dislivello"), Description("Dislivello di calcolo"), Category(catGeometria)]
        public double DH { get { return getVarD("DH"); } set { setVar("DH", value); } }

        //risultati
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità"), Description("Velocità"), Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V_fumi { get { return getVarD("V"); } }
        [DisplayName("Temperatura ingresso"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura ingresso del fluido nella diramazione"), Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ti_fumi { get { return getVarD("Ti_fumi"); } }
        [DisplayName("Temperatura media"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura media del fluido nella diramazione"), Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T_fumi { get { return getVarD("T_fumi"); } }
        [DisplayName("Temperatura uscita"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura uscita del fluido nella diramazione"), Category(catFumi)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tu_fumi { get { return getVarD("Tu_fumi"); } }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità"), Description("Velocità"), Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V_aria { get { return getVarD("V_aria"); } }
        [DisplayName("Temperatura ingresso"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura ingresso del fluido nella diramazione"), Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ti_aria { get { return getVarD("Ti_aria"); } }
        [DisplayName("Temperatura media"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura media del fluido nella diramazione"), Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double T_aria { get { return getVarD("T_aria"); } }
        [DisplayName("Temperatura uscita"), SdM(uSdM.gradoc, uSdM.gradoc)]
        [Description("Temperatura uscita del fluido nella diramazione"), Category(catAria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Tu_aria { get { return getVarD("Tu_aria"); } }

        #endregion
    }
}
