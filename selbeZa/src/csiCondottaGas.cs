/*
 * A gas pipe (type 188, "CondottaGas") of the gas plant: a pressure pipe from a delivery point,
 * tank or tee (Origine) to a tee (Recapito). The plant's calculation takes its computed length plus
 * the equivalent length of its fittings (Leq) and writes back the flow (Qo), speed (V) and the
 * pressure losses (DH, DH_m).
 */
using System.Collections.Generic;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCondottaGas : csiCondottaPressione
    {
        public csiCondottaGas(csiComponent component) : base(component) { }
        public csiCondottaGas(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CondottaGas"; }
        public override string objectListName() { return "Condotte gas"; }
        public override int csiType() { return 188; }

        /// <summary>
        /// consegna (591), serbatoio (590) o raccordo a T (284)
        /// </summary>
        public override List<int> getTipiOrigine()
        {
            return new List<int> { 591, 590, 284 };
        }

        /// <summary>
        /// raccordo a T (284)
        /// </summary>
        public override List<int> getTipiRecapito()
        {
            return new List<int> { 284 };
        }

        [SdMAttribute(uSdM.m, uSdM.m)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Lunghezza equivalente")]
        [System.ComponentModel.Description("Lunghezza equivalente dei pezzi speciali")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Leq
        {
            get { return getVarD("Leq"); }
            set { setVar("Leq", value); }
        }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [System.ComponentModel.DisplayName("Perdita totale a metro")]
        [System.ComponentModel.Description("Perdita di carico totale a metro")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH_m
        {
            get { return getVarD("DH_m"); }
        }

        [SdMAttribute(uSdM.mbar, uSdM.mbar)]
        [DecimalAttribute(4)]
        [System.ComponentModel.DisplayName("Perdita totale")]
        [System.ComponentModel.Description("Perdita di carico totale")]
        [System.ComponentModel.Category("D) Calcolo")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double DH
        {
            get { return getVarD("DH"); }
        }
    }
}
