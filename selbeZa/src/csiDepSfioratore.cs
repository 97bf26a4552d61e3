/*
 * Overflow element that only stores its inputs; its recalc does no computation and returns true.
 * ExecuteAction handles action 99 by calling recalc with param3 and then refresh, and passes every
 * other action to the base class. Defaults come from the component's object stored under this
 * element's type code, copied after the base reset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System;


namespace selbeZa
{
    public class csiDepSfioratore : csiElementoDep
    {
        /// <summary>
        /// Static, so one value is shared by every overflow instance; it starts null.
        /// </summary>
        static public sezCirc sez = null;
        /// <summary>
        /// Does not run init; the indexed constructors below do, the last one only when bInit is
        /// true.
        /// </summary>
        public csiDepSfioratore(csiComponent component) : base(component) { }
        public csiDepSfioratore(csiComponent component, int index) : base(component, index)
        {
            init();

        }
        public csiDepSfioratore(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
        }
        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "DepSfioratore";
        }
        public override int csiType()
        {
            return 291;
        }
        public override int getIcon(int mode)
        {
            return 292;
        }
        public override string[] getHideProperties() //nasconde le proprietà non valorizzate in quel momento
        {
            // Copies the base list into a new array without adding names, so this element hides
            // exactly what the base hides.
            List<string> hideProperties = new List<string>(base.getHideProperties());
            return hideProperties.ToArray();
        }
        public override string getTooltip(csiDrawMode mode)
        {
            string tip = "Sfioratore";
            return tip;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string option = component.getCommandKey(getCommands(), action);
            // Action 99 recalculates using param3 as the recalc name and then redraws; since
            // recalc here returns true without work, the visible effect is the refresh.
            if (action == 99)
            {
                recalc(param3);

                refresh(); // ridisegna il componente dal default

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool recalc(string name) //ricalcola gli aggregati
        {
            return true;
        }

        #region Input
        /// <summary>
        /// Larghezza (mm) and L (cm) share the display name but are separate variables; writing one
        /// does not update the other.
        /// </summary>
        [SdM(uSdM.mm, uSdM.mm)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category("A) Generale")]
        public double Larghezza { get { return getVarD("Larghezza"); } set { setVar("Larghezza", value); } }
        [SdM(uSdM.cm, uSdM.cm)]
        [DisplayName("Larghezza")]
        [Description("Larghezza")]
        [Category("A) Generale")]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        public double L { get { return getVarD("L"); } set { setVar("L", value); } }

        [DisplayName("Pendenza")]
        [Description("Pendenza %")]
        [Category("A) Generale")]
        public double Pendenza { get { return getVarD("Pendenza"); } set { setVar("Pendenza", value); } }

        /// <summary>
        /// Qmax and Vg are plain stored values; nothing in this class derives them from the other
        /// inputs.
        /// </summary>
        [SdM(uSdM.mc_h, uSdM.mc_h), Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Portata massima")]
        [Description("Portata massima")]
        [Category("A) Generale")]
        public double Qmax { get { return getVarD("Qmax"); } set { setVar("Qmax", value); } }

        [SdM(uSdM.mc_sec, uSdM.mc_sec), Decimal(3)]
        [TypeConverter(typeof(selneNorDoubleConverter))]
        [DisplayName("Velocità massima")]
        [Description("Velocità massima")]
        [Category("A) Generale")]
        public double Vg { get { return getVarD("Vg"); } set { setVar("Vg", value); } }
        #endregion
    }
}
