/*
 * Holds the inputs and results of a grated gutter inlet as named variables on the base calculation
 * object, and shows them in a property grid grouped by the category constants. recalc is reached
 * through action 99. It computes the lateral efficiency from l and b, and the overall efficiency
 * from the grate position, L, l, b, J and v. It stores both as percentages and derives the
 * captured flow Qc from the incoming flow Q. calc supplies the required grate length for L from p,
 * y and v. setDefault seeds, names and fills a new object, and objStringConverter limits Posizione
 * to the two listed positions.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json;

namespace selbeZa
{
    public class csiCalcCaditoiaGriglia : csiCalcObject
    {
        /// <summary>
        /// The letter prefixes make the property grid, which orders categories alphabetically, list
        /// the groups in this sequence.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catCorrente = "B) Corrente in arrivo alla cunetta";
        public const string catGeometria = "C) Geometria caditoia a griglia";
        public const string catRisultati = "D) Risultati";
        /// <summary>
        /// recalc selects the transverse case by testing for the word in the second entry, and the
        /// first entry serves as the default position.
        /// </summary>
        public static string[] _ListofTipoPosizione = { "in direzione della corrente", "trasversale alla corrente" };

        public csiCalcCaditoiaGriglia(csiComponent component) : base(component, 0)
        { }

        public csiCalcCaditoiaGriglia(csiComponent component, int index) : base(component, index)
        { }

        public csiCalcCaditoiaGriglia(csiComponent component, int index, bool bInit) : base(component, index)
        { }

        /// <summary>
        /// The fallback values are applied after copyFrom and only where a field is still zero or
        /// empty, so anything copied from an existing object of this type is kept. A copied b of
        /// 0.4, for example, stays 0.4, while a zero L becomes 0.5.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");

            if (Posizione.Equals("")) setVar("Posizione", _ListofTipoPosizione[0]);
            if (b == 0) setVar("b", 0.3);
            if (l == 0) setVar("l", 0.3);
            if (L == 0) setVar("L", 0.5);
            if (J == 0) setVar("J", 1);
        }

        public override string objectName()
        {
            return ("CalcCaditoiaGriglia");
        }

        public override int csiType()
        {
            return (3255);
        }

        public override int getIcon(int mode)
        {
            return (1226);
        }

        /// <summary>
        /// Only insert mode checks anything. A duplicate name is reported before an empty one, and
        /// every other mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return (csiCheck.getFalse("Nome già utilizzato"));
                if (Nome.Equals("")) return (csiCheck.getFalse("Nome non assegnato"));
                csiCheck.getTrue();
            }

            return (csiCheck.getTrue());
        }

        /// <summary>
        /// Action 99 recalculates the results, passing param3 as the name; every other action goes
        /// to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == 99)
                return (recalc(param3));
            else
                return (base.ExecuteAction(sender, action, param1, param2, param3));
        }

        /// <summary>
        /// The columns are semicolon-separated property names. Here Q is the incoming gutter flow,
        /// not the captured flow Qc.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;b;Q";
            }
            return (ac);
        }

        /// <summary>
        /// Each property stores its value under a key equal to its own name, and recalc, calc and
        /// the column list use those keys as strings, so renaming a property breaks them.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza cunetta")]
        [Description("Larghezza della cunetta")]
        [Category(catGeometria)]
        public double b
        {
            get
            { return (getVarD("b")); }
            set
            { setVar("b", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Larghezza griglia")]
        [Description("Larghezza della griglia")]
        [Category(catGeometria)]
        public double l
        {
            get
            { return (getVarD("l")); }
            set
            { setVar("l", value); }
        }

        /// <summary>
        /// L is the only property with the calculation editor and the only name calc handles.
        /// recalc uses whatever value L currently holds, whether it was typed or computed.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza griglia")]
        [Description("Lunghezza della griglia\r\nCon il pulsante è possibile calcolare la lunghezza necessaria\r\nDipende dal rapporto Ae/A e dalla velocità ed altezza della corrente in arrivo")]
        [Category(catGeometria)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L
        {
            get
            { return (getVarD("L")); }
            set
            { setVar("L", value); }
        }

        /// <summary>
        /// p is read only by calc, where it feeds the required length; recalc does not use it.
        /// </summary>
        [DisplayName("Rapporto Ae/A")]
        [Description("Rapporto area efficace/area totale\r\nPari a n*a/l\r\na=larghezza fessure n=numero di fessure\r\nInfluenza la lunghezza necessaria")]
        [Category(catGeometria)]
        public double p
        {
            get
            { return (getVarD("p")); }
            set
            { setVar("p", value); }
        }

        /// <summary>
        /// The value is stored as display text, and recalc tests it for the word trasversale, so
        /// the list text and that test must change together.
        /// </summary>
        [DisplayName("Posizione")]
        [Category(catGeometria)]
        [TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            // Reads through getCheckString, passing the first list entry as the default.
            get
            { return (getCheckString("Posizione", _ListofTipoPosizione[0])); }
            set
            { setVar("Posizione", value); }
        }

        [Description("Presenza del marciapiede\r\nSe non esiste il deflusso avviene sui quattro lati della griglia")]
        [Category(catGeometria)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Marciapiede
        {
            get
            { return (getVarB("Marciapiede")); }
            set
            { setVarB("Marciapiede", value); }
        }

        [DisplayName("Pendenza griglia")]
        [Description("Pendenza della griglia")]
        [Category(catGeometria)]
        public double J
        {
            get
            { return (getVarD("J")); }
            set
            { setVar("J", value); }
        }

        /// <summary>
        /// This is an input: the flow arriving in the gutter, which recalc scales by E to get the
        /// captured flow Qc.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della corrente nella cunetta")]
        [Category(catCorrente)]
        public double Q
        {
            get
            { return (getVarD("Q")); }
            set
            { setVar("Q", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente")]
        [Description("Velocità di arrivo della corrente nella cunetta\r\nInfluenza la lunghezza necessaria")]
        [Category(catCorrente)]
        public double v
        {
            get
            { return (getVarD("v")); }
            set
            { setVar("v", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Tirante idrico")]
        [Description("Tirante idrico\r\nInfluenza la lunghezza necessaria")]
        [Category(catCorrente)]
        public double y
        {
            get
            { return (getVarD("y")); }
            set
            { setVar("y", value); }
        }

        [DisplayName("Efficienza parziale")]
        [Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E0
        {
            get
            { return (getVarD("E0")); }
        }

        /// <summary>
        /// Read-only result that recalc writes as a percentage, so an efficiency ratio of 0.6 is
        /// shown as 60.
        /// </summary>
        [DisplayName("Efficienza totale")]
        [Description("Efficienza totale [%]\r\nDipende dalla lunghezza della griglia e dalla velocità di arrivo")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E
        {
            get
            { return (getVarD("E")); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della caditoia")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qc
        {
            get
            { return (getVarD("Qc")); }
        }

        /// <summary>
        /// The lateral efficiency depends only on l and b, while the overall efficiency also
        /// depends on position, length, slope and velocity.
        /// </summary>
        public override bool recalc(string name)
        {

            // efficienza laterale
            double eta_laterale = libf_Qstrade.calc_Eo_Caditoia(l, b);

            // efficienza complessiva
            libf_Qstrade.grata_posizione posizione = libf_Qstrade.grata_posizione.direzione_corrente;
            // Any text without trasversale, including an empty string, falls back to the
            // along-current case.
            if (Posizione.Contains("trasversale")) posizione = libf_Qstrade.grata_posizione.trasversale_corrente;
            double eta_complessiva = libf_Qstrade.calc_E_Caditoia(posizione, L, l, b, J, v);

            setVar("E0", eta_laterale * 100d);
            // E has to be stored before the next line, because Qc reads it back through the E
            // property and divides by 100 to undo the percentage. For example, Q = 20 and E = 75
            // give Qc = 20 * 75 / 100 = 15.
            setVar("E", eta_complessiva * 100d);
            setVar("Qc", Q * E / 100d);

            return (true);
        }



        /// <summary>
        /// For L, the incoming value is ignored and replaced by the length computed from p, y and
        /// v. Any other name gets its value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
            {
                // calcolo lunghezza caditoia a griglia
                double LGriglia = libf_Qstrade.calc_L_Griglia(p, y, v);
                return (LGriglia);
            }

            return (value);
        }

        /// <summary>
        /// Marking the standard values as supported and exclusive makes the grid show a fixed
        /// drop-down instead of accepting free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (true);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only Posizione gets the position list; any other property receives null.
                if (context.PropertyDescriptor.Name.Equals("Posizione"))
                    return (new TypeConverter.StandardValuesCollection(_ListofTipoPosizione));
                else
                    return (null);
            }
        }
    }
}
