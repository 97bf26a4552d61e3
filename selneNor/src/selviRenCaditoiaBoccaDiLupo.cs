/*
 * Holds the inputs and results of a curb-opening inlet calculation as named variables in the base
 * object, read through getVarD and written through setVar. setDefault copies values from the
 * component's object of this type and then assigns a fresh name. Action 99 runs recalc, which
 * sends the geometry and flow inputs to the libf_Qstrade routines and stores E0, as a percentage,
 * and Q as read-only results. calc answers a request for L with a length computed from y, J and v,
 * and hands any other name its value back unchanged.
 */
using System;

namespace selneNor
{
    public class selviRenCaditoiaBoccaDiLupo : selviRenObject
    {
        /// <summary>
        /// The letter prefix on each category keeps the groups in A to D order when the grid sorts
        /// categories by name.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catCorrente = "B) Corrente";
        public const string catGeometria = "C) Geometria";
        public const string catRisultati = "D) Risultati";

        public selviRenCaditoiaBoccaDiLupo(csiComponent component) : base(component, 0)
        {
        }

        public selviRenCaditoiaBoccaDiLupo(csiComponent component, int index) : base(component, index)
        {
        }

        /// <summary>
        /// Order matters: the base defaults come first, then the copied values overwrite them, and
        /// the name is assigned last, so a copied Nome never survives; no zero fallbacks are set
        /// here, so inputs missing from the copy stay zero.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return "CalcCaditoiaBoccaDiLupo";
        }

        public override int csiType()
        {
            return 3256;
        }
        public override int getIcon(int mode)
        {
            return 1227;
        }

        /// <summary>
        /// Only insertion is checked: a name the component already counts for this type, or an
        /// empty name, rejects the insert, and every other mode passes.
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
        /// Action 99 goes to recalc with param3 as its name argument; every other action goes to
        /// the base handler.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == 99) return recalc(param3);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// For command 1 in mode 0 the semicolon-separated column list becomes Nome, b and Q; any
        /// other request is returned unchanged.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Nome;b;Q";
            }

            return ac;
        }

        /// <summary>
        /// Both values are computed before either is stored; E0 uses only l and b, while Q uses l,
        /// y, z and d, and the method returns true in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            double e0 = selviRen.libf_Qstrade.calc_Eo_Caditoia(l, b);
            double q = selviRen.libf_Qstrade.calc_Q_CaditoiaBdL(l, y, z, d);

            // Stored times 100, so a routine result of 0.8 shows as 80 in the percent field.
            setVar("E0", e0 * 100.0);
            setVar("Q", q);
            return true;
        }

        /// <summary>
        /// Only the name L gets a computed value; the value passed in is ignored for L and returned
        /// as it is for every other name.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
            {
                double result;
                result = selviRen.libf_Qstrade.calc_L_Bocca(y, J, v);
                return result;
            }


            return value;
        }

        /// <summary>
        /// Each input is kept in the base variable table under a key string equal to its property
        /// name, so renaming a property also means changing its key and every place recalc or the
        /// column lists refer to it.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza cunetta")]
        [System.ComponentModel.Description("Larghezza della cunetta")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Larghezza griglia")]
        [System.ComponentModel.Description("Larghezza della griglia")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        public double l { get { return getVarD("l"); } set { setVar("l", value); } }

        [System.ComponentModel.DisplayName("Pendenza cunetta")]
        [System.ComponentModel.Description("Pendenza della cunetta")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        public double J { get { return getVarD("J"); } set { setVar("J", value); } }

        /// <summary>
        /// Unlike the other inputs, L carries the custom editor and the double converter, and calc
        /// holds the formula that produces a value for it.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.Editor(typeof(selneNor.edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.DisplayName("Lunghezza griglia")]
        [System.ComponentModel.Description("Lunghezza della griglia")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        /// <summary>
        /// The description tells users to enter 0 when there is no depression; d goes straight into
        /// the Q calculation.
        /// </summary>
        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]

        [System.ComponentModel.DisplayName("Depressione")]
        [System.ComponentModel.Description("Eventuale depressione\r\nSe non esistente d=0")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        public double d { get { return getVarD("d"); } set { setVar("d", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Dislivello")]
        [System.ComponentModel.Description("Dislivello quota di ingresso")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catGeometria)]
        public double z { get { return getVarD("z"); } set { setVar("z", value); } }

        [SdMAttribute(selneNor.core.uSdM.m_sec, selneNor.core.uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità corrente")]
        [System.ComponentModel.Description("Velocità di arrivo della corrente nella cunetta")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catCorrente)]
        public double v { get { return getVarD("v"); } set { setVar("v", value); } }

        [SdMAttribute(selneNor.core.uSdM.m, selneNor.core.uSdM.yd)]
        [System.ComponentModel.DisplayName("Tirante idrico")]
        [System.ComponentModel.Description("Tirante idrico")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catCorrente)]
        public double y { get { return getVarD("y"); } set { setVar("y", value); } }

        /// <summary>
        /// No setter: E0 and Q are results that recalc writes through setVar.
        /// </summary>
        [System.ComponentModel.DisplayName("Efficienza parziale")]
        [System.ComponentModel.Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catRisultati)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double E0 { get { return getVarD("E0"); } }


        [SdMAttribute(selneNor.core.uSdM.litri_sec, selneNor.core.uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata defluente nella bocca")]
        [System.ComponentModel.Category(selviRenCaditoiaBoccaDiLupo.catRisultati)]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q { get { return getVarD("Q"); } }
    }
}
