/*
 * Checks a Lombardy design against the minimum requirements. recalc stores the outflow Qu and
 * derives the emptying time from Vol and Qu. It then copies the specific and total minimum volumes
 * computed by inv into the variable store, from which Vmin_sp is read back. It calls neither
 * calcAree nor base.recalc.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Requisiti minimi per la realizzazione di invasi per la laminazione delle portate di piena, (ai sensi art. 18-19 del DPGR n. 26956 del 2003.
    /// </summary>
    public class csiInvarianzaRequisitiMinimiLombardia : csiProgettoInvarianzaLombardia
    {

        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component) : base(component, 0) { }    
		public csiInvarianzaRequisitiMinimiLombardia(csiComponent component, int index) : base(component, index) { init(); }
        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault() { base.setDefault(); }
        public override void init() { base.init(); }

        #region csiObject Definitions
        public override string objectName() { return "InvarianzaRequisitiMinimiLombardia"; }
        public override int csiType() { return 608; }
        public override int getIcon(int mode) { return 1180; }
        #endregion
        public override bool recalc(string name)
        {
            // Vol*1000/Qu/3600 equals Vol/(Qu·3.6): Qu=5 and Vol=90 give 90000/5/3600 = 5. Zero or
            // negative Qu stores 0.
            setVar("Qu", calcQu());

            //tempo di svuotamento
            if (Qu > 0)
                setVar("to", Vol * 1000.0 / Qu / 3600.0);
            else
                setVar("to", 0);
            // Vmin_sp is the per-hectare minimum (m³/ha by its SdM) and Vmin is the total.
            setVar("Vmin_sp", inv.getVminSpecifico());
            setVar("Vmin", inv.getVmin());
            return true;
        }

        /// <summary>
        /// Read-only; only recalc writes it.
        /// </summary>
        [SdM(uSdM.mc_ha, uSdM.mc_ha)]
        [DisplayName("Volume minimo specifico")]
        [Description("Volume minimo specifico")]
        [Category("A) Regolamento")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_sp { get { return getVarD("Vmin_sp"); } }
    }
}
