/*
 * Rates a grated inlet. recalc turns the grate width l and gutter width b into a partial
 * efficiency E0, and the grate position, L, l, b, J and v into a total efficiency E. It then
 * applies E to the incoming flow Q to get the captured flow Qc. Both efficiencies are stored as
 * percentages, and Qc is derived from the stored E, so E must be written before Qc. Posizione is a
 * string picked from a fixed list through a nested converter and mapped to the library's enum only
 * when recalc runs. calc returns a length for L computed from p, y and v.
 */
using System;

namespace selneNor
{
    public class selviRenCaditoiaGriglia : selviRenObject
    {
        public const string catGenerale = "A) Generale";
        public const string catCorrente = "B) Corrente in arrivo alla cunetta";
        public const string catGeometria = "C) Geometria caditoia a griglia";
        public const string catRisultati = "D) Risultati";

        /// <summary>
        /// Order matters: entry 0 is the fallback in both setDefault and the Posizione getter, and
        /// recalc recognises the other entry by the substring "trasversale", so rewording that
        /// entry means checking recalc too.
        /// </summary>
        public static string[] _ListofTipoPosizione =
        {
                "in direzione della corrente",
                "trasversale alla corrente"
        };

        /// <summary>
        /// Makes the grid show a drop-down limited to its list, so typed text that is not one of
        /// the entries is refused for Posizione.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
        {

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                //true means show a combobox
                return true;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                //true will limit to list. false will show the list, 
                //but allow free-form entry
                return true;
            }
            /// <summary>
            /// Returns the position list only when the property using this converter is named
            /// Posizione, and null for any other property.
            /// </summary>
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                //Get the list from the static _ListofTipoPosizione array
                string sname;
                sname = context.PropertyDescriptor.Name;
                if (sname.Equals("Posizione"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoPosizione);
                else return null;
            }
        }

        public selviRenCaditoiaGriglia(csiComponent component) : base(component, 0)
        {
        }

        public selviRenCaditoiaGriglia(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// After the copy and the new name, only values still empty or zero get fallbacks: the
        /// first position, b and l 0.3, L 0.5 and J 1, written with setVar directly; p, v, y and Q
        /// keep whatever the copy gave them.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");

            if (Posizione.Equals("")) setVar("Posizione", _ListofTipoPosizione[0]);
            if (b == 0.0) setVar("b", 0.3);
            if (l == 0.0) setVar("l", 0.3);
            if (L == 0.0) setVar("L", 0.5);
            if (J == 0) setVar("J", 1);
        }

        public override string objectName()
        {
            return "CalcCaditoiaGriglia";
        }

        public override int csiType()
        {
            return 3255;
        }

        public override int getIcon(int mode)
        {
            return 1226;
        }

        /// <summary>
        /// Only insertion is checked: a name already used for this type, or an empty name, rejects
        /// it; other modes pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {

            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();

            };


            return csiCheck.getTrue();
        }

        /// <summary>
        /// Action 99 runs recalc with param3 as its name argument; other actions go to the base
        /// handler.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Command 1 in mode 0 lists the columns Nome, b and Q; here Q is the incoming flow input,
        /// not the captured flow Qc.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;b;Q";
            }

            return ac;
        }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza cunetta")]
        [System.ComponentModel.Description("Larghezza della cunetta")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza griglia")]
        [System.ComponentModel.Description("Larghezza della griglia")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        public double l { get { return getVarD("l"); } set { setVar("l", value); } }

        /// <summary>
        /// The description shown in the grid refers to a button for computing the length; calc is
        /// where that value comes from, using p, y and v.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.Editor(typeof(selneNor.edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Lunghezza griglia")]
        [System.ComponentModel.Description("Lunghezza della griglia\r\nCon il pulsante è possibile calcolare la lunghezza necessaria\r\nDipende dal rapporto Ae/A e dalla velocità ed altezza della corrente in arrivo")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        /// <summary>
        /// p is read only by calc for the length; recalc does not use it.
        /// </summary>
        [System.ComponentModel.DisplayName("Rapporto Ae/A")]
        [System.ComponentModel.Description("Rapporto area efficace/area totale\r\nPari a n*a/l\r\na=larghezza fessure n=numero di fessure\r\nInfluenza la lunghezza necessaria")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        public double p { get { return getVarD("p"); } set { setVar("p", value); } }

        /// <summary>
        /// The getter passes entry 0 as the fallback to getCheckString, and recalc compares the
        /// stored text by substring.
        /// </summary>
        [System.ComponentModel.DisplayName("Posizione")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string Posizione { get { return getCheckString("Posizione", _ListofTipoPosizione[0]); } set { setVar("Posizione", value); } }


        /// <summary>
        /// Without a DisplayName attribute the grid shows the property name itself; the value is
        /// kept through the boolean calls getVarB and setVarB.
        /// </summary>
        [System.ComponentModel.Description("Presenza del marciapiede\r\nSe non esiste il deflusso avviene sui quattro lati della griglia")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(edsBooleanConverter))]
        public bool Marciapiede { get { return getVarB("Marciapiede"); } set { setVarB("Marciapiede", value); } }

        [System.ComponentModel.DisplayName("Pendenza griglia")]
        [System.ComponentModel.Description("Pendenza della griglia")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catGeometria)]
        public double J { get { return getVarD("J"); } set { setVar("J", value); } }

        /// <summary>
        /// Unlike Q in the curb-opening class, this Q is an editable input, and recalc scales it by
        /// E to give Qc.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata della corrente nella cunetta")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catCorrente)]
        public double Q { get { return getVarD("Q"); } set { setVar("Q", value); } }


        [SdMAttribute(selneNor.core.uSdM.m_sec, selneNor.core.uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità corrente")]
        [System.ComponentModel.Description("Velocità di arrivo della corrente nella cunetta\r\nInfluenza la lunghezza necessaria")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catCorrente)]
        public double v { get { return getVarD("v"); } set { setVar("v", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Tirante idrico")]
        [System.ComponentModel.Description("Tirante idrico\r\nInfluenza la lunghezza necessaria")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catCorrente)]
        public double y { get { return getVarD("y"); } set { setVar("y", value); } }

        [System.ComponentModel.DisplayName("Efficienza parziale")]
        [System.ComponentModel.Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catRisultati)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double E0 { get { return getVarD("E0"); } }

        [System.ComponentModel.DisplayName("Efficienza totale")]
        [System.ComponentModel.Description("Efficienza totale [%]\r\nDipende dalla lunghezza della griglia e dalla velocità di arrivo")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catRisultati)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double E { get { return getVarD("E"); } }

        [SdMAttribute(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata della caditoia")]
        [System.ComponentModel.Category(selviRenCaditoiaGriglia.catRisultati)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Qc { get { return getVarD("Qc"); } }

        /// <summary>
        /// E0 and E are independent: E0 uses only l and b, while E also depends on the position, L,
        /// J and v.
        /// </summary>
        public override bool recalc(string name)
        {
            double e0 = selviRen.libf_Qstrade.calc_Eo_Caditoia(l, b);

            // Flow direction is the default, and only a Posizione containing "trasversale"
            // switches to the transverse value.
            selviRen.libf_Qstrade.grata_posizione pos = selviRen.libf_Qstrade.grata_posizione.direzione_corrente;
            if (Posizione.Contains("trasversale")) pos = selviRen.libf_Qstrade.grata_posizione.trasversale_corrente;
            double e = selviRen.libf_Qstrade.calc_E_Caditoia(pos, L, l, b, J, v);
            setVar("E0", e0 * 100);
            setVar("E", e * 100);
            // E is read back from the variable just written, so it is already a percentage: with Q
            // = 20 and e = 0.75, E is 75 and Qc = 20 × 75 / 100 = 15, in the same unit as Q.
            setVar("Qc", Q * E / 100);
            return true;
        }


        /// <summary>
        /// Only a request for L gets a computed length, from p, y and v, with the incoming value
        /// ignored; any other name gets its value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
            {
                double result;
                result = selviRen.libf_Qstrade.calc_L_Griglia(p, y, v);
                return result;
            }


            return value;
        }
    }
}
