/*
 * Sizes the pressure tank of a pumping group. The inputs are aqueduct pressure Pa, upstream head
 * loss DY, the start and stop pressures Pmin and Pmax, the group flow Q, the pump power and the
 * hourly starts Sh. Pmonte, and from it H, are derived in their getters from these inputs. calc
 * supplies computed values for Potenza and Sh, the two properties fitted with edsCalcObjectEditor.
 * recalc turns the inputs into the tank Volume, which is stored and exposed read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiCalcAutoclave : csiCalcObject
    {
        #region METODI DI CLASSE
        public const string catImpianto = "B) Impianto";
        public const string catPompaggio = "C) Gruppo di pompaggio";
        public const string catAutoclave = "D) Autoclave";

        public csiCalcAutoclave(csiComponent component)
            : base(component, 0)
        {
            init();
        }
        public csiCalcAutoclave(csiComponent component,int index)
            : base(component,index)
        {
            init();
        }
        /// <summary>
        /// Only this constructor can skip init, when bInit is false.
        /// </summary>
        public csiCalcAutoclave(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "CalcAutoclave";
        }
        public override int csiType()
        {
            return 3284;
        }
        public override int getIcon(int mode)
        {
            return 1131;
        }
        public override bool recalc(string name)
        {
            double volume = 0;
            // With Pmax equal to Pmin the formula would divide by zero, so recalc returns early
            // and Volume keeps its last value.
            if ((Pmax - Pmin) == 0) return true;
            // Evaluated left to right: with Q 2, Sh 10, Pmax 40 and Pmin 30, 30·2·60/10 is 360,
            // times 50 is 18000, and divided by 10 gives 1800 litres.
            volume = 30d * Q * 60d / Sh * (Pmax + 10d) / (Pmax - Pmin);
            setVar("Volume", volume);
            return true;
        }
        public override double calc(object sender, string varname, double value)
        {
            // Potenza comes from the head H and flow Q with the fixed 0.6 passed to getPotenza,
            // and Sh comes from the current Potenza, so Sh follows whatever Potenza holds when it
            // is asked for; any other name returns the value passed in.
            if (varname.Equals("Potenza")) return Pompa.getPotenza(H, Q, 0.6);
            else if (varname.Equals("Sh")) return Pompa.getMaxAttacchi(Potenza);
            else return value;
        }
        #endregion
        #region PROPRIETA'
        #region Impianto
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayName("Pressione acquedotto")]
        [Description("Pressione dall'acquedotto")]
        [Category(csiCalcAutoclave.catImpianto)]
        public double Pa
        {
            get { return getVarD("Pa"); }
            // Out-of-range values are not stored; showRange is called instead and the previous
            // value stays.
            set { if (checkRange("Pa", value)) setVar("Pa", value); else showRange("Pa"); }
        }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [RangeAttribute("[0;100]")]
        [DisplayName("Perdite di carico")]
        [Description("Perdite di carico nel tratto di monte")]
        [Category(csiCalcAutoclave.catImpianto)]
        public double DY
        {
            get { return getVarD("DY"); }
            set { if (checkRange("DY", value)) setVar("DY", value); else showRange("DY"); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [DisplayName("Pressione a monte pompa")]
        [Description("Pressione a monte della pompa")]
        [Category(csiCalcAutoclave.catImpianto)]
        public double Pmonte
        {
            // Recomputed on every read as Pa minus DY and written back with setVarD, whose result
            // is returned: Pa 30 and DY 5 give 25.
            get { return setVarD("Pmonte", Pa-DY); }
        }
        #endregion      
        #region Gruppo pompaggio
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayName("Pressione minima di attacco")]
        [Description("Pressione minima che attacca la pompa")]
        [Category(csiCalcAutoclave.catPompaggio)]
        public double Pmin
        {
            get { return getVarD("Pmin"); }
            // In recalc, Pmin and Pmax appear only through Pmax minus Pmin, which must differ from
            // zero for a Volume to be computed, and through Pmax plus 10.
            set { if (checkRange("Pmin", value)) setVar("Pmin", value); else showRange("Pmin"); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [RangeAttribute("[10;100]")]
        [DisplayName("Pressione massima di stacco")]
        [Description("Pressione massima di stacco")]
        [Category(csiCalcAutoclave.catPompaggio)]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
            set { if (checkRange("Pmax", value)) setVar("Pmax", value); else showRange("Pmax"); }
        }
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [RangeAttribute("[1;10]")]
        [DisplayName("Portata gruppo")]
        [Description("Portata del gruppo di pompaggio")]
        [Category(csiCalcAutoclave.catPompaggio)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { if (checkRange("Q", value)) setVar("Q", value); else showRange("Q"); }
        }
   
        [SdMAttribute(uSdM.m, uSdM.m)]
        [DisplayName("Prevalenza gruppo")]
        [Description("Prevalenza del gruppo di pompaggio")]
        [Category(csiCalcAutoclave.catPompaggio)]
        public double H
        {
            // Derived from Pmax and Pmonte, which is itself derived, so H follows Pa, DY and Pmax:
            // with Pmax 40, Pa 30 and DY 5 it is 15.
            get { return setVarD("H", Pmax-Pmonte); }
        }

        /// <summary>
        /// The Editor attribute opens edsCalcObjectEditor on this property, as on Sh below; these
        /// are the two names calc handles.
        /// </summary>
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdMAttribute(uSdM.kW, uSdM.kW)]
        [RangeAttribute("[0;100]")]
        [DisplayName("Potenza gruppo")]
        [Description("Potenza della pompa")]
        [Category(csiCalcAutoclave.catPompaggio)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
            set { if (checkRange("Potenza", value)) setVar("Potenza", value); else showRange("Potenza"); }
        }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [RangeAttribute("[1;30]")]
        [DisplayName("Attacchi/stacchi orari")]
        [Description("Numero di attacchi/stacchi orario della pompa")]
        [Category(csiCalcAutoclave.catPompaggio)]
        public double Sh
        {
            get { return getVarD("Sh"); }
            set { if (checkRange("Sh", value)) setVar("Sh", value); else showRange("Sh"); }
        }
        #endregion
        #region Autoclave
        [SdMAttribute(uSdM.litri, uSdM.litri)]
        [Description("Volume autoclave")]
        [Category(csiCalcAutoclave.catAutoclave)]
        public double Volume
        {
            // There is no setter: only recalc writes Volume.
            get { return getVarD("Volume"); }
        }
        #endregion
        #endregion
    }
}
