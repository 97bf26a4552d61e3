/// Classe csiVanoTabMil
/// Descrizione : questa classe rappresenta i vani inclusi in una tabella millesimale associata ad un edificio

using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Holds one room's entry in a millesimi table: its identity fields and the quantities
    /// (millesimi, virtual and radiant area, volume, height) shown in the property grid under two
    /// categories. Every property reads and writes the base object's keyed store through getVarS,
    /// getVarD and setVar, using a key string identical to the property name. The overrides give
    /// the object's display names, its type number 3010, and its parent type 3009 with the parent
    /// relation fields. The two importFrom overloads fill the identity fields from an existing room
    /// or external area before the coefficients are entered.
    /// </summary>
    public class csiVanoTabMil : csiObject
    {
        public csiVanoTabMil(csiComponent component) : base(component)
        {
        }
        public csiVanoTabMil(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiVanoTabMil(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
        }
        public override string objectName()
        {
            return "VanoMillesimi";
        }
        public override string objectListName()
        {
            return "Vani";
        }
        public override int csiType()
        {
            return 3010;
        }
        public override int csiParent()
        {
            return 3009;
        }
        public override string[] csiParentRelation()
        {
            // A new array is built on each call, so a caller that changes the returned array does
            // not alter what later calls return; the order is Tabella, then Nome.
            string[] relation = { "Tabella", "Nome" };
            return relation;
        }
        //#############################################################
        //# Method
        //#############################################################

        // import da un vano  csiVano
        public void importFrom(csiVano vano)
        {
            // Only Nome, Unita and Tipo are copied; Tabella and all the coefficient properties
            // keep their current values and must be set by the caller.
            Nome = vano.Nome;
            Unita = vano.Unita;
            Tipo = vano.Tipo;
        }
        // import da un'area esterna csiAreaEsterna
        public void importFrom(csiAreaEsterna area)
        {
            Nome = area.Nome;
            // An external area carries no unit, so Unita is cleared to an empty string instead of
            // keeping a value from an earlier import.
            Unita = "";
            // Tipo is the Nome of the area's tipologia object rather than a field of the area
            // itself.
            Tipo = area.getTipologia().Nome;
        }
        //#############################################################
        //# Features
        //#############################################################

        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Tabella")]
        [Category("A) Generale")]
        public string Tabella
        {
            get { return getVarS("Tabella"); }
            set { setVar("Tabella", value); }
        }
        [Description("Unità")]
        [Category("A) Generale")]
        public string Unita
        {
            get { return getVarS("Unita"); }
            set { setVar("Unita", value); }
        }
        [Description("Tipo")]
        [Category("A) Generale")]
        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }
        [Description("Millesimi")]
        [Category("M) Coefficienti Millesimi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Millesimi
        {
            get { return getVarD("Millesimi"); }
            set { setVar("Millesimi", value); }
        }
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie virtuale")]
        [Description("Superficie virtuale")]
        [Category("M) Coefficienti Millesimi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupVirtuale
        {
            get { return getVarD("SupVirtuale"); }
            set { setVar("SupVirtuale", value); }
        }
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Superficie radiante")]
        [Description("Superficie radiante")]
        [Category("M) Coefficienti Millesimi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupRadiante
        {
            get { return getVarD("SupRadiante"); }
            set { setVar("SupRadiante", value); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume")]
        [Description("Volume")]
        [Category("M) Coefficienti Millesimi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Volume
        {
            get { return getVarD("Volume"); }
            set { setVar("Volume", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Quota")]
        [Description("Quota dal piano campagna")]
        [Category("M) Coefficienti Millesimi")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double quota_pc
        {
            // The store key is the lower-case name quota_pc, matching the property, while the grid
            // shows it as Quota through DisplayName.
            get { return getVarD("quota_pc"); }
            set { setVar("quota_pc", value); }
        }
    }
}
