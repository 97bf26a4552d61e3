/*
 * Minimum-requirements calculation for a Lombardy invariance project, without any simulation.
 * recalc stores the allowed discharge from calcQu and derives the emptying time 'to' from Vol and
 * that discharge. It then copies the specific and total minimum volumes computed by inv. The base
 * recalc is not called.
 */
using System.Windows.Forms.Design;
using selneNor;
using selneNor.core;

namespace selneNor
{
    public class csiInvarianzaRequisitiMinimiLombardia : csiProgettoInvarianzaLombardia
    {
        #region CONSTRUCTORS
        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component)
            : base(component, 0)
        {
        }

        public csiInvarianzaRequisitiMinimiLombardia(csiComponent component, int index)
            : base(component, index)
        {
            init();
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
            return "InvarianzaRequisitiMinimiLombardia";
        }

        public override int csiType()
        {
            return 608;
        }

        public override int getIcon(int mode)
        {
            return (int)GEO.ICO.TABCLIV;
        }
        #endregion

        #region PROPERTIES

        [SdM(uSdM.mc_ha, uSdM.mc_ha)]
        [System.ComponentModel.DisplayName("Volume minimo specifico")]
        [System.ComponentModel.Description("Volume minimo specifico")]
        [System.ComponentModel.Category("A) Regolamento")]
        [System.ComponentModel.TypeConverter(typeof(selneNorDoubleConverter))]
        public double Vmin_sp
        {
            get
            {
                return getVarD("Vmin_sp");
            }
        }

        #endregion

        public override bool recalc(string name)
        {
            setVar("Qu", calcQu());



            // Qu here reads the value just stored, so Vol 360 and Qu 10 give 360 * 1000 / 10 /
            // 3600 = 10. A Qu of zero or less stores 0.
            if (this.Qu > 0) setVar("to", Vol*1000.0 / Qu / 3600.0);
            else setVar("to", 0);

            setVar("Vmin_sp", inv.getVminSpecifico());
            setVar("Vmin", inv.getVmin());
            return true;


        }

    }
}
