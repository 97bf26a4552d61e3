/*
 * Models a sewage lifting station as a calculation object whose values all live as named variables
 * in the base class, read through getVar* and written through setVar. init copies the component's
 * stored object of this type, gives it the next free name and seeds any zero inputs. The base
 * class then runs recalc through ExecuteAction action 99, passing the name of the changed
 * property. recalc updates the values that depend on that property, from peak flow to pump flow to
 * friction loss, and always refreshes the fill time, empty time, velocity, head and starts per
 * hour. The properties are thin wrappers over those variables, grouped by the category constants.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using selviRen;

using System.Drawing.Design;

using selneNor.core;
using selneNor.Properties;
using selneNor.Forms;



namespace selneNor
{
    public class selviRenSollevamentoFogna : selviRenObject
	{
        /// <summary>
        /// The letter prefixes keep the categories in A–E order when they are sorted
        /// alphabetically.
        /// </summary>
        const string catGenerale = "A) Generale";
		const string catAdduzione = "B) Adduzione";
		const string catVasca = "C) Vasca di accumulo";
        const string catPompa = "D) Pompa";
		const string catMandata = "E) Condotta di mandata";
        /// <summary>
        /// Only the three-argument constructor can run init, and only when bInit is true.
        /// </summary>
        public selviRenSollevamentoFogna(zenlelixComponent component) : base(component, 0) { }
        public selviRenSollevamentoFogna(zenlelixComponent component, int index) : base(component, index) { }
        public selviRenSollevamentoFogna(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        // calc functions
        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// The order of the defaults matters: Q needs Qp, and Vu needs Q and AttacchiMax.
        /// </summary>
        public override void init()
        {
            base.init();
            //init object
            copyFrom(component.getObject(zenlelixType()));

            Nome = component.getNextName(zenlelixType(), "");

            if (Dotazione == 0) setVar("Dotazione", 350);
            if (Abitanti == 0) setVar("Abitanti", 250);
            // Qp is seeded directly and not through calcQp, so with the defaults it holds 2 rather
            // than the 1.22 the formula would give.
            if (Qp == 0.0) setVar("Qp", 2);
            if (Kp == 0.0) setVar("Kp", 1.5);
            if (Kr == 0.0) setVar("Kr", 0.8);
            if (D == 0.0) setVar("D", 600);
            if (Hg == 0.0) setVar("Hg", 70);
            if (DYc == 0.0) setVar("DYc", 3);
            if (DYd == 0.0) setVar("DYd", 12);
            if (L == 0.0) setVar("L", 50);
            if (P == 0.0) setVar("P", 4);
            if (AttacchiMax == 0.0) setVar("AttacchiMax", 4);
            // With Qp at 2, Q becomes 3 l/s.
            if (Q == 0.0) setVar("Q", Qp * 1.5);
            // With Q at 3 and AttacchiMax at 4, this gives 0.003 × 900 / 4 = 0.675 before
            // rounding.
            if (Vu == 0) setVar("Vu", calcVu());
            

        }

        public override string objectName()
        {
            return "CalcSollevamentoFogna";
        }

        public override int zenlelixType()
        {
            return 3271;
        }

        public override int getIcon(int mode)
        {
            return 300;
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            if (mode == zenlelixObject.checkMode.insert)
            {
                // On insert, a name already held by another object of this type is rejected before
                // the empty-name check runs.
                if (component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                    return zenlelixCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
                zenlelixCheck.getTrue();
            }

            return zenlelixCheck.getTrue();
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // param3 carries the name of the changed property; recalc always returns true, and
            // every other action returns false.
            if (action == 99) return recalc(param3);
            else return false ;
        }

        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {

            if (ac.cmd == 1)
            {
                // Semicolon-separated list of the property names for this command and mode.
                if (ac.mode == 0) ac.columns = "Nome;Qp;Vu";
            }

            return ac;
        }

        public double calcQp()
        {
                // Litres per inhabitant per day times inhabitants gives litres per day; dividing
                // by 86400 seconds gives l/s. Example: 350 × 250 × 1.5 × 0.8 = 105000, and 105000
                // / 86400 rounds to 1.22.
                return Math.Round(Dotazione * Abitanti * Kp * Kr / 86400, 2);           
        }


        public double calcVu()
        {
            // Q / 1000 turns l/s into m³/s, and 3600 / AttacchiMax is the seconds per pump cycle.
            // AttacchiMax is a double, so a zero gives an infinite result instead of an exception.
            return Math.Round((Q/1000) * (3600/AttacchiMax)/ 4, 2);
        }


        public override double calc(object sender, string varname, double value)
        {
            // Only Qp and Vu are derived here, and Vu only when AttacchiMax is nonzero; any other
            // name gets the supplied value back unchanged.
            if (varname.Equals("Qp"))
                return calcQp(); 
            else if (varname.Equals("Vu") && AttacchiMax != 0.0)
                return calcVu();  
            return value;
        }

        private void changePerdite()
        {
            // D is stored in millimetres and passed in metres; the section takes the GS formula
            // type with the value 70.
            sezCirc c = new sezCirc(Nome, D / 1000, sezIdr.TipoFormulaPR.GS, 70);

            // Q is passed in m³/s; the result is multiplied by L, so j is a loss per metre of
            // pipe.
            double j = c.getJ((Q / 1000));
            setVar("DYd", j * L);
        }



        public override bool recalc(string name)
        {
            

            // Each of these feeds changePerdite directly, so only DYd needs refreshing.
            if(name.Equals("D") || name.Equals("L")|| name.Equals("Q"))
               changePerdite();
            // Editing Qp overwrites any manual Q with 1.5 × Qp before the losses are recomputed.
            if (name.Equals("Qp")) 
            {
                //  calc q

                setVar("Q", Qp * 1.5);
                changePerdite();
            }
  
            // Same formula as calcQp. Q must be reset before changePerdite, because changePerdite
            // reads Q.
            if (name.Equals("Dotazione") || name.Equals("Abitanti") || name.Equals("Kp")  || name.Equals("Kr"))
            {
                setVar("Qp", Math.Round(Dotazione * Abitanti * Kp * Kr / 86400, 2));
                setVar("Q", Qp * 1.5);
                changePerdite();
            }

            if (name.Equals("P"))
            {
                // Bands by power: up to 4 gives 12, above 4 up to 11 gives 10, above 11 up to 30
                // gives 8, anything higher gives 4. Example: P = 7.5 gives 10. Vu keeps its
                // current value here.
                if(P<=4) setVar("AttacchiMax", 12);
                else if (P <= 11) setVar("AttacchiMax", 10);
                else if (P <= 30) setVar("AttacchiMax", 8);
                else setVar("AttacchiMax", 4);
            }


            // Fill time in seconds: Vu in m³ × 1000 gives litres, divided by the inflow Qp in l/s.
            // Example: 0.68 m³ at 2 l/s gives 340 s.
            double tr =  Math.Round((Vu* 1000) / Qp);

            // While the pump runs, inflow keeps arriving, so the well empties at Q − Qp. Example:
            // Q = 3 and Qp = 2 give 680 / 1 = 680 s.
            double ts = Math.Round((Vu * 1000) / (Q - Qp));



                   // Up to 100 s the time shows in seconds, up to an hour in whole minutes, and
                   // beyond that in hours with two decimals. Example: 340 s becomes 5.67 and shows
                   // as "6 min". The "#" format turns a zero into an empty string.
                   if(tr<=100)setVar("Tr", tr.ToString("#") + " sec");
                        else if(tr<=3600)
                        setVar("Tr", (tr /60).ToString("#") + " min");
                        else 
                        setVar("Tr", (tr / 3600).ToString("#.##") + " ore");

                if(ts <= 100)setVar("Ts", ts.ToString("#") + " sec");
                else if(ts <= 3600)
                    setVar("Ts", (ts / 60).ToString("#") + " min");
                else 
                    setVar("Ts", (ts / 3600).ToString("#.##") + " ore");


            // Mean velocity is the flow in m³/s over the bore area π·D²/4 with D in metres.
            // Example: 3 l/s in 600 mm gives 0.003 / 0.2827, which is about 0.01 m/s.
            setVar("V", Math.Round((Q/1000) / (Math.PI * Math.Pow( D/ 1000, 2) / 4), 2));

            // Total head uses the DYd that changePerdite may just have written in this same call.
            setVar("Ht", Hg + DYd + DYc);

            // One start covers one fill and one empty, so starts per hour = 3600 / (tr + ts).
            // Example: 340 + 680 = 1020 s gives 3.53.
            setVar("Attacchi", Math.Round(3600 / (tr+ts), 2));
            return true;
        }


		#region Properties Localization

		[SdM(uSdM.mq, uSdM.ftsq)]
        [DisplayName("Dotazione idrica")]
        [Description("Dotazione idrica l/abxg")]
        [Category(catAdduzione)]
        public int Dotazione
        {
            get { return getVarI("Dotazione"); }
            set { setVar("Dotazione", value); }
        }

        [DisplayName("Numero di abitanti")]
        [Description("Numero di abitanti")]
        [Category(catAdduzione)]
        public int Abitanti
        {
            get { return getVarI("Abitanti"); }
            set { setVar("Abitanti", value); }
        }


        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta\nDipende dal numero di abitanti")]
        [Category(catAdduzione)]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVar("Kp", value); }
        }

        [DisplayName("Coefficiente di riduzione per perdite")]
        [Description("Coefficiente di riduzione per perdite\nTipicamente pari a 0.8")]
        [Category(catAdduzione)]
        public double Kr
        {
            get { return getVarD("Kr"); }
            set { setVar("Kr", value); }
        }

        [SdM( uSdM.litri_sec, uSdM.litri_sec )]
        [DecimalAttribute(2)]
        [Editor(typeof(pellelixCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Portata di punta")]
        [Description("Portata nell'ora di punta (calcolata in funzione della dotazione\nQp=Dotazione*Abitanti*Kp*Kr)")]
        [Category(catAdduzione)]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVar("Qp", value); }
        }


        [SdM(uSdM.mc, uSdM.mc)]
        [Editor(typeof(pellelixCalcObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Volume utile")]
        [Description("Volume utile del pozzetto di raccolta (calcolato in funzione della portata e del numero di avviamenti della pompa V=Q*3600/4n)")]
        [Category(catVasca)]
        public double Vu
        {
            get { return getVarD("Vu"); }
            set { setVar("Vu", value); }
        }

        /// <summary>
        /// Read-only text with its unit appended, written only by recalc.
        /// </summary>
        [DisplayName("Tempo di riempimento")]
        [Description("Tempo di riempimento della vasca")]
        [Category(catVasca)]
        public string Tr
        {
            get { return getVarS("Tr"); }
        }

        [DisplayName("Tempo di svuotamento")]
        [Description("Tempo di svuotamento della vasca")]
        [Category(catVasca)]
        public string Ts
        {
            get { return getVarS("Ts"); }
        }


        [SdM(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro tubazione")]
        [Description("Diametro della tubazione")]
        [Category(catMandata)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dislivello")]
        [Description("Dislivello geodetico")]
        [Category(catMandata)]
        public double Hg
        {
            get { return getVarD("Hg"); }
            set { setVar("Hg", value); }
        }

        /// <summary>
        /// No setter: this value is written only by changePerdite and by init.
        /// </summary>
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite distribuite")]
        [Description("Perdite di carico distribuite")]
        [Category(catMandata)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DecimalAttribute(4)]
        public double DYd
        {
            get { return getVarD("DYd"); }
          
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite concentrate")]
        [Description("Perdite di carico concentrate")]
        [Category(catMandata)]
        public double DYc
        {
            get { return getVarD("DYc"); }
            set { setVar("DYc", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza tubazione")]
        [Description("Lunghezza della tubazione")]
        [Category(catMandata)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità nella tubazione")]
        [Category(catMandata)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }


        [SdM(uSdM.kW, uSdM.kW)]
        [DisplayName("Potenza")]
        [Description("Potenza della pompa")]
        [Category(catPompa)]
        public double P
        {
            get { return getVarD("P"); }
            set { setVar("P", value); }
        }

        /// <summary>
        /// No setter: this value is set by init and by the power bands in recalc.
        /// </summary>
        [DisplayName("Numero massimo di attacchi/stacchi")]
        [Description("Numero di attacchi/ora massimi nell'ora di punta")]
        [Category(catPompa)]
        public double AttacchiMax
        {
            get { return getVarD("AttacchiMax"); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Prevalenza")]
        [Description("Prevalenza totale della pompa")]
        [Category(catPompa)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Ht
        {
            get { return getVarD("Ht"); }
        }

        /// <summary>
        /// Writable, but recalc resets it to 1.5 × Qp whenever Qp or its inputs change.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata della pompa")]
        [Category(catPompa)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        /// <summary>
        /// Written only by recalc, so it is stale until the first recalc runs.
        /// </summary>
        [DisplayName("Attacchi/stacchi effettivo")]
        [Description("Numero di attacchi/ora effettivi nell'ora di punta")]
        [Category(catPompa)]
        public double Attacchi
        {
            get { return getVarD("Attacchi"); }
        }




        #endregion



    }

    }
