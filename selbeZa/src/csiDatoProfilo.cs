/*
 * Stake datum of the profile generator (type 618): progressive, ground elevation, laying depth and the
 * reach/typology it starts; csiGeneraProfilo.genera reads them ordered by Progressiva.
 */
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Stake record of type 618. Every value sits in the object's variable store under the
    /// property's own name rather than in a field.
    /// </summary>
    public class csiDatoProfilo : csiObject
    {
        /// <summary>
        /// Passes index 0 and skips init(), unlike the indexed constructor below.
        /// </summary>
        public csiDatoProfilo(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// Calls init() after the base constructor, so a record made this way starts with its
        /// initial values.
        /// </summary>
        public csiDatoProfilo(csiComponent component, int index) : base(component, index) { init(); }

        public override string objectName() { return "DatoProfilo"; }
        public override string objectListName() { return "DatiProfilo"; }
        public override int csiType() { return 618; }

        /// <summary>
        /// SdM pairs metres with feet for the three lengths, so the same value can be shown in
        /// either unit.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Progressiva del picchetto"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Progressiva { get { return getVarD("Progressiva"); } set { setVar("Progressiva", value); } }
        [SdM(uSdM.m, uSdM.ft), Description("Quota del terreno"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qt { get { return getVarD("Qt"); } set { setVar("Qt", value); } }
        /// <summary>
        /// Measured from ground level down to the top of the pipe, so the pipe crown sits at Qt
        /// minus Qp. Example: Qt 120.0 and Qp 1.5 put it at 118.5.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft), Description("Profondità di posa (dal terreno alla generatrice superiore)"), Category("A) Generale"), TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qp { get { return getVarD("Qp"); } set { setVar("Qp", value); } }
        [Description("Tratto che inizia dal picchetto (vuoto: continua il precedente)"), Category("B) Tratto")]
        public string Tratto { get { return getVarS("Tratto"); } set { setVar("Tratto", value); } }
        /// <summary>
        /// An empty string here and in Tratto means no new value at this stake.
        /// </summary>
        [Description("Tipologia del tratto (vuoto: quella del precedente)"), Category("B) Tratto")]
        public string Tipologia { get { return getVarS("Tipologia"); } set { setVar("Tipologia", value); } }
    }
}
