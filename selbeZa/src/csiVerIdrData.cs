/*
 * Holds one hydraulic check result as named values read and written through setVar and getVarD.
 * add stores the depth h, the flow Q and the slope Pendenza, and recalc fills in every derived
 * value from them. recalc reads the section geometry from the static sez field, so sez must be set
 * before recalc runs; while it is null, nothing is computed. All instances share that one section,
 * so changing sez changes the next recalc of every instance. The properties are read-only and only
 * read back stored values for display in the property grid.
 */
namespace selbeZa {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Windows.Forms.Design;
    using System.Data.SqlClient;

    public class csiVerIdrData : csiObject {

        #region Campi
        /// <summary>
        /// Shared by every csiVerIdrData. recalc skips all work while it is null.
        /// </summary>
        public static sezIdr sez;
        #endregion
        #region Costruttori
        /// <summary>
        /// Passes index 0 to the base constructor.
        /// </summary>
        public csiVerIdrData(csiComponent component) : base(component, 0) { }
        public csiVerIdrData(csiComponent component, int index)
            : base(component, index) { }
        public csiVerIdrData(csiComponent component, int index, bool bInit)
            : base(component, index) { }
        #endregion

        public override bool extendedProperties()
        {
            return false;
        }


        #region Metodi
        public override string objectName() {
            return "VerIdrData";
        }
        public override int csiType() {
            return 3196;
        }
        /// <summary>
        /// The inputs are set after setDefault, so they are the values that remain. The object is
        /// registered with the component only after all three are set. No derived value exists
        /// until recalc runs.
        /// </summary>
        public static csiVerIdrData add(csiComponent component, double h, double Q, double Pendenza)
        {
            csiVerIdrData obj = new csiVerIdrData(component);
            obj.createDataRow();
            obj.setDefault();
            obj.setVar("h", h);
            obj.setVar("Q", Q);
            obj.setVar("Pendenza", Pendenza);
            component.addNewObject(obj);
            return obj;
        }

        /// <summary>
        /// Action 99 runs recalc with param3 as the name. Every other action goes to the base
        /// class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string s = component.getCommandKey(getCommands(), action);
            switch (action) {
                case 99:
                    recalc(param3);
                    return true;
                default:
                    return base.ExecuteAction(sender, action, param1, param2, param3);
            }

        }


        /// <summary>
        /// Each derived value is stored as soon as it is computed. Vc reads hc back through its
        /// property, so the hc line must come before it. An exception caught by the outer catch
        /// stops every later step, but values stored before it stay. Froude and Qc have their own
        /// catch, so a failure in either one does not stop the later values. The method always
        /// returns true.
        /// </summary>
        public override bool recalc(string name) {

            if (sez != null)
            {
                try
                {
                    setVar("Corda", sez.getCorda(h));
                    setVar("Chi", sez.getChi(h));
                    setVar("Sigma", sez.getSigma(h));
                    setVar("Ri", sez.getRi(h));
                    setVar("hc", sez.gethc(Q));
                    setVar("Vc", sez.getVc(hc));
                    try
                    {
                        // Pendenza is stored in percent, so dividing by 100 gives the slope as a
                        // ratio. For example, 0.5 becomes 0.005.
                        setVar("Froude", sez.getFr(h, Pendenza / 100));
                    }
                    catch { }
                    setVar("Zita", sez.getZita(h));
                    try
                    {
                        setVar("Qc", sez.getQc(h));
                    }
                    catch { }
                    // Fill degree in percent. For example, h = 0.3 and getHTot() = 1.2 give 0.3 /
                    // 1.2 * 100 = 25. Because these are doubles, a total height of 0 gives
                    // Infinity, or NaN when h is also 0, rather than an exception.
                    setVar("Gr", (h / sez.getHTot())*100);
                    // With zero or negative slope, V is not written and keeps whatever value it
                    // held before.
                    if (sez != null && Pendenza > 0)
                    {
                        setVar("V", sez.getVu(h, Pendenza / 100));
                    }
                    setVar("Ht", sez.getH(h, Q));
                }
                catch (Exception) { }
            }
            return true;

        }

        #endregion

        #region Proprietà
        /// <summary>
        /// These properties have no setters. Values change only through setVar in add and recalc.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Tirante")]
        [Description("tirante idrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double h {
            get { return getVarD("h"); }
        }
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("portata")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q {
            get { return getVarD("Q"); }
        }
        /// <summary>
        /// Hidden from the grid. Its value is a percentage, which recalc divides by 100 before use.
        /// </summary>
        [Browsable(false)]
        public double Pendenza {
            get { return getVarD("Pendenza"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Corda della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Corda
        {
            get { return getVarD("Corda"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Perimetro bagnato")]
        [Description("Perimetro bagnato della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Chi
        {
            get { return getVarD("Chi"); }
        }
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [Description("Area della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Sigma
        {
            get { return getVarD("Sigma"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Raggio idraulico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ri
        {
            get { return getVarD("Ri"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Tirante critico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double hc
        {
            get { return getVarD("hc"); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità critica")]
        [Description("Velocità critica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vc
        {
            get { return getVarD("Vc"); }
        }
        [DisplayName("Numero di Froude")]
        [Description("Numero di Froude")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Affondamento del baricentro della sezione idrica")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Zita
        {
            get { return getVarD("Zita"); }
        }
        [SdMAttribute(uSdM.mc_sec, uSdM.mc_sec)]
        [Description("Portata di stato critico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qc
        {
            get { return getVarD("Qc"); }
        }
        /// <summary>
        /// Derived in recalc as h divided by the section's total height, times 100.
        /// </summary>
        [Description("Grado di riempimento in %")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Gr
        {
            get { return getVarD("Gr"); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }
        /// <summary>
        /// Comes from sez.getH with both depth and flow, unlike the other geometric values, which
        /// depend on h alone.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Carico piezometrico")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }
        #endregion


    }
}
