/*
 * Holds the inputs and results of a curb-opening gutter inlet as named variables on the base
 * calculation object, and shows them in a property grid grouped by the category constants. recalc
 * is reached through action 99. It reads the geometry and flow properties and computes the lateral
 * efficiency and the discharge entering the opening through libf_Qstrade. It stores those two
 * values as E0 and Q. calc answers a request for L with the required opening length and passes
 * every other value through. setDefault seeds a new object from one of the same type, and getCheck
 * refuses duplicate or empty names on insert.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace selbeZa
{
    public class csiCalcCaditoiaBoccaDiLupo : csiCalcObject
    {
        /// <summary>
        /// The letter prefixes make the property grid, which orders categories alphabetically, list
        /// the groups in this sequence.
        /// </summary>
        public const string catGenerale = "A) Generale";
        public const string catCorrente = "B) Corrente";
        public const string catGeometria = "C) Geometria";
        public const string catRisultati = "D) Risultati";

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component) : base(component, 0)
        { }

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component, int index) : base(component, index)
        { }

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component, int index, bool bInit) : base(component, index)
        { }

        /// <summary>
        /// Naming runs last, so any Nome brought in by copyFrom is replaced by the next free name
        /// for this type.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
        }

        public override string objectName()
        {
            return ("CalcCaditoiaBoccaDiLupo");
        }

        public override int csiType()
        {
            return (3256);
        }

        public override int getIcon(int mode)
        {
            return (1227);
        }

        /// <summary>
        /// Only insert mode checks anything. A duplicate name is reported before an empty one, so
        /// an empty name that already exists gets the duplicate message; every other mode passes.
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
        /// For command 1 in mode 0, the columns are semicolon-separated property names, so they
        /// must match the property names below.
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
        /// Results go through setVar so the read-only E0 and Q properties can read them back. E0 is
        /// kept as a percentage, so a ratio of 0.85 is stored as 85.
        /// </summary>
        public override bool recalc(string name)
        {

            // efficienza laterale
            double eta_laterale = libf_Qstrade.calc_Eo_Caditoia(l, b);

            // portata defluente nella bocca
            double Q = libf_Qstrade.calc_Q_CaditoiaBdL(l, y, z, d);

            setVar("E0", eta_laterale * 100d);
            setVar("Q", Q);

            return (true);
        }



        /// <summary>
        /// For L, the incoming value is ignored and replaced by the length computed from y, J and
        /// v. Any other name gets its value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("L"))
            {
                // calcolo lunghezza caditoia a bocca di lupo
                double LBocca = libf_Qstrade.calc_L_Bocca(y, J, v);
                return (LBocca);
            }

            return (value);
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

        [DisplayName("Pendenza cunetta")]
        [Description("Pendenza della cunetta")]
        [Category(catGeometria)]
        public double J
        {
            get
            { return (getVarD("J")); }
            set
            { setVar("J", value); }
        }

        /// <summary>
        /// L is the only property with the calculation editor, and it is the only name that calc
        /// handles.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Lunghezza griglia")]
        [Description("Lunghezza della griglia")]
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
        /// Zero means there is no depression, as the description tells the user. d is used only in
        /// the discharge Q.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Depressione")]
        [Description("Eventuale depressione\r\nSe non esistente d=0")]
        [Category(catGeometria)]
        public double d
        {
            get
            { return (getVarD("d")); }
            set
            { setVar("d", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.yd)]
        [DisplayName("Dislivello")]
        [Description("Dislivello quota di ingresso")]
        [Category(catGeometria)]
        public double z
        {
            get
            { return (getVarD("z")); }
            set
            { setVar("z", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità corrente")]
        [Description("Velocità di arrivo della corrente nella cunetta")]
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
        [Description("Tirante idrico")]
        [Category(catCorrente)]
        public double y
        {
            get
            { return (getVarD("y")); }
            set
            { setVar("y", value); }
        }

        /// <summary>
        /// Read-only: only recalc writes it, so it keeps the last computed value until action 99
        /// runs again.
        /// </summary>
        [DisplayName("Efficienza parziale")]
        [Description("Efficienza parziale [%]\r\nDipende dal rapporto b/l")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double E0
        {
            get
            { return (getVarD("E0")); }
        }

        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata defluente nella bocca")]
        [Category(catRisultati)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get
            { return (getVarD("Q")); }
        }
    }
}
