/*
 * Holds one hydraulic check point in a data row: depth h, flow Q and slope Pendenza, given as a
 * percentage. It derives the section quantities from the static section sez, which every instance
 * shares. The factory add builds and registers the object. recalc writes every derived value into
 * the row, and each derived getter also recomputes its value from sez and stores it again. So sez
 * must be assigned before recalc or any getter gives results, and getters throw
 * NullReferenceException while it is null.
 */
using System;
using System.ComponentModel;
using selneNor.core;
using selviRen;

namespace selneNor
{
    public class zenlelixVerIdrData : zenlelixObject
    {
        public zenlelixVerIdrData(zenlelixComponent component) : base(component, 0) { }
        public zenlelixVerIdrData(zenlelixComponent component, int index) : base(component, index) { }
        public override bool extendedProperties() { return false; }
        public override string objectName() { return "VerIdrData"; }
        public override int zenlelixType() { return 3196; }
        /// <summary>
        /// The row must exist before setDefault and setVar write into it. The inputs are set after
        /// setDefault, so they replace any default for h, Q and Pendenza.
        /// </summary>
        public static zenlelixVerIdrData add(zenlelixComponent component, double h, double Q, double Pendenza)
        {
            zenlelixVerIdrData newObj = new zenlelixVerIdrData(component);
            newObj.createDataRow();
            newObj.setDefault();
            newObj.setVar("h", h);
            newObj.setVar("Q", Q);
            newObj.setVar("Pendenza", Pendenza);
            component.addNewObject(newObj);
            return newObj;
        }

        /// <summary>
        /// A null value makes recalc skip every derived value.
        /// </summary>
        public static selviRen.sezIdr sez = null;

        /// <summary>
        /// Returns true even when sez is null or a step fails. An exception leaves values already
        /// written in place and skips the steps after it.
        /// </summary>
        public override bool recalc(string name)
        {
            if (sez != null)
                try
                {
                    setVar("Corda", sez.getCorda(h));
                    setVar("Chi", sez.getChi(h));
                    setVar("Sigma", sez.getSigma(h));
                    setVar("Ri", sez.getRi(h));
                    // Critical depth depends only on Q. Reading hc on the next line recomputes it
                    // and stores it again before Vc uses it.
                    setVar("hc", sez.gethc(Q));
                    setVar("Vc", sez.getVc(hc));
                    // Slope is turned from a percentage to a fraction, so 0.5 becomes 0.005. The
                    // inner try keeps a Froude failure from skipping Zita and the later steps. Qc
                    // has the same guard.
                    try { setVar("Froude", sez.getFr(h, Pendenza / 100)); }
                    catch { }
                    setVar("Zita", sez.getZita(h));
                    try { setVar("Qc", sez.getQc(h)); }
                    catch { }
                    // Fill as a percentage of total height: h 0.3 with height 1.2 gives 25.
                    setVar("Gr", (h / sez.getHTot()) * 100.0);
                    // With a zero or negative slope V is not rewritten and keeps its earlier
                    // value.
                    if (sez != null && Pendenza > 0)
                        setVar("V", sez.getVu(h, Pendenza / 100.0));
                    setVar("Ht", sez.getH(h, Q));
                }
                catch (Exception) { }

            return true;
        }


        /// <summary>
        /// Hidden from the property grid. Its value is still used as a percentage by Froude and V.
        /// </summary>
        [Browsable(false)]
        public double Pendenza { get { return getVarD("Pendenza"); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Tirante"), Description("tirante idrico"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double h { get { return getVarD("h"); } }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata"), Description("portata"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Corda della sezione idrica"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Corda { get { return setVarD("Corda", sez.getCorda(h)); } }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perimetro bagnato")]
        [Description("Perimetro bagnato della sezione idrica"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Chi { get { return setVarD("Chi", sez.getChi(h)); } }
        [SdM(uSdM.mq, uSdM.ftsq)]
        [Description("Area della sezione idrica"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sigma { get { return setVarD("Sigma", sez.getSigma(h)); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ri { get { return setVarD("Ri", sez.getRi(h)); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Tirante critico"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double hc { get { return setVarD("hc", sez.gethc(Q)); } }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità critica")]
        [Description("Velocità critica"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vc { get { return setVarD("Vc", sez.getVc(hc)); } }
        [DisplayName("Numero di Froude"), Description("Numero di Froude"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Froude { get { return setVarD("Froude", sez.getFr(h, Pendenza / 100.0)); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Affondamento del baricentro della sezione idrica"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zita { get { return setVarD("Zita", sez.getZita(h)); } }
        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qc { get { return setVarD("Qc", sez.getQc(h)); } }
        [Description("Grado di riempimento in %"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gr { get { return setVarD("Gr", ((h / sez.getHTot()) * 100)); } }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double V { get { return setVarD("V", sez.getVu(h, Pendenza / 100.0)); } }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Carico piezometrico"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ht { get { return setVarD("Ht", sez.getH(h, Q)); } }
    }
}
