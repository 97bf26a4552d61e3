/// <summary>
/// csIdrico Stand Alone Library
/// csiCalcSollevamentoFogna Class
/// </summary>
using System;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Sizes a sewage lift station; every input and result is a named variable read through
    /// getVarI, getVarD or getVarS and written through setVar, so the properties below keep no
    /// fields of their own.
    /// </summary>
    public class csiCalcSollevamentoFogna : csiCalcObject
    {
        #region Constructors
        public csiCalcSollevamentoFogna(csiComponent component)
            : base(component, 0)
        {
        }

        public csiCalcSollevamentoFogna(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Only this constructor can run init, and only when bInit is true; the other two leave the
        /// variables as the base constructor set them.
        /// </summary>
        public csiCalcSollevamentoFogna(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        #endregion

        #region setDefault
        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region init
        /// <summary>
        /// Copies the values of the last object of this type, takes the next free name, then
        /// replaces still-zero inputs with defaults. Order matters: Q is built from Qp, and Vu from
        /// Q and AttacchiMax, so those must already hold their values. With Qp 2 and AttacchiMax 4,
        /// Q becomes 3 l/s and Vu is 3/1000*900/4, about 0.675 m³ before rounding. The default Qp
        /// of 2 is not derived from the default Dotazione, Abitanti, Kp and Kr; a recalc on one of
        /// those replaces it.
        /// </summary>
        public override void init()
        {
            base.init();

            //Copy last inserted data
            copyFrom(component.getObject(csiType()));

            //Set Name
            Nome = component.getNextName(csiType(), "");

            //Is new object
            if (Dotazione == 0)
                setVar("Dotazione", 350);
            if (Abitanti == 0)
                setVar("Abitanti", 250);
            if (Qp == 0)
                setVar("Qp", 2);
            if (Kp == 0)
                setVar("Kp", 1.5);
            if (Kr == 0)
                setVar("Kr", 0.8);
            if (D == 0)
                setVar("D", 600);
            if (Hg == 0)
                setVar("Hg", 70);
            if (DYc == 0)
                setVar("DYc", 3);
            if (DYd == 0)
                setVar("DYd", 12);
            if (L == 0)
                setVar("L", 50);
            if (P == 0)
                setVar("P", 4);
            if (AttacchiMax == 0)
                setVar("AttacchiMax", 4);
            if (Q == 0)
                setVar("Q", Qp*1.5);
            if (Vu == 0)
                setVar("Vu", calcVu());
        }
        #endregion

        #region objectName - objectListName
        public override string objectName()
        {
            return "CalcSollevamentoFogna";
        }
        #endregion

        #region csiType
        /// <summary>
        /// Fixed type code that init passes to getObject and getNextName and that getCheck uses to
        /// count names among objects of the same type.
        /// </summary>
        public override int csiType()
        {
            return 3271;
        }
        #endregion

        #region getIcon
        public override int getIcon(int mode)
        {
            return 300;
        }
        #endregion

        #region getCheck
        /// <summary>
        /// Only insert mode is checked: a name already present among objects of this type, or an
        /// empty name, rejects the object with a message; every other mode passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert)
            {
                if (component.getDataCount(csiType(), "Nome", Nome) > 0)
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");
                csiCheck.getTrue();
            }
            return csiCheck.getTrue();
        }
        #endregion

        #region ExecuteAction
        /// <summary>
        /// Only action 99 does anything, passing param3 to recalc as the name of the changed
        /// variable; sender, param1 and param2 are not read, and every other action returns false.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            //Default action: recalc
            if (action == 99)
                return recalc(param3);
            return false;
        }
        #endregion

        #region checkActionCommand
        /// <summary>
        /// For a graphic insert (cmd 1, mode 0) the columns become Nome, Qp and Vu; the same
        /// command object is returned in every case.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1) //Graphic insert
            {
                if (ac.mode == 0) //Graphic insert mode
                {                    
                    ac.columns = "Nome;Qp;Vu";
                }
            }
            return ac;
        }
        #endregion

        /// <summary>
        /// Peak flow in l/s: litres per inhabitant per day times inhabitants times Kp and Kr,
        /// divided by the 86400 seconds of a day, rounded to two decimals. With 350, 250, 1.5 and
        /// 0.8 the product is 105000, and 105000/86400 gives 1.22.
        /// </summary>
        public double calcQp()
        {
            return Math.Round(Dotazione * Abitanti * Kp * Kr / 86400.0, 2);
        }

        /// <summary>
        /// Useful sump volume in m³: Q in l/s becomes m³/s, times 3600/AttacchiMax seconds, divided
        /// by 4. For Q 4 and AttacchiMax 10 this is 0.004*360/4 = 0.36. AttacchiMax zero would make
        /// the quotient infinite, which calc keeps from happening.
        /// </summary>
        public double calcVu()
        {
            return Math.Round((((Q / 1000.0) * (3600.0 / AttacchiMax)) / 4.0), 2);
        }

        /// <summary>
        /// Returns the derived value for Qp, and for Vu when AttacchiMax is non-zero; any other
        /// name, or Vu with AttacchiMax zero, gets the passed value back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            //Qp
            if (varname.Equals("Qp"))
                return calcQp();
            //Vu
            else if (varname.Equals("Vu") && (AttacchiMax != 0))
                return calcVu();
            else
                return value;
        }
        /// <summary>
        /// A circular section with D turned from mm to m gives the gradient J for Q in m³/s, and
        /// the distributed loss DYd is J times the length L. DYd has no setter, so setVar here is
        /// its only writer.
        /// </summary>
        private void changePerdite()
        { 
            //Create circolare section (diameter in meter)
            sezCirc s = new sezCirc(Nome, D / 1000.0, sezIdr.TipoFormulaPR.GS, 70.0);
            //Calc J
            double J = s.getJ(Q/1000.0);
            //Distributed losses
            setVar("DYd", J*L);
        }

        /// <summary>
        /// Updates the dependents of the named variable, then always recomputes fill and empty
        /// times, velocity, total head and hourly starts, even for names not listed. V is Q over
        /// the pipe area πD²/4 in metres, so 3 l/s in a 600 mm pipe gives 0.003/0.2827, about 0.01
        /// m/s; Ht adds static lift to both losses, using the DYd just refreshed; Attacchi is 3600
        /// over one fill-and-empty cycle. Always returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            // Diameter, length or flow changes only alter the losses.
            if (name.Equals("D") || name.Equals("L") || name.Equals("Q"))
                changePerdite();
            // A new Qp first resets the pump flow to 1.5 times the peak, because changePerdite
            // reads Q.
            if (name.Equals("Qp"))
            {
                setVar("Q", Qp * 1.5);
                changePerdite();
            }
            // A supply input change rederives Qp with the same formula as calcQp, then Q from the
            // new Qp, then the losses, in that order.
            if (name.Equals("Dotazione") || name.Equals("Abitanti") || name.Equals("Kp") || name.Equals("Kr"))
            {
                setVar("Qp", Math.Round(Dotazione * Abitanti * Kp * Kr / 86400.0, 2));
                setVar("Q", Qp * 1.5);
                changePerdite();
            }
            // Pump power in kW picks the allowed starts per hour: up to 4 gives 12, up to 11 gives
            // 10, up to 30 gives 8, above that 4. Only AttacchiMax changes here; Vu keeps its
            // value.
            if (name.Equals("P"))
            {
                if (P <= 4)
                    setVar("AttacchiMax", 12);
                else if (P <= 11)
                    setVar("AttacchiMax", 10);
                else if (P <= 30)
                    setVar("AttacchiMax", 8);
                else
                    setVar("AttacchiMax", 4);
            }
            //Calc time on and off
            var tOn = Math.Round(Vu * 1000.0 / Qp);
            // Vu*1000 is the volume in litres; divided by the inflow Qp it gives the fill time in
            // seconds, and divided by Q minus Qp, the net outflow while inflow keeps arriving, the
            // empty time. With Vu 0.36, Qp 2 and Q 3 that is 180 s and 360 s, and Attacchi becomes
            // 3600/540 = 6.67.
            var tOff = Math.Round(Vu * 1000.0 / (Q - Qp));
            // Up to 100 s shows seconds, up to 3600 s whole minutes, above that hours with up to
            // two decimals; 180 s becomes "3 min".
            if (tOn <= 100)
                setVar("Tr", tOn.ToString("#") + " sec");
            else if (tOn <= 3600)
                setVar("Tr", (tOn / 60.0).ToString("#") + " min");
            else
                setVar("Tr", (tOn / 3600.0).ToString("#.##") + " ore");
            // Same three ranges for the empty time, so 360 s becomes "6 min".
            if (tOff <= 100)
                setVar("Ts", tOff.ToString("#") + " sec");
            else if (tOff <= 3600)
                setVar("Ts", (tOff / 60.0).ToString("#") + " min");
            else
                setVar("Ts", (tOff / 3600.0).ToString("#.##") + " ore");
            //Calc flow velocity
            setVar("V", Math.Round(((Q/1000.0) / ((Math.PI * Math.Pow((D / 1000.0), 2.0)) / 4.0)), 2));
            //Pomping Head
            setVar("Ht", Hg + DYd + DYc);
            //Attachments / Detachments 
            setVar("Attacchi", Math.Round(3600.0 / (tOn + tOff), 2));
            return true;
        }


        /// <summary>
        /// Litres per inhabitant per day, an int like Abitanti, so the product Dotazione*Abitanti
        /// is taken in int arithmetic before Kp turns it into a double.
        /// </summary>
        [SdMAttribute(uSdM.mq, uSdM.ftsq)]
        [System.ComponentModel.DisplayName("Dotazione idrica")]
        [System.ComponentModel.Description("Dotazione idrica l/abxg")]
        [System.ComponentModel.Category("B) Adduzione")]
        public int Dotazione 
        {
            get { return getVarI("Dotazione"); }
            set { setVar("Dotazione", value); }
        }

        [System.ComponentModel.DisplayName("Numero di abitanti")]
        [System.ComponentModel.Description("Numero di abitanti")]
        [System.ComponentModel.Category("B) Adduzione")]
        public int Abitanti
        {
            get { return getVarI("Abitanti"); }
            set { setVar("Abitanti", value); }
        }

        [System.ComponentModel.DisplayName("Coefficiente di punta")]
        [System.ComponentModel.Description("Coefficiente di punta\nDipende dal numero di abitanti")]
        [System.ComponentModel.Category("B) Adduzione")]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }

        [System.ComponentModel.DisplayName("Coefficiente di riduzione per perdite")]
        [System.ComponentModel.Description("Coefficiente di riduzione per perdite\nTipicamente pari a 0.8")]
        [System.ComponentModel.Category("B) Adduzione")]
        public double Kr
        {
            get { return getVarD("Kr"); }
            set { setVar("Kr", value); }
        }

        /// <summary>
        /// Peak inflow in l/s; whenever recalc handles Qp or a supply input, Q is reset to 1.5
        /// times this value.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [Decimal(2)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Portata di punta")]
        [System.ComponentModel.Description("Portata nell'ora di punta (calcolata in funzione della dotazione\nQp=Dotazione*Abitanti*Kp*Kr)")]
        [System.ComponentModel.Category("B) Adduzione")]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVar("Qp", value); }
        }

        /// <summary>
        /// Sump volume in m³; recalc reads it for both times but never writes it.
        /// </summary>
        [SdMAttribute(uSdM.mc, uSdM.mc)]
        [System.ComponentModel.Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [System.ComponentModel.DisplayName("Volume utile")]
        [System.ComponentModel.Description("Volume utile del pozzetto di raccolta (calcolato in funzione della portata e del numero di avviamenti della pompa V=Q*3600/4n)")]
        [System.ComponentModel.Category("C) Vasca di accumulo")]
        public double Vu
        {
            get { return getVarD("Vu"); }
            set { setVar("Vu", value); }
        }

        /// <summary>
        /// Text with a unit suffix, written only by recalc.
        /// </summary>
        [System.ComponentModel.DisplayName("Tempo di riempimento")]
        [System.ComponentModel.Description("Tempo di riempimento della vasca")]
        [System.ComponentModel.Category("C) Vasca di accumulo")]
        public string Tr
        {
            get { return getVarS("Tr"); }
        }

        [System.ComponentModel.DisplayName("Tempo di svuotamento")]
        [System.ComponentModel.Description("Tempo di svuotamento della vasca")]
        [System.ComponentModel.Category("C) Vasca di accumulo")]
        public string Ts
        {
            get { return getVarS("Ts"); }
        }

        /// <summary>
        /// Millimetres, divided by 1000 for the loss and velocity formulas.
        /// </summary>
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [System.ComponentModel.DisplayName("Diametro tubazione")]
        [System.ComponentModel.Description("Diametro della tubazione")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Dislivello")]
        [System.ComponentModel.Description("Dislivello geodetico")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        public double Hg
        {
            get { return getVarD("Hg"); }
            set { setVar("Hg", value); }
        }

        /// <summary>
        /// Metres of head, written only by changePerdite.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Perdite distribuite")]
        [System.ComponentModel.Description("Perdite di carico distribuite")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        [Decimal(4)]
        public double DYd
        {
            get { return getVarD("DYd"); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Perdite concentrate")]
        [System.ComponentModel.Description("Perdite di carico concentrate")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        public double DYc
        {
            get { return getVarD("DYc"); }
            set { setVar("DYc", value); }
        }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Lunghezza tubazione")]
        [System.ComponentModel.Description("Lunghezza della tubazione")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [System.ComponentModel.DisplayName("Velocità")]
        [System.ComponentModel.Description("Velocità nella tubazione")]
        [System.ComponentModel.Category("E) Condotta di mandata")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        /// <summary>
        /// Kilowatts; a recalc on P chooses AttacchiMax from it.
        /// </summary>
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [System.ComponentModel.DisplayName("Potenza")]
        [System.ComponentModel.Description("Potenza della pompa")]
        [System.ComponentModel.Category("D) Pompa")]
        public double P
        {
            get { return getVarD("P"); }
            set { setVar("P", value); }
        }

        /// <summary>
        /// No setter; written by init and by recalc on P, and zero stops calc from deriving Vu.
        /// </summary>
        [System.ComponentModel.DisplayName("Numero massimo di attacchi/stacchi")]
        [System.ComponentModel.Description("Numero di attacchi/ora massimi nell'ora di punta")]
        [System.ComponentModel.Category("D) Pompa")]
        public double AttacchiMax
        {
            get { return getVarD("AttacchiMax"); }
        }

        /// <summary>
        /// Sum of Hg, DYd and DYc, set at the end of every recalc.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [System.ComponentModel.DisplayName("Prevalenza")]
        [System.ComponentModel.Description("Prevalenza totale della pompa")]
        [System.ComponentModel.Category("D) Pompa")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }

        /// <summary>
        /// Settable, but recalc overwrites it with 1.5 times Qp when Qp or a supply input changes.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [System.ComponentModel.DisplayName("Portata")]
        [System.ComponentModel.Description("Portata della pompa")]
        [System.ComponentModel.Category("D) Pompa")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        /// <summary>
        /// Starts per hour from one fill plus one empty time, written by recalc.
        /// </summary>
        [System.ComponentModel.DisplayName("Attacchi/stacchi effettivo")]
        [System.ComponentModel.Description("Numero di attacchi/ora effettivi nell'ora di punta")]
        [System.ComponentModel.Category("D) Pompa")]
        public double Attacchi
        {
            get { return getVarD("Attacchi"); }
        }

        #region Category
        /// <summary>
        /// Category labels with the same text as the strings written in the Category attributes
        /// above.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catAdduzione = "B) Adduzione";
        private const string catVasca = "C) Vasca di accumulo";
        private const string catPompa = "D) Pompa";
        private const string catMandata = "E) Condotta di mandata";
        #endregion

    }
}
