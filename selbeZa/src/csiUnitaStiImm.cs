/*
 * Holds one valued unit as a csiObject: a name, a total coefficient, a unit price per square
 * metre, a commercial area and a price. Each value is stored under a key equal to its property
 * name. importFrom copies these five values from another data row and can qualify the name with a
 * building name. Nothing is computed here: Prezzo is copied, not derived from Pu and SupComm.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Xml.Serialization;


namespace selbeZa
{
    public class csiUnitaStiImm : csiObject
    {
        public csiUnitaStiImm(csiComponent component) : base(component) { }

        public csiUnitaStiImm(csiComponent component, int index) : base(component, index) { }

        public csiUnitaStiImm(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override string objectName()
        {
            return "UnitaStiImm";
        }

        public override string objectListName()
        {
            return "Unita";
        }

        public override int csiType()
        {
            return 3048;
        }

        /// <summary>
        /// Reads the source row by the same keys this class uses. A non-empty NomeEdificio is
        /// joined with a dot, so building "A" and unit "Int3" give "A.Int3". An empty string keeps
        /// the unit name as it is. NomeEdificio must not be null, because Equals is called on it.
        /// </summary>
        public void importFrom(string NomeEdificio, csiDataRow r_unita)
        {
            Nome = r_unita.get("Nome");
            if (!NomeEdificio.Equals("")) Nome = NomeEdificio + "." + Nome;
            CoeffTot = r_unita.getD("CoeffTot");
            Pu = r_unita.getD("Pu");
            SupComm = r_unita.getD("SupComm");
            Prezzo = r_unita.getD("Prezzo");
        }

        [Description("Nome")]
        [Category("A) Generale")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        /// <summary>
        /// Only the coefficient carries DecimalAttribute(3). The other doubles have just the
        /// converter.
        /// </summary>
        [DisplayName("Coefficiente")]
        [Description("Coeff. totale")]
        [DecimalAttribute(3)]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double CoeffTot
        {
            get { return getVarD("CoeffTot"); }
            set { setVar("CoeffTot", value); }
        }

        [DisplayName("Prezzo unitario")]
        [Description("Prezzo unitario [euro/mq]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Pu
        {
            get { return getVarD("Pu"); }
            set { setVar("Pu", value); }
        }

        [DisplayName("Superficie commerciale")]
        [Description("Superficie commerciale [mq]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double SupComm
        {
            get { return getVarD("SupComm"); }
            set { setVar("SupComm", value); }
        }

        [DisplayName("Prezzo")]
        [Description("Prezzo [euro]")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
    }
}
